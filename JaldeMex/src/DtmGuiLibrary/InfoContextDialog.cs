/*
 * Shows a read-only, tabbed information dialog for one ParameterData and builds a one-line text
 * summary of the same parameter. The constructor builds the controls and keeps the parameter. When
 * the form loads, FillDialogFields runs four fill steps in turn, and each one reads from the
 * parameter's DataManager, Dtd or ParameterDataProperties and writes into the controls of one tab.
 * The datatype step rewrites the parameter's XML description with indentation and removes the root
 * element's opening and closing lines before showing it. GetInfo reads the same sources without
 * using the controls. HandleWithID is a separate holder that pairs an integer handle with an ID
 * string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Dialog showing parameter information.
    /// </summary>
    public class InfoContextDialog : System.Windows.Forms.Form
    {
        #region WinForm controls
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnClose;
        /// <summary>
        /// These controls are created and laid out in InitializeComponent, with text and positions
        /// taken from the form's resources. Their displayed values are set only by the Fill methods
        /// when the form loads.
        /// </summary>
        private System.Windows.Forms.TextBox txtAccess;
        private System.Windows.Forms.TextBox txtUnit;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblAccess;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtLabel;
        private System.Windows.Forms.Label lblLabel;
        private System.Windows.Forms.TextBox txtUniqueId;
        private System.Windows.Forms.Label lblUniqueId;
        private System.Windows.Forms.TextBox txtDatatypeXml;
        private System.Windows.Forms.TabControl tabInformation;
        private System.Windows.Forms.TabPage tabPageBasic;
        private System.Windows.Forms.TabPage tabPageDatatype;
        private System.Windows.Forms.TabPage tabPageProperties;
        private System.Windows.Forms.TabPage tabPageValue;
        private System.Windows.Forms.ListView lvwProperties;
        private System.Windows.Forms.ColumnHeader colProperty;
        private System.Windows.Forms.ColumnHeader colValue;
        private System.Windows.Forms.TextBox txtUnitScaling;
        private System.Windows.Forms.TextBox txtOffset;
        private System.Windows.Forms.TextBox txtMultiplier;
        private System.Windows.Forms.TextBox txtLastValue;
        private System.Windows.Forms.TextBox txtCurrentValue;
        private System.Windows.Forms.Label lblUnitScaling;
        private System.Windows.Forms.Label lblOffset;
        private System.Windows.Forms.Label lblMultiplier;
        private System.Windows.Forms.Label lblLastValue;
        private System.Windows.Forms.Label lblCurrentValue;
        private System.Windows.Forms.TextBox txtDatatypeSimple;
        private System.Windows.Forms.Label lblDatatypeSimple;
        private System.Windows.Forms.Label lblDatatypeXml;
        private System.Windows.Forms.TextBox txtRawValue;
        private System.Windows.Forms.Label lblRawValue;
        private System.Windows.Forms.Label lblValueInfo;
        private PictureBox picLogo;
        #endregion

        #region Private fields
        /// <summary>
        /// This is the only data source for every tab and for GetInfo. It is set once in the
        /// constructor and never replaced, so one dialog always describes one parameter.
        /// </summary>
        private ParameterData parameterData;
        #endregion

        #region Constructor and destructor
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only on an explicit Dispose call. On the finalizer path only the
            // base cleanup below runs, and other managed objects are not touched.
            if (disposing)
            {
                // InitializeComponent never assigns components, so this check is what keeps
                // Dispose from throwing.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // This call is made on both paths, so the form's window handle and child controls are
            // released by the base class.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the components.
        /// </summary>
        private void InitializeComponent()
        {
            //-------------------------------------------------+
            // Initialize the components.                      |
            //-------------------------------------------------+
            //
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(InfoContextDialog));
            btnClose = new System.Windows.Forms.Button();
            txtAccess = new System.Windows.Forms.TextBox();
            txtUnit = new System.Windows.Forms.TextBox();
            txtDescription = new System.Windows.Forms.TextBox();
            lblAccess = new System.Windows.Forms.Label();
            lblUnit = new System.Windows.Forms.Label();
            lblDescription = new System.Windows.Forms.Label();
            txtLabel = new System.Windows.Forms.TextBox();
            lblLabel = new System.Windows.Forms.Label();
            txtUniqueId = new System.Windows.Forms.TextBox();
            lblUniqueId = new System.Windows.Forms.Label();
            txtDatatypeXml = new System.Windows.Forms.TextBox();
            tabInformation = new System.Windows.Forms.TabControl();
            tabPageBasic = new System.Windows.Forms.TabPage();
            tabPageDatatype = new System.Windows.Forms.TabPage();
            txtDatatypeSimple = new System.Windows.Forms.TextBox();
            lblDatatypeSimple = new System.Windows.Forms.Label();
            lblDatatypeXml = new System.Windows.Forms.Label();
            tabPageProperties = new System.Windows.Forms.TabPage();
            lvwProperties = new System.Windows.Forms.ListView();
            colProperty = new System.Windows.Forms.ColumnHeader();
            colValue = new System.Windows.Forms.ColumnHeader();
            tabPageValue = new System.Windows.Forms.TabPage();
            lblValueInfo = new System.Windows.Forms.Label();
            txtRawValue = new System.Windows.Forms.TextBox();
            lblRawValue = new System.Windows.Forms.Label();
            txtUnitScaling = new System.Windows.Forms.TextBox();
            txtOffset = new System.Windows.Forms.TextBox();
            txtMultiplier = new System.Windows.Forms.TextBox();
            txtLastValue = new System.Windows.Forms.TextBox();
            txtCurrentValue = new System.Windows.Forms.TextBox();
            lblUnitScaling = new System.Windows.Forms.Label();
            lblOffset = new System.Windows.Forms.Label();
            lblMultiplier = new System.Windows.Forms.Label();
            lblLastValue = new System.Windows.Forms.Label();
            lblCurrentValue = new System.Windows.Forms.Label();
            picLogo = new System.Windows.Forms.PictureBox();
            tabInformation.SuspendLayout();
            tabPageBasic.SuspendLayout();
            tabPageDatatype.SuspendLayout();
            tabPageProperties.SuspendLayout();
            tabPageValue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            //-------------------------------------------------+
            // btnClose                                        |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //-------------------------------------------------+
            // txtAccess                                       |
            //-------------------------------------------------+
            //
            this.txtAccess.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtAccess, "txtAccess");
            this.txtAccess.Name = "txtAccess";
            this.txtAccess.ReadOnly = true;
            //-------------------------------------------------+
            // txtUnit                                         |
            //-------------------------------------------------+
            //
            this.txtUnit.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtUnit, "txtUnit");
            this.txtUnit.Name = "txtUnit";
            this.txtUnit.ReadOnly = true;
            //-------------------------------------------------+
            // txtDescription                                  |
            //-------------------------------------------------+
            //
            this.txtDescription.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtDescription, "txtDescription");
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.ReadOnly = true;
            //-------------------------------------------------+
            // lblAccess                                       |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblAccess, "lblAccess");
            this.lblAccess.Name = "lblAccess";
            //-------------------------------------------------+
            // lblUnit                                         |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblUnit, "lblUnit");
            this.lblUnit.Name = "lblUnit";
            //-------------------------------------------------+
            // lblDescription                                  |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            //-------------------------------------------------+
            // txtLabel                                        |
            //-------------------------------------------------+
            //
            this.txtLabel.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtLabel, "txtLabel");
            this.txtLabel.Name = "txtLabel";
            this.txtLabel.ReadOnly = true;
            //-------------------------------------------------+
            // lblLabel                                        |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblLabel, "lblLabel");
            this.lblLabel.Name = "lblLabel";
            //-------------------------------------------------+
            // txtUniqueId                                     |
            //-------------------------------------------------+
            //
            this.txtUniqueId.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtUniqueId, "txtUniqueId");
            this.txtUniqueId.Name = "txtUniqueId";
            this.txtUniqueId.ReadOnly = true;
            //-------------------------------------------------+
            // lblUniqueId                                     |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblUniqueId, "lblUniqueId");
            this.lblUniqueId.Name = "lblUniqueId";
            //-------------------------------------------------+
            // txtDatatypeXml                                  |
            //-------------------------------------------------+
            //
            this.txtDatatypeXml.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtDatatypeXml, "txtDatatypeXml");
            this.txtDatatypeXml.Name = "txtDatatypeXml";
            this.txtDatatypeXml.ReadOnly = true;
            //-------------------------------------------------+
            // tabInformation                                  |
            //-------------------------------------------------+
            //
            this.tabInformation.Controls.Add(this.tabPageBasic);
            this.tabInformation.Controls.Add(this.tabPageDatatype);
            this.tabInformation.Controls.Add(this.tabPageProperties);
            this.tabInformation.Controls.Add(this.tabPageValue);
            resources.ApplyResources(this.tabInformation, "tabInformation");
            this.tabInformation.Name = "tabInformation";
            this.tabInformation.SelectedIndex = 0;
            //-------------------------------------------------+
            // tabPageBasic                                    |
            //-------------------------------------------------+
            //
            this.tabPageBasic.Controls.Add(this.txtUniqueId);
            this.tabPageBasic.Controls.Add(this.lblUniqueId);
            this.tabPageBasic.Controls.Add(this.txtAccess);
            this.tabPageBasic.Controls.Add(this.lblLabel);
            this.tabPageBasic.Controls.Add(this.txtUnit);
            this.tabPageBasic.Controls.Add(this.txtLabel);
            this.tabPageBasic.Controls.Add(this.txtDescription);
            this.tabPageBasic.Controls.Add(this.lblDescription);
            this.tabPageBasic.Controls.Add(this.lblAccess);
            this.tabPageBasic.Controls.Add(this.lblUnit);
            resources.ApplyResources(this.tabPageBasic, "tabPageBasic");
            this.tabPageBasic.Name = "tabPageBasic";
            this.tabPageBasic.UseVisualStyleBackColor = true;
            //-------------------------------------------------+
            // tabPageDatatype                                 |
            //-------------------------------------------------+
            //
            this.tabPageDatatype.Controls.Add(this.txtDatatypeSimple);
            this.tabPageDatatype.Controls.Add(this.lblDatatypeSimple);
            this.tabPageDatatype.Controls.Add(this.lblDatatypeXml);
            this.tabPageDatatype.Controls.Add(this.txtDatatypeXml);
            resources.ApplyResources(this.tabPageDatatype, "tabPageDatatype");
            this.tabPageDatatype.Name = "tabPageDatatype";
            this.tabPageDatatype.UseVisualStyleBackColor = true;
            //-------------------------------------------------+
            // txtDatatypeSimple                               |
            //-------------------------------------------------+
            //
            this.txtDatatypeSimple.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtDatatypeSimple, "txtDatatypeSimple");
            this.txtDatatypeSimple.Name = "txtDatatypeSimple";
            this.txtDatatypeSimple.ReadOnly = true;
            //-------------------------------------------------+
            // lblDatatypeSimple                               |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblDatatypeSimple, "lblDatatypeSimple");
            this.lblDatatypeSimple.Name = "lblDatatypeSimple";
            //-------------------------------------------------+
            // lblDatatypeXml                                  |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblDatatypeXml, "lblDatatypeXml");
            this.lblDatatypeXml.Name = "lblDatatypeXml";
            //-------------------------------------------------+
            // tabPageProperties                               |
            //-------------------------------------------------+
            //
            this.tabPageProperties.Controls.Add(this.lvwProperties);
            resources.ApplyResources(this.tabPageProperties, "tabPageProperties");
            this.tabPageProperties.Name = "tabPageProperties";
            this.tabPageProperties.UseVisualStyleBackColor = true;
            //-------------------------------------------------+
            // lvwProperties                                   |
            //-------------------------------------------------+
            //
            this.lvwProperties.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.lvwProperties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colProperty,
            this.colValue});
            this.lvwProperties.FullRowSelect = true;
            this.lvwProperties.GridLines = true;
            this.lvwProperties.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            resources.ApplyResources(this.lvwProperties, "lvwProperties");
            this.lvwProperties.Name = "lvwProperties";
            this.lvwProperties.UseCompatibleStateImageBehavior = false;
            this.lvwProperties.View = System.Windows.Forms.View.Details;
            //-------------------------------------------------+
            // colProperty                                     |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.colProperty, "colProperty");
            //-------------------------------------------------+
            // colValue                                        |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.colValue, "colValue");
            //-------------------------------------------------+
            // tabPageValue                                    |
            //-------------------------------------------------+
            //
            this.tabPageValue.Controls.Add(this.lblValueInfo);
            this.tabPageValue.Controls.Add(this.txtRawValue);
            this.tabPageValue.Controls.Add(this.lblRawValue);
            this.tabPageValue.Controls.Add(this.txtUnitScaling);
            this.tabPageValue.Controls.Add(this.txtOffset);
            this.tabPageValue.Controls.Add(this.txtMultiplier);
            this.tabPageValue.Controls.Add(this.txtLastValue);
            this.tabPageValue.Controls.Add(this.txtCurrentValue);
            this.tabPageValue.Controls.Add(this.lblUnitScaling);
            this.tabPageValue.Controls.Add(this.lblOffset);
            this.tabPageValue.Controls.Add(this.lblMultiplier);
            this.tabPageValue.Controls.Add(this.lblLastValue);
            this.tabPageValue.Controls.Add(this.lblCurrentValue);
            resources.ApplyResources(this.tabPageValue, "tabPageValue");
            this.tabPageValue.Name = "tabPageValue";
            this.tabPageValue.UseVisualStyleBackColor = true;
            //-------------------------------------------------+
            // lblValueInfo                                    |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblValueInfo, "lblValueInfo");
            this.lblValueInfo.Name = "lblValueInfo";
            //-------------------------------------------------+
            // txtRawValue                                     |
            //-------------------------------------------------+
            //
            this.txtRawValue.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtRawValue, "txtRawValue");
            this.txtRawValue.Name = "txtRawValue";
            //-------------------------------------------------+
            // lblRawValue                                     |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblRawValue, "lblRawValue");
            this.lblRawValue.Name = "lblRawValue";
            //-------------------------------------------------+
            // txtUnitScaling                                  |
            //-------------------------------------------------+
            //
            this.txtUnitScaling.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtUnitScaling, "txtUnitScaling");
            this.txtUnitScaling.Name = "txtUnitScaling";
            this.txtUnitScaling.ReadOnly = true;
            //-------------------------------------------------+
            // txtOffset                                       |
            //-------------------------------------------------+
            //
            this.txtOffset.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtOffset, "txtOffset");
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.ReadOnly = true;
            //-------------------------------------------------+
            // txtMultiplier                                   |
            //-------------------------------------------------+
            //
            this.txtMultiplier.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtMultiplier, "txtMultiplier");
            this.txtMultiplier.Name = "txtMultiplier";
            this.txtMultiplier.ReadOnly = true;
            //-------------------------------------------------+
            // txtLastValue                                    |
            //-------------------------------------------------+
            //
            this.txtLastValue.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtLastValue, "txtLastValue");
            this.txtLastValue.Name = "txtLastValue";
            this.txtLastValue.ReadOnly = true;
            //-------------------------------------------------+
            // txtCurrentValue                                 |
            //-------------------------------------------------+
            //
            this.txtCurrentValue.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            resources.ApplyResources(this.txtCurrentValue, "txtCurrentValue");
            this.txtCurrentValue.Name = "txtCurrentValue";
            this.txtCurrentValue.ReadOnly = true;
            //-------------------------------------------------+
            // lblUnitScaling                                  |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblUnitScaling, "lblUnitScaling");
            this.lblUnitScaling.Name = "lblUnitScaling";
            //-------------------------------------------------+
            // lblOffset                                       |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblOffset, "lblOffset");
            this.lblOffset.Name = "lblOffset";
            //-------------------------------------------------+
            // lblMultiplier                                   |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblMultiplier, "lblMultiplier");
            this.lblMultiplier.Name = "lblMultiplier";
            //-------------------------------------------------+
            // lblLastValue                                    |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblLastValue, "lblLastValue");
            this.lblLastValue.Name = "lblLastValue";
            //-------------------------------------------------+
            // lblCurrentValue                                 |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.lblCurrentValue, "lblCurrentValue");
            this.lblCurrentValue.Name = "lblCurrentValue";
            //-------------------------------------------------+
            // picLogo                                         |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this.picLogo, "picLogo");
            this.picLogo.Name = "picLogo";
            this.picLogo.TabStop = false;
            //-------------------------------------------------+
            // InfoContextDialog                               |
            //-------------------------------------------------+
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.tabInformation);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "InfoContextDialog";
            this.Load += new System.EventHandler(this.InfoContextDialog_Load);
            this.tabInformation.ResumeLayout(false);
            this.tabPageBasic.ResumeLayout(false);
            this.tabPageBasic.PerformLayout();
            this.tabPageDatatype.ResumeLayout(false);
            this.tabPageDatatype.PerformLayout();
            this.tabPageProperties.ResumeLayout(false);
            this.tabPageValue.ResumeLayout(false);
            this.tabPageValue.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
        }



        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parameterData">Parameter data.</param>
        public InfoContextDialog(ParameterData parameterData)
        {
            //-------------------------------------------------+
            // Initialize the components and store the         |
            // parameter data.                                 |
            //-------------------------------------------------+
            //
            this.InitializeComponent();
            // The fields are filled on Load, not here, so the data is read when the dialog is
            // shown. parameterData must not be null, or every Fill method fails.
            this.parameterData = parameterData;
        }
        #endregion

        #region Dialog event handlers
        /// <summary>
        /// Any exception from the Fill methods, such as malformed datatype XML, surfaces from this
        /// handler.
        /// </summary>
        private void InfoContextDialog_Load(object sender, System.EventArgs e)
        {
            //-------------------------------------------------+
            // Update the dialog fields.                       |
            //-------------------------------------------------+
            //
            FillDialogFields();
        }

        /// <summary>
        /// This handler is wired to the Close button in InitializeComponent. Apart from the form's
        /// Load event, it is the only event handler in the dialog.
        /// </summary>
        private void btnClose_Click(object sender, System.EventArgs e)
        {
            //-------------------------------------------------+
            // Close the dialog.                               |
            //-------------------------------------------------+
            //
            Close();
        }
        #endregion

        #region Private methods
        /// <summary>
        /// FillProperties adds rows without clearing the list, so each call appends another set of
        /// rows. The Load event calls this once.
        /// </summary>
        private void FillDialogFields()
        {
            //-------------------------------------------------+
            // This function fills the dialog information      |
            // fields.                                         |
            //-------------------------------------------------+
            //

            FillBasic();
            // The steps run in sequence with no error handling between them. If FillDatatype
            // throws, FillProperties and FillValue are never reached, so the properties and value
            // tabs stay as the designer left them.
            FillDatatype();
            FillProperties();
            FillValue();
        }

        /// <summary>
        /// Reads five strings through the parameter's DataManager, passing the parameter itself
        /// back in as the first argument. Each string is copied into its box on the basic tab.
        /// </summary>
        private void FillBasic()
        {
            //-------------------------------------------------+
            // This function fills the "basic" tab dialog      |
            // information fields.                             |
            //-------------------------------------------------+
            //
            string uniqueId;
            // The getters' return values are not used here, so each box shows whatever the out
            // parameter holds.
            this.parameterData.DataManager.GetUniqueId(this.parameterData, out uniqueId);
            // Setting TextBox.Text to null shows an empty box, so a getter that leaves its out
            // value null does not throw here.
            this.txtUniqueId.Text = uniqueId;

            string label;
            this.parameterData.DataManager.GetLabel(this.parameterData, out label);
            this.txtLabel.Text = label;

            string unit;
            this.parameterData.DataManager.GetUnit(this.parameterData, out unit);
            this.txtUnit.Text = unit;

            string access;
            this.parameterData.DataManager.GetAccess(this.parameterData, out access);
            this.txtAccess.Text = access;

            string description;
            this.parameterData.DataManager.GetDescription(this.parameterData, out description);
            this.txtDescription.Text = description;
        }

        /// <summary>
        /// Shows the simple type name, and the XML description with the root element's start and
        /// end lines removed. The XML box therefore holds only the indented inner content of the
        /// root.
        /// </summary>
        private void FillDatatype()
        {
            //-------------------------------------------------+
            // This function fills the "datatype" tab          |
            // dialog information fields.                      |
            //-------------------------------------------------+
            //
            this.txtDatatypeSimple.Text = this.parameterData.Dtd.SimpleTypeName;
            StringBuilder xmlDatatypeDescription = new StringBuilder();
            // Fills the builder with the XML text that the rest of this method parses, re-indents
            // and trims.
            this.parameterData.Dtd.XmlDatatypeDescription(xmlDatatypeDescription, null);
            XmlDocument xmlDoc = new XmlDocument();
            // LoadXml throws on an empty or malformed string, so XmlDatatypeDescription must
            // produce well-formed XML. The exception is not caught here and reaches the Load
            // handler.
            xmlDoc.LoadXml(xmlDatatypeDescription.ToString());
            // 2000 is only the starting capacity. The stream grows for longer XML, and the
            // zero-byte scan below still finds the end of the written data.
            MemoryStream memStream = new MemoryStream(2000);
            // ASCII gives one byte per character, and the CR LF newline makes every line break
            // appear as bytes 13 then 10. The scanning loops depend on both facts. Non-ASCII
            // characters are written as '?'.
            XmlTextWriter xmlTextWriter = new XmlTextWriter(new StreamWriter(memStream, System.Text.Encoding.ASCII) { NewLine = "\r\n" });
            // Each nesting level is indented by four spaces.
            xmlTextWriter.Formatting = Formatting.Indented;
            xmlTextWriter.Indentation = 4;
            // Only the root element is written, so no XML declaration and nothing outside the root
            // appears in the box.
            xmlDoc.DocumentElement.WriteTo(xmlTextWriter);
            // Close flushes the writer's pending output into memStream. It must come before the
            // buffer is read, or the tail of the XML would be missing.
            xmlTextWriter.Close();
            // Turns the trimmed bytes back into a string at the end of the method. This matches
            // the ASCII encoding used for writing.
            ASCIIEncoding encoding = new ASCIIEncoding();
            // GetBuffer returns the whole backing array, and the bytes past the written data are
            // zero. Counting up to the first zero byte therefore gives the written length: with
            // 600 bytes written into the 2000-byte buffer, numBytes is 600. The ASCII XML text
            // holds no zero bytes, so the count cannot stop early.
            byte[] bytes = memStream.GetBuffer();
            int numBytes = 0;
            foreach (byte b in bytes)
            {
                if (b == 0)
                    break;
                ++numBytes;
            }
            // If nothing was written, the XML box is left empty.
            if (numBytes > 0)
            {
                // dst is the next write position in dstBytes. dstEnd is the length of the text to
                // keep. pastFirstLine turns true once the root's opening line and its CR LF have
                // been skipped.
                int dst = 0;
                int dstEnd = 0;
                bool pastFirstLine = false;
                byte[] dstBytes = new byte[numBytes];
                // The loop starts at 1 because the first-line test looks one byte back, and it
                // stops before the last byte because the CR test looks one byte ahead. The bytes
                // it leaves out belong to the discarded first and last lines.
                for (int src = 1; src < numBytes - 1; ++src)
                {
                    if (pastFirstLine)
                    {
                        if ((bytes[src] == 13) && (bytes[src + 1] == 10))
                        {
                            // This records the length before each CR LF. The last one recorded is
                            // the break just before the root's closing tag, so that tag and
                            // everything after it are cut off.
                            dstEnd = dst;
                        }
                        dstBytes[dst++] = bytes[src];
                    }
                    else
                    {
                        // While still on the root's opening line, nothing is copied. The LF that
                        // ends that line switches to copying, so copying starts at the next byte.
                        if ((bytes[src - 1] == 13) && (bytes[src] == 10))
                        {
                            pastFirstLine = true;
                        }
                    }
                }
                dstBytes[dstEnd] = 0;
                // Worked example: "<dt>\r\n    <a />\r\n</dt>" skips "<dt>\r\n", copies "    <a
                // />" and sets dstEnd to 9 at the next CR, so the box shows "    <a />". If the
                // output has no line break, as with a childless root written as one element,
                // dstEnd stays 0 and the box is empty.
                txtDatatypeXml.Text = encoding.GetString(dstBytes, 0, dstEnd);
            }
            else
            {
                txtDatatypeXml.Text = "";
            }
        }

        private void FillProperties()
        {
            //-------------------------------------------------+
            // This function fills the "properties" tab        |
            // dialog information fields.                      |
            //-------------------------------------------------+
            //
            ListViewItem itemNew;

            // A row is added only for a property that exists. A parameter with no limits and no
            // step leaves the list empty.
            if (this.parameterData.ParameterDataProperties.LowLimit.Exists)
            {
                // The first column shows the localized property name, and the second shows the
                // property's own ToString value.
                itemNew = this.lvwProperties.Items.Add(Localized.LowLimit);
                itemNew.SubItems.Add(this.parameterData.ParameterDataProperties.LowLimit.ToString());
            }
            if (this.parameterData.ParameterDataProperties.HighLimit.Exists)
            {
                itemNew = this.lvwProperties.Items.Add(Localized.HighLimit);
                itemNew.SubItems.Add(this.parameterData.ParameterDataProperties.HighLimit.ToString());
            }
            if (this.parameterData.ParameterDataProperties.Step.Exists)
            {
                itemNew = this.lvwProperties.Items.Add(Localized.Step);
                itemNew.SubItems.Add(this.parameterData.ParameterDataProperties.Step.ToString());
            }
        }

        /// <summary>
        /// Fills the value tab. txtRawValue is the only text box on this tab that
        /// InitializeComponent does not make ReadOnly.
        /// </summary>
        private void FillValue()
        {
            //-------------------------------------------------+
            // This function fills the "value" tab             |
            // dialog information fields.                      |
            //-------------------------------------------------+
            //
            this.txtRawValue.Text = this.parameterData.GetRawValue().ToString();
            // The current and last value strings come from the same ParameterData methods that
            // GetInfo uses, so the dialog and the summary show matching text.
            this.txtCurrentValue.Text = this.parameterData.GetControlString();
            this.txtLastValue.Text = this.parameterData.GetLastValueString();
            this.txtMultiplier.Text = this.parameterData.ParameterDataProperties.Multiplier.ToString();
            this.txtOffset.Text = this.parameterData.ParameterDataProperties.Offset.ToString();
            this.txtUnitScaling.Text = this.parameterData.ParameterDataProperties.UnitScaling.ToString();
            // This replaces the label text that was loaded from the resources.
            this.lblValueInfo.Text = Localized.ValueCalculation;
        }

        /// <summary>
        /// Gets the debug info for the parameter.<br>
        /// Based on ParameterId, unit, access, last value, raw value, multiplier, offset and unit scaling.<br>
        /// </summary>
        public string GetInfo()
        {
            string unit;
            string access;
            // The result is one line of space-separated name=value pairs, such as
            // "ParameterId=<id> Access=<access> LastValue=<value> ...". It reads parameterData
            // directly, not the dialog controls, so it works without the dialog being shown.
            StringBuilder s = new StringBuilder();

            string uniqueId;
            this.parameterData.DataManager.GetUniqueId(this.parameterData, out uniqueId);
            s.Append("ParameterId=" + uniqueId);
            // Unit is appended only when GetUnit returns null. Any other return leaves Unit out of
            // the summary.
            if (null == this.parameterData.DataManager.GetUnit(this.parameterData, out unit))
            {
                s.Append(" Unit=" + unit);
            }
            // Access is appended whatever GetAccess returns, so a null out value appears as
            // "Access=" followed by nothing.
            this.parameterData.DataManager.GetAccess(this.parameterData, out access);
            s.Append(" Access=" + access);
            s.Append(" LastValue=" + this.parameterData.GetLastValueString());
            // RawValue, Multiplier, Offset and UnitScaling use the same ToString calls as
            // FillValue, so their text matches the value tab.
            s.Append(" RawValue=" + this.parameterData.GetRawValue().ToString());
            s.Append(" Multiplier=" + this.parameterData.ParameterDataProperties.Multiplier.ToString());
            s.Append(" Offset=" + this.parameterData.ParameterDataProperties.Offset.ToString());
            s.Append(" UnitScaling=" + this.parameterData.ParameterDataProperties.UnitScaling.ToString());
            return s.ToString();
        }
        #endregion
    }

    /// <summary>
    /// Internal helper class to associate a handle with 
    /// an ID string.
    /// </summary>
    internal class HandleWithID
    {
        /// <summary>
        /// The fields are public and writable, so callers may change either value after
        /// construction. The class only holds the pair and adds no behavior.
        /// </summary>
        public Int32 handle;
        public string idString;

        /// <summary>
        /// Both values are stored as given, with no checks, so a null idString is accepted.
        /// </summary>
        public HandleWithID(Int32 handle, string idString)
        {
            this.handle = handle;
            this.idString = idString;
        }

    }
}
