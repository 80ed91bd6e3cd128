using System;
using System.IO.Ports;
using System.Threading;

namespace App.Codes
{
	/// <summary>
	/// One programming row. It collects words by address, packs them into the device's byte layout
	/// and sends them until the device acknowledges.
	/// </summary>
	class MemoryBlock
	{
		const int PollInterval = 10;
		const int MaxPolls = 400;
		int rowSize = 0; // max words written per block send
		int index = 0;  // write block number
		uint startAddress = 0; // current write address
		bool isEmpty = false;
		Level level = Level.Low;
		Mode mode = Mode.First;
		byte[] payload = null;
		ushort[] words = new ushort[1024];

		public MemoryBlock(
			Level memoryLevel,
			uint baseAddress,
			int blockIndex,
			Mode deviceMode)
		{
			index = blockIndex;
			mode = deviceMode;
			level = memoryLevel;
			isEmpty = true;

			// dependend on memory type, one should adjust max allowable block data transfer
			int n = 3 * RowSizes.SmallRowSize;
			if (level == Level.Low)
			{
				if (mode == Mode.First)
					rowSize = RowSizes.SmallRowSize;
				else
					rowSize = RowSizes.LargeRowSize;
			}
			else
				rowSize = RowSizes.TinyRowSize;

			if (level == Level.Low)
			{
				n = rowSize * 3;
				// With Mode.First, program block 2 starts at 2 * 32 * 2 = 0x80. Config block 1
				// starts at 0x7FC020 and reset block 3 at 0xF80006.
				startAddress = baseAddress + (uint)((blockIndex * rowSize) << 1);
			}
			if (level == Level.Medium)
			{
				n = rowSize * 2;
				startAddress = baseAddress + (uint)((blockIndex * rowSize) << 1);
			}
			if (level == Level.High)
			{
				n = 3;
				startAddress = baseAddress + (uint)((blockIndex) << 1);
			}

			payload = new byte[n];

			// Unwritten words stay 0x00FF, so an untouched instruction packs as 00 FF 00.
			for (int i = 0; i < words.Length; i++)
				words[i] = 0xff;
		}

		/// <summary>
		/// Program and config rows accept rowSize * 2 word addresses, and a reset-vector row
		/// accepts two. A false result lets the caller try the next block.
		/// </summary>
		public bool TryStoreWord(uint address, ushort value)
		{
			// addresses below this block belong elsewhere
			if (address < startAddress)
				return false;

			// program memory block #1
			if (level == Level.Low &&
				(address >= (startAddress + (rowSize << 1))))
				return false;

			// config memory
			if (level == Level.Medium &&
				(address >= (startAddress + (rowSize << 1))))
				return false;

			// reset vector
			if (level == Level.High &&
				address >= startAddress + 2)
				return false;

			isEmpty = false;
			words[address - startAddress] = value;
			return true;
		}

		public void PackPayload()
		{
			if (isEmpty)
				return;

			// convert the structure into the array to send into the device
			if (level == Level.Low)
			{
				for (int i = 0; i < rowSize; i++)
				{
					// Three bytes per instruction: both bytes of the even word and the high byte
					// of the odd word. For example 0x1234 and 0x0056 give 12 34 00.
					payload[i * 3] = (byte)((words[i * 2] >> 8) & 0xff);
					payload[1 + i * 3] = (byte)(words[i * 2] & 0xff);
					payload[2 + i * 3] = (byte)((words[i * 2 + 1] >> 8) & 0xff);
				}
			}
			else if (level == Level.High)
			{
				payload[0] = (byte)((words[0] >> 8) & 0xff);
				payload[1] = (byte)(words[0] & 0xff);
				payload[2] = (byte)((words[1] >> 8) & 0xff);
			}
			else
			{
				for (int i = 0; i < rowSize; i++)
				{
					// Config rows send only the even word, two bytes per entry.
					payload[i * 2] = (byte)((words[i * 2] >> 8) & 0xff);
					payload[1 + i * 2] = (byte)(words[i * 2] & 0xff);
				}
			}
		}

		public void Transmit(SerialPort serialPort)
		{
			// rows without data are skipped, reset vector rows are always written
			if (isEmpty && level != Level.High)
				return;

			byte[] command = new byte[4];

			// repeat until the device acknowledges with 1
			while (command[0] != 1)
			{
				if (level == Level.Low)
				{
					command[0] = 0x03;
					command[1] = (byte)(startAddress & 0xff);
					command[2] = (byte)((startAddress >> 8) & 0xff);
					command[3] = (byte)((startAddress >> 16) & 0xff);

					// sending the command first
					WriteBytes(serialPort, command, 4);

					// then the 16-bit block upgoing in 24-bit format
					WriteBytes(serialPort, payload, rowSize * 3);
				}
				else if (level == Level.Medium)
				{
					command[0] = 0x05;
					command[1] = (byte)(startAddress & 0xff);
					command[2] = (byte)((startAddress >> 8) & 0xff);
					command[3] = (byte)((startAddress >> 16) & 0xff);

					// sending the command first
					WriteBytes(serialPort, command, 4);

					// then the 16-bit block
					WriteBytes(serialPort, payload, rowSize * 2);
				}
				else if (level == Level.High && index == 0)
				{
					// first reset vector write
					command[0] = 0x07;
					// This is 1 when the block got no data. Empty reset rows are still sent, with
					// a zeroed payload, because PackPayload skips them.
					command[1] = System.Convert.ToByte(isEmpty);
					command[2] = payload[0];
					command[3] = payload[1];
					// sending the command first
					WriteBytes(serialPort, command, 4);
				}
				else if (level == Level.High && index != 0)
				{
					// following reset vector writes (number dependends on device)
					if (mode == Mode.First && index == 7)
					{
						// In Mode.First the last reset-vector row is neither sent nor
						// acknowledged.
						return;
					}

					// subsequent reset vector writes
					command[0] = System.Convert.ToByte(isEmpty);
					command[1] = payload[0];
					command[2] = payload[1];
					// sending the command first
					WriteBytes(serialPort, command, 3);
				}
				else
					throw new Exception("Unknown memory type");

				ReadBytes(serialPort, ref command, 1);
			}
		}

		bool WriteBytes(
			SerialPort serialPort,
			byte[] buffer,
			int count)
		{
			bool f = false;
			try
			{
				serialPort.Write(buffer, 0, count);
				f = true;
			}
			catch
			{
				// The write error ends the transfer with its own message, as the programmer's
				// other port writes do, instead of a later read timeout.
				throw;
			}
			return f;
		}

		void ReadBytes(
			SerialPort serialPort,
			ref byte[] buffer,
			int count)
		{
			int n = 0;
			int a = 0;
			for (n = 0; n < MaxPolls; n++)
			{
				a = (serialPort != null && (serialPort.IsOpen)) ? serialPort.BytesToRead : 0;
				// if bytes to read >= requested bytes #
				if (a >= count)
				{
					int b = serialPort.Read(buffer, 0, count);
					if (b == count)
						break;
					throw new Exception(Talvevex.BootloaderPIC16.Strings.SerialIODidNotReceiveExpectedBytes);
				}
				Thread.Sleep(PollInterval);
			}
			// The loop leaves early only after a full read, so reaching MaxPolls means a timeout.
			if (n == MaxPolls)
				throw new Exception(Talvevex.BootloaderPIC16.Strings.SerialIODidNotReceiveExpectedBytes);
		}
	}
}
