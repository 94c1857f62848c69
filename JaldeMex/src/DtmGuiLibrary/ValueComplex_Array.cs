/*
 * Value handler for array-typed parameters, built on ParameterDataValue with the owning
 * ParameterData passed to the base. Through its boolean members an array reads as false. Any
 * attempt to set or check a boolean is answered with a returned ErrorItem instead of an exception,
 * so the failure reaches the caller as an error value.
 */
using System;
using JaldeMex.Gardera.ZallanexInterfaceHelper;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Specialization 9
    /// </summary>
    internal class ValueComplex_Array : ParameterDataValue
    {
        public ValueComplex_Array(ParameterData parent)
            : base(parent)
        {
        }

        public override ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly)
        {
            throw new Exception("The method or operation is not implemented");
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
        #endregion ConvertValues


        #region bool
        public override bool GetValueBool()
        {
            // Arrays have no boolean reading, so every array gives false.
            return false;
        }

        public override ErrorItem SetValueBool(bool boolValue)
        {
            return new ErrorItem("IBoolValue-interface is not supported!");
        }

        public override ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            // The out values are set to false and ValueState.None before the error is returned. A
            // caller reading them therefore sees no pending change and no value state.
            isChangedForApply = false;
            valueStateTemp = ValueState.None;
            return new ErrorItem("IBoolValue-interface is not supported!");
        }
        #endregion bool
    }
}
