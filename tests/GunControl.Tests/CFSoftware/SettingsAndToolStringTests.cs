/*
 * Saves a tool string to a .gsi file and opens it again, and checks which tools a string counts as
 * available for firing. Each instance works in a fresh folder under the temp path, which Dispose
 * deletes with everything in it. NewString gives every string its own settings file inside that
 * folder, so the tests never share one.
 */
using System;
using System.IO;
using Talvevex.CFSoftware;
using Talvevex.Communication;
using Xunit;

namespace GunControl.Tests.CFSoftware
{
    public class SettingsAndToolStringTests : IDisposable
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static ActiveToolString NewString(string folder, params ToolNode[] tools)
        {
            var toolString = new ActiveToolString(new AppSettingsFile(Path.Combine(folder, AppSettingsFile.DefaultFileName)));
            foreach (ToolNode tool in tools) toolString.Tools.Add(tool);
            // Positions are updated once every tool has been added, so each test starts from a
            // string whose tools are already numbered.
            toolString.UpdateToolsPositions();
            return toolString;
        }

        [Fact]
        public void ToolStringIsSavedToGsiAndOpenedWithItsToolsStatusesAndWellHeader()
        {
            var gun = new GunV3Node("0Bh", "3.2") { ShotDepth = 1200, CclGrOffset = 60, FiringDurationSec = 30 };
            gun.SetFired();
            ActiveToolString saved = NewString(folder, new SafetySubNode("0Ah", "3.1"), gun, new PlugV3PowerSetReconNode("0Ch", "3.2"));
            saved.WellHeaderInfo.Well = "Well 7";
            Assert.True(saved.Save(Path.Combine(folder, "Job1.gsi")));

            // The second string starts empty and gets its state only from the file, so every
            // assert below checks what Save wrote.
            ActiveToolString opened = NewString(folder);
            opened.Open(Path.Combine(folder, "Job1.gsi"));
            Assert.Equal("Job1", opened.Name);
            Assert.Equal(folder, opened.JobFolderPath);
            Assert.Equal("Well 7", opened.WellHeaderInfo.Well);
            Assert.IsType<SafetySubNode>(opened[0]);
            Assert.IsType<PlugV3PowerSetReconNode>(opened[2]);
            GunV3Node openedGun = Assert.IsType<GunV3Node>(opened[1]);
            Assert.Equal(gun.Status, openedGun.Status);
            Assert.True(openedGun.IsFired);
            Assert.Equal("1(0Bh)", openedGun.ToString());
            // The expected 1140 equals the ShotDepth of 1200 less the CclGrOffset of 60 set on the
            // saved gun, whose StopDepth was never set directly.
            Assert.Equal(1140f, openedGun.StopDepth);
            Assert.Equal(30, openedGun.FiringDurationSec);

            // Opening a file that does not exist leaves the string empty and named NoFileName,
            // instead of keeping the tools read from Job1.
            opened.Open(Path.Combine(folder, "Missing.gsi"));
            Assert.Equal(ActiveToolString.NoFileName, opened.Name);
            Assert.Equal(0, opened.Count);
        }

        [Fact]
        public void AvailableToolsEndAtTheFirstFiredOrSkippedSwitch()
        {
            var fired = new GunV2Node("0Ch", "2.1");
            fired.SetFired();
            ActiveToolString toolString = NewString(folder, new SafetySwitchNode("0Ah", "1.1"), new GunV2Node("0Bh", "2.1"), fired, new GunV2Node("0Dh", "2.1"));
            // The fired gun sits at index 2, so only indices 0 and 1 count and AvailableTools is
            // 2.
            Assert.Equal(2, toolString.AvailableTools);
            // Index 0, the safety switch, is available yet not fireable, and index 4 lies past the
            // four tools.
            Assert.False(toolString.IsFireable(0));
            Assert.True(toolString.IsFireable(1));
            Assert.False(toolString.IsFireable(4));

            // Skipping index 1 moves the limit down to it, which leaves only the safety switch
            // available.
            toolString[1].SetSkipped();
            Assert.Equal(1, toolString.AvailableTools);
        }
    }
}
