/*
 * Concrete tool nodes, each of which fixes its display name by hiding the base ToolName with new
 * and returning it from Name. Each has the parameterless constructor XmlSerializer needs, plus one
 * that takes an id and a revision.
 */
using System.Xml.Serialization;

namespace Talvevex.Communication
{
    public class EFIGunNode : GunNode
    {
        public new const string ToolName = "EFI Gun";

        public EFIGunNode() { }
        public EFIGunNode(string id, string revision) : base(id, revision) { }

        public override string Name => ToolName;
    }

    public class H1PlugNode : PlugNode
    {
        public new const string ToolName = "H1 Plug";

        public H1PlugNode() { }
        public H1PlugNode(string id, string revision) : base(id, revision) { }

        public override string Name => ToolName;
    }

    public class PlugPowerSetNode : PlugNode
    {
        public new const string ToolName = "Plug - PowerSet Solo";

        public PlugPowerSetNode() { }
        public PlugPowerSetNode(string id, string revision) : base(id, revision) { }

        public override string Name => ToolName;
    }

    /// <summary>A switch that passes power on and fires nothing; it has no firing window.</summary>
    public class SafetySwitchNode : GunNode
    {
        public new const string ToolName = "Safety Switch";
        public const string ToolPosition = "S1";

        public SafetySwitchNode() { }
        /// <summary>
        /// The safety switch always gets position S1 from this constructor, while the other nodes
        /// here pass no position.
        /// </summary>
        public SafetySwitchNode(string id, string revision) : base(id, revision, ToolPosition) { }

        public override string Name => ToolName;

        /// <summary>
        /// FiringDurationSec always reads 0 and drops writes, so a value read from the
        /// FiringDuration attribute has no effect.
        /// </summary>
        [XmlAttribute("FiringDuration")]
        public override int FiringDurationSec
        {
            get { return 0; }
            set { }
        }
    }
}
