namespace Talvevex.Communication
{
    /// <summary>
    /// Tool State.
    /// </summary>
    public enum ToolState
    {
        /// <summary>
        /// Power Off.
        /// </summary>
        PwrOff,

        /// <summary>
        /// GunFired.
        /// </summary>
        GunFired,

        /// <summary>
        /// GunMisFire.
        /// </summary>
        GunMisfire,

        /// <summary>
        /// Hibernate.
        /// </summary>
        Hibernate,

        /// <summary>
        /// Armed.
        /// </summary>
        Armed,

        /// <summary>
        /// Fireable.
        /// </summary>
        Fireable,

        /// <summary>
        /// GunSkipped.
        /// </summary>
        GunSkipped,

        /// <summary>
        /// Power On.
        /// </summary>
        PwrOn,

        /// <summary>
        /// Gun Ok.
        /// </summary>
        GunOk,

        // Names the forms use for the same states (the icon order above).
        Unknown = PwrOff,
        CheckedOut = GunMisfire,
        Disabled = GunMisfire,
        StartCodeCheck = Hibernate,
        Faulty = Hibernate,
        Ready = Armed,
        Tested = Armed,
        Skipped = GunSkipped,
        Enabled = GunOk
    }
}
