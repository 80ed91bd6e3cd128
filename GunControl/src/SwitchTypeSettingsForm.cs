/*
 * A settings dialog that loads the current switch-type choices from the shared app settings when
 * built, lets the user pick default or custom types, and writes them back when OK passes
 * validation. The Safety, Release and Both checkboxes act as one choice: checking any of them
 * clears the other two in its handler. The plug checkbox enables a dropdown of plug types, and OK
 * rejects a checked plug with no type chosen. Every handler ends with UpdateSwitchesInfo, which
 * recounts the minimum switch count and refreshes the info line.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Talvevex.Communication;
using Talvevex.CFSoftware;
using Strings = Talvevex.CFSoftware.Strings;

#endregion

namespace GunControl
{
    public partial class SwitchTypeSettingsForm : RadForm
    {
        #region Constructor

        public SwitchTypeSettingsForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it sets control states, which fires toggle
            // handlers that read and change other controls.
            InitializeControls();
        }

        #endregion

        #region Properties

        private static AppSettings Settings
        {
            // Read again on each access, so every get and set goes to whatever object Data returns
            // at that moment.
            get { return Program.ControlFire.AppSettings.Data; }
        }

        /// <summary>
        /// Minimum required switch count.
        /// </summary>
        private int MinRequiredSwitches
        {
            get
            {
                // Both counts as two switches, Safety or Release alone as one, and the plug adds
                // one. For example, Both with plug gives 3, Release alone gives 1, and nothing
                // checked gives 0.
                int c = 0;
                if (checkBoxBoth.Checked)
                    c = 2;
                else if (checkBoxSafety.Checked || checkBoxRelease.Checked)
                    c = 1;

                if (checkBoxPlug.Checked)
                    c++;

                return c;
            }
        }

        #endregion

        #region Methods

        private void InitializeControls()
        {
            // initialize checkboxes and radiobuttons
            if (Settings.AreCustomSwitchTypesUsed)
                radioButtonCustom.IsChecked = true;
            else
                radioButtonDefault.IsChecked = true;

            // Both is tested first because it also has Safety on top and would otherwise match the
            // Safety branch.
            if (Settings.TopSwitchType == SwitchType.Safety && Settings.SecondFromTopSwitchType == SwitchType.Release)
                checkBoxBoth.Checked = true;
            else if (Settings.TopSwitchType == SwitchType.Safety)
                checkBoxSafety.Checked = true;
            else if (Settings.TopSwitchType == SwitchType.Release)
                checkBoxRelease.Checked = true;

            // Any bottom type other than Undefined means a plug is set.
            checkBoxPlug.Checked = Settings.BottomSwitchType != SwitchType.Undefined;

            // initialize dropdownlist
            comboBoxPlugs.Items.Add(new RadListDataItem("Regular", SwitchType.Regular));
            comboBoxPlugs.Items.Add(new RadListDataItem("PS Solo/Recon", SwitchType.PSSoloRecon));
            // Indexes 0 and 1 follow the order in which the items were added above; any other
            // bottom type leaves nothing selected.
            switch (Settings.BottomSwitchType)
            {
                case SwitchType.Regular: comboBoxPlugs.SelectedIndex = 0; break;
                case SwitchType.PSSoloRecon: comboBoxPlugs.SelectedIndex = 1; break;
            }

            UpdateSwitchesInfo();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Neither error branch saves or closes, so the dialog stays open. Custom mode with
                // nothing checked is switched back to Default before the error is shown.
                if (checkBoxPlug.Checked && comboBoxPlugs.SelectedIndex == -1)
                    Dialog.ShowError(Strings2.Create_InvalidPlug);
                else if (radioButtonCustom.IsChecked && !checkBoxSafety.Checked && !checkBoxRelease.Checked && !checkBoxBoth.Checked && !checkBoxPlug.Checked)
                {
                    radioButtonDefault.IsChecked = true;
                    Dialog.ShowError(Strings2.InvalidValue + " " + Strings.TheSoftwareWillUseTheDefaultSettings);
                }
                else
                {
                    Settings.AreCustomSwitchTypesUsed = radioButtonCustom.IsChecked;
                    // The toggle handlers clear the other two checkboxes when one is checked, so
                    // at most one of these branches matches.
                    if (checkBoxSafety.Checked)
                    {
                        Settings.TopSwitchType = SwitchType.Safety;
                        Settings.SecondFromTopSwitchType = SwitchType.Undefined;
                    }
                    else if (checkBoxRelease.Checked)
                    {
                        Settings.TopSwitchType = SwitchType.Release;
                        Settings.SecondFromTopSwitchType = SwitchType.Undefined;
                    }
                    else if (checkBoxBoth.Checked)
                    {
                        Settings.TopSwitchType = SwitchType.Safety;
                        Settings.SecondFromTopSwitchType = SwitchType.Release;
                    }
                    else
                    {
                        Settings.TopSwitchType = SwitchType.Undefined;
                        Settings.SecondFromTopSwitchType = SwitchType.Undefined;
                    }

                    // The check at the top of this handler means a selection exists whenever the
                    // plug box is checked.
                    Settings.BottomSwitchType = checkBoxPlug.Checked ? (SwitchType)comboBoxPlugs.SelectedItem.Value : SwitchType.Undefined;

                    Close();
                }
            }
            catch
            {
            }
        }

        private void radioButton_ToggleStateChanged(object sender, StateChangedEventArgs e)
        {
            // Controls inside the groups follow the Custom radio button, but the dropdown follows
            // the plug checkbox instead.
            bool c = radioButtonCustom.IsChecked;
            groupBoxOuter.Enabled = c;
            groupBoxInner.Enabled = c;
            checkBoxSafety.Enabled = c;
            checkBoxRelease.Enabled = c;
            checkBoxPlug.Enabled = c;
            comboBoxPlugs.Enabled = checkBoxPlug.Checked;
            UpdateSwitchesInfo();
        }

        private void checkBoxPlug_ToggleStateChanged(object sender, StateChangedEventArgs e)
        {
            if (checkBoxPlug.Checked)
            {
                comboBoxPlugs.Enabled = true;
                // Opening the list right away asks for the plug type that OK requires.
                comboBoxPlugs.Focus();
                comboBoxPlugs.ShowDropDown();
            }
            else
            {
                comboBoxPlugs.Enabled = false;
                // Clearing the selection means that checking the plug again starts with no type
                // chosen.
                comboBoxPlugs.SelectedIndex = -1;
            }
            UpdateSwitchesInfo();
        }

        private void textBoxBoth_Click(object sender, EventArgs e)
        {
            // Clicking the text toggles the checkbox. This fires checkBoxBoth_ToggleStateChanged,
            // so the rule that only one box is checked still holds.
            checkBoxBoth.Checked = !checkBoxBoth.Checked;
            UpdateSwitchesInfo();
        }

        private void checkBoxSafety_ToggleStateChanged(object sender, StateChangedEventArgs e)
        {
            if (checkBoxSafety.Checked)
            {
                checkBoxRelease.Checked = false;
                checkBoxBoth.Checked = false;
            }
            UpdateSwitchesInfo();
        }

        private void checkBoxRelease_ToggleStateChanged(object sender, StateChangedEventArgs e)
        {
            if (checkBoxRelease.Checked)
            {
                checkBoxSafety.Checked = false;
                checkBoxBoth.Checked = false;
            }
            UpdateSwitchesInfo();
        }

        private void checkBoxBoth_ToggleStateChanged(object sender, StateChangedEventArgs e)
        {
            if (checkBoxBoth.Checked)
            {
                checkBoxSafety.Checked = false;
                checkBoxRelease.Checked = false;
            }
            UpdateSwitchesInfo();
        }

        private void UpdateSwitchesInfo()
        {
            int c = MinRequiredSwitches;
            // Hidden in Default mode or when the count is zero; the text is still rebuilt. A count
            // of 1 uses the singular word, and any other count uses the plural.
            textBoxSwitches.Visible = radioButtonCustom.IsChecked && c > 0;
            textBoxSwitches.Text = StringHelper.Format("{0} {1} {2}", Strings2.CustomizationAppliedWhenStringHasAtLeast, c, c == 1 ? Strings2.SwitchTypeSettings_Switch : Strings2.SwitchTypeSettings_Switches);
        }

        #endregion
    }
}
