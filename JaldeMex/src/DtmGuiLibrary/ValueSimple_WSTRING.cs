/*
 * Stores a parameter as a string whose length is limited by the type's bit size, at 16 bits per
 * character. Device values and user text both pass ConvertStringToValue before being stored.
 * Because the class implements no number interface, no limit checks run. The numeric conversion
 * hooks throw, and boolean access uses the text 1 or 0.
 */
using System;

namespace JaldeMex.DtmGuiLibrary
{
    public class ValueSimple_WSTRING : ParameterDataValue, IStringValue
    {
        public ValueSimple_WSTRING(ParameterData parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Checks the length of a device value before the base store, so an over-long string is
        /// refused and neither stored value is touched.
        /// </summary>
        public override ErrorItem SetRawValue(object rawValue, out bool isChanged, bool avoidBufferUpdate = false)
        {
            isChanged = false;
            object myRawValue;
            ErrorItem errorItemTemp = ConvertStringToValue((String)rawValue, out myRawValue);
            if (errorItemTemp == null)
            {
                errorItemTemp = base.SetRawValue(myRawValue, out isChanged, avoidBufferUpdate);
            }
            return errorItemTemp;
        }
       
       //impl:

        protected override bool DatatypeMatch(object rawValue)
        {
            return rawValue is string;
        }

        protected override bool IsDifferentTyped(object v1, object v2)
        {
            string check1 = (string)v1;
            string check2 = (string)v2;
            // Trailing NUL characters are ignored, so ab and ab followed by padding NULs compare
            // equal and register no change.
            return (check1.TrimEnd('\0') != check2.TrimEnd('\0'));
        }

        public override string GetControlString()
        {
            return parameterValue.ToString();
        }

        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            return SetControlStringString(textValue, out isChangedForApply, out valueStateTemp, checkOnly);
        }

        public override ErrorItem CheckUserInput(string textValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return SetControlString(textValue, out isChangedForApply, out valueStateTemp, true);
        }

        //Last Value

        public override string GetLastValueString()
        {
            return parameterValueBuffer.ToString();
        }

        //IStringValue

        public string GetValueString()
        {
            return parameterValue.ToString();
        }

        public ErrorItem SetValueString(string value)
        {
            ErrorItem errorItemTemp;

            ValueState valueStateTemp;
            Boolean IsChanged;

            errorItemTemp = SetParameterValueString(value, out IsChanged, out valueStateTemp, false);
            // The edited value is stored first; the parent then decides the returned error from
            // the result and the change flag.
            return parameterData.TestChangedParameterData(errorItemTemp, IsChanged);

        }

        public ErrorItem CheckUserInputString(string value, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            return SetControlStringString(value, out isChangedForApply, out valueStateTemp, true);
        }

        /// <summary>
        /// accepts the passed string if its length fits into the bit size of the datatype
        /// </summary>
        protected override ErrorItem ConvertStringToValue(string calcValue, out object rawValue)
        {
            ErrorItem errorItem = null;
            rawValue = null;

            int maxDTDBitSize = parameterData.Dtd.BitSize;
            // Each UTF-16 character takes 16 bits, so a BitSize of 256 allows 16 characters;
            // leftover bits are dropped by the integer division.
            int maxLength = maxDTDBitSize / 16;

            if (calcValue.Length <= maxLength)
            {
                rawValue = calcValue;
            }
            else
            {
                errorItem = new ErrorItem(String.Format(Localized.TheStringIsToLongForDatatype3P,calcValue,dataType,maxLength));
            }
            return errorItem;
        }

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

        //IBoolValue
        public override bool GetValueBool()
        {
            // Any text other than exactly 0, including an empty string, reads as true.
            return GetValueString() != "0" ;
        }

        public override ErrorItem SetValueBool(bool boolValue)
        {
            return SetValueString(MakeStringValue(boolValue));
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Dry run that calls the setter directly; the result matches CheckUserInputString,
            // since both end with the same override replacement.
            return SetParameterValueString(MakeStringValue(boolValue), out isChangedForApply, out valueStateTemp, true);

        }

    }
}
