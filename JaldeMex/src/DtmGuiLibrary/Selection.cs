namespace JaldeMex.DtmGuiLibrary
{
  /// <summary>
  /// Text Selection
  /// </summary>
  internal enum Selection
  {
    /// <summary>
    /// No Text selection.
    /// </summary>
    None = 0,
    /// <summary>
    /// All Text selection.
    /// </summary>
    All = 1
  }
}
