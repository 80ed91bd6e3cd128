using System.Collections.Generic;


namespace Talvevex.Communication
{
    /*************************************************************************\
     * Class: Command
     
     * Command is the base class for command and response messages.
     *
    \*************************************************************************/
    public class Command
    {
        public const int PacketSize = 7;
        /// <summary>
        /// These texts end in ". " because CheckPacket joins findings by appending them one after
        /// another.
        /// </summary>
        public const string DetoShortedText = "DetoShorted=true. ";
        public const string TimeoutNoResponseText = "TimeoutNoResponse=true. ";
        public const string HostToPerfCrcErrorText = "HostToPerfCrcError=true. ";
        public const string PerfToHostCrcErrorText = "PerfToHostCrcError=true. ";
        public const string OvercurrentDetectedText = "OvercurrentDetected=true. ";
        public const string PerfToSwitchCrcErrorText = "PerfToSwitchCrcError=true. ";
        public const string SwitchToPerfCrcErrorText = "SwitchToPerfCrcError=true. ";

        private byte[] rawPacket;

        /******************************Public*******************************\
        * Command
         *
         * Create a command of the specified type.
         *
        \******************************Public*******************************/
        public Command(CommandId ID)
        {
            // A new command starts with zeroed status and data bytes, and a CRC is computed so the
            // packet is valid right away.
            this.rawPacket = new byte[Command.PacketSize];
            rawPacket[0] = (byte)ID; //1st byte is command ID
            rawPacket[1] = 0; //2nd byte, HostToPerfCrcError = 0, InvalidCommandHostToPerf = 0, OvercurrentDetected = 0, 
            //TimeoutNoResponse = 0, SwitchToPerfCrcError = 0, DiodeORRelayClosed = 0, K1RelaySetToPerfMode = 0, 
            //WLPowerSupplyOn = 0
            rawPacket[2] = 0; //3rd byte, BiasManual = 0, K2RelaySetToPerfMode = 0, ShootingPSVoltNegDetected = 0,
            //ShootingPSVoltPosDetected = 0, ShootingPSOverVoltageDetected = 0, (Nada) = 0, 
            //SpsControl2On = 0, SpsControl1On = 0
            rawPacket[3] = 0; //MSB of data
            rawPacket[4] = 0;
            rawPacket[5] = 0; //LSB of data

            ComputeCrc();
        }


        /******************************Public*******************************\
        * Command
         *
         * Create a command from the packet, if on inspection we do not have
         * the right stuff then throw an exception.
         *
        \******************************Public*******************************/
        public Command(byte[] packet)
        {
            // A received packet must be exactly PacketSize bytes and carry a valid CRC, or
            // construction throws.
            if ((packet == null) || (packet.Length != Command.PacketSize))
                throw new System.ArgumentException(Strings.InvalidPacketSize);

            // The caller's array is kept by reference, not copied, so later changes to it show
            // through this object.
            this.rawPacket = packet;
            // A CRC failure here is reported with the perf-to-host error text, since the packet
            // came from the perf panel.
            if (!CommandCrc.IsCrcValid(this.rawPacket))
                throw new System.ArgumentException(Command.PerfToHostCrcErrorText);
        }


