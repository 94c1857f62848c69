/*
 * Turns a property string into a DataProperty holding a byte for USINT. The private constructor is
 * only called from Generate with a parsed byte, so the stored object is always a boxed byte.
 */
using System;
using JaldeMex.Gardera.ZallanexInterfaceHelper;

namespace JaldeMex.DtmGuiLibrary
{
    public class DataProperty_USINT : DataProperty
    {
        DataProperty_USINT(object propertyValueObject)
        {
            this.propertyValueObject = propertyValueObject;
        }

        public static ErrorItem Generate(string propertyString, PropertyType propertyType, out DataProperty dataProperty)
        {
            ErrorItem error = null;
            dataProperty = null;
            try
            {                
                byte result = DataManagement.Byte_Parse(propertyString);
                dataProperty = new DataProperty_USINT(result);
            }
            catch (Exception ex)
            {
                error = new ErrorItem(ex.Message);
            }

            return error;
        }

        public override object Value()
        {
            // The unboxing cast needs exactly a byte, which Generate guarantees, since failed
            // parses never create an instance.
            return (byte)propertyValueObject;
        }

        public override string ToString()
        {
            return ((byte)propertyValueObject).ToString();
        }
    }
}
