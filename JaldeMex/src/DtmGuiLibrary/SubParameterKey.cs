/*
 * Key for a sub-parameter. Two keys are equal when the element names match as strings and both
 * refer to the very same ParameterData instance.
 */
namespace JaldeMex.DtmGuiLibrary
{
    class SubParameterKey
    {
        private string elementName;

        private ParameterData parameterData;

        public SubParameterKey(string elementName, ParameterData parameterData)
        {
            this.elementName = elementName;
            this.parameterData = parameterData;
        }

        /// <summary>
        /// Two keys are equal for the same element name of the same owning parameter.
        /// </summary>
        public override bool Equals(object obj)
        {
            SubParameterKey other = obj as SubParameterKey;
            return other != null && other.elementName == elementName && ReferenceEquals(other.parameterData, parameterData);
        }

        public override int GetHashCode()
        {
            // RuntimeHelpers.GetHashCode hashes by identity, which matches the ReferenceEquals
            // test in Equals. A null name contributes 0.
            return (elementName == null ? 0 : elementName.GetHashCode()) ^ System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(parameterData);
        }
    }
}
