using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
	/// <summary>
	/// The data folder and the file chores of the program. None of the file chores throws.
	/// </summary>
	public static class FileManager
	{
		/// <summary>
		/// The data folder (job folders, VIPlots, manuals), ending with a separator.
		/// </summary>
		public static string TitanDataPath { get; internal set; } =
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Titan") + Path.DirectorySeparatorChar;

		/// <summary>
		/// The install folder, which holds the default WscSettings.xml and the shipped files.
		/// </summary>
		public static string AssemblyPath
		{
			get { return Path.GetDirectoryName(typeof(FileManager).Assembly.Location); }
		}

		public static string Version
		{
			get
			{
				AssemblyName name = (Assembly.GetEntryAssembly() ?? typeof(FileManager).Assembly).GetName();
				return name.Name + " v. " + name.Version;
			}
		}

		/// <summary>
		/// A .pdf opens in the program's own viewer (its caption is the path, so the program finds
		/// it again); any other file opens with the system's viewer. The viewer is looked up in the
		/// loaded assemblies, the program's or a host's that loaded it.
		/// </summary>
		public static void OpenFile(string fileName)
		{
			try
			{
				Type viewer = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("GunControl.PdfViewerForm")).FirstOrDefault(t => t != null);
				if (viewer != null && string.Equals(Path.GetExtension(fileName), ".pdf", StringComparison.OrdinalIgnoreCase))
					((Form)Activator.CreateInstance(viewer, fileName)).Show();
				else
					Process.Start(fileName);
			}
			catch (Exception ex)
			{
				Dialog.ShowError(StringHelper.Format("{0}: {1}. {2}", Strings.CannotOpenFile, fileName, ex.Message));
			}
		}

		/// <summary>
		/// Renames a file, replacing any file that already has the new name.
		/// </summary>
		public static void RenameFile(string fromFileName, string toFileName)
		{
			try
			{
				if (File.Exists(fromFileName))
				{
					DeleteFile(toFileName);
					File.Move(fromFileName, toFileName);
				}
			}
			catch
			{
			}
		}

		public static void DeleteFile(string fileName)
		{
			try
			{
				if (File.Exists(fileName)) File.Delete(fileName);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Deletes a folder with everything in it.
		/// </summary>
		public static void DeleteFolder(string folderPath)
		{
			try
			{
				if (Directory.Exists(folderPath)) Directory.Delete(folderPath, true);
			}
			catch
			{
			}
		}
	}
}
