/*
 * Runs the Arm and Skip operations on the active tool string. The click handlers reset the shared
 * counters, flags and error log, put the form into Option0 and pass the tool count and a set of
 * result callbacks to Program.ControlFire. Each callback moves itself onto the UI thread and then
 * works on the same fields: allPassed, baseSwitchCount, errorLog and isSwitchIdMismatch. Once
 * allPassed turns false, later callbacks do no further work. The arm completion checks the switch
 * count and the reporting switch Id, then picks the final form state or aborts.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Talvevex.Communication;
using Talvevex.CFSoftware;
using System.Diagnostics;
using Telerik.WinControls;
using Telerik.WinControls.Data;
using Telerik.WinControls.UI.Localization;
using System.IO.Ports;

namespace GunControl
{
    public partial class GunControlForm : RadForm
    {
        #region Methods (9) 

        // Private Methods (9) 

        private void OnArmClicked(object sender, EventArgs e)
        {
            // Any exception thrown in the handler is caught and discarded, so a failing click
            // returns without a message.
            try
            {
                // activeSwitchCount is the number of tools up to and including the selected one,
                // so zero means no tool is selected and the click does nothing. With 3, the tool
                // examined is ActiveString[2].
                if (this.activeSwitchCount > 0)
                {
                    Logger.ShowOperator("");
                    Logger.WriteOperator("Gun Control > Arm");

                    // Stop depth is turned off for the duration of the arm. OnArmCompleted turns
                    // it back on only after a release tool has armed with a matching switch Id.
                    if (AppSettings.IsWarriorStopDepthEnabled)
                        Program.DataDisplay.SetStopDepthEnabled(false);

                    ToolNode tool = ActiveString[this.activeSwitchCount - 1];

                    // Safety tools are refused outright: the form goes to Option2, an error is
                    // shown and no command is sent.
                    if (ToolString.IsSafety(tool))
                    {
                        this.CurrentFormState = FormState.Option2;
                        Dialog.ShowError(StringHelper.Format("{0} {1} '{2}'.", Strings2.GunControl_ToolCannotBeArmed, tool.ToString(), tool.Name));
                    }
                    else
                    {
                        // r starts as Yes, so only release tools need an operator confirmation.
                        // Every other tool arms straight away, and a No answer leaves the form
                        // unchanged.
                        DialogResult r = DialogResult.Yes;

                        if (ToolString.IsRelease(tool))
                        {
                            string dialogText = StringHelper.Format("{0} {1} '{2}'.\n\n{3}", Strings2.GunControl_YouAreAboutToArmThisTool, tool.ToString(), tool.Name, Strings2.GunControl_DoYouWantToProceed);
                            Logger.WriteOperator(dialogText);
                            r = Dialog.AskYesNo(dialogText);
                            Logger.WriteOperator(r.ToString());
                        }

                        if (r == DialogResult.Yes)
                        {
                            Program.DataDisplay.LogMessage("Arm - Start");

                            // Every shared field is reset before the command starts, because the
                            // callbacks read it. allPassed must be true for the first result to be
                            // processed, and baseSwitchCount counts the reported switches from
                            // zero. availableToolCount fixes the count that OnArmCompleted
                            // expects.
                            this.allPassed = true;
                            this.isSwitchIdMismatch = false;
                            this.availableToolCount = this.activeSwitchCount;
                            this.baseSwitchCount = 0;
                            this.armedSwitchId = "";
                            this.armedStateId = 0;
                            this.errorLog = "";

                            this.CurrentFormState = FormState.Option0;
                            RefreshAll();
                            SetSpeedCheckVisibility(false);
                            this.toolStringControl.RebuildTree();
                            ResetAllTools();

                            // Motorized release tools use ArmERT with zeroed current and voltage
                            // readings and three callbacks. All other tools use Arm, which also
                            // receives DisableReleaseButton.
                            if (tool is MotorizedReleaseToolNode)
                            {
                                this.currentNow = this.currentMax = this.armedVoltage = 0;
                                Program.ControlFire.ArmERT(this.availableToolCount, this.OnArmPsResult, this.OnArmSwitchResult, this.OnArmCompleted);
                            }
                            else
                                Program.ControlFire.Arm(this.availableToolCount, this.OnArmPsResult, this.OnArmSwitchResult, this.OnArmCompleted, this.DisableReleaseButton);
                        }
                    }
                }
            }
            catch { }
        }

        private void OnArmPsResult(object sender, PSEventArgs e)
        {
            // When called off the UI thread, the handler re-invokes itself through Invoke, which
            // waits until the UI thread has run it. The delegate object itself is passed as the
            // sender argument.
            if (this.armButton.InvokeRequired)
            {
                EventHandler<PSEventArgs> d = new EventHandler<PSEventArgs>(OnArmPsResult);
                this.Invoke(d, new object[] { d, e });
            }
            else
            {
                // Power supply result for arm. A failed check clears allPassed, so the later
                // switch and completion callbacks skip their work and OnArmCompleted reports the
                // collected error.
                this.allPassed = e.Passed;
                // A passing power supply check marks the tool string as powered. A failing one
                // starts errorLog with its error text.
                if (this.allPassed)
                {
                    this.toolStringControl.PowerOn = true;
                }
                else
                {
                    this.errorLog = e.Error;
                    Logger.ShowOperator(this.errorLog);
                }
            }
        }

        private void OnArmSwitchResult(object sender, SwitchAndPSEventArgs e)
        {
            if (this.armButton.InvokeRequired)
            {
                EventHandler<SwitchAndPSEventArgs> d = new EventHandler<SwitchAndPSEventArgs>(OnArmSwitchResult);
                this.Invoke(d, new object[] { d, e });
            }
            else
            {
                // Once any earlier step has failed, results are ignored, so errorLog keeps the
                // messages gathered up to that point.
                if (this.allPassed)
                {
                    this.allPassed = e.Passed;
                    if (this.allPassed)
                    {
                        // baseSwitchCount is also the index of the next tool in ActiveString. With
                        // 0, tool 0 is set to StartCodeCheck, the count becomes 1 and the progress
                        // bar is updated.
                        SetToolState(this.baseSwitchCount, ToolState.StartCodeCheck, true);
                        this.baseSwitchCount++;
                        UpdateProgressBar();
                    }
                    else
                        this.errorLog = this.errorLog + " " + e.Error;
                }
            }
        }

        private void OnArmCompleted(object sender, ArmEventArgs e)
        {
            try
            {
                if (this.armButton.InvokeRequired)
                {
                    EventHandler<ArmEventArgs> d = new EventHandler<ArmEventArgs>(OnArmCompleted);
                    this.Invoke(d, new object[] { d, e });
                }
                else
                {
                    // Completion is only evaluated when the power supply and all switch results
                    // passed. Otherwise its error is not appended and the failure path below runs.
                    if (this.allPassed)
                    {
                        this.allPassed = e.Passed;
                        if (e.Passed)
                        {
                            // The completion counts as the last switch. Arming is accepted only
                            // when the count then equals the number of tools requested. With 3
                            // tools, two switch results plus this one give 3. A short count fails
                            // the arm, as not every switch above the tool was hibernated.
                            this.baseSwitchCount++;
                            this.allPassed = this.availableToolCount == this.baseSwitchCount;
                            if (!this.allPassed)
                                this.errorLog = this.errorLog + " " + StringHelper.Format("{0} {1}. {2} {3}.", Strings2.Verify_StringCountMismatchExpectedSwitches, this.availableToolCount, Strings2.Verify_SwitchesFound, this.baseSwitchCount);
                            // The Id check runs only when the count matched and no mismatch has
                            // already been flagged.
                            if (this.availableToolCount == this.baseSwitchCount && !this.isSwitchIdMismatch)
                            {
                                // This is the last tool requested, which is the tool that was
                                // clicked, since availableToolCount was copied from
                                // activeSwitchCount. With 3 tools, the index is 2.
                                int index = this.baseSwitchCount - 1;
                                // The reported unit Id is turned into the same string form as
                                // ToolNode.Id, so the two can be compared directly.
                                string switchId = StringHelper.SwitchIdToString(e.UnitId);
                                // The reporting unit must match the chosen tool's Id. On a
                                // mismatch isSwitchIdMismatch is set, which keeps the form from
                                // entering a ready state below.
                                if (switchId == ActiveString[index].Id)
                                {
                                    // armedSwitchId and armedStateId are set only here, after a
                                    // successful Id match. Each arm attempt starts them as empty
                                    // and 0.
                                    this.armedSwitchId = switchId;
                                    this.armedStateId = e.StateId;

                                    // The armed tool is marked Ready. The switches below it keep
                                    // the StartCodeCheck state set during the switch results.
                                    SetToolState(index, ToolState.Ready, true);

                                    ToolNode tool = ActiveString[index];
                                    if (ToolString.IsRelease(tool))
                                    {
                                        this.currentNow = e.CurrentNow;
                                        this.currentMax = e.CurrentMax;
                                        // armedVoltage receives the voltage reading here, and it is
                                        // zeroed together with the current values before ArmERT.
                                        this.armedVoltage = e.Voltage;
                                        if (AppSettings.IsWarriorStopDepthEnabled)
                                            Program.DataDisplay.SetStopDepthEnabled(true);
                                    }
                                    // The arm timer starts only after a matched arm, for any tool
                                    // type, not just release tools.
                                    StartArmTimer();
                                }
                                else
                                {
                                    this.isSwitchIdMismatch = true;
                                    Logger.ShowOperator(StringHelper.Format("Switch {0}. {1}", switchId, Strings2.GunControl_SwitchIdMismatch));
                                }
                            }
                        }
                        else
                            this.errorLog = this.errorLog + " " + e.Error;
                    }

                    // Progress is reset on every outcome, whether passed, failed or mismatched.
                    ResetProgress();

                    // The final state depends on the type of the armed tool: Option9 for a release
                    // tool, Option5 for a plug and Option4 for anything else. A mismatch with
                    // allPassed still true goes to Option2, without the error dialog or abort
                    // below, since the mismatch message was already shown.
                    if (this.allPassed && !this.isSwitchIdMismatch)
                    {
                        //If we have armed all of the tools
                        ToolNode tool = ActiveString[this.availableToolCount - 1];
                        if (ToolString.IsRelease(tool))
                            this.CurrentFormState = FormState.Option9;
                        else if(ToolString.IsPlug(tool))
                            this.CurrentFormState = FormState.Option5;
                        else
                            this.CurrentFormState = FormState.Option4;

                        this.toolStringControl.RefreshAllNodes();
                    }
                    else if (this.CurrentFormState == FormState.Option6)
                        Program.ControlFire.Abort(this.OnAbortCompleted);
                    else
                    {
                        this.CurrentFormState = FormState.Option2;
                    }

                    // Any other failure shows the collected errorLog in the operator log and in a
                    // dialog, calls ApplyOnTheFly and then aborts. By this point the form state
                    // has already been set to Option2.
                    if (!this.allPassed && this.CurrentFormState != FormState.Option6)
                    {
                        Logger.ShowOperator(this.errorLog);
                        ErrorForm.ShowErrorDialog(Strings2.Error_ArmError, this.errorLog, "", 0);
                        ApplyOnTheFly();
                        Program.ControlFire.Abort(this.OnAbortCompleted);
                    }

                    Program.DataDisplay.LogMessage("End of Arm");
                }
            }
            catch { }
        }

        private void OnSkipClicked(object sender, EventArgs e)
        {
            try
            {
                // Skip follows the same reset-then-command pattern as arm. It does not check the
                // selected tool type and does not ask for confirmation.
                Program.DataDisplay.LogMessage("Skip - Start");

                Logger.ShowOperator("");
                Logger.WriteOperator("Gun Control > Skip");
                // The operator log is trimmed here, which the arm path does not do.
                TrimLog();

                if (AppSettings.IsWarriorStopDepthEnabled)
                    Program.DataDisplay.SetStopDepthEnabled(false);

                this.errorLog = "";
                this.baseSwitchCount = 0;
                // allPassed is set before Skip starts, so the first result callbacks are
                // processed. activeSwitchCount is cleared so a new tool has to be selected after
                // the skip.
                this.allPassed = true;
                this.isSwitchIdMismatch = false;
                // The tool count is copied before activeSwitchCount is cleared, so the skip still
                // covers every tool up to the selected one.
                this.availableToolCount = this.activeSwitchCount;
                this.activeSwitchCount = 0;

                this.CurrentFormState = FormState.Option0;
                RefreshAll();
                // Speed-check visibility is recomputed here, whereas arm always hides it.
                UpdateSpeedCheckVisibility();
                this.toolStringControl.RebuildTree();
                ResetAllTools();
                   
                // The count and the result handlers are passed together. The switch and
                // all-switches handlers each advance baseSwitchCount by one, and the sequence
                // handler reads it.
                Program.ControlFire.Skip(this.availableToolCount, 
                                                this.OnSkipPsResult, 
                                                this.OnSkipSwitchResult, 
                                                this.OnSkipAllSwitchesResult, 
                                                this.HandleQueryDeto,
                                                this.OnSkipSequenceResult,
                                                this.HandlePsReading, 
                                                this.OnVoltageReported, 
                                                this.DisableReleaseButton);
            }
            catch { }
        }

        private void OnSkipPsResult(object sender, PSEventArgs e)
        {
            // The skip handlers test switchCheckButton rather than armButton for cross-thread
            // calls. Either control belongs to this form, so both marshal to the same UI thread.
            if (this.switchCheckButton.InvokeRequired)
            {
                EventHandler<PSEventArgs> d = new EventHandler<PSEventArgs>(OnSkipPsResult);
                this.Invoke(d, new object[] { d, e });
            }
            else
            {
                // A passing check shows the live readings and resets the max-current label to a
                // bare unit. A failure in Option6 leaves errorLog untouched.
                this.allPassed = e.Passed;
                if (this.allPassed)
                {
                    this.toolStringControl.PowerOn = true;
                    ShowReadings(e.Voltage, e.CurrentNow, e.CurrentMax, true);
                    this.maxCurrentLabel.Text = Strings2.Common_Max + ": mA";
                }
                else
                {
                    // In Option6, failures are not logged, so no error text is collected for that
                    // state.
                    if (this.CurrentFormState != FormState.Option6)
                    {
                        this.errorLog = e.Error;
                        Logger.ShowOperator(this.errorLog);
                    }
                }
            }
        }

        private void OnSkipSwitchResult(object sender, SwitchAndPSEventArgs e)
        {
            if (this.switchCheckButton.InvokeRequired)
            {
                EventHandler<SwitchAndPSEventArgs> d = new EventHandler<SwitchAndPSEventArgs>(OnSkipSwitchResult);
                this.Invoke(d, new object[] { d, e });
            }
            else
            {
                if (this.allPassed)
                {
                    this.allPassed = e.Passed;
                    if (e.Passed)
                    {
                        // A passing switch is marked Skipped, its status text is cleared and the
                        // index moves on, for example from tool 0 to tool 1.
                        SetToolState(this.baseSwitchCount, ToolState.Skipped, true);
                        ActiveString[this.baseSwitchCount].Status = "";
                        this.baseSwitchCount++;
                        ShowReadings(e.Voltage, e.CurrentNow, e.CurrentMax, true);
                    }
                    else if (this.CurrentFormState != FormState.Option6)
                    {
                        // When the failing unit is not the expected tool, isSwitchIdMismatch is
                        // set as in the arm path. The index is not advanced, so it still points at
                        // the expected tool.
                        if (StringHelper.SwitchIdToString(e.UnitId) != ActiveString[this.baseSwitchCount].Id)
                            this.isSwitchIdMismatch = true;
                        // Errors are appended to errorLog and the whole accumulated log is shown
                        // again each time.
                        this.errorLog = this.errorLog + " " + e.Error;
                        Logger.ShowOperator(this.errorLog);
                    }
                }
            }
        }

        private void OnSkipAllSwitchesResult(object sender, AllSwitchesEventArgs e)
        {
            if (this.switchCheckButton.InvokeRequired)
            {
                EventHandler<AllSwitchesEventArgs> d = new EventHandler<AllSwitchesEventArgs>(OnSkipAllSwitchesResult);
                this.Invoke(d, new object[] { d, e });
            }
            else
            {
                if (this.allPassed)
                {
                    this.allPassed = e.Passed;
                    if (e.Passed)
                    {
                        // This result counts as one more switch, in the same way as a switch
                        // result. Its readings also include the safety sub voltage and
                        // temperature.
                        SetToolState(this.baseSwitchCount, ToolState.Skipped, true);
                        ActiveString[this.baseSwitchCount].Status = "";
                        this.baseSwitchCount++;

                        ShowReadingsWithTiming(e.Voltage, e.CurrentNow, e.CurrentMax, e.SafetySubVoltage, e.SafetySubTemperature, true);
                    }
                    else if (this.CurrentFormState != FormState.Option6)
                    {
                        this.errorLog = this.errorLog + " " + e.Error;
                        Logger.ShowOperator(this.errorLog);
                    }
                }
            }
        }

        private void OnSkipSequenceResult(object sender, SequenceEventArgs e)
        {
            if (this.switchCheckButton.InvokeRequired)
            {
                EventHandler<SequenceEventArgs> d = new EventHandler<SequenceEventArgs>(OnSkipSequenceResult);
                this.Invoke(d, new object[] { d, e });
            }
            else
            {
                if (this.allPassed)
                {
                    this.allPassed = e.Passed;
                    if (e.Passed)
                    {
                        // The sequence result refers to the last tool counted so far, at
                        // baseSwitchCount minus one. After two skipped switches, tool 1 is moved
                        // from Skipped to StartCodeCheck.
                        SetToolState((this.baseSwitchCount - 1), ToolState.StartCodeCheck, true);
                    }
                    else if (this.CurrentFormState != FormState.Option6)
                    {
                        this.errorLog = this.errorLog + " " + e.Error;
                        Logger.ShowOperator(this.errorLog);
                    }
                }
            }
        }
        #endregion Methods 
    }
}
