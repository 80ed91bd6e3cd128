using System;
using System.Threading;

namespace Talvevex.Communication
{
    /// <summary>
    /// Base of the Sequence* classes: sends the commands of a sequence one at a time over the
    /// port and hands each reply to the subclass on the caller's thread, through OnPacketReceived.
    /// The subclass's handler calls SendNextCommand for the next step, or ends the sequence. A
    /// subclass builds each command in GetNextCommand; a step it does not build is sent without
    /// data.
    /// </summary>
    public class Sequence
    {
        /// <summary>Pause before each command while the communication is slowed down.</summary>
        private const int SlowSpeedDelayMillisec = 500;

        private readonly CommandId[] commandIds;
        private int index = -1;

        protected Sequence(ToolNode tool, PerfComPort port, CommandId[] commandIds)
        {
            TargetTool = tool;
            Port = port;
            this.commandIds = commandIds;
            LogText = "";
            ClearError();
        }

        public static bool IsSlowSpeedEnabled { get; set; }

        public bool Passed { get; private set; }
        public string Error { get; private set; }

        protected ToolNode TargetTool { get; private set; }
        protected PerfComPort Port { get; private set; }
        protected int DeltaCurrentLimit { get; set; }

        /// <summary>The description of the command just sent; handlers add the reading to it.</summary>
        protected string LogText { get; set; }

        internal event EventHandler<PacketReceivedEventArgs> OnPacketReceived;

        internal virtual Command GetNextCommand(int index) { return null; }

        /// <summary>
        /// Opens the port when it is closed and sends the first command. When the port cannot be
        /// opened, the one reply is empty and ends the sequence.
        /// </summary>
        protected void StartSequence()
        {
            if (Port.IsOpen() || Port.Open())
            {
                SendNextCommand();
            }
            else
            {
                SetError(StringHelper.Format("{0}: {1}", Strings.Port_CannotOpenPort, Port.PortName));
                index = commandIds.Length - 1;
                Reply(null, true);
            }
        }

        protected void SendNextCommand()
        {
            index++;
            Command packet = GetNextCommand(index);
            if (packet == null)
            {
                CommandId id = commandIds[index];
                packet = Command.CheckIfProtocolB(id) ? (Command)new CommandProtocolB(id) : new CommandProtocolA(id);
            }
            LogText = Command.GetDescription(packet.Id);
            if (IsSlowSpeedEnabled)
                Thread.Sleep(SlowSpeedDelayMillisec);

            string portError;
            Command reply = Port.Send(packet, out portError);
            bool last = index >= commandIds.Length - 1;
            if (reply == null)
            {
                // No reply: a timeout, or the port's own error for this command. An abort ends
                // the sequence.
                if (string.IsNullOrEmpty(portError))
                    SetError(Strings.TimeoutNoResponse);
                else
                    SetError(StringHelper.Format("{0}: {1}", LogText, portError));
                last |= StringHelper.ContainsNoCase(portError, Strings.AbortReceived);
            }
            else
            {
                string status = reply.CheckPacket();
                if (!string.IsNullOrEmpty(status))
                    SetError(status);
            }
            Reply(reply, last);
        }

        private void Reply(Command reply, bool last)
        {
            OnPacketReceived?.Invoke(this, new PacketReceivedEventArgs(index, last, reply));
        }

        /// <summary>Fails the sequence; a later error is added to the first.</summary>
        protected void SetError(string error)
        {
            Passed = false;
            Error = string.IsNullOrEmpty(Error) ? error : Error + " " + error;
        }

        protected void ClearError()
        {
            Passed = true;
            Error = "";
        }

        protected void SetErrorIfDeltaExceedsLimit(short deltaCurrent)
        {
            if (deltaCurrent > DeltaCurrentLimit)
                SetError(StringHelper.Format("{0} {1} mA. {2} {3} mA", Strings.TheDeltaCurrentIs, deltaCurrent, Strings.TheAdjustableMaxIs, DeltaCurrentLimit));
        }
    }

    /// <summary>A text for the operator, such as the progress or the error of a capture.</summary>
    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    public class ShootingCaptureEventArgs : SequenceEventArgs
    {
        public ShootingCaptureEventArgs(bool passed, string error, bool isAbortRequested)
            : base(passed, error)
        {
            IsAbortRequested = isAbortRequested;
        }

        public bool IsAbortRequested { get; private set; }
    }
}
