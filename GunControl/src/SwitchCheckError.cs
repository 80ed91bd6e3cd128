/*
 * Builds the error form for an over-current during a switch check, with a fixed title. The limit
 * comes from the caller and is labeled as temporarily lowered. Unlike OverCurrentError, the
 * troubleshooting steps are always added.
 */
using Talvevex.Communication;

namespace GunControl
{
    public class SwitchCheckError : ErrorForm
    {
        public SwitchCheckError(short maxCurrent, string details, short currentLimit)
            : base(Strings2.Error_SwitchCheckError)
        {
            AddErrorMessage(Strings2.Error_OverCurrentDetectedPossibleShort);
            // As in OverCurrentError, a zero or negative maxCurrent omits both the peak line and
            // the limit line.
            if (maxCurrent > 0)
            {
                AddErrorMessage(string.Format("{0} = {1} mA", Strings2.Error_MaxCurrentSeen, maxCurrent));
                AddErrorMessage(string.Format("{0} = {1} mA (temporarily lowered)", Strings2.Error_GunCheckCurrentLimit, currentLimit));
            }
            AddErrorMessage(details);
            AddDetailMessage(Strings2.Error_Troubleshooting);
            AddDetailMessage(Strings2.Error_ShortStep1);
            AddDetailMessage(Strings2.Error_ShortStep2);
            AddDetailMessage(Strings2.Error_ShortStep3);
        }
    }
}
