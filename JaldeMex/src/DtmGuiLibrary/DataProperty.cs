using System;
using System.Xml.Serialization;


namespace JaldeMex.DtmGuiLibrary
{
    /// <summary> The base class DataProperty is the common base for the Datatypes
    /// that can be contained directly by a DataManagement class (Parameter,
    /// Datarecord, etc.). It handles the management, maintenance, the value for
    /// simple datatypes. 
    /// Object containing data element and error state.
    /// </summary>
    public class DataProperty
    {
        protected object propertyValueObject;   // Value of property
        private ErrorItem error;
        public ErrorItem Error
        {
            set { error = value; }
            get { return error; }
        }

        /// <summary> Exists indicates whether a DataProperty element contains the
        /// desired data object, or an error object
        /// </summary>
        /// <returns> TRUE if the desired data object exist, else FALSE
        /// </returns>
        public bool Exists
        {
            get
            {
                // An element exists when it holds a value or an error; an absent property, reported
                // at information or warning level, does not count.
                bool exists = false;
                if( propertyValueObject != null )
                {
                    exists  = true;
                }
                else if( error != null && error.ErrorLevel == ErrorItem.Level.Error )
                {
                    exists = true;
                }
                return exists;
            }
        }

        /// <summary> 
        /// <value>Gets a DataProperty element contains the desired data object</value>
        ///  </summary>
        /// <returns> Returns the value, if the element contains a data object.
        /// </returns>
        public virtual object Value()
        {
            return propertyValueObject;
        }

        public DataProperty()
        {
        }

        public DataProperty(ErrorItem e)
        {
            this.error = e;
        }

        /// <summary> Returns the toString Method
        /// </summary>
        /// <returns>propertyValue.toString()</returns>
        public override string ToString()
        {
            if( propertyValueObject != null )
            {
                return propertyValueObject.ToString();
            }
            // An element with no value prints as "NA".
            return "NA";
        }
    }


    /// <summary>
    /// The DataProperty_UDINT class provides procedures handling with
    /// data properties of type UDINT.
    /// </summary>
    public class DataProperty_UDINT : DataProperty
    {
        /// <summary> Initializes a new instance of the <see cref="DataProperty_UDINT"/> class.
        /// </summary>
        /// <param name="propertyValueObject"> The property value string. </param>
        /// <returns> The DataProperty_UDINT instance.
        /// </returns>
        private DataProperty_UDINT(object propertyValueObject)
        {
            // The constructor is private, so instances come only from Generate, which always
            // stores a UInt32.
            this.propertyValueObject = propertyValueObject;
        }

        /// <summary> Generates the specified property string.
        /// </summary>
        /// <param name="propertyString"> The property string. </param>
        /// <param name="propertyType"> Type of the property. </param>
        /// <param name="dataProperty"> The data property.</param>
        /// <returns> ErrorItem, null if no error</returns>
        public static ErrorItem Generate(string propertyString,
                                         PropertyType propertyType,
                                         out DataProperty dataProperty)
        {
            ErrorItem result = null;
            // On failure dataProperty stays null and the parse error message is returned as an
            // ErrorItem.
            dataProperty = null;

            try
            {
                UInt32 UDIntVal = DataManagement.UInt32_Parse(propertyString);
                dataProperty = new DataProperty_UDINT(UDIntVal);
            }
            catch( Exception e )
            {
                // Any parse exception, such as bad format or overflow, becomes an ErrorItem
                // instead of being thrown.
                result = new ErrorItem(e.Message);
            }
            return result;
        }


        public override object Value()
        {
            // The cast cannot fail, because Generate only ever stores a UInt32 here.
            return ((UInt32)propertyValueObject);
        }

        public override string ToString()
        {
            return ((UInt32)propertyValueObject).ToString();
        }
    }
}
