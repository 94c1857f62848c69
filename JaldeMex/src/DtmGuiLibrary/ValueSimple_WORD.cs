using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Handle datatype WORD.
    /// </summary>
    public class ValueSimple_WORD : ParameterDataValue, IWordValue
    {
        #region Construction

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent"></param>
        public ValueSimple_WORD(ParameterData parent)
            : base(parent)
        {
        }

        #endregion

        #region Check methods of ParameterDataValue

        /// <summary>
        /// Check the datatype of the given value.
        /// </summary>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override bool DatatypeMatch(object rawValue)
        {
            return rawValue is ushort;
        }

        /// <summary>
        /// Check two different typed objects for a different value.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns>True for a different value.</returns>
        protected override bool IsDifferentTyped(object v1, object v2)
        {
            return ((ushort)v1 != (ushort)v2);
        }

        #endregion

        #region Protected methods of ValueSimple

        public override string GetControlString()
        {
            // Assumes parameterValue holds a boxed ushort. Any other boxed type throws on the
            // unboxing cast.
            return ((ushort)parameterValue).ToString();
        }

        /// <summary>
        /// Accept a value as a number only for a textbox.
        /// </summary>
        /// <param name="textValue"></param>
        /// <param name="isChangedForApply"></param>
        /// <param name="valueStateTemp"></param>
        /// <param name="checkOnly"></param>
        /// <returns>Error if the value is not accepted.</returns>
        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            return SetControlStringWord(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }

        public override ErrorItem CheckUserInput(string textValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Runs the same conversion as SetControlString with checkOnly true, so input can be
            // checked without storing it.
            return SetControlString(textValue, out isChangedForApply, out valueStateTemp, true);
        }

        /// <summary>
        /// Shows the buffered last value, which can differ from what GetControlString returns.
        /// </summary>
        public override string GetLastValueString()
        {
            return parameterValueBuffer.ToString();
        }

        #endregion

        #region Interface IWordValue

        /// <summary>
        /// Get the control as a Word.
        /// </summary>
        public long GetValueWord()
        {
            return (long)((ushort)parameterValue);
        }

        /// <summary>
        /// Accept a long value as a datatype WORD from the control.
        /// </summary>
        /// <param name="value"></param>
        public ErrorItem SetValueWord(long value)
        {
            bool isChangedForApply;
            ValueState valueStateTemp;
            ErrorItem error = SetParameterValueWord(value, out isChangedForApply, out valueStateTemp, false);
            // The parent decides from the error and the change flag whether the value counts as
            // changed.
            return parameterData.TestChangedParameterData(error, isChangedForApply);
        }

        public ErrorItem CheckUserInputWord(long value, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return SetParameterValueWord(value, out isChangedForApply, out valueStateTemp, true);
        }

        #endregion

        #region protected methods of ParameterDataValue

        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        protected override ErrorItem ConvertWordToValue(long calcValue, out object rawValue)
        {
            ErrorItem error = null;
            rawValue = null;
            // The range checks run before Convert.ToUInt16, so an overflow exception cannot occur.
            // For example 70000 is rejected as above 65535.
            if (calcValue > ushort.MaxValue)
            {
                error = new ErrorItem(string.Format(Localized.TheValueIsGreaterThanMaxDatatypeValue3P, calcValue, "WORD", ushort.MaxValue));
            }
            else if (calcValue < ushort.MinValue)
            {
                error = new ErrorItem(string.Format(Localized.TheValueIsSmallerThanMinDatatypeValue3P, calcValue, "WORD", ushort.MinValue));
            }
            else
            {
                ushort value = Convert.ToUInt16(calcValue);

                // After the range check the round trip always matches, so the precision-loss
                // branch cannot be reached.
                if ((long)value == calcValue)
                {
                    rawValue = value;
                }
                else
                {
                    error = new ErrorItem(string.Format(Localized.TheValueCausesALossofPrecisionForDatatype2P, calcValue, "WORD"));
                }
            }
            return error;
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

        #region Interface IBoolValue

        public override bool GetValueBool()
        {
            return GetValueWord() != 0;
        }

        /// <summary>
        /// Accept a bool from a control. The out parameter isChanged is true for a value
        /// that differs from the last valid value.
        /// </summary>
        /// <param name="boolValue">A converted boolValue from an control.</param>
        public override ErrorItem SetValueBool(bool boolValue)
        {
            // A bool is stored as a word value, such as 1 or 0, and goes through the same range
            // checks.
            return SetValueWord(MakeIntValue(boolValue));
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return CheckUserInputWord(MakeIntValue(boolValue), out isChangedForApply, out valueStateTemp);
        }

        #endregion
    }
}
