using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Talvevex.GenericHIDUSB;
using IntelHex;

namespace Talvevex.BootloaderPIC32
{
    /// This class provides bootloading and programming functions for PIC32 devices.
    ///
    /// This class provides functions for:
    ///    - Connecting to a PIC32 bootloader via HID
    ///    - Getting bootloader firmware version
    ///    - Writing firmware (.hex files) to the target
    public class PIC32
    {
        /// <summary>
        /// The values are command IDs. Each reply's first byte has to echo the command that was
        /// sent.
        /// </summary>
        private enum BootCommand : byte
        {
            READ_BOOT_INFO   = 0x01,
            ERASE_FLASH      = 0x02,
            PROGRAM_FLASH    = 0x03,
            READ_CRC         = 0x04,
            JMP_TO_APP       = 0x05,
        }

        /// <summary>
        /// These are SOH, EOT and DLE. Any of them that appears in the payload or the CRC has to be
        /// escaped with DLE.
        /// </summary>
        private static class FramingBytes
        {
            public const byte StartByte = 0x01;
            public const byte EndByte = 0x04;
            public const byte EscapeByte = 0x10;
        }

        /// <summary>
        /// This is used together with the bootloader product ID to choose which HID device to open.
        /// </summary>
        private const int VendorID = 0x26CC;
        private const int BootloaderProductID = 1;
        /// <summary>Number of .hex-file records contained within each packet</summary>
        private const int HexRecordsPerPacket = 10;
        private bool IsIODone = false;
        private bool Success = false;
        private uint HexImageCRC = 0x00u;
        private byte[] ResponseBytes = null;
        private HIDUSBDevice Device = null;
        private IntelHexFile HexFileParser = null;
        private event EventHandler<ProgressEventArgs> Progress = null;

        /// <summary>
        /// Constructor takes one event for getting status/progress
        /// </summary>
        /// <param name="OnProgress">A callback for progress events</param>
        public PIC32(EventHandler<ProgressEventArgs> OnProgress)
        {
            // Create the underlying HID object
            Device = new HIDUSBDevice(VendorID, BootloaderProductID);
            if (Device != null)
                Device.DataReceived += new EventHandler<DataReceivedEventArgs>(onHIDDataReceived);
            // Create the parser
            HexFileParser = new IntelHexFile();
            // Save the progress callback
            Progress = OnProgress;
        }

        private string m_Error = null;
        public string Error
        {
            get { return m_Error; }
            private set { m_Error = value; }
        }

        private string m_HexFileName = null;
        public string HexFileName            
        {
            get { return m_HexFileName; }
            set { m_HexFileName = value; }
        }

        /// <summary>
        /// Open a connection to the device
        /// </summary>
        /// <returns>True if successful, otherwise false</returns>
        private bool Connect()
        {
            bool success = false;
            // Try to open it
            if (Device != null)
            {
                // Closing first means a repeated Send starts from a freshly opened handle.
                Device.Close();
                success = Device.Open();
            }
            // Set the error return
            if (!success)
                Error = Strings.UnableToConnectMakeSureCablePluggedIn;
            // Indicate progress
            if (Progress != null)
                Progress(this, new ProgressEventArgs(false, -1, success ? Strings.Connected : Error));
            // Done
            return success;
        }

        /// <summary>
        /// Disconnect the device
        /// </summary>
        /// <returns>True if disconnected, false otherwise</returns>
        private bool Disconnect()
        {
            bool success = false;
            // Call the underlying HID device
            if (Device != null)
            {
                Device.Close();
                success = !Device.IsOpen;
            }
            // Set the error return
            if (!success)
                Error = Strings.UnableToDisconnectFromDevice;
            // Done
            return success;
        }

