/*
 * Builds the error form for a delta-current failure. It shows the delta button and trims the
 * message to start at the delta-current phrase. It adds a possible-leak notice and the details,
 * then adds delta troubleshooting steps unless the title is the create-tool-string error.
 */
using System;
using Talvevex.Communication;

namespace GunControl
{
    public class DeltaCurrentError : ErrorForm
    {
        public DeltaCurrentError(string title, string message, string details)
            : base(title)
        {
            try
            {
                this.IsDeltaButtonShown = true;
                int idx = message.IndexOf(Talvevex.Communication.Strings.TheDeltaCurrentIs);
                // IndexOf returns -1 when the phrase is absent, leaving the message untouched;
                // otherwise leading text is dropped and quotes, CR and LF are trimmed from both
                // ends.
                if (idx > -1) message = message.Substring(idx).Trim(new char[] { '\"', '\n', '\r' });
                AddErrorMessage(message);
                AddErrorMessage(Strings2.Error_PossibleCurrentLeak);
                AddErrorMessage(details);
                // Exact match; only this title suppresses the troubleshooting steps.
                if (title != Strings2.Error_CreateToolStringError)
                {
                    AddDetailMessage(Strings2.Error_Troubleshooting);
                    AddDetailMessage(Strings2.Error_DeltaStep1);
                    AddDetailMessage(Strings2.Error_DeltaStep2);
                    AddDetailMessage(Strings2.Error_DeltaStep3);
                }
            }//try
            catch { }
        }
    }
}
