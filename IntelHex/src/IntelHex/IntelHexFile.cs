using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Diagnostics;

namespace IntelHex
{
    internal class IntelHexFile
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ulong _TotalLines;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private ulong _CurrentLineNo;
        /// <summary>
        /// List of Various HEX Record types supported by intel standard
        /// </summary>
        internal enum RecordTypes : byte
        {
            Data_0 = 0x00,                                     //data record, contains address and data
            Eof_1 = 0x01,                                      //end of file record, at end of file only
            ExtSegmentAddress_2 = 0x02,                        //extended segment address record
            ExtLinearAddress_4 = 0x04,
        }
        /// <summary>
        /// This is what 1 line of HEX from File looks like
        /// </summary>
        /// <param name="ByteCount">no of Bytes in Hex Record</param>
        /// <param name="Segment">This is 'DIFFERENT' and the Actual Address is given by added Segment to offset</param>
        /// <param name="ExtendedSegment">Address part given by an extended segment address record</param>
        /// <param name="HexType">Record Type</param>
        /// <param name="Data_D">Raw DATA part of hex Record</param>
        internal struct HEXLINE
        {
            public byte ByteCount;
            public UInt32 Offset;
            public UInt32 Segment;
            public UInt32 ExtendedSegment;
            public byte HexType;
            public byte[] Data_D;
            public byte CheckSum;
            public UInt32 LowestAddressSeen;
            public UInt32 HighestAddressSeen;
        }

        public ulong TotalLines { get { return _TotalLines; } private set { _TotalLines = value; } }
        public ulong CurrentLineNo { get { return _CurrentLineNo; } private set { _CurrentLineNo = value; } }

        /// <summary>
        /// An Input Stream of HEX Records.
        /// </summary>
        private StreamReader FromFileStreamReader = null;

        public IntelHexFile()
        {
        }

        public bool Open(string fromHexFilePath)
        {
            bool retValue = false;

            // The counters are reset before the file check, so a missing file reports zero lines.
            TotalLines = 0;
            CurrentLineNo = 0;

            try
            {
                if (File.Exists(fromHexFilePath))
                {
                    Close();
                    FromFileStreamReader = new StreamReader(fromHexFilePath);

                    string line;
                    // Counts every line, including empty ones, then rewinds so reading starts
                    // again from the first record.
                    while ((line = FromFileStreamReader.ReadLine()) != null)
                        TotalLines++;

                    // The reader keeps its own buffer, so it has to be discarded along with the
                    // seek or the next ReadLine returns stale text.
                    FromFileStreamReader.DiscardBufferedData();
                    FromFileStreamReader.BaseStream.Seek(0, SeekOrigin.Begin);

                    retValue = TotalLines != 0;
                }
            }
            catch
            {
                retValue = false;
                TotalLines = 0;
            }

            // Callers close the file only after a successful Open.
            if (!retValue)
                Close();

            return retValue;
        }

        public void Close()
        {
            if (FromFileStreamReader != null)
                FromFileStreamReader.Close();
        }

        public int ReadRecords(int maxRecords, out List<byte> linesRead)
        {
            int counter = 0;
            linesRead = new List<byte>();

            try
            {
                byte[] bArray;
                // Lines that fail to read still use up an iteration, so fewer than maxRecords records
                // can come back before end of file.
                for (int i = 0; i < maxRecords; i++)
                {
                    if (TryReadRecord(out bArray))
                    {
                        linesRead.AddRange(bArray);
                        counter++;
                    }
                }
            }
            catch
            {
                counter = 0;

                if (linesRead != null)
                    linesRead.Clear();
            }

            return counter;
        }

