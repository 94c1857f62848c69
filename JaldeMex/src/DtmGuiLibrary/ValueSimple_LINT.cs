using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Value handling for LINT, held as a boxed long.
    /// </summary>
    public class ValueSimple_LINT : ParameterDataValue, INumberValue64
    {
        public ValueSimple_LINT(ParameterData parent) : base(parent) { }

        #region overload virtual methods

        /// <summary>
        /// Checks, if the type of rawValue matches to the datatype
        /// </summary>
        protected override bool DatatypeMatch(object rawValue)
        {
            // Only a boxed long matches, so a boxed int with the same number does not.
            return (rawValue is long);
        }

        /// <summary>
        /// If the data are different, it returns true. 
        /// Additionally cast is done to handle the right datatype.
        /// </summary>
        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // Both arguments must be boxed long, because any other boxed type throws
            // InvalidCastException.
            return ((long)v1 != (long)v2);
        }

        /// <summary>
        /// Returns true, if v1 is smaller v2.
        /// Additionally cast is done to handle the right datatype.
        /// </summary>
        protected override bool IsLess(object v1, object v2)
        {
            return ((long)v1 < (long)v2);
        }

        /// <summary>
        /// Returns true, if v1 is greater than v2.
        /// Additionally cast is done to handle the right datatype.
        /// </summary>
        protected override bool IsGreater(object v1, object v2)
        {
            return ((long)v1 > (long)v2);
        }

        /// <summary>
        /// Convertes the value object of the specific datatype to a decimal value.
        /// Additionally cast is done to handle the right datatype.
        /// </summary>
        protected override decimal GetValueDecimal(object value)
        {
            // Every long fits exactly in a decimal, so this conversion loses nothing.
            return System.Convert.ToDecimal((long)value);
        }

        /// <summary>
        /// Overwrites the setter of the control string of the LINT datatype.
        /// </summary>
        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            return SetControlStringNumberLong(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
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
            ErrorItem ei = null;
            rawValue = null;
            // The range is checked first because Convert.ToInt64 would throw OverflowException
            // outside it. Both limits convert exactly to decimal.
            if (calcValue > Int64.MaxValue)
            {
                ei = new ErrorItem(string.Format(Localized.TheValueIsGreaterThanMaxDatatypeValue3P, 
                    calcValue, "LINT", Int64.MaxValue));
            }
            else if (calcValue < Int64.MinValue)
            {
                ei = new ErrorItem(string.Format(Localized.TheValueIsSmallerThanMinDatatypeValue3P, 
                    calcValue, "LINT", Int64.MinValue));
            }
            else
            {
                // check precission
                long result = System.Convert.ToInt64(calcValue);
                // Convert.ToInt64 rounds to the nearest integer. The input is accepted only if it
                // equals that integer after rounding to 5 decimals: 12.000001 gives 12, while 12.4
                // is rejected as a loss of precision.
                decimal roundedValue = System.Math.Round(calcValue, 5);
                if (roundedValue == (decimal)result)
                {
                    rawValue = result;
                }
                else
                {
                    ei = new ErrorItem(string.Format(Localized.TheValueCausesALossofPrecisionForDatatype2P,
                        calcValue, "LINT"));
                }
            }
            return ei;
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
            decimal value;
            GetValueNumber(out value);
            return value != 0;
        }

        public override ErrorItem SetValueBool(bool boolValue)
        {
            return SetValueNumber(ParameterDataValue.MakeDecimalValue(boolValue));
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return CheckUserInputNumber(ParameterDataValue.MakeDecimalValue(boolValue), out isChangedForApply, out valueStateTemp);
        }        
        #endregion
    }
}
