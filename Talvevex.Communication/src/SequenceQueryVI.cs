/*
 * Queries the wireline voltage and then the present current as two protocol A commands, and
 * reports voltage, current and the change in current to the caller's handler. The change is
 * measured against lastCurrent. When delta checking is on, the limit is checked after the reply is
 * logged and shown.
 */
using System;
namespace Talvevex.Communication
{
   public class SequenceQueryVI : Sequence
   {
      static CommandId[] m_Voltage_Current = new CommandId[]
      {
         CommandId.QueryWLVoltage,
         CommandId.QueryWLCurrentNow,
      };

      #region Private Fields
      private short m_Voltage;
      private short m_CurrentNow;
      private bool m_ShowOperator;
      private bool m_IsDeltaChecked = true;
      #endregion

      /// <summary>
      /// lastCurrent seeds m_CurrentNow so the first delta is taken against the caller's previous
      /// reading; isLogged controls only the operator popup.
      /// </summary>
      public SequenceQueryVI(PerfComPort port, bool isDeltaChecked, int deltaLimit, 
         short lastCurrent, EventHandler<PSEventArgs> OnSequenceDone, bool isLogged = true)
         : base(null, port, m_Voltage_Current)
      {
         m_IsDeltaChecked = isDeltaChecked;
         DeltaCurrentLimit = deltaLimit;
         m_CurrentNow = lastCurrent;
         m_ShowOperator = isLogged;
         OnPacketReceived += OnSequence_Replied;
         SequenceDone += OnSequenceDone;

         StartSequence();
      }

      /// <summary>
      /// Gives no delta check, no limit and no popup, and takes the delta against zero.
      /// </summary>
      public SequenceQueryVI(PerfComPort port, EventHandler<PSEventArgs> OnSequenceDone)
         : this(port, false, 0, 0, OnSequenceDone, false)
      {
      }

      internal override Command GetNextCommand(int index)
      {
         Command com_ = new CommandProtocolA(m_Voltage_Current[index]);

         return com_;
      }

      #region Event Handling
      event EventHandler<PSEventArgs> SequenceDone;

      private void OnSequence_Replied(object sender, PacketReceivedEventArgs e)
      {
         short deltaI  = 0;
         if (e.Packet != null)
         {
            string operatorResult = "";
            var packetA = (CommandProtocolA)e.Packet;
            switch (packetA.Id)
            {
               case CommandId.QueryWLVoltage:
                  m_Voltage = packetA.Data;
                  LogText += ": " + m_Voltage + " V";
                  break;
               case CommandId.QueryWLCurrentNow:
                  // The difference is wrapped to short, then made positive: a previous 120 mA and
                  // a new 135 mA give 15 mA.
                  deltaI = Math.Abs((short)(packetA.Data - m_CurrentNow));
                  m_CurrentNow = packetA.Data;
                  LogText += ": " + m_CurrentNow + " mA";
                  operatorResult = StringHelper.Format("{0} {1} mA", Strings.TheDeltaCurrentIs, deltaI);
                  if (m_IsDeltaChecked)
                     operatorResult += StringHelper.Format(". {0} {1} mA", Strings.TheDeltaCurrentLimitIs, DeltaCurrentLimit);
                  break;
            }
            Logger.Write(LogText);
            // Without delta checking, an error is logged for the operator and then cleared.
            if (!Passed && !m_IsDeltaChecked)
            {
               Logger.WriteOperator(Error);
               ClearError();
            }
            if (m_ShowOperator && !string.IsNullOrEmpty(operatorResult))
               Logger.ShowOperator(operatorResult);

            // Runs after the clearing above, so any error it sets is kept and reported by
            // SequenceDone.
            if (packetA.Id == CommandId.QueryWLCurrentNow && m_IsDeltaChecked)
               SetErrorIfDeltaExceedsLimit(deltaI);
         }
         // Send next command AND/OR Done
         if (!e.IsSequenceDone && Passed)
            SendNextCommand();
         else
            SequenceDone(this, new PSEventArgs(Passed, Error, m_CurrentNow, -1, m_Voltage, deltaI));
      }
      #endregion
   }
}
