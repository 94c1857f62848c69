using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Holds sthe parameter value of a simple USINT datatype.
    /// The value is not managed as saved state or changedValue.
    /// </summary>
    public class ValueSimple_USINT : ParameterDataValue, INumberValue
    {
        /// <summary>
        /// Constructor of the parameter value. Sets the parent parameter.
        /// </summary>
        /// <param name="parent">The parent ParameterData object</param>
        public ValueSimple_USINT(ParameterData parent) : base(parent)
        {
        }

        /// <summary>
        /// Compares the simple datatype of the rawValue with the simple datatype of the parameter.
        /// </summary>
        /// <param name="rawValue">The rawValue</param>
        /// <returns>true: the simple datatypes are identical, false: the datatypes are different</returns>
        protected override bool DatatypeMatch(object rawValue)
        {
            // Only a boxed Byte matches; a boxed int with a value between 0 and 255 is still
            // rejected.
            return rawValue is Byte;
        }

        /// <summary>
        /// Compares the simple datatype of the rawValue with the simple datatype of the parameter.
        /// </summary>
        /// <param name="v1">The rawValue</param>
        /// <param name="v2">The rawValue</param>
        /// <returns>true: the simple datatypes are identical, false: the datatypes are different</returns>
        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // Both arguments are unboxed as Byte, so this may only be called after DatatypeMatch
            // accepted them.
            return ((Byte)v1 != (Byte)v2);
        }

        /// <summary>
        /// Compares the raw values
        /// </summary>
        /// <param name="v1">The rawValue</param>
        /// <param name="v2">The rawValue</param>
        /// <returns>true: the raw value v1 is smaller than raw value v2</returns>
        protected override bool IsLess(object v1, object v2)
        {
            // The ordering is the unsigned byte order, 0 to 255.
            return ((Byte)v1 < (Byte)v2);
        }

        /// <summary>
        /// Compares the raw values
        /// </summary>
        /// <param name="v1">The rawValue</param>
        /// <param name="v2">The rawValue</param>
        /// <returns>true: the raw value v1 is greater than raw value v2</returns>
        protected override bool IsGreater(object v1, object v2)
        {
            return ((Byte)v1 > (Byte)v2);
        }

        /// <summary>
        /// Converts a raw value to a double value.
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <returns>The converted double value</returns>
        protected override double GetValueDouble(object value)
        {
            // Every byte value converts to double exactly.
            return (byte)value;
        }

        /// <summary>
        /// Transforms the textValue into an appropriate simple datatype value, checks the range and produce error messages.
        /// </summary>
        /// <param name="textValue">The text which is to transform to a value</param>
        /// <param name="isChanged">true: the value st has changed, false: the value is unchanged</param>
        /// <param name="valueStateTemp">The state of the value which is implied by textValue</param>
        /// <returns>null: the transformation was successful, else the error message</returns>
        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            // USINT input goes through the number (double) path and not the word path.
            return SetControlStringNumber(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }

        /// <summary>
        /// Gets the rawValue which is implied by calcValue.
        /// May generate an error if the datatype is not covering the value.
        /// </summary>
        /// <param name="calcValue">The value to transform</param>
        /// <param name="rawValue">The rawValue which match to calcValue</param>
        /// <returns>null: the transformation was successful, else the reason why it was not</returns>
        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            ErrorItem errorItem = null;
            rawValue = null;

            // The range is checked first, so Convert.ToByte below never overflows.
            if (calcValue > byte.MaxValue)
            {
                errorItem = new ErrorItem(string.Format(Localized.TheValueIsGreaterThanMaxDatatypeValue3P, calcValue, "USINT", byte.MaxValue));
            }
            else if (calcValue < byte.MinValue)
            {
                errorItem = new ErrorItem(string.Format(Localized.TheValueIsSmallerThanMinDatatypeValue3P, calcValue, "USINT", byte.MinValue));
            }
            else
            {
                // Convert.ToByte rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
                byte byShortValue = Convert.ToByte(calcValue);
                // Rounding to 5 decimals allows tiny floating-point noise: 3.000001 rounds to
                // 3.00000 and is accepted as 3, while 3.4 stays 3.4, differs from 3 and is
                // reported as a precision loss.
                double roundedValue = Math.Round(calcValue, 5);

                if (roundedValue == byShortValue)
                {
                    rawValue = byShortValue;
                }
                else
                {
                    errorItem = new ErrorItem(string.Format(Localized.TheValueCausesALossofPrecisionForDatatype2P, calcValue, "USINT"));
                }
            }

            return errorItem;
        }

        /// <summary>
        /// Standard conversion is not implemented.
        /// </summary>
        /// <param name="calcValue"></param>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override ErrorItem ConvertWordToValue(long calcValue, out object rawValue)
        {
            // USINT values go through the number path; a call on the word path throws.
            throw new Exception("The method or operation is not implemented");
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        /// <param name="calcValue"></param>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override ErrorItem ConvertNumberLongToValue(decimal calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        /// <param name="calcValue"></param>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override ErrorItem ConvertWordLongToValue(decimal calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        /// <summary>
        /// Gets the primary value as bool value.
        /// In this case the value is zero then false is returned
        /// else true.
        /// </summary>
        /// <returns></returns>
        public override bool GetValueBool()
        {
            // Any value other than zero reads as true.
            return GetValueNumber() != 0;
        }

        /// <summary>
        /// Sets the primary value by passing a bool value.
        /// In this case true is converted to 1.0 and false is cconverted to 0.0.
        /// </summary>
        /// <param name="boolValue"></param>
        public override ErrorItem SetValueBool(bool boolValue)
        {
            // true becomes 1.0 and false becomes 0.0; both are always inside the USINT range.
            return SetValueNumber(MakeDoubleValue(boolValue));
        }

        /// <summary>
        /// Sets the buffer value by passing a bool value.
        /// In this case true is converted to 1.0 and false is cconverted to 0.0.
        /// </summary>
        /// <param name="boolValue"></param>
        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return CheckUserInputNumber(MakeDoubleValue(boolValue), out isChangedForApply, out valueStateTemp);
        }
    }
}
