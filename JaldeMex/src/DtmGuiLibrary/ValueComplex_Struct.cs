using System.Windows.Forms;
using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary> Attribut StructValue value type
    /// </summary>
    internal class ValueComplex_Struct : ParameterDataValue
    {
        /// <summary> Constructor
        /// </summary>
        /// <param name="parent">Parent is Attribut Parameter</param>
        public ValueComplex_Struct(ParameterData parent)
            : base(parent)
        {
            // The buffer holds BitSize bits rounded up to whole bytes, so a BitSize of 12 gives
            // (12 + 7) / 8 = 2 bytes and the top 4 bits of the last byte are padding.
            Int32 octets = (parent.Dtd.BitSize + 7) / 8;
            this.parameterValue = new Byte[octets];
        }

      /// <summary> overwrits method SetRawValue from the parent class
        /// </summary>
        /// <param name="rawValue">value</param>
        /// <param name="isChanged">isChanged</param>
        /// <param name="avoidBufferUpdate">The avoid Buffer Update</param>
        /// <returns>error</returns>
        public override ErrorItem SetRawValue(object rawValue, out bool isChanged, bool avoidBufferUpdate)
        {
            ErrorItem error;
            // The base class decides whether the value changed; the image is only refreshed when
            // it reports success and a change.
            error = base.SetRawValue(rawValue, out isChanged, avoidBufferUpdate);

            if (error == null)
            {
                if (isChanged)
                {
                    // Refreshes the parent's value image after the struct bytes change.
                    this.parentParameterData.UpdateValueImageDeep();
                }
            }

            return error;
        }

        /// <summary> IsDifferent checks whether there are the v1-v2 values qeual or not
        /// </summary>
        /// <param name="v1">V1.</param>
        /// <param name="v2">V2.</param>
        /// <returns> true: were different</returns>
        protected override bool IsDifferentTyped(object v1, object v2)
        {
            Byte[] v1Array = (Byte[])v1;
            Byte[] v2Array = (Byte[])v2;
            
            bool areDifferent = false;
            // Arrays of different length always count as different, whatever their contents.
            if (v1Array.Length == v2Array.Length)
            {
                // Every byte except the last is compared in full; the last one may hold padding
                // bits and is checked separately below.
                for (int i = 0; i < v1Array.Length - 1; i++)
                {
                    if (v1Array[i] != v2Array[i])
                    {
                        areDifferent = true;
                        break;
                    }
                }
                if (!areDifferent)
                {
                    Byte v1Bit = v1Array[v1Array.Length-1];
                    Byte v2Bit = v2Array[v2Array.Length-1];
                    // The number of padding bits in the last byte, for example 2 bytes for
                    // 12 bits gives 16 - 12 = 4.
                    int paddingBits = v1Array.Length*8 - this.parentParameterData.Dtd.BitSize;

                    // Only the low 8 - paddingBits bits of the last byte are compared, lowest bit first,
                    // so differences in the padding bits are ignored.
                    for( int i=0; i< 8-paddingBits; i++ )
                    {
                        int v1I = v1Bit & 0x01;
                        int v2I = v2Bit & 0x01;
                        if( v1I != v2I )
                        {
                            areDifferent = true;
                            break;
                        }
                        v1Bit >>= 1; 
                        v2Bit >>= 1; 
                    }
                }
            }
            else
            {
                areDifferent = true;
            }
            return areDifferent;
        }

        /// <summary> IsLess is not used for structures
        /// </summary>
        /// <param name="v1">v1</param>
        /// <param name="v2">v2</param>
        /// <returns>false</returns>
        protected override bool IsLess(object v1, object v2)
        {
            // Structures have no ordering, so a range check never reports a struct value as too
            // small.
            return false;
        }

        /// <summary> IsGreater is not used for structures
        /// </summary>
        /// <param name="v1">v1</param>
        /// <param name="v2">v2</param>
        /// <returns>false</returns>
        protected override bool IsGreater(object v1, object v2)
        {
            // Structures have no ordering, so a range check never reports a struct value as too
            // large.
            return false;
        }

        /// <summary> Datatype match validation
        /// </summary>
        /// <param name="rawValue">value</param>
        /// <returns>0: not valid, 1: valid</returns>
        protected override bool DatatypeMatch(object rawValue)
        {
            bool valid;
            int octets;

            // With no current value, the raw value must be a byte array whose length matches the
            // byte count derived from BitSize.
            if (this.parameterValue == null)
            {
                valid = false;
                if (rawValue is Byte[])
                {
                    octets = (this.parentParameterData.Dtd.BitSize + 7) / 8;
                    if (((Byte[])rawValue).Length == octets)
                    {
                        valid = true;
                    }
                }
            }
            else
            {
                // With a current value, only the runtime type names are compared; the array length
                // is not checked on this path.
                String t1 = this.parameterValue.GetType().ToString();
                String t2 = rawValue.GetType().ToString();
                valid = t1 == t2;
            }

            return valid;
        }

        /// <summary> GetValue (struct no version, not applicable)
        /// </summary>
        /// <param name="value">value</param>
        /// <returns>value</returns>
        protected override Double GetValueDouble(object value)
        {
            // Structures have no numeric view, so this always throws.
            throw new System.Exception("The method or operation is not implemented");
        }

        /// <summary> GetControlValueString (struct no version, not applicable)
        /// </summary>
        /// <returns>The simple type name in angle brackets</returns>
        public override String GetControlString()
        {
            // A struct is not shown as text; the control gets only its type name in angle
            // brackets.
            return "<" + this.parentParameterData.Dtd.SimpleTypeName + ">";
        }

        /// <summary> SetControlValueString (struct no version, not applicable)
        /// </summary>
        /// <param name="textValue"> text value</param>
        /// <param name="isChangedForApply"> isChanged For Apply - out parameter</param>
        /// <param name="valueStateTemp">value state Temporary</param>
        /// <param name="checkOnly">check Only</param>
        /// <returns>error - always null</returns>
        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            // Text input is ignored for structures: nothing counts as changed and the state stays
            // as it is.
            isChangedForApply = false;
            valueStateTemp = this.valueState;
             return null;
        }

        /// <summary> CheckUserInput (struct no version, not applicable)
        /// </summary>
        /// <param name="textValue">text value </param>
        /// <param name="isChangedForApply">pazameter isChanged For Apply - out param </param>
        /// <param name="valueStateTemp">value state Temporary - out parameter </param>
        /// <returns> null</returns>
        public override ErrorItem CheckUserInput(string textValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Checking input goes through the same path with checkOnly set, so it also always
            // reports no change and no error.
            return SetControlString(textValue, out isChangedForApply, out valueStateTemp, true);
        }

        /// <summary> GetLastValueString
        /// </summary>
        /// <returns>the control string</returns>
        public override String GetLastValueString()
        {
            return GetControlString();
        }

        //***** methods of IBasicDataType
        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            // Structures cannot be built from numbers, so every conversion of this kind throws.
            throw new System.Exception("The method or operation is not implemented");
        }
        protected override ErrorItem ConvertWordToValue(long calcValue, out object rawValue)
        {
            throw new System.Exception("The method or operation is not implemented");
        }
        protected override ErrorItem ConvertNumberLongToValue(decimal calcValue, out object rawValue)
        {
            throw new System.Exception("The method or operation is not implemented");
        }
        protected override ErrorItem ConvertWordLongToValue(decimal calcValue, out object rawValue)
        {
            throw new System.Exception("The method or operation is not implemented");
        }
        //*****
        //***** methods of IBoolValue
        public override bool GetValueBool()
        {
            // Structures have no boolean view, so this always reads false.
            return false;
        }
        public override ErrorItem SetValueBool(bool boolValue)
        {
            return new ErrorItem("IBoolValue-interface is not supported!");
        }
        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            isChangedForApply = false;
            valueStateTemp = ValueState.None;
            return new ErrorItem("IBoolValue-interface is not supported!");
        }
        //*****
    }
}
