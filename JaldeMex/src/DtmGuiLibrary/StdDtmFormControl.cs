/*
 * Provides a Windows Forms control that frames a DTM GUI with a header panel (panel1), an
 * application area (panel3), an OK/Cancel/Apply/Help bar (panel2) and a status strip. The
 * constructor wraps the buttons and status labels in sepi objects and groups them in a property
 * list. It then asks the Gardera frame for an ActiveX presenter and, if one is returned, stamps
 * every property with the presenter's ID and subscribes to its "ShowArea" property. Afterwards the
 * control serves those properties as XML through GetProperty and Subscribe, and handles presenter
 * events that toggle panels or press buttons. DTM callbacks for state, progress and communication
 * are marshalled onto the UI thread before they touch the status strip.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Windows.Forms;

using JaldeMex.Gardera.FrameDtm;
using JaldeMex.Gardera.ZallanexInterfaceHelper;

namespace JaldeMex.DtmGuiLibrary
{
	public class StdDtmFormControl : DtmFormControl, IGarderaDtmActiveX, IGarderaPropertyServer, IGarderaEventable, IOnTheFlyLocalization
	{
		/// <summary>
		/// Only subscriptions the target accepted (return value 0) are kept here, so Dispose
		/// unsubscribes exactly those and no others.
		/// </summary>
		private List<SubscribeInfoReq> ownSubscribtions = new List<SubscribeInfoReq>();

		/// <summary>
		/// Both widths are captured once, at the end of the constructor after layout;
		/// StdDtmFormControl_SizeChanged uses their difference as a fixed baseline.
		/// </summary>
		private int oldStatusStrip1Width;
		private int oldToolStripStatusLabel4Width;

		private string _helpFile;
		private HelpNavigator _helpNavigator;
		private string _helpParameter;

		/// <summary>
		/// Set only when the runtime's DTM implements IGarderaDtmCore and that core returns a
		/// frame.
		/// </summary>
		private IGarderaFrame frameCallback;
		private string dtmId;
		/// <summary>
		/// Filled through an out parameter by GetActiveXPresenter; it becomes the SourceId of every
		/// property and the source passed to statusState and buttonState subscriptions.
		/// </summary>
		private string ActiveXID;
		private IGarderaFrameActiveXPresenter ActiveXPresenter;
		private IGarderaPropertyServer dtmCoreProperties;

		private sepiToolStripStatusLabel statusLabelDTMConnection;
		private sepiToolStripStatusLabel statusLabelDataSource;
		private sepiToolStripStatusLabel statusLabelDataChanged;

		private sepiButton OK;
		private sepiButton Cancel;
		private sepiButton Apply;
		private sepiButton HelpButton;

		/// <summary>
		/// OK and Apply states remembered while the control is disabled, so
		/// EnableDtmFormControl(true) can restore them.
		/// </summary>
		private bool buttonStateOK;
		private bool buttonStateApply;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The four sepi objects below are the published properties; each status label goes into
		/// both statusList and statusState.
		/// </summary>
		private sepiPropertyDirty dirtyFlag = new sepiPropertyDirty();
		private sepiPropertyList propertyList = new sepiPropertyList();
		private sepiStatusList statusList = new sepiStatusList();
		private sepiStatusState statusState = new sepiStatusState();
		private sepiButtonState buttonState = new sepiButtonState();

		private Image imageEndConnection = Properties.Resources.end_connection;
		private Image imageConnect = Properties.Resources.connect;
		private Image imageConnected = Properties.Resources.connected;
		private Image imageNoConnection = Properties.Resources.no_connection;

		private Image imageValuesFromDataset = Properties.Resources.values_from_database;
		private Image imageValuesFromDevice = Properties.Resources.values_from_device;

		/// <summary>
		/// These two resources are converted with ToBitmap so they can be used as status label
		/// images like the others.
		/// </summary>
		private Image imageValueChangedByUser = Properties.Resources.value_is_changed_by_user.ToBitmap();
		private Image imageInvalidValue = Properties.Resources.value_is_out_of_range.ToBitmap();

		/// <summary>
		/// Passes a null runtime to the main constructor and hides the application area afterwards.
		/// </summary>
		public StdDtmFormControl()
			: this(null)
		{
			this.panel3.Hide();
		}

		[CLSCompliant(false)]
		public StdDtmFormControl(IRuntime runtime)
			: base(runtime)
		{
			this.InitializeComponent();

			//Enable ToolTips for the icons on the control
			this.statusStrip1.ShowItemToolTips = true;
			// Each image carries a state name in its Tag, so the shown state can be read back from
			// the image itself.
			this.imageEndConnection.Tag = "Disconnecting";
			this.imageConnect.Tag = "Connecting";
			this.imageConnected.Tag = "Connected";
			this.imageNoConnection.Tag = "Disconnected";
			this.imageValuesFromDataset.Tag = "Database";
			this.imageValuesFromDevice.Tag = "Device";
			this.imageValueChangedByUser.Tag = "ValueIsChangedByUser";
			this.imageInvalidValue.Tag = "InvalidValue";

			//insert visible objects in object lists
			this.propertyList.Add(this.dirtyFlag);
			this.propertyList.Add(this.buttonState);
			this.propertyList.Add(this.statusList);
			this.propertyList.Add(this.statusState);

			this.statusLabelDTMConnection = new sepiToolStripStatusLabel("DTMConnection", this.toolStripStatusLabelDTMConnection);
			this.statusLabelDTMConnection.SetImageAndText(this.imageNoConnection, Localized.Offline);
			this.statusList.Add(this.statusLabelDTMConnection);
			this.statusState.Add(this.statusLabelDTMConnection);

			this.statusLabelDataSource = new sepiToolStripStatusLabel("DataSource", this.toolStripStatusLabelDataSource);
			this.statusLabelDataSource.SetImageAndText(this.imageValuesFromDataset, Localized.DataSet);
			// The data source label starts in data-set mode, so the neighbouring label gets no
			// tooltip until DtmStateChanged reports a connection.
			this.toolStripStatusLabel3.ToolTipText = String.Empty;
			this.statusList.Add(this.statusLabelDataSource);
			this.statusState.Add(this.statusLabelDataSource);

			this.statusLabelDataChanged = new sepiToolStripStatusLabel("InstanceDataSet", this.toolStripStatusLabelInstanceDataSet);
			// The data-changed label starts empty and is filled by DataSetChanged.
			this.statusLabelDataChanged.SetImageAndText(null, null);
			this.statusList.Add(this.statusLabelDataChanged);
			this.statusState.Add(this.statusLabelDataChanged);

			this.Apply = new sepiButton(Localized.Apply, this.buttonApply);
			this.buttonState.Add(this.Apply);
			this.Cancel = new sepiButton(Localized.Cancel, this.buttonCancel);
			this.buttonState.Add(this.Cancel);
			this.OK = new sepiButton(Localized.OK, this.buttonOK);
			this.buttonState.Add(this.OK);
			this.HelpButton = new sepiButton(Localized.Help, this.buttonHelp);
			this.HelpButton.SetEnabled(false);
			this.buttonState.Add(this.HelpButton);

			try
			{
				// Any exception in this block, including a missing FDT or FDTFunctionCall element
				// in the function-call XML, ends in the outer catch; construction then goes on
				// without a presenter.
				if (this.RuntimeInterface != null)
				{
					Jigfdt.Fdt100.IDtm dtm = this.RuntimeInterface.GetDtmInterface();
					IGarderaDtmCore dtmCore = dtm as IGarderaDtmCore;
					if (dtmCore != null)
					{
						this.dtmId = dtmCore.GetDtmID();

						this.frameCallback = dtmCore.GetGarderaFrame();
						if (this.frameCallback != null)
						{
							this.dtmCoreProperties = dtm as IGarderaPropertyServer;

							XmlDocument xmlDocument = new XmlDocument();
							xmlDocument.XmlResolver = null;
							xmlDocument.LoadXml(this.RuntimeInterface.GetFunctionCall());
							XmlElement fdtElement = xmlDocument["FDT"];
							XmlElement functionCallElement = fdtElement["FDTFunctionCall"];
							string functionId = null;
							// Only a namespace-prefixed attribute such as "x:functionId" matches;
							// if none is present, functionId stays null and is passed to the frame
							// as null.
							foreach (XmlAttribute xmlAttribute in functionCallElement.Attributes)
							{
								if (xmlAttribute.Name.EndsWith(":functionId"))
								{
									functionId = xmlAttribute.Value;
									break;
								}
							}

							if (this.frameCallback != null)
							{
								try
								{
									int ret = this.frameCallback.GetActiveXPresenter(this.dtmId,
										functionId, this, out this.ActiveXID, out this.ActiveXPresenter);

									// SourceId is set and ShowArea is subscribed only when the
									// frame returns 0 together with a non-null presenter;
									// otherwise the control keeps no presenter link.
									if (ret == 0 && this.ActiveXPresenter != null)
									{
										//Set here the sourceId of each visual Object in
										//the propertyList and do not change the sourceId after this!!
										//In the futures it could be, that the sourceId have to be added 
										//to each event, if Properties from different DTMs are shown.
										for (int i = 0; i < this.propertyList.PropertyArray.Length; i++)
										{
											sepiProperty sp = this.propertyList.PropertyArray[i];
											sp.SourceId = this.ActiveXID;
										}

										//Subscribing the State of the show button, for the show area as recommended in CoreSpec-v1.1.docx
										this.MakeOwnSubscription(new SubscribeInfoReq(this.ActiveXPresenter,
											this.ActiveXID, "ShowArea"));
									}
								}
								catch (Exception presenterException)
								{
									ErrorManager.OutputError("GetActiveXPresenter failed: " + presenterException.Message);
								}
							}
						}
					}
				}
			}
			catch (Exception Ex)
			{
				StringBuilder sb = new StringBuilder();
				sb.Append("Initialization of ZallanexPrivateInterface failed: " + Ex.Message);
				if (Ex.InnerException != null)
				{
					sb.AppendLine();
					sb.AppendLine("InnerException:");
					sb.AppendLine();
					sb.AppendLine(Ex.InnerException.Message);
					sb.AppendLine();
					sb.AppendLine("StackTrace:");
					sb.AppendLine();
					sb.AppendLine(Ex.InnerException.StackTrace);
				}
				else
				{
					sb.AppendLine("StackTrace:");
					sb.AppendLine();
					sb.AppendLine(Ex.StackTrace);
				}

				ErrorManager.OutputError(sb.ToString());
			}

			// Read after InitializeComponent and the status setup, so the resize baseline reflects
			// the designed layout.
			this.oldStatusStrip1Width = this.statusStrip1.Width;
			this.oldToolStripStatusLabel4Width = this.toolStripStatusLabel4.Width;

			this.toolStripProgressBar1.Visible = false;

			//Set the actual state of the dtm
			this.OnlineStateChanged(this.IsOnline);
			this.DoOnlineBehaviour();
			
			//Set the actual value of the UserLevelEnabled, so the GUI knows the State immediatly
			this.EnableDtmFormControl(this.UserLevelEnabled);
		}

		/// <summary>
		/// A failing Subscribe, whether by a nonzero return or an exception, leaves
		/// ownSubscribtions unchanged; only the exception is logged.
		/// </summary>
		private void MakeOwnSubscription(SubscribeInfoReq sinf)
		{
			try
			{
				int retVal = sinf.target.Subscribe(sinf.targetId, sinf.propertyId, this);
				if (retVal == 0)
				{
					this.ownSubscribtions.Add(sinf);
				}
			}
			catch (Exception ex)
			{
				string msg = string.Format("Subscribe failed: targetId={0}, propertyId={1} (Exception={2})", sinf.targetId, sinf.propertyId, ex.Message);
				ErrorManager.OutputError(msg);
			}
		}

		private void buttonApply_Click(object sender, EventArgs e)
		{
			this.ApplyChanges();
		}

		/// <summary>
		/// The TextChanged events of all three header labels are routed here, but the head panel's
		/// visibility depends only on whether the device name label has text.
		/// </summary>
		private void labelDeviceNameAndType_TextChanged(object sender, EventArgs e)
		{
			if (this.labelDeviceNameAndType.Text != null &&
				this.labelDeviceNameAndType.Text.Length > 0)
			{
				this.tableLayoutPanelHead.Visible = true;
			}
			else
			{
				this.tableLayoutPanelHead.Visible = false;
			}
		}
		// Overridden
		protected override void SetUserLevelDerived(string userLevel)
		{
			switch (userLevel)
			{
				case "Observer":
					this._userLevelEnabled = false;
					break;
				case "Operator":
					this._userLevelEnabled = true;
					break;
				case "Maintenance":
					this._userLevelEnabled = true;
					break;
				case "Planning Engineer":
					this._userLevelEnabled = true;
					break;
				case "Administrator":
					this._userLevelEnabled = true;
					break;
				case "OEM Service":
					this._userLevelEnabled = true;
					break;
				default:
					this._userLevelEnabled = false;
					break;
			}
			this.EnableDtmFormControl(this.UserLevelEnabled);
		}

		/// <summary>
		/// Derived controls can override this to enable or disable their own area; the base version
		/// toggles panel3 as a whole.
		/// </summary>
		protected virtual void EnableDtmFormControlApplicationArea(bool enabled)
		{
			this.panel3.Enabled = enabled;
		}

		public override void EnableDtmFormControl(bool enabled)
		{
			this.EnableDtmFormControlApplicationArea(enabled);
			if (enabled)
			{
				this.OK.SetEnabled(this.buttonStateOK);
				this.Apply.SetEnabled(this.buttonStateApply);
			}
			else if (this.OK.xButton.Enabled.value)
			{
				// The current OK and Apply states are stored before they are disabled, so a later
				// enable restores them instead of forcing them on. OK is enabled only while the
				// control is, so disabling it again keeps the states stored the first time.
				this.buttonStateOK = this.OK.xButton.Enabled.value;
				this.OK.SetEnabled(false);
				this.buttonStateApply = this.Apply.xButton.Enabled.value;
				this.Apply.SetEnabled(false);
			}
		}

		/// <summary>
		/// The button, its remembered state and the published dirty flag change together, so
		/// subscribers of the dirty property follow the Apply button.
		/// </summary>
		public override void EnableButtonApply(bool enabled)
		{
			this.Apply.SetEnabled(enabled);
			this.buttonStateApply = enabled;
			this.dirtyFlag.Set(enabled);
		}

		/// <summary>
		/// Example: modified=true with valid=false shows the invalid-value image, and
		/// modified=false with valid=true clears the label.
		/// </summary>
		public override void DataSetChanged(bool modified, bool valid)
		{
			// The "InstanceDataSet" label shows an invalid data set before a changed one.
			if (!valid)
			{
				this.statusLabelDataChanged.SetImageAndText(this.imageInvalidValue, null);
			}
			else if (modified)
			{
				this.statusLabelDataChanged.SetImageAndText(this.imageValueChangedByUser, null);
			}
			else
			{
				this.statusLabelDataChanged.SetImageAndText(null, null);
			}
		}

		// Show and Hide of the border of panel3
		void MakePanel3Border()
		{
			if (!this.panel1.Visible && !this.panel2.Visible)
			{
				this.panel3.BorderStyle = BorderStyle.None;
			}
			else
			{
				this.panel3.BorderStyle = BorderStyle.Fixed3D;
			}

			// make sure the new shape is redrawn
			this.panel3.Hide();
			this.panel3.Show();
		}

		/// <summary>
		/// The Show*Panel methods change visibility and then recompute panel3's border, so they can
		/// be called in any order.
		/// </summary>
		public void ShowTopPanel(bool sp)
		{
			this.panel1.Visible = sp;
			this.MakePanel3Border();
		}

		public void ShowBottomPanel(bool sp)
		{
			this.panel2.Visible = sp;
			this.MakePanel3Border();
		}

		public void ShowStatusPanel(bool sp)
		{
			this.statusStrip1.Visible = sp;
			this.MakePanel3Border();
		}

		protected override void SetPrivateDialogsAllowedDerived(bool allowed)
		{
			base.SetPrivateDialogsAllowedDerived(allowed);
			// Help follows the setting while a help file is set.
			this.HelpButton.SetEnabled(allowed && this._helpFile != null);
		}

		protected void SetHelpFile(string helpFile, HelpNavigator helpNavigator, string helpParameter)
		{
			this._helpFile = helpFile;
			this._helpNavigator = helpNavigator;
			this._helpParameter = helpParameter;

			if (this.PrivateDialogsAllowed)
			{
				// Help is enabled only when a file is set and private dialogs are allowed. A later
				// disallow or allow turns it off or on again in SetPrivateDialogsAllowedDerived.
				this.HelpButton.SetEnabled(helpFile != null);
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			this.CloseGui(DialogResult.OK);
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.CloseGui(DialogResult.Cancel);
		}

		/// <summary>
		/// Help is anchored to the clicked control, or to this control when the sender is not one.
		/// </summary>
		private void buttonHelp_Click(object sender, EventArgs e)
		{
			Control c = sender as Control;
			if (c == null)
			{
				c = this;
			}

			Help.ShowHelp(c, this._helpFile, this._helpNavigator, this._helpParameter);
		}

		/// <summary>
		/// BeginInvoke queues the call on the UI thread and returns at once, so a background caller
		/// does not wait for the update.
		/// </summary>
		public override void ProgressChanged(bool show, int min, int val, int max)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ProgressChangedDelegate(ProgressChanged), show, min, val, max);
				return;
			}

			// Minimum and Maximum are set before Value so that the value is checked against the
			// new range; val must lie within [min, max].
			this.toolStripProgressBar1.Minimum = min;
			this.toolStripProgressBar1.Maximum = max;
			this.toolStripProgressBar1.Value = val;
			this.toolStripProgressBar1.Visible = show;
		}

		private delegate void ProgressChangedDelegate(bool show, int min, int val, int max);

		/// <summary>
		/// toolStripStatusLabel2 shows the activity image only while communication is running.
		/// </summary>
		public override void CommunicationActivityChanged(bool communicating)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new CommunicationActivityChangedDelegate(CommunicationActivityChanged), communicating);
				return;
			}

			if (communicating)
			{
				this.toolStripStatusLabel2.Image = Properties.Resources.dynamic_value;
			}
			else
			{
				this.toolStripStatusLabel2.Image = null;
			}
		}

		private delegate void CommunicationActivityChangedDelegate(bool communicating);

		/// <summary>
		/// Only the connected state shows device data and sets toolStripStatusLabel3's image. The
		/// two transition states leave that image as it was, and every other state clears both icon
		/// labels.
		/// </summary>
		public override void DtmStateChanged(DtmState dtmState)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new DtmStateChangedDelegate(DtmStateChanged), dtmState);
				return;
			}

			switch (dtmState)
			{
				case DtmState.Cetdsdisconnecting:
					this.statusLabelDTMConnection.SetImageAndText(this.imageEndConnection, Localized.GoingOffline);
					this.statusLabelDataSource.SetImageAndText(this.imageValuesFromDataset, Localized.DataSet);
					this.toolStripStatusLabel3.ToolTipText = String.Empty;
					break;
				case DtmState.Cetdsconnecting:
					this.statusLabelDTMConnection.SetImageAndText(this.imageConnect, Localized.GoingOnline);
					this.statusLabelDataSource.SetImageAndText(this.imageValuesFromDataset, Localized.DataSet);
					this.toolStripStatusLabel3.ToolTipText = String.Empty;
					break;
				case DtmState.Cetdsconnected:
					this.statusLabelDTMConnection.SetImageAndText(this.imageConnected, Localized.Online);
					this.statusLabelDataSource.SetImageAndText(this.imageValuesFromDevice, Localized.DataSetDevice);
					this.toolStripStatusLabel3.ToolTipText = Localized.DataSetDevice;
					this.toolStripStatusLabel3.Image = this.imageValuesFromDevice;
					break;
				default:
					this.statusLabelDTMConnection.SetImageAndText(this.imageNoConnection, Localized.Offline);
					this.statusLabelDataSource.SetImageAndText(this.imageValuesFromDataset, Localized.DataSet);
					this.toolStripStatusLabel3.ToolTipText = String.Empty;
					this.toolStripStatusLabel2.Image = null;
					this.toolStripStatusLabel3.Image = null;
					break;
			}
		}

		private delegate void DtmStateChangedDelegate(DtmState dtmState);


		/// <summary>
		/// Example: with a baseline strip width of 600 and a label4 width of 400, the difference is
		/// 200; at a new strip width of 800 the bar becomes 800 - 200 + 25 = 625 wide and 19 high.
		/// </summary>
		private void StdDtmFormControl_SizeChanged(object sender, EventArgs e)
		{
			int diff = this.oldStatusStrip1Width - this.oldToolStripStatusLabel4Width;
			this.toolStripProgressBar1.Size = new Size(this.statusStrip1.Width - diff + 25, 19);
		}

		/// <summary>
		/// Entering the control triggers a fresh upload and comparison of parameters.
		/// </summary>
		private void StdDtmFormControl_Enter(object sender, EventArgs e)
		{
			this.UploadAndCompareNewParameters();
		}

		/// <summary>
		/// A null, empty or "PropertyList" ID returns the whole list's XML. Any other ID returns
		/// that property's XML, or null and -1 when the property is unknown.
		/// </summary>
		public int GetProperty(string propID, out string value)
		{
			int ret = -1;
			if (propID == null || propID == "PropertyList" || propID == string.Empty)
			{
				value = this.propertyList.Xml();
				ret = 0;
			}
			else
			{
				sepiProperty property = this.propertyList.GetProperty(propID);
				if (property != null)
				{
					value = property.Xml();
					ret = 0;
				}
				else
				{
					value = null;
				}
			}
			return ret;
		}

		/// <summary>
		/// Only "StatusState" and "ButtonState" are forwarded, with this control's ActiveXID as the
		/// source; any other ID is logged.
		/// </summary>
		[CLSCompliant(false)]
		public int Subscribe(string targetID, string propID, IGarderaEventable target)
		{
			if (propID == "StatusState")
			{
				return this.statusState.Subscribe(this.ActiveXID, targetID, propID, target);
			}
			else if (propID == "ButtonState")
			{
				return this.buttonState.Subscribe(this.ActiveXID, targetID, propID, target);
			}
			ErrorManager.OutputError("Subscribe not implemented for: " + propID);
			return 0;
		}

		/// <summary>
		/// The same two property IDs as Subscribe are dispatched, and any other ID is logged.
		/// </summary>
		public int Unsubscribe(string targetID, string propID)
		{
			if (propID == "StatusState")
			{
				return this.statusState.Unsubscribe(targetID, propID);
			}
			else if (propID == "ButtonState")
			{
				return this.buttonState.Unsubscribe(targetID, propID);
			}
			ErrorManager.OutputError("Unsubscribe not implemented for: " + propID);
			return 0;
		}

		/// <summary>
		/// Last Identification flag received in a ShowArea event; it starts out shown.
		/// </summary>
		private bool m_showIdentification = true;

		/// <summary>
		/// Parse and lookup errors in either handled event are logged inside its case, and the
		/// method returns 0 in every case.
		/// </summary>
		public int Event(string sourceID, string eventID, string value)
		{
			switch (eventID)
			{
				case "ShowArea":
					// Expects Identification, Action and Status children, each with a "value"
					// attribute that bool.Parse accepts, such as "true". The panels are switched
					// in that order, so a missing or bad Status still leaves the top and bottom
					// panels already changed.
					try
					{
						XmlDocument xd = new XmlDocument();
						xd.XmlResolver = null;
						xd.LoadXml(value);
						XmlElement xe = xd["ShowArea"];

						string identification = xe["Identification"].Attributes["value"].Value;
						this.m_showIdentification = bool.Parse(identification);
						this.ShowTopPanel(this.m_showIdentification);

						string actions = xe["Action"].Attributes["value"].Value;
						bool action = bool.Parse(actions);
						this.ShowBottomPanel(action);

						string status = xe["Status"].Attributes["value"].Value;
						bool showStatus = bool.Parse(status);
						this.ShowStatusPanel(showStatus);
					}
					catch (Exception exception)
					{
						ErrorManager.OutputError(String.Format("Event({0}) failed: {1}", eventID, exception.Message));
					}
					break;

				// The "name" attribute maps OK, Cancel and Apply to the same actions the local
				// buttons perform.
				case "ButtonPressed":
					try
					{
						XmlDocument xd = new XmlDocument();
						xd.XmlResolver = null;
						xd.LoadXml(value);
						XmlElement xe = xd["ButtonPressed"];

						if (xe != null)
						{
							string mButton = xe.Attributes["name"].Value;
							switch (mButton)
							{
								case "OK":
									this.CloseGui(DialogResult.OK);
									break;
								case "Cancel":
									this.CloseGui(DialogResult.Cancel);
									break;
								case "Apply":
									this.ApplyChanges();
									break;
								default:
									ErrorManager.OutputError("Got Event ButtonPressed with unexpected button: " + mButton);
									break;
							}
						}
						else
						{
							ErrorManager.OutputError(String.Format("Unexpected Xml document for Event({0}): {1}", eventID, value));
						}
					}
					catch (Exception exception)
					{
						ErrorManager.OutputError(String.Format("Event({0}) failed: {1}", eventID, exception.Message));
					}
					break;

				default:
					ErrorManager.OutputError("Got unexpected event: " + eventID);
					break;
			}
			return 0;
		}

		/// <summary>
		/// Only buttons, and status entries that are sepiToolStripStatusLabel instances, have their
		/// texts refreshed; other status entries are skipped.
		/// </summary>
		public bool UpdateLanguage()
		{
			//update the Texts of objects without explicit access
			foreach (sepiButton sB in this.buttonState.GetSepiButtons())
			{
				sB.UpdateLanguage();
			}

			foreach (sepiStatus sS in this.statusState.GetSepiStatus())
			{
				sepiToolStripStatusLabel sTSL = sS as sepiToolStripStatusLabel;
				if (sTSL != null)
				{
					sTSL.UpdateLanguage();
				}
			}

			return false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// The subscriptions made on the presenter are undone before the designer components
			// and the base are disposed.
			if (this.ownSubscribtions.Count > 0)
			{
				foreach (SubscribeInfoReq sinf in this.ownSubscribtions)
				{
					sinf.target.Unsubscribe(sinf.targetId, sinf.propertyId);
				}

				this.ownSubscribtions.Clear();
			}


			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StdDtmFormControl));
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonApply = new System.Windows.Forms.Button();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelDTMConnection = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelDataSource = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelInstanceDataSet = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel6 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanelHead = new System.Windows.Forms.TableLayoutPanel();
			this.labelDtmSpecificLine = new System.Windows.Forms.Label();
			this.labelDeviceDescription = new System.Windows.Forms.Label();
			this.labelDeviceNameAndType = new System.Windows.Forms.Label();
			this.decriptionArea = new System.Windows.Forms.PictureBox();
			this.devicePicture = new System.Windows.Forms.PictureBox();
			this.companyLogo = new System.Windows.Forms.PictureBox();
			this.panel2.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tableLayoutPanelHead.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.decriptionArea)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.devicePicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.companyLogo)).BeginInit();
			this.SuspendLayout();
			// 
			// panel3
			// 
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			this.panel3.TabStop = true;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.buttonHelp);
			this.panel2.Controls.Add(this.buttonOK);
			this.panel2.Controls.Add(this.buttonCancel);
			this.panel2.Controls.Add(this.buttonApply);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// buttonApply
			// 
			resources.ApplyResources(this.buttonApply, "buttonApply");
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelDTMConnection,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3,
            this.toolStripStatusLabelDataSource,
            this.toolStripStatusLabelInstanceDataSet,
            this.toolStripStatusLabel6,
            this.toolStripStatusLabel5,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel4,
            this.toolStripProgressBar1});
			resources.ApplyResources(this.statusStrip1, "statusStrip1");
			this.statusStrip1.Name = "statusStrip1";
			// 
			// toolStripStatusLabelDTMConnection
			// 
			resources.ApplyResources(this.toolStripStatusLabelDTMConnection, "toolStripStatusLabelDTMConnection");
			this.toolStripStatusLabelDTMConnection.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
			this.toolStripStatusLabelDTMConnection.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
			this.toolStripStatusLabelDTMConnection.Image = global::JaldeMex.DtmGuiLibrary.Properties.Resources.no_connection;
			this.toolStripStatusLabelDTMConnection.Name = "toolStripStatusLabelDTMConnection";
			// 
			// toolStripStatusLabel2
			// 
			resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
			this.toolStripStatusLabel2.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
			this.toolStripStatusLabel2.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			// 
			// toolStripStatusLabel3
			// 
			resources.ApplyResources(this.toolStripStatusLabel3, "toolStripStatusLabel3");
			this.toolStripStatusLabel3.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Left;
			this.toolStripStatusLabel3.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
			this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
			// 
			// toolStripStatusLabelDataSource
			// 
			resources.ApplyResources(this.toolStripStatusLabelDataSource, "toolStripStatusLabelDataSource");
			this.toolStripStatusLabelDataSource.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
			this.toolStripStatusLabelDataSource.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
			this.toolStripStatusLabelDataSource.Image = global::JaldeMex.DtmGuiLibrary.Properties.Resources.values_from_database;
			this.toolStripStatusLabelDataSource.Name = "toolStripStatusLabelDataSource";
			// 
			// toolStripStatusLabelInstanceDataSet
			// 
			resources.ApplyResources(this.toolStripStatusLabelInstanceDataSet, "toolStripStatusLabelInstanceDataSet");
			this.toolStripStatusLabelInstanceDataSet.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
			this.toolStripStatusLabelInstanceDataSet.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
			this.toolStripStatusLabelInstanceDataSet.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripStatusLabelInstanceDataSet.Image = global::JaldeMex.DtmGuiLibrary.Properties.Resources.no_connection;
			this.toolStripStatusLabelInstanceDataSet.Name = "toolStripStatusLabelInstanceDataSet";
			// 
			// toolStripStatusLabel6
			// 
			resources.ApplyResources(this.toolStripStatusLabel6, "toolStripStatusLabel6");
			this.toolStripStatusLabel6.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
			this.toolStripStatusLabel6.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
			this.toolStripStatusLabel6.Name = "toolStripStatusLabel6";
			// 
			// toolStripStatusLabel5
			// 
			resources.ApplyResources(this.toolStripStatusLabel5, "toolStripStatusLabel5");
			this.toolStripStatusLabel5.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
			this.toolStripStatusLabel5.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
			this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
			// 
			// toolStripStatusLabel1
			// 
			resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
			this.toolStripStatusLabel1.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
			this.toolStripStatusLabel1.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
			this.toolStripStatusLabel1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			// 
			// toolStripStatusLabel4
			// 
			resources.ApplyResources(this.toolStripStatusLabel4, "toolStripStatusLabel4");
			this.toolStripStatusLabel4.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)));
			this.toolStripStatusLabel4.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedOuter;
			this.toolStripStatusLabel4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.None;
			this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.tableLayoutPanelHead);
			this.panel1.Controls.Add(this.decriptionArea);
			this.panel1.Controls.Add(this.devicePicture);
			this.panel1.Controls.Add(this.companyLogo);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// tableLayoutPanelHead
			// 
			resources.ApplyResources(this.tableLayoutPanelHead, "tableLayoutPanelHead");
			this.tableLayoutPanelHead.Controls.Add(this.labelDtmSpecificLine, 0, 2);
			this.tableLayoutPanelHead.Controls.Add(this.labelDeviceDescription, 0, 1);
			this.tableLayoutPanelHead.Controls.Add(this.labelDeviceNameAndType, 0, 0);
			this.tableLayoutPanelHead.Name = "tableLayoutPanelHead";
			// 
			// labelDtmSpecificLine
			// 
			resources.ApplyResources(this.labelDtmSpecificLine, "labelDtmSpecificLine");
			this.labelDtmSpecificLine.Name = "labelDtmSpecificLine";
			this.labelDtmSpecificLine.TextChanged += new System.EventHandler(this.labelDeviceNameAndType_TextChanged);
			// 
			// labelDeviceDescription
			// 
			resources.ApplyResources(this.labelDeviceDescription, "labelDeviceDescription");
			this.labelDeviceDescription.Name = "labelDeviceDescription";
			this.labelDeviceDescription.TextChanged += new System.EventHandler(this.labelDeviceNameAndType_TextChanged);
			// 
			// labelDeviceNameAndType
			// 
			resources.ApplyResources(this.labelDeviceNameAndType, "labelDeviceNameAndType");
			this.labelDeviceNameAndType.Name = "labelDeviceNameAndType";
			this.labelDeviceNameAndType.TextChanged += new System.EventHandler(this.labelDeviceNameAndType_TextChanged);
			// 
			// decriptionArea
			// 
			this.decriptionArea.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.decriptionArea, "decriptionArea");
			this.decriptionArea.Name = "decriptionArea";
			this.decriptionArea.TabStop = false;
			// 
			// devicePicture
			// 
			resources.ApplyResources(this.devicePicture, "devicePicture");
			this.devicePicture.Name = "devicePicture";
			this.devicePicture.TabStop = false;
			// 
			// companyLogo
			// 
			resources.ApplyResources(this.companyLogo, "companyLogo");
			this.companyLogo.Name = "companyLogo";
			this.companyLogo.TabStop = false;
			// 
			// StdDtmFormControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.panel1);
			this.Name = "StdDtmFormControl";
			this.Enter += new System.EventHandler(this.StdDtmFormControl_Enter);
			this.SizeChanged += new System.EventHandler(this.StdDtmFormControl_SizeChanged);
			this.panel2.ResumeLayout(false);
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tableLayoutPanelHead.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.decriptionArea)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.devicePicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.companyLogo)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Records one subscription's target server, target ID and property ID, so that Dispose can
		/// call Unsubscribe with the same values.
		/// </summary>
		private class SubscribeInfoReq
		{
			public IGarderaPropertyServer target;
			public string targetId;
			public string propertyId;

			public SubscribeInfoReq(IGarderaPropertyServer target, string targetId, string propertyId)
			{
				this.target = target;
				this.targetId = targetId;
				this.propertyId = propertyId;
			}
		}

		/// <summary>
		/// This public application area is what EnableDtmFormControlApplicationArea toggles; its
		/// border follows the visibility of panel1 and panel2.
		/// </summary>
		public Panel panel3;
		private Panel panel2;
		private Button buttonApply;
		private Button buttonCancel;
		private Button buttonOK;
		private Button buttonHelp;
		private StatusStrip statusStrip1;
		private ToolStripStatusLabel toolStripStatusLabelDTMConnection;
		private ToolStripStatusLabel toolStripStatusLabelDataSource;
		private ToolStripStatusLabel toolStripStatusLabel3;
		private ToolStripStatusLabel toolStripStatusLabelInstanceDataSet;
		private ToolStripStatusLabel toolStripStatusLabel6;
		private ToolStripStatusLabel toolStripStatusLabel5;
		private ToolStripStatusLabel toolStripStatusLabel4;
		/// <summary>
		/// The header picture boxes and labels are public so other code can fill them; a non-empty
		/// device name makes the head table visible.
		/// </summary>
		public PictureBox decriptionArea;
		public PictureBox devicePicture;
		public PictureBox companyLogo;
		private ToolStripStatusLabel toolStripStatusLabel1;
		private ToolStripProgressBar toolStripProgressBar1;
		private ToolStripStatusLabel toolStripStatusLabel2;
		public Label labelDeviceNameAndType;
		public Label labelDtmSpecificLine;
		public Label labelDeviceDescription;
		public TableLayoutPanel tableLayoutPanelHead;
		public Panel panel1;
	}
}
