/*
 * Holds one parameter's value as two raw objects: the edited value in parameterValue and the last
 * applied value in parameterValueBuffer. It also converts between these raw objects and the
 * displayed number or text. Device reads enter through SetRawValue, which can set both. User input
 * goes through the SetControlString* parsers, which call the matching SetParameterValue* method;
 * that method converts with the Convert*ToValue hooks and updates only the edited value. Each
 * setter compares the candidate against the buffer to report isChangedForApply and to add or
 * remove the parameter in the DataManager's changed list. Subclasses supply typed comparison, type
 * matching and conversion; the base versions throw.
 */
using System;
using System.Globalization;
using System.Threading;

namespace JaldeMex.DtmGuiLibrary
{
    public abstract class ParameterDataValue : IBaseRaw, IBaseControl, IBoolValue
    {
        /// <summary>
        /// Object-level error returned by GetErrorItem; IsObjectOk is true exactly while it is
        /// null.
        /// </summary>
        protected ErrorItem errorItem;
        /// <summary>
        /// State of the edited value as left by the last store; GetValueState reports
        /// statesOverride instead when one is present.
        /// </summary>
        private ValueState _valueState;
        /// <summary>
        /// When not null, its ValueStateOverride replaces the state handed back by GetValueState
        /// and by the setters' valueStateTemp, while the stored valueState is still updated from
        /// the real result.
        /// </summary>
        public StatesOverride statesOverride;
        /// <summary>
        /// Current, possibly unapplied value in raw form (for example a UInt16 or a string), set by
        /// SetRawValue or by user input that is not a check only.
        /// </summary>
        protected object parameterValue;
        /// <summary>
        /// Last applied raw value; user edits are compared against it to decide whether an apply is
        /// pending. A byte array is held here as its own copy.
        /// </summary>
        protected object parameterValueBuffer;
        protected ParameterData parameterData;
        /// <summary>
        /// True only when the concrete class implements INumberValue or INumberValue64; otherwise
        /// CheckProperties skips all limit checks, so string values never reach IsLess or
        /// IsGreater.
        /// </summary>
        protected bool performCheck = false;

        /// <summary>
        /// Number of bits in one byte of a raw value.
        /// </summary>
        public const int BITS_Per_BYTE = 8;

        

        protected abstract ErrorItem ConvertNumberToValue(double calcValue, out object rawValue);
        protected abstract ErrorItem ConvertWordToValue(long calcValue, out object rawValue);
        protected abstract ErrorItem ConvertNumberLongToValue(decimal calcValue, out object rawValue);
        protected abstract ErrorItem ConvertWordLongToValue(decimal calcValue, out object rawValue);

        public abstract ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly);

        public abstract bool GetValueBool();

        public abstract ErrorItem SetValueBool(bool boolValue);

