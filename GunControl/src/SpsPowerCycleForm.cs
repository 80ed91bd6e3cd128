/*
 * Waits for the device to reconnect after a power cycle by retrying the connection on each
 * one-second tick, advancing the progress bar after every failed try. On success it shows a bold
 * message for one second and closes; Cancel or running out of tries closes it without that
 * message.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows.Forms;

using System.Threading;
using System.Drawing;
using Telerik.WinControls.UI;

namespace GunControl
{
	public partial class SpsPowerCycleForm : RadForm
	{
		public SpsPowerCycleForm()
		{
			InitializeComponent();
		}

		void FormPowerCycleLoad(object sender, EventArgs e)
		{
			progressBar.Value1 = 0;
			progressBar.Value2 = 0;
			progressBar.Maximum = 30;
			progressBar.ForeColor = Color.Red;
			progressBar.Text = Strings2.WaitingForPowerCycle;
			timer.Start();
		}

		void ButtonCancelClick(object sender, EventArgs e)
		{
			timer.Stop();
			Close();
		}

		void TimerTick(object sender, EventArgs e)
		{
			// The timer is restarted only after a failed retry, so ticks never overlap a slow
			// reconnect.
			timer.Stop();
			Program.DataDisplay.ResetConnection(false);
			if(Program.DataDisplay.IsConnected)
			{
				progressBar.Value1 = progressBar.Maximum;
				progressBar.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold);
				progressBar.Text = Strings2.PowerCycleDetected;
				progressBar.ForeColor = Color.Black;
				// Refresh paints the final text before Sleep blocks the UI thread.
				progressBar.Refresh();
				Thread.Sleep(1000);
				Close();
			}
			else
			{
				// With Maximum 30, ticks 1 to 30 step Value1 from 0 to 30, and a 31st failed try
				// cancels.
				if(progressBar.Value1 < progressBar.Maximum)
				{
					progressBar.Value1++;
					timer.Start();
				}
				else ButtonCancelClick(this, EventArgs.Empty);
			}
		}
	}
}
