/*
 * Turns a property string into a DataProperty holding a ushort, the 16-bit unsigned form this code
 * uses for UINT. Generate is the only way to build one, because the constructor is private.
 */
using System;
using JaldeMex.Gardera.ZallanexInterfaceHelper;

namespace JaldeMex.DtmGuiLibrary
{
    public class DataProperty_UINT : DataProperty
    {
        DataProperty_UINT(object propertyValueObject)
        {
            this.propertyValueObject = propertyValueObject;
        }

        public static ErrorItem Generate(string propertyString, PropertyType propertyType, out DataProperty dataProperty)
        {
            ErrorItem error = null;
            dataProperty = null;
            try
            {                
                ushort result = DataManagement.UInt16_Parse(propertyString);
                dataProperty = new DataProperty_UINT(result);
            }
            catch (Exception ex)
            {
                // Any exception from parsing ends here. Its message becomes the returned error,
                // and dataProperty stays null, so no instance exists for a failed string.
                error = new ErrorItem(ex.Message);
            }

            return error;
        }

        public override object Value()
        {
            return (ushort)propertyValueObject;
        }

        public override string ToString()
        {
            return ((ushort)propertyValueObject).ToString();
        }
    }
}
