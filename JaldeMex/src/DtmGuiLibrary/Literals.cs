namespace JaldeMex.DtmGuiLibrary
{
  /// <summary>
  /// This class contains internal literal variables.
  /// </summary>
  public static class Literals
  {
    /// <summary>Name of the DtmSubControl class.</summary>
    public const string DtmSubControl = "DtmSubControl";
    /// <summary>DtmSubControl ID.</summary>
    public const string DtmSubControl_ID = "DtmSubControl ID";
    /// <summary>Parameter ID of the device.</summary>
    public const string Parameter_ID_of_the_device = "Parameter ID of the device.";
    /// <summary>Parameter data</summary>
    public const string Parameter_Data = "Parameter Data";
    /// <summary>Error description.</summary>
    public const string Error_description = "Error description";
    /// <summary>radioButton.</summary>
    public const string radioButton = "radioButton";
    /// <summary>dscLabelComboBox.</summary>
    public const string dscLabelComboBox = "dscLabelComboBox";
    /// <summary>dscCheckBox.</summary>
    public const string dscCheckBox = "dscCheckBox";
    /// <summary>DotControl.</summary>
    public const string DotControl = "DotControl";
    /// <summary>FieldControl.</summary>
    public const string FieldControl = "FieldControl";
    /// <summary>UpdateValue.</summary>
    public const string UpdateValue = "UpdateValue";
    /// <summary>user32.dll.</summary>
    public const string user32_dll = "user32.dll";
    /// <summary>gdi32.dll.</summary>
    public const string gdi32_dll = "gdi32.dll";
    /// <summary>BOOL.</summary>
    public const string BOOL = "BOOL";
    /// <summary>Enum.</summary>
    public const string Enum = "Enum";
    /// <summary>read.</summary>
    public const string read = "read";
    /// <summary>readWrite.</summary>
    public const string readWrite = "readWrite";
    /// <summary>Write.</summary>
    public const string Write = "Write";
    /// <summary>noAccess.</summary>
    public const string noAccess = "noAccess";
    /// <summary>String 200.</summary>
    public const string Number_200 = "200";
    /// <summary>X.</summary>
    public const string X = "X";
    /// <summary>Hexspecifier "0x".</summary>
    public const string Hexspecifier = "0x";
    /// <summary>String (.</summary>
    public const string left_parenthesis = "(";
    /// <summary>String ).</summary>
    public const string right_parenthesis = ")";
    /// <summary>Blank.</summary>
    public const string blank = " ";
    /// <summary>Comma.</summary>
    public const string comma = ",";
    /// <summary>Colon.</summary>
    public const string colon = ":";
    /// <summary>Dot.</summary>
    public const string dot = ".";
  }
}
