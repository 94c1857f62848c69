/*
 * Holds a signed 8-bit value (-128 to 127) parsed from text as a DataProperty. Generate is the
 * only way to build one, and it turns parse failures into an ErrorItem instead of an exception.
 */
using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Storage and management class for SIGNED8 value. 
    /// </summary>
    public class DataProperty_SINT : DataProperty
    {
        /// <summary>
        /// Private, so only Generate creates instances, always with a boxed sbyte.
        /// </summary>
        private DataProperty_SINT(object propertyValueObject)
        {
            this.propertyValueObject = propertyValueObject;
        }

        public static ErrorItem Generate(string propertyString,
                                         PropertyType propertyType,
                                         out DataProperty dataProperty)
        {
            ErrorItem ei = null;
            // Left null when parsing fails, so callers must test the returned ErrorItem first.
            dataProperty = null;

            try
            {
                sbyte value = DataManagement.SByte_Parse(propertyString);
                dataProperty = new DataProperty_SINT(value);
            }
            catch (Exception ex)
            {
                // Out-of-range or malformed text ends up here; the exception message becomes the
                // error text.
                ei = new ErrorItem(ex.Message);
            }
            return ei;
        }

        public override Object Value()
        {
            // Unboxing needs the exact stored type, sbyte, or the cast would throw.
            return (sbyte)this.propertyValueObject;
        }

        public override string ToString()
        {
            return ((sbyte)this.propertyValueObject).ToString();
        }
    }
}
