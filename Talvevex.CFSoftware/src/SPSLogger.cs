using System;
using System.IO;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
	/// <summary>
	/// The SPS log of a job, &lt;job&gt;_SpsLog_yyyy-MM-dd_HH-mm-ss.bin beside the tool string. Each
	/// record is the time (DateTime.ToBinary, 8 bytes), a kind byte and its data: 0 connection
	/// state (byte); 1 panel data (Voltage, ActualVoltage, Amps, arm knob byte, drum knob byte,
	/// fire enabled, positive); 2 message (length-prefixed string).
	/// </summary>
	public class SPSLogger
	{
		public enum ConnectionState
		{
			Connected,
			Disconnected
		}

		private string m_FileName = "";

		/// <summary>
		/// Starts a new log for the job files named "&lt;prefix&gt;...". An empty prefix (no job)
		/// stops logging.
		/// </summary>
		public void SetUpJobLogFile(string prefix)
		{
			m_FileName = string.IsNullOrEmpty(prefix) ? "" : prefix + "SpsLog_" + DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss", StringHelper.InvariantCulture) + ".bin";
		}

		public void SetState(ConnectionState state)
		{
			Write(0, w => w.Write((byte)state));
		}

		public void ProcessData(SPSPanelData data)
		{
			Write(1, w =>
			{
				w.Write(data.Voltage);
				w.Write(data.ActualVoltage);
				w.Write(data.Amps);
				w.Write((byte)data.ArmKnobState);
				w.Write((byte)data.DrumKnobState);
				w.Write(data.IsFireEnabled);
				w.Write(data.IsPositive);
			});
		}

		public void LogMessage(string message)
		{
			Write(2, w => w.Write(message ?? ""));
		}

		private void Write(byte kind, Action<BinaryWriter> writeData)
		{
			try
			{
				if (m_FileName.Length > 0)
				{
					using (BinaryWriter w = new BinaryWriter(File.Open(m_FileName, FileMode.Append)))
					{
						w.Write(DateTime.Now.ToBinary());
						w.Write(kind);
						writeData(w);
					}
				}
			}
			catch
			{
			}
		}
	}
}
