namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Save state after change only. One level only.
    /// </summary>
    class StateChangedThread
    {
        DtmFormControl main;
        DtmState dtmState;
        /// <summary>
        /// Set on the first Start and never cleared, so an instance saves at most once.
        /// </summary>
        System.Threading.Thread thread;


        public StateChangedThread(DtmFormControl main, DtmState dtmState)
        {
            this.main = main;
            this.dtmState = dtmState;
        }

        /// <summary>
        /// Do the save operation in a thread.
        /// </summary>
        private void OneShotThread()
        {
            //saved the last state in a thread!!
            main.DtmStateChangedSave(dtmState);
        }

        /// <summary>
        /// Later calls do nothing, even once the first thread has ended. Create a new instance to
        /// save again.
        /// </summary>
        public void Start()
        {
            if (thread == null)
            {
                // The save runs on a new thread, so DtmStateChangedSave must not touch controls
                // without marshalling to the UI thread.
                thread = new System.Threading.Thread(OneShotThread);
                thread.Start();
            }
        }
    }
}
