using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Overrides the DataProperty class for simple DINT datatype
    /// </summary>
    public class DataProperty_DINT : DataProperty
    {
        /// <summary>
        /// Private constructor: instances are created only through Generate, which parses and
        /// validates first.
        /// </summary>
        private DataProperty_DINT(object propertyValueObject)
        {
            this.propertyValueObject = propertyValueObject;
        }

        /// <summary>
        /// Static method to generate the DataPropetry object for DINT datatype.
        /// </summary>
        /// <param name="propertyString">The string with the value of the datatype.</param>
        /// <param name="propertyType"></param>
        /// <param name="dataProperty">the resulting DataProperty object.</param>
        /// <returns></returns>
        public static ErrorItem Generate(string propertyString, PropertyType propertyType, out DataProperty dataProperty)
        {
            ErrorItem errorItem = null;
            dataProperty = null;
            try
            {
                // Parse errors are turned into an ErrorItem by the catch below; on failure
                // dataProperty stays null.
                int valueInt = DataManagement.Int32_Parse(propertyString);
                dataProperty = new DataProperty_DINT(valueInt);
            }
            catch (Exception ex)
            {
                errorItem = new ErrorItem(ex.Message);
            }

            return errorItem;
        }

        /// <summary>
        /// Gets the value of a simple inmteger value.
        /// It returns type int.
        /// </summary>
        /// <returns></returns>
        public override object Value()
        {
            // The stored object is always a boxed int, set only by Generate.
            return (int)propertyValueObject;
        }

        /// <summary>
        /// Gets the value of a simple integer value.
        /// It returns the value as string.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ((int)propertyValueObject).ToString();
        }
    }
}
