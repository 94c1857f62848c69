/*
 * Hosts a device-parameter form that connects the data, icon and error managers to the runtime
 * (or, with no runtime, to a design-time description) and drives nested parameter controls. Device
 * reads ("upload and compare") and writes ("download") run on a background data thread. The form
 * is disabled while such a job runs, and BackgroundFunctionFinished is marshalled back to the UI
 * thread to re-enable it. ApplyChanges validates every nested control before it writes, and the
 * close paths (GlobalDispose, CloseGui) ask about unsaved edits and wait for pending jobs.
 * DtmInitBeforeReturn must run once after start-up; it sets ReturnedFromInit, and later online
 * changes only adjust parameter monitoring once that flag is set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;

namespace JaldeMex.DtmGuiLibrary
{
  public class DtmFormControl : UserControl, IFormControl, IDtmFormControlEvents
  {
    private IContainer components;
    private bool privateDialogsAllowed = true;
    /// <summary>
    /// Value passed to EnableDtmFormControl when a background job ends, so the form returns to the
    /// user-level state rather than simply to enabled.
    /// </summary>
    protected bool _userLevelEnabled;
    private string userLevel;
    private bool _PreventFromUploadAndCompare = false;
    private bool _PreventFromOnlineUpdate = false;
    private bool _PreventCommunicationErrorAbort = false;
    private bool _ReturnedFromInit = false;
    /// <summary>
    /// Comparison panel, created in the constructor but added to Controls only after a successful
    /// upload-and-compare.
    /// </summary>
    private UploadAndCompareDecision uploadAndCompareDecision;
    private IRuntime runtimeInterface;
    private IDesigntime designInformation;
    private bool isOnline = false;
    /// <summary>
    /// Last state passed to SetDtmState. It starts as the enum's default, so a first incoming state
    /// equal to that default is ignored.
    /// </summary>
    private DtmState oldDtmState;
    private DataManagement dataManager;
    private IconManagement iconManager;
    private ErrorManagement errorManager;
    /// <summary>
    /// Worker for device reads and writes. It is set to null after Stop, so the null checks below
    /// mean "already stopped".
    /// </summary>
    private BackgroundDataThread dataThread;

    #region DTM(-GUI) functions

    [System.CLSCompliant(false)]
    public IRuntime RuntimeInterface { get { return runtimeInterface; } }

    public bool IsOnline { get { return isOnline; } }

    public bool PrivateDialogsAllowed { get { return privateDialogsAllowed; } }

    public bool PreventFromUploadAndCompare
    {
      get { return _PreventFromUploadAndCompare; }
      set { _PreventFromUploadAndCompare = value; }
    }

    public bool PreventFromOnlineUpdate
    {
      get { return _PreventFromOnlineUpdate; }
      set { _PreventFromOnlineUpdate = value; }
    }

    public bool PreventCommunicationErrorAbort
    {
      get { return _PreventCommunicationErrorAbort; }
      set { _PreventCommunicationErrorAbort = value; }
    }

    public bool ReturnedFromInit
    {
      get { return _ReturnedFromInit; }
      set { _ReturnedFromInit = value; }
    }

    public bool UserLevelEnabled { get { return _userLevelEnabled; } }

    public IDesigntime DesignInformation
    {
      get
      {
        // The value from the runtime helper is not cached, so every read without a loaded
        // design-time interface asks the runtime again.
        if (designInformation == null)
        {
          IRuntimeHelper helper = runtimeInterface as IRuntimeHelper;
          if (helper != null)
          {
            return helper.GetDesigntimeInterfaceFromRuntime();
          }
          return null;
        }
        else
        {
          return designInformation;
        }
      }
    }

    public DataManagement DataManager { get { return dataManager; } }

    public IconManagement IconManager { get { return iconManager; } }

    public ErrorManagement ErrorManager { get { return errorManager; } }

    public DtmFormControl() : this(null) { }

    [System.CLSCompliant(false)]
    public DtmFormControl(IRuntime iruntime)
    {
      // Static state is set before anything else so the managers created below can see which mode
      // applies and which form is current.
      GlobalData.IsRuntime = (iruntime != null);
      GlobalData.TempDtmFormControl = this;
      runtimeInterface = iruntime;
      // The error manager must exist before LoadDesigntimeInterface, which reports load failures
      // through ErrorManager.
      errorManager = new ErrorManagement(this);
      if (runtimeInterface == null)
      {
        // Designtime
        LoadDesigntimeInterface();
      }
      dataManager = new DataManagement(this);
      iconManager = new IconManagement(this);
      GlobalData.SetContainerCulture(new CultureInfo(Thread.CurrentThread.CurrentUICulture.Name));
      // VS_Designer
      InitializeComponent();
      // The decision panel is configured here but kept out of Controls until comparison data
      // arrives in BackgroundFunctionFinished.
      InitializeUploadAndCompare();
      if (this.Controls.Contains(uploadAndCompareDecision))
      {
        this.Controls.Remove(uploadAndCompareDecision);
      }
      // Hintergrund-Thread fuer Communication starten
      dataThread = new BackgroundDataThread(this);
      dataThread.Start();
    }

    /// <summary>
    /// Rebuilds all three managers after the runtime is swapped, so each is constructed after the
    /// new runtime is stored. The error manager is created last here, unlike in the constructor.
    /// </summary>
    protected void SetRuntime(IRuntime irun)
    {
      runtimeInterface = irun;
      dataManager = new DataManagement(this);
      iconManager = new IconManagement(this);
      errorManager = new ErrorManagement(this);
    }

    /// <summary>
    /// Returns true only if the control was actually disposed. With unsaved parameters, Yes applies
    /// them and aborts if applying fails, Cancel aborts, and No discards them and continues.
    /// </summary>
    public virtual bool GlobalDispose(bool dispose)
    {
      if (dispose)
      {
        List<ParameterData> changedParameters = DataManager.GetChangedParameterData();
        if (changedParameters.Count > 0)
        {
          DialogResult result = ErrorManager.OutputMessage(Localized.SomeParametersAreChangedDoYouWantToSave, Localized.CloseWindow, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
          if (result == DialogResult.Yes)
          {
            bool successfull = ApplyChanges();
            if (!successfull)
            {
              dispose = false;
            }
          }
          else if (result == DialogResult.Cancel)
          {
            dispose = false;
          }
        }
        if (dispose)
        {
          if (dataThread != null)
          {
            // ApplyChanges may just have started an asynchronous download, so the thread is given
            // time to finish before it is stopped.
            WaitForDownloadCompletion();
            dataThread.Stop();
            dataThread = null;
          }
          Dispose(true);
        }
      }
      return dispose;
    }

    #region DESIGNER CODE
    private void InitializeUploadAndCompare()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(DtmFormControl));
      // uploadAndCompareDecision
      this.uploadAndCompareDecision = new JaldeMex.DtmGuiLibrary.UploadAndCompareDecision();
      resources.ApplyResources(this.uploadAndCompareDecision, "uploadAndCompareDecision");
      this.uploadAndCompareDecision.Name = "uploadAndCompareDecision";
      this.uploadAndCompareDecision.Dock = System.Windows.Forms.DockStyle.Fill;
    }

    protected override void Dispose(bool disposing)
    {
      if (dataThread != null)
      {
        dataThread.Stop();
        dataThread = null;
      }
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form-Designer generierter Code

    /// <summary>
    /// Only hooks the Load event beyond resource setup; layout values come from the resource file.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(DtmFormControl));
      // DtmFormControl
      this.SuspendLayout();
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Name = "DtmFormControl";
      this.Load += new System.EventHandler(this.DtmFormControl_Load);
      this.ResumeLayout(false);
    }

    #endregion
    #endregion

    #region Design-Zeit

    /// <summary>
    /// Looks first for a design-time assembly and creates an instance of the first type
    /// implementing IDesigntime. If no assembly path is given, it falls back to the XML
    /// description. If neither exists, designInformation stays null.
    /// </summary>
    private void LoadDesigntimeInterface()
    {
      string designtimeDllPath;
      IProxyInterface netIdeProxy = new VS2005Proxy();
      designtimeDllPath = netIdeProxy.GetDesigntimeDllPath();
      if (designtimeDllPath != null)
      {
        // Designtime Interface-Dll (*_DesignInformation.dll) ueber Reflection laden
        try
        {
          Assembly designtimeAssembly = Assembly.LoadFrom(designtimeDllPath);
          Type[] types = designtimeAssembly.GetTypes();
          foreach (Type type in types)
          {
            Type inter = type.GetInterface("IDesigntime");
            if (inter != null)
            {
              object instance = designtimeAssembly.CreateInstance(type.FullName);
              designInformation = instance as IDesigntime;
              break;
            }
          }
        }
        catch (Exception ex)
        {
          // A load or reflection failure is reported and leaves designInformation null rather than
          // aborting construction.
          ErrorManager.OutputError(ex.Message);
        }
      }
      else
      {
        // Keine (*_DesignInformation.dll) vorhanden dann versuchen
        // die Designtime-XML-Datei zu lesen
        string designtimeXmlPath = netIdeProxy.GetDesigntimeXmlPath();
        if (designtimeXmlPath != null)
        {
          designInformation = new DirectDesignInformation(designtimeXmlPath);
        }
      }
    }

    #endregion

    #region Controls

    public void UpdateDisplayControls(int parameterHandle, bool updateLanguage)
    {
      UpdateDisplayControlsIterate(this, parameterHandle, updateLanguage);
    }

    public void UpdateDisplayControls(int parameterHandle)
    {
      UpdateDisplayControlsIterate(this, parameterHandle, false);
    }

    /// <summary>
    /// A null array does nothing. A one-element array uses the single-handle overload, so controls
    /// receive UpdateValue(int) instead of the array form.
    /// </summary>
    public void UpdateDisplayControls(int[] parameterHandles, bool updateLanguage)
    {
      if (parameterHandles != null)
      {
        if (parameterHandles.Length == 1)
        {
          UpdateDisplayControlsIterate(this, parameterHandles[0], updateLanguage);
        }
        else
        { // More than one handle
          UpdateDisplayControlsIterate(this, parameterHandles, updateLanguage);
        }
      }
    }

    /// <summary>
    /// Depth-first walk in which a container's children are updated before the container itself,
    /// when it also implements IDtmControl. Every IDtmControl receives the handle and decides
    /// whether it applies to it.
    /// </summary>
    protected void UpdateDisplayControlsIterate(Control parentControl, int parameterHandle, bool updateLanguage)
    {
      if (parentControl != null)
      {
        foreach (Control control in parentControl.Controls)
        {
          if (control.HasChildren)
          {
            UpdateDisplayControlsIterate(control, parameterHandle, updateLanguage);
          }
          IDtmControl _control = control as IDtmControl;
          if (_control != null)
          {
            if (updateLanguage)
            {
              _control.UpdateLanguage();
            }
            _control.UpdateValue(parameterHandle);
          }
        }
      }
    }

    protected void UpdateDisplayControlsIterate(Control parentControl, int[] parameterHandles, bool updateLanguage)
    {
      if (parentControl != null)
      {
        foreach (Control control in parentControl.Controls)
        {
          if (control.HasChildren)
          {
            UpdateDisplayControlsIterate(control, parameterHandles, updateLanguage);
          }
          IDtmControl _control = control as IDtmControl;
          if (_control != null)
          {
            if (updateLanguage)
            {
              _control.UpdateLanguage();
            }
            _control.UpdateValue(parameterHandles);
          }
        }
      }
    }

    /// <summary>
    /// Language refresh that stops descending at the first control that handles its own language.
    /// An IOnTheFlyLocalization reports this through its return value, and an IDtmControl always
    /// counts as handled and also has its value reloaded.
    /// </summary>
    protected void UpdateDisplayControlsIterate(Control parentControl)
    {
      if (parentControl != null)
      {
        bool languageUpdated = false;

        IOnTheFlyLocalization localizeControl = parentControl as IOnTheFlyLocalization;
        if (localizeControl != null)
        {
          languageUpdated = localizeControl.UpdateLanguage();
        }
        else
        {
          IDtmControl dtmControl = parentControl as IDtmControl;
          if (dtmControl != null)
          {
            dtmControl.UpdateLanguage();
            dtmControl.UpdateValue();
            languageUpdated = true;
          }
        }
        // Falls der Language-Update nicht in einer IOnTheFlyLocalization oder IDtmControl Klasse gehandelt wurde, dann mache ein normales durchiterieren.
        if (!languageUpdated)
        {
          foreach (Control control in parentControl.Controls)
          {
            UpdateDisplayControlsIterate(control);
          }
        }
      }
    }

    #endregion
    #region IisFdtActiveX4

    /// <summary>
    /// Pre-processing hook for incoming ActiveX messages. The base returns false, and the other two
    /// hooks do nothing by default.
    /// </summary>
    public virtual bool IisFdtActiveX4_ActiveXMessage_Pre(object vMessage, object vData)
    {
      return false;
    }

    public virtual void IisFdtActiveX4_ActiveXMessage(object vMessage, object vData)
    {

    }

    public virtual void IisFdtActiveX4_ActiveXMessage_Post(object vMessage, object vData, bool alreadyProcessed)
    {

    }

    #endregion

    #region Apply and Download

    public virtual void BeforeApplyChanges() { }

    public virtual void AfterApplyChanges() { }

    /// <summary>
    /// Pre-order collection, in which a matching control is added before its nested controls, so
    /// the list follows the visual tree from the top down.
    /// </summary>
    private void GetDtmControls(List<IDtmControl> list, Control parentControl)
    {
      foreach (Control control in parentControl.Controls)
      {
        if (control is IDtmControl)
        {
          list.Add(control as IDtmControl);
        }
        if (control.HasChildren)
        {
          GetDtmControls(list, control);
        }
      }
    }

    private List<IDtmControl> GetDtmControls()
    {
      List<IDtmControl> list = new List<IDtmControl>();
      GetDtmControls(list, this);
      return list;
    }

    /// <summary>
    /// Blocks applying if any control holds input that doesn't fit its type or format. Otherwise it
    /// writes changed parameters through DataManager, whose out flag becomes the result. When
    /// online, it starts a device download and disables the form until BackgroundFunctionFinished
    /// re-enables it.
    /// </summary>
    public virtual bool ApplyChanges()
    {
      bool ok = true;
      List<IDtmControl> list = GetDtmControls();
      foreach (IDtmControl control in list)
      {
        ControlState state = control.GetControlState();
        switch (state)
        {
          case ControlState.DatatypeDoesNotFit:
          case ControlState.UserInputDoesNotFit:
            // No break out of the loop: the result is the same whether one or several controls
            // fail.
            ok = false;
            break;
        }
      }
      if (!ok)
      {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine(Localized.SomeInputValuesOfDtmControlsAreNotInTheCorrectFormat);
        sb.AppendLine(Localized.YouCantApplyTheConnectedParameters);
        ErrorManager.OutputError(sb.ToString());
      }
      else
      {
        try
        {
          BeforeApplyChanges();
          // Copy of the changed list, so the download below still has the parameters after
          // DataManager resets its changed set.
          List<ParameterData> list_changedParameters = new List<ParameterData>(DataManager.GetChangedParameterData());
          ErrorItem error = DataManager.ApplyChanges(list_changedParameters, out ok);

          if (error == null)
          {
            if (ok)
            {
              EnableButtonApply(false);
              DataSetChanged(false, true);
              if (ok && IsOnline)
              { // Wenn ein Zugriff auf das Geraet moeglich ist, dann wird dort der Wert lokal geaendert, ansonsten (im Offline) wird es beim Upload&Compare lokal geaendert.
                  // Parameter ohne Zugriff werden nicht zum Geraet geschrieben.
                  List<ParameterData> listDownloadParameters = new List<ParameterData>();
                  // Parameters with access "noAccess" are applied locally but never sent. If all
                  // changed parameters are like that, no download starts and the form stays
                  // enabled.
                  foreach (ParameterData item in list_changedParameters)
                  {
                    if (!(item.GetAccess() == "noAccess"))
                    {
                      listDownloadParameters.Add(item);
                     }
                  }
                  if (listDownloadParameters.Count > 0)
                  {
                      dataThread.StartDownload(listDownloadParameters);
                      EnableDtmFormControl(false);
                      // -> weiter in "dataThread_Completed"
                  } // Anwendung kann sofort geschlossen werden.
              } 
            } // Anwendung kann sofort geschlossen werden.
          }
          else
          {
            ErrorManager.OutputError(error);
          }
        }
        finally
        {
          // Runs even when an exception leaves the try block, so derived hooks always get their
          // pair of calls.
          AfterApplyChanges();
        }
      }
      return ok;
    }

    /// <summary>
    /// Polls up to 500 times with 100 ms sleeps, about 50 seconds in all, and returns silently on
    /// timeout. DoEvents pumps messages so the completion posted by BeginInvoke can run meanwhile.
    /// It waits for any job, not only downloads.
    /// </summary>
    private void WaitForDownloadCompletion()
    {
      if (dataThread != null)
      {
        for (int idx = 0; idx < 500; idx++)
        {
          System.Windows.Forms.Application.DoEvents();
          if (dataThread.CurrentWorkerFunction == BackgroundDataThread.WorkerFunction.None)
          {
            return;
          }
          System.Threading.Thread.Sleep(100);
        }
      }
    }

    /// <summary>
    /// OK applies everything or keeps the GUI open. Cancel discards changes after confirmation or
    /// keeps it open. Any other result never closes it. Without a runtime, a permitted close counts
    /// as successful.
    /// </summary>
    public bool CloseGui(DialogResult result)
    {
      bool successfullyClosed = false;
      bool okay = false;

      if (result == DialogResult.OK)
      {
        // Entweder alle Werte uebernehmen und geaenderte download oder gar nicht schliessen
        bool success = ApplyChanges();
        if (success)
        {
          okay = true;
        }
      }
      else if (result == DialogResult.Cancel)
      {
        // Entweder geaenderte Werte verwerfen oder gar nicht schliessen
        List<ParameterData> changedParameters = DataManager.GetChangedParameterData();
        if (changedParameters.Count > 0)
        {
          DialogResult msgResult = ErrorManager.OutputMessage(Localized.DiscardChanges, Localized.CancelWindow, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
          if (msgResult == System.Windows.Forms.DialogResult.Yes)
          {
            DataManager.ResetChangedParameterData();
            okay = true;
          }
        }
        else
        {
          okay = true;
        }
      }

      // Called for every result, so even a refused close waits for a running job.
      WaitForDownloadCompletion();

      if (okay)
      {
        if (RuntimeInterface != null)
        {
          successfullyClosed = RuntimeInterface.CloseGui();
        }
        else
        {
          successfullyClosed = true;
        }
      }
      return successfullyClosed;
    }

    #endregion

    #region Changes within the GUI

    public virtual void OnlineStateChanged(bool online) { }

    public virtual void DtmStateChanged(DtmState dtmState) { }

    public virtual void CommunicationActivityChanged(bool communicating) { }

    public virtual void ProgressChanged(bool show, int min, int val, int max) { }

    #endregion

    ErrorItem IDtmFormControlEvents.UpdateParameterRawValues(int[] parameterHandles)
    {
      return DataManager.UpdateParameterRawValues(parameterHandles);
    }

    #region Online-Behaviour
    /// <summary>
    /// Runs online processing for all GUI parameters. It is used when the online state changes.
    /// </summary>
    protected void DoOnlineBehaviour()
    {
      if (isOnline)
      { // nur weiter bei Onlinebetrieb
        int[] handles = DataManager.GetGuiParameterHandles();
        InternalDoOnlineBehaviour(handles);
      }
    }

    /// <summary>
    /// Same as DoOnlineBehaviour but only for handles registered since the last reset, which are
    /// cleared afterwards.
    /// </summary>
    protected void UpdateOnlineBehaviour()
    {
      if (isOnline)
      { // nur weiter bei Onlinebetrieb
        int[] handles = DataManager.GetNewGuiParameterHandles();
        InternalDoOnlineBehaviour(handles);
        DataManager.ResetNewGuiParameterHandles();
      }
    }

    /// <summary>
    /// Every handle is uploaded for comparison, but only those with a non-zero refresh time are
    /// monitored. For example, refresh times 0, 500 ms and 1 s for handles 1, 2 and 3 upload all
    /// three and monitor 2 and 3. The upload is skipped while another job runs or comparison is
    /// switched off.
    /// </summary>
    private void InternalDoOnlineBehaviour(int[] handles)
    {
      if ((handles != null) && (handles.Length > 0))
      {
        List<ParameterData> changedParameters = new List<ParameterData>();
        List<ParameterData> listParameterData = new List<ParameterData>();
        foreach (int handle in handles)
        {
          ParameterData paraData;
          DataManager.GetParameterData(handle, out paraData);
          listParameterData.Add(paraData);
          if (paraData.RefreshTime != TimeSpan.Zero)
          {
            changedParameters.Add(paraData);
          }
        }
        if(!PreventFromUploadAndCompare && dataThread.CurrentWorkerFunction == BackgroundDataThread.WorkerFunction.None)
        {
          dataThread.StartUploadAndCompare(listParameterData);
          EnableDtmFormControl(false);
        }
        // Before DtmInitBeforeReturn completes, monitoring is left alone, because that method
        // registers it itself. Afterwards an empty monitored set clears all monitoring. The
        // runtime must implement IParameterMonitoring here.
        if (ReturnedFromInit)
        {
          if (changedParameters.Count > 0)
          {
            // Monitoring-Handles -> bei Aenderungen informiert die runtimeInterface die Komponente
            MonitoringValue[] handleValues = new MonitoringValue[changedParameters.Count];
            for (int idx = 0; idx < changedParameters.Count; idx++)
            {
              handleValues[idx] = new MonitoringValue(changedParameters[idx].ParameterHandle, changedParameters[idx].RefreshTime);
            }
            ((IParameterMonitoring)RuntimeInterface).AddMonitoring(handleValues);
          }
          else
          {
           ((IParameterMonitoring)RuntimeInterface).ClearMonitoring();
          }
        }
      }
    }
    #endregion

    /// <summary>
    /// Acts only on a real change, so repeated notifications don't start repeated uploads.
    /// </summary>
    void IDtmFormControlEvents.SetOnline(bool online)
    {
      if (isOnline != online)
      {
        isOnline = online;
        OnlineStateChanged(online);
        DoOnlineBehaviour();
      }
    }

    /// <summary>
    /// Calls the hooks even when nothing changed, and does not update isOnline. DoOnlineBehaviour
    /// therefore uses the state already stored.
    /// </summary>
    public void SetOnlineBackground(bool online)
    {
      OnlineStateChanged(online);
      DoOnlineBehaviour();
    }

    void IDtmFormControlEvents.SetDtmState(DtmState dtmState)
    {
      // Nur bei Zustand-Update (nicht bei Communication-Update) wird die Kommunikation über DtmState geregelt
      if (dtmState != oldDtmState)
      {
        // The state is recorded before the thread starts, so a duplicate arriving meanwhile is
        // ignored.
        oldDtmState = dtmState;
        // neuer Thread dazu da, damit nicht viele eingehende Commands ausgebremst werden
        StateChangedThread stateChangedThread = new StateChangedThread(this, dtmState);
        stateChangedThread.Start();
      }
    }

    private delegate void SetDtmStateSaveDelegate(DtmState dtmState);
    /// <summary>
    /// Entry point for other threads. BeginInvoke posts the call to the UI thread without waiting,
    /// and it then re-enters here, where InvokeRequired is false.
    /// </summary>
    public void DtmStateChangedSave(DtmState dtmState)
    {
      if (this.InvokeRequired)
      {
        SetDtmStateSaveDelegate setAction = new SetDtmStateSaveDelegate(DtmStateChangedSave);
        this.BeginInvoke(setAction, new object[] { dtmState });
      }
      else
      {
        DtmStateChanged(dtmState);
      }
    }

    /// <summary>
    /// New handles are reset only when a job actually starts. If the thread is busy, they stay
    /// pending for a later call.
    /// </summary>
    public void UploadAndCompareNewParameters()
    {
      if (isOnline && !PreventFromUploadAndCompare)
      { // nur weiter bei Onlinebetrieb
        int[] handles = DataManager.GetNewGuiParameterHandles();
        if ((handles != null) && (handles.Length > 0))
        {
          List<ParameterData> copyParameterData = new List<ParameterData>();
          foreach (int handle in handles)
          {
            ParameterData paraData;
            DataManager.GetParameterData(handle, out paraData);
            copyParameterData.Add(paraData);
          }
          
          if(dataThread.CurrentWorkerFunction == BackgroundDataThread.WorkerFunction.None)
          {
            dataThread.StartUploadAndCompare(copyParameterData);
            EnableDtmFormControl(false);
            // -> weiter in "dataThread_Completed"
            DataManager.ResetNewGuiParameterHandles();
          }
        }
      }
    }

    public virtual void UploadAndCompareFinished() { }

    public virtual void DownloadFinished() { }

    private delegate void BackgroundFunctionFinishedDelegate(BackgroundDataThread.WorkerFunction fun, ErrorItem error, int[] handles, object[] values);
    /// <summary>
    /// Completion callback from the data thread, re-posted to the UI thread. A successful
    /// comparison shows the decision panel on top of the form. A successful download clears the
    /// changed set and refreshes all GUI controls. On error, the form is re-enabled but the
    /// finished hooks are not called.
    /// </summary>
    public void BackgroundFunctionFinished(BackgroundDataThread.WorkerFunction fun, ErrorItem error, int[] handles, object[] values)
    {
      if (this.InvokeRequired)
      {
        this.BeginInvoke(new BackgroundFunctionFinishedDelegate(BackgroundFunctionFinished), new object[] { fun, error, handles, values });
      }
      else
      {
        switch (fun)
        {
          case BackgroundDataThread.WorkerFunction.UploadAndCompare:
            // Von Backgroundthread Error?
            if (error == null)
            {
              // Comparison data is dropped when upload and compare was switched off while the job
              // ran.
              if ((handles != null) && (!PreventFromUploadAndCompare))
              {
                uploadAndCompareDecision.PutCompareData(DataManager, handles, values);
                if (!this.Controls.Contains(uploadAndCompareDecision))
                  this.Controls.Add(uploadAndCompareDecision);
                uploadAndCompareDecision.BringToFront();
                uploadAndCompareDecision.Show();
                // Lets the panel paint before the derived hook runs.
                System.Windows.Forms.Application.DoEvents();
              }
              // Writable wieder richtig einstellen
              EnableDtmFormControl(_userLevelEnabled);
              UploadAndCompareFinished();
            }
            break;

          case BackgroundDataThread.WorkerFunction.Download:
            // Von Backgroundthread Error?
            if (error == null)
            {
              DataManager.ResetChangedParameterData();
              int[] guiHandles = DataManager.GetGuiParameterHandles();
              UpdateDisplayControls(guiHandles, false);
              // Anwendung kann jetzt geschlossen werden
              EnableDtmFormControl(_userLevelEnabled);
              DownloadFinished();
            }
            break;
        }
        // A failed device read or write gives the form back too.
        if (error != null)
        {
          EnableDtmFormControl(_userLevelEnabled);
        }
      }
    }

    public bool IsInUploadAndCompare
    {
      get
      {
        return dataThread.CurrentWorkerFunction == BackgroundDataThread.WorkerFunction.UploadAndCompare;
      }
    }

    #region Legacy-DevParRequest

    int[] IDtmFormControlEvents.GetGuiParameterHandles()
    {
      return DataManager.GetGuiParameterHandles();
    }

    /// <summary>
    /// Sets the data thread's stop flag before reporting the failed parameter by its unique ID.
    /// </summary>
    void IDtmFormControlEvents.ErrorDevParResponse(int parameterHandle, string errorMsg, object errorData)
    {
      dataThread.stopFunction = true;
      string uniqueId;
      DataManager.IParameterInfo.GetUniqueId(parameterHandle, out uniqueId);
      ErrorManager.OutputError(String.Format("ErrorDevParResponse [{0}]: {1}", uniqueId, errorMsg));
    }

    #endregion
    #region Properties aendern

    /// <summary>
    /// Accepts either a numeric LCID or a culture name. An LCID the framework rejects leaves
    /// cultureInfo null, so nothing changes. Controls are refreshed only when the LCID differs from
    /// the container culture.
    /// </summary>
    public void SetLanguage(string languageName)
    {
      CultureInfo cultureInfo = null;
      int LCID;
      if (int.TryParse(languageName, out LCID))
      {
        // languageName is an LCID
        try
        {
          cultureInfo = new CultureInfo(LCID);
        }
        catch { }
      }
      else
      {
        // languageName is NOT an LCID
        cultureInfo = new CultureInfo(languageName);
      }
      if (cultureInfo != null && cultureInfo.LCID != GlobalData.ContainerCulture.LCID)
      {
        GlobalData.SetContainerCulture(cultureInfo);
        if (DesignInformation != null)
        {
          (DesignInformation as ICulture).SetLanguage(cultureInfo.LCID);
        }
        UpdateDisplayControlsIterate(this);
      } // Ueberhaupt was zu tun
    }

    protected virtual void SetUserLevelDerived(string userLevel) { }

    /// <summary>
    /// The derived hook runs only when the level changes. Because the field starts as null, the
    /// first call always reaches it, even with null.
    /// </summary>
    public void SetUserLevel(string userLevel)
    {
      if (this.userLevel == null || this.userLevel != userLevel)
      {
        this.userLevel = userLevel;
        SetUserLevelDerived(userLevel);
      }
    }

    /// <summary>
    /// Without a runtime this does nothing. Otherwise all GUI controls are refreshed, including
    /// language, so they can reflect the locked state.
    /// </summary>
    public void DataSetIsLocked(bool locked)
    {
      if (runtimeInterface != null)
      {
        runtimeInterface.DataSetIsLocked(locked);
        UpdateDisplayControls(DataManager.GetGuiParameterHandles(), true);
      }
    }

    /// <summary>
    /// The base override stores the flag. An override that doesn't call base leaves
    /// PrivateDialogsAllowed unchanged.
    /// </summary>
    protected virtual void SetPrivateDialogsAllowedDerived(bool allowed)
    {
      privateDialogsAllowed = allowed;
    }

    public void SetPrivateDialogsAllowed(bool allowed)
    {
      SetPrivateDialogsAllowedDerived(allowed);
    }

    #endregion

    public virtual void EnableButtonApply(bool enabled) { }

    public virtual void DataSetChanged(bool modified, bool valid) { }

    /// <summary>
    /// Disables the whole control tree while a background job runs. Derived forms can override this
    /// to disable only parts of it.
    /// </summary>
    public virtual void EnableDtmFormControl(bool enabled)
    {
      this.Enabled = enabled;
    }

    /// <summary>
    /// Starts every form unmodified and valid, with Apply disabled.
    /// </summary>
    private void DtmFormControl_Load(object sender, EventArgs e)
    {
        this.EnableButtonApply(false);
        this.DataSetChanged(false, true);
    }

    /// <summary>
    /// Loads all GUI controls with language, registers monitoring for parameters with a refresh
    /// time and queues new parameters for comparison. ReturnedFromInit is set last, so later online
    /// changes, not init, adjust monitoring from then on.
    /// </summary>
    public void DtmInitBeforeReturn()
    {
      if (RuntimeInterface != null)
      {
        List<MonitoringValue> monitoringHandles = new List<MonitoringValue>();
        int[] guiHandles = DataManager.GetGuiParameterHandles();
        if ((guiHandles != null) && (guiHandles.Length > 0))
        {
          this.UpdateDisplayControls(guiHandles, true);
          foreach (int handle in guiHandles)
          {
            ParameterData parameterData;
            DataManager.GetParameterData(handle, out parameterData);
            if (parameterData.RefreshTime != TimeSpan.Zero)
            {
              monitoringHandles.Add(new MonitoringValue(handle, parameterData.RefreshTime));
            }
          }
          // Parameter observieren, bei Aenderung -> DtmStateChanged aufrufen
          if (monitoringHandles.Count > 0)
          {
            ((IParameterMonitoring)RuntimeInterface).AddMonitoring(monitoringHandles.ToArray());
          }
        }
      }
      // Parameter fuer U&C vorbereiten
      UploadAndCompareNewParameters();
      ReturnedFromInit = true;
    }

    #endregion
  }
}
