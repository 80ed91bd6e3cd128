namespace Talvevex.CFSoftware
{
	/// <summary>
	/// The latest shooting power supply reading of the SPS display, handed to the operations that
	/// run off the UI thread.
	/// </summary>
	public class DataDisplayReader
	{
		private readonly object m_Lock = new object();
		private float m_Volts;
		private float m_MilliAmps;

		public bool IsConnected { get; set; }

		public short CommunicationVoltage { get; set; }

		public void Set(float volts, float milliAmps)
		{
			lock (m_Lock)
			{
				m_Volts = volts;
				m_MilliAmps = milliAmps;
			}
		}

		public void Get(out float volts, out float milliAmps)
		{
			lock (m_Lock)
			{
				volts = m_Volts;
				milliAmps = m_MilliAmps;
			}
		}
	}
}
