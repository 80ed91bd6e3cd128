/*
 * Models a plug, which is fired through the gun path but recorded as set. It reuses GunNode's
 * command support and firing flow, replaces the Fired status marker with PlugSet, and pins the
 * firing duration at 30 seconds. IsRevisionValid parses the revision with the invariant culture
 * and accepts only values above 1.6.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace Talvevex.Communication
{
    public class PlugNode : GunNode
    {
        public const string ToolName = "Plug";
        public const string ToolPosition = "P";

        public const string PlugSet = "PlugSet";

        protected PlugNode() : base()
        {
        }

        public PlugNode(string id, string revision) : base(id, revision, ToolPosition) //plug is fired as gun; but recorded as plug set
        {
        }

        public override string Name => ToolName;

        [XmlAttribute("FiringDuration")]
        public override int FiringDurationSec
        {
            get
            {
                return DetoWin30Sec; //always 30 seconds 
            }
            set
            {
                base.FiringDurationSec = DetoWin30Sec; //always 30 seconds 
            }
        }

        /// <summary>
        /// Because GunNode.SetSkipped calls this virtual property, a plug whose status holds
        /// PlugSet also refuses to be skipped.
        /// </summary>
        public override bool IsFired
        {
            get { return Status.Contains(PlugSet); }
        }

        public override void SetFired()
        {
            SetStatusAndTimestamp(PlugSet);
            // The node state is the gun's fired state, even though the status text records
            // PlugSet.
            NodeState = ToolState.GunFired;
        }

        public bool IsRevisionValid()
        {
            bool valid = false;
            float rev;
            // For example, "1.7" passes, while "1.6" or text that does not parse returns false.
            if (float.TryParse(Revision, NumberStyles.Any, StringHelper.InvariantCulture, out rev))
                valid = rev > 1.6f;

            return valid;
        }
    }
}
