// Stand-in for the Modbus TCP communication DTM's interop library (namespace MBTCP_InterfacesLib), which
// cannot be had here. Only the members the editor and its pages call are declared.
namespace MBTCP_InterfacesLib
{
  /// <summary>The Modbus TCP communication DTM's business object.</summary>
  public interface IMBTCP_Core
  {
    /// <summary>1 when the DTM may open its own dialogs (message boxes).</summary>
    int IsPrivateDialogEnabled();
    string GetDTMVersion();
    /// <summary>The frame application the DTM lives in (an IDtmEvents).</summary>
    object GetFDTContainer();
    /// <summary>The DTM's communication channel (an IMBTCP_Channel).</summary>
    object GetCommChannel();
  }

  /// <summary>The communication channel and the child devices connected through it, each known by its DTM id.</summary>
  public interface IMBTCP_Channel
  {
    string[] GetChildDeviceIds();
    string GetChildDeviceName(string childDtmId);
    string GetChildDeviceAddress(string childDtmId);
    void SetChildDeviceAddress(string childDtmId, string address);
    /// <summary>The number of connections the channel holds open to the child device.</summary>
    int GetChildDeviceConnectionCount(string childDtmId);
  }
}
