// Stand-in for the FDT DTM template interop library (namespace ISFDTTEMPLATE4Lib), which cannot be had
// here. Only the members the Modbus TCP editor calls are declared.
namespace ISFDTTEMPLATE4Lib
{
  /// <summary>Direct parameter access of a DTM built on the template.</summary>
  public interface IisFdtParameterHandler4
  {
    /// <summary>Writes a value into the DTM's data set, the parameter given by its handle.</summary>
    void SetParameterValue(int parameterHandle, object value);
  }
}
