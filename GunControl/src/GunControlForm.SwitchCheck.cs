/*
 * Turns the replies of a running switch check into tool-string node states, readings and a final
 * result, always on the form's own thread. The reply handlers share four pieces of state:
 * baseSwitchCount (how many nodes have been counted), allPassed (cleared by the first failure),
 * errorLog (the collected messages) and checkPhase. HandlePsEnd closes the check by running
 * UpdateFormState, ReportSwitchCheck and FinishSwitchCheck in that order. The order matters
 * because the report reads the form state that UpdateFormState sets, and FinishSwitchCheck acts on
 * the recheckLater flag the report returns.
 */
using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI;
using Talvevex.Communication;
using Talvevex.GenericHIDUSB;
using Telerik.WinControls;
using Talvevex.CFSoftware;
using static GunControl.Strings2;
using System.Diagnostics;

namespace GunControl
{
    public partial class GunControlForm : RadForm
    {
        #region Event Handlers
        #region Switch Event Handlers
        /// <summary>
        /// Handles one passing or failing switch reply. A passing reply marks the node at the
        /// current count as checked out and then moves the count on. For example, the first passing
        /// reply marks node 0 and leaves baseSwitchCount at 1.
        /// </summary>
        private void HandleSwitchAndPs(object sender, SwitchAndPSEventArgs e)
        {
            try
            {
                // Device events arrive off the UI thread; switchCheckButton is only used to test for
                // that, and the handler re-enters itself on the form's thread through Invoke.
                if (switchCheckButton.InvokeRequired)
                {
                    EventHandler<SwitchAndPSEventArgs> d = new EventHandler<SwitchAndPSEventArgs>(HandleSwitchAndPs);
                    this.Invoke(d, new object[] { d, e });
                }
                else
                {
                    if (!string.IsNullOrEmpty(e.Error))
                    {
                        // Errors are appended with a leading space, so messages from several
                        // replies collect into one errorLog for the final report.
                        errorLog += " " + e.Error;
                        // An ID mismatch moves a pending check to Complete. That later makes
                        // FinishSwitchCheck schedule a recheck after pollDelay, and makes
                        // ShowFailureResult skip its error dialogs.
                        if (SwitchCheck.IsSwitchIdMismatch(e.Error))
                        {
                            if (checkPhase == CheckPhase.Pending) checkPhase = CheckPhase.Complete;
                        }
                    }

                    if (allPassed)
                    {
                        // One failed reply clears allPassed, and every later handler then
                        // skips its counting, so the walk down the string stops at the first
                        // failure.
                        allPassed = e.Passed;

                        if (e.Passed)
                        {
                            SetToolState(baseSwitchCount, ToolState.CheckedOut, true);
                            baseSwitchCount++;
                            ShowReadings(e.Voltage, e.CurrentNow, e.CurrentMax, true);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Does the same counting as HandleSwitchAndPs, but its readings also carry the safety-sub
        /// voltage and temperature, which go to ShowReadingsWithTiming.
        /// </summary>
        private void HandleAllSwitches(object sender, AllSwitchesEventArgs e)
        {
            try
            {
                if (switchCheckButton.InvokeRequired)
                {
                    EventHandler<AllSwitchesEventArgs> d = new EventHandler<AllSwitchesEventArgs>(HandleAllSwitches);
                    this.Invoke(d, new object[] { d, e });
                }
                else
                {
                    if (!string.IsNullOrEmpty(e.Error))
                    {
                        errorLog += " " + e.Error;
                        if (SwitchCheck.IsSwitchIdMismatch(e.Error))
                        {
                            if (checkPhase == CheckPhase.Pending) checkPhase = CheckPhase.Complete;
                        }
                    }

                    if (allPassed)
                    {
                        allPassed = e.Passed;

                        if (e.Passed)
                        {
                            SetToolState(baseSwitchCount, ToolState.CheckedOut, true);
                            baseSwitchCount++;
                            ShowReadingsWithTiming(e.Voltage, e.CurrentNow, e.CurrentMax, e.SafetySubVoltage, e.SafetySubTemperature, true);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows the deto result against baseSwitchCount - 1, the node that the last passing reply
        /// counted. This handler never changes allPassed or the count.
        /// </summary>
        private void HandleQueryDeto(object sender, QueryDetoEventArgs e)
        {
            try
            {
                if (switchCheckButton.InvokeRequired)
                {
                    EventHandler<QueryDetoEventArgs> d = new EventHandler<QueryDetoEventArgs>(HandleQueryDeto);
                    this.Invoke(d, new object[] { d, e });
                }
                else
                {
                    toolStringControl.SetDetoResult((baseSwitchCount - 1), e.SequencePassed, e.DetoValue, e.ErrorMessage, e.DetoText, e.SwitchVoltage);
                    // The switch voltage is displayed only when the sequence passed.
                    if (e.SequencePassed) ShowVoltage(e.SwitchVoltage);
                }
            }
            catch { }
        }

        /// <summary>
        /// Handles the end of a sequence. This handler does not move the count.
        /// </summary>
        private void HandleSequenceEnd(object sender, SequenceEventArgs e)
        {
            try
            {
                if (switchCheckButton.InvokeRequired)
                {
                    EventHandler<SequenceEventArgs> d = new EventHandler<SequenceEventArgs>(HandleSequenceEnd);
                    this.Invoke(d, new object[] { d, e });
                }
                else
                {
                    if (!string.IsNullOrEmpty(e.Error)) errorLog += " " + e.Error;

                    // As with a reading, the sequence result can only clear allPassed, so a
                    // failure seen earlier stays in force.
                    if (allPassed) allPassed = e.Passed;
                    // A passing end marks the last counted node as hibernated, as the skip does.
                    if (allPassed) SetToolState(baseSwitchCount - 1, ToolState.StartCodeCheck, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// Updates the readings on every event, even after a failure, because ShowReadings runs
        /// outside the allPassed test.
        /// </summary>
        private void HandlePsReading(object sender, PSEventArgs e)
        {
            try
            {
                if (switchCheckButton.InvokeRequired)
                {
                    EventHandler<PSEventArgs> d = new EventHandler<PSEventArgs>(HandlePsReading);
                    this.Invoke(d, new object[] { d, e });
                }
                else
                {
                    if (!string.IsNullOrEmpty(e.Error)) errorLog += " " + e.Error;
                    // A reading can only clear allPassed, never set it, so a failure seen
                    // earlier stays in force.
                    if (allPassed) allPassed = e.Passed;

                    ShowReadings(e.Voltage, e.CurrentNow, e.CurrentMax, true);
                }
            }
            catch { }
        }

        /// <summary>
        /// A query reply that passes means the string ended where expected. A failing reply means a
        /// unit answered past the counted nodes, and the code classifies that unit by the node
        /// found at baseSwitchCount.
        /// </summary>
        private void HandleQueryResponse(object sender, QueryEventArgs e)
        {
            try
            {
                if (switchCheckButton.InvokeRequired)
                {
                    EventHandler<QueryEventArgs> d = new EventHandler<QueryEventArgs>(HandleQueryResponse);
                    this.Invoke(d, new object[] { d, e });
                }
                else
                {
                    if (!string.IsNullOrEmpty(e.Error)) errorLog += " " + e.Error;

                    if (allPassed)
                    {
                        allPassed = e.Passed;
                        if (allPassed)
                        {
                            Logger.WriteOperator("Correct end of tool string detected.");
                        }
                        else
                        {
                            // If the count is still inside the string, the reply belongs to the
                            // first node not yet counted. Otherwise there is no node for it, and
                            // the message is ExtraSwitchFound.
                            if (baseSwitchCount < ActiveString.Count)
                            {
                                ToolNode toolNode = ActiveString[baseSwitchCount];

                                if (ToolString.IsPlug(toolNode))
                                {
                                    AppendPlugMessage(toolNode, e.DetoValue);
                                }
                                else if (ToolString.IsFireable(toolNode))
                                {
                                    if (toolNode.IsSkipped)
                                    {
                                        // Plain assignment replaces whatever the earlier replies
                                        // appended, so only the classified message is left in
                                        // errorLog.
                                        errorLog = GunControl_SkippedSwitchFound;
                                    }
                                    else
                                    {
                                        errorLog = GunControl_PotentialGunMisfire;

                                        // Only the misfire case ends the check phase. The plug and
                                        // skipped-switch cases leave the phase as it is.
                                        if (checkPhase == CheckPhase.Pending) checkPhase = CheckPhase.Complete;
                                    }
                                }
                                else
                                {
                                    errorLog = GunControl_SkippedSwitchFound;
                                }

                                // The node is disabled, and its status cleared, unless the phase
                                // is Complete. A misfire that moved Pending to Complete therefore
                                // keeps its node state, while a misfire during Measuring still
                                // disables the node.
                                if (checkPhase != CheckPhase.Complete)
                                {
                                    toolNode.Status = string.Empty;
                                    SetToolState(baseSwitchCount, ToolState.Disabled, true);
                                }

                                Logger.ShowOperator("Switch " + e.UnitId.SwitchIdToString() + " - " + errorLog);
                            }
                            else
                            {
                                errorLog = GunControl_ExtraSwitchFound;
                            }

                            // The failing node is counted as well, so ShowFailureResult finds it
                            // at baseSwitchCount - 1.
                            baseSwitchCount++;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds the plug message into errorLog, starting from scratch rather than appending.
        /// ShowFailureResult later recognises a plug failure by searching errorLog for
        /// GunControl_PlugSwitchFound, so the message must start with that text.
        /// </summary>
        private void AppendPlugMessage(ToolNode toolNode, short deto)
        {
            errorLog = GunControl_PlugSwitchFound.AppendNewLines(2);

            if (ToolString.IsPlugRecon(toolNode))
            {
                StopOnTheFlyMode();

                PlugV3PowerSetReconNode v3 = toolNode as PlugV3PowerSetReconNode;

                // && binds tighter than ||, so this reads as (v3 fired) or (the V3b node fired).
                // Either one sets the string-wide misfire flag, which stays set for the messages
                // that follow.
                if (v3 != null && v3.IsFired || (toolNode as PlugV3bPowerSetReconNode) != null && (toolNode as PlugV3bPowerSetReconNode).IsFired)
                {
                    ActiveString.IsReconMisfireDetected = true;
                }

                errorLog += "{0}: {1} {2}. ".Format(Talvevex.CFSoftware.Strings.Deto, deto, Talvevex.CFSoftware.Strings.Ohms);

                // The bounds are inclusive. A deto of 4 takes the outside-limits message, while 5
                // up to MaxReconOhms takes the in-range guidance.
                if (deto >= 5 && deto <= MaxReconOhms)
                {
                    // When a misfire was detected, the in-range message adds a fire-again line and
                    // uses the after-misfire shooting guide.
                    errorLog += "{0} {1}\n{2}\n{3}".Format(ActiveString.IsReconMisfireDetected ?
                            GunControl_FireReconAgain : string.Empty,
                            GunControl_ToFirePlugIssueSwitchCheckThenArm,
                            GunControl_BelowAreGuidelinesToFireRecon,
                            ActiveString.IsReconMisfireDetected ? GunPlot_ReconManualShootingAfterMisfire : GunPlot_ReconManualShooting);
                }
                else
                {
                    errorLog += "{0} {1}\n{2}\n{3}".Format(GunControl_ReconDetoIsOutsideLimits,
                            GunControl_IfYouDecideToFirePlugIssueSwitchCheckThenArm,
                            GunControl_BelowAreGuidelinesToFireRecon,
                            ActiveString.IsReconMisfireDetected ? GunPlot_ReconManualShootingAfterMisfire : GunPlot_ReconManualShooting);
                }
            }
            // Non Recon Plug message.
            else
            {
                // A non-recon plug gets two numbered options. The second option depends on whether
                // on-the-fly mode is enabled.
                errorLog += "1) {0}\n\n2) {1}".Format(GunControl_IfPlugSetSkipSwitchToArmNextSwitchOr,
                        Program.IsOnTheFlyEnabled ? GunControl_ToFirePlugClickStart :
                                GunControl_ToFirePlugIssueSwitchCheckThenArm);
            }
        }

        /// <summary>
        /// Closes the check once the final supply reading arrives. Its readings are shown with
        /// false, unlike the in-progress handlers, which pass true.
        /// </summary>
        private void HandlePsEnd(object sender, PSEventArgs e)
        {
            try
            {
                if (switchCheckButton.InvokeRequired)
                {
                    EventHandler<PSEventArgs> d = new EventHandler<PSEventArgs>(HandlePsEnd);
                    this.Invoke(d, new object[] { d, e });
                }
                else
                {
                    ShowReadings(e.Voltage, e.CurrentNow, e.CurrentMax, false);

                    // Update state of controls.
                    this.toolStringControl.PowerOn = e.Voltage > 10;

                    if (!string.IsNullOrEmpty(e.Error)) errorLog += " " + e.Error;
                    // The check counts as successful only if nothing failed and the counted nodes
                    // match availableToolCount. Then every counted node is enabled and the string
                    // is saved.
                    if (allPassed && (availableToolCount == baseSwitchCount))
                    {
                        activeSwitchCount = baseSwitchCount;
                        for (int i = 0; i < activeSwitchCount; i++)
                        {
                            SetToolState(i, ToolState.Enabled, false);
                        }

                        Logger.ShowOperator("{0} {1}".Format(Verify_SwitchesFound, baseSwitchCount));

                        ActiveString.Save();
                    }

                    ResetProgress();
                    UpdateFormState();

                    bool recheckLater;
                    // recheckLater is set only by the recon-plug failure path inside
                    // ReportSwitchCheck.
                    ReportSwitchCheck(out recheckLater);

                    Program.DataDisplay.LogMessage("End of Switch Check");

                    // Control the state of the form. The safety light and on the fly controls.
                    FinishSwitchCheck(recheckLater);
                }
            }
            catch { }
        }
        #endregion
        #endregion

        #region End of Test
        /// <summary>
        /// Uses the same success test as HandlePsEnd. On success the form moves to Option3. On
        /// failure it moves to Option2, unless it is in Option6, where it aborts through
        /// ControlFire and stays in Option6.
        /// </summary>
        private void UpdateFormState()
        {
            if (allPassed && baseSwitchCount == availableToolCount)
            {
                CurrentFormState = FormState.Option3;

                toolStringControl.RefreshAllNodes();

                // No switches were found thus close out.
                if (activeSwitchCount == 0)
                {
                    this.abortButton.Enabled = false;

                    // Cannot arm the charger since there were no switches found.
                    ConfigureArmControl(false, false);

                    ConfigureFireControl(false, false);

                    armGroupBox.Enabled = false;
                }
            }
            else
            {
                if (CurrentFormState == FormState.Option6)
                {
                    Program.ControlFire.Abort(new EventHandler<PSEventArgs>(OnAbortCompleted));
                }
                else
                {
                    CurrentFormState = FormState.Option2;
                }
            }
        }

        /// <summary>
        /// Delta currents are updated only during a Measuring phase. When the form is left in
        /// Option6, which happens only on the failure path that aborts, the report and dialogs are
        /// skipped.
        /// </summary>
        private void ReportSwitchCheck(out bool recheckLater)
        {
            recheckLater = false;
            if (checkPhase == CheckPhase.Measuring) ActiveString.UpdateDeltaCurrents();
            if (!(CurrentFormState == FormState.Option6))
            {
                if (CurrentFormState == FormState.Option3)
                {
                    ShowValidResult();
                }
                else
                {
                    ShowFailureResult(out recheckLater);
                };

                // Inform operation of sequence complete and whether form state changed or not.
                Logger.ShowOperator(errorLog);
                // The final line is chosen from the form state: Option3 reports a valid string,
                // and any other state reports an invalid end.
                Logger.ShowOperator(CurrentFormState == FormState.Option3 ?
                                GunControl_ValidToolString : GunControl_InvalidEndOfString);
            }
        }

        /// <summary>
        /// Overcurrent is judged by searching errorLog, and only during a Measuring phase. If it is
        /// found, the max-current label turns red and the switch settings are checked against
        /// maxCurrent; if not, the user is asked about temporary settings.
        /// </summary>
        private void ShowValidResult()
        {
            if (checkPhase == CheckPhase.Measuring)
            {
                if (SwitchCheck.IsOvercurrentDetected(errorLog))
                {
                    maxCurrentLabel.ForeColor = Color.Red;
                    maxCurrentLabel.Visibility = ElementVisibility.Visible;

                    SwitchCheck.CheckSwitchSettings(maxCurrent);
                }
                else
                {
                    SwitchCheck.PromptToUseTemporarySettings();
                }
            }

            // A valid string with no switches still gets an info dialog. That dialog combines the
            // valid result, the collected errors and the no-switches note.
            if (activeSwitchCount == 0) Dialog.ShowInfo(string.Format("{0}\n\n{1}\n\n{2}", GunControl_ValidToolString, errorLog, GunControl_NoSwitchesFound));
        }

        /// <summary>
        /// Plug failures are found from the message text. A recon plug gets a modal dialog and a
        /// delayed recheck, while any other plug gets an info dialog plus a tooltip on the failing
        /// node.
        /// </summary>
        private void ShowFailureResult(out bool recheckLater)
        {
            recheckLater = false;

            if (errorLog.Contains(GunControl_PlugSwitchFound))
            {
                if (ToolString.IsPlugRecon(ActiveString[baseSwitchCount - 1]))
                {
                    var timer = new Stopwatch();
                    // The stopwatch keeps running through the modal dialog, so the time the
                    // operator spends there counts against the recheck delay.
                    timer.Start();

                    MessageDialog.ShowMessage(Talvevex.Communication.Strings.Common_Error, errorLog, true, Color.Red, Plot_CheckReconPlug);
                    // The time spent in the modal dialog is passed to ComputeRemainingDelay, which
                    // sets the recheck timer interval.
                    recheckTimer.Interval = ComputeRemainingDelay(timer);

                    // A recon plug sets recheckLater, so FinishSwitchCheck runs StartRecheckTimer() and
                    // no poll timer is started.
                    recheckLater = true;
                }
                else
                {
                    toolStringControl.AppendToolTip(baseSwitchCount - 1, errorLog);
                    Dialog.ShowInfo(errorLog);
                }
            }
            else
            {
                // A Complete phase skips the error dialogs. Either way, ApplyOnTheFly runs for
                // every failure that is not a plug.
                if (checkPhase != CheckPhase.Complete)
                {
                    if (checkPhase == CheckPhase.Measuring && SwitchCheck.IsOvercurrentDetected(errorLog))
                    {
                        maxCurrentLabel.ForeColor = Color.Red;
                        maxCurrentLabel.Visibility = ElementVisibility.Visible;
                        SwitchCheck.ShowSwitchCheckDialog(maxCurrent, errorLog, SwitchCheck.DefaultCurrentLimit);
                    }
                    else
                    {
                        ErrorForm.ShowErrorDialog(Error_SwitchCheckError, errorLog, "", maxCurrent);
                    }
                }

                ApplyOnTheFly();
            }
        }
        #endregion // End of Test

        #region Switch Check Form State
        /// <summary>
        /// Of the outcomes, only a phase that is not Complete is reset to Pending. A Complete phase
        /// stays Complete while its recheck timer runs.
        /// </summary>
        private void FinishSwitchCheck(bool recheckLater)
        {
            // A completed check runs again after the poll delay held in pollDelay; otherwise
            // the phase goes back to pending for the next check.
            if (checkPhase == CheckPhase.Complete)
            {
                StartRecheckTimer(pollDelay);
            }
            else
            {
                checkPhase = CheckPhase.Pending;
                if (recheckLater)
                {
                    StartRecheckTimer();
                }
                else
                {
                    // The poll timer starts only with on-the-fly enabled, a valid Option3 result,
                    // and depth applying to the last active switch at index activeSwitchCount - 1.
                    if (Program.IsOnTheFlyEnabled && CurrentFormState == FormState.Option3)
                    {
                        if (ActiveString.IsDepthApplicable(activeSwitchCount - 1))
                        {
                            StartPollTimer();
                        }
                    }
                }
            }
        }
        #endregion
    }
}
