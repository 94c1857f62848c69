namespace JaldeMex.DtmGuiLibrary
{
  /// <summary>
  /// Properties of a parameter; each name is the name of the property in the device description.
  /// </summary>
  public enum ParameterProperty
  {
    Unit,
    lowLimit,
    highLimit,
    step,
    unitScaling,
    default_value,
    number_max_value
  }
}
