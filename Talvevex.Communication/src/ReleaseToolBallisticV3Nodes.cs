/*
 * Defines two release-tool node types that behave the same apart from their base class and the
 * name they report. Each one keeps a position that starts with "R" and falls back to "R1"
 * otherwise.
 */
using System;

namespace Talvevex.Communication
{
    public class ReleaseToolBallisticV3bNode : GunV3bNode
    {
        public const string ToolPosition = "R";
        public const int MaxVoltWithEBFire = 100;

        public const string ToolName = "Talvevex Release Tool - Ballistic (V3B)";

        public ReleaseToolBallisticV3bNode()
        { }

        /// <summary>
        /// The position is fixed at "R1" and passed straight to the base constructor.
        /// </summary>
        public ReleaseToolBallisticV3bNode(string id, string revision)
            : base(id, revision, "R1")
        {
        }

        public ReleaseToolBallisticV3bNode(string id, string revision, string position)
            : base(id, revision)
        {
            // A position is kept only when its first character matches ToolPosition. For example,
            // "R3" is kept, while null, empty or "G2" becomes "R1".
            if (!string.IsNullOrEmpty(position) && position[0] == Convert.ToChar(ToolPosition, StringHelper.InvariantCulture))
                Position = position;
            else
                Position = "R1";
        }

        #region Device Properties

        /// <summary>
        /// Returns the fixed ToolName whatever id or revision was given.
        /// </summary>
        public override string Name
        {
            get { return ToolName; }
        }

        #endregion
    }

    public class ReleaseToolBallisticV3Node : GunV3Node
    {
        public const string ToolPosition = "R";
        public const int MaxVoltWithEBFire = 100;

        public const string ToolName = "Talvevex Release Tool - Ballistic (V3)";

        public ReleaseToolBallisticV3Node()
        { }

        public ReleaseToolBallisticV3Node(string id, string revision)
            : base(id, revision, "R1")
        {
        }

        public ReleaseToolBallisticV3Node(string id, string revision, string position)
            : base(id, revision)
        {
            // This uses the same rule as the V3B class: "R2" is kept, and "X1" or null becomes
            // "R1".
            if (!string.IsNullOrEmpty(position) && position[0] == Convert.ToChar(ToolPosition, StringHelper.InvariantCulture))
                Position = position;
            else
                Position = "R1";
        }

        #region Device Properties

        public override string Name
        {
            get { return ToolName; }
        }

        #endregion
    }

}
