namespace Talvevex.Communication
{
    /// <summary>
    /// ERT State.
    /// </summary>
    public enum ERTState
    {
        /// <summary>
        /// Released.
        /// </summary>
        Released,

        /// <summary>
        /// Attached.
        /// </summary>
        Attached,

        /// <summary>
        /// Unknown.
        /// </summary>
        Unknown,

        /// <summary>
        /// Invalid.
        /// </summary>
        Invalid,

        // Names the forms use for the same states.
        Idle = Unknown,
        UNKNOWN = Unknown,
        INVALID = Invalid,
        CLOSED = Attached
    }
}
