/*
 * Drives StdDtmFormControl through its frame-application interface. Every test builds a DtmRuntime
 * from Device.xml with a Frame attached and shows the control in a Form inside Ui.Run. The test
 * then receives the runtime, the one Presenter the frame created, and the control. Tests call
 * GetProperty, Subscribe/Unsubscribe, Event and the state-changing methods, then check the XML the
 * control returns or sends to an EventRecorder. The helpers below parse ButtonState and
 * StatusState documents with LINQ to XML, so each assertion reads one button's Enabled flag or one
 * status's value and text.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using JaldeMex.DtmGuiLibrary;
using StandInHost;
using Xunit;

namespace DtmGuiLibrary.Tests
{
  /// <summary>
  /// StdDtmFormControl towards the frame application: created as a host does, with the stand-in
  /// runtime whose DTM has a frame, shown in a form.
  /// </summary>
  public class FrameTests
  {
    /// <summary>
    /// ShowArea document that hides all three areas. Tests derive other documents from it by string
    /// replacement. Replacing every "false" with "true" shows all three areas. Deleting the Action
    /// element gives a document the control rejects after it has already applied Identification.
    /// </summary>
    private const string ShowNone = "<ShowArea><Identification value=\"false\"/><Action value=\"false\"/><Status value=\"false\"/></ShowArea>";

    /// <summary>
    /// Runs the test with a fully wired control. The frame, DtmId and FunctionId are set before the
    /// control is created, so it can find its presenter when it attaches; the presenter id
    /// Dtm1.Parameterize.1 is built from them. Single() fails the test unless the frame handed out
    /// exactly one presenter. The form and the control are disposed after the test, even when it
    /// throws.
    /// </summary>
    private static void WithControl(Action<DtmRuntime, Presenter, StdDtmFormControl> test)
    {
      Ui.Run(() =>
      {
        DtmRuntime runtime = new DtmRuntime(Ui.Data("Device.xml"));
        Frame frame = new Frame();
        runtime.Dtm.Frame = frame;
        runtime.Dtm.DtmId = "Dtm1";
        runtime.FunctionId = "Parameterize";
        using (Form form = new Form())
        using (StdDtmFormControl control = new StdDtmFormControl(runtime))
        {
          form.Controls.Add(control);
          form.Show();
          test(runtime, frame.Presenters.Single(), control);
        }
      });
    }

    /// <summary>
    /// Reads a property and asserts the call returned 0, so a failed read fails the test here
    /// rather than later on a null value.
    /// </summary>
    private static string Property(StdDtmFormControl control, string propID)
    {
      string value;
      Assert.Equal(0, control.GetProperty(propID, out value));
      return value;
    }

    /// <summary>The Enabled value of a button in a ButtonState document.</summary>
    private static bool Enabled(string buttonState, string name)
    {
      // Single throws if the document has no button of that name or has more than one. The bool
      // cast throws if the Enabled element's value attribute is missing.
      XElement button = XDocument.Parse(buttonState).Root.Elements("Button").Single(b => (string)b.Attribute("name") == name);
      return (bool)button.Element("Enabled").Attribute("value");
    }

    /// <summary>"value|text" of a status in a StatusState document.</summary>
    private static string Status(string statusState, string name)
    {
      // A missing text attribute casts to null and concatenates as empty, so a status with no text
      // yields "value|", as OnlyRealChangesSendEvents expects.
      XElement status = XDocument.Parse(statusState).Root.Elements("Status").Single(s => (string)s.Attribute("name") == name);
      return (string)status.Attribute("value") + "|" + (string)status.Attribute("text");
    }

    private static string[] Events(EventRecorder recorder, string eventID)
    {
      // Each recorded event is an array: index 0 is the presenter id (read by the first test),
      // index 1 the event id, index 2 the XML payload. This returns the payloads of one event id
      // in arrival order.
      return recorder.Events.Where(e => e[1] == eventID).Select(e => e[2]).ToArray();
    }

    /// <summary>
    /// The control registers itself as the presenter's ActiveX and subscribes only to ShowArea.
    /// Subscribing a recorder sends exactly one event at once, stamped with the presenter id.
    /// </summary>
    [Fact]
    public void AttachGetsPresenterForFunctionIdAndSubscribesToShowArea()
    {
      WithControl((runtime, presenter, control) =>
      {
        Assert.Equal("Dtm1.Parameterize.1", presenter.ActiveXId);
        Assert.Same(control, presenter.ActiveX);
        Assert.Equal(new[] { "Dtm1.Parameterize.1/ShowArea" }, presenter.Subscriptions.ToArray());

        EventRecorder recorder = new EventRecorder();
        control.Subscribe("Frame", "ButtonState", recorder);
        Assert.Equal("Dtm1.Parameterize.1", recorder.Events.Single()[0]);
      });
    }

    /// <summary>
    /// Null and empty ids both return the property list. An unknown id returns -1 and leaves value
    /// null. The initial state is: not dirty, Cancel enabled, the help button disabled, and the
    /// connection shown as disconnected and offline.
    /// </summary>
    [Fact]
    public void GetPropertyServesListAndEachPropertyAndRejectsUnknownId()
    {
      WithControl((runtime, presenter, control) =>
      {
        string list = Property(control, "PropertyList");
        Assert.Equal(new[] { "PropertyList", "Dirty", "ButtonState", "StatusList", "StatusState" },
          XDocument.Parse(list).Root.Elements("Property").Select(p => (string)p.Attribute("name")).ToArray());
        Assert.Equal(list, Property(control, null));
        Assert.Equal(list, Property(control, ""));

        Assert.False((bool)XDocument.Parse(Property(control, "Dirty")).Root.Attribute("value"));
        string buttons = Property(control, "ButtonState");
        Assert.True(Enabled(buttons, "Cancel"));
        Assert.False(Enabled(buttons, "buttonHelp"));
        Assert.Equal(new[] { "imageAndText", "imageAndText", "image" },
          XDocument.Parse(Property(control, "StatusList")).Root.Elements("Status").Select(s => (string)s.Attribute("style")).ToArray());
        Assert.Equal("Disconnected|Offline", Status(Property(control, "StatusState"), "DTMConnection"));

        string value;
        Assert.Equal(-1, control.GetProperty("Unknown", out value));
        Assert.Null(value);
      });
    }

    /// <summary>
    /// Each Subscribe sends the current state at once, so two subscriptions give two events in
    /// subscription order. SetUserLevel and EnableButtonApply each send one ButtonState, three in
    /// all with the initial one. One of the earlier calls also sent a StatusState, so connecting
    /// produces the third. After both Unsubscribe calls, further changes send nothing and the count
    /// stays at 6.
    /// </summary>
    [Fact]
    public void SubscribersGetCurrentStateAtOnceAndEachChangeUntilUnsubscribed()
    {
      WithControl((runtime, presenter, control) =>
      {
        EventRecorder recorder = new EventRecorder();
        Assert.Equal(0, control.Subscribe("Frame", "StatusState", recorder));
        Assert.Equal(0, control.Subscribe("Frame", "ButtonState", recorder));
        Assert.Equal(new[] { "StatusState", "ButtonState" }, recorder.Events.Select(e => e[1]).ToArray());
        Assert.False(Enabled(Events(recorder, "ButtonState").Last(), "OK"));

        control.SetUserLevel("Operator");
        control.EnableButtonApply(true);
        string[] buttons = Events(recorder, "ButtonState");
        Assert.Equal(3, buttons.Length);
        Assert.True(Enabled(buttons[1], "OK"));
        Assert.True(Enabled(buttons[2], "Apply"));
        Assert.True((bool)XDocument.Parse(Property(control, "Dirty")).Root.Attribute("value"));

        control.DtmStateChanged(DtmState.Cetdsconnected);
        string[] states = Events(recorder, "StatusState");
        Assert.Equal(3, states.Length);
        Assert.Equal("Connected|Online", Status(states[2], "DTMConnection"));
        Assert.Equal("Device|Values from device", Status(states[2], "DataSource"));

        Assert.Equal(0, control.Unsubscribe("Frame", "StatusState"));
        Assert.Equal(0, control.Unsubscribe("Frame", "ButtonState"));
        control.EnableButtonApply(false);
        control.DtmStateChanged(DtmState.Cetdsdisconnected);
        Assert.Equal(6, recorder.Events.Count);
      });
    }

    /// <summary>
    /// Calls that leave the state as it was send nothing: an already disabled Apply, an already
    /// disconnected state, an unchanged data set. Only the two initial events therefore arrive. A
    /// repeated DataSetChanged(true, true) sends one event, not two, and that event marks
    /// InstanceDataSet as changed by the user with no text.
    /// </summary>
    [Fact]
    public void OnlyRealChangesSendEvents()
    {
      WithControl((runtime, presenter, control) =>
      {
        EventRecorder recorder = new EventRecorder();
        control.Subscribe("Frame", "StatusState", recorder);
        control.Subscribe("Frame", "ButtonState", recorder);
        control.Subscribe("Other", "ButtonState", new EventRecorder());
        control.EnableButtonApply(false);
        control.EnableDtmFormControl(false);
        control.DtmStateChanged(DtmState.Cetdsdisconnected);
        control.DataSetChanged(false, true);
        Assert.Equal(2, recorder.Events.Count);

        control.DataSetChanged(true, true);
        control.DataSetChanged(true, true);
        Assert.Equal(3, recorder.Events.Count);
        Assert.Equal("ValueIsChangedByUser|", Status(recorder.Events[2][2], "InstanceDataSet"));
      });
    }

    /// <summary>
    /// Setting ShowArea on the presenter reaches the control through its subscription. All false
    /// hides the head panel, the button-bar panel and the status strip, and removes panel3's
    /// border. All true restores them and the 3D border, and logs no error.
    /// </summary>
    [Fact]
    public void ShowAreaShowsAndHidesHeadButtonBarAndStatusStrip()
    {
      WithControl((runtime, presenter, control) =>
      {
        presenter.SetProperty("ShowArea", ShowNone);
        Assert.False(control.panel1.Visible);
        Assert.False(Ui.Find<Panel>(control, "panel2").Visible);
        Assert.False(Ui.Find<StatusStrip>(control, "statusStrip1").Visible);
        Assert.Equal(BorderStyle.None, control.panel3.BorderStyle);

        presenter.SetProperty("ShowArea", ShowNone.Replace("false", "true"));
        Assert.True(control.panel1.Visible);
        Assert.True(Ui.Find<Panel>(control, "panel2").Visible);
        Assert.True(Ui.Find<StatusStrip>(control, "statusStrip1").Visible);
        Assert.Equal(BorderStyle.Fixed3D, control.panel3.BorderStyle);
        Assert.Empty(runtime.Errors);
      });
    }

    /// <summary>
    /// A truncated document is reported and leaves the head panel visible. A document lacking
    /// Action still hides the head panel, because Identification is handled before the failure, but
    /// the button bar and status strip stay visible. Both failures are logged with the
    /// "Event(ShowArea) failed" prefix.
    /// </summary>
    [Fact]
    public void MalformedShowAreaIsReportedAndChangesNothingAfterTheFailure()
    {
      WithControl((runtime, presenter, control) =>
      {
        control.Event("Frame", "ShowArea", "<ShowArea><Identification");
        Assert.True(control.panel1.Visible);

        control.Event("Frame", "ShowArea", ShowNone.Replace("<Action value=\"false\"/>", ""));
        Assert.False(control.panel1.Visible);
        Assert.True(Ui.Find<Panel>(control, "panel2").Visible);
        Assert.True(Ui.Find<StatusStrip>(control, "statusStrip1").Visible);
        Assert.Equal(2, runtime.Errors.Count(e => e.StartsWith("Event(ShowArea) failed")));
      });
    }

    /// <summary>
    /// Apply returns 0, disables Apply and clears Dirty without closing the GUI. Cancel and OK each
    /// call CloseGui once. A Help press, a payload whose root is not ButtonPressed, and an unknown
    /// event id each log one error and close nothing.
    /// </summary>
    [Fact]
    public void ButtonPressedDoesWhatTheButtonDoesAndOthersAreReported()
    {
      WithControl((runtime, presenter, control) =>
      {
        control.SetUserLevel("Operator");
        control.EnableButtonApply(true);
        Assert.Equal(0, control.Event("Frame", "ButtonPressed", "<ButtonPressed name=\"Apply\"/>"));
        Assert.False(Enabled(Property(control, "ButtonState"), "Apply"));
        Assert.False((bool)XDocument.Parse(Property(control, "Dirty")).Root.Attribute("value"));
        Assert.Equal(0, runtime.CloseGuiCalls);

        control.Event("Frame", "ButtonPressed", "<ButtonPressed name=\"Cancel\"/>");
        Assert.Equal(1, runtime.CloseGuiCalls);
        control.Event("Frame", "ButtonPressed", "<ButtonPressed name=\"OK\"/>");
        Assert.Equal(2, runtime.CloseGuiCalls);

        Assert.Empty(runtime.Errors);
        control.Event("Frame", "ButtonPressed", "<ButtonPressed name=\"Help\"/>");
        control.Event("Frame", "ButtonPressed", "<Other/>");
        control.Event("Frame", "Other", "<Other/>");
        Assert.Equal(3, runtime.Errors.Count);
        Assert.Equal(2, runtime.CloseGuiCalls);
      });
    }

    /// <summary>
    /// Dispose releases the ShowArea subscription; the helper's using block then disposes the
    /// control a second time.
    /// </summary>
    [Fact]
    public void DisposeReleasesTheShowAreaSubscription()
    {
      WithControl((runtime, presenter, control) =>
      {
        control.Dispose();
        Assert.Empty(presenter.Subscriptions);
      });
    }

    /// <summary>
    /// SetLanguage restores texts that were overwritten by hand and sends at least one ButtonState
    /// after the initial one.
    /// </summary>
    [Fact]
    public void UpdateLanguageRefreshesButtonAndStatusTextsAndTellsSubscribers()
    {
      WithControl((runtime, presenter, control) =>
      {
        EventRecorder recorder = new EventRecorder();
        control.Subscribe("Frame", "ButtonState", recorder);
        Button ok = Ui.Find<Button>(control, "buttonOK");
        ToolStripItem connection = Ui.Find<StatusStrip>(control, "statusStrip1").Items["toolStripStatusLabelDTMConnection"];
        ok.Text = "x";
        connection.Text = "x";

        // The connection label comes back as Offline because the control is still disconnected, so
        // the text is derived from the current state.
        control.SetLanguage("de-DE");
        Assert.Equal("OK", ok.Text);
        Assert.Equal("Offline", connection.Text);
        Assert.True(recorder.Events.Count > 1);
        // A status state that holds no status yet lists none.
        Assert.Empty(new JaldeMex.Gardera.ZallanexInterfaceHelper.sepiStatusState().GetSepiStatus());
      });
    }
  }
}
