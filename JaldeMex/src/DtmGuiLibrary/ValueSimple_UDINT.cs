using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Internal datatype UDINT
    /// </summary>
    public class ValueSimple_UDINT : ParameterDataValue, INumberValue
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        public ValueSimple_UDINT(ParameterData parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Checks is the raw value fits the datatype.
        /// </summary>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override bool DatatypeMatch(object rawValue)
        {
            // Only a boxed uint matches. A boxed int holding the same number is rejected.
            return rawValue is uint;
        }

        /// <summary>
        /// Determines if the values are different taking care of the provided datatype.
        /// </summary>
        /// <param name="v1">value 1</param>
        /// <param name="v2">value 2</param>
        /// <returns></returns>
        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // Both values are unboxed as uint, so each must be a boxed UInt32. Any other boxed
            // type throws InvalidCastException.
            return !(((uint)v1 == (uint)v2));
        }

        /// <summary>
        /// Determines if the values is lower taking care of the provided datatype.
        /// </summary>
        /// <param name="v1">value 1</param>
        /// <param name="v2">value 2</param>
        /// <returns></returns>
        protected override bool IsLess(object v1, object v2)
        {
            // This compares as unsigned 32-bit values, so 4294967295 is greater than 0.
            return ((uint)v1 < (uint)v2);
        }

        /// <summary>
        /// Determines if the values is greater taking care of the provided datatype.
        /// </summary>
        /// <param name="v1">value 1</param>
        /// <param name="v2">value 2</param>
        /// <returns></returns>
        protected override bool IsGreater(object v1, object v2)
        {
            return ((uint)v1 > (uint)v2);
        }

        /// <summary>
        /// Converts the value to a double value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        protected override double GetValueDouble(object value)
        {
            // Every UInt32 value converts to double exactly.
            return (uint)value;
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

            /* UInt overflow */
            if (calcValue > uint.MaxValue)
            {
                // The range is checked before Convert.ToUInt32, which would throw
                // OverflowException outside UInt32. Example: 4294967295.6 is rejected here.
                error = new ErrorItem(string.Format(Localized.TheValueIsGreaterThanMaxDatatypeValue3P, calcValue, "UDINT", UInt32.MaxValue));
            }
            /* UInt underflow */
            else if (calcValue < UInt32.MinValue)
            {
                // The minimum is 0, so any negative input is rejected. This includes -0.4, which
                // would otherwise round to 0.
                error = new ErrorItem(string.Format(Localized.TheValueIsSmallerThanMinDatatypeValue3P, calcValue, "UDINT", UInt32.MinValue));
            }
            else
            {
                // Convert.ToUInt32 rounds to the nearest integer, with ties to even. So 2.5
                // becomes 2 and 3.5 becomes 4.
                uint num = Convert.ToUInt32(calcValue);
                // Rounding to 5 decimals absorbs floating-point noise. 7.0000000001 is accepted as
                // 7. 4294967295.3 passes the range check but differs from 4294967295 and is
                // rejected.
                double roundedValue = Math.Round(calcValue, 5);
                /* check for precision lost */
                if (roundedValue == num)
                {
                    rawValue = num;
                }
                else
                {
                    error = new ErrorItem(string.Format(Localized.TheValueCausesALossofPrecisionForDatatype2P, calcValue, "UDINT"));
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
            // Zero reads as false. Any other value reads as true.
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
