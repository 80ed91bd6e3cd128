using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
	/// <summary>
	/// The well header of a tool string, printed on its gun sheet.
	/// </summary>
	[Serializable]
	public class WellHeaderInfo
	{
		public string Service { get; set; } = "";
		public string ServiceCompany { get; set; } = "";
		public string OperatingCompany { get; set; } = "";
		public string Well { get; set; } = "";
		public string Field { get; set; } = "";
		public string County { get; set; } = "";
		public string State { get; set; } = "";
		public string ApiNumber { get; set; } = "";
	}

	/// <summary>
	/// The .gsi file of a tool string: its well header and its tools from the top down.
	/// </summary>
	[Serializable]
	[XmlRoot("ToolString")]
	public class ToolStringFile
	{
		[XmlAttribute]
		public bool IsReconMisfireDetected { get; set; }
		public WellHeaderInfo WellHeaderInfo { get; set; } = new WellHeaderInfo();
		public List<ToolNode> Tools { get; set; } = new List<ToolNode>();
	}

	/// <summary>
	/// The open tool string (job): its tools from the top (index 0) down, kept in a .gsi file in
	/// a job folder. Its name is the file name, or NoGsiFileLoaded.
	/// </summary>
	public class ActiveToolString
	{
		public const string NoFileName = "NoGsiFileLoaded";
		private const int MaxCsvFilesPerName = 9;

		private readonly AppSettingsFile m_Settings;

		public ActiveToolString(AppSettingsFile settings)
		{
			m_Settings = settings;
			Clear();
		}

		public string Name { get; private set; }

		/// <summary>
		/// The .gsi file, "" when none is open.
		/// </summary>
		public string GSIFilePath { get; private set; }

		/// <summary>
		/// The folder of the .gsi file, or the job folder of the settings when none is open.
		/// </summary>
		public string JobFolderPath
		{
			get { return GSIFilePath.Length > 0 ? Path.GetDirectoryName(GSIFilePath) : m_Settings.Data.JobFolderPath; }
		}

		public WellHeaderInfo WellHeaderInfo { get; private set; }

		public bool IsReconMisfireDetected { get; set; }

		/// <summary>
		/// The tools, bindable to a grid.
		/// </summary>
		public BindingList<ToolNode> Tools { get; } = new BindingList<ToolNode>();

		public IList<ToolNode> Items
		{
			get { return Tools; }
		}

		public int Count
		{
			get { return Tools.Count; }
		}

		public ToolNode this[int index]
		{
			get { return Tools[index]; }
			set { Tools[index] = value; }
		}

		public ToolNode BottomMostTool
		{
			get { return Count > 0 ? Tools[Count - 1] : null; }
		}

		/// <summary>
		/// The switches still in use: those above the first fired, skipped or set one from the
		/// top, counted as the tool string's legacy records count them.
		/// </summary>
		public int AvailableTools
		{
			get
			{
				MelleBex.GunNodes records = new MelleBex.GunNodes();
				records.AddRange(Tools.Select(t => new MelleBex.GunNode(t.Position, t.Status, t.Id, t.Revision)));
				return records.Available;
			}
		}

		public void Clear()
		{
			Tools.Clear();
			Name = NoFileName;
			GSIFilePath = "";
			WellHeaderInfo = new WellHeaderInfo();
			IsReconMisfireDetected = false;
		}

		/// <summary>
		/// Adds a tool found on the wire without telling the bound grid (the caller resets it).
		/// </summary>
		internal void Add(ToolNode tool)
		{
			Tools.RaiseListChangedEvents = false;
			Tools.Add(tool);
			Tools.RaiseListChangedEvents = true;
			UpdateToolsPositions();
			UpdateDeltaCurrents();
		}

		/// <summary>
		/// Opens the tool string again from its file, dropping any change.
		/// </summary>
		public void Open()
		{
			Open(GSIFilePath);
		}

		/// <summary>
		/// Opens a .gsi file; with no such file the string is cleared. The logs follow the string.
		/// </summary>
		public void Open(string fileName)
		{
			Clear();
			try
			{
				if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
				{
					using (StreamReader sr = new StreamReader(fileName))
					{
						XmlTextReader rdr = new XmlTextReader(sr);
						rdr.XmlResolver = null;
						XmlSerializer ser = new XmlSerializer(typeof(ToolStringFile));
						if (ser.CanDeserialize(rdr))
						{
							ToolStringFile file = (ToolStringFile)ser.Deserialize(rdr);
							file.Tools.ForEach(Tools.Add);
							WellHeaderInfo = file.WellHeaderInfo;
							IsReconMisfireDetected = file.IsReconMisfireDetected;
							SetFileName(fileName);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Dialog.ShowError(StringHelper.Format("{0}: {1}. {2}", Strings.CannotOpenFile, fileName, ex.Message));
			}
		}

		public void Save()
		{
			Save(GSIFilePath);
		}

		/// <summary>
		/// Saves the tool string to a .gsi file, which becomes its file and gives its name.
		/// </summary>
		public bool Save(string fileName)
		{
			try
			{
				using (StreamWriter sw = new StreamWriter(fileName))
				{
					ToolStringFile file = new ToolStringFile { IsReconMisfireDetected = IsReconMisfireDetected, WellHeaderInfo = WellHeaderInfo, Tools = Tools.ToList() };
					new XmlSerializer(typeof(ToolStringFile)).Serialize(sw, file);
				}
				SetFileName(fileName);
				return true;
			}
			catch (Exception ex)
			{
				Dialog.ShowError(StringHelper.Format("{0}: {1}. {2}", Strings.CannotSaveToFile, fileName, ex.Message));
				return false;
			}
		}

		private void SetFileName(string fileName)
		{
			GSIFilePath = fileName;
			Name = Path.GetFileNameWithoutExtension(fileName);
			Logger.FileName = Name;
			Logger.FolderPath = JobFolderPath;
		}

		public bool IsIndexValid(int index)
		{
			return index >= 0 && index < Count;
		}

		/// <summary>
		/// Whether the switch at index can be armed: a fireable tool, or the electronic release
		/// tool, which is armed to be released.
		/// </summary>
		public bool IsFireable(int index)
		{
			return IsIndexValid(index) && (ToolString.IsFireable(this[index]) || this[index] is MotorizedReleaseToolNode);
		}

		public bool IsDepthApplicable(int index)
		{
			return IsIndexValid(index) && ToolString.IsDepthApplicable(this[index].Name);
		}

		public bool IsToolFound(Type type)
		{
			return Tools.Any(type.IsInstanceOfType);
		}

		public bool IsGunFound()
		{
			return Tools.Any(t => ToolString.IsFireable(t) && !ToolString.IsPlug(t) && !ToolString.IsRelease(t));
		}

		public bool IsPlugFound()
		{
			return Tools.Any(ToolString.IsPlug);
		}

		/// <summary>
		/// Sets each tool's delta current limit from the settings: the safety sub's, the ballistic
		/// release tool's or the regular switches' value, or the tool's maximum when the delta
		/// currents are extended, within the tool's range.
		/// </summary>
		public void UpdateDeltaCurrents()
		{
			UpdateDeltaCurrents(m_Settings.Data);
		}

		internal void UpdateDeltaCurrents(AppSettings settings)
		{
			foreach (ToolNode tool in Tools)
			{
				int limit = tool is SafetySubNode ? settings.ControlFireSafetySubDeltaCurrent
					: ToolString.IsReleaseBallistic(tool) ? settings.ReleaseToolBallisticDeltaCurrent
					: settings.RegularSwitchesDeltaCurrent;
				if (settings.IsDeltaCurrentExtended) limit = tool.MaxDeltaCurrentLimit;
				tool.DeltaCurrentLimit = Math.Max(tool.MinDeltaCurrentLimit, Math.Min(tool.MaxDeltaCurrentLimit, limit));
			}
		}

		/// <summary>
		/// Numbers the guns from the bottom (1 is the bottom-most gun); the other tools keep the
		/// position code of their kind (P plug, S safety, R release).
		/// </summary>
		public void UpdateToolsPositions()
		{
			int gun = 0;
			for (int i = Count - 1; i >= 0; i--)
			{
				ToolNode tool = this[i];
				if (ToolString.IsFireable(tool) && !ToolString.IsPlug(tool) && !ToolString.IsRelease(tool))
					tool.Position = (++gun).ToString(StringHelper.InvariantCulture);
			}
		}

		/// <summary>
		/// The next free name for a V/I capture of a tool: &lt;job folder&gt;\&lt;name&gt;_&lt;tool&gt;&lt;n&gt;.csv.
		/// </summary>
		public bool GetCsvFileName(int toolIndex, ref string fileName)
		{
			return GetCsvFileName(Name + "_" + this[toolIndex], ref fileName);
		}

		/// <summary>
		/// The next free name &lt;job folder&gt;\&lt;prefix&gt;&lt;n&gt;.csv, n from 1 to 9; false when all
		/// are taken.
		/// </summary>
		public bool GetCsvFileName(string prefix, ref string fileName)
		{
			for (int n = 1; n <= MaxCsvFilesPerName; n++)
			{
				string name = Path.Combine(JobFolderPath, prefix + n.ToString(StringHelper.InvariantCulture) + ".csv");
				if (!File.Exists(name))
				{
					fileName = name;
					return true;
				}
			}
			return false;
		}

		public override string ToString()
		{
			return string.Join(Environment.NewLine, Tools.Select(t => StringHelper.Format("{0} {1} rev. {2} {3}", t, t.Name, t.Revision, t.Status)));
		}
	}
}
