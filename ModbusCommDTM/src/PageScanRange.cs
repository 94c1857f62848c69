using JaldeMex.DtmGuiLibrary;
using System.Windows.Forms;

namespace ModbusCommDTM
{
    /// <summary>
    /// Scan range tab: the first and the last IP address the channel scans for devices. The fields
    /// are DtmTextfields, so the base apply stores them with the other parameters.
    /// </summary>
    public class PageScanRange : UserControl
    {
        private DtmTextfield dtmTextfieldScanRangeStart;
        private DtmTextfield dtmTextfieldScanRangeEnd;

        //********************************************************************************
        public PageScanRange()
        {
            InitializeComponent();
        }

        //********************************************************************************
        /// <summary>
        /// Binds the fields to their parameters; they reach the editor's DataManager through the
        /// form the page sits in.
        /// </summary>
        public void Init(string guid)
        {
            dtmTextfieldScanRangeStart.ParameterId = "P_ScanRangeStart_ID_Id";
            dtmTextfieldScanRangeEnd.ParameterId = "P_ScanRangeEnd_ID_Id";
        }

        #region Designer code
        //********************************************************************************
        private void InitializeComponent()
        {
            this.dtmTextfieldScanRangeStart = new JaldeMex.DtmGuiLibrary.DtmTextfield();
            this.dtmTextfieldScanRangeEnd = new JaldeMex.DtmGuiLibrary.DtmTextfield();
            this.SuspendLayout();
            // 
            // dtmTextfieldScanRangeStart
            // 
            this.dtmTextfieldScanRangeStart.Location = new System.Drawing.Point(10, 10);
            this.dtmTextfieldScanRangeStart.Name = "dtmTextfieldScanRangeStart";
            this.dtmTextfieldScanRangeStart.Size = new System.Drawing.Size(360, 24);
            this.dtmTextfieldScanRangeStart.TabIndex = 0;
            // 
            // dtmTextfieldScanRangeEnd
            // 
            this.dtmTextfieldScanRangeEnd.Location = new System.Drawing.Point(10, 40);
            this.dtmTextfieldScanRangeEnd.Name = "dtmTextfieldScanRangeEnd";
            this.dtmTextfieldScanRangeEnd.Size = new System.Drawing.Size(360, 24);
            this.dtmTextfieldScanRangeEnd.TabIndex = 1;
            // 
            // PageScanRange
            // 
            this.Controls.Add(this.dtmTextfieldScanRangeStart);
            this.Controls.Add(this.dtmTextfieldScanRangeEnd);
            this.Name = "PageScanRange";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
