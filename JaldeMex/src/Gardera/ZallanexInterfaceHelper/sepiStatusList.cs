/*
 * Publishes a set of sepiStatus objects under the property name "StatusList". Add and Delete copy
 * the array into a temporary list, change it, and rebuild both this array and the serializable
 * StatusList in the same order. Neither method sends an event, so subscribers see a change only on
 * a later SendEvent or when they subscribe.
 */
using System.Collections.Generic;
using JaldeMex.Gardera.ZallanexPrivateInterface.StatusList;

namespace JaldeMex.Gardera.ZallanexInterfaceHelper
{
    class sepiStatusList : sepiProperty
    {
        sepiStatus[] sepiStatusArray;
        StatusList xStatusList;

        public sepiStatusList() : base("StatusList")
        {
            xStatusList = new StatusList();
        }

        /// <summary>
        /// Serializes the status list instead of the base Property, so events carry every current
        /// entry.
        /// </summary>
        public override string Xml()
        {
            return base.Xml(xStatusList);
        }

        /// <summary>
        /// Adding the same status twice keeps both entries. LinkParent runs after the arrays are
        /// rebuilt.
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
        }

        /// <summary>
        /// Returns false and leaves the arrays unchanged when nothing has been added or the status
        /// is not found; only the first equal entry is removed.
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
                }
            }

            return ret;
        }

        private void ListToArray(List<sepiStatus> list)
        {
            // Removing the last entry leaves zero-length arrays, not null.
            sepiStatusArray = list.ToArray();
            Status[] xStatusArray = new Status[sepiStatusArray.Length];
            for (int i = 0; i < sepiStatusArray.Length; i++)
            {
                xStatusArray[i] = sepiStatusArray[i].xStatusListStatus;
            }
            xStatusList.Status = xStatusArray;
        }
    }
}
