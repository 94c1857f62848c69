// Stand-in for the Modbus TCP communication DTM's business object (MBTCP_InterfacesLib.IMBTCP_Core and
// the template's ISFDTTEMPLATE4Lib.IisFdtParameterHandler4), which cannot be had here: the part of the
// stand-in DTM that the Modbus TCP editor asks for its version, its frame container, its channel, and
// through which it writes parameters straight into the DTM's data set.
using ISFDTTEMPLATE4Lib;
using JaldeMex.DtmGuiLibrary;
using MBTCP_InterfacesLib;

namespace StandInHost
{
  public partial class Dtm : IMBTCP_Core, IisFdtParameterHandler4
  {
    private readonly ModbusChannel channel = new ModbusChannel();
    private readonly FdtContainer container = new FdtContainer();

    /// <summary>The DTM's communication channel with its child devices.</summary>
    public ModbusChannel Channel
    {
      get { return channel; }
    }

    /// <summary>The frame application the DTM lives in.</summary>
    public FdtContainer Container
    {
      get { return container; }
    }

    /// <summary>Whether the frame lets the DTM open its own dialogs.</summary>
    public bool PrivateDialogEnabled { get; set; }

    public string Version { get; set; } = "Version " + typeof(Dtm).Assembly.GetName().Version;

    public int IsPrivateDialogEnabled()
    {
      return PrivateDialogEnabled ? 1 : 0;
    }

    public string GetDTMVersion()
    {
      return Version;
    }

    public object GetFDTContainer()
    {
      return container;
    }

    public object GetCommChannel()
    {
      return channel;
    }

    public void SetParameterValue(int parameterHandle, object value)
    {
      ErrorItem error = runtime.SetParameterValue(parameterHandle, value);
      if (error != null)
      {
        throw new System.ArgumentException(error.Message);
      }
    }
  }
}
