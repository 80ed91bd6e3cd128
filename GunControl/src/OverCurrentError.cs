/*
 * Builds the error form for an over-current event. It adds a possible-short notice and, when a
 * positive peak current was supplied, that peak and a limit in mA. The limit is read from the
 * shared Program.ControlFire.WLSettings when the form is built. Short-circuit troubleshooting
 * steps are added unless the title is the create-tool-string error.
 */
using Talvevex.Communication;

namespace GunControl
{
    public class OverCurrentError : ErrorForm
    {
        public OverCurrentError(string title, short maxCurrent, string details)
            : base(title)
        {
            AddErrorMessage(Strings2.Error_OverCurrentDetectedPossibleShort);
            // Zero or negative maxCurrent leaves out both the peak line and the limit line.
            if (maxCurrent > 0)
            {
                AddErrorMessage(string.Format("{0} = {1} mA", Strings2.Error_MaxCurrentSeen, maxCurrent));
                // The enable-fire title shows FireCurrentLimit; every other title shows
                // CurrentLimit.
                if (title == Strings2.Error_EnableFireError)
                    AddErrorMessage(string.Format("{0} = {1} mA",
                        Strings2.Error_EnableFireCurrentLimit, Program.ControlFire.WLSettings.FireCurrentLimit));
                else
                    AddErrorMessage(string.Format("{0} = {1} mA",
                        Strings2.Error_GunCheckCurrentLimit, Program.ControlFire.WLSettings.CurrentLimit));
            }
            AddErrorMessage(details);
            // Exact match; the create-tool-string title gets error text only.
            if (title != Strings2.Error_CreateToolStringError)
            {
                AddDetailMessage(Strings2.Error_Troubleshooting);
                AddDetailMessage(Strings2.Error_ShortStep1);
                AddDetailMessage(Strings2.Error_ShortStep2);
                AddDetailMessage(Strings2.Error_ShortStep3);
            }
        }
    }
}
