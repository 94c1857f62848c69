using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Handle datatype SINT.
    /// </summary>
    public class ValueSimple_SINT : ParameterDataValue, INumberValue
    {
        #region Construction

        public ValueSimple_SINT(ParameterData parent)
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
            return rawValue is sbyte;
        }

        /// <summary>
        /// Check two different typed objects for a different value.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns>True for a different value.</returns>
        protected override bool IsDifferentTyped(object v1, object v2)
        {
            return ((SByte)v1 != (SByte)v2);
        }

        protected override bool IsLess(object v1, object v2)
        {
            return (SByte)v1 < (SByte)v2;
        }

        protected override bool IsGreater(object v1, object v2)
        {
            return (SByte)v1 > (SByte)v2;
        }

        protected override double GetValueDouble(object value)
        {
            return (SByte)value;
        }

        #endregion

        #region Protected methods of ValueSimple

        /// <summary>
        /// Accept a value as a number only for a textbox.
        /// </summary>
        /// <param name="textValue"></param>
        /// <param name="isChangedForApply"></param>
        /// <param name="valueStateTemp"></param>
        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            return SetControlStringNumber(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }

        #endregion

        #region protected methods of ParameterDataValue

        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            ErrorItem error = null;
            rawValue = null;
            // The range is checked first so the conversion cannot overflow. For example 128 is
            // rejected as above 127.
            if (calcValue > sbyte.MaxValue)
            {
                error = new ErrorItem(string.Format(Localized.TheValueIsGreaterThanMaxDatatypeValue3P, calcValue, "SINT", sbyte.MaxValue));
            }
            else if (calcValue < sbyte.MinValue)
            {
                error = new ErrorItem(string.Format(Localized.TheValueIsSmallerThanMinDatatypeValue3P, calcValue, "SINT", sbyte.MinValue));
            }
            else
            {
                // Convert.ToSByte rounds half to even. For example 2.5 becomes 2, which differs
                // from the rounded input, so the value is rejected.
                SByte value = Convert.ToSByte(calcValue);

                // Rounding to 5 decimals tolerates tiny parse noise. For example 3.000000001 is
                // accepted as 3, but 3.2 is rejected as a precision loss.
                double roundedValue = Math.Round(calcValue, 5);

                if (roundedValue == value)
                {
                    rawValue = value;
                }
                else
                {
                    error = new ErrorItem(string.Format(Localized.TheValueCausesALossofPrecisionForDatatype2P, calcValue, "SINT"));
                }
            }
            return error;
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

        #region Interface IBoolValue

        public override bool GetValueBool()
        {
            return GetValueNumber() != 0.0;
        }

        /// <summary>
        /// Accept a bool from a control. The out parameter isChangedForApply is true for a value
        /// that differs from the last valid value.
        /// </summary>
        /// <param name="boolValue">A converted boolValue from an control.</param>
        public override ErrorItem SetValueBool(bool boolValue)
        {
            return SetValueNumber(MakeDoubleValue(boolValue));
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return CheckUserInputNumber(MakeDoubleValue(boolValue), out isChangedForApply, out valueStateTemp);
        }

        #endregion
    }
}
