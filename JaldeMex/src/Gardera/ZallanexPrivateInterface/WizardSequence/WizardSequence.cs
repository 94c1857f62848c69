namespace JaldeMex.Gardera.ZallanexPrivateInterface.WizardSequence
{
  using System.Xml.Serialization;

  /// <remarks/>
  [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
  public class WizardSequence
  {
    private WizardPage[] wizardPageField;
    private string nbPagesField;
    private string dtmNameField;
    private string dtmDeviceTypeIDField;

    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("WizardPage")]
    public WizardPage[] WizardPage
    {
      get
      {
        return this.wizardPageField;
      }
      set
      {
        this.wizardPageField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string nbPages
    {
      get
      {
        return this.nbPagesField;
      }
      set
      {
        this.nbPagesField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string dtmName
    {
      get
      {
        return this.dtmNameField;
      }
      set
      {
        this.dtmNameField = value;
      }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string dtmDeviceTypeID
    {
      get
      {
        return this.dtmDeviceTypeIDField;
      }
      set
      {
        this.dtmDeviceTypeIDField = value;
      }
    }
  }

}
