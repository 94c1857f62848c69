/*
 * Hosts the FDT DTM forms for a Modbus TCP communication component. ModbusTCP shows a tabbed
 * editor, and ModbusTCPAddressTable shows only the address table page. Each instance gets the core
 * and channel interfaces from its runtime and stores them in GlobalDataManager under keys that
 * start with a new GUID. It then passes that GUID to each page's Init so the pages can look the
 * objects up, and Dispose removes those entries again. Framework messages that carry a child id
 * are routed to the pages. ApplyChanges commits the base parameters first, then writes edited
 * child addresses to the channel.
 */
using ISFDTTEMPLATE4Lib;
using Jigfdt.Fdt100;
using MBTCP_InterfacesLib;
using JaldeMex.DtmGuiLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ToolLib;

namespace ModbusCommDTM
{
    /// <summary>
    /// Tabbed DTM form. Init hides the debug channel tab, and hides the scan range tab when its
    /// flag parameter reads "False". KeyDown chords toggle the debug-mode parameter and the channel
    /// tab, and the help topic follows the selected tab.
    /// </summary>
    public class ModbusTCP : StdDtmFormControl, IOnTheFlyLocalization
    {
        #region Members

        /// <summary>
        /// Core interface obtained from the runtime; RetrieveDTMPointer throws if it is null.
        /// </summary>
        private IMBTCP_Core dtm;
        /// <summary>
        /// Channel obtained from the core; ApplyChanges writes edited child addresses to it.
        /// </summary>
        private IMBTCP_Channel channel;

        /// <summary>
        /// The core cast to the parameter handler; null if the core does not implement it.
        /// </summary>
        private IisFdtParameterHandler4 paraHandler = null;
        private IDtmEvents dtmEvents = null;

        /// <summary>
        /// Per-instance prefix for GlobalDataManager keys, so two open forms keep separate entries.
        /// </summary>
        private string guid;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabConfiguration;
        private System.Windows.Forms.TabPage tabRuntime;
        private ModbusCommDTM.PageRuntime pageRuntime1;
        private System.Windows.Forms.TabPage tabAddressTable;
        private ModbusCommDTM.PageAddressTable pageAddressTable1;
        private System.Windows.Forms.TabPage tabScanRange;
        private ModbusCommDTM.PageScanRange pageScanRange1;
        private ModbusCommDTM.PageConfigurationTCP pageConfigurationTCP;
        private TabPage tabPage1;
        private PageProcessChannelValidation pageProcessChannelValidation1;
        /// <summary>
        /// Directory prefix for the localized help file; stays empty if P_InstallPath_ID cannot be
        /// read.
        /// </summary>
        private string installPath;

        /// <summary>
        /// Remembered so UpdateLanguage can reload the same topic with the new language's help
        /// file.
        /// </summary>
        private int lastHelpTabIndex = 0;
        /// <summary>
        /// When it equals 1, toggle notices appear in a MessageBox; otherwise they go to the
        /// container through LogMessage.
        /// </summary>
        private int isPrivateDialogEnabled;

        #endregion // Members

        //********************************************************************************
        public ModbusTCP()
            : this(null)
        {
        }

        //********************************************************************************
        public ModbusTCP(IRuntime runtime)
            : base(runtime)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Runs after InitializeComponent because it calls Init on the page controls that the
            // designer code creates.
            Init();
        }

