/*
 * Holds one status as two objects, a StatusList.Status and a StatusState.Status, which are both
 * created in the constructor, and keeps a list of linked sepiProperty parents. Derived types call
 * SendEvent, which calls SendEvent on each linked parent in the order they were linked.
 */
namespace JaldeMex.Gardera.ZallanexInterfaceHelper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Collections.Concurrent;
    using System.Windows.Forms;

    using JaldeMex.Gardera.FrameDtm;
    using JaldeMex.Gardera.ZallanexPrivateInterface;
    using JaldeMex.DtmGuiLibrary;

    /// <summary>
    /// Class to handle SEPI Status
    /// </summary>
    internal class sepiStatus
    {
        public JaldeMex.Gardera.ZallanexPrivateInterface.StatusList.Status xStatusListStatus;
        public JaldeMex.Gardera.ZallanexPrivateInterface.StatusState.Status xStatusStateStatus;
        /// <summary>
        /// Starts empty, so SendEvent does nothing until LinkParent has been called at least once.
        /// </summary>
        private List<sepiProperty> parents = new List<sepiProperty>();

        public sepiStatus()
        {
            xStatusListStatus = new JaldeMex.Gardera.ZallanexPrivateInterface.StatusList.Status();
            xStatusStateStatus = new JaldeMex.Gardera.ZallanexPrivateInterface.StatusState.Status();
        }
        /// <summary>
        /// Each parent is stored once, so SendEvent notifies every linked property a single time.
        /// </summary>
        public void LinkParent(sepiProperty parent)
        {
            if (!parents.Contains(parent))
            {
                parents.Add(parent);
            }
        }
        protected void SendEvent()
        {
            foreach (var parent in parents)
            {
                parent.SendEvent();
            }
        }
    }
}
