using System.Drawing;
using JaldeMex.Gardera.ZallanexInterfaceHelper;
using JaldeMex.DtmGuiLibrary.Properties;

namespace JaldeMex.DtmGuiLibrary
{
    public class IconManagement
    {
        private DtmFormControl dtmFormControl;

        public IconManagement(DtmFormControl dtmFormControl)
        {
            this.dtmFormControl = dtmFormControl;
        }

        /// <summary>
        /// A missing parameter always yields the neutral icon, whatever the state or change flag.
        /// </summary>
        public Icon GetIconAccordingToValueState(ValueState valueState, ParameterData parameterData, bool isChangedForApply)
        {
            Icon result;
            if (parameterData == null)
            {
                result = Resources.Value_state_None;
            }
            else
            {
                // Values edited but not yet applied get the "changed by user" icon set; applied
                // values get the plain set.
                if (isChangedForApply)
                {
                    result = GetIconValueChanged(valueState);
                }
                else
                {
                    result = GetIconValueNotChanged(valueState);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns an icon according to the valueState-parameter.
        /// This one returns a "Data is changed by user" icons.
        /// </summary>
        /// <param name="valueState">valueState for with icon request</param>
        /// <returns>Valid ValueStates: Valid, OutOfRange, DatatypeMismatch or otherwise ValueState.None returns</returns>
        private Icon GetIconValueChanged(ValueState valueState)
        {
            Icon result;
            switch (valueState)
            {
                case ValueState.Valid:
                    result = Resources.value_is_changed_by_user;
                    break;

                case ValueState.OutOfRange:
                    result = Resources.value_is_changed_by_user_out_of_range;
                    break;

                case ValueState.DatatypeMismatch:
                    result = Resources.invalide_value;
                    break;

                // Any other state, including None, falls back to the neutral icon.
                default:
                    result = Resources.Value_state_None;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Returns an icon according to the valueState-parameter
        /// </summary>
        /// <param name="valueState">valueState for with icon request</param>
        /// <returns>Valid ValueStates: Valid, OutOfRange, DatatypeMismatch or otherwise ValueState.None returns</returns>
        private Icon GetIconValueNotChanged(ValueState valueState)
        {
            Icon result;
            switch (valueState)
            {
                case ValueState.Valid:
                    result = Resources.Value_state_Set;
                    break;

                case ValueState.OutOfRange:
                    result = Resources.value_is_out_of_range;
                    break;

                case ValueState.DatatypeMismatch:
                    result = Resources.Invalid_value_DTM;
                    break;

                // States other than Valid, OutOfRange and DatatypeMismatch show the neutral icon
                // here as well.
                default:
                    result = Resources.Value_state_None;
                    break;
            }
            return result;
        }
    }
}
