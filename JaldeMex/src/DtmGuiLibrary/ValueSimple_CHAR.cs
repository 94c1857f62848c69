/*
 * Handles a CHAR parameter whose raw value is a boxed sbyte holding a character code.
 * ConvertStringToValue turns one entered character into that code, and MakeSByteCharToString turns
 * a code back into text. Code 0 stands for an empty string, so "A" and 65 map to each other, as do
 * "" and 0. Setting, checking and boolean access all go through SetControlString.
 */
using System;
using JaldeMex.Gardera.ZallanexInterfaceHelper;

namespace JaldeMex.DtmGuiLibrary
{
    /// Spezialisierung 2
    public class ValueSimple_CHAR : ParameterDataValue
    {
        public ValueSimple_CHAR(ParameterData parent)
            : base(parent)
        {
        }

        protected override bool DatatypeMatch(object rawValue)
        {
            // Only a boxed sbyte counts as this type; an int or a char with the same code does
            // not.
            return rawValue is sbyte;
        }

        protected override bool IsDifferentTyped(object v1, object v2)
        {
            // Both arguments must be boxed sbytes, or the unboxing casts throw.
            return (sbyte)v1 != (sbyte)v2;
        }

        public override string GetControlString()
        {
            return MakeSByteCharToString(parameterValue);
        }

        private string MakeSByteCharToString(object o)
        {
            sbyte sbCharValue = (sbyte)o;
            string stringValue;

            // Code 0 is shown as an empty string, the inverse of ConvertStringToValue mapping
            // empty input to 0.
            if (sbCharValue == 0)
                stringValue = "";
            else
                stringValue = Convert.ToString((char)sbCharValue);

            return stringValue;
        }

        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            // The string path of the base class does the work. CheckUserInput below reuses it with
            // checkOnly set, so checking and setting apply the same rules.
            return SetControlStringString(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }

        public override ErrorItem CheckUserInput(string textValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return SetControlString(textValue, out isChangedForApply, out valueStateTemp, true);
        }

        public override string GetLastValueString()
        {
            // The buffered last value is formatted by the same rule as the current value.
            return MakeSByteCharToString(parameterValueBuffer);
        }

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
            throw new Exception("The method or operation is not implemented");
        }

        /// <summary>
        /// Converts string into sbyte representing CHAR
        /// </summary>
        /// <param name="calcValue">string to be converted</param>
        /// <param name="rawValue">sbyte representing CHAR, a.k.a. RawValue</param>
        /// <returns>error object, specified if invalid</returns>
        protected override ErrorItem ConvertStringToValue(string calcValue, out object rawValue)
        {
            ErrorItem err = null;
            rawValue = null;
            // calcValue must not be null, since its Length is read first. For example, "A" gives
            // 65, "" gives 0, and "AB" is refused with the one-character error.
            if (calcValue.Length == 1)
            {
                // Only the ASCII range fits into the sbyte; a character code above 127 is
                // rejected with an error.
                if (calcValue[0] <= sbyte.MaxValue)
                    rawValue = Convert.ToSByte(calcValue[0]);
                else
                    err = new ErrorItem(string.Format(Localized.ThePassedStringDoesNotFitIntoTheDatype2P, calcValue, "CHAR"));
            }
            else if (calcValue.Length == 0)
            {
                rawValue = (sbyte)0;
            }
            else
            {
                err = new ErrorItem(Localized.ExcatlyOneCharIsAllowed);
            }
            return err;
        }

        #endregion ConvertValues

        #region bool

        public override bool GetValueBool()
        {
            string controlString = GetControlString();
            // The test is against the text "0", which is code 48. That code gives false, and every
            // other code gives true, including 0, which shows as an empty string.
            return controlString != "0";
        }

        public override ErrorItem SetValueBool(bool boolValue)
        {
            bool isChanged;
            ValueState valueStateTemp;
            //Benutze den gleichen Grenzwerte-Test wie bei SetControlString
            return SetControlString(MakeStringValue(boolValue), out isChanged, out valueStateTemp, false);
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Goes through CheckUserInput, so boolean input is checked by the same string rules as
            // typed text.
            return CheckUserInput(MakeStringValue(boolValue), out isChangedForApply, out valueStateTemp);
        }
        #endregion bool
    }
}
