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
}
