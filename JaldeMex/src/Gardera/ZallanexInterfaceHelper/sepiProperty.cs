/*
 * Holds one named property that other components can subscribe to, and sends each subscriber the
 * property's XML through its Event method. A new subscriber gets the XML at once when a source id
 * is known, and all subscribers get it again on every SendEvent. Assigning a different SourceId
 * also triggers SendEvent. Derived classes override Xml so that the events carry their own
 * serialized document instead of the bare Property.
 */
using JaldeMex.Gardera.ZallanexPrivateInterface.PropertyList;
using System.Collections.Generic;
using JaldeMex.Gardera.FrameDtm;
using System.Xml.Serialization;

namespace JaldeMex.Gardera.ZallanexInterfaceHelper
{
    class sepiProperty : sepiBase
    {
        /// <summary>
        /// Supplies both the name sent with each event and the default XML payload.
        /// </summary>
        public Property xProperty;
        /// <summary>
        /// Stays null until the first Subscribe, so SendEvent and Unsubscribe check for null.
        /// </summary>
        List<SubscribeInfo> subscribeList;
        private string sourceId;
        public string SourceId
        {
            set
            {
                // Only a change notifies subscribers, so assigning an equal string sends nothing.
                if( value != sourceId )
                {
                    sourceId = value;
                    SendEvent();
                }
            }
            get
            {
               return sourceId; 
            }
        }

        public sepiProperty(string propertyName)
        {
            xProperty = new Property();
            xProperty.name = propertyName;
        }

        /// <summary>
        /// Only the first non-null sourceId is kept, and it is set on the field, so no event goes
        /// to earlier subscribers. The same target can be added more than once and then gets each
        /// event once per entry. The method always returns 0.
        /// </summary>
        public int Subscribe(string sourceId, string targetID, string propID, IGarderaEventable target)
        {
            if (this.sourceId == null)
            {
                this.sourceId = sourceId;
            }

            if (subscribeList == null)
            {
                subscribeList = new List<SubscribeInfo>();
            }
            subscribeList.Add(new SubscribeInfo(target, targetID, propID));

            if (this.sourceId != null)
            {
                // If neither the stored id nor the passed id is set, the new subscriber waits for
                // the first SourceId assignment.
                target.Event(this.sourceId, xProperty.name, Xml());
            }
            return 0;
        }

        /// <summary>
        /// Removes only the first entry whose targetId matches and ignores propID. Returns 0 on
        /// removal, or -1 when nothing matches or no one has ever subscribed.
        /// </summary>
        public int Unsubscribe(string targetID, string propID)
        {
            if (subscribeList != null)
            {
                foreach (SubscribeInfo subscribeInfo in subscribeList)
                {
                    if (subscribeInfo.targetId == targetID)
                    {
                        subscribeList.Remove(subscribeInfo);
                        // Returning straight after Remove ends the foreach; continuing to
                        // enumerate the changed list would throw.
                        return 0;
                    }
                }
            }
            return -1;
        }

        public virtual string Xml()
        {
            return base.Xml(xProperty);
        }

        public string Name
        {
            get { return xProperty.name; } 
        }

        public void SendEvent()
        {
            if( subscribeList != null && subscribeList.Count > 0 )
            {
                foreach (SubscribeInfo info in subscribeList )
                {
                    // Xml() is called again for each subscriber, so every call serializes the
                    // current state anew.
                    info.target.Event(sourceId, xProperty.name, Xml());
                }
            }
        }
    }
}
