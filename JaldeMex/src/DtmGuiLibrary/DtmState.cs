namespace JaldeMex.DtmGuiLibrary
{
  /// <summary>
  /// Connection state of the DTM, as the host reports it through IDtmFormControlEvents.SetDtmState.
  /// </summary>
  public enum DtmState
  {
    Cetdsdisconnected = 0,
    Cetdsconnecting,
    Cetdsconnected,
    Cetdsdisconnecting
  }
}
