using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
	/// <summary>
	/// The application settings and the XML file that holds them (AppSettings.xml in the data
	/// folder). Depths are kept in inches and shown in feet or meters.
	/// </summary>
	public class AppSettingsFile
	{
		public const string DefaultFileName = "AppSettings.xml";

		private readonly string m_FileName;

		/// <summary>
		/// Loads the file; a missing or unreadable file leaves the defaults.
		/// </summary>
		public AppSettingsFile(string fileName)
		{
			m_FileName = fileName;
			Data = new AppSettings();
			try
			{
				if (File.Exists(fileName))
				{
					using (StreamReader sr = new StreamReader(fileName))
					{
						XmlTextReader rdr = new XmlTextReader(sr);
						rdr.XmlResolver = null;
						XmlSerializer ser = new XmlSerializer(typeof(AppSettings));
						if (ser.CanDeserialize(rdr))
							Data = (AppSettings)ser.Deserialize(rdr);
					}
				}
			}
			catch (Exception ex)
			{
				Dialog.ShowError(StringHelper.Format("{0}: {1}. {2} {3}", Strings.CannotOpenFile, fileName, ex.Message, Strings.TheSoftwareWillUseTheDefaultSettings));
			}
		}

		public AppSettings Data { get; private set; }

		public void Save()
		{
			try
			{
				Directory.CreateDirectory(Path.GetDirectoryName(m_FileName));
				using (StreamWriter sw = new StreamWriter(m_FileName))
				{
					XmlSerializer ser = new XmlSerializer(typeof(AppSettings));
					ser.Serialize(sw, Data);
				}
			}
			catch (Exception ex)
			{
				Dialog.ShowError(StringHelper.Format("{0}: {1}. {2}", Strings.CannotSaveToFile, m_FileName, ex.Message));
			}
		}

		/// <summary>
		/// Inches to the depth unit of the settings, rounded to 0.1 ft or 0.1 m.
		/// </summary>
		public float ConvertInchesToUnit(float inches)
		{
			return Data.IsDepthInFeet ? DepthConverter.InchesToFeet(inches) : DepthConverter.InchesToMeters(inches);
		}

		/// <summary>
		/// A value in the depth unit of the settings to whole inches.
		/// </summary>
		public float ConvertUnitToInches(float value)
		{
			return Data.IsDepthInFeet ? DepthConverter.FeetToInches(value) : DepthConverter.MetersToInches(value);
		}

		public override string ToString()
		{
			return string.Join(Environment.NewLine, typeof(AppSettings).GetProperties()
				.Select(p => StringHelper.Format("{0}={1}", p.Name, p.GetValue(Data))));
		}
	}
}
