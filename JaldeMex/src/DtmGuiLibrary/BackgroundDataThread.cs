using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Class to perform long reaching background tasks.
    /// </summary>
    public class BackgroundDataThread
    {
        /// <summary>
        /// Flag for the background function currently performed.
        /// </summary>
        public enum WorkerFunction
        {
            /// <summary>
            /// None means the worker is idle and only polls.
            /// </summary>
            None, UploadAndCompare, Download
        }

        private DtmFormControl main = null;
        private WorkerFunction fun = WorkerFunction.None;
        private List<ParameterData> parameters = null;
        private Thread thread = null;
        /// <summary>
        /// Set by Stop. The worker leaves its loop at the start of its next pass, after finishing
        /// the current function.
        /// </summary>
        private bool stopThread = false;
        /// <summary>
        /// Set by the worker after it leaves the loop and cleared by Start. Stop waits on this flag.
        /// </summary>
        private bool stopped = false;

        /// <summary>
        /// stops a currently performed function
        /// </summary>
        public bool stopFunction = false;

        /// <summary>
        /// Returns the current background function.
        /// </summary>
        public WorkerFunction CurrentWorkerFunction
        {
            get
            {
                return fun;
            }
        }
       
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="main"></param>
        public BackgroundDataThread(DtmFormControl main)
        {
            this.main = main;
        }

        /// <summary>
        /// Start the upload and compare function.
        /// </summary>
        /// <param name="parameters">List of parameters on which the function is perfomed on.</param>
        public void StartUploadAndCompare(List<ParameterData> parameters)
        {
            // The list is set before the function flag, since the worker reads parameters as soon
            // as it sees a non-None function.
            this.parameters = parameters;
            // A stop request left from before (e.g. an error response while idle) does not stop
            // the new function.
            stopFunction = false;
            fun = WorkerFunction.UploadAndCompare;
        }

        /// <summary>
        /// Start the download function.
        /// </summary>
        /// <param name="parameters">List of parameters on which the function is perfomed on.</param>
        public void StartDownload(List<ParameterData> parameters)
        {
            this.parameters = parameters;
            stopFunction = false;
            fun = WorkerFunction.Download;
        }

        /// <summary>
        /// Executed as a worker thread.
        /// </summary>
        private void WorkerThread()
        {
            // Read once per thread. When it is null, the var-type filter is skipped and every
            // accessible parameter is handled.
            IParameterType runtimeInterface = main.RuntimeInterface;
            while (true)
            {
                if (stopThread)
                {
                    break;
                }
                switch (fun)
                {
                    case WorkerFunction.None: break;
                    ///////////////////////////////////////////////////////////////////////
                    case WorkerFunction.UploadAndCompare:
                        main.CommunicationActivityChanged(true);
                        main.ProgressChanged(true, 0, 0, parameters.Count);
                        List<int> compareHandles = new List<int>();
                        List<object> compareValues = new List<object>();
                        ErrorItem peiBatch = null;
                        for (int i = 0; i < parameters.Count; i++)
                        {
                            ParameterData pdata = parameters[i];
                            if (stopFunction)
                            {
                                // The request is cleared so the next run is not cancelled at once.
                                // Differences found so far are still reported.
                                stopFunction = false;
                                break;
                            }
                            // Going offline ends the loop. The finish call below then hands over no
                            // results.
                            if (!main.IsOnline)
                            {
                                break;
                            }

                            // Skipped parameters do not advance the progress bar.
                            if (pdata.GetAccess() == "noAccess")
                            {
                                continue;
                            }
                            try
                            {
                                object valueraw;
                                // The device value is read before the var-type filter, so
                                // non-config parameters are read too, then dropped.
                                peiBatch = main.RuntimeInterface.BlockingReadDeviceParameter(pdata.ParameterHandle, out valueraw);
                                if (peiBatch == null)
                                {
                                    if (runtimeInterface != null)
                                    {
                                        string varType;
                                        ErrorItem error = runtimeInterface.GetParameterVarType(pdata.ParameterHandle, out varType);
                                        // If the var type cannot be determined, the parameter is
                                        // compared as if it were a config variable.
                                        if (!error)
                                        {
                                            if (pdata.VarTypeStatus)
                                            {
                                                varType = "statusVars"; /* override for device with vendor-specific SetVarType implementation */
                                            }
                                            if (!varType.Equals("configVars"))
                                            {
                                                continue; // ignore all read-only settings.
                                            }
                                        }                                            
                                    }
                                    // Only values that differ from the local buffer are collected.
                                    // compareHandles and compareValues stay index-aligned.
                                    if (pdata.IsRawValueBufferDifferent(valueraw))
                                    {
                                        compareValues.Add(valueraw);
                                        compareHandles.Add(pdata.ParameterHandle);
                                    }
                                }
                            }
                            catch (Exception ex) { peiBatch = new ErrorItem(ex.Message); }
                            if (peiBatch != null)
                            {
                                // The first read error ends the whole upload.
                                break;
                            }
                            main.ProgressChanged(true, 0, i + 1, parameters.Count);
                        }

                        if (peiBatch != null)
                        {
                            main.ErrorManager.OutputError("Parameter upload and compare failed: " + peiBatch.Message);
                        }
                        if (main.IsOnline && compareHandles.Count > 0)
                        {
                            // Both arrays are passed as null when nothing differs or the device
                            // went offline, never as empty arrays.
                            main.BackgroundFunctionFinished(fun, peiBatch, compareHandles.ToArray(), compareValues.ToArray());
                        }
                        else
                        {
                            main.BackgroundFunctionFinished(fun, peiBatch, null, null);
                        }
                        main.CommunicationActivityChanged(false);
                        main.ProgressChanged(false, 0, 0, 1);
                        // fun is reset last, so CurrentWorkerFunction reports the running function
                        // until all notifications are sent.
                        fun = WorkerFunction.None;
                        break;

                    ////////////////////////////////////////////////////////////////////
                    case WorkerFunction.Download:
                        main.CommunicationActivityChanged(true);
                        main.ProgressChanged(true, 0, 0, parameters.Count);
                        ErrorItem pei = null;
                        for (int i = 0; i < parameters.Count; i++)
                        {
                            ParameterData pdata = parameters[i];
                            try
                            {
                                if (stopFunction)
                                {
                                    stopFunction = false;
                                    break;
                                }

                                if (!main.IsOnline)
                                {
                                    break;
                                }

                                if (pdata.GetAccess() == "noAccess")
                                {
                                    continue;
                                }
                                if (runtimeInterface != null)
                                {
                                    string varType;
                                    ErrorItem error = runtimeInterface.GetParameterVarType(pdata.ParameterHandle, out varType);
                                    // Config and input variables are written and all other types
                                    // are skipped. If the var type lookup fails, the parameter is
                                    // written anyway.
                                    if (!error && !varType.Equals("configVars") && !varType.Equals("inputVars"))
                                    {
                                        continue; // ignore all read-only settings.
                                    }
                                }
                                IBaseRaw baseRaw = pdata.GetRawInterface();
                                pei = main.RuntimeInterface.BlockingWriteDeviceParameter(pdata.ParameterHandle, baseRaw.GetRawValue());
                                // The result is stored per parameter, so a successful write clears
                                // an earlier error.
                                pdata.LastError = pei;
                                // With PreventCommunicationErrorAbort, the error stays on the
                                // parameter but the loop goes on to the next one.
                                if (pei != null && main.PreventCommunicationErrorAbort)
                                {
                                    pei = null;
                                }
                            }
                            catch (Exception ex)
                            {
                                pei = new ErrorItem(ex.Message);
                                pdata.LastError = pei;
                                if (main.PreventCommunicationErrorAbort)
                                {
                                    pei = null;
                                }
                            }
                            if (pei != null)
                            {
                                break;
                            }
                            main.ProgressChanged(true, 0, i + 1, parameters.Count);
                        }
                        // As for upload, the finish notice is sent even when the device went
                        // offline. The error is output after it.
                        main.BackgroundFunctionFinished(fun, pei, null, null);
                        main.CommunicationActivityChanged(false);
                        main.ProgressChanged(false, 0, 0, 1);
                        fun = WorkerFunction.None;

                        if (pei != null)
                        {
                            main.ErrorManager.OutputError("Parameter download failed: " + pei.Message);
                        }
                        break;
                }
                // The 10 ms pause keeps the idle loop from spinning.
                Thread.Sleep(10);
            }
            stopped = true;
        }

        /// <summary>
        /// Starts the background thread.
        /// </summary>
        public void Start()
        {
            // A second call while running does nothing. After Stop, a new thread is created, and
            // the next Stop waits for it.
            if (thread == null || stopThread)
            {
                stopThread = false;
                stopped = false;
                thread = new Thread(new ThreadStart(WorkerThread));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>
        /// Stops the background thread.
        /// </summary>
        public void Stop()
        {
            // The wait is polled every 50 ms. The thread is aborted on the 21st check, after
            // roughly 1 s.
            int exitCount = 0;
            stopFunction = true;
            stopThread = true;
            while (thread != null && !stopped)
            {
                Thread.Sleep(50);
                // Messages are pumped while waiting so the UI thread stays responsive.
                Application.DoEvents();
                ++exitCount;
                if (exitCount > 20)
                {
                    thread.Abort();
                    break;
                }
            }
        }
    }
}
