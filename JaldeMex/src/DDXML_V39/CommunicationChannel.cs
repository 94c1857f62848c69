using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;

namespace DDXML_V39
{
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.jaldemex.com", IsNullable = false)]
	[System.CLSCompliantAttribute(false)]
	public class channel
	{

		private functionTypeIDRef[] channelAssignmentField;

		private configuredChannel configuredChannelField;

		private string uniqueIDField;

		private uint numberField;

		/// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("functionTypeIDRef", IsNullable = false)]
		public functionTypeIDRef[] channelAssignment
		{
			get
			{
				return this.channelAssignmentField;
			}
			set
			{
				this.channelAssignmentField = value;
			}
		}

		/// <remarks/>
		public configuredChannel configuredChannel
		{
			get
			{
				return this.configuredChannelField;
			}
			set
			{
				this.configuredChannelField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(DataType = "ID")]
		public string uniqueID
		{
			get
			{
				return this.uniqueIDField;
			}
			set
			{
				this.uniqueIDField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public uint number
		{
			get
			{
				return this.numberField;
			}
			set
			{
				this.numberField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.jaldemex.com", IsNullable = false)]
	[System.CLSCompliantAttribute(false)]
	public class channelAssignment
	{

		private functionTypeIDRef[] functionTypeIDRefField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("functionTypeIDRef")]
		public functionTypeIDRef[] functionTypeIDRef
		{
			get
			{
				return this.functionTypeIDRefField;
			}
			set
			{
				this.functionTypeIDRefField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.jaldemex.com", IsNullable = false)]
	[System.CLSCompliantAttribute(false)]
	public class configuredChannel
	{

		private instanceIDRef instanceIDRefField;

		/// <remarks/>
		public instanceIDRef instanceIDRef
		{
			get
			{
				return this.instanceIDRefField;
			}
			set
			{
				this.instanceIDRefField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.jaldemex.com", IsNullable = false)]
	[System.CLSCompliantAttribute(false)]
	public class functionTypeIDRef
	{
		private string uniqueIDRefField;

		private uint maxInstanceField;

		private bool maxInstanceFieldSpecified;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute(DataType = "IDREF")]
		public string uniqueIDRef
		{
			get
			{
				return this.uniqueIDRefField;
			}
			set
			{
				this.uniqueIDRefField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public uint maxInstance
		{
			get
			{
				return this.maxInstanceField;
			}
			set
			{
				this.maxInstanceField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool maxInstanceSpecified
		{
			get
			{
				return this.maxInstanceFieldSpecified;
			}
			set
			{
				this.maxInstanceFieldSpecified = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.jaldemex.com", IsNullable = false)]
	[System.CLSCompliantAttribute(false)]
	public class topologicalPath
	{

		private topologicalElement[] topologicalElementField;

		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("topologicalElement")]
		public topologicalElement[] topologicalElement
		{
			get
			{
				return this.topologicalElementField;
			}
			set
			{
				this.topologicalElementField = value;
			}
		}
	}

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
	[System.Xml.Serialization.XmlRootAttribute(Namespace = "http://www.jaldemex.com", IsNullable = false)]
	[System.CLSCompliantAttribute(false)]
	public class topologicalElement
	{
		private string levelField;

		private string nameField;

		private string valueField;

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string level
		{
			get
			{
				return this.levelField;
			}
			set
			{
				this.levelField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string name
		{
			get
			{
				return this.nameField;
			}
			set
			{
				this.nameField = value;
			}
		}

		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string value
		{
			get
			{
				return this.valueField;
			}
			set
			{
				this.valueField = value;
			}
		}
	}
}