        //********************************************************************************
        private void Init()
        {
            // This call disables all constant parameters accordingly to the rules described in the FDT DTM standard (for online DTMs).
            PreventFromUploadAndCompare = true;
            // A new GUID per instance makes every GlobalDataManager key unique to this form.
            guid = Guid.NewGuid().ToString();
            // Runs outside the try block, so a missing core or channel propagates out of the
            // constructor instead of being shown in a message box.
            RetrieveDTMPointer();
            isPrivateDialogEnabled = dtm.IsPrivateDialogEnabled();

            //next lines need to be used in online only - displaying of help-file
            ParameterData parameterData;
            ErrorItem err;

            try
            {
                // Read parameter P_InstallPath_ID in database
                installPath = String.Empty;
                // A null ErrorItem means the read succeeded. On failure, installPath stays empty
                // and the help path is only the localized file name.
                err = DataManager.GetParameterData("P_InstallPath_ID", out parameterData);
                if (err == null)
                {
                    installPath = parameterData.GetControlString();
                }

                // Selects the help topic for the first tab, which is shown initially.
                InitHelpFile(0);

                // Registration must come before the page Init calls below, because the pages
                // receive only the GUID and look these objects up by prefix.
                GlobalDataManager.Data.Add(guid + "DTM", dtm);
                GlobalDataManager.Data.Add(guid + "CommChannel", channel);
                GlobalDataManager.Data.Add(guid + "DataManager", DataManager);
                GlobalDataManager.Data.Add(guid + "ParaHandler", paraHandler);
                GlobalDataManager.Data.Add(guid + "IDtmEvents", dtmEvents);
                GlobalDataManager.Data.Add(guid + "PrivateDialog", isPrivateDialogEnabled);

                pageConfigurationTCP.Init();
                pageRuntime1.Init(guid);
                pageAddressTable1.Init(guid);
                pageScanRange1.Init(guid);
                pageProcessChannelValidation1.Init(guid);


                //Tab for channel entries combination is strictly reserved for debugging purposes
                tabControl.Controls.Remove(tabPage1); //(only for debug)

                // Do not display the description of DTM
                this.labelDtmSpecificLine.Text = string.Empty;

                // Display the DTM version
                this.labelDeviceDescription.Text = this.dtm.GetDTMVersion();
                this.labelDeviceNameAndType.Text = LocalizedLiterals.Modbus_TCP_CommunicationDTM;
                //Remove TabPage = ScanRange if flag equals "False"

                string valueFlag;

                // The returned error is not checked here. If the call throws or yields no data,
                // control goes to the catch block and the remaining setup is skipped.
                err = DataManager.GetParameterData("P_FlagScanTab_ID", out parameterData);

                valueFlag = parameterData.GetControlString();

                // Exact, case-sensitive comparison: only "False" removes the scan range tab, and
                // "false" or any other text keeps it.
                if (valueFlag.Equals("False"))
                    tabControl.Controls.Remove(tabScanRange);

            }
            catch (Exception ex)
            {
                // Any failure in the steps above stops the rest of Init and is only shown to the
                // user; construction still completes.
                MessageBox.Show(ex.Message);
            }
        }

