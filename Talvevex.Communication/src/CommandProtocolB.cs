using System;


namespace Talvevex.Communication
{

   /*************************************************************************\
    * Class: CommandProtocolB
    

    * This class is for Protocol B command and response messages.

    *
   \*************************************************************************/
   public class CommandProtocolB : Command
   {
      public CommandProtocolB(CommandId id)
         : base(id)
      {
         if (!base.IsProtocolB)
            throw new System.ArgumentException(Strings.AttemptingToCreateProtBWithProtA);
      }

      public CommandProtocolB(byte[] packet)
         : base(packet)
      {
         if (!base.IsProtocolB)
            throw new System.ArgumentException(Strings.AttemptingToCreateProtBWithProtA);
      }

      /// <summary>
      /// Checks a Protocol B response. Execution and link flags from byte 3 are skipped for the
      /// query ids listed below. The CRC and timeout flags from byte 1 are checked for every id.
      /// </summary>
      public override string CheckPacket()
      {
         string status = base.CheckPacket();
         //No reason to look at other things if there is a more
         // basic problem...The next things are particularly Comm/Status things
         if (status.Length == 0)
         {
            if (Id != CommandId.ProtBQuerySwitchRevision &&
               Id != CommandId.ProtBQuerySwitchTemperature && //special case/Killer Sticks
               Id != CommandId.ProtBQuerySwitchVoltage && //also special case/Killer Sticks
               Id != CommandId.ProtBQueryToolType && //also special case/Killer Sticks
               Id != CommandId.ProtBQueryDetoStatus) //also special case/Pull Tab
            {
               if (ExecutionBlocked)
                  status += "ExecutionBlocked=true. ";
               if (FskFrequencyOutOfRange)
                  status += "FskFrequencyOutOfRange=true. ";
               if (CmdCannotExecuteFromPresentState)
                  status += "CmdCannotExecuteFromPresentState=true. ";
               if (RXDoesNotMatchPresentState)
                  status += "RXDoesNotMatchPresentState=true. ";
               if (PerfToSwitchCrcError)
                  status += Command.PerfToSwitchCrcErrorText;

            }
            if (SwitchToPerfCrcError)
               status += Command.SwitchToPerfCrcErrorText;
            if (TimeoutNoResponse)
               status += Command.TimeoutNoResponseText;

            // Each case checks that the switch state bits match what the command should have
            // produced.
            switch (Id)
            {
               case CommandId.ProtBShortMsgStatus30ma:
                  if (!UplinkTX30ma)
                     status += "UplinkTX30ma=false. ";
                  if (!RunMode)
                     status += "RunMode=false. ";
                  if (DetoArmed)
                     status += "DetoArmed=true. ";
                  if (EnableFire)
                     status += "EnableFire=true. ";
                  if (WLSwitchOn)
                     status += "WLSwitchOn=true. ";
                  break;
               case CommandId.ProtBWLOnHibernate:
                  if (EnableFire)
                     status += "EnableFire=true. ";
                  if (!WLSwitchOn)
                     status += "WLSwitchOn=false. ";
                  if (RunMode)
                     status += "RunMode=true. ";
                  if (DetoArmed)
                     status += "DetoArmed=true. ";
                  break;
               case CommandId.ProtBArm:
                  if (!DetoArmed)
                     status += "DetoArmed=false. ";
                  if (EnableFire)
                     status += "EnableFire=true. ";
                  if (WLSwitchOn)
                     status += "WLSwitchOn=true. ";
                  if (!RunMode)
                     status += "RunMode=false. ";
                  break;
               case CommandId.ProtBEnableFire12Sec:
               case CommandId.ProtBEnableFire30Sec:
               case CommandId.ProtBEnableFire120Sec:
                  if (!EnableFire)
                     status += "EnableFire=false. ";
                  if (!DetoArmed)
                     status += "DetoArmed=false. ";
                  if (!RunMode)
                     status += "RunMode=false. ";
                  break;
               case CommandId.ProtBLongMsgStatus:
                  //This message not implemented on switch app
                  break;
               case CommandId.ProtBQuerySwitchRevision:
                  //Nothing bad to check on this response
                  break;
               case CommandId.ProtBQuerySwitchTemperature:
                  //Nothing bad to check in this one
                  break;
               case CommandId.ProtBQuerySwitchVoltage:
                  //Nothing bad to check in this one
                  break;
               // Status bit 0x02 of byte 3 is reported here under a different name than
               // EnableFire.
               case CommandId.ProtBMotorizedReleaseToolStatus:
                  //I think motorized tools can fire, since we didn't write the app for them
                  //and i'm picking off of status bit 2;
                  if (EnableFire)
                     status += "UARTCommunicationError=true. ";
                  break;
               case CommandId.ProtBSafetySubWLFet1On:
                  break;
               case CommandId.ProtBSafetySubWLFet1Off:
                  break;
               case CommandId.ProtBSafetySubWLFet2On:
                  break;
               case CommandId.ProtBSafetySubWLFet2Off:
                  break;
               case (CommandId)140:
                  //nothing to do here
                  break;

            }
         }
         return status;
      }

