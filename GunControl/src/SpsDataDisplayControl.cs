/*
 * A WinForms control that connects to an SPSDevice, turns its raw byte reports into SPSPanelData,
 * and shows knob states, polarity, firmware revision and a rolling volts/amps chart. Reports
 * arrive through OnDataReceived, which moves them onto the UI thread, debounces four state fields
 * in FilterPanelData, and stores the result in panelData under panelDataLock, which
 * GetPanelDataSnapshot also takes. A WinForms timer checks that reports keep coming and rebuilds
 * the device when they stop or the link drops. While fire is enabled and recording is on, each
 * report also adds a voltage/current point, and the points are saved when fire is disabled again.
 * Load must run before the first report, because RecordViPoints uses viPointsFile, which Load
 * creates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Talvevex.CFSoftware;
using Talvevex.GenericHIDUSB;
using Talvevex.Communication;
using System.Drawing;

namespace GunControl
{
    public class SpsDataDisplayControl : UserControl
	{
	    /// <summary>
	    /// Length of each of the four state histories; FilterPanelData accepts a new state only
	    /// when every entry in its history agrees.
	    /// </summary>
	    const int QueueLength = 5;

	    public bool IsConnected
	    {

	        get
	        {
	            return (spsDevice != null) && spsDevice.IsOpen;
	        }
	    }

	    /// <summary>
	    /// Connection state and the configured voltage are copied in on every read, so callers see
	    /// current values even when no report has arrived since the last read.
	    /// </summary>
	    public DataDisplayReader DataReader
        {
            get
            {
                dataReader.IsConnected = IsConnected;
                dataReader.CommunicationVoltage = Program.ControlFire.WLSettings.Voltage;

                return dataReader;
            }
        }

        /// <summary>
        /// Recomputed on each accepted report; TryCalibrate refuses to calibrate unless it is true.
        /// </summary>
        public bool IsReadyToCalibrate { get; private set; }

        /// <summary>
        /// The tooltip text is the flag: setting false stores an empty tip, so the getter then
        /// reads false and ContextMenu_Opening suppresses the menu.
        /// </summary>
        public bool ShowMenuHint
        {
            get
            {
                return !string.IsNullOrEmpty( toolTip.GetToolTip( chart ));
            }
            set
            {
                toolTip.SetToolTip( chart, value ? Strings2.Main_RightClickToShowMenu : "");
            }
        }

        /// <summary>
        /// Stale means that at least one report has arrived and the newest is older than one timer
        /// interval. At the fast rate, a report 300 ms old is stale. Before the first report, or
        /// after Disconnect(true) resets the time, this is never true.
        /// </summary>
        private bool IsDataStale
        {
            get
            {
                var tick = new TimeSpan( 0, 0, 0, 0, timer.Interval);
                var ret = ( lastDataReceived != NoDataTime ) && ( DateTime.Now - lastDataReceived > tick );
                return ret;
            }
        }

        /// <summary>
        /// The getter reads only the picture box; the setter shows or hides every indicator and the
        /// chart together.
        /// </summary>
        private bool AreIndicatorsVisible
        {
            get
            {
                return pictureBoxConnection.Visible;
            }
            set
            {
                labelFirmware.Visible   = value;
                pictureBoxConnection.Visible     = value;

                labelStatus.Visible  = value;

                labelArmKnob.Visible = value;
                labelDrumKnob.Visible = value;

                labelPolarity.Visible = value;

                chart.Visible = value;

                Refresh();
            }
        }

        private static readonly Color HighlightColor        = Color.Yellow;

		/// <summary>
		/// Used at load and by SetPollRate(false); it replaces the 2000 ms the designer sets.
		/// </summary>
		static readonly TimeSpan SlowPollInterval  = new TimeSpan( 0, 0, 4 );                  // 4 seconds 
		static readonly TimeSpan FastPollInterval       = new TimeSpan( 0, 0, 0, 0, 250 );         // 250 ms

        /// <summary>
        /// Sentinel for "no report yet", which IsDataStale checks for.
        /// </summary>
        static readonly DateTime NoDataTime    = new DateTime( 1, 1, 1, 0, 0, 0 );

		/// <summary>
		/// Consecutive ticks on which reconnecting failed; its parity blinks the status label.
		/// </summary>
		int offlineTickCount = 0;
        string jobLogPrefix = "";
        /// <summary>
        /// Guards panelData between the report handler and GetPanelDataSnapshot callers.
        /// </summary>
        readonly object panelDataLock = new object( );

        /// <summary>
        /// Cleared while calibrating or updating firmware, so no points are added to the chart
        /// then.
        /// </summary>
        bool isChartUpdating = false;

        Talvevex.CFSoftware.SPSLogger spsLogger  = new SPSLogger( );
        DateTime                            lastDataReceived        = NoDataTime;

        SPSDevice                           spsDevice;
       DataDisplayReader dataReader                   = new DataDisplayReader( );

		VIPointsFile                        viPointsFile;
		SPSPanelData       panelData;

        LimitedQueue<bool>                  fireEnabledHistory      = new LimitedQueue<bool>( QueueLength );
        LimitedQueue<bool>                  polarityHistory      = new LimitedQueue<bool>( QueueLength );
		LimitedQueue<ArmKnobState>          armKnobHistory     = new LimitedQueue<ArmKnobState>( QueueLength );
		LimitedQueue<DrumKnobState>         drumKnobHistory    = new LimitedQueue<DrumKnobState>( QueueLength );

		/// <summary>
		/// ResetChart fills each series with this many blank points. UpdateDisplay drops one point
		/// when a series holds more than this, then adds one, so after the first report a series
		/// stays at 501 points.
		/// </summary>
		const int     MaxChartPoints = 500;
        const double MaxAmpsLowerLimit = 0.2;
		const double MaxAmpsUpperLimit   = 5;
		const double MaxVoltsLowerLimit  = 50;
		const double MaxVoltsUpperLimit    = 500;

        public SpsDataDisplayControl( )
        {
            InitializeComponent();
        }

        /// <summary>
        /// Connect(true) runs one Timer_Tick, which starts the timer. The chart is configured and
        /// cleared only after that, which works because Timer_Tick does not touch the chart.
        /// </summary>
        private void SpsDataDisplayControl_Load(object sender, EventArgs e)
		{
			viPointsFile = new VIPointsFile( Program.ControlFire.AppSettings.Data, Program.ControlFire.WarriorDepth );

			AreIndicatorsVisible = false;
			timer.Interval = (int)SlowPollInterval.TotalMilliseconds;

			OpenDevice();

			Connect( true );

			chart.BackColor = Program.FormBackColor;

			ConfigureChartAxes();

			isChartUpdating = true;

			ResetChart();

            ShowMenuHint = true;
        }

		void OpenDevice()
		{
			// A fresh device object is built on each call, with OnDataReceived as its report
			// callback.
			spsDevice = new SPSDevice( OnDataReceived );
			spsDevice?.Initialize();
		}

		void CloseDevice()
		{
			spsDevice?.Shutdown();
		}

		/// <summary>
		/// Success clears the status text and shows the indicators; failure leaves their visibility
		/// unchanged and only turns the light red. runStatusCheck runs Timer_Tick at once, which
		/// also restarts the timer.
		/// </summary>
		bool Connect( bool runStatusCheck )
		{
			var ret = ( spsDevice != null ) && spsDevice.Connect();

			if( ret )
			{
				spsLogger.SetState(SPSLogger.ConnectionState.Connected);

			    labelStatus.Text = "";
				AreIndicatorsVisible = true;
			}
            pictureBoxConnection.Image = ret ? ImageResources.circle_green : ImageResources.circle_red;

			if( runStatusCheck )
                Timer_Tick( this, EventArgs.Empty );

			return ret;
		}

		/// <summary>
		/// The UI and logger change only if the device reports a successful disconnect. stopTimer
		/// also resets the last-report time, so IsDataStale stays false until new data arrives.
		/// </summary>
		bool Disconnect( bool stopTimer )
		{
			var ret = ( spsDevice != null ) && spsDevice.Disconnect();

			if( ret )
			{
				if( stopTimer )
				{
					timer.Stop();
                    lastDataReceived = NoDataTime;
                }
			    spsLogger.SetState(SPSLogger.ConnectionState.Disconnected);

                labelStatus.Text = Strings2.Common_Offline;

                pictureBoxConnection.Image = ImageResources.circle_red;
            }

			return ret;
		}

		void OnDataReceived(object sender, DataReceivedEventArgs e)
		{
			try
			{
				// Reports from another thread are re-invoked on the UI thread, so all later work
				// runs there.
				if( labelArmKnob.InvokeRequired )
				{
					EventHandler<DataReceivedEventArgs> d = OnDataReceived;

					Invoke(d, new object[]{ d, e });
				}
				else
				{
					const int lockTimeoutMs = 10;

                    // Set before trying the lock, so a report dropped because the lock was busy
                    // still counts as fresh.
                    lastDataReceived = DateTime.Now;
                    // If the lock is not free within 10 ms, the report is dropped; exceptions from
                    // parsing are swallowed.
                    if ( Monitor.TryEnter( panelDataLock, lockTimeoutMs ))
					{
						try
						{
							try
							{

								var newData = FilterPanelData(e.Data);

							    if (panelData == null) panelData = new SPSPanelData(newData);
                                else panelData.Update(newData);

                            }
							catch
							{
							}
						}
						finally
						{
							Monitor.Exit( panelDataLock );
                            // The lock is released before the derived values, logging and display
                            // are updated. Current goes in as its absolute value times 1000, so
                            // -0.25 A becomes 250.
                            dataReader.Set(panelData.Voltage, Math.Abs(panelData.Amps)*1000F );

                            // Ready means the drum knob is Low or High, the arm knob is at
                            // Calibrate, the voltage is 0 and fire is disabled.
                            IsReadyToCalibrate = 
                                  (( panelData.DrumKnobState == DrumKnobState.Low ) || ( panelData.DrumKnobState == DrumKnobState.High ))
                               && ( panelData.ArmKnobState  == ArmKnobState.Calibrate   ) && ( panelData.Voltage == 0 ) 
                               && ( ! panelData.IsFireEnabled );

                            spsLogger.ProcessData( panelData );

                            RecordViPoints();

							UpdateDisplay();
						}
					}
				}
			}
			catch {}
		}

		/// <summary>
		/// The copy goes beside the job file, with its prefix, and overwrites any existing copy.
		/// With jobFile Jobs\Run1.job, x.vip is copied to Jobs\Run1_x.vip. Nothing is copied while
		/// no job file is set, and errors are ignored.
		/// </summary>
		public void BackupFile(string fileName)
		{
			try
			{
				if( ! string.IsNullOrEmpty( jobLogPrefix ) && ! string.IsNullOrEmpty( fileName ))
				{
					var backupPath = jobLogPrefix + Path.GetFileName( fileName );
					File.Copy( fileName, backupPath, true );
				}
			}
			catch {}
		}

	    /// <summary>
	    /// Each report while fire is enabled adds one point. On the first report after fire drops,
	    /// ten or more points are saved and backed up, and fewer are discarded as too short a run.
	    /// </summary>
	    void RecordViPoints()
	    {
	        if ( Program.ControlFire.AppSettings.Data.IsSpsRecordingEnabled )
	        {
	            if ( panelData.IsFireEnabled )
	            {
	                viPointsFile.Add( panelData.ActualVoltage, panelData.Amps * 1000 );
	            }
	            else
	            {
	                if ( viPointsFile.Count >= 10 )
	                {
	                    // A failed save is shown, and the points are still cleared so that they do
	                    // not roll into the next firing.
	                    try
	                    {
	                        var plotFile = viPointsFile.SaveToVIPlots();

	                        BackupFile( plotFile );
	                    }
	                    catch( Exception ex )
	                    {
	                        Dialog.ShowError( ex.Message );
	                    }

	                    viPointsFile.Clear();
	                }
	                else
	                    if ( viPointsFile.Count > 0 ) viPointsFile.Clear();
	            }
	        }
	    }

	    /// <summary>
	    /// Highlighting: the arm knob is highlighted unless it is Safe, the drum knob only at Fire,
	    /// and polarity when positive. Chart points are labelled with the minute and second of
	    /// receipt.
	    /// </summary>
	    private void UpdateDisplay( )
        {
			labelArmKnob.Text         = panelData.ArmKnobState.ToString();
			labelArmKnob.BackColor =
                panelData.ArmKnobState == ArmKnobState.Safe       
                    ? BackColor
                    : HighlightColor;

			labelDrumKnob.Text        = panelData.DrumKnobState.ToString();
			labelDrumKnob.BackColor =
                panelData.DrumKnobState == DrumKnobState.Fire      
                    ? HighlightColor
                    : BackColor;

			labelFirmware.Text     = StringHelper.Format( "{0} v. {1}.{2}", Strings2.Firmware, panelData.MajorRevision, panelData.MinorRevision );
			labelPolarity.Text         = panelData.IsPositive ? "+" : "-";
			labelPolarity.BackColor = panelData.IsPositive ? HighlightColor : BackColor;

			if( chart.Series[ "Volts" ].Points.Count > MaxChartPoints ) chart.Series[ "Volts" ].Points.RemoveAt( 0 );
			if( chart.Series[ "Amps"  ].Points.Count > MaxChartPoints ) chart.Series[ "Amps" ].Points.RemoveAt( 0 );

			if ( isChartUpdating ) {
				chart.Series[ "Volts" ].Points.AddXY( lastDataReceived.ToString( "mm:ss", StringHelper.InvariantCulture ), panelData.ActualVoltage );
				chart.Series[ "Amps"  ].Points.AddXY( lastDataReceived.ToString( "mm:ss", StringHelper.InvariantCulture ), panelData.Amps );
			}
		}

		/// <summary>
		/// Only the knob, fire-enable and polarity fields are debounced; voltage and current pass
		/// through as read. If any entry in a history differs from its first element, the previous
		/// accepted value is kept. For example, Safe×4 then Calibrate keeps Safe, and only five
		/// Calibrate readings in a row let Calibrate through. While a history holds a single entry,
		/// the check cannot fire, so the first report never reads the previous panelData.
		/// </summary>
		private SPSPanelData FilterPanelData(byte[] data)
		{
			var newData = new SPSPanelData( data );

			armKnobHistory.Enqueue(newData.ArmKnobState);
            if ( armKnobHistory.Any( state => ( state != armKnobHistory.ElementAt( 0 ) ) ) )
			    newData.ArmKnobState = panelData.ArmKnobState;

			drumKnobHistory.Enqueue(newData.DrumKnobState);
            if ( drumKnobHistory.Any( state => ( state != drumKnobHistory.ElementAt( 0 ) ) ) )
			    newData.DrumKnobState = panelData.DrumKnobState;

			fireEnabledHistory.Enqueue(newData.IsFireEnabled);
            if ( fireEnabledHistory.Any( state => ( state != fireEnabledHistory.ElementAt( 0 ) ) ) ) 
			    newData.IsFireEnabled = panelData.IsFireEnabled;

			polarityHistory.Enqueue(newData.IsPositive);
            if ( polarityHistory.Any( state => ( state != polarityHistory.ElementAt( 0 ) ) ) )
			    newData.IsPositive = panelData.IsPositive;

			return newData;
		}

		public void LogMessage(string message)
		{
			if( spsLogger != null ) spsLogger.LogMessage( message );
		}

		/// <summary>
		/// Calls the device directly; ActivateWarriorStopDepth calls it only when connected.
		/// </summary>
		public bool SetFireRelay(bool enable)
		{
			return spsDevice.EnableFireRelay( enable );
		}

		public void RunFirmwareUpdate()
		{
			MenuItemFirmware_Click(this, EventArgs.Empty);
		}

		/// <summary>
		/// Chart updating is paused around the device call and always resumed afterwards.
		/// errorMessage stays empty only on success; it names a failed calibration, wrong knob
		/// positions or no connection.
		/// </summary>
		public bool TryCalibrate( out string errorMessage )
		{
			errorMessage = "";

			var ret = false;

			isChartUpdating = false;

			if( IsConnected )
			{
				if( spsDevice != null && IsReadyToCalibrate )
				{
					ret = spsDevice.Calibrate();
					if( ! ret ) errorMessage = Strings2.CalibrateFailed;
				}
				else
				{
				    errorMessage = Strings2.IncorrectKnobPositions;
                }
			}
            else
            {
                errorMessage = Strings2.CannotConnectToSPSTryAgain;
            }

            isChartUpdating = true;

			return ret;
		}


		/// <summary>
		/// Returns a copy so callers can read it without holding the lock. Returns null if the lock
		/// is not taken within 100 ms, or before the first report.
		/// </summary>
		public SPSPanelData GetPanelDataSnapshot( )
		{
			SPSPanelData ret = null;

			const int lockTimeoutMs = 100;

			if( Monitor.TryEnter( panelDataLock, lockTimeoutMs ) )
			{
				try
				{
					ret = panelData == null ? null : new SPSPanelData( panelData );
				}
				finally
				{
					Monitor.Exit( panelDataLock );
				}
			}

			return ret;
		}

		/// <summary>
		/// Replaces the device object entirely. stopTimer is also passed to Connect as
		/// runStatusCheck, so true stops the timer and then restarts it through Timer_Tick. With
		/// false, the caller (Timer_Tick) restarts the timer itself.
		/// </summary>
		public void ResetConnection(bool stopTimer)
		{
			Disconnect( stopTimer );

			CloseDevice();

			OpenDevice();

			Connect( stopTimer );
		}

		public void SetJobLogFile(string jobFile)
		{
			try
			{
				// An empty jobFile gives an empty prefix, which turns off BackupFile; otherwise
				// the prefix is the job path without its extension, followed by an underscore.
				jobLogPrefix = string.IsNullOrEmpty( jobFile ) ? "" : Path.Combine( Path.GetDirectoryName( jobFile ), Path.GetFileNameWithoutExtension( jobFile ) ) + "_";
				spsLogger.SetUpJobLogFile( jobLogPrefix );
			}
			catch {}
		}

		/// <summary>
		/// The stop-depth interlock of the fire relay (see DepthSettingsForm): while it is active
		/// the relay is held off. Gun Control lifts it while it runs and sets it again on closing.
		/// </summary>
		public void ActivateWarriorStopDepth(bool isActive)
		{
			LogMessage( "Stop depth interlock " + ( isActive ? "on" : "off" ));
			// The relay is set to the inverse of the interlock, and only while connected; the
			// change is logged either way.
			if( IsConnected ) SetFireRelay( ! isActive );
		}

		/// <summary>
		/// The stop-depth steps of Gun Control (arm, skip, attach, capture) are marked in the SPS log.
		/// </summary>
		public void SetStopDepthEnabled(bool isEnabled)
		{
			LogMessage( "Stop depth " + ( isEnabled ? "enabled" : "disabled" ));
		}

		public void ResetOperatingDepthCounter(bool reset)
		{
			// Nothing is logged when reset is false.
			if( reset ) LogMessage( "Operating depth counter reset" );
		}

		public void SetIsStopDebugEnabled(bool isEnabled)
		{
			LogMessage( "Stop depth capture " + ( isEnabled ? "started" : "ended" ));
		}

		/// <summary>
		/// IsDataStale uses timer.Interval as its limit, so the fast rate also tightens the
		/// staleness limit to 250 ms.
		/// </summary>
		public void SetPollRate(bool fast)
		{
			try
			{
				timer.Interval = (int)( fast ? FastPollInterval.TotalMilliseconds : SlowPollInterval.TotalMilliseconds );
			}
			catch {}
		}

		/// <summary>
		/// The timer is stopped while the tick runs, so a slow reconnect cannot overlap the next
		/// tick. A connected but stale device is rebuilt; a disconnected one is rebuilt and, if
		/// that fails, counted as offline.
		/// </summary>
		private void Timer_Tick(object sender, EventArgs e)
		{
			timer.Stop();

			if( IsConnected )
			{
				if( AreIndicatorsVisible == false ) AreIndicatorsVisible = true;

				if ( IsDataStale )
				{
					offlineTickCount = 0;
					ResetConnection( false );
				}
			}
			else
			{
				ResetConnection( false );

				offlineTickCount = IsConnected ? 0 : offlineTickCount + 1;
			}

			labelStatus.Text = IsConnected ? "" : Strings2.Common_Offline;
			// While indicators are shown, the status label appears on even offline counts and
			// hides on odd ones, so it blinks once per tick.
			labelStatus.Visible = AreIndicatorsVisible ? ( offlineTickCount % 2 == 0 ) : false;

			pictureBoxConnection.Image = IsConnected ? ImageResources.circle_green : ImageResources.circle_red;

			timer.Start();
		}

		private void ResetChart()
		{
			chart.Series[ "Volts" ].Points.Clear();
			chart.Series[ "Amps"  ].Points.Clear();

			// Blank labels of equal width keep the X axis steady until real time labels fill it.
			var s = "         ";

            for ( var i = 0; i < MaxChartPoints; ++i )
            {
				chart.Series[ "Volts" ].Points.AddXY( s, 0 );
				chart.Series[ "Amps"  ].Points.AddXY( s, 0 );
			}
		}

		/// <summary>
		/// Axes are symmetric around zero with ticks every half range; a volts setting of 500 gives
		/// -500 to 500 with labels at 250-volt steps. These values replace the designer's ±530 and
		/// its offset of 30.
		/// </summary>
		private void ConfigureChartAxes()
		{
			chart.ChartAreas[ 0 ].AxisY.IntervalOffset = 0;
			chart.ChartAreas[ 0 ].AxisY.Minimum        = -Program.ControlFire.AppSettings.Data.SpsMaxVolts;
			chart.ChartAreas[ 0 ].AxisY.Maximum        = Program.ControlFire.AppSettings.Data.SpsMaxVolts;
			chart.ChartAreas[ 0 ].AxisY.Interval       = Program.ControlFire.AppSettings.Data.SpsMaxVolts / 2;
			chart.ChartAreas[ 0 ].AxisY.LabelStyle.ForeColor = Color.Blue;
			chart.ChartAreas[ 0 ].AxisY.Title                 = Strings2.Common_Voltage + " V";

			chart.ChartAreas[ 0 ].AxisY2.Minimum              = -Program.ControlFire.AppSettings.Data.SpsMaxAmps;
			chart.ChartAreas[ 0 ].AxisY2.Maximum              = Program.ControlFire.AppSettings.Data.SpsMaxAmps;
			chart.ChartAreas[ 0 ].AxisY2.Interval             = Program.ControlFire.AppSettings.Data.SpsMaxAmps / 2;
			chart.ChartAreas[ 0 ].AxisY2.LabelStyle.ForeColor = Color.Red;
			chart.ChartAreas[ 0 ].AxisY2.Title                = Strings2.Common_Current + " A";
		}

        private void ContextMenu_Opening( object sender, CancelEventArgs e)
		{
			// The menu does not open while data is stale or the hint is off. When it opens,
			// Reconnect and Firmware are not touched, and the other items follow whether the
			// device is open.
			if( IsDataStale || ! ShowMenuHint ) e.Cancel = true;
			else
			{
				var isOpen = spsDevice.IsOpen;

				menuItemMaxVolts.Enabled = isOpen;
				menuItemMaxAmps.Enabled = isOpen;
				menuItemAudio.Enabled = isOpen;

				menuItemRecord.Enabled   = isOpen;
				menuItemRecord.CheckState = ( Program.ControlFire.AppSettings.Data.IsSpsRecordingEnabled ? CheckState.Checked : CheckState.Unchecked );
			}
		}

		private void MenuItemReconnect_Click(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// Rebuilds the device and restarts the timer; the 250 ms sleep blocks the UI thread
			// with the wait cursor shown.
			ResetConnection( true );
			Thread.Sleep( 250 );
			Cursor.Current = Cursors.Default;
		}

        private void MenuItemRecord_Click(object sender, EventArgs e)
		{
			// CheckOnClick has already toggled the item before Click, so the setting takes the new
			// check state.
			Program.ControlFire.AppSettings.Data.IsSpsRecordingEnabled = ( menuItemRecord.CheckState == CheckState.Checked );

			if( Program.ControlFire.AppSettings.Data.IsSpsRecordingEnabled ) Dialog.ShowInfo( Strings2.RecordingIsNowEnabled );
			else Dialog.ShowInfo( Strings2.RecordingIsNowDisabled );
		}

		private void MenuItemAudio_Click(object sender, EventArgs e)
		{
			// Cancel, or any other answer, leaves the device's audio setting unchanged.
			switch( Dialog.AskYesNo( Strings2.DoYouWantAudioOnYesNoCancel ) )
			{
				case DialogResult.No:
				{
					spsDevice.EnableAudioWhileShooting( false );
					break;
				}

				case DialogResult.Yes:
				{
					spsDevice.EnableAudioWhileShooting( true );
					break;
				}
			}
		}

        private void MenuItemFirmware_Click(object sender, EventArgs e)
		{
			// The device is shut down before the update dialog and is rebuilt only after every
			// dialog has closed. The ending ResetConnection(true) also restarts the timer, and
			// indicators and chart updates are re-enabled on every path.
			Disconnect( true );
			CloseDevice();

			AreIndicatorsVisible = false;
			isChartUpdating = false;

			using( var updateForm = new SpsFirmwareUpdateForm() )
			{
				updateForm.ShowDialog();

				if( updateForm.IsFirmwareUpdated )
				{
					using( var powerCycleForm = new SpsPowerCycleForm() )
					{
						powerCycleForm.ShowDialog();

						if( IsConnected )
						{
							AreIndicatorsVisible = false;

							using( var calibrateForm = new SpsCalibrateForm() )
							{
								calibrateForm.ShowDialog();
							}

							ResetChart();
						}
						else
						{
							Dialog.ShowError( Strings2.CannotConnectToSPSRepeatProcedure );
						}
					}
				}
			}
			ResetConnection( true );
			AreIndicatorsVisible = true;
			isChartUpdating = true;
		}

		private void MenuItemMaxVolts_Click(object sender, EventArgs e)
		{
			// The setting changes only when the prompt returns a value within 50 to 500; the axes
			// are then redrawn at once.
			if ( Program.PromptForRangedValue( "Volts", MaxVoltsLowerLimit, MaxVoltsUpperLimit, out var validatedValue ) )
			{
				Program.ControlFire.AppSettings.Data.SpsMaxVolts = validatedValue;
				ConfigureChartAxes();
			}
		}

		private void MenuItemMaxAmps_Click(object sender, EventArgs e)
		{
			if ( Program.PromptForRangedValue( "Amps", MaxAmpsLowerLimit, MaxAmpsUpperLimit, out var validatedValue ) )
			{
				Program.ControlFire.AppSettings.Data.SpsMaxAmps = validatedValue;
				ConfigureChartAxes();
			}
		}

        protected override void Dispose(bool disposing)
        {
			if( disposing )
			{
				// Stopping the timer first keeps ticks and reconnects from running during
				// teardown. The components container then disposes the timer, menu and tooltip.
				Disconnect( true );

				CloseDevice();

				spsDevice?.Dispose();

				timer.Tick -= Timer_Tick;

				menuItemMaxVolts.Click    -= MenuItemMaxVolts_Click;
				menuItemMaxAmps.Click -= MenuItemMaxAmps_Click;
				menuItemAudio.Click -= MenuItemAudio_Click;

				menuItemRecord.Click -= MenuItemRecord_Click;
				menuItemFirmware.Click -= MenuItemFirmware_Click;

                components?.Dispose();
			}

            base.Dispose(disposing);
        }

		/// <summary>
		/// Several designer values are replaced at run time: load sets the axis ranges and timer
		/// interval, and ContextMenu_Opening sets the record check state from settings.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SpsDataDisplayControl));
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            contextMenu = new System.Windows.Forms.ContextMenuStrip(components);
            menuItemReconnect = new System.Windows.Forms.ToolStripMenuItem();
            menuItemMaxVolts = new System.Windows.Forms.ToolStripMenuItem();
            menuItemMaxAmps = new System.Windows.Forms.ToolStripMenuItem();
            menuItemAudio = new System.Windows.Forms.ToolStripMenuItem();
            menuItemFirmware = new System.Windows.Forms.ToolStripMenuItem();
            menuItemRecord = new System.Windows.Forms.ToolStripMenuItem();
            timer = new System.Windows.Forms.Timer(components);
            labelDrumKnob = new System.Windows.Forms.Label();
            labelArmKnob = new System.Windows.Forms.Label();
            labelFirmware = new System.Windows.Forms.Label();
            labelStatus = new System.Windows.Forms.Label();
            labelPolarity = new System.Windows.Forms.Label();
            toolTip = new System.Windows.Forms.ToolTip(components);
            pictureBoxConnection = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)chart).BeginInit();
            contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)pictureBoxConnection).BeginInit();
            SuspendLayout();
            // 
            // chart
            // 
            resources.ApplyResources(chart, "chart");
            chart.BackColor = System.Drawing.SystemColors.Control;
            chartArea1.AxisX.LineColor = System.Drawing.Color.Transparent;
            chartArea1.AxisX2.LineColor = System.Drawing.Color.Transparent;
            chartArea1.AxisY.Interval = 250D;
            chartArea1.AxisY.IntervalOffset = 30D;
            chartArea1.AxisY.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Number;
            chartArea1.AxisY.LineColor = System.Drawing.Color.Blue;
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.Blue;
            chartArea1.AxisY.MajorTickMark.LineColor = System.Drawing.Color.Blue;
            chartArea1.AxisY.Maximum = 530D;
            chartArea1.AxisY.Minimum = -530D;
            chartArea1.AxisY.MinorGrid.LineColor = System.Drawing.Color.Blue;
            chartArea1.AxisY.MinorTickMark.LineColor = System.Drawing.Color.Blue;
            chartArea1.AxisY.Title = "Voltage V";
            chartArea1.AxisY.TitleFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            chartArea1.AxisY.TitleForeColor = System.Drawing.Color.Blue;
            chartArea1.AxisY2.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.True;
            chartArea1.AxisY2.Interval = 1.5D;
            chartArea1.AxisY2.LineColor = System.Drawing.Color.Red;
            chartArea1.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Red;
            chartArea1.AxisY2.MajorTickMark.LineColor = System.Drawing.Color.Red;
            chartArea1.AxisY2.Maximum = 3D;
            chartArea1.AxisY2.Minimum = -3D;
            chartArea1.AxisY2.MinorGrid.LineColor = System.Drawing.Color.Red;
            chartArea1.AxisY2.MinorTickMark.LineColor = System.Drawing.Color.Red;
            chartArea1.AxisY2.Title = "Current A";
            chartArea1.AxisY2.TitleFont = new System.Drawing.Font("Segoe UI", 8.25F);
            chartArea1.AxisY2.TitleForeColor = System.Drawing.Color.Red;
            chartArea1.BackColor = System.Drawing.SystemColors.Control;
            chartArea1.InnerPlotPosition.Auto = false;
            chartArea1.InnerPlotPosition.Height = 80F;
            chartArea1.InnerPlotPosition.Width = 70F;
            chartArea1.InnerPlotPosition.X = 15F;
            chartArea1.InnerPlotPosition.Y = 2F;
            chartArea1.Name = "ChartArea";
            chart.ChartAreas.Add(chartArea1);
            chart.Name = "chart";
            series1.ChartArea = "ChartArea";
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series1.Color = System.Drawing.Color.Blue;
            series1.LabelForeColor = System.Drawing.Color.Blue;
            series1.Name = "Volts";
            series1.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            series2.ChartArea = "ChartArea";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series2.Color = System.Drawing.Color.Red;
            series2.LabelForeColor = System.Drawing.Color.Red;
            series2.Name = "Amps";
            series2.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
            series2.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
            chart.Series.Add(series1);
            chart.Series.Add(series2);
            toolTip.SetToolTip(chart, resources.GetString("chart.ToolTip"));
            // 
            // contextMenu
            // 
            resources.ApplyResources(contextMenu, "contextMenu");
            contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            menuItemReconnect,
            menuItemMaxVolts,
            menuItemMaxAmps,
            menuItemAudio,
            menuItemFirmware,
            menuItemRecord});
            contextMenu.Name = "contextMenu";
            toolTip.SetToolTip(contextMenu, resources.GetString("contextMenu.ToolTip"));
            contextMenu.Opening += new System.ComponentModel.CancelEventHandler(ContextMenu_Opening);
            // 
            // menuItemReconnect
            // 
            resources.ApplyResources(menuItemReconnect, "menuItemReconnect");
            menuItemReconnect.Name = "menuItemReconnect";
            menuItemReconnect.Click += new System.EventHandler(MenuItemReconnect_Click);
            // 
            // menuItemMaxVolts
            // 
            resources.ApplyResources(menuItemMaxVolts, "menuItemMaxVolts");
            menuItemMaxVolts.Name = "menuItemMaxVolts";
            menuItemMaxVolts.Click += new System.EventHandler(MenuItemMaxVolts_Click);
            // 
            // menuItemMaxAmps
            // 
            resources.ApplyResources(menuItemMaxAmps, "menuItemMaxAmps");
            menuItemMaxAmps.Name = "menuItemMaxAmps";
            menuItemMaxAmps.Click += new System.EventHandler(MenuItemMaxAmps_Click);
            // 
            // menuItemAudio
            // 
            resources.ApplyResources(menuItemAudio, "menuItemAudio");
            menuItemAudio.Name = "menuItemAudio";
            menuItemAudio.Click += new System.EventHandler(MenuItemAudio_Click);
            // 
            // menuItemFirmware
            // 
            resources.ApplyResources(menuItemFirmware, "menuItemFirmware");
            menuItemFirmware.Name = "menuItemFirmware";
            menuItemFirmware.Click += new System.EventHandler(MenuItemFirmware_Click);
            // 
            // menuItemRecord
            // 
            resources.ApplyResources(menuItemRecord, "menuItemRecord");
            menuItemRecord.Checked = true;
            menuItemRecord.CheckOnClick = true;
            menuItemRecord.CheckState = System.Windows.Forms.CheckState.Checked;
            menuItemRecord.Name = "menuItemRecord";
            menuItemRecord.Click += new System.EventHandler(MenuItemRecord_Click);
            // 
            // timer
            // 
            timer.Interval = 2000;
            timer.Tick += new System.EventHandler(Timer_Tick);
            // 
            // labelDrumKnob
            // 
            resources.ApplyResources(labelDrumKnob, "labelDrumKnob");
            labelDrumKnob.Name = "labelDrumKnob";
            toolTip.SetToolTip(labelDrumKnob, resources.GetString("labelDrumKnob.ToolTip"));
            // 
            // labelArmKnob
            // 
            resources.ApplyResources(labelArmKnob, "labelArmKnob");
            labelArmKnob.BackColor = System.Drawing.SystemColors.Control;
            labelArmKnob.ForeColor = System.Drawing.SystemColors.ControlText;
            labelArmKnob.Name = "labelArmKnob";
            toolTip.SetToolTip(labelArmKnob, resources.GetString("labelArmKnob.ToolTip"));
            // 
            // labelFirmware
            // 
            resources.ApplyResources(labelFirmware, "labelFirmware");
            labelFirmware.Name = "labelFirmware";
            toolTip.SetToolTip(labelFirmware, resources.GetString("labelFirmware.ToolTip"));
            // 
            // labelStatus
            // 
            resources.ApplyResources(labelStatus, "labelStatus");
            labelStatus.Name = "labelStatus";
            toolTip.SetToolTip(labelStatus, resources.GetString("labelStatus.ToolTip"));
            // 
            // labelPolarity
            // 
            resources.ApplyResources(labelPolarity, "labelPolarity");
            labelPolarity.Name = "labelPolarity";
            toolTip.SetToolTip(labelPolarity, resources.GetString("labelPolarity.ToolTip"));
            // 
            // pictureBoxConnection
            // 
            resources.ApplyResources(pictureBoxConnection, "pictureBoxConnection");
            pictureBoxConnection.Name = "pictureBoxConnection";
            pictureBoxConnection.TabStop = false;
            toolTip.SetToolTip(pictureBoxConnection, resources.GetString("pictureBoxConnection.ToolTip"));
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ContextMenuStrip = contextMenu;
            Controls.Add(labelPolarity);
            Controls.Add(labelStatus);
            Controls.Add(pictureBoxConnection);
            Controls.Add(labelFirmware);
            Controls.Add(labelArmKnob);
            Controls.Add(labelDrumKnob);
            Controls.Add(chart);
            Name = "ControlSPSDataDisplay";
            toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            Load += new System.EventHandler(SpsDataDisplayControl_Load);
            ((System.ComponentModel.ISupportInitialize)chart).EndInit();
            contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)pictureBoxConnection).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

		System.Windows.Forms.DataVisualization.Charting.Chart                    chart     = null;
		System.Windows.Forms.ContextMenuStrip                                    contextMenu = null;
		System.Windows.Forms.ToolStripMenuItem     menuItemMaxVolts = null;
		System.Windows.Forms.ToolStripMenuItem     menuItemAudio = null;
		System.Windows.Forms.ToolStripMenuItem     menuItemMaxAmps  = null;
		System.Windows.Forms.ToolStripMenuItem     menuItemFirmware = null;
		System.Windows.Forms.ToolStripMenuItem     menuItemRecord = null;
		System.Windows.Forms.Label                                               labelDrumKnob       = null;
		System.Windows.Forms.Label                                               labelArmKnob      = null;
		System.Windows.Forms.Label                                               labelFirmware     = null;
		System.Windows.Forms.Label                                               labelStatus     = null;
		System.Windows.Forms.Label                                               labelPolarity        = null;
		System.Windows.Forms.ToolTip                                             toolTip           = null;
		/// <summary>
		/// A WinForms timer, so Timer_Tick runs on the UI thread, the same thread as the report
		/// handler's display work.
		/// </summary>
		System.Windows.Forms.Timer                                               timer              = null;
		System.Windows.Forms.PictureBox                                          pictureBoxConnection           = null;
		System.Windows.Forms.ToolStripMenuItem     menuItemReconnect   = null;

        private System.ComponentModel.IContainer   components      = null;
    }
}
