/*
 * Finds the target switch with a short status query and then arms it, both as Protocol B commands.
 * The switch state from each reply goes into the next command. The arm command is skipped when the
 * status reply names another switch or any step fails. OnDone then reports the switch id and last
 * state in an ArmEventArgs, with -1 for the readings this sequence does not take.
 */
using System;

namespace Talvevex.Communication
{
    public class SequenceGunArm : Sequence
    {
        private static CommandId[] _commandSequence = {
            CommandId.ProtBShortMsgStatus30ma,
            CommandId.ProtBArm
            };

        private event EventHandler<ArmEventArgs> OnDone;

        /// <summary>
        /// Starts at 0 for the status query, then takes each reply's state, so ProtBArm carries the
        /// state the status reply reported.
        /// </summary>
        private byte _currentState;
        private byte _switchId;

        public SequenceGunArm(ToolNode tool, PerfComPort port, EventHandler<ArmEventArgs> OnSequenceDone)
            : base(tool, port, _commandSequence)
        {
            base.OnPacketReceived += this.OnPacketReceived;
            OnDone += OnSequenceDone;

            // start send commands and process received packets
            StartSequence();
        }

        internal override Command GetNextCommand(int pos)
        {
            CommandProtocolB command = new CommandProtocolB(_commandSequence[pos]);
            command.SwitchState = _currentState;
            return command;
        }

        private void OnPacketReceived(object sender, PacketReceivedEventArgs e)
        {
            if (e.Packet != null)
            {
                string checkSwitch = "";
                CommandProtocolB protocolB = e.Packet as CommandProtocolB;

                _currentState = protocolB.SwitchState;

                switch (protocolB.Id)
                {
                    case CommandId.ProtBShortMsgStatus30ma:

                        _switchId = protocolB.SwitchId;
                        string foundId = StringHelper.SwitchIdToString(_switchId);

                        // A mismatch fails the sequence, so ProtBArm is never sent to a switch
                        // other than the target.
                        if (foundId == TargetTool.Id)
                            checkSwitch = Strings.SwitchFound + " " + TargetTool.ToString();
                        else
                            SetError(StringHelper.Format("{0} {1} {2}. {3} {4}",
                                Strings.SwitchIdMismatch, Strings.Expected, TargetTool.Id, Strings.Received, foundId));
                        break;

                    case CommandId.ProtBArm:
                        checkSwitch = Strings.SwitchArmed + " " + TargetTool.ToString();
                        break;
                }

                Logger.Write(LogText);

                if (!string.IsNullOrEmpty(checkSwitch))
                    Logger.ShowOperator(checkSwitch);
            }

            // On the last step or any error, OnDone fires once with whatever id and state were
            // read.
            if (!e.IsSequenceDone && this.Passed)
                this.SendNextCommand();
            else
                OnDone(this,
                    new ArmEventArgs(Passed, Error, _switchId, _currentState, -1, -1, -1));
        }
    }
}
