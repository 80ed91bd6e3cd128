/*
 * Queries the switch for its deto status, and by default first for its switch voltage, as a chain
 * of protocol B commands, and reports both values to the caller's handler. Each reply is stored
 * and logged. The next command is sent only while the sequence passes and is not done; otherwise
 * SequenceDone fires with the stored values.
 */
using System;

namespace Talvevex.Communication
{
   public class SequenceQueryDeto : Sequence
   {
      #region Constants
      static CommandId[] m_DetoStatus = new CommandId[]
      {
         CommandId.ProtBQueryDetoStatus,
      };
      static CommandId[] m_SwitchVoltageDetoStatus = new CommandId[]
      {
         CommandId.ProtBQuerySwitchVoltage,
         CommandId.ProtBQueryDetoStatus,
      };
      /// <summary>
      /// Linear scale for CalculateVoltageSwitch: a reading of 100 gives 100 × 0.06998698 + 0.536 ≈
      /// 7.53 V, shown to one decimal.
      /// </summary>
      private const float A = 0.536f;
      private const float B = 0.06998698f;
      #endregion

      private float m_SwitchVoltage;
      private short m_DetoValue;
      /// <summary>
      /// The list this instance sends, so building another instance does not change it.
      /// </summary>
      private CommandId[] m_Commands;

      /// <summary>
      /// Handlers are attached before StartSequence so the first reply already finds them;
      /// isDetoOnlyQueried drops the voltage query from the list.
      /// </summary>
      public SequenceQueryDeto(ToolNode tool, PerfComPort port, EventHandler<QueryDetoEventArgs> OnSequenceDone, bool isDetoOnlyQueried = false)
         : base(tool, port, isDetoOnlyQueried ? m_DetoStatus : m_SwitchVoltageDetoStatus)
      {
         if (tool != null)
            DeltaCurrentLimit = tool.DeltaCurrentLimit;

         m_Commands = isDetoOnlyQueried ? m_DetoStatus : m_SwitchVoltageDetoStatus;
         OnPacketReceived += OnSequence_Replied;
         SequenceDone += OnSequenceDone;

         StartSequence();
      }

      internal override Command GetNextCommand(int index)
      {
         CommandProtocolB com_ = new CommandProtocolB(m_Commands[index]);
         com_.SwitchState = 1; // is Switch Powered

         return com_;
      }

      private float CalculateVoltageSwitch(short adValue)
      {
         float result = adValue * B + A;

         return result;
      }

      #region Event Handling
      event EventHandler<QueryDetoEventArgs> SequenceDone;

      private void OnSequence_Replied(object sender, PacketReceivedEventArgs e)
      {
         // Report to operator
         if (e.Packet != null)
         {
            string operatorResult = "";
            var packet = (CommandProtocolB)e.Packet;
            switch (packet.Id)
            {
               case CommandId.ProtBQuerySwitchVoltage:
                  m_SwitchVoltage = CalculateVoltageSwitch(packet.DataShifted);
                  operatorResult = StringHelper.Format("{0} {1:0.0} V", Strings.TheSwitchVoltageIs, m_SwitchVoltage);
                  break;
               case CommandId.ProtBQueryDetoStatus:
                  m_DetoValue = packet.DataShifted;
                  // Appends the raw value and its lowest bit to the base log text before it is
                  // written.
                  LogText += StringHelper.Format(": Value={0} (LSB={1})", m_DetoValue, m_DetoValue & 0x0001);
                  break;
            }
            // Written for every reply, including one that matched neither case.
            Logger.Write(LogText);
            if (!string.IsNullOrEmpty(operatorResult))
               Logger.ShowOperator(operatorResult);
         }
         // Send next command AND/OR Done
         if (!e.IsSequenceDone && Passed)
            SendNextCommand();
         else
            SequenceDone(this, new QueryDetoEventArgs(Passed, Error, m_DetoValue, m_SwitchVoltage, ""));
      }
      #endregion
   }
}