        /// <summary>
        /// retrives next HEx Line ready from source
        /// </summary>
        /// <param name="hexLineRead">byte array of a Hex Line</param>
        /// <returns>is a line read successfully</returns>
        public bool TryReadRecord(out byte[] hexLineRead)
        {
            bool retValue = false;
            hexLineRead = null;   //file done..
            try
            {
                string line = FromFileStreamReader.ReadLine();//got a line
                if (!string.IsNullOrEmpty(line))
                {
                    // A nonempty line that does not start with ':' is treated like a parse failure
                    // and returns false.
                    if (line[0] == ':')
                    {
                        line = line.Substring(1); // strip the ':'

                        if ((retValue = ParseHexLine(line, out hexLineRead)))
                            CurrentLineNo++;
                    }
                    else throw new Exception();
                }
            }
            catch
            {
                retValue = false;
                hexLineRead = null;
            }

            return retValue;
        }
        /// <summary>
        /// This converts a given Hex Line into USB packet sized byte[] and seek info
        /// </summary>
        /// <param name="line">a line having all of the Hex Line information</param>
        /// <param name="hexLineBytes">Resulting Byte Array</param>
        /// <returns>succesfull transcoding</returns>
        private bool ParseHexLine(string line, out byte[] hexLineBytes)
        {
            bool retValue = true;
            try
            {
                // An odd trailing hex digit is ignored because of the integer division.
                hexLineBytes = new byte[line.Length / 2];

                for (int i = 0; i < hexLineBytes.Length; i++)
                {
                    string tmp = line.Substring(i * 2, 2);
                    hexLineBytes[i] = byte.Parse(tmp, System.Globalization.NumberStyles.HexNumber);
                }//till all bytes traverse..
            }
            catch    //specifically FormatException or IndexOutOfBoundsException
            {
                retValue = false;
                hexLineBytes = null;
            }
            return retValue;
        }