        /******************************Public*******************************\
        * Description
         *
         * Map from CommandId to plain text string.
         *
        \******************************Public*******************************/
        static readonly Dictionary<CommandId, string> cIdDescriptions =
                    new Dictionary<CommandId, string>
                        {{CommandId.SetWLCurrentLimit, "Set W/L Current Limit"},
                        {CommandId.QueryWLCurrentLimit, "Query W/L Current Limit"},
                        {CommandId.QueryWLCurrentNow, "Query W/L Current"},
                        {CommandId.QueryWLCurrentMax, "Query W/L Current Max"},
                        {CommandId.SetWLVoltage, "Set W/L Voltage"},
                        {CommandId.QueryWLVoltage, "Query W/L Voltage"},
                        {CommandId.TurnWLPSOff, "Turn W/L PS Off"},
                        {CommandId.TurnWLPSOn, "Turn W/L PS On"},
                        {CommandId.QueryPerfRevision, "Query Perf Revision"},
                        {CommandId.QueryPerfStatus, "Get Perf Status"},
                        {CommandId.SetORToClose, "Set OR to Close (Communicate)"},
                        {CommandId.SetOrToOpen, "Set OR to Open (Shooting PS)"},
                        {CommandId.SetK1ToLogMode, "Set K1 to Log Mode"},
                        {CommandId.SetK1ToPerfMode, "Set K1 to Perf Mode"},
                        {CommandId.SetK2ToLogMode, "Set K2 to Log Mode"},
                        {CommandId.SetK2ToPerfMode, "Set K2 to Perf Mode"},
                        {CommandId.QueryShootingPSVINow, "Query Shooting PS VI"},
                        {CommandId.StartShootingPSVICapture, "Start Shooting PS VI Capture"},
                        {CommandId.StopShootingPSVICapture, "Stop Shooting PS VI Capture"},
                        {CommandId.Initialize, "Reset Values to Power-Up"},
                        {CommandId.SetBiasAuto, "Set Bias Automatically"},
                        {CommandId.SetBiasManual, "Set Bias Manually"},
                        {CommandId.QueryBiasValue, "Get Bias Value"},
                        {CommandId.ProtBShortMsgStatus30ma, "Query Switch Status"},
                        {CommandId.ProtBWLOnHibernate, "W/L ON - Hibernate"},
                        {CommandId.ProtBArm, "Arm Switch"},
                        {CommandId.ProtBLongMsgStatus, "Long Message (Status)"},
                        {CommandId.ProtBEnableFire12Sec, "Enable Fire (12 sec)"},
                        {CommandId.ProtBEnableFire30Sec, "Enable Fire (30 sec)"},
                        {CommandId.ProtBEnableFire120Sec, "Enable Fire (120 sec)"},
                        {CommandId.ProtBQuerySwitchRevision, "Query Switch Revision"},
                        {CommandId.ProtBQuerySwitchTemperature, "Query Switch Temperature"},
                        {CommandId.ProtBQuerySwitchVoltage, "Query Switch Voltage"},
                        {CommandId.ProtBQueryToolType, "Query Switch Type"},
                        {CommandId.ProtBQueryDetoStatus, "Query Deto Status"},
                        {CommandId.ProtBMotorizedReleaseToolOpen, "Release HRT-E"},
                        {CommandId.ProtBMotorizedReleaseToolClose, "Attach HRT-E"},
                        {CommandId.ProtBMotorizedReleaseToolStatus, "Query HRT-E Status"}};



        /******************************Public*******************************\
        * Property Id
         *
         * This property stores the first byte of the rawPacket
         *
        \******************************Public*******************************/
        public CommandId Id
        {
            get
            {
                return (CommandId)this.rawPacket[0];
            }
            set
            {
                // The CRC covers bytes 0 to 5, so every setter that changes a byte recomputes it.
                this.rawPacket[0] = (byte)value;
                //since we changed something we have to recompute the CRC
                ComputeCrc();
            }
        }
        /******************************Public*******************************\
        * Property IsProtocolB
         *
         * This property returns true/false if I am a Protocol B command or response
         *
        \******************************Public*******************************/
        public bool IsProtocolB
        {
            get
            {
                // Protocol B is decided only by the id value being above 127.
                return CheckIfProtocolB(Id);
            }
        }

        /******************************Protected****************************\
        * Property RawPacket
         *
         * This property stores the whole rawPacket.
         *
        \******************************Protected****************************/
        protected byte[] RawPacket
        {
            get
            {
                return rawPacket;
            }
        }
        /******************************Public*******************************\
        * Property Crc
         *
         * This property stores the 7th byte of the RawPacket, aka the CRC,
         * Is read-only because you are not supposed to mess with this
        \******************************Public*******************************/
        public byte Crc
        {
            get
            {
                return this.rawPacket[6];
            }
        }

