using System.Threading;

namespace Talvevex.Communication
{
    /// <summary>
    /// Sends one command and blocks the calling thread until its reply has been handled. The result
    /// comes back through the out parameter.
    /// </summary>
    public class SequenceGeneric : Sequence
    {
        bool m_done;
        byte m_switchState;
        SequenceGenericEventArgs m_args;

        CommandId protocolB = CommandId.None;

        public SequenceGeneric(ToolNode tool, PerfComPort port, CommandId protocolB, byte stateId,
            out SequenceGenericEventArgs args) :
            base(tool, port, new CommandId[] { protocolB })
        {
            this.protocolB = protocolB;
            this.m_switchState = stateId;

            base.OnPacketReceived += this.OnPacketReceived;

            m_done = false;

            // start send commands and process received packets
            StartSequence();

            // This busy-waits in 1 ms steps. It only ends if the reply handler runs on another
            // thread and sets m_done. If no reply is ever handled, the constructor never returns.
            while (!m_done)
                Thread.Sleep(1);

            args = m_args;
        }

        public SequenceGeneric(PerfComPort port, CommandId protocolA,
            out SequenceGenericEventArgs args) :
            base(null, port, new CommandId[] { protocolA })
        {
            // The field name aside, this holds a Protocol A id, and GetNextCommand picks the protocol
            // from the id itself.
            this.protocolB = protocolA;
            base.OnPacketReceived += this.OnPacketReceived;

            m_done = false;

            // start send commands and process received packets
            StartSequence();

            while (!m_done)
                Thread.Sleep(1);

            args = m_args;
        }

        internal override Command GetNextCommand(int pos)
        {
            Command command = null;

            if (Command.CheckIfProtocolB(protocolB))
            {
                command = new CommandProtocolB(protocolB);
                (command as CommandProtocolB).SwitchState = m_switchState;
            }
            else
            {
                command = new CommandProtocolA(protocolB);
            }

            return command;
        }

        private void OnPacketReceived(object sender, PacketReceivedEventArgs e)
        {
            Logger.Write(LogText);

            if (!e.IsSequenceDone && this.Passed)
            {
                this.SendNextCommand();
            }

            else
            {
                // Packet may be null here, for example when no reply came, and that is passed on
                // unchanged.
                m_args = new SequenceGenericEventArgs(Passed, Error, e.Packet);
                m_done = true;
            }
        }
    }
}
