/*
 * Publishes a set of sepiStatus objects under the property name "StatusState", using each entry's
 * xStatusStateStatus in the serializable StatusState. Add and Delete rebuild the arrays through a
 * temporary list and then call SendEvent. Because of this order, every subscriber receives XML
 * that already reflects the change. GetSepiStatus hands out a copy of the entries.
 */
using System.Collections.Generic;
using JaldeMex.Gardera.ZallanexPrivateInterface.StatusState;

namespace JaldeMex.Gardera.ZallanexInterfaceHelper
{
    class sepiStatusState : sepiProperty
    {
        /// <summary>
        /// Kept the same length and order as xStatusState.Status by ListToArray.
        /// </summary>
        sepiStatus[] sepiStatusArray;
        StatusState xStatusState;

        public sepiStatusState() : base("StatusState")
        {
            xStatusState = new StatusState();
        }

        public override string Xml()
        {
            return base.Xml(xStatusState);
        }

        /// <summary>
        /// Duplicates are kept. Each Add notifies all subscribers, including when the status was
        /// already present.
        /// </summary>
        public void Add(sepiStatus status)
        {
            List<sepiStatus> statusList;
            if (sepiStatusArray == null)
            {
                statusList = new List<sepiStatus>();
            }
            else
            {
                statusList = new List<sepiStatus>(sepiStatusArray);
            }
            statusList.Add(status);
            ListToArray(statusList);
            status.LinkParent(this);
            // SendEvent must follow ListToArray, because it serializes xStatusState as it stands
            // at that moment.
            SendEvent();    // Xml() produce the correct result
        }

        /// <summary>
        /// No event is sent when the status was not found or nothing has been added yet.
        /// </summary>
        public bool Delete(sepiStatus status)
        {
            bool ret = false;

            if (sepiStatusArray != null)
            {
                List<sepiStatus> statusList = new List<sepiStatus>(sepiStatusArray);
                ret = statusList.Remove(status);
                if (ret)
                {
                    ListToArray(statusList);
                    SendEvent();    // Xml() produce the correct result
                }
            }

            return ret;
        }

        private void ListToArray(List<sepiStatus> list)
        {
            // Clearing the last entry leaves empty arrays, so the XML still contains a StatusState
            // root.
            sepiStatusArray = list.ToArray();
            Status[] xStatusArray = new Status[sepiStatusArray.Length];
            for (int i = 0; i < sepiStatusArray.Length; i++)
            {
                xStatusArray[i] = sepiStatusArray[i].xStatusStateStatus;
            }
            xStatusState.Status = xStatusArray;
        }

        /// <summary>
        /// Returns a copy, so callers cannot change the internal array; before the first Add the
        /// list is empty.
        /// </summary>
        public List<sepiStatus> GetSepiStatus()
        {
            return sepiStatusArray == null ? new List<sepiStatus>() : new List<sepiStatus>(sepiStatusArray);
        }
    }
}
