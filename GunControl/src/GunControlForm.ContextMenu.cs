using System;
using System.Windows.Forms;
using Talvevex.Communication;
using Talvevex.CFSoftware;
using Telerik.WinControls.UI;

namespace GunControl
{
    public partial class GunControlForm : RadForm
    {
        private void ConfigureMenu()
        {
            skipSwitchMenuItem.Text = Strings2.SkipHTREAndAllBelow;
            skipSwitchMenuItem.Click += OnSkipSwitchClick;
            attachNeckMenuItem.Text = Strings2.AttachFishingNeckToHRTE;
            attachNeckMenuItem.Click += OnAttachNeckClick;
        }

        private void OnAttachNeckClick(object sender, EventArgs e)
        {
            var result = DialogResult.No;

            using (var confirmation =
                new NameConfirmationForm(Strings2.GunControl_AttachingTheFishingNeck))
            {
                result = confirmation.ShowDialog();
            }

            // Only an explicit Yes attaches the neck; closing the dialog any other way leaves the
            // default No.
            if (result == DialogResult.Yes)
                AttachFishingNeck(selectedIndex);
        }

        private void OnSkipSwitchClick(object sender, EventArgs e)
        {
            string message = StringHelper.Format(
                "{0} \"{1}\"",
                Strings2.GunControl_SkipSwitch,
                toolStringControl[selectedIndex]);

            // selectedIndex is 1-based while ActiveString is indexed from 0.
            ToolNode tool = ActiveString[selectedIndex - 1];

            // The bottom-most tool has nothing below it, so the "and all switches below" wording
            // is added only for other tools.
            if (tool != ActiveString.BottomMostTool)
                message += " " + Strings2.GunControl_AndAllSwitchesBelow;

            var result = Dialog.AskYesNo(message + "?");

            // A plug tool needs a second, named confirmation, and only a confirmed skip is logged;
            // declining it leaves result not Yes, so nothing is skipped.
            if (result == DialogResult.Yes && ToolString.IsPlugRecon(tool))
            {
                using (var confirmation =
                    new NameConfirmationForm(Strings2.ConfirmThatYouWantToProceed))
                {
                    result = confirmation.ShowDialog();
                }

                if (result == DialogResult.Yes)
                    Program.DataDisplay.LogMessage("User confirmed skipping the Recon plug");
            }

            if (result == DialogResult.Yes)
                SkipSwitchAndBelow(selectedIndex);
        }

        private void StartRecheckTimer()
        {
            ShowIdleStatus();

            recheckTimer.Start();
        }

        private void StartRecheckTimer(int interval)
        {
            // The interval is set before the timer starts so the first tick uses it.
            recheckTimer.Interval = interval;
            StartRecheckTimer();
        }

        private void OnRefreshTick(object sender, EventArgs e)
        {
            // The recheck timer is stopped before the switch check runs so it does not tick again
            // while a fresh check is under way.
            recheckTimer.Stop();

            OnSwitchCheckClick(this, EventArgs.Empty);
        }

        private static int GetPollDelay()
        {
            // A string with a safety sub polls every 3000 ms, otherwise every 500 ms.
            int delay = ActiveString.IsToolFound(typeof(SafetySubNode))
                ? LongInterval // with safety switch
                : ShortDelayMs; // without safety switch

            return delay;
        }

        public static int ComputeRemainingDelay(System.Diagnostics.Stopwatch stopwatch)
        {
            int delay = GetPollDelay();

            // Elapsed time is subtracted from the poll delay so the next poll lands one full delay
            // after the stopwatch started, e.g. 3000 ms delay with 1200 ms elapsed leaves 1800 ms.
            int remaining = delay - (int)stopwatch.ElapsedMilliseconds;

            // The stopwatch is stopped and zeroed here, so callers must restart it before the next
            // measurement.
            stopwatch.Stop();
            stopwatch.Reset();

            // The result never exceeds the poll delay and is at least 1 ms, since a timer interval
            // must be positive; 3500 ms elapsed on a 3000 ms delay gives 1.
            int clamped = Math.Min(remaining, delay);
            return clamped > 0 ? clamped : 1;
        }

        protected override void Dispose(bool disposing)
        {
            // Clean up any resources being used.

            if (disposing)
            {
                armTimer.Stop();
                armTimer.Tick -= OnArmTimerTick;

                depthTimer.Stop();
                depthTimer.Tick -= OnDepthTimerTick;

                recheckTimer.Stop();
                recheckTimer.Tick -= OnRefreshTick;

                Logger.OperatorDone -= OnOperatorMessage;

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
