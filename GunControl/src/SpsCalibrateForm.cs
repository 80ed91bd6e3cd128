/*
 * Polls the panel state on a timer, enables Calibrate only while all checks pass and shows a pass
 * or fail icon for each check. Load starts the timer, and each tick stops it, reads a snapshot,
 * updates the controls and restarts it. Clicking Calibrate sets _calibrating and stops polling,
 * runs the calibration, reports the result and closes the form.
 */
using System;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using System.Drawing;

using Talvevex.CFSoftware;
using Talvevex.Communication;
using Telerik.WinControls.UI;

namespace GunControl
{
	public partial class SpsCalibrateForm : RadForm
	{
		public SpsCalibrateForm()
		{
			InitializeComponent();
		}

		private void FormSPSCalibrateLoad(object sender, EventArgs e)
		{
			// No interval is set in the designer, so the Windows Forms timer ticks at its default
			// of 100 ms.
			timer.Start();
		}

		private void ButtonCalibrateClick(object sender, EventArgs e)
		{
			_calibrating = true;
			timer.Stop();
			if(Program.DataDisplay.TryCalibrate(out string failure)) Dialog.ShowInfo(Strings2.BoardWasCalibratedSuccessfully);
			else Dialog.ShowError(failure);
			Close();
		}

		private void TimerTick(object sender, EventArgs e)
		{
			timer.Stop();
			// A tick already queued before the click sees the flag and returns without restarting
			// the timer, so polling stays stopped.
			if(_calibrating) return;
			var panelData = Program.DataDisplay.GetPanelDataSnapshot();
			// On a null snapshot the button and icons keep their last state and polling continues.
			if(panelData != null)
			{
				// Calibrate stays enabled only while every check passes: arm knob at Calibrate, fire
				// disabled, voltage exactly zero, drum knob at Low or High.
				var arm_ok = panelData.ArmKnobState == ArmKnobState.Calibrate;
				var fire_ok = !panelData.IsFireEnabled;
				var voltage_ok = panelData.Voltage == 0;
				var drum_ok = panelData.DrumKnobState == DrumKnobState.Low || panelData.DrumKnobState == DrumKnobState.High;
				buttonCalibrate.Enabled = arm_ok && fire_ok && voltage_ok && drum_ok;
				pictureBoxArm.Image = arm_ok ? ImageResources.Pass : ImageResources.Fail;
				pictureBoxFire.Image = fire_ok ? ImageResources.Pass : ImageResources.Fail;
				pictureBoxVoltage.Image = voltage_ok ? ImageResources.Pass : ImageResources.Fail;
				pictureBoxDrum.Image = drum_ok ? ImageResources.Pass : ImageResources.Fail;
			}
			timer.Start();
		}
	}
}
