// Stand-in for the DTM business object: the IRuntime that a DTM hands to its user interface.
// No DTM exists here. It serves the parameters of a device description file through the
// library's DirectDesignInformation, keeps the data set and the device as two value stores and
// records what the user interface asks of its host. As a DTM does, it tells the user interface it
// shows (handed to it by whoever does the host's part) of each change to its data set.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using JaldeMex.DtmGuiLibrary;

namespace StandInHost
{
  public class DtmRuntime : IRuntime, IParameterMonitoring, IRuntimeHelper
  {
    private readonly DirectDesignInformation design;
    private readonly Dictionary<int, object> dataSet = new Dictionary<int, object>();
    private readonly Dictionary<int, object> device = new Dictionary<int, object>();
    private readonly Dtm dtm;

    /// <summary>
    /// Reads the device description; data set and device start with the simulated default values.
    /// </summary>
    public DtmRuntime(string deviceDescriptionPath)
    {
      design = new DirectDesignInformation(deviceDescriptionPath);
      ParameterValueSimulation simulation = new ParameterValueSimulation(design, design, design);
      foreach (int handle in design.GetParameterHandleList())
      {
        object rawValue;
        if (simulation.GetParameterValue(handle, out rawValue) == null)
        {
          dataSet[handle] = rawValue;
          device[handle] = Copy(rawValue);
        }
      }
      dtm = new Dtm(this);
    }

    public Dtm Dtm
    {
      get { return dtm; }
    }

    /// <summary>When set, ErrorOutput(message, ...) returns it instead of showing a message box.</summary>
    public DialogResult? MessageBoxAnswer { get; set; }

    /// <summary>The messages shown or asked through ErrorOutput(message, ...).</summary>
    public List<string> Messages { get; } = new List<string>();

    /// <summary>The messages of the errors output through ErrorOutput(ErrorItem).</summary>
    public List<string> Errors { get; } = new List<string>();

    public int CloseGuiCalls { get; private set; }

    public bool? DataSetLocked { get; private set; }

    public List<int> MonitoredHandles { get; } = new List<int>();

    /// <summary>The FDT function call the user interface was started with; null gives a plain one.</summary>
    public string FunctionId { get; set; }

    public object GetDataSetValue(int parameterHandle)
    {
      return dataSet[parameterHandle];
    }

    public object GetDeviceValue(int parameterHandle)
    {
      lock (device)
      {
        return device[parameterHandle];
      }
    }

    /// <summary>
    /// Values cross the interface as copies, as over the DTM's COM interface: a byte array handed
    /// out or taken in is not shared with the store, so editing it changes no stored value.
    /// </summary>
    private static object Copy(object rawValue)
    {
      byte[] bytes = rawValue as byte[];
      return bytes == null ? rawValue : bytes.Clone();
    }

    /// <summary>Changes a value in the device, as if the device had been set up elsewhere.</summary>
    public void SetDeviceValue(int parameterHandle, object rawValue)
    {
      lock (device)
      {
        device[parameterHandle] = rawValue;
      }
    }

    /// <summary>The user interface the DTM shows; it is told of each change to the data set.</summary>
    public IDtmFormControlEvents UserInterface { get; set; }

    /// <summary>When set, the device refuses a read or write of this parameter.</summary>
    public int? FailingDeviceHandle { get; set; }

    #region IParameterInfo

    public int[] GetParameterHandleList()
    {
      return design.GetParameterHandleList();
    }

    public ErrorItem GetUniqueId(int parameterHandle, out string parameterUniqueId)
    {
      return design.GetUniqueId(parameterHandle, out parameterUniqueId);
    }

    public ErrorItem GetParameterHandle(string parameterUniqueId, out int parameterHandle)
    {
      return design.GetParameterHandle(parameterUniqueId, out parameterHandle);
    }

    public ErrorItem GetLabel(int parameterHandle, out string label)
    {
      return design.GetLabel(parameterHandle, out label);
    }

    public ErrorItem GetDescription(int parameterHandle, out string description)
    {
      return design.GetDescription(parameterHandle, out description);
    }

    public ErrorItem GetAccess(int parameterHandle, out string access)
    {
      return design.GetAccess(parameterHandle, out access);
    }

    public ErrorItem GetMultiplier(int parameterHandle, out string multiplier)
    {
      return design.GetMultiplier(parameterHandle, out multiplier);
    }

    public ErrorItem GetOffset(int parameterHandle, out string offset)
    {
      return design.GetOffset(parameterHandle, out offset);
    }

    #endregion

    #region IParametergroupInfo

    public ErrorItem GetParametergroupList(string parametergroupUniqueId, out string[] parametergroupList)
    {
      return design.GetParametergroupList(parametergroupUniqueId, out parametergroupList);
    }

    public ErrorItem GetParameterList(string parametergroupUniqueId, out string[] parameterList)
    {
      return design.GetParameterList(parametergroupUniqueId, out parameterList);
    }

    public ErrorItem GetKindOfAccess(string parametergroupUniqueId, out string kindOfAccess)
    {
      return design.GetKindOfAccess(parametergroupUniqueId, out kindOfAccess);
    }

    public ErrorItem GetLabel(string parametergroupUniqueId, out string label)
    {
      return design.GetLabel(parametergroupUniqueId, out label);
    }

    public ErrorItem GetDescription(string parametergroupUniqueId, out string description)
    {
      return design.GetDescription(parametergroupUniqueId, out description);
    }

    #endregion

    #region IParameterProperty, IParameterType, IComplexDatatype

    public ErrorItem GetPropertyValue(int parameterHandle, ParameterProperty propertyType, out string propertyValue)
    {
      return design.GetPropertyValue(parameterHandle, propertyType, out propertyValue);
    }

