/*
 * A modal dialog lets the user pick one parameter id from the design information of a
 * DtmFormControl in three ways: a flat list of all parameters, a group hierarchy shown both as a
 * tree and as a sorted id list, and a text search. On load it reads the parameters into one
 * dictionary and the groups into another, then fills every view from those two dictionaries. The
 * group and search lists look their rows up in the parameter dictionary, so a parameter whose
 * lookups failed appears in no view. The tree and the id list keep each other's selection in step.
 * When the form closes with OK, the selected row of the list view on the active tab supplies the
 * id from column 1.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace JaldeMex.DtmGuiLibrary
{
	/// <summary>
	/// Summary description for PropertyEditorParameterIdDialog.
	/// </summary>
	public class PropertyEditorParameterIdDialog : Form
	{
		#region Attributes
		
		/// <summary>
		/// Assigned in the constructor after InitializeComponent, which leaves it unset; it holds
		/// the image list so that Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Button btnOk;
		private Button btnCancel;
		private TabControl tabParameterSelection;
		private TabPage tabParameter;
		/// <summary>
		/// Columns are label, id, access, datatype and description, in that order; FormClosing and
		/// HighlightSelectedParameterIdInParameters read the id from index 1.
		/// </summary>
		private ListView ListViewParameters;
		private ColumnHeader colParamLabel;
		private ColumnHeader colParamParameterId;
		private ColumnHeader colParamDatatype;
		private ColumnHeader colParamDescription;
		private TabPage tabGroups;
		private ColumnHeader colLabel;
		private ColumnHeader colParameterId;
		private ColumnHeader colDatatype;
		private ColumnHeader colDescription;
		private TabPage tabSearch;
		private ListView ListViewGroupParameters;
		private ColumnHeader colGroupLabel;
		private ColumnHeader colGroupParameterId;
		private ColumnHeader colGroupDatatype;
		private ColumnHeader colGroupDescription;
		private TextBox txtGroupDescription;
		private TabControl tabGroupSelection;
		private TabPage tabGroupSelectionTree;
		private TabPage tabGroupSelectionId;
		private ListView ListViewSearchParameters;
		private TreeView TreeViewGroups;
		private ListBox ListBoxGroupIds;
		private Button btnSearch;
		private TextBox txtSearchItems;
		private Label lblSearchItems;
		private ColumnHeader colSearchLabel;
		private ColumnHeader colSearchParameterId;
		private ColumnHeader colSearchDatatype;
		private ColumnHeader colSearchDescription;
		private RadioButton radSearchOr;
		private RadioButton radSearchAnd;
		private DtmFormControl parameterFormControl;
		/// <summary>
		/// Key of the synthetic root group in parameterGroups. It is also the parent id passed to
		/// the root's direct children, which is how GetParameterGroup tells top-level groups apart.
		/// </summary>
		private const string ROOT = "root";
		/// <summary>
		/// Kind of access stored for the root and for groups below the top level; FillGroupElement
		/// never uses it as an image key, because only top-level nodes take their stored kind of
		/// access.
		/// </summary>
		private const string NA = "NA";
		private string parameterId;
		/// <summary>
		/// Keyed by unique parameter id and filled once on Load; it is the only source of rows for
		/// all three list views.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, SelectableParameter> selectableParameters;
		/// <summary>
		/// Keyed by group id, with the root under ROOT; each entry keeps its parent id, child group
		/// ids and parameter ids for the tree, the id list and the group parameter list.
		/// </summary>
		private System.Collections.Generic.Dictionary <string, ParameterGroup> parameterGroups;
		/// <summary>
		/// One comparer per list, so that each keeps its own CurrentColumn, set by that list's
		/// ColumnClick handler.
		/// </summary>
		private SelectableParameterComparer comparerSelectableParameter;
		private GroupParameterComparer comparerGroupParameter;
		private SearchParameterComparer comparerSearchParameter;
		private ImageList imagesKindOfAccess;
		/// <summary>
		/// The picture boxes are the image source for imagesKindOfAccess; the constructor adds
		/// their Image values to it under fixed keys.
		/// </summary>
		private PictureBox picNone;
		private PictureBox picUnknown;
		private PictureBox picCompare;
		private PictureBox picConditionalAccess;
		private PictureBox picGUIControl;
		private PictureBox picTransparentReady;
		private ColumnHeader colParamAccess;
		/// <summary>
		/// Image key given to every tree node below the top level, and the first key added to the
		/// image list.
		/// </summary>
		private const string NONE = "None";

		#endregion Attributes

		#region Properties

		/// <summary>
		/// Before showing, this holds the id to highlight. After closing, it holds the chosen id,
		/// or null.
		/// </summary>
		public string ParameterId
		{
			get{ return this.parameterId; }
			set{ this.parameterId = value; }
		}
		
		/// <summary>
		/// This must be set before the dialog loads, since GetSelectableParameters and
		/// GetParameterGroups dereference it.
		/// </summary>
		public DtmFormControl ParameterFormControl
		{
			get{ return this.parameterFormControl; }
			set{ this.parameterFormControl = value; }
		}

		#endregion Properties

		#region Constructors

		public PropertyEditorParameterIdDialog()
		{
			// Must run first, because the lines below use the tab pages, list views and picture
			// boxes that it creates.
			this.InitializeComponent();
			this.parameterId = string.Empty;
			this.selectableParameters = new System.Collections.Generic.Dictionary<string, SelectableParameter> ();
			this.parameterGroups = new System.Collections.Generic.Dictionary<string, ParameterGroup> ();
			this.comparerSelectableParameter = new SelectableParameterComparer ();
			this.comparerGroupParameter = new GroupParameterComparer ();
			this.comparerSearchParameter = new SearchParameterComparer ();
			// A tab without a list view in its Tag would make FormClosing leave ParameterId as it
			// was.
			this.tabParameter.Tag = ListViewParameters;
			this.tabGroups.Tag = ListViewGroupParameters;
			this.tabSearch.Tag = ListViewSearchParameters;

			// The image list is released with the dialog's components.
			this.components = new System.ComponentModel.Container ();
			this.imagesKindOfAccess = new ImageList (this.components);
			// 32-bit depth keeps the images' alpha channel, and Fuchsia pixels are drawn as
			// transparent.
			this.imagesKindOfAccess.ColorDepth = ColorDepth.Depth32Bit;
            this.imagesKindOfAccess.TransparentColor = Color.Fuchsia;
			// These keys must equal the KindOfAccess strings of top-level groups, because
			// FillGroupElement uses those strings as image keys.
			this.imagesKindOfAccess.Images.Add (NONE, picNone.Image);
			this.imagesKindOfAccess.Images.Add ("Unknown", picUnknown.Image);
			this.imagesKindOfAccess.Images.Add ("Compare", picCompare.Image);
			this.imagesKindOfAccess.Images.Add ("ConditionalAccess", picConditionalAccess.Image);
			this.imagesKindOfAccess.Images.Add ("GUIControl", picGUIControl.Image);
			this.imagesKindOfAccess.Images.Add ("TransparentReady", picTransparentReady.Image);
			// The tree gets its image list before Load, so the image keys that FillGroupElement
			// sets resolve against it.
			this.TreeViewGroups.ImageList = imagesKindOfAccess;

		}

		#endregion Constructors
	
		#region EventHandler

		private void PropertyEditorParameterIdDialog_Load(object sender, EventArgs e)
		{
			// Each list has its own comparer, so sorting one list by a column click does not
			// change the order of the others.
			this.ListViewParameters.ListViewItemSorter = this.comparerSelectableParameter;
			this.ListViewGroupParameters.ListViewItemSorter = this.comparerGroupParameter;
			this.ListViewSearchParameters.ListViewItemSorter = this.comparerSearchParameter;

			// Order matters: both dictionaries must be filled before the fill methods run, and the
			// highlight needs the filled parameter list.
			this.GetSelectableParameters ();
			this.GetParameterGroups ();
			this.FillParameterList ();
			this.FillGroupTree ();
			this.FillGroupIdList ();

			// Runs last, once ListViewParameters holds its rows; it matches whatever ParameterId
			// held before the dialog was shown.
			this.HighlightSelectedParameterIdInParameters ();
		}

		private void ListViewParameters_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// The comparer sorts by the clicked column index, which differs between lists because
			// only ListViewParameters has the Access column.
			this.comparerSelectableParameter.CurrentColumn = e.Column;
			this.ListViewParameters.Sort ();
		}

		/// <summary>
		/// Same as ListViewParameters_ColumnClick, but the indexes here follow the four-column
		/// layout without Access, so index 2 is the datatype.
		/// </summary>
		private void ListViewGroupParameters_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			this.comparerGroupParameter.CurrentColumn = e.Column;
			this.ListViewGroupParameters.Sort ();
		}

		private void ListViewSearchParameters_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			this.comparerSearchParameter.CurrentColumn = e.Column;
			this.ListViewSearchParameters.Sort ();
		}

		private void TreeViewGroups_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// FillGroupElement names each node after its group id; the ContainsKey check skips any
			// name that is not a registered group.
			string id = this.TreeViewGroups.SelectedNode.Name;
			if (this.parameterGroups.ContainsKey (id))
			{
				ParameterGroup parameterGroup = this.parameterGroups[id];
				this.FillGroupDetails (parameterGroup);
				this.FillGroupParameters (parameterGroup);
				// Selecting the list entry raises ListBoxGroupIds_SelectedIndexChanged, which
				// selects the same node back in the tree.
				this.SetSelectedGroupInList (parameterGroup.GroupId);
			}
		}

		private void ListBoxGroupIds_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Each list entry's text is the group id itself, as added by FillGroupIdList.
			string id = this.ListBoxGroupIds.SelectedItem.ToString ();
			if (this.parameterGroups.ContainsKey(id))
			{
				ParameterGroup parameterGroup = this.parameterGroups[id];
				this.FillGroupParameters (parameterGroup);
				// When this changes the tree selection, TreeViewGroups_AfterSelect runs and also
				// fills the group description, which this handler leaves alone.
				this.SetSelectedGroupInTree (parameterGroup.GroupId);
			}
		}

		private void btnSearch_Click(object sender, EventArgs e)
		{
			this.FillSearchParameterList ();
		}

		private void txtSearchItems_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				// The carriage return is handled here so the text box does not process it further;
				// Enter runs the search instead.
				e.Handled = true;
				this.btnSearch.PerformClick ();
			}
		}

		#region DoubleClick

		private void btnOk_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}


		/// <summary>
		/// Setting OK closes the dialog; FormClosing then reads the row selected by the
		/// double-click.
		/// </summary>
		private void ListViewParameters_DoubleClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void ListViewGroupParameters_DoubleClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		private void ListViewSearchParameters_DoubleClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

		#endregion DoubleClick

		private void PropertyEditorParameterIdDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The constructor links each tab's Tag to its list view, so the result comes only from
			// the list on the tab that is active when the dialog closes.
			ListView list = this.tabParameterSelection.SelectedTab.Tag as ListView;
			if (list != null)
			{
				//Set paramter id if user selects a parameter
				ListView.SelectedIndexCollection selectedIndices = list.SelectedIndices;
				// Closing with the title-bar button gives Cancel, so it takes the else branch as
				// well.
				if (this.DialogResult == DialogResult.OK && selectedIndices.Count > 0)
				{
					int selectedIndex = selectedIndices[0];
					// Column 1 holds the parameter id in all three lists (label first, id second),
					// so this index only works while every list keeps that column order.
					this.parameterId = list.Items[selectedIndex].SubItems[1].Text;
				}
				else
				{
					// Cancel, or OK with no row selected, leaves ParameterId null rather than
					// empty.
					this.parameterId = null;
				}
			}
		}
	
		#endregion EventHandler
        
		#region Methods

		/// <summary>
		/// Reads every parameter from the design information and keeps those whose lookups all
		/// succeeded, keyed by unique id.
		/// </summary>
		private void GetSelectableParameters()
		{
			ErrorItem error = null;
			// With no design information the dictionary stays empty, and every list starts empty.
			if (this.parameterFormControl.DesignInformation != null)
			{
				// Handles come from the IParameterInfo view of DesignInformation; each one is then
				// queried through the IDesigntime view below.
				int[] parameterHandleList = ((IParameterInfo)this.parameterFormControl.DesignInformation).GetParameterHandleList ();
				IDesigntime designTime = this.parameterFormControl.DesignInformation;
				foreach (int parameterHandle in parameterHandleList)
				{
					string datatype;
					string paramterId;
					string label;
					string description;
					DatatypeDescriptor datatypeDescriptor;
					string access;
					// The error is reassigned on every handle, so a failure for one parameter does
					// not affect the next. The parameter is kept only when the combined result is
					// null.
					error = designTime.GetUniqueId (parameterHandle, out paramterId);
					error += designTime.GetLabel (parameterHandle, out label);
					error += designTime.GetDescription (parameterHandle, out description);
					error += designTime.GetParameterComplexDatatype (parameterHandle, out datatypeDescriptor);
					error += designTime.GetAccess (parameterHandle, out access);
					if (error == null)
					{
						// Only the descriptor's SimpleTypeName is kept for display and search.
						datatype = datatypeDescriptor.SimpleTypeName;
						SelectableParameter selectableParameter = new SelectableParameter (paramterId, label, description, datatype, access);
						// Dictionary.Add throws if two handles report the same unique id.
						this.selectableParameters.Add (paramterId, selectableParameter);
					}
				}
			}
		}
        
		private void GetParameterGroups()
		{
			if (this.parameterFormControl.DesignInformation != null)
			{
				// An empty id asks for the top of the hierarchy; GetParameterGroup stores that
				// group as ROOT with an empty parent id.
				this.GetParameterGroup (string.Empty, string.Empty);
			}
		}

		/// <summary>
		/// Registers one group depth-first together with its parent id, then recurses into each
		/// child group id.
		/// </summary>
		private void GetParameterGroup(string groupId, string parentGroupId)
		{
			string[] childGroupList;
			((IParametergroupInfo)this.parameterFormControl.DesignInformation).GetParametergroupList (groupId, out childGroupList);
			string id = groupId;
			string label, description, kindOfAccess;
			string[] parameterList;
			// An empty id stands for the hierarchy root. It is stored under ROOT with fixed texts
			// and no parameters of its own.
			if (id == string.Empty)
			{
				id = ROOT;
				label = "<parameterGroupList>";
				description = "Root element of the parameter groups inside the DDXML.";
				kindOfAccess = NA;
				parameterList = null;
			}
			else
			{
				IParametergroupInfo parameterGroupInfo = this.parameterFormControl.DesignInformation;
				parameterGroupInfo.GetLabel (id, out label);
				parameterGroupInfo.GetDescription (id, out description);
				parameterGroupInfo.GetParameterList (id, out parameterList);
				parameterGroupInfo.GetParametergroupList (id, out childGroupList);
				// Only direct children of the root read their kind of access; deeper groups get
				// NA. This matches FillGroupElement, which shows access images on top-level nodes
				// only.
				if (parentGroupId != ROOT)
				{
					kindOfAccess = NA;
				}
				else
				{
					parameterGroupInfo.GetKindOfAccess (id, out kindOfAccess);
				}
			}
			ParameterGroup parameterGroup = new ParameterGroup (id, label, description, kindOfAccess, parentGroupId, childGroupList, parameterList);
			// Each group id may occur only once in the whole hierarchy, and none may equal ROOT,
			// or Add throws. The hierarchy must also be free of cycles, or the recursion never
			// ends.
			this.parameterGroups.Add (id, parameterGroup);
			// A null child list ends this branch of the recursion.
			if (childGroupList != null)
			{
				for (int index = 0; index < childGroupList.Length; index++)
				{
					// Children get the stored id as their parent. For example, direct children of
					// the root get ROOT and read their kind of access, while a child B of a
					// top-level group A gets A and is given NA.
					this.GetParameterGroup (childGroupList[index], id);
				}
			}
		}

		private void FillParameterList()
		{
			// The list is cleared and then refilled from the dictionary in enumeration order;
			// redrawing is suspended between BeginUpdate and EndUpdate while rows are added.
			this.ListViewParameters.Items.Clear ();
			this.ListViewParameters.BeginUpdate ();
			foreach (KeyValuePair<string, SelectableParameter> keyValuePair in selectableParameters)
			{
				ListViewItem listViewItem = new ListViewItem ();
				listViewItem.Text = keyValuePair.Value.Label;
				listViewItem.SubItems.Add (keyValuePair.Value.ParameterId);
				// Only ListViewParameters has an Access column, so its datatype is at index 3. In
				// the group and search lists the datatype is at index 2.
				listViewItem.SubItems.Add (keyValuePair.Value.Access);
				listViewItem.SubItems.Add (keyValuePair.Value.Datatype);
				listViewItem.SubItems.Add (keyValuePair.Value.Description);
				this.ListViewParameters.Items.Add (listViewItem);
			}
			this.ListViewParameters.EndUpdate ();
		}
		
		private void FillGroupTree()
		{
			// Without a ROOT entry, as when there is no design information, the tree stays empty.
			if (this.parameterGroups.ContainsKey (ROOT))
			{
				ParameterGroup rootElement;
				this.parameterGroups.TryGetValue (ROOT, out rootElement);
				// The root itself gets no node, so its children become the top-level nodes; a null
				// parent marks that level.
				this.FillGroupElement (null, rootElement.ParameterGroups);
			}
		}

		private void FillGroupIdList()
		{
			this.ListBoxGroupIds.Items.Clear ();
			foreach (KeyValuePair<string, ParameterGroup> keyValuePair in parameterGroups)
			{
				// The synthetic root is left out; the list box sorts the ids itself.
				if (keyValuePair.Key != ROOT)
				{
					this.ListBoxGroupIds.Items.Add (keyValuePair.Key);
				}
			}
		}

		/// <summary>
		/// Adds one node for each id in groupList under parentNode, or at the top level when
		/// parentNode is null, then recurses into that group's own child ids.
		/// </summary>
		private void FillGroupElement(TreeNode parentNode, string[] groupList)
		{
			if (groupList != null)
			{
				for (int i = 0; i < groupList.Length; i++)
				{
					ParameterGroup parameterGroup;
					this.parameterGroups.TryGetValue (groupList[i], out parameterGroup);
					TreeNode node;
					if (parentNode == null)
					{
						// The node name is the group id, which AfterSelect and
						// SetSelectedGroupInTreeRecursive use to find the group.
						node = this.TreeViewGroups.Nodes.Add (parameterGroup.GroupId, parameterGroup.Label);
						node.ImageKey = parameterGroup.KindOfAccess;
						node.SelectedImageKey = parameterGroup.KindOfAccess;
						node.StateImageKey = parameterGroup.KindOfAccess;
					}
					else
					{
						node = parentNode.Nodes.Add (parameterGroup.GroupId, parameterGroup.Label);
						node.ImageKey = NONE;
						node.SelectedImageKey = NONE;
						node.StateImageKey = NONE;
					}
					// The recursion follows the child ids that GetParameterGroup stored, so the
					// tree mirrors the same depth-first walk.
					this.FillGroupElement (node, parameterGroup.ParameterGroups);
				}
			}
		}
		
		private void FillGroupDetails(ParameterGroup parameterGroup)
		{
			this.txtGroupDescription.Text = parameterGroup.Description;
		}

		private void FillGroupParameters(ParameterGroup parameterGroup)
		{
			// Cleared first so that choosing another group replaces the rows rather than adding to
			// them; a group with null Parameters leaves the list empty.
			this.ListViewGroupParameters.Items.Clear ();
			if (parameterGroup.Parameters != null)
			{
				foreach (string parameterId in parameterGroup.Parameters)
				{
					// Ids that are not among the selectable parameters are skipped, such as those
					// whose lookups failed.
					if (this.selectableParameters.ContainsKey (parameterId))
					{
						SelectableParameter selectableParameter = this.selectableParameters[parameterId];
						ListViewItem listViewItem = new ListViewItem ();
						listViewItem.Text = selectableParameter.Label;
						listViewItem.SubItems.Add (selectableParameter.ParameterId);
						listViewItem.SubItems.Add (selectableParameter.Datatype);
						listViewItem.SubItems.Add (selectableParameter.Description);
						ListViewGroupParameters.Items.Add (listViewItem);
					}
				}
			}
		}

		private void SetSelectedGroupInTree(string groupId)
		{
			// Every top-level branch is searched, and each match sets SelectedNode, so if an id
			// appeared under several nodes the last match found would stay selected.
			foreach (TreeNode treeNode in this.TreeViewGroups.Nodes)
			{
				this.SetSelectedGroupInTreeRecursive (treeNode, groupId);
			}
		}

		private void SetSelectedGroupInTreeRecursive(TreeNode treeNode, string groupId)
		{
			if (groupId == treeNode.Name)
			{
				TreeViewGroups.SelectedNode = treeNode;
				// Stops descending below the match; sibling branches are still walked by the
				// callers.
				return;
			}
			foreach (TreeNode node in treeNode.Nodes)
			{
				this.SetSelectedGroupInTreeRecursive (node, groupId);
			}
		}

		private void SetSelectedGroupInList(string groupId)
		{
			// Stops at the first entry whose text equals the id; an id not in the list leaves the
			// selection unchanged.
			for (int index = 0; index < this.ListBoxGroupIds.Items.Count; index++)
			{
				if (groupId == this.ListBoxGroupIds.Items[index].ToString ())
				{
					this.ListBoxGroupIds.SelectedIndex = index;
					return;
				}
			}
		}

		private void FillSearchParameterList()
		{
			string searchText = this.txtSearchItems.Text;
			// The text is split on single spaces, so empty search text or doubled spaces produce
			// empty items. IndexOf returns 0 for an empty item, so it matches every parameter.
			// With empty text, both AND and OR list everything.
			string[] searchItems = searchText.Split(new char[] { ' ' });
			// The AND test compares against this count, which includes any empty items made by
			// extra spaces.
			int numberOfSearchItems = searchItems.Length;
			this.ListViewSearchParameters.Items.Clear ();
			this.ListViewSearchParameters.BeginUpdate ();
			foreach (KeyValuePair<string, SelectableParameter> keyValuePair in selectableParameters)
			{
				// Counts items, not fields: an item found in both the id and the label still adds
				// only one, because the three tests are joined with ||.
				int numberOfFoundItems = 0;
				foreach (string searchItem in searchItems)
				{
					if (keyValuePair.Value.ParameterId.IndexOf (searchItem, StringComparison.OrdinalIgnoreCase) > -1
						||  keyValuePair.Value.Label.IndexOf (searchItem, StringComparison.OrdinalIgnoreCase) > -1
						||  (keyValuePair.Value.Description ?? string.Empty).IndexOf (searchItem, StringComparison.OrdinalIgnoreCase) > -1)
					{
						numberOfFoundItems++;
					}
				}
				// With AND, each item must match at least one field. For example, "flow max"
				// counts 2 when "flow" is in the label and "max" is in the description, and 2 == 2
				// lists the parameter. With OR, one match is enough.
				if ((this.radSearchAnd.Checked && numberOfFoundItems == numberOfSearchItems)
					|| (this.radSearchOr.Checked && numberOfFoundItems > 0))
				{
					ListViewItem listViewItem = new ListViewItem ();
					listViewItem.Text = keyValuePair.Value.Label;
					listViewItem.SubItems.Add (keyValuePair.Value.ParameterId);
					listViewItem.SubItems.Add (keyValuePair.Value.Datatype);
					listViewItem.SubItems.Add (keyValuePair.Value.Description);
					this.ListViewSearchParameters.Items.Add (listViewItem);
				}
			}
			this.ListViewSearchParameters.EndUpdate ();
		}

		private void HighlightSelectedParameterIdInParameters()
		{
			foreach (ListViewItem item in this.ListViewParameters.Items)
			{
				ListViewItem.ListViewSubItem paramId = item.SubItems[1];
				// An ordinal, case-sensitive comparison, so an id that differs only in letter case
				// is not highlighted.
				if (paramId != null && paramId.Text == parameterId)
				{
					// Only the first row with a matching id is selected.
					item.Selected = true;
					// Select moves focus to the list, and EnsureVisible scrolls the row into view
					// when the list is longer than its visible area.
					this.ListViewParameters.Select();
					this.ListViewParameters.EnsureVisible(item.Index);
					break;
				}
			}
		}

		#endregion Methods

		#region Event handlers

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only a managed dispose releases components, which holds the image list made in the
			// constructor; the controls themselves are released through base.Dispose.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region InitializeComponents

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PropertyEditorParameterIdDialog));
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.tabParameterSelection = new System.Windows.Forms.TabControl();
			this.tabParameter = new System.Windows.Forms.TabPage();
			this.ListViewParameters = new System.Windows.Forms.ListView();
			this.colParamLabel = new System.Windows.Forms.ColumnHeader();
			this.colParamParameterId = new System.Windows.Forms.ColumnHeader();
			this.colParamDatatype = new System.Windows.Forms.ColumnHeader();
			this.colParamDescription = new System.Windows.Forms.ColumnHeader();
			this.tabGroups = new System.Windows.Forms.TabPage();
			this.tabGroupSelection = new System.Windows.Forms.TabControl();
			this.tabGroupSelectionTree = new System.Windows.Forms.TabPage();
			this.TreeViewGroups = new System.Windows.Forms.TreeView();
			this.tabGroupSelectionId = new System.Windows.Forms.TabPage();
			this.ListBoxGroupIds = new System.Windows.Forms.ListBox();
			this.txtGroupDescription = new System.Windows.Forms.TextBox();
			this.ListViewGroupParameters = new System.Windows.Forms.ListView();
			this.colGroupLabel = new System.Windows.Forms.ColumnHeader();
			this.colGroupParameterId = new System.Windows.Forms.ColumnHeader();
			this.colGroupDatatype = new System.Windows.Forms.ColumnHeader();
			this.colGroupDescription = new System.Windows.Forms.ColumnHeader();
			this.tabSearch = new System.Windows.Forms.TabPage();
			this.radSearchOr = new System.Windows.Forms.RadioButton();
			this.radSearchAnd = new System.Windows.Forms.RadioButton();
			this.btnSearch = new System.Windows.Forms.Button();
			this.txtSearchItems = new System.Windows.Forms.TextBox();
			this.lblSearchItems = new System.Windows.Forms.Label();
			this.ListViewSearchParameters = new System.Windows.Forms.ListView();
			this.colSearchLabel = new System.Windows.Forms.ColumnHeader();
			this.colSearchParameterId = new System.Windows.Forms.ColumnHeader();
			this.colSearchDatatype = new System.Windows.Forms.ColumnHeader();
			this.colSearchDescription = new System.Windows.Forms.ColumnHeader();
			this.colLabel = new System.Windows.Forms.ColumnHeader();
			this.colParameterId = new System.Windows.Forms.ColumnHeader();
			this.colDatatype = new System.Windows.Forms.ColumnHeader();
			this.colDescription = new System.Windows.Forms.ColumnHeader();
			this.picNone = new System.Windows.Forms.PictureBox();
			this.picUnknown = new System.Windows.Forms.PictureBox();
			this.picCompare = new System.Windows.Forms.PictureBox();
			this.picConditionalAccess = new System.Windows.Forms.PictureBox();
			this.picGUIControl = new System.Windows.Forms.PictureBox();
			this.picTransparentReady = new System.Windows.Forms.PictureBox();
			this.colParamAccess = new System.Windows.Forms.ColumnHeader();
			this.tabParameterSelection.SuspendLayout();
			this.tabParameter.SuspendLayout();
			this.tabGroups.SuspendLayout();
			this.tabGroupSelection.SuspendLayout();
			this.tabGroupSelectionTree.SuspendLayout();
			this.tabGroupSelectionId.SuspendLayout();
			this.tabSearch.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picNone)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picUnknown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picCompare)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picConditionalAccess)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picGUIControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picTransparentReady)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// tabParameterSelection
			// 
			resources.ApplyResources(this.tabParameterSelection, "tabParameterSelection");
			this.tabParameterSelection.Controls.Add(this.tabParameter);
			this.tabParameterSelection.Controls.Add(this.tabGroups);
			this.tabParameterSelection.Controls.Add(this.tabSearch);
			this.tabParameterSelection.Name = "tabParameterSelection";
			this.tabParameterSelection.SelectedIndex = 0;
			// 
			// tabParameter
			// 
			this.tabParameter.Controls.Add(this.ListViewParameters);
			resources.ApplyResources(this.tabParameter, "tabParameter");
			this.tabParameter.Name = "tabParameter";
			this.tabParameter.UseVisualStyleBackColor = true;
			// 
			// ListViewParameters
			// 
			resources.ApplyResources(this.ListViewParameters, "ListViewParameters");
			this.ListViewParameters.AutoArrange = false;
			this.ListViewParameters.BackColor = System.Drawing.Color.LemonChiffon;
			this.ListViewParameters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colParamLabel,
            this.colParamParameterId,
            this.colParamAccess,
            this.colParamDatatype,
            this.colParamDescription});
			this.ListViewParameters.FullRowSelect = true;
			this.ListViewParameters.GridLines = true;
			this.ListViewParameters.HideSelection = false;
			this.ListViewParameters.MultiSelect = false;
			this.ListViewParameters.Name = "ListViewParameters";
			this.ListViewParameters.UseCompatibleStateImageBehavior = false;
			this.ListViewParameters.View = System.Windows.Forms.View.Details;
			this.ListViewParameters.DoubleClick += new System.EventHandler(this.ListViewParameters_DoubleClick);
			this.ListViewParameters.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListViewParameters_ColumnClick);
			// 
			// colParamLabel
			// 
			resources.ApplyResources(this.colParamLabel, "colParamLabel");
			// 
			// colParamParameterId
			// 
			resources.ApplyResources(this.colParamParameterId, "colParamParameterId");
			// 
			// colParamDatatype
			// 
			resources.ApplyResources(this.colParamDatatype, "colParamDatatype");
			// 
			// colParamDescription
			// 
			resources.ApplyResources(this.colParamDescription, "colParamDescription");
			// 
			// tabGroups
			// 
			this.tabGroups.Controls.Add(this.tabGroupSelection);
			this.tabGroups.Controls.Add(this.txtGroupDescription);
			this.tabGroups.Controls.Add(this.ListViewGroupParameters);
			resources.ApplyResources(this.tabGroups, "tabGroups");
			this.tabGroups.Name = "tabGroups";
			this.tabGroups.UseVisualStyleBackColor = true;
			// 
			// tabGroupSelection
			// 
			resources.ApplyResources(this.tabGroupSelection, "tabGroupSelection");
			this.tabGroupSelection.Controls.Add(this.tabGroupSelectionTree);
			this.tabGroupSelection.Controls.Add(this.tabGroupSelectionId);
			this.tabGroupSelection.Multiline = true;
			this.tabGroupSelection.Name = "tabGroupSelection";
			this.tabGroupSelection.SelectedIndex = 0;
			// 
			// tabGroupSelectionTree
			// 
			this.tabGroupSelectionTree.Controls.Add(this.TreeViewGroups);
			resources.ApplyResources(this.tabGroupSelectionTree, "tabGroupSelectionTree");
			this.tabGroupSelectionTree.Name = "tabGroupSelectionTree";
			this.tabGroupSelectionTree.UseVisualStyleBackColor = true;
			// 
			// TreeViewGroups
			// 
			resources.ApplyResources(this.TreeViewGroups, "TreeViewGroups");
			this.TreeViewGroups.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.TreeViewGroups.HideSelection = false;
			this.TreeViewGroups.Name = "TreeViewGroups";
			this.TreeViewGroups.ShowLines = false;
			this.TreeViewGroups.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewGroups_AfterSelect);
			// 
			// tabGroupSelectionId
			// 
			this.tabGroupSelectionId.Controls.Add(this.ListBoxGroupIds);
			resources.ApplyResources(this.tabGroupSelectionId, "tabGroupSelectionId");
			this.tabGroupSelectionId.Name = "tabGroupSelectionId";
			this.tabGroupSelectionId.UseVisualStyleBackColor = true;
			// 
			// ListBoxGroupIds
			// 
			resources.ApplyResources(this.ListBoxGroupIds, "ListBoxGroupIds");
			this.ListBoxGroupIds.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.ListBoxGroupIds.FormattingEnabled = true;
			this.ListBoxGroupIds.Name = "ListBoxGroupIds";
			this.ListBoxGroupIds.Sorted = true;
			this.ListBoxGroupIds.SelectedIndexChanged += new System.EventHandler(this.ListBoxGroupIds_SelectedIndexChanged);
			// 
			// txtGroupDescription
			// 
			resources.ApplyResources(this.txtGroupDescription, "txtGroupDescription");
			this.txtGroupDescription.BackColor = System.Drawing.Color.PaleGoldenrod;
			this.txtGroupDescription.Name = "txtGroupDescription";
			this.txtGroupDescription.ReadOnly = true;
			// 
			// ListViewGroupParameters
			// 
			resources.ApplyResources(this.ListViewGroupParameters, "ListViewGroupParameters");
			this.ListViewGroupParameters.BackColor = System.Drawing.Color.LemonChiffon;
			this.ListViewGroupParameters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colGroupLabel,
            this.colGroupParameterId,
            this.colGroupDatatype,
            this.colGroupDescription});
			this.ListViewGroupParameters.FullRowSelect = true;
			this.ListViewGroupParameters.GridLines = true;
			this.ListViewGroupParameters.HideSelection = false;
			this.ListViewGroupParameters.MultiSelect = false;
			this.ListViewGroupParameters.Name = "ListViewGroupParameters";
			this.ListViewGroupParameters.UseCompatibleStateImageBehavior = false;
			this.ListViewGroupParameters.View = System.Windows.Forms.View.Details;
			this.ListViewGroupParameters.DoubleClick += new System.EventHandler(this.ListViewGroupParameters_DoubleClick);
			this.ListViewGroupParameters.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListViewGroupParameters_ColumnClick);
			// 
			// colGroupLabel
			// 
			resources.ApplyResources(this.colGroupLabel, "colGroupLabel");
			// 
			// colGroupParameterId
			// 
			resources.ApplyResources(this.colGroupParameterId, "colGroupParameterId");
			// 
			// colGroupDatatype
			// 
			resources.ApplyResources(this.colGroupDatatype, "colGroupDatatype");
			// 
			// colGroupDescription
			// 
			resources.ApplyResources(this.colGroupDescription, "colGroupDescription");
			// 
			// tabSearch
			// 
			this.tabSearch.Controls.Add(this.radSearchOr);
			this.tabSearch.Controls.Add(this.radSearchAnd);
			this.tabSearch.Controls.Add(this.btnSearch);
			this.tabSearch.Controls.Add(this.txtSearchItems);
			this.tabSearch.Controls.Add(this.lblSearchItems);
			this.tabSearch.Controls.Add(this.ListViewSearchParameters);
			resources.ApplyResources(this.tabSearch, "tabSearch");
			this.tabSearch.Name = "tabSearch";
			this.tabSearch.UseVisualStyleBackColor = true;
			// 
			// radSearchOr
			// 
			resources.ApplyResources(this.radSearchOr, "radSearchOr");
			this.radSearchOr.Name = "radSearchOr";
			this.radSearchOr.UseVisualStyleBackColor = true;
			// 
			// radSearchAnd
			// 
			resources.ApplyResources(this.radSearchAnd, "radSearchAnd");
			this.radSearchAnd.Checked = true;
			this.radSearchAnd.Name = "radSearchAnd";
			this.radSearchAnd.TabStop = true;
			this.radSearchAnd.UseVisualStyleBackColor = true;
			// 
			// btnSearch
			// 
			resources.ApplyResources(this.btnSearch, "btnSearch");
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.UseVisualStyleBackColor = true;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// txtSearchItems
			// 
			resources.ApplyResources(this.txtSearchItems, "txtSearchItems");
			this.txtSearchItems.Name = "txtSearchItems";
			this.txtSearchItems.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSearchItems_KeyPress);
			// 
			// lblSearchItems
			// 
			resources.ApplyResources(this.lblSearchItems, "lblSearchItems");
			this.lblSearchItems.Name = "lblSearchItems";
			// 
			// ListViewSearchParameters
			// 
			resources.ApplyResources(this.ListViewSearchParameters, "ListViewSearchParameters");
			this.ListViewSearchParameters.BackColor = System.Drawing.Color.LemonChiffon;
			this.ListViewSearchParameters.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSearchLabel,
            this.colSearchParameterId,
            this.colSearchDatatype,
            this.colSearchDescription});
			this.ListViewSearchParameters.GridLines = true;
			this.ListViewSearchParameters.HideSelection = false;
			this.ListViewSearchParameters.MultiSelect = false;
			this.ListViewSearchParameters.Name = "ListViewSearchParameters";
			this.ListViewSearchParameters.UseCompatibleStateImageBehavior = false;
			this.ListViewSearchParameters.View = System.Windows.Forms.View.Details;
			this.ListViewSearchParameters.DoubleClick += new System.EventHandler(this.ListViewSearchParameters_DoubleClick);
			this.ListViewSearchParameters.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.ListViewSearchParameters_ColumnClick);
			// 
			// colSearchLabel
			// 
			resources.ApplyResources(this.colSearchLabel, "colSearchLabel");
			// 
			// colSearchParameterId
			// 
			resources.ApplyResources(this.colSearchParameterId, "colSearchParameterId");
			// 
			// colSearchDatatype
			// 
			resources.ApplyResources(this.colSearchDatatype, "colSearchDatatype");
			// 
			// colSearchDescription
			// 
			resources.ApplyResources(this.colSearchDescription, "colSearchDescription");
			// 
			// colLabel
			// 
			resources.ApplyResources(this.colLabel, "colLabel");
			// 
			// colParameterId
			// 
			resources.ApplyResources(this.colParameterId, "colParameterId");
			// 
			// colDatatype
			// 
			resources.ApplyResources(this.colDatatype, "colDatatype");
			// 
			// colDescription
			// 
			resources.ApplyResources(this.colDescription, "colDescription");
			// 
			// picNone
			// 
			resources.ApplyResources(this.picNone, "picNone");
			this.picNone.Name = "picNone";
			this.picNone.TabStop = false;
			// 
			// picUnknown
			// 
			resources.ApplyResources(this.picUnknown, "picUnknown");
			this.picUnknown.Name = "picUnknown";
			this.picUnknown.TabStop = false;
			// 
			// picCompare
			// 
			resources.ApplyResources(this.picCompare, "picCompare");
			this.picCompare.Name = "picCompare";
			this.picCompare.TabStop = false;
			// 
			// picConditionalAccess
			// 
			resources.ApplyResources(this.picConditionalAccess, "picConditionalAccess");
			this.picConditionalAccess.Name = "picConditionalAccess";
			this.picConditionalAccess.TabStop = false;
			// 
			// picGUIControl
			// 
			resources.ApplyResources(this.picGUIControl, "picGUIControl");
			this.picGUIControl.Name = "picGUIControl";
			this.picGUIControl.TabStop = false;
			// 
			// picTransparentReady
			// 
			resources.ApplyResources(this.picTransparentReady, "picTransparentReady");
			this.picTransparentReady.Name = "picTransparentReady";
			this.picTransparentReady.TabStop = false;
			// 
			// colParamAccess
			// 
			resources.ApplyResources(this.colParamAccess, "colParamAccess");
			// 
			// PropertyEditorParameterIdDialog
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.picTransparentReady);
			this.Controls.Add(this.picGUIControl);
			this.Controls.Add(this.picConditionalAccess);
			this.Controls.Add(this.picUnknown);
			this.Controls.Add(this.picNone);
			this.Controls.Add(this.picCompare);
			this.Controls.Add(this.tabParameterSelection);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOk);
			this.Name = "PropertyEditorParameterIdDialog";
			this.Load += new System.EventHandler(this.PropertyEditorParameterIdDialog_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PropertyEditorParameterIdDialog_FormClosing);
			this.tabParameterSelection.ResumeLayout(false);
			this.tabParameter.ResumeLayout(false);
			this.tabGroups.ResumeLayout(false);
			this.tabGroups.PerformLayout();
			this.tabGroupSelection.ResumeLayout(false);
			this.tabGroupSelectionTree.ResumeLayout(false);
			this.tabGroupSelectionId.ResumeLayout(false);
			this.tabSearch.ResumeLayout(false);
			this.tabSearch.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picNone)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picUnknown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picCompare)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picConditionalAccess)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picGUIControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picTransparentReady)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion InitializeComponents

		#endregion Event handlers
	}
}
