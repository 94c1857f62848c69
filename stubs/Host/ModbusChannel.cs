// Stand-in for the Modbus TCP communication DTM's channel (MBTCP_InterfacesLib.IMBTCP_Channel), which
// cannot be had here: it holds the child devices connected through it, as its creator adds them.
using System;
using System.Collections.Generic;
using MBTCP_InterfacesLib;

namespace StandInHost
{
  public class ModbusChannel : IMBTCP_Channel
  {
    private readonly List<ChildDevice> childDevices = new List<ChildDevice>();

    public ChildDevice AddChildDevice(string childDtmId, string name, string address)
    {
      ChildDevice childDevice = new ChildDevice(childDtmId) { Name = name, Address = address };
      childDevices.Add(childDevice);
      return childDevice;
    }

    public void RemoveChildDevice(string childDtmId)
    {
      childDevices.Remove(this[childDtmId]);
    }

    /// <summary>The child device with the DTM id; an unknown id throws.</summary>
    public ChildDevice this[string childDtmId]
    {
      get
      {
        ChildDevice childDevice = childDevices.Find(c => c.Id == childDtmId);
        if (childDevice == null)
        {
          throw new ArgumentException("Unknown child device " + childDtmId);
        }
        return childDevice;
      }
    }

    public string[] GetChildDeviceIds()
    {
      return childDevices.ConvertAll(c => c.Id).ToArray();
    }

    public string GetChildDeviceName(string childDtmId)
    {
      return this[childDtmId].Name;
    }

    public string GetChildDeviceAddress(string childDtmId)
    {
      return this[childDtmId].Address;
    }

    public void SetChildDeviceAddress(string childDtmId, string address)
    {
      this[childDtmId].Address = address;
    }

    public int GetChildDeviceConnectionCount(string childDtmId)
    {
      return this[childDtmId].ConnectionCount;
    }
  }

  /// <summary>A device connected through the channel, known by its DTM id.</summary>
  public class ChildDevice
  {
    public ChildDevice(string id)
    {
      Id = id;
    }

    public string Id { get; private set; }

    public string Name { get; set; }

    public string Address { get; set; }

    /// <summary>The number of connections the channel holds open to the device.</summary>
    public int ConnectionCount { get; set; }
  }
}
