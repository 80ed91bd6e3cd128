/*
 * Declares the third-generation switch nodes. GunV3Node and the V3a and V3B variants derive
 * directly from GunNode, and each plug derives from one of them. PlugV3Node derives from V3 and so
 * inherits its open-detonator check, while the V3B plug derives from GunV3bNode, which has none.
 * Plug constructors put the node at PlugNode.ToolPosition and set FiringDurationSec to
 * DetoWin30Sec. The open-detonator test compares an ohm reading with one limit, which V3 and V3a
 * share.
 */
namespace Talvevex.Communication
{
    /// <summary>
    /// Third generation switch: its detonator query answers the detonator's resistance in ohms,
    /// and a reading this high is taken for an open detonator.
    /// </summary>
    public class GunV3Node : GunNode
    {
        public new const string ToolName = "Gun (V3)";
        public const short SuspectedDetoOpenOhms = 1000;

        public GunV3Node() { }
        public GunV3Node(string id, string revision) : base(id, revision) { }
        public GunV3Node(string id, string revision, string position) : base(id, revision, position) { }

        public override string Name => ToolName;

        public static bool IsSuspectedDetoOpen(short detoOhms)
        {
            // The comparison is inclusive: 999 gives false, 1000 or more gives true, and a
            // negative reading gives false.
            return detoOhms >= SuspectedDetoOpenOhms;
        }
    }

    /// <summary>Variant of the third generation that measures the detonator but not its voltage.</summary>
    public class GunV3aNode : GunNode
    {
        public new const string ToolName = "Gun (V3a)";

        public GunV3aNode() { }
        public GunV3aNode(string id, string revision) : base(id, revision) { }

        public override string Name => ToolName;

        public static bool IsSuspectedDetoOpen(short detoOhms)
        {
            // Reads the V3 constant, so changing SuspectedDetoOpenOhms changes the check for both
            // variants.
            return detoOhms >= GunV3Node.SuspectedDetoOpenOhms;
        }
    }

    /// <summary>
    /// Unlike V3 and V3a, this variant has no IsSuspectedDetoOpen of its own.
    /// </summary>
    public class GunV3bNode : GunNode
    {
        public new const string ToolName = "Gun (V3B)";

        public GunV3bNode() { }
        public GunV3bNode(string id, string revision) : base(id, revision) { }
        public GunV3bNode(string id, string revision, string position) : base(id, revision, position) { }

        public override string Name => ToolName;
    }

    public class PlugV3Node : GunV3Node
    {
        public new const string ToolName = "Plug (V3)";

        public PlugV3Node() { }
        public PlugV3Node(string id, string revision) : base(id, revision, PlugNode.ToolPosition)
        {
            FiringDurationSec = DetoWin30Sec;
        }

        public override string Name => ToolName;
    }

    public class PlugV3PowerSetReconNode : PlugV3Node
    {
        public new const string ToolName = "Plug (V3) - PowerSet Recon";

        public PlugV3PowerSetReconNode() { }
        /// <summary>
        /// Goes through the PlugV3Node constructor, so this node inherits the plug position and the
        /// DetoWin30Sec window.
        /// </summary>
        public PlugV3PowerSetReconNode(string id, string revision) : base(id, revision) { }

        public override string Name => ToolName;
    }

    public class PlugV3bPowerSetReconNode : GunV3bNode
    {
        public new const string ToolName = "Plug (V3B) - PowerSet Recon";

        public PlugV3bPowerSetReconNode() { }
        /// <summary>
        /// Derives from GunV3bNode rather than PlugV3Node, so it must set the plug position and
        /// firing window itself.
        /// </summary>
        public PlugV3bPowerSetReconNode(string id, string revision) : base(id, revision, PlugNode.ToolPosition)
        {
            FiringDurationSec = DetoWin30Sec;
        }

        public override string Name => ToolName;
    }
}
