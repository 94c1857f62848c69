/*
 * Shows, in a three-column list, the entries a channel holds for its child devices: DTM id, device
 * name and address. Init finds the channel in GlobalDataManager.Data under the guid followed by
 * "CommChannel" and fills the list. AddEntry, ChangeEntry and RemoveEntry then keep single rows
 * current, and the whole list is read again each time the page becomes visible. Rows are keyed by
 * the child DTM id, so each id has at most one row.
 */
using MBTCP_InterfacesLib;
using System;
using System.Windows.Forms;
using ToolLib;

namespace ModbusCommDTM
{
    /// <summary>
    /// Debug tab "channel validation": the entries the channel holds for its child devices (DTM id,
    /// device, address), as the channel gives them.
    /// </summary>
    public class PageProcessChannelValidation : UserControl
    {
        private ListView listViewEntries;
        private ColumnHeader columnHeaderId;
        private ColumnHeader columnHeaderDevice;
        private ColumnHeader columnHeaderAddress;

        /// <summary>
        /// Null until Init runs, and also null when nothing of type IMBTCP_Channel is stored under
        /// the key; OnVisibleChanged checks for this before it reloads.
        /// </summary>
        private IMBTCP_Channel channel;

        //********************************************************************************
        public PageProcessChannelValidation()
        {
            InitializeComponent();
        }

        //********************************************************************************
        /// <summary>
        /// Takes the channel from the entries registered under the guid and lists its entries.
        /// </summary>
        public void Init(string guid)
        {
            channel = GlobalDataManager.Data[guid + "CommChannel"] as IMBTCP_Channel;
            LoadEntries();
        }

        //********************************************************************************
        public void AddEntry(string childDtmId)
        {
            // Adding and changing both go through ShowEntry, which updates a row that already has
            // this id instead of adding a second one.
            ShowEntry(childDtmId);
        }

        //********************************************************************************
        public void ChangeEntry(string childDtmId)
        {
            ShowEntry(childDtmId);
        }

        //********************************************************************************
        public void RemoveEntry(string childDtmId)
        {
            // RemoveByKey matches the row key, which is the child DTM id, and does nothing when no
            // row has that key.
            listViewEntries.Items.RemoveByKey(childDtmId);
        }

        //********************************************************************************
        /// <summary>
        /// The editor passes on the channel's changes only while the tab is shown, so the list is
        /// read again each time the page comes into view.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && channel != null)
                LoadEntries();
        }

        //********************************************************************************
        private void LoadEntries()
        {
            // The list is cleared first, so ids the channel no longer reports drop out of the
            // view.
            listViewEntries.Items.Clear();
            foreach (string childDtmId in channel.GetChildDeviceIds())
            {
                ShowEntry(childDtmId);
            }
        }

        //********************************************************************************
        private void ShowEntry(string childDtmId)
        {
            // The channel is asked first, so an id it does not know adds no row.
            string name = channel.GetChildDeviceName(childDtmId);
            string address = channel.GetChildDeviceAddress(childDtmId);
            // The string indexer looks a row up by its key and gives null when there is none,
            // which is how a new id is recognised.
            ListViewItem item = listViewEntries.Items[childDtmId];
            if (item == null)
            {
                item = listViewEntries.Items.Add(childDtmId, childDtmId, -1);
                // Two empty sub items make room for the device and address columns, because sub
                // item 0 is the row's own id text.
                item.SubItems.Add(string.Empty);
                item.SubItems.Add(string.Empty);
            }
            // A row that already exists only has its name and address replaced.
            item.SubItems[1].Text = name;
            item.SubItems[2].Text = address;
        }

        #region Designer code
        //********************************************************************************
        private void InitializeComponent()
        {
            this.listViewEntries = new System.Windows.Forms.ListView();
            this.columnHeaderId = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDevice = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listViewEntries
            // 
            this.listViewEntries.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderId,
            this.columnHeaderDevice,
            this.columnHeaderAddress});
            this.listViewEntries.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewEntries.FullRowSelect = true;
            this.listViewEntries.Name = "listViewEntries";
            this.listViewEntries.TabIndex = 0;
            this.listViewEntries.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderId
            // 
            this.columnHeaderId.Text = "DTM id";
            this.columnHeaderId.Width = 150;
            // 
            // columnHeaderDevice
            // 
            this.columnHeaderDevice.Text = "Device";
            this.columnHeaderDevice.Width = 200;
            // 
            // columnHeaderAddress
            // 
            this.columnHeaderAddress.Text = "Address";
            this.columnHeaderAddress.Width = 150;
            // 
            // PageProcessChannelValidation
            // 
            this.Controls.Add(this.listViewEntries);
            this.Name = "PageProcessChannelValidation";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
