/*
 * Builds the object that holds a parameter's typed value from its datatype descriptor.
 * GetParameterValueObject picks a complex value class for array, derived and struct descriptors,
 * and sends enum and simple descriptors to MakeSimpleDataValue, which chooses a class by the
 * datatypeID name. The result comes back through the out parameter, and failures as an ErrorItem.
 */
using System;

namespace JaldeMex.DtmGuiLibrary
{
  public static class ParameterValueFactory
  {
    /// <summary>
    /// Type names must match exactly, including case. Any other name leaves pdv null and returns an
    /// error.
    /// </summary>
    private static ErrorItem MakeSimpleDataValue(string simpleType, ParameterData parameterData, out ParameterDataValue pdv)
    {
      ErrorItem errorItem = null;
      // The default branch never assigns pdv, so this line is what satisfies the out parameter on
      // that path.
      pdv = null;

      switch (simpleType)
      {
        case "SINT": pdv = new ValueSimple_SINT(parameterData); break;
        case "INT": pdv = new ValueSimple_INT(parameterData); break;
        case "DINT": pdv = new ValueSimple_DINT(parameterData); break;
        case "LINT": pdv = new ValueSimple_LINT(parameterData); break;
        case "USINT": pdv = new ValueSimple_USINT(parameterData); break;
        case "UINT": pdv = new ValueSimple_UINT(parameterData); break;
        case "UDINT": pdv = new ValueSimple_UDINT(parameterData); break;
        case "ULINT": pdv = new ValueSimple_ULINT(parameterData); break;
        case "WORD": pdv = new ValueSimple_WORD(parameterData); break;
        case "DWORD": pdv = new ValueSimple_DWORD(parameterData); break;
        case "LWORD": pdv = new ValueSimple_LWORD(parameterData); break;
        case "REAL": pdv = new ValueSimple_REAL(parameterData); break;
        case "LREAL": pdv = new ValueSimple_LREAL(parameterData); break;
        case "BYTE": pdv = new ValueSimple_BYTE(parameterData); break;
        case "BOOL": pdv = new ValueSimple_BOOL(parameterData); break;
        case "CHAR": pdv = new ValueSimple_CHAR(parameterData); break;
        case "STRING": pdv = new ValueSimple_STRING(parameterData); break;
        case "WSTRING": pdv = new ValueSimple_WSTRING(parameterData); break;
        case "BITSTRING": pdv = new ValueSimple_BITSTRING(parameterData); break;
        // The message names the rejected type, so "int" in lower case gives "Simple datatype: int
        // is not implemented".
        default: errorItem = new ErrorItem(String.Format("Simple datatype: {0} is not implemented", simpleType)); break;
      }
      return errorItem;
    }

    /// <summary>
    /// An unknown simple type returns its error. An unmatched descriptor class shows up only as a
    /// null parameterValue.
    /// </summary>
    public static ErrorItem GetParameterValueObject(DatatypeDescriptor dtd, out ParameterDataValue parameterValue, ParameterData parameterData)
    {
      ParameterDataValue v = null;
      ErrorItem errorItem = null;

      // The checks run in this order and the first matching descriptor class decides the value
      // class.
      if (dtd is DatatypeDescriptorArray)
      {
        v = new ValueComplex_Array(parameterData);
      }
      else if (dtd is DatatypeDescriptorDerived)
      {
        v = new ValueComplex_Derived(parameterData);
      }
      else if (dtd is DatatypeDescriptorEnum)
      {
        // Enumerations are built as the simple type named by their datatypeID.
        errorItem = MakeSimpleDataValue(dtd.datatypeID, parameterData, out v);
      }
      else if (dtd is DatatypeDescriptorSimple)
      {
        // The datatypeID picks the class here too, so a descriptor whose datatypeID is "DINT"
        // becomes a ValueSimple_DINT.
        errorItem = MakeSimpleDataValue(dtd.datatypeID, parameterData, out v);
      }
      else if (dtd is DatatypeDescriptorStruct)
      {
        v = new ValueComplex_Struct(parameterData);
      }

      // When no branch matched, both v and errorItem are still null, so callers must test
      // parameterValue as well as the returned error.
      parameterValue = v;

      return errorItem;
    }
  }
}
