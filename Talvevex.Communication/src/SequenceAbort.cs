/*
 * Runs a fixed list of six commands over the port, starting from the constructor. Each response
 * goes to the packet handler. It stores the queried maximum current and voltage, adds units to the
 * log text, and sets an error if the echoed current limit differs from the one sent. It then sends
 * the next command or, once the sequence is done, raises the done event with the collected values.
 * GetNextCommand builds each command by index from the static list.
 */
using System;

namespace Talvevex.Communication
{
    public class SequenceAbort : Sequence
    {
        private event EventHandler<PSEventArgs> OnSequenceDone;

        private short querySwlCurrentMax, querySwlVoltage;
        private short currentLimit;

        /// <summary>
        /// StartSequence runs last, so the current limit and both handlers are in place before any
        /// command goes out.
        /// </summary>
        public SequenceAbort(PerfComPort port, short currentLimit, EventHandler<PSEventArgs> OnSequenceDone) 
            : base(null, port, commandIDs)
        {
            this.currentLimit = currentLimit;

            this.OnPacketReceived += SequenceAbort_OnCommandResponse;

            this.OnSequenceDone += OnSequenceDone;

            StartSequence();
        }

        /// <summary>
        /// Static, so it is initialized before the base constructor call receives it. The order
        /// here is the order the commands are sent.
        /// </summary>
        private static CommandId[] commandIDs = { CommandId.SetOrToOpen,
                                                  CommandId.SetK2ToLogMode,
                                                  CommandId.QueryWLCurrentMax, 
                                                  CommandId.QueryWLVoltage,
                                                  CommandId.SetWLCurrentLimit,
                                                  CommandId.TurnWLPSOff};

        internal override Command GetNextCommand(int i)
        {
            CommandId commandId = commandIDs[i];

            CommandProtocolA commandA = new CommandProtocolA(commandId);

            // Only the limit-setting command carries data. For example, a limit of 500 sends Data
            // 500.
            if (commandId == CommandId.SetWLCurrentLimit)
               commandA.Data = this.currentLimit;

            return commandA;
        }

        void SequenceAbort_OnCommandResponse(object sender, PacketReceivedEventArgs e)
        {
            // A null packet skips parsing and logging, but the sequence still advances or finishes
            // below.
            if(e.Packet != null)
            {
                CommandProtocolA response = (CommandProtocolA)e.Packet;

                switch(response.Id)
                {
                    case CommandId.QueryWLCurrentMax:
                        this.querySwlCurrentMax = response.Data;

                        this.LogText += ": " + response.Data + " mA";
                        break;
                    case CommandId.QueryWLVoltage:
                        this.querySwlVoltage = response.Data;

                        this.LogText += ": " + response.Data + " V";
                        break;
                    case CommandId.SetWLCurrentLimit:
                        this.LogText += ": " + response.Data + " mA";

                        // The device echoes the limit it applied. Sending 500 and receiving 480
                        // sets an error naming both values.
                        if (response.Data != this.currentLimit)
                            this.SetError(StringHelper.Format("{0} {1} mA. {2} {3} mA", Strings.Sent, this.currentLimit, Strings.Received, response.Data));
                        break;
                }

                Logger.Write(this.LogText);
            }

            // On completion the stored maximum current and voltage are reported; the other numeric
            // slots get fixed values.
            if (e.IsSequenceDone)
                this.OnSequenceDone(this, new PSEventArgs(this.Passed,
                                                          this.Error,
                                                          -1,
                                                          this.querySwlCurrentMax,
                                                          this.querySwlVoltage,
                                                          0));
            else
                this.SendNextCommand();
        }
    }
}
