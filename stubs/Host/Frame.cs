// Stand-in for the frame application's side of the Gardera frame interface, which cannot be had
// here: it hands out an ActiveX id and a presenter for each DTM user interface. The presenter
// keeps the frame's properties (such as ShowArea), records who subscribed to them and sends the
// subscribers an event when a property is set.
using System.Collections.Generic;
using JaldeMex.Gardera.FrameDtm;

namespace StandInHost
{
  public class Frame : IGarderaFrame
  {
    private readonly List<Presenter> presenters = new List<Presenter>();

    public List<Presenter> Presenters
    {
      get { return presenters; }
    }

    public int GetActiveXPresenter(string dtmId, string functionId, IGarderaDtmActiveX activeX, out string activeXId, out IGarderaFrameActiveXPresenter presenter)
    {
      activeXId = dtmId + "." + functionId + "." + (presenters.Count + 1);
      Presenter newPresenter = new Presenter(activeXId, activeX);
      presenters.Add(newPresenter);
      presenter = newPresenter;
      return 0;
    }
  }

  public class Presenter : IGarderaFrameActiveXPresenter
  {
    private readonly Dictionary<string, string> properties = new Dictionary<string, string>();
    private readonly Dictionary<string, IGarderaEventable> subscriptions = new Dictionary<string, IGarderaEventable>();

    public Presenter(string activeXId, IGarderaDtmActiveX activeX)
    {
      ActiveXId = activeXId;
      ActiveX = activeX;
    }

    public string ActiveXId { get; private set; }

    /// <summary>The user interface this presenter shows.</summary>
    public IGarderaDtmActiveX ActiveX { get; private set; }

    /// <summary>The subscriptions, as "targetID/propID".</summary>
    public ICollection<string> Subscriptions
    {
      get { return subscriptions.Keys; }
    }

    public int GetProperty(string propID, out string value)
    {
      return properties.TryGetValue(propID, out value) ? 0 : -1;
    }

    public int Subscribe(string targetID, string propID, IGarderaEventable target)
    {
      subscriptions[targetID + "/" + propID] = target;
      return 0;
    }

    public int Unsubscribe(string targetID, string propID)
    {
      return subscriptions.Remove(targetID + "/" + propID) ? 0 : -1;
    }

    /// <summary>Sets a property of the frame and sends it to its subscribers.</summary>
    public void SetProperty(string propID, string value)
    {
      properties[propID] = value;
      foreach (KeyValuePair<string, IGarderaEventable> subscription in new List<KeyValuePair<string, IGarderaEventable>>(subscriptions))
      {
        if (subscription.Key.EndsWith("/" + propID))
        {
          subscription.Value.Event(ActiveXId, propID, value);
        }
      }
    }
  }

  /// <summary>
  /// A subscriber of the frame that records the events it receives.
  /// </summary>
  public class EventRecorder : IGarderaEventable
  {
    private readonly List<string[]> events = new List<string[]>();

    /// <summary>Each event as { sourceID, eventID, value }.</summary>
    public List<string[]> Events
    {
      get { return events; }
    }

    public int Event(string sourceID, string eventID, string value)
    {
      events.Add(new string[] { sourceID, eventID, value });
      return 0;
    }
  }
}
