namespace GunControl
{
    /// <summary>
    /// The states of the Gun Control window (GunControlForm.ApplyFormState); the status text of
    /// each is in GunControlForm.stateMessages: 0 operation in progress, 1 busy without abort,
    /// 2 guns not checked, 3 guns checked, 4 gun armed, 5 plug ready to be set, 6 aborting,
    /// 7 fire enabled, 8 skipping, 9 release armed, 10 attach armed, 11 release enabled,
    /// 12 attach enabled, 13 skipping switch check and arming.
    /// </summary>
    public enum FormState
    {
        Option0, Option1, Option2, Option3, Option4, Option5, Option6,
        Option7, Option8, Option9, Option10, Option11, Option12, Option13
    }

    /// <summary>
    /// Where the switch check stands: Pending until a check has run, Complete after it, and
    /// Measuring while a second check (with the temporary settings) runs.
    /// </summary>
    public enum CheckPhase
    {
        Pending,
        Measuring,
        Complete
    }

    /// <summary>
    /// What the on-the-fly buttons of the plot window asked for when it closed.
    /// </summary>
    public enum OnTheFlyAction
    {
        None,
        Start
    }
}
