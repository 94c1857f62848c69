using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Value handling for LREAL, held as a boxed double.
    /// </summary>
    public class ValueSimple_LREAL : ParameterDataValue, INumberValue
    {
        public ValueSimple_LREAL(ParameterData parent) : base(parent) { }

        #region overload virtual methods

        /// <summary>
        /// If the data are different, it returns true. 
        /// Additionally cast is done to handle the right datatype.
        /// </summary>
        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // A double comparison makes NaN differ from every value, including itself, while 0.0
            // and -0.0 count as equal.
            return ((double)v1 != (double)v2);
        }

        /// <summary>
        /// Returns true, if v1 is smaller v2.
        /// Additionally cast is done to handle the right datatype.
        /// </summary>
        protected override bool IsLess(object v1, object v2)
        {
            // Every comparison with NaN is false, so NaN is neither less than nor greater than any
            // bound.
            return ((double)v1 < (double)v2);
        }

        /// <summary>
        /// Returns true, if v1 is greater than v2.
        /// Additionally cast is done to handle the right datatype.
        /// </summary>
        protected override bool IsGreater(object v1, object v2)
        {
            return ((double)v1 > (double)v2);
        }

        /// <summary>
        /// Checks, if the type of rawValue matches to the datatype
        /// </summary>
        protected override bool DatatypeMatch(object rawValue)
        {
            // Only a boxed double matches, so a boxed float with the same number does not.
            return (rawValue is Double);
        }

        protected override Double GetValueDouble(object value)
        {
            return (Double)value;
        }

        #endregion

        #region TO_BYTES

        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            return SetControlStringNumber(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }

        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            // The value is taken unchanged, with no range or precision check, unlike the LINT and
            // ULINT conversions.
            rawValue = calcValue;
            return null;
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
            // Any non-zero value reads as true.
            return GetValueNumber() != 0;
        }

        public override ErrorItem SetValueBool(bool boolValue)
        {
            return SetValueNumber(ParameterDataValue.MakeDoubleValue(boolValue));
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return CheckUserInputNumber(ParameterDataValue.MakeDoubleValue(boolValue), out isChangedForApply, out valueStateTemp);
        }

        #endregion
    }
}
