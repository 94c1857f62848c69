/*
 * Connects the DTM form controls to the runtime or design-time parameter interfaces. The
 * constructor chooses one interface set, and a ParameterData object is cached for each handle the
 * first time it is requested, filled with the value read at that moment. UpdateParameterRawValues
 * later refreshes the cached parameters with one batch read and redraws those whose value the
 * device changed. Edited parameters are collected in a changed list that drives the Apply button,
 * and ApplyChanges rejects out-of-range edits before writing the rest in one batch call. Static
 * helpers turn integer property strings in hex, octal or decimal into numbers.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace JaldeMex.DtmGuiLibrary
{
  public class DataManagement
  {

    /// <summary>
    /// Cache of ParameterData keyed by parameter handle, filled one entry at a time by
    /// GetParameterData. It is created only when the constructor found an interface, so the methods
    /// that read it depend on IsObjectOk being true.
    /// </summary>
    Dictionary<int, ParameterData> parameterHandleList;
    /// <summary>
    /// Handles first cached while the form was online since the last ResetNewGuiParameterHandles.
    /// It stays null until such a handle appears.
    /// </summary>
    Dictionary<int, ParameterData> dynamicParameterHandleList;
    /// <summary>
    /// Unique ids of the parameters in groups whose kind of access is "VarTypeStatus". It is filled
    /// in the constructor and read only when a ParameterData is first created, so replacing it
    /// through the setter affects only parameters not yet cached.
    /// </summary>
    List<String> _varTypeStatusParameters;
    public List<String> VarTypeStatusParameters
    {
      get { return _varTypeStatusParameters; }
      set { _varTypeStatusParameters = value; }
    }

    /// <summary>
    /// Outcome of the constructor, read by IsObjectOk and GetErrorItem. Only the constructor
    /// assigns it, because the methods below declare local errorItem variables that hide this
    /// field, so their failures never change it.
    /// </summary>
    ErrorItem errorItem;

    /// <summary>
    /// Access to DtmFormControl object
    /// </summary>
    public DtmFormControl DtmFormControlObject
    {
      get { return dtmFormControl; }
    }

    IParameterInfo iParameterInfo;
    IParameterProperty iParameterProperty;
    IParameterType iParameterType;
    IParameterValue iParameterValue;
    IComplexDatatype iComplexDatatype;
    DtmFormControl dtmFormControl;

    /// <summary>
    /// Encapsulation of IParameterInfo interface
    /// </summary>
    public IParameterInfo IParameterInfo
    {
      get { return iParameterInfo; }
    }

    /// <summary>
    /// Encapsulation of IParameterProperty interface
    /// </summary>
    public IParameterProperty IParameterProperty
    {
      get { return iParameterProperty; }
    }

    /// <summary>
    /// Encapsulation of IParameterType interface
    /// </summary>
    public IParameterType IParameterType
    {
      get { return iParameterType; }
    }

    /// <summary>
    /// Encapsulation of IParameterValue interface
    /// </summary>
    public IParameterValue IParameterValue
    {
      get { return iParameterValue; }
    }
    /// <summary>
    /// Encapsulation of IComplexDatatype interface
    /// </summary>
    public IComplexDatatype IComplexDatatype
    {
      get { return iComplexDatatype; }
    }

    /// <summary>
    /// Parameters that were edited but not yet written. AddToChangedParameterData keeps it free of
    /// duplicates, and whether it is empty decides if the Apply button is enabled.
    /// </summary>
    List<ParameterData> changedParameterDataList = new List<ParameterData>();

    /// <summary>
    /// DataManagement constructor
    /// </summary>
    public DataManagement(DtmFormControl dtmFormControl)
    {
      // Save DtmFormControl object
      this.dtmFormControl = dtmFormControl;

      // The runtime interface wins when both exist, and it serves all five roles, including live
      // value access.
      if (dtmFormControl.RuntimeInterface != null)
      {
        // Save interface references from DtmFormControl object 
        iParameterInfo = dtmFormControl.RuntimeInterface;
        iParameterProperty = dtmFormControl.RuntimeInterface;
        iParameterType = dtmFormControl.RuntimeInterface;
        iParameterValue = dtmFormControl.RuntimeInterface;
        iComplexDatatype = dtmFormControl.RuntimeInterface;
      }
      else if (dtmFormControl.DesignInformation != null)
      {
        // Save interface references from DtmFormControl object 
        iParameterInfo = dtmFormControl.DesignInformation;
        iParameterProperty = dtmFormControl.DesignInformation;
        iParameterType = dtmFormControl.DesignInformation;
        iComplexDatatype = dtmFormControl.DesignInformation;
        // Design-time information has no live values, so value access goes through a
        // ParameterValueSimulation built from the other three interfaces.
        iParameterValue = new ParameterValueSimulation(iParameterType, iParameterProperty, iComplexDatatype);
      }
      else
        errorItem = new ErrorItem(@"No DTM interface exists.");

      // With no interface the cache is never created, and IsObjectOk reports false.
      if (errorItem == null)
      {
        PrepareParameterHandleList();
      }
      // The field has no initializer and nothing sets it earlier, so this block runs in every
      // construction.
      if (_varTypeStatusParameters == null)
      {
        _varTypeStatusParameters = new List<string>();
        // Runtime interface first and design information as fallback, the same order as above.
        // With neither, no groups are read and the missing-interface error stays in place.
        IParametergroupInfo iPgi = dtmFormControl.RuntimeInterface;
        if (iPgi == null)
          iPgi = dtmFormControl.DesignInformation;

        if (iPgi != null)
        {
          string[] groups;
          // A failure here becomes the constructor error and skips the group loop entirely.
          errorItem = iPgi.GetParametergroupList(null, out groups);

          if (errorItem == null)
          {
            string kindOfAccess;
            string[] param;
            foreach (string gr in groups)
            {
              // The first failing group keeps its error in errorItem, so it decides IsObjectOk.
              ErrorItem groupError = iPgi.GetKindOfAccess(gr, out kindOfAccess);
              if (groupError == null)
              {
                // The comparison is exact and case-sensitive.
                if (kindOfAccess == "VarTypeStatus")
                {
                  // A group without parameters gives a null list.
                  groupError = iPgi.GetParameterList(gr, out param);
                  if (param != null)
                    _varTypeStatusParameters.AddRange(param);
                }
              }
              if (errorItem == null)
                errorItem = groupError;
            }
          }
        }
      }

    }

    /// <summary>
    /// Setup the list with ParameterData object
    /// </summary>
    private void PrepareParameterHandleList()
    {
      // Sizes the cache for every handle the interface reports but leaves it empty.
      int expCount = iParameterInfo.GetParameterHandleList().Length;
      parameterHandleList = new Dictionary<int, ParameterData>(expCount);
    }

    /// <summary>
    /// Get ParameterData object from handle
    /// </summary>
    /// <param name="parameterHandle"></param>
    /// <param name="parameterData"></param>
    /// <returns></returns>
    public ErrorItem GetParameterData(int parameterHandle, out ParameterData parameterData)
    {
      ErrorItem errorItem = null;
      // Stays null on any failure, and nothing is cached then, so the next call for the same
      // handle starts over.
      parameterData = null;

      if (parameterHandleList.ContainsKey(parameterHandle))
      {
        // Do this only to reduce time. Don't need to build uniqueId and value.
        parameterData = parameterHandleList[parameterHandle];
      }
      else
      {
        string uniqueId;
        // On a cache miss the steps run in this order: unique id, ParameterData, current value,
        // raw value, and each runs only if the previous returned no error. Example: the first call
        // for handle 7 reads its value through the interface and caches the object, and a second
        // call returns that same object without touching the interface.
        errorItem = iParameterInfo.GetUniqueId(parameterHandle, out uniqueId);
        if (errorItem == null)
        {
          // ParameterData receives this manager, and its own construction error is checked before
          // any value is read.
          ParameterData pd = new ParameterData(parameterHandle, uniqueId, this);
          errorItem = pd.ErrorItem;
          if (errorItem == null)
          {
            object parameterValue;
            errorItem = iParameterValue.GetParameterValue(parameterHandle, out parameterValue);
            if (errorItem == null)
            {
              bool valueChangedByDevice;
              // The changed-by-device flag is not used on first load; only
              // UpdateParameterRawValuesFromHandles acts on it.
              errorItem = pd.SetRawValue(parameterValue, out valueChangedByDevice);
              if (errorItem == null)
              {
                parameterData = pd;
                // check the Varstatus
                if (VarTypeStatusParameters.Contains(uniqueId))
                  parameterData.VarTypeStatus = true;

                // Cached only after the value is stored, so the cache never holds a parameter
                // without its first value.
                parameterHandleList.Add(parameterHandle, parameterData);
                // A handle that is already cached takes the early branch above, so after
                // ResetNewGuiParameterHandles it is not recorded here again.
                if (dtmFormControl.IsOnline)
                {
                  if (dynamicParameterHandleList == null)
                    dynamicParameterHandleList = new Dictionary<int, ParameterData>();
                  if (!dynamicParameterHandleList.ContainsKey(parameterHandle))
                    dynamicParameterHandleList.Add(parameterHandle, parameterData);
                }
              }
            }
          }
        }
      }
      return errorItem;
    }

    /// <summary>
    /// Get ParameterData object from UniqueId
    /// </summary>
    /// <param name="parameterId"></param>
    /// <param name="parameterData"></param>
    /// <returns></returns>
    public ErrorItem GetParameterData(string parameterId, out ParameterData parameterData)
    {
      parameterData = null;

      int handle;
      // Resolves the unique id to a handle and then shares the cache of the handle overload, so
      // both overloads return the same object for one parameter.
      ErrorItem errorItem = iParameterInfo.GetParameterHandle(parameterId, out handle);
      if (errorItem == null)
      {
        errorItem = GetParameterData(handle, out parameterData);
      }
      return errorItem;
    }

    /// <summary>
    /// Check if object is ok
    /// </summary>
    public bool IsObjectOk()
    {
      // Reflects only the constructor: a missing interface or a failed parameter-group query.
      if (errorItem == null) return true;
      return false;
    }

    /// <summary>
    /// Get current ErrorItem
    /// </summary>
    /// <returns></returns>
    public ErrorItem GetErrorItem()
    {
      return errorItem;
    }

    // Interfaces: IParameterInfo
    /// <summary>
    /// Get UniqueId from ParameterHandle
    /// </summary>
    /// <param name="parameterData"></param>
    /// <param name="parameterUniqueId"></param>
    /// <returns></returns>
    public ErrorItem GetUniqueId(ParameterData parameterData, out string parameterUniqueId)
    {
      // A null parameterData is not an error, because the out value and the result are both null.
      // GetLabel, GetUnit, GetAccess and GetDescription follow the same rule.
      if (parameterData != null)
      {
        return (iParameterInfo.GetUniqueId(parameterData.ParameterHandle, out parameterUniqueId));
      }
      parameterUniqueId = null;
      return null;
    }

    /// <summary>
    /// Get Label from ParameterHandle
    /// </summary>
    /// <param name="parameterData"></param>
    /// <param name="parameterLabel"></param>
    /// <returns></returns>
    public ErrorItem GetLabel(ParameterData parameterData, out string parameterLabel)
    {
      if (parameterData != null)
      {
        // Sub-parameters take their label from the ParameterData itself and never call the
        // interface.
        if (parameterData.Kind == ParameterDataKind.SubParameter)
        {
          parameterLabel = parameterData.ParameterSubLabel();
          return null;
        }
        return (iParameterInfo.GetLabel(parameterData.ParameterHandle, out parameterLabel));
      }
      parameterLabel = null;
      return null;
    }

    /// <summary>
    /// Get Unit from ParameterHandle
    /// </summary>
    /// <param name="parameterData"></param>
    /// <param name="propertyValue"></param>
    /// <returns></returns>
    public ErrorItem GetUnit(ParameterData parameterData, out string propertyValue)
    {
      if (parameterData != null)
      {
        // The unit is a parameter property, so it goes through IParameterProperty rather than
        // IParameterInfo.
        return (iParameterProperty.GetPropertyValue(parameterData.ParameterHandle, ParameterProperty.Unit, out propertyValue));
      }
      propertyValue = null;
      return null;
    }

    /// <summary>
    /// Get Access from ParameterHandle
    /// </summary>
    /// <param name="parameterData"></param>
    /// <param name="parameterAccess"></param>
    /// <returns></returns>
    public ErrorItem GetAccess(ParameterData parameterData, out string parameterAccess)
    {
      if (parameterData != null)
      {
        return (iParameterInfo.GetAccess(parameterData.ParameterHandle, out parameterAccess));
      }
      parameterAccess = null;
      return null;
    }

    /// <summary>
    /// Get Description from ParameterHandle
    /// </summary>
    /// <param name="parameterData"></param>
    /// <param name="parameterDescription"></param>
    /// <returns></returns>
    public ErrorItem GetDescription(ParameterData parameterData, out string parameterDescription)
    {
      if (parameterData != null)
      {
        return (iParameterInfo.GetDescription(parameterData.ParameterHandle, out parameterDescription));
      }
      parameterDescription = null;
      return null;
    }

    /// <summary>
    /// Refresh data in display control for one parameter
    /// </summary>
    /// <param name="parameterHandle"></param>
    public void UpdateDisplayControls(int parameterHandle)
    {
      dtmFormControl.UpdateDisplayControls(parameterHandle);
    }

    /// <summary>
    /// Upate stored values from device
    /// </summary>
    /// <param name="parameterRawHandles"></param>
    /// <returns></returns>
    public ErrorItem UpdateParameterRawValues(int[] parameterRawHandles)
    {
      ErrorItem errorItem = null;
      // ParameterHandles in list may differ from parameterHandleList
      List<int> knownHandles = new List<int>();
      // Handles never fetched through GetParameterData are dropped. Example: for [3, 9] with only
      // 3 cached, handle 3 alone is read. If none is cached, nothing is read and the result is
      // null.
      foreach (int handle in parameterRawHandles)
      {
        if (parameterHandleList.ContainsKey(handle))
        {
          knownHandles.Add(handle);
        }
      }
      if (knownHandles.Count > 0)
      {
        // The errorItem passed in is still null here, and the helper overwrites it anyway.
        errorItem = UpdateParameterRawValuesFromHandles(errorItem, knownHandles);
      }
      return errorItem;
    }

    /// <summary>
    /// Get all ParameterHandles stored in the GUI
    /// </summary>
    /// <returns>All handles</returns>
    public int[] GetGuiParameterHandles()
    {
      // Null, not an empty array, when nothing is cached yet.
      int[] parameterHandles = null;

      // Each ParameterHandle equals its key because entries are added under the handle they were
      // built with. The order is the dictionary's enumeration order.
      Dictionary<int, ParameterData>.ValueCollection c = parameterHandleList.Values;
      if (c.Count > 0)
      {
        parameterHandles = new int[c.Count];
        ParameterData[] pds = new ParameterData[c.Count];
        c.CopyTo(pds, 0);
        for (int i = 0; i < c.Count; i++)
        {
          parameterHandles[i] = pds[i].ParameterHandle;
        }
      }
      return parameterHandles;
    }

    /// <summary>
    /// Reset the list with new ParameterHandles
    /// </summary>
    public void ResetNewGuiParameterHandles()
    {
      // The next online cache miss creates a fresh dictionary.
      dynamicParameterHandleList = null;
    }

    /// <summary>
    /// Get all new ParameterHandles stored in the GUI
    /// </summary>
    /// <returns>All handles</returns>
    public int[] GetNewGuiParameterHandles()
    {
      // Null after a reset until a new handle is cached while online.
      int[] parameterHandles = null;

      if (dynamicParameterHandleList != null)
      {
        Dictionary<int, ParameterData>.ValueCollection c = dynamicParameterHandleList.Values;
        if (c.Count > 0)
        {
          parameterHandles = new int[c.Count];
          ParameterData[] pds = new ParameterData[c.Count];
          c.CopyTo(pds, 0);
          for (int i = 0; i < c.Count; i++)
          {
            parameterHandles[i] = pds[i].ParameterHandle;
          }
        }
      }
      return parameterHandles;
    }


    private ErrorItem UpdateParameterRawValuesFromHandles(ErrorItem errorItem, List<int> knownHandles)
    {
      // Handles whose value SetRawValue reports as changed by the device, collected for one redraw
      // call at the end.
      List<int> valueChangedHandleList = new List<int>();

      object[] parameterValues;
      // One batch read; parameterValues[i] belongs to knownHandles[i].
      errorItem = iParameterValue.GetParameterValues(knownHandles.ToArray(), out parameterValues);
      if (errorItem == null)
      {
        for (int knownHandleIndex = 0; knownHandleIndex < knownHandles.Count; knownHandleIndex++)
        {
          int handle = knownHandles[knownHandleIndex];
          // This lookup cannot miss, because UpdateParameterRawValues passed only handles already
          // in the cache.
          ParameterData pd = parameterHandleList[handle];
          bool valueChangedByDevice;
          errorItem = pd.SetRawValue(parameterValues[knownHandleIndex], out valueChangedByDevice);
          // The first failure stops the loop. Parameters before it keep their new values, and
          // those after it keep the old ones.
          if (errorItem != null)
          {
            break;
          }
          if (valueChangedByDevice)
          {
            valueChangedHandleList.Add(handle);
          }
        }
      }

      // After a failure nothing is redrawn, not even the parameters already updated.
      if (errorItem == null && valueChangedHandleList.Count > 0)
      {
        dtmFormControl.UpdateDisplayControls(valueChangedHandleList.ToArray(), false);
      }

      return errorItem;
    }

    /// <summary>
    /// Add ParameterData to list of changed parameter data
    /// </summary>
    /// <param name="pd"></param>
    public void AddToChangedParameterData(ParameterData pd)
    {
      // Adding a parameter that is already listed only refreshes the Apply button and the changed
      // state.
      if (!changedParameterDataList.Contains(pd))
      {
        changedParameterDataList.Add(pd);
      }
      // Runs on every call, even when pd was already listed.
      dtmFormControl.EnableButtonApply(true);
      dtmFormControl.DataSetChanged(true, true);
    }

    /// <summary>
    /// Remove ParameterData from list of changed parameter data 
    /// </summary>
    /// <param name="pd"></param>
    public void RemoveFromChangedParameterData(ParameterData pd)
    {
      if (changedParameterDataList.Contains(pd))
      {
        changedParameterDataList.Remove(pd);
      }

      // Apply stays enabled while any other edited parameter remains. Removing an unlisted
      // parameter still disables it if the list is empty.
      if (changedParameterDataList.Count == 0)
      {
        dtmFormControl.EnableButtonApply(false);
        dtmFormControl.DataSetChanged(false, true);
      }
    }

    /// <summary>
    /// Get list of changed parameter data
    /// </summary>
    /// <returns></returns>
    public List<ParameterData> GetChangedParameterData()
    {
      // Returns the live list, not a copy, so ResetChangedParameterData also empties what the
      // caller holds.
      return changedParameterDataList;
    }

    /// <summary>
    /// Clear list
    /// </summary>
    public void ResetChangedParameterData()
    {
      // Also called after a successful write, so the Apply button and the changed state follow the
      // list.
      changedParameterDataList.Clear();
      dtmFormControl.EnableButtonApply(false);
      dtmFormControl.DataSetChanged(false, true);
    }

    /// <summary>
    /// For an empty list, applied stays true, nothing is written and no error is returned. Any
    /// out-of-range value blocks the whole write, and otherwise every changed value is written in
    /// one call.
    /// </summary>
    public ErrorItem ApplyChanges(List<ParameterData> changedParameterData, out bool applied)
    {
      ErrorItem errorItem = null;
      applied = true;
      if (changedParameterData.Count > 0)
      {
        List<ParameterData> outOfRangePds = GetOutOfRangeParameterData(changedParameterData);
        if (outOfRangePds.Count > 0)
        {
          StringBuilder sb = new StringBuilder();
          sb.AppendLine(Localized.SomeParameterValuesAreOutOfRange);
          sb.AppendLine();
          // Example: with four out-of-range parameters the ExampleC line is added, and with three
          // it is not. Either way only the first one is named.
          if (outOfRangePds.Count > 3)
          {
            sb.AppendLine(Localized.ExampleC);
          }
          sb.AppendLine(String.Format(Localized.Reason1P, outOfRangePds[0].ToolTipInfo.Text));
          sb.AppendLine();
          sb.AppendLine(Localized.YouCantApplyTheseParameters);
          errorItem = new ErrorItem(sb.ToString());
          applied = false;
        }
        else
        {


          // Passing the list from GetChangedParameterData works because the write copies it into
          // arrays before the reset clears it.
          errorItem = WriteChangedParameterData(changedParameterData);
          if (errorItem != null)
          {
            applied = false;
          }
        }
      }
      return errorItem;
    }

    /// <summary>
    /// Get all parameter data objects that are out of range in a list
    /// </summary>
    /// <param name="changedParameterData"></param>
    /// <returns></returns>
    private List<ParameterData> GetOutOfRangeParameterData(List<ParameterData> changedParameterData)
    {
      List<ParameterData> res = new List<ParameterData>();
      // Keeps the input order, so the first out-of-range parameter in the changed list is the one
      // ApplyChanges names.
      foreach (ParameterData pd in changedParameterData)
      {
        if (pd.GetParameterValueState() == ValueState.OutOfRange)
        {
          res.Add(pd);
        }
      }
      return res;
    }

    /// <summary>
    /// Apply changes and transfer data to backend
    /// </summary>
    /// <param name="changedParameterData"></param>
    /// <returns></returns>
    private ErrorItem WriteChangedParameterData(List<ParameterData> changedParameterData)
    {
      ErrorItem errorItem = null;
      if (changedParameterData.Count > 0)
      {
        // Parallel arrays: parameterValues[i] is the raw value of parameterHandles[i].
        object[] parameterValues = new object[changedParameterData.Count];
        int[] parameterHandles = new int[changedParameterData.Count];
        for (int i = 0; i < changedParameterData.Count; i++)
        {
          ParameterData pd = changedParameterData[i];
          parameterHandles[i] = pd.ParameterHandle;
          parameterValues[i] = pd.GetRawValue();
        }
        // All values go in one call. On failure the changed list stays intact, so the user can
        // apply again.
        errorItem = iParameterValue.SetParameterValues(parameterHandles, parameterValues);
        if (errorItem == null)
        {
          // Clear list and set information to user
          ResetChangedParameterData();
        }
      }
      return errorItem;
    }

    #region helper functions static
    /// <summary>
    /// Text starting with "0x" is read as hex, any other leading 0 as octal, and the rest as
    /// decimal: "0x1F" gives 31, "017" gives 15, "17" gives 17, " 17 " too. Hex is taken as the bit
    /// pattern, so "0xFFFF" gives -1. Null, empty, malformed or overflowing input such as "40000"
    /// gives 0.
    /// </summary>
    public static Int16 Int16_Parse(string propertyValue)
    {
      Int16 value = 0;
      // An exact "0" is answered directly; going on would index past its single character and end
      // in the catch.
      if (propertyValue != "0")
      {
        try
        {
          string normalizedValue = propertyValue.Trim().ToLower();
          // ToLower makes "0X1F" hex too. A "0" with spaces around it passes the exact check
          // above, then fails on the missing second character and ends in the catch as 0.
          if (normalizedValue[0] == '0')
            if (normalizedValue[1] == 'x')
              value = Convert.ToInt16(normalizedValue.Substring(2), 0x10);
            else
              value = Convert.ToInt16(normalizedValue.Substring(1), 8);
          else
            value = Convert.ToInt16(normalizedValue, 10);
        }
        catch
        {
          // Every failure, from a null reference in Trim to a format or overflow error, gives the
          // same 0 that a valid "0" gives, so callers cannot tell them apart.
          value = 0;
        }
      }
      return value;
    }

    /// <summary>
    /// Same scheme as Int16_Parse within the signed byte range: "0x7F" gives 127, "0xFF" gives -1,
    /// "017" gives 15, and "200" overflows to 0.
    /// </summary>
    public static SByte SByte_Parse(string propertyValue)
    {
      SByte value = 0;
      if (propertyValue != "0")
      {
        try
        {
          string normalizedValue = propertyValue.Trim().ToLower();
          if (normalizedValue[0] == '0')
            if (normalizedValue[1] == 'x')
              value = Convert.ToSByte(normalizedValue.Substring(2), 0x10);
            else
              value = Convert.ToSByte(normalizedValue.Substring(1), 8);
          else
            value = Convert.ToSByte(normalizedValue, 10);
        }
        catch
        {
          value = 0;
        }
      }
      return value;
    }

    /// <summary>
    /// Same scheme for 32-bit values: "0x7FFFFFFF" gives 2147483647, "0xFFFFFFFF" gives -1, "010"
    /// gives 8, and "3000000000" overflows to 0.
    /// </summary>
    public static Int32 Int32_Parse(string propertyValue)
    {
      Int32 value = 0;
      if (propertyValue != "0")
      {
        try
        {
          string normalizedValue = propertyValue.Trim().ToLower();
          if (normalizedValue[0] == '0')
            if (normalizedValue[1] == 'x')
              value = Convert.ToInt32(normalizedValue.Substring(2), 0x10);
            else
              value = Convert.ToInt32(normalizedValue.Substring(1), 8);
          else
            value = Convert.ToInt32(normalizedValue, 10);
        }
        catch
        {
          value = 0;
        }
      }
      return value;
    }

    /// <summary>
    /// Same scheme for 64-bit values: "0xFFFFFFFFFFFFFFFF" gives -1 and "0100" gives 64.
    /// </summary>
    public static Int64 Int64_Parse(string propertyValue)
    {
      Int64 value = 0;
      if (propertyValue != "0")
      {
        try
        {
          string normalizedValue = propertyValue.Trim().ToLower();
          if (normalizedValue[0] == '0')
            if (normalizedValue[1] == 'x')
              value = Convert.ToInt64(normalizedValue.Substring(2), 0x10);
            else
              value = Convert.ToInt64(normalizedValue.Substring(1), 8);
          else
            value = Convert.ToInt64(normalizedValue, 10);
        }
        catch
        {
          value = 0;
        }
      }
      return value;
    }

    /// <summary>
    /// Unsigned 8-bit variant: "0xFF" gives 255, "0377" gives 255, and both "256" and "-1" give 0.
    /// </summary>
    public static Byte Byte_Parse(string propertyValue)
    {
      Byte value = 0;
      if (propertyValue != "0")
      {
        try
        {
          string normalizedValue = propertyValue.Trim().ToLower();
          if (normalizedValue[0] == '0')
            if (normalizedValue[1] == 'x')
              value = Convert.ToByte(normalizedValue.Substring(2), 0x10);
            else
              value = Convert.ToByte(normalizedValue.Substring(1), 8);
          else
            value = Convert.ToByte(normalizedValue, 10);
        }
        catch
        {
          value = 0;
        }
      }
      return value;
    }

    /// <summary>
    /// Unsigned 16-bit variant: "0xFFFF" gives 65535, "070" gives 56, and "70000" gives 0.
    /// </summary>
    public static UInt16 UInt16_Parse(string propertyValue)
    {
      UInt16 value = 0;
      if (propertyValue != "0")
      {
        try
        {
          string normalizedValue = propertyValue.Trim().ToLower();
          if (normalizedValue[0] == '0')
            if (normalizedValue[1] == 'x')
              value = Convert.ToUInt16(normalizedValue.Substring(2), 0x10);
            else
              value = Convert.ToUInt16(normalizedValue.Substring(1), 8);
          else
            value = Convert.ToUInt16(normalizedValue, 10);
        }
        catch
        {
          value = 0;
        }
      }
      return value;
    }

    /// <summary>
    /// Unsigned 32-bit variant: "0xFFFFFFFF" gives 4294967295 and "017" gives 15.
    /// </summary>
    public static UInt32 UInt32_Parse(string propertyValue)
    {
      UInt32 value = 0;
      if (propertyValue != "0")
      {
        try
        {
          string normalizedValue = propertyValue.Trim().ToLower();
          if (normalizedValue[0] == '0')
            if (normalizedValue[1] == 'x')
              value = Convert.ToUInt32(normalizedValue.Substring(2), 0x10);
            else
              value = Convert.ToUInt32(normalizedValue.Substring(1), 8);
          else
            value = Convert.ToUInt32(normalizedValue, 10);
        }
        catch
        {
          value = 0;
        }
      }
      return value;
    }

    /// <summary>
    /// Unsigned 64-bit variant: "0xFFFFFFFFFFFFFFFF" gives 18446744073709551615 and "0x10" gives
    /// 16.
    /// </summary>
    public static UInt64 UInt64_Parse(string propertyValue)
    {
      UInt64 value = 0;
      if (propertyValue != "0")
      {
        try
        {
          string normalizedValue = propertyValue.Trim().ToLower();
          if (normalizedValue[0] == '0')
            if (normalizedValue[1] == 'x')
              value = Convert.ToUInt64(normalizedValue.Substring(2), 0x10);
            else
              value = Convert.ToUInt64(normalizedValue.Substring(1), 8);
          else
            value = Convert.ToUInt64(normalizedValue, 10);
        }
        catch
        {
          value = 0;
        }
      }
      return value;
    }
    #endregion
  }
}
