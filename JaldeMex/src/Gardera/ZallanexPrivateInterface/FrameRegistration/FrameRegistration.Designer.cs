using System.Xml.Serialization;

namespace JaldeMex.Gardera.ZallanexPrivateInterface.FrameRegistration
{
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class FrameRegistration {

        private ExpirationPolicy expirationPolicyField;
        private ActiveLicenseState activeLicenseStateField;

        /// <remarks/>
        public ExpirationPolicy ExpirationPolicy {
            get {
                return this.expirationPolicyField;
            }
            set {
                this.expirationPolicyField = value;
            }
        }

        /// <remarks/>
        public ActiveLicenseState ActiveLicenseState {
            get {
                return this.activeLicenseStateField;
            }
            set {
                this.activeLicenseStateField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class ExpirationPolicy {
        private ExpirationPolicyValue valueField;

        /// <remarks/>
        [XmlAttribute]
        public ExpirationPolicyValue value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class ActiveLicenseState {
        private ActiveTrialInfo activeTrialInfoField;
        private ActiveLicenseStateValue valueField;

        /// <remarks/>
        public ActiveTrialInfo ActiveTrialInfo {
            get {
                return this.activeTrialInfoField;
            }
            set {
                this.activeTrialInfoField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public ActiveLicenseStateValue value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class ActiveTrialInfo {
        private long numberField;
        private ActiveTrialInfoUnit unitField;

        /// <remarks/>
        [XmlAttribute]
        public long number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public ActiveTrialInfoUnit unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
    }
}
