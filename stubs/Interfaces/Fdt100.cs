// Stand-in for the FDT 1.x interop assembly (namespace Jigfdt.Fdt100), which cannot be had here.
// Only the types that the library and the editor use are declared.
namespace Jigfdt.Fdt100
{
  /// <summary>The DTM object, as IRuntime.GetDtmInterface hands it out.</summary>
  public interface IDtm
  {
  }

  /// <summary>The frame application's callbacks for a DTM.</summary>
  public interface IDtmEvents
  {
    /// <summary>Hands an error or log text of the DTM with the given system tag to the frame.</summary>
    bool OnErrorMessage(string systemTag, string errorMessage);
  }
}
