using Talvevex.CFSoftware;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Talvevex.Communication;

namespace GunControl
{
    public static class SwitchCheck
    {
        #region variables
        public const short DefaultVoltage = 45;                                // Constant factory PS Voltage for the Switch Check
        public const short DefaultCurrentLimit = 75;                           // Constant factory PS Current limit for the Switch Check
        static AppSettings temporaryAppSettings;
        static readonly WirelineSettingCollection temporaryWlSettings = new WirelineSettingCollection();
        #endregion

        #region constructor
        /// <summary>
        /// Runs once before first use; the temporary set starts from the defaults and then takes 45
        /// V / 75 mA, independent of the saved wireline settings.
        /// </summary>
        static SwitchCheck()
        {
            // Create temporary WL PS settings based on defaults
            SwitchCheck.TemporaryWlSettings.CreateDefaultSettings();

            // Initialize Wireline communication settings:
            SwitchCheck.TemporaryWlSettings.Voltage = SwitchCheck.DefaultVoltage;
            SwitchCheck.TemporaryWlSettings.CurrentLimit = SwitchCheck.DefaultCurrentLimit;
        }
        #endregion

        #region GetterSetter
        public static WirelineSettingCollection TemporaryWlSettings
        {
            get
            {
                return SwitchCheck.temporaryWlSettings;
            }
        }

        // Create temporary app settings variable for the application settings file that will override some settings based on Job type.
        public static AppSettings ExtendedAppSettings
        {
            get
            {
                // A fresh copy is built on every read, so the IsDeltaCurrentExtended change never
                // reaches the global settings and each caller gets its own instance.
                SwitchCheck.temporaryAppSettings = new AppSettings(SwitchCheck.AppSettings);
                SwitchCheck.temporaryAppSettings.IsDeltaCurrentExtended = true;     // Switch check & channel identification should be done with extended delta current.

                return SwitchCheck.temporaryAppSettings;
            }
        }

        // Application settings held by the application settings file:
        static AppSettings AppSettings
        {
            get
            {
                return SwitchCheck.AppSettingsFile.Data;
            }
        }

        // Get the application settings file from the program configuration:
        static AppSettingsFile AppSettingsFile
        {
            get
            {
                return Program.ControlFire.AppSettings;
            }
        }

        // Get the wireline settings from the program configuration:
        static WirelineSettingCollection WlSettings
        {
            get
            {
                return Program.ControlFire.WLSettings;
            }
        }
        #endregion

        #region Functions
        // Modifies Wireline Power Supply Voltage and Current Limit as well as switches to extended delta current:
        public static void ApplyTemporarySettings(short newWirelineVoltage, short newCurrentLimit)
        {
            // Switch to extended delta current - change the setting in the application settings file (global settings) and then save it:
            SwitchCheck.AppSettings.IsDeltaCurrentExtended = true;
            // The application settings are saved before the wireline settings are changed, so a
            // failure while writing the job file still leaves extended delta current stored.
            SwitchCheck.AppSettingsFile.Save();                             // Save changes to the application settings file

            // Then also change the Wireline power supply settings and save them:
            SwitchCheck.WlSettings.Voltage = newWirelineVoltage;
            SwitchCheck.WlSettings.CurrentLimit = newCurrentLimit;
            // The wireline settings are written into the current job folder, so JobFolderPath must
            // point to an existing folder here.
            SwitchCheck.WlSettings.Save(Path.Combine(SwitchCheck.AppSettings.JobFolderPath, "WscSettings.xml"));

            // The logged values are read back from WlSettings after the assignment, so they show
            // what was stored.
            Logger.WriteOperator(StringHelper.Format("2nd Switch Check > W/L PS settings modified to: Communication Voltage={0} V, Gun Check Current Limit={1} mA, Delta currents extended.", SwitchCheck.WlSettings.Voltage, SwitchCheck.WlSettings.CurrentLimit));
            
            // Reload the open main forms so they pick up the changed settings:
            MainForm.ReloadOpenMainForms();
        }

        // Wrapper function that checks whether channel is OvercurrentDetected:
        public static bool IsOvercurrentDetected(string slotInfo)
        {
            // The match includes the trailing ". " and ignores case, so the flag must be followed
            // by exactly that text in slotInfo.
            bool result = StringHelper.ContainsNoCase(slotInfo, "OvercurrentDetected=true. ");
            return result;
        }

