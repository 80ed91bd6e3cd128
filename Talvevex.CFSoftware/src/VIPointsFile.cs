using System;
using System.Diagnostics;
using System.IO;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
	/// <summary>
	/// V/I samples recorded as they come: each one is timed from the first sample after Clear, and
	/// takes the depth when the depth system is on.
	/// </summary>
	public class VIPointsFile : VIPointCollection
	{
		private readonly AppSettings m_Settings;
		private readonly WarriorDepth m_Depth;
		private readonly Stopwatch m_Clock = new Stopwatch();
		private DateTime m_StartTime;

		public VIPointsFile(AppSettings settings, WarriorDepth depth)
		{
			m_Settings = settings;
			m_Depth = depth;
		}

		public void Add(float volts, float milliAmps)
		{
			if (Count == 0)
			{
				m_StartTime = DateTime.Now;
				m_Clock.Restart();
				IsDepthEnabled = m_Settings.IsWarriorDepthEnabled && m_Depth.IsStarted;
			}
			float depth = IsDepthEnabled ? DepthConverter.FeetToInches(m_Depth.DepthInFeet) : float.NaN;
			Add(new VIPoint((float)m_Clock.Elapsed.TotalSeconds, volts, milliAmps, depth));
		}

		/// <summary>
		/// Saves the samples as VIPlots\yyyy-MM-dd_HH-mm-ss.csv (the time of the first sample) in
		/// the data folder and returns the file name.
		/// </summary>
		public string SaveToVIPlots()
		{
			string folder = Path.Combine(FileManager.TitanDataPath, "VIPlots");
			Directory.CreateDirectory(folder);
			string fileName = Path.Combine(folder, m_StartTime.ToString("yyyy-MM-dd_HH-mm-ss", StringHelper.InvariantCulture) + ".csv");
			Save(fileName);
			return fileName;
		}
	}
}
