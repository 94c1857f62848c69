using JaldeMex.Gardera.ZallanexPrivateInterface.Dirty;

namespace JaldeMex.Gardera.ZallanexInterfaceHelper
{
    /// <summary>
    /// The property "Dirty": true while the user interface holds changes that are not applied.
    /// </summary>
    internal class sepiPropertyDirty : sepiProperty
    {
        private Dirty xDirty;

        public sepiPropertyDirty() : base("Dirty")
        {
            xDirty = new Dirty();
        }

        public override string Xml()
        {
            return base.Xml(xDirty);
        }

        /// <summary>
        /// Subscribers are told only of a real change.
        /// </summary>
        public void Set(bool dirty)
        {
            if (xDirty.value != dirty)
            {
                xDirty.value = dirty;
                SendEvent();
            }
        }
    }
}
