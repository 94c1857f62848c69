/*
 * Reads a parameter's limits, step and scaling factors from the data manager on first access and
 * caches them on this object. Limits and step go through PropertyFactory, keyed by the parameter's
 * simple datatype name, so each comes back either as the typed DataProperty for that datatype or
 * as a DataProperty carrying an error. Multiplier, offset and unit scaling are parsed as doubles
 * with GlobalData.DdxmlCulture. They fall back to 1, 0 and 1 when reading or parsing fails.
 * Nothing is fetched twice: a failure is cached just like a success.
 */
using System;
using JaldeMex.Gardera.ZallanexInterfaceHelper;

namespace JaldeMex.DtmGuiLibrary
{
    public class ParameterDataProperties
    {
        /// <summary>
        /// The owning parameter supplies the handle, the data manager interfaces and the datatype
        /// name that every getter below uses.
        /// </summary>
        ParameterData parentParameterData;

        public ParameterDataProperties(ParameterData parent)
        {
            parentParameterData = parent;
        }

        private string simpleDatatype
        {
            get
            {
                // This name must match one of PropertyFactory's case labels exactly, such as
                // "UINT". Any other name yields a DataProperty built from a null error.
                return parentParameterData.Dtd.SimpleTypeName;
            }
        }

        /// <summary>
        /// Each is*Set flag marks that its value has been fetched once. It is set before the fetch,
        /// so an error or a bad string is not retried on a later read.
        /// </summary>
        bool isMultiplierSet;
        double multiplier;

        bool isOffsetSet;
        double offset;

        bool isUnitScalingSet;
        double unitScaling;


        #region DataProperty-Accessors

        private DataProperty lowLimit;
        public DataProperty LowLimit
        {
            get
            {
                // A null field means not yet fetched. After the first read it is never null,
                // because GetPropertyObject always hands back an object and the error branch
                // stores one too.
                if (lowLimit == null)
                {
                    string propertyString;
                    ErrorItem error;

                    IParameterProperty iParameterProperty = parentParameterData.DataManager.IParameterProperty;
                    error = iParameterProperty.GetPropertyValue(parentParameterData.ParameterHandle, ParameterProperty.lowLimit, out propertyString);
                    if (error == null)
                    {
                        PropertyFactory.GetPropertyObject(simpleDatatype, propertyString, out lowLimit, PropertyType.LowLimit);
                    }
                    else
                    {
                        // A failed read from the data manager is cached as an error DataProperty,
                        // so callers inspect the returned object instead of getting null.
                        lowLimit = new DataProperty(error);
                    }
                }
                return lowLimit;
            }
        }
        private DataProperty highLimit;
        public DataProperty HighLimit
        {
            get 
            {
                if (highLimit == null)
                {
                    string propertyString;
                    ErrorItem error;

                    IParameterProperty iParameterProperty = parentParameterData.DataManager.IParameterProperty;
                    error = iParameterProperty.GetPropertyValue(parentParameterData.ParameterHandle, ParameterProperty.highLimit, out propertyString);
                    if (error == null)
                    {
                        PropertyFactory.GetPropertyObject(simpleDatatype, propertyString, out highLimit, PropertyType.HighLimit);
                    }
                    else
                    {
                        highLimit = new DataProperty(error);
                    }
                }
                return highLimit; 
            }
        }

        private DataProperty step;
        public DataProperty Step
        {
            get 
            {
                if (step == null)
                {
                    string propertyString;
                    ErrorItem error;

                    IParameterProperty iParameterProperty = parentParameterData.DataManager.IParameterProperty;
                    error = iParameterProperty.GetPropertyValue(parentParameterData.ParameterHandle, ParameterProperty.step, out propertyString);
                    if (error == null)
                    {
                        PropertyFactory.GetPropertyObject(simpleDatatype, propertyString, out step, PropertyType.Step);
                    }
                    else
                    {
                        step = new DataProperty(error);
                    }
                }
                return step; 
            }
        }
        #endregion properties

        #region Multiplier, Offset

        /// <summary>
        /// Descaled Value = value * Multiplier + Offset
        /// </summary>
        public double Multiplier
        {
            get
            {
                if (!this.isMultiplierSet)
                {
                    this.isMultiplierSet = true;
                    IParameterInfo iParameterInfo = parentParameterData.DataManager.IParameterInfo;
                    string propertyString;
                    ErrorItem error = iParameterInfo.GetMultiplier(parentParameterData.ParameterHandle, out propertyString);
                    if (error == null)
                    {
                        try
                        {
                            multiplier = Double.Parse(propertyString, GlobalData.DdxmlCulture);
                        }
                        catch
                        {
                            // A string that does not parse falls back to 1, the factor that leaves
                            // values unchanged. A read error below does the same.
                            multiplier = 1;
                        }
                    }
                    else
                    {
                        multiplier = 1;
                    }
                }
                // Worked with the formula above: multiplier 0.1 and offset -40 turn a value of 500
                // into 500 * 0.1 + (-40) = 10.
                return multiplier;
            }
        }

        public double Offset
        {
            get
            {
                if (!this.isOffsetSet)
                {
                    this.isOffsetSet = true;
                    IParameterInfo iParameterInfo = parentParameterData.DataManager.IParameterInfo;
                    string propertyString;
                    ErrorItem error = iParameterInfo.GetOffset(parentParameterData.ParameterHandle, out propertyString);
                    if (error == null)
                    {
                        try
                        {
                            offset = Double.Parse(propertyString, GlobalData.DdxmlCulture);
                        }
                        catch
                        {
                            // Offset falls back to 0, the neutral term, on a parse failure or a
                            // read error, so a parameter without an offset adds nothing.
                            offset = 0;
                        }
                    }
                    else
                    {
                        offset = 0;
                    }
                }
                return offset;
            }
        }
        #endregion Multiplier, Offset

        /// <summary>
        /// Unit scaling is read through IParameterProperty like the limits, not through
        /// IParameterInfo like multiplier and offset. It is cached the same way as those two and
        /// defaults to 1 like the multiplier.
        /// </summary>
        public double UnitScaling
        {
            get
            {
                if (!this.isUnitScalingSet)
                {
                    this.isUnitScalingSet = true;
                    IParameterProperty iParameterProperty = parentParameterData.DataManager.IParameterProperty;
                    string propertyString;
                    ErrorItem error = iParameterProperty.GetPropertyValue(parentParameterData.ParameterHandle, ParameterProperty.unitScaling, out propertyString);
                    if (error == null)
                    {
                        try
                        {
                            unitScaling = Double.Parse(propertyString, GlobalData.DdxmlCulture);
                        }
                        catch
                        {
                            unitScaling = 1;
                        }
                    }
                    else
                    {
                        unitScaling = 1;
                    }
                }
                return unitScaling;
            }
        }
    }
}
