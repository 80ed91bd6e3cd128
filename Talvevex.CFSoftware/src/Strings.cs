/*
 * Looks up localized strings: every property fetches its own key through one shared
 * ResourceManager over this assembly's Strings resources. It passes Culture, and when Culture is
 * null the manager falls back to the current UI culture.
 */
namespace Talvevex.CFSoftware
{
	/// <summary>
	///   A strongly-typed resource class, for looking up localized strings (Strings.resx).
	/// </summary>
	public class Strings
	{
		private static global::System.Resources.ResourceManager resourceMan;

		/// <summary>
		/// The internal constructor keeps other assemblies from creating instances, and every
		/// member is static.
		/// </summary>
		internal Strings()
		{
		}

		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// The manager is created on first access and then reused by every property.
				if (object.ReferenceEquals(resourceMan, null))
					resourceMan = new global::System.Resources.ResourceManager("Talvevex.CFSoftware.Strings", typeof(Strings).Assembly);
				return resourceMan;
			}
		}

		public static global::System.Globalization.CultureInfo Culture { get; set; }

		/// <summary>
		/// GetString returns null for a key the resources lack, so a missing entry comes back as
		/// null rather than as an error.
		/// </summary>
		public static string CannotOpenFile { get { return ResourceManager.GetString("CannotOpenFile", Culture); } }
		public static string CannotSaveToFile { get { return ResourceManager.GetString("CannotSaveToFile", Culture); } }
		public static string Deto { get { return ResourceManager.GetString("Deto", Culture); } }
		public static string Missing { get { return ResourceManager.GetString("Missing", Culture); } }
		public static string Ohms { get { return ResourceManager.GetString("Ohms", Culture); } }
		public static string Pass { get { return ResourceManager.GetString("Pass", Culture); } }
		public static string PositiveShootingPSVoltageDetectedUseNegative { get { return ResourceManager.GetString("PositiveShootingPSVoltageDetectedUseNegative", Culture); } }
		public static string ShootingPSOvervoltageDetected { get { return ResourceManager.GetString("ShootingPSOvervoltageDetected", Culture); } }
		public static string TheComPortIsClosedReadingFromSPS { get { return ResourceManager.GetString("TheComPortIsClosedReadingFromSPS", Culture); } }
		public static string TheSoftwareWillUseTheDefaultSettings { get { return ResourceManager.GetString("TheSoftwareWillUseTheDefaultSettings", Culture); } }
	}
}
