namespace Talvevex.Communication
{
    /// <summary>
    /// Depth Unit.
    /// </summary>
    public enum DepthUnit
    {
        /// <summary>
        /// Inch.
        /// </summary>
        Inch,

        /// <summary>
        /// Foot.
        /// </summary>
        Foot,

        /// <summary>
        /// Meter.
        /// </summary>
        Meter
    }
}
