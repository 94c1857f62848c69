/*
 * Holds a 16-bit signed integer parsed from text as a DataProperty. Generate is the only way to
 * build one, and it reports parse failures as an ErrorItem instead of throwing.
 */
using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Storage and management class for INT value. 
    /// </summary>
    public class DataProperty_INT : DataProperty
    {
        /// <summary>
        /// Private, so instances come only from Generate, which always stores a boxed Int16.
        /// </summary>
        private DataProperty_INT(object propertyValueObject)
        {
            this.propertyValueObject = propertyValueObject;
        }

        public static ErrorItem Generate(string propertyString,
                                         PropertyType propertyType,
                                         out DataProperty dataProperty)
        {
            ErrorItem ei = null;
            // Stays null on failure, so callers must check the returned ErrorItem before using it.
            dataProperty = null;

            try
            {
                Int16 value = DataManagement.Int16_Parse(propertyString);
                dataProperty = new DataProperty_INT(value);
            }
            catch (Exception ex)
            {
                // Any parse exception becomes an ErrorItem with its message; a null return means
                // success.
                ei = new ErrorItem(ex.Message);
            }
            return ei;
        }

        public override Object Value()
        {
            // The cast unboxes the stored Int16 and boxes it again for the caller.
            return (Int16)this.propertyValueObject;
        }

        public override string ToString()
        {
            return ((Int16)this.propertyValueObject).ToString();
        }
    }
}
