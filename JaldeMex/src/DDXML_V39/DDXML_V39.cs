namespace DDXML_V39 {
    using System.Xml.Serialization;
    using System;
    using System.Collections.Generic;
    using JaldeMex.DtmGuiLibrary;

    /// <summary>
    /// Object to read ddxml files.
    /// </summary>
    [System.CLSCompliant(false)]
    public class DDXML_Object
    {

        /// <summary>
        /// error string.
        /// </summary>
        public string error;


        private DdxmlTree objectTree;

        private DdxmlTree objectTreeDirtyCopy; // Object Tree working copy. Tree will be filles while reading the DDXML files.

        /// <summary>
        /// Object tree of the read ddxml files.
        /// </summary>
        public DdxmlTree ObjectTree
        {
            get { return objectTree; }
        }

        private Dictionary<string, object> datatypeDictionaryBasic; // Temporary dictionary containing all datatype that matters. Basically the one into dataTypeList.
        private ApplicationProcess datatypeDictionaryProcess; // The ApplicationProcess datatypeDictionaryBasic was made from.

        // Simple constructor to read only one ddxml file.
        /// <summary>
        /// Simple constructor to read only one ddxml file.
        /// </summary>
        /// <param name="ddxmlFile">DDXML file path.</param>
        public DDXML_Object(string ddxmlFile)
            : this(ddxmlFile, null, ddxmlFile, DdxmlFileTypes.Root)
        {
        }

        // List for all parameter with relevant ddxml informations. This information is created while reading the ddxml file.

        /// <summary>
        /// List for all parameter with relevant ddxml informations
        /// </summary>
        public List<parameterEx> allparam = new List<parameterEx>(); // For all param

        /// <summary>
        /// List for all parameter group list with relevant ddxml informations
        /// </summary>
        public List<ParameterGroupListElement> parameterGroupListList = new List<ParameterGroupListElement>(); // For all parameterGroupList to be able to show product description



        private string ns = "DDXML_V39."; // DDXML namespace

        //Main function to read a ddxml file and all following ddxml files
        // Constructor to read ddxml files.
        /// <summary>
        /// Constructor to read ddxml files.
        /// </summary>
        /// <param name="ddxmlFile">DDXML file path.</param>
        /// <param name="parent">Parent DDXML tree.</param>
        /// <param name="shortName">Display name for next DDXML file.</param>
        /// <param name="dt">DDXML file type</param>
        public DDXML_Object(string ddxmlFile, DdxmlTree parent, string shortName, DdxmlFileTypes dt)
        {
            objectTree = getDDXML(ddxmlFile, parent, shortName, dt);
        }

        /// <summary>
        /// Builds a node for one file and, for a module type, hangs it under the parent before
        /// parsing. Root attaches nowhere, so the caller keeps the returned node. A non-Root type
        /// with a null parent throws at once.
        /// </summary>
        private DdxmlTree getDDXML(string ddxmlFile, DdxmlTree parent, string shortName, DdxmlFileTypes dt)
        {
            DdxmlTree ot = new DdxmlTree(shortName, ddxmlFile);

            switch (dt)
            {
                case DdxmlFileTypes.Communication:
                    parent.Communication.Add(ot);
                    break;
                case DdxmlFileTypes.Extension:
                    parent.Extension.Add(ot);
                    break;
                case DdxmlFileTypes.IoBase:
                    parent.IoBase.Add(ot);
                    break;
                case DdxmlFileTypes.Root:
                    break;
                default:
                    break;
            }

            // Object Tree working copy. Tree will be filled with references while reading all DDXML files.
            objectTreeDirtyCopy = ot;

            string content;
            // The whole file is read into memory once, so every decoder attempt can parse the same
            // text from a fresh StringReader.
            using (System.IO.StreamReader sr = System.IO.File.OpenText(ddxmlFile))
            {
                content = sr.ReadToEnd(); // Read ddxmlFile
            }

            // Check DDXML content and decode
            // Note: Only valid XML files can be decoded.
            string[] decoder = new string[] { "ISO15745Profile", "profileCombinations" };

            foreach (string act in decoder)
            {
                try
                {
                    using (var textReader = new System.IO.StringReader(content))
                    {
                        // The type is looked up by name in this namespace, so every entry in the
                        // decoder list must match a generated class here. An unmatched name gives
                        // a null type, and the XmlSerializer constructor then throws.
                        var typeName = ns + act;
                        var typ = Type.GetType(typeName);

                        System.Xml.Serialization.XmlSerializer xmlSerializer =
                            new System.Xml.Serialization.XmlSerializer(typ);

                        ot.ddxml = xmlSerializer.Deserialize(textReader);

                        if (act == "ISO15745Profile")
                        {
                            // Add ddxml Informations to allparam
                            ISO15745Profile iso = (ISO15745Profile)ot.ddxml;
                            AddIso(iso);
                        }
                        else if (act == "profileCombinations")
                        {
                            profileCombinations ddcomb = (profileCombinations)ot.ddxml;


                            foreach (var item in ddcomb.assembly)
                            {
                                // Each assembly gets its own node, and every module file listed
                                // under it is read recursively into that node. Relative module
                                // file names are resolved against the folder of the combination
                                // file.
                                DdxmlTree sub = new DdxmlTree(item.Name, string.Empty); // Add assemblies to DDXML tree. Note: item.Name is ignored while deserializing. Thus no name is available here, yet.
                                ot.Assembly.Add(sub);
                                string ddxmlPath = System.IO.Path.GetDirectoryName(ddxmlFile);

                                foreach (var module in item.IOBase.module) // Add IO-Base modules to DDXML tree
                                {
                                    var subfile = System.IO.Path.Combine(ddxmlPath, module.file); // file is reserved
                                    getDDXML(subfile, sub, module.file, DdxmlFileTypes.IoBase); // Call DDXML reading for IO-Base modules.
                                }

                                // The extension modules belong to the assembly and are read once.
                                var ext = item.IOBase.IOExtension; // Add IO-Base extension modules to DDXML tree
                                if (ext != null)
                                {
                                    foreach (var extitem in ext)
                                    {
                                        foreach (var extmodule in extitem.module)
                                        {
                                            var extsubfile = System.IO.Path.Combine(ddxmlPath, extmodule.file); // file is reserved
                                            getDDXML(extsubfile, sub, extmodule.file, DdxmlFileTypes.Extension); // Call DDXML reading for IO-Base modules.
                                        }
                                    }
                                }

                                // communicationModule may be absent, while IOBase.module is used
                                // without a null check.
                                if (item.communicationModule != null) // Add communication modules to DDXML tree
                                {
                                    foreach (var comitem in item.communicationModule)
                                    {
                                        var comsubfile = System.IO.Path.Combine(ddxmlPath, comitem.file); // file is reserved
                                        getDDXML(comsubfile, sub, comitem.file, DdxmlFileTypes.Communication); // Call DDXML reading for communication modules.
                                    }
                                }
                            }
                        }

                        break;
                    }
                }
                catch (Exception e)
                {
                    // When the root element does not match the tried type, XmlSerializer wraps an
                    // InvalidOperationException inside another one. Only that case moves on to the
                    // next decoder. Every other failure sets error with the file path and is
                    // rethrown.
                    if (e is InvalidOperationException) // Exceptions for XmlSerializer
                    {
                        Exception ie = e.InnerException;
                        if (ie == null)
                        {
                            error = ddxmlFile + ": " + e.Message + "InnerException not set";
                            throw;
                        }
                        if (ie is InvalidOperationException)
                        {
                            continue; // InvalidOperationException, catched by XmlSerializer content not known, Test with next one.
                        }
                        else
                        {
                            error = ddxmlFile + ": " + e.Message + ": " + ie.Message;
                            throw;
                        }
                    }
                    else
                    {
                        error = ddxmlFile + ": " + e.Message;
                        throw;
                    }
                }
            }

            // Reached when no decoder matched. The node is still returned, already attached to its
            // parent, with ddxml left null and only error set.
            if (ot.ddxml == null) // No valid DDXML content? Maybe unknown contained ddxml file?
            {
                error = ddxmlFile + ": No valid DDXML file or not supported. Supported are: ISO15745Profile and profileCombinations";
            }

            return ot;
        }

        private void AddIso(ISO15745Profile iso)
        {
            // Item holds either one ProfileBody or a ProfilesBody wrapping several. Any other type
            // would make the cast throw.
            if (iso.Item is ProfileBody)
            {
                ProfileBody bo = (ProfileBody)iso.Item;
                AddBody(bo);
            }
            else
            {
                // ProfilesBody
                ProfilesBody bos = (ProfilesBody)iso.Item;
                if (bos.ProfileBody != null)
                {
                    foreach (var bo in bos.ProfileBody)
                    {
                        AddBody(bo);
                    }
                }
            }
        }

        /// <summary>
        /// Adds each parameter and each parameter group list together with its owning body. The
        /// parameter lookups later need body.ApplicationProcess.
        /// </summary>
        private void AddBody(ProfileBody body)
        {
            if (body.ApplicationProcess != null)
            {
                foreach (ApplicationProcess appli in body.ApplicationProcess)
                {
                    // parameterList is iterated without a null check, unlike parameterGroupList.
                    foreach (parameter para in appli.parameterList)
                    {
                        parameterEx paraex = new parameterEx(para);
                        paraex.body = body;
                        allparam.Add(paraex);
                    }
                    if (appli.parameterGroupList != null)
                    {
                        ParameterGroupListElement pGroup = new ParameterGroupListElement(appli.parameterGroupList,body);
                        parameterGroupListList.Add(pGroup);
                    }
                }
            }
            if (body.DeviceFunction != null)
            {
                foreach (var item in body.DeviceFunction)
                {
                    if (item.picturesList != null)
                    {
                        foreach (var pic in item.picturesList)
                        {
                            objectTreeDirtyCopy.Pictures.Add(pic.URI);
                        }
                    }
                }
            }
        }


        // Basic datatype dictionary is a subset of AT datatype dictionary.
        // This basic datatype dictionary is needed to get the datatypes out of `functionType`.
        private void MakeDatatypeDictionaryBasic(ApplicationProcess appli)
        {
            // The dictionary is built from a single ApplicationProcess. The IDs of arrays, derived
            // types, enums and structs must be unique across all four lists, or Dictionary.Add
            // throws.
            datatypeDictionaryBasic = new Dictionary<string, object>();
            dataTypeList dtl = appli.dataTypeList;

            if (dtl != null)
            {
                if (dtl.array != null)
                {
                    foreach (array item in dtl.array)
                    {
                        datatypeDictionaryBasic.Add(item.uniqueID, item);
                    }
                }

                if (dtl.derived != null)
                {
                    foreach (derived item in dtl.derived)
                    {
                        datatypeDictionaryBasic.Add(item.uniqueID, item);
                    }
                }

                if (dtl.@enum != null)
                {
                    foreach (@enum item in dtl.@enum)
                    {
                        datatypeDictionaryBasic.Add(item.uniqueID, item);
                    }
                }

                if (dtl.@struct != null)
                {
                    foreach (@struct item in dtl.@struct)
                    {
                        datatypeDictionaryBasic.Add(item.uniqueID, item);
                    }
                }
            }
        }

        // Get all variables in datatype if datatypes is struct
        private varDeclaration[] GetVarListFromDatatype(string datatypeId)
        {
            varDeclaration[] varl = null;

            // Returns null when the ID is unknown or is not a struct. The recursive lookup then
            // searches a null list and finds nothing.
            if (datatypeDictionaryBasic.ContainsKey(datatypeId))
            {
                var data = datatypeDictionaryBasic[datatypeId];
                if (data is @struct)
                {
                    @struct st = (@struct)data;
                    varl = st.varDeclaration;
                }
            }
            return varl;
        }

        /// <summary>
        /// Get the referenced simple datatype. If the parameter datatype is a struct, the datatype is linked to vardelaration inside the struct.
        /// Returned is also the variable where the parameter is referenced and additional infomation, if needed.
        /// </summary>
        /// <param name="pex">Parameter with ddxml informations.</param>
        /// <param name="vardec">Variable where the parameter is referenced.</param>
        /// <param name="memberRefVars">Additional variables where the datatype is hidden in.</param>
        /// <returns></returns>
        public string GetSimpleDataTypeVarType(parameterEx pex, out varDeclaration vardec, out VarDeclarationTree memberRefVars)
        {
            // Resolves parameter, function instance, function type, variable and, through
            // memberRefs, struct members down to an elementary type name. Returns null when no
            // step matches.
            string varType = null;
            memberRefVars = null;
            vardec = null;
            pex.varType = null;

            // Only the first ApplicationProcess and the first variableRef and instanceIDRef are
            // used.
            ApplicationProcess appli = pex.body.ApplicationProcess[0];

            // The dictionary belongs to that ApplicationProcess: it is made again when pex is of another body.
            if (datatypeDictionaryProcess != appli)
            {
                MakeDatatypeDictionaryBasic(appli); // Make datatype dictionary.
                datatypeDictionaryProcess = appli;
            }

            string functionIDRef = pex.param.variableRef[0].instanceIDRef[0].uniqueIDRef; // Search the function ID.
            foreach (var functionIns in appli.functionInstanceList.functionInstance)
            {
                if (functionIns.uniqueID.Equals(functionIDRef))// Found function ID
                {
                    string functionType = functionIns.typeIDRef;
                    foreach (var functiontyp in appli.functionTypeList)
                    {
                        if (functiontyp.uniqueID.Equals(functionType)) // Found functiontype
                        { // Get datatype from relevant variable list
                            varType = VarDeclarationDatatypeSelect(pex, functiontyp, out vardec, out memberRefVars);
                            break;
                        }
                    }
                }
                if (varType != null) // found something, abort.
                {
                    break;
                }
            }
            return varType;
        }

        // Select the relevant variable list from functiontype and resolve datatypes

        private string VarDeclarationDatatypeSelect(parameterEx pex, functionType type, out varDeclaration vardec,
            out VarDeclarationTree memberRefVars)
        {
            string varType;

            variableRef varref = pex.param.variableRef[0];
            string varID = varref.variableIDRef.uniqueIDRef;
            // The recursion consumes the list from the front, so the copy keeps the parameter's
            // own memberRef array intact.
            List<memberRef> memberRefList = new List<memberRef>(); // Make a copy of memberref to avoid destroying it.
            if (varref.memberRef != null)
            {
                foreach (memberRef mem in varref.memberRef)
                {
                    memberRefList.Add(mem);
                }
            }

            varType = GetDatatypeFromVarlist(varID, memberRefList, type.interfaceList.configVars, out vardec, out memberRefVars);
            // The search order is configVars, then inputVars, then outputVars, and the first hit
            // decides pex.varType. A hit on a declaration alone counts even when no type resolved.
            if (varType != null || vardec != null) // Found in configVars
            {
                pex.varType = "configVars"; // set varType
            }
            else
            {
                varType = GetDatatypeFromVarlist(varID, memberRefList, type.interfaceList.inputVars, out vardec, out memberRefVars);
                if (varType != null || vardec != null) // Found in inputVars
                {
                    pex.varType = "inputVars"; // set varType
                }
                else
                {
                    varType = GetDatatypeFromVarlist(varID, memberRefList, type.interfaceList.outputVars, out vardec, out memberRefVars);
                    if (varType != null || vardec != null) // Found in outputVars
                    {
                        pex.varType = "outputVars"; // set varType
                    }
                }
            }
            return varType;
        }

        /// <summary>
        /// Gets the variable declaration.
        /// </summary>
        /// <param name="var">Variable ID.</param>
        /// <param name="vars">List of variables.</param>
        /// <param name="memberRefVars">Additional variables where the datatype is hidden in.</param>
        /// <returns></returns>
        public varDeclaration GetVarDeclarationFromVarlist(string var, varDeclaration[] vars, out VarDeclarationTree memberRefVars)
        {
            varDeclaration vardec = null;
            memberRefVars = null;

            if (vars != null)
            {
                // Every declaration that precedes the match, or the whole list when nothing
                // matches, is collected into memberRefVars.
                foreach (varDeclaration v in vars)
                {
                    if (v.uniqueID.Equals(var))
                    {
                        vardec = v;
                        break;
                    }
                    else // possible loop were not the one vars. don't know where to add? Make new one and rename its delaration id. 
                    {
                        if (memberRefVars == null)
                        {
                            memberRefVars = new VarDeclarationTree();
                        }
                        memberRefVars.varsList.Add(v);
                    }
                }
            }

            return vardec;
        }

        /// <summary>
        /// Gets the datatype from a variable list.
        /// If the variable is a struct, its a recursive function.
        /// </summary>
        /// <param name="var">Variable ID.</param>
        /// <param name="memberRefList">List for member references to work through.</param>
        /// <param name="vars">List of variables to search in.</param>
        /// <param name="vardec">Variable declaration.</param>
        /// <param name="memberRefVars">Additional variables where the datatype is hidden in.</param>
        /// <returns>Datatype.</returns>
        public string GetDatatypeFromVarlist(string var, List<memberRef> memberRefList, varDeclaration[] vars,
            out varDeclaration vardec, out VarDeclarationTree memberRefVars)
        {
            string varType = null;

            vardec = GetVarDeclarationFromVarlist(var, vars, out memberRefVars);
            if (vardec != null)
            {
                // A declaration without a dataTypeIDRef is elementary, so the enum name of its
                // element gives the type, for example "UINT".
                var type = vardec.Item as dataTypeIDRef;
                if (type == null)
                {
                    varType = vardec.ItemElementName.ToString();
                }
                else
                {
                    // For a referenced type, each memberRef descends one struct level. With no
                    // memberRefs left, varType stays null while vardec stays set.
                    if (memberRefList.Count > 0)
                    {
                        var member = memberRefList[0];
                        memberRefList.RemoveAt(0); // Get rid of first member
                        vars = GetVarListFromDatatype(type.uniqueIDRef);
                        VarDeclarationTree memberRefVars2;
                        varType = GetDatatypeFromVarlist(member.uniqueIDRef, memberRefList, vars, out vardec,
                            out memberRefVars2);
                        if (memberRefVars != null)
                        {
                            memberRefVars.nestedVars = memberRefVars2; // Found by loop. We are now deeper.
                        }
                        else
                        {
                            memberRefVars = memberRefVars2; // Not found. Memberreference var is the declared variable
                        }
                    }
                }
            }
            return varType;
        }

        /// <summary>
        /// Fallback solution. VarType via Datatype.
        /// </summary>
        /// <param name="pex">The pex.</param>
        /// <returns>
        /// Datatype.
        /// </returns>
        public ErrorItem GetParameterDatatypeVartype(parameterEx pex)
        {
            ErrorItem unknownTypeError = null;

            // Runs only when pex.xmlDatatype is null, so the first call fixes xmlDatatype.
            // GetSimpleDataTypeVarType resets varType before resolving.
            if (pex.xmlDatatype == null)
            {
                varDeclaration vardec;
                VarDeclarationTree memberRefVars;

                string varType = GetSimpleDataTypeVarType(pex, out vardec, out memberRefVars);

                if (varType != null)
                {
                    // These are the fallback values. An unknown type name still produces XML with
                    // VT_UI2 and 16 bits, and an ErrorItem is returned beside it.
                    string type = "VT_UI2";
                    int bitLength = 16;

                    switch (varType)
                    {
                        case "BOOL":
                            type = "VT_BOOL";
                            bitLength = 1;
                            break;
                        case "BYTE":
                            type = "VT_UI1";
                            bitLength = 8;
                            break;
                        case "CHAR":
                            type = "VT_I1";
                            bitLength = 8;
                            break;
                        case "DINT":
                            type = "VT_I4";
                            bitLength = 32;
                            break;
                        case "DWORD":
                            type = "VT_UI4";
                            bitLength = 32;
                            break;
                        case "INT":
                            type = "VT_I2";
                            bitLength = 16;
                            break;
                        case "LINT":
                            type = "VT_I8";
                            bitLength = 64;
                            break;
                        case "LREAL":
                            type = "VT_R8";
                            bitLength = 64;
                            break;
                        case "LWORD":
                            type = "VT_UI8";
                            bitLength = 64;
                            break;
                        case "REAL":
                            type = "VT_R4";
                            bitLength = 32;
                            break;
                        case "SINT":
                            type = "VT_I1";
                            bitLength = 8;
                            break;
                        case "STRING":
                            type = "VT_BSTR";
                            // Strings get bitLength 0 because the string has no fixed bit size.
                            bitLength = 0;
                            break;
                        case "UDINT":
                            type = "VT_UI4";
                            bitLength = 32;
                            break;
                        case "UINT":
                            type = "VT_UI2";
                            bitLength = 16;
                            break;
                        case "ULINT":
                            type = "VT_UI8";
                            bitLength = 64;
                            break;
                        case "USINT":
                            type = "VT_UI1";
                            bitLength = 8;
                            break;
                        case "WORD":
                            type = "VT_UI2";
                            bitLength = 16;
                            break;
                        case "WSTRING":
                            type = "VT_BSTR";
                            bitLength = 0;
                            break;
                        default:
                            unknownTypeError = new ErrorItem("Unknown simple datatype: " + varType);
                            break;
                    }


                    // Example: for "DINT" this yields type VT_I4, iecType DINT and bitLength 32.
                    pex.xmlDatatype = @"<TypeInformation> <Simple name=""parameter"" type=""" + type + @""" iecType=""" + varType +
                                      @""" bitPosition=""0"" bitLength=""" + bitLength + @"""/> </TypeInformation>";
                }
                else
                {
                    // When resolution fails, a 16-element BOOL bitstring array is used instead.
                    pex.xmlDatatype =
                        @"<TypeInformation> <Array iecType=""BITSTRING"" name=""V_varDeclaration"" startIndex=""0"" elementCount=""16"" bitPosition=""0""> <Simple type=""VT_BOOL"" bitLength=""1"" iecType=""BOOL""/></Array> </TypeInformation>";
                }
            }

            return unknownTypeError;
        }
    }


    /// <summary>
    /// Class to hold nested variables tree and their var references.
    /// Needed for complex datatypes.
    /// </summary>
    public class VarDeclarationTree
    {
        /// <summary>
        /// Variable list. Note: Usually the reference to this one is hidden some levels deeper, often in memberRef or struct.
        /// </summary>
        public List<varDeclaration> varsList = new List<varDeclaration>();

        /// <summary>
        /// Deeper variable references. There might symbols hidden in struct.
        /// </summary>
        public VarDeclarationTree nestedVars;
    }

    /// <summary>
    /// Class with tree structure to represent ddxml file structure. To easier to handle reference pointers.
    /// </summary>
    public class DdxmlTree
    {
        /// <summary>
        /// Contained DDXML file.
        /// </summary>>
        public object ddxml;
        private string name;
        private string fullName;
        private List<DdxmlTree> assembly;
        private List<DdxmlTree> ioBase;
        private List<DdxmlTree> communication;
        private List<DdxmlTree> extension;
        private List<string> pictures;
        private List<string> gsd;
        private List<string> additionalFiles;

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name
        {
            get { return name; }
        }

        /// <summary>
        /// Gets the full name.
        /// </summary>
        public string FullName
        {
            get { return fullName; }
        }

        /// <summary>
        /// Tree nodes for assembly modules.
        /// </summary>
        public List<DdxmlTree> Assembly
        {
            // All list properties are created on first access, so callers never get null.
            get
            {
                if (this.assembly == null)
                {
                    this.assembly = new List<DdxmlTree>();
                }
                return this.assembly;
            }

        }

        /// <summary>
        /// Tree nodes for io-base modules.
        /// </summary>
        public List<DdxmlTree> IoBase
        {
            get
            {
                if (ioBase == null)
                {
                    ioBase = new List<DdxmlTree>();
                }
                return ioBase;
            }
        }

        /// <summary>
        /// Tree nodes for communication modules.
        /// </summary>
        public List<DdxmlTree> Communication
        {
            get
            {
                if (communication == null)
                {
                    communication = new List<DdxmlTree>();
                }
                return communication;
            }
        }

        /// <summary>
        /// Tree nodes for io-base extension modules.
        /// </summary>
        public List<DdxmlTree> Extension
        {
            get
            {
                if (extension == null)
                {
                    extension = new List<DdxmlTree>();
                }
                return extension;
            }
        }

        /// <summary>
        /// Pictures to be shown in DTM.
        /// </summary>
        public List<string> Pictures
        {
            get
            {
                if (pictures == null)
                {
                    pictures = new List<string>();
                }
                return pictures;
            }
        }

        /// <summary>
        /// Gsd modules. Not used yet.
        /// </summary>
        public List<string> Gsd
        {
            get
            {
                if (gsd == null)
                {
                    gsd = new List<string>();
                }
                return gsd;
            }
        }

        /// <summary>
        /// Additional files. Not used yet.
        /// </summary>
        public List<string> AdditionalFiles
        {
            get
            {
                if (additionalFiles == null)
                {
                    additionalFiles = new List<string>();
                }
                return additionalFiles;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="fullName"></param>
        public DdxmlTree(string name, string fullName)
        {
            this.name = name; // arbitrary name to display in GUIs, etc.
            this.fullName = fullName; // full path to file
        }
    }

    /// <summary>
    /// Kind of a ddxml file and of its node in the ddxml tree.
    /// </summary>
    public enum DdxmlFileTypes
    {
        /// <summary>
        /// First file read. Its node is not added to a parent.
        /// </summary>
        Root,

        /// <summary>
        /// Communication module of an assembly.
        /// </summary>
        Communication,

        /// <summary>
        /// IO-Base extension module of an assembly.
        /// </summary>
        Extension,

        /// <summary>
        /// IO-Base module of an assembly.
        /// </summary>
        IoBase
    }

    /// <summary>
    /// Parameter with the ddxml informations needed to resolve its datatype.
    /// </summary>
    public class parameterEx
    {
        /// <summary>
        /// Parameter as read from the ddxml file.
        /// </summary>
        public parameter param;

        /// <summary>
        /// Profile body holding the parameter. Its ApplicationProcess declares the datatype.
        /// </summary>
        public ProfileBody body;

        /// <summary>
        /// Variable list the parameter is declared in: configVars, inputVars or outputVars.
        /// </summary>
        public string varType;

        /// <summary>
        /// Datatype as TypeInformation XML.
        /// </summary>
        public string xmlDatatype;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="param">Parameter as read from the ddxml file.</param>
        public parameterEx(parameter param)
        {
            this.param = param;
        }
    }
}
