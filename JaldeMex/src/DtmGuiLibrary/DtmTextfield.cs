/*
 * Shows one device parameter as a row of caption, state icon, text box and unit, bound through the
 * base class's ParameterId. Typing runs the parameter's CheckUserInput and only refreshes the
 * state icon and tooltip; leaving the control commits the text with SetControlString. UpdateValue
 * redraws the text and icon according to controlState and then reapplies access through
 * UpdateAccess. skipEvents keeps the change handlers from treating text written by code as user
 * input. DrawControl sizes and places the children from the text box height, and reruns on font
 * and size changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Visual control for a value input.
    /// </summary>
    public class DtmTextfield : DtmControl
    {
        /// <summary>
        /// Parameter readonly
        /// </summary>
        public enum ParameterReadOnly
        {
            /// <summary>
            /// Access type is determined by tha parameter access text.
            /// </summary>
            Auto = 0,
            /// <summary>
            /// parameter is set to readonly.
            /// </summary>
            Yes
        }

        /// <summary>
        /// Holds the context menu and is released in Dispose; it is separate from the base class's
        /// own container, which base.Dispose releases.
        /// </summary>
        private IContainer components;
        private Label lblLabel;
        private PictureBox picState;
        private TextBox txtValue;
        private Label lblUnit;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem mnuReset;
        private ToolStripMenuItem mnuInfo;

        /// <summary>
        /// Pixel layout values for DrawControl: marginWidth is the gap after each child,
        /// marginRight is extra space on the right, and marginBottom is added to the text box
        /// height to give the control height.
        /// </summary>
        private int marginLeft = 0;
        private int marginWidth = 2;
        private int marginTop = 1;
        private int marginRight = 2;
        private int marginBottom = 4;
        /// <summary>
        /// Child widths are multiples of the text box height; with a height of 20 the caption gets
        /// 70, the value 76 and the unit 40 pixels before DrawControl widens the caption.
        /// </summary>
        private double widthFactorLabel = 3.5;
        private double widthFactorValue = 3.8;
        private double widthFactorUnit = 2.0;

        /// <summary>
        /// Auto leaves editability to the parameter's access string; Yes forces read-only.
        /// </summary>
        private ParameterReadOnly readOnlyParameter = ParameterReadOnly.Auto;

        /// <summary>
        /// Releases the resources used by the control.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Initialize the GUI control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DtmTextfield));
            this.lblLabel = new System.Windows.Forms.Label();
            this.picState = new System.Windows.Forms.PictureBox();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuReset = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.txtValue = new System.Windows.Forms.TextBox();
            this.lblUnit = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picState)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblLabel
            // 
            this.lblLabel.AutoEllipsis = true;
            resources.ApplyResources(this.lblLabel, "lblLabel");
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.UseCompatibleTextRendering = true;
            // 
            // picState
            // 
            this.picState.ContextMenuStrip = this.contextMenu;
            this.picState.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.picState, "picState");
            this.picState.Name = "picState";
            this.picState.TabStop = false;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuReset,
            this.mnuInfo});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // mnuReset
            // 
            this.mnuReset.Name = "mnuReset";
            resources.ApplyResources(this.mnuReset, "mnuReset");
            this.mnuReset.Click += new System.EventHandler(this.mnuReset_Click);
            // 
            // mnuInfo
            // 
            this.mnuInfo.Name = "mnuInfo";
            resources.ApplyResources(this.mnuInfo, "mnuInfo");
            this.mnuInfo.Click += new System.EventHandler(this.mnuInfo_Click);
            // 
            // txtValue
            // 
            resources.ApplyResources(this.txtValue, "txtValue");
            this.txtValue.Name = "txtValue";
            this.txtValue.TextChanged += new System.EventHandler(this.txtValue_TextChanged);
            // 
            // lblUnit
            // 
            this.lblUnit.AutoEllipsis = true;
            resources.ApplyResources(this.lblUnit, "lblUnit");
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.UseCompatibleTextRendering = true;
            // 
            // DtmTextfield
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtValue);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.lblLabel);
            this.Controls.Add(this.picState);
            this.Name = "DtmTextfield";
            this.Validating += new System.ComponentModel.CancelEventHandler(this.DtmTextfield_Validating);
            this.FontChanged += new System.EventHandler(this.DtmTextfield_FontChanged);
            this.SizeChanged += new System.EventHandler(this.DtmTextfield_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.picState)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Text color of value field.
        /// </summary>
        [Browsable(true), Category("Parameter Control"), Description("The text color of the value field.")]
        public Color ValueForeColor
        {
            get
            {
                return txtValue.ForeColor;
            }
            set
            {
                // The setter colours all three texts, while the getter reads only the text box.
                lblLabel.ForeColor = value;
                txtValue.ForeColor = value;
                lblUnit.ForeColor = value;
            }
        }

        /// <summary>
        /// Text align of value field.
        /// </summary>
        [Browsable(true), Category("Parameter Control"), Description("The text align of the value field.")]
        public HorizontalAlignment ValueTextAlign
        {
            get
            {
                return this.txtValue.TextAlign;
            }
            set
            {
                this.txtValue.TextAlign = value;
            }
        }

        /// <summary>
        /// Access type - use only if you want to override the default access type.
        /// </summary>
        [Description("Sets the access of the parameter to read-only."), Browsable(true), Category("Parameter Control")]
        public ParameterReadOnly ReadOnlyParameter
        {
            get
            {
                return readOnlyParameter;
            }
            set
            {
                readOnlyParameter = value;
                // Applied at once; with no bound parameter UpdateAccess makes the field editable
                // regardless of the chosen value.
                UpdateAccess();
            }
        }

        /// <summary>
        /// Constructor for DtmTextfield.
        /// </summary>
        public DtmTextfield()
            : base()
        {
            InitializeComponent();
            // No parameter is bound yet and the control has no parent, so IconManager is reached
            // through the fallback form control and the neutral icon is shown.
            picState.Image = IconManager.GetIconAccordingToValueState(ValueState.None, parameterData, false).ToBitmap();
            DrawControl();
        }

        /// <summary>
        /// Callback for text change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtValue_TextChanged(object sender, EventArgs e)
        {
            // The base ParameterId setter sets skipEvents while unbound, and UpdateValue sets it
            // around placeholder text.
            if (skipEvents || parameterData == null)
                return;
            bool isChanged;
            ValueState valueState;
            // Only checks the text; isChanged and valueState pick the icon, and nothing is stored
            // until Validating.
            parameterData.CheckUserInput(txtValue.Text, out isChanged, out valueState);
            // Each keystroke gets a new bitmap, so the one it replaces is released.
            Image oldImage = picState.Image;
            picState.Image = IconManager.GetIconAccordingToValueState(valueState, parameterData, isChanged).ToBitmap();
            oldImage.Dispose();
            // parameterData is known to be non-null here, which UpdateToolTip relies on.
            UpdateToolTip();
        }

        /// <summary>
        /// Callback for validation request.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DtmTextfield_Validating(object sender, CancelEventArgs e)
        {
            if (skipEvents || parameterData == null)
            {
                return;
            }
            // The text is committed when focus leaves. e.Cancel is never set, so an invalid entry
            // only changes controlState and does not hold focus. The state is IdOk while the text is
            // committed, so the redraw of a stored value shows the value.
            controlState = ControlState.IdOk;
            ErrorItem error = parameterData.SetControlString(txtValue.Text);
            if (error != null)
            {
                // In this state UpdateValue shows the datatype placeholder, and the Reset menu
                // item restores the stored control string.
                controlState = ControlState.DatatypeDoesNotFit;
            }
        }

        /// <summary>
        /// The update font is performed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DtmTextfield_FontChanged(object sender, EventArgs e)
        {
            ChangeFont();
        }

        /// <summary>
        /// Callback for the resize event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DtmTextfield_SizeChanged(object sender, EventArgs e)
        {
            ChangeSize();
        }

        /// <summary>
        /// Callback for context menu action
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuReset_Click(object sender, EventArgs e)
        {
            // An unbound control has nothing to reset.
            if (parameterData == null)
                return;
            // After a failed commit, Reset brings back the stored control string and marks the
            // state valid; otherwise it reverts to the last value and commits that, so the stored
            // string matches the text.
            if (controlState == ControlState.DatatypeDoesNotFit)
            {
                txtValue.Text = parameterData.GetControlString();
                controlState = ControlState.IdOk;
            }
            else
            {
                txtValue.Text = parameterData.GetLastValueString();
                parameterData.SetControlString(txtValue.Text);
            }
        }

        /// <summary>
        /// Show parameter information.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuInfo_Click(object sender, EventArgs e)
        {
            if (ParentFormControl != null)
            {
                // The dialog is built in both branches because its GetInfo text is also needed
                // when private dialogs are not allowed; that text is then sent to the error
                // manager as an Info-level item instead of a modal dialog.
                InfoContextDialog dlg = new InfoContextDialog(parameterData);
                if (ParentFormControl.PrivateDialogsAllowed)
                {
                    dlg.ShowDialog();
                }
                else
                {
                    ErrorItem error = new ErrorItem(dlg.GetInfo());
                    error.ErrorLevel = ErrorItem.Level.Info;
                    ParentFormControl.ErrorManager.OutputError(error);
                }
            }
        }

        /// <summary>
        /// Updates all elements depending in the language.
        /// </summary>
        public override void UpdateLanguage()
        {
            if (parameterData != null)
            {
                // A text box can only edit simple datatypes, so any other datatype marks the
                // control as not fitting and read-only; UpdateValue then shows a placeholder
                // instead of the value.
                if (!(parameterData.Dtd is DatatypeDescriptorSimple))
                {
                    controlState = ControlState.DatatypeDoesNotFit;
                    txtValue.ReadOnly = true;
                }
                UpdateLabel();
                UpdateUnit();
            }
        }

        /// <summary>
        /// Updates the label.
        /// </summary>
        private void UpdateLabel()
        {
            if (parameterData != null)
            {
                string text;
                ErrorItem error = DataManager.GetLabel(parameterData, out text);
                if (error == null)
                {
                    lblLabel.Text = text;
                }
                else
                {
                    lblLabel.Text = string.Empty;
                    // Adds to errorItem, which the ParameterId setter clears before the parameter
                    // lookup, so errors from the label and unit lookups collect together.
                    errorItem += error;
                }
            }
            else  // parameterData == null
            {
                lblLabel.Text = string.Empty;
            }
        }

        /// <summary>
        /// Updates the unit.
        /// </summary>
        private void UpdateUnit()
        {
            if (parameterData != null)
            {
                string text;
                ErrorItem error = DataManager.GetUnit(parameterData, out text);
                if (error == null)
                {
                    lblUnit.Text = text;
                }
                else
                {
                    // A Warning-level unit error only blanks the unit; any other level is also
                    // recorded in errorItem.
                    if (error.ErrorLevel == ErrorItem.Level.Warning)
                    {
                        lblUnit.Text = null;
                    }
                    else
                    {
                        lblUnit.Text = null;
                        errorItem += error;
                    }
                }
            }
            else
            {
                lblUnit.Text = string.Empty;
            }
        }

        /// <summary>
        /// Method for updating all elements with a value (icon, state icon; strings)
        /// </summary>
        /// <returns>true if any action was done.</returns>
        public override bool UpdateValue()
        {
            bool actionDone = false;
            if (controlState == ControlState.IdOk && parameterData != null)
            {
                // While the parameter carries an error, the current text is kept and only the icon
                // is redrawn.
                if (parameterData.ErrorItem == null)
                {
                    // skipEvents is not set here, so this assignment raises TextChanged and the
                    // new text is checked again.
                    txtValue.Text = parameterData.GetControlString();
                }
                picState.Image = IconManager.GetIconAccordingToValueState(parameterData.GetParameterValueState(), 
                    parameterData, parameterData.IsValueChanged()).ToBitmap();
            }
            else if (controlState == ControlState.DatatypeDoesNotFit)
            {
                // Without skipEvents the placeholder such as "<TYPE>" would be passed to
                // CheckUserInput as user input.
                skipEvents = true;
                txtValue.Text = "<" + parameterData.Dtd.SimpleTypeName + ">";
                skipEvents = false;
                picState.Image = global::JaldeMex.DtmGuiLibrary.Properties.Resources.Invalid_value_DTM.ToBitmap();
            }
            else
            {
                skipEvents = true;
                txtValue.Text = string.Empty;
                skipEvents = false;
                // With no usable parameter the text is cleared and the neutral icon is shown.
                picState.Image = IconManager.GetIconAccordingToValueState(ValueState.None, null, false).ToBitmap();
            }
            UpdateAccess();
            return actionDone;
        }

        /// <summary>
        /// Updates the tooltip.
        /// </summary>
        public override void UpdateToolTip()
        {
            // Reads parameterData without a null check, so a parameter must be bound; the text
            // change handler calls this only after its own null check. Only the state icon gets a
            // tooltip.
            toolTip.RemoveAll();
            toolTip.InitialDelay = 5; // milliseconds
            toolTip.SetToolTip(picState, parameterData.ToolTipInfo.Text);
        }

        /// <summary>
        /// Updates the parameter access.
        /// </summary>
        private void UpdateAccess()
        {
            if (parameterData != null)
            {
                if (this.readOnlyParameter == ParameterReadOnly.Auto)
                {
                    string access;
                    parameterData.DataManager.GetAccess(parameterData, out access);
                    // "noAccess" and "readWrite" make the field editable, "read" makes it
                    // read-only, and any other value, null included, disables caption, value and
                    // unit. The state icon is enabled in every case.
                    switch (access)
                    {
                        case "noAccess":
                        case "readWrite":
                            txtValue.ReadOnly = false;
                            lblLabel.Enabled = true;
                            picState.Enabled = true;
                            txtValue.Enabled = true;
                            lblUnit.Enabled = true;
                            // The tooltip is cleared only in the editable cases; the "read" case
                            // keeps the existing tooltip.
                            toolTip.RemoveAll();
                            toolTip.InitialDelay = 5;
                            break;
                        case "read":
                            txtValue.ReadOnly = true;
                            lblLabel.Enabled = true;
                            picState.Enabled = true;
                            txtValue.Enabled = true;
                            lblUnit.Enabled = true;
                            break;
                        default:
                            lblLabel.Enabled = false;
                            picState.Enabled = true;
                            txtValue.Enabled = false;
                            lblUnit.Enabled = false;
                            break;
                    }
                }
                else if (this.readOnlyParameter == ParameterReadOnly.Yes)
                {
                    // Read-only is forced whatever the access string says, and all parts stay
                    // enabled.
                    this.txtValue.ReadOnly = true;
                    lblLabel.Enabled = true;
                    picState.Enabled = true;
                    txtValue.Enabled = true;
                    lblUnit.Enabled = true;
                }
            }
            else
            {
                // An unbound control returns to the plain editable look.
                txtValue.ReadOnly = false;
                lblLabel.Enabled = true;
                picState.Enabled = true;
                txtValue.Enabled = true;
                lblUnit.Enabled = true;
                toolTip.RemoveAll();
                toolTip.InitialDelay = 5;
            }
        }

        private void ChangeFont()
        {
            lblLabel.Font = this.Font;
            txtValue.Font = this.Font;
            lblUnit.Font = this.Font;
            DrawControl();
        }

        private void ChangeSize()
        {
            DrawControl();
        }

        private void DrawControl()
        {
            // Everything scales with the text box height, which follows the font. Example: h=20
            // gives caption 70, icon 20, value 76 and unit 40; totalWidth = 70+20+76+40+4*2+2 =
            // 216.
            int h = txtValue.Height;
            lblLabel.Height = h;
            lblUnit.Height = h;
            lblLabel.Width = (int)(h * widthFactorLabel);
            txtValue.Width = (int)(h * widthFactorValue);
            lblUnit.Width = (int)(h * widthFactorUnit);
            // The state icon is square and capped at 32 pixels.
            if (h > 32)
            {
                picState.Width = 32;
                picState.Height = 32;
            }
            else
            {
                picState.Width = h;
                picState.Height = h;
            }
            int totalWidth = (lblLabel.Width + picState.Width + txtValue.Width + lblUnit.Width + 4 * marginWidth + marginRight);
            if (this.Width < totalWidth)
            {
                // set to minimum allowed
                this.Width = totalWidth;
            }
            else
            {
                // resize - increase label width by delta
                int delta = this.Width - totalWidth;
                lblLabel.Width = lblLabel.Width + delta;
            }
            // Continuing the example, the height becomes 24 and the children start at x = 0, 156,
            // 178 and 256, so the unit ends at 296 and leaves 4 pixels (the last gap plus
            // marginRight) to the edge.
            this.Height = h + marginBottom;
            int left = marginLeft;
            lblLabel.Top = marginTop;
            lblLabel.Left = left;
            left = left + lblLabel.Width + marginWidth;
            picState.Top = marginTop;
            picState.Left = left;
            left = left + picState.Width + marginWidth;
            txtValue.Top = marginTop;
            txtValue.Left = left;
            left = left + txtValue.Width + marginWidth;
            lblUnit.Top = marginTop;
            lblUnit.Left = left;
            left = left + lblUnit.Width + marginWidth;
            // Repaints at once so the new layout shows without waiting for the next paint.
            this.Refresh();
        }
    }
}
