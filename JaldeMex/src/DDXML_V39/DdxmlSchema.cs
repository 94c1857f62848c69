namespace DDXML_V39
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum physicalInterfaceInterface {
        
        RS485,
        
        RS232,
        
        RS422,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum parityDefaultValue {
        
        none,
        
        odd,
        
        even,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum versionVersionType {
        
        SW,
        
        FW,
        
        HW,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum supportedServiceListSupportedServiceName {
        
        readCoils,
        
        readDiscreteInputs,
        
        readHoldingRegisters,
        
        readInputRegisters,
        
        writeSingleCoil,
        
        writeSingleRegister,
        
        readExceptionStatus,
        
        diagnostic,
        
        getCommEventCounter,
        
        getCommEventLog,
        
        writeMultipleCoils,
        
        writeMultipleRegisters,
        
        reportSlaveID,
        
        readFileRecord,
        
        writeFileRecord,
        
        maskWriteRegister,
        
        readWriteMultipleRegisters,
        
        readFIFOQueue,
        
        encapsulatedInterfaceTransport,
        
        readDeviceIdentification,
        
        userDefined,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum varDeclarationSemantics {
        
        data,
        
        status,
        
        echo,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum registerPaddingNumberOfRegister {
        
        [System.Xml.Serialization.XmlEnumAttribute("1")]
        Item1,
        
        [System.Xml.Serialization.XmlEnumAttribute("2")]
        Item2,
        
        [System.Xml.Serialization.XmlEnumAttribute("4")]
        Item4,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class ISO15745Profile {
        
        private object itemField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ProfileBody", typeof(ProfileBody))]
        [System.Xml.Serialization.XmlElementAttribute("ProfilesBody", typeof(ProfilesBody))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class ProfilesBody {
        
        private ProfileBody[] profileBodyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ProfileBody")]
        public ProfileBody[] ProfileBody {
            get {
                return this.profileBodyField;
            }
            set {
                this.profileBodyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class ProfileBody {
        
        private DeviceFunction[] deviceFunctionField;
        
        private ApplicationProcess[] applicationProcessField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DeviceFunction")]
        public DeviceFunction[] DeviceFunction {
            get {
                return this.deviceFunctionField;
            }
            set {
                this.deviceFunctionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ApplicationProcess")]
        public ApplicationProcess[] ApplicationProcess {
            get {
                return this.applicationProcessField;
            }
            set {
                this.applicationProcessField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class DeviceFunction {
        
        private picture[] picturesListField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("picture", IsNullable=false)]
        public picture[] picturesList {
            get {
                return this.picturesListField;
            }
            set {
                this.picturesListField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class picture {
        
        private string uRIField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="anyURI")]
        public string URI {
            get {
                return this.uRIField;
            }
            set {
                this.uRIField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class ApplicationProcess {
        
        private dataTypeList dataTypeListField;
        
        private functionType[] functionTypeListField;
        
        private functionInstanceList functionInstanceListField;
        
        private parameter[] parameterListField;
        
        private parameterGroup[] parameterGroupListField;
        
        /// <remarks/>
        public dataTypeList dataTypeList {
            get {
                return this.dataTypeListField;
            }
            set {
                this.dataTypeListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("functionType", IsNullable=false)]
        public functionType[] functionTypeList {
            get {
                return this.functionTypeListField;
            }
            set {
                this.functionTypeListField = value;
            }
        }
        
        /// <remarks/>
        public functionInstanceList functionInstanceList {
            get {
                return this.functionInstanceListField;
            }
            set {
                this.functionInstanceListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("parameter", IsNullable=false)]
        public parameter[] parameterList {
            get {
                return this.parameterListField;
            }
            set {
                this.parameterListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("parameterGroup", IsNullable=false)]
        public parameterGroup[] parameterGroupList {
            get {
                return this.parameterGroupListField;
            }
            set {
                this.parameterGroupListField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class dataTypeList {
        
        private array[] arrayField;
        
        private @struct[] structField;
        
        private @enum[] enumField;
        
        private derived[] derivedField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("array")]
        public array[] array {
            get {
                return this.arrayField;
            }
            set {
                this.arrayField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("struct")]
        public @struct[] @struct {
            get {
                return this.structField;
            }
            set {
                this.structField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("enum")]
        public @enum[] @enum {
            get {
                return this.enumField;
            }
            set {
                this.enumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("derived")]
        public derived[] derived {
            get {
                return this.derivedField;
            }
            set {
                this.derivedField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class array {
        
        private subrange[] subrangeField;
        
        private object itemField;
        
        private ItemChoiceType itemElementNameField;
        
        private string uniqueIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("subrange")]
        public subrange[] subrange {
            get {
                return this.subrangeField;
            }
            set {
                this.subrangeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BITSTRING", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("BOOL", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("BYTE", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("CHAR", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("DINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("DWORD", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("INT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("LINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("LREAL", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("LWORD", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("REAL", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("SINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("STRING", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("UDINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("UINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("ULINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("USINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("WORD", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("WSTRING", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("dataTypeIDRef", typeof(dataTypeIDRef))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class subrange {
        
        private long lowerLimitField;
        
        private long upperLimitField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long lowerLimit {
            get {
                return this.lowerLimitField;
            }
            set {
                this.lowerLimitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public long upperLimit {
            get {
                return this.upperLimitField;
            }
            set {
                this.upperLimitField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class derived {
        
        private string uniqueIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class @enum {
        
        private object bITSTRINGField;
        
        private object bOOLField;
        
        private object bYTEField;
        
        private object cHARField;
        
        private object dINTField;
        
        private object dWORDField;
        
        private object iNTField;
        
        private object lINTField;
        
        private object lREALField;
        
        private object lWORDField;
        
        private object rEALField;
        
        private object sINTField;
        
        private object sTRINGField;
        
        private object uDINTField;
        
        private object uINTField;
        
        private object uLINTField;
        
        private object uSINTField;
        
        private object wORDField;
        
        private object wSTRINGField;
        
        private enumValue[] enumValueField;
        
        private string uniqueIDField;
        
        private string sizeField;
        
        /// <remarks/>
        public object BITSTRING {
            get {
                return this.bITSTRINGField;
            }
            set {
                this.bITSTRINGField = value;
            }
        }
        
        /// <remarks/>
        public object BOOL {
            get {
                return this.bOOLField;
            }
            set {
                this.bOOLField = value;
            }
        }
        
        /// <remarks/>
        public object BYTE {
            get {
                return this.bYTEField;
            }
            set {
                this.bYTEField = value;
            }
        }
        
        /// <remarks/>
        public object CHAR {
            get {
                return this.cHARField;
            }
            set {
                this.cHARField = value;
            }
        }
        
        /// <remarks/>
        public object DINT {
            get {
                return this.dINTField;
            }
            set {
                this.dINTField = value;
            }
        }
        
        /// <remarks/>
        public object DWORD {
            get {
                return this.dWORDField;
            }
            set {
                this.dWORDField = value;
            }
        }
        
        /// <remarks/>
        public object INT {
            get {
                return this.iNTField;
            }
            set {
                this.iNTField = value;
            }
        }
        
        /// <remarks/>
        public object LINT {
            get {
                return this.lINTField;
            }
            set {
                this.lINTField = value;
            }
        }
        
        /// <remarks/>
        public object LREAL {
            get {
                return this.lREALField;
            }
            set {
                this.lREALField = value;
            }
        }
        
        /// <remarks/>
        public object LWORD {
            get {
                return this.lWORDField;
            }
            set {
                this.lWORDField = value;
            }
        }
        
        /// <remarks/>
        public object REAL {
            get {
                return this.rEALField;
            }
            set {
                this.rEALField = value;
            }
        }
        
        /// <remarks/>
        public object SINT {
            get {
                return this.sINTField;
            }
            set {
                this.sINTField = value;
            }
        }
        
        /// <remarks/>
        public object STRING {
            get {
                return this.sTRINGField;
            }
            set {
                this.sTRINGField = value;
            }
        }
        
        /// <remarks/>
        public object UDINT {
            get {
                return this.uDINTField;
            }
            set {
                this.uDINTField = value;
            }
        }
        
        /// <remarks/>
        public object UINT {
            get {
                return this.uINTField;
            }
            set {
                this.uINTField = value;
            }
        }
        
        /// <remarks/>
        public object ULINT {
            get {
                return this.uLINTField;
            }
            set {
                this.uLINTField = value;
            }
        }
        
        /// <remarks/>
        public object USINT {
            get {
                return this.uSINTField;
            }
            set {
                this.uSINTField = value;
            }
        }
        
        /// <remarks/>
        public object WORD {
            get {
                return this.wORDField;
            }
            set {
                this.wORDField = value;
            }
        }
        
        /// <remarks/>
        public object WSTRING {
            get {
                return this.wSTRINGField;
            }
            set {
                this.wSTRINGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("enumValue")]
        public enumValue[] enumValue {
            get {
                return this.enumValueField;
            }
            set {
                this.enumValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class enumValue {
        
        private object[] itemsField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("description", typeof(vendorTextDescription))]
        [System.Xml.Serialization.XmlElementAttribute("label", typeof(vendorTextLabel))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value {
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class @struct {
        
        private varDeclaration[] varDeclarationField;
        
        private string uniqueIDField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("varDeclaration")]
        public varDeclaration[] varDeclaration {
            get {
                return this.varDeclarationField;
            }
            set {
                this.varDeclarationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class varDeclaration {
        
        private object[] itemsField;
        
        private object itemField;
        
        private ItemChoiceType itemElementNameField;
        
        private string uniqueIDField;
        
        private string nameField;
        
        private string sizeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("description", typeof(vendorTextDescription))]
        [System.Xml.Serialization.XmlElementAttribute("label", typeof(vendorTextLabel))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BITSTRING", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("BOOL", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("BYTE", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("CHAR", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("DINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("DWORD", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("INT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("LINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("LREAL", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("LWORD", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("REAL", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("SINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("STRING", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("UDINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("UINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("ULINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("USINT", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("WORD", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("WSTRING", typeof(object))]
        [System.Xml.Serialization.XmlElementAttribute("dataTypeIDRef", typeof(dataTypeIDRef))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string size {
            get {
                return this.sizeField;
            }
            set {
                this.sizeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class dataTypeIDRef {
        
        private string uniqueIDRefField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string uniqueIDRef {
            get {
                return this.uniqueIDRefField;
            }
            set {
                this.uniqueIDRefField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class functionType {
        
        private interfaceList interfaceListField;
        
        private string uniqueIDField;
        
        /// <remarks/>
        public interfaceList interfaceList {
            get {
                return this.interfaceListField;
            }
            set {
                this.interfaceListField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class interfaceList {
        
        private varDeclaration[] inputVarsField;
        
        private varDeclaration[] outputVarsField;
        
        private varDeclaration[] configVarsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("varDeclaration", IsNullable=false)]
        public varDeclaration[] inputVars {
            get {
                return this.inputVarsField;
            }
            set {
                this.inputVarsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("varDeclaration", IsNullable=false)]
        public varDeclaration[] outputVars {
            get {
                return this.outputVarsField;
            }
            set {
                this.outputVarsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("varDeclaration", IsNullable=false)]
        public varDeclaration[] configVars {
            get {
                return this.configVarsField;
            }
            set {
                this.configVarsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class functionInstanceList {
        
        private functionInstance[] functionInstanceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("functionInstance")]
        public functionInstance[] functionInstance {
            get {
                return this.functionInstanceField;
            }
            set {
                this.functionInstanceField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class functionInstance {
        
        private string uniqueIDField;
        
        private string typeIDRefField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string typeIDRef {
            get {
                return this.typeIDRefField;
            }
            set {
                this.typeIDRefField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class parameter {
        
        private object[] itemsField;
        
        private variableRef[] variableRefField;
        
        private property[] propertyField;
        
        private string uniqueIDField;
        
        private parameterAccess accessField;
        
        private string multiplierField;
        
        private string offsetField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("description", typeof(vendorTextDescription))]
        [System.Xml.Serialization.XmlElementAttribute("label", typeof(vendorTextLabel))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("variableRef")]
        public variableRef[] variableRef {
            get {
                return this.variableRefField;
            }
            set {
                this.variableRefField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("property")]
        public property[] property {
            get {
                return this.propertyField;
            }
            set {
                this.propertyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public parameterAccess access {
            get {
                return this.accessField;
            }
            set {
                this.accessField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string multiplier {
            get {
                return this.multiplierField;
            }
            set {
                this.multiplierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class variableRef {
        
        private instanceIDRef[] instanceIDRefField;
        
        private variableIDRef variableIDRefField;
        
        private memberRef[] memberRefField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("instanceIDRef")]
        public instanceIDRef[] instanceIDRef {
            get {
                return this.instanceIDRefField;
            }
            set {
                this.instanceIDRefField = value;
            }
        }
        
        /// <remarks/>
        public variableIDRef variableIDRef {
            get {
                return this.variableIDRefField;
            }
            set {
                this.variableIDRefField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("memberRef")]
        public memberRef[] memberRef {
            get {
                return this.memberRefField;
            }
            set {
                this.memberRefField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class instanceIDRef {
        
        private string uniqueIDRefField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string uniqueIDRef {
            get {
                return this.uniqueIDRefField;
            }
            set {
                this.uniqueIDRefField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class variableIDRef {
        
        private string uniqueIDRefField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string uniqueIDRef {
            get {
                return this.uniqueIDRefField;
            }
            set {
                this.uniqueIDRefField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class memberRef {
        
        private string uniqueIDRefField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string uniqueIDRef {
            get {
                return this.uniqueIDRefField;
            }
            set {
                this.uniqueIDRefField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class property {
        
        private string nameField;
        
        private string valueField;
        
        private string parameterIDRefField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string parameterIDRef {
            get {
                return this.parameterIDRefField;
            }
            set {
                this.parameterIDRefField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class parameterGroup {
        
        private object[] itemsField;
        
        private parameterGroup[] parameterGroup1Field;
        
        private parameterRef[] parameterRefField;
        
        private string uniqueIDField;
        
        private string kindOfAccessField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("description", typeof(vendorTextDescription))]
        [System.Xml.Serialization.XmlElementAttribute("label", typeof(vendorTextLabel))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("parameterGroup")]
        public parameterGroup[] parameterGroup1 {
            get {
                return this.parameterGroup1Field;
            }
            set {
                this.parameterGroup1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("parameterRef")]
        public parameterRef[] parameterRef {
            get {
                return this.parameterRefField;
            }
            set {
                this.parameterRefField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="ID")]
        public string uniqueID {
            get {
                return this.uniqueIDField;
            }
            set {
                this.uniqueIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string kindOfAccess {
            get {
                return this.kindOfAccessField;
            }
            set {
                this.kindOfAccessField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class parameterRef {
        
        private string uniqueIDRefField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="IDREF")]
        public string uniqueIDRef {
            get {
                return this.uniqueIDRefField;
            }
            set {
                this.uniqueIDRefField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class vendorTextLabel {
        
        private string langField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="language")]
        public string lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class vendorTextDescription {
        
        private string langField;
        
        private string valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="language")]
        public string lang {
            get {
                return this.langField;
            }
            set {
                this.langField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class profileCombinations {
        
        private assembly[] assemblyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("assembly")]
        public assembly[] assembly {
            get {
                return this.assemblyField;
            }
            set {
                this.assemblyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class assembly {
        
        private IOBase iOBaseField;
        
        private communicationModule[] communicationModuleField;
        
        private string nameField;
        
        /// <remarks/>
        public IOBase IOBase {
            get {
                return this.iOBaseField;
            }
            set {
                this.iOBaseField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("communicationModule")]
        public communicationModule[] communicationModule {
            get {
                return this.communicationModuleField;
            }
            set {
                this.communicationModuleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class IOBase {
        
        private module[] moduleField;
        
        private IOExtension[] iOExtensionField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("module")]
        public module[] module {
            get {
                return this.moduleField;
            }
            set {
                this.moduleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("IOExtension")]
        public IOExtension[] IOExtension {
            get {
                return this.iOExtensionField;
            }
            set {
                this.iOExtensionField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class IOExtension {
        
        private module[] moduleField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("module")]
        public module[] module {
            get {
                return this.moduleField;
            }
            set {
                this.moduleField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class module {
        
        private string fileField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string file {
            get {
                return this.fileField;
            }
            set {
                this.fileField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.jaldemex.com", IsNullable=false)]
    public class communicationModule {
        
        private string fileField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string file {
            get {
                return this.fileField;
            }
            set {
                this.fileField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        BITSTRING,
        
        BOOL,
        
        BYTE,
        
        CHAR,
        
        DINT,
        
        DWORD,
        
        INT,
        
        LINT,
        
        LREAL,
        
        LWORD,
        
        REAL,
        
        SINT,
        
        STRING,
        
        UDINT,
        
        UINT,
        
        ULINT,
        
        USINT,
        
        WORD,
        
        WSTRING,
        
        dataTypeIDRef,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum parameterAccess {
        
        @const,
        
        read,
        
        write,
        
        readWrite,
        
        readWriteInput,
        
        readWriteOutput,
        
        noAccess,
    }
}
