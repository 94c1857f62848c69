/*
 * Builds a float-valued DataProperty through Generate, the only factory because the constructor is
 * private. Generate parses with GlobalData.DdxmlCulture and returns null with the new property on
 * success. Any exception becomes an ErrorItem with its message, and dataProperty stays null. Value
 * and ToString cast the boxed float back.
 */
using System;


namespace JaldeMex.DtmGuiLibrary
{
    public class DataProperty_REAL : DataProperty
    {
        private DataProperty_REAL(object propertyValueObject)
        {
            this.propertyValueObject = propertyValueObject;
        }

        public static ErrorItem Generate(string propertyString, PropertyType propertyType, out DataProperty dataProperty)
        {
            ErrorItem error = null;
            dataProperty = null;

            try
            {
                float value = float.Parse(propertyString, GlobalData.DdxmlCulture);
                dataProperty = new DataProperty_REAL(value);
            }
            catch (Exception ex)
            {
                error = new ErrorItem(ex.Message);
            }

            return error;
        }

        public override object Value()
        {
            return (float)this.propertyValueObject;
        }

        public override string ToString()
        {
            return ((float)this.propertyValueObject).ToString();
        }
    }
}
