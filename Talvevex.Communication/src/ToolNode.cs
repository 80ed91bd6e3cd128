using System;
using System.Xml.Serialization;

namespace Talvevex.Communication
{
    /// <summary>
    /// One switch of the tool string: its id and revision as the switch reports them, its place
    /// in the string, its depths in inches, its status text (kept with the string) and its state
    /// on screen.
    /// </summary>
    [XmlInclude(typeof(GunNode)), XmlInclude(typeof(EFIGunNode)), XmlInclude(typeof(PlugNode)), XmlInclude(typeof(H1PlugNode)),
     XmlInclude(typeof(PlugPowerSetNode)), XmlInclude(typeof(SafetySwitchNode)), XmlInclude(typeof(SafetySubNode)),
     XmlInclude(typeof(ReleaseToolBallisticNode)), XmlInclude(typeof(MotorizedReleaseToolNode)),
     XmlInclude(typeof(GunV2Node)), XmlInclude(typeof(PlugV2Node)), XmlInclude(typeof(PlugV2PowerSetNode)),
     XmlInclude(typeof(SafetySwitchV2Node)), XmlInclude(typeof(ReleaseToolBallisticV2Node)),
     XmlInclude(typeof(GunV3Node)), XmlInclude(typeof(PlugV3Node)), XmlInclude(typeof(PlugV3PowerSetReconNode)),
     XmlInclude(typeof(ReleaseToolBallisticV3Node)), XmlInclude(typeof(GunV3aNode)), XmlInclude(typeof(GunV3bNode)),
     XmlInclude(typeof(PlugV3bPowerSetReconNode)), XmlInclude(typeof(ReleaseToolBallisticV3bNode))]
    public abstract class ToolNode
    {
        public const string Skipped = "Skipped";

        private string status = "";
        private int firingDurationSec;

        protected ToolNode()
        {
            DeltaCurrentLimit = DefaultDeltaCurrentLimit;
        }

        protected ToolNode(string id, string revision) : this()
        {
            Id = id;
            Revision = revision;
        }

        protected ToolNode(string id, string revision, string position) : this(id, revision)
        {
            Position = position;
        }

        /// <summary>The switch id as shown, such as "0Ah".</summary>
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public string Revision { get; set; }

        [XmlAttribute]
        public string Position { get; set; }

        [XmlAttribute]
        public string Status
        {
            get { return status; }
            set { status = value ?? ""; }
        }

        [XmlIgnore]
        public ToolState NodeState { get; set; }

        [XmlAttribute]
        public virtual float ShotDepth { get; set; }

        /// <summary>Distance from the depth sensor (CCL/GR) down to this tool.</summary>
        [XmlAttribute]
        public float CclGrOffset { get; set; }

        /// <summary>Where the sensor stands when this tool is at its shot depth.</summary>
        public float StopDepth
        {
            get { return ShotDepth - CclGrOffset; }
        }

        [XmlAttribute("FiringDuration")]
        public virtual int FiringDurationSec
        {
            get { return firingDurationSec; }
            set { firingDurationSec = value; }
        }

        [XmlAttribute]
        public int DeltaCurrentLimit { get; set; }

        public virtual int MinDeltaCurrentLimit => 10;
        public virtual int MaxDeltaCurrentLimit => 50;
        public virtual int DefaultDeltaCurrentLimit => 30;

        public abstract string Name { get; }

        public bool IsSkipped
        {
            get { return Status.StartsWith(Skipped, StringComparison.Ordinal); }
        }

        public virtual void SetSkipped()
        {
            SetStatusAndTimestamp(Skipped);
            NodeState = ToolState.GunSkipped;
        }

        protected void SetStatusAndTimestamp(string text)
        {
            Status = text + " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", StringHelper.InvariantCulture);
        }

        /// <summary>Every tool takes the panel's (protocol A) commands.</summary>
        public virtual bool IsCommandSupported(CommandId id)
        {
            return !Command.CheckIfProtocolB(id);
        }

        public bool IsPlugRecon()
        {
            return ToolString.IsPlugRecon(this);
        }

        public bool IsReleaseBallistic()
        {
            return ToolString.IsReleaseBallistic(this);
        }

        public override string ToString()
        {
            return StringHelper.Format("{0}({1})", Position, Id);
        }
    }

    /// <summary>What a tool is, told from its name.</summary>
    public static class ToolString
    {
        public static bool IsPlug(ToolNode tool) { return Is(tool, "Plug"); }
        public static bool IsPlugRecon(ToolNode tool) { return Is(tool, "Plug") && Is(tool, "Recon"); }
        public static bool IsPowerSet(ToolNode tool) { return Is(tool, "PowerSet"); }
        public static bool IsRelease(ToolNode tool) { return Is(tool, "Release Tool"); }
        public static bool IsReleaseBallistic(ToolNode tool) { return Is(tool, "Release Tool - Ballistic"); }
        public static bool IsSafety(ToolNode tool) { return Is(tool, "Safety"); }
        public static bool IsSafetySwitch(ToolNode tool) { return Is(tool, "Safety Switch"); }

        /// <summary>Guns, plugs and ballistic release tools: the tools an armed switch fires.</summary>
        public static bool IsFireable(ToolNode tool) { return tool is GunNode && !IsSafety(tool); }

        /// <summary>Safety tools and release tools have no shot depth.</summary>
        public static bool IsDepthApplicable(string toolName)
        {
            return !StringHelper.ContainsNoCase(toolName, "Safety") && !StringHelper.ContainsNoCase(toolName, "Release Tool");
        }

        private static bool Is(ToolNode tool, string part)
        {
            return tool != null && StringHelper.ContainsNoCase(tool.Name, part);
        }
    }
}
