/*
 * Queries a board on a serial port for its revision and hands back the decoded string through a
 * ref parameter, returning whether the query passed. Start opens the port, runs one command
 * sequence, decodes any reply and force-closes the port. Any failure is logged for the operator
 * with the port name and the Error text.
 */
using System;

using Talvevex.Communication;

namespace Talvevex.CFSoftware
{
    // This QueryPerfRevision returns a string ie 17.07 or 16.06
    public class QueryPerfRevision
    {
        private string m_Error = "";
        //
        // Constructor
        //
        public QueryPerfRevision()
        {
        }

        public string Error
        {
            get { return m_Error; }
            private set { m_Error = value; }
        }

        public bool Start(string portName, ref string revision)
        {
            var passed = false;
            // Callers get "0.0" and false when the port name is empty or no reply arrives.
            revision = "0.0";
            Error = "";

            PerfComPort com = null;
            SequenceGenericEventArgs e;

            if (!string.IsNullOrEmpty(portName))
            {
                try
                {
                    com = new PerfComPort(portName);
                    com.IsRetryEnabled = false;
                    com.ReadRetries = 100;

                    // We don't pass parentSequenceMessage because we don't want the display strings to get decorated.
                    new SequenceGeneric(com, CommandId.QueryPerfRevision, out e);
                    if (!e.Passed)
                        Error = e.Error;

                    // Decode data. Byte0 = high byte; Byte1 = low byte
                    if (e.ReplyPacket != null)
                    {
                        CommandProtocolA p = (CommandProtocolA)e.ReplyPacket;

                        revision = StringHelper.RevisionToString(p.Revision);
                        // A decoded revision starting with '0', such as "0.5", counts as a failure
                        // even when the sequence passed.
                        passed = e.Passed && revision[0] != '0';
                    }
                }
                catch (Exception ex)
                {
                    Error = ex.Message;
                    passed = false;
                }
                finally
                {
                    // com stays null when the PerfComPort constructor throws, so there is nothing
                    // to close.
                    if (com != null)
                        com.ForcedClose();
                }
            }

            if (!passed)
            {
                string portname = string.IsNullOrEmpty(portName) ? "<NoPortSelected>" : portName;
                Logger.WriteOperator(StringHelper.Format("ControlFire Board not responding on port {0}. {1}", portname, Error));
            }

            return passed;
        }
    }

}
