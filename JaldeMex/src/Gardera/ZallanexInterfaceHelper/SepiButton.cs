/*
 * Wraps a Windows Forms button and mirrors its name and enabled state into a ButtonState.Button
 * object. A change of enabled state, or a language reload, updates the button and then calls
 * SendEvent on every linked sepiProperty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace JaldeMex.Gardera.ZallanexInterfaceHelper
{
    class sepiButton : DtmGuiLibrary.IOnTheFlyLocalization
    {
        Button button;
        List<sepiProperty> parents = new List<sepiProperty>();

        public ZallanexPrivateInterface.ButtonState.Button xButton;
        public sepiButton(string id, Button button)
        {
            this.button = button;
            xButton = new JaldeMex.Gardera.ZallanexPrivateInterface.ButtonState.Button();
            xButton.Enabled = new JaldeMex.Gardera.ZallanexPrivateInterface.ButtonState.Enabled();
            // The three standard dialog buttons get fixed names; for example, a control named
            // "buttonOK" becomes "OK". Any other control keeps its own name.
            switch (button.Name)
            {
                case("buttonOK"):
                    xButton.name = "OK";
                    break;
                case ("buttonCancel"):
                    xButton.name ="Cancel";
                    break;
                case ("buttonApply"):
                    xButton.name ="Apply";
                    break;
                default:
                    xButton.name = button.Name;
                    break;
            }
            xButton.Enabled.value = button.Enabled;
        }

        public void  SetEnabled(bool enabled)
        {
 	            // Only a real change updates both states and notifies parents; setting the current
 	            // value again sends nothing.
 	            if (button.Enabled != enabled)
                {
 		            button.Enabled = enabled;
                    xButton.Enabled.value = enabled;
                    SendEvent();
                }
        }

        public void LinkParent(sepiProperty parent)
        {
            // Skipping a parent already in the list keeps that parent from being notified twice
            // for one change.
            if (!parents.Contains(parent))
            {
                parents.Add(parent);
            }
        }
        protected void SendEvent()
        {        
            foreach (sepiProperty parent in parents)
            {
                parent.SendEvent();
            }
        }

        #region IOnTheFlyLocalization Members

        public bool UpdateLanguage()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DtmGuiLibrary.StdDtmFormControl));
            // The text comes from StdDtmFormControl's resources under the key "<control
            // name>.Text", such as "buttonOK.Text", in the container culture. Parents are notified
            // even when the text does not change.
            button.Text = resources.GetString(button.Name + ".Text", JaldeMex.DtmGuiLibrary.GlobalData.ContainerCulture);
            SendEvent();
            return true;
        }

        #endregion
    }
}
