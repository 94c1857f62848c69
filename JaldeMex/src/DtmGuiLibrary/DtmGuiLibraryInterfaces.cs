using System;

namespace JaldeMex.DtmGuiLibrary
{
  #region Interfaces the DTM (host) or the design information implements

  /// <summary>
  /// Error and message output of the host.
  /// </summary>
  public interface IErrorOutput
  {
    void ErrorOutput(ErrorItem errorItem);
    /// <summary>Shows a message box; buttons and icon are MessageBoxButtons and MessageBoxIcon, the result a DialogResult.</summary>
    int ErrorOutput(string message, string caption, int buttons, int icon);
  }

  public interface IParameterInfo
  {
    int[] GetParameterHandleList();
    ErrorItem GetUniqueId(int parameterHandle, out string parameterUniqueId);
    ErrorItem GetParameterHandle(string parameterUniqueId, out int parameterHandle);
    ErrorItem GetLabel(int parameterHandle, out string label);
    ErrorItem GetDescription(int parameterHandle, out string description);
    ErrorItem GetAccess(int parameterHandle, out string access);
    ErrorItem GetMultiplier(int parameterHandle, out string multiplier);
    ErrorItem GetOffset(int parameterHandle, out string offset);
  }

  public interface IParametergroupInfo
  {
    /// <summary>null or "" gives the root groups.</summary>
    ErrorItem GetParametergroupList(string parametergroupUniqueId, out string[] parametergroupList);
    ErrorItem GetParameterList(string parametergroupUniqueId, out string[] parameterList);
    ErrorItem GetKindOfAccess(string parametergroupUniqueId, out string kindOfAccess);
    ErrorItem GetLabel(string parametergroupUniqueId, out string label);
    ErrorItem GetDescription(string parametergroupUniqueId, out string description);
  }

  public interface IParameterProperty
  {
    ErrorItem GetPropertyValue(int parameterHandle, ParameterProperty propertyType, out string propertyValue);
  }

  public interface IParameterType
  {
    /// <summary>"configVars", "inputVars" or "outputVars".</summary>
    ErrorItem GetParameterVarType(int parameterHandle, out string varType);
  }

  public interface IComplexDatatype
  {
    ErrorItem GetParameterComplexDatatype(int parameterHandle, out DatatypeDescriptor datatypeDescriptor);
    ErrorItem GetNestedComplexDatatype(int parameterHandle, string datatypeID, out DatatypeDescriptor datatypeDescriptor);
    ErrorItem GetDatatypeSimplified(int parameterHandle, out string datatype, out bool isSimple);
    ErrorItem GetLabel(DatatypeDescriptorStruct dts, string elementName, out string label);
  }

  /// <summary>
  /// Values of the data set.
  /// </summary>
  public interface IParameterValue
  {
    ErrorItem GetParameterValue(int parameterHandle, out object rawValue);
    ErrorItem GetParameterValues(int[] parameterHandles, out object[] rawValues);
    ErrorItem SetParameterValue(int parameterHandle, object rawValue);
    ErrorItem SetParameterValues(int[] parameterHandles, object[] rawValues);
  }

  /// <summary>
  /// Implemented by the runtime; it reports changes of monitored values through
  /// IDtmFormControlEvents.UpdateParameterRawValues.
  /// </summary>
  public interface IParameterMonitoring
  {
    void AddMonitoring(MonitoringValue[] monitoringValues);
    void ClearMonitoring();
  }

  public interface ICulture
  {
    int GetLanguage();
    bool SetLanguage(int language);
  }

  /// <summary>
  /// Design time information of a device.
  /// </summary>
  public interface IDesigntime : IParameterInfo, IParametergroupInfo, IParameterProperty, IParameterType, IComplexDatatype
  {
  }

  /// <summary>
  /// What the DTM business object offers its user interface.
  /// </summary>
  [CLSCompliant(false)]
  public interface IRuntime : IParameterInfo, IParametergroupInfo, IParameterProperty, IParameterType, IComplexDatatype, IParameterValue, IErrorOutput
  {
    Jigfdt.Fdt100.IDtm GetDtmInterface();
    /// <summary>The FDT function call XML the user interface was started with.</summary>
    string GetFunctionCall();
    ErrorItem BlockingReadDeviceParameter(int parameterHandle, out object rawValue);
    ErrorItem BlockingWriteDeviceParameter(int parameterHandle, object rawValue);
    bool CloseGui();
    void DataSetIsLocked(bool locked);
  }

  public interface IRuntimeHelper
  {
    IDesigntime GetDesigntimeInterfaceFromRuntime();
  }

  #endregion

  #region Interfaces the library implements

  /// <summary>
  /// The user interface of a DTM, as its host sees it.
  /// </summary>
  public interface IFormControl
  {
  }

  /// <summary>
  /// Calls of the host into the user interface.
  /// </summary>
  public interface IDtmFormControlEvents
  {
    ErrorItem UpdateParameterRawValues(int[] parameterHandles);
    void SetOnline(bool online);
    void SetDtmState(DtmState dtmState);
    int[] GetGuiParameterHandles();
    void ErrorDevParResponse(int parameterHandle, string errorMsg, object errorData);
  }

  /// <summary>
  /// A control that reloads its texts when the language changes.
  /// </summary>
  public interface IOnTheFlyLocalization
  {
    /// <summary>Returns true when the control has also handled its children.</summary>
    bool UpdateLanguage();
  }

  #endregion
}
