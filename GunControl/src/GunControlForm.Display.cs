/*
 * Drives the gun control form's arming sequence and keeps its status display in step with it.
 * AttachFishingNeck clears the shared counters and arm results, then starts arming through
 * Program.ControlFire with three callbacks. OnArmEvent counts passing switches, checks the last
 * switch's ID, closes the string and sets the next form state. A one-shot poll timer repeats the
 * step that fits the current state, and a separate arm timer counts down and aborts when it runs
 * out. The rest formats voltage, current, temperature, progress and time-left labels, and switches
 * the button layout between on-the-fly and manual mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Talvevex.Communication;

namespace GunControl
{
    public partial class GunControlForm : RadForm
    {
        /// <summary>
        /// Starts an arm sequence for pSwitchCount switches. All counters and armed-switch readings
        /// are cleared before ArmERT is called, so OnArmEvent counts passing events up from zero
        /// toward availableToolCount. Any exception is shown to the operator in an error dialog and
        /// is not rethrown.
        /// </summary>
        private void AttachFishingNeck(int pSwitchCount)
        {
            try
            {
                Program.DataDisplay.LogMessage("Attach HRT-E - Start");

                Logger.WriteOperator("Gun Control > Attach Fishing Neck");


                isSwitchIdMismatch = false;
                activeSwitchCount = pSwitchCount;
                availableToolCount = activeSwitchCount;

                baseSwitchCount = 0;

                armedSwitchId = "";
                armedStateId = 0;
                currentNow = 0;
                currentMax = 0;
                armedVoltage = 0;

                CurrentFormState = FormState.Option1;

                ResetProgress();
                ResetUnitLabels();
                ResetAllTools();

                // The three handlers passed here receive the power-supply result, the per-switch
                // result and each arm event. OnArmEvent is the one that decides whether the string
                // is closed.
                Program.ControlFire.ArmERT(availableToolCount, new EventHandler<PSEventArgs>(OnArmPsResult), new EventHandler<SwitchAndPSEventArgs>(OnArmSwitchResult), new EventHandler<ArmEventArgs>(OnArmEvent));
            }
            catch (Exception ex)
            {
                Dialog.ShowError(StringHelper.Format("{0} {1}", Strings2.GunControl_ErrorInAttachFishingNeck, ex.Message));
            }
        }

        /// <summary>
        /// The arm event handler
        /// </summary>
        /// <param name="sender">The Arm event sender</param>
        /// <param name="e">The Arm event data.</param>
        private void OnArmEvent(object sender, ArmEventArgs e)
        {
            // Results can arrive off the UI thread, so the handler re-enters itself through Invoke
            // before it touches any controls.
            if (armButton.InvokeRequired)
            {
                EventHandler<ArmEventArgs> d = new EventHandler<ArmEventArgs>(OnArmEvent);
                Invoke(d, new object[] { d, e });
                return;
            }

            if (allPassed)
            {
                // A single failed arm result clears allPassed, so later events in the same
                // sequence skip the switch handling entirely.
                allPassed = e.Passed;

                if (e.Passed)
                {
                    // Only the event that brings the count up to availableToolCount is checked
                    // against the string. For example, with 4 tools the fourth passing event
                    // compares its unit ID with ActiveString[3].
                    baseSwitchCount++;

                    if (availableToolCount == baseSwitchCount)
                        if (!isSwitchIdMismatch)
                        {
                            int activeStringControlIndex = baseSwitchCount - 1;
                            string receivedSwitchId = StringHelper.SwitchIdToString(e.UnitId);
                            // A mismatched switch ID sets isSwitchIdMismatch, which blocks closing
                            // the string and routes the end of this handler away from powering the
                            // tool string.
                            if (receivedSwitchId == ActiveString[activeStringControlIndex].Id)
                            {
                                armedSwitchId = receivedSwitchId;
                                armedStateId = e.StateId;
                                SetToolState(activeStringControlIndex, ToolState.Tested, true);
                                currentNow = e.CurrentNow;
                                currentMax = e.CurrentMax;
                                armedVoltage = e.Voltage;

                                if (AppSettings.IsWarriorStopDepthEnabled)
                                    Program.DataDisplay.ResetOperatingDepthCounter(true);

                                // Closing uses the state ID reported by this same event, and
                                // OnAttachReleaseToolCompleted receives the result.
                                Program.ControlFire.CloseERT(ActiveString[activeStringControlIndex], armedStateId, new EventHandler<SequenceGenericEventArgs>(OnAttachReleaseToolCompleted));
                            }
                            else
                            {
                                isSwitchIdMismatch = true;
                                Logger.ShowOperator(StringHelper.Format("Switch {0}. {1}", receivedSwitchId, Strings2.GunControl_SwitchIdMismatch));
                            }
                        }
                }
                else
                {
                    // A failure caused by detecting the end of the string is not reported. Any
                    // other failure is logged, and an error dialog is added unless the form is in
                    // Option6.
                    if (!(e.EndOfStringDetected))
                    {
                        Logger.ShowOperator(e.Error);
                        if (CurrentFormState != FormState.Option6)
                            Dialog.ShowError(e.Error);
                    }
                }
            }

            // This block runs after every arm event, including the intermediate passing ones, so
            // the form state reflects the latest result each time.
            ResetProgress();

            // The tool string is powered only while arming is still passing and no ID mismatch has been
            // seen; otherwise Option6 turns into an abort and any other state falls back to
            // Option2.
            if (allPassed && !isSwitchIdMismatch)
            {
                CurrentFormState = FormState.Option10;
                toolStringControl.PowerOn = true;
            }
            else if (CurrentFormState == FormState.Option6)
                Program.ControlFire.Abort(new EventHandler<PSEventArgs>(OnAbortCompleted));
            else
                CurrentFormState = FormState.Option2;
        }

        private void StartPollTimer()
        {
            ShowIdleStatus();
            otfTimer.Start();
        }

        /// <summary>
        /// The timer is stopped first, so each tick acts at most once until StartPollTimer runs
        /// again. Option8 skips from the switch after firedIndex. Option2 repeats the switch check.
        /// Option3 re-arms only when depth applies to the last active switch (activeSwitchCount -
        /// 1).
        /// </summary>
        private void OnPollTimerTick(object sender, EventArgs e)
        {
            otfTimer.Stop();

            if (CurrentFormState == FormState.Option8)
            {
                SkipSwitchAndBelow(firedIndex + 1);
            }
            else if (CurrentFormState == FormState.Option2)
            {
                OnSwitchCheckClick(this, EventArgs.Empty);
            }
            else if (CurrentFormState == FormState.Option3 && ActiveString.IsDepthApplicable(activeSwitchCount - 1))
            {
                OnArmClicked(this, EventArgs.Empty);
            }
        }

        #region GUI

        /// <summary>
        /// Both layouts disable the abort button. On-the-fly mode uses larger image buttons
        /// labelled Start and Abort, and manual mode uses smaller text-only buttons labelled Switch
        /// Check and Abort. The speed-check labels are then updated and the form is repainted.
        /// </summary>
        private void UpdateButtonLayout()
        {
            if (Program.IsOnTheFlyEnabled)
            {
                switchCheckButton.Font = new Font("Segoe UI", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
                switchCheckButton.Image = ImageResources.Start;
                switchCheckButton.Location = new Point(55, 35);
                switchCheckButton.Size = new Size(90, 45);
                switchCheckButton.Text = Strings2.GunControl_Start;
                switchCheckButton.TextAlignment = ContentAlignment.MiddleRight;

                abortButton.Enabled = false;
                abortButton.Font = new Font("Segoe UI", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
                abortButton.Image = ImageResources.Stop;
                abortButton.Location = new Point(169, 35);
                abortButton.Size = new Size(90, 45);
                abortButton.Text = Strings2.Common_Abort;
                abortButton.TextAlignment = ContentAlignment.MiddleRight;
            }
            else
            {
                switchCheckButton.Font = new Font("Segoe UI", 9f);
                switchCheckButton.Image = null;
                switchCheckButton.Location = new Point(58, 40);
                switchCheckButton.Size = new Size(95, 32);
                switchCheckButton.Text = Strings2.GunControl_SwitchCheck;
                switchCheckButton.TextAlignment = ContentAlignment.MiddleCenter;

                abortButton.Enabled = false;
                abortButton.Font = new Font("Segoe UI", 9f);
                abortButton.Size = new Size(85, 32);
                abortButton.Image = null;
                abortButton.Location = new Point(172, 40);
                abortButton.Text = Strings2.Common_Abort.Trim();
                abortButton.TextAlignment = ContentAlignment.MiddleCenter;
            }

            UpdateSpeedCheckVisibility();
            Refresh();
        }

        /// <summary>
        /// When the toggle already matches Program.IsOnTheFlyEnabled, assigning the same value
        /// would not go through OnOnTheFlyChanged, so the setting is applied directly. Otherwise
        /// the assignment triggers the change handler, which applies it.
        /// </summary>
        private void ToggleOnTheFly()
        {
            if (onTheFlyToggle.Value == Program.IsOnTheFlyEnabled)
                ApplyOnTheFly();
            else
                onTheFlyToggle.Value = Program.IsOnTheFlyEnabled;
        }

        /// <summary>
        /// Reads the toggle and applies two gates before storing the result in
        /// Program.IsOnTheFlyEnabled. The comm voltage must not exceed 45: with 48 the mode is
        /// refused, while exactly 45 passes. The operator must also accept the agreement form if
        /// they have not already agreed.
        /// </summary>
        private void ApplyOnTheFly()
        {
            bool isActive = onTheFlyToggle.Value;

            if (isActive)
            {
                if (WLSettings.Voltage > 45)
                {
                    isActive = false;
                    // The change handler is detached while the toggle is forced back off, so the
                    // assignment does not re-enter ApplyOnTheFly through OnOnTheFlyChanged.
                    onTheFlyToggle.ValueChanged -= new EventHandler(OnOnTheFlyChanged);
                    onTheFlyToggle.Value = false;
                    onTheFlyToggle.ValueChanged += new EventHandler(OnOnTheFlyChanged);
                    Dialog.ShowInfo(StringHelper.Format("{0} {1}.", Strings2.OtfCannotBeEnabledCommVoltageIsAbove, 45));
                }
            }

            // On-the-fly stays off until the operator has agreed to its terms.
            if (isActive && !OnTheFlyAgreementForm.HasUserAlreadyAgreed)
            {
                // Only a Yes result from the agreement dialog keeps on-the-fly active. Any other
                // result turns the toggle off again, with the handler detached as above.
                using (var agreement = new OnTheFlyAgreementForm()) isActive = agreement.ShowDialog() == DialogResult.Yes;
                if (!isActive)
                {
                    onTheFlyToggle.ValueChanged -= new EventHandler(OnOnTheFlyChanged);
                    onTheFlyToggle.Value = false;
                    onTheFlyToggle.ValueChanged += new EventHandler(OnOnTheFlyChanged);
                }
            }

            Program.IsOnTheFlyEnabled = isActive;

            Logger.WriteOperator(string.Format("Gun Control > On-the-Fly is {0}", isActive ? "enabled" : "disabled"));

            UpdateButtonLayout();
            UpdateToolTips();
        }

        /// <summary>
        /// After applying the mode, the progress bar, unit labels and switch labels are cleared so
        /// values from the previous mode are not left on screen.
        /// </summary>
        private void OnOnTheFlyChanged(object sender, EventArgs e)
        {
            ApplyOnTheFly();
            RefreshAll();
        }

        /// <summary>
        /// The reading labels are shown when AppSettings.IsSpeedCheckEnabled is false and hidden
        /// when it is true.
        /// </summary>
        private void UpdateSpeedCheckVisibility()
        {
            SetSpeedCheckVisibility(!AppSettings.IsSpeedCheckEnabled);
        }

        private void SetSpeedCheckVisibility(bool pIsVisible)
        {
            ElementVisibility v = pIsVisible ? ElementVisibility.Visible : ElementVisibility.Hidden;
            voltageLabel.Visibility = v;
            currentMaxSeparator.Visibility = v;
            currentLabel.Visibility = v;
            maxSeparator.Visibility = v;
            maxCurrentLabel.Visibility = v;
            timeSeparator.Visibility = v;
            // The right separator is hidden in both cases. StartArmTimer shows it only while the
            // countdown runs.
            rightSeparator.Visibility = ElementVisibility.Hidden;
        }

        /// <summary>
        /// The left status label appears for any gun, plug or release-tool node type listed here,
        /// or for a safety sub. The right label appears only for a safety sub or a motorized
        /// release tool. Tooltips are reassigned before text is appended, so repeated calls do not
        /// pile up text.
        /// </summary>
        private void UpdateToolIndicators()
        {
            bool isSafetySubFound = ActiveString.IsToolFound(typeof(SafetySubNode));
            bool isReleaseToolFound = ActiveString.IsToolFound(typeof(MotorizedReleaseToolNode));
            bool isGunFound = (ActiveString.IsToolFound(typeof(GunV2Node)) ||
                                ActiveString.IsToolFound(typeof(GunV3Node)) ||
                                ActiveString.IsToolFound(typeof(GunV3bNode)) ||
                                ActiveString.IsToolFound(typeof(PlugV2Node)) ||
                                ActiveString.IsToolFound(typeof(PlugV2PowerSetNode)) ||
                                ActiveString.IsToolFound(typeof(ReleaseToolBallisticV2Node)) ||
                                ActiveString.IsToolFound(typeof(ReleaseToolBallisticV3Node)) ||
                                ActiveString.IsToolFound(typeof(ReleaseToolBallisticV3bNode)) ||
                                ActiveString.IsToolFound(typeof(PlugV3Node)) ||
                                ActiveString.IsToolFound(typeof(PlugV3PowerSetReconNode)) ||
                                ActiveString.IsToolFound(typeof(PlugV3bPowerSetReconNode)));

            ElementVisibility visibility1 = isGunFound || isSafetySubFound || isReleaseToolFound ? ElementVisibility.Visible : ElementVisibility.Collapsed;
            ElementVisibility visibility2 = isSafetySubFound || isReleaseToolFound ? ElementVisibility.Visible : ElementVisibility.Collapsed;

            leftStatusLabel.Visibility = visibility1;
            rightStatusLabel.Visibility = visibility2;
            ClearSwitchLabels();

            if (isSafetySubFound || isReleaseToolFound || isGunFound)
            {
                ClearSwitchLabels();

                leftStatusLabel.ToolTipText = Strings2.GunControl_MostRecentSwitchVoltage;
                rightStatusLabel.ToolTipText = Strings2.GunControl_MostRecentSwitchTemperature;

                leftStatusLabel.ToolTipText += "\n\n" + Strings2.GunControl_InitiateSwitchCheckOrSkipToUpdateValue;
                rightStatusLabel.ToolTipText += "\n\n" + Strings2.GunControl_InitiateSwitchCheckOrSkipToUpdateValue;
            }
        }

        private void RefreshAll()
        {
            ResetProgress();
            ResetUnitLabels();
            ClearSwitchLabels();
        }

        /// <summary>
        /// Also resets the stored maxCurrent to 0 and turns its label black, so an earlier
        /// over-limit reading no longer shows in red.
        /// </summary>
        private void ResetUnitLabels()
        {
            voltageLabel.Text = "V";
            currentLabel.Text = "mA";
            maxCurrentLabel.ForeColor = Color.Black;
            maxCurrent = 0;
            maxCurrentLabel.Text = Strings2.Common_Max + ": mA";
        }

        private void ClearSwitchLabels()
        {
            leftStatusLabel.Text = "";
            rightStatusLabel.Text = "";
            leftSeparator.Visibility = ElementVisibility.Hidden;
        }

        private void ResetProgress()
        {
            progressBar.Value1 = 0;
            progressBar.Value2 = 0;
            progressBar.Text = Strings2.GunControl_Ready;
        }


        /// <summary>
        /// The tool prefix is added only when its resource string is non-empty. The value is
        /// rounded to two decimals, so 12.345 appears as 12.35 V (or 12.34, depending on
        /// Math.Round's midpoint rule).
        /// </summary>
        private void ShowVoltage(Double pMainVolt)
        {
            if (string.IsNullOrEmpty(Strings2.GunControl_Tool))
                leftStatusLabel.Text = StringHelper.Format("{0:0.00} V", Math.Round(pMainVolt, 2));
            else
                leftStatusLabel.Text = StringHelper.Format("{0}: {1:0.00} V", Strings2.GunControl_Tool, Math.Round(pMainVolt, 2));

            leftSeparator.Visibility = ElementVisibility.Visible;
        }

        private void ShowTemperature(Double pMainTemp)
        {
            string tempUnit = (AppSettings.IsTemperatureInCelsius ? "°C" : "°F");
            rightStatusLabel.Text = StringHelper.Format("{0:0.00} {1}", Math.Round(pMainTemp, 2), tempUnit);
            leftSeparator.Visibility = ElementVisibility.Visible;
        }

        /// <summary>
        /// A negative argument leaves that label unchanged, so callers can pass -1 to update only
        /// some readings. A max current above WLSettings.CurrentLimit is shown in red and forces
        /// its label visible even when the speed-check setting hides it.
        /// </summary>
        private void ShowReadings(Int16 pMainVoltSwitch, Int16 pMainCurrSwitch, Int16 pMaxCurrent, bool pUpdateSwitch = true)
        {
            // Voltage
            if (pMainVoltSwitch >= 0)
                voltageLabel.Text = StringHelper.Format("{0} V", (pMainVoltSwitch));

            // Control current
            if (pMainCurrSwitch >= 0)
                currentLabel.Text = StringHelper.Format("{0} mA", pMainCurrSwitch);

            if (pMaxCurrent >= 0)
            {
                maxCurrentLabel.ForeColor = (pMaxCurrent > WLSettings.CurrentLimit) ? Color.Red : Color.Black;
                maxCurrent = pMaxCurrent;
                maxCurrentLabel.Text = StringHelper.Format("{0}: {1} mA", Strings2.Common_Max, pMaxCurrent);

                if (maxCurrentLabel.ForeColor == Color.Red)
                    maxCurrentLabel.Visibility = ElementVisibility.Visible;
            }

            // With pUpdateSwitch left true, the progress bar is recalculated from baseSwitchCount
            // after the readings are shown.
            if (pUpdateSwitch)
                UpdateProgressBar();
        }

        /// <summary>
        /// Updates the speed-check readings, then the tool voltage and temperature in the left and
        /// right status labels.
        /// </summary>
        private void ShowReadingsWithTiming(Int16 pMainVoltSwitch, Int16 pMainCurrSwitch, Int16 pMaxCurrent, Double pMainVolt, Double pMainTemp, bool pUpdateSwitch = true)
        {
            ShowReadings(pMainVoltSwitch, pMainCurrSwitch, pMaxCurrent, pUpdateSwitch);
            ShowVoltage(pMainVolt);
            ShowTemperature(pMainTemp);
        }

        private void RefreshStateText()
        {
            statusLabel.Text = GetStateLabel(CurrentFormState);
        }

        /// <summary>
        /// Progress is the passing-switch count as a percentage of the tools to arm, truncated. For
        /// example, 3 of 4 gives 75.
        /// </summary>
        private void UpdateProgressBar()
        {
            int percent;

            try
            {
                percent = (int)((decimal)baseSwitchCount / (decimal)availableToolCount * 100);
            }
            catch
            {
                // With no tools (availableToolCount 0), the decimal division throws, and the bar
                // is treated as full.
                percent = 100;
            }

            // A result outside 0..100, such as more passes than tools, is shown as an unknown
            // value spanning the whole bar rather than as a number.
            if (percent < 0 || percent > 100)
            {
                progressBar.Value1 = 0;
                progressBar.Value2 = 100;
                progressBar.Text = "% " + Strings2.Create_Unknown;
            }
            else
            {
                progressBar.Value1 = percent;
            }
        }
        #endregion

        #region Arm Timer
        private void StartArmTimer()
        {
            // The countdown budget is held in milliseconds in armTimeLeftMs, and an extended setting
            // selects the session timeout.
            armTimeLeftMs = AppSettings.IsArmTimerExtended ? ExtendedArmTimeMs : ArmTimeMs;

            timeLabel.Visibility = ElementVisibility.Visible;
            rightSeparator.Visibility = ElementVisibility.Visible;

            // The label is filled before the timer starts, so the full budget is visible before
            // the first tick.
            UpdateTimeLeftLabel();
            armTimer.Start();
        }

        /// <summary>
        /// Hides the countdown and its separator along with stopping the timer, so no stale time
        /// stays on screen.
        /// </summary>
        private void StopArmTimer()
        {
            armTimer.Stop();
            timeLabel.Visibility = ElementVisibility.Hidden;
            rightSeparator.Visibility = ElementVisibility.Hidden;
        }

        /// <summary>
        /// Returns true once the budget is used up, which can happen below zero. For example, with
        /// a 500 ms interval a 1200 ms budget goes 700, 200, then -300, and times out on the third
        /// tick.
        /// </summary>
        private bool TickArmTimer()
        {
            // Each tick subtracts the timer interval, so the countdown resolution equals
            // armTimer.Interval.
            armTimeLeftMs -= armTimer.Interval;
            UpdateTimeLeftLabel();
            return armTimeLeftMs <= 0;
        }

        private void UpdateTimeLeftLabel()
        {
            // Show it in seconds
            int seconds = armTimeLeftMs / 1000;

            // The seconds are split for display. Example: 125000 ms gives seconds = 125, so 2 min 5 sec;
            // below one minute only the seconds are shown.
            int sec = seconds % 60;
            int min = seconds / 60;

            string strTimeLeft = "";
            if (min > 0)
                strTimeLeft = StringHelper.Format("{0} {1} ", min, Strings2.MinutesAbbr);

            strTimeLeft += StringHelper.Format("{0} {1}", sec, Strings2.Sec);

            timeLabel.Text = StringHelper.Format("{0} {1}", Strings2.GunControl_TimeLeft, strTimeLeft);
        }

        /// <summary>
        /// When the countdown expires, the form aborts through the same handler as the abort
        /// button.
        /// </summary>
        private void OnArmTimerTick(object sender, EventArgs e)
        {
            if (TickArmTimer())
            {
                Logger.WriteOperator("Arm timer timed out.");
                OnAbortClicked(this, new EventArgs());
            }
        }
        #endregion

    }
}
