// Stands in for Telerik.WinControls.Zip (Telerik's zip library): the archive calls JobsExporter makes, on System.IO.Compression.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sys = System.IO.Compression;

namespace Telerik.WinControls.Zip
{
    public enum ZipArchiveMode { Create, Read }
    public enum CompressionLevel { Best }

    public class ZipArchiveEntry
    {
        internal readonly Sys.ZipArchiveEntry Entry;
        internal ZipArchiveEntry(Sys.ZipArchiveEntry entry) { Entry = entry; }
        public string Name => Entry.Name;
    }

    public class ZipArchive : System.IDisposable
    {
        internal readonly Sys.ZipArchive Archive;
        internal ZipArchive(Sys.ZipArchive archive) { Archive = archive; }
        public IEnumerable<ZipArchiveEntry> Entries => Archive.Entries.Select(e => new ZipArchiveEntry(e)).ToList();
        public void Dispose() => Archive.Dispose();
    }
}

namespace Telerik.WinControls.Zip.Extensions
{
    public static class ZipFile
    {
        public static ZipArchive Open(string path, ZipArchiveMode mode) =>
            new ZipArchive(Sys.ZipFile.Open(path, mode == ZipArchiveMode.Create ? Sys.ZipArchiveMode.Create : Sys.ZipArchiveMode.Read));

        /// <summary>
        /// The level argument is ignored here, and every entry is written at
        /// System.IO.Compression's Optimal level, whereas Telerik's CompressionLevel.Best asks for
        /// its strongest compression.
        /// </summary>
        public static void CreateEntryFromFile(this ZipArchive archive, string sourceFileName, string entryName, CompressionLevel level) =>
            Sys.ZipFileExtensions.CreateEntryFromFile(archive.Archive, sourceFileName, entryName, Sys.CompressionLevel.Optimal);

        // Entries written more than once under one name overwrite each other, the last one winning.
        public static void ExtractToDirectory(ZipArchive archive, string destinationDirectoryName)
        {
            foreach (var entry in archive.Archive.Entries)
            {
                var path = Path.GetFullPath(Path.Combine(destinationDirectoryName, entry.FullName));
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                if (entry.Name.Length > 0) Sys.ZipFileExtensions.ExtractToFile(entry, path, true);
            }
        }
    }
}
