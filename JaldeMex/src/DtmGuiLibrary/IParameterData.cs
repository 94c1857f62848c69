using System.ComponentModel;
using System.Windows.Forms;
using DDXML_V39;


namespace JaldeMex.DtmGuiLibrary
{
    public enum PropertyType
    {
        LowLimit,
        HighLimit,
        Step
    };

    public enum ParameterDataKind
    {
        Normal,
        SubParameter,
        IndexParameter
    };

    public enum ParameterDataState
    {
        /// <summary> Newly created (no ddxml data known, yet)</summary>
        ParameterDataNew,
        /// <summary> Ddxml data not ok</summary>
        ParameterDataNotOk,
        /// <summary> Ddxml data is ok</summary>
        ParameterDataOk
    };

    /// <summary>
    /// ToolTipState is finer than ValueState: OutOfRange splits into greater max, smaller min,
    /// wrong step and limit error.
    /// </summary>
    public enum ToolTipState { None, Ok, Changed, OutOfRangeValueGreaterMax, 
            OutOfRangeValueSmallerMin, OutOfRangeValueWrongStep, OutOfRangeLimitError, 
            DatatypeMismatch, WithErrorItem }
    /// <summary>
    /// None means no value has been judged yet, which differs from Valid.
    /// </summary>
    public enum ValueState { None, Valid, OutOfRange, DatatypeMismatch };

    /// <summary>
    /// This interface is for parameters which are represented by more than one control, eg. radiobuttons
    /// which must have the same parameter.
    /// It is a common interface to retrieve all data of the ParameterData class and allows the ParameterData
    /// to be handled generic.
    /// </summary>
    public interface IParameterData
    {   
        // Description from DDXML
        string ParameterID { get; }
        /// <summary>
        /// The handle is the number the IDtmControl.UpdateValue overloads take to address this
        /// parameter.
        /// </summary>
        int ParameterHandle { get; }
                
        ParameterDataState ParameterDataState { get; }

        ValueState ValueState { get; }
        ToolTipState ToolTipState { get; }
        /// <summary>
        /// Lets a caller replace the computed value and tooltip states.
        /// </summary>
        void SetStatesOverride(StatesOverride statesOverride);

        // setting and reading of control values
        ErrorItem CheckUserInput(string userInput, out bool isChangedForApply, out ValueState valueStateTemp);
        /// <summary>
        /// Unlike IBaseControl.SetControlString, this takes no checkOnly flag and returns no change
        /// or state values.
        /// </summary>
        ErrorItem SetControlString(string controlText);
        string GetControlString();

        string GetLastValueString();
        bool IsValueChanged();

        // describing values to build the screen
        string GetLabel();
        string GetDescription();
        
        string GetUnit();
        string GetAccess();
        /// <summary>
        /// isSimple tells whether the returned name is enough or whether GetComplexDatatype must be
        /// read.
        /// </summary>
        string GetDatatypeSimplified(out bool isSimple);
        DatatypeDescriptor GetComplexDatatype();

        ParameterDataProperties GetParameterDataProperties();

        bool VarTypeStatus { get; }

        IComplexDatatype GetDatatypeInterface();
        /// <summary>
        /// Returns an ErrorItem and puts the result in the out value, so a missing element or index
        /// is reported rather than thrown.
        /// </summary>
        ErrorItem GetSubParameterData(string elementName, out IParameterData iParameterData);
        ErrorItem GetArrayParameterData(int index, out IParameterData iParameterData);

        IBoolValue GetBoolValueInterface();
        INumberValue GetNumberValueInterface();
        IStringValue GetStringValueInterface();

        IBaseRaw GetRawInterface();
    }
}
