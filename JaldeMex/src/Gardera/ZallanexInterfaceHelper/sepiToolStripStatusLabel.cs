namespace JaldeMex.Gardera.ZallanexInterfaceHelper
{
    using System.Collections;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Windows.Forms;

    using JaldeMex.Gardera.ZallanexPrivateInterface.StatusList;
    using JaldeMex.DtmGuiLibrary;

    /// <summary>
    /// A status shown in a label of the status strip. The image's Tag is the status value and the
    /// text its description; both go to the label and to the StatusState entry.
    /// </summary>
    internal class sepiToolStripStatusLabel : sepiStatus, IOnTheFlyLocalization
    {
        private ToolStripStatusLabel label;
        private Image image;
        private string text;
        // The culture the text was given in, so UpdateLanguage can find its key again.
        private CultureInfo textCulture;

        public sepiToolStripStatusLabel(string statusName, ToolStripStatusLabel label)
        {
            this.label = label;
            xStatusListStatus.name = statusName;
            xStatusStateStatus.name = statusName;
            // The style tells the frame what the label shows.
            switch (label.DisplayStyle)
            {
                case ToolStripItemDisplayStyle.Image:
                    xStatusListStatus.style = StatusStyle.image;
                    break;
                case ToolStripItemDisplayStyle.ImageAndText:
                    xStatusListStatus.style = StatusStyle.imageAndText;
                    break;
                default:
                    xStatusListStatus.style = StatusStyle.text;
                    break;
            }
        }

        /// <summary>
        /// Both may be null, which clears the label and the status value.
        /// </summary>
        public void SetImageAndText(Image image, string text)
        {
            this.image = image;
            this.text = text;
            textCulture = GlobalData.ContainerCulture;

            label.Image = image;
            label.Text = text;
            // The text is also the tooltip, as an image-only label shows no text.
            label.ToolTipText = text;

            string value = image == null ? null : image.Tag as string;
            // Subscribers are told only of a real change.
            if (value != xStatusStateStatus.value || text != xStatusStateStatus.text)
            {
                xStatusStateStatus.value = value;
                xStatusStateStatus.text = text;
                SendEvent();
            }
        }

        #region IOnTheFlyLocalization Members

        /// <summary>
        /// The text came translated from Localized: its key is looked up in the culture it was
        /// given in, and the text of that key is shown in the current language.
        /// </summary>
        public bool UpdateLanguage()
        {
            if (text != null)
            {
                ResourceSet resourceSet = Localized.ResourceManager.GetResourceSet(textCulture, true, true);
                foreach (DictionaryEntry entry in resourceSet)
                {
                    if (text.Equals(entry.Value))
                    {
                        SetImageAndText(image, Localized.ResourceManager.GetString((string)entry.Key, GlobalData.ContainerCulture));
                        break;
                    }
                }
            }
            return true;
        }

        #endregion
    }
}
