/*
 * Carries one reply from Sequence to a subclass handler: the step's index, whether the sequence
 * ends there, and the reply packet, which is null when none arrived.
 */
using System;

namespace Talvevex.Communication
{
    internal class PacketReceivedEventArgs : EventArgs
    {
        public PacketReceivedEventArgs(int index, bool last, Talvevex.Communication.Command packet)
        {
            this.SequenceIndex = index;
            this.IsSequenceDone = last;
            this.Packet = packet;
        }

        public Talvevex.Communication.Command Packet { get; private set; }
        public bool IsSequenceDone { get; set; }
        public int SequenceIndex { get; private set; }
    }
}
