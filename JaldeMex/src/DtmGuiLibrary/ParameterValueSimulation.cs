/*
 * Produces parameter values from property defaults instead of reading them from a device. A handle
 * is first resolved to a datatype descriptor through iComplexDatatype, and the descriptor's
 * datatype ID then picks one per-type reader. Each reader asks iParameterProperty for the
 * parameter's default value text and parses it into the matching CLR type. When that lookup fails,
 * the reader returns zero, false or an empty string (INT and SINT first try a second property).
 * Bit strings and structs are not read at all; they come back as zero-filled byte buffers sized
 * from the descriptor's bit size. The only state is the collaborators passed to the constructor,
 * and nothing is ever stored, since the set and bulk-read methods return without acting.
 */
using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Implementation of IParameterValue for Unit Tests.
    /// </summary>
    class ParameterValueSimulation : IParameterValue
    {
        /// <summary>
        /// Collaborators are held as given and not checked for null; the first call that uses a
        /// null one will throw.
        /// </summary>
        IParameterType iParameterType;
        /// <summary>
        /// Supplies the property text, such as the default value or the number maximum, that every
        /// per-type reader parses.
        /// </summary>
        IParameterProperty iParameterProperty;
        /// <summary>
        /// Resolves a handle to its datatype descriptor. Only the handle-only GetParameterValue
        /// overload uses it, so callers that already hold a descriptor go straight to the dispatch.
        /// </summary>
        IComplexDatatype iComplexDatatype;

        #region construction

        public ParameterValueSimulation(IParameterType parameterType, IParameterProperty parameterProperty, IComplexDatatype complexDatatype)
        {
            iParameterType = parameterType;
            iParameterProperty = parameterProperty;
            iComplexDatatype = complexDatatype;
        }

        #endregion

        #region Get Parameter Value

        /// <summary>
        /// Looks up the datatype descriptor for the handle first. An error from that lookup is
        /// returned as is, and rawValue then stays null.
        /// </summary>
        public ErrorItem GetParameterValue(int parameterHandle, out object rawValue)
        {
            // Assigned before the lookup because an out parameter must be set on every path,
            // including the early return when the lookup reports an error.
            rawValue = null;
            DatatypeDescriptor dataTypeDescriptor;
            ErrorItem error = iComplexDatatype.GetParameterComplexDatatype(parameterHandle, out dataTypeDescriptor);
            if (error == null)
            {
                // The descriptor overload sets rawValue itself, and its error, if any, replaces
                // the null left by the successful lookup.
                error = GetParameterValue(parameterHandle, dataTypeDescriptor, out rawValue);
            }
            return error;
        }

        /// <summary>
        /// Returns a boxed value of the CLR type that matches the datatype ID, so typed value
        /// classes can cast it directly. An unknown simple type gives an error and a null rawValue.
        /// </summary>
        public ErrorItem GetParameterValue(int parameterHandle, DatatypeDescriptor dtd, out object rawValue)
        {
            // error stays null unless the default branch of the switch sets it, so struct and
            // bit-string reads always report success.
            ErrorItem error = null;
            bool isSimple = false;
            string type = null;
            rawValue = null;

            // Simple and enum descriptors are both read through their datatype ID, so an enum
            // yields the value of its base type.
            if (dtd is DatatypeDescriptorSimple)
            {
                isSimple = true;
                type = dtd.datatypeID;
            }
            else if (dtd is DatatypeDescriptorEnum)
            {
                isSimple = true;
                type = dtd.datatypeID;
            }

            if (isSimple)
            {
                if (error == null)
                {
                    // The match is exact and case-sensitive, so an ID such as "int" or "Int" falls
                    // to the default branch and is reported as not implemented.
                    switch (type)
                    {
                        case "INT":
                            // Handle 0 never reaches the property lookup and yields a typed zero.
                            // The cast to object keeps the boxed type, for example Int16 rather
                            // than int.
                            rawValue = (parameterHandle == 0) ? (object)(Int16)0 : GetParameterValueINT(parameterHandle);
                            break;
                        case "SINT":
                            rawValue = (parameterHandle == 0) ? (object)(SByte)0 : GetParameterValueSINT(parameterHandle);
                            break;
                        case "DINT":
                            rawValue = (parameterHandle == 0) ? (object)(Int32)0 : GetParameterValueDINT(parameterHandle);
                            break;
                        case "LINT":
                            rawValue = (parameterHandle == 0) ? (object)(Int64)0 : GetParameterValueLINT(parameterHandle);
                            break;
                        case "USINT":
                            rawValue = (parameterHandle == 0) ? (object)(Byte)0 : GetParameterValueUSINT(parameterHandle);
                            break;
                        case "UINT":
                            rawValue = (parameterHandle == 0) ? (object)(UInt16)0 : GetParameterValueUINT(parameterHandle);
                            break;
                        case "UDINT":
                            rawValue = (parameterHandle == 0) ? (object)(UInt32)0 : GetParameterValueUDINT(parameterHandle);
                            break;
                        case "ULINT":
                            rawValue = (parameterHandle == 0) ? (object)(UInt64)0 : GetParameterValueULINT(parameterHandle);
                            break;
                        case "WORD":
                            // WORD and UINT both box a UInt16, and DWORD and UDINT both box a
                            // UInt32, so the boxed value alone does not tell these datatypes
                            // apart.
                            rawValue = (parameterHandle == 0) ? (object)(UInt16)0 : GetParameterValueWORD(parameterHandle);
                            break;
                        case "DWORD":
                            rawValue = (parameterHandle == 0) ? (object)(UInt32)0 : GetParameterValueDWORD(parameterHandle);
                            break;
                        case "LWORD":
                            rawValue = (parameterHandle == 0) ? (object)(UInt64)0 : GetParameterValueLWORD(parameterHandle);
                            break;
                        case "REAL":
                            // 0f and 0d box a float and a double, which matches what the REAL and
                            // LREAL readers return for a real handle.
                            rawValue = (parameterHandle == 0) ? (object)0f : GetParameterValueREAL(parameterHandle);
                            break;
                        case "LREAL":
                            rawValue = (parameterHandle == 0) ? (object)0d : GetParameterValueLREAL(parameterHandle);
                            break;
                        case "BYTE":
                            rawValue = (parameterHandle == 0) ? (object)(Byte)0 : GetParameterValueBYTE(parameterHandle);
                            break;
                        case "BOOL":
                            rawValue = (parameterHandle == 0) ? (object)false : GetParameterValueBOOL(parameterHandle);
                            break;
                        case "CHAR":
                            // CHAR is boxed as SByte, the same CLR type as SINT, and not as a .NET
                            // char.
                            rawValue = (parameterHandle == 0) ? (object)(SByte)0 : GetParameterValueCHAR(parameterHandle);
                            break;
                        case "STRING":
                            // Text types give an empty string, not null, for handle 0.
                            rawValue = (parameterHandle == 0) ? string.Empty : GetParameterValueSTRING(parameterHandle);
                            break;
                        case "WSTRING":
                            rawValue = (parameterHandle == 0) ? string.Empty : GetParameterValueWSTRING(parameterHandle);
                            break;
                        // Bit strings are not read from properties; they give a zeroed buffer
                        // rounded up to whole bytes, for example 12 bits give (12 + 7) / 8 = 2
                        // bytes.
                        case "BITSTRING":
                            int numberOfBytes = (dtd.BitSize + 7) / 8;
                            rawValue = new byte[numberOfBytes];
                            break;
                        default:
                            // The message carries the unmatched ID, and rawValue stays null
                            // because no case assigned it.
                            error = new ErrorItem(string.Format("Simple datatype: {0} is not implemented", type));
                            break;
                    }
                }
            }
            else // struct
            {
                DatatypeDescriptorStruct dataTypeDescriptorStruct = dtd as DatatypeDescriptorStruct;
                // A descriptor that is neither simple, enum nor struct, including a null one,
                // leaves rawValue null while the method still returns no error.
                if (dataTypeDescriptorStruct != null)
                {
                    // Structs get a zeroed byte buffer of the same rounded-up size, for example 33
                    // bits give 5 bytes.
                    int numberOfBytes = (dtd.BitSize + 7) / 8;
                    rawValue = new byte[numberOfBytes];
                }
            }
            return error;
        }

        /// <summary>
        /// Uses the default value and falls back to the number maximum when no default exists. If
        /// both lookups fail the result is 0. Only INT and SINT have this fallback.
        /// </summary>
        public Int16 GetParameterValueINT(int parameterHandle)
        {
            // Starting at 0 gives the result when neither the default lookup nor the maximum
            // lookup succeeds.
            Int16 dtmValue = 0;
            string value;
            // Each reader queries the default_value property first. The dispatcher never calls a
            // reader for handle 0, so here the handle always reaches the property lookup.
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                dtmValue = DataManagement.Int16_Parse(value);
            }
            else
            {
                // Only reached when the default lookup failed, so a handle that has both
                // properties always takes its default value.
                error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.number_max_value, out value);
                if (!error)
                {
                    dtmValue = DataManagement.Int16_Parse(value);
                }
            }
            return dtmValue;
        }

        SByte GetParameterValueSINT(int parameterHandle)
        {
            SByte dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                dtmValue = DataManagement.SByte_Parse(value);
            }
            else
            {
                error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.number_max_value, out value);
                if (!error)
                {
                    dtmValue = DataManagement.SByte_Parse(value);
                }
            }
            return dtmValue;
        }

        /// <summary>
        /// Unlike INT and SINT, DINT and every reader below it have no fallback, so a missing
        /// default gives 0 even when a maximum exists.
        /// </summary>
        Int32 GetParameterValueDINT(int parameterHandle)
        {
            Int32 dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                dtmValue = DataManagement.Int32_Parse(value);
            }
            return dtmValue;
        }

        Int64 GetParameterValueLINT(int parameterHandle)
        {
            Int64 dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                dtmValue = DataManagement.Int64_Parse(value);
            }
            return dtmValue;
        }

        Byte GetParameterValueUSINT(int parameterHandle)
        {
            Byte dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                dtmValue = DataManagement.Byte_Parse(value);
            }
            return dtmValue;
        }

        /// <summary>
        /// Public like GetParameterValueINT, so it can be called directly with a handle. The
        /// handle-0 shortcut in the dispatcher does not apply then, and handle 0 goes to the
        /// property lookup.
        /// </summary>
        public UInt16 GetParameterValueUINT(int parameterHandle)
        {
            UInt16 dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                dtmValue = DataManagement.UInt16_Parse(value);
            }
            return dtmValue;
        }

        UInt32 GetParameterValueUDINT(int parameterHandle)
        {
            UInt32 dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                dtmValue = DataManagement.UInt32_Parse(value);
            }
            return dtmValue;
        }

        UInt64 GetParameterValueULINT(int parameterHandle)
        {
            UInt64 dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                dtmValue = DataManagement.UInt64_Parse(value);
            }
            return dtmValue;
        }

        /// <summary>
        /// Parsed through the same UInt16 parser as UINT, so WORD defaults follow the same text
        /// rules and yield the same boxed type.
        /// </summary>
        UInt16 GetParameterValueWORD(int parameterHandle)
        {
            UInt16 dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                dtmValue = DataManagement.UInt16_Parse(value);
            }
            return dtmValue;
        }

        UInt32 GetParameterValueDWORD(int parameterHandle)
        {
            UInt32 dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                dtmValue = DataManagement.UInt32_Parse(value);
            }
            return dtmValue;
        }

        UInt64 GetParameterValueLWORD(int parameterHandle)
        {
            UInt64 dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                dtmValue = DataManagement.UInt64_Parse(value);
            }
            return dtmValue;
        }

        /// <summary>
        /// float.Parse throws on text it cannot read, so a malformed default escapes as an
        /// exception rather than coming back as 0.
        /// </summary>
        float GetParameterValueREAL(int parameterHandle)
        {
            float dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                // Parses with the shared data culture rather than the thread culture, so the
                // decimal separator does not depend on the machine's locale.
                dtmValue = float.Parse(value, GlobalData.DdxmlCulture);
            }
            return dtmValue;
        }

        double GetParameterValueLREAL(int parameterHandle)
        {
            double dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                // Uses the same fixed culture as REAL but parses into a double.
                dtmValue = double.Parse(value, GlobalData.DdxmlCulture);
            }
            return dtmValue;
        }

        Byte GetParameterValueBYTE(int parameterHandle)
        {
            Byte dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);

            if (!error)
            {
                // BYTE and USINT both parse into Byte, so the two datatypes yield the same boxed
                // type.
                dtmValue = DataManagement.Byte_Parse(value);
            }
            return dtmValue;
        }

        bool GetParameterValueBOOL(int parameterHandle)
        {
            bool boolValue = false;
            string value;

            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);
            if (!error)
            {
                // "true" in any letter case and "1" both count as true. Every other text,
                // including an empty one, counts as false.
                if (value.ToLower() == "true" || value == "1")
                {
                    boolValue = true;
                }
            }
            return boolValue;
        }


        SByte GetParameterValueCHAR(int parameterHandle)
        {
            SByte dtmValue = 0;
            string value;
            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);
            if (!error)
            {
                // Only a one-character default is taken. An empty or longer text gives 0. The cast
                // keeps the low byte of the character code, so codes above 127 come out negative.
                if (value.Length == 1)
                {
                    dtmValue = (SByte)value[0];
                }
            }
            return dtmValue;
        }

        /// <summary>
        /// Returns the default text unchanged, with no length limit or trimming. A failed lookup
        /// gives an empty string.
        /// </summary>
        string GetParameterValueSTRING(int parameterHandle)
        {
            string dtmValue = string.Empty;
            string value;

            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);
            if (!error)
            {
                dtmValue = value;
            }
            return dtmValue;
        }

        /// <summary>
        /// Reads exactly like STRING. The two differ only in the datatype ID that selects them.
        /// </summary>
        private string GetParameterValueWSTRING(int parameterHandle)
        {
            string dtmValue = string.Empty;
            string value;

            ErrorItem error = iParameterProperty.GetPropertyValue(parameterHandle, ParameterProperty.default_value, out value);
            if (!error)
            {
                dtmValue = value;
            }
            return dtmValue;
        }

        /// <summary>
        /// Bulk read and the set methods do nothing here: they report success and change nothing.
        /// </summary>
        public ErrorItem GetParameterValues(int[] parameterHandle, out object[] rawValues)
        {
            // Success comes with a null array, so a caller must check rawValues before indexing it
            // even when no error is returned.
            rawValues = null;
            return null;
        }

        #endregion

        #region Set Parameter Value

        public ErrorItem SetParameterValue(int parameterHandle, object rawValue)
        {
            // The raw value is discarded, so a later GetParameterValue for the same handle still
            // returns the property default.
            return null;
        }

        public ErrorItem SetParameterValues(int[] parameterHandle, object[] rawValues)
        {
            // Acts like SetParameterValue for every handle: no value is stored and success is
            // reported.
            return null;
        }

        #endregion
    }
}