        //********************************************************************************
        public override void IisFdtActiveX4_ActiveXMessage(object vMessage, object vData)
        {
            base.IisFdtActiveX4_ActiveXMessage(vMessage, vData);
            try
            {
                long messageId = 0;
                // The container may box the id as uint or int, and both widen to long. Any other
                // type leaves 0, which falls to the default case.
                if (vMessage is uint)
                    messageId = (uint)vMessage;
                if (vMessage is int)
                    messageId = (int)vMessage;

                // The child id carried in vData goes to the address table page. When the channel
                // tab is shown, it also goes to the channel page. A vData that is not a string
                // throws on the cast, and the catch below discards it.
                switch (messageId)
                {
                    case 1066:
                        String changedChildId = (String)vData;
                        pageAddressTable1.ChangeEntry(changedChildId);
                        // The channel page gets updates only while its tab is shown, so it does
                        // not track child changes made while it is hidden.
                        if (bChannelTabActive)
                            pageProcessChannelValidation1.ChangeEntry(changedChildId);
                        break;
                    case 1067:
                        String addedChildId = (String)vData;
                        pageAddressTable1.AddEntry(addedChildId);
                        if (bChannelTabActive)
                            pageProcessChannelValidation1.AddEntry(addedChildId);
                        break;
                    case 1068:
                        String removedChildId = (String)vData;
                        pageAddressTable1.RemoveEntry(removedChildId);
                        if (bChannelTabActive)
                            pageProcessChannelValidation1.RemoveEntry(removedChildId);
                        break;
                    case 1069:
                        String childId = (String)vData;
                        // This message id goes only to the runtime page.
                        pageRuntime1.UpdateConnectionCounter(childId);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        //********************************************************************************
        private void RetrieveDTMPointer()
        {
            // Retrieve the pointer of the DTM
            this.dtm = RuntimeInterface.GetDtmInterface() as IMBTCP_Core;
            // The parameter handler and events are taken only when the core exists. Either may
            // still be null, because the check below tests only the core and the channel.
            if (dtm != null)
            {
                this.paraHandler = dtm as IisFdtParameterHandler4;
                this.dtmEvents = dtm.GetFDTContainer() as IDtmEvents;
                this.channel = dtm.GetCommChannel() as IMBTCP_Channel;
            }
            if ((dtm == null) || (this.channel == null))
            {
                throw new System.Exception("Pointer to DTM could not be initalized");
            }
        }

        //********************************************************************************
        public override bool ApplyChanges()
        {
            if (!pageRuntime1.Apply())
            {
                return false;
            }

            // Runs only after the runtime page accepted its values; if base parameters fail to
            // apply, no address is written.
            if (base.ApplyChanges())
            {

                //Apply modifications brought in the adresstable to the MBTCP channel
                Hashtable changedAddresses = pageAddressTable1.GetChangedEntries();
                // Example: a changed entry {"childA", "5"} becomes SetChildDeviceAddress("childA",
                // "5").
                if (changedAddresses.Count > 0)
                {
                    IDictionaryEnumerator enumerator = changedAddresses.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        string childDtmId = enumerator.Key.ToString();
                        string addr = enumerator.Value.ToString();
                        channel.SetChildDeviceAddress(childDtmId, addr);
                    }

                    // Clears the pending set so the next apply does not resend the same addresses.
                    pageAddressTable1.ResetChanges();
                }

                return true;
            }
            return false;
        }

        //********************************************************************************
        public override void OnlineStateChanged(bool online)
        {
            // Call the function of the base class
            base.OnlineStateChanged(online);
            // Going online first discards pending edits to timeout and retry count, then the
            // configuration page switches its online state.
            if (online)
                ResetConfigParameters();

            if (pageConfigurationTCP != null)
            {
                if (online)
                    pageConfigurationTCP.SetOnline(true);
                else
                    pageConfigurationTCP.SetOnline(false);
            }
        }

        //********************************************************************************
        private void ResetConfigParameters()
        {
            string[] CONFIG_PARAM_NAME_FILTER = { "P_Timeout_ID_Id", "P_RetryNb_ID_Id" };
            // Copied into a List so the loop works on a snapshot of the changed parameters.
            List<ParameterData> changedParamList = new List<ParameterData>(DataManager.GetChangedParameterData());
            if (changedParamList.Count > 0)
            {
                foreach (ParameterData param in changedParamList)
                {
                    for (int i = 0; i < CONFIG_PARAM_NAME_FILTER.Length; i++)
                    {
                        // Exact ID match. Example: a changed "P_Timeout_ID_Id" gets its last
                        // stored value back, while other changed parameters keep their edits.
                        if (param.ParameterID.Equals(CONFIG_PARAM_NAME_FILTER[i]))
                        {
                            param.SetControlString(param.GetLastValueString());
                        }
                    }
                }
            }
        }

        //********************************************************************************
        private void LogMessage(string message)
        {
            // The log message function is called only when the DTM is connected
            if (dtmEvents != null)
                dtmEvents.OnErrorMessage("Systag", message);
        }

        // Clean up any resources being used.
        //********************************************************************************
        protected override void Dispose(bool disposing)
        {
            // Drops every GlobalDataManager entry under this instance's prefix, so the pages lose
            // access to the shared objects.
            ToolLib.GlobalDataManager.RemoveEntries(guid);

            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }




        /// <summary>
        /// Held-key flags for the chords. KeyDown sets them and KeyUp clears them.
        /// </summary>
        bool bCtrl = false;
        bool bA = false;
        bool bL = false;
        bool bP = false;
        /// <summary>
        /// Mirrors whether P_FlagDebugMode was last set true by the Ctrl+A+L chord; starts false.
        /// </summary>
        private bool bAdvLogActive;
        /// <summary>
        /// True while the channel tab is shown; also gates message forwarding to the channel page.
        /// </summary>
        private bool bChannelTabActive = false;

        //********************************************************************************
        private void tabControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {

            // e.Control is true for any key pressed while Ctrl is held. Example: holding Ctrl and
            // A, then pressing L, sets all three flags, and the chord fires.
            if (e.Control)
                bCtrl = true;

            if (e.KeyCode == Keys.A)
                bA = true;

            if (e.KeyCode == Keys.L)
                bL = true;

            if (e.KeyCode == Keys.P)
                bP = true;

            // Ctrl+A+L turns advanced logging on when it is off. The following block turns it off
            // again.
            if (bCtrl && bA && bL && !bAdvLogActive)
            {
                if (isPrivateDialogEnabled == 1)
                    MessageBox.Show(LocalizedLiterals.Advanced_logging_has_been_activated);
                else
                    LogMessage(LocalizedLiterals.Advanced_logging_has_been_activated);

                // To switch on the advanced logging, we need to set the PD P_FlagDebugMode to True     
                ParameterData parameterData;
                DataManager.GetParameterData("P_FlagDebugMode_ID", out parameterData);
                // The flag is set to True
                if (parameterData != null)
                    paraHandler.SetParameterValue(parameterData.ParameterHandle, true);

                bAdvLogActive = true;

                // Clearing the flags here stops the deactivate block below from firing in the same
                // KeyDown and undoing this toggle at once.
                bCtrl = false;
                bA = false;
                bL = false;
                bP = false;
            }

            // Reached only on a later chord, because the activate block clears the flags.
            if (bCtrl && bA && bL && bAdvLogActive)
            {
                if (isPrivateDialogEnabled == 1)
                    MessageBox.Show(LocalizedLiterals.Advanced_logging_has_been_deactivated);
                else
                    LogMessage(LocalizedLiterals.Advanced_logging_has_been_deactivated);

                // To switch off the advanced logging, we need to set the PD P_FlagDebugMode to False         
                ParameterData p;
                DataManager.GetParameterData("P_FlagDebugMode_ID", out p);
                // The flag is set to False
                if (p != null)
                    paraHandler.SetParameterValue(p.ParameterHandle, false);

                bAdvLogActive = false;

                bCtrl = false;
                bA = false;
                bL = false;
                bP = false;
            }

            // Ctrl+A+P toggles the channel tab the same way. After the flag reset, the chord must
            // be pressed again to flip it back.
            if (bCtrl && bA && bP && !bChannelTabActive)
            { 
                if (isPrivateDialogEnabled == 1)
                    MessageBox.Show("ChannelTab has been activated");
                else
                    LogMessage("ChannelTab has been activated");

                //Add Tabpage at the end to the TabControl
                tabControl.Controls.Add(tabPage1);

                bChannelTabActive = true;

                bCtrl = false;
                bA = false;
                bL = false;
                bP = false;
            }
        
            if (bCtrl && bA && bP && bChannelTabActive)
            {
                if (isPrivateDialogEnabled == 1)
                    MessageBox.Show("ChannelTab has been deactivated");
                else
                    LogMessage("ChannelTab has been deactivated");                

                //Remove Tabpage from the TabControl
                tabControl.Controls.Remove(tabPage1);

                bChannelTabActive = false;

                bCtrl = false;
                bA = false;
                bL = false;
                bP = false;
            }
        }

        //********************************************************************************
        private void tabControl_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Releasing a chord key clears its flag, so a chord needs all its keys held at once.
            if (e.Control)
                bCtrl = false;

            if (e.KeyCode == Keys.A)
                bA = false;

            if (e.KeyCode == Keys.L)
                bL = false;

            if (e.KeyCode == Keys.P)
                bP = false;
        }

        //********************************************************************************
        private void tabControl_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex counts only the tabs shown. With the scan range tab removed, the tab
            // after it takes index 3 and gets the fourth topic.
            InitHelpFile(tabControl.SelectedIndex);
        }

