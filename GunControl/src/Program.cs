/*
 * Starts the Windows Forms application and holds the state shared across it. Main first fixes the
 * thread cultures from the saved language setting and prepares the data folder. It then hooks
 * UI-thread exceptions and shows a splash screen while the main form is built, before running the
 * message loop. After the main form closes, the executable is launched again if a language switch
 * was requested. Helpers look up an open form by its caption and ask the user for a number within
 * a range.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using Talvevex.Communication;
using System.Globalization;

namespace GunControl
{
    internal static class Program
    {
        /// <summary>
        /// One instance is created when the class initializes and is exposed through ControlFire;
        /// Main and setCultureInfo reach the settings and data folder through it.
        /// </summary>
        private static Talvevex.CFSoftware.ControlFire controlFire = new Talvevex.CFSoftware.ControlFire();

        public static SpsDataDisplayControl DataDisplay { get; set; }

        public static Talvevex.CFSoftware.ControlFire ControlFire
        {
            get
            {
                return Program.controlFire;
            }
        }
        public static System.Drawing.Color FormBackColor
        {
            get
            {
                return System.Drawing.Color.FromArgb(240, 240, 240);
            }
        }

        public static bool IsOnTheFlyEnabled { get; set; }
        /// <summary>
        /// Main reads this only after Application.Run returns; when true it starts the executable
        /// again, so setCultureInfo applies the new language from the start.
        /// </summary>
        public static bool IsSwitchingToLanguage { get; set; }
        public static bool IsSkipSwitchCheckArmEnabled { get; set; }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {         
            try
            {
                // Runs first so the splash, main form and resource strings are built under the
                // chosen UI culture.
                setCultureInfo();

                ControlFire.SetupDataFolder();

                // Subscribed before Run, so an unhandled exception on the UI thread shows its
                // message and exits the application in place of the default WinForms exception
                // dialog.
                Application.ThreadException += Application_ThreadException;
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                // The splash stays up while the MainForm constructor runs and is asked to close
                // once construction finishes.
                SplashForm.ShowSplash();
                MainForm mainForm = new MainForm();
                SplashForm.RequestClose();
                mainForm.Activate();
                Application.Run(mainForm);

                if (IsSwitchingToLanguage) //lets restart the software with the new language
                    System.Diagnostics.Process.Start(Application.ExecutablePath);
            }
            catch (Exception ex)
            {
                // Exceptions from setup or from constructing the main form end here; after the
                // message is shown, Main returns and the process ends.
                Dialog.ShowError(Strings2.Exception + " " + ex.Message);
            }
        }

        private static void setCultureInfo()
        {
            try
            {
                //Make sure we set the thread culture to invariant thus we do not have issue when 
                //working with culture specific globalizations such as DateTime, double, etc
                Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;

                //Set our strings language to the ones stored in our AppSettings.Data.Language
                if (!isValidLanguageString(ControlFire.AppSettings.Data.Language))
                    ControlFire.AppSettings.Data.Language = "";

                // Any unsupported language was reset just above, so only one of the values
                // accepted by isValidLanguageString reaches GetCultureInfo.
                CultureInfo c = CultureInfo.GetCultureInfo(ControlFire.AppSettings.Data.Language);
                Thread.CurrentThread.CurrentUICulture = c;
                Strings2.Culture = c;

                //Set culture information to the dll's strings
                Talvevex.Communication.Strings.Culture = c;
                Talvevex.CFSoftware.Strings.Culture = c;
                Talvevex.Communication.Strings.Culture = c;
                Talvevex.BootloaderPIC16.Strings.Culture = c;
                Talvevex.BootloaderPIC32.Strings.Culture = c;
            }
            catch
            {
                // Only the stored setting is reset here; any thread culture already assigned in
                // the try block keeps its value.
                ControlFire.AppSettings.Data.Language = "";
            }
        }

        private static bool isValidLanguageString(string language)
        {
            // The accepted values are the two listed codes and the empty string.
            bool IsValid = (language == "zh" || language == "es" || language == "");
            return IsValid;
        }

        /// <summary>
        /// Compares captions exactly and case-sensitively, and the first matching open form wins;
        /// when nothing matches, form stays null and the result is false.
        /// </summary>
        public static bool TryFindOpenForm(string text, out Form form)
        {
            form = null;
            System.Windows.Forms.FormCollection fc = Application.OpenForms;

            foreach (Form openForm in fc)
            {
                if (openForm.Text == text)
                {
                    form = openForm;
                    break;
                }
            }

            return form != null;
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            Dialog.ShowError(Strings2.Exception + " " + e.Exception.Message);
            Application.Exit();
        }

        /// <summary>
        /// Returns true only when the text parses and lies within min and max inclusive. An empty
        /// entry or a cancelled box returns false without an error. NumberStyles.AllowDecimalPoint
        /// alone rejects signs and group separators. For example, with min 0 and max 10, "7.5"
        /// gives true with 7.5, "12" shows the out-of-range error, and "-1" or "7,5" show the
        /// invalid-value error.
        /// </summary>
        public static bool PromptForRangedValue(string valueName, double min, double max, out double valueOut)
        {
            bool IsValidRange = false;
            valueOut = 0;
            string input = Microsoft.VisualBasic.Interaction.InputBox(StringHelper.Format("{0} {1}. {2}: {3}. {4}: {5}.\n\n{6}", Strings2.SpecifyMaxValueFor, valueName,
                Strings2.MinimumAbbrev, min.ToString(StringHelper.InvariantCulture),
                Strings2.Common_Max, max.ToString(StringHelper.InvariantCulture),
                Strings2.UseDotToRepresentDecimalPoint));

            if (!string.IsNullOrEmpty(input))
            {
                double parsedValue;
                if (System.Double.TryParse(input, NumberStyles.AllowDecimalPoint, StringHelper.InvariantCulture, out parsedValue))
                {
                    if (parsedValue >= min && parsedValue <= max)
                    {
                        valueOut = parsedValue;
                        IsValidRange = true;
                    }
                    else
                    {
                        Dialog.ShowError(Strings2.ValueIsOutsideOfRange);
                    }
                }
                else
                {
                    Dialog.ShowError(Strings2.InvalidValue);
                }
            }
            return IsValidRange;
        }
    }
}
