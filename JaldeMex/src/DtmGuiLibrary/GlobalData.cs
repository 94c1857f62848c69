using System.Globalization;

namespace JaldeMex.DtmGuiLibrary
{
    // Static singleton class to abstract any global data (e.g. variables)
    public static class GlobalData
    {
        private static DtmFormControl tempDtmFormControl;

        public static CultureInfo ContainerCulture
        {
            get
            {
                return containerCulture;
            }
        }

        /// <summary>
        /// A neutral culture is stored as its specific culture, so "de" becomes "de-DE".
        /// </summary>
        internal static void SetContainerCulture(CultureInfo ci)
        {
            if (ci.IsNeutralCulture)
            {
                if (ci.Name == "zh-CHS" || ci.Name == "zh-CHT")
                {
                    ci = CultureInfo.CreateSpecificCulture("zh-CN");
                }
                else
                {
                    ci = CultureInfo.CreateSpecificCulture(ci.Name);
                }
            }
            containerCulture = ci;
        }

        private static CultureInfo containerCulture = null;

        private static CultureInfo ddxmlCulture = null;

        /// <summary>
        /// Device description text is always read as en-US, whatever the UI culture is.
        /// </summary>
        public static CultureInfo DdxmlCulture
        {
            get
            {
                if (ddxmlCulture == null)
                {
                    ddxmlCulture = new CultureInfo("en-US");
                }
                return ddxmlCulture;
            }
        }

        /// <summary>
        /// Accessor to mark DTM as executed by a M4xx
        /// </summary>
        /// <remarks>
        /// Only changing the value from false to true is supported.
        /// </remarks>
        public static bool IsRuntime
        {
            get
            {
                return isRuntime;
            }
            set
            {
                if (!isRuntime)
                {
                    isRuntime = value;
                }
            }
        }

        private static bool isRuntime;

        public static DtmFormControl TempDtmFormControl
        {
            get
            {
                return tempDtmFormControl;
            }
            set
            {
                tempDtmFormControl = value;
            }
        }
    }
}
