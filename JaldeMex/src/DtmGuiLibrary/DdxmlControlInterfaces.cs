/*
 * Declares the contracts that let form controls read, check and write DTM parameter values. It
 * holds a status enum for controls and one shared control interface. It adds one get/set/check
 * interface per kind of value (number, word, string, bool, raw) and an accessor into DDXML
 * parameter data. Each check method returns an ErrorItem and also reports, through out parameters,
 * whether the value would change on apply and its ValueState.
 */
using JaldeMex.DtmGuiLibrary;
using System;
using System.Windows.Forms;
using DDXML_V39;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary> Error codes used by the interface IDtmControl.</summary>
    public enum ControlState
    {
        IdNotSet,
        IdOk,
        IdUnknown,
        ValueDoesNotFit,
        DatatypeDoesNotFit,
        ValueInterfaceNotSupported,
        UnspecifiedError,
        UserInputDoesNotFit
    };

    #region Interfaces for handling controls and parameters

    /// <summary> DTM common interface for all Dtm gui controls.</summary>
    public interface IDtmControl
    {
        bool UpdateValue();
        /// <summary>
        /// The overloads differ only in scope: one parameter handle or an array of handles. The
        /// parameterless form reports its outcome as a bool.
        /// </summary>
        void UpdateValue(int parameterHandle);

        void UpdateValue(int[] parameterHandles);
        
        void UpdateLanguage();

        DtmFormControl ParentFormControl { get; }
        ControlState GetControlState();
        Control GetControl();
    }


    /// <summary>
    /// The interface IBaseControl must be implemented by all custom control 
    /// which handles DTM parameters.
    /// </summary>
    public interface IBaseControl
    {
        string GetControlString();
        /// <summary>
        /// The out parameters match those of CheckUserInput; checkOnly is the only extra input.
        /// </summary>
        ErrorItem SetControlString(string textValue, out bool isChangedForApply, out ValueState valueStateTemp, bool checkOnly);

        ErrorItem CheckUserInput(string textValue, out bool isChangedForApply, out ValueState valueStateTemp);

        string GetLastValueString();
    }

   
    /// <summary>
    /// Uses decimal where INumberValue uses double, and returns reads through out parameters.
    /// Decimal holds every 64-bit integer exactly, while double loses precision above 2^53.
    /// </summary>
    public interface INumberValue64 
    {
        void GetValueNumber(out decimal value);
        ErrorItem SetValueNumber(decimal value);
        ErrorItem CheckUserInputNumber(decimal value, out bool isChangedForApply, out ValueState valueStateTemp);
        void GetLastValueNumber(out decimal value);
    }

    /// <summary>
    /// Decimal here and Int64 in IWordValue: a word above Int64.MaxValue fits only this form.
    /// </summary>
    public interface IWordValue64
    {
        decimal GetValueWord();
        ErrorItem SetValueWord(decimal value);
        ErrorItem CheckUserInputWord(decimal value, out bool isChangedForApply, out ValueState valueStateTemp);
    }

    public interface IBaseRaw
    {
        ErrorItem SetRawValue(Object rawValue, out bool isChanged, bool avoidBufferUpdate);
        Object GetRawValue();
        String GetDataType();
        bool IsObjectOk();
        ErrorItem GetErrorItem();
        bool IsValueChanged();
        bool IsValueOk();
        ValueState GetValueState();
        bool IsRawValueBufferDifferent(object testValue);
    }

    public interface INumberValue
    {
        double GetValueNumber();
        ErrorItem SetValueNumber(double value);
        ErrorItem CheckUserInputNumber(double value, out bool isChangedForApply, out ValueState valueStateTemp);
        double GetLastValueNumber();
    }
 

    public interface IWordValue
    {
        Int64 GetValueWord();
        ErrorItem SetValueWord(Int64 value);
        ErrorItem CheckUserInputWord(Int64 value, out bool isChangedForApply, out ValueState valueStateTemp);
    }

    public interface IStringValue
    {
        string GetValueString();
        ErrorItem SetValueString(string value);
        ErrorItem CheckUserInputString(string value, out bool isChangedForApply, out ValueState valueStateTemp);
    }

    public interface IBoolValue
    {
        bool GetValueBool();
        ErrorItem SetValueBool(bool boolValue);
        ErrorItem CheckUserInputBool(bool boolValue, out bool isChangedForApply, out ValueState valueStateTemp);
    }

    public interface IDdxml
    {
        DDXML_Object GetDdxmlObject();
        parameterEx GetParameter(string uniqueID);
        /// <summary>
        /// The description and label getters each accept either the plain DDXML parameter or
        /// parameterEx.
        /// </summary>
        string GetDescription(parameter param);
        string GetDescription(parameterEx paramEx);
        string GetLabel(parameter param);
        string GetLabel(parameterEx paramEx);
    }

    #endregion
}
