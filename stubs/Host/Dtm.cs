// Stand-in for the DTM object (the COM object of the device type manager), which cannot be had
// here. It is what IRuntime.GetDtmInterface hands out.
namespace StandInHost
{
  public class Dtm : Jigfdt.Fdt100.IDtm
  {
    private readonly DtmRuntime runtime;

    public Dtm(DtmRuntime runtime)
    {
      this.runtime = runtime;
    }

    public DtmRuntime Runtime
    {
      get { return runtime; }
    }
  }
}
