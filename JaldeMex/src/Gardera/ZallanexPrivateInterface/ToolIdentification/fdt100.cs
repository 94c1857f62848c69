namespace JaldeMex.Gardera.ZallanexPrivateInterface.ToolIdentification
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum GarderaLevelValue {
        
        Gardera1,
        
        Gardera2,
        
        Gardera3,
        
        Gardera4,
    }
}

namespace JaldeMex.Gardera.ZallanexPrivateInterface.StatusList
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum StatusStyle {
        
        text,
        
        image,
        
        imageAndText,
    }
}

namespace JaldeMex.Gardera.ZallanexPrivateInterface.FrameRegistration
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum ExpirationPolicyValue {
        
        LS_DEMO,
        
        LS_EXECUTION_COUNT,
        
        LS_PERIODIC,
        
        LS_SHAREWARE,
        
        LS_NONE,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum ActiveLicenseStateValue {
        
        LS_ERROR_RAISED,
        
        LS_TRIAL,
        
        LS_REGISTERED,
        
        LS_AUTHORIZED,
        
        LS_EXPIRED,
        
        LS_TRANSFERRED,
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public enum ActiveTrialInfoUnit {
        
        DAY_COUNT,
        
        LAUNCH_COUNT,
    }
}