      /******************************Public*******************************\
      * Property SwitchState
       *
       * This property stores the low 4 bits of the 5th byte.
       * Used in case State Request: IDLE, TRANSMIT, PERF, RX.
      \******************************Public*******************************/
      public byte SwitchState
      {
         get
         {
            return (byte)(RawPacket[4] & 0x0f);
         }
         set
         {
            // The previous state is replaced. The upper nibble of byte 4 is kept.
            RawPacket[4] = (byte)((RawPacket[4] & 0xf0) | (value & 0x0f));
            ComputeCrc();
         }
      }


      /******************************Public*******************************\
      * Property SwitchId
       *
       * This property stores the 6th byte, the Switch ID.
      \******************************Public*******************************/
      public byte SwitchId
      {
         get
         {
            return RawPacket[5];
         }
      }

      /******************************Public*******************************\
      * Property Revision
      * 
      * This property stores the Revision converted into a printable string
      * 
      \******************************Public*******************************/
      public string Revision
      {
         get
         {
            return StringHelper.RevisionToString(this.DataShifted);
         }
      }

      //Convert that wacky format we get the data back in to a nice friendly short
      public short Data
      {
         // Byte 3 as the high 8 bits and the top nibble of byte 4 as the low 4 bits. Example: 0x12
         // and 0x30 give 0x123. Byte 3 also carries status flags, so they end up in the top bits
         // of this value.
         get
         {
            short data = RawPacket[3];
            data <<= 4;
            data |= (short)(RawPacket[4] >> 4);
            return data;
         }
      }

      //Take the right 11 bits of the data varible...minus the LSB, which is supposed
      //to always be zero
      public short DataShifted
      {
         get
         {
            // Halving drops the low bit. Example: Data 0x124 gives 0x92.
            return (short)(Data / 2);
         }
      }

      /******************************Public*******************************\
      * Property ExecutionBlocked
       *
       */
      /// <summary>
      /// 1st byte of the status, 1st bit. I am a response
      /// 1 = The command cannot execute because the host-switch communications link 
      /// is busy or comm link is locked out because ED calibration is going on
      /// </summary>
      public bool ExecutionBlocked
      {
         get
         {
            bool setting = false;
            if ((RawPacket[3] & 0x80) > 0)
               setting = true;
            return setting;
         }
      }
      /******************************Public*******************************\
      * Property FskFrequencyOutOfRange
       *
       */
      /// <summary>
      /// 1st byte of the status, 2nd bit. I am a response
      /// 1 = Communications data frequency on the switch is out of range.</summary>
      public bool FskFrequencyOutOfRange
      {
         get
         {
            bool setting = false;
            if ((RawPacket[3] & 0x40) > 0)
               setting = true;
            return setting;
         }
      }
      /******************************Public*******************************\
      * Property CmdCannotExecuteFromPresentState
       *
       */
      /// <summary>
      /// 1st byte of the status, 3rd bit. I am a response
      /// 1 = The command cannot be executed from the current state.</summary>
      public bool CmdCannotExecuteFromPresentState
      {
         get
         {
            bool setting = false;
            if ((RawPacket[3] & 0x20) > 0)
               setting = true;
            return setting;
         }
      }
      /******************************Public*******************************\
      * Property RXDoesNotMatchPresentState
       *
       */
      /// <summary>
      ///  1st byte of the status, 4th bit. I am a response
       // 1 = Switch TX message received by the Host does not match the Switch state.</summary>
      public bool RXDoesNotMatchPresentState
      {
         get
         {
            bool setting = false;
            if ((RawPacket[3] & 0x10) > 0)
               setting = true;
            return setting;
         }
      }
      /******************************Public*******************************\
      * Property PerfToSwitchCrcError
       */
      /// <summary>
      ///  1st byte of the status, 5th bit. I am a response
       // 1 = Data CRC received by the Switch from the Host is not valid (or the 
       // whole message has bad MSK/SFSK detection!).</summary>
      public bool PerfToSwitchCrcError
      {
         get
         {
            bool setting = false;
            if ((RawPacket[3] & 0x08) > 0)
               setting = true;
            return setting;
         }
      }

