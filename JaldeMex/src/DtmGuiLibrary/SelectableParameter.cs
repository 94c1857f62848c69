namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Representation of a parameter for the selection list.
    /// </summary>
    public class SelectableParameter
    {
        /// <summary>
        /// All fields are set only in the constructor, so an instance never changes after it is
        /// built.
        /// </summary>
        private string parameterId;
        /// <summary>
        /// The identifier of the parameter.
        /// </summary>
        public string ParameterId
        {
            get
            {
                return parameterId;
            }
        }

        private string label;
        /// <summary>
        /// The label of the parameter.
        /// </summary>
        public string Label
        {
            get
            {
                return label;
            }
        }

        private string description;
        /// <summary>
        /// The description of the parameter.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
        }

        private string datatype;
        /// <summary>
        /// The datatype of the parameter (simple, struct, array, ...).
        /// </summary>
        public string Datatype
        {
            get
            {
                return datatype;
            }
        }

        private string access;
        /// <summary>
        /// The access of the parameter (r, rw, ...).
        /// </summary>
        public string Access
        {
            get
            {
                return access;
            }
        }

        /// <summary>
        /// Constructor of the SelectableParamter which collects descrption information about the parameter.
        /// </summary>
        /// <param name="parameterId"></param>
        /// <param name="label"></param>
        /// <param name="description"></param>
        /// <param name="datatype"></param>
        /// <param name="access"></param>
        public SelectableParameter(string parameterId, string label, string description, string datatype, string access)
        {
            // The strings are stored as given; null and empty values are kept and not replaced.
            this.parameterId = parameterId;
            this.label = label;
            this.description = description;
            this.datatype = datatype;
            this.access = access;
        }
    }
}
