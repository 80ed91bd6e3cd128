namespace Talvevex.Communication
{

   /*************************************************************************\
    * Class: CommandProtocolA

    * This class is for Protocol A (PerfGun) command and response messages.

    *
   \*************************************************************************/
   public class CommandProtocolA : Command
   {

      /******************************Public*******************************\
       * Constructors
       *
       * Create a Protocol A command; Protocol B ids are rejected.
      \******************************Public*******************************/
      public CommandProtocolA(CommandId id)
         : base(id)
      {
         // The check runs after the base constructor, so a Protocol B id still builds the packet
         // first and then throws.
         if (base.IsProtocolB)
            throw new System.ArgumentException(Strings.AttemptingToCreateProtAWithProtB);
      }

      public CommandProtocolA(byte[] packet)
         : base(packet)
      {
         if (base.IsProtocolB)
            throw new System.ArgumentException(Strings.AttemptingToCreateProtAWithProtB);
      }

      /******************************Public*******************************\
      * Property DataAD2
       *
       * This property returns the 12 bit value built from the 4th byte and
       * the upper nibble of the 5th byte.
       *
      \******************************Public*******************************/
      public short DataAD2
      {
         // 12 bits from byte 3 as the high 8 bits and the top nibble of byte 4 as the low 4 bits.
         // Example: bytes 0xAB and 0xC5 give 0xABC.
         get
         {
            short data = (short)(RawPacket[4] & 0xF0);
            data >>= 4;
            short temp = RawPacket[3];
            temp <<= 4;
            data |= temp;
            return data;
         }
      }


      /******************************Public*******************************\
      * Property Data
       *
       * This property stores the 12 bit value this command carries if relevent.
       *
      \******************************Public*******************************/
      public short Data
      {
         // 12 bits from the low nibble of byte 4 as the high 4 bits and byte 5 as the low 8 bits.
         // Example: bytes 0xC5 and 0x12 give 0x512.
         get
         {
            short data = RawPacket[5];
            short temp = (short)(RawPacket[4] & 0x0F);
            temp <<= 8;
            data |= temp;
            return data;
         }
         set
         {
            RawPacket[5] = (byte)(value & 0xff);
            // The setter writes all of byte 4, so the upper nibble that DataAD2 reads is cleared.
            // Bits of the value above 0xfff are dropped.
            RawPacket[4] = (byte)((value & 0xf00) >> 8);
            ComputeCrc();
         }
      }

      /******************************Public*******************************\
      * Property Revision
       *
       * This property returns the 8 bit revision this command carries if relevent.
       *
      \******************************Public*******************************/
      public byte Revision
      {
         get
         {
            return RawPacket[5];
         }
      }

      /******************************Public*******************************\
      * Property ShootingVIDuration
       *
       * This property stores the 8 bit value this command carries if relevent.
       *
      \******************************Public*******************************/
      public byte ShootingVIDurationSec
      {
         get
         {
            return RawPacket[4];
         }
         set
         {
            RawPacket[4] = value;
            ComputeCrc();
         }
      }

      /******************************Public*******************************\
      * Property ShootingVISampleRate
       *
       * This property stores the 8 bit value this command carries if relevent.
       *
      \******************************Public*******************************/
      public byte ShootingVISampleRateMillisec
      {
         get
         {
            return RawPacket[5];
         }
         set
         {
            RawPacket[5] = value;
            ComputeCrc();
         }
      }


      public override string CheckPacket()
      {
         string status = base.CheckPacket();

         //No reason to look at other things if there is a more
         // basic problem...The next things are particularly Comm/Status things
         if (status.Length == 0)
         {
            switch (Id)
            {
               case CommandId.QueryPerfStatus:
                  if (ShootingPSVoltNegDetected)
                     status += "ShootingPSVoltNegDetected=true. ";
                  if (ShootingPSVoltPosDetected)
                     status += "ShootingPSVoltPosDetected=true. ";
                  break;
               case CommandId.TurnWLPSOff:
                  if (WLPowerSupplyOn)
                     status = "WLPowerSupplyOn=true";
                  break;
               case CommandId.TurnWLPSOn:
                  if (!WLPowerSupplyOn)
                     status += "WLPowerSupplyOn=false. ";
                  break;
               case CommandId.SetBiasAuto:
                  if (BiasManual)
                     status += "BiasManual=true. ";
                  break;
               case CommandId.SetBiasManual:
                  if (!BiasManual)
                     status += "BiasManual=false. ";
                  break;
               case CommandId.SetORToClose:
                  if (!DiodeORRelayClosed)
                     status += "DiodeORRelayClosed=false. ";
                  if (ShootingPSVoltNegDetected)
                     status += "ShootingPSVoltNegDetected=true. ";
                  if (ShootingPSVoltPosDetected)
                     status += "ShootingPSVoltPosDetected=true. ";
                  break;
               case CommandId.SetOrToOpen:
                  if (DiodeORRelayClosed)
                     status += "DiodeORRelayClosed=true. ";
                  break;
               case CommandId.SetK1ToLogMode:
                  if (K1RelaySetToPerfMode)
                     status += "K1RelaySetToPerfMode=true. ";
                  break;
               case CommandId.SetK1ToPerfMode:
                  if (!K1RelaySetToPerfMode)
                     status += "K1RelaySetToPerfMode=false. ";
                  break;
               case CommandId.SetK2ToLogMode:
                  if (K2RelaySetToPerfMode)
                     status += "K2RelaySetToPerfMode=true. ";
                  break;
               case CommandId.SetK2ToPerfMode:
                  if (!K2RelaySetToPerfMode)
                     status += "K2RelaySetToPerfMode=false. ";
                  break;
               case CommandId.SpsControl1On:
                  if (!SpsControl1On)
                     status += "SpsControl1On=false. ";
                  break;
               case CommandId.SpsControl1Off:
                  if (SpsControl1On)
                     status += "SpsControl1On=true. ";
                  break;
               case CommandId.SpsControl2On:
                  if (!SpsControl2On)
                     status += "SpsControl2On=false. ";
                  break;
               case CommandId.SpsControl2Off:
                  if (SpsControl2On)
                     status += "SpsControl2On=true.";
                  break;
            }
         }
         return status;
      }

   }//end class


}//end Talvevex.Communication
