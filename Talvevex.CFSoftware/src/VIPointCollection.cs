using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
	/// <summary>
	/// V/I samples and their csv file: a header line, then one line a sample with time (s), volts
	/// (V), current (mA) and, when the capture took depth, depth (in), in the invariant culture.
	/// </summary>
	public class VIPointCollection : List<VIPoint>
	{
		private const string Header = "Time (s),Voltage (V),Current (mA)";
		private const string DepthHeader = ",Depth (in)";

		/// <summary>
		/// True when the samples carry a depth; Open sets it from the file.
		/// </summary>
		public bool IsDepthEnabled { get; set; }

		public void Open(string fileName)
		{
			try
			{
				Clear();
				IsDepthEnabled = false;
				foreach (string line in File.ReadAllLines(fileName))
				{
					string[] fields = line.Split(',');
					float[] values = new float[4];
					int count = 0;
					while (count < fields.Length && count < 4 && float.TryParse(fields[count], NumberStyles.Float, CultureInfo.InvariantCulture, out values[count]) && !float.IsNaN(values[count]))
						count++;
					// The header and blank lines hold no numbers and are skipped; a NaN depth (none
					// taken) leaves the line without depth.
					if (count < 3) continue;
					IsDepthEnabled = count == 4;
					Add(new VIPoint(values[0], values[1], values[2], IsDepthEnabled ? values[3] : float.NaN));
				}
			}
			catch (Exception ex)
			{
				Dialog.ShowError(StringHelper.Format("{0}: {1}. {2}", Strings.CannotOpenFile, fileName, ex.Message));
			}
		}

		public void Save(string fileName)
		{
			try
			{
				using (StreamWriter sw = new StreamWriter(fileName))
				{
					sw.WriteLine(IsDepthEnabled ? Header + DepthHeader : Header);
					foreach (VIPoint p in ToArray())
					{
						string line = string.Format(CultureInfo.InvariantCulture, "{0:0.###},{1:0.###},{2:0.###}", p.Time, p.Voltage, p.Current);
						sw.WriteLine(IsDepthEnabled ? line + string.Format(CultureInfo.InvariantCulture, ",{0:0.#}", p.DepthInInches) : line);
					}
				}
			}
			catch (Exception ex)
			{
				Dialog.ShowError(StringHelper.Format("{0}: {1}. {2}", Strings.CannotSaveToFile, fileName, ex.Message));
			}
		}
	}
}
