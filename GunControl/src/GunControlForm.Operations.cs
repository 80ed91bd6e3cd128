using System;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// The abort, skip, fire and release steps of Gun Control that the other pieces hand to
    /// ControlFire or wire to the buttons.
    /// </summary>
    public partial class GunControlForm : RadForm
    {
        private void OnAbortClicked(object sender, EventArgs e)
        {
            Logger.ShowOperator("");
            Logger.WriteOperator("Gun Control > Abort");
            StopArmTimer();
            otfTimer.Stop();
            CurrentFormState = FormState.Option6;
            Program.ControlFire.Abort(OnAbortCompleted);
        }

        private void OnAbortCompleted(object sender, PSEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler<PSEventArgs>(OnAbortCompleted), sender, e);
                return;
            }
            ShowReadings(e.Voltage, e.CurrentNow, e.CurrentMax, false);
            toolStringControl.PowerOn = false;
            if (!e.Passed) Logger.ShowOperator(e.Error);
            ResetProgress();
            // The checked switches stay valid after an abort, so the string goes back to the
            // checked state when it had any, with its bottom switch the one to arm.
            baseSwitchCount = activeSwitchCount;
            CurrentFormState = activeSwitchCount > 0 ? FormState.Option3 : FormState.Option2;
        }

        /// <summary>
        /// ControlFire calls this when the fire or release may no longer be enabled.
        /// </summary>
        private void DisableReleaseButton(object sender, EventArgs e)
        {
            if (InvokeRequired)
                BeginInvoke(new EventHandler<EventArgs>(DisableReleaseButton), sender, e);
            else
                ConfigureFireControl(false, false);
        }

        /// <summary>
        /// The end of a skip: the skipped switches are saved with the string, which must then be
        /// checked again.
        /// </summary>
        private void OnVoltageReported(object sender, PSEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler<PSEventArgs>(OnVoltageReported), sender, e);
                return;
            }
            ShowReadings(e.Voltage, e.CurrentNow, e.CurrentMax, false);
            toolStringControl.PowerOn = e.Voltage > 10;
            ResetProgress();
            if (CurrentFormState == FormState.Option6)
            {
                Program.ControlFire.Abort(OnAbortCompleted);
            }
            else
            {
                if (allPassed && e.Passed)
                    ActiveString.Save();
                else
                    Logger.ShowOperator(errorLog + " " + e.Error);
                CurrentFormState = FormState.Option2;
                if (Program.IsOnTheFlyEnabled) StartPollTimer();
            }
            Program.DataDisplay.LogMessage("End of Skip");
        }

        /// <summary>
        /// Skips the switch at the 1-based index and all below it.
        /// </summary>
        private void SkipSwitchAndBelow(int index)
        {
            activeSwitchCount = index;
            OnSkipClicked(this, EventArgs.Empty);
        }

        private void StopOnTheFlyMode()
        {
            Program.IsOnTheFlyEnabled = false;
            ToggleOnTheFly();
        }

        /// <summary>
        /// The end of the attach command: the release tool's motor closes the fishing neck while
        /// its plot shows.
        /// </summary>
        private void OnAttachReleaseToolCompleted(object sender, SequenceGenericEventArgs e)
        {
            // Begun, not invoked, so the operation ends before its plot is shown.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<SequenceGenericEventArgs>(OnAttachReleaseToolCompleted), sender, e);
                return;
            }
            if (e.Passed)
            {
                CurrentFormState = FormState.Option12;
                ShowErtPlot(false, ActiveString[baseSwitchCount - 1]);
            }
            else
            {
                Logger.ShowOperator(e.Error);
                Dialog.ShowError(StringHelper.Format("{0} {1}", Strings2.GunControl_ErrorInAttachFishingNeck, e.Error));
                Program.ControlFire.Abort(OnAbortCompleted);
            }
        }

        /// <summary>
        /// The Enable / Fire (Release) button of the armed switch: its firing is enabled, or an
        /// electronic release tool is opened.
        /// </summary>
        private void OnReleaseClicked(object sender, EventArgs e)
        {
            Logger.ShowOperator("");
            Logger.WriteOperator("Gun Control > Enable / Fire");
            StopArmTimer();
            ToolNode tool = ActiveString[baseSwitchCount - 1];
            CurrentFormState = FormState.Option1;
            if (tool is MotorizedReleaseToolNode)
                Program.ControlFire.OpenERT(tool, armedStateId, OnFireEnabled);
            else
                Program.ControlFire.EnableFire(tool, armedStateId, OnFireEnabled);
        }

        /// <summary>
        /// The end of the enabling: the tool is marked fired and saved with the string while the
        /// plot of its shot shows (an electronic release tool's plot shows its motor), then the
        /// string is checked again. A failure is shown and the string aborted.
        /// </summary>
        private void OnFireEnabled(object sender, SequenceEventArgs e)
        {
            // Begun, not invoked: the capture of the shot waits for this operation to end.
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler<SequenceEventArgs>(OnFireEnabled), sender, e);
                return;
            }
            int index = baseSwitchCount - 1;
            ToolNode tool = ActiveString[index];
            if (!e.Passed)
            {
                Logger.ShowOperator(e.Error);
                ErrorForm.ShowErrorDialog(Strings2.Error_EnableFireError, e.Error, "", 0);
                CurrentFormState = FormState.Option6;
                Program.ControlFire.Abort(OnAbortCompleted);
            }
            else if (tool is MotorizedReleaseToolNode)
            {
                CurrentFormState = FormState.Option11;
                ShowErtPlot(true, tool);
            }
            else
            {
                ((GunNode)tool).SetFired();
                ActiveString.Save();
                toolStringControl.UpdateNode(index, true);
                CurrentFormState = ToolString.IsRelease(tool) ? FormState.Option11 : FormState.Option7;
                using (var plot = new GunPlotForm(index))
                {
                    plot.ShowDialog(this);
                    CurrentFormState = FormState.Option2;
                    // A recon plug is checked once its delay is over; on the fly, Start checks
                    // and arms the next switch.
                    if (plot.ReconCheckDelayLeftMillisec > 0) StartRecheckTimer(plot.ReconCheckDelayLeftMillisec);
                    else if (plot.OTFAction == OnTheFlyAction.Start) StartPollTimer();
                }
            }
        }

        /// <summary>
        /// The V/I plot of the electronic release tool's motor, on a port of its own, with the
        /// tool's resistance from its voltage and current when armed; the plot ends the string's
        /// power, so it is checked again.
        /// </summary>
        private void ShowErtPlot(bool isReleasing, ToolNode tool)
        {
            Program.ControlFire.CloseCaptureShootingDataPort();
            short resistance = (short)(currentNow > 0 ? armedVoltage * 1000 / currentNow : 0);
            using (var plot = new ErtPlotForm(isReleasing, (MotorizedReleaseToolNode)tool, MotorizedReleaseToolNode.VoltageMin, MotorizedReleaseToolNode.VoltageMax, resistance))
                plot.ShowDialog(this);
            CurrentFormState = FormState.Option2;
        }
    }
}
