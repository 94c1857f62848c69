/*
 * Holds a boolean parameter value and converts control text to and from it. SetControlString maps
 * text to a bool and passes it to SetParameterValueBool. The check-only entry points set checkOnly
 * to true and only compute the change flag and state, while SetValueBool stores the value. Numeric
 * conversion hooks throw.
 */
using System;

namespace JaldeMex.DtmGuiLibrary
{
    public class ValueSimple_BOOL :ParameterDataValue
    {
        public ValueSimple_BOOL ( ParameterData parent )
            : base(parent)
        { }

        #region abstract member implementaton

        protected override bool DatatypeMatch(object rawValue)
        {

            // Only a boxed bool matches, not the string "true" or the integer 1.
            return (rawValue is bool) ;
        }

        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // Returns true when the values differ; a non-bool argument makes the cast throw
            // InvalidCastException.
            return !( (bool)v1 == (bool) v2) ;
        }

        public override string GetControlString()
        {
            return this.parameterValue.ToString();
        }

        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            ErrorItem error = null;
            isChangedForApply = false;

            bool ValueBool = false;
            valueStateTemp = this.valueState;
            // when the parameter has an enumeration, there is boolean-value expressed by an integer
            if ( "0" == textValue )
                ValueBool = false;
            else
            {
                // The exact strings "0" and "1" are checked first. Anything else goes to
                // bool.TryParse, which accepts "true" or "false" in any letter case, so "True"
                // gives true while "yes" or "2" fails.
                if ( "1" == textValue )
                    ValueBool = true ;
                else
                {
                    bool checkconversion = bool.TryParse(textValue, out ValueBool);
                    if (!checkconversion)
                    {
                        // On a failed parse nothing is stored; only the returned state reports the
                        // mismatch.
                        valueStateTemp = ValueState.DatatypeMismatch;
                        error = new ErrorItem ( "The passed value is inappropriate to the datatype of the parameter value.") ;
                    }
                }
            }

            if ( error == null )
                error = SetParameterValueBool(ValueBool, out isChangedForApply, out valueStateTemp, checkOnly);

            return error ;
        }

        public override ErrorItem CheckUserInput(string textValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Because checkOnly is true, this validates the input without storing it.
            return SetControlString(textValue, out isChangedForApply, out valueStateTemp, true);
        }

        public override string GetLastValueString()
        {
            return this.parameterValueBuffer.ToString();
        }

        #endregion

        #region handling with bool

        public override bool GetValueBool()
        {
            return (bool)this.parameterValue;
        }

        public override ErrorItem SetValueBool(bool boolValue)
        {
            bool isChangedForApply;
            ValueState valueStatetemp;
            ErrorItem error;

            error = SetParameterValueBool ( boolValue, out isChangedForApply, out valueStatetemp, false );
            // Stores the value, then passes the error and the change flag to the owning
            // ParameterData.
            return parameterData.TestChangedParameterData(error,isChangedForApply);
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return SetParameterValueBool ( boolValue, out isChangedForApply, out valueStateTemp, true );
        }

        #endregion

        #region private functions

        private ErrorItem SetParameterValueBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            ErrorItem error = null;
            isChangedForApply = false;

            bool valueTemp = boolValue;
            valueStateTemp = this.valueState;

            // Test if buffer is different
            bool valueBuffer = (bool)this.parameterValueBuffer;
            // The comparison is against the buffer, not the current value. If the buffer holds
            // false and parameterValue is already true, setting true again still reports a change.
            isChangedForApply = (valueBuffer != valueTemp);


            // Any bool is acceptable, so the state is always Valid.
            valueStateTemp = ValueState.Valid;
            if ( ! checkOnly )
            {
                // When the parent kind is not Normal, the stored bool is also pushed to the parent
                // through PutSubParameterValue.
                this.parameterValue = valueTemp;
                this.valueState = valueStateTemp;

                // If it is a sub-parameter value -> push bool value up into higher parameter-level
                if ( this.parentParameterData.Kind != ParameterDataKind.Normal )
                    this.parentParameterData.PutSubParameterValue(this.parameterValue);
            }

            return error;
        }

        #endregion

        protected override ErrorItem ConvertNumberToValue(double calcValue, out object rawValue)
        {
            // All four numeric conversion overrides throw instead of setting rawValue.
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
            throw new Exception("The method or operation is not implemented");
        }
    }
}
