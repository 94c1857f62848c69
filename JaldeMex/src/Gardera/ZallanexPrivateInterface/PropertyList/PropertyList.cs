using System;
using System.Xml.Serialization;

namespace JaldeMex.Gardera.ZallanexPrivateInterface.PropertyList
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class PropertyList
    {
        private Property[] propertyField;
        [System.Xml.Serialization.XmlElementAttribute("Property")]
        public Property[] Property
        {
            get
            {
                return this.propertyField;
            }
            set
            {
                this.propertyField = value;
            } }
    }
}
