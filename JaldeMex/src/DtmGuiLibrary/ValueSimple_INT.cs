/*
 * Holds a 16-bit signed INT parameter value as a boxed short. The compare, equality and type-check
 * overrides supply the typed comparisons for stored values. Typed text is handed to the shared
 * number path, and ConvertNumberToValue turns a double into the stored short, rejecting values out
 * of range or with a fractional part. The word and decimal conversions throw, so the double path
 * is the only one here that produces a value.
 */
using System;
using JaldeMex.Gardera.ZallanexInterfaceHelper;

namespace JaldeMex.DtmGuiLibrary
{
    /// Spezialisierung 
    public class ValueSimple_INT : ParameterDataValue, INumberValue 
    {
        /// <summary>
        /// Adds nothing to the base constructor.
        /// </summary>
        public ValueSimple_INT(ParameterData parent)
            : base(parent)
        {
        }

        #region methods override base

        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // Both values must be boxed shorts; any other boxed type makes the cast throw.
            return (short)v1 != (short)v2;
        }

        protected override bool IsLess(object v1, object v2)
        {
            // The comparison is signed, so -1 is less than 0; both arguments must be boxed shorts.
            return (short)v1 < (short)v2;
        }

        protected override bool IsGreater(object v1, object v2)
        {
            return (short)v1 > (short)v2;
        }

        protected override bool DatatypeMatch(object rawValue)
        {
            // Only a boxed short matches; a boxed int holding the same number is rejected.
            return (rawValue is short);
        }

        protected override double GetValueDouble(object value)
        {
            // Every short fits exactly in a double, so this widening loses nothing.
            return (short)value;
        }

        #endregion

        #region INumberValue Members

        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            // Text is parsed and checked by the shared number path; checkOnly is passed through
            // unchanged.
            return SetControlStringNumber(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }
        #endregion

        #region methods overridden abstract

        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            ErrorItem error = null;
            // On any error the raw value stays null, so callers must check the returned error
            // first.
            rawValue = null;

            // The range is checked before conversion, because Convert.ToInt16 would throw on
            // overflow.
            if (calcValue > Int16.MaxValue)
            {
                error = new ErrorItem(String.Format(Localized.TheValueIsGreaterThanMaxDatatypeValue3P,
                    calcValue, "INT", Int16.MaxValue));
            }
            else
                if (calcValue < Int16.MinValue)
                {
                    error = new ErrorItem(String.Format(Localized.TheValueIsSmallerThanMinDatatypeValue3P,
                        calcValue, "INT", Int16.MinValue));
                }
                else
                {
                    // Convert.ToInt16 rounds to the nearest even integer, so 2.5 becomes 2, which
                    // then fails the comparison below.
                    Int16 intValue = Convert.ToInt16(calcValue);
                    // Rounding to five decimals tolerates tiny scaling errors: 12.000001 is
                    // accepted as 12, while 12.4 is rejected as a loss of precision.
                    double calcValue_rounded = Math.Round(calcValue, 5);
                    // For 32767.4 the max check passes, Convert.ToInt16 yields 32767, and 32767.4
                    // differs, so a precision error results instead of an overflow.
                    if (calcValue_rounded == intValue)
                    {
                        rawValue = intValue;
                    }
                    else
                    {
                        error = new ErrorItem(String.Format(Localized.TheValueCausesALossofPrecisionForDatatype2P,
                            calcValue, "INT"));
                    }
                }
            return error;
        }

        protected override ErrorItem ConvertWordToValue(long calcValue, out object rawValue)
        {
            // INT values are never converted from word or decimal input; these paths throw if
            // reached.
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

        #region bool

        public override bool GetValueBool()
        {
            // Any nonzero number reads as true.
            return GetValueNumber() != 0;
        }

        public override ErrorItem SetValueBool(bool boolValue)
        {
            // The bool becomes a number and goes through the same range and precision checks as
            // any other number.
            return SetValueNumber(MakeDoubleValue(boolValue));
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Check-only counterpart of SetValueBool: it reports the change flag and state.
            return CheckUserInputNumber(MakeDoubleValue(boolValue), out isChangedForApply, out valueStateTemp);
        }

        #endregion bool
    }
}
