/*
 * Models a gun tool on top of ToolNode. It fixes the reported name, adds a static list of extra
 * supported commands, and keeps a firing duration that reads as 12 seconds whenever the stored
 * base value is zero. Firing is recorded in the status text, so IsFired and SetSkipped rely on
 * SetFired having written the Fired marker.
 */
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Talvevex.Communication
{
    public class GunNode : ToolNode
    {
        public const int DetoWin12Sec = 12, DetoWin30Sec = 30;
        public const string ToolName = "Gun";

        public const string Fired = "Fired";

        public GunNode() : base()
        {
        }

        public GunNode(string id, string revision) : base(id, revision)
        {
            FiringDurationSec = DetoWin12Sec;
        }

        public GunNode(string id, string revision, string position) : base(id, revision, position)
        {
            FiringDurationSec = DetoWin12Sec; 
        }

        /// <summary>
        /// This list is checked only after the base class rejects an id, so it adds commands to the
        /// base set and never removes any.
        /// </summary>
        static CommandId[] additionalCmds = {
            CommandId.ProtBShortMsgStatus30ma,
            CommandId.ProtBWLOnHibernate,
            CommandId.ProtBArm,
            CommandId.ProtBLongMsgStatus,
            CommandId.ProtBEnableFire12Sec,
            CommandId.ProtBEnableFire30Sec,
            CommandId.ProtBQuerySwitchRevision,
            CommandId.ProtBQueryToolType
        };

        [XmlAttribute("Deto30sec")]
        public virtual bool IsDetoWin30Sec
        {
            get { return FiringDurationSec == DetoWin30Sec; }
            // Only true changes anything: setting false leaves the duration as it is, so clearing
            // the flag does not restore 12 seconds.
            set
            {
                if (value) FiringDurationSec = DetoWin30Sec;
            }
        }

        [XmlAttribute("FiringDuration")]
        public override int FiringDurationSec
        {
            get
            {
                // A stored 0 reads back as 12, and a stored 30 reads back as 30.
                return base.FiringDurationSec == 0 ? DetoWin12Sec : base.FiringDurationSec;
            }
            set
            {
                // A zero written here, for example from a missing XML attribute, is stored as 12,
                // so this setter never leaves 0 in the base.
                base.FiringDurationSec = value == 0 ? DetoWin12Sec : value;
            }
        }

        public override string Name => ToolName;

        public virtual bool IsFired
        {
            // This is a substring match, so any status text that contains "Fired" counts as fired.
            get { return Status.Contains(Fired); }
        }

        public virtual void SetFired()
        {
            SetStatusAndTimestamp(Fired);
            NodeState = ToolState.GunFired;
        }

        public override void SetSkipped()
        {
            // After firing, a skip request is ignored so that the fired status is not overwritten.
            if (IsFired == false) base.SetSkipped();
        }

        public override bool IsCommandSupported(CommandId id)
        {
            return base.IsCommandSupported(id) || Array.IndexOf(additionalCmds, id) > -1;
        }
    }
}
