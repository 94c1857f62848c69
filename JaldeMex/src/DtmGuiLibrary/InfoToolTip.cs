using System;

namespace JaldeMex.DtmGuiLibrary
{
    /// <summary>
    /// Accept differend states for the out-of-data ToolTip. 
    /// </summary>
    public class InfoToolTip
    {
        ToolTipState stateToolTip;
        string lastValue;
        string errorText;

        /// <summary>
        /// Holds the tooltip state.
        /// </summary>
        public ToolTipState StateToolTip
        {
            get { return stateToolTip; }
            set { stateToolTip = value; }
        }

        /// <summary>
        /// Holds the last value.
        /// </summary>
        public string LastValue
        {
            get { return lastValue; }
            set { lastValue = value; }
        }

        /// <summary>
        /// Holds the error text.
        /// </summary>
        public string ErrorText
        {
            get { return errorText; }
            set { errorText = value; }
        }

        /// <summary>
        /// Some overridable states:
        /// </summary>
        public StatesOverride statesOverride;

        /// <summary>
        /// Get the Tooltip text.
        /// </summary>
        public string Text
        {
            // An override object replaces the state, and a non-null override text replaces the
            // text. This text wins even over the overridden state.
            get
            {
                string text;
                ToolTipState stateToolTipOverride = this.stateToolTip;
                if (statesOverride != null)
                {
                    stateToolTipOverride = this.statesOverride.ToolTipStateOverride;
                }
                switch (stateToolTipOverride)
                {
                    // None (no hint, as after a passing check) and Ok give an empty text. Any state
                    // not listed falls to the general error text.
                    case ToolTipState.None:
                    case ToolTipState.Ok:
                        text = String.Empty;
                        break;
                    case ToolTipState.OutOfRangeValueSmallerMin:
                        text = Localized.TheValueIsSmallerThanTheLowLimit;
                        break;
                    case ToolTipState.OutOfRangeValueGreaterMax:
                        text = Localized.TheValueIsGreaterThanTheHighLimit;
                        break;
                    case ToolTipState.WithErrorItem:
                        text = errorText;
                        break;
                    default:
                        text = Localized.GeneralValueError;
                        break;
                }

                if (statesOverride != null)
                {
                    if (statesOverride.ToolTipOverride != null)
                    {
                        text = statesOverride.ToolTipOverride;
                    }
                }

                return text;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public InfoToolTip()
        {
            // Starts as None, so until a state is set the text is empty.
            this.stateToolTip = ToolTipState.None;
        }
    }
}