        // Wrapper function that checks whether channel is in switch ID failure:
        public static bool IsSwitchIdMismatch(string slotInfo)
        {
            bool result = StringHelper.ContainsNoCase(slotInfo, Talvevex.Communication.Strings.SwitchIdMismatch);             // Looks for Talvevex.Communication Strings.SwitchIdMismatch as that is what device manager sets when it does not receive a Switch ID after powering the channel.
            return result;
        }

        // Calculates the lowest safe current limit for the Wireline PS output voltage, limited to 75..180 mA:
        public static short CalculateCurrentLimit(short currentLimit)
        {
            short lowestSafeCurrentLimit = 75;
            try
            {
                // Zero or a negative limit would divide by zero or flip the sign, so the 75 mA
                // floor is returned unchanged.
                if (currentLimit > 0)
                {
                    float kCurrent = SwitchCheck.DefaultVoltage / (float)currentLimit;
                    // kCurrent is volts per mA taken from the defaults: with currentLimit 75 it is
                    // 45/75 = 0.6, so a 60 V setting gives 60/0.6 - 25 = 75 mA and a 90 V setting
                    // gives 125 mA. The cast truncates toward zero.
                    lowestSafeCurrentLimit = (short)((SwitchCheck.WlSettings.Voltage / kCurrent) - 25);           // CurrentLimit[mA] = {Voltage}[V] / kCurrent - 25[mA]

                    // The result is always clamped to 75..180 mA, so a low voltage never yields a
                    // limit below the factory value.
                    if (lowestSafeCurrentLimit < 75) { lowestSafeCurrentLimit = 75; }
                    else if (lowestSafeCurrentLimit > 180) { lowestSafeCurrentLimit = 180; }
                }
            }
            catch
            {
                lowestSafeCurrentLimit = 75;
            }
            return lowestSafeCurrentLimit;
        }

        // Displays dialog to user asking if he wants to use the lower current limit:
        public static void CheckSwitchSettings(short maxCurrent)
        {
            // Calculate the lowest possible current using the relation of the current and voltage settings:
            short lowestSafeCurrentLimit = CalculateCurrentLimit(maxCurrent);

            // The dialog only appears when the safe limit is strictly lower than the present
            // setting; equal or higher goes to the default-settings prompt.
            if (lowestSafeCurrentLimit < WlSettings.CurrentLimit)
            {
                // Show the dialog, that will give the user an option to switch to the lowest common current limit:
                using (SwitchCheckForm dialogBox = new SwitchCheckForm(lowestSafeCurrentLimit))
                {
                    // Only the Use button applies the limit; Cancel or closing changes nothing.
                    if (dialogBox.ShowDialog() == DialogResult.Yes)
                        Dialog.ShowInfo(Strings2.SettingsAppliedResetToDefaults);
                }
            }
            else
            {
                PromptToUseTemporarySettings();
            }
        }

        // Displays warning that the Voltage/Current values are not set to default:
        public static void PromptToUseTemporarySettings()
        {
            // Display a warning that the temporary values are being used:
            if (SwitchCheck.WlSettings.Voltage != SwitchCheck.DefaultVoltage || SwitchCheck.WlSettings.CurrentLimit != SwitchCheck.DefaultCurrentLimit)
            {
                string message = Strings2.SwitchCheckSuccessfulButTemporarySettingsUsed + "\n\n" + 
                    Strings2.ItIsRecommendedToUseTheseSettings + "\n\n" + Strings2.GunControl_DoYouWantToProceed;      // Display warning.
                if (Dialog.AskYesNo(message) == DialogResult.Yes)
                {
                    // Restoring the defaults also turns on extended delta current and reloads the
                    // open main forms.
                    ApplyTemporarySettings(DefaultVoltage, DefaultCurrentLimit);
                    Dialog.ShowInfo(Strings2.SettingsAppliedResetToDefaults);
                }
                else
                {
                    Logger.WriteOperator("2nd Switch Check > User did not agree to change the W/L PS settings to 45 V and 75 mA.");
                }
            }
        }

        // Displays Custom Warning Dialog box:
        public static void ShowSwitchCheckDialog(short maxCurrent, string message, short currentLimit)
        {
            using (SwitchCheckError dialogBox = new SwitchCheckError(maxCurrent, message, currentLimit))
            {
                dialogBox.ShowDialog();
            }
        }
        #endregion
    }
}
