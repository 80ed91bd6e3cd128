using System.IO;
using MelleBex;
using Xunit;

namespace GunControl.Tests.Communication
{
    public class GunListTests
    {
        [Fact]
        public void GunListSavedWithThe30SecondWindowLoadsWithIt()
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            var saved = new GunNodes { GsiW30 = true };
            saved.Add(new GunNode("1", "", "0Ah", "3.2"));
            try
            {
                saved.SaveToXML(file);
                var loaded = new GunNodes();
                Assert.True(loaded.Load(file));
                Assert.True(loaded.GsiW30);
                Assert.False(loaded.GsiPlug);
                Assert.Equal("0Ah", loaded[0].UnitId);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