        //********************************************************************************
        private void InitHelpFile(int tabIndex)
        {
            // The help file name comes from localized literals, so it changes with the UI
            // language.
            string completePath = installPath + LocalizedLiterals.HelpFile;

            // Stored before the switch, so an index with no topic is still remembered.
            lastHelpTabIndex = tabIndex;
            switch (tabIndex)
            {
                case 0:
                    SetHelpFile(completePath, HelpNavigator.Topic, "MBTCPDTM_D-SG-0028378.htm");
                    break;
                case 1:
                    SetHelpFile(completePath, HelpNavigator.Topic, "MBTCPDTM_D-SG-0027465.htm");
                    break;
                case 2:
                    SetHelpFile(completePath, HelpNavigator.Topic, "MBTCPDTM_D-SG-0027466.htm");
                    break;
                case 3:
                    SetHelpFile(completePath, HelpNavigator.Topic, "MBTCPDTM_D-SG-0027467.htm");
                    break;
                // Indexes above 3 leave the previously set help topic in place.
                default:
                    break;
            }
        }

        //********************************************************************************
        bool IOnTheFlyLocalization.UpdateLanguage()
        {
            // Refreshes the help path after the base relocalizes the form, because the help file
            // name is language dependent.
            bool success = base.UpdateLanguage();
            InitHelpFile(lastHelpTabIndex);
            return success;
        }

