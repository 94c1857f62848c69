/*
 * Holds one event subscription: the eventable target together with its target and property
 * identifiers, set by the constructor and kept in public fields.
 */
namespace JaldeMex.Gardera.ZallanexInterfaceHelper
{
    using System.Collections.Concurrent;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    using JaldeMex.Gardera.FrameDtm;
    using JaldeMex.Gardera.ZallanexPrivateInterface;
    using JaldeMex.DtmGuiLibrary;

    /// <summary>
    /// Helper class for event subscriber.
    /// </summary>
    internal class SubscribeInfo
    {
        public IGarderaEventable target;
        public string targetId;
        public string propertyId;

        /// <summary>
        /// Stores the arguments as given, including null values, without checking them.
        /// </summary>
        public SubscribeInfo(IGarderaEventable target, string targetId, string propertyId)
        {
            this.target = target;
            this.targetId = targetId;
            this.propertyId = propertyId;
        }
    }

}
