/*
 * Answers design-time questions about a device's parameters, parameter groups and datatypes by
 * reading a DDXML_Object parsed from the XML given to the constructor. Parameters are addressed by
 * integer handles, where handle n stands for entry n-1 of the object's allparam list. Unique ids
 * are turned into handles and back through lookup arrays built on first use. Labels and
 * descriptions are picked from language-tagged items by the current language, which starts as the
 * thread's UI culture and can be changed by LCID. Datatype descriptors are built on demand from
 * the application processes' datatype lists and cached by id, while parameter groups become known
 * only once GetParametergroupList has been called for the root.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using DDXML_V39;


namespace JaldeMex.DtmGuiLibrary
{
  /// <summary>
  /// Implements several interfaces over one parsed object, so the same instance can be passed
  /// wherever each is expected, as GetPropertyValue does for its value simulation.
  /// </summary>
  public class DirectDesignInformation : IDesigntime, IParameterInfo, IParametergroupInfo, IParameterProperty, IParameterType, ICulture, IErrorOutput, IComplexDatatype, IDdxml
  {
    /// <summary>
    /// Parsed device description; every parameter accessor indexes its allparam list, and the
    /// datatype lookups walk its ObjectTree.
    /// </summary>
    private DDXML_Object xo;

    /// <summary>
    /// Application processes collected once from the object tree on the first datatype cache miss;
    /// stays null until then.
    /// </summary>
    private List<ApplicationProcess> appliList;

    /// <summary>
    /// Unique id to parameter map built on the first GetParameter call; the first entry wins for a
    /// repeated id.
    /// </summary>
    private Dictionary<string, parameterEx> parameterDictionary;

    /// <summary>
    /// Handles 1..n for the n entries of allparam, built once; null until GetParameterHandleList
    /// runs while allparam is non-null.
    /// </summary>
    private int[] parameterHandles;

    /// <summary>
    /// Handle and id pairs in allparam order, searched linearly to turn an id into a handle.
    /// </summary>
    private HandleWithID[] IdsPackedWithHandles;

    /// <summary>
    /// The same pairs indexed by handle value, so slot 0 stays empty and handle h sits at slot h.
    /// </summary>
    private HandleWithID[] ParameterHandleList;


    /// <summary>
    /// Ids of the root groups, filled by the first root call of GetParametergroupList and returned
    /// unchanged afterwards.
    /// </summary>
    private string[] rootParameterGroupList;


    /// <summary>
    /// Every known group by id, created by the root call of GetParametergroupList; all group
    /// accessors read it, so that call has to come first.
    /// </summary>
    private Dictionary<string, parameterGroup> flatParameterGroups;

    /// <summary>
    /// Culture name used to pick labels and descriptions; the constructor replaces this default
    /// with the thread's UI culture, and SetLanguage changes it later.
    /// </summary>
    private string language = "en-US";

    /// <summary>
    /// Cache of built descriptors by datatype id; an entry is added only when a build succeeds.
    /// </summary>
    private Dictionary<string, DatatypeDescriptor> datatypeDictionary = new Dictionary<string, DatatypeDescriptor>();

    /// <summary>
    /// Raw array, derived, enum or struct elements by unique id, filled from an application's
    /// datatype list the first time an id misses.
    /// </summary>
    private Dictionary<string, object> datatypeDictionaryXml = new Dictionary<string, object>();

    public DirectDesignInformation(string xml)
    {
      // The UI culture is read rather than the formatting culture, so texts follow the user's
      // display language.
      this.language = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
      this.xo = new DDXML_Object(xml);
    }

    #region Public interface members

    /// <summary>
    /// Returns the cached handle array, creating it on the first call; for three parameters it is
    /// {1, 2, 3}. Returns null while allparam is null.
    /// </summary>
    public int[] GetParameterHandleList()
    {
      if (this.xo.allparam != null)
      {
        int numParam = this.xo.allparam.Count;
        if (this.parameterHandles == null)
        {
          this.parameterHandles = new int[numParam];
          for (int i = 0; i < numParam; i++)
          {
            // Handles start at 1 so that 0 can mean not found in GetParameterHandle; every
            // accessor subtracts 1 to index allparam.
            this.parameterHandles[i] = i + 1;
          }
        }
      }
      return this.parameterHandles;
    }

    /// <summary>
    /// Returns the cached descriptor or builds and caches one; if no application defines the id,
    /// the result is null and the build's error item is dropped.
    /// </summary>
    public DatatypeDescriptor GetDatatypeDescriptor(string datatypeId)
    {
      DatatypeDescriptor datatypeDescriptor = null;
      if (this.datatypeDictionary.ContainsKey(datatypeId))
      {
        datatypeDescriptor = this.datatypeDictionary[datatypeId];
      }
      else
      {
        this.MakeDatatypeDescriptor(datatypeId, out datatypeDescriptor);
      }
      return datatypeDescriptor;
    }

    /// <summary>
    /// Builds both handle/id lookup arrays from the handle list and allparam, which share one
    /// order; it always returns null.
    /// </summary>
    private ErrorItem FillLookupCache()
    {
      ErrorItem ei = null;
      if (this.parameterHandles == null)
      {
        this.GetParameterHandleList();
      }
      // The largest handle sizes the indexed array; with handles {1, 2, 3} it gets four slots.
      int maxHandle = 0;
      foreach (int handle in parameterHandles)
      {
        if (handle > maxHandle)
        {
          maxHandle = handle;
        }
      }
      this.IdsPackedWithHandles = new HandleWithID[this.parameterHandles.Length];
      this.ParameterHandleList = new HandleWithID[maxHandle + 1];
      for (int i = 0; i < this.parameterHandles.Length; i++)
      {
        int handle = this.parameterHandles[i];
        // Entry i of allparam belongs to handle i+1, so pairing by position gives the id for each
        // handle.
        this.IdsPackedWithHandles[i] = new HandleWithID(handle, this.xo.allparam[i].param.uniqueID);
        this.ParameterHandleList[handle] = this.IdsPackedWithHandles[i];
      }
      return ei;
    }

    /// <summary>
    /// Finds the id of a handle through the indexed array, filling the lookup arrays on first use.
    /// The handle must lie between 1 and the parameter count; outside that range the array index
    /// fails or the slot is empty.
    /// </summary>
    public ErrorItem GetUniqueId(int parameterHandle, out string parameterUniqueId)
    {
      string uniqueID = null;
      ErrorItem ei = null;
      if (this.ParameterHandleList == null)
      {
        ei = this.FillLookupCache();
      }
      if (!ei)
      {
        uniqueID = this.ParameterHandleList[parameterHandle].idString;
      }
      parameterUniqueId = uniqueID;
      return ei;
    }

    /// <summary>
    /// Turns an id into a handle by a linear, case-sensitive search of the paired array; the first
    /// match wins.
    /// </summary>
    public ErrorItem GetParameterHandle(string parameterUniqueId, out int parameterHandle)
    {
      ErrorItem ei = null;
      int handle = 0;
      if (this.IdsPackedWithHandles == null)
      {
        ei = this.FillLookupCache();
      }
      if (!ei)
      {
        foreach (HandleWithID idPacked in this.IdsPackedWithHandles)
        {
          if (parameterUniqueId.Equals(idPacked.idString))
          {
            handle = idPacked.handle;
            break;
          }
        }
        // No handle is 0, so a zero here means the id was not found; the out value stays 0
        // alongside the error.
        if (handle == 0)
        {
          ei = new ErrorItem(string.Format("Unique parameter-id ({0}) not found", parameterUniqueId));
        }
      }
      parameterHandle = handle;
      return ei;
    }

    public ErrorItem GetAccess(int parameterHandle, out string access)
    {
      ErrorItem ei = null;
      // Handle h reads allparam[h-1]; the cast to parameter throws if that entry's param is of
      // another type.
      access = ((parameter)this.xo.allparam[parameterHandle - 1].param).access.ToString();
      if (access == null)
      {
        ei = new ErrorItem(ErrorItem.Level.Warning);
      }

      return ei;
    }

    /// <summary>
    /// Picks a description from language-tagged items, comparing languages case-insensitively. The
    /// first description is a fallback, an en-US one replaces it, and an exact match for lang
    /// replaces both and ends the search. For lang "de" with items fr, en-US, de the result is the
    /// de text; for "de-AT" it is the en-US text, since nothing matches exactly.
    /// </summary>
    private string GetDescriptionFromItems(object[] items, string lang)
    {
      string description = null;
      string sLcLang = lang.ToLower();
      foreach (object item in items)
      {
        vendorTextDescription vtd = item as vendorTextDescription;
        if (vtd != null)
        {
          if (description == null)
          {
            description = vtd.Value;
          }
          if (vtd.lang.ToLower().Equals("en-us"))
          {
            description = vtd.Value;
          }
          if (vtd.lang.ToLower().Equals(sLcLang))
          {
            description = vtd.Value;
            break;
          }
        }
      }
      return description;
    }

    private string ParameterDescription(parameter param, string lang)
    {
      return this.GetDescriptionFromItems(param.Items, lang);
    }

    /// <summary>
    /// Looks up the description in the current language; it never reports an error, and the text is
    /// null when the parameter has no descriptions.
    /// </summary>
    public ErrorItem GetDescription(int parameterHandle, out string description)
    {
      description = this.ParameterDescription((parameter)this.xo.allparam[parameterHandle - 1].param, this.language);
      return null;
    }

    /// <summary>
    /// Works like the description search, but also accepts a label whose language starts with the
    /// part of lang before the first hyphen, and ends at the first such label. For lang "de-AT"
    /// with items en-US then de-DE, en-US is held until de-DE matches by prefix and wins. Null
    /// items give null.
    /// </summary>
    private string GetLabelFromItems(object[] items, string lang)
    {
      string sLcLang = lang.ToLower();
      string label = null;
      if (items != null)
      {
        foreach (object item in items)
        {
          vendorTextLabel vtl = item as vendorTextLabel;
          if (vtl != null)
          {
            string sLang = vtl.lang.ToLower();
            if (sLang.Equals(sLcLang))
            {
              label =  vtl.Value;
              break;
            }
            // For "de-at" the first part is "de"; a lang without a hyphen yields the whole string.
            string[] arr = sLcLang.Split(new char[] { '-' });
            if (sLang.StartsWith(arr[0]))
            {
              label = vtl.Value;
              break;
            }
            // Fallback order: the first label seen, then any en-US label, both replaced by a later
            // exact or prefix match.
            if (label == null)
            {
              label = vtl.Value;
            }
            if (sLang.Equals("en-us"))
            {
              label = vtl.Value;
            }
          }
        }
      }
      return label;
    }

    private string ParameterLabel(parameter param, string lang)
    {
      return this.GetLabelFromItems(param.Items, lang);
    }

    public ErrorItem GetLabel(int parameterHandle, out string label)
    {
      label = this.ParameterLabel((parameter)this.xo.allparam[parameterHandle - 1].param, this.language);
      return null;
    }

    /// <summary>
    /// Returns the multiplier string as stored; a missing one gives a warning item as well as the
    /// null value.
    /// </summary>
    public ErrorItem GetMultiplier(int parameterHandle, out string multiplier)
    {
      ErrorItem ei = null;

      multiplier = this.xo.allparam[parameterHandle - 1].param.multiplier;
      if (multiplier == null)
      {
        ei = new ErrorItem(ErrorItem.Level.Warning);
      }

      return ei;
    }

    public ErrorItem GetOffset(int parameterHandle, out string offset)
    {
      ErrorItem ei = null;

      offset = this.xo.allparam[parameterHandle - 1].param.offset;
      if (offset == null)
      {
        ei = new ErrorItem(ErrorItem.Level.Warning);
      }

      return ei;
    }

    public ErrorItem GetPersistent(int parameterHandle, out string persistent)
    {
      throw new Exception("The method or operation is not implemented");
    }

    /// <summary>
    /// The group overloads look the id up in flatParameterGroups, which exists only after
    /// GetParametergroupList has been called with a null or empty id.
    /// </summary>
    public ErrorItem GetDescription(string parametergroupUniqueId, out string description)
    {
      ErrorItem ei = null;

      description = null;
      if (this.flatParameterGroups.ContainsKey(parametergroupUniqueId))
      {
        description = GetDescriptionFromItems(this.flatParameterGroups[parametergroupUniqueId].Items, this.language);
      }
      else
      {
        ei = new ErrorItem("ParameterGroupId is not defined");
      }
      return ei;
    }

    public ErrorItem GetKindOfAccess(string parametergroupUniqueId, out string kindOfAccess)
    {
      ErrorItem ei = null;

      kindOfAccess = null;
      if (this.flatParameterGroups.ContainsKey(parametergroupUniqueId))
      {
        kindOfAccess = this.flatParameterGroups[parametergroupUniqueId].kindOfAccess;
      }
      else
      {
        ei = new ErrorItem("ParameterGroupId is not defined");
      }
      return ei;
    }

    public ErrorItem GetLabel(string parametergroupUniqueId, out string label)
    {
      ErrorItem ei = null;

      label = null;
      if (this.flatParameterGroups.ContainsKey(parametergroupUniqueId))
      {
        label = GetLabelFromItems(this.flatParameterGroups[parametergroupUniqueId].Items, this.language);
      }
      else
      {
        ei = new ErrorItem("ParameterGroupId is not defined");
      }
      return ei;
    }

    /// <summary>
    /// Returns the referenced parameter ids in document order; a known group without references
    /// gives null and no error.
    /// </summary>
    public ErrorItem GetParameterList(string parametergroupUniqueId, out string[] parameterList)
    {
      ErrorItem ei = null;

      parameterList = null;
      if (this.flatParameterGroups.ContainsKey(parametergroupUniqueId))
      {
        if (this.flatParameterGroups[parametergroupUniqueId].parameterRef != null)
        {
          List<string> pl = new List<string>();
          foreach (parameterRef pr in this.flatParameterGroups[parametergroupUniqueId].parameterRef)
          {
            pl.Add(pr.uniqueIDRef);
          }
          parameterList = pl.ToArray();
        }
      }
      else
      {
        ei = new ErrorItem("ParameterGroupId is not defined");
      }
      return ei;
    }

    /// <summary>
    /// Registers a group and its direct children by id; deeper descendants are added when
    /// GetParametergroupList is asked for their parent. Dictionary.Add throws for an id already
    /// present.
    /// </summary>
    private void AddFlatParameterGroups(parameterGroup pg)
    {
      this.flatParameterGroups.Add(pg.uniqueID, pg);
      if (pg.parameterGroup1 != null)
      {
        foreach (parameterGroup childGroup in pg.parameterGroup1)
        {
          this.flatParameterGroups.Add(childGroup.uniqueID, childGroup);
        }
      }
    }

    /// <summary>
    /// A null or empty id returns the root group ids, building the flat group map on the first such
    /// call. A known id returns its direct child ids and registers children not yet known, and an
    /// unknown id gives an error. A group without children yields an empty array rather than null.
    /// </summary>
    public ErrorItem GetParametergroupList(string parametergroupUniqueId, out string[] parametergroupList)
    {
      ErrorItem ei = null;

      parametergroupList = null;
      if (parametergroupUniqueId == null || parametergroupUniqueId.Length == 0)
      {
        if (this.rootParameterGroupList == null)
        {
          this.flatParameterGroups = new Dictionary<string, parameterGroup>();
          List<string> rl = new List<string>();
          foreach (ParameterGroupListElement pgel in this.xo.parameterGroupListList)
          {
            foreach (parameterGroup rootGroup in pgel.rootGroups)
            {
              rl.Add(rootGroup.uniqueID);
              this.AddFlatParameterGroups(rootGroup);
            }
          }
          this.rootParameterGroupList = rl.ToArray();
        }
        parametergroupList = this.rootParameterGroupList;
      }
      else if (this.flatParameterGroups.ContainsKey(parametergroupUniqueId))
      {
        if (this.flatParameterGroups[parametergroupUniqueId].parameterGroup1 != null)
        {
          List<string> pl = new List<string>();
          foreach (parameterGroup pg in this.flatParameterGroups[parametergroupUniqueId].parameterGroup1)
          {
            pl.Add(pg.uniqueID);
            if (!this.flatParameterGroups.ContainsKey(pg.uniqueID))
            {
              AddFlatParameterGroups(pg);
            }
          }
          parametergroupList = pl.ToArray();
        }
        else
        {
          parametergroupList = new string[0];
        }
      }
      else
      {
        ei = new ErrorItem("ParameterGroupId is not defined");
      }
      return ei;
    }

    /// <summary>
    /// Lists property names in declaration order; a parameter without properties gives null and a
    /// warning.
    /// </summary>
    public ErrorItem GetPropertyList(int parameterHandle, out string[] propertyList)
    {
      parameter param = (parameter)this.xo.allparam[parameterHandle - 1].param;
      ErrorItem ei = null;
      string[] properties = null;

      property[] pl = param.property;
      if ((pl != null) && (pl.Length > 0))
      {
        properties = new string[pl.Length];
        for (int i = 0; i < pl.Length; i++)
        {
          properties[i] = pl[i].name;
        }
      }
      propertyList = properties;
      if (propertyList == null)
      {
        ei = new ErrorItem(ErrorItem.Level.Warning);
      }

      return ei;
    }

    public ErrorItem GetPropertyValue(int parameterHandle, ParameterProperty propertyType, out string propertyValue)
    {
      return this.GetPropertyValue(parameterHandle, propertyType.ToString(), out propertyValue);
    }

    /// <summary>
    /// Finds the first property whose name matches exactly. A property that references another
    /// parameter resolves that id to a handle and takes the string of the simulated value;
    /// otherwise the property's literal value is used.
    /// </summary>
    public ErrorItem GetPropertyValue(int parameterHandle, string name, out string propertyValue)
    {
      ErrorItem ei = null;

      string result = null;
      property[] pl = this.xo.allparam[parameterHandle - 1].param.property;
      if (pl != null)
      {
        foreach (property p in pl)
        {
          if (p.name.Equals(name))
          {
            if (p.parameterIDRef != null)
            {
              int handle;
              ei = this.GetParameterHandle(p.parameterIDRef, out handle);
              if (!ei)
              {
                // This instance serves as all three interfaces the simulation is given.
                ParameterValueSimulation ps = new ParameterValueSimulation(this, this, this);
                object pv;
                ei = ps.GetParameterValue(handle, out pv);
                if (!ei)
                {
                  result = pv.ToString();
                }
              }
            }
            else
            {
              result = p.value;
            }
            break;
          }
        }
      }

      propertyValue = result;
      // A null result always ends as a warning, replacing any error item from the referenced
      // lookup.
      if (propertyValue == null)
      {
        ei = new ErrorItem(ErrorItem.Level.Warning);
      }

      return ei;
    }

    /// <summary>
    /// The DDXML object's datatype call runs on the parameter first, and its error item is returned
    /// together with whatever xmlDatatype the parameter holds afterwards.
    /// </summary>
    public ErrorItem GetParameterDatatype(int parameterHandle, out string xmlDatatype)
    {
      parameterEx param = this.xo.allparam[parameterHandle - 1];
      ErrorItem ddxmlVarTypeErrorItem = this.xo.GetParameterDatatypeVartype(param);
      xmlDatatype = param.xmlDatatype;
      return ddxmlVarTypeErrorItem;
    }

    public ErrorItem GetParameterVarType(int parameterHandle, out string varType)
    {
      parameterEx param = this.xo.allparam[parameterHandle - 1];
      ErrorItem ddxmlVarTypeErrorItem = this.xo.GetParameterDatatypeVartype(param);
      varType = param.varType;
      return ddxmlVarTypeErrorItem;
    }

    /// <summary>
    /// Converts the current culture name to its LCID; CultureInfo throws for a name it does not
    /// know.
    /// </summary>
    public int GetLanguage()
    {
      System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(this.language);
      return ci.LCID;
    }

    /// <summary>
    /// Converts an LCID into the culture name that drives later text lookups; an unknown LCID
    /// throws from CultureInfo, so true is the only value returned.
    /// </summary>
    public bool SetLanguage(int language)
    {
      System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo(language);
      this.language = ci.Name;
      return true;
    }

    public void ErrorOutput(ErrorItem errorItem)
    {
      throw new Exception("The method or operation is not implemented");
    }

    public int ErrorOutput(string message, string caption, int buttons, int icon)
    {
      throw new Exception("The method or operation is not implemented");
    }

    /// <summary>
    /// Finds the parameter's variable declaration and any member reference path, then gets that
    /// declaration's descriptor. With a member reference, the descriptor returned is a copy that
    /// carries the bit offset summed along the path.
    /// </summary>
    public ErrorItem GetParameterComplexDatatype(int parameterHandle, out DatatypeDescriptor datatypeDescriptor)
    {
      ErrorItem ei = null;
      datatypeDescriptor = null;
      parameterEx param = this.xo.allparam[parameterHandle - 1];
      varDeclaration vd;
      VarDeclarationTree memberRef;
      xo.GetSimpleDataTypeVarType(param, out vd, out memberRef);
      if (vd != null)
      {
        datatypeDescriptor = this.GetDatatypeDescriptor(vd);
        if (memberRef != null)
        {
          // The descriptor may be a cached, shared instance, so the offset is set on a copy.
          datatypeDescriptor = datatypeDescriptor.Copy();
          datatypeDescriptor.MemberRefBitOffset = this.CalculateMemberRefBitOffset(memberRef);
        }
      }
      else
      {
        ei = new ErrorItem("Internal error: VarDeclaration not found");
      }
      return ei;
    }

    /// <summary>
    /// Adds the bit sizes of every variable on each level of the path, recursing into nested
    /// levels. For 8- and 16-bit variables with one nested 32-bit variable the offset is 56; a null
    /// path gives 0.
    /// </summary>
    private int CalculateMemberRefBitOffset(VarDeclarationTree memberRefVars)
    {
      int size = 0;
      if (memberRefVars != null)
      {
        foreach (varDeclaration vd in memberRefVars.varsList)
        {
          DatatypeDescriptor ddes = this.GetDatatypeDescriptor(vd);
          size += ddes.BitSize;
        }
        size += this.CalculateMemberRefBitOffset(memberRefVars.nestedVars);
      }
      return size;
    }

    /// <summary>
    /// A declaration naming a built-in type gets a new, uncached simple descriptor from its element
    /// name and size; one that refers to a datatype id goes through the cached id lookup.
    /// </summary>
    private DatatypeDescriptor GetDatatypeDescriptor(varDeclaration vardec)
    {
      DatatypeDescriptor datatypeDescriptor = null;
      dataTypeIDRef dataTypeIDRef = vardec.Item as dataTypeIDRef;
      if (dataTypeIDRef == null)
      {
        datatypeDescriptor = new DatatypeDescriptorSimple(vardec.ItemElementName.ToString(), vardec.size);
      }
      else
      {
        datatypeDescriptor = this.GetDatatypeDescriptor(dataTypeIDRef.uniqueIDRef);
      }
      return datatypeDescriptor;
    }

    /// <summary>
    /// Searches only the first application process of the parameter's body, and only when the id is
    /// not cached yet; a cached id returns with no error.
    /// </summary>
    public ErrorItem GetNestedComplexDatatype(int parameterHandle, string datatypeID, out DatatypeDescriptor datatypeDescriptor)
    {
      ErrorItem ei = null;
      parameterEx param = this.xo.allparam[parameterHandle - 1];
      ApplicationProcess appli = param.body.ApplicationProcess[0];
      if (!this.datatypeDictionary.TryGetValue(datatypeID, out datatypeDescriptor))
      {
        ei = this.MakeDatatypeDescriptor(appli, datatypeID, out datatypeDescriptor);
      }
      return ei;
    }

    /// <summary>
    /// Collects application processes from a single profile body or from each body of a profile
    /// collection; a tree without ddxml adds nothing.
    /// </summary>
    private void AddApplication(DdxmlTree tree, ref List<ApplicationProcess> appliList)
    {
      if (tree.ddxml != null)
      {
        ISO15745Profile profile = (ISO15745Profile)tree.ddxml;
        if (profile.Item is ProfileBody)
        {
          ProfileBody body = (ProfileBody)profile.Item;
          this.AddApplicationFromBody(body, ref appliList);
        }
        else
        {
          ProfilesBody pbody = (ProfilesBody)profile.Item;
          if (pbody.ProfileBody != null)
          {
            foreach (ProfileBody body in pbody.ProfileBody)
            {
              this.AddApplicationFromBody(body, ref appliList);
            }
          }
        }
      }
    }

    private void AddApplicationFromBody(ProfileBody body, ref List<ApplicationProcess> appliList)
    {
      foreach (ApplicationProcess appli in body.ApplicationProcess)
      {
        appliList.Add(appli);
      }
    }
    


    /// <summary>
    /// Collects the applications once, then tries each one in turn until one defines the id.
    /// </summary>
    private ErrorItem MakeDatatypeDescriptor(string datatypeID, out DatatypeDescriptor datatypeDescriptor)
    {
      ErrorItem ei = null;
      if (this.appliList == null)
      {
        this.appliList = new List<ApplicationProcess>();
        this.AddApplication(this.xo.ObjectTree, ref this.appliList);
      }
      datatypeDescriptor = null;
      foreach (ApplicationProcess appli in this.appliList)
      {
        ei = this.MakeDatatypeDescriptor(appli, datatypeID, out datatypeDescriptor);
        // A null error means the descriptor was built and cached; if no application defines the
        // id, the last application's error is returned.
        if (ei == null)
        {
          break;
        }
      }
      return ei;
    }

    /// <summary>
    /// Builds a descriptor for an id from one application. On success it goes into the cache
    /// through Dictionary.Add, which throws for an id already cached, so callers check the cache
    /// first.
    /// </summary>
    private ErrorItem MakeDatatypeDescriptor(ApplicationProcess appli, string datatypeID, out DatatypeDescriptor datatypeDescriptor)
    {
      ErrorItem ei = null;
      dataTypeList dtList = appli.dataTypeList;
      datatypeDescriptor = null;
      object d = null;
      // The XML datatype map is filled on a miss; types already in it are set again. An id that
      // this application does not define leaves d null and gives an error.
      if (!this.datatypeDictionaryXml.ContainsKey(datatypeID))
      {
        if (dtList.array != null)
        {
          foreach (array item in dtList.array)
          {
            this.datatypeDictionaryXml[item.uniqueID] = item;
          }
        }
        if (dtList.derived != null)
        {
          foreach (derived item in dtList.derived)
          {
            this.datatypeDictionaryXml[item.uniqueID] = item;
          }
        }
        if (dtList.@enum != null)
        {
          foreach (@enum item in dtList.@enum)
          {
            this.datatypeDictionaryXml[item.uniqueID] = item;
          }
        }
        if (dtList.@struct != null)
        {
          foreach (@struct item in dtList.@struct)
          {
            this.datatypeDictionaryXml[item.uniqueID] = item;
          }
        }
      }
      this.datatypeDictionaryXml.TryGetValue(datatypeID, out d);
      if (d is DDXML_V39.array)
      {
        array a = (DDXML_V39.array)d;
        // Only the first subrange supplies the array's lower and upper limits.
        datatypeDescriptor = new DatatypeDescriptorArray(a.uniqueID, a.ItemElementName.ToString(), a.subrange[0].lowerLimit, a.subrange[0].upperLimit);
      }
      else if (d is DDXML_V39.derived)
      {
        DDXML_V39.derived de = (DDXML_V39.derived)d;
        datatypeDescriptor = new DatatypeDescriptorDerived(de.uniqueID);
      }
      else if (d is DDXML_V39.@enum)
      {
        DDXML_V39.@enum e = (DDXML_V39.@enum)d;
        int l = e.enumValue.Length;
        object[] vals = new object[l];
        string[] labels = new string[l];
        string[] descriptions = new string[l];
        for (int i = 0; i < l; i++)
        {
          enumValue v = e.enumValue[i];
          // Values of a BOOL-based enum go through boolParse; those of every other base type are
          // read as doubles.
          if (e.BOOL != null)
          {
            vals[i] = boolParse(v.value);
          }
          else
          {
            // The value is read in the device description's culture, whatever the thread's is.
            vals[i] = double.Parse(v.value, GlobalData.DdxmlCulture);
          }
          labels[i] = this.GetLabelFromItems(v.Items, this.language);
          descriptions[i] = this.GetDescriptionFromItems(v.Items, this.language);
        }
        // The base type is the first non-null type member in this fixed order; if none is set it
        // stays null.
        string baseType = null;
        if (e.BITSTRING != null)
        {
          baseType = "BITSTRING";
        }
        else if (e.BOOL != null)
        {
          baseType = "BOOL";
        }
        else if (e.BYTE != null)
        {
          baseType = "BYTE";
        }
        else if (e.CHAR != null)
        {
          baseType = "CHAR";
        }
        else if (e.DINT != null)
        {
          baseType = "DINT";
        }
        else if (e.DWORD != null)
        {
          baseType = "DWORD";
        }
        else if (e.INT != null)
        {
          baseType = "INT";
        }
        else if (e.LINT != null)
        {
          baseType = "LINT";
        }
        else if (e.LREAL != null)
        {
          baseType = "LREAL";
        }
        else if (e.LWORD != null)
        {
          baseType = "LWORD";
        }
        else if (e.REAL != null)
        {
          baseType = "REAL";
        }
        else if (e.SINT != null)
        {
          baseType = "SINT";
        }
        else if (e.STRING != null)
        {
          baseType = "STRING";
        }
        else if (e.UDINT != null)
        {
          baseType = "UDINT";
        }
        else if (e.UINT != null)
        {
          baseType = "UINT";
        }
        else if (e.ULINT != null)
        {
          baseType = "ULINT";
        }
        else if (e.USINT != null)
        {
          baseType = "USINT";
        }
        else if (e.WORD != null)
        {
          baseType = "WORD";
        }
        else if (e.WSTRING != null)
        {
          baseType = "WSTRING";
        }
        // The base type name is passed as both the first and the fifth argument.
        datatypeDescriptor = new DatatypeDescriptorEnum(baseType, vals, labels, descriptions, baseType, e.size);

      }
      else if (d is DDXML_V39.@struct)
      {
        DDXML_V39.@struct s = (DDXML_V39.@struct)d;
        List<DatatypeDescriptor> vdl = new List<DatatypeDescriptor>();
        List<string> nl = new List<string>();
        // Member names and descriptors are kept in matching order; each member is resolved through
        // the declaration lookup and may build nested types.
        foreach (varDeclaration vd in s.varDeclaration)
        {
          DatatypeDescriptor vds = this.GetDatatypeDescriptor(vd);
          vdl.Add(vds);
          nl.Add(vd.name);
        }
        datatypeDescriptor = new DatatypeDescriptorStruct(s.uniqueID, nl.ToArray(), vdl.ToArray());
      }
      if (datatypeDescriptor != null)
      {
        this.datatypeDictionary.Add(datatypeID, datatypeDescriptor);
      }
      else
      {
        ei = new ErrorItem("Internal error: VarDeclaration not found");
      }
      return ei;
    }

    /// <summary>
    /// Accepts "0" and "1", then whatever bool.Parse takes, such as "true" or "False"; anything
    /// else throws a FormatException.
    /// </summary>
    private object boolParse(string p)
    {
      bool b;
      switch (p)
      {
        case "0":
          b = false;
          break;
        case "1":
          b = true;
          break;
        default:
          b = bool.Parse(p);
          break;
      }
      return b;
    }
    #endregion Public interface members


    #region "Simple structure like datatype extensions"

    /// <summary>
    /// Gives the type id and true for a simple type, and "SimpleTypeName [id]" with false
    /// otherwise, for example "X [T1]" for name X and id T1. On error the outputs stay empty and
    /// false.
    /// </summary>
    public ErrorItem GetDatatypeSimplified(int parameterHandle, out string datatype, out bool isSimple)
    {
      datatype = string.Empty;
      isSimple = false;
      DatatypeDescriptor dd;
      ErrorItem ei = this.GetParameterComplexDatatype(parameterHandle, out dd);
      if (ei == null)
      {
        if (dd is DatatypeDescriptorSimple)
        {
          datatype = dd.datatypeID;
          isSimple = true;
        }
        else
        {
          datatype = String.Format("{0} [{1}]", dd.SimpleTypeName, dd.datatypeID);
        }
      }
      return ei;
    }

    /// <summary>
    /// Reads the struct from the raw datatype map, which was filled when the struct's descriptor
    /// was built; the indexer throws for an id never loaded. The label falls back to the element
    /// name, and an unmatched name leaves it null with no error.
    /// </summary>
    public ErrorItem GetLabel(DatatypeDescriptorStruct dts, string elementName, out string label)
    {
      ErrorItem ei = null;
      label = null;
      object ds = this.datatypeDictionaryXml[dts.datatypeID];
      if (ds is DDXML_V39.@struct)
      {
        DDXML_V39.@struct s = (DDXML_V39.@struct)ds;
        varDeclaration[] va = s.varDeclaration;
        foreach (varDeclaration vd in va)
        {
          if (vd.name == elementName)
          {
            label = this.GetLabelFromItems(vd.Items, this.language);
            if (label == null)
            {
              label = elementName;
            }
            break;
          }
        }
      }
      else
      {
        ei = new ErrorItem(string.Format("Datatype is not @struct. ({0})", ds.GetType().ToString()));
      }
      return ei;
    }


    #endregion "Simple structure like datatype extensions"


    #region Anything but PDM-interface


    public DDXML_Object GetDdxmlObject()
    {
      return this.xo;
    }

    /// <summary>
    /// Builds the id map from allparam on the first call; returns null when there is no DDXML
    /// object or the id is unknown.
    /// </summary>
    public parameterEx GetParameter(string uniqueID)
    {
      parameterEx param = null;
      if (xo != null)
      {
        if (this.parameterDictionary == null)
        {
          this.parameterDictionary = new Dictionary<string, parameterEx>();
          foreach (parameterEx paramEx in this.xo.allparam)
          {
            string id = paramEx.param.uniqueID;
            if (!this.parameterDictionary.ContainsKey(id))
            {
              this.parameterDictionary.Add(id, paramEx);
            }
          }
        }
        if (this.parameterDictionary.ContainsKey(uniqueID))
        {
          param = this.parameterDictionary[uniqueID];
        }
      }
      return param;
    }

    public string GetDescription(parameter param)
    {
      return this.ParameterLabel(param, this.language);
    }

    public string GetDescription(parameterEx paramEx)
    {
      return GetLabel(paramEx.param);
    }

    public string GetLabel(parameter param)
    {
      return this.ParameterLabel(param, this.language);
    }

    public string GetLabel(parameterEx paramEx)
    {
      return GetLabel(paramEx.param);
    }



  #endregion Anything but PDM-interface
}
  /// <summary>
  /// Pairs a set of root parameter groups with the profile body they came from;
  /// GetParametergroupList reads rootGroups from each element. Both values are fixed by the
  /// constructor.
  /// </summary>
  [System.CLSCompliant(false)]
  public class ParameterGroupListElement
  {
    private parameterGroup[] _rootGroups;

    private DDXML_V39.ProfileBody _body;

    public parameterGroup[] rootGroups
    {
      get
      {
        return this._rootGroups;
      }
    }

    public DDXML_V39.ProfileBody body
    {
      get
      {
        return this._body;
      }
    }


    public ParameterGroupListElement(parameterGroup[] g, DDXML_V39.ProfileBody b)
    {
      this._rootGroups = g;
      this._body = b;
    }
  }



}
