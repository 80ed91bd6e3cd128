using System;

namespace Talvevex.Communication
{
    /// <summary>
    /// Carries one reply from the port. Index is the position in the command array, and last marks
    /// the final reply. Packet may be null, and every handler checks for that.
    /// </summary>
    public class PacketEventArgs : SequenceEventArgs
    {
        public PacketEventArgs(int index, bool last, Talvevex.Communication.Command packet, bool passed, string error)
            : base(passed, error)
        {
            this.SequenceIndex = index;
            this.IsSequenceDone = last;
            this.Packet = packet;
        }
    }
}
