/*
 * Tests the parameter data layer end to end. Each test builds a DtmRuntime over Data/Device.xml,
 * wraps it in a DtmFormControl on the UI thread, reaches parameters through Ui.Parameter, and then
 * drives ParameterData with text, raw values and data-set updates. Entered text goes through
 * CheckUserInput or SetControlString, is scaled and checked against type and limits, and stays in
 * the DataManager's changed list until ApplyChanges writes it to the data set. The expected
 * numbers rest on the file's defaults, such as P_Speed 1500 with multiplier 0.5 and offset 10,
 * P_Sint -12, P_Enable true and an all-zero P_Flags.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using JaldeMex.DtmGuiLibrary;
using StandInHost;
using Xunit;

namespace DtmGuiLibrary.Tests
{
  /// <summary>
  /// The parameter data core: DataManagement of a DtmFormControl on the stand-in DTM runtime over
  /// Data/Device.xml, and the typed values behind its ParameterData.
  /// </summary>
  public class DataCoreTests
  {
    /// <summary>Records the handles the form control asks its controls to redraw.</summary>
    private class RedrawRecorder : Control, IDtmControl
    {
      /// <summary>
      /// Every handle passed to either UpdateValue overload is appended, duplicates included, so
      /// the tests compare its Distinct view.
      /// </summary>
      public readonly List<int> Handles = new List<int>();
      /// <summary>
      /// The other members only report success or give fixed answers; only the handle overloads
      /// record anything.
      /// </summary>
      public bool UpdateValue() { return true; }
      public void UpdateValue(int parameterHandle) { Handles.Add(parameterHandle); }
      public void UpdateValue(int[] parameterHandles) { Handles.AddRange(parameterHandles); }
      public void UpdateLanguage() { }
      public DtmFormControl ParentFormControl { get { return null; } }
      public ControlState GetControlState() { return ControlState.IdOk; }
      public Control GetControl() { return this; }
    }

    /// <summary>Runs the body on the UI thread with a form control as the host makes it (en-US numbers).</summary>
    private static void WithData(Action<DtmRuntime, DtmFormControl> body)
    {
      Ui.Run(() =>
      {
        // The caller's culture is saved so the finally block can restore it even when an assertion
        // in the body throws. With en-US, texts such as 0.5 and -39.75 parse with a dot.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
        try
        {
          DtmRuntime runtime = new DtmRuntime(Ui.Data("Device.xml"));
          // The using block disposes the form control after the body, so every test starts from a
          // fresh runtime and a fresh control.
          using (DtmFormControl control = new DtmFormControl(runtime))
          {
            body(runtime, control);
          }
        }
        finally
        {
          Thread.CurrentThread.CurrentCulture = culture;
        }
      });
    }

    private static string Message(ErrorItem error)
    {
      // A null error means success; mapping it to a null message lets one Assert.Equal check both
      // a success and a specific message.
      return error == null ? null : error.Message;
    }

    [Fact]
    public void ParameterDataHoldsTheTypedValueOfEveryIecType()
    {
      // Pairs of unique id and the IEC type name that each value interface's class name must end
      // with. These 23 ids leave out P_SpeedMax and P_Service of the file's 25.
      string[,] expected =
      {
        { "P_Speed", "UINT" }, { "P_Temp", "REAL" }, { "P_Name", "STRING" }, { "P_Enable", "BOOL" },
        { "P_Mode", "USINT" }, { "P_Flags", "Struct" }, { "P_Alarm", "BOOL" }, { "P_Pattern", "BITSTRING" },
        { "P_Counter", "UDINT" }, { "P_Sint", "SINT" }, { "P_Int", "INT" }, { "P_Dint", "DINT" },
        { "P_Lint", "LINT" }, { "P_Usint", "USINT" }, { "P_Ulint", "ULINT" }, { "P_Lreal", "LREAL" },
        { "P_Byte", "BYTE" }, { "P_Word", "WORD" }, { "P_Dword", "DWORD" }, { "P_Lword", "LWORD" },
        { "P_Char", "CHAR" }, { "P_Wstring", "WSTRING" }, { "P_Bits", "BITSTRING" },
      };
      WithData((runtime, control) =>
      {
        for (int i = 0; i < expected.GetLength(0); i++)
        {
          ParameterData pd = Ui.Parameter(control, expected[i, 0]);
          Assert.Equal(ParameterDataState.ParameterDataOk, pd.ParameterDataState);
          // The type is matched only as a suffix after an underscore, so whatever comes before it
          // in the class name is not checked.
          Assert.EndsWith("_" + expected[i, 1], pd.GetRawInterface().GetType().Name);
          // The value read through ParameterData must equal what the runtime holds in its data set
          // for the same handle.
          Assert.Equal(runtime.GetDataSetValue(pd.ParameterHandle), pd.GetRawValue());
        }
        ParameterData byHandle;
        // Handle 1 is P_Speed, the file's first parameter: lookup by handle must return the same
        // instance as lookup by id, and an unknown id returns an error with a null out value.
        Assert.Null(control.DataManager.GetParameterData(1, out byHandle));
        Assert.Same(Ui.Parameter(control, "P_Speed"), byHandle);
        ParameterData missing;
        Assert.NotNull(control.DataManager.GetParameterData("P_Missing", out missing));
        Assert.Null(missing);

        // Array and derived types get their value classes from the factory; no more is built for them.
        ParameterDataValue value;
        // Only the absence of an error and the class of the returned value are checked for the
        // array and derived descriptors.
        Assert.Null(ParameterValueFactory.GetParameterValueObject(new DatatypeDescriptorArray("T_A", "INT", 0, 3), out value, byHandle));
        Assert.IsType<ValueComplex_Array>(value);
        Assert.Null(ParameterValueFactory.GetParameterValueObject(new DatatypeDescriptorDerived("T_D"), out value, byHandle));
        Assert.IsType<ValueComplex_Derived>(value);
      });
    }

    [Fact]
    public void ControlStringIsScaledAndUserTextIsChecked()
    {
      WithData((runtime, control) =>
      {
        // raw 1500 * multiplier 0.5 + offset 10
        ParameterData speed = Ui.Parameter(control, "P_Speed");
        Assert.Equal("760", speed.GetControlString());
        // The text goes back through the scaling: (1400 - 10) / 0.5 = 2780 as the raw UINT.
        Assert.Null(speed.SetControlString("1400"));
        Assert.Equal((ushort)2780, speed.GetRawValue());
        Assert.Equal("1400", speed.GetControlString());
        // The last value stays 760 because nothing has been applied to the data set yet.
        Assert.Equal("760", speed.GetLastValueString());
        // An empty field is refused and leaves the value.
        Assert.Equal(Localized.ThePassedStringIsNoNumber, Message(speed.SetControlString("")));
        // The refused empty text leaves the 2780 from the entry accepted before it.
        Assert.Equal((ushort)2780, speed.GetRawValue());
      });
    }

    [Fact]
    public void ChangedValuesAreTrackedAndApplied()
    {
      WithData((runtime, control) =>
      {
        DataManagement dm = control.DataManager;
        ParameterData sint = Ui.Parameter(control, "P_Sint");
        ParameterData name = Ui.Parameter(control, "P_Name");
        Assert.Null(sint.SetControlString("5"));
        // Only sint is listed, because name has not been touched yet.
        Assert.Equal(new[] { sint }, dm.GetChangedParameterData());
        // Set back to the last value (as the reset of a field does), it leaves the list.
        Assert.Null(sint.SetControlString(sint.GetLastValueString()));
        // -12 is P_Sint's default from the file, which GetLastValueString gave back as text.
        Assert.Equal((sbyte)-12, sint.GetRawValue());
        Assert.Empty(dm.GetChangedParameterData());

        Assert.Null(sint.SetControlString("7"));
        dm.ResetChangedParameterData();
        // After the reset the list starts empty, so only the two entries that follow are applied.
        Assert.Empty(dm.GetChangedParameterData());

        Assert.Null(sint.SetControlString("5"));
        Assert.Null(name.SetControlString("Pump 2"));
        bool applied;
        Assert.Null(dm.ApplyChanges(new List<ParameterData>(dm.GetChangedParameterData()), out applied));
        Assert.True(applied);
        Assert.Empty(dm.GetChangedParameterData());
        Assert.Equal((sbyte)5, runtime.GetDataSetValue(sint.ParameterHandle));
        Assert.Equal("Pump 2", runtime.GetDataSetValue(name.ParameterHandle));
        // ApplyChanges writes the data set only: the device value for the same handle is still the
        // file's -12.
        Assert.Equal((sbyte)-12, runtime.GetDeviceValue(sint.ParameterHandle));

        // 101 is above the high limit 100: kept as changed, but the apply is refused.
        Assert.Null(sint.SetControlString("101"));
        // 101 fits SINT, so the text is accepted without an error and only marked OutOfRange,
        // unlike 128, which fails the type check.
        Assert.Equal(ValueState.OutOfRange, sint.ValueState);
        ErrorItem error = dm.ApplyChanges(new List<ParameterData>(dm.GetChangedParameterData()), out applied);
        Assert.False(applied);
        Assert.Contains(Localized.SomeParameterValuesAreOutOfRange, error.Message);
        Assert.Contains(Localized.TheValueIsGreaterThanTheHighLimit, error.Message);
        // The refused apply leaves the data set at the 5 applied before.
        Assert.Equal((sbyte)5, runtime.GetDataSetValue(sint.ParameterHandle));
      });
    }

    [Fact]
    public void ACorrectedEntryAfterARefusedOneIsValidAndTracked()
    {
      WithData((runtime, control) =>
      {
        // WORD, LWORD and STRING each take the text on their own path.
        foreach (string[] entry in new[] { new[] { "P_Word", "65536", "5" }, new[] { "P_Lword", "18446744073709551616", "5" }, new[] { "P_Name", "Pump number 12345", "Pump 5" } })
        {
          ParameterData pd = Ui.Parameter(control, entry[0]);
          // A text that overflows the type or length is refused first. The valid text after it
          // must leave no trace of that refusal: the value ends Valid and is tracked as changed.
          Assert.NotNull(pd.SetControlString(entry[1]));
          Assert.Null(pd.SetControlString(entry[2]));
          Assert.Equal(ValueState.Valid, pd.ValueState);
          Assert.Contains(pd, control.DataManager.GetChangedParameterData());
        }
      });
    }

    [Fact]
    public void UpdateParameterRawValuesTakesNewValuesAndRedrawsTheChangedOnes()
    {
      WithData((runtime, control) =>
      {
        ParameterData sint = Ui.Parameter(control, "P_Sint");
        ParameterData text = Ui.Parameter(control, "P_Name");
        ParameterData dint = Ui.Parameter(control, "P_Dint");
        RedrawRecorder recorder = new RedrawRecorder();
        control.Controls.Add(recorder);
        // Only sint and text get new values in the runtime. dint keeps its value, so it is passed
        // in but not redrawn.
        runtime.SetParameterValue(sint.ParameterHandle, (sbyte)9);
        runtime.SetParameterValue(text.ParameterHandle, "Pump 3");
        int service = 10; // never loaded: not asked for

        Assert.Null(((IDtmFormControlEvents)control).UpdateParameterRawValues(
          new[] { sint.ParameterHandle, text.ParameterHandle, dint.ParameterHandle, service }));
        // Distinct removes repeated redraws of a handle; the order of first appearance must be
        // sint, then text.
        Assert.Equal(new[] { sint.ParameterHandle, text.ParameterHandle }, recorder.Handles.Distinct());
        Assert.Equal("9", sint.GetControlString());
        // A value taken over from the runtime also becomes the last value, so it is not counted as
        // a user change.
        Assert.Equal("9", sint.GetLastValueString());
        Assert.Equal("Pump 3", text.GetControlString());
        Assert.Empty(control.DataManager.GetChangedParameterData());
      });
    }

    [Fact]
    public void MembersOfABitPackedStructReadAndWriteTheirBits()
    {
      WithData((runtime, control) =>
      {
        ParameterData flags = Ui.Parameter(control, "P_Flags");
        IParameterData enabled, alarm, pattern, again;
        Assert.Null(flags.GetSubParameterData("Enabled", out enabled));
        Assert.Null(flags.GetSubParameterData("Alarm", out alarm));
        Assert.Null(flags.GetSubParameterData("Pattern", out pattern));
        Assert.Null(flags.GetSubParameterData("Alarm", out again));
        // A second request for the same member returns the cached object, not a new one.
        Assert.Same(alarm, again);
        Assert.Equal("Alarm", alarm.GetLabel());
        // The data set holds a zero byte for P_Flags at first, so every member reads False or 0.
        Assert.Equal("False", alarm.GetControlString());
        Assert.Equal("0", pattern.GetControlString());

        // Checked input of a member marks its struct as changed.
        bool changed;
        ValueState state;
        Assert.Null(alarm.CheckUserInput("true", out changed, out state));
        // The list holds P_Flags, the parent struct, rather than the Alarm member.
        Assert.Equal(new[] { flags }, control.DataManager.GetChangedParameterData());
        // Pattern has 6 bits and is held as one byte: 64 and a byte array do not fit.
        Assert.Equal("The text \"64\" does not fit into the datatype BITSTRING [6].", Message(pattern.SetControlString("64")));
        Assert.NotNull(((ParameterData)pattern).SetRawValue(new byte[] { 1 }, out changed));
        // The shown value is read back to show that neither refusal stored anything.
        Assert.Equal("0", pattern.GetControlString());

        // Alarm is bit 1; Pattern fills bits 2..7, its highest bit first.
        Assert.Null(alarm.SetControlString("true"));
        Assert.Null(pattern.SetControlString("5"));
        // Alarm true sets bit 1 (0x02). Pattern 5 is 000101 in six bits, written from bit 2 upward
        // with its highest bit first, so bits 5 and 7 are set (0x20 + 0x80). Together they give
        // 0xA2.
        Assert.Equal(new byte[] { 0xA2 }, flags.GetRawValue());
        Assert.Equal(new[] { flags }, control.DataManager.GetChangedParameterData());
        // Member writes change only the struct's local image; the data set keeps 0 until
        // ApplyChanges writes 0xA2.
        Assert.Equal(new byte[] { 0 }, runtime.GetDataSetValue(flags.ParameterHandle));
        bool applied;
        Assert.Null(control.DataManager.ApplyChanges(new List<ParameterData>(control.DataManager.GetChangedParameterData()), out applied));
        Assert.Equal(new byte[] { 0xA2 }, runtime.GetDataSetValue(flags.ParameterHandle));

        // A new image from the data set reaches the members.
        runtime.SetParameterValue(flags.ParameterHandle, new byte[] { 0x07 });
        Assert.Null(((IDtmFormControlEvents)control).UpdateParameterRawValues(new[] { flags.ParameterHandle }));
        Assert.Equal("True", enabled.GetControlString());
        Assert.Equal("True", alarm.GetControlString());
        // 0x07 sets bits 0 to 2: Enabled and Alarm read True, and bit 2 is the highest of
        // Pattern's six bits, so Pattern reads 32.
        Assert.Equal("32", pattern.GetControlString());

        IParameterData none;
        // A member name the struct does not have returns an error.
        Assert.NotNull(flags.GetSubParameterData("Missing", out none));
      });
    }

    [Fact]
    public void MembersFollowEachNewImageOfTheirStruct()
    {
      WithData((runtime, control) =>
      {
        ParameterData flags = Ui.Parameter(control, "P_Flags");
        IParameterData alarm;
        Assert.Null(flags.GetSubParameterData("Alarm", out alarm));
        runtime.SetParameterValue(flags.ParameterHandle, new byte[] { 0x02 });
        Assert.Null(((IDtmFormControlEvents)control).UpdateParameterRawValues(new[] { flags.ParameterHandle }));
        // The cached member must follow every new image: 0x02 sets only bit 1 (Alarm), and 0x00
        // clears it again.
        Assert.Equal("True", alarm.GetControlString());
        runtime.SetParameterValue(flags.ParameterHandle, new byte[] { 0x00 });
        Assert.Null(((IDtmFormControlEvents)control).UpdateParameterRawValues(new[] { flags.ParameterHandle }));
        Assert.Equal("False", alarm.GetControlString());
      });
    }

    [Fact]
    public void SimulationGivesEachTypeItsDefaultValueFromTheFile()
    {
      // No UI thread or form control is needed here; the same design object is passed for all
      // three constructor arguments.
      DirectDesignInformation design = new DirectDesignInformation(Ui.Data("Device.xml"));
      ParameterValueSimulation simulation = new ParameterValueSimulation(design, design, design);
      // Bit strings and the bit-packed struct come back as zeroed byte arrays sized to their bits:
      // 8 and 6 bits take one byte, and 12 bits take two.
      Dictionary<string, object> expected = new Dictionary<string, object>
      {
        { "P_Speed", (ushort)1500 }, { "P_Temp", 20.5f }, { "P_Name", "Pump 1" }, { "P_Enable", true },
        { "P_Mode", (byte)1 }, { "P_Flags", new byte[1] }, { "P_Alarm", false }, { "P_Pattern", new byte[1] },
        { "P_SpeedMax", (ushort)2800 }, { "P_Service", (ushort)0 }, { "P_Counter", 4000000000u },
        { "P_Sint", (sbyte)-12 }, { "P_Int", (short)-1234 }, { "P_Dint", -123456 }, { "P_Lint", -1234567890123L },
        { "P_Usint", (byte)200 }, { "P_Ulint", 18000000000000000000UL }, { "P_Lreal", 3.14159265358979 },
        { "P_Byte", (byte)0x1F }, { "P_Word", (ushort)0xBEEF }, { "P_Dword", 0xDEADBEEFu },
        { "P_Lword", 0x0123456789ABCDEFUL }, { "P_Char", (sbyte)'A' }, { "P_Wstring", "Grüße" }, { "P_Bits", new byte[2] },
      };
      foreach (KeyValuePair<string, object> item in expected)
      {
        int handle;
        Assert.Null(design.GetParameterHandle(item.Key, out handle));
        object value;
        Assert.Null(simulation.GetParameterValue(handle, out value));
        // Assert.Equal compares arrays element by element, so new byte[1] matches any one-byte
        // zero array.
        Assert.Equal(item.Value, value);
      }
    }

    /// <summary>Text that does not fit its type is refused with the message; the value stays.</summary>
    [Theory]
    [InlineData("P_Sint", "128", "The value 128 is greater than the maximum value of the datatype SINT (127).")]
    [InlineData("P_Usint", "-1", "The value -1 is smaller than the minimum value of the datatype USINT (0).")]
    [InlineData("P_Int", "-32769", "The value -32769 is smaller than the minimum value of the datatype INT (-32768).")]
    [InlineData("P_Counter", "4294967296", "The value 4294967296 is greater than the maximum value of the datatype UDINT (4294967295).")]
    [InlineData("P_Speed", "9", "The value -2 is smaller than the minimum value of the datatype UINT (0).")]
    [InlineData("P_Lint", "9223372036854775808", "The value 9223372036854775808 is greater than the maximum value of the datatype LINT (9223372036854775807).")]
    [InlineData("P_Ulint", "-1", "The value -1 is smaller than the minimum value of the datatype ULINT (0).")]
    [InlineData("P_Sint", "1.5", "The value 1.5 causes a loss of precision for the datatype SINT.")]
    [InlineData("P_Dint", "0.0005", "The value 0.5 causes a loss of precision for the datatype DINT.")]
    [InlineData("P_Lint", "2.5", "The value 2.5 causes a loss of precision for the datatype LINT.")]
    [InlineData("P_Temp", "0.123456789", "The value 0.123456789 causes a loss of precision for the datatype REAL.")]
    [InlineData("P_Temp", "0.1234567890123456", "The value 0.1234567890123456 causes a loss of precision for the datatype REAL.")]
    [InlineData("P_Ulint", "many", "The text is not a number.")]
    [InlineData("P_Byte", "256", "The value 256 is greater than the maximum value of the datatype BYTE (255).")]
    [InlineData("P_Word", "65536", "The value 65536 is greater than the maximum value of the datatype WORD (65535).")]
    [InlineData("P_Dword", "-1", "The value -1 is smaller than the minimum value of the datatype DWORD (0).")]
    [InlineData("P_Lword", "18446744073709551616", "The value 18446744073709551616 is greater than the maximum value of the datatype LWORD (18446744073709551615).")]
    [InlineData("P_Lword", "1.5", "The value 1.5 causes a loss of precision for the datatype LWORD.")]
    [InlineData("P_Word", "1.5", "The text is not an integer.")]
    [InlineData("P_Bits", "4096", "The text \"4096\" does not fit into the datatype BITSTRING [12].")]
    [InlineData("P_Bits", "-1", "The passed value is inappropriate to the datatype of the parameter value.")]
    [InlineData("P_Name", "Pump number 12345", "The text \"Pump number 12345\" is too long for the datatype STRING (16 bytes).")]
    [InlineData("P_Wstring", "Grüße an!", "The text \"Grüße an!\" is too long for the datatype WSTRING (8 bytes).")]
    [InlineData("P_Char", "AB", "Exactly one character is allowed.")]
    [InlineData("P_Char", "é", "The text \"é\" does not fit into the datatype CHAR.")]
    [InlineData("P_Enable", "yes", "The passed value is inappropriate to the datatype of the parameter value.")]
    public void TextThatDoesNotFitTheTypeIsRefused(string uniqueId, string text, string message)
    {
      WithData((runtime, control) =>
      {
        ParameterData pd = Ui.Parameter(control, uniqueId);
        string shown = pd.GetControlString();
        bool changed;
        ValueState state;
        // The message reports the value after scaling back. For P_Speed, (9 - 10) / 0.5 = -2 is
        // below UINT's 0. For P_Dint, 0.0005 becomes raw 0.5, which no integer type can hold.
        Assert.Equal(message, Message(pd.CheckUserInput(text, out changed, out state)));
        // CheckUserInput and SetControlString must refuse the same text with the same message.
        Assert.Equal(message, Message(pd.SetControlString(text)));
        // Nothing is stored or tracked: the shown text is unchanged and the changed list stays
        // empty.
        Assert.Equal(shown, pd.GetControlString());
        Assert.Empty(control.DataManager.GetChangedParameterData());
      });
    }

    /// <summary>Text that fits is stored as the raw value and shown back the same way.</summary>
    [Theory]
    [InlineData("P_Dint", "-1.5", -1500)]
    [InlineData("P_Temp", "-39.75", -39.75f)]
    [InlineData("P_Lreal", "0.1", 0.1)]
    [InlineData("P_Lint", "-9223372036854775808", long.MinValue)]
    [InlineData("P_Ulint", "18446744073709551615", ulong.MaxValue)]
    [InlineData("P_Word", "65535", (ushort)65535)]
    [InlineData("P_Lword", "18446744073709551615", ulong.MaxValue)]
    [InlineData("P_Char", "z", (sbyte)'z')]
    [InlineData("P_Char", "", (sbyte)0)]
    [InlineData("P_Wstring", "Grüße!!!", "Grüße!!!")]
    public void TextThatFitsIsStoredAndShownBack(string uniqueId, string text, object raw)
    {
      WithData((runtime, control) =>
      {
        ParameterData pd = Ui.Parameter(control, uniqueId);
        // P_Dint shows a thousandth of its raw value, so -1.5 is stored as -1500. An empty CHAR
        // text is stored as 0.
        Assert.Null(pd.SetControlString(text));
        Assert.Equal(raw, pd.GetRawValue());
        // The text comes back exactly as typed, so values such as 0.1 in LREAL and -39.75 in REAL
        // survive the round trip.
        Assert.Equal(text, pd.GetControlString());
        Assert.Equal(ValueState.Valid, pd.ValueState);
        // Each value differs from the file's default, so the parameter is the only changed entry.
        Assert.Equal(new[] { pd }, control.DataManager.GetChangedParameterData());
      });
    }

    [Theory]
    [InlineData("1", true)]
    [InlineData("0", false)]
    [InlineData("False", false)]
    [InlineData("true", true)]
    public void BoolTakesDigitsAndWords(string text, bool value)
    {
      WithData((runtime, control) =>
      {
        ParameterData enable = Ui.Parameter(control, "P_Enable");
        Assert.Null(enable.SetControlString(text));
        Assert.Equal(value, enable.GetRawValue());
        Assert.Equal(value, enable.GetBoolValueInterface().GetValueBool());
        // P_Enable starts true, so only the false cases end up in the changed list.
        Assert.Equal(!value, control.DataManager.GetChangedParameterData().Contains(enable));
      });
    }

    [Fact]
    public void BitStringIsTakenAsANumberOfItsBits()
    {
      WithData((runtime, control) =>
      {
        ParameterData bits = Ui.Parameter(control, "P_Bits");
        Assert.Null(bits.SetControlString("4095"));
        // 4095 fills all 12 bits and is stored low byte first: 0xFF, then 0x0F for the top four
        // bits.
        Assert.Equal(new byte[] { 0xFF, 0x0F }, bits.GetRawValue());
        Assert.Equal("4095", bits.GetControlString());
        Assert.Equal(new[] { bits }, control.DataManager.GetChangedParameterData());
        // Typing the applied value again counts as unchanged.
        bool changed;
        ValueState state;
        // The data set still holds the zero image, so typing 0 matches the applied value: changed
        // is false and the parameter leaves the list.
        Assert.Null(bits.CheckUserInput("0", out changed, out state));
        Assert.False(changed);
        Assert.Empty(control.DataManager.GetChangedParameterData());
      });
    }

    /// <summary>The limits give OutOfRange and the tooltip reason, not an error.</summary>
    [Theory]
    [InlineData("P_Sint", "-101", ValueState.OutOfRange, "The value is smaller than the low limit.")]
    [InlineData("P_Sint", "100", ValueState.Valid, null)]
    [InlineData("P_Speed", "1411", ValueState.OutOfRange, "The value is greater than the high limit.")]
    [InlineData("P_Temp", "-40.5", ValueState.OutOfRange, "The value is smaller than the low limit.")]
    [InlineData("P_Temp", "125.5", ValueState.Valid, null)]
    [InlineData("P_Int", "32767", ValueState.Valid, null)]
    [InlineData("P_Ulint", "0", ValueState.Valid, null)]
    public void LimitsMarkTheValueOutOfRange(string uniqueId, string text, ValueState expected, string reason)
    {
      WithData((runtime, control) =>
      {
        ParameterData pd = Ui.Parameter(control, uniqueId);
        bool changed;
        ValueState state;
        // Limits are checked after scaling back. P_Speed 1411 is raw 2802, just past the high
        // limit 2800 that P_Speed takes from P_SpeedMax, while 1400 (raw 2780) passed in the
        // earlier test.
        Assert.Null(pd.CheckUserInput(text, out changed, out state));
        Assert.Equal(expected, state);
        // Every text here differs from the current value, so changed is true even when the state
        // is OutOfRange.
        Assert.True(changed);
        if (reason != null)
        {
          // The reason goes to the tooltip only; the check itself returned no error.
          Assert.Equal(reason, pd.ToolTipInfo.Text);
        }
      });
    }

    [Fact]
    public void SixtyFourBitIntegersReadAndWriteAsBool()
    {
      WithData((runtime, control) =>
      {
        // Both defaults are non-zero (-1234567890123 and 18000000000000000000), so they read as
        // true, and writing false stores 0.
        foreach (string id in new[] { "P_Lint", "P_Ulint" })
        {
          ParameterData pd = Ui.Parameter(control, id);
          IBoolValue value = pd.GetBoolValueInterface();
          Assert.True(value.GetValueBool());
          Assert.Null(value.SetValueBool(false));
          Assert.False(value.GetValueBool());
          Assert.Equal("0", pd.GetControlString());
          bool changed;
          ValueState state;
          Assert.Null(value.CheckUserInputBool(true, out changed, out state));
          Assert.Equal(ValueState.Valid, state);
        }
      });
    }
  }
}
