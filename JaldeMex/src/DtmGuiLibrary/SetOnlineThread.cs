/*
 * Calls SetOnlineBackground with the given flag on a new thread started in the constructor, so the
 * caller returns without waiting for it.
 */
using System.Threading;

namespace JaldeMex.DtmGuiLibrary
{
    class SetOnlineThread
    {
        private bool online;
        private DtmFormControl main;
        public SetOnlineThread(DtmFormControl main, bool online)
        {
            this.main = main;
            this.online = online;
            Thread t = new Thread(new ThreadStart(WorkerThread));
            t.Start();
        }

        private void WorkerThread()
        {
            main.SetOnlineBackground(online);
        }
    }
}
