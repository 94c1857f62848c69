using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Internal datatype DINT
    /// </summary>
    public class ValueSimple_DINT : ParameterDataValue, INumberValue
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        public ValueSimple_DINT(ParameterData parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Determines if the values are different taking care of the provided datatype.
        /// </summary>
        /// <param name="v1">value 1</param>
        /// <param name="v2">value 2</param>
        /// <returns></returns>
        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // Both values are unboxed as int, so each must be a boxed Int32. A boxed long or short
            // with the same number throws InvalidCastException. Callers should only pass values
            // that have passed DatatypeMatch.
            return !(((int)v1 == (int)v2));
        }

        /// <summary>
        /// Determines if the values is lower taking care of the provided datatype.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        protected override bool IsLess(object v1, object v2)
        {
            // This compares as signed 32-bit values, so -1 is less than 0.
            return ((int)v1 < (int)v2);
        }

        /// <summary>
        /// Determines if the values is greater taking care of the provided datatype.
        /// </summary>
        /// <param name="v1"></param>
        /// <param name="v2"></param>
        /// <returns></returns>
        protected override bool IsGreater(object v1, object v2)
        {
            return ((int)v1 > (int)v2);
        }

        /// <summary>
        /// Checks is the raw value fits the datatype.
        /// </summary>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override bool DatatypeMatch(object rawValue)
        {
            // Only a boxed int matches. A boxed long, short or double holding the same number is
            // rejected.
            return rawValue is int;
        }

        /// <summary>
        /// Converts the value to a double value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override double GetValueDouble(object value)
        {
            // Every Int32 value converts to double exactly, so no precision is lost here.
            return (int)value;
        }

        /// <summary>
        /// Sets the value given by a user.
        /// </summary>
        /// <param name="textValue">The value provided by the user as a string.</param>
        /// <param name="isChangedForApply">Indicicates if the new value is different from the old value.</param>
        /// <param name="valueStateTemp">The overall state of the value.</param>
        /// <param name="checkOnly">If this is set to true only a check is performed and no data changes are performed.</param>
        /// <returns></returns>
        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            // All parsing, range and precision checks go through the shared numeric path. This
            // type only adds ConvertNumberToValue.
            return SetControlStringNumber(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }

        /// <summary>
        /// Converts the value to the native raw value.
        /// </summary>
        /// <param name="calcValue">The value calculated by a Formula.</param>
        /// <param name="rawValue">the value returned as a raw value.</param>
        /// <returns>returns an error item of the conversion fails.</returns>
        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            ErrorItem error = null;
            // rawValue stays null whenever an error item is returned.
            rawValue = null;

            /* Int overflow */
            if (calcValue > int.MaxValue)
            {
                // The range is checked before Convert.ToInt32, which would throw OverflowException
                // outside Int32. Here the caller gets an error item instead. Example: 2147483647.6
                // is above MaxValue and is rejected.
                error = new ErrorItem(string.Format(Localized.TheValueIsGreaterThanMaxDatatypeValue3P, calcValue, "DINT", Int32.MaxValue));
            }
            /* Int underflow */
            else if (calcValue < Int32.MinValue)
            {
                // Example: -2147483648.6 is below MinValue and is rejected here rather than in the
                // conversion.
                error = new ErrorItem(string.Format(Localized.TheValueIsSmallerThanMinDatatypeValue3P, calcValue, "DINT", Int32.MinValue));
            }
            else
            {
                // Convert.ToInt32 rounds to the nearest integer, with ties to even. So 2.5 becomes
                // 2 and 3.5 becomes 4.
                int num = Convert.ToInt32(calcValue);
                // Rounding to 5 decimals absorbs small floating-point noise from a formula.
                // 2.0000000001 rounds to 2.0 and is accepted as 2. 2.4 and 2.00001 differ from
                // their integer and are rejected.
                double roundedValue = Math.Round(calcValue, 5);
                /* check for precision lost */
                if (roundedValue == num)
                {
                    rawValue = num;
                }
                else
                {
                    error = new ErrorItem(string.Format(Localized.TheValueCausesALossofPrecisionForDatatype2P, calcValue, "DINT"));
                }
            }
            return error;
        }

        /// <summary>
        /// not valid for this datatype
        /// </summary>
        /// <param name="calcValue"></param>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override ErrorItem ConvertWordToValue(long calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        /// <summary>
        /// not valid for this datatype
        /// </summary>
        /// <param name="calcValue"></param>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override ErrorItem ConvertNumberLongToValue(decimal calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        /// <summary>
        /// not valid for this datatype
        /// </summary>
        /// <param name="calcValue"></param>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override ErrorItem ConvertWordLongToValue(decimal calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        /// <summary>
        /// Reads the value as a bool.
        /// </summary>
        /// <returns>true if value !=0</returns>
        public override bool GetValueBool()
        {
            // Zero reads as false. Any other value reads as true, including negative numbers.
            return (GetValueNumber() != 0);
        }

        /// <summary>
        /// Sets the value as a bool.
        /// </summary>
        /// <param name="boolValue">the bool value</param>
        /// <returns></returns>
        public override ErrorItem SetValueBool(bool boolValue)
        {
            // The bool is stored through the numeric setter, so it passes the same checks as any
            // number.
            return SetValueNumber(MakeDoubleValue(boolValue));
        }

        /// <summary>
        /// Checks the bool value for a user input.
        /// </summary>
        /// <param name="boolValue"></param>
        /// <param name="isChangedForApply"></param>
        /// <param name="valueStateTemp"></param>
        /// <returns></returns>
        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // This only checks the value. Like SetValueBool, it goes through the numeric path.
            return CheckUserInputNumber(MakeDoubleValue(boolValue), out isChangedForApply, out valueStateTemp);
        }
    }
}
