/*
 * Gives typed access to the localized texts of the communication layer. Each static property looks
 * up its key by name through one shared ResourceManager, which is created on first use over the
 * Talvevex.Communication.Strings resources embedded in this assembly. Lookups use Culture; while
 * that is null, ResourceManager falls back to the thread's current UI culture. A key missing from
 * every resource set returns null rather than throwing, so callers that format these texts can
 * receive null.
 */
namespace Talvevex.Communication
{
    /// <summary>
    /// The texts of this part (Strings.resx), looked up in the culture set here.
    /// </summary>
    public class Strings
    {
        /// <summary>
        /// Holds the lazily built manager shared by every property below.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Internal so that code outside this assembly cannot create instances; every member is
        /// static anyway.
        /// </summary>
        internal Strings()
        {
        }

        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // Created on first access rather than when the type loads, so nothing is read from
                // the assembly until a text is needed.
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Talvevex.Communication.Strings", typeof(Strings).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Static, so setting it changes the language of every later lookup on every thread.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture { get; set; }

        /// <summary>
        /// Each property performs a fresh lookup on every read, so a change to Culture appears on
        /// the next read. The key must equal the resx entry name exactly, because ResourceManager
        /// compares names case-sensitively by default.
        /// </summary>
        public static string AbortReceived => ResourceManager.GetString("AbortReceived", Culture);
        public static string ActualVoltageRefersToSurface => ResourceManager.GetString("ActualVoltageRefersToSurface", Culture);
        public static string AttemptingToCreateProtAWithProtB => ResourceManager.GetString("AttemptingToCreateProtAWithProtB", Culture);
        public static string AttemptingToCreateProtBWithProtA => ResourceManager.GetString("AttemptingToCreateProtBWithProtA", Culture);
        public static string CannotComputeCrcForNullArray => ResourceManager.GetString("CannotComputeCrcForNullArray", Culture);
        public static string CheckUsbCable => ResourceManager.GetString("CheckUsbCable", Culture);
        public static string Common_Error => ResourceManager.GetString("Common_Error", Culture);
        public static string DegreesCelsius => ResourceManager.GetString("DegreesCelsius", Culture);
        public static string Expected => ResourceManager.GetString("Expected", Culture);
        public static string InvalidArraySize => ResourceManager.GetString("InvalidArraySize", Culture);
        public static string InvalidPacketSize => ResourceManager.GetString("InvalidPacketSize", Culture);
        public static string Port_CannotOpenPort => ResourceManager.GetString("Port_CannotOpenPort", Culture);
        public static string Port_CannotSendNullPacket => ResourceManager.GetString("Port_CannotSendNullPacket", Culture);
        public static string Port_ClickRetryOrCancel => ResourceManager.GetString("Port_ClickRetryOrCancel", Culture);
        public static string Port_SwitchToArmCFAndWait10Sec => ResourceManager.GetString("Port_SwitchToArmCFAndWait10Sec", Culture);
        public static string Received => ResourceManager.GetString("Received", Culture);
        public static string Sent => ResourceManager.GetString("Sent", Culture);
        public static string SwitchArmed => ResourceManager.GetString("SwitchArmed", Culture);
        public static string SwitchCannotBeFired => ResourceManager.GetString("SwitchCannotBeFired", Culture);
        public static string SwitchFireable => ResourceManager.GetString("SwitchFireable", Culture);
        public static string SwitchFound => ResourceManager.GetString("SwitchFound", Culture);
        public static string SwitchHibernated => ResourceManager.GetString("SwitchHibernated", Culture);
        public static string SwitchIdMismatch => ResourceManager.GetString("SwitchIdMismatch", Culture);
        public static string TheActualVoltageIs => ResourceManager.GetString("TheActualVoltageIs", Culture);
        public static string TheAdjustableMaxIs => ResourceManager.GetString("TheAdjustableMaxIs", Culture);
        public static string TheDeltaCurrentIs => ResourceManager.GetString("TheDeltaCurrentIs", Culture);
        public static string TheDeltaCurrentLimitIs => ResourceManager.GetString("TheDeltaCurrentLimitIs", Culture);
        public static string TheRequestedVoltageIs => ResourceManager.GetString("TheRequestedVoltageIs", Culture);
        public static string TheSwitchTemperatureIs => ResourceManager.GetString("TheSwitchTemperatureIs", Culture);
        public static string TheSwitchVoltageIs => ResourceManager.GetString("TheSwitchVoltageIs", Culture);
        public static string ThereIsStillShootingVoltageTurnOffShootingPS => ResourceManager.GetString("ThereIsStillShootingVoltageTurnOffShootingPS", Culture);
        public static string TimeoutNoResponse => ResourceManager.GetString("TimeoutNoResponse", Culture);
        public static string VoltageLowerThanRequested => ResourceManager.GetString("VoltageLowerThanRequested", Culture);
    }
}
