using System.Windows.Forms;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Sends errors and messages to the host through the control's RuntimeInterface. When there is
    /// no runtime, calls do nothing.
    /// </summary>
    public class ErrorManagement
    {

        private DtmFormControl dtmFormControl;

        /// <summary>
        /// Constructor for the ErrorManagement class
        /// </summary>
        /// <param name="dtmFormControl"></param>
        public ErrorManagement(DtmFormControl dtmFormControl)
        {
            this.dtmFormControl = dtmFormControl;
        }

        /// <summary>
        /// Communcate to the runtime an Error.
        /// </summary>
        /// <param name="errorItem">Error description</param>
        public void OutputError(ErrorItem errorItem)
        {
            if (this.dtmFormControl.RuntimeInterface != null)
            {
                this.dtmFormControl.RuntimeInterface.ErrorOutput(errorItem);
            }
        }

        /// <summary>
        /// Communcate to the runtime an Error.
        /// </summary>
        /// <param name="errorMessage">Error description</param>
        public void OutputError(string errorMessage)
        {
            if (this.dtmFormControl.RuntimeInterface != null)
            {
                this.dtmFormControl.RuntimeInterface.ErrorOutput(new ErrorItem(errorMessage));
            }
        }

        public DialogResult OutputMessage(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // With no runtime, this returns Cancel and shows nothing.
            DialogResult dialogResult = DialogResult.Cancel;
            if (this.dtmFormControl.RuntimeInterface != null)
            {
                // The button and icon enums are passed to the host as plain ints, and its int
                // reply is cast back to DialogResult.
                dialogResult = (DialogResult)this.dtmFormControl.RuntimeInterface.ErrorOutput(message, caption, (int)buttons, (int)icon);
            }
            return dialogResult;
        }
    }
}