        /// <summary>
        /// Method to erase the device's flash
        /// </summary>
        /// <returns>Success or failure</returns>
        private bool EraseFlash()
        {
            bool success = false;
            // The IO is not done until the board has responded - set the flag
            IsIODone = false;
            // Clear the response bytes
            ResponseBytes = null;
            // Get the message bytes and send them
            byte[] messageBytes;
            if (CreateHidMessage(BootCommand.ERASE_FLASH, out messageBytes))
            {
                if (Device.WriteRawBytes(messageBytes))
                {
                    // Wait for a response
                    Device.ReadData();
                    WaitUntilIsIODone();
                    // Check for the correct response
                    byte[] receivedBytes;
                    // If a reply fails to parse, it is treated the same as a wrong command echo.
                    success = TryParseHidMessage(out receivedBytes) &&
                              receivedBytes[0] == (byte)BootCommand.ERASE_FLASH;
                }
            }
            // Set the error return
            if (!success)
                Error = Strings.Error + ": " + BootCommand.ERASE_FLASH.ToString();
            // Indicate progress
            if (Progress != null)
                Progress(this, new ProgressEventArgs(false, -1, success ? Strings.FlashErased : Error));
            // Done
            return success;
        }

        private bool DoCRCCheck()
        {
            bool success = false;
            if (HexFileParser.Open(HexFileName))
            {
                // This is cleared so that a CRC left over from an earlier run cannot match a reply
                // in which the image read failed.
                HexImageCRC = 0u;
                IsIODone = false;
                ResponseBytes = null;
                byte[] messageBytes;
                if (CreateHidMessage(BootCommand.READ_CRC, out messageBytes))
                {
                    if (Device.WriteRawBytes(messageBytes))
                    {
                        Device.ReadData();
                        WaitUntilIsIODone();
                        byte[] receivedBytes;
                        // The reply carries the CRC low byte in position 1 and the high byte in
                        // position 2. Only these 16 bits are compared.
                        success = TryParseHidMessage(out receivedBytes) &&
                                  receivedBytes[0] == (byte)BootCommand.READ_CRC &&
                                  receivedBytes[1] == (byte)(HexImageCRC      ) &&
                                  receivedBytes[2] == (byte)(HexImageCRC >>  8);
                    }
                }
                HexFileParser.Close();
            }
            // Set the error return
            if (!success)
                Error = string.Format("{0}: {1}. {2}", Strings.Error, BootCommand.READ_CRC.ToString(), Error);
            // Indicate progress
            if (Progress != null)
                Progress(this, new ProgressEventArgs(false, -1, success ? Strings.VerificationSuccessful : Error));
            return success;
        }

        /// <summary>
        /// Ask the board to send its bootloader version
        /// </summary>
        private bool GetBootLoaderVersion(out int MajorVersionNumber, out int MinorVersionNumber)
        {
            bool success = false;
            MajorVersionNumber = MinorVersionNumber = 0;
            IsIODone = false;
            ResponseBytes = null;
            byte[] messageBytes;
            // Get the message bytes and send them
            if (CreateHidMessage(BootCommand.READ_BOOT_INFO, out messageBytes))
            {
                if (Device.WriteRawBytes(messageBytes))
                {
                    // Wait for a response
                    Device.ReadData();
                    WaitUntilIsIODone();
                    // Check for the correct response
                    byte[] receivedBytes;
                    success = TryParseHidMessage(out receivedBytes) &&
                              receivedBytes[0] == (byte)BootCommand.READ_BOOT_INFO;
                    // Pull out the data
                    if (success)
                    {
                        // Each version byte is taken whole, so the values range from 0 to 255.
                        MajorVersionNumber = receivedBytes[1];
                        MinorVersionNumber = receivedBytes[2];
                    }
                }
            }
            // Set the error return
            if (!success)
                Error = Strings.Error + ": " + BootCommand.READ_BOOT_INFO.ToString();
            // Indicate progress
            if (Progress != null)
            {
                string successMessage = string.Format("{0} {1}.{2}", Strings.TargetBootloaderVersion, MajorVersionNumber, MinorVersionNumber);
                Progress(this, new ProgressEventArgs(false, -1, success ? successMessage : Error));
            }
            // Return the result
            return success;
        }

