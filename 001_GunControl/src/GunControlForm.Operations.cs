using System;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
    /// <summary>
    /// The abort, skip and release steps of Gun Control that the other pieces hand to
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
            armPanel.PowerOn = false;
            if (!e.Passed) Logger.ShowOperator(e.Error);
            ResetProgress();
            // The checked switches stay valid after an abort, so the string goes back to the
            // checked state when it had any.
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
            armPanel.PowerOn = e.Voltage > 10;
            ResetProgress();
            if (CurrentFormState == FormState.Option6)
            {
                Program.ControlFire.Abort(OnAbortCompleted);
            }
            else
            {
                if (armInProgress && e.Passed)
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

        private void OnAttachReleaseToolCompleted(object sender, SequenceGenericEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler<SequenceGenericEventArgs>(OnAttachReleaseToolCompleted), sender, e);
                return;
            }
            if (e.Passed)
            {
                CurrentFormState = FormState.Option12;
            }
            else
            {
                Logger.ShowOperator(e.Error);
                Dialog.ShowError(StringHelper.Format("{0} {1}", Strings2.GunControl_ErrorInAttachFishingNeck, e.Error));
                Program.ControlFire.Abort(OnAbortCompleted);
            }
        }

        private void OnReleaseClicked(object sender, EventArgs e)
        {
            Logger.ShowOperator("");
            Logger.WriteOperator("Gun Control > Enable / Fire");
        }
    }
}
