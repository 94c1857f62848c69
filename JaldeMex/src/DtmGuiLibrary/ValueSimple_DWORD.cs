using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Holds sthe parameter value of a simple DWORD datatype.
    /// The value is not managed as saved state or changedValue.
    /// </summary>
    public class ValueSimple_DWORD : ParameterDataValue, IWordValue
    {
        /// <summary>
        /// Constructor of the parameter value. Sets the parent parameter.
        /// </summary>
        /// <param name="parent">The parent ParameterData object</param>
        public ValueSimple_DWORD(ParameterData parent) : base(parent)
        {
        }

        /// <summary>
        /// Compares the simple datatype of the rawValue with the simple datatype of the parameter.
        /// </summary>
        /// <param name="rawValue">The rawValue</param>
        /// <returns>true: the simple datatypes are identical, false: the datatypes are different</returns>
        protected override bool DatatypeMatch(object rawValue)
        {
            // The raw value must be boxed as UInt32 exactly; a boxed int or long of the same
            // number does not match, because "is" tests the boxed type and not the numeric value.
            return rawValue is UInt32;
        }

        /// <summary>
        /// Compares the simple datatype of the rawValue with the simple datatype of the parameter.
        /// </summary>
        /// <param name="v1">The rawValue</param>
        /// <param name="v2">The rawValue</param>
        /// <returns>true: the simple datatypes are identical, false: the datatypes are different</returns>
        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // Both arguments are unboxed as UInt32, so this may only be called after DatatypeMatch
            // accepted them; any other boxed type throws InvalidCastException.
            return ((UInt32)v1 != (UInt32)v2);
        }

        /// <summary>
        /// Gets the text of the parameter value to display the value in a control
        /// </summary>
        /// <returns>The text of the parameter value for a control</returns>
        public override string GetControlString()
        {
            return ((UInt32)parameterValue).ToString();
        }

        /// <summary>
        /// Transforms the textValue into an appropriate simple datatype value, checks the range and produce error messages.
        /// </summary>
        /// <param name="textValue">The text which is to transform to a value</param>
        /// <param name="isChanged">true: the value st has changed, false: the value is unchanged</param>
        /// <param name="valueStateTemp">The state of the value which is implied by textValue</param>
        /// <returns>null: the transformation was successful, else the error message</returns>
        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            return SetControlStringWord(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }

        /// <summary>
        /// Transforms the textValue into an appropriate simple datatype value, checks the range and produce error messages.
        /// Also sets some internal state flags which are needed to detect datatype associated errors.
        /// </summary>
        /// <param name="textValue">The text to transform</param>
        /// <param name="isChanged">true: the value st has changed, false: the value is unchanged</param>
        /// <param name="valueStateTemp">The state of the value transformed from textValue</param>
        /// <returns></returns>
        public override ErrorItem CheckUserInput(string textValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return SetControlString(textValue, out isChangedForApply, out valueStateTemp, true);
        }

        /// <summary>
        /// Gets the buffer value as string to display;
        /// </summary>
        /// <returns></returns>
        public override string GetLastValueString()
        {
            return parameterValueBuffer.ToString();
        }

        /// <summary>
        /// Gets the value as an long number
        /// </summary>
        /// <returns>The primary value as long signed 64 bit word</returns>
        public long GetValueWord()
        {
            // Widening to long keeps every DWORD value positive, so 4294967295 comes back as
            // 4294967295 and never as -1.
            return (long)(UInt32)parameterValue;
        }

        /// <summary>
        /// Sets the value by passing a long.
        /// </summary>
        /// <param name="value"></param>
        public ErrorItem SetValueWord(long value)
        {
            bool isChanged;
            ValueState valueStateTemp;
            // The last argument false makes this a real write, unlike CheckUserInputWord, which
            // passes true and only validates.
            ErrorItem errorItem = SetParameterValueWord(value, out isChanged, out valueStateTemp, false);

            // Once the value is written, the owning parameter decides whether it joins or leaves
            // the list of values to send to the device.
            return parameterData.TestChangedParameterData(errorItem, isChanged);
        }

        /// <summary>
        /// Sets the buffer value by passing a long.
        /// </summary>
        /// <param name="value"></param>
        public ErrorItem CheckUserInputWord(long value, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Passing true only validates: the stored value stays as it was and the state and
            // change flag are reported through the out parameters.
            return SetParameterValueWord(value, out isChangedForApply, out valueStateTemp, true);
        }

        /// <summary>
        /// Standard conversion is not implemented.
        /// </summary>
        /// <param name="calcValue"></param>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            // DWORD values go through the word path; a call on the number path throws instead of
            // returning an ErrorItem.
            throw new Exception("The method or operation is not implemented");
        }

        /// <summary>
        /// Gets the rawValue which is implied by calcValue.
        /// May generate an error if the datatype is not covering the value.
        /// </summary>
        /// <param name="calcValue">The value to transform</param>
        /// <param name="rawValue">The rawValue which match to calcValue</param>
        /// <returns>null: the transformation was successful, else the reason why it was not</returns>
        protected override ErrorItem ConvertWordToValue(long calcValue, out object rawValue)
        {
            ErrorItem errorItem = null;
            rawValue = null;

            // The range is checked before the conversion, so Convert.ToUInt32 never gets a value
            // outside 0..4294967295 and never throws OverflowException.
            if (calcValue > UInt32.MaxValue)
            {
                errorItem = new ErrorItem(string.Format(Localized.TheValueIsGreaterThanMaxDatatypeValue3P, calcValue, "DWORD", UInt32.MaxValue));
            }
            else if (calcValue < 0)
            {
                errorItem = new ErrorItem(string.Format(Localized.TheValueIsSmallerThanMinDatatypeValue3P, calcValue, "DWORD", 0u));
            }
            else
            {
                // Inside the range the conversion is exact, so this comparison always holds and
                // the precision error below cannot be reached from a long input.
                UInt32 dwordValue = Convert.ToUInt32(calcValue);
                if (dwordValue == calcValue)
                {
                    rawValue = dwordValue;
                }
                else
                {
                    errorItem = new ErrorItem(string.Format(Localized.TheValueCausesALossofPrecisionForDatatype2P, calcValue, "DWORD"));
                }
            }

            return errorItem;
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        /// <param name="calcValue"></param>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override ErrorItem ConvertNumberLongToValue(decimal calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        /// <param name="calcValue"></param>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override ErrorItem ConvertWordLongToValue(decimal calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        /// <summary>
        /// Gets the primary value as bool value.
        /// In this case the value is zero then false is returned
        /// else true.
        /// </summary>
        /// <returns></returns>
        public override bool GetValueBool()
        {
            // Any value other than zero reads as true, so 2 and 4294967295 are both true.
            return GetValueWord() != 0;
        }

        /// <summary>
        /// Sets the primary value by passing a bool value.
        /// In this case true is converted to 1 and false is cconverted to 0.
        /// </summary>
        /// <param name="boolValue"></param>
        public override ErrorItem SetValueBool(bool boolValue)
        {
            // true becomes 1 and false becomes 0, and the result is written through the same range
            // check as any other word value.
            return SetValueWord(MakeIntValue(boolValue));
        }

        /// <summary>
        /// Sets the buffer value by passing a bool value.
        /// In this case true is converted to 1 and false is cconverted to 0.
        /// </summary>
        /// <param name="boolValue"></param>
        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return CheckUserInputWord(MakeIntValue(boolValue), out isChangedForApply, out valueStateTemp);
        }
    }
}
