using JaldeMex.DtmGuiLibrary;
using System.Windows.Forms;

namespace ModbusCommDTM
{
    /// <summary>
    /// Configuration tab: the channel's Modbus TCP settings, timeout and retry count. The fields are
    /// DtmTextfields, so their values go through the form's DataManager and are stored by the base
    /// apply.
    /// </summary>
    public class PageConfigurationTCP : UserControl
    {
        private DtmTextfield dtmTextfieldTimeout;
        private DtmTextfield dtmTextfieldRetryNb;

        //********************************************************************************
        public PageConfigurationTCP()
        {
            InitializeComponent();
        }

        //********************************************************************************
        /// <summary>
        /// Binds the fields to their parameters; called once the page sits in the form, whose
        /// DataManager the fields then use.
        /// </summary>
        public void Init()
        {
            dtmTextfieldTimeout.ParameterId = "P_Timeout_ID_Id";
            dtmTextfieldRetryNb.ParameterId = "P_RetryNb_ID_Id";
        }

        //********************************************************************************
        /// <summary>
        /// The settings are edited offline only: online they are read-only, offline the
        /// parameters' own access applies again.
        /// </summary>
        public void SetOnline(bool online)
        {
            DtmTextfield.ParameterReadOnly readOnly = online ? DtmTextfield.ParameterReadOnly.Yes : DtmTextfield.ParameterReadOnly.Auto;
            dtmTextfieldTimeout.ReadOnlyParameter = readOnly;
            dtmTextfieldRetryNb.ReadOnlyParameter = readOnly;
        }

        #region Designer code
        //********************************************************************************
        private void InitializeComponent()
        {
            this.dtmTextfieldTimeout = new JaldeMex.DtmGuiLibrary.DtmTextfield();
            this.dtmTextfieldRetryNb = new JaldeMex.DtmGuiLibrary.DtmTextfield();
            this.SuspendLayout();
            // 
            // dtmTextfieldTimeout
            // 
            this.dtmTextfieldTimeout.Location = new System.Drawing.Point(10, 10);
            this.dtmTextfieldTimeout.Name = "dtmTextfieldTimeout";
            this.dtmTextfieldTimeout.Size = new System.Drawing.Size(360, 24);
            this.dtmTextfieldTimeout.TabIndex = 0;
            // 
            // dtmTextfieldRetryNb
            // 
            this.dtmTextfieldRetryNb.Location = new System.Drawing.Point(10, 40);
            this.dtmTextfieldRetryNb.Name = "dtmTextfieldRetryNb";
            this.dtmTextfieldRetryNb.Size = new System.Drawing.Size(360, 24);
            this.dtmTextfieldRetryNb.TabIndex = 1;
            // 
            // PageConfigurationTCP
            // 
            this.Controls.Add(this.dtmTextfieldTimeout);
            this.Controls.Add(this.dtmTextfieldRetryNb);
            this.Name = "PageConfigurationTCP";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
