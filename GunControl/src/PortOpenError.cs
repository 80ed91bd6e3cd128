/*
 * Builds the error form for a port that could not be opened. It hides the PS button and adds the
 * unable-to-open notice, the details and the port troubleshooting steps.
 */
using Talvevex.Communication;

namespace GunControl
{
    public class PortOpenError : ErrorForm
    {
        public PortOpenError(string title, string details)
            : base(title)
        {
            // Set before any messages are added.
            this.IsPsButtonShown = false;
            AddErrorMessage(Strings2.Error_UnableToOpenPort);
            AddErrorMessage(details);

            AddDetailMessage(Strings2.Error_Troubleshooting);
            AddDetailMessage(Strings2.Error_PortStep1);
            AddDetailMessage(Strings2.Error_PortStep2);
        }
    }
}
