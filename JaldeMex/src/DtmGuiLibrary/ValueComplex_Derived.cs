/*
 * Derives from ParameterDataValue but supports none of its conversions. The string setter and all
 * four numeric and word converters throw an Exception. The bool interface changes nothing: it
 * reports false or returns an ErrorItem. Text or numeric input routed here therefore ends in an
 * exception, while bool input gives an ErrorItem that the caller can show like any other
 * validation error.
 */
using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Handle a derived field in a complex datatype.
    /// </summary>
    class ValueComplex_Derived : ParameterDataValue
    {
        #region Construction

        public ValueComplex_Derived(ParameterData parent)
            : base(parent)
        {
        }

        #endregion

        #region Get/Set Control strings

        /// <summary>
        /// Throws even when checkOnly is true, so a caller that only validates input still gets an
        /// exception rather than an ErrorItem.
        /// </summary>
        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            throw new Exception("The method or operation is not implemented");
        }

        #endregion

        #region protected methods of ParameterDataValue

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

        #endregion

        #region Interface IBoolValue

        public override bool GetValueBool()
        {
            // Returns a constant without reading any stored value.
            return false;
        }

        public override ErrorItem SetValueBool(bool boolValue)
        {
            return new ErrorItem("IBoolValue-interface is not supported!");
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // Both out parameters must be assigned before returning; false and None mean nothing
            // is recorded as pending for apply.
            isChangedForApply = false;
            valueStateTemp = ValueState.None;
            return new ErrorItem("IBoolValue-interface is not supported!");
        }

        #endregion
    }
}
