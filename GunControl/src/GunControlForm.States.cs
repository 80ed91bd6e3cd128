/*
 * Maps the form's CurrentFormState onto the enabled state, colours and captions of the
 * switch-check, on-the-fly, arm, fire and abort controls and the tool text boxes. ApplyFormState
 * is the entry point and calls ConfigureArmControl, ConfigureFireControl and UpdateToolDisplay.
 * ConfigureFireControl reads CurrentFormState again for its captions, so the state must be set
 * before these calls. The tool shown is the ActiveString entry at baseSwitchCount - 1. A depth
 * timer refreshes the depth box and, in Option4 and Option5, turns the fire control on or off by
 * how close the depth is to that tool's stop depth.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    public partial class GunControlForm : RadForm
    {
        /// <summary>
        /// Sets every state-dependent control for CurrentFormState in one pass; states with no
        /// case, and states whose case throws, leave the controls as they were, because the empty
        /// catch discards the exception and skips the remaining steps of that case.
        /// </summary>
        private void ApplyFormState()
        {
            try
            {
                switch (CurrentFormState)
                {
                    case FormState.Option0:
                    case FormState.Option1:
                    // Among these three states, only Option0 leaves the abort button enabled. The
                    // tool box keeps its current visibility and is only repainted.
                    case FormState.Option13:
                        switchCheckButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroupBox.Enabled = false;
                        ConfigureArmControl(false, false);
                        ConfigureFireControl(false, false);
                        abortButton.Enabled = CurrentFormState == FormState.Option0;
                        abortButton.Focus();
                        UpdateToolDisplay(bottomSwitchTextBox.Visible);
                        break;
                    case FormState.Option2:
                        switchCheckButton.Enabled = true;
                        switchCheckButton.Focus();
                        onTheFlyToggle.Enabled = true;
                        onTheFlyLabel.Enabled = true;
                        armGroupBox.Enabled = false;
                        ConfigureArmControl(false, false);
                        ConfigureFireControl(false, false);
                        abortButton.Enabled = false;
                        // Option2 also clears the tool string's power display and hides the tool
                        // boxes.
                        toolStringControl.PowerOn = false;
                        UpdateToolDisplay(false);
                        break;
                    case FormState.Option3:
                        switchCheckButton.Enabled = true;
                        onTheFlyToggle.Enabled = true;
                        onTheFlyLabel.Enabled = true;
                        armGroupBox.Enabled = true;
                        // The arm button becomes active and clickable only when the tool at
                        // baseSwitchCount - 1 is fireable. The display update is guarded so that a
                        // count of zero never asks for index -1 here.
                        ConfigureArmControl(ActiveString.IsFireable(baseSwitchCount - 1), true);
                        ConfigureFireControl(false, false);
                        abortButton.Enabled = false;
                        if(baseSwitchCount > 0) UpdateToolDisplay(true, baseSwitchCount - 1);
                        break;
                    case FormState.Option4:
                    case FormState.Option5:
                        switchCheckButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroupBox.Enabled = true;
                        ConfigureArmControl(true, false);
                        // When both warrior-depth settings are on, the fire control is left
                        // untouched here, and OnDepthTimerTick enables or disables it on each tick
                        // from the measured depth.
                        if (!AppSettings.IsWarriorDepthEnabled || !AppSettings.IsWarriorStopDepthEnabled)
                            ConfigureFireControl(true, true);
                        abortButton.Enabled = true;
                        UpdateToolDisplay(true, baseSwitchCount - 1);
                        break;
                    case FormState.Option9:
                        switchCheckButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroupBox.Enabled = true;
                        ConfigureArmControl(true, false);
                        ConfigureFireControl(true, true);
                        abortButton.Enabled = true;
                        UpdateToolDisplay(true, baseSwitchCount - 1);
                        break;
                    case FormState.Option6:
                        switchCheckButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroupBox.Enabled = false;
                        ConfigureArmControl(false, false);
                        ConfigureFireControl(false, false);
                        abortButton.Enabled = false;
                        abortButton.Focus();
                        // Passing -1 keeps the current box texts unless IsIndexValid accepts -1.
                        UpdateToolDisplay(bottomSwitchTextBox.Visible, -1);
                        break;
                    case FormState.Option7:
                        switchCheckButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroupBox.Enabled = true;
                        ConfigureArmControl(false, false);
                        // In Option7, 10, 11 and 12 the fire control is shown in its lit but
                        // non-clickable colours, and the arm control is greyed out.
                        ConfigureFireControl(true, false);
                        abortButton.Enabled = false;
                        UpdateToolDisplay(true, -1);
                        break;
                    case FormState.Option10:
                    case FormState.Option11:
                        switchCheckButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroupBox.Enabled = true;
                        ConfigureArmControl(false, false);
                        ConfigureFireControl(true, false);
                        abortButton.Enabled = false;
                        UpdateToolDisplay(true, -1);
                        break;
                    case FormState.Option12:
                        switchCheckButton.Enabled = false;
                        onTheFlyToggle.Enabled = false;
                        onTheFlyLabel.Enabled = false;
                        armGroupBox.Enabled = true;
                        ConfigureArmControl(false, false);
                        ConfigureFireControl(true, false);
                        abortButton.Enabled = false;
                        UpdateToolDisplay(true, -1);
                        break;
                }
            }
            catch {}
        }

        /// <summary>
        /// Greys out the switch-check, arm and on-the-fly controls and shows Option0's status text
        /// without changing CurrentFormState. Refresh repaints at once instead of waiting for the
        /// message loop.
        /// </summary>
        private void ShowIdleStatus()
        {
            switchCheckButton.Enabled = false;
            ConfigureArmControl(false, false);
            onTheFlyToggle.Enabled = false;
            statusLabel.Text = GetStateLabel(FormState.Option0);
            Refresh();
        }

        private void UpdateToolDisplay(bool visible, int index = -1)
        {
            try
            {
                // Visibility is set before the texts are filled because GetToolDepthText hides the
                // stop depth controls again for safety tools, and that override must come last.
                stopDepthLabel.Visible = hasStopDepthTool && visible;
                stopDepthTextBox.Visible = hasStopDepthTool && visible;
                bottomSwitchTextBox.Visible = visible;
                if (ActiveString.IsIndexValid(index))
                {
                    var node = ActiveString[index];
                    if (node != null)
                    {
                        bottomSwitchTextBox.Text = GetToolLabel(node);
                        stopDepthTextBox.Text = GetToolDepthText(node);
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds the stop depth text for a tool node. A release tool gets the localized "any"
        /// text. A safety tool gets an empty text and also hides the stop depth label and box. Any
        /// other tool gets its StopDepth, held in inches, converted to the configured unit and
        /// formatted with one decimal in the invariant culture.
        /// </summary>
        private string GetToolDepthText(ToolNode toolItem)
        {
            var details = "";
            if (ToolString.IsRelease(toolItem)) details = Strings2.GunControl_Any;
            else if (ToolString.IsSafety(toolItem))
            {
                details = "";
                stopDepthLabel.Visible = false;
                stopDepthTextBox.Visible = false;
            }
            else details = Program.ControlFire.AppSettings.ConvertInchesToUnit(toolItem.StopDepth).ToString("0.0", StringHelper.InvariantCulture);
            return details;
        }

        private string GetToolLabel(ToolNode toolItem)
        {
            // The label starts with the node's string form and a space; the first matching tool
            // check adds the suffix, so the ballistic release test must stay ahead of the other
            // tests.
            var toolName = string.Format("{0} ", toolItem);
            if (ToolString.IsReleaseBallistic(toolItem)) toolName += "HRT-B";
            else if (toolItem is MotorizedReleaseToolNode) toolName += "HRT-E";
            else if (toolItem is SafetySubNode) toolName += "Safety Sub";
            else if (ToolString.IsSafetySwitch(toolItem)) toolName += "Safety Switch";
            else if (ToolString.IsPlugRecon(toolItem)) toolName += "PSet Recon Plug";
            else if (ToolString.IsPowerSet(toolItem)) toolName += "PSet Solo Plug";
            else toolName += toolItem.Name;
            // Labels are cut to at most 22 characters, so a 30-character name keeps only its first
            // 22.
            if (toolName.Length > 22) toolName = toolName.Substring(0, 22);

            return toolName;
        }

        /// <summary>
        /// With state false the arm gauge is grey, reads ARM and cannot be clicked. With state true
        /// and isArming it reads ARM in white over blue and can be clicked. With state true and not
        /// isArming it shows the armed legend in red over yellow and cannot be clicked.
        /// </summary>
        private void ConfigureArmControl(bool state, bool isArming = false)
        {
            if (state)
            {
                armButton.IsClickable = isArming;
                if (isArming)
                {
                    armButton.TopGaugeText = Strings2.GunControl_Arm.ToUpper();
                    armButton.BackColorUpper = Color.White;
                    armButton.BackColorLower = Color.Blue;
                }
                else
                {
                    armButton.TopGaugeText = Strings2.Legend_Armed.ToUpper();
                    armButton.BackColorUpper = Color.Red;
                    armButton.BackColorLower = Color.Yellow;
                }
            }
            else
            {
                armButton.IsClickable = false;
                armButton.TopGaugeText = Strings2.GunControl_Arm.ToUpper();
                armButton.BackColorUpper = Color.DarkGray;
                armButton.BackColorLower = Color.Gray;
            }
            // The gauge is redrawn after all of its properties are set and before Enabled is
            // changed.
            armButton.RenderGauge();
            armButton.Enabled = state;
        }

        /// <summary>
        /// Colours come from the two flags. The captions come from CurrentFormState: Option4, 9 and
        /// 10 read Enable over Fire, Release or Attach, while Option7, 11 and 12 show the action
        /// over Enabled. States with no case here, such as Option1, Option5 and Option13, keep
        /// whatever captions were set last.
        /// </summary>
        private void ConfigureFireControl(bool state, bool isClickable)
        {
            if (state)
            {
                if (isClickable)
                {
                    enableButton.IsClickable = true;
                    enableButton.BackColorUpper = Color.White;
                    enableButton.BackColorLower = Color.Blue;
                    // The non-clickable lit style uses a smaller top text size of 10, and the
                    // other styles reset it to 12.
                    enableButton.TopGaugeTextSize = 12;
                }
                else
                {
                    enableButton.IsClickable = false;
                    enableButton.BackColorUpper = Color.Yellow;
                    enableButton.BackColorLower = Color.Red;
                    enableButton.TopGaugeTextSize = 10;
                }
            }
            else
            {
                enableButton.IsClickable = false;
                enableButton.BackColorUpper = Color.DarkGray;
                enableButton.TopGaugeTextSize = 12;
                enableButton.BackColorLower = Color.Gray;
            }

            switch (CurrentFormState)
            {
                case FormState.Option0:
                case FormState.Option2:
                case FormState.Option3:
                case FormState.Option6:
                    enableButton.TopGaugeText = Strings2.GunControl_Enable;
                    enableButton.BottomGaugeText = "";
                    break;
                case FormState.Option4:
                    enableButton.TopGaugeText = Strings2.GunControl_Enable;
                    enableButton.BottomGaugeText = Strings2.GunControl_Fire;
                    break;
                case FormState.Option9:
                    enableButton.TopGaugeText = Strings2.GunControl_Enable;
                    enableButton.BottomGaugeText = Strings2.GunControl_Release;
                    break;
                case FormState.Option10:
                    enableButton.TopGaugeText = Strings2.GunControl_Enable;
                    enableButton.BottomGaugeText = Strings2.GunControl_Attach;
                    break;
                case FormState.Option7:
                    enableButton.TopGaugeText = Strings2.GunControl_Fire;
                    enableButton.BottomGaugeText = Strings2.GunControl_Enabled;
                    break;
                case FormState.Option11:
                    enableButton.TopGaugeText = Strings2.GunControl_Release;
                    enableButton.BottomGaugeText = Strings2.GunControl_Enabled;
                    break;
                case FormState.Option12:
                    enableButton.TopGaugeText = Strings2.GunControl_Attach;
                    enableButton.BottomGaugeText = Strings2.GunControl_Enabled;
                    break;
            }
            enableButton.RenderGauge();
            enableButton.Enabled = state;
        }

        /// <summary>
        /// Looks the state up in the static stateMessages table and falls back to the localized
        /// unknown text when the state has no entry.
        /// </summary>
        private static string GetStateLabel(FormState enumState)
        {
            string result;
            if (!stateMessages.TryGetValue(enumState, out result)) result = Strings2.GunControl_Unknown;
            return result;
        }

        /// <summary>
        /// Acts only when tool selection is allowed. It stores the clicked node's index and shows
        /// the context menu at the mouse position when the ActiveString entry at that index minus
        /// one is a motorized release tool. Otherwise it runs the skip-switch handler directly, as
        /// if it had been chosen.
        /// </summary>
        private void OnTreeViewContextMenuOpening(object sender, TreeViewContextMenuOpeningEventArgs e)
        {
            if (!IsToolSelectionBlocked())
            {
                selectedIndex = e.Node.Index;
                if (ActiveString[selectedIndex - 1] is MotorizedReleaseToolNode)
                    contextMenu.Show(Control.MousePosition.X, Control.MousePosition.Y);
                else
                    OnSkipSwitchClick(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The timer is stopped while the tick runs and restarted at the end, so the next interval
        /// starts after this work is done.
        /// </summary>
        private void OnDepthTimerTick(object sender, EventArgs e)
        {
            depthTimer.Stop();
            // The depth box is rewritten at most once per 250 ms of stopwatch time. The stopwatch
            // is reset and restarted only after a rewrite, so it measures time since the last
            // display update.
            if(depthStopwatch.ElapsedMilliseconds >= 250)
            {
                var wd = AppSettings.IsDepthInFeet ? Program.ControlFire.WarriorDepth.DepthInFeet : Program.ControlFire.WarriorDepth.DepthInMeters;
                warriorDepthTextBox.Text = wd.ToString("0.0", StringHelper.InvariantCulture);
                depthStopwatch.Stop();
                depthStopwatch.Reset();
                depthStopwatch.Start();
            }

            // When the stop depth check is on in Option4 or Option5, the current depth is
            // converted to inches and compared with the stop depth of the tool at baseSwitchCount
            // - 1. For example, with a tolerance of 6, a stop depth of 1200 and a depth of 1204
            // inches give a delta of 4, which enables a clickable fire control, while 1210 inches
            // gives 10 and greys it out.
            if ((CurrentFormState == FormState.Option4 || CurrentFormState == FormState.Option5) && AppSettings.IsWarriorStopDepthEnabled)
            {
                var stopInch = ActiveString[baseSwitchCount - 1].StopDepth;
                var warInch = DepthConverter.FeetToInches(Program.ControlFire.WarriorDepth.DepthInFeet);
                var delta = Math.Abs(warInch - stopInch);
                var enableFire = delta <= AppSettings.DeltaWarriorDepthInInches;
                ConfigureFireControl(enableFire, enableFire);
            }
            depthTimer.Start();
        }

        /// <summary>
        /// Calls arriving off the UI thread are sent back through Invoke to this same handler,
        /// which then appends the message and a newline on the UI thread. Nothing happens while
        /// logTextBox is null.
        /// </summary>
        private void OnOperatorMessage(object sender, OperatorEventArgs e)
        {
            if(logTextBox != null)
            {
                if (logTextBox.InvokeRequired)
                {
                    var d = new EventHandler<OperatorEventArgs>(OnOperatorMessage);
                    Invoke(d, new object[] { d, e });
                }
                else
                {
                    logTextBox.AppendText(e.Message + Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Blocks tool selection in Option0, 1, 4, 5, 6, 7, 9, 10, 11 and 12. It allows selection
        /// in any other state, such as Option2, Option3 or Option13.
        /// </summary>
        private bool IsToolSelectionBlocked()
        {
            var blocked = !(CurrentFormState != FormState.Option0 && CurrentFormState != FormState.Option1 &&
                          CurrentFormState != FormState.Option4 &&
                          CurrentFormState != FormState.Option5 &&
                          CurrentFormState != FormState.Option6 &&
                          CurrentFormState != FormState.Option7 &&
                          CurrentFormState != FormState.Option9 &&
                          CurrentFormState != FormState.Option10 &&
                          CurrentFormState != FormState.Option12) ||
                         CurrentFormState == FormState.Option11;
            return blocked;
        }
    }
}
