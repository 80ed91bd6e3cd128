using System;

namespace Talvevex.Communication
{
	/// <summary>
	/// Sequence to end a capture session
	/// </summary>
	public class SequenceShootingCaptureEnd : Sequence
	{
		/// <summary>
		/// The power supply is turned off and K2 is set before K1. The VI query just before the
		/// limit restore is the one checked, by index.
		/// </summary>
		static private CommandId[] mSequenceOfCommandIds =
			{
				CommandId.TurnWLPSOff,
				CommandId.SetK2ToLogMode,
				CommandId.QueryShootingPSVINow,
				CommandId.QueryShootingPSVINow,
				CommandId.QueryShootingPSVINow,
				CommandId.SetK1ToLogMode,
				CommandId.QueryShootingPSVINow,	// Read VI before we restore our WL PS current limit
				CommandId.SetWLCurrentLimit		// Restore the WL PS current limit value.
			};

		/// <summary>
		/// Event that is raised when the capture end sequence ends
		/// </summary>
		private event EventHandler<SequenceEventArgs> SequenceDone;
		private short mCurrentLimit;
		/// <summary>
		/// Volts. A reading above this after the relays change warns the operator that the shooting
		/// supply is still live.
		/// </summary>
		private const int mMaximumShootingVoltage = 30;

		/// <summary>
		/// The sequence for ending the shooting capture.
		/// </summary>
		public SequenceShootingCaptureEnd(PerfComPort port, short currentLimit, EventHandler<SequenceEventArgs> OnSequenceDone)
			: base(null, port, mSequenceOfCommandIds)
		{
			mCurrentLimit = currentLimit;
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

				  // The switch is on position, not command id, because QueryShootingPSVINow
				  // appears four times. Indexes 6 and 7 must follow the array.
				  switch (e.SequenceIndex)
					{
						// QueryShootingPSVINow 
						case 6:
							LogText += StringHelper.Format(": {0} V, {1} mA",txCmd.Data,txCmd.DataAD2);
							if (txCmd.Data > mMaximumShootingVoltage)
								Dialog.ShowError(Strings.ThereIsStillShootingVoltageTurnOffShootingPS);
							break;

						// SetWLCurrentLimit
						case 7:
							LogText += ": " + txCmd.Data + " mA";
							if (txCmd.Data != mCurrentLimit) SetError(StringHelper.Format("{0} {1} mA. {2} {3} mA", Strings.Sent, mCurrentLimit, Strings.Received, txCmd.Data));
							break;
					}
				
				Logger.Write(LogText);
			}
			 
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
