using System;


namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Value handling for string parameters. The allowed length comes from the datatype's BitSize.
    /// </summary>
    public class ValueSimple_STRING : ParameterDataValue, IStringValue
    {
        public ValueSimple_STRING(ParameterData parent) : base(parent) { }

        #region overload virtual methods

        /// <summary>
        /// Overwrites the setter of the rawValue of the parameter value.
        /// Converts rawValue to the valid data value of the specific datatype.
        /// Calls the setter of the value for setting the data value. 
        /// Finally performs the transaction, if within.
        /// </summary>
        public override ErrorItem SetRawValue(object rawValue, out bool isChanged, bool avoidBufferUpdate)
        {
            isChanged = false;
            object rawValueOut;
            // rawValue must be a string, or the cast throws. A string that is too long is rejected
            // before the base setter runs, so the stored value stays as it was and isChanged stays
            // false.
            ErrorItem ei = ConvertStringToValue((string)rawValue, out rawValueOut);
            if (ei == null)
            {
                ei = base.SetRawValue(rawValueOut, out isChanged, avoidBufferUpdate);
            }
            return ei;
        }

        /// <summary>
        /// Checks, if the type of rawValue matches to the datatype
        /// </summary>
        protected override bool DatatypeMatch(object rawValue)
        {
            return (rawValue is string);
        }

        /// <summary>
        /// If the data are different, it returns true. 
        /// Additionally cast is done to handle the right datatype.
        /// </summary>
        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // Only trailing NUL characters are ignored, so "AB\0\0" equals "AB" but "A\0B" does
            // not.
            string value1 = ((string)v1).TrimEnd(new char[] { '\0' });
            string value2 = ((string)v2).TrimEnd(new char[] { '\0' });
            return (value1 != value2);
        }

        /// <summary>
        /// Getter overwritten to convert the raw value to a
        /// display friendly string.
        /// The ToString() is done, because the string value
        /// cannot be null.
        /// </summary>
        public override string GetControlString()
        {
            // This throws if parameterValue is null.
            return parameterValue.ToString();
        }

        /// <summary>
        /// Setter overwritten to do some additional checks for valid data input.
        /// </summary>
        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            return SetControlStringString(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }

        /// <summary>
        /// Overwritten virtual method to check the user input for the set value method.
        /// </summary>
        public override ErrorItem CheckUserInput(string textValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Passing checkOnly as true validates the input without storing it.
            return SetControlString(textValue, out isChangedForApply, out valueStateTemp, true);
        }

        /// <summary>
        /// Getter for the string value without display format
        /// For the string datatype its all the same.
        /// </summary>
        public override string GetLastValueString()
        {
            return this.parameterValueBuffer.ToString();
        }

        #endregion

        #region interface IStringValue

        public string GetValueString()
        {
            return (string)parameterValue;
        }

        /// <summary>
        /// Setter for string datatype.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>ErrorItem</returns>
        public ErrorItem SetValueString(string value)
        {
            bool isChangedForApply;
            ValueState valueStateTemp;
            ErrorItem result = SetParameterValueString(value, out isChangedForApply, out valueStateTemp, false);
            // The change flag goes to the parent parameter so that it can track the value as
            // changed.
            return parameterData.TestChangedParameterData(result, isChangedForApply);
        }

        public ErrorItem CheckUserInputString(string value, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return SetControlStringString(value, out isChangedForApply, out valueStateTemp, true);
        }

        #endregion

        #region TO_BYTES

        protected override ErrorItem ConvertStringToValue(string calcValue, out object rawValue)
        {
            ErrorItem ei = null;
            rawValue = null;

            int bitSize = this.parameterData.Dtd.BitSize;
            // The integer division drops a remainder, so a bit size that is not a whole number of
            // bytes allows fewer characters.
            int dataTypeBytes = bitSize / ParameterDataValue.BITS_Per_BYTE;

            // Length counts UTF-16 characters, not encoded bytes. A string exactly dataTypeBytes
            // long is accepted.
            if (calcValue.Length <= dataTypeBytes)
            {
                rawValue = calcValue;
            }
            else
            {
                ei = new ErrorItem(string.Format(Localized.TheStringIsToLongForDatatype3P, calcValue, this.dataType, dataTypeBytes));
            }
            return ei;
        }


        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        protected override ErrorItem ConvertWordToValue(long calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        protected override ErrorItem ConvertNumberLongToValue(decimal calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        protected override ErrorItem ConvertWordLongToValue(decimal calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        #endregion

        #region interface IBoolValue

        public override bool GetValueBool()
        {
            // Only the exact text "0" reads as false, so "00" or " 0" read as true.
            return GetValueString() != "0";
        }

        public override ErrorItem SetValueBool(bool boolValue)
        {
            return this.SetValueString(ParameterDataValue.MakeStringValue(boolValue));
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Passing checkOnly as true only checks the input; nothing is stored.
            return this.SetParameterValueString(ParameterDataValue.MakeStringValue(boolValue), out isChangedForApply, out valueStateTemp, true);
        }
        #endregion
    }
}
