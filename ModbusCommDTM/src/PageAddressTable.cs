using JaldeMex.DtmGuiLibrary;
using MBTCP_InterfacesLib;
using System.Collections;
using System.Windows.Forms;
using ToolLib;

namespace ModbusCommDTM
{
    /// <summary>
    /// Address table tab: the child devices of the channel with their addresses. An address is
    /// edited in place (click the selected row or press F2); the edits are kept until the editor
    /// applies them to the channel.
    /// </summary>
    public class PageAddressTable : UserControl
    {
        private ListView listViewAddresses;
        private ColumnHeader columnHeaderAddress;
        private ColumnHeader columnHeaderDevice;

        private IMBTCP_Channel channel;
        private DtmFormControl form;
        // Edited addresses not applied yet: child DTM id -> address.
        private Hashtable changedEntries = new Hashtable();

        //********************************************************************************
        public PageAddressTable()
        {
            InitializeComponent();
        }

        //********************************************************************************
        /// <summary>
        /// Takes the channel and the editor's form from the entries registered under the guid and
        /// lists the channel's child devices.
        /// </summary>
        public void Init(string guid)
        {
            channel = GlobalDataManager.Data[guid + "CommChannel"] as IMBTCP_Channel;
            DataManagement dataManager = GlobalDataManager.Data[guid + "DataManager"] as DataManagement;
            form = dataManager.DtmFormControlObject;

            listViewAddresses.Items.Clear();
            foreach (string childDtmId in channel.GetChildDeviceIds())
            {
                ShowEntry(childDtmId);
            }
        }

        //********************************************************************************
        public void AddEntry(string childDtmId)
        {
            ShowEntry(childDtmId);
        }

        //********************************************************************************
        public void ChangeEntry(string childDtmId)
        {
            ShowEntry(childDtmId);
        }

        //********************************************************************************
        /// <summary>
        /// Drops the device's row and its edited address, which has no device to go to any more.
        /// </summary>
        public void RemoveEntry(string childDtmId)
        {
            listViewAddresses.Items.RemoveByKey(childDtmId);
            changedEntries.Remove(childDtmId);
        }

        //********************************************************************************
        /// <summary>
        /// The edited addresses not applied yet, child DTM id -> address.
        /// </summary>
        public Hashtable GetChangedEntries()
        {
            return changedEntries;
        }

        //********************************************************************************
        public void ResetChanges()
        {
            changedEntries.Clear();
        }

        //********************************************************************************
        /// <summary>
        /// Adds or refreshes the device's row from the channel. An edited address not applied yet
        /// stays shown. The channel is asked first, so an id it does not know adds no row.
        /// </summary>
        private void ShowEntry(string childDtmId)
        {
            string name = channel.GetChildDeviceName(childDtmId);
            ListViewItem item = listViewAddresses.Items[childDtmId];
            if (item == null)
            {
                item = listViewAddresses.Items.Add(childDtmId, string.Empty, -1);
                item.SubItems.Add(string.Empty);
            }
            if (changedEntries.ContainsKey(childDtmId))
                item.Text = (string)changedEntries[childDtmId];
            else
                item.Text = channel.GetChildDeviceAddress(childDtmId);
            item.SubItems[1].Text = name;
        }

        //********************************************************************************
        private void listViewAddresses_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            ListViewItem item = listViewAddresses.Items[e.Item];
            // A cancelled edit gives no label.
            if (e.Label == null || e.Label == item.Text)
                return;

            changedEntries[item.Name] = e.Label;
            // The address is no parameter of the DataManager, so Apply is enabled here.
            form.EnableButtonApply(true);
        }

        #region Designer code
        //********************************************************************************
        private void InitializeComponent()
        {
            this.listViewAddresses = new System.Windows.Forms.ListView();
            this.columnHeaderAddress = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDevice = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listViewAddresses
            // 
            this.listViewAddresses.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderAddress,
            this.columnHeaderDevice});
            this.listViewAddresses.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewAddresses.FullRowSelect = true;
            this.listViewAddresses.HideSelection = false;
            this.listViewAddresses.LabelEdit = true;
            this.listViewAddresses.MultiSelect = false;
            this.listViewAddresses.Name = "listViewAddresses";
            this.listViewAddresses.TabIndex = 0;
            this.listViewAddresses.View = System.Windows.Forms.View.Details;
            this.listViewAddresses.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewAddresses_AfterLabelEdit);
            // 
            // columnHeaderAddress
            // 
            this.columnHeaderAddress.Text = "Address";
            this.columnHeaderAddress.Width = 150;
            // 
            // columnHeaderDevice
            // 
            this.columnHeaderDevice.Text = "Device";
            this.columnHeaderDevice.Width = 250;
            // 
            // PageAddressTable
            // 
            this.Controls.Add(this.listViewAddresses);
            this.Name = "PageAddressTable";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
