using System;

namespace Talvevex.Communication
{
	public class SequenceSetVoltage : Sequence
	{
		/// <summary>
		/// Each entry is one step, sent in order and indexed by GetNextCommand. The same command is
		/// sent three times.
		/// </summary>
		static private CommandId[] mSequenceOfCommandIds =
			{
				 CommandId.SetWLVoltage,
				 CommandId.SetWLVoltage,
				 CommandId.SetWLVoltage
			};

		/// <summary>
		/// Event that is raised when the set voltage WL PS sequence ends
		/// </summary>
		private event EventHandler<PSEventArgs> SequenceDone;

		private short mVoltage;

		/// <summary>
		/// Creates a set voltage sequence. 
		/// </summary>
		public SequenceSetVoltage(PerfComPort port, short voltage, EventHandler<PSEventArgs> OnSequenceDone)
			: base(null, port, mSequenceOfCommandIds)
		{
			// The handler is attached before StartSequence so the reply to the first command is
			// not missed.
			OnPacketReceived += OnData;
			mVoltage = voltage;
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
			
			//-(1)- Tx one of these commands
			txCmd.Data = mVoltage;
			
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

				LogText += ": " + txCmd.Data + " V";
				Logger.Write(LogText);
			}

			// A failed step stops the run. The requested voltage, not a measured one, goes back to
			// the caller.
			if (!e.IsSequenceDone && Passed)
				// Request a new communication session.
				SendNextCommand();
			else
				SequenceDone(this, new PSEventArgs(Passed, Error, 0, 0, mVoltage, 0));
		}
	}
}
