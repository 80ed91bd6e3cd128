using System;
using System.Linq;

namespace Talvevex.Communication
{
	public class SequenceStart : Sequence
	{
		/// <summary>
		/// The order is status, power supply off and idle voltage. Then comes the current limit
		/// before the power supply is turned on with the voltage, followed by the relays and final
		/// readings.
		/// </summary>
		static private CommandId[] mSequenceOfCommandIds = 
			{
				 CommandId.QueryPerfStatus,	// TX: Query performance data
				 CommandId.TurnWLPSOff,	// TX: Disable WL power supply
				 CommandId.QueryWLVoltage,	// TX: Query WL power supply voltage

				 CommandId.SetWLCurrentLimit, // TX: Set piloting current limit
				 CommandId.TurnWLPSOn,	// TX: Enable WL power supply
				 CommandId.SetK2ToPerfMode,	// TX: Switch K2-5 relay to state Perf. Required by HW for a Resq sequence.
				 CommandId.SetORToClose,	// TX: Set OR relay from state ‘Enabled’ to state ‘Closed’
				 CommandId.QueryWLVoltage,	// TX: Query WL PS voltage
				 CommandId.QueryWLCurrentNow // TX: Query WL PS current now 
			};

		/// <summary>
		/// Event that is raised when the start sequence ends
		/// </summary>
		private event EventHandler<PSEventArgs> SequenceDone;

		// Parameters
		private short mVoltage;
		// Retrieved parameters
		private short mVoltageActual;
		private short mCurrentActual;
		private short mCurrentLimit;
		private bool mIsCurrentChecked;

		/// <summary>
		/// Creates a start sequence. 
		/// </summary>
		public SequenceStart(PerfComPort port, short voltage, short currentLimit, EventHandler<PSEventArgs> OnSequenceDone, bool isCurrentChecked = true)
			: base(null, port, mSequenceOfCommandIds)
		{
			OnPacketReceived += OnData;
			SequenceDone += OnSequenceDone;
			mCurrentLimit = currentLimit;
			mVoltage = voltage;
			mIsCurrentChecked = isCurrentChecked;

			StartSequence();
		}

		//- Private member functions

		/// <summary>
		/// Gets the command to send
		/// </summary>
		internal override Command GetNextCommand(int commandIndex)
		{
			CommandId id = mSequenceOfCommandIds[commandIndex];
			CommandProtocolA txCmd = new CommandProtocolA(id);

			// Set the data needed to be sent
			switch (id)
			{
				// The current limit must be set while the supply is still off, one step before
				// TurnWLPSOn.
				case CommandId.SetWLCurrentLimit:
					txCmd.Data = mCurrentLimit;
					break;
				
				// TurnWLPSOn carries the requested voltage, and its reply returns the actual
				// surface voltage.
				case CommandId.TurnWLPSOn:
					txCmd.Data = mVoltage;
					break;
			}
			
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
					case CommandId.SetWLCurrentLimit:
						LogText += ": " + txCmd.Data + " mA";
						// When isCurrentChecked is false, a different echoed limit is only logged.
						if (mIsCurrentChecked && txCmd.Data != mCurrentLimit)
							SetError(StringHelper.Format("{0} {1} mA. {2} {3} mA", Strings.Sent, mCurrentLimit, Strings.Received, txCmd.Data));
						break;

					case CommandId.TurnWLPSOn:
						mVoltageActual = txCmd.Data;
						// Show actual and requested voltage
						LogText += StringHelper.Format(": Requested={0} V, Actual={1} V", mVoltage, mVoltageActual);
						// Check for a voltage tolerance
						if (CheckVoltageTolerance(mVoltageActual))
						{
							SetError(StringHelper.Format("{0}\n{1} {2} V\n{3} {4} V\n{5}",
								Strings.VoltageLowerThanRequested,
								Strings.TheActualVoltageIs, txCmd.Data,
								Strings.TheRequestedVoltageIs, mVoltage,
								Strings.ActualVoltageRefersToSurface));
						}
						break;

					case CommandId.QueryWLVoltage:
						// The final QueryWLVoltage overwrites the TurnWLPSOn reading, so the
						// caller gets the last voltage queried.
						mVoltageActual = txCmd.Data;
						LogText += ": " + mVoltageActual + " V";
						break;

					case CommandId.QueryWLCurrentNow:
						mCurrentActual = txCmd.Data;
						LogText += ": " + mCurrentActual + " mA";
						break;
				}

				Logger.Write(LogText);
			}

			// A tolerance or limit error stops the run, so later relay commands are not sent.
			if (!e.IsSequenceDone && Passed)
				// Request a new communication session.
				SendNextCommand();
			else
				SequenceDone(this, new PSEventArgs(Passed, Error, mCurrentActual, -1, mVoltageActual, -1));
		}

		/// <summary>
		/// Returns true when the voltage is outside the tolerance of the requested voltage:
		/// 15% above 45 V, otherwise 10%.
		/// </summary>
		private bool CheckVoltageTolerance(short voltage)
		{
			// For example, 60 V requested gives 9 V, which accepts 51 to 69 V. 40 V requested
			// gives 4 V, which accepts 36 to 44 V.
			double percentage = (mVoltage > 45) ? .15 : .10;
			double value = mVoltage * percentage;
			// The result is rounded to a whole volt, with halves rounded away from zero. For
			// example, 45 V requested gives 4.5, which becomes 5.
			int deltaVoltageTolerance = (int)(Math.Round(value, MidpointRounding.AwayFromZero));

			return (voltage < mVoltage - deltaVoltageTolerance || voltage > mVoltage + deltaVoltageTolerance);
		}
	}
}