        /// <summary>
        /// This is the one method which extracts all pertinent information from a Hex File and also computes the CheckSum
        /// </summary>
        /// <param name="StartAddress"></param>
        /// <param name="sizeOfROMWritten"></param>
        /// <param name="CheckSum"></param>
        /// <returns></returns>
        internal bool ReadImage(out UInt32 StartAddress, out UInt32 sizeOfROMWritten, out UInt32 CheckSum)
        {
            bool retValue = true;

            sizeOfROMWritten = CheckSum = StartAddress = 0;
            UInt32 q, w, addrCandidate;
            byte[] HexBytes;
            HEXLINE h = new HEXLINE();

            try
            {
                // The image covers 5 MiB from ProgramFlashStart, so a physical offset past that
                // makes Array.Copy throw and ReadImage returns false.
                byte[] progmem = new byte[5 * 1024 * 1024];

                // Unwritten flash reads as 0xFF, so gaps inside the range are included in the
                // checksum as 0xFF.
                for (int i = 0; i < progmem.Length; i++) progmem[i] = 0xFF;

                h.HighestAddressSeen = 0;
                h.Segment = 0;
                h.ExtendedSegment = 0;
                h.LowestAddressSeen = UInt32.MaxValue;

                // Empty lines and lines that fail to parse are passed over, as ReadRecords passes
                // over them; the type 1 record falls into the default case.
                while (!FromFileStreamReader.EndOfStream)
                {
                    if (!TryReadRecord(out HexBytes))
                        continue;
                    // The record bytes are count, address high, address low, type, then data; the
                    // trailing checksum byte stays at the end of Data_D.
                    h.ByteCount = HexBytes[0];
                    h.HexType = HexBytes[3];

                    List<byte> ll = new List<byte>(HexBytes);
                    ll = ll.GetRange(4, HexBytes.Length - 4);
                    h.Data_D = ll.ToArray();

                    switch (h.HexType)
                    {
                        case (byte)RecordTypes.Data_0:
                            q = (uint)((HexBytes[1] << 8) & 0xFF00);
                            w = (uint)(HexBytes[2] & 0xFF);
                            h.Offset = (q | w) & 0xffff;
                            // Only one of Segment and ExtendedSegment is nonzero at a time,
                            // because each address record clears the other.
                            h.Offset = h.Offset + h.Segment + h.ExtendedSegment;

                            // Setting bit 31 maps the address into the cached virtual range, e.g.
                            // 0x1D000100 becomes 0x9D000100, physical offset 0x100.
                            addrCandidate = AddressHelper.ToVirtualAddress(h.Offset);
                            // Records at or above boot flash are left out of the image, the range
                            // and the checksum.
                            if (addrCandidate < AddressHelper.BootFlashStart)
                            {
                                if (h.HighestAddressSeen < addrCandidate + h.ByteCount) h.HighestAddressSeen = addrCandidate + h.ByteCount;

                                if (h.LowestAddressSeen > addrCandidate) h.LowestAddressSeen = addrCandidate;

                                uint physicalOffset = AddressHelper.ToPhysicalAddress(addrCandidate);

                                // Copies ByteCount bytes and leaves out the record's checksum byte
                                // that comes after them.
                                Array.Copy(h.Data_D, 0, progmem, physicalOffset, h.ByteCount);                    //fill this in memory
                            }
                            break;
                        case (byte)RecordTypes.ExtSegmentAddress_2:
                            // A type 2 record gives a 16-bit segment times 16, e.g. data 12 34
                            // gives 0x12340.
                            q = (uint)((h.Data_D[0] << 12) & 0xFF000);
                            w = (uint)((h.Data_D[1] << 4) & 0x00FF0);
                            h.ExtendedSegment = q | w;    //addressed in full  ..
                            h.Segment = 0;
                            break;
                        case (byte)RecordTypes.ExtLinearAddress_4:
                            // A type 4 record gives the upper 16 address bits, e.g. data 1D 00
                            // gives 0x1D000000.
                            q = (uint)((h.Data_D[0] << 24) & 0xFF000000);
                            w = (uint)((h.Data_D[1] << 16) & 0xFF0000);
                            h.Segment = q | w;
                            h.ExtendedSegment = 0;
                            break;
                        default:
                            h.ExtendedSegment = 0;
                            h.Segment = 0;
                            break;
                    }//all data understood .. 
                }//all lines traversed ..

                // Rounds the lowest address down to a multiple of 4, e.g. 0x9D000102 becomes
                // 0x9D000100.
                h.LowestAddressSeen -= h.LowestAddressSeen % 4;
                // Rounds the highest address up to a multiple of 4, e.g. 0x9D000105 and
                // 0x9D000107 both become 0x9D000108.
                h.HighestAddressSeen += (4 - h.HighestAddressSeen % 4) % 4;
                // With no data records, LowestAddressSeen is still UInt32.MaxValue, so this
                // subtraction wraps and GetRange below throws.
                sizeOfROMWritten = h.HighestAddressSeen - h.LowestAddressSeen;
                StartAddress = h.LowestAddressSeen;

                // Converts through ToPhysicalAddress, so an address below ProgramFlashStart wraps
                // and the range read fails.
                uint PARTIAL_SET_BEGIN = AddressHelper.ToPhysicalAddress(h.LowestAddressSeen);
                List<byte> progmemList = new List<byte>(progmem);
                byte[] ptr_data = progmemList.GetRange((int)PARTIAL_SET_BEGIN, (int)sizeOfROMWritten).ToArray();

                CheckSum = Crc16Calculator.ComputeCrc16(ptr_data);
            }
            catch
            {
                retValue = false;
            }

            return retValue;
        }
        internal static class AddressHelper
        {
            public const UInt32 BootFlashStart = 0x9FC00000;
            public const UInt32 ProgramFlashStart = 0x9D000000;

            public static UInt32 ToPhysicalAddress(UInt32 Address)
            {
                // Subtracts the program flash base, e.g. 0x9D001000 gives 0x1000; addresses below
                // the base wrap around.
                return Address - ProgramFlashStart;
            }

            public static UInt32 ToVirtualAddress(UInt32 Address)
            {
                return Address | 0x80000000;
            }
        }
    }
}
