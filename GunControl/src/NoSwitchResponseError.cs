/*
 * Builds the error form for a switch that did not respond. It adds an open-circuit notice and the
 * details, then either a switch-count hint or open-circuit troubleshooting, depending on the
 * title.
 */
using Talvevex.Communication;

namespace GunControl
{
    public class NoSwitchResponseError : ErrorForm
    {
        public NoSwitchResponseError(string title, string details)
            : base(title)
        {
            AddErrorMessage(Strings2.Error_NoResponseFromSwitchPossibleOpenCircuit);
            AddErrorMessage(details);
            if (title == Strings2.Error_CreateToolStringError)
            {
                AddDetailMessage(Strings2.Error_MakeSureYouSelectedCorrectNumberSwitches);
                // Returning here keeps the troubleshooting steps below from being added for this
                // title.
                return;
            }
            AddDetailMessage(Strings2.Error_Troubleshooting);
            AddDetailMessage(Strings2.Error_OpenStep1);
            AddDetailMessage(Strings2.Error_OpenStep2);
        }
    }
}
