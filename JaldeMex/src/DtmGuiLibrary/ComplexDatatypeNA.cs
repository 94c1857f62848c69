/*
 * Implements IComplexDatatype so an object of this type can be used wherever that interface is
 * expected. Each of its four methods throws a general Exception instead of returning an ErrorItem
 * or filling its out parameters, so a caller that reaches it must catch the exception rather than
 * test a returned error.
 */
using System;



namespace JaldeMex.DtmGuiLibrary
{
  class ComplexDatatypeNA : IComplexDatatype
  {
    public ErrorItem GetParameterComplexDatatype(int parameterHandle, out DatatypeDescriptor datatypeDescriptor)
    {
      throw new Exception("The method or operation is not implemented");
    }

    public ErrorItem GetNestedComplexDatatype(int parameterHandle, string datatypeID, out DatatypeDescriptor datatypeDescriptor)
    {
      throw new Exception("The method or operation is not implemented");
    }

    public ErrorItem GetDatatypeSimplified(int parameterHandle, out string datatype, out bool isSimple)
    {
      throw new Exception("The method or operation is not implemented");
    }

    public ErrorItem GetLabel(JaldeMex.DtmGuiLibrary.DatatypeDescriptorStruct dts, string elementName, out string label)
    {
      throw new Exception("The method or operation is not implemented");
    }
  }
}
