/*
 * Describes the datatypes of parameters and struct members and writes them out as XML. The
 * abstract base holds the datatype identifier and a memberRef bit offset. Subclasses for simple,
 * enumeration, struct, array and derived types each supply an IEC type name, a bit size and an
 * element body. XmlDatatypeDescription is the entry point; structs recurse into their members
 * through AppendDescription. Elementary sizes come from SimpleBitSize, and the other sizes are
 * built from it.
 */
using System;
using System.Globalization;
using System.Text;

namespace JaldeMex.DtmGuiLibrary
{
  /// <summary>
  /// Describes the datatype of a parameter or of a struct member, as read from the device
  /// description.
  /// </summary>
  public abstract class DatatypeDescriptor
  {
    /// <summary>The IEC type name of a simple type or an enumeration, else the datatype's uniqueID.</summary>
    public readonly string datatypeID;

    /// <summary>
    /// Read and written only through MemberRefBitOffset; Copy carries it over with every other
    /// field.
    /// </summary>
    private int memberRefBitOffset;

    protected DatatypeDescriptor(string datatypeID)
    {
      this.datatypeID = datatypeID;
    }

    public abstract string SimpleTypeName { get; }

    public abstract int BitSize { get; }

    /// <summary>Bit offset of the struct member that the parameter refers to (memberRef).</summary>
    public int MemberRefBitOffset
    {
      get { return memberRefBitOffset; }
      set { memberRefBitOffset = value; }
    }

    /// <summary>A copy of the descriptor, for a parameter that refers to a struct member.</summary>
    internal DatatypeDescriptor Copy()
    {
      // MemberwiseClone is shallow, so the copy shares array fields such as enum values or struct
      // members with the original. Only the copy's own scalar fields, like the memberRef offset,
      // can then be changed independently.
      return (DatatypeDescriptor)MemberwiseClone();
    }

    /// <summary>
    /// Appends the XML that describes the datatype: for a member its element, named name; with
    /// name null the element of the parameter inside a TypeInformation root.
    /// </summary>
    public void XmlDatatypeDescription(StringBuilder sb, string name)
    {
      // A null name marks the top-level parameter, which always gets the fixed name "parameter"
      // inside the root element.
      if (name == null)
      {
        sb.Append("<TypeInformation>");
        AppendDescription(sb, "parameter");
        sb.Append("</TypeInformation>");
      }
      else
      {
        AppendDescription(sb, name);
      }
    }

    protected internal abstract void AppendDescription(StringBuilder sb, string name);

    /// <summary>
    /// Attribute values are escaped. With close false the element is left open, and the caller must
    /// append its children and the matching end tag.
    /// </summary>
    protected void AppendStart(StringBuilder sb, string element, string name, bool close)
    {
      sb.Append('<').Append(element);
      sb.Append(" name=\"").Append(System.Security.SecurityElement.Escape(name)).Append('"');
      sb.Append(" iecType=\"").Append(System.Security.SecurityElement.Escape(SimpleTypeName)).Append('"');
      // The datatypeID attribute is left out when it equals iecType, as for a simple INT. It is
      // written for a struct whose uniqueID differs from "STRUCT".
      if (datatypeID != SimpleTypeName)
      {
        sb.Append(" datatypeID=\"").Append(System.Security.SecurityElement.Escape(datatypeID)).Append('"');
      }
      // For a struct this evaluates the member sizes recursively on every call.
      sb.Append(" bitLength=\"").Append(BitSize).Append('"');
      sb.Append(close ? "/>" : ">");
    }

    /// <summary>
    /// Bit size of an IEC elementary type. STRING counts size characters of 8 bits, WSTRING of
    /// 16 bits, BITSTRING size bits.
    /// </summary>
    internal static int SimpleBitSize(string iecType, string size)
    {
      int count;
      // If size is null or not numeric, TryParse leaves count at 0, so a STRING without a size
      // yields 0 bits. The fixed-size types ignore count.
      int.TryParse(size, NumberStyles.Integer, CultureInfo.InvariantCulture, out count);
      switch (iecType)
      {
        case "BOOL":
          return 1;
        case "BYTE":
        case "CHAR":
        case "SINT":
        case "USINT":
          return 8;
        case "INT":
        case "UINT":
        case "WORD":
          return 16;
        case "DINT":
        case "UDINT":
        case "DWORD":
        case "REAL":
          return 32;
        case "LINT":
        case "ULINT":
        case "LWORD":
        case "LREAL":
          return 64;
        case "STRING":
          // For example, size "10" gives 80 bits.
          return count * 8;
        case "WSTRING":
          return count * 16;
        case "BITSTRING":
          return count;
        default:
          // An unrecognised type name yields 0 bits.
          return 0;
      }
    }
  }

  public class DatatypeDescriptorSimple : DatatypeDescriptor
  {
    private int bitSize;