        public abstract ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp);

        /// <summary>
        /// Simple type name from the parent's type description, compared against REAL, LREAL, LINT
        /// and ULINT to choose formatting and precision rules.
        /// </summary>
        public string dataType
        {
            get { return parentParameterData.Dtd.SimpleTypeName; }
        }

        protected ValueState valueState
        {
            get { return _valueState; }
            set
            {
                _valueState = value;
            }
        }

        public ParameterData parentParameterData
        {
            get { return parameterData; }
            set { parameterData = value; }
        }

        /// <summary>
        /// Gives the parent a fresh ParameterDataProperties, replacing any it held. The interface
        /// tests on this see the concrete subclass, because an object already has its final type
        /// while the base constructor runs.
        /// </summary>
        public ParameterDataValue(ParameterData parent)
        {
            parentParameterData = parent;
            parent.ParameterDataProperties = new ParameterDataProperties(parent);
            INumberValue asNumber = this as INumberValue;
            INumberValue64 asNumberLong = this as INumberValue64;
            performCheck = asNumber != null || asNumberLong != null;
        }

        /// <summary>
        /// Checks a candidate raw value against the parent's low and high limits. The returned
        /// ErrorItem describes a faulty limit setup, not a range violation; a violation comes back
        /// as ValueState.OutOfRange, and Valid is the default. The tool tip state is set to
        /// describe the outcome. Example: with limits 10 and 100, a value of 5 gives OutOfRange,
        /// OutOfRangeValueSmallerMin and a null result; with limits 100 and 10 it returns the
        /// HighLimit &lt; LowLimit error.
        /// </summary>
        protected virtual ErrorItem CheckProperties(out ValueState valueStateTemp, object tempValue)
        {
            ErrorItem errorItemTemp = null;
            valueStateTemp = ValueState.Valid;
            // Reset first so a tool tip from an earlier failing check does not survive a passing
            // value.
            parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.None;
            if (performCheck)
            {
                ParameterDataProperties ppd = parentParameterData.ParameterDataProperties;
                object low=null;
                object high=null;
                try
                {
                    if (ppd.LowLimit.Exists)
                    {
                        // A faulty low limit is returned at once and also stops the high-limit
                        // test below.
                        if (ppd.LowLimit.Error)
                        {
                            errorItemTemp = ppd.LowLimit.Error;
                            parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.WithErrorItem;
                            parentParameterData.ToolTipInfo.ErrorText = errorItemTemp.Message;
                        }
                        else
                        {
                            low = ppd.LowLimit.Value();
                            // IsLess and IsGreater are subclass comparisons that cast both sides
                            // to the raw type, so the limit values must be of that same type.
                            if (IsLess(tempValue, low))
                            {
                                valueStateTemp = ValueState.OutOfRange;
                                parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.OutOfRangeValueSmallerMin;
                            }
                        }
                    }
                    // Runs even after a low-range violation, so the low-versus-high consistency
                    // check is made whenever both limits load without error.
                    if (errorItemTemp == null && ppd.HighLimit.Exists)
                    {
                        if (ppd.HighLimit.Error)
                        {
                            errorItemTemp = ppd.HighLimit.Error;
                            parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.WithErrorItem;
                            parentParameterData.ToolTipInfo.ErrorText = errorItemTemp.Message;
                        }
                        else
                        {
                            high = ppd.HighLimit.Value();
                            if (ppd.LowLimit.Exists)
                            {
                                // low is only compared when the low limit exists, and in that case
                                // it was loaded above, since a faulty low limit would have skipped
                                // this block.
                                if (IsLess(high, low))
                                {
                                    errorItemTemp = new ErrorItem("HighLimit < LowLimit");
                                    parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.OutOfRangeLimitError;
                                }
                            }
                            if (errorItemTemp == null)
                            {
                                if (IsGreater(tempValue, high))
                                {
                                    valueStateTemp = ValueState.OutOfRange;
                                    parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.OutOfRangeValueGreaterMax;
                                }
                            }
                        }
                    }
                }
                catch
                {
                    // Any failure while reading or comparing limits, such as a cast error inside
                    // IsLess, is reported as out of range with a limit-error tool tip instead of
                    // being thrown.
                    valueStateTemp = ValueState.OutOfRange;
                    parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.OutOfRangeLimitError;
                }
            }
            return errorItemTemp;
        }

        /// <summary>
        /// Accepts a raw value from the device side. On a type match and a difference, it stores
        /// the value as the edited value and normally also as the buffer, then rechecks the limits.
        /// isChanged is true only when a store happened. The tool tip state is restored to its
        /// value on entry, so the limit check here changes valueState but not the tool tip state,
        /// except on a type mismatch, which sets it to DatatypeMismatch.
        /// </summary>
        public virtual ErrorItem SetRawValue(object rawValue, out bool isChanged, bool avoidBufferUpdate = false)
        {
            isChanged = false;

            ToolTipState orgToolTipState = parentParameterData.ToolTipInfo.StateToolTip;

            ErrorItem errorItemTemp = null;
            if (DatatypeMatch(rawValue))
            {
                // The value is compared against the buffer, not the current edited value. A raw
                // value equal to the last applied value therefore does nothing, even if an
                // unapplied edit is pending. A struct member (avoidBufferUpdate) follows the value
                // image, so it is compared against its current value.
                if (IsDifferent(avoidBufferUpdate ? parameterValue : parameterValueBuffer, rawValue)){
                    isChanged = true;
                    parentParameterData.SetStatesOverride(null);

                    parameterValue = rawValue;
                    byte[] raw;
                    byte[] rawCopy;
                    // With avoidBufferUpdate the buffer is still filled while it is null, so the
                    // first value always seeds it and IsValueChangedForApply has something to
                    // compare against.
                    if (parameterValueBuffer == null || !avoidBufferUpdate)
                    {
                        // The buffer gets a copy because parameterValue keeps the caller's own
                        // array; later changes to that array then do not alter the applied value
                        // and show up as a pending difference.
                        if (parameterValue is byte[])
                        {
                            raw = (byte[])parameterValue;
                            rawCopy = new byte[raw.Length];
                            raw.CopyTo(rawCopy, 0);
                            parameterValueBuffer = rawCopy;
                        }
                        else
                        {
                            parameterValueBuffer = parameterValue;
                        }
                    }
                    ValueState valueStateTemp;
                    errorItemTemp = CheckProperties(out valueStateTemp, rawValue);
                    // Stores the real result; statesOverride only affects what GetValueState
                    // reports.
                    valueState = valueStateTemp;
                }
            }
            else
            {
                // On a type mismatch both stored values stay untouched and isChanged remains
                // false.
                valueState = ValueState.DatatypeMismatch;
                orgToolTipState = ToolTipState.DatatypeMismatch;
                errorItemTemp = new ErrorItem("The passed value is inappropriate to the datatype of the parameter value.");
            }
            parentParameterData.ToolTipInfo.StateToolTip = orgToolTipState;
            return errorItemTemp;
        }

        /// <summary>
        /// A value of a different type always counts as different. This method compares against the
        /// edited value, while IsRawValueBufferDifferent compares against the applied buffer.
        /// </summary>
        public bool IsRawValueDifferent(object testValue)
        {
            bool isdifferent = true;
            if(DatatypeMatch(testValue))
            {
                isdifferent = IsDifferent(parameterValue, testValue);
            }

            return isdifferent;
        }


        public bool IsRawValueBufferDifferent(object testValue)
        {
            bool isdifferent = true;
            if (DatatypeMatch(testValue))
            {
                isdifferent = IsDifferent(parameterValueBuffer, testValue);
            }

            return isdifferent;
        }

        /// <summary>
        /// True while an edit is pending, that is, while the edited value differs from the last
        /// applied value; IsValueChanged makes the same comparison with the arguments swapped.
        /// </summary>
        public bool IsValueChangedForApply()
        {
            return IsDifferent(parameterValueBuffer, parameterValue);
        }

        //true if decision is possible
        protected bool BasicDifference(object v1, object v2, out bool result)
        {
            // Two nulls are equal and a single null always differs, so the typed comparison only
            // ever sees two non-null values.
            if (v1 == null && v2 == null)
            {
                result = false;
                return true;
            }

            if (v1 == null || v2 == null)
            {
                result = true;
                return true;
            }

            result = false;
            return false; 
        }

        /// <summary>
        /// Null handling is done by BasicDifference; only two non-null values reach the subclass's
        /// IsDifferentTyped.
        /// </summary>
        protected virtual bool IsDifferent(object v1, object v2)
        {
            bool result;
            if (BasicDifference(v1, v2, out result))
                return result;

            return IsDifferentTyped(v1, v2);
        }

        protected virtual double GetValueDouble(object value)
        {
            // This unboxing works only for a boxed double (and the decimal one below only for a
            // boxed decimal); unboxing to any other type throws InvalidCastException, so
            // subclasses with other raw types override these methods.
            return (double)value;
        }

        protected virtual decimal GetValueDecimal(object value)
        {
            return (decimal)value;
        }

        protected virtual bool IsDifferentTyped(object v1, object v2)
        {
            throw new Exception("The method or operation is not implemented");
        }
        
        protected virtual bool IsLess(object v1, object v2)
        {
            throw new Exception("The method or operation is not implemented");
        }

        protected virtual bool IsGreater(object v1, object v2)
        {
            throw new Exception("The method or operation is not implemented");
        }

        protected virtual bool DatatypeMatch(object rawValue)
        {
            throw new Exception("The method or operation is not implemented");
        }

        protected virtual ErrorItem ConvertStringToValue(string calcValue, out object rawValue)
        {
            // Default conversion passes the text through unchanged; subclasses override it to
            // enforce rules such as a maximum length.
            rawValue = calcValue;

            return null;
        }

        public bool IsValueChanged()
        {
            return IsDifferent(parameterValue, parameterValueBuffer);   
        }

        /// <summary>
        /// Turns a displayed number into raw form by inverting the display scaling: raw = (value /
        /// UnitScaling - Offset) / Multiplier. The subclass then converts the result to the raw
        /// type, the parameter is registered or unregistered as changed, and the limits are
        /// checked. Example: Multiplier 0.5, Offset 5, UnitScaling 1 and input 30 give (30 - 5) /
        /// 0.5 = 50. With checkOnly the edited value and valueState are kept, but the changed-list
        /// registration and the tool tip still follow the candidate.
        /// </summary>
        protected ErrorItem SetParameterValueNumber(double calcValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            ErrorItem errorItemTemp = null;
            object rawValue;

            //Calculation of value according to Multiplier, Offset, UnitScaling
            isChangedForApply = false;
            valueStateTemp = valueState;

            ParameterDataProperties ppd = parentParameterData.ParameterDataProperties;
            double multiply = ppd.Multiplier;
            double offset = ppd.Offset;
            double UnitScaling = ppd.UnitScaling;

            calcValue = calcValue / UnitScaling;
            calcValue = (calcValue - offset) / multiply;

            errorItemTemp = ConvertNumberToValue(calcValue, out rawValue);

            if (errorItemTemp == null)
            {
                // Compared with the applied buffer, not the edited value, so typing the applied
                // value back in removes the parameter from the changed list.
                isChangedForApply = IsDifferent(parameterValueBuffer, rawValue);
                if (isChangedForApply)
                {
                    parentParameterData.DataManager.AddToChangedParameterData(parentParameterData);
                }
                else
                {
                    parentParameterData.DataManager.RemoveFromChangedParameterData(parentParameterData);
                }
                // Limits are checked only after a successful conversion, and the limit result
                // becomes the returned error.
                errorItemTemp = CheckProperties(out valueStateTemp,rawValue);
                if (!checkOnly)
                {
                    parameterValue = rawValue;
                }
            }
            else
            {
                // A conversion refusal, such as out of type range or loss of precision, is
                // reported as a datatype mismatch, and the conversion's error is returned.
                valueStateTemp = ValueState.DatatypeMismatch;
                parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.DatatypeMismatch;
            }
            if (!checkOnly)
            {
                // The stored state ignores statesOverride; only the state handed back to the
                // caller is replaced below.
                valueState = valueStateTemp;
            }
            if (statesOverride != null)
            {
                valueStateTemp = statesOverride.ValueStateOverride;
            }
            return errorItemTemp;
        }

        /// <summary>
        /// Integer counterpart of SetParameterValueNumber with no scaling and no limit check. The
        /// parsed value goes straight to ConvertWordToValue, and a successful conversion is always
        /// reported as Valid.
        /// </summary>
        protected ErrorItem SetParameterValueWord(long calcValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            ErrorItem errorItemTemp = null;
            object rawValue;

            isChangedForApply = false;
            valueStateTemp = valueState;

            errorItemTemp = ConvertWordToValue(calcValue, out rawValue);

            if (errorItemTemp == null)
            {
                valueStateTemp = ValueState.Valid;
                isChangedForApply = IsDifferent(parameterValueBuffer, rawValue);
                if (isChangedForApply)
                {
                    parentParameterData.DataManager.AddToChangedParameterData(parentParameterData);
                }
                else
                {
                    parentParameterData.DataManager.RemoveFromChangedParameterData(parentParameterData);
                }

                if (!checkOnly)
                {
                    parameterValue = rawValue;
                }
            }
            else
            {
                valueStateTemp = ValueState.DatatypeMismatch;
                parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.DatatypeMismatch;
            }
            if (!checkOnly)
            {
                valueState = valueStateTemp;
            }
            if (statesOverride != null)
            {
                valueStateTemp = statesOverride.ValueStateOverride;
            }

            return errorItemTemp;
        }

        /// <summary>
        /// Same flow as SetParameterValueNumber in decimal arithmetic, used for 64-bit types so
        /// that large integers keep all their digits. The double factors are cast to decimal, which
        /// keeps at most 15 significant digits, so a Multiplier of 0.1 enters as exactly 0.1.
        /// </summary>
        protected ErrorItem SetParameterValueNumberLong(decimal calcValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            ErrorItem errorItemTemp = null;
            object rawValue;

            //Calculation of value according to Multiplier, Offset, UnitScaling
            isChangedForApply = false;
            valueStateTemp = valueState;

            ParameterDataProperties ppd = parentParameterData.ParameterDataProperties;
            decimal multiply = (decimal)ppd.Multiplier;
            decimal offset = (decimal)ppd.Offset;
            decimal UnitScaling = (decimal)ppd.UnitScaling;

            calcValue = calcValue / UnitScaling;
            calcValue = (calcValue - offset) / multiply;

            errorItemTemp = ConvertNumberLongToValue(calcValue, out rawValue);

            if (errorItemTemp == null)
            {
                isChangedForApply = IsDifferent(parameterValueBuffer, rawValue);
                if (isChangedForApply)
                {
                    parentParameterData.DataManager.AddToChangedParameterData(parentParameterData);
                }
                else
                {
                    parentParameterData.DataManager.RemoveFromChangedParameterData(parentParameterData);
                }
                errorItemTemp = CheckProperties(out valueStateTemp, rawValue);
                if (!checkOnly)
                {
                    parameterValue = rawValue;
                }
            }
            else
            {
                valueStateTemp = ValueState.DatatypeMismatch;
                parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.DatatypeMismatch;
            }
            if (!checkOnly)
            {
                valueState = valueStateTemp;
            }
            if (statesOverride != null)
            {
                valueStateTemp = statesOverride.ValueStateOverride;
            }
            return errorItemTemp;
        }

        /// <summary>
        /// Decimal counterpart of SetParameterValueWord for 64-bit integer types: no scaling, no
        /// limit check, and Valid on success.
        /// </summary>
        protected ErrorItem SetParameterValueWordLong(decimal calcValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            ErrorItem errorItemTemp = null;
            object rawValue;

            isChangedForApply = false;
            valueStateTemp = valueState;

            errorItemTemp = ConvertWordLongToValue(calcValue, out rawValue);

            if (errorItemTemp == null)
            {
                valueStateTemp = ValueState.Valid;
                isChangedForApply = IsDifferent(parameterValueBuffer, rawValue);
                if (isChangedForApply)
                {
                    parentParameterData.DataManager.AddToChangedParameterData(parentParameterData);
                }
                else
                {
                    parentParameterData.DataManager.RemoveFromChangedParameterData(parentParameterData);
                }
                if (!checkOnly)
                {
                    parameterValue = rawValue;
                }
            }
            else
            {
                valueStateTemp = ValueState.DatatypeMismatch;
                parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.DatatypeMismatch;
            }
            if (!checkOnly)
            {
                valueState = valueStateTemp;
            }
            if (statesOverride != null)
            {
                valueStateTemp = statesOverride.ValueStateOverride;
            }
            return errorItemTemp;
        }

        /// <summary>
        /// String counterpart of the numeric setters. ConvertStringToValue validates the text, then
        /// the same buffer comparison and changed-list bookkeeping follow; no limit check runs.
        /// </summary>
        protected ErrorItem SetParameterValueString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            ErrorItem errorItemTemp = null;
            object rawValue;

            isChangedForApply = false;
            valueStateTemp = valueState;

            errorItemTemp = ConvertStringToValue(textValue, out rawValue);

            if (errorItemTemp == null)
            {
                valueStateTemp = ValueState.Valid;
                isChangedForApply = IsDifferent(parameterValueBuffer, rawValue);
                if (isChangedForApply)
                {
                    parentParameterData.DataManager.AddToChangedParameterData(parentParameterData);
                }
                else
                {
                    parentParameterData.DataManager.RemoveFromChangedParameterData(parentParameterData);
                }
                if (!checkOnly)
                {
                    parameterValue = rawValue;
                }
            }
            else
            {
                valueStateTemp = ValueState.DatatypeMismatch;
                parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.DatatypeMismatch;
            }
            if (!checkOnly)
            {
                valueState = valueStateTemp;
            }
            if (statesOverride != null)
            {
                valueStateTemp = statesOverride.ValueStateOverride;
            }
            return errorItemTemp;
        }

        //IRaw

        public object GetRawValue()
        {
            return parameterValue;
        }

        //IBaseRaw

        public string GetDataType()
        {
            return dataType;
        }

        public bool IsObjectOk()
        {
            if (errorItem == null)
            {
                return true;
            }
            return false;
        }

        public ErrorItem GetErrorItem()
        {
            return errorItem;
        }

        /// <summary>
        /// Looks only at the stored state; unlike GetValueState it ignores statesOverride.
        /// </summary>
        public bool IsValueOk()
        {
            if (valueState == ValueState.Valid)
            {
                return true;
            }
            return false;
        }

        public ValueState GetValueState()
        {
            ValueState myValueState;
            if (statesOverride != null)
            {
                myValueState = statesOverride.ValueStateOverride;
            }
            else
            {
                myValueState = valueState;
            }
            return myValueState;
        }

        /// <summary>
        /// Formats the edited value for display in the current culture. REAL goes through float so
        /// a single-precision value prints in its short form, for example 0.1000000014901161 prints
        /// as 0.1. LINT and ULINT use the decimal path so 64-bit values print without double
        /// rounding. Every other type prints the double.
        /// </summary>
        public virtual string GetControlString()
        {
            string s;
            if (dataType.Equals("REAL"))
            {
                double d = GetValueNumber();
                s = Convert.ToSingle(d).ToString();
            }
            else if (dataType.Equals("LINT") || dataType.Equals("ULINT"))
            {
                decimal value;
                GetValueNumber(out value);
                s = value.ToString();
            }
            else
            {
                s = GetValueNumber().ToString();
            }
            return s;
        }

        /// <summary>
        /// Applies the override again after SetParameterValueString, which has already done so, so
        /// the returned state is the same.
        /// </summary>
        protected ErrorItem SetControlStringString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            ErrorItem errorItemTemp = SetParameterValueString(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
            if (statesOverride != null)
            {
                valueStateTemp = statesOverride.ValueStateOverride;
            }
            return errorItemTemp;

        }

        /// <summary>
        /// Parses user text in the current thread culture with NumberStyles.Float, which allows a
        /// sign, a decimal point and an exponent but no group separators. The number is then passed
        /// to SetParameterValueNumber.
        /// </summary>
        protected ErrorItem SetControlStringNumber(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            ErrorItem errorItemTemp = null;
            isChangedForApply = false;
            valueStateTemp = valueState;

            Double numValue;
            Boolean StringValueASNumber = double.TryParse(textValue, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out numValue);

            if (StringValueASNumber)
            {
                // For floating types, text that the parsed double would not print back digit for
                // digit is refused as a precision loss instead of being silently rounded.
                if ((dataType=="LREAL") || (dataType=="REAL"))
                {
                    string printedValue = numValue.ToString();
                    string trimmedText = textValue;
                    // Trailing zeros are trimmed only when the text has a separator; otherwise 10
                    // would become 1. Examples: 1.50 trims to 1.5 and matches the printed 1.5; 2.0
                    // trims to 2 and matches; 1e3 has no separator, prints as 1000 and is refused.
                    if (textValue != "0" && textValue.IndexOfAny(new char[] { ',', '.' }) >= 0)
                    {
                        trimmedText = textValue.TrimEnd('0').TrimEnd(',', '.');
                    }
                    if (printedValue == trimmedText)
                    {
                        errorItemTemp = SetParameterValueNumber(numValue, out isChangedForApply, out valueStateTemp, checkOnly);                    
                    }
                    else
                    {
                        errorItemTemp = new ErrorItem(String.Format(Localized.TheValueCausesALossofPrecisionForDatatype2P, textValue, dataType));
                    }
                }
                else
                {
                    errorItemTemp = SetParameterValueNumber(numValue, out isChangedForApply, out valueStateTemp, checkOnly);
                }
            }
            else
            {
                valueStateTemp = ValueState.DatatypeMismatch;
                parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.DatatypeMismatch;
                errorItemTemp = new ErrorItem(Localized.ThePassedStringIsNoNumber);
            }
            if (statesOverride != null)
            {
                valueStateTemp = statesOverride.ValueStateOverride;
            }
            return errorItemTemp;
        }

        protected ErrorItem SetControlStringNumberLong(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            ErrorItem errorItemTemp = null;
            isChangedForApply = false;
            valueStateTemp = valueState;

            decimal numValue;
            // Decimal parsing keeps every digit of a 64-bit value, which double parsing would
            // round above 2^53.
            Boolean StringValueASNumber = decimal.TryParse(textValue, NumberStyles.Float, Thread.CurrentThread.CurrentCulture, out numValue);

            if (StringValueASNumber)
            {
                errorItemTemp = SetParameterValueNumberLong(numValue, out isChangedForApply, out valueStateTemp, checkOnly);
            }
            else
            {
                valueStateTemp = ValueState.DatatypeMismatch;
                parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.DatatypeMismatch;
                errorItemTemp = new ErrorItem(Localized.ThePassedStringIsNoNumber);
            }
            if (statesOverride != null)
            {
                valueStateTemp = statesOverride.ValueStateOverride;
            }
            return errorItemTemp;

        }

        protected ErrorItem SetControlStringWord(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            ErrorItem errorItemTemp = null;
            isChangedForApply = false;
            long numValue;
            valueStateTemp = valueState;

            // NumberStyles.Integer in the current culture allows a sign and surrounding white
            // space, but no decimal point or exponent, so 1.0 is rejected as not an integer.
            Boolean StringValueASNumber = long.TryParse(textValue, out numValue);

            if (StringValueASNumber)
            {
                errorItemTemp = SetParameterValueWord(numValue, out isChangedForApply, out valueStateTemp, checkOnly);
            }
            else
            {
                valueStateTemp = ValueState.DatatypeMismatch;
                parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.DatatypeMismatch;
                errorItemTemp = new ErrorItem(Localized.ThePassedStringIsNoInteger);
            }
            if (statesOverride != null)
            {
                valueStateTemp = statesOverride.ValueStateOverride;
            }
            return errorItemTemp;

        }

        protected ErrorItem SetControlStringWordLong(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            ErrorItem errorItemTemp = null;
            isChangedForApply = false;
            decimal numValue;
            valueStateTemp = valueState;

            // The default NumberStyles.Number also accepts a decimal point and group separators,
            // so 1.5 parses here and is left to ConvertWordLongToValue to accept or refuse.
            Boolean StringValueASNumber = decimal.TryParse(textValue, out numValue);

            if (StringValueASNumber)
            {
                errorItemTemp = SetParameterValueWordLong(numValue, out isChangedForApply, out valueStateTemp, checkOnly);
            }
            else
            {
                valueStateTemp = ValueState.DatatypeMismatch;
                parentParameterData.ToolTipInfo.StateToolTip = ToolTipState.DatatypeMismatch;
                errorItemTemp = new ErrorItem(Localized.ThePassedStringIsNoInteger);
            }
            if (statesOverride != null)
            {
                valueStateTemp = statesOverride.ValueStateOverride;
            }
            return errorItemTemp;
        }

        public virtual ErrorItem CheckUserInput(string textValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Dry run of the type's SetControlString with checkOnly set, so the edited value and
            // valueState are kept.
            return SetControlString(textValue, out isChangedForApply, out valueStateTemp, true);
        }

        //Last Value

        public virtual string GetLastValueString()
        {
            // Same formatting rules as GetControlString, applied to the last applied buffer value
            // instead of the edited one.
            string s;
            if (dataType.Equals("REAL"))
            {
                double value = GetLastValueNumber();
                s = Convert.ToSingle(value).ToString(Thread.CurrentThread.CurrentCulture);
            }
            else if (dataType.Equals("LINT") || dataType.Equals("ULINT"))
            {
                decimal value;
                GetLastValueNumber(out value);
                s = value.ToString(Thread.CurrentThread.CurrentCulture);
            }
            else
            {
                s = GetLastValueNumber().ToString(Thread.CurrentThread.CurrentCulture);
            }
            return s;
        }

        //INumberValue

        public virtual double GetValueNumber()
        {
            // Scales the edited raw value for display as (raw * Multiplier + Offset) *
            // UnitScaling, the inverse of SetParameterValueNumber. Example: raw 50 with Multiplier
            // 0.5, Offset 5 and UnitScaling 1 gives 30.
            ParameterDataProperties ppd = parentParameterData.ParameterDataProperties;
            double multiply = ppd.Multiplier;
            double offset = ppd.Offset;
            double factorUnitScaling = ppd.UnitScaling;
            
            double value = GetValueDouble(parameterValue); 
            value *= multiply;
            value += offset;
            value *= factorUnitScaling;

            return value;
        }

        /// <summary>
        /// Stores the converted value unless conversion fails, then asks the form to refresh the
        /// parameter's controls, even when nothing changed or an error is returned.
        /// </summary>
        public virtual ErrorItem SetValueNumber(double value)
        {
            ErrorItem errorItemTemp;

            ValueState valueStateTemp;
            Boolean IsChanged;
            errorItemTemp = SetParameterValueNumber(value, out IsChanged, out valueStateTemp, false);

            parentParameterData.DtmFormControlObject.UpdateDisplayControls(parentParameterData.ParameterHandle);

            return errorItemTemp;

        }

        public virtual ErrorItem CheckUserInputNumber(double value, out bool isChangedForApply, out ValueState valueStateTemp)
        {
             ErrorItem errorItemTemp;

            // Dry run: the value and stored state are kept, and the results come back only through
            // the out parameters and the returned error.
            errorItemTemp = SetParameterValueNumber(value, out isChangedForApply, out valueStateTemp, true);

            return errorItemTemp;

        }

        //Last Value

        public virtual double GetLastValueNumber()
        {

            // Same scaling as GetValueNumber, applied to the applied buffer value.
            ParameterDataProperties ppd = parentParameterData.ParameterDataProperties;
            double multiply = ppd.Multiplier;
            double offset = ppd.Offset;
            double factorUnitScaling = ppd.UnitScaling;

            double value =GetValueDouble(parameterValueBuffer);
            value *= multiply;
            value += offset;
            value *= factorUnitScaling;

            return value;
        }

        //INumberValue64

        public virtual void GetValueNumber(out decimal value)
        {
            // Decimal variant for 64-bit types: the raw value keeps all its digits, and only the
            // double factors are cast to decimal before scaling.
            ParameterDataProperties ppd = parentParameterData.ParameterDataProperties;
            double multiply = ppd.Multiplier;
            double offset = ppd.Offset;
            double factorUnitScaling = ppd.UnitScaling;
            
            value = GetValueDecimal(parameterValue);
            value *= (decimal)multiply;
            value += (decimal)offset;
            value *= (decimal)factorUnitScaling;
        }

        public virtual ErrorItem SetValueNumber(decimal value)
        {
            ErrorItem errorItemTemp;

            ValueState valueStateTemp;
            Boolean IsChanged;
            // Decimal counterpart of SetValueNumber(double); it also refreshes the display
            // controls unconditionally.
            errorItemTemp = SetParameterValueNumberLong(value, out IsChanged, out valueStateTemp,false);
            parentParameterData.DtmFormControlObject.UpdateDisplayControls(parentParameterData.ParameterHandle);

            return errorItemTemp;

        }

        public virtual ErrorItem CheckUserInputNumber(decimal value, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            ErrorItem errorItemTemp;
            errorItemTemp = SetParameterValueNumberLong(value, out isChangedForApply, out valueStateTemp, true);

            return errorItemTemp;

        }

        //Last Value

        public virtual void GetLastValueNumber(out decimal value)
        {
            ParameterDataProperties ppd = parentParameterData.ParameterDataProperties;
            double multiply = ppd.Multiplier;
            double offset = ppd.Offset;
            double factorUnitScaling = ppd.UnitScaling;

            value = GetValueDecimal(parameterValueBuffer);
            value *= (decimal)multiply;
            value += (decimal)offset;
            value *= (decimal)factorUnitScaling;

        }

       //IBoolValue
       protected static string MakeStringValue(bool boolValue)
       {
            // Boolean encodings shared by subclasses: true maps to 1 and false to 0, in whatever
            // form the type's setter expects.
            return boolValue ? "1" : "0";
       }

       protected static int MakeIntValue(bool boolValue)
       {
            return boolValue ? 1 : 0;
       }

       protected static double MakeDoubleValue(bool boolValue)
       {
           return boolValue ? 1.0 : 0.0;
       }

       protected static decimal MakeDecimalValue(bool boolValue)
       {
           return boolValue ? 1.0M : 0.0M;
       }
    }
}
