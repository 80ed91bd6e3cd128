/*
 * Collects the files that belong to named jobs in a job folder, picking them by a fixed set of
 * wildcard patterns. It either copies them into another existing folder or packs them into a zip
 * archive. The zip path builds the archive, then checks it by extracting it into an "Unzipped"
 * folder beside the archive and confirming that each entry arrived there. A failed check or an
 * exception removes the archive. Both public operations report the outcome as a bool and do not
 * throw from inside their try blocks.
 */
using System.IO;

using Telerik.WinControls.Zip;
using Telerik.WinControls.Zip.Extensions;


namespace Talvevex.CFSoftware
{
    public class JobsExporter
    {
        /// <summary>
        /// The patterns go to DirectoryInfo.GetFiles, so * matches any run of characters and ?
        /// matches exactly one.
        /// </summary>
        private static string[] FileNames(string a_JobName)
        {
						return new string[6] { a_JobName + ".*", a_JobName + "_*(*h)?.csv", a_JobName + "_*-*-*_*-*-*.csv",
																																	 a_JobName + "_SpsLog_*_*.bin", a_JobName + "_*(*h)_release_?.csv", a_JobName + "_*(*h)_attach_?.csv" };
        }

        public static bool CopyToFolder(string jobName, string jobFolderPath, string toFolderPath)
        {
            return CopyToFolder(new string[] { jobName }, jobFolderPath, toFolderPath);
        }

        public static bool CopyToFolder(string[] jobNames, string jobFolderPath, string toFolderPath)
        {
            // The source and destination are compared as case-insensitive strings, not as resolved
            // folders. No destination folder is created, so a missing one returns false before
            // anything is copied.
            bool b_DestinyPathIsValid = jobNames.Length > 0 && string.Compare(jobFolderPath, toFolderPath, true) != 0 && Directory.Exists(toFolderPath);

            try
            {
                if (b_DestinyPathIsValid == true)
                {
                    foreach (string name in jobNames)
                    {
                        string[] l_Filenames = FileNames(name);
                        DirectoryInfo l_FromFolder = new DirectoryInfo(jobFolderPath);
                        foreach (var l_Pattern in l_Filenames)
                        {
                            // If jobFolderPath does not exist, GetFiles throws and the catch below
                            // turns the result false.
                            FileInfo[] l_FileInfos = l_FromFolder.GetFiles(l_Pattern);
                            foreach (FileInfo fileInfo in l_FileInfos)
                                File.Copy(Path.Combine(jobFolderPath, fileInfo.Name), Path.Combine(toFolderPath, fileInfo.Name), true);
                        }
                    }
                }
            }
            catch
            {
                // Files copied before the failure stay in the destination folder.
                b_DestinyPathIsValid = false;
            }

            return b_DestinyPathIsValid;
        }

        public static bool ExportToZipFile(string[] jobNames, string jobFolderPath, string zipFilePath)
        {
            bool b_Export = false;
            try
            {
                // An empty job list returns false without touching any file.
                if (jobNames.Length > 0)
                {
                    CreateZipFile(jobNames, jobFolderPath, zipFilePath);
                    b_Export = CheckIfOpeningTheZipFileIsPossible(zipFilePath);
                    // This handles only a failed check. The catch below handles exceptions and
                    // also removes the test folder.
                    if (!b_Export && File.Exists(zipFilePath))
                        File.Delete(zipFilePath);
                }
            }
            catch
            {
                // A failed export leaves no partial archive nor test unpack behind.
                b_Export = false;
                FileManager.DeleteFile(zipFilePath);
                FileManager.DeleteFolder(Path.Combine(Path.GetDirectoryName(zipFilePath), "Unzipped"));
            }
            return b_Export;
        }

        private static void CreateZipFile(string[] jobNames, string jobFolderPath, string zipFilePath)
        {
            FileManager.DeleteFile(zipFilePath);
            // The using block closes the archive before the check reopens it for reading.
            using (ZipArchive l_ZipArchive = ZipFile.Open(zipFilePath, ZipArchiveMode.Create))
            {
                foreach (var jobName in jobNames)
                    AppendJobFilesToZipFile(l_ZipArchive, jobName, jobFolderPath);
            }
        }

        private static bool CheckIfOpeningTheZipFileIsPossible(string zipFilePath)
        {
            bool b_Export = true;
            // For example, C:\Out\jobs.zip is unpacked into C:\Out\Unzipped. Any folder already
            // there with that name is deleted both before and after the check.
            string destinationDirectoryName = Path.Combine(Path.GetDirectoryName(zipFilePath), "Unzipped");
            FileManager.DeleteFolder(destinationDirectoryName);
            using (ZipArchive l_ZipArchive = ZipFile.Open(zipFilePath, ZipArchiveMode.Read))
            {
                ZipFile.ExtractToDirectory(l_ZipArchive, destinationDirectoryName);
                foreach (var entry in l_ZipArchive.Entries)
                {
                    // Only the bare entry name is checked. This works because AppendFilesToZip
                    // stores each file without folders, so every file unpacks directly into the
                    // test folder.
                    var l_FilePath = Path.Combine(destinationDirectoryName, entry.Name);
                    if (!File.Exists(l_FilePath))
                    {
                        b_Export = false;
                        break;
                    }
                }
            }
            // This is skipped if extraction throws; ExportToZipFile's catch then deletes the
            // folder.
            FileManager.DeleteFolder(destinationDirectoryName);
            return b_Export;
        }

        #region private methods 
        private static void AppendJobFilesToZipFile(ZipArchive zipArchive, string jobName, string jobFolderPath)
        {
						// These are the same patterns CopyToFolder uses, so zipping and copying
						// select the same files.
						string[] l_Filenames = FileNames(jobName);
            DirectoryInfo l_JobFolder = new DirectoryInfo(jobFolderPath);
						foreach (var l_Pattern in l_Filenames)
            {
                FileInfo[] l_FileInfos = l_JobFolder.GetFiles(l_Pattern);
                AppendFilesToZip(zipArchive, l_FileInfos);
        }
		}

        private static void AppendFilesToZip(ZipArchive zipArchive, FileInfo[] fileInfos)
        {
            foreach (FileInfo fInfo in fileInfos)
            {
                // A file that cannot be read fails the export.
                zipArchive.CreateEntryFromFile(fInfo.FullName, fInfo.Name, CompressionLevel.Best);
            }
        }
        #endregion
    }
}
