/*
 * Builds the error form for corrupted communication data. It adds the caller's message, a fixed
 * corrupt-data notice and the details as error text, then picks troubleshooting steps. A CRC flag
 * in the message selects the CRC steps. Otherwise a title containing the create-tool-string error
 * text gets only the first open step, and any other title gets that step plus a second CRC step.
 */
using System;
using System.Linq;
using Talvevex.Communication;

namespace GunControl
{
    public class CorruptDataError : ErrorForm
    {
        public CorruptDataError(string title, string message, string details)
            : base(title)
        {
            // Any exception raised while adding messages is caught and ignored, so the form keeps
            // whatever messages were added before it.
            try
            {
                AddErrorMessage(message);
                AddErrorMessage(Strings2.Error_CorruptCommunicationData);
                AddErrorMessage(details);
                AddDetailMessage(Strings2.Error_Troubleshooting);
                // Either flag selects the same two CRC steps, and the compared text includes its
                // trailing period and space.
                if (StringHelper.ContainsNoCase(message, "HostToPerfCrcError=true. ") || StringHelper.ContainsNoCase(message, "PerfToHostCrcError=true. "))
                {
                    AddDetailMessage(Strings2.Error_CRCHostStep1);
                    AddDetailMessage(Strings2.Error_CRCHostStep2);
                }
                else if (title.Contains(Strings2.Error_CreateToolStringError))
                {
                    AddDetailMessage(Strings2.Error_OpenStep1);
                }
                else
                {
                    AddDetailMessage(Strings2.Error_OpenStep1);
                    AddDetailMessage(Strings2.Error_CRCElseStep2);
                }//else
            }//try
            catch { }
        }
    }
}
