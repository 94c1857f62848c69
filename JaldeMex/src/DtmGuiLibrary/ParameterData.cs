using System;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Holds the class ParameterData which represents the single parameter in the DTM.
    /// The implementation of the IParameterData interface.
    /// </summary>
    public class ParameterData : IParameterData
    {
        private ParameterDataKind kind;
        private DataManagement owner;
        private ParameterDataValue parameterValue;
        private DatatypeDescriptor dtd;
        private int parameterHandle;
        private string parameterId;
        private ErrorItem errorItem;
        private ParameterDataProperties parameterDataProperties;
        private InfoToolTip toolTipInfo;
        private ParameterDataState parameterDataState;
        private StatesOverride statesOverride;
        public byte[] ValueImage
        {
            get
            {
                // A sub parameter has no image of its own and uses its parent's image, recursively
                // up to the Normal parameter; for that parameter the raw value must be a byte[] or
                // the cast throws.
                return (kind == ParameterDataKind.Normal) ? (byte[])parameterValue.GetRawValue() : parent.ValueImage;
            }
        }

        public int BitOffset
        {
            get { return bitoffset; }
        }

        /// <summary>
        /// The ParameterDataKind of the ParameterData object.
        /// </summary>
        public ParameterDataKind Kind
        {
            get
            {
                return kind;
            }
        }

        /// <summary>
        /// Represents the state of the ParameterData instance. If it is not ParameterDataOk
        /// the method ErrorItem gets more information why.
        /// </summary>
        public ParameterDataState ParameterDataState
        {
            get
            {
                return parameterDataState;
            }
        }

        /// <summary>
        /// Gets the ErrorItem of the parameter if the ParameterData state is not ParameterDataOk.
        /// </summary>
        public ErrorItem ErrorItem
        {
            get
            {
                return errorItem;
            }
        }

        /// <summary>
        /// Gets the parameterHandle of the ParameterData object
        /// </summary>
        public int ParameterHandle
        {
            get
            {
                return parameterHandle;
            }
        }

        /// <summary>
        /// Gets the parameterId of the ParameterData object.
        /// </summary>
        public string ParameterID
        {
            get
            {
                return parameterId;
            }
        }

        /// <summary>
        /// Gets the DtmFormControl object of the parameter
        /// </summary>
        public DtmFormControl DtmFormControlObject
        {
            get
            {
                return owner.DtmFormControlObject;
            }
        }

        /// <summary>
        /// Gets and sets the ParameterDataProperties of the paramter
        /// </summary>
        public ParameterDataProperties ParameterDataProperties
        {
            get
            {
                return parameterDataProperties;
            }
            set
            {
                parameterDataProperties = value;
            }
        }

        /// <summary>
        /// Gets the DataManagement object to which the parameter belongs to.
        /// </summary>
        public DataManagement DataManager
        {
            get
            {
                return owner;
            }
        }

        /// <summary>
        /// Gets and sets the InfoToolTip object of the parameter.
        /// </summary>
        public InfoToolTip ToolTipInfo
        {
            get
            {
                return toolTipInfo;
            }
            set
            {
                toolTipInfo = value;
            }
        }

        /// <summary>
        /// Gets the DatatypeDescriptor of the Parameter
        /// </summary>
        public DatatypeDescriptor Dtd
        {
            get
            {
                // A sub parameter reports its own part of the structure, not the type of the whole
                // parameter.
                switch (kind)
                {
                    case ParameterDataKind.SubParameter:
                        return subDtd;
                }
                return dtd;
            }
        }

        private System.TimeSpan refreshTime;
        /// <summary>
        /// Gets and sets the monitor refresh time. Setting returns the minimal refresh time.
        /// </summary>
        public TimeSpan RefreshTime
        {
            get
            {
                return refreshTime;
            }
            set
            {
                // The first nonzero value is always taken; after that only a smaller nonzero value
                // replaces it, so the fastest refresh requested wins. Setting zero never clears
                // it.
                if (refreshTime == TimeSpan.Zero || (value < refreshTime && value != TimeSpan.Zero))
                {
                    refreshTime = value;
                }
            }
        }

        private Dictionary<SubParameterKey, ParameterData> subParameterList = new Dictionary<SubParameterKey, ParameterData>();

        /// <summary>
        /// The constructor of the ParameterData class.
        /// </summary>
        /// <param name="parameterHandle"></param>
        /// <param name="parameterId"></param>
        /// <param name="owner"></param>
        public ParameterData(int parameterHandle, string parameterId, DataManagement owner)
        {
            this.kind = ParameterDataKind.Normal;
            this.parameterHandle = parameterHandle;
            this.parameterId = parameterId;
            this.owner = owner;

            toolTipInfo = new InfoToolTip();
            parameterDataState = ParameterDataState.ParameterDataNotOk;

            // The value object is created only if the datatype lookup succeeded; a failure at
            // either step leaves the state ParameterDataNotOk and keeps the first error.
            errorItem = GetDatatypeInterface().GetParameterComplexDatatype(parameterHandle, out dtd);
            if (errorItem == null)
            {
                errorItem = ParameterValueFactory.GetParameterValueObject(dtd, out parameterValue, this);
                if (errorItem == null)
                {
                    parameterDataState = ParameterDataState.ParameterDataOk;
                }
            }
        }

        /// <summary>
        /// Only the kind is set here; handle, owner, value and parent stay at their defaults.
        /// </summary>
        public ParameterData(int index, ParameterData owner)
        {
            kind = ParameterDataKind.IndexParameter;
        }

        public string ParameterSubLabel()
        {
            string label = null;

            DatatypeDescriptorStruct dtds = this.parent.Dtd as DatatypeDescriptorStruct;

            if (subDtd != null && dtds != null)
            {
                // The loop does not stop at the first match; if the same descriptor object occurs
                // twice, the label of the last one wins.
                for (int i = 0; i < dtds.varDeclaration.Length; i++)
                {
                    DatatypeDescriptor dd = dtds.varDeclaration[i];
                    if (dd == subDtd)
                    {
                        // Labels come from the parent struct type, looked up by the element name.
                        DataManager.IComplexDatatype.GetLabel(dtds, dtds.varName[i], out label);
                    }
                }
            }
            return label;
        }

        public bool VarTypeStatus { get; set; }
        public ErrorItem LastError { get; set; }

        public DateTime nextMonitoring;

        private ParameterData parent;
        private int bitoffset;
        private DatatypeDescriptor subDtd;

        public ParameterData(DatatypeDescriptor subDtd, ParameterData parent)
        {
            // A sub parameter shares the handle and id of its parent, so display updates and
            // change tracking go to the parent parameter.
            kind = ParameterDataKind.SubParameter;
            parameterHandle = parent.parameterHandle;
            this.parameterId = parent.parameterId;
            this.owner = parent.owner;
            this.subDtd = subDtd;
            this.parent = parent;

            toolTipInfo = new InfoToolTip();
            parameterDataState = ParameterDataState.ParameterDataNotOk;

            errorItem = ParameterValueFactory.GetParameterValueObject(subDtd, out parameterValue, this);
            if (errorItem == null)
            {
                parameterDataState = ParameterDataState.ParameterDataOk;

                // The offset starts at the parent's own offset, so nested structs add up to an
                // absolute bit position in the top-level image.
                bitoffset = parent.bitoffset;

                // search for the subDtd to compute the relative position the subDtd starts
                DatatypeDescriptorStruct dtds = (DatatypeDescriptorStruct)parent.Dtd;
                // Descriptors are matched by reference; the offset adds the bit sizes of all
                // members before this one, so members of 8, 1 and 3 bits put the third one at bit
                // 9.
                foreach (var td in dtds.varDeclaration)
                {
                    if (td == subDtd)
                        {
                            break;
                        }

                    // increment until the position of the subDtd is reached
                    bitoffset += td.BitSize;
                }
            }
        }

        public ErrorItem GetSubParameterValue(out object rawValue)
        {
            ErrorItem errorItem = null;

            string simple = null;
            if (this.subDtd is DatatypeDescriptorSimple)
            {
                simple = ((DatatypeDescriptorSimple)this.subDtd).SimpleTypeName;
            }
            else if (this.subDtd is DatatypeDescriptorEnum)
            {
                simple = this.subDtd.datatypeID;
            }
            else
            {
                errorItem = new ErrorItem(string.Format("GetSubParameterValue has no simple datatype (wrong: {0})", this.subDtd.SimpleTypeName));
            }

            rawValue = null;

            if (errorItem == null)
            {
                switch (simple)
                {
                    case "BOOL":
                        {
                            // Bit numbering is LSB-first inside each byte: offset 11 means byte 1,
                            // bit 3.
                            int byIx = bitoffset / ParameterDataValue.BITS_Per_BYTE;
                            int bitIx = bitoffset - (byIx * ParameterDataValue.BITS_Per_BYTE);
                            bool boolValue = GetFromRawImage(parent.ValueImage, byIx, bitIx);
                            rawValue = boolValue;
                        }
                        break;

                    case "BITSTRING":
                        {
                            byte byteValue = 0;
                            // Unlike the loop in ValueSimple_BITSTRING.SetControlString, bits are
                            // read from the lowest position up and shifted in from the right, so
                            // the first image bit ends up as the highest bit of the result. Only
                            // bit sizes up to 8 fit in the byte.
                            for (int i = 0; i < this.subDtd.BitSize; i++)
                            {
                                // get the effetctive position in the byte and the array
                                int position = bitoffset + i;
                                int byIx = position / ParameterDataValue.BITS_Per_BYTE;
                                int bitIx = position - (byIx * ParameterDataValue.BITS_Per_BYTE);

                                // take the bit and assign it to the value
                                bool boolValue = GetFromRawImage(parent.ValueImage, byIx, bitIx);
                                byteValue <<= 1;
                                if (boolValue)
                                {
                                    byteValue++;
                                }
                            }

                            rawValue = byteValue;
                        }
                        break;

                    default:
                        errorItem = new ErrorItem("TODO: Datatype is not implemented: " + simple);
                        break;
                }
            }

            return errorItem;
        }

        private bool GetFromRawImage(byte[] image, int byteIx, int bitIx)
        {
            // The image must be long enough for byteIx; there is no bounds check, so a too-short
            // image throws IndexOutOfRangeException.
            byte bt = image[byteIx];
            bool isBitSet = ((bt >> bitIx) & 1) != 0;
            return isBitSet;
        }


        public ErrorItem PutSubParameterValue(object rawValue)
        {
            ErrorItem errorItem = null;

            string simple = null;
            if (this.subDtd is DatatypeDescriptorSimple)
            {
                simple = ((DatatypeDescriptorSimple)this.subDtd).SimpleTypeName;
            }
            else if (this.subDtd is DatatypeDescriptorEnum)
            {
                simple = this.subDtd.datatypeID;
            }
            else
            {
                errorItem = new ErrorItem(string.Format("PutSubParameterValue has no simple datatype (wrong: {0})", this.subDtd.SimpleTypeName));
            }

            if (errorItem == null)
            {
                switch (simple)
                {
                    case "BOOL":
                        {
                            // This uses the same LSB-first numbering as GetSubParameterValue, so a
                            // value written here reads back unchanged.
                            int byIx = bitoffset / ParameterDataValue.BITS_Per_BYTE;
                            int bitIx = bitoffset - (byIx * ParameterDataValue.BITS_Per_BYTE);

                            // get the boolValue to write into the parent value image
                            byte boolValue = Convert.ToByte((bool)rawValue);

                            // mask the complement of the boolValue
                            byte boolComp = 1;
                            boolComp <<= bitIx;
                            // XOR with 0xFF inverts the mask: for bit 3 it becomes 0xF7, which
                            // clears only that bit.
                            boolComp ^= 0xFF;

                            // shift the boolValue to the position
                            boolValue <<= bitIx;

                            // clear the affected bits in the image
                            parent.ValueImage[byIx] &= boolComp;

                            // set the bits in the image
                            parent.ValueImage[byIx] |= boolValue;
                        }
                        break;

                    case "BITSTRING":
                        {
                            // The reverse of GetSubParameterValue: the highest bit of the value
                            // goes to the first image bit.
                            byte byteValue = (byte)rawValue;
                            for (int i = 0; i < this.subDtd.BitSize; i++)
                            {
                                int position = bitoffset + i;
                                int byIx = position / ParameterDataValue.BITS_Per_BYTE;
                                int bitIx = position - (byIx * ParameterDataValue.BITS_Per_BYTE);
                                if (((byteValue >> (this.subDtd.BitSize - 1 - i)) & 1) != 0)
                                {
                                    parent.ValueImage[byIx] |= (byte)(1 << bitIx);
                                }
                                else
                                {
                                    parent.ValueImage[byIx] &= (byte)~(1 << bitIx);
                                }
                            }
                        }
                        break;

                    default:
                        errorItem = new ErrorItem("TODO: Datatype is not implemented: " + simple);
                        break;
                }
            }

            return errorItem;
        }

        public void UpdateSubValue()
        {
            if (Dtd is DatatypeDescriptorSimple)
            {
                // for a simple datatype display update the parameter's value
                object value;
                errorItem = GetSubParameterValue(out value);
                if (errorItem == null)
                {
                    bool isChanged;
                    // Passing true means the value comes from the image, not from the user.
                    errorItem = parameterValue.SetRawValue(value, out isChanged, true);
                    if (errorItem == null)
                    {
                        if (isChanged)
                        {
                            owner.UpdateDisplayControls(parameterHandle);
                        }
                    }
                    else
                    {
                        // the value is wrong but we will update the display controls to inform the user
                        owner.UpdateDisplayControls(parameterHandle);
                    }
                }
            }
            else if (Dtd is DatatypeDescriptorEnum)
            {
                // for a simple datatype display update the parameter's value
                object value;
                errorItem = GetSubParameterValue(out value);
                if (errorItem == null)
                {
                    bool isChanged;
                    errorItem = parameterValue.SetRawValue(value, out isChanged, true);
                    if (errorItem == null)
                    {
                        if (isChanged)
                        {
                            owner.UpdateDisplayControls(parameterHandle);
                        }
                    }
                    else
                    {
                        // the value is wrong but we will update the display controls to inform the user
                        owner.UpdateDisplayControls(parameterHandle);
                    }
                }
            }
        }

        public void UpdateValueImage()
        {
            if (Dtd is DatatypeDescriptorStruct)
            {
                // Only sub parameters already created through GetSubParameterData are refreshed.
                foreach (var sp in subParameterList.Values)
                {
                    sp.UpdateSubValue();
                }
            }
        }

        public void UpdateValueImageDeep()
        {
            UpdateValueImage();
            if (subParameterList != null)
            {
                foreach (var sp in subParameterList.Values)
                {
                    sp.UpdateValueImageDeep();
                }
            }
        }

        public bool IsValueChanged()
        {
            // A value in an error state never counts as changed.
            return parameterValue != null && parameterValue.IsValueOk() && parameterValue.IsValueChanged();
        }

        /// <summary>
        /// Gets the ErrorItem object related to the parameter if Parameter state is not ParameterDataOk
        /// </summary>
        /// <returns></returns>
        public ErrorItem GetErrorItem()
        {
            return errorItem;
        }

        /// <summary>
        /// Get state of the parameter value.
        /// </summary>
        /// <returns></returns>
        public ValueState GetParameterValueState()
        {
            return parameterValue.GetValueState();
        }

        /// <summary>
        /// Gets the value of current section of parameter.
        /// </summary>
        /// <returns></returns>
        public object GetRawValue()
        {
            return parameterValue.GetRawValue();
        }

        /// <summary>
        /// Sets the parameter value from a passed rawValue.
        /// </summary>
        /// <param name="rawValue">The rawValue object which should be set</param>
        /// <param name="isChanged">true if value is changed else false</param>
        /// <returns>Error message if an error occurs else null</returns>
        public ErrorItem SetRawValue(object rawValue, out bool isChanged)
        {
            // Controls are refreshed on an error as well, so that the wrong value is shown to the
            // user.
            ErrorItem errorItem = parameterValue.SetRawValue(rawValue, out isChanged, false);

            if (errorItem == null)
            {
                // the value could be set without an error
                // notify the controls to update the value
                if (isChanged)
                {
                    owner.UpdateDisplayControls(parameterHandle);
                }
            }
            else
            {
                // the value is wrong but we will update the display controls to inform the user
                owner.UpdateDisplayControls(parameterHandle);
            }

            return errorItem;
        }

        /// <summary>
        /// Tests if the value buffer is different from a passed rawValue.
        /// For displaying controls only! Do not use this method for other purposes.
        /// </summary>
        /// <param name="rawValue">The rawValue to test</param>
        /// <returns>true: value buffer is different, false otherwise</returns>
        public bool IsRawValueBufferDifferent(object testValue)
        {
            return parameterValue.IsRawValueBufferDifferent(testValue);
        }

        /// <summary>
        /// For displaying controls only! Do not use this method for other purposes.
        /// </summary>
        /// <returns></returns>
        public string GetControlString()
        {
            return parameterValue.GetControlString();
        }

        /// <summary>
        /// For writing controls only! Do not use this method for other purposes.
        /// </summary>
        /// <param name="testValue"></param>
        /// <returns></returns>
        public ErrorItem SetControlString(string controlText)
        {
            bool isChangedForApply;
            ValueState stateTemp;
            object oldRawValue = parameterValue.GetRawValue();

            ErrorItem errorItem = parameterValue.SetControlString(controlText, out isChangedForApply, out stateTemp, false);

            // Tracking is updated only when the raw value actually changed, so retyping the same
            // text changes nothing.
            if (errorItem == null && parameterValue.IsRawValueDifferent(oldRawValue))
            {
                errorItem = TestChangedParameterData(errorItem, isChangedForApply);
            }

            return errorItem;
        }

        /// <summary>
        /// For Checking the users input only! Do not use this method for other purposes.
        /// </summary>
        /// <param name="userInput"></param>
        /// <param name="isChangedForApply"></param>
        /// <param name="valueStateTemp"></param>
        /// <returns></returns>
        public ErrorItem CheckUserInput(string userInput, out bool isChangedForApply, out ValueState valueStateTemp)
        {
            ErrorItem errorItem = parameterValue.CheckUserInput(userInput, out isChangedForApply, out valueStateTemp);

            if (errorItem == null)
            {
                // only valid values or out of range errors are allowed to be applied to the device
                // in the case that a value was wrong the changed value is removed from the list;
                // a sub parameter is saved through its top-level parameter
                if (isChangedForApply && (valueStateTemp == ValueState.Valid || valueStateTemp == ValueState.OutOfRange))
                {
                    owner.AddToChangedParameterData(GetParameterDataForApply());
                }
                else
                {
                    owner.RemoveFromChangedParameterData(GetParameterDataForApply());
                }
            }

            return errorItem;
        }

        /// <summary>
        /// For displaying controls only! Do not use this method for other purposes.
        /// </summary>
        /// <returns></returns>
        public string GetLastValueString()
        {
            return parameterValue.GetLastValueString();
        }



        /// <summary>
        /// This method must be called after a value has changed to decide
        /// if the value is a correct one and to store the parameter.
        /// </summary>
        /// <param name="errorItem">The errorItem which was created by the save method</param>
        /// <param name="isChangedForApply">Is true if the value of an element of the data structure of a complex parameter has changed</param>
        /// <returns>Same error item as was passed as an argument</returns>
        public ErrorItem TestChangedParameterData(ErrorItem errorItem, bool isChangedForApply)
        {
            if (errorItem == null)
            {
                // this method will test the parameter's value and decides what to do
                ParameterData parameterData = GetParameterDataForApply();

                // The passed flag is replaced by what the top-level value reports, so the argument
                // only matters as an input to the call.
                isChangedForApply = parameterData.parameterValue.IsValueChangedForApply();

                // immediately inform all controls resp. value-display-pairs to update
                DataManager.UpdateDisplayControls(ParameterHandle);

                // only valid values or out of range errors are allowed to be applied to the device
                // in the case that a value was wrong the changed value is removed from the list
                if (isChangedForApply && (ValueState == ValueState.Valid || ValueState == ValueState.OutOfRange))
                {
                    owner.AddToChangedParameterData(parameterData);
                }
                else
                {
                    owner.RemoveFromChangedParameterData(parameterData);
                }
            }

            return errorItem;
        }

        /// <summary>
        /// Gets the paramater resulting in the DataManagement.SaveParameterData method.
        /// Only for inhernal use if it comes to sub parameter values.
        /// </summary>
        /// <returns></returns>
        private ParameterData GetParameterDataForApply()
        {
            // Walks up through the parents until a Normal parameter is reached.
            return (kind == ParameterDataKind.Normal ? this : parent.GetParameterDataForApply());
        }

        /// <summary>
        /// Gets the bool value interface of the parameter.
        /// </summary>
        /// <returns></returns>
        public IBoolValue GetBoolValueInterface()
        {
            return parameterValue;
        }

        /// <summary>
        /// Gets the number value interface of the parameter.
        /// </summary>
        /// <returns></returns>
        public INumberValue GetNumberValueInterface()
        {
            // Returns null when the value type does not implement INumberValue, for example for
            // DWORD values.
            return parameterValue as INumberValue;
        }

        /// <summary>
        /// Gets the string value interface of the parameter.
        /// </summary>
        /// <returns></returns>
        public IStringValue GetStringValueInterface()
        {
            return parameterValue as IStringValue;
        }

        /// <summary>
        /// Gets the label of the parameter from the device.
        /// </summary>
        /// <returns></returns>
        public string GetLabel()
        {
            string label;
            DataManager.GetLabel(this, out label);
            // A missing label is returned as an empty string and never as null; the same holds for
            // description, unit and access.
            if (label == null)
            {
                label = string.Empty;
            }
            return label;
        }

        /// <summary>
        /// Gets the description of the parameter from the device.
        /// </summary>
        /// <returns></returns>
        public string GetDescription()
        {
            string description;
            DataManager.GetDescription(this, out description);

            if (description == null)
            {
                description = string.Empty;
            }

            return description;
        }

        /// <summary>
        /// Gets the unit of the parameter from the device.
        /// </summary>
        /// <returns></returns>
        public string GetUnit()
        {
            string unit;
            DataManager.GetUnit(this, out unit);

            if (unit == null)
            {
                unit = string.Empty;
            }

            return unit;
        }

        /// <summary>
        /// Gets the access of the parameter from device (e.g. "r" or "w" or something).
        /// </summary>
        /// <returns></returns>
        public string GetAccess()
        {
            string access;
            DataManager.GetAccess(this, out access);

            if (access == null)
            {
                access = string.Empty;
            }

            return access;
        }

        /// <summary>
        /// Gets the raw value interface of the parameter.
        /// </summary>
        /// <returns></returns>
        public IBaseRaw GetRawInterface()
        {
            return parameterValue;
        }

        /// <summary>
        /// Gets the datatype interface of the parameter.
        /// </summary>
        /// <returns></returns>
        public IComplexDatatype GetDatatypeInterface()
        {
            return DataManager.IComplexDatatype;
        }

        /// <summary>
        /// Gets the data properties of the parameter
        /// </summary>
        /// <returns></returns>
        public ParameterDataProperties GetParameterDataProperties()
        {
            return parameterDataProperties;
        }

        /*
         * Some convenient methods which are not exposed by the IParameterData interface.
         */

        /// <summary>
        /// Gets the ValueState of the parameter value.
        /// </summary>
        public ValueState ValueState
        {
            get
            {
                return parameterValue != null ? parameterValue.GetValueState() : ValueState.None;
            }
        }

        /// <summary>
        /// Gets the tool tip state of the parameter value.
        /// </summary>
        public ToolTipState ToolTipState
        {
            get
            {
                return toolTipInfo.StateToolTip;
            }
        }

        /// <summary>
        /// Gets the simplified string representation of the datatype of the ParameterData object.
        /// The simple name is iecType for simple datatypes and enum, struct, array, derived for complex
        /// datatypes. An empty string "" is returned if the datatype is unknown.
        /// The result isSimple is true if the datatype is of type simple.
        /// </summary>
        /// <param name="isSimple"></param>
        /// <returns></returns>
        public ErrorItem ConvertDatatypeXmlToPlainString(string datatypeXml, out string datatype, out bool isSimple)
        {
            // xml expression of parameter's datatype is expected
            XmlNode simple = null;
            isSimple = false;
            ErrorItem errorItem = null;
            datatype = string.Empty;

            XmlDocument doc = new XmlDocument();
            // Setting XmlResolver to null stops the document from loading external resources while
            // it is parsed.
            doc.XmlResolver = null;
            try
            {
                doc.LoadXml(datatypeXml);

                // look for simple datatype
                simple = doc.SelectSingleNode("/TypeInformation/Simple");
                if (simple != null)
                {
                    isSimple = true;
                    // A Simple node without an iecType attribute throws NullReferenceException,
                    // which the XmlException handler does not catch.
                    datatype = simple.Attributes["iecType"].InnerText;
                }
                else
                {
                    // look for complex datatype
                    simple = doc.SelectSingleNode("/TypeInformation");
                    XmlNodeList children = simple.ChildNodes;
                    if (children.Count > 0)
                    {
                        // Only the first child element is checked and the name is compared in
                        // lower case; any other name leaves the datatype empty.
                        string complexDatatype = children[0].Name.ToLower();
                        if (complexDatatype == "array" || complexDatatype == "struct"
                            || complexDatatype == "enum" || complexDatatype == "derived")
                        {
                            datatype = complexDatatype;
                        }
                    }
                }
            }
            catch (XmlException ex)
            {
                datatype = string.Empty;
                StringBuilder sb = new StringBuilder();
                sb.Append("The XML datatype of the parameter is invalid: ");
                sb.AppendLine();
                sb.AppendLine(ex.Message);
                errorItem = new ErrorItem(sb.ToString());
            }

            return errorItem;
        }

        public string GetDatatypeSimplified(out bool isSimple)
        {
            string result = Dtd.SimpleTypeName;
            isSimple = Dtd is DatatypeDescriptorSimple;

            return result;
        }

        public ErrorItem GetSubParameterData(string elementName, out IParameterData iParameterData)
        {
            ErrorItem errorItem = null;

            iParameterData = null;
            if (Dtd is DatatypeDescriptorStruct)
            {
                // Sub parameters are cached by element name and owner, so repeated calls return
                // the same object.
                SubParameterKey spk = new SubParameterKey(elementName, this);

                ParameterData pData = null;
                if (subParameterList.ContainsKey(spk))
                {
                    pData = subParameterList[spk];
                }
                else
                {
                    DatatypeDescriptorStruct dtd = (DatatypeDescriptorStruct)Dtd;

                    for (int i = 0; i < dtd.varName.Length; i++)
                    {
                        if (dtd.varName[i] == elementName)
                        {
                            pData = new ParameterData(dtd.varDeclaration[i], this);
                            errorItem = pData.errorItem;
                            if (errorItem == null)
                            {
                                // A sub parameter that failed to build is not cached but is still
                                // returned, together with its error.
                                subParameterList.Add(spk, pData);
                            }

                            // The new sub parameter is filled from the current parent image before
                            // it is returned.
                            pData.UpdateSubValue();
                            break;
                        }
                    }
                }

                if (pData == null)
                {
                    errorItem = new ErrorItem("Element name not found: " + elementName);
                }
                else
                {
                    iParameterData = pData;
                }
            }
            else
            {
                errorItem = new ErrorItem("Only supported for DatatypeDescriptorStruct");
            }

            return errorItem;
        }

        public ErrorItem GetArrayParameterData(Int32 index, out IParameterData iParameterData)
        {
            ErrorItem errorItem = null;

            iParameterData = null;
            // No element is ever returned; for an array the result is null with no error.
            if (!(Dtd is DatatypeDescriptorArray))
            {
                errorItem = new ErrorItem("Only supported for DatatypeDescriptorArray");
            }

            return errorItem;
        }

        public DatatypeDescriptor GetComplexDatatype()
        {
            return Dtd;
        }


        public void SetStatesOverride(StatesOverride so)
        {
            statesOverride = so;
            // The override is passed on to the value and the tooltip so that they keep the same
            // setting.
            if (parameterValue != null)
            {
                parameterValue.statesOverride = so;
            }
            if (toolTipInfo != null)
            {
                toolTipInfo.statesOverride = so;
            }
        }

        public StatesOverride StatesOverride
        {
            get
            {
                return this.statesOverride;
            }
        }

    }

}
