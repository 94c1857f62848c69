/*
 * Tests the Modbus TCP editor controls built on StdDtmFormControl, each run against a DtmRuntime
 * loaded from the editor's device description with two child devices on its channel. WithEditor
 * creates the editor, makes it the runtime's user interface and docks it into a form. It then runs
 * DtmInitBeforeReturn and sets the Planning Engineer level before showing the form and running the
 * test. User actions are simulated by invoking protected On... handlers through reflection.
 * Results are read back from list views, text fields, the channel, the runtime's data set and
 * errors, the container's messages and GlobalDataManager.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using JaldeMex.DtmGuiLibrary;
using ModbusCommDTM;
using StandInHost;
using ToolLib;
using Xunit;

namespace DtmGuiLibrary.Tests
{
  /// <summary>
  /// The Modbus TCP editors, created as the example does it: the stand-in DTM on the editor's own
  /// device description, two child devices on its channel, the editor in a shown form.
  /// </summary>
  public class ModbusTests
  {
    /// <summary>
    /// setup runs after the child devices exist but before the editor is created, so it can change
    /// parameters the editor reads while building, such as the scan range tab flag. The first child
    /// has one connection and the second none, giving the connection rows "Device 1|1" and "Device
    /// 2|0". DtmInitBeforeReturn runs once the editor is in the form and before it is shown.
    /// </summary>
    private static void WithEditor<T>(Func<DtmRuntime, T> create, Action<DtmRuntime, T> test, Action<DtmRuntime> setup = null) where T : StdDtmFormControl
    {
      Ui.Run(() =>
      {
        DtmRuntime runtime = new DtmRuntime(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DD Files", "ModbusCommDTM.xml"));
        runtime.Dtm.Channel.AddChildDevice("Child1", "Device 1", "192.168.1.10").ConnectionCount = 1;
        runtime.Dtm.Channel.AddChildDevice("Child2", "Device 2", "192.168.1.11");
        if (setup != null)
        {
          setup(runtime);
        }
        using (Form form = new Form())
        using (T editor = create(runtime))
        {
          runtime.UserInterface = editor;
          editor.Dock = DockStyle.Fill;
          form.Controls.Add(editor);
          editor.DtmInitBeforeReturn();
          editor.SetUserLevel("Planning Engineer");
          form.Show();
          test(runtime, editor);
        }
      });
    }

    private static void WithModbusTCP(Action<DtmRuntime, ModbusTCP> test, Action<DtmRuntime> setup = null)
    {
      WithEditor(runtime => new ModbusTCP(runtime), test, setup);
    }

    /// <summary>The rows of the list on a page, each as its cells joined by "|".</summary>
    private static string[] Rows(Control control, string listName)
    {
      // A ListView item's first subitem is the item's own text, so a row whose address and name
      // are A and N reads "A|N".
      return Ui.Find<ListView>(control, listName).Items.Cast<ListViewItem>()
        .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();
    }

    /// <summary>Raises a control's event as Windows Forms does, through its protected On... method.</summary>
    private static void Raise(Control control, string onMethod, EventArgs e)
    {
      // Looks up the non-public instance overload that takes exactly the argument's runtime type.
      // If the control has no such method, GetMethod returns null and the call throws.
      control.GetType().GetMethod(onMethod, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null)
        .Invoke(control, new object[] { e });
    }

    /// <summary>The user edits the address in a row of the address table; the list takes the text unless cancelled.</summary>
    private static void EditAddress(Control editor, int row, string address)
    {
      // Raising AfterLabelEdit lets the editor record the change or set CancelEdit. Only an
      // accepted edit is written to the item, as a ListView does after the event.
      ListView list = Ui.Find<ListView>(editor, "listViewAddresses");
      LabelEditEventArgs e = new LabelEditEventArgs(row, address);
      Raise(list, "OnAfterLabelEdit", e);
      if (!e.CancelEdit)
      {
        list.Items[row].Text = address;
      }
    }

    /// <summary>Ctrl and the keys held down on the tab control, then let go.</summary>
    private static void Press(ModbusTCP editor, params Keys[] keys)
    {
      // Sends key-down for Ctrl alone, then each key with Control held, then the key-ups in
      // reverse order, and finally releases Ctrl. The editor therefore sees a chord such as
      // Ctrl+A, P.
      TabControl tabControl = Ui.Find<TabControl>(editor, "tabControl");
      Raise(tabControl, "OnKeyDown", new KeyEventArgs(Keys.ControlKey | Keys.Control));
      foreach (Keys key in keys)
      {
        Raise(tabControl, "OnKeyDown", new KeyEventArgs(key | Keys.Control));
      }
      foreach (Keys key in keys.Reverse())
      {
        Raise(tabControl, "OnKeyUp", new KeyEventArgs(key | Keys.Control));
      }
      Raise(tabControl, "OnKeyUp", new KeyEventArgs(Keys.ControlKey));
    }

    private static string[] Tabs(ModbusTCP editor)
    {
      return Ui.Find<TabControl>(editor, "tabControl").TabPages.Cast<TabPage>().Select(t => t.Text).ToArray();
    }

    private static string HelpTopic(StdDtmFormControl editor)
    {
      // The help field is declared on StdDtmFormControl, so it is looked up on that type rather
      // than on the editor's own type.
      return (string)typeof(StdDtmFormControl).GetField("_helpParameter", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
    }

    private static object DataSetValue(DtmRuntime runtime, DtmFormControl editor, string uniqueId)
    {
      // Reads the value held in the runtime's data set rather than the control's text; the
      // parameter found under uniqueId supplies the handle.
      return runtime.GetDataSetValue(Ui.Parameter(editor, uniqueId).ParameterHandle);
    }

    private static TextBox Field(Control editor, string name)
    {
      // The editable text box inside a DtmTextfield, found by the child's name.
      return Ui.Find<TextBox>(Ui.Find<DtmTextfield>(editor, name), "txtValue");
    }

    // Job 1
    [Fact]
    public void OpensWithItsTabsTheDtmVersionAndTheHelpTopicOfTheSelectedTab()
    {
      // On open the editor shows four tabs, the DTM version, an empty specific line, the default
      // timeout, and one row per child device in both lists. The help topic is the first tab's and
      // changes when the third tab is selected.
      WithModbusTCP((runtime, editor) =>
      {
        Assert.Equal(new[] { "Configuration", "Runtime", "Address table", "Scan range" }, Tabs(editor));
        Assert.Equal("Modbus TCP Communication DTM", editor.labelDeviceNameAndType.Text);
        Assert.Equal(runtime.Dtm.Version, editor.labelDeviceDescription.Text);
        Assert.Equal("", editor.labelDtmSpecificLine.Text);
        Assert.Equal("1000", Field(editor, "dtmTextfieldTimeout").Text);
        Assert.Equal(new[] { "192.168.1.10|Device 1", "192.168.1.11|Device 2" }, Rows(editor, "listViewAddresses"));
        Assert.Equal(new[] { "Device 1|1", "Device 2|0" }, Rows(editor, "listViewConnections"));
        Assert.Equal("MBTCPDTM_D-SG-0028378.htm", HelpTopic(editor));
        Ui.Find<TabControl>(editor, "tabControl").SelectedIndex = 2;
        Assert.Equal("MBTCPDTM_D-SG-0027466.htm", HelpTopic(editor));
      });
    }

    [Fact]
    public void ScanRangeTabIsHiddenOnlyWhenItsFlagIsFalse()
    {
      // The setup clears the scan range flag before the editor is built, so the fourth tab is
      // absent.
      WithModbusTCP((runtime, editor) =>
      {
        Assert.Equal(new[] { "Configuration", "Runtime", "Address table" }, Tabs(editor));
      }, runtime =>
      {
        int handle;
        runtime.GetParameterHandle("P_FlagScanTab_ID", out handle);
        runtime.SetParameterValue(handle, false);
      });
    }

    [Fact]
    public void HelpTopicFollowsTheTabIndexAndStaysPastTheFourthTab()
    {
      // Selecting tabs from last to first gives each index its own topic. After Ctrl+A,P adds a
      // fifth tab, selecting that tab keeps the topic set for the fourth.
      WithModbusTCP((runtime, editor) =>
      {
        TabControl tabControl = Ui.Find<TabControl>(editor, "tabControl");
        string[] topics = { "MBTCPDTM_D-SG-0028378.htm", "MBTCPDTM_D-SG-0027465.htm", "MBTCPDTM_D-SG-0027466.htm", "MBTCPDTM_D-SG-0027467.htm" };
        for (int index = 3; index >= 0; index--)
        {
          tabControl.SelectedIndex = index;
          Assert.Equal(topics[index], HelpTopic(editor));
        }
        tabControl.SelectedIndex = 3;
        Press(editor, Keys.A, Keys.P);
        tabControl.SelectedIndex = 4;
        Assert.Equal(topics[3], HelpTopic(editor));
      });
    }

    // Job 2
    [Fact]
    public void ApplySendsTheEditedAddressesToTheChannelAndClearsThem()
    {
      // Apply starts disabled and is enabled by an address edit. Clicking it writes only the
      // edited row's address to the channel and leaves the other child as it was. It also empties
      // the page's changed entries and disables Apply again.
      WithModbusTCP((runtime, editor) =>
      {
        Button apply = Ui.Find<Button>(editor, "buttonApply");
        Assert.False(apply.Enabled);
        EditAddress(editor, 1, "192.168.1.21");
        Assert.True(apply.Enabled);

        apply.PerformClick();

        Assert.Equal("192.168.1.21", runtime.Dtm.Channel["Child2"].Address);
        Assert.Equal("192.168.1.10", runtime.Dtm.Channel["Child1"].Address);
        Assert.Empty(Ui.Find<PageAddressTable>(editor, "pageAddressTable1").GetChangedEntries());
        Assert.False(apply.Enabled);
      });
    }

    [Fact]
    public void AFailingBaseApplyLeavesTheChannelAndTheEditsAsTheyAre()
    {
      // Invalid timeout text, once validated, makes the base apply fail: ApplyChanges returns
      // false, an error is logged, and the address edit is not written. After a valid timeout, the
      // same pending edit is applied along with the timeout, so the edit survived the failed
      // apply.
      WithModbusTCP((runtime, editor) =>
      {
        DtmTextfield timeout = Ui.Find<DtmTextfield>(editor, "dtmTextfieldTimeout");
        Field(editor, "dtmTextfieldTimeout").Text = "abc";
        Raise(timeout, "OnValidating", new CancelEventArgs());
        EditAddress(editor, 0, "192.168.1.20");

        Assert.False(editor.ApplyChanges());
        Assert.Equal("192.168.1.10", runtime.Dtm.Channel["Child1"].Address);
        Assert.NotEmpty(runtime.Errors);

        Field(editor, "dtmTextfieldTimeout").Text = "2000";
        Raise(timeout, "OnValidating", new CancelEventArgs());
        Assert.True(editor.ApplyChanges());
        Assert.Equal("192.168.1.20", runtime.Dtm.Channel["Child1"].Address);
        Assert.Equal(2000, Convert.ToInt32(DataSetValue(runtime, editor, "P_Timeout_ID_Id")));
      });
    }

    // Job 3
    [Fact]
    public void Messages1066To1069FollowTheChannel()
    {
      // Message 1067 adds a child's rows, 1066 refreshes its address, 1068 removes its address row
      // and 1069 updates its connection count. The connection list keeps the Device 2 row. Neither
      // 1070 nor a 1069 carrying an int changes anything, so Device 1 still shows one connection.
      WithModbusTCP((runtime, editor) =>
      {
        ModbusChannel channel = runtime.Dtm.Channel;
        channel.AddChildDevice("Child3", "Device 3", "192.168.1.12");
        editor.IisFdtActiveX4_ActiveXMessage(1067, "Child3");
        channel["Child1"].Address = "192.168.1.30";
        editor.IisFdtActiveX4_ActiveXMessage(1066, "Child1");
        channel.RemoveChildDevice("Child2");
        editor.IisFdtActiveX4_ActiveXMessage(1068, "Child2");
        channel["Child3"].ConnectionCount = 4;
        editor.IisFdtActiveX4_ActiveXMessage((uint)1069, "Child3");
        channel["Child1"].ConnectionCount = 7;
        editor.IisFdtActiveX4_ActiveXMessage(1070, "Child1");
        editor.IisFdtActiveX4_ActiveXMessage(1069, 5);

        Assert.Equal(new[] { "192.168.1.30|Device 1", "192.168.1.12|Device 3" }, Rows(editor, "listViewAddresses"));
        Assert.Equal(new[] { "Device 1|1", "Device 2|0", "Device 3|4" }, Rows(editor, "listViewConnections"));
      });
    }

    [Fact]
    public void MessagesForAChildDeviceTheChannelDoesNotKnowChangeNoList()
    {
      // Ids the channel does not know leave both lists as they were, and the calls do not throw.
      WithModbusTCP((runtime, editor) =>
      {
        editor.IisFdtActiveX4_ActiveXMessage(1066, "Child9");
        editor.IisFdtActiveX4_ActiveXMessage(1069, "Child9");
        Assert.Equal(new[] { "192.168.1.10|Device 1", "192.168.1.11|Device 2" }, Rows(editor, "listViewAddresses"));
        Assert.Equal(new[] { "Device 1|1", "Device 2|0" }, Rows(editor, "listViewConnections"));
      });
    }

    [Fact]
    public void ValidationPageFollowsTheMessagesOnlyWhileItsTabIsShownAndReloadsWhenShown()
    {
      // The validation tab added by Ctrl+A,P lists two entries until it is selected, then reloads
      // to three including Child3. While it is shown, 1066 updates a row in place and 1068 removes
      // one.
      WithModbusTCP((runtime, editor) =>
      {
        runtime.Dtm.Channel.AddChildDevice("Child3", "Device 3", "192.168.1.12");
        editor.IisFdtActiveX4_ActiveXMessage(1067, "Child3");
        Press(editor, Keys.A, Keys.P);
        Assert.Equal(2, Rows(editor, "listViewEntries").Length);
        Ui.Find<TabControl>(editor, "tabControl").SelectedIndex = 4;
        Assert.Equal(3, Rows(editor, "listViewEntries").Length);

        runtime.Dtm.Channel["Child3"].Address = "192.168.1.13";
        editor.IisFdtActiveX4_ActiveXMessage(1066, "Child3");
        Assert.Equal("Child3|Device 3|192.168.1.13", Rows(editor, "listViewEntries")[2]);
        runtime.Dtm.Channel.RemoveChildDevice("Child1");
        editor.IisFdtActiveX4_ActiveXMessage(1068, "Child1");
        Assert.Equal(new[] { "Child2|Device 2|192.168.1.11", "Child3|Device 3|192.168.1.13" }, Rows(editor, "listViewEntries"));
      });
    }

    // Job 4
    [Fact]
    public void GoingOnlineRevertsTimeoutAndRetriesOnlyAndMakesTheConfigurationReadOnly()
    {
      // Going online puts the timeout and retry count back to their last applied values and leaves
      // the edited scan range start as it is. Both fields are read-only while online and editable
      // again offline.
      WithModbusTCP((runtime, editor) =>
      {
        Ui.Parameter(editor, "P_Timeout_ID_Id").SetControlString("2500");
        Ui.Parameter(editor, "P_RetryNb_ID_Id").SetControlString("5");
        Ui.Parameter(editor, "P_ScanRangeStart_ID_Id").SetControlString("192.168.1.5");

        ((IDtmFormControlEvents)editor).SetOnline(true);

        Assert.Equal("1000", Ui.Parameter(editor, "P_Timeout_ID_Id").GetControlString());
        Assert.Equal("3", Ui.Parameter(editor, "P_RetryNb_ID_Id").GetControlString());
        Assert.Equal("192.168.1.5", Ui.Parameter(editor, "P_ScanRangeStart_ID_Id").GetControlString());
        Assert.True(Field(editor, "dtmTextfieldTimeout").ReadOnly);
        Assert.True(Field(editor, "dtmTextfieldRetryNb").ReadOnly);

        ((IDtmFormControlEvents)editor).SetOnline(false);
        Assert.False(Field(editor, "dtmTextfieldTimeout").ReadOnly);
        Assert.False(Field(editor, "dtmTextfieldRetryNb").ReadOnly);
      });
    }

    [Fact]
    public void GoingOnlineAfterAnApplyPutsTheTimeoutBackToTheAppliedValue()
    {
      // The restored value is the applied 2500, not the default 1000 or the later unapplied 3000.
      WithModbusTCP((runtime, editor) =>
      {
        ParameterData timeout = Ui.Parameter(editor, "P_Timeout_ID_Id");
        timeout.SetControlString("2500");
        Assert.True(editor.ApplyChanges());
        timeout.SetControlString("3000");
        ((IDtmFormControlEvents)editor).SetOnline(true);
        Assert.Equal("2500", timeout.GetControlString());
        ((IDtmFormControlEvents)editor).SetOnline(false);
      });
    }

    // Job 5
    [Fact]
    public void CtrlALSwitchesAdvancedLoggingAndCtrlAPTheValidationTab()
    {
      // Each Ctrl+A,L toggles the debug flag in the data set, and each Ctrl+A,P toggles the
      // validation tab. Every toggle posts one message to the container, in order.
      WithModbusTCP((runtime, editor) =>
      {
        Press(editor, Keys.A, Keys.L);
        Assert.Equal(true, DataSetValue(runtime, editor, "P_FlagDebugMode_ID"));
        Press(editor, Keys.A, Keys.L);
        Assert.Equal(false, DataSetValue(runtime, editor, "P_FlagDebugMode_ID"));

        Press(editor, Keys.A, Keys.P);
        Assert.Equal("Channel validation", Tabs(editor).Last());
        Press(editor, Keys.A, Keys.P);
        Assert.Equal(4, Tabs(editor).Length);

        Assert.Equal(new[] { "Advanced logging has been activated", "Advanced logging has been deactivated", "ChannelTab has been activated", "ChannelTab has been deactivated" },
          runtime.Dtm.Container.Messages.Select(m => m[1]));
      });
    }

    [Fact]
    public void WithPrivateDialogsTheNoticeGoesToAMessageBox()
    {
      // With private dialogs enabled, the notice is a modal box instead of a container message. A
      // modal box would block Press, so a timer ticking every 50 ms counts and closes open modal
      // forms, which lets Press return. Exactly one box appears, and the flag is still switched
      // on.
      WithModbusTCP((runtime, editor) =>
      {
        int boxes = 0;
        using (Timer timer = new Timer())
        {
          timer.Interval = 50;
          timer.Tick += (sender, e) =>
          {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
              boxes++;
              box.Close();
            }
          };
          timer.Start();
          Press(editor, Keys.A, Keys.L);
        }
        Assert.Equal(1, boxes);
        Assert.Empty(runtime.Dtm.Container.Messages);
        Assert.Equal(true, DataSetValue(runtime, editor, "P_FlagDebugMode_ID"));
      }, runtime => runtime.Dtm.PrivateDialogEnabled = true);
    }

    // Job 6
    [Fact]
    public void AddressTableEditorAppliesEditsAndFollowsMessages1066To1068()
    {
      // The address table editor on its own: Apply writes the edit and clears the changed entries,
      // and messages 1067, 1066 and 1068 add, rename and remove rows.
      WithEditor(runtime => new ModbusTCPAddressTable(runtime), (runtime, editor) =>
      {
        ModbusChannel channel = runtime.Dtm.Channel;
        EditAddress(editor, 0, "192.168.1.20");
        Ui.Find<Button>(editor, "buttonApply").PerformClick();
        Assert.Equal("192.168.1.20", channel["Child1"].Address);
        Assert.Empty(Ui.Find<PageAddressTable>(editor, "pageAddressTable1").GetChangedEntries());

        channel.AddChildDevice("Child3", "Device 3", "192.168.1.12");
        editor.IisFdtActiveX4_ActiveXMessage(1067, "Child3");
        channel["Child3"].Name = "Device 3a";
        editor.IisFdtActiveX4_ActiveXMessage(1066, "Child3");
        channel.RemoveChildDevice("Child2");
        editor.IisFdtActiveX4_ActiveXMessage(1068, "Child2");
        Assert.Equal(new[] { "192.168.1.20|Device 1", "192.168.1.12|Device 3a" }, Rows(editor, "listViewAddresses"));
      });
    }

    // Job 7
    [Fact]
    public void DisposeRemovesTheEditorsEntriesFromGlobalDataManager()
    {
      // Counts entries in the shared GlobalDataManager relative to the count before the test.
      // Creating ModbusTCP adds six entries and ModbusTCPAddressTable four. GlobalDispose(true)
      // removes only the editor's six, and disposing the address table removes the rest, so each
      // editor removes just its own entries.
      Ui.Run(() =>
      {
        int before = GlobalDataManager.Data.Count;
        DtmRuntime runtime = new DtmRuntime(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DD Files", "ModbusCommDTM.xml"));
        ModbusTCP editor = new ModbusTCP(runtime);
        ModbusTCPAddressTable addressTable = new ModbusTCPAddressTable(runtime);
        Assert.Equal(before + 6 + 4, GlobalDataManager.Data.Count);

        Assert.True(editor.GlobalDispose(true));
        Assert.Equal(before + 4, GlobalDataManager.Data.Count);
        addressTable.Dispose();
        Assert.Equal(before, GlobalDataManager.Data.Count);
      });
    }
  }
}
