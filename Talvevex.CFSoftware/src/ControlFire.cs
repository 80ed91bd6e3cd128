using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
	/// <summary>
	/// The one object of the program: its settings, the open tool string, the depth, and the
	/// operations on the firing panel. Each operation runs the panel's sequences, one after the
	/// other, on a worker thread and reports through the handlers the caller passes; an operation
	/// asked while another runs waits for it.
	/// </summary>
	public class ControlFire
	{
		/// <summary>
		/// The most switches a tool string can have (the largest count the create dialog offers).
		/// </summary>
		private const int MaxSwitches = 110;
		private const int SampleRateMillisec = SequenceShootingCaptureStart.SampleRateMillisec;
		private static readonly string[] ShippedFiles = { "TitanSoftwareLicenseAgreement.htm", "ControlFire_User_Manual.pdf", "ControlFire_Troubleshooting_Guide.pdf" };

		private readonly object m_Lock = new object();
		private Thread m_Worker;
		private PerfComPort m_Port;
		private volatile bool m_IsAbortRequested;

		/// <summary>
		/// Loads the application settings from the data folder.
		/// </summary>
		public ControlFire()
		{
			AppSettings = new AppSettingsFile(Path.Combine(FileManager.TitanDataPath, AppSettingsFile.DefaultFileName));
			WLSettings = new WirelineSettingCollection();
			WLSettings.CreateDefaultSettings();
			ActiveString = new ActiveToolString(AppSettings);
			WarriorDepth = new WarriorDepth();
			Instance = this;
		}

		public static ControlFire Instance { get; private set; }

		public AppSettingsFile AppSettings { get; private set; }

		/// <summary>
		/// The wireline power supply settings of the job folder.
		/// </summary>
		public WirelineSettingCollection WLSettings { get; private set; }

		public ActiveToolString ActiveString { get; private set; }

		public WarriorDepth WarriorDepth { get; private set; }

		public bool IsOperationInProgress
		{
			get { Thread worker = m_Worker; return worker != null && worker.IsAlive; }
		}

		/// <summary>
		/// Makes the data folder, its VIPlots folder and a job folder with its wireline settings,
		/// and puts the shipped files there.
		/// </summary>
		public void SetupDataFolder()
		{
			try
			{
				Directory.CreateDirectory(Path.Combine(FileManager.TitanDataPath, "VIPlots"));
				foreach (string file in ShippedFiles)
					if (!File.Exists(Path.Combine(FileManager.TitanDataPath, file)) && File.Exists(Path.Combine(FileManager.AssemblyPath, file)))
						File.Copy(Path.Combine(FileManager.AssemblyPath, file), Path.Combine(FileManager.TitanDataPath, file));

				AppSettings settings = AppSettings.Data;
				if (string.IsNullOrEmpty(settings.JobFolderPath) || !Directory.Exists(settings.JobFolderPath))
				{
					string folder = new DirectoryInfo(FileManager.TitanDataPath).GetDirectories()
						.Select(d => d.FullName).FirstOrDefault(d => Path.GetFileName(d) != "VIPlots" && Path.GetFileName(d) != "USBDriverFiles");
					settings.JobFolderPath = folder ?? Directory.CreateDirectory(Path.Combine(FileManager.TitanDataPath, "Jobs")).FullName;
				}
				string wscSettings = Path.Combine(settings.JobFolderPath, "WscSettings.xml");
				if (!File.Exists(wscSettings) && File.Exists(Path.Combine(FileManager.AssemblyPath, "WscSettings.xml")))
					File.Copy(Path.Combine(FileManager.AssemblyPath, "WscSettings.xml"), wscSettings);
			}
			catch (Exception ex)
			{
				Dialog.ShowError(StringHelper.Format("{0}: {1}. {2}", Strings.CannotSaveToFile, FileManager.TitanDataPath, ex.Message));
			}
		}

		#region Operations

		/// <summary>
		/// Scans an unknown tool string into the emptied active string: each switch that answers is
		/// added to it (a gun of its generation) before it is reported, then its detonator is read,
		/// it is hibernated to power the next one and the current step is read; the first query
		/// without an answer is the end of the string.
		/// </summary>
		public void Create(EventHandler<PSEventArgs> started, EventHandler<QueryEventArgs> switchQueried, EventHandler<QueryDetoEventArgs> detoQueried,
			EventHandler<SequenceEventArgs> hibernated, EventHandler<PSEventArgs> psData, EventHandler<PSEventArgs> finished)
		{
			ActiveString.Clear();
			Run(() => WalkString(true, started, switchQueried, detoQueried, hibernated, psData, finished));
		}

		/// <summary>
		/// Walks the tool string as Create does, checking each switch against the active string
		/// without changing it, until a query has no answer.
		/// </summary>
		public void Verify(EventHandler<PSEventArgs> started, EventHandler<QueryEventArgs> queried, EventHandler<QueryDetoEventArgs> detoQueried,
			EventHandler<SequenceEventArgs> hibernated, EventHandler<PSEventArgs> deltaRead, EventHandler<PSEventArgs> finished)
		{
			Run(() => WalkString(false, started, queried, detoQueried, hibernated, deltaRead, finished));
		}

		/// <summary>
		/// The switch check of the available switches, with the settings of the program.
		/// </summary>
		public void GunCheck(EventHandler<PSEventArgs> started, EventHandler<SwitchAndPSEventArgs> switchChecked, EventHandler<AllSwitchesEventArgs> safetySubChecked,
			EventHandler<QueryDetoEventArgs> detoQueried, EventHandler<SequenceEventArgs> hibernated, EventHandler<PSEventArgs> psRead,
			EventHandler<QueryEventArgs> endOfString, EventHandler<PSEventArgs> finished, EventHandler<EventArgs> disableReleaseButton)
		{
			GunCheck(AppSettings.Data, WLSettings, started, switchChecked, safetySubChecked, detoQueried, hibernated, psRead, endOfString, finished, disableReleaseButton);
		}

		/// <summary>
		/// The switch check of the available switches with the given settings (the program's own
		/// stay as they are): each switch is verified, read and hibernated, then one more query
		/// must find no switch: no answer passes, an answer is reported as a failure with its
		/// switch and detonator reading. The power supply is turned off at the end.
		/// </summary>
		public void GunCheck(AppSettings settings, WirelineSettingCollection wlSettings, EventHandler<PSEventArgs> started, EventHandler<SwitchAndPSEventArgs> switchChecked,
			EventHandler<AllSwitchesEventArgs> safetySubChecked, EventHandler<QueryDetoEventArgs> detoQueried, EventHandler<SequenceEventArgs> hibernated,
			EventHandler<PSEventArgs> psRead, EventHandler<QueryEventArgs> endOfString, EventHandler<PSEventArgs> finished, EventHandler<EventArgs> disableReleaseButton)
		{
			Run(() =>
			{
				ActiveString.UpdateDeltaCurrents(settings);
				short lastCurrent;
				bool passed = StartString(wlSettings.Voltage, wlSettings.CurrentLimit, started, disableReleaseButton, out lastCurrent)
					&& CheckSwitches(ActiveString.AvailableTools, settings, switchChecked, safetySubChecked, detoQueried, hibernated, psRead, ref lastCurrent);
				if (m_IsAbortRequested) return;
				if (passed)
				{
					QueryEventArgs query = null;
					new SequenceQuery(null, Port, false, lastCurrent, (s, e) => query = e);
					if (query.Passed)
					{
						// A switch answered past the last available one: its detonator tells a plug,
						// a misfired gun and a skipped switch apart.
						QueryDetoEventArgs deto = null;
						new SequenceQueryDeto(NewNode(query), Port, (s, e) => deto = e);
						query = new QueryEventArgs(false, StringHelper.Format("{0} {1}", Talvevex.Communication.Strings.SwitchFound, StringHelper.SwitchIdToString(query.UnitId)),
							query.UnitId, query.Revision, query.CurrentNow, query.CurrentMax, query.Voltage, query.DeltaCurrent, deto.DetoValue);
					}
					else if (query.TimeoutDetected)
						query = new QueryEventArgs(true, "", query.UnitId, query.Revision, query.CurrentNow, query.CurrentMax, query.Voltage, query.DeltaCurrent, -1);
					Raise(endOfString, query);
				}
				EndString(finished);
			});
		}

		/// <summary>
		/// Arms switch number toolCount (from the top): the switches above it are checked and
		/// hibernated, then it is armed. The string stays powered for the fire.
		/// </summary>
		public void Arm(int toolCount, EventHandler<PSEventArgs> started, EventHandler<SwitchAndPSEventArgs> switchChecked, EventHandler<ArmEventArgs> armed,
			EventHandler<EventArgs> disableReleaseButton)
		{
			Run(() => ArmSwitch(toolCount, WLSettings.Voltage, WLSettings.CurrentLimit, started, switchChecked, armed, disableReleaseButton));
		}

		/// <summary>
		/// Arms the electronic release tool at toolCount as Arm does, at its own voltage and
		/// current limit.
		/// </summary>
		public void ArmERT(int toolCount, EventHandler<PSEventArgs> started, EventHandler<SwitchAndPSEventArgs> switchChecked, EventHandler<ArmEventArgs> armed)
		{
			Run(() => ArmSwitch(toolCount, AppSettings.Data.ReleaseToolElectronicVoltage, MotorizedReleaseToolNode.CurrentLimit, started, switchChecked, armed, null));
		}

		/// <summary>
		/// Closes the armed electronic release tool (attaches the fishing neck).
		/// </summary>
		public void CloseERT(ToolNode tool, byte stateId, EventHandler<SequenceGenericEventArgs> done)
		{
			Run(() =>
			{
				SequenceGenericEventArgs args;
				new SequenceGeneric(tool, Port, CommandId.ProtBMotorizedReleaseToolClose, stateId, out args);
				Raise(done, args);
			});
		}

		/// <summary>
		/// Opens the armed electronic release tool (releases it).
		/// </summary>
		public void OpenERT(ToolNode tool, byte stateId, EventHandler<SequenceGenericEventArgs> done)
		{
			Run(() =>
			{
				SequenceGenericEventArgs args;
				new SequenceGeneric(tool, Port, CommandId.ProtBMotorizedReleaseToolOpen, stateId, out args);
				Raise(done, args);
			});
		}

		/// <summary>
		/// Enables the firing of the armed switch at the communication voltage and the fire current
		/// limit, for its firing time; the port stays open for the capture of the shot.
		/// </summary>
		public void EnableFire(ToolNode tool, byte stateId, EventHandler<SequenceEventArgs> done)
		{
			Run(() => new SequenceEnableFire(tool, Port, WLSettings.Voltage, WLSettings.FireCurrentLimit, stateId, (s, e) => Raise(done, e)));
		}

		/// <summary>
		/// Skips switch number toolCount and every switch below it: the string down to it is walked
		/// as in the switch check, then those switches are marked skipped and the power supply is
		/// turned off.
		/// </summary>
		public void Skip(int toolCount, EventHandler<PSEventArgs> started, EventHandler<SwitchAndPSEventArgs> switchChecked, EventHandler<AllSwitchesEventArgs> safetySubChecked,
			EventHandler<QueryDetoEventArgs> detoQueried, EventHandler<SequenceEventArgs> hibernated, EventHandler<PSEventArgs> psRead,
			EventHandler<PSEventArgs> finished, EventHandler<EventArgs> disableReleaseButton)
		{
			Run(() =>
			{
				short lastCurrent;
				bool passed = StartString(WLSettings.Voltage, WLSettings.CurrentLimit, started, disableReleaseButton, out lastCurrent)
					&& CheckSwitches(toolCount, AppSettings.Data, switchChecked, safetySubChecked, detoQueried, hibernated, psRead, ref lastCurrent);
				if (m_IsAbortRequested) return;
				if (passed)
					for (int i = toolCount - 1; i < ActiveString.Count; i++)
						ActiveString[i].SetSkipped();
				EndString(finished);
			});
		}

		/// <summary>
		/// Stops the running operation, then makes the panel safe: outputs open, log mode, power
		/// supply off.
		/// </summary>
		public void Abort(EventHandler<PSEventArgs> done)
		{
			AbortOperation();
			Run(() =>
			{
				new SequenceAbort(Port, WLSettings.CurrentLimit, (s, e) => Raise(done, e));
				ClosePort();
			});
		}

		/// <summary>
		/// Asks the running operation to stop after its present step; a capture reports it.
		/// </summary>
		public void AbortOperation()
		{
			if (IsOperationInProgress) m_IsAbortRequested = true;
		}

		/// <summary>
		/// Records the shot of an armed and enabled switch: starts the panel's V/I capture and adds
		/// each sample it streams (every 10 ms) to points until the firing time is over. When the
		/// panel's port cannot be opened, the SPS readings are recorded instead.
		/// </summary>
		public void CaptureShootingData(DataDisplayReader reader, int firingDurationSec, VIPointCollection points,
			EventHandler<ShootingCaptureEventArgs> captured, EventHandler<MessageEventArgs> message)
		{
			Run(() =>
			{
				Stopwatch clock = Stopwatch.StartNew();
				string error = "";
				string portName = AppSettings.Data.ComPort;
				if (!string.IsNullOrEmpty(portName) && (Port.IsOpen() || Port.Open()))
				{
					SequenceEventArgs start = null;
					new SequenceShootingCaptureStart(Port, (byte)firingDurationSec, (s, e) => start = e);
					error = start.Error;
					clock.Restart();
					byte[] packet = new byte[Command.PacketSize];
					while (start.Passed && error.Length == 0 && !m_IsAbortRequested && clock.Elapsed.TotalSeconds < firingDurationSec)
					{
						if (Port.BytesToRead < packet.Length)
						{
							Thread.Sleep(SampleRateMillisec);
							continue;
						}
						Port.Read(packet, packet.Length);
						CommandProtocolA sample = ReadSample(packet);
						if (sample == null) continue;
						if (sample.ShootingPSOvervoltageDetected) error = Strings.ShootingPSOvervoltageDetected;
						else if (sample.ShootingPSVoltPosDetected) error = Strings.PositiveShootingPSVoltageDetectedUseNegative;
						else AddSample(points, clock, sample.Data, sample.DataAD2);
					}
					ClosePort();
				}
				else if (reader != null && reader.IsConnected)
				{
					Raise(message, new MessageEventArgs(Strings.TheComPortIsClosedReadingFromSPS));
					for (clock.Restart(); !m_IsAbortRequested && clock.Elapsed.TotalSeconds < firingDurationSec; Thread.Sleep(SampleRateMillisec))
					{
						float volts, milliAmps;
						reader.Get(out volts, out milliAmps);
						AddSample(points, clock, volts, milliAmps);
					}
				}
				else
					error = StringHelper.Format("{0}: {1}", Talvevex.Communication.Strings.Port_CannotOpenPort, portName);
				Raise(captured, new ShootingCaptureEventArgs(error.Length == 0, error, m_IsAbortRequested));
			});
		}

		/// <summary>
		/// Frees the panel's port for the caller.
		/// </summary>
		public void CloseCaptureShootingDataPort()
		{
			ClosePort();
		}

		#endregion

		#region Steps

		/// <summary>
		/// Runs an operation on the worker thread, after the one before it.
		/// </summary>
		private void Run(Action operation)
		{
			lock (m_Lock)
			{
				Thread previous = m_Worker;
				m_Worker = new Thread(() =>
				{
					if (previous != null) previous.Join();
					m_IsAbortRequested = false;
					try
					{
						operation();
					}
					catch (Exception ex)
					{
						Logger.WriteOperator(ex.Message);
					}
				});
				m_Worker.IsBackground = true;
				m_Worker.Start();
			}
		}

		/// <summary>
		/// The panel's port, on the port of the settings.
		/// </summary>
		private PerfComPort Port
		{
			get
			{
				string name = AppSettings.Data.ComPort ?? "";
				if (m_Port == null || m_Port.PortName != name)
				{
					ClosePort();
					m_Port = new PerfComPort(name);
				}
				return m_Port;
			}
		}

		private void ClosePort()
		{
			if (m_Port != null) m_Port.ForcedClose();
		}

		private static void Raise<T>(EventHandler<T> handler, T args)
		{
			if (handler != null) handler(null, args);
		}

		/// <summary>
		/// A node for a switch found on the wire, of its generation.
		/// </summary>
		private static ToolNode NewNode(QueryEventArgs query)
		{
			string id = StringHelper.SwitchIdToString(query.UnitId);
			float revision;
			float.TryParse(query.Revision, NumberStyles.Float, CultureInfo.InvariantCulture, out revision);
			if (revision >= 3) return new GunV3Node(id, query.Revision);
			if (revision >= 2) return new GunV2Node(id, query.Revision);
			return new GunNode(id, query.Revision);
		}

		/// <summary>
		/// Powers the string; the release (fire) control is turned off first.
		/// </summary>
		private bool StartString(short voltage, short currentLimit, EventHandler<PSEventArgs> started, EventHandler<EventArgs> disableReleaseButton, out short lastCurrent)
		{
			Raise(disableReleaseButton, EventArgs.Empty);
			PSEventArgs start = null;
			new SequenceStart(Port, voltage, currentLimit, (s, e) => start = e);
			lastCurrent = start.CurrentNow;
			if (!m_IsAbortRequested) Raise(started, start);
			return start.Passed && !m_IsAbortRequested;
		}

		private void EndString(EventHandler<PSEventArgs> finished)
		{
			PSEventArgs end = null;
			new SequenceEnd(Port, (s, e) => end = e);
			ClosePort();
			Raise(finished, end);
		}

		/// <summary>
		/// The walk of Create and Verify: query, detonator, hibernate and current step for each
		/// switch that answers.
		/// </summary>
		private void WalkString(bool isCreating, EventHandler<PSEventArgs> started, EventHandler<QueryEventArgs> queried, EventHandler<QueryDetoEventArgs> detoQueried,
			EventHandler<SequenceEventArgs> hibernated, EventHandler<PSEventArgs> currentRead, EventHandler<PSEventArgs> finished)
		{
			short lastCurrent;
			bool passed = StartString(WLSettings.Voltage, WLSettings.CurrentLimit, started, null, out lastCurrent);
			for (int i = 0; passed && i < MaxSwitches; i++)
			{
				ToolNode tool = !isCreating && ActiveString.IsIndexValid(i) ? ActiveString[i] : null;
				QueryEventArgs query = null;
				new SequenceQuery(tool, Port, tool != null, lastCurrent, (s, e) => query = e);
				lastCurrent = query.CurrentNow;
				if (m_IsAbortRequested) return;
				ToolNode found = tool != null && tool.Id == StringHelper.SwitchIdToString(query.UnitId) ? tool : NewNode(query);
				if (isCreating && query.Passed) ActiveString.Add(found);
				Raise(queried, query);
				if (!query.Passed) break;

				new SequenceQueryDeto(found, Port, (s, e) => Raise(detoQueried, e));
				SwitchAndPSEventArgs hibernate = null;
				new SequenceVerifyHibernate(found, Port, (s, e) => hibernate = e);
				Raise(hibernated, hibernate);
				PSEventArgs current = null;
				new SequenceQueryWL_I(Port, tool != null || isCreating, found.DeltaCurrentLimit, lastCurrent, (s, e) => current = e);
				lastCurrent = current.CurrentNow;
				Raise(currentRead, current);
				passed = hibernate.Passed && current.Passed && !m_IsAbortRequested;
			}
			if (!m_IsAbortRequested) EndString(finished);
		}

		/// <summary>
		/// The switch check of the first count switches: verify (with the temperature and voltage
		/// of a safety sub), detonator, hibernate and current step for each; false at the first
		/// failure.
		/// </summary>
		private bool CheckSwitches(int count, AppSettings settings, EventHandler<SwitchAndPSEventArgs> switchChecked, EventHandler<AllSwitchesEventArgs> safetySubChecked,
			EventHandler<QueryDetoEventArgs> detoQueried, EventHandler<SequenceEventArgs> hibernated, EventHandler<PSEventArgs> psRead, ref short lastCurrent)
		{
			for (int i = 0; i < count && i < ActiveString.Count; i++)
			{
				ToolNode tool = ActiveString[i];
				SwitchAndPSEventArgs verify = null;
				new SequenceVerify(tool, Port, true, lastCurrent, (s, e) => verify = e, false);
				if (m_IsAbortRequested) return false;
				if (tool is SafetySubNode && verify.Passed)
				{
					TemperatureVoltageEventArgs reading = null;
					new SequenceQueryTemperatureVoltage(tool, Port, (s, e) => reading = e);
					double temperature = settings.IsTemperatureInCelsius ? reading.Celsius : reading.Celsius * 9 / 5 + 32;
					verify = new AllSwitchesEventArgs(reading.Passed, reading.Error, verify.UnitId, verify.CurrentNow, verify.CurrentMax, verify.Voltage, verify.DeltaCurrent, reading.Volts, temperature);
					Raise(safetySubChecked, (AllSwitchesEventArgs)verify);
				}
				else
					Raise(switchChecked, verify);
				if (!verify.Passed) return false;
				lastCurrent = verify.CurrentNow;

				new SequenceQueryDeto(tool, Port, (s, e) => Raise(detoQueried, e));
				SwitchAndPSEventArgs hibernate = null;
				new SequenceVerifyHibernate(tool, Port, (s, e) => hibernate = e);
				Raise(hibernated, hibernate);
				PSEventArgs current = null;
				new SequenceQueryWL_I(Port, true, tool.DeltaCurrentLimit, lastCurrent, (s, e) => current = e);
				lastCurrent = current.CurrentNow;
				Raise(psRead, current);
				if (!hibernate.Passed || !current.Passed || m_IsAbortRequested) return false;
			}
			return true;
		}

		private void ArmSwitch(int toolCount, short voltage, short currentLimit, EventHandler<PSEventArgs> started, EventHandler<SwitchAndPSEventArgs> switchChecked,
			EventHandler<ArmEventArgs> armed, EventHandler<EventArgs> disableReleaseButton)
		{
			short lastCurrent;
			ArmEventArgs arm = null;
			bool passed = StartString(voltage, currentLimit, started, disableReleaseButton, out lastCurrent);
			for (int i = 0; passed && i < toolCount - 1; i++)
			{
				SwitchAndPSEventArgs hibernate = null;
				new SequenceVerifyHibernate(ActiveString[i], Port, (s, e) => hibernate = e);
				Raise(switchChecked, hibernate);
				passed = hibernate.Passed && !m_IsAbortRequested;
			}
			if (m_IsAbortRequested) return;
			if (passed)
			{
				new SequenceGunArm(ActiveString[toolCount - 1], Port, (s, e) => arm = e);
				PSEventArgs reading = null;
				new SequenceQueryVI(Port, (s, e) => reading = e);
				arm = new ArmEventArgs(arm.Passed, arm.Error, arm.UnitId, arm.StateId, reading.CurrentNow, reading.CurrentMax, reading.Voltage);
			}
			Raise(armed, arm ?? new ArmEventArgs(false, "", 0, 0, -1, -1, -1));
		}

		private static CommandProtocolA ReadSample(byte[] packet)
		{
			try
			{
				CommandProtocolA sample = new CommandProtocolA(packet);
				return sample.Id == CommandId.QueryShootingPSVoltCurrent ? sample : null;
			}
			catch
			{
				return null;
			}
		}

		private void AddSample(VIPointCollection points, Stopwatch clock, float volts, float milliAmps)
		{
			float depth = points.IsDepthEnabled && WarriorDepth.IsStarted ? DepthConverter.FeetToInches(WarriorDepth.DepthInFeet) : float.NaN;
			points.Add(new VIPoint((float)clock.Elapsed.TotalSeconds, volts, milliAmps, depth));
		}

		#endregion
	}
}
