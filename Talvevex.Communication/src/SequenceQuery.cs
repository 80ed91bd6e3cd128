using System;

namespace Talvevex.Communication
{
	public class SequenceQuery : Sequence
	{
		/// <summary>
		/// The order matters. The status command fills mSwitchState, which the later protocol B
		/// revision query sends back.
		/// </summary>
		static private CommandId[] mSequenceOfCommandIds =
			{
				 CommandId.ProtBShortMsgStatus30ma,
				 CommandId.QueryWLCurrentNow,
				 CommandId.ProtBQuerySwitchRevision
			};


		/// <summary>
		/// Event that is raised when the Query sequence ends
		/// </summary>
		private event EventHandler<QueryEventArgs> SequenceDone;

		// Retrieved parameters
		private byte mSwitchState;
		private byte mSwitchId;
		private short mLastCurrent;
		private short mDeltaCurrent;
		private string mRevision = "";

		/// <summary>
		/// The constructor always overwrites this default.
		/// </summary>
		private bool mIsDeltaChecked = true;

		/// <summary>
		/// Creates a Query sequence. If the tool is null then the sequence is verifying an unknown switch.
		/// </summary>
		public SequenceQuery(ToolNode tool, PerfComPort port, bool isDeltaChecked, short lastCurrent, EventHandler<QueryEventArgs> OnSequenceDone)
			: base(tool, port, mSequenceOfCommandIds)
		{
			// Get tool config
			if (tool != null)
				DeltaCurrentLimit = tool.DeltaCurrentLimit;

			mIsDeltaChecked = isDeltaChecked;
			mLastCurrent = lastCurrent;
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
			CommandId id = mSequenceOfCommandIds[commandIndex];

			// Protocol B commands carry the switch state from the last status reply. Before any
			// reply it is zero.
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

				// Only the cast that matches the packet's protocol is set, so each case must use
				// the matching variable.
				if (e.Packet.IsProtocolB) txBComm = (CommandProtocolB)e.Packet;
				else txAComm = (CommandProtocolA)e.Packet;

				switch (e.Packet.Id)
				{
					case CommandId.ProtBShortMsgStatus30ma:
						mSwitchState = txBComm.SwitchState;
						mSwitchId = txBComm.SwitchId;

						// The switch state and id are stored even on a timeout. Only the operator
						// message is skipped.
						if (!txBComm.TimeoutNoResponse)
						{
							infoText = Strings.SwitchFound + " " + StringHelper.SwitchIdToString(mSwitchId);
						}
						break;

					case CommandId.QueryWLCurrentNow:
						// RX: Piloting current now (1 Byte), 0Hex shall be indicating zero current.
						LogText += ": " + txAComm.Data + " mA";
						// The difference is cast to short before Math.Abs. For example, last 120
						// and now 95 give 25.
						deltaCurrent = Math.Abs((short)(txAComm.Data - mLastCurrent));
						// Kept for the done event, which the revision reply raises.
						mDeltaCurrent = deltaCurrent;
						// The latest reading becomes the base for the next delta and is returned
						// to the caller.
						mLastCurrent = txAComm.Data;
						infoText = StringHelper.Format("{0} {1} mA", Strings.TheDeltaCurrentIs, deltaCurrent);
						if (mIsDeltaChecked)
							infoText += StringHelper.Format(". {0} {1} mA", Strings.TheDeltaCurrentLimitIs, DeltaCurrentLimit);
						break;

					case CommandId.ProtBQuerySwitchRevision:
						mRevision = txBComm.Revision;
						break;
				}

				Logger.Write(LogText);
				if (!string.IsNullOrEmpty(infoText)) Logger.ShowOperator(infoText);

				// The limit check runs after logging, so the reading is logged even when it fails.
				if (e.Packet.Id == CommandId.QueryWLCurrentNow && mIsDeltaChecked)
					SetErrorIfDeltaExceedsLimit(deltaCurrent);
			}

			// The run stops early once Passed is false. The remaining commands are skipped and the
			// done event fires.
			if (!e.IsSequenceDone && Passed)
			{
				// Request a new communication session.
				SendNextCommand();
			}
			else
			{
				// End
				SequenceDone(this, new QueryEventArgs(Passed, Error, mSwitchId, mRevision, mLastCurrent, -1, -1, mDeltaCurrent, -1));
			}
		}
	}
}
