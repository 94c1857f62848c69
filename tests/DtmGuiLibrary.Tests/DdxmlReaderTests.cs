/*
 * Tests the device description reader and the design information built on it, using
 * Data/Device.xml, Data/Combination.xml and the module files it names. DDXML_Object is read
 * directly for parameter lists, groups, pictures and datatype resolution. DirectDesignInformation
 * is queried by handle, 1 to 25 in file order, or by unique id for access, scaling, labels in the
 * set language, properties and datatype descriptors. Handle fails the test when an id is unknown,
 * and Find returns the parameter with a given id or null.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using DDXML_V39;
using JaldeMex.DtmGuiLibrary;
using Xunit;

namespace DtmGuiLibrary.Tests
{
  /// <summary>
  /// The device description reader (DDXML_Object) and DirectDesignInformation on Data/Device.xml and
  /// Data/Combination.xml.
  /// </summary>
  public class DdxmlReaderTests
  {

    private static DirectDesignInformation Design(string culture)
    {
      DirectDesignInformation design = new DirectDesignInformation(Ui.Data("Device.xml"));
      // The language is set by the culture's LCID, which decides which labels and descriptions
      // come back.
      design.SetLanguage(new CultureInfo(culture).LCID);
      return design;
    }

    private static int Handle(DirectDesignInformation design, string uniqueId)
    {
      int handle;
      Assert.Null(design.GetParameterHandle(uniqueId, out handle));
      return handle;
    }

    private static parameterEx Find(DDXML_Object xo, string uniqueId)
    {
      // List.Find returns null when no parameter has the id.
      return xo.allparam.Find(p => p.param.uniqueID == uniqueId);
    }

    [Fact]
    public void ReadsDeviceFileWithParametersGroupsAndPictures()
    {
      DDXML_Object xo = new DDXML_Object(Ui.Data("Device.xml"));
      Assert.Null(xo.error);
      // 25 parameters are kept in file order, from P_Speed to P_Bits.
      Assert.Equal(25, xo.allparam.Count);
      Assert.Equal("P_Speed", xo.allparam[0].param.uniqueID);
      Assert.Equal("P_Bits", xo.allparam[24].param.uniqueID);
      ParameterGroupListElement groups = Assert.Single(xo.parameterGroupListList);
      // The group list shares its body object with the parameters; the same instance is checked,
      // not an equal one.
      Assert.Same(xo.allparam[0].body, groups.body);
      Assert.Equal(new[] { "G_Main", "G_Types" }, Array.ConvertAll(groups.rootGroups, g => g.uniqueID));
      Assert.Equal(new[] { "device.png" }, xo.ObjectTree.Pictures);
    }

    [Fact]
    public void UnknownRootLeavesErrorSet()
    {
      string path = Path.GetTempFileName();
      File.WriteAllText(path, "<deviceList xmlns=\"http://www.jaldemex.com\"/>");
      DDXML_Object xo = new DDXML_Object(path);
      // The temp file is deleted right after construction, so everything checked below must
      // already have been read.
      File.Delete(path);
      Assert.Null(xo.ObjectTree.ddxml);
      Assert.Contains("No valid DDXML file", xo.error);
      Assert.Empty(xo.allparam);
    }

    [Fact]
    public void ReadsCombinationFileAndItsModules()
    {
      DDXML_Object xo = new DDXML_Object(Ui.Data("Combination.xml"));
      Assert.Null(xo.error);
      DdxmlTree assembly = Assert.Single(xo.ObjectTree.Assembly);
      // Module names are resolved to full paths in the data folder; IoBase holds ModuleA, then
      // ModuleD.
      Assert.Equal(Ui.Data("ModuleA.xml"), assembly.IoBase[0].FullName);
      Assert.Equal("ModuleD.xml", assembly.IoBase[1].Name);
      // The extension belongs to the assembly: read once, not once per IO-Base module.
      Assert.Equal("ModuleC.xml", Assert.Single(assembly.Extension).Name);
      Assert.Equal("ModuleB.xml", Assert.Single(assembly.Communication).Name);
      // Parameters follow the modules: IO-Base (A, D), then extension (C), then communication (B),
      // each in its own order.
      Assert.Equal(new[] { "P_ModuleA_1", "P_ModuleA_2", "P_ModuleD_1", "P_ModuleC_1", "P_ModuleC_2", "P_ModuleB_1", "P_ModuleB_2" },
        xo.allparam.ConvertAll(p => p.param.uniqueID).ToArray());
    }

    [Fact]
    public void DatatypesOfEachModuleAreFoundWhicheverWasAskedFirst()
    {
      DirectDesignInformation design = new DirectDesignInformation(Ui.Data("Combination.xml"));
      DatatypeDescriptor dd;
      // Module A is asked first and module C second; C's struct member must still resolve to BOOL
      // at bit offset 1.
      Assert.Null(design.GetParameterComplexDatatype(Handle(design, "P_ModuleA_1"), out dd));
      Assert.Equal("UINT", dd.datatypeID);
      // A member of a struct of module C.
      Assert.Null(design.GetParameterComplexDatatype(Handle(design, "P_ModuleC_2"), out dd));
      Assert.Equal("BOOL", dd.datatypeID);
      Assert.Equal(1, dd.MemberRefBitOffset);
    }

    [Fact]
    public void ResolvesIecTypeAndVarTypeThroughTheFunctionType()
    {
      DDXML_Object xo = new DDXML_Object(Ui.Data("Device.xml"));
      parameterEx speed = Find(xo, "P_Speed");
      // A null result means the var type and the datatype xml were found and written into the
      // parameterEx.
      Assert.Null(xo.GetParameterDatatypeVartype(speed));
      Assert.Equal("configVars", speed.varType);
      Assert.Contains("type=\"VT_UI2\" iecType=\"UINT\" bitPosition=\"0\" bitLength=\"16\"", speed.xmlDatatype);

      parameterEx counter = Find(xo, "P_Counter");
      Assert.Null(xo.GetParameterDatatypeVartype(counter));
      Assert.Equal("outputVars", counter.varType);
      Assert.Contains("type=\"VT_UI4\" iecType=\"UDINT\"", counter.xmlDatatype);

      // A struct member through memberRef; the members before it are handed back.
      varDeclaration vardec;
      VarDeclarationTree before;
      // before receives the members declared ahead of Alarm in its struct, here only Enabled,
      // which is why Alarm sits at bit offset 1.
      Assert.Equal("BOOL", xo.GetSimpleDataTypeVarType(Find(xo, "P_Alarm"), out vardec, out before));
      Assert.Equal("T_Flags_Alarm", vardec.uniqueID);
      Assert.Equal("T_Flags_Enabled", Assert.Single(before.varsList).uniqueID);

      // The whole struct has no simple type: the BITSTRING fallback.
      parameterEx flags = Find(xo, "P_Flags");
      Assert.Null(xo.GetParameterDatatypeVartype(flags));
      Assert.Equal("inputVars", flags.varType);
      Assert.Contains("<Array iecType=\"BITSTRING\"", flags.xmlDatatype);
    }

    [Fact]
    public void DatatypeXmlDoesNotDependOnQueryOrder()
    {
      DirectDesignInformation design = Design("en-US");
      int handle = Handle(design, "P_Temp");
      DatatypeDescriptor dd;
      Assert.Null(design.GetParameterComplexDatatype(handle, out dd));
      string xml;
      // The descriptor query runs first on purpose: the xml asked for afterwards must still carry
      // REAL.
      design.GetParameterDatatype(handle, out xml);
      Assert.Contains("iecType=\"REAL\"", xml);
    }

    [Fact]
    public void AnswersHandlesAccessMultiplierAndOffset()
    {
      DirectDesignInformation design = Design("en-US");
      int[] handles = design.GetParameterHandleList();
      Assert.Equal(25, handles.Length);
      // Handles run from 1 to 25 in file order, so handle 9 maps to P_SpeedMax and back.
      Assert.Equal(1, handles[0]);
      Assert.Equal(25, handles[24]);
      string text;
      design.GetUniqueId(9, out text);
      Assert.Equal("P_SpeedMax", text);
      Assert.Equal(9, Handle(design, "P_SpeedMax"));
      int none;
      Assert.NotNull(design.GetParameterHandle("P_Missing", out none));

      // Access comes back as the file's text: readWrite, read or noAccess.
      design.GetAccess(1, out text);
      Assert.Equal("readWrite", text);
      design.GetAccess(Handle(design, "P_Temp"), out text);
      Assert.Equal("read", text);
      design.GetAccess(Handle(design, "P_Service"), out text);
      Assert.Equal("noAccess", text);

      // P_Speed's scaling, 0.5 and 10, is what turns raw 1500 into the shown 760 in DataCoreTests.
      Assert.Null(design.GetMultiplier(1, out text));
      Assert.Equal("0.5", text);
      Assert.Null(design.GetOffset(1, out text));
      Assert.Equal("10", text);
      // A parameter without a multiplier gives a Warning rather than an error, together with a
      // null text.
      Assert.Equal(ErrorItem.Level.Warning, design.GetMultiplier(2, out text).ErrorLevel);
      Assert.Null(text);
    }

    [Fact]
    public void LabelsAndDescriptionsFollowTheLanguage()
    {
      DirectDesignInformation design = Design("en-US");
      string text;
      design.GetLabel(1, out text);
      Assert.Equal("Speed", text);
      design.GetDescription(1, out text);
      Assert.Equal("Motor speed set point", text);

      // SetLanguage returns true and switches the labels and descriptions of the same handle to
      // German.
      Assert.True(design.SetLanguage(new CultureInfo("de-DE").LCID));
      Assert.Equal(new CultureInfo("de-DE").LCID, design.GetLanguage());
      design.GetLabel(1, out text);
      Assert.Equal("Drehzahl", text);
      design.GetDescription(1, out text);
      Assert.Equal("Solldrehzahl des Motors", text);
    }

    [Fact]
    public void LabelFallsBackToThePrimaryLanguageThenToEnglish()
    {
      // de-AT has no labels of its own, so the primary language de gives Drehzahl.
      DirectDesignInformation design = Design("de-AT");
      string text;
      design.GetLabel(1, out text);
      Assert.Equal("Drehzahl", text);
      // P_Name has only an en-US label.
      design.GetLabel(Handle(design, "P_Name"), out text);
      Assert.Equal("Device name", text);

      // P_Enable lists de-DE first; with no French label en-US wins over the first one.
      design.SetLanguage(new CultureInfo("fr-FR").LCID);
      design.GetLabel(Handle(design, "P_Enable"), out text);
      Assert.Equal("Enable", text);
    }

    [Fact]
    public void PropertiesComeFromTheFileOrFromTheReferencedParameter()
    {
      DirectDesignInformation design = Design("en-US");
      string[] names;
      Assert.Null(design.GetPropertyList(1, out names));
      // Property names come in file order; number_max_value is not among them.
      Assert.Equal(new[] { "default_value", "lowLimit", "highLimit", "step", "Unit", "unitScaling" }, names);
      string value;
      Assert.Null(design.GetPropertyValue(1, ParameterProperty.lowLimit, out value));
      Assert.Equal("0", value);
      Assert.Null(design.GetPropertyValue(1, ParameterProperty.Unit, out value));
      Assert.Equal("rpm", value);
      // highLimit names P_SpeedMax by parameterIDRef: its default value is taken.
      Assert.Null(design.GetPropertyValue(1, ParameterProperty.highLimit, out value));
      Assert.Equal("2800", value);
      // A property the parameter does not have gives a Warning and a null value.
      Assert.Equal(ErrorItem.Level.Warning, design.GetPropertyValue(1, ParameterProperty.number_max_value, out value).ErrorLevel);
      Assert.Null(value);
    }

    [Fact]
    public void DescribesSimpleEnumAndStructDatatypes()
    {
      DirectDesignInformation design = Design("de-DE");
      string text;
      Assert.Null(design.GetParameterVarType(Handle(design, "P_Counter"), out text));
      Assert.Equal("outputVars", text);

      DatatypeDescriptor dd;
      bool isSimple;
      int name = Handle(design, "P_Name");
      Assert.Null(design.GetParameterComplexDatatype(name, out dd));
      Assert.IsType<DatatypeDescriptorSimple>(dd);
      Assert.Equal("STRING", dd.datatypeID);
      // A STRING of 16 bytes is 128 bits.
      Assert.Equal(128, dd.BitSize);
      design.GetDatatypeSimplified(name, out text, out isSimple);
      Assert.Equal("STRING", text);
      Assert.True(isSimple);

      Assert.Null(design.GetParameterComplexDatatype(Handle(design, "P_Mode"), out dd));
      Assert.IsType<DatatypeDescriptorEnum>(dd);
      Assert.Equal("USINT", dd.datatypeID);
      StringBuilder sb = new StringBuilder();
      // Enum labels come in the set language: with de-DE, value 1 is Automatik.
      dd.XmlDatatypeDescription(sb, null);
      Assert.Contains("<EnumValue value=\"1\" label=\"Automatik\"/>", sb.ToString());

      int flags = Handle(design, "P_Flags");
      Assert.Null(design.GetParameterComplexDatatype(flags, out dd));
      DatatypeDescriptorStruct dts = Assert.IsType<DatatypeDescriptorStruct>(dd);
      Assert.Equal("T_Flags", dts.datatypeID);
      Assert.Equal(new[] { "Enabled", "Alarm", "Pattern" }, dts.varName);
      // Enabled (1 bit), Alarm (1 bit) and Pattern (6 bits) fill the 8 bits of T_Flags.
      Assert.Equal(8, dts.BitSize);
      // A member's label is looked up through the struct descriptor and the member name.
      Assert.Null(design.GetLabel(dts, "Enabled", out text));
      Assert.Equal("Aktiv", text);
      design.GetDatatypeSimplified(flags, out text, out isSimple);
      Assert.Equal("STRUCT [T_Flags]", text);
      Assert.False(isSimple);
    }

    [Fact]
    public void NestedComplexDatatypeIsTakenFromTheCache()
    {
      DirectDesignInformation design = Design("en-US");
      int flags = Handle(design, "P_Flags");
      DatatypeDescriptor first;
      DatatypeDescriptor second;
      Assert.Null(design.GetNestedComplexDatatype(flags, "T_Flags", out first));
      Assert.Null(design.GetNestedComplexDatatype(flags, "T_Flags", out second));
      // The second call returns the cached descriptor instance.
      Assert.Same(first, second);
      // An id the file does not define is reported.
      Assert.NotNull(design.GetNestedComplexDatatype(flags, "T_Missing", out second));
      Assert.Null(second);
    }

    [Fact]
    public void StructMemberCarriesItsBitOffset()
    {
      DirectDesignInformation design = Design("en-US");
      DatatypeDescriptor dd;
      Assert.Null(design.GetParameterComplexDatatype(Handle(design, "P_Alarm"), out dd));
      Assert.Equal("BOOL", dd.datatypeID);
      Assert.Equal(1, dd.MemberRefBitOffset);
      Assert.Null(design.GetParameterComplexDatatype(Handle(design, "P_Pattern"), out dd));
      Assert.Equal("BITSTRING", dd.datatypeID);
      Assert.Equal(6, dd.BitSize);
      Assert.Equal(2, dd.MemberRefBitOffset);

      // A member of the enum type that P_Mode has: each parameter keeps its own offset.
      string file = Path.GetTempFileName();
      // The copy makes the Pattern member refer to T_Mode, the type P_Mode has, so both parameters
      // resolve through one datatype.
      File.WriteAllText(file, File.ReadAllText(Ui.Data("Device.xml")).Replace("Muster</label>\n            <BITSTRING/>", "Muster</label>\n            <dataTypeIDRef uniqueIDRef=\"T_Mode\"/>"));
      try
      {
        design = new DirectDesignInformation(file);
        Assert.Null(design.GetParameterComplexDatatype(Handle(design, "P_Pattern"), out dd));
        DatatypeDescriptor mode;
        Assert.Null(design.GetParameterComplexDatatype(Handle(design, "P_Mode"), out mode));
        // V_Mode follows V_Speed, V_Name and V_Enable: 16 + 128 + 1 bits.
        Assert.Equal(145, mode.MemberRefBitOffset);
        // dd was fetched before P_Mode and must still read 2: resolving P_Mode must not change the
        // offset of the descriptor already handed out for P_Pattern.
        Assert.Equal(2, dd.MemberRefBitOffset);
      }
      finally
      {
        // Deleting in finally removes the temp file even when an assertion fails.
        File.Delete(file);
      }
    }

    [Fact]
    public void GroupsListTheirChildGroupsAndParameters()
    {
      DirectDesignInformation design = Design("de-DE");
      string[] list;
      // null asks for the root groups.
      design.GetParametergroupList(null, out list);
      Assert.Equal(new[] { "G_Main", "G_Types" }, list);
      design.GetParametergroupList("G_Main", out list);
      Assert.Equal(new[] { "G_Status" }, list);
      design.GetParametergroupList("G_Status", out list);
      Assert.Empty(list);
      design.GetParameterList("G_Status", out list);
      // G_Status has no child groups but five parameters, listed in file order.
      Assert.Equal(new[] { "P_Temp", "P_Flags", "P_Alarm", "P_Pattern", "P_Counter" }, list);

      string text;
      design.GetLabel("G_Status", out text);
      Assert.Equal("Zustand", text);
      design.GetKindOfAccess("G_Status", out text);
      Assert.Equal("read", text);
      // An unknown group id returns an error.
      Assert.NotNull(design.GetLabel("G_Missing", out text));
    }
  }
}
