using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Base class for all user interface controls used in Device-DTMs.
    /// Provides access to the IDtmControl interface and common properties and methods.
    /// </summary>
    public class DtmControl : UserControl, IDtmControl
    {
        private String parameterId;
        /// <summary>
        /// Base data for the control; direct access is only allowed within this library.
        /// </summary>
        protected ParameterData parameterData;
        /// <summary>
        /// The state of the control, must be provided by inherited classes.
        /// </summary>
        protected ControlState controlState;

        /// <summary>
        /// Error provided by method of inherited classes, supplied by user interface control.
        /// Used to generate extended tooltip text.
        /// </summary>
        protected ErrorItem errorItem;
        /// <summary>
        /// Flag controlling event handler.
        /// </summary>
        protected bool skipEvents;
        /// <summary>
        /// Used to reset user interface control when switching from offline to online mode.
        /// </summary>
        protected Color backColorBuffer;
        /// <summary>
        /// Tool tip support.
        /// </summary>
        protected ToolTip toolTip;

        private TimeSpan monitoringRefreshTime;

        private DtmFormControl parentFormControl;

        /// <summary>
        /// Designer components container.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Returns the form control containing this control.
        /// </summary>
        public DtmFormControl ParentFormControl
        {
            get
            {
                // Looked up lazily and cached only once found.
                if (parentFormControl == null)
                {
                    // The parent chain is walked only at runtime.
                    if (GlobalData.IsRuntime)
                    {
                        parentFormControl = FindParentFormControl(this);
                    }
                    if (parentFormControl == null)
                    {
                        // At design time, or before the control is placed in a form, the temporary
                        // form control is returned without caching. A later call retries the
                        // lookup.
                        return GlobalData.TempDtmFormControl;
                    }
                }
                return parentFormControl;
            }
        }

        private DtmFormControl FindParentFormControl(Control control)
        {
            DtmFormControl result = null;
            if (control != null)
            {
                // The recursion ends at the top of the chain, where Parent is null, and returns
                // null.
                result = control as DtmFormControl;
                if (result == null)
                {
                    result = FindParentFormControl(control.Parent);
                }
             }
            return result;
        }
 
        /// <summary>
        /// Returns the DataManager.
        /// </summary>
        public DataManagement DataManager
        {
            get
            {
                // This goes through ParentFormControl, so an unplaced control uses the temporary
                // form control's manager.
                return this.ParentFormControl.DataManager;
            }
        }

        /// <summary>
        /// Returns the Icon Manager.
        /// </summary>
        public IconManagement IconManager
        {
            get
            {
                return this.ParentFormControl.IconManager;
            }
        }

        /// <summary>
        /// Returns the Error Manager.
        /// </summary>
        public ErrorManagement ErrorManager
        {
            get
            {
                return this.ParentFormControl.ErrorManager;
            }
        }

        /// <summary>
        /// Defines the monitoring rereshtime of the control.
        /// </summary>
        [Browsable(true), Category("Parameter Control")]
        public TimeSpan MonitoringRefreshTime
        {
            set
            {
                // The value only reaches parameterData when ParameterId is next assigned.
                monitoringRefreshTime = value;
            }
            get
            {
                return monitoringRefreshTime;
            }
        }

        /// <summary>
        /// ID of parameter displayed by and linked with this user interface element.
        /// </summary>
        [Description("ID of the device parameter.")]
        [Editor(typeof(PropertyEditorParameterId), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(true), Category("Parameter Control")]
        public virtual String ParameterId
        {
            get
            {
                return parameterId;
            }
            set
            {
                // The previous error is cleared even when the new value is null.
                errorItem = null;
                if (value == null)
                {
                    // Null is ignored and leaves the binding unchanged. An empty string unbinds
                    // the control.
                    return;
                }
                parameterId = value;
                if ((parameterId != null) && (parameterId.Length > 0))
                {
                    errorItem = DataManager.GetParameterData(parameterId, out parameterData);
                    if (errorItem == null)
                    {
                        // The state is set to IdOk before UpdateLanguage and UpdateValue, because
                        // overrides such as DtmTextfield only fill in values in that state.
                        controlState = ControlState.IdOk;
                        UpdateLanguage();
                        UpdateValue();
                        BackColor = backColorBuffer;
                        // This copies the current MonitoringRefreshTime, so set that property
                        // before ParameterId.
                        parameterData.RefreshTime = MonitoringRefreshTime;
                    }
                    else
                    {
                        controlState = ControlState.IdUnknown;
                        // A red background marks an id unknown to the data manager.
                        BackColor = Color.Red;
                    }
                    // Events are re-enabled for both a known and an unknown id.
                    skipEvents = false;
                }
                else
                {
                    // Events are suppressed while no parameter is bound, so text changes are not
                    // checked.
                    skipEvents = true;
                    controlState = ControlState.IdNotSet;
                    BackColor = backColorBuffer;
                    parameterData = null;
                    UpdateLanguage();
                    UpdateValue();
                }
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DtmControl() : base()
        {
            controlState = ControlState.IdNotSet;
            backColorBuffer = BackColor;
            InitializeComponent();
            // The tooltip is released with the control's components.
            components = new System.ComponentModel.Container();
            toolTip = new ToolTip(components);
        }

        /// <summary>
        /// Public; e.g. for parameter dependency check.
        /// </summary>
        /// <returns></returns>
        public ParameterData GetParameterData()
        {
            return this.parameterData;
        }

        /// <summary>
        /// Update the GUI element for one parameter.
        /// </summary>
        /// <param name="parameterHandle">Handle of the parameter to be updated.</param>
        public virtual void UpdateValue(int parameterHandle)
        {
            // Only a matching handle triggers an update. An unbound control ignores all handles.
            if ((parameterData != null) && (parameterHandle == parameterData.ParameterHandle))
            {
                UpdateValue();
            }
        }

        /// <summary>
        /// Update the GUI elements for a group of parameters..
        /// </summary>
        /// <param name="parameterHandles">Handles of the parameters that may require an update. May be NULL.</param>
        public virtual void UpdateValue(int[] parameterHandles)
        {
            if (parameterHandles != null)
            {
                // A null array is accepted and does nothing.
                foreach (int parameterHandle in parameterHandles)
                {
                    UpdateValue(parameterHandle);
                }
            }
        }

        /// <summary>
        /// This method is required to force an update of all properties that were 
        /// set by Set* methods of the DtmFormControl class. 
        /// The actual handling of the parameter update must be implemented by classes inherited from the DtmControl class.
        /// </summary>
        /// <returns>boolean - true if the value has been updated.</returns>
        public virtual bool UpdateValue()
        {
            // The base class has nothing to update and always reports false.
            return false;
        }

        /// <summary>
        /// This method is required to force an update of all language dependent properties. 
        /// The actual handling of the parameter update must be implemented by classes inherited from the DtmControl class.
        /// </summary>
        public virtual void UpdateLanguage()
        {
        }

        /// <summary>
        /// This method is required to force an update of the tooltip. 
        /// The actual handling of the tooltip update must be implemented by classes inherited from the DtmControl class.
        /// </summary>
        public virtual void UpdateToolTip()
        {
        }

        /// <summary>
        /// This method returns the current state of the control.
        /// </summary>
        /// <returns>Current state of the control.</returns>
        public ControlState GetControlState()
        {
            return controlState;
        }

        /// <summary>
        /// Return the this pointer of the control.
        /// </summary>
        /// <returns>this pointer of the control.</returns>
        public Control GetControl()
        {
            return this;
        }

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
        /// Initialize the GUI element.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DtmControl));

            this.SuspendLayout();
            // 
            // DtmControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "DtmControl";
            this.ResumeLayout(false);
        }

        #endregion

    }
}
