namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Representation of a parameter for the parameter selection list.
    /// </summary>
    public class ParameterGroup
    {
        /// <summary>
        /// All fields are set only in the constructor and exposed read-only, so a group never
        /// changes after it is built.
        /// </summary>
        private string groupId;
        /// <summary>
        /// The groupId identifies the parameter group in the selectionList.
        /// </summary>
        public string GroupId
        {
            get
            {
                return groupId;
            }
        }

        private string label;
        /// <summary>
        /// The label of the parameter group.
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
        /// The description of the parameter group.
        /// </summary>
        public string Description
        {
            get
            {
                return description;
            }
        }

        private string kindOfAccess;
        /// <summary>
        /// The kind of access for whole parameter group (r, rw, ...).
        /// </summary>
        public string KindOfAccess
        {
            get
            {
                return kindOfAccess;
            }
        }

        /// <summary>
        /// Per its comment an empty value marks a root group; nothing in this class checks or
        /// enforces that.
        /// </summary>
        private string parentGroupId;
        /// <summary>
        /// The groupId of the parent parameter group. If the value is empty
        /// it is a root group of parameters.
        /// </summary>
        public string ParentGroupId
        {
            get
            {
                return parentGroupId;
            }
        }

        private string[] parameterGroups;
        /// <summary>
        /// A vector of childs of the parameter group (groupIds).
        /// </summary>
        public string[] ParameterGroups
        {
            get
            {
                // The array instance itself is returned, so a caller that changes an element also
                // changes this group.
                return parameterGroups;
            }
        }

        private string[] parameters;
        /// <summary>
        /// A vector of all parameters parameterIds of the parameter group which belong to this group
        /// and are not children of the child parameter groups.
        /// </summary>
        public string[] Parameters
        {
            get
            {
                // Holds only the parameters that sit directly in this group; parameters of child
                // groups are listed in those groups.
                return parameters;
            }
        }

        /// <summary>
        /// The Representation of a parameter group of the selction lists.
        /// </summary>
        /// <param name="groupId">The groupId identifies the parameter group in the selectionList.</param>
        /// <param name="label">The label of the parameter group</param>
        /// <param name="description">The description of the parameter group</param>
        /// <param name="kindOfAccess">The kind of access for whole parameter group (r, rw, ...)</param>
        /// <param name="parentGroupId">The groupId of the parent parameter group. If the value is empty it is a root group of parameters.</param>
        /// <param name="parameterGroups">A vector of childs of the parameter group (groupIds).</param>
        /// <param name="parameters">A vector of all parameters parameterIds of the parameter group which belong to this group and are not children of the child parameter groups.</param>
        public ParameterGroup(string groupId, string label, string description, string kindOfAccess, string parentGroupId, string[] parameterGroups, string[] parameters)
        {
            this.groupId = groupId;
            this.label = label;
            this.description = description;
            this.kindOfAccess = kindOfAccess;
            this.parentGroupId = parentGroupId;
            // The arrays passed in are kept without copying, so the caller and this group share
            // them.
            this.parameterGroups = parameterGroups;
            this.parameters = parameters;
        }
    }
}
