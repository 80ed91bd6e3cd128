/*
 * Shuts the firing path down. It reads the wireline maximum current and voltage, sends
 * SetOrToOpen, turns the power supply off, reads the voltage again and sets K2 to log mode. Unlike
 * the firing sequences, its handler keeps sending after an error until the last step. It reports
 * the readings through OnDone as a PSEventArgs.
 */
using System;

namespace Talvevex.Communication
{
    public class SequenceEnd : Sequence
    {
        private static CommandId[] _commandSequence = {

            // first attempt to disable the firing circuits

            CommandId.QueryWLCurrentMax,
            CommandId.QueryWLVoltage,
            CommandId.SetOrToOpen,
            CommandId.TurnWLPSOff,
            CommandId.QueryWLVoltage,
            CommandId.SetK2ToLogMode
            };

        private event EventHandler<PSEventArgs> OnDone;

        /// <summary>
        /// These stay -1 when a query got no reply. Voltage is read twice, so the reported value is
        /// the one after TurnWLPSOff, or the first reading if that later reply is missing.
        /// </summary>
        private short _actualVoltage = -1;
        private short _actualMaxCurrent = -1;

        public SequenceEnd(PerfComPort port, EventHandler<PSEventArgs> OnSequenceDone)
            : base(null, port, _commandSequence)
        {
            base.OnPacketReceived += this.OnPacketReceived;
            OnDone += OnSequenceDone;

            // start send commands and process received packets
            StartSequence();
        }

        internal override Command GetNextCommand(int pos)
        {
            CommandProtocolA command = new CommandProtocolA(_commandSequence[pos]);
            return command;
        }

        private void OnPacketReceived(object sender, PacketReceivedEventArgs e)
        {
            if (e.Packet != null)
            {
                CommandProtocolA packet = e.Packet as CommandProtocolA;

                switch (packet.Id)
                {
                    case CommandId.QueryWLCurrentMax:
                        _actualMaxCurrent = packet.Data;
                        LogText += $": {_actualMaxCurrent} mA";
                        break;

                    case CommandId.QueryWLVoltage:
                        _actualVoltage = packet.Data;
                        LogText += $": {_actualVoltage} V";
                        break;
                }

                Logger.Write(LogText);
            }

            // Passed is not checked here, so later steps still run after a failed one.
            if (e.IsSequenceDone)
                OnDone(this,
                    new PSEventArgs(Passed, Error, -1, _actualMaxCurrent, _actualVoltage, -1));
            else
                this.SendNextCommand();
        }
    }
}