    public ErrorItem GetParameterVarType(int parameterHandle, out string varType)
    {
      return design.GetParameterVarType(parameterHandle, out varType);
    }

    public ErrorItem GetParameterComplexDatatype(int parameterHandle, out DatatypeDescriptor datatypeDescriptor)
    {
      return design.GetParameterComplexDatatype(parameterHandle, out datatypeDescriptor);
    }

    public ErrorItem GetNestedComplexDatatype(int parameterHandle, string datatypeID, out DatatypeDescriptor datatypeDescriptor)
    {
      return design.GetNestedComplexDatatype(parameterHandle, datatypeID, out datatypeDescriptor);
    }

    public ErrorItem GetDatatypeSimplified(int parameterHandle, out string datatype, out bool isSimple)
    {
      return design.GetDatatypeSimplified(parameterHandle, out datatype, out isSimple);
    }

    public ErrorItem GetLabel(DatatypeDescriptorStruct dts, string elementName, out string label)
    {
      return design.GetLabel(dts, elementName, out label);
    }

    #endregion

    #region IParameterValue (the data set)

    public ErrorItem GetParameterValue(int parameterHandle, out object rawValue)
    {
      if (!dataSet.TryGetValue(parameterHandle, out rawValue))
      {
        return new ErrorItem("Unknown parameter handle " + parameterHandle);
      }
      rawValue = Copy(rawValue);
      return null;
    }

    public ErrorItem GetParameterValues(int[] parameterHandles, out object[] rawValues)
    {
      ErrorItem error = null;
      rawValues = new object[parameterHandles.Length];
      for (int i = 0; i < parameterHandles.Length; i++)
      {
        error += GetParameterValue(parameterHandles[i], out rawValues[i]);
      }
      return error;
    }

    public ErrorItem SetParameterValue(int parameterHandle, object rawValue)
    {
      return SetParameterValues(new[] { parameterHandle }, new[] { rawValue });
    }

    /// <summary>Stores the values, then tells the user interface once of those it shows.</summary>
    public ErrorItem SetParameterValues(int[] parameterHandles, object[] rawValues)
    {
      ErrorItem error = null;
      for (int i = 0; i < parameterHandles.Length; i++)
      {
        if (dataSet.ContainsKey(parameterHandles[i]))
        {
          dataSet[parameterHandles[i]] = Copy(rawValues[i]);
        }
        else
        {
          error += new ErrorItem("Unknown parameter handle " + parameterHandles[i]);
        }
      }
      if (UserInterface != null)
      {
        int[] shown = UserInterface.GetGuiParameterHandles() ?? new int[0];
        int[] changed = Array.FindAll(parameterHandles, handle => Array.IndexOf(shown, handle) >= 0);
        if (changed.Length > 0)
        {
          UserInterface.UpdateParameterRawValues(changed);
        }
      }
      return error;
    }

    #endregion

    #region IRuntime

    public Jigfdt.Fdt100.IDtm GetDtmInterface()
    {
      return dtm;
    }

    public string GetFunctionCall()
    {
      return "<FDT xmlns:fdt=\"x-schema:FDTSchema.xml\"><FDTFunctionCall fdt:functionId=\""
        + System.Security.SecurityElement.Escape(FunctionId) + "\"/></FDT>";
    }

    public ErrorItem BlockingReadDeviceParameter(int parameterHandle, out object rawValue)
    {
      lock (device)
      {
        if (parameterHandle == FailingDeviceHandle)
        {
          rawValue = null;
          return new ErrorItem("The device refused parameter handle " + parameterHandle);
        }
        if (!device.TryGetValue(parameterHandle, out rawValue))
        {
          return new ErrorItem("Unknown parameter handle " + parameterHandle);
        }
        rawValue = Copy(rawValue);
      }
      return null;
    }

    public ErrorItem BlockingWriteDeviceParameter(int parameterHandle, object rawValue)
    {
      lock (device)
      {
        if (parameterHandle == FailingDeviceHandle)
        {
          return new ErrorItem("The device refused parameter handle " + parameterHandle);
        }
        if (!device.ContainsKey(parameterHandle))
        {
          return new ErrorItem("Unknown parameter handle " + parameterHandle);
        }
        device[parameterHandle] = Copy(rawValue);
      }
      return null;
    }

    public bool CloseGui()
    {
      CloseGuiCalls++;
      return true;
    }

    public void DataSetIsLocked(bool locked)
    {
      DataSetLocked = locked;
    }

    #endregion

    #region IErrorOutput

    public void ErrorOutput(ErrorItem errorItem)
    {
      Errors.Add(errorItem.Message);
      Console.Error.WriteLine(errorItem.Message);
    }

    public int ErrorOutput(string message, string caption, int buttons, int icon)
    {
      Messages.Add(message);
      if (MessageBoxAnswer.HasValue)
      {
        return (int)MessageBoxAnswer.Value;
      }
      return (int)MessageBox.Show(message, caption, (MessageBoxButtons)buttons, (MessageBoxIcon)icon);
    }

    #endregion

    #region IParameterMonitoring, IRuntimeHelper

    public void AddMonitoring(MonitoringValue[] monitoringValues)
    {
      foreach (MonitoringValue monitoringValue in monitoringValues)
      {
        MonitoredHandles.Add(monitoringValue.ParameterHandle);
      }
    }

    public void ClearMonitoring()
    {
      MonitoredHandles.Clear();
    }

    public IDesigntime GetDesigntimeInterfaceFromRuntime()
    {
      return design;
    }

    #endregion
  }
}
