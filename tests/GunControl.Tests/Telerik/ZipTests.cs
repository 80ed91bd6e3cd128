using System;
using System.IO;
using System.Linq;
using Telerik.WinControls.Zip;
using Telerik.WinControls.Zip.Extensions;
using Xunit;

namespace GunControl.Tests.TelerikParts
{
    public class ZipTests
    {
        [Fact]
        public void JobFilesZippedTwiceUnderOneNameUnpackAgain()
        {
            string folder = Path.Combine(Path.GetTempPath(), "zip-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string job = Path.Combine(folder, "Job1.gsi"), zip = Path.Combine(folder, "jobs.zip"), unzipped = Path.Combine(folder, "Unzipped");
                File.WriteAllText(job, "tool string");
                using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                {
                    archive.CreateEntryFromFile(job, "Job1.gsi", CompressionLevel.Best);
                    archive.CreateEntryFromFile(job, "Job1.gsi", CompressionLevel.Best);
                }
                using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Read))
                {
                    ZipFile.ExtractToDirectory(archive, unzipped);
                    Assert.Equal(new[] { "Job1.gsi", "Job1.gsi" }, archive.Entries.Select(e => e.Name));
                }
                Assert.Equal("tool string", File.ReadAllText(Path.Combine(unzipped, "Job1.gsi")));
            }
            finally { Directory.Delete(folder, true); }
        }
    }
}