        #region Designer code
        //********************************************************************************
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModbusTCP));
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabConfiguration = new System.Windows.Forms.TabPage();
            this.pageConfigurationTCP = new ModbusCommDTM.PageConfigurationTCP();
            this.tabRuntime = new System.Windows.Forms.TabPage();
            this.pageRuntime1 = new ModbusCommDTM.PageRuntime();
            this.tabAddressTable = new System.Windows.Forms.TabPage();
            this.pageAddressTable1 = new ModbusCommDTM.PageAddressTable();
            this.tabScanRange = new System.Windows.Forms.TabPage();
            this.pageScanRange1 = new ModbusCommDTM.PageScanRange();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pageProcessChannelValidation1 = new PageProcessChannelValidation();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.decriptionArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.devicePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyLogo)).BeginInit();
            this.panel1.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabConfiguration.SuspendLayout();
            this.tabRuntime.SuspendLayout();
            this.tabAddressTable.SuspendLayout();
            this.tabScanRange.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
			// 
            // panel3
            // 
            this.panel3.Controls.Add(this.tabControl);
            resources.ApplyResources(this.panel3, "panel3");
			// 
			// decriptionArea
			// 
			resources.ApplyResources(this.decriptionArea, "decriptionArea");
			// 
			// devicePicture
			// 
			this.devicePicture.BackColor = System.Drawing.Color.White;
            this.devicePicture.Image = global::ModbusCommDTM.Properties.Resources.FDTLogo;
            resources.ApplyResources(this.devicePicture, "devicePicture");
			// 
			// companyLogo
			// 
			this.companyLogo.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.companyLogo, "companyLogo");
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.panel1, "panel1");
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabConfiguration);
            this.tabControl.Controls.Add(this.tabRuntime);
            this.tabControl.Controls.Add(this.tabAddressTable);
            this.tabControl.Controls.Add(this.tabScanRange);
            this.tabControl.Controls.Add(this.tabPage1);
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tabControl_KeyUp);
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
            this.tabControl.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tabControl_KeyDown);
			// 
			// tabConfiguration
			// 
			this.tabConfiguration.Controls.Add(this.pageConfigurationTCP);
			resources.ApplyResources(this.tabConfiguration, "tabConfiguration");
			this.tabConfiguration.Name = "tabConfiguration";
			this.tabConfiguration.UseVisualStyleBackColor = true;
			// 
			// pageConfigurationTCP
			// 
			resources.ApplyResources(this.pageConfigurationTCP, "pageConfigurationTCP");
			this.pageConfigurationTCP.Name = "pageConfigurationTCP";
			// 
			// tabRuntime
			// 			
			this.tabRuntime.Controls.Add(this.pageRuntime1);
			resources.ApplyResources(this.tabRuntime, "tabRuntime");
			this.tabRuntime.Name = "tabRuntime";
			this.tabRuntime.UseVisualStyleBackColor = true;			
			// 
			// pageRuntime1
			// 
			resources.ApplyResources(this.pageRuntime1, "pageRuntime1");
			this.pageRuntime1.Name = "pageRuntime1";
			// 
			// tabAddressTable
			// 
			this.tabAddressTable.Controls.Add(this.pageAddressTable1);
			resources.ApplyResources(this.tabAddressTable, "tabAddressTable");
			this.tabAddressTable.Name = "tabAddressTable";
			this.tabAddressTable.UseVisualStyleBackColor = true;			
			// 
			// pageAddressTable1
			// 			
			resources.ApplyResources(this.pageAddressTable1, "pageAddressTable1");
			this.pageAddressTable1.Name = "pageAddressTable1";
			// 
			// tabScanRange
			// 			
			resources.ApplyResources(this.tabScanRange, "tabScanRange");
			this.tabScanRange.Controls.Add(this.pageScanRange1);
			this.tabScanRange.Name = "tabScanRange";
			this.tabScanRange.UseVisualStyleBackColor = true;			
			// 
			// pageScanRange1
			// 
			resources.ApplyResources(this.pageScanRange1, "pageScanRange1");
			this.pageScanRange1.Name = "pageScanRange1";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.pageProcessChannelValidation1);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            //
            // pageProcessChannelValidation1
            //
            resources.ApplyResources(this.pageProcessChannelValidation1, "pageProcessChannelValidation1");
            this.pageProcessChannelValidation1.Name = "pageProcessChannelValidation1";
            // 
			// ModbusTCP
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.DoubleBuffered = true;
			this.Name = "ModbusTCP";			
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.decriptionArea)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.devicePicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.companyLogo)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tabControl.ResumeLayout(false);
			this.tabConfiguration.ResumeLayout(false);
			this.tabRuntime.ResumeLayout(false);
			this.tabAddressTable.ResumeLayout(false);
			this.tabScanRange.ResumeLayout(false);			
			this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }


    /// <summary>
    /// Address-table-only form. It shares the startup, message handling and apply steps with
    /// ModbusTCP, but has no tabs, key chords, help topics or container events.
    /// </summary>
    public class ModbusTCPAddressTable : StdDtmFormControl
    {
        private IMBTCP_Core dtm;
        private IMBTCP_Channel channel;

        private IisFdtParameterHandler4 paraHandler = null;        

        /// <summary>
        /// Prefix for this instance's GlobalDataManager keys; removed again in Dispose.
        /// </summary>
        private string guid;
        private System.ComponentModel.IContainer components;
        private ModbusCommDTM.PageAddressTable pageAddressTable1;
        public ModbusTCPAddressTable()
            : this(null)
        {
        }

        //********************************************************************************
        public ModbusTCPAddressTable(IRuntime runtime)
            : base(runtime)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Needs pageAddressTable1, which InitializeComponent creates.
            Init();
        }

        //********************************************************************************
        private void Init()
        {
            guid = Guid.NewGuid().ToString();
            // As in ModbusTCP, a missing core or channel throws out of the constructor; failures
            // after this point are silently ignored.
            RetrieveDTMPointer();            
            try
            {
                // Registered before pageAddressTable1.Init, which looks these objects up by the
                // GUID prefix.
                GlobalDataManager.Data.Add(guid + "DTM", dtm);
                GlobalDataManager.Data.Add(guid + "CommChannel", channel);
                GlobalDataManager.Data.Add(guid + "DataManager", DataManager);
                GlobalDataManager.Data.Add(guid + "ParaHandler", paraHandler);           

                pageAddressTable1.Init(guid);
            }
            catch (Exception)
            {
            }
        }

        //********************************************************************************
        public override void IisFdtActiveX4_ActiveXMessage(object vMessage, object vData)
        {
            base.IisFdtActiveX4_ActiveXMessage(vMessage, vData);
            try
            {
                long messageId = 0;
                if (vMessage is uint)
                    messageId = (uint)vMessage;
                if (vMessage is int)
                    messageId = (int)vMessage;

                // Only the three child-entry message ids are handled here; all others are ignored.
                switch (messageId)
                {
                    case 1066:
                        String changedChildId = (String)vData;
                        pageAddressTable1.ChangeEntry(changedChildId);
                        break;
                    case 1067:
                        String addedChildId = (String)vData;
                        pageAddressTable1.AddEntry(addedChildId);
                        break;
                    case 1068:
                        String removedChildId = (String)vData;
                        pageAddressTable1.RemoveEntry(removedChildId);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        //********************************************************************************
        private void RetrieveDTMPointer()
        {
            // Retrieve the pointer of the DTM
            this.dtm = RuntimeInterface.GetDtmInterface() as IMBTCP_Core;
            if (dtm != null)
            {
                this.paraHandler = dtm as IisFdtParameterHandler4;
                this.channel = dtm.GetCommChannel() as IMBTCP_Channel;
            }
            if ((dtm == null) || (this.channel == null))
            {
                throw new System.Exception("Pointer to DTM could not be initalized");
            }
        }

        //********************************************************************************
        public override bool ApplyChanges()
        {                     

            // Base parameters are applied first, and addresses are written to the channel only if
            // that succeeds.
            if (base.ApplyChanges())
            {
                //Apply modifications brought in the adresstable to the MBTCP channel
                Hashtable changedAddresses = pageAddressTable1.GetChangedEntries();
                if (changedAddresses.Count > 0)
                {
                    IDictionaryEnumerator enumerator = changedAddresses.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        string childDtmId = enumerator.Key.ToString();
                        string addr = enumerator.Value.ToString();
                        channel.SetChildDeviceAddress(childDtmId, addr);
                    }

                    // Clears the applied changes so a later apply sends only new edits.
                    pageAddressTable1.ResetChanges();
                }

                return true;
            }
            return false;
        }

        // Clean up any resources being used.
        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        //********************************************************************************
        protected override void Dispose(bool disposing)
        {
            // Removes this instance's shared entries before the base form is disposed.
            ToolLib.GlobalDataManager.RemoveEntries(guid);
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }

        #region Designer code
        //********************************************************************************
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModbusTCPAddressTable));
            this.pageAddressTable1 = new ModbusCommDTM.PageAddressTable();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.decriptionArea)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.devicePicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyLogo)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.pageAddressTable1);            
            // 
            // decriptionArea
            // 
            resources.ApplyResources(this.decriptionArea, "decriptionArea");
            // 
            // devicePicture            
            // 
            this.devicePicture.Image = global::ModbusCommDTM.Properties.Resources.FDTLogo;
            // 
            // companyLogo
            // 
            this.companyLogo.Image = global::ModbusCommDTM.Properties.Resources.Logo_SE_Green;
            resources.ApplyResources(this.companyLogo, "companyLogo");
            // 
            // panel1            
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            // 
            // pageAddressTable1
            // 
            resources.ApplyResources(this.pageAddressTable1, "pageAddressTable1");
            this.pageAddressTable1.Name = "pageAddressTable1";
            // 
            // ModbusTCPAddressTable
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;            
            this.Name = "ModbusTCPAddressTable";
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.decriptionArea)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.devicePicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.companyLogo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
