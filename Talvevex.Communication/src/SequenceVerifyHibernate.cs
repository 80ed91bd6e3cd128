using System;

namespace Talvevex.Communication
{
	public class SequenceVerifyHibernate : Sequence
	{
		/// <summary>
		/// The status command must run first. Its reply supplies the switch state that the
		/// hibernate command sends back.
		/// </summary>
		static private CommandId[] mSequenceOfCommandIds =
			{
				 CommandId.ProtBShortMsgStatus30ma,	// TX: These are the two commands the have an individual timeout
				 CommandId.ProtBWLOnHibernate
			};

		/// <summary>
		/// Event that is raised when the Verify sequence ends
		/// </summary>
		private event EventHandler<SwitchAndPSEventArgs> SequenceDone;

		// Retrieved parameters
		private byte mSwitchState;
		private byte mSwitchId;
		
		/// <summary>
		/// Creates a verify sequence. If the tool is null then the sequence is verifying an unknown switch.
		/// </summary>
		public SequenceVerifyHibernate(ToolNode tool, PerfComPort port, EventHandler<SwitchAndPSEventArgs> OnSequenceDone)
			: base(tool, port, mSequenceOfCommandIds)
		{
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
			CommandProtocolB txCmd = new CommandProtocolB(mSequenceOfCommandIds[commandIndex]);
			// Last command I sent requires the switch state
			txCmd.SwitchState = mSwitchState;
			
			return txCmd;
		}

		/// <summary>
		/// Called when the port has data. Parses the data to a packet
		/// </summary>
		private void OnData(object sender, PacketReceivedEventArgs e)
		{
			if (e.Packet != null)
			{
				string infoText = "";
				CommandProtocolB txCmd = (CommandProtocolB)e.Packet;
				switch (txCmd.Id)
				{
					case CommandId.ProtBShortMsgStatus30ma:
						mSwitchState = txCmd.SwitchState;
						mSwitchId = txCmd.SwitchId;
						// Check unique id configured for the tool
						string id = StringHelper.SwitchIdToString(mSwitchId);
						// A wrong switch id sets an error, and the check at the end then skips
						// hibernation.
						if (id == TargetTool.Id)
						{
							infoText = Strings.SwitchFound + " " + TargetTool.ToString();
						}
						else
						{
							SetError(StringHelper.Format("{0} {1} {2}. {3} {4}", Strings.SwitchIdMismatch, Strings.Expected, TargetTool.Id, Strings.Received, id));
						}
						break;

					case CommandId.ProtBWLOnHibernate:
						// The state the switch reports after hibernating is kept, though it is not
						// returned.
						mSwitchState = txCmd.SwitchState;
						infoText = Strings.SwitchHibernated + " " + TargetTool.ToString();
						break;
				}
				
				Logger.Write(LogText);
				if (!string.IsNullOrEmpty(infoText)) Logger.ShowOperator(infoText);
			}

			if (!e.IsSequenceDone && Passed)
				// Request a new communication session.
				SendNextCommand();
			else
				SequenceDone(this, new SwitchAndPSEventArgs(Passed, Error, mSwitchId, 0, 0, 0, 0));
		}
	}
}
