/*
 * Models the tractor safety sub, a ToolNode that never fires, so its shot depth and firing
 * duration always read 0 and any written value is replaced by 0. Its command list adds on and off
 * switching for four FET outputs, along with voltage and temperature queries. Its delta-current
 * limit ranges from 10 to 30, with a default of 20.
 */
using System;
using System.Xml.Serialization;

namespace Talvevex.Communication
{
    public class SafetySubNode : ToolNode
    {
        public const string ToolName = "Tractor Safety Sub";
        public const string ToolPosition = "S";

        public SafetySubNode() : base()
        {
        }

        public SafetySubNode(string id, string revision)
            : base(id, revision, "S1")
        {
        }

        static CommandId[] additionalCmds =
        {
            CommandId.ProtBShortMsgStatus30ma,
            CommandId.ProtBWLOnHibernate,
            CommandId.ProtBLongMsgStatus,
            CommandId.ProtBQuerySwitchRevision,
            CommandId.ProtBSafetySubWLFet1On,
            CommandId.ProtBSafetySubWLFet1Off,
            CommandId.ProtBSafetySubWLFet2On,
            CommandId.ProtBSafetySubWLFet2Off,
            CommandId.ProtBQuerySwitchTemperature,
            CommandId.ProtBQuerySwitchVoltage,
            CommandId.ProtBSafetySubWLFet3On,
            CommandId.ProtBSafetySubWLFet3Off,
            CommandId.ProtBSafetySubWLFet4On,
            CommandId.ProtBSafetySubWLFet4Off,
            CommandId.ProtBQueryToolType
        };

        /// <summary>
        /// The default of 20 lies inside the range of 10 to 30.
        /// </summary>
        public override int MinDeltaCurrentLimit => 10;
        public override int MaxDeltaCurrentLimit => 30;
        public override int DefaultDeltaCurrentLimit => 20;

        public override string Name => ToolName;

        [XmlAttribute()]
        public override float ShotDepth
        {
            get { return 0f; }
            // Writing 0 into the base as well means base-class code that reads the stored value
            // also sees 0.
            set { base.ShotDepth = 0f; }
        }

        [XmlAttribute("FiringDuration")]
        public override int FiringDurationSec
        {
            get { return 0; }
            // Any firing duration from XML or from callers is dropped and 0 is stored.
            set { base.FiringDurationSec = 0; }
        }

        public override bool IsCommandSupported(CommandId id)
        {
            // The base set is tried first, and this list only extends it.
            return base.IsCommandSupported(id) || Array.IndexOf(additionalCmds, id) > -1;
        }
    }
}