        /// <summary>
        /// Sit and wait until the data received handler has got a response
        /// from the board.
        /// </summary>
        private void WaitUntilIsIODone()
        {
            // This polls every millisecond until onHIDDataReceived sets the flag, or until the
            // device's read timeout has passed with no response. It then clears the flag, so each
            // command has to wait for its own response.
            DateTime giveUp = DateTime.Now.AddMilliseconds(Device.ReadTimeoutMillisec);
            while (!IsIODone && DateTime.Now < giveUp)
                Thread.Sleep(1);
            // Reset for next use
            IsIODone = false;
        }

        /// <summary>
        /// Send byte data in chunks that fit into one output report each
        /// </summary>
        /// <param name="messageBytes">The message byte array</param>
        private bool SendBytesInIndividualPackets(byte[] messageBytes)
        {
            bool success = false;
            int remainingByteLength = messageBytes.Length;
            int byteOffset = 0;
            while (remainingByteLength > 0)
            {
                // Each chunk is one byte shorter than an output report. With a 65-byte report, a
                // 150-byte message is sent as chunks of 64, 64 and 22 bytes.
                int currentByteLength = Math.Min(Device.OutputReportByteLength - 1, remainingByteLength);
                byte[] byteSubset = new byte[currentByteLength];
                Array.Copy(messageBytes, byteOffset, byteSubset, 0, currentByteLength);
                byteOffset += currentByteLength;
                // A failed chunk ends the message, so no later bytes are sent in its place.
                if ((success = Device.WriteRawBytes(byteSubset)) == true)
                    remainingByteLength -= success ? currentByteLength : 0;
                else
                    break;
            }
            return success && remainingByteLength == 0;
        }

        /// <summary>
        /// Method to program the device with the hex file's contents
        /// </summary>
        /// <returns>Success or failure</returns>
        private bool ProgramFlash()
        {
            bool success = false;
            // Open the file
            if (HexFileParser.Open(HexFileName))
            {
                // Report
                if (Progress != null)
                    Progress(this, new ProgressEventArgs(false, -1, Strings.HexFileOpened));
                // Play back all the .hex file records to the target using USB HID transport
                byte[] messageBytes;
                // do the blocks until all done or error
                while (CreateHidMessage(BootCommand.PROGRAM_FLASH, out messageBytes))
                {
                    // Get the message bytes and send them
                    IsIODone = false;
                    // The response state is reset before every packet so that the parse only sees
                    // the reply to this packet.
                    ResponseBytes = null;
                    success = SendBytesInIndividualPackets(messageBytes);
                    // Wait for a response
                    Device.ReadData();
                    WaitUntilIsIODone();
                    // Check for the correct response
                    byte[] receivedBytes;
                    success = TryParseHidMessage(out receivedBytes) &&
                              receivedBytes[0] == (byte)BootCommand.PROGRAM_FLASH;
                    if (!success)
                    {
                        // The device's error text replaces Error here and is then wrapped with the
                        // command name further down.
                        Error = Device.Error;
                        break;
                    }
                    // Report
                    if (Progress != null)
                    {
                        // Progress is measured by hex-file lines, not by bytes. Line 50 of 200
                        // reports 25.
                        double percentComplete = (double)HexFileParser.CurrentLineNo / (double)HexFileParser.TotalLines;
                        int percentage = (int)(percentComplete * 100d);
                        Progress(this, new ProgressEventArgs(false, percentage, ""));
                    }
                }
                HexFileParser.Close();
            }
            else
            {
                Error = Strings.CannotOpenFile + " " + HexFileName;
            }
            if (success)
            {
                if (Progress != null)
                    Progress(this, new ProgressEventArgs(false, -1, Strings.ProgrammingCompleted));
            }
            else
            {
                // If the file opened but produced no records, success stays false, so an empty
                // image is reported as a programming error.
                Error = string.Format("{0}: {1}. {2}", Strings.Error, BootCommand.PROGRAM_FLASH.ToString(), Error);
            }
            return success;
        }

