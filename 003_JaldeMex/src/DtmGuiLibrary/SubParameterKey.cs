namespace JaldeMex.DtmGuiLibrary
{
    class SubParameterKey
    {
        private string elementName;

        private ParameterData parameterData;

        /// <summary>
        /// Holds only the element name and the owning parameter.
        /// </summary>
        public SubParameterKey(string elementName, ParameterData parameterData)
        {
            this.elementName = elementName;
            this.parameterData = parameterData;
        }
    }
}
