/*
 * Computes a 16-bit CRC over a byte array, starting from 0, by folding in each byte as two 4-bit
 * steps through a 16-entry table; an empty array gives 0.
 */
using System;

namespace IntelHex
{
    internal static class Crc16Calculator
    {
        private static UInt16[] CRCTable = { 0, 0x1021, 0x2042, 0x3063, 0x4084, 0x50A5, 0x60C6, 0x70E7, 0x8108, 0x9129, 0xA14A, 0xB16B, 0xC18C, 0xD1AD, 0xE1CE, 0xF1EF };
        public static ushort ComputeCrc16(byte[] bytes)
        {
            ushort crc = 0;
            ushort tmp;

            for (int index = 0; index < bytes.Length; index++)
            {
                // High nibble first.
                tmp = (UInt16)((crc >> 12) ^ (bytes[index] >> 4));
                crc = (UInt16)((CRCTable[tmp & 15]) ^ (crc << 4));
                // The byte goes in unshifted here, because the & 15 below keeps only its low
                // nibble.
                tmp = (UInt16)((crc >> 12) ^ bytes[index]);
                crc = (UInt16)((CRCTable[tmp & 15]) ^ (crc << 4));
            }
            return crc;
        }
    }
}
