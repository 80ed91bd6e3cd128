using System;

namespace Talvevex.Communication
{
	/// <summary>
	/// Sequence to start a capture session
	/// </summary>
	public class SequenceShootingCaptureStart : Sequence
	{
		/// <summary>
		/// K1 goes to perf mode before the capture is started.
		/// </summary>
		static private CommandId[] mSequenceOfCommandIds =
			{
				 CommandId.SetK1ToPerfMode,	// TX: Switch K1-2 relay to state delay. PrimaryMsgPulse shall be set to true.
				 CommandId.StartShootingPSVICapture
			};

		/// <summary>
		/// Event that is raised when the capture start sequence ends
		/// </summary>
		private event EventHandler<SequenceEventArgs> SequenceDone;

		/// <summary>
		/// The capture settings are one duration byte and one sample rate byte. For example, 10 s
		/// at 10 ms is 1000 samples.
		/// </summary>
		public const byte SampleRateMillisec = 10;
		/// <summary>
		/// Set to 0 to stop an ongoing capture.
		/// </summary>
		private byte mDurationSec = 0;

		/// <summary>
		/// The sequence for starting the shooting capture.
		/// </summary>
		public SequenceShootingCaptureStart(PerfComPort port, byte durationSec, EventHandler<SequenceEventArgs> OnSequenceDone)
			: base(null, port, mSequenceOfCommandIds)
		{
			mDurationSec = durationSec;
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

			// Set the capture time and sampling frequency
			if (txCmd.Id == CommandId.StartShootingPSVICapture)
			{
				txCmd.ShootingVIDurationSec = mDurationSec;
				txCmd.ShootingVISampleRateMillisec = SampleRateMillisec;
			}
			
			
			return txCmd;
		}

		/// <summary>
		/// Called when the port has data. Parses the data to a packet
		/// </summary>
		private void OnData(object sender, PacketReceivedEventArgs e)
		{
			// The reply is only logged here. The packet contents are not checked.
			Logger.Write(LogText);

			// End
			if (e.IsSequenceDone)
			{
				SequenceDone(this, new SequenceEventArgs(Passed, Error));

			}
				
			else // Request a new communication session.
				SendNextCommand();
		}
	}
}
