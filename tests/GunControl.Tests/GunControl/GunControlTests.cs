using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GunControl.Tests.App;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;
using Xunit;
using static GunControl.Tests.GunControl.GunControlWindow;
using static GunControl.Tests.Reflect;

namespace GunControl.Tests.GunControl
{
    /// <summary>
    /// The perforating job: Gun Control opened from the main window, its own buttons and
    /// handlers, ControlFire over the panel stand-in.
    /// </summary>
    [Collection("App")]
    public class GunControlTests
    {
        /// <summary>
        /// Each switch line gives an id and, last, the detonator resistance the check reports: 0
        /// for the safety sub at 0A and 40 for the guns.
        /// </summary>
        private static readonly string[] ThreeSwitches = { "switch 0A 1 3.1 25 12 0", "switch 1B 0 3.2 25 12 40", "switch 2C 0 3.2 25 12 40" };
        /// <summary>
        /// A gun-only string listed 1B then 2C, so index 1 of the panel's switches is 2C.
        /// </summary>
        private static readonly string[] TwoGuns = { "switch 1B 0 3.2 25 12 40", "switch 2C 0 3.2 25 12 40" };

        /// <summary>
        /// The tool nodes mirror the switch lines, with the safety sub first.
        /// </summary>
        private static ToolNode[] SafetySubAndTwoGuns() => new ToolNode[] { new SafetySubNode("0Ah", "3.1"), new GunV3Node("1Bh", "3.2"), new GunV3Node("2Ch", "3.2") };

        private static ToolNode[] Guns() => new ToolNode[] { new GunV3Node("1Bh", "3.2"), new GunV3Node("2Ch", "3.2") };