        /// <summary>
        /// Programs the target with everything needed in one call
        /// </summary>
        public void Send()
        {
            Error = "";
            Success = false;
            if (File.Exists(HexFileName))
            {
                try
                {
                    if (Connect())
                    {
                        // Do the work
                        Success = GetBootLoaderVersion(out int majorVersionNumber, out int minorVersionNumber) &&
                                  EraseFlash() &&
                                  ProgramFlash() &&
                                  DoCRCCheck();
                    }
                }
                catch (Exception exc)
                {
                    Success = false;
                    Error = exc.Message;
                }
                finally
                {
                    // This runs after a failure or an exception as well, so the device and the hex
                    // file are always released.
                    HexFileParser.Close();
                    Disconnect();
                }
            }
            else
            {
                Error = Strings.FileNotFound + ".";
            }
            // The final event has IsDone set to true. Its message is the error text, which stays
            // empty when everything succeeded.
            if (Progress != null)
                Progress(this, new ProgressEventArgs(true, -1, Error));
        }

        /// <summary>
        /// Takes device data from the event arguments and adapts it to the internal transport
        /// </summary>
        /// <param name="sender">The HID object</param>
        /// <param name="e">The receive data that it had</param>
        private void onHIDDataReceived(object sender, DataReceivedEventArgs e)
        {
            // Copy out the actual bytes of data transmitted from the device, and skip the first
            // report ID byte.
            ResponseBytes = new byte[e.Data.Length - 1];
            Array.Copy(e.Data, 1, ResponseBytes, 0, ResponseBytes.Length);
            // The flag is set only after ResponseBytes has been filled, because the waiting thread
            // reads the buffer as soon as it sees the flag.
            IsIODone = true;
        }
        /// <summary>
        /// Method to transfor a message into framed and encoded bytes
        /// </summary>
        /// <param name="bootCommand">The command type</param>
        /// <param name="messageBytes">The encoded bytes</param>
        /// <returns>True if there are any bytes to transmit, otherwise false</returns>
        private bool CreateHidMessage(BootCommand bootCommand, out byte[] messageBytes)
        {
            bool success = true;
            messageBytes = null;
            List<byte> outBytes = new List<byte>();
            // Make sure that we start with the command ID
            outBytes.Add((byte)bootCommand);
            // Add in any additional message bytes
            switch (bootCommand)
            {
                case BootCommand.PROGRAM_FLASH:
                    // Create a list of message bytes for the packet
                    List<byte> pktBytes;
                    // ReadRecords returns how many records it read. Zero means the file is used
                    // up, so no message is built and the ProgramFlash loop ends.
                    success = (HexFileParser.ReadRecords(HexRecordsPerPacket, out pktBytes) > 0);
                    if (success)
                        outBytes.AddRange(pktBytes);
                    else
                        outBytes.Clear(); // exit without adding anything more
                    break;

                case BootCommand.READ_CRC:
                    uint appStartAddress = 0u;
                    uint appLength       = 0u;
                    // HexImageCRC is filled here with the CRC the host calculates over the
                    // image. DoCRCCheck compares its low two bytes with the device's reply.
                    success = HexFileParser.ReadImage(out appStartAddress, out appLength, out HexImageCRC);
                    // Both values are sent little-endian, four bytes each. For example,
                    // 0x9D001000 is sent as 00 10 00 9D.
                    outBytes.Add((byte)appStartAddress);
                    outBytes.Add((byte)(appStartAddress >>  8));
                    outBytes.Add((byte)(appStartAddress >> 16));
                    outBytes.Add((byte)(appStartAddress >> 24));
                    outBytes.Add((byte)(appLength));
                    outBytes.Add((byte)(appLength >> 8));
                    outBytes.Add((byte)(appLength >> 16));
                    outBytes.Add((byte)(appLength >> 24));
                    break;
            }
            // Add checksum to the final message
            if (success)
            {
                // The CRC covers only the unstuffed command and payload bytes and is appended low
                // byte first. TryParseHidMessage does the reverse: it removes escapes first, then
                // checks the CRC over everything except the last two bytes.
                ushort crc16 = Crc16Calculator.ComputeCrc16(outBytes.ToArray());
                outBytes.Add((byte)(crc16));
                outBytes.Add((byte)(crc16 >> 8));
                // Byte stuffing - always escape SOH/EOT/DLE with a DLE
                for (int index = 0; index < outBytes.Count; index++)
                {
                    byte currentByte = outBytes[index];
                    if (currentByte == FramingBytes.StartByte || currentByte == FramingBytes.EndByte || currentByte == FramingBytes.EscapeByte)
                    {
                        // The DLE goes in front of the byte that needs escaping, and index++ steps
                        // past that byte so it is not escaped a second time. For example, [0x03,
                        // 0x01, 0x05] becomes [0x03, 0x10, 0x01, 0x05].
                        outBytes.Insert(index, FramingBytes.EscapeByte);
                        index++;
                    }
                }
                // Frame it with SOH/EOT
                outBytes.Insert(0, FramingBytes.StartByte);
                outBytes.Insert(outBytes.Count, FramingBytes.EndByte);
                // Return the result
                messageBytes = outBytes.ToArray();
            }
            return success;
        }
        // return false if unable to parse the received message
        private bool TryParseHidMessage(out byte[] messageBytes)
        {
            messageBytes = null;
            if (ResponseBytes != null)
            {
                byte currentByte;
                bool isDleByte = false;
                List<byte> receivedBytes = new List<byte>();
                // The loop stops at the first frame whose CRC matches, so any bytes after its EOT
                // are ignored.
                for (int index = 0; index < ResponseBytes.Length && messageBytes == null; index++)
                {
                    currentByte = ResponseBytes[index];
                    switch (currentByte)
                    {
                        case FramingBytes.StartByte:
                            if (isDleByte)
                            {
                                receivedBytes.Add(currentByte);
                                isDleByte = false;
                            }
                            else
                            {
                                // unexpected reset of the receive state machine - SOH out of place
                                receivedBytes.Clear();
                            }
                            break;
                        case FramingBytes.EndByte:
                            if (isDleByte)
                            {
                                receivedBytes.Add(currentByte);
                                isDleByte = false;
                            }
                            else
                            {
                                // chop off and convert the CRC
                                uint messageCRC16 = (uint)receivedBytes[receivedBytes.Count - 1] << 8 & 0xFF00u;
                                messageCRC16 |=          receivedBytes[receivedBytes.Count - 2] & 0x00FFu;
                                // take the rest of the message
                                List<byte> clippedReceivedBytes = receivedBytes.GetRange(0, receivedBytes.Count - 2);
                                // process the actual message
                                ushort calculatedCRC16 = Crc16Calculator.ComputeCrc16(clippedReceivedBytes.ToArray());
                                if (calculatedCRC16 == messageCRC16)
                                    messageBytes = receivedBytes.ToArray();
                            }
                            break;
                        case FramingBytes.EscapeByte:
                            // A doubled DLE stands for a literal 0x10. A single DLE marks the next
                            // byte as data, even when that byte is SOH or EOT.
                            if (isDleByte)
                            {
                                receivedBytes.Add(currentByte);
                                isDleByte = false;
                            }
                            else
                            {
                                isDleByte = true;
                            }
                            break;
                        default:
                            receivedBytes.Add(currentByte);
                            isDleByte = false;
                            break;
                    }
                }
            }
            return (messageBytes != null);
        }

        /// <summary>
        /// Method to stop using the underlying USB class
        /// </summary>
        public void ShutDown()
        {
            // Removing a new delegate instance works because delegates compare equal when they
            // have the same target and method.
            Device.DataReceived -= new EventHandler<DataReceivedEventArgs>(onHIDDataReceived);
        }
    }

    /// <summary>A class for doing progress events</summary>
    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(bool isDone, int percentage, string message)
        {
            IsDone = isDone;
            Percentage = percentage;
            Message = message;
        }

        private bool m_IsDone = false;
        public bool IsDone
        {
            get { return m_IsDone; }
            private set { m_IsDone = value; }
        }

        private string m_Message = null;
        public string Message
        {
            get { return m_Message; }
            private set { m_Message = value; }
        }

        private int m_Percentage = -1;
        public int Percentage
        {
            get { return m_Percentage; }
            private set { m_Percentage = value; }
        }
    }
}