        /******************************Public*******************************\
        * Property HostToPerfCrcError
         *
         * This property returns true/false if the 1st bit of the 2nd byte of
         * the rawPacket is set. I am a command and don't have a CRC for HostToPerf.
         *
        \******************************Public*******************************/
        public bool HostToPerfCrcError
        {
            get
            {
                bool setting = false;
                // Byte 1 flags run from 0x80 (HostToPerfCrcError) down to 0x01 (WLPowerSupplyOn).
                if ((this.rawPacket[1] & 0x80) > 0)
                    setting = true;
                return setting;
            }
        }

        /******************************Public*******************************\
        * Property InvalidCommandHostToPerf
         *
         * This property returns true/false if the 2nd bit of the 2nd byte of
         * the rawPacket is set. I am a command and I'm invalid.
         *
        \******************************Public*******************************/
        public bool InvalidCommandHostToPerf
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[1] & 0x40) > 0)
                    setting = true;
                return setting;
            }
        }

        /******************************Public*******************************\
        * Property OvercurrentDetected
         *
         * This property returns true/false if the 3rd bit of the 2nd byte of
         * the rawPacket is set. I am a response.
         *
        \******************************Public*******************************/
        public bool OvercurrentDetected
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[1] & 0x20) > 0)
                    setting = true;
                return setting;
            }
        }
        /******************************Public*******************************\
        * Property TimeoutNoResponse
         *
         * This property returns true/false if the 4th bit of the 2nd byte of
         * the rawPacket is set. I am a response.
         *
        \******************************Public*******************************/
        public bool TimeoutNoResponse
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[1] & 0x10) > 0)
                    setting = true;
                return setting;
            }
        }
        /******************************Public*******************************\
        * Property SwitchToPerfCrcError
         *
         * This property returns true/false if the 5th bit of the 2nd byte of
         * the rawPacket is set. I am a response.  It is set if the CRC received
         * from the Switch is invalid.
         *
        \******************************Public*******************************/
        public bool SwitchToPerfCrcError
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[1] & 0x08) > 0)
                    setting = true;
                return setting;
            }
        }

        /******************************Public*******************************\
        * Property DiodeORRelayClosed
         *
         * This property returns true/false if the 6th bit of the 2nd byte of
         * the rawPacket is set. I am a response.  It is set if the
         * Diode OR Relay is closed.
         *
        \******************************Public*******************************/
        public bool DiodeORRelayClosed
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[1] & 0x04) > 0)
                    setting = true;
                return setting;
            }
        }

        /******************************Public*******************************\
        * Property K1RelaySetToPerfMode
         *
         * This property returns true/false if the 7th bit of the 2nd byte of
         * the rawPacket is set. I am a response.  It is set if the
         * K1 relay is set to Perf Mode.
         *
        \******************************Public*******************************/
        public bool K1RelaySetToPerfMode
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[1] & 0x02) > 0)
                    setting = true;
                return setting;
            }
        }

        /******************************Public*******************************\
        * Property WLPowerSupplyOn
         *
         * This property returns true/false if the 8th bit of the 2nd byte of
         * the rawPacket is set. I am a response.  It is set if the
         * WL power supply is on.
         *
        \******************************Public*******************************/
        public bool WLPowerSupplyOn
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[1] & 0x01) > 0)
                    setting = true;
                return setting;
            }
        }

        /******************************Public*******************************\
        * Property BiasManual
         *
         * This property returns true/false if the 1st bit of the 3rd byte of
         * the rawPacket is set. I am a response.  It is set if the
         * Bias is being manually controlled
         *
        \******************************Public*******************************/
        public bool BiasManual
        {
            get
            {
                bool setting = false;
                // Byte 2 flags run from 0x80 (BiasManual) down to 0x01 (SpsControl1On). Bit 0x08
                // is read by no property.
                if ((this.rawPacket[2] & 0x80) > 0)
                    setting = true;
                return setting;
            }
        }

        /******************************Public*******************************\
        * Property K2RelaySetToPerfMode
         *
         * This property returns true/false if the 2nd bit of the 3rd byte of
         * the rawPacket is set. I am a response.  It is set if the
         * K2 Relay is in perf mode
         *
        \******************************Public*******************************/
        public bool K2RelaySetToPerfMode
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[2] & 0x40) > 0)
                    setting = true;
                return setting;
            }
        }

        /******************************Public*******************************\
        * Property ShootingPSVoltNegDetected
         *
         * This property returns true/false if the 3rd bit of the 3rd byte of
         * the rawPacket is set. I am a response.  It is set if the
         *   Shooting PS Voltage goes negative
         *
        \******************************Public*******************************/
        public bool ShootingPSVoltNegDetected
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[2] & 0x20) > 0)
                    setting = true;
                return setting;
            }
        }

        /******************************Public*******************************\
        * Property ShootingPSVoltPosDetected
         *
         * This property returns true/false if the 4th bit of the 3rd byte of
         * the rawPacket is set. I am a response.  It is set if the
         *   Shooting PS Voltage goes positive
         *
        \******************************Public*******************************/
        public bool ShootingPSVoltPosDetected
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[2] & 0x10) > 0)
                    setting = true;
                return setting;
            }
        }

        /******************************Public*******************************\
        * Property ShootingPSOvervoltageDetected
         *
         * This property returns true/false if the 6th bit of the 3rd byte of
         * the rawPacket is set. I am a response.  It is set if the
         *   Shooting PS Voltage is too high
         *
        \******************************Public*******************************/
        public bool ShootingPSOvervoltageDetected
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[2] & 0x04) > 0)
                    setting = true;
                return setting;
            }
        }

        /******************************Public*******************************\
        * Property SpsControl2On
         *
         * This property returns true/false if the 7th bit of the 3rd byte of
         * the rawPacket is set. I am a response.  It is set if the
         * Sps Control 2 signal is on.
         *
        \******************************Public*******************************/
        public bool SpsControl2On
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[2] & 0x02) > 0)
                    setting = true;
                return setting;
            }
        }

        /******************************Public*******************************\
        * Property SpsControl1On
         *
         * This property returns true/false if the 8th bit of the 3rd byte of
         * the rawPacket is set. I am a response.  It is set if the
         * Sps Control 1 signal is on.
         *
        \******************************Public*******************************/
        public bool SpsControl1On
        {
            get
            {
                bool setting = false;
                if ((this.rawPacket[2] & 0x01) > 0)
                    setting = true;
                return setting;
            }
        }

        // This is to inspect what's wrong with the packet, and return a description
        // of the problems found (empty if there are none).
        public virtual string CheckPacket()
        {
            string status = "";

            if (HostToPerfCrcError)
                status = HostToPerfCrcErrorText;
            if (InvalidCommandHostToPerf)
                status += "InvalidCommandHostToPerf=true. ";
            if (ShootingPSOvervoltageDetected)
                status += "ShootingPSOvervoltageDetected=true. ";
            if (OvercurrentDetected)
                status += Command.OvercurrentDetectedText;

            return status;
        }

        /******************************Public*******************************\
        * Method GetRawPacketCopy
         *
         * Return a copy of the raw packet as received by the command object
         * read in from file/device.
        \******************************Public*******************************/
        public byte[] GetRawPacketCopy()
        {
            byte[] result;
            // A clone, so callers cannot change this packet or break its CRC through the returned
            // array.
            result = (byte[])this.rawPacket.Clone();
            return result;
        }

        /******************************Public*******************************\
        * Method ComputeCrc
         * 
         * The 7th byte of the rawPacket is an 8 bit CRC, this function
         * computes that for us
         *
        \******************************Public*******************************/
        public void ComputeCrc()
        {
            CommandCrc.MakeCrc(rawPacket);
        }


        /******************************Public*******************************\
        * Method GetDescription
        *
        * Return the plain english description of a given CommandId.
        *
        \******************************Public*******************************/
        public static string GetDescription(CommandId id)
        {
            string description;
            // Ids without an entry in the table are described as "UNKNOWN".
            if (!cIdDescriptions.TryGetValue(id, out description))
                description = "UNKNOWN";

            return description;
        }
        /******************************Public*******************************\
        * Method CheckIfProtocolB
         *
         * Given an ID see if it is for Protocol B (it is greater than 127)
         *
        \******************************Public*******************************/
        public static bool CheckIfProtocolB(CommandId command)
        {
            return ((byte)command > 127);
        }

    }//end class


}//end Talvevex.Communication
