/*
 * Queries the switch temperature and then its voltage as two protocol B commands, converting each
 * raw reading to degrees Celsius or volts, logging it and showing it to the operator. After each
 * reply the next command is sent while the sequence passes; otherwise SequenceDone fires with the
 * pass flag and the last converted values.
 */
using System;

namespace Talvevex.Communication
{
   public class SequenceQueryTemperatureVoltage : Sequence
   {
      #region Constants
      const double A = 3.9079999551177025e-3;
      const double B = 1.23291015625e-1;
      #endregion

      private double m_SwitchVoltage;
      private double m_SwitchTemperature;

      public SequenceQueryTemperatureVoltage(ToolNode tool, PerfComPort port, EventHandler<TemperatureVoltageEventArgs> OnSequenceDone)
         : base(tool, port, m_Temperature_Voltage)
      {
         OnPacketReceived += OnSequence_Replied;
         SequenceDone += OnSequenceDone;

         StartSequence();
      }

      static CommandId[] m_Temperature_Voltage = new CommandId[]
      {
         CommandId.ProtBQuerySwitchTemperature,
         CommandId.ProtBQuerySwitchVoltage,
      };

      internal override Command GetNextCommand(int index)
      {
         Command com_ = new CommandProtocolB(m_Temperature_Voltage[index]);

         return com_;
      }

      #region Event Handling
      event EventHandler<TemperatureVoltageEventArgs> SequenceDone;

      private void OnSequence_Replied(object sender, PacketReceivedEventArgs e)
      {
         // Copied so that a failed voltage reply can still be reported as passed when its error is
         // exactly the no-response timeout, compared case-insensitively; the chain still stops
         // because Passed stays false.
         bool passed = Passed;
         // Report to operator
         if (e.Packet != null)
         {
            string operatorResult = "";
            var packet = (CommandProtocolB)e.Packet;
            switch (packet.Id)
            {
               case CommandId.ProtBQuerySwitchTemperature:
                  // Converted from Data without checking Passed, unlike the voltage reply.
                  m_SwitchTemperature = CalculateTemperature(packet.Data);
                  LogText += StringHelper.Format(": {0:0.00} degrees Celsius", m_SwitchTemperature);
                  operatorResult = StringHelper.Format("{0} {1:0.00} {2}", Strings.TheSwitchTemperatureIs, m_SwitchTemperature, Strings.DegreesCelsius);
                  break;
               case CommandId.ProtBQuerySwitchVoltage:
                  if (Passed)
                  {
                     m_SwitchVoltage = CalculateVoltage(packet.Data);
                     LogText += StringHelper.Format(": {0:0.00} V", m_SwitchVoltage);
                     operatorResult = StringHelper.Format("{0} {1:0.00} V", Strings.TheSwitchVoltageIs, m_SwitchVoltage);
                  }
                  else
                  {
                     passed = string.Compare(Error, Strings.TimeoutNoResponse, true, StringHelper.InvariantCulture) == 0;
                  }
                  break;
            }
            Logger.Write(LogText);
            if (!string.IsNullOrEmpty(operatorResult))
               Logger.ShowOperator(operatorResult);
         }
         // Send next command AND/OR Done
         if (!e.IsSequenceDone && Passed)
            SendNextCommand();
         else
            SequenceDone(this, new TemperatureVoltageEventArgs(passed, Error, m_SwitchVoltage, m_SwitchTemperature));
      }
      #endregion

      #region Public helper methods
      /// <summary>
      /// A plain scale: a reading of 100 gives 100 × 0.123291015625 ≈ 12.33 V.
      /// </summary>
      public static double CalculateVoltage(short adValue)
      {
         double result = adValue * B;
         return result;
      }

      /// <summary>
      /// Derives rt from the reading's share of 4096, then scales linearly by A. A reading of 2048
      /// gives rt = 2048000 / 2048 = 1000, so (1000 / 1000 − 1) / A = 0 °C; larger readings give
      /// higher temperatures.
      /// </summary>
      private static double CalculateTemperature(short thermAd)
      {
         double rt = (thermAd * 1000.0) / (4096.0 - thermAd);
         double result = ((rt / 1000.0 - 1.0) / A);

         return result;
      }
      #endregion
   }
}
