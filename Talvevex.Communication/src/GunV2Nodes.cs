/*
 * Declares the second-generation switch node and the plug, PowerSet plug, ballistic release tool
 * and safety switch built on it. Each class hides the inherited ToolName with its own constant
 * through new and returns it from Name, so the text a node reports depends on its runtime type.
 * Plugs place themselves at PlugNode.ToolPosition and set FiringDurationSec to DetoWin30Sec, the
 * release tool sits at position R1, and the safety switch pins its firing duration to 0.
 * IsDetoOpen interprets the status word this generation answers.
 */
using System.Xml.Serialization;

namespace Talvevex.Communication
{
    /// <summary>
    /// Second generation switch. Its detonator query answers a flag, not ohms, and a release tool
    /// of this generation also takes the 120 s firing window.
    /// </summary>
    public class GunV2Node : GunNode
    {
        public new const string ToolName = "Gun (V2)";

        /// <summary>
        /// XmlSerializer can only create types that have a public parameterless constructor like
        /// this one.
        /// </summary>
        public GunV2Node() { }
        public GunV2Node(string id, string revision) : base(id, revision) { }
        public GunV2Node(string id, string revision, string position) : base(id, revision, position) { }

        public override string Name => ToolName;

        /// <summary>The lowest bit of the detonator status is set while a detonator is connected.</summary>
        public static bool IsDetoOpen(short detoValue)
        {
            // Only bit 0 is tested and higher bits are ignored: 0x0002 gives true (no detonator),
            // 0x0003 gives false.
            return (detoValue & 0x0001) == 0;
        }
    }

    public class PlugV2Node : GunV2Node
    {
        public new const string ToolName = "Plug (V2)";

        public PlugV2Node() { }
        public PlugV2Node(string id, string revision) : base(id, revision, PlugNode.ToolPosition)
        {
            // Set after the base constructor has run, so it replaces whatever firing duration the
            // GunNode constructors left.
            FiringDurationSec = DetoWin30Sec;
        }

        public override string Name => ToolName;
    }

    public class PlugV2PowerSetNode : PlugV2Node
    {
        public new const string ToolName = "Plug (V2) - PowerSet Solo";

        public PlugV2PowerSetNode() { }
        /// <summary>
        /// Goes through the PlugV2Node constructor, so this node also gets the plug position and
        /// the DetoWin30Sec window.
        /// </summary>
        public PlugV2PowerSetNode(string id, string revision) : base(id, revision) { }

        public override string Name => ToolName;
    }

    public class ReleaseToolBallisticV2Node : GunV2Node
    {
        public new const string ToolName = "Talvevex Release Tool - Ballistic (V2)";

        public ReleaseToolBallisticV2Node() { }
        public ReleaseToolBallisticV2Node(string id, string revision) : base(id, revision, "R1") { }

        public override string Name => ToolName;
    }

    public class SafetySwitchV2Node : GunV2Node
    {
        public new const string ToolName = "Safety Switch (V2)";

        public SafetySwitchV2Node() { }
        public SafetySwitchV2Node(string id, string revision) : base(id, revision, SafetySwitchNode.ToolPosition) { }

        public override string Name => ToolName;

        /// <summary>
        /// The getter always returns 0 and the setter discards its value, so FiringDuration read
        /// from XML, and assignments such as the one in the plug constructors, have no effect on
        /// this node.
        /// </summary>
        [XmlAttribute("FiringDuration")]
        public override int FiringDurationSec
        {
            get { return 0; }
            set { }
        }
    }
}
