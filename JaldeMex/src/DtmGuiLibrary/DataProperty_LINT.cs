using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Internal datatype LINT
    /// </summary>
    public class DataProperty_LINT : DataProperty
    {

        /// <summary>
        /// Private Constructor. Generate is used.
        /// </summary>
        /// <param name="propertyValueObject"></param>
        private DataProperty_LINT(object propertyValueObject)
        {
            // The value is stored boxed as long. Value and ToString unbox it as long, so only
            // Generate may construct an instance.
            this.propertyValueObject = propertyValueObject;
        }

        /// <summary>
        /// Generates a DataProperty.
        /// </summary>
        /// <param name="propertyString">String value of the property.</param>
        /// <param name="propertyType">Property type.</param>
        /// <param name="dataProperty">generated data property</param>
        /// <returns>Possible error</returns>
        public static ErrorItem Generate(string propertyString, PropertyType propertyType, out DataProperty dataProperty)
        {
            ErrorItem error = null;
            dataProperty = null;
            try
            {
                // Any exception thrown while parsing becomes an error item carrying the exception
                // message. In that case dataProperty stays null.
                long propertyValueObject = DataManagement.Int64_Parse(propertyString);
                dataProperty = new DataProperty_LINT(propertyValueObject);
            }
            catch (Exception ex)
            {
                error = new ErrorItem(ex.Message);
            }
            return error;
        }

        /// <summary>
        /// The native value of the property as a long value.
        /// </summary>
        /// <returns></returns>
        public override object Value()
        {
            // The unbox requires the stored object to be exactly a long, which the constructor
            // guarantees.
            return (long)this.propertyValueObject;
        }

        /// <summary>
        /// String value of the long value.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ((long)this.propertyValueObject).ToString();
        }
    }
}
