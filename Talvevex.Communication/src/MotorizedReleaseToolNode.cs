/*
 * Models the electronic release tool, a ToolNode whose firing duration is pinned at 1200 seconds.
 * Its delta-current minimum, maximum and default all equal 150. Its command set adds motor open,
 * close and status commands plus voltage and temperature queries. ReleaseState starts as Unknown
 * in both constructors and is excluded from XML, so deserialization never restores it.
 */
using System;
using System.Xml.Serialization;

namespace Talvevex.Communication
{
    public class MotorizedReleaseToolNode : ToolNode
    {
        public const string ToolName = "Talvevex Release Tool - Electronic";
        public const string ToolPosition = "RM";
        public const int DetoWinSec = 1200;
        /// <summary>
        /// One value serves as minimum, maximum and default, so the delta-current limit has no
        /// adjustable range.
        /// </summary>
        public const int DeltaCurrent = 150;

        public const short CurrentLimit = 225;
        public const short VoltageMax = 55;
        public const short VoltageMin = 35;

        public MotorizedReleaseToolNode():base()
        {
            ReleaseState = ERTState.Unknown;
        }

        public MotorizedReleaseToolNode(string id, string revision)
            : base(id, revision, "RM1")
        {
            ReleaseState = ERTState.Unknown;
            // The setter ignores its argument, so this call only makes sure the base field holds
            // 1200.
            FiringDurationSec = DetoWinSec;
        }

        static CommandId[] additionalCmds = {
            CommandId.ProtBShortMsgStatus30ma,
            CommandId.ProtBWLOnHibernate,
            CommandId.ProtBLongMsgStatus,
            CommandId.ProtBQuerySwitchRevision,
            CommandId.ProtBArm,
            CommandId.ProtBMotorizedReleaseToolOpen,
            CommandId.ProtBMotorizedReleaseToolClose,
            CommandId.ProtBQuerySwitchVoltage,
            CommandId.ProtBQuerySwitchTemperature,
            CommandId.ProtBMotorizedReleaseToolStatus,
            CommandId.ProtBQueryToolType
        };

        public override int MinDeltaCurrentLimit => DeltaCurrent;
        public override int MaxDeltaCurrentLimit => DeltaCurrent;
        public override int DefaultDeltaCurrentLimit => DeltaCurrent;
        
        [XmlIgnore]
        public ERTState ReleaseState { get; set; }

        public override string Name => ToolName;

        [XmlAttribute("FiringDuration")]
        public override int FiringDurationSec
        {
            get
            {
                // The stored base value is never read, so the duration is always 1200.
                return DetoWinSec;
            }
            set
            {
                // Any value is discarded: an XML FiringDuration of 12 or 30 still ends up as 1200.
                base.FiringDurationSec = DetoWinSec;
            }
        }

        public override bool IsCommandSupported(CommandId id)
        {
            // The base set is tried first, and this list is only searched when the base rejects
            // the id.
            return base.IsCommandSupported(id) || Array.IndexOf(additionalCmds, id) > -1;
        }
    }
}
