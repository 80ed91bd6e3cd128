using System;
using System.Reflection;
using System.Xml.Serialization;

namespace Talvevex.CFSoftware
{
	/// <summary>
	/// Custom type of the top, second-from-top and bottom switch. SwitchTypeSettingsForm stores
	/// the names of its choices and CreateToolStringDialog reads them under the names of the
	/// tools they become, so each pair of names is one value.
	/// </summary>
	public enum SwitchType
	{
		None = 0,
		Undefined = None,
		Safety = 1,
		Release = 2,
		Ballistic = Release,
		Regular = 3,
		Plug = Regular,
		PSSoloRecon = 4,
		PowerSet = PSSoloRecon
	}

	/// <summary>
	/// The application settings; a new instance holds the defaults.
	/// </summary>
	[Serializable]
	[XmlRoot("AppSettings")]
	public class AppSettings
	{
		public AppSettings()
		{
		}

		public AppSettings(AppSettings settings)
		{
			foreach (PropertyInfo property in GetType().GetProperties())
				if (property.CanWrite) property.SetValue(this, property.GetValue(settings));
		}

		public string Language { get; set; } = "";
		public string ComPort { get; set; } = "";
		public string JobFolderPath { get; set; } = "";
		public bool CheckPerfUnitFirmware { get; set; } = true;
		public bool IsSlowSpeedEnabled { get; set; }
		public bool IsTemperatureInCelsius { get; set; }
		public bool IsArmTimerExtended { get; set; }
		public bool IsSpeedCheckEnabled { get; set; }

		// Depth
		public bool IsWarriorDepthEnabled { get; set; }
		public bool IsWarriorStopDepthEnabled { get; set; }
		public bool IsWarriorStopDepthMandatory { get; set; }
		public string WarriorLibraryFileName { get; set; } = "";
		public int DeltaWarriorDepthInInches { get; set; } = 72;
		public bool IsDepthInFeet { get; set; } = true;
		[XmlIgnore]
		public string DepthUnit
		{
			get { return IsDepthInFeet ? "ft" : "m"; }
		}

		// Shooting power supply
		public bool IsSpsRecordingEnabled { get; set; } = true;
		public double SpsMaxVolts { get; set; } = 500;
		public double SpsMaxAmps { get; set; } = 3;

		// Tools
		public short ReleaseToolElectronicVoltage { get; set; } = 50;
		public bool AreCustomSwitchTypesUsed { get; set; }
		public SwitchType TopSwitchType { get; set; }
		public SwitchType SecondFromTopSwitchType { get; set; }
		public SwitchType BottomSwitchType { get; set; }
		public bool IsDeltaCurrentExtended { get; set; }
		public int RegularSwitchesDeltaCurrent { get; set; } = 30;
		public int ControlFireSafetySubDeltaCurrent { get; set; } = 20;
		public int ReleaseToolBallisticDeltaCurrent { get; set; } = 30;

		// PowerSet plug (set in the settings file only)
		public string PlugPowerSetInfo { get; set; } = "";
		public float PlugPowerSetMinFiringAmps { get; set; }
		public float PlugPowerSetMaxFiringAmps { get; set; }
		[XmlIgnore]
		public bool IsPSetSoloConfigurationValid
		{
			get { return !string.IsNullOrEmpty(PlugPowerSetInfo) && 0 < PlugPowerSetMinFiringAmps && PlugPowerSetMinFiringAmps < PlugPowerSetMaxFiringAmps; }
		}

		// Gun sheet
		public string LogoFilePath { get; set; } = "";
	}
}
