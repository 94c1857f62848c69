/*
 * Wraps an unsigned 64-bit value parsed by DataManagement.UInt64_Parse into a DataProperty.
 * Generate is the only way to create one, since the constructor is private. A successful parse
 * returns a null error. Any exception thrown during parsing is turned into an ErrorItem with its
 * message, and dataProperty stays null.
 */
using System;



namespace JaldeMex.DtmGuiLibrary
{
    public class DataProperty_ULINT : DataProperty
    {
        private DataProperty_ULINT(object propertyValueObject)
        {
            this.propertyValueObject = propertyValueObject;
        }

        public static ErrorItem Generate(string propertyString, PropertyType propertyType, out DataProperty dataProperty)
        {
            ErrorItem error = null;
            dataProperty = null;

            try
            {
                ulong value = DataManagement.UInt64_Parse(propertyString);  
                dataProperty = new DataProperty_ULINT(value);
            }
            catch (Exception ex)
            {
                error = new ErrorItem(ex.Message);
            }

            return error;
        }

        public override object Value()
        {
            return (ulong)this.propertyValueObject;
        }

        public override string ToString()
        {
            return ((ulong)this.propertyValueObject).ToString();
        }
    }
}
