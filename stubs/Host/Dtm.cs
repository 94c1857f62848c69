// Stand-in for the DTM object (the COM object of the device type manager), which cannot be had
// here. It is what IRuntime.GetDtmInterface hands out; as a DTM of the Gardera frame interface it
// tells its id and the frame application it runs in.
using JaldeMex.Gardera.FrameDtm;

namespace StandInHost
{
  public partial class Dtm : Jigfdt.Fdt100.IDtm, IGarderaDtmCore
  {
    private readonly DtmRuntime runtime;

    public Dtm(DtmRuntime runtime)
    {
      this.runtime = runtime;
    }

    public string DtmId { get; set; }

    /// <summary>The frame application; null when the DTM runs without one.</summary>
    public IGarderaFrame Frame { get; set; }

    public string GetDtmID()
    {
      return DtmId;
    }

    public IGarderaFrame GetGarderaFrame()
    {
      return Frame;
    }
  }
}
