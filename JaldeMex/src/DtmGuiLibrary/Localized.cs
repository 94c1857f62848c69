namespace JaldeMex.DtmGuiLibrary {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    ///   The texts are looked up in GlobalData.ContainerCulture, which SetLanguage changes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Localized {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Localized() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("JaldeMex.DtmGuiLibrary.Localized", typeof(Localized).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apply.
        /// </summary>
        internal static string Apply {
            get {
                return ResourceManager.GetString("Apply", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string CancelWindow {
            get {
                return ResourceManager.GetString("CancelWindow", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Close.
        /// </summary>
        internal static string CloseWindow {
            get {
                return ResourceManager.GetString("CloseWindow", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Values from data set.
        /// </summary>
        internal static string DataSet {
            get {
                return ResourceManager.GetString("DataSet", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Values from device.
        /// </summary>
        internal static string DataSetDevice {
            get {
                return ResourceManager.GetString("DataSetDevice", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some parameters are changed. Do you want to discard the changes?.
        /// </summary>
        internal static string DiscardChanges {
            get {
                return ResourceManager.GetString("DiscardChanges", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Example:.
        /// </summary>
        internal static string ExampleC {
            get {
                return ResourceManager.GetString("ExampleC", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Exactly one character is allowed..
        /// </summary>
        internal static string ExcatlyOneCharIsAllowed {
            get {
                return ResourceManager.GetString("ExcatlyOneCharIsAllowed", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value is not valid..
        /// </summary>
        internal static string GeneralValueError {
            get {
                return ResourceManager.GetString("GeneralValueError", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Going offline.
        /// </summary>
        internal static string GoingOffline {
            get {
                return ResourceManager.GetString("GoingOffline", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Going online.
        /// </summary>
        internal static string GoingOnline {
            get {
                return ResourceManager.GetString("GoingOnline", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Help.
        /// </summary>
        internal static string Help {
            get {
                return ResourceManager.GetString("Help", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High limit.
        /// </summary>
        internal static string HighLimit {
            get {
                return ResourceManager.GetString("HighLimit", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low limit.
        /// </summary>
        internal static string LowLimit {
            get {
                return ResourceManager.GetString("LowLimit", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OK.
        /// </summary>
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Offline.
        /// </summary>
        internal static string Offline {
            get {
                return ResourceManager.GetString("Offline", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Online.
        /// </summary>
        internal static string Online {
            get {
                return ResourceManager.GetString("Online", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reason: {0}.
        /// </summary>
        internal static string Reason1P {
            get {
                return ResourceManager.GetString("Reason1P", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some input values of DTM controls are not in the correct format..
        /// </summary>
        internal static string SomeInputValuesOfDtmControlsAreNotInTheCorrectFormat {
            get {
                return ResourceManager.GetString("SomeInputValuesOfDtmControlsAreNotInTheCorrectFormat", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some parameters are changed. Do you want to save them?.
        /// </summary>
        internal static string SomeParametersAreChangedDoYouWantToSave {
            get {
                return ResourceManager.GetString("SomeParametersAreChangedDoYouWantToSave", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Some parameter values are out of range..
        /// </summary>
        internal static string SomeParameterValuesAreOutOfRange {
            get {
                return ResourceManager.GetString("SomeParameterValuesAreOutOfRange", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Step.
        /// </summary>
        internal static string Step {
            get {
                return ResourceManager.GetString("Step", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The text "{0}" does not fit into the datatype {1}..
        /// </summary>
        internal static string ThePassedStringDoesNotFitIntoTheDatype2P {
            get {
                return ResourceManager.GetString("ThePassedStringDoesNotFitIntoTheDatype2P", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The text is not an integer..
        /// </summary>
        internal static string ThePassedStringIsNoInteger {
            get {
                return ResourceManager.GetString("ThePassedStringIsNoInteger", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The text is not a number..
        /// </summary>
        internal static string ThePassedStringIsNoNumber {
            get {
                return ResourceManager.GetString("ThePassedStringIsNoNumber", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The text "{0}" is too long for the datatype {1} ({2} bytes)..
        /// </summary>
        internal static string TheStringIsToLongForDatatype3P {
            get {
                return ResourceManager.GetString("TheStringIsToLongForDatatype3P", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value {0} causes a loss of precision for the datatype {1}..
        /// </summary>
        internal static string TheValueCausesALossofPrecisionForDatatype2P {
            get {
                return ResourceManager.GetString("TheValueCausesALossofPrecisionForDatatype2P", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value {0} is greater than the maximum value of the datatype {1} ({2})..
        /// </summary>
        internal static string TheValueIsGreaterThanMaxDatatypeValue3P {
            get {
                return ResourceManager.GetString("TheValueIsGreaterThanMaxDatatypeValue3P", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value is greater than the high limit..
        /// </summary>
        internal static string TheValueIsGreaterThanTheHighLimit {
            get {
                return ResourceManager.GetString("TheValueIsGreaterThanTheHighLimit", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value {0} is smaller than the minimum value of the datatype {1} ({2})..
        /// </summary>
        internal static string TheValueIsSmallerThanMinDatatypeValue3P {
            get {
                return ResourceManager.GetString("TheValueIsSmallerThanMinDatatypeValue3P", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to The value is smaller than the low limit..
        /// </summary>
        internal static string TheValueIsSmallerThanTheLowLimit {
            get {
                return ResourceManager.GetString("TheValueIsSmallerThanTheLowLimit", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Current value = (Raw value * Multiplier + Offset) * Unit scaling.
        /// </summary>
        internal static string ValueCalculation {
            get {
                return ResourceManager.GetString("ValueCalculation", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You cannot apply the parameters of these controls..
        /// </summary>
        internal static string YouCantApplyTheConnectedParameters {
            get {
                return ResourceManager.GetString("YouCantApplyTheConnectedParameters", GlobalData.ContainerCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to You cannot apply these parameters..
        /// </summary>
        internal static string YouCantApplyTheseParameters {
            get {
                return ResourceManager.GetString("YouCantApplyTheseParameters", GlobalData.ContainerCulture);
            }
        }
    }
}
