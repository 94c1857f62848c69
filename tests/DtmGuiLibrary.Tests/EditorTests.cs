/*
 * Drives the DTM editor controls end to end on the UI thread. Each test builds an Editor: a
 * StdDtmFormControl over a DtmRuntime loaded from a device description, with bound DtmTextfields.
 * It then plays host calls through IDtmFormControlEvents and user actions through focus, text and
 * button clicks. It checks the visible controls and the runtime's data set and device values.
 * Background work is awaited with WaitFor, which pumps messages so posted results reach the UI
 * thread, and modal dialogs are handled by WhenShown, which must be armed before the action that
 * opens them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using JaldeMex.DtmGuiLibrary;
using StandInHost;
using Xunit;

namespace DtmGuiLibrary.Tests
{
  /// <summary>
  /// The editor jobs of StdDtmFormControl, DtmFormControl, DtmTextfield and the dialogs on the
  /// stand-in DTM runtime, called as the host and the user call them.
  /// </summary>
  public class EditorTests
  {
    // Handles in Data/Device.xml.
    private const int Speed = 1, Temp = 2, SpeedMax = 9, Service = 10, Sint = 12;

    /// <summary>
    /// A StdDtmFormControl in a shown window, with a DtmTextfield for each parameter in its
    /// application area, bound before it is added as a derived editor's designer code does.
    /// </summary>
    private sealed class Editor : IDisposable
    {
      /// <summary>
      /// The runtime the editor talks to; tests set device and data set values on it and read back
      /// errors, messages and CloseGui calls.
      /// </summary>
      public readonly DtmRuntime Runtime;
      public readonly StdDtmFormControl Gui;
      public readonly Form Form = new Form();

      /// <summary>
      /// Uses Data/Device.xml and a plain StdDtmFormControl, which covers most tests.
      /// </summary>
      public Editor(params string[] parameterIds) : this(Ui.Data("Device.xml"), r => new StdDtmFormControl(r), parameterIds) { }

      /// <summary>
      /// The create callback lets a test build a subclass such as HelpEditor or WatchedEditor and
      /// keep its own reference to it through the lambda's capture.
      /// </summary>
      public Editor(string deviceFile, Func<DtmRuntime, StdDtmFormControl> create, params string[] parameterIds)
      {
        Runtime = new DtmRuntime(deviceFile);
        // Set before the control exists, so any message box asked during construction and init is
        // answered with Cancel; tests change the answer where they need Yes or No.
        Runtime.MessageBoxAnswer = DialogResult.Cancel;
        Gui = create(Runtime);
        foreach (string id in parameterIds)
        {
          DtmTextfield field = new DtmTextfield();
          // The name is what Field(id) looks up in panel3.Controls, so it must equal the id.
          field.Name = id;
          // P_Speed is watched live: its field asks for a monitoring refresh time.
          if (id == "P_Speed")
          {
            // Set before ParameterId is assigned, so the refresh time is in place when the field
            // is bound; only P_Speed ends up in MonitoredHandles.
            field.MonitoringRefreshTime = TimeSpan.FromMilliseconds(500);
          }
          field.ParameterId = id;
          field.Dock = DockStyle.Top;
          // panel3 is the application area; tests read its Enabled flag to see whether the editor
          // is handed back to the user.
          Gui.panel3.Controls.Add(field);
        }
        Gui.Dock = DockStyle.Fill;
        Form.Size = new System.Drawing.Size(640, 480);
        Form.Controls.Add(Gui);
        // Showing the form creates the window handles; Focus in Type and the worker's posting to
        // the UI thread both need them.
        Form.Show();
        // Init reads every bound value, so the fields show their text as soon as the constructor
        // returns.
        Gui.DtmInitBeforeReturn();
        // Maintenance leaves panel3 and OK enabled, the starting point the user level test checks
        // before switching.
        Gui.SetUserLevel("Maintenance");
      }

      /// <summary>
      /// The same control seen through the interface the host calls, so host jobs read as host
      /// calls.
      /// </summary>
      public IDtmFormControlEvents Events
      {
        get { return Gui; }
      }

      public DtmTextfield Field(string id)
      {
        // Returns null if no field has that name, and the cast fails if the control is not a
        // DtmTextfield.
        return (DtmTextfield)Gui.panel3.Controls[id];
      }

      public string Shown(string id)
      {
        // The text the user sees, scaled and formatted, not the raw value.
        return Ui.Find<TextBox>(Field(id), "txtValue").Text;
      }

      /// <summary>The user types into the field and leaves it.</summary>
      public void Type(string id, string text)
      {
        // Focus first so the field treats the following text as user input; setting Text is
        // checked like a keystroke.
        TextBox box = Ui.Find<TextBox>(Field(id), "txtValue");
        box.Focus();
        box.Text = text;
        // Moving focus away makes the field lose focus, which commits the value; focusing the
        // Cancel button does not click it.
        Button("buttonCancel").Focus();
      }

      public Button Button(string name)
      {
        return Ui.Find<Button>(Gui, name);
      }

      public ToolStripItem Status(string name)
      {
        // Items are found by name; an unknown name gives null.
        return Ui.Find<StatusStrip>(Gui, "statusStrip1").Items[name];
      }

      public Control Decision
      {
        // Null until an upload and compare has created the decision control.
        get { return Gui.Controls["uploadAndCompareDecision"]; }
      }

      public string[] Compared()
      {
        // The first column of each row, which holds the parameter identifier.
        return Ui.Find<ListView>(Decision, "listView1").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
      }

      public void Dispose()
      {
        // Disposing the form disposes its child controls, the editor among them.
        Form.Dispose();
      }
    }

    /// <summary>
    /// Exposes the protected SetHelpFile so a test can give the editor a help file.
    /// </summary>
    private class HelpEditor : StdDtmFormControl
    {
      public HelpEditor(IRuntime runtime) : base(runtime) { }

      public void Help(string file)
      {
        SetHelpFile(file, HelpNavigator.TableOfContents, null);
      }
    }

    /// <summary>Notes the kind of thread the worker reports its activity from.</summary>
    private class WatchedEditor : StdDtmFormControl
    {
      public WatchedEditor(IRuntime runtime) : base(runtime) { }

      public bool? WorkerIsBackground;

      /// <summary>
      /// Runs the check before calling the base so the caller's thread is seen, not the thread the
      /// base may pass the call on to.
      /// </summary>
      public override void CommunicationActivityChanged(bool communicating)
      {
        // InvokeRequired is true only off the thread that owns the handle, so only a call from the
        // worker is recorded.
        if (InvokeRequired)
        {
          WorkerIsBackground = Thread.CurrentThread.IsBackground;
        }
        base.CommunicationActivityChanged(communicating);
      }
    }

    /// <summary>Counts the background functions started; each holds its worker for 100 ms.</summary>
    private class CountingControl : DtmFormControl
    {
      /// <summary>
      /// Constructed with a DtmRuntime of its own, so the worker can be driven without an Editor.
      /// </summary>
      public CountingControl(IRuntime runtime) : base(runtime) { }

      public int Started;

      public override void CommunicationActivityChanged(bool communicating)
      {
        if (communicating)
        {
          // Worker threads call this, so the count is raised atomically.
          Interlocked.Increment(ref Started);
          // Keeps the worker busy long enough that a second worker running at the same time would
          // also be counted.
          Thread.Sleep(100);
        }
      }
    }

    /// <summary>What the Properties window hands to a property editor: the control being edited.</summary>
    private sealed class EditContext : ITypeDescriptorContext
    {
      /// <summary>
      /// Container, PropertyDescriptor and every service are null, so the editor has only Instance
      /// to work from.
      /// </summary>
      public EditContext(object instance) { Instance = instance; }
      public object Instance { get; private set; }
      public IContainer Container { get { return null; } }
      public PropertyDescriptor PropertyDescriptor { get { return null; } }
      public bool OnComponentChanging() { return true; }
      public void OnComponentChanged() { }
      public object GetService(Type serviceType) { return null; }
    }

    /// <summary>Runs the UI thread's messages until done holds, at most 10 s.</summary>
    private static void WaitFor(Func<bool> done)
    {
      // The 10 s limit makes a hung worker fail the test instead of blocking it.
      Stopwatch watch = Stopwatch.StartNew();
      bool finished = false;
      while (!finished && watch.Elapsed < TimeSpan.FromSeconds(10))
      {
        // The sleep runs off the UI thread, giving the worker time without holding the message
        // loop.
        Thread.Sleep(20);
        // Checked before pumping: what the worker posted before it finished is then handled.
        Ui.Run(() =>
        {
          finished = done();
          Application.DoEvents();
        });
      }
      // Fails with "timed out" when done never held within 10 s.
      Assert.True(finished, "timed out");
    }

    /// <summary>Acts on the modal dialog of type T as soon as it is shown.</summary>
    private static void WhenShown<T>(Action<T> act) where T : Form
    {
      // A Forms timer ticks through the UI thread's messages, which the modal dialog's own loop
      // keeps pumping, so it fires while ShowDialog blocks the test.
      System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
      timer.Interval = 50;
      timer.Tick += (s, a) =>
      {
        // Polls every 50 ms until an open form of type T is visible; ticks before that do nothing.
        T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
        if (dialog != null && dialog.Visible)
        {
          // Disposed before acting so the same dialog is not handled twice.
          timer.Dispose();
          try
          {
            act(dialog);
          }
          finally
          {
            // Closing in finally ends the modal loop even when an assertion in act throws.
            dialog.Close();
          }
        }
      };
      timer.Start();
    }

    private static void ClickInfo(DtmTextfield field)
    {
      // The Info entry of the state icon's context menu, as the user opens it.
      field.Controls["picState"].ContextMenuStrip.Items["mnuInfo"].PerformClick();
    }

    #region Host jobs

    /// <summary>
    /// Speed shows 760 from a raw 1500 with multiplier 0.5 and offset 10: 1500 × 0.5 + 10 = 760.
    /// </summary>
    [Fact]
    public void InitBeforeReturnShowsEveryValueAndMonitorsHandlesWithRefreshTime()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Speed", "P_Temp"))
        {
          Assert.Equal(new[] { "Speed", "760", "rpm" }, new[] { "lblLabel", "txtValue", "lblUnit" }.Select(n => e.Field("P_Speed").Controls[n].Text));
          Assert.Equal("20.5", e.Shown("P_Temp"));
          // Only P_Speed was given a monitoring refresh time, so only its handle is monitored.
          Assert.Equal(new[] { Speed }, e.Runtime.MonitoredHandles);
          Assert.True(e.Gui.ReturnedFromInit);
        }
      });
    }

    [Fact]
    public void UserLevelObserverMakesTheEditorReadOnlyAndOkApplyKeepTheirState()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Speed"))
        {
          Assert.True(e.Gui.panel3.Enabled);
          Assert.True(e.Button("buttonOK").Enabled);
          // Apply stays off until a value differs from the data set.
          Assert.False(e.Button("buttonApply").Enabled);
          e.Type("P_Speed", "900");
          Assert.True(e.Button("buttonApply").Enabled);

          e.Gui.SetUserLevel("Observer");
          Assert.False(e.Gui.panel3.Enabled);
          Assert.False(e.Button("buttonOK").Enabled);
          // Observer turns OK and Apply off even with the typed change pending.
          Assert.False(e.Button("buttonApply").Enabled);
          e.Gui.SetUserLevel("Guest");
          Assert.False(e.Gui.UserLevelEnabled);

          e.Gui.SetUserLevel("Planning Engineer");
          Assert.True(e.Gui.panel3.Enabled);
          Assert.True(e.Button("buttonOK").Enabled);
          // The typed 900 is still pending, so Apply comes back enabled, not just OK.
          Assert.True(e.Button("buttonApply").Enabled);
        }
      });
    }

    [Fact]
    public void DtmStateShowsInTheStatusStripAndOnlineStartsUploadAndCompare()
    {
      Editor e = null;
      // Text and icon tag together; e is assigned inside the first Ui.Run and read by the lambda
      // later.
      Func<string> connection = () => e.Status("toolStripStatusLabelDTMConnection").Text + "/" + e.Status("toolStripStatusLabelDTMConnection").Image.Tag;
      try
      {
        Ui.Run(() =>
        {
          e = new Editor("P_Speed");
          Assert.Equal(Localized.Offline + "/Disconnected", connection());
          e.Events.SetDtmState(DtmState.Cetdsconnecting);
        });
        // The status strip updates after the call returns, so the test waits for it.
        WaitFor(() => connection() == Localized.GoingOnline + "/Connecting");
        Ui.Run(() =>
        {
          e.Events.SetDtmState(DtmState.Cetdsconnected);
          e.Events.SetOnline(true);
          Assert.True(e.Gui.IsOnline);
          // Disabled until the finished upload and compare reaches the UI thread.
          Assert.False(e.Gui.panel3.Enabled);
        });
        // Going online starts an upload and compare; the editor is handed back only once it has
        // finished.
        WaitFor(() => connection() == Localized.Online + "/Connected" && !e.Gui.IsInUploadAndCompare && e.Gui.panel3.Enabled);
        Ui.Run(() =>
        {
          Assert.Equal(Localized.DataSetDevice, e.Status("toolStripStatusLabelDataSource").Text);
          e.Events.SetDtmState(DtmState.Cetdsdisconnecting);
        });
        WaitFor(() => connection() == Localized.GoingOffline + "/Disconnecting");
        Ui.Run(() => e.Events.SetDtmState(DtmState.Cetdsdisconnected));
        // Offline, the data source label returns to the data set text.
        WaitFor(() => connection() == Localized.Offline + "/Disconnected" && e.Status("toolStripStatusLabelDataSource").Text == Localized.DataSet);
      }
      finally
      {
        Ui.Run(() => e.Dispose());
      }
    }

    [Fact]
    public void UploadAndCompareListsTheDifferencesAndKeepsTheChosenSide()
    {
      Editor e = null;
      try
      {
        Ui.Run(() =>
        {
          e = new Editor("P_Speed", "P_Temp", "P_Service", "P_SpeedMax");
          // The device differs from the data set for Speed, SpeedMax, Service and Temp, but only
          // two of them are listed.
          e.Runtime.SetDeviceValue(Speed, (ushort)1000);
          e.Runtime.SetDeviceValue(SpeedMax, (ushort)2000);
          e.Runtime.SetDeviceValue(Service, (ushort)7);
          e.Runtime.SetDeviceValue(Temp, 99f);
          e.Events.SetOnline(true);
        });
        WaitFor(() => !e.Gui.IsInUploadAndCompare);
        Ui.Run(() =>
        {
          // Neither the noAccess parameter nor the input variable is compared.
          Assert.True(e.Decision.Visible);
          Assert.Equal(new[] { "P_Speed", "P_SpeedMax" }, e.Compared());
          // The device's 1000 scales to 510 (1000 × 0.5 + 10) beside the data set's 760.
          Assert.Equal(new[] { "510", "760" }, Ui.Find<ListView>(e.Decision, "listView1").Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(2).Take(2).Select(s => s.Text));
          Assert.True(e.Gui.panel3.Enabled);

          // Taking the device side writes the device's raw values into the data set.
          Ui.Find<Button>(e.Decision, "buttonDevice").PerformClick();
          Assert.False(e.Decision.Visible);
          Assert.Equal((ushort)1000, e.Runtime.GetDataSetValue(Speed));
          Assert.Equal((ushort)2000, e.Runtime.GetDataSetValue(SpeedMax));
          // The host echoes what was written to the data set.
          e.Events.UpdateParameterRawValues(new[] { Speed, SpeedMax });
          // After the echo the field shows the device's value, 510.
          Assert.Equal("510", e.Shown("P_Speed"));

          e.Runtime.SetDeviceValue(Speed, (ushort)3000);
          e.Events.SetOnline(false);
          // Going offline and online again runs a new compare; SpeedMax now matches, so only Speed
          // is listed.
          e.Events.SetOnline(true);
        });
        WaitFor(() => !e.Gui.IsInUploadAndCompare);
        Ui.Run(() =>
        {
          Assert.Equal(new[] { "P_Speed" }, e.Compared());
          // Taking the database side writes the data set's 1000 to the device.
          Ui.Find<Button>(e.Decision, "buttonDatabase").PerformClick();
          Assert.False(e.Decision.Visible);
          Assert.Equal((ushort)1000, e.Runtime.GetDeviceValue(Speed));
        });
      }
      finally
      {
        Ui.Run(() => e.Dispose());
      }
    }

    [Fact]
    public void ApplyRefusesBadInputElseWritesTheDataSetAndDownloadsOnline()
    {
      Editor e = null;
      try
      {
        Ui.Run(() =>
        {
          e = new Editor("P_Speed", "P_Service", "P_Sint");
          // Keeps SetOnline from starting a compare, so Apply's download is the only worker job.
          e.Gui.PreventFromUploadAndCompare = true;
          e.Events.SetOnline(true);

          e.Type("P_Sint", "abc");
          // A value that cannot be parsed refuses the whole Apply and reports it to the host.
          Assert.False(e.Gui.ApplyChanges());
          Assert.Contains(Localized.SomeInputValuesOfDtmControlsAreNotInTheCorrectFormat, e.Runtime.Errors.Last());
          e.Type("P_Sint", "120");
          Assert.False(e.Gui.ApplyChanges());
          Assert.Contains(Localized.SomeParameterValuesAreOutOfRange, e.Runtime.Errors.Last());
          // Neither refused Apply reached the data set, which still holds -12.
          Assert.Equal((sbyte)-12, e.Runtime.GetDataSetValue(Sint));

          e.Type("P_Sint", "50");
          e.Type("P_Service", "5");
          e.Type("P_Speed", "900");
          e.Button("buttonApply").PerformClick();
          Assert.Equal((sbyte)50, e.Runtime.GetDataSetValue(Sint));
          Assert.Equal((ushort)5, e.Runtime.GetDataSetValue(Service));
          // 900 typed becomes raw (900 − 10) / 0.5 = 1780.
          Assert.Equal((ushort)1780, e.Runtime.GetDataSetValue(Speed));
          Assert.False(e.Button("buttonApply").Enabled);
          // Online, Apply starts a download, and the editor stays disabled until it ends.
          Assert.False(e.Gui.panel3.Enabled);
        });
        WaitFor(() => e.Gui.panel3.Enabled);
        Ui.Run(() =>
        {
          Assert.Equal((sbyte)50, e.Runtime.GetDeviceValue(Sint));
          Assert.Equal((ushort)1780, e.Runtime.GetDeviceValue(Speed));
          // Service reaches the data set but its device value stays 0.
          Assert.Equal((ushort)0, e.Runtime.GetDeviceValue(Service));
          Assert.Equal("900", e.Shown("P_Speed"));
          // After a successful Apply nothing is left as changed.
          Assert.Empty(e.Gui.DataManager.GetChangedParameterData());
        });
      }
      finally
      {
        Ui.Run(() => e.Dispose());
      }
    }

    [Fact]
    public void OkAppliesAndClosesCancelAsksBeforeDiscardingDisposeAsksToSave()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Sint"))
        {
          e.Type("P_Sint", "20");
          e.Runtime.MessageBoxAnswer = DialogResult.No;
          // Answering No keeps the editor open with its change.
          e.Button("buttonCancel").PerformClick();
          Assert.Equal(0, e.Runtime.CloseGuiCalls);
          Assert.Equal(Localized.DiscardChanges, e.Runtime.Messages.Last());
          e.Runtime.MessageBoxAnswer = DialogResult.Yes;
          e.Button("buttonCancel").PerformClick();
          // Answering Yes discards the change and asks the host to close.
          Assert.Equal(1, e.Runtime.CloseGuiCalls);
          Assert.Empty(e.Gui.DataManager.GetChangedParameterData());
          Assert.Equal((sbyte)-12, e.Runtime.GetDataSetValue(Sint));

          e.Type("P_Sint", "30");
          e.Button("buttonOK").PerformClick();
          // OK applies first, then closes.
          Assert.Equal(2, e.Runtime.CloseGuiCalls);
          Assert.Equal((sbyte)30, e.Runtime.GetDataSetValue(Sint));
          // Offline nothing goes to the device.
          Assert.Equal((sbyte)-12, e.Runtime.GetDeviceValue(Sint));

          e.Type("P_Sint", "40");
          e.Runtime.MessageBoxAnswer = DialogResult.Cancel;
          // Cancel on the save question refuses the dispose and keeps the control alive.
          Assert.False(e.Gui.GlobalDispose(true));
          Assert.Equal(Localized.SomeParametersAreChangedDoYouWantToSave, e.Runtime.Messages.Last());
          Assert.False(e.Gui.IsDisposed);
          e.Runtime.MessageBoxAnswer = DialogResult.Yes;
          // Yes saves the pending 40 and then disposes.
          Assert.True(e.Gui.GlobalDispose(true));
          Assert.True(e.Gui.IsDisposed);
          Assert.Equal((sbyte)40, e.Runtime.GetDataSetValue(Sint));
        }
      });
    }

    [Fact]
    public void UpdateParameterRawValuesRefreshesTheControlsWhoseValuesChanged()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Speed", "P_Sint"))
        {
          // Changes the data set behind the editor, as another view of the host would.
          e.Runtime.SetParameterValue(Speed, (ushort)40);
          e.Runtime.SetParameterValue(Sint, (sbyte)7);
          // Temp has no bound field here; its handle is passed anyway and the call still returns
          // null.
          Assert.Null(e.Events.UpdateParameterRawValues(new[] { Speed, Sint, Temp }));
          // The raw 40 shows as 40 × 0.5 + 10 = 30.
          Assert.Equal("30", e.Shown("P_Speed"));
          Assert.Equal("7", e.Shown("P_Sint"));
        }
      });
    }

    [Fact]
    public void SetLanguageSwitchesTheLabelsOfTheDeviceDescription()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Speed", "P_Temp"))
        {
          e.Gui.SetLanguage("de-DE");
          Assert.Equal("de-DE", GlobalData.ContainerCulture.Name);
          Assert.Equal("Drehzahl", e.Field("P_Speed").Controls["lblLabel"].Text);
          Assert.Equal("Temperatur", e.Field("P_Temp").Controls["lblLabel"].Text);
          Assert.Equal("Werte aus dem Datensatz", e.Status("toolStripStatusLabelDataSource").Text);
          Assert.Equal("Übernehmen", e.Button("buttonApply").Text);
          // The language can be given as an LCID string such as "1033" as well as a culture name.
          e.Gui.SetLanguage("1033");
          Assert.Equal("Speed", e.Field("P_Speed").Controls["lblLabel"].Text);
          Assert.Equal("Values from data set", e.Status("toolStripStatusLabelDataSource").Text);
          Assert.Equal("Apply", e.Button("buttonApply").Text);
          // The value's text is unchanged by the language switch.
          Assert.Equal("760", e.Shown("P_Speed"));
          // A neutral culture is kept as its specific culture.
          e.Gui.SetLanguage("de");
          Assert.Equal("de-DE", GlobalData.ContainerCulture.Name);
        }
      });
    }

    [Fact]
    public void LockPrivateDialogsHelpProgressAndActivityReachTheirControls()
    {
      Ui.Run(() =>
      {
        HelpEditor help = null;
        using (Editor e = new Editor(Ui.Data("Device.xml"), r => help = new HelpEditor(r), "P_Speed"))
        {
          e.Gui.DataSetIsLocked(true);
          // The lock flag is passed on to the runtime.
          Assert.True(e.Runtime.DataSetLocked);

          // The help button stays off until a help file is set.
          Assert.False(e.Button("buttonHelp").Enabled);
          help.Help("device.chm");
          Assert.True(e.Button("buttonHelp").Enabled);
          e.Gui.SetPrivateDialogsAllowed(false);
          Assert.False(e.Button("buttonHelp").Enabled);
          e.Gui.SetPrivateDialogsAllowed(true);
          Assert.True(e.Button("buttonHelp").Enabled);
          e.Gui.SetPrivateDialogsAllowed(false);
          // Instead of the info dialog, its text goes to the host.
          ClickInfo(e.Field("P_Speed"));
          // The info text starts with the identifier, unit and access of the parameter.
          Assert.StartsWith("ParameterId=P_Speed Unit=rpm Access=readWrite", e.Runtime.Errors.Last());

          // Progress 3 of 10 shows the bar with those values; passing false hides it.
          e.Gui.ProgressChanged(true, 0, 3, 10);
          ToolStripProgressBar bar = (ToolStripProgressBar)e.Status("toolStripProgressBar1");
          Assert.True(bar.Visible);
          Assert.Equal(3, bar.Value);
          Assert.Equal(10, bar.Maximum);
          e.Gui.ProgressChanged(false, 0, 0, 1);
          Assert.False(bar.Visible);
          // Activity shows an icon while communicating and clears it afterwards.
          e.Gui.CommunicationActivityChanged(true);
          Assert.NotNull(e.Status("toolStripStatusLabel2").Image);
          e.Gui.CommunicationActivityChanged(false);
          Assert.Null(e.Status("toolStripStatusLabel2").Image);
        }
      });
    }

    [Fact]
    public void AfterAnApplyTheDtmReportsTheAppliedValueAsTheLastValue()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Sint"))
        {
          // Lets the runtime call back into this editor during the Apply.
          e.Runtime.UserInterface = e.Gui;
          e.Type("P_Sint", "50");
          e.Button("buttonApply").PerformClick();
          e.Type("P_Sint", "60");
          e.Field("P_Sint").Controls["picState"].ContextMenuStrip.Items["mnuReset"].PerformClick();
          // Reset returns to the applied 50, not to the -12 from before the Apply.
          Assert.Equal("50", e.Shown("P_Sint"));
          // The value from before the Apply is a change again.
          e.Type("P_Sint", "-12");
          Assert.True(e.Button("buttonApply").Enabled);
        }
      });
    }

    [Fact]
    public void DataSetChangedShowsChangedOrInvalidInTheInstanceDataSetLabel()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Speed"))
        {
          ToolStripItem label = e.Status("toolStripStatusLabelInstanceDataSet");
          Assert.Null(label.Image);
          e.Type("P_Speed", "900");
          // The icon tag tells which state the label shows.
          Assert.Equal("ValueIsChangedByUser", label.Image.Tag);
          e.Gui.DataSetChanged(true, false);
          Assert.Equal("InvalidValue", label.Image.Tag);
          // A successful Apply clears the instance data set icon.
          e.Gui.ApplyChanges();
          Assert.Null(label.Image);
        }
      });
    }

    [Fact]
    public void AFailedDeviceReadOrWriteGivesTheEditorBack()
    {
      Editor e = null;
      try
      {
        Ui.Run(() =>
        {
          e = new Editor("P_Speed");
          // Every device read or write of Speed fails from now on.
          e.Runtime.FailingDeviceHandle = Speed;
          e.Events.SetOnline(true);
        });
        WaitFor(() => e.Gui.panel3.Enabled && !e.Gui.IsInUploadAndCompare);
        Ui.Run(() =>
        {
          // The failed compare is reported and the editor is still handed back.
          Assert.Contains("Parameter upload and compare failed", e.Runtime.Errors.Last());
          e.Type("P_Speed", "900");
          Assert.True(e.Gui.ApplyChanges());
          Assert.False(e.Gui.panel3.Enabled);
        });
        // The failed download also hands the editor back, with OK enabled again.
        WaitFor(() => e.Gui.panel3.Enabled && e.Button("buttonOK").Enabled);
        Ui.Run(() => Assert.Contains("Parameter download failed", e.Runtime.Errors.Last()));
      }
      finally
      {
        Ui.Run(() => e.Dispose());
      }
    }

    #endregion

    #region User jobs: the text field and the dialogs

    [Fact]
    public void TextfieldChecksEachKeystrokeCommitsOnLeavingAndResets()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Sint", "P_Temp"))
        {
          DtmTextfield field = e.Field("P_Sint");
          ParameterData data = field.GetParameterData();
          TextBox box = Ui.Find<TextBox>(field, "txtValue");
          box.Focus();
          // A value out of range is only marked; the raw value keeps -12 until the field is left.
          box.Text = "120";
          Assert.Equal(Localized.TheValueIsGreaterThanTheHighLimit, data.ToolTipInfo.Text);
          Assert.Equal((sbyte)-12, data.GetRawValue());
          box.Text = "-120";
          Assert.Equal(Localized.TheValueIsSmallerThanTheLowLimit, data.ToolTipInfo.Text);
          box.Text = "abc";
          Assert.Equal(Localized.GeneralValueError, data.ToolTipInfo.Text);
          box.Text = "50";
          Assert.Equal(string.Empty, data.ToolTipInfo.Text);
          // A valid keystroke already counts the parameter as changed.
          Assert.Equal(new[] { data }, e.Gui.DataManager.GetChangedParameterData());

          e.Button("buttonCancel").Focus();
          // Leaving the field commits 50 as the raw value.
          Assert.Equal((sbyte)50, data.GetRawValue());
          Assert.True(data.IsValueChanged());
          Assert.Equal(ControlState.IdOk, field.GetControlState());

          // Reset restores the data set value and drops the parameter from the changed list.
          field.Controls["picState"].ContextMenuStrip.Items["mnuReset"].PerformClick();
          Assert.Equal("-12", box.Text);
          Assert.Equal((sbyte)-12, data.GetRawValue());
          Assert.Empty(e.Gui.DataManager.GetChangedParameterData());

          e.Type("P_Sint", "abc");
          // An unparsable committed text marks the field; Reset clears the mark and the text.
          Assert.Equal(ControlState.DatatypeDoesNotFit, field.GetControlState());
          field.Controls["picState"].ContextMenuStrip.Items["mnuReset"].PerformClick();
          Assert.Equal(ControlState.IdOk, field.GetControlState());
          Assert.Equal("-12", box.Text);

          Assert.False(box.ReadOnly);
          // P_Temp's box is read-only while P_Sint's is editable.
          Assert.True(Ui.Find<TextBox>(e.Field("P_Temp"), "txtValue").ReadOnly);
        }
      });
    }

    [Fact]
    public void TextfieldShowsACorrectedValueAfterARefusedOne()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Sint"))
        {
          // The refused text must not stop the next valid one from being committed and shown.
          e.Type("P_Sint", "1x");
          e.Type("P_Sint", "5");
          Assert.Equal(ControlState.IdOk, e.Field("P_Sint").GetControlState());
          Assert.Equal("5", e.Shown("P_Sint"));
        }
      });
    }

    [Fact]
    public void InfoAndResetOfABitStringShowItsLastValue()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Bits"))
        {
          DtmTextfield field = e.Field("P_Bits");
          // A null result means the text was accepted; the data set still holds zero bits.
          Assert.Null(field.GetParameterData().SetControlString("4095"));
          e.Gui.SetPrivateDialogsAllowed(false);
          ClickInfo(field);
          // With private dialogs off, the info text goes to the host, where its last value reads
          // 0.
          Assert.Contains(" LastValue=0", e.Runtime.Errors.Last());
          field.Controls["picState"].ContextMenuStrip.Items["mnuReset"].PerformClick();
          Assert.Equal("0", e.Shown("P_Bits"));
          // Reset gives two zero bytes, the raw form of the bit string's value.
          Assert.Equal(new byte[2], field.GetParameterData().GetRawValue());
        }
      });
    }

    [Fact]
    public void InfoDialogShowsBasicDataDatatypePropertiesAndValue()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Speed"))
        {
          string[] shown = null;
          string[] properties = null;
          // Armed before the click because the dialog is modal and ClickInfo returns only when it
          // closes.
          WhenShown<InfoContextDialog>(d =>
          {
            shown = new[] { "txtUniqueId", "txtLabel", "txtUnit", "txtAccess", "txtDescription", "txtDatatypeSimple", "txtDatatypeXml",
              "txtRawValue", "txtCurrentValue", "txtMultiplier", "txtOffset", "txtUnitScaling" }.Select(n => Ui.Find<TextBox>(d, n).Text).ToArray();
            properties = Ui.Find<ListView>(d, "lvwProperties").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text).ToArray();
          });
          ClickInfo(e.Field("P_Speed"));
          // Raw 1500 and current 760 agree with multiplier 0.5 and offset 10.
          Assert.Equal(new[] { "P_Speed", "Speed", "rpm", "readWrite", "Motor speed set point", "UINT",
            "    <Simple name=\"parameter\" iecType=\"UINT\" bitLength=\"16\" />", "1500", "760", "0.5", "10", "1" }, shown);
          Assert.Equal(new[] { Localized.LowLimit + "=0", Localized.HighLimit + "=2800", Localized.Step + "=10" }, properties);
        }
      });
    }

    [Fact]
    public void ParameterIdEditorListsGroupsSearchesSortsAndReturnsTheChoice()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Speed"))
        {
          DtmTextfield field = e.Field("P_Speed");
          // Got through TypeDescriptor, as the Properties window gets it.
          UITypeEditor editor = (UITypeEditor)TypeDescriptor.GetProperties(field)["ParameterId"].GetEditor(typeof(UITypeEditor));
          Func<ListView, string[]> ids = list => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
          WhenShown<PropertyEditorParameterIdDialog>(d =>
          {
            TabControl tabs = Ui.Find<TabControl>(d, "tabParameterSelection");
            ListView parameters = Ui.Find<ListView>(d, "ListViewParameters");
            Assert.Equal(25, parameters.Items.Count);
            // The dialog opens with the field's current identifier selected.
            Assert.Equal(new[] { "P_Speed" }, parameters.SelectedItems.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

            tabs.SelectedIndex = 1;
            TreeView tree = Ui.Find<TreeView>(d, "TreeViewGroups");
            Assert.Equal(new[] { "Main", "Data types" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
            tree.SelectedNode = tree.Nodes["G_Main"].Nodes["G_Status"];
            // Selecting a group lists only its parameters and selects its id in the list box.
            Assert.Equal(new[] { "P_Alarm", "P_Counter", "P_Flags", "P_Pattern", "P_Temp" }, ids(Ui.Find<ListView>(d, "ListViewGroupParameters")));
            Assert.Equal("G_Status", Ui.Find<ListBox>(d, "ListBoxGroupIds").SelectedItem);

            tabs.SelectedIndex = 2;
            ListView found = Ui.Find<ListView>(d, "ListViewSearchParameters");
            Ui.Find<TextBox>(d, "txtSearchItems").Text = "speed max";
            Ui.Find<RadioButton>(d, "radSearchAnd").Checked = true;
            Ui.Find<Button>(d, "btnSearch").PerformClick();
            // With And both words must match, so only P_SpeedMax is found; Or also finds P_Speed.
            Assert.Equal(new[] { "P_SpeedMax" }, ids(found));
            Ui.Find<RadioButton>(d, "radSearchOr").Checked = true;
            Ui.Find<Button>(d, "btnSearch").PerformClick();
            Assert.Equal(new[] { "P_SpeedMax", "P_Speed" }, ids(found));

            // A click on the Datatype column sorts by it.
            tabs.SelectedIndex = 0;
            // ListView has no public way to raise ColumnClick, so the protected handler is called
            // through reflection.
            typeof(ListView).GetMethod("OnColumnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(parameters, new object[] { new ColumnClickEventArgs(3) });
            Assert.Equal(new[] { "P_Bits", "P_Pattern" }, ids(parameters).Take(2));
            parameters.SelectedItems.Clear();
            parameters.Items.Cast<ListViewItem>().Single(i => i.SubItems[1].Text == "P_Temp").Selected = true;
            Ui.Find<Button>(d, "btnOk").PerformClick();
          });
          // EditValue blocks while the dialog is open and returns the chosen P_Temp once OK is
          // clicked.
          Assert.Equal("P_Temp", editor.EditValue(new EditContext(field), null, field.ParameterId));
          // Several controls selected: no dialog, the identifier is kept.
          Assert.Equal("P_Temp", editor.EditValue(new EditContext(new object[] { field, field }), null, "P_Temp"));
        }
      });
    }

    #endregion

    #region Rules the jobs rest on

    [Fact]
    public void WorkerIsABackgroundThreadAndANewJobClearsAnEarlierStopRequest()
    {
      WatchedEditor watched = null;
      Editor e = null;
      try
      {
        Ui.Run(() =>
        {
          e = new Editor(Ui.Data("Device.xml"), r => watched = new WatchedEditor(r), "P_Speed");
          e.Gui.PreventFromUploadAndCompare = true;
          e.Events.SetOnline(true);
          // A device error while idle sets the stop request; the next download still writes.
          e.Events.ErrorDevParResponse(Speed, "timeout", null);
          Assert.Equal("ErrorDevParResponse [P_Speed]: timeout", e.Runtime.Errors.Last());
          e.Type("P_Speed", "900");
          // The download after the device error still runs and writes 1780 to the device.
          Assert.True(e.Gui.ApplyChanges());
        });
        WaitFor(() => e.Gui.panel3.Enabled);
        Ui.Run(() =>
        {
          Assert.Equal((ushort)1780, e.Runtime.GetDeviceValue(Speed));
          // Set only when the worker called from its own thread, so null would fail as well.
          Assert.True(watched.WorkerIsBackground);
        });
      }
      finally
      {
        Ui.Run(() => e.Dispose());
      }
    }

    [Fact]
    public void StopWaitsForAWorkerStartedAgainSoTheNextStartRunsAlone()
    {
      Ui.Run(() =>
      {
        using (CountingControl control = new CountingControl(new DtmRuntime(Ui.Data("Device.xml"))))
        {
          BackgroundDataThread worker = new BackgroundDataThread(control);
          // The first Stop comes before any job; the second follows a 30 ms sleep, so it stops a
          // worker that has started running.
          worker.Start();
          worker.Stop();
          worker.Start();
          Thread.Sleep(30);
          worker.Stop();
          worker.Start();
          // An empty download list still starts the download function once.
          worker.StartDownload(new System.Collections.Generic.List<ParameterData>());
          Stopwatch watch = Stopwatch.StartNew();
          // Waits until the worker reports no function, at most 10 s.
          while (worker.CurrentWorkerFunction != BackgroundDataThread.WorkerFunction.None && watch.Elapsed < TimeSpan.FromSeconds(10))
          {
            Thread.Sleep(10);
          }
          // Gives the worker time to finish its activity call before the count is read.
          Thread.Sleep(50);
          worker.Stop();
          // Exactly one start means no earlier worker ran alongside the download.
          Assert.Equal(1, control.Started);
        }
      });
    }

    [Fact]
    public void UploadAndCompareIsSkippedWhenPreventedAndRunsForFieldsBoundLater()
    {
      Editor e = null;
      try
      {
        Ui.Run(() =>
        {
          e = new Editor("P_Speed");
          e.Runtime.SetDeviceValue(Speed, (ushort)1000);
          e.Runtime.SetDeviceValue(SpeedMax, (ushort)2000);
          e.Gui.PreventFromUploadAndCompare = true;
          e.Events.SetOnline(true);
          Assert.False(e.Gui.IsInUploadAndCompare);
          // No compare ran, so the decision control was never created.
          Assert.Null(e.Decision);

          // A field bound while online is compared when the editor is entered.
          e.Gui.PreventFromUploadAndCompare = false;
          DtmTextfield field = new DtmTextfield();
          field.ParameterId = "P_SpeedMax";
          e.Gui.panel3.Controls.Add(field);
          // Only the newly bound P_SpeedMax is compared; P_Speed differs on the device but is not
          // listed.
          e.Gui.UploadAndCompareNewParameters();
        });
        WaitFor(() => !e.Gui.IsInUploadAndCompare);
        Ui.Run(() => Assert.Equal(new[] { "P_SpeedMax" }, e.Compared()));
      }
      finally
      {
        Ui.Run(() => e.Dispose());
      }
    }

    [Fact]
    public void UnknownParameterIdIsMarkedAndAnEmptyOneUnbinds()
    {
      Ui.Run(() =>
      {
        using (Editor e = new Editor("P_Missing"))
        {
          // An identifier missing from the device description is marked and painted red.
          Assert.Equal(ControlState.IdUnknown, e.Field("P_Missing").GetControlState());
          Assert.Equal(System.Drawing.Color.Red, e.Field("P_Missing").BackColor);
          e.Field("P_Missing").ParameterId = string.Empty;
          Assert.Equal(ControlState.IdNotSet, e.Field("P_Missing").GetControlState());
          Assert.Null(e.Field("P_Missing").GetParameterData());
          // With its only field unbound, the editor reports no parameter handles at all.
          Assert.Null(e.Gui.DataManager.GetGuiParameterHandles());
        }
      });
    }

    [Fact]
    public void TooltipOfABrokenLimitShowsItsErrorText()
    {
      string file = Path.GetTempFileName();
      // Writes a copy of the device description whose low limit of P_Temp cannot be read as a
      // number.
      File.WriteAllText(file, File.ReadAllText(Ui.Data("Device.xml")).Replace("name=\"lowLimit\" value=\"-40\"", "name=\"lowLimit\" value=\"low\""));
      try
      {
        Ui.Run(() =>
        {
          using (Editor e = new Editor(file, r => new StdDtmFormControl(r), "P_Temp"))
          {
            // Such a parameter cannot be bound (its first value fails the check), so it is checked directly.
            Assert.Equal(ControlState.IdUnknown, e.Field("P_Temp").GetControlState());
            // Built directly over the data manager because the field could not bind it.
            ParameterData data = new ParameterData(Temp, "P_Temp", e.Gui.DataManager);
            bool changed;
            ValueState state;
            data.CheckUserInput("5", out changed, out state);
            Assert.Equal(ToolTipState.WithErrorItem, data.ToolTipInfo.StateToolTip);
            // The tooltip shows the limit's own error message, not the general value error.
            Assert.Equal(data.ParameterDataProperties.LowLimit.Error.Message, data.ToolTipInfo.Text);
            Assert.NotEqual(Localized.GeneralValueError, data.ToolTipInfo.Text);
          }
        });
      }
      finally
      {
        // The copy is deleted even when the test fails.
        File.Delete(file);
      }
    }

    [Fact]
    public void GoingOfflineBeforeTheUploadFinishesEnablesTheEditorAgain()
    {
      Editor e = null;
      try
      {
        Ui.Run(() =>
        {
          e = new Editor("P_Speed");
          e.Runtime.SetDeviceValue(Speed, (ushort)1000);
          e.Events.SetOnline(true);
          // Going offline right after going online must still hand the editor back.
          e.Events.SetOnline(false);
          Assert.False(e.Gui.panel3.Enabled);
        });
        // Whether the worker read the device before going offline is up to the threads, so only
        // the end is checked.
        WaitFor(() => e.Gui.panel3.Enabled && !e.Gui.IsInUploadAndCompare);
      }
      finally
      {
        Ui.Run(() => e.Dispose());
      }
    }

    #endregion
  }
}
