/*
 * Shows the value read from the device for each of a set of parameter handles beside the value
 * held in the data manager, and lets the user choose which side wins. PutCompareData must run
 * first: it stores the handles, the device values, the data manager and the form control that both
 * button handlers use. The device button copies the device values into the runtime parameters. The
 * database button writes the data-manager values to the device with progress reporting and then
 * refreshes the changed displays. Both buttons hide the control when they finish.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using JaldeMex.DtmGuiLibrary;

namespace JaldeMex.DtmGuiLibrary
{
    public class UploadAndCompareDecision : UserControl
    {
        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, not on the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UploadAndCompareDecision));
            this.panelTop = new System.Windows.Forms.Panel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.buttonDevice = new System.Windows.Forms.Button();
            this.buttonDatabase = new System.Windows.Forms.Button();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeaderParameterID = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderLabel = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDevice = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDatabase = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderUnit = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.panelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelTop
            // 
            this.panelTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelTop.Controls.Add(this.label1);
            this.panelTop.Controls.Add(this.pictureBox4);
            this.panelTop.Controls.Add(this.pictureBox3);
            this.panelTop.Controls.Add(this.pictureBox2);
            this.panelTop.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.panelTop, "panelTop");
            this.panelTop.Name = "panelTop";
            // 
            // pictureBox4
            // 
            this.pictureBox4.BackgroundImage = global::JaldeMex.DtmGuiLibrary.Properties.Resources.device_off_specification;
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = global::JaldeMex.DtmGuiLibrary.Properties.Resources.values_from_database;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackgroundImage = global::JaldeMex.DtmGuiLibrary.Properties.Resources.values_from_device;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackgroundImage = global::JaldeMex.DtmGuiLibrary.Properties.Resources.value_not_equal_to_source;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.buttonDevice);
            this.panelBottom.Controls.Add(this.buttonDatabase);
            resources.ApplyResources(this.panelBottom, "panelBottom");
            this.panelBottom.Name = "panelBottom";
            // 
            // buttonDevice
            // 
            this.buttonDevice.Image = global::JaldeMex.DtmGuiLibrary.Properties.Resources.values_from_device;
            resources.ApplyResources(this.buttonDevice, "buttonDevice");
            this.buttonDevice.Name = "buttonDevice";
            this.buttonDevice.UseVisualStyleBackColor = true;
            this.buttonDevice.Click += new System.EventHandler(this.buttonDevice_Click);
            // 
            // buttonDatabase
            // 
            this.buttonDatabase.Image = global::JaldeMex.DtmGuiLibrary.Properties.Resources.values_from_database;
            resources.ApplyResources(this.buttonDatabase, "buttonDatabase");
            this.buttonDatabase.Name = "buttonDatabase";
            this.buttonDatabase.UseVisualStyleBackColor = true;
            this.buttonDatabase.Click += new System.EventHandler(this.buttonDatabase_Click);
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderParameterID,
            this.columnHeaderLabel,
            this.columnHeaderDevice,
            this.columnHeaderDatabase,
            this.columnHeaderUnit,
            this.columnHeaderDescription});
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderParameterID
            // 
            resources.ApplyResources(this.columnHeaderParameterID, "columnHeaderParameterID");
            // 
            // columnHeaderLabel
            // 
            resources.ApplyResources(this.columnHeaderLabel, "columnHeaderLabel");
            // 
            // columnHeaderDevice
            // 
            resources.ApplyResources(this.columnHeaderDevice, "columnHeaderDevice");
            // 
            // columnHeaderDatabase
            // 
            resources.ApplyResources(this.columnHeaderDatabase, "columnHeaderDatabase");
            // 
            // columnHeaderUnit
            // 
            resources.ApplyResources(this.columnHeaderUnit, "columnHeaderUnit");
            // 
            // columnHeaderDescription
            // 
            resources.ApplyResources(this.columnHeaderDescription, "columnHeaderDescription");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // UploadAndCompareDecision
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.panelTop);
            this.Name = "UploadAndCompareDecision";
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion



        public UploadAndCompareDecision()
        {
            InitializeComponent();
        }

        private System.ComponentModel.IContainer components;

        private Panel panelTop;
        private Panel panelBottom;
        private Button buttonDevice;
        private Button buttonDatabase;

        private PictureBox pictureBox2;
        private PictureBox pictureBox1;
        private PictureBox pictureBox3;
        private PictureBox pictureBox4;
        private ListView listView1;
        private ColumnHeader columnHeaderParameterID;
        private ColumnHeader columnHeaderLabel;
        private ColumnHeader columnHeaderDevice;
        private ColumnHeader columnHeaderDatabase;
        private ColumnHeader columnHeaderUnit;
        private ColumnHeader columnHeaderDescription;
        private Label label1;

        /// <summary>
        /// These are set by PutCompareData. buttonDatabase_Click uses main even when handles is
        /// null, so PutCompareData must run before either button is clicked.
        /// </summary>
        private DataManagement dataManager;
        private int[] handles;
        /// <summary>
        /// This array runs parallel to handles: values[i] is the raw device value for handles[i].
        /// </summary>
        private object[] values;
        private DtmFormControl main;

        /// <summary>
        /// values[i] is the device value for handles[i]. A handle whose
        /// data cannot be read gets no row, so row positions need not match handle indexes.
        /// </summary>
        public void PutCompareData(DataManagement dm, int[] handles, object[] values)
        {
            dataManager = dm;
            this.handles = handles;
            this.values = values;
            main = dm.DtmFormControlObject;
            // Clearing first makes a repeated call replace the rows instead of appending to them.
            listView1.Items.Clear();

            for (int i = 0; i < handles.Length; i++)
            {
                ParameterData pd;
                ErrorItem ei;
                ei = dm.GetParameterData(handles[i], out pd);
                // The ErrorItem is used as a condition that is true when an error was returned.
                if (!ei)
                {
                    ParameterDataValue valDevice, valDatabase;
                    string sDevice;

                    // A separate value object of the parameter's datatype formats the device value
                    // by the same rules as the stored value.
                    ei = ParameterValueFactory.GetParameterValueObject(pd.Dtd, out valDevice, pd);
                    if (!ei)
                    {
                        bool chNotUsed;
                        // The changed flag is not needed; only the formatted string is used.
                        valDevice.SetRawValue(values[i], out chNotUsed, false);
                        sDevice = valDevice.GetControlString();
                    }
                    else
                    {
                        // When no value object can be made, the error text appears in the Device
                        // column.
                        sDevice = ei.Message;
                    }

                    ListViewItem item = new ListViewItem(
                        new string[] {
                        pd.ParameterID,
                        pd.GetLabel(),
                        sDevice,
                        pd.GetControlString(),
                        pd.GetUnit(),
                        pd.GetDescription()
                    });
                    // The colour follows the handle index i, not the row position. For example,
                    // with handles 0, 1 and 2 where 1 is skipped, both rows are LightSalmon.
                    item.BackColor = ((i & 0x1) != 0) ? Color.LightGoldenrodYellow : Color.LightSalmon;
                    listView1.Items.Add(item);
                }
            }
            // Both buttons change data, so both follow the user level reported by the form
            // control.
            buttonDatabase.Enabled = main.UserLevelEnabled;
            buttonDevice.Enabled = main.UserLevelEnabled;
            this.Invalidate();
        }

        private void buttonDevice_Click(object sender, EventArgs e)
        {
            // If no compare data was set, nothing is written, but the control is still hidden.
            if (handles != null)
            {
                for (int i = 0; i < handles.Length; i++)
                {
                    ParameterData pd;
                    ErrorItem ei = dataManager.GetParameterData(handles[i], out pd);
                    if (!ei)
                    {
                        // Each device value goes back into its runtime parameter. A failure is
                        // reported and the loop goes on to the next handle.
                        ei = ((IParameterValue)main.RuntimeInterface).SetParameterValue(pd.ParameterHandle, values[i]);
                        if (ei)
                        {
                            main.ErrorManager.OutputError(ei);
                        }
                    }
                }
            }
            this.Hide();
        }

        private void buttonDatabase_Click(object sender, EventArgs e)
        {
            if (handles != null)
            {
                // Shows communication activity and a progress range of 0 to handles.Length before
                // the blocking writes.
                this.main.CommunicationActivityChanged(true);
                this.main.ProgressChanged(true, 0, 0, handles.Length);

                for (int i = 0; i < handles.Length; i++)
                {
                    ParameterData pd;
                    ErrorItem ei = dataManager.GetParameterData(handles[i], out pd);
                    if (!ei)
                    {
                        // Going offline stops the whole loop, and the remaining parameters are not
                        // written.
                        if (!main.IsOnline)
                            break;

                        // The continue also skips this iteration's progress update; the next i + 1
                        // update catches up.
                        if (pd.GetAccess() == "noAccess")
                            continue;

                        // Writes the raw value held in the parameter data, which is the database
                        // side of the comparison.
                        ei = main.RuntimeInterface.BlockingWriteDeviceParameter(
                            pd.ParameterHandle, pd.GetRawInterface().GetRawValue());
                        if (ei != null)
                        {
                            main.ErrorManager.OutputError(ei);
                        }
                    }
                    main.ProgressChanged(true, 0, i + 1, handles.Length);
                    // Lets the UI process pending messages between the blocking writes.
                    Application.DoEvents();
                }
            }
            // These run even when handles is null, which is why main must already be set.
            this.main.CommunicationActivityChanged(false);
            this.main.ProgressChanged(false, 0, 0, 1);

            // Parameters the data manager reports as changed get their display controls refreshed
            // once all writes are done.
            List<ParameterData> list = dataManager.GetChangedParameterData();
            if (list != null && list.Count > 0)
            {
                foreach (ParameterData pd in list)
                {
                    main.UpdateDisplayControls(pd.ParameterHandle);
                }
            }
            this.Hide();
        }
    }
}
