using System;
using System.Drawing.Design;	//	defines IUITypeEditor
using System.ComponentModel;	//	defines ITypeDescriptorContext
using System.Security.Permissions;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Property grid editor that opens a modal dialog to choose a parameter identifier.
    /// </summary>
    public class PropertyEditorParameterId : UITypeEditor
    {
        [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        [PermissionSetAttribute(SecurityAction.Demand, Name = "FullTrust")]
        public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value)
        {

            PropertyEditorParameterIdDialog dialog = new PropertyEditorParameterIdDialog();

            // Get instance (Object that is edited)
            IDtmControl control = context.Instance as IDtmControl;

            // For an instance that is not an IDtmControl no dialog is shown and the value is kept.
            if (control != null)
            {
                dialog.ParameterFormControl = control.ParentFormControl;
                // The current value must be a string or null, or this cast throws.
                dialog.ParameterId = (string)value;
                dialog.ShowDialog();
                dialog.Dispose();
                // The dialog's identifier is returned whatever the dialog result, so a cancel
                // gives back the value it was left holding.
                return dialog.ParameterId;
            }

            dialog.Dispose();
            return value;
        }

    }

}
