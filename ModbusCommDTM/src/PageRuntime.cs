using MBTCP_InterfacesLib;
using System.Windows.Forms;
using ToolLib;

namespace ModbusCommDTM
{
    /// <summary>
    /// Runtime tab: how many connections the channel holds open to each child device.
    /// </summary>
    public class PageRuntime : UserControl
    {
        private ListView listViewConnections;
        private ColumnHeader columnHeaderDevice;
        private ColumnHeader columnHeaderConnections;

        private IMBTCP_Channel channel;

        //********************************************************************************
        public PageRuntime()
        {
            InitializeComponent();
        }

        //********************************************************************************
        /// <summary>
        /// Takes the channel from the entries registered under the guid and lists its child devices.
        /// </summary>
        public void Init(string guid)
        {
            channel = GlobalDataManager.Data[guid + "CommChannel"] as IMBTCP_Channel;

            listViewConnections.Items.Clear();
            foreach (string childDtmId in channel.GetChildDeviceIds())
            {
                UpdateConnectionCounter(childDtmId);
            }
        }

        //********************************************************************************
        /// <summary>
        /// Shows the device's connection count as the channel gives it now; a device not listed
        /// yet gets its row. The channel is asked first, so an id it does not know adds no row.
        /// </summary>
        public void UpdateConnectionCounter(string childDtmId)
        {
            string name = channel.GetChildDeviceName(childDtmId);
            int count = channel.GetChildDeviceConnectionCount(childDtmId);
            ListViewItem item = listViewConnections.Items[childDtmId];
            if (item == null)
            {
                item = listViewConnections.Items.Add(childDtmId, string.Empty, -1);
                item.SubItems.Add(string.Empty);
            }
            item.Text = name;
            item.SubItems[1].Text = count.ToString();
        }

        //********************************************************************************
        /// <summary>
        /// Whether the page's own input may be applied. The page only shows what the channel
        /// reports and holds no input of its own, so it never stops an apply.
        /// </summary>
        public bool Apply()
        {
            return true;
        }

        #region Designer code
        //********************************************************************************
        private void InitializeComponent()
        {
            this.listViewConnections = new System.Windows.Forms.ListView();
            this.columnHeaderDevice = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderConnections = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // listViewConnections
            // 
            this.listViewConnections.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDevice,
            this.columnHeaderConnections});
            this.listViewConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewConnections.FullRowSelect = true;
            this.listViewConnections.Name = "listViewConnections";
            this.listViewConnections.TabIndex = 0;
            this.listViewConnections.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderDevice
            // 
            this.columnHeaderDevice.Text = "Device";
            this.columnHeaderDevice.Width = 250;
            // 
            // columnHeaderConnections
            // 
            this.columnHeaderConnections.Text = "Connections";
            this.columnHeaderConnections.Width = 100;
            // 
            // PageRuntime
            // 
            this.Controls.Add(this.listViewConnections);
            this.Name = "PageRuntime";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
