using System;

namespace Talvevex.Communication
{
	public class SequenceVerify : Sequence
	{
		/// <summary>
		/// The short form only reads the switch status. The long form also reads the current.
		/// </summary>
		static private CommandId[] mSequenceOfCommandsShort =
			{
				 CommandId.ProtBShortMsgStatus30ma	// TX: Get switch response to ShortMsgStatus30ma
			};

		static private CommandId[] mSequenceOfCommandsLong =
			{
				 CommandId.ProtBShortMsgStatus30ma,	// TX: Get switch response to ShortMsgStatus30ma
				 CommandId.QueryWLCurrentNow // Check current
			};

		/// <summary>
		/// Event that is raised when the Verify sequence ends
		/// </summary>
		private event EventHandler<SwitchAndPSEventArgs> SequenceDone;

		// Retrieved parameters
		private byte mSwitchState;
		private byte mSwitchId;
		private short mLastCurrent;

		private bool mIsDeltaChecked;

		/// <summary>
		/// Creates a verify sequence. If the tool is null then the sequence is verifying an unknown switch.
		/// </summary>
		public SequenceVerify(ToolNode tool, PerfComPort port, bool isDeltaChecked, short lastCurrent,
			EventHandler<SwitchAndPSEventArgs> OnSequenceDone, bool isShortSequence)
			: base(tool, port, isShortSequence ? mSequenceOfCommandsShort : mSequenceOfCommandsLong)
		{
			// The short form never checks the delta, and its last current is set to -1.
			mIsDeltaChecked = !isShortSequence & isDeltaChecked;
			mLastCurrent = isShortSequence ? (short)-1 : lastCurrent;
			// Get tool config
			if (tool != null)
				DeltaCurrentLimit = tool.DeltaCurrentLimit;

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
			Command txCmd = null;
			// Indexing the long array is correct for both forms, because the short array is its
			// prefix.
			CommandId id = mSequenceOfCommandsLong[commandIndex];

			if (Command.CheckIfProtocolB(id))
			{
				txCmd = new CommandProtocolB(id);
				// First command requires the switch state
				((CommandProtocolB)txCmd).SwitchState = mSwitchState;
			}
			else
			{
				txCmd = new CommandProtocolA(id);
			}

			return txCmd;
		}

		/// <summary>
		/// Called when the port has data. Parses the data to a packet
		/// </summary>
		private void OnData(object sender, PacketReceivedEventArgs e)
		{
			short deltaCurrent = 0;

			if (e.Packet != null)
			{
				string infoText = "";
				CommandProtocolA txAComm = null;
				CommandProtocolB txBComm = null;

				if (e.Packet.IsProtocolB) txBComm = (CommandProtocolB)e.Packet;
				else txAComm = (CommandProtocolA)e.Packet;

				switch (e.Packet.Id)
				{
					case CommandId.ProtBShortMsgStatus30ma:
						mSwitchState = txBComm.SwitchState;
						mSwitchId = txBComm.SwitchId;
						
						// Check id configured for the tool 
						string id = StringHelper.SwitchIdToString(mSwitchId);
						// The id is compared as text with the id configured for TargetTool. A
						// mismatch fails the run, so the current is never queried.
						if (id == TargetTool.Id)
						{
							infoText = Strings.SwitchFound + " " + TargetTool.ToString();
						}
						else
						{
							SetError(StringHelper.Format("{0} {1} {2}. {3} {4}", Strings.SwitchIdMismatch, Strings.Expected, TargetTool.Id, Strings.Received, id));
						}
						break;

					case CommandId.QueryWLCurrentNow:
						// RX: Piloting current now (1 Byte), 0Hex shall be indicating zero current.
						LogText += ": " + txAComm.Data + " mA";
						// The delta is the absolute difference from the caller's previous current.
						// For example, 200 then 230 gives 30.
						deltaCurrent = Math.Abs((short)(txAComm.Data - mLastCurrent));
						mLastCurrent = txAComm.Data;
						infoText = StringHelper.Format("{0} {1} mA", Strings.TheDeltaCurrentIs, deltaCurrent);
						if (mIsDeltaChecked)
							infoText += StringHelper.Format(". {0} {1} mA", Strings.TheDeltaCurrentLimitIs, DeltaCurrentLimit);
						break;
				}

				Logger.Write(LogText);
				if (!string.IsNullOrEmpty(infoText)) Logger.ShowOperator(infoText);

				if (e.Packet.Id == CommandId.QueryWLCurrentNow && mIsDeltaChecked)
					SetErrorIfDeltaExceedsLimit(deltaCurrent);
			}

			if (!e.IsSequenceDone && Passed)
			{
				// Request a new communication session.
				SendNextCommand();
			}
			else
			{
				// End
				SequenceDone(this, new SwitchAndPSEventArgs(Passed, Error, mSwitchId, mLastCurrent, -1, -1, deltaCurrent));
			}
		}
	}
}
