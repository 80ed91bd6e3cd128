/*
 * Prepares a gun for firing. It sets the wireline current limit and voltage, sends a Protocol B
 * enable-fire command whose window follows the gun's firing duration, then sends SetOrToOpen. The
 * constructor hooks its handler to the base reply event and starts at once, so the whole exchange
 * runs inside the constructor call. Each reply is checked and logged, and the handler either sends
 * the next step or raises OnDone with the pass flag and error text.
 */
using System;

namespace Talvevex.Communication
{
    public class SequenceEnableFire : Sequence
    {
        /// <summary>
        /// Shared template: the base receives this array for its step count, while the ids actually
        /// sent come from the per-instance copy through GetNextCommand.
        /// </summary>
        private static CommandId[] _sequence = {
            CommandId.SetWLCurrentLimit,
            CommandId.SetWLVoltage,
            CommandId.ProtBEnableFire12Sec,
            CommandId.SetOrToOpen

            };

        // Each instance has its own copy, so the firing window one sequence picks is not sent by
        // another.
        private CommandId[] _commandSequence = (CommandId[])_sequence.Clone();

        private event EventHandler<SequenceEventArgs> OnDone;

        byte _switchState;
        short _newVoltage;
        short _newCurrentLimit;

        public SequenceEnableFire(ToolNode tool, PerfComPort port, short voltage, short fireCurrentLimit,
            byte stateId, EventHandler<SequenceEventArgs> OnSequenceDone)
            : base(tool, port, _sequence)
        {
            GunNode gunNode = tool as GunNode;

            if (gunNode == null)
                throw new InvalidOperationException(Strings.SwitchCannotBeFired);

            // Each instance picks its own firing window before StartSequence runs. 30 s applies
            // to any gun, 120 s only to GunV2Node, and anything else falls back to 12 s.
            if (gunNode.FiringDurationSec == GunNode.DetoWin30Sec)
                _commandSequence[2] = CommandId.ProtBEnableFire30Sec;
            else if (gunNode is GunV2Node && gunNode.FiringDurationSec == 120)
                _commandSequence[2] = CommandId.ProtBEnableFire120Sec;
            else
                _commandSequence[2] = CommandId.ProtBEnableFire12Sec;

            _newVoltage = voltage;
            _newCurrentLimit = fireCurrentLimit;
            _switchState = stateId;

            // Both subscriptions must come before StartSequence, since every reply is handed back
            // on this thread inside that call; without the handler nothing would send the second
            // command.
            base.OnPacketReceived += this.OnPacketReceived;
            OnDone += OnSequenceDone;

            // start send commands and process received packets
            StartSequence();
        }

        /// <summary>
        /// Protocol B steps carry the caller's switch state, the two set commands carry the
        /// requested limit or voltage, and other ids go out with no data set here.
        /// </summary>
        internal override Command GetNextCommand(int pos)
        {
            Command command = null;
            CommandId id = _commandSequence[pos];

            if (Command.CheckIfProtocolB(id))
            {
                command = new CommandProtocolB(id);
                (command as CommandProtocolB).SwitchState = _switchState;
            }
            else
            {
                command = new CommandProtocolA(id);
            }

            switch (id)
            {
                case CommandId.SetWLCurrentLimit:
                    (command as CommandProtocolA).Data = _newCurrentLimit;
                    break;

                case CommandId.SetWLVoltage:
                    (command as CommandProtocolA).Data = _newVoltage;
                    break;
            }

            return command;
        }

        /// <summary>
        /// A null packet means no reply or an unopened port, and the base has already recorded the
        /// error, so only the end decision below runs.
        /// </summary>
        private void OnPacketReceived(object sender, PacketReceivedEventArgs e)
        {
            if (e.Packet != null)
            {
                CommandProtocolA protocolA = null;
                CommandProtocolB protocolB = null;

                if (e.Packet.IsProtocolB)
                    protocolB = e.Packet as CommandProtocolB;
                else
                    protocolA = e.Packet as CommandProtocolA;

                string checkSwitch = "";

                // Switches on the id sent at this index rather than on the reply's id; SetOrToOpen
                // has no check and is only logged.
                switch (_commandSequence[e.SequenceIndex])
                {
                    case CommandId.SetWLCurrentLimit:
                        LogText += $": {protocolA.Data} mA";

                        // Example: with 200 sent and 150 read back, the error names both values,
                        // Passed turns false, and the voltage and fire steps are never sent.
                        if (protocolA.Data != _newCurrentLimit)
                            SetError(
                                StringHelper.Format("{0} {1} mA. {2} {3} mA",
                                    Strings.Sent, _newCurrentLimit,
                                    Strings.Received, protocolA.Data));
                        break;

                    case CommandId.SetWLVoltage:
                        LogText += $": {protocolA.Data} V";
                        break;

                    case CommandId.ProtBEnableFire12Sec:
                    case CommandId.ProtBEnableFire30Sec:
                    case CommandId.ProtBEnableFire120Sec:
                        string switchId = StringHelper.SwitchIdToString(protocolB.SwitchId);

                        // The reply's switch id, turned to text, must equal the tool's id; on a
                        // match the operator is told the switch can fire.
                        if (TargetTool.Id == switchId)
                            checkSwitch = Strings.SwitchFireable + " " + TargetTool.ToString();
                        else
                            SetError(StringHelper.Format("{0} {1} {2}. {3} {4}",
                                Strings.SwitchIdMismatch, Strings.Expected, TargetTool.Id,
                                Strings.Received, switchId));
                        break;
                }

                if (!string.IsNullOrEmpty(checkSwitch))
                    Logger.ShowOperator(checkSwitch);

                Logger.Write(LogText);
            }

            // The next command is sent only while steps remain and nothing has failed, so any
            // error ends the exchange here and OnDone is raised once.
            if (!e.IsSequenceDone && this.Passed)
                this.SendNextCommand();
            else
                OnDone(this, new SequenceEventArgs(Passed, Error));
        }
    }
}
