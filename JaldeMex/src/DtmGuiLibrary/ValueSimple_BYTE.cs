/*
 * Holds a parameter value as a boxed byte and exposes it as text, as an Int64 word and as a bool.
 * Text input and bool input both reach the word setter, which takes a checkOnly flag: false for
 * the Set methods and true for the Check methods. After a Set, the error and change flag go to the
 * owning parameter through TestChangedParameterData.
 */
using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Byte parameter value; text input goes through the shared word conversion and ends in
    /// ConvertWordToValue.
    /// </summary>
    public class ValueSimple_BYTE : ParameterDataValue, IWordValue
    {
        public ValueSimple_BYTE(ParameterData parent)
            : base(parent)
        { }

        #region abstract member implementaton

        /// <summary>
        /// Only a boxed byte matches; a boxed int holding 5, for example, does not match, because
        /// the type test does not convert.
        /// </summary>
        protected override bool DatatypeMatch(object rawValue)
        {
            return (rawValue is byte);
        }

        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // Both arguments must be boxed bytes; unboxing any other type, even an int, throws
            // InvalidCastException.
            return !( (byte)v1 == (byte) v2 ) ;
        }

        public override string GetControlString()
        {
            return this.parameterValue.ToString();
        }

        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            // checkOnly is passed on unchanged, so this method both stores values and serves
            // CheckUserInput.
            return SetControlStringWord(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }

        public override string GetLastValueString()
        {
            return this.parameterValueBuffer.ToString();
        }

        public override ErrorItem CheckUserInput(string textValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Passes true for checkOnly, so the same conversion rules run on the text without
            // storing the value.
            return SetControlString(textValue, out isChangedForApply, out valueStateTemp, true);
        }

        #endregion

        #region handling with words

        public Int64 GetValueWord()
        {
            // Unboxes as byte and then widens to Int64, so the stored value must be a boxed byte
            // or this throws.
            return (byte)parameterValue;
        }

        public ErrorItem SetValueWord(Int64 value)
        {
            bool isChangedForApply;
            ValueState valueStatetemp;
            ErrorItem error;

            // Passing false makes the word setter store the value instead of only checking it.
            error = SetParameterValueWord(value, out isChangedForApply, out valueStatetemp, false);
            // Returns whatever TestChangedParameterData makes of the error and the change flag, so
            // the owning parameter can react.
            return parameterData.TestChangedParameterData(error,isChangedForApply);
        }

        public ErrorItem CheckUserInputWord(Int64 value, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Passing true gives only the error, change flag and state, the same outputs
            // SetValueWord would produce.
            return SetParameterValueWord(value, out isChangedForApply, out valueStateTemp, true);
        }

        #endregion

        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            // Byte values never come from floating-point conversion; this path always throws.
            throw new Exception("The method or operation is not implemented");
        }
        
        /// <summary>
        /// Checks the range 0..255 first so that Convert.ToByte cannot overflow; for example 300
        /// gives the greater-than-max error and -1 the smaller-than-min error.
        /// </summary>
        protected override ErrorItem ConvertWordToValue(Int64 calcValue, out object rawValue)
        {
            ErrorItem error = null;
            // rawValue stays null whenever an error is returned, so callers must check the error
            // first.
            rawValue = null;
            if ( calcValue > byte.MaxValue )
            {
                error = new ErrorItem ( string.Format ( Localized.TheValueIsGreaterThanMaxDatatypeValue3P, calcValue, "BYTE", byte.MaxValue) ) ;
            }
            else if ( calcValue < byte.MinValue )
            {
                error = new ErrorItem ( string.Format ( Localized.TheValueIsSmallerThanMinDatatypeValue3P, calcValue, "BYTE", byte.MinValue ) ) ;
            }
            else
            {
                // Cannot overflow here, because the value is already known to lie within 0..255.
                byte byteValue = Convert.ToByte(calcValue);
                // Always true after the range checks, so the precision error path is not reached
                // for Int64 input.
                if ( byteValue == calcValue )
                    rawValue = byteValue;
                else
                    error = new ErrorItem(string.Format ( Localized.TheValueCausesALossofPrecisionForDatatype2P, calcValue, "BYTE") ) ;
            }
            return error;
        }

        protected override ErrorItem ConvertNumberLongToValue(decimal calcValue, out object rawValue)
        {
            // The decimal long paths are not used for bytes and always throw.
            throw new Exception("The method or operation is not implemented");
        }

        protected override ErrorItem ConvertWordLongToValue(decimal calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        /// <summary>
        /// Any nonzero byte reads as true, for example 2 gives true.
        /// </summary>
        public override bool GetValueBool()
        {
            return GetValueWord() != 0;
        }

        /// <summary>
        /// The bool is stored as an integer through the word path, so the usual range checks and
        /// change handling apply.
        /// </summary>
        public override ErrorItem SetValueBool(bool boolValue)
        {
            return SetValueWord(MakeIntValue(boolValue));
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Mirrors SetValueBool but goes through the checking word path, so only the outputs
            // are computed.
            return CheckUserInputWord(MakeIntValue(boolValue), out isChangedForApply, out valueStateTemp);
        }
    }
}