      /******************************Public*******************************\
      * Property WLSwitchOn
       */
      /// <summary>
      ///  1st byte of the status, 6th bit. I am a response
       // 1 = Switch power is ON (e.g. switch RX, FSK used in message response).</summary>
      public bool WLSwitchOn
      {
         get
         {
            bool setting = false;
            if ((RawPacket[3] & 0x04) > 0)
               setting = true;
            return setting;
         }
      }

      /******************************Public*******************************\
      * Property EnableFire
       */
      /// <summary>
      /// 1st byte of the status, 7th bit, tells if the switch is in FIRE MODE(I am a response)
      /// for the valid time. I only should be 1 for the first response message after 
      /// executing a FIRE command. Or to be clearer, I should only be one for 120 secs
      /// with the '120 sec fire cmd', or 30 secs with the '30 sec' cmd, or 12 secs
      /// with the '12 sec' cmd
      /// </summary>
      ///<remarks>
      /// This bit is a 1 FOR ONLY ONE MESSAGE after the "Enable Fire" message executes  Thereafter, the
      /// switch goes back to run mode and the bit will be 0. Normally, after one of the
      /// fire commands you'll receive an acknowledgement and the switch will enter Fire
      /// Mode for time (really 120, 30, or 12 seconds, whichever applies).  During this
      /// time the "EnableFire" bit will be 0!  Then at the end of the time you send 
      /// a 'Query Status' message and the EnableFire will be 1 for just the time you 
      /// made the query.  After that fact the switch goes back to Run Mode.  So, after
      /// you issue a message to tell the switch to fire and it is done, to make 
      /// sure it actually fired at some point during the window you want to prevent
      /// more commands from being transmitted!  You can do this by bothering to check 
      /// the number of bytes that might be sent back to see if its the whole thing/complete,
      /// and by making sure you don't somehow inappropriately send the switch another message.
      /// </remarks>
      public bool EnableFire
      {
         get
         {
            bool setting = false;
            if ((RawPacket[3] & 0x02) > 0)
               setting = true;
            return setting;
         }
      }

      /******************************Public*******************************\
      * Property DetoArmed
       */
      /// <summary>
      /// 1st byte of the status, 8th bit, tells if the i/o pins are on(I am a response)
      /// </summary>
      public bool DetoArmed
      {
         get
         {
            bool setting = false;
            if ((RawPacket[3] & 0x01) > 0)
               setting = true;
            return setting;
         }
      }

      /******************************Public*******************************\
      * Property DetoShorted()
       *
       */
      /// <summary>
      /// 2nd byte of the status, 1st bit, tells if the deto was shorted (I am a response)
      /// I can't actually get this status in the current version of
      /// the switch app.  Got to use switch voltage query
      /// </summary>
      public bool DetoShorted
      {
         get
         {
            bool setting = false;
            if ((RawPacket[4] & 0x80) > 0)
               setting = true;
            return setting;
         }
      }

      /******************************Public*******************************\
      * Property RunMode
       */
      /// <summary>
      /// 2nd byte of the status, 2nd bit, tells if the switch is in Run Mode (I am a response)
      /// </summary>
      public bool RunMode
      {
         get
         {
            bool setting = false;
            if ((RawPacket[4] & 0x040) > 0)
               setting = true;
            return setting;
         }
      }

      /******************************Public*******************************\
      * Property UplinkTX30ma
       *
       */
      /// <summary>
      /// 2nd byte of the status, 3rd bit, tells if the switch was set to the 30 ma loop (I am a response)
      /// I can't actually get this status in the current version of
      /// the switch app.  Got to use switch voltage query.
      /// </summary>
      public bool UplinkTX30ma
      {
         get
         {
            bool setting = false;
            if ((RawPacket[4] & 0x20) > 0)
               setting = true;
            return setting;
         }
      }

   }

}//end Talvevex.Communication
