namespace JaldeMex.Gardera.FrameDtm
{
    // The private interface between the frame application, the DTM and the DTM's user interface.
    // The library defines it; the frame and the DTM implement their sides. Every int result is 0
    // on success.

    /// <summary>
    /// Receiver of events, such as a subscriber to a property or the DTM user interface itself.
    /// </summary>
    public interface IGarderaEventable
    {
        /// <summary>
        /// value is the XML document of the property or event named by eventID.
        /// </summary>
        int Event(string sourceID, string eventID, string value);
    }

    /// <summary>
    /// Serves XML properties on request and to subscribers.
    /// </summary>
    public interface IGarderaPropertyServer
    {
        int GetProperty(string propID, out string value);
        /// <summary>
        /// target gets an event with the property's XML whenever the property changes.
        /// </summary>
        int Subscribe(string targetID, string propID, IGarderaEventable target);
        int Unsubscribe(string targetID, string propID);
    }

    /// <summary>
    /// The user interface of a DTM, as the frame presents it: the frame reads and subscribes to its
    /// properties and sends it events.
    /// </summary>
    public interface IGarderaDtmActiveX : IGarderaPropertyServer, IGarderaEventable
    {
    }

    /// <summary>
    /// The frame's presenter of one DTM user interface (for example its ShowArea property).
    /// </summary>
    public interface IGarderaFrameActiveXPresenter : IGarderaPropertyServer
    {
    }

    /// <summary>
    /// The frame application, as the DTM hands it out.
    /// </summary>
    public interface IGarderaFrame
    {
        /// <summary>
        /// Registers the user interface activeX of the DTM dtmId, started for the function
        /// functionId, and returns its id and the frame's presenter for it.
        /// </summary>
        int GetActiveXPresenter(string dtmId, string functionId, IGarderaDtmActiveX activeX, out string activeXId, out IGarderaFrameActiveXPresenter presenter);
    }

    /// <summary>
    /// The DTM business object of a DTM that works with the frame.
    /// </summary>
    public interface IGarderaDtmCore
    {
        string GetDtmID();
        /// <summary>
        /// null when the frame does not take part.
        /// </summary>
        IGarderaFrame GetGarderaFrame();
    }
}
