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

        CommandId m_commandId = CommandId.None;

        public SequenceGeneric(ToolNode tool, PerfComPort port, CommandId protocolB, byte stateId,
            out SequenceGenericEventArgs args) :
            base(tool, port, new CommandId[] { protocolB })
        {
            this.m_commandId = protocolB;
            this.m_switchState = stateId;

            base.OnPacketReceived += this.OnPacketReceived;

            m_done = false;

            // start send commands and process received packets
            StartSequence();

            // This busy-waits in 1 ms steps until the reply handler has set m_done. The base hands
            // each reply on this thread inside StartSequence, so m_done is already set here.
            while (!m_done)
                Thread.Sleep(1);

            args = m_args;
        }

        public SequenceGeneric(PerfComPort port, CommandId protocolA,
            out SequenceGenericEventArgs args) :
            base(null, port, new CommandId[] { protocolA })
        {
            // Here the id is a Protocol A one, and GetNextCommand picks the protocol from the id
            // itself.
            this.m_commandId = protocolA;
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

            if (Command.CheckIfProtocolB(m_commandId))
            {
                command = new CommandProtocolB(m_commandId);
                (command as CommandProtocolB).SwitchState = m_switchState;
            }
            else
            {
                command = new CommandProtocolA(m_commandId);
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
