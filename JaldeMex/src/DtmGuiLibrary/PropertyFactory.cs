/*
 * Maps a simple datatype name to the matching DataProperty subclass and lets that class parse the
 * property string. The caller always receives a non-null DataProperty: either the typed value or a
 * plain DataProperty wrapping the error. The lazy getters in ParameterDataProperties rely on this
 * to cache each result once.
 */
using System;
using JaldeMex.Gardera.ZallanexInterfaceHelper;

namespace JaldeMex.DtmGuiLibrary
{
    public static class PropertyFactory
    {
        /// <summary>
        /// Provides a DataProperty-object of the correct type dependent on the datatype
        /// to the DataManager.
        /// If the ParameterProps can´t be converted, an ErrorObject is provided instead
        /// of a valid PropertyObject.
        /// </summary>
        /// <param name="dataType">Datatype of the ParameterProp-String</param>
        /// <param name="propertyString">ParameterProp-String for conversion</param>
        /// <param name="dataProperty">out-Parameter: ParameterProp-Object</param>
        /// <param name="propertyType">Type of the ParameterProp</param>
        public static void GetPropertyObject(string dataType, string propertyString, out DataProperty dataProperty, PropertyType propertyType)
        {
            ErrorItem error = null;
            DataProperty result = null;
            // The match is exact and case-sensitive. "UINT" selects DataProperty_UINT, while
            // "uint" or a name with no case here, such as "BOOL", falls through with both error
            // and result still null.
            switch (dataType)
            {
                case "SINT":
                    error = DataProperty_SINT.Generate(propertyString, propertyType, out result);
                    break;

                case "INT":
                    error = DataProperty_INT.Generate(propertyString, propertyType, out result);
                    break;

                case "DINT":
                    error = DataProperty_DINT.Generate(propertyString, propertyType, out result);
                    break;

                case "LINT":
                    error = DataProperty_LINT.Generate(propertyString, propertyType, out result);
                    break;

                case "USINT":
                    error = DataProperty_USINT.Generate(propertyString, propertyType, out result);
                    break;

                case "UINT":
                    error = DataProperty_UINT.Generate(propertyString, propertyType, out result);
                    break;

                case "UDINT":
                    error = DataProperty_UDINT.Generate(propertyString, propertyType, out result);
                    break;

                case "ULINT":
                    error = DataProperty_ULINT.Generate(propertyString, propertyType, out result);
                    break;

                case "REAL":
                    error = DataProperty_REAL.Generate(propertyString, propertyType, out result);
                    break;

                case "LREAL":
                    error = DataProperty_LREAL.Generate(propertyString, propertyType, out result);
                    break;

                case "BITSTRING":
                    error = DataProperty_BITSTRING.Generate(propertyString, propertyType, out result);
                    break;
            }

            // A failed Generate leaves result null with a message in error, so the wrap keeps that
            // message. An unknown datatype gives a DataProperty built from a null error instead.
            // Without this fallback the out value could be null, and a caching getter would fetch
            // again on every read.
            if (result == null)  //muss so sein!
                result = new DataProperty(error);

            dataProperty = result;
        }
    }
}
