/*
 * Models the ballistic release tool as a GunNode that changes only its name and its default
 * position "R1". Firing, the 12- or 30-second duration and command support all follow the gun
 * behavior.
 */
using System.Xml.Serialization;

namespace Talvevex.Communication
{
    public class ReleaseToolBallisticNode : GunNode
    {
        public const int MaxVoltWithEBFire = 100;

        public const string ToolName = "Talvevex Release Tool - Ballistic";
        public const string ToolPosition = "R";

        public ReleaseToolBallisticNode() : base()
        {
        }

        public ReleaseToolBallisticNode(string id, string revision) : base(id, revision, "R1")
        {
        }

        public override string Name => ToolName;
    }
}
