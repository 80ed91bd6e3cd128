/*
 * Reads the present current with a one-command sequence started in the constructor. Each response
 * gives a reading. The handler computes the absolute change from the previous reading, stores the
 * new reading as the baseline, and shows the change to the operator. When delta checking is on, an
 * oversized change sets an error. When it is off, any pending error is logged and cleared. Polling
 * continues while the sequence is not done and still passing. Otherwise the done event reports the
 * latest current and change.
 */
using System;

namespace Talvevex.Communication
{
    public class SequenceQueryWL_I : Sequence
    {
        private bool isDeltaChecked = true;
        
        /// <summary>
        /// Baseline comes from the caller and is replaced by each new reading.
        /// </summary>
        private short lastCurrent;
        
        public SequenceQueryWL_I(PerfComPort port, 
                                 bool isDeltaChecked,
                                 int deltaLimit,
                                 short lastCurrent,
                                 EventHandler<PSEventArgs> OnSequenceDone) 
            : base(null, port, commandIDs)
        {
            this.isDeltaChecked = isDeltaChecked;
            this.DeltaCurrentLimit = deltaLimit;
            this.lastCurrent = lastCurrent;

            this.OnPacketReceived += SequenceQueryWL_I_OnCommandResponse;

            this.OnSequenceDone += OnSequenceDone;

            StartSequence();
        }

        private static CommandId[] commandIDs = {CommandId.QueryWLCurrentNow};

        private event EventHandler<PSEventArgs> OnSequenceDone;

        internal override Command GetNextCommand(int i)
        {
            Command commandA = new CommandProtocolA(commandIDs[i]);

            return commandA;
        }

        void SequenceQueryWL_I_OnCommandResponse(object sender, PacketReceivedEventArgs e)
        {
            short deltaCurrent = 0;
            if (e.Packet != null)
            {
                CommandProtocolA response = (CommandProtocolA)e.Packet;

                this.LogText += ": " + response.Data + " mA";
                Logger.Write(this.LogText);

                // For example, last 1200 and new 1150 give 50, and 1150 becomes the next baseline.
                deltaCurrent = Math.Abs((short)(response.Data - this.lastCurrent));
                this.lastCurrent = response.Data;

                string str = StringHelper.Format("{0} {1} mA", Strings.TheDeltaCurrentIs, deltaCurrent);
                if (this.isDeltaChecked)
                {
                    str += StringHelper.Format(". {0} {1} mA", Strings.TheDeltaCurrentLimitIs, this.DeltaCurrentLimit);
                }
                else if(!this.Passed)
                {
                    if (!string.IsNullOrEmpty(this.Error))
                        Logger.WriteOperator(this.Error);

                    this.ClearError();
                }

                if (!string.IsNullOrEmpty(str))
                    Logger.ShowOperator(str);

                if (this.isDeltaChecked)
                    SetErrorIfDeltaExceedsLimit(deltaCurrent);
            }
            
            // A failed delta check stops polling at once. deltaCurrent stays 0 if the packet was
            // null.
            if (!e.IsSequenceDone && this.Passed)
                SendNextCommand();
            else
                this.OnSequenceDone(this, new PSEventArgs(this.Passed, 
                                                          this.Error, 
                                                          this.lastCurrent, 
                                                          -1,
                                                          -1,
                                                          deltaCurrent));
        }
    }
}
