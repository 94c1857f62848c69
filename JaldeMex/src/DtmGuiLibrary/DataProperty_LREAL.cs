/*
 * Turns a property string into a double-valued DataProperty. The constructor is private, so
 * Generate is the only factory: it parses with GlobalData.DdxmlCulture and returns null on
 * success. On any exception it returns an ErrorItem with the exception message and leaves
 * dataProperty null. Value and ToString unbox the stored double.
 */
using System;


namespace JaldeMex.DtmGuiLibrary
{
    public class DataProperty_LREAL : DataProperty
    {
        private DataProperty_LREAL(object propertyValueObject)
        {
            this.propertyValueObject = propertyValueObject;
        }

        public static ErrorItem Generate(string propertyString, PropertyType propertyType, out DataProperty dataProperty)
        {
            ErrorItem error = null;
            dataProperty = null;

            try
            {
                double value = double.Parse(propertyString, GlobalData.DdxmlCulture);
                dataProperty = new DataProperty_LREAL(value);
            }
            catch (Exception ex)
            {
                error = new ErrorItem(ex.Message);
            }

            return error;
        }

        public override object Value()
        {
            return (double)this.propertyValueObject;
        }

        public override string ToString()
        {
            return ((double)this.propertyValueObject).ToString();
        }
    }
}
