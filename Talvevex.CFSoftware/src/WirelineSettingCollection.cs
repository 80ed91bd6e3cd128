/*
 * Keeps named settings, each holding min, max and initial values as strings, in a list that can be
 * filled with three defaults, looked up by name and stored as XML. The typed properties parse and
 * write the Init string of a fixed entry, so that entry must already exist, as it does after
 * CreateDefaultSettings or a matching Open. Open and Save report failures in an error dialog
 * rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
	/// <summary>
	/// One setting whose four values are written as XML attributes of the same names.
	/// </summary>
	[Serializable]
	public class WscSetting
	{
		private string m_Name = "";
		private string m_Min = "";
		private string m_Max = "";
		private string m_Init = "";

		public WscSetting()
		{

		}
		public WscSetting(string name)
		{
			Name = name;
		}
		public WscSetting(string name, string min, string max, string init)
		{
			Name = name;
			Min = min;
			Max = max;
			Init = init;
		}

		#region Public properties
		[XmlAttribute("Name")]
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}
		[XmlAttribute("Min")]
		public string Min
		{
			get { return m_Min; }
			set { m_Min = value; }
		}
		[XmlAttribute("Max")]
		public string Max
		{
			get { return m_Max; }
			set { m_Max = value; }
		}
		[XmlAttribute("Init")]
		public string Init
		{
			get { return m_Init; }
			set { m_Init = value; }
		}
		#endregion
	}

	[Serializable]
	[XmlRoot("WscSettings")]
	public class WirelineSettingCollection : List<WscSetting>
	{
		#region Constructor / Destructor
		public WirelineSettingCollection()
		{
		}
		/// <summary>
		/// Builds new WscSetting objects, so edits to the copy leave the source entries unchanged.
		/// </summary>
		public WirelineSettingCollection(WirelineSettingCollection settings)
		{
			foreach(WscSetting s in settings)
			{
				Add(new WscSetting(s.Name, s.Min, s.Max, s.Init));
			}
		}
		#endregion
		#region Public functions
		/// <summary>
		/// Clear runs first, so earlier entries, custom ones included, do not survive.
		/// </summary>
		public void CreateDefaultSettings()
		{
			Clear();
			Add(new WscSetting("PS Volt Setting", "20", "60", "40"));
			Add(new WscSetting("PS ma Setting", "75", "180", "125"));
			Add(new WscSetting("Fire ma Setting", "100", "180", "170"));
		}
		#endregion
		#region Public properties
		/// <summary>
		/// With the defaults, Voltage reads "40" and returns 40; setting it to 45 stores "45". If
		/// the entry is missing, the indexer returns null and the access fails.
		/// </summary>
		public short Voltage { get { return short.Parse(this["PS Volt Setting"].Init); } set { this["PS Volt Setting"].Init = value.ToString(StringHelper.InvariantCulture); } }
		public short CurrentLimit { get { return short.Parse(this["PS ma Setting"].Init); } set { this["PS ma Setting"].Init = value.ToString(StringHelper.InvariantCulture); } }
		public short FireCurrentLimit { get { return short.Parse(this["Fire ma Setting"].Init); } set { this["Fire ma Setting"].Init = value.ToString(StringHelper.InvariantCulture); } }
		public WscSetting this[string name]
		{
			get
			{
				int i = GetIndex(name);
				return i < 0 ? null : this[i];
			}
			// The name must exist: a missing name gives index -1, which the list rejects.
			set
			{
				this[GetIndex(name)] = value;
			}
		}
		#endregion
		#region Private functions
		/// <summary>
		/// Linear scan in which the first match wins when names repeat; returns -1 when nothing
		/// matches.
		/// </summary>
		private int GetIndex(string name)
		{
			for (int i = 0; i < Count; ++i)
			{
				WscSetting item = this[i];
				if (item.Name == name) return i;
			}
			return -1;
		}
		#endregion Private Functions
		#region Open/Save
		public void Open(string fileName)
		{
			try
			{
				if (!string.IsNullOrEmpty(fileName))
				{
					if (File.Exists(fileName))
					{
						using (StreamReader sr = new StreamReader(fileName))
						{
							XmlTextReader rdr = new XmlTextReader(sr);
							rdr.XmlResolver = null;
							XmlSerializer ser = new XmlSerializer(GetType());
							// A missing file or a document the serializer cannot read leaves the
							// collection unchanged.
							if (ser.CanDeserialize(rdr))
							{
								WirelineSettingCollection settings = (WirelineSettingCollection)ser.Deserialize(rdr);
								// Clearing only after a successful read keeps the old contents if
								// deserialization throws.
								Clear();
								AddRange(settings);
							}
						}
					}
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
				if (!string.IsNullOrEmpty(fileName))
				{
					using (StreamWriter sw = new StreamWriter(fileName))
					{
						XmlSerializer ser = new XmlSerializer(GetType());
						ser.Serialize(sw, this);
					}
				}
			}
			catch (Exception ex)
			{
				Dialog.ShowError(StringHelper.Format("{0}: {1}. {2}", Strings.CannotSaveToFile, fileName, ex.Message));
			}
		}
		#endregion
	}
}
