/*
 * Holds a bit-string property value as a decimal. Generate parses the text with the DDXML culture
 * and wraps the result, or returns the parse exception's message as an ErrorItem and leaves
 * dataProperty null.
 */
using System;

namespace JaldeMex.DtmGuiLibrary
{
  public class DataProperty_BITSTRING : DataProperty
  {
    private DataProperty_BITSTRING(object propertyValueObject)
    {
      this.propertyValueObject = propertyValueObject;
    }

    public static ErrorItem Generate(string propertyString, PropertyType propertyType, out DataProperty dataProperty)
    {
      ErrorItem errorItem = null;
      dataProperty = null;

      try
      {
        decimal tmpValueObject = Decimal.Parse(propertyString, GlobalData.DdxmlCulture);
        dataProperty = new DataProperty_BITSTRING(tmpValueObject);
      }
      catch (Exception ex)
      {
        errorItem = new ErrorItem(ex.Message);
      }
      return errorItem;
    }

    public override object Value()
    {
      return (decimal)propertyValueObject;
    }

    public override string ToString()
    {
      // Formats with the current culture, not DdxmlCulture, so separators may differ from the
      // parsed text.
      return ((decimal)propertyValueObject).ToString();
    }
  }
}
