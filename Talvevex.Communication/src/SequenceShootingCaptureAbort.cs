using System;

namespace Talvevex.Communication
{
	/// <summary>
	/// Sequence to end or abort a capture session
	/// </summary>
	public class SequenceShootingCaptureAbort : Sequence
	{
		/// <summary>
		/// The order opens OR and returns both relays to log mode before reading peak current and
		/// voltage. Restoring the current limit comes last.
		/// </summary>
		static private CommandId[] mSequenceOfCommandIds =
			{
				 CommandId.SetOrToOpen,		// TX: Set OR relay to state ‘open
				 CommandId.SetK1ToLogMode,	// TX: Switch K1-2 relay to state Off. ShortMsgPulse shall apply.
				 CommandId.SetK2ToLogMode,	// TX: Switch K2-5 relay to state Log. ShortMsgPulse shall apply.
				 CommandId.QueryWLCurrentMax, // TX: Query Peak current
				 CommandId.QueryWLVoltage,	// TX: Query push-button release voltage
				 CommandId.SetWLCurrentLimit
			};
		/// <summary>
		/// Event that is raised when the capture abort sequence ends
		/// </summary>
		private event EventHandler<SequenceEventArgs> SequenceDone;
		private short mCurrentLimit;

		/// <summary>
		/// The sequence for aborting the shooting capture
		/// </summary>
		public SequenceShootingCaptureAbort(PerfComPort port, short current, EventHandler<SequenceEventArgs> OnSequenceDone)
			: base(null, port, mSequenceOfCommandIds)
		{
			mCurrentLimit = current;
			OnPacketReceived += OnData;

			SequenceDone += OnSequenceDone;

			StartSequence();
		}

		//- Private member functions

		/// <summary>
		/// Gets the command to send
		/// </summary>
		internal override Command GetNextCommand(int commandIndex)
		{
			CommandProtocolA txCmd = new CommandProtocolA(mSequenceOfCommandIds[commandIndex]);

			// Only the current limit command carries data. The others are sent empty.
			if (txCmd.Id == CommandId.SetWLCurrentLimit)
				txCmd.Data = mCurrentLimit;
			
			return txCmd;
		}

		/// <summary>
		/// Called when the port has data. Parses the data to a packet
		/// </summary>
		private void OnData(object sender, PacketReceivedEventArgs e)
		{
			if (e.Packet != null)
			{
				CommandProtocolA txCmd = (CommandProtocolA)e.Packet;

				switch (txCmd.Id)
				{
					case CommandId.QueryWLCurrentMax:
						LogText += ": " + txCmd.Data + " mA";
						break;

					case CommandId.QueryWLVoltage:
						LogText += ": " + txCmd.Data + " V";
						break;

					case CommandId.SetWLCurrentLimit:
						LogText += ": " + txCmd.Data + " mA";
						// The echoed limit must equal the one sent. A mismatch is recorded as an
						// error.
						if (txCmd.Data != mCurrentLimit) SetError(StringHelper.Format("{0} {1} mA. {2} {3} mA", Strings.Sent, mCurrentLimit, Strings.Received, txCmd.Data));
						break;
				}
			
				Logger.Write(LogText);
			}

			// End
			if (e.IsSequenceDone)
				SequenceDone(this,new SequenceEventArgs(Passed,Error));
			else // Request a new communication session.
				SendNextCommand();
		}
	}
}