        [Fact]
        public void OpeningShowsTheStringAndDisablesTheMainWindowUntilItCloses()
        {
            using (var gc = new GunControlWindow(ThreeSwitches, SafetySubAndTwoGuns()))
            {
                // The tree shows a power-off line and then the tools, with guns numbered from the
                // bottom: 2Ch is 1 and 1Bh is 2.
                Assert.Equal(new[] { Strings2.ToolString_PwrOff, "S1(0Ah)", "2(1Bh)", "1(2Ch)" }, gc.Ui(() => Field<TreeView>(Field<ToolStringControl>(gc.Form, "toolStringControl"), "treeView").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
                Assert.Equal(Strings2.GunControl_GunsNotChecked, gc.Ui(() => Field<RadLabelElement>(gc.Form, "statusLabel").Text));
                // The main window's Verify stays disabled while Gun Control is open.
                Assert.False(gc.Ui(() => Field<Control>(gc.Main, "buttonVerify").Enabled));
                Assert.True(gc.Ui(() => { var check = Field<Control>(gc.Form, "switchCheckButton"); return TextRenderer.MeasureText(check.Text, check.Font).Width <= check.Width; }), "The switch check caption is cut");

                gc.Do(() => gc.Form.Close());
                gc.WaitFor(() => gc.Form.IsDisposed || !gc.Form.Visible);

                // Both main buttons come back once the window has closed or been hidden.
                Assert.True(gc.Ui(() => Field<Control>(gc.Main, "buttonVerify").Enabled));
                Assert.True(gc.Ui(() => Field<Control>(gc.Main, "buttonGunControl").Enabled));
            }
        }

        [Fact]
        public void SwitchCheckShowsEachSwitchAndSavesTheString()
        {
            using (var gc = new GunControlWindow(ThreeSwitches, SafetySubAndTwoGuns()))
            {
                // Deleted first, so its existence afterwards shows that the check saved the
                // string.
                File.Delete(Program.ControlFire.ActiveString.GSIFilePath);
                gc.Click("switchCheckButton");
                // Option3 is the state a passed switch check leaves.
                gc.WaitFor(() => gc.State == FormState.Option3);

                Assert.Equal("76.81 °F", gc.Ui(() => Field<RadLabelElement>(gc.Form, "rightStatusLabel").Text));
                Assert.Contains("12.0", gc.Ui(() => Field<RadTextBox>(gc.Form, "logTextBox").Text));
                var results = gc.Ui(() => Field<System.Collections.Generic.List<NodeDetoResult>>(Field<ToolStringControl>(gc.Form, "toolStringControl"), "nodeResults"));
                // One result per tool, in the order of the switch lines.
                Assert.Equal(new short[] { 0, 40, 40 }, results.Select(r => r.DetoOhms).ToArray());
                Assert.True(File.Exists(Program.ControlFire.ActiveString.GSIFilePath));
                Assert.All(Program.ControlFire.ActiveString.Items, tool => Assert.Equal(ToolState.Enabled, tool.NodeState));
                Assert.True(gc.Ui(() => Field<RoundButton>(gc.Form, "armButton").IsClickable));
            }
        }

        [Fact]
        public void SwitchThatDoesNotAnswerGivesTheSwitchCheckError()
        {
            // Only 1Bh's switch line is given, so 2Ch never answers.
            using (var gc = new GunControlWindow(TwoGuns.Take(1).ToArray(), Guns()))
            {
                string error = null;
                // Keeps the first ErrorForm's type name; from then on, every window this callback
                // is handed gets closed.
                gc.OnWindow = form => (error = error ?? (form as ErrorForm)?.GetType().Name) != null && Close(form);
                gc.Click("switchCheckButton");
                gc.WaitFor(() => error != null && gc.State == FormState.Option2);

                Assert.Equal(nameof(NoSwitchResponseError), error);
                // Arm stays disabled after a failed check.
                Assert.False(gc.Ui(() => Field<RoundButton>(gc.Form, "armButton").Enabled));
            }
        }

        [Fact]
        public void MismatchedSwitchIsCheckedAgainAt45VoltsAndThoseSettingsAreOffered()
        {
            using (var gc = new GunControlWindow(new[] { "switch 1C 0 3.2 25 12 40" }, new GunV3Node("1Bh", "3.2")))
            {
                // Every prompt text is answered No.
                gc.Answer = text => "No";
                gc.Click("switchCheckButton");
                // The switch answers as itself once the voltage is lowered for the second check.
                gc.WaitFor(() => Field<CheckPhase>(gc.Form, "checkPhase") == CheckPhase.Complete);
                gc.Panel.Switches[0].Id = 0x1B;
                gc.WaitFor(() => gc.Messages.Count > 0 && gc.State == FormState.Option3);

                Assert.StartsWith(Strings2.SwitchCheckSuccessfulButTemporarySettingsUsed, gc.Messages.Single());
                // The operator log records the 45 V used for the second check.
                Assert.Contains("Voltage=45 V", File.ReadAllText(Path.Combine(Program.ControlFire.ActiveString.JobFolderPath, Program.ControlFire.ActiveString.Name + ".txt")));
            }
        }

        [Fact]
        public void CancellingTheLowerCurrentLimitOfferedAfterAnOvercurrentSaysNothingWasApplied()
        {
            // A fired gun that still answers closes the first check; the second, at 45 V and
            // 75 mA, finds the line drawing 100 mA.
            var fired = new GunV3Node("1Bh", "3.2");
            fired.SetFired();
            using (var gc = new GunControlWindow(new[] { "current 80 20", "switch 1B 0 3.2 25 12 40" }, fired))
            {
                // Set before the click, so the check starts above the second check's 45 V and 75
                // mA.
                Program.ControlFire.WLSettings.Voltage = 40;
                Program.ControlFire.WLSettings.CurrentLimit = 125;
                bool offered = false;
                // Cancel on the switch-check dialog refuses the lower limit, and offered is set as
                // that click happens.
                gc.OnWindow = form => form is SwitchCheckForm && (offered = Click(form.Controls.OfType<RadButton>().Single(b => b.Text == "Cancel")));
                gc.Click("switchCheckButton");
                gc.WaitFor(() => offered && gc.State == FormState.Option3 && Field<CheckPhase>(gc.Form, "checkPhase") == CheckPhase.Pending);

                Assert.DoesNotContain(Strings2.SettingsAppliedResetToDefaults, gc.Messages);
                // The limit set at the start is still 125.
                Assert.Equal(125, Program.ControlFire.WLSettings.CurrentLimit);
            }
        }

        [Fact]
        public void ArmedGunShowsItsTimerCannotBeClosedAndAbortReturnsToTheCheckedState()
        {
            using (var gc = CheckedString(TwoGuns, Guns()))
            {
                gc.Click("armButton");
                gc.WaitFor(() => gc.State == FormState.Option4);

                Assert.Equal(3, gc.Panel.Switches[1].State);
                // The timer is read a moment after arming, so 13, 14 or 15 seconds left are all
                // accepted.
                Assert.Matches("^" + Strings2.GunControl_TimeLeft + " 1[345] " + Strings2.Sec + "$", gc.Ui(() => Field<RadLabelElement>(gc.Form, "timeLabel").Text));
                gc.Do(() => gc.Form.Close());
                // A wait on an always-true condition gives the close request a turn before Visible
                // is read.
                gc.WaitFor(() => true);
                Assert.True(gc.Ui(() => gc.Form.Visible));

                gc.Click("abortButton");
                gc.WaitFor(() => gc.State == FormState.Option3);
                Assert.Equal(0, gc.Panel.Switches[1].State);
                Assert.True(gc.Ui(() => Field<RoundButton>(gc.Form, "armButton").IsClickable));
            }
        }

        [Fact]
        public void ArmTimerRunningOutAbortsTheArmedGun()
        {
            using (var gc = CheckedString(TwoGuns, Guns()))
            {
                gc.Click("armButton");
                gc.WaitFor(() => gc.State == FormState.Option4);
                // The longer wait lets the arm timer run out.
                gc.WaitFor(() => gc.State == FormState.Option3, 20);

                Assert.Equal(0, gc.Panel.Switches[1].State);
                Assert.Contains("Arm timer timed out.", File.ReadAllText(OperatorLog));
            }
        }

        [Fact]
        public void ArmingASafetyToolIsRefused()
        {
            using (var gc = CheckedString(new[] { "switch 0A 1 3.1 25 12 0" }, new SafetySubNode("0Ah", "3.1")))
            {
                // The button is not clickable, so the handler is called directly to reach the
                // refusal.
                Assert.False(gc.Ui(() => Field<RoundButton>(gc.Form, "armButton").IsClickable));
                gc.Do(() => Call(gc.Form, "OnArmClicked", gc.Form, EventArgs.Empty));
                gc.WaitFor(() => gc.Messages.Count > 0 && gc.State == FormState.Option2);

                Assert.StartsWith(Strings2.GunControl_ToolCannotBeArmed, gc.Messages.Single());
                // The safety switch never left state 0.
                Assert.Equal(0, gc.Panel.Switches[0].State);
            }
        }

        [Fact]
        public void FireCapturesTheShotAndTheNextSwitchIsTheOneToArm()
        {
            using (var gc = CheckedString(TwoGuns, Guns()))
            {
                GunPlotForm plot = null;
                // Abort on the plot window is clicked only once data is captured; before that, the
                // callback still returns true.
                gc.OnWindow = form => (plot = form as GunPlotForm) != null && (!Field<bool>(plot, "IsDataCaptured") || Click(Field<Button>(plot, "radButton_Abort")));
                gc.Click("armButton");
                gc.WaitFor(() => gc.State == FormState.Option4);
                gc.Click("enableButton");
                // The window passes through Option7 before settling back to Option2.
                gc.WaitFor(() => gc.State == FormState.Option7);
                gc.WaitFor(() => gc.State == FormState.Option2);

                Assert.True(gc.Panel.Switches[1].Fired);
                Assert.True(plot.IsSuccessful);
                // The capture file is named after the string and the fired tool, 1(2Ch), with 1
                // after it.
                string csv = Path.Combine(Program.ControlFire.ActiveString.JobFolderPath, Program.ControlFire.ActiveString.Name + "_1(2Ch)1.csv");
                // The header line is skipped, and some row must carry 4000 in its third column.
                Assert.Contains(File.ReadAllLines(csv).Skip(1), line => line.Split(',')[2] == "4000");
                // Index 1 of the active string is 2Ch, the gun just fired.
                Assert.True(((GunNode)Program.ControlFire.ActiveString[1]).IsFired);
                Assert.Contains("Fired", File.ReadAllText(Program.ControlFire.ActiveString.GSIFilePath));

                gc.Click("switchCheckButton");
                gc.WaitFor(() => gc.State == FormState.Option3);
                // With 2Ch fired, 1Bh is now the bottom switch and the next one to arm.
                Assert.StartsWith("2(1Bh)", gc.Ui(() => Field<TextBox>(gc.Form, "bottomSwitchTextBox").Text));
                Assert.True(gc.Ui(() => Field<RoundButton>(gc.Form, "armButton").IsClickable));
            }
        }

        [Fact]
        public void SkippingAReconPlugAndBelowNeedsTheTypedConfirmation()
        {
            using (var gc = CheckedString(TwoGuns, new GunV3Node("1Bh", "3.2"), new PlugV3PowerSetReconNode("2Ch", "3.2")))
            {
                bool confirmed = false;
                gc.OnWindow = form => form is NameConfirmationForm && (confirmed = Confirm(form));
                // Right-clicking index 1, the recon plug at 2Ch, asks for a typed name before it
                // is skipped.
                gc.RightClick(1);
                gc.WaitFor(() => confirmed && gc.State == FormState.Option2);

                Assert.StartsWith(Strings2.GunControl_SkipSwitch + " \"P(2Ch)\"", gc.Messages.Single());
                Assert.True(Program.ControlFire.ActiveString[1].IsSkipped);
                Assert.False(Program.ControlFire.ActiveString[0].IsSkipped);
                // The skip is saved to the string file.
                Assert.Contains("Skipped", File.ReadAllText(Program.ControlFire.ActiveString.GSIFilePath));
            }
        }

        [Fact]
        public void ReleaseToolAttachesItsFishingNeckAndReleasesWithItsPlot()
        {
            var fired = new GunV3Node("1Bh", "3.2");
            fired.SetFired();
            // The release tool at 0A comes first, and the gun below it has already fired.
            using (var gc = CheckedString(new[] { "switch 0A 2 3.1 25 12 0" }, new MotorizedReleaseToolNode("0Ah", "3.1"), fired))
            {
                ErtPlotForm plot = null;
                // Name confirmations get a typed name, and release plots are ended through
                // EndPlot.
                gc.OnWindow = form => form is NameConfirmationForm && Confirm(form) || (plot = form as ErtPlotForm) != null && EndPlot(plot);
                gc.RightClick(0);
                gc.Do(() => Field<RadMenuItem>(gc.Form, "attachNeckMenuItem").PerformClick());
                gc.WaitFor(() => gc.State == FormState.Option12);
                gc.WaitFor(() => gc.State == FormState.Option2);
                // The attach plot leaves m_mineralized false; only the release sets it.
                Assert.False(Field<bool>(plot, "m_mineralized"));

                gc.Click("switchCheckButton");
                gc.WaitFor(() => gc.State == FormState.Option3);
                gc.Click("armButton");
                // Arming a release tool stops at Option9 with a warning before Enable.
                gc.WaitFor(() => gc.State == FormState.Option9);
                Assert.StartsWith(Strings2.GunControl_YouAreAboutToArmThisTool, gc.Messages.Single());
                gc.Click("enableButton");
                gc.WaitFor(() => gc.State == FormState.Option11);
                gc.WaitFor(() => gc.State == FormState.Option2);

                Assert.True(Field<bool>(plot, "m_mineralized"));
                string prefix = Path.Combine(Program.ControlFire.ActiveString.JobFolderPath, Program.ControlFire.ActiveString.Name + "_RM1(0Ah)_");
                // Attach and release each leave their own numbered capture file.
                Assert.True(File.Exists(prefix + "attach_1.csv"));
                Assert.True(File.Exists(prefix + "release_1.csv"));
            }
        }

        [Fact]
        public void OnTheFlyIsRefusedAbove45VoltsNeedsTheAgreementAndArmsAfterAPassedCheck()
        {
            using (var gc = new GunControlWindow(TwoGuns, Guns()))
            {
                bool agree = false;
                gc.OnWindow = form => form is OnTheFlyAgreementForm && Agree(form, agree);
                try
                {
                    // 50 V is above the on-the-fly limit, so the toggle gives one message and
                    // stays off.
                    Program.ControlFire.WLSettings.Voltage = 50;
                    gc.Do(() => Field<RadToggleSwitch>(gc.Form, "onTheFlyToggle").Value = true);
                    gc.WaitFor(() => gc.Messages.Count == 1);
                    Assert.False(Program.IsOnTheFlyEnabled);

                    Program.ControlFire.WLSettings.Voltage = 40;
                    // At 40 V the agreement dialog comes up, and with its box unchecked the toggle
                    // falls back off.
                    gc.Do(() => Field<RadToggleSwitch>(gc.Form, "onTheFlyToggle").Value = true);
                    gc.WaitFor(() => !gc.Ui(() => Field<RadToggleSwitch>(gc.Form, "onTheFlyToggle").Value));
                    Assert.False(Program.IsOnTheFlyEnabled);

                    agree = true;
                    gc.Do(() => Field<RadToggleSwitch>(gc.Form, "onTheFlyToggle").Value = true);
                    gc.WaitFor(() => Program.IsOnTheFlyEnabled);
                    Assert.Equal(Strings2.GunControl_Start, gc.Ui(() => Field<RadButton>(gc.Form, "switchCheckButton").Text));

                    gc.Click("switchCheckButton");
                    // In on-the-fly mode the check button, captioned Start, arms straight away.
                    gc.WaitFor(() => gc.State == FormState.Option4);
                    Assert.Equal(3, gc.Panel.Switches[1].State);
                    gc.Click("abortButton");
                    gc.WaitFor(() => gc.State == FormState.Option3);
                }
                finally
                {
                    // Program.IsOnTheFlyEnabled is static, so it is reset even when an assertion
                    // fails.
                    Program.IsOnTheFlyEnabled = false;
                }
            }
        }

        /// <summary>
        /// The operator log is the string's .txt file in the job folder.
        /// </summary>
        private static string OperatorLog => Path.Combine(Program.ControlFire.ActiveString.JobFolderPath, Program.ControlFire.ActiveString.Name + ".txt");

        /// <summary>Gun Control on a string whose switch check has passed.</summary>
        private static GunControlWindow CheckedString(string[] switches, params ToolNode[] tools)
        {
            var gc = new GunControlWindow(switches, tools);
            gc.Click("switchCheckButton");
            gc.WaitFor(() => gc.State == FormState.Option3);
            return gc;
        }

        /// <summary>
        /// Types a name and clicks OK, returning true so it can end an OnWindow condition.
        /// </summary>
        private static bool Confirm(Form form)
        {
            Field<RadTextBox>(form, "textBoxName").Text = "Tester";
            return Click(Field<Button>(form, "buttonOK"));
        }

        private static bool Agree(Form form, bool agree)
        {
            Field<RadCheckBox>(form, "checkBox").IsChecked = agree;
            return Click(Field<Button>(form, "button"));
        }

        /// <summary>Aborts the release tool's plot once it has a V/I point, then closes it once it has ended.</summary>
        private static bool EndPlot(ErtPlotForm plot)
        {
            // Returns true in every case; the click happens only when the button is enabled and at
            // least one V/I point has been recorded.
            var button = Field<Button>(plot, "btnAbortContinue");
            return !button.Enabled || Field<VIPointsFile>(plot, "m_vis").Count == 0 || Click(button);
        }

        private static bool Click(Button button)
        {
            // PerformClick and then true, so clicks can chain with && in the callbacks.
            button.PerformClick();
            return true;
        }

        private static bool Close(Form form)
        {
            form.Close();
            return true;
        }
    }
}
