using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Handle datatype REAL.
    /// </summary>
    public class ValueSimple_REAL : ParameterDataValue, INumberValue
    {
        #region Construction

        public ValueSimple_REAL(ParameterData parent)
            : base(parent)
        {
        }

        #endregion

        #region Check methods of ParameterDataValue

        /// <summary>
        /// Check whether two different typed (values are only equal as primitive typed.).
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns>True for a different value</returns>
        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // Both values must be boxed floats. A boxed double or int throws an
            // InvalidCastException on the unboxing cast.
            return (float)v1 != (float)v2;
        }

        /// <summary>
        /// Check whether the given value is the correct datatype or not.
        /// </summary>
        /// <param name="rawValue"></param>
        /// <returns>false for a wrong datatype</returns>
        protected override bool DatatypeMatch(object rawValue)
        {
            return rawValue is float;
        }

        /// <summary>
        /// Check if the first value less that the second value.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns>True if the first value is less that the second value</returns>
        protected override bool IsLess(object v1, object v2)
        {
            return (float)v1 < (float)v2;
        }

        /// <summary>
        /// Check if the first value greater that the second value.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns>True if the first value is greater that the second value</returns>
        protected override bool IsGreater(object v1, object v2)
        {
            return (float)v1 > (float)v2;
        }

        /// <summary>
        /// Get a value as a double, used for comparison with limits.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override double GetValueDouble(object value)
        {
            return (float)value;
        }

        #endregion

        #region Protected methods of ValueSimple

        /// <summary>
        /// Accept the value as a convertible number.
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

        /// <summary>
        /// Convert a double value to the datatype REAL.
        /// </summary>
        /// <param name="calcValue">converted value</param>
        /// <param name="rawValue">out value of the new datatype</param>
        /// <returns>Error if the value cannot be converted</returns>
        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            ErrorItem error = null;
            rawValue = null;
            if (calcValue > float.MaxValue)
            {
                error = new ErrorItem(string.Format(Localized.TheValueIsGreaterThanMaxDatatypeValue3P, calcValue, "REAL", float.MaxValue));
            }
            else if (calcValue < float.MinValue)
            {
                error = new ErrorItem(String.Format(Localized.TheValueIsSmallerThanMinDatatypeValue3P, calcValue, "REAL", float.MinValue));
            }
            else
            {
                // Checking float.MaxValue and float.MinValue first keeps infinities out of the
                // conversion.
                float value = Convert.ToSingle(calcValue);

                // The value is accepted only if it prints the same as a double and as a float. For
                // example 0.5 is accepted, but 0.1 becomes 0.100000001490116 as a double and is
                // rejected as a precision loss.
                string v1s = Convert.ToString(calcValue);
                string v2s = Convert.ToString(value);

                if (v1s == v2s)
                {
                    rawValue = value;
                }
                else
                {
                    error = new ErrorItem(string.Format(Localized.TheValueCausesALossofPrecisionForDatatype2P, calcValue, "REAL"));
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

        /// <summary>
        /// Get the control as a bool.
        /// </summary>
        /// <returns></returns>
        public override bool GetValueBool()
        {
            // Any nonzero value, including a very small one, reads as true.
            return GetValueNumber() != 0.0;
        }

        /// <summary>
        /// Set the IDtmLib and out parameters with a boolean value.
        /// </summary>
        /// <param name="boolValue">A converted boolValue from an control.</param>
        public override ErrorItem SetValueBool(bool boolValue)
        {
            return SetValueNumber(MakeDoubleValue(boolValue));
        }

        /// <summary>
        /// Accept a bool from a control. The out parameter isChangedForApply is true for a value
        /// that differs from the last valid value.
        /// </summary>
        /// <param name="boolValue">A converted boolValue from an control.</param>
        /// <param name="isChangedForApply"></param>
        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return CheckUserInputNumber(MakeDoubleValue(boolValue), out isChangedForApply, out valueStateTemp);
        }

        #endregion
    }
}
