using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Holds sthe parameter value of a simple BITSTRING datatype.
    /// </summary>
    public class ValueSimple_BITSTRING : ParameterDataValue
    {
        /// <summary>
        /// isByte decides whether the stored value is a single byte or a byte array; once
        /// isByteDefined is set, the first choice never changes.
        /// </summary>
        private bool isByte;
        private bool isByteDefined;

        /// <summary>
        /// Constructor of the parameter value. Sets the parent parameter.
        /// </summary>
        /// <param name="parent">The parent ParameterData object</param>
        public ValueSimple_BITSTRING(ParameterData parent)
            :
            base(parent)
        {
        }

        /// <summary>
        /// Compares the simple datatype of the rawValue with the simple datatype of the parameter.
        /// </summary>
        /// <param name="rawValue">The rawValue</param>
        /// <returns>true: the simple datatypes are identical, false: the datatypes are different</returns>
        protected override bool DatatypeMatch(object rawValue)
        {
            bool result = false;
            int bitSize = parameterData.Dtd.BitSize;

            // A single byte is accepted only when the bit size is at most 8; larger bit strings
            // must be held as a byte array.
            if (bitSize <= 8 && rawValue is byte)
            {
                // The first byte value that matches locks the format to single byte for the life
                // of this instance.
                if (!isByteDefined)
                {
                    isByte = true;
                    isByteDefined = true;
                }

                result = isByte;
            }

            if (!result && !isByte)
            {
                // A byte array is accepted for any bit size, unless the format is already locked
                // to single byte.
                result = rawValue is byte[];
            }

            return result;
        }

        /// <summary>
        /// Compares the simple datatype of the rawValue with the simple datatype of the parameter.
        /// </summary>
        /// <param name="v1">The rawValue</param>
        /// <param name="v2">The rawValue</param>
        /// <returns>true: the simple datatypes are identical, false: the datatypes are different</returns>
        protected override bool IsDifferentTyped(object v1, object v2)
        {
            bool result = false;

            // The comparison trusts the isByte flag and casts both values the same way; a value
            // stored in the other format throws InvalidCastException.
            if (isByte)
            {
                byte v1Byte = (byte)v1;
                byte v2Byte = (byte)v2;

                result = (v1Byte != v2Byte);
            }
            else
            {
                // the byte array
                byte[] v1ByteArray = (byte[])v1;
                byte[] v2ByteArray = (byte[])v2;

                // Arrays of different length always count as different, without comparing their
                // contents.
                if (v1ByteArray.Length == v2ByteArray.Length)
                {
                    for (int i = 0; i < v1ByteArray.Length; i++)
                    {
                        if (v1ByteArray[i] != v2ByteArray[i])
                        {
                            result = true;
                            break;
                        }
                    }
                }
                else
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the text of the parameter value to display the value in a control
        /// </summary>
        /// <returns>The text of the parameter value for a control</returns>
        public override string GetControlString()
        {
            return GetControlString(parameterValue);
        }

        /// <summary>
        /// Shows the buffered last value in the form of GetControlString.
        /// </summary>
        public override string GetLastValueString()
        {
            return GetControlString(parameterValueBuffer);
        }

        private string GetControlString(object value)
        {
            ulong number = 0;

            if (isByte)
            {
                // In single-byte mode the displayed number is the byte itself, from 0 to 255.
                number = (byte)value;
            }
            else
            {
                int bitSize = parameterData.Dtd.BitSize;

                // the byte array
                byte[] byteArray = (byte[])value;

                ulong factor = 1;

                // The array is read as little endian, lowest byte first: {0x01, 0x02} shows as 1 +
                // 2*256 = 513. The sum is a ulong, so more than 8 bytes wrap around.
                for (int i = 0; i < byteArray.Length; i++)
                {
                    number += byteArray[i] * factor;
                    factor *= 256;
                }
            }

            return number.ToString();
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
            ErrorItem errorItem = null;

            int bitSize = parameterData.Dtd.BitSize;
            isChangedForApply = false;
            // The state stays as it was unless parsing and the range check succeed.
            valueStateTemp = valueState;

            ulong number;
            // Only unsigned decimal text is accepted; a sign, a hex form or an empty string fails
            // and ends as DatatypeMismatch.
            bool result = ulong.TryParse(textValue, out number);
            if (result)
            {
                if (isByte)
                {
                    // In single-byte mode the number must fit into the bit size (at most 8).
                    if (number < (1UL << bitSize))
                    {
                        byte byValue = (byte)number;
                        isChangedForApply = IsDifferent(byValue, parameterValueBuffer);
                        valueStateTemp = ValueState.Valid;

                        if (!checkOnly)
                        {
                            parameterValue = byValue;
                            valueState = valueStateTemp;

                            // set this value to the value image of the parameter to write it to the device
                            if (parentParameterData.Kind != ParameterDataKind.Normal)
                            {
                                parentParameterData.PutSubParameterValue(parameterValue);
                            }
                        }
                    }
                    else
                    {
                        valueStateTemp = ValueState.DatatypeMismatch;
                        errorItem = new ErrorItem(string.Format(Localized.ThePassedStringDoesNotFitIntoTheDatype2P, textValue, string.Format("{0} [{1}]", "BITSTRING", bitSize)));
                    }
                }
                else
                {
                    // compute the bits
                    int bitCounter = bitSize;
                    // The result has the same length as the current value; the bit size limits how
                    // many input bits are used, not how many bytes are produced.
                    byte[] bitValue = (byte[])parameterValue;
                    byte[] bitValueResult = new byte[bitValue.Length];
                    for (int i = 0; i < bitValueResult.Length; i++)
                    {
                        int v = 0;
                        for (int j = 0; j < 8; j++)
                        {
                            // Each bit is pushed in at bit 7 and shifts right on every later step,
                            // so the first bit taken ends at bit 0. With fewer than 8 bits left
                            // the byte keeps shifting and ends up right-aligned: for bit size 3
                            // and input 5 the first byte is 0x05.
                            v = v / 2;

                            if (bitCounter > 0)
                            {
                                bitCounter--;
                                // Bits are taken from the lowest bit of the number upward, so byte
                                // 0 holds the 8 lowest bits.
                                v += (number & 1) != 0 ? 0x80 : 0;
                                number = number >> 1;
                            }
                        }

                        bitValueResult[i] = (byte)v;
                    }

                    // Any bit left over means the number needs more than bitSize bits: with
                    // bitSize 4, 16 leaves 1 and is rejected, while 15 fits.
                    if (number == 0)
                    {
                        isChangedForApply = IsDifferent(bitValueResult, parameterValueBuffer);
                        valueStateTemp = ValueState.Valid;

                        if (!checkOnly)
                        {
                            parameterValue = bitValueResult;
                            valueState = valueStateTemp;

                            // set this value to the value image of the parameter to write it to the device
                            if (parentParameterData.Kind != ParameterDataKind.Normal)
                            {
                                parentParameterData.PutSubParameterValue(parameterValue);
                            }
                        }
                    }
                    else
                    {
                        valueStateTemp = ValueState.DatatypeMismatch;
                        errorItem = new ErrorItem(string.Format(Localized.ThePassedStringDoesNotFitIntoTheDatype2P, textValue, string.Format("{0} [{1}]", "BITSTRING", bitSize)));
                    }
                }
            }
            else
            {
                // error: the value cannot be represented by a simple datatype
                valueStateTemp = ValueState.DatatypeMismatch;
                errorItem = new ErrorItem("The passed value is inappropriate to the datatype of the parameter value.");
            }

            return errorItem;
        }

        /// <summary>
        /// Standard conversion is not implemented.
        /// </summary>
        /// <param name="calcValue"></param>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        /// <summary>
        /// Not implemented
        /// </summary>
        /// <param name="calcValue"></param>
        /// <param name="rawValue"></param>
        /// <returns></returns>
        protected override ErrorItem ConvertWordToValue(long calcValue, out object rawValue)
        {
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
        /// If the value is zero false is returned else true.
        /// </summary>
        /// <returns></returns>
        public override bool GetValueBool()
        {
            // The value counts as false only when the whole decoded number is 0.
            return (GetControlString() != "0");
        }

        /// <summary>
        /// Sets the primary value by passing a bool value.
        /// </summary>
        /// <param name="boolValue"></param>
        public override ErrorItem SetValueBool(bool boolValue)
        {
            bool isChanged;
            ValueState valueStateTemp;
            // The bool goes through the same text parsing as user input, so it is checked against
            // the bit size like any typed value.
            return SetControlString(MakeStringValue(boolValue), out isChanged, out valueStateTemp, false);
        }

        /// <summary>
        /// Checks a bool value as user input without setting it.
        /// </summary>
        /// <param name="boolValue"></param>
        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return SetControlString(MakeStringValue(boolValue), out isChangedForApply, out valueStateTemp, true);
        }
    }
}
