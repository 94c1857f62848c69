/*
 * Stores a parameter as a UInt16 raw value that is shown and entered as a scaled double. Text
 * input runs through SetControlStringNumber and SetParameterValueNumber into ConvertNumberToValue,
 * which checks the range and rounds. The word and 64-bit conversion hooks throw, so only the
 * double path is usable. Boolean access maps to the scaled numbers 1 and 0.
 */
using System;

namespace JaldeMex.DtmGuiLibrary
{
    public class ValueSimple_UINT : ParameterDataValue, INumberValue
    {
        public ValueSimple_UINT(ParameterData parent)
            : base(parent)
        {
        }

        protected override bool DatatypeMatch(object rawValue)
        {
            // SetRawValue refuses any other boxed type, including an int holding the same number.
            return rawValue is UInt16;
        }

        protected override bool IsDifferentTyped(object v1, object v2)
        {
            return !((UInt16)v1 == (UInt16)v2);
        }

        protected override bool IsLess(object v1, object v2)
        {
            return (UInt16)v1 < (UInt16)v2;
        }

        protected override bool IsGreater(object v1, object v2)
        {
            return (UInt16)v1 > (UInt16)v2;
        }

        protected override double GetValueDouble(object value)
        {
            return (UInt16)value;
        }

        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            return SetControlStringNumber(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }

        /// <summary>
        /// Accepts a raw candidate only when it lies in 0 to 65535 and is a whole number to five
        /// decimal places. Examples: 12.000001 rounds to 12.0 at five places and is stored as 12;
        /// 12.4 converts to 12, which differs from 12.4, so it is refused as a precision loss.
        /// </summary>
        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            ErrorItem errorItemTemp = null;
            rawValue = null;

            if (calcValue > ushort.MaxValue)
            {
                errorItemTemp = new ErrorItem(String.Format(Localized.TheValueIsGreaterThanMaxDatatypeValue3P,calcValue, "UINT", ushort.MaxValue));
            }
            else if (calcValue < 0)
            {
                errorItemTemp = new ErrorItem(String.Format(Localized.TheValueIsSmallerThanMinDatatypeValue3P,calcValue, "UINT", UInt16.MinValue));
            }
            else
            {
                UInt16 myCalcValue = Convert.ToUInt16(calcValue);
                double roundValue = Math.Round(calcValue, 5);
                if (roundValue == myCalcValue)
                {
                    rawValue = myCalcValue;
                }
                else
                {
                    errorItemTemp = new ErrorItem(String.Format(Localized.TheValueCausesALossofPrecisionForDatatype2P,calcValue, "UINT"));
                }
            }
            return errorItemTemp;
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

        public override bool GetValueBool()
        {
            // Tests the scaled value, so with a nonzero Offset a raw 0 reads as true.
            return GetValueNumber() != 0;
        }

        public override ErrorItem SetValueBool(bool boolValue)
        {
            return SetValueNumber(MakeDoubleValue(boolValue));
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return CheckUserInputNumber(MakeDoubleValue(boolValue), out isChangedForApply, out valueStateTemp);
        }
    }
}
