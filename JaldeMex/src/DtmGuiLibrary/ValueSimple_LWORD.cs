/*
 * Handles an LWORD parameter whose raw value is a boxed ulong. Values enter and leave through the
 * IWordValue64 members as decimal, which holds every ulong exactly. ConvertWordLongToValue admits
 * only whole numbers from 0 to UInt64.MaxValue. Setting passes through SetParameterValueWordLong
 * and then TestChangedParameterData, while checking passes checkOnly true and skips that second
 * call. Boolean access maps onto the same word members.
 */
using System;
using JaldeMex.Gardera.ZallanexInterfaceHelper;

namespace JaldeMex.DtmGuiLibrary
{
    /// Spezialisierung 4
    /// <summary>
    /// Itf.Test-Case: "d3.ddxml", "subParameter/LWORD"
    /// </summary>
    public class ValueSimple_LWORD : ParameterDataValue, IWordValue64
    {
        public ValueSimple_LWORD(ParameterData parent)
            : base(parent)
        {
        }

        protected override bool DatatypeMatch(object rawValue)
        {
            return (rawValue is ulong);
        }

        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // Both arguments must be boxed ulongs; the unboxing casts throw on any other type.
            return (ulong)v1 != (ulong)v2;
        }

        public override string GetControlString()
        {
            return ((ulong)parameterValue).ToString();
        }

        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            return SetControlStringWordLong(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }

        public override string GetLastValueString()
        {
            // The buffer is formatted without a cast. When it holds a ulong, this prints the same
            // digits as GetControlString.
            return parameterValueBuffer.ToString();
         }

        public override ErrorItem CheckUserInput(string textValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return SetControlString(textValue, out isChangedForApply, out valueStateTemp, true);
        }
        #region IWordvalue64-interface

        public decimal GetValueWord()
        {
            // The implicit ulong-to-decimal conversion is exact, so 18446744073709551615 comes
            // back unchanged.
            return (ulong)parameterValue;
        }

        public ErrorItem SetValueWord(decimal value)
        {
            bool isChangedForApply;
            ValueState valueStateTemp;

            ErrorItem err = SetParameterValueWordLong(value, out isChangedForApply, out valueStateTemp, false);
            // The change flag from the set step is handed on together with the error, and the
            // caller gets whatever TestChangedParameterData returns.
            return parameterData.TestChangedParameterData(err, isChangedForApply);
        }

        public ErrorItem CheckUserInputWord(decimal value, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Unlike SetValueWord, the check result is returned as is, with the change flag and
            // value state left to the caller.
            return SetParameterValueWordLong(value, out isChangedForApply, out valueStateTemp, true);
        }

        #endregion IWordvalue64-interface

        #region ConvertValues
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
            ErrorItem error = null;
            rawValue = null;

            // The range tests come first, so the later conversion only sees values from 0 to
            // UInt64.MaxValue and cannot overflow.
            if (calcValue > UInt64.MaxValue)
            {
                error = new ErrorItem(String.Format(Localized.TheValueIsGreaterThanMaxDatatypeValue3P,
                    calcValue, "LWORD", UInt64.MaxValue));
            }
            else
                if (calcValue < 0)
                {
                    error = new ErrorItem(String.Format(Localized.TheValueIsSmallerThanMinDatatypeValue3P,
                        calcValue, "LWORD", UInt64.MinValue));
                }
                else
                {
                    ulong ulongValue = Convert.ToUInt64(calcValue);
                    // Convert.ToUInt64 rounds, so the round trip catches fractions. For example,
                    // 42.0 becomes 42 and is kept, while 5.5 rounds to 6, differs, and is refused
                    // as a loss of precision.
                    if ((decimal)ulongValue == calcValue)
                    {
                        rawValue = ulongValue;
                    }
                    else
                    {
                        error = new ErrorItem(String.Format(Localized.TheValueCausesALossofPrecisionForDatatype2P,
                            calcValue, "LWORD"));
                    }
                }
            return error;
        }
        #endregion ConvertValues

        #region bool

        public override bool GetValueBool()
        {
            // Any non-zero value reads as true.
            return GetValueWord() != 0;
        }

        public override ErrorItem SetValueBool(bool boolValue)
        {
            // Boolean writes get the same range and precision checks as any word value.
            return SetValueWord(MakeDecimalValue(boolValue));
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return CheckUserInputWord(MakeDecimalValue(boolValue), out isChangedForApply, out valueStateTemp);
        }
        #endregion bool
    }
}