    public DatatypeDescriptorSimple(string iecType, string size)
      : base(iecType)
    {
      // Computed once here, so BitSize does not reparse the size.
      this.bitSize = SimpleBitSize(iecType, size);
    }

    public override string SimpleTypeName
    {
      get { return datatypeID; }
    }

    public override int BitSize
    {
      get { return bitSize; }
    }

    protected internal override void AppendDescription(StringBuilder sb, string name)
    {
      AppendStart(sb, "Simple", name, true);
    }
  }

  public class DatatypeDescriptorEnum : DatatypeDescriptor
  {
    private string simpleTypeName;
    private int bitSize;
    private readonly object[] values;
    private readonly string[] labels;
    private readonly string[] descriptions;

    public DatatypeDescriptorEnum(string baseType, object[] values, string[] labels, string[] descriptions, string simpleTypeName, string size)
      : base(baseType)
    {
      this.values = values;
      this.labels = labels;
      this.descriptions = descriptions;
      this.simpleTypeName = simpleTypeName;
      // The size follows the base type, for example 8 bits for USINT. The iecType written to XML
      // is the separately supplied simpleTypeName.
      this.bitSize = SimpleBitSize(baseType, size);
    }

    public override string SimpleTypeName
    {
      get { return simpleTypeName; }
    }

    public override int BitSize
    {
      get { return bitSize; }
    }

    protected internal override void AppendDescription(StringBuilder sb, string name)
    {
      AppendStart(sb, "Enum", name, false);
      // labels is indexed in step with values, so it needs at least as many entries. Values are
      // formatted with the invariant culture, and the descriptions are never written.
      for (int i = 0; i < values.Length; i++)
      {
        sb.Append("<EnumValue value=\"").Append(System.Security.SecurityElement.Escape(Convert.ToString(values[i], CultureInfo.InvariantCulture)))
          .Append("\" label=\"").Append(System.Security.SecurityElement.Escape(labels[i] ?? string.Empty)).Append("\"/>");
      }
      sb.Append("</Enum>");
    }
  }

  public class DatatypeDescriptorStruct : DatatypeDescriptor
  {
    public readonly string[] varName;
    public readonly DatatypeDescriptor[] varDeclaration;

    public DatatypeDescriptorStruct(string uniqueID, string[] varName, DatatypeDescriptor[] varDeclaration)
      : base(uniqueID)
    {
      this.varName = varName;
      this.varDeclaration = varDeclaration;
    }

    public override string SimpleTypeName
    {
      get { return "STRUCT"; }
    }

    /// <summary>The members are packed bit by bit, so the size is the sum of their sizes.</summary>
    public override int BitSize
    {
      // For example, members BOOL, INT and STRING of size 4 give 1 + 16 + 32 = 49 bits.
      get
      {
        int size = 0;
        foreach (DatatypeDescriptor member in varDeclaration)
        {
          size += member.BitSize;
        }
        return size;
      }
    }

    protected internal override void AppendDescription(StringBuilder sb, string name)
    {
      AppendStart(sb, "Struct", name, false);
      for (int i = 0; i < varDeclaration.Length; i++)
      {
        // varName runs in parallel with varDeclaration, and each member is written as a named
        // child element, recursing for nested structs.
        varDeclaration[i].AppendDescription(sb, varName[i]);
      }
      sb.Append("</Struct>");
    }
  }

  public class DatatypeDescriptorArray : DatatypeDescriptor
  {
    private string elementType;
    private long lowerLimit;
    private long upperLimit;

    public DatatypeDescriptorArray(string uniqueID, string elementType, long lowerLimit, long upperLimit)
      : base(uniqueID)
    {
      this.elementType = elementType;
      this.lowerLimit = lowerLimit;
      this.upperLimit = upperLimit;
    }

    public override string SimpleTypeName
    {
      get { return "ARRAY"; }
    }

    public override int BitSize
    {
      // The element count includes both limits, so 1..10 of INT gives 10 × 16 = 160 bits. Elements
      // are sized with a null size, so STRING elements count 0 bits.
      get { return (int)(upperLimit - lowerLimit + 1) * SimpleBitSize(elementType, null); }
    }

    protected internal override void AppendDescription(StringBuilder sb, string name)
    {
      AppendStart(sb, "Array", name, false);
      // The element type is described through a temporary simple descriptor named "element".
      new DatatypeDescriptorSimple(elementType, null).AppendDescription(sb, "element");
      sb.Append("</Array>");
    }
  }

  public class DatatypeDescriptorDerived : DatatypeDescriptor
  {
    public DatatypeDescriptorDerived(string uniqueID)
      : base(uniqueID)
    {
    }

    public override string SimpleTypeName
    {
      get { return "DERIVED"; }
    }

    public override int BitSize
    {
      // Derived types report 0 bits, so they add nothing to a struct's summed size.
      get { return 0; }
    }

    protected internal override void AppendDescription(StringBuilder sb, string name)
    {
      AppendStart(sb, "Derived", name, true);
    }
  }
}
