/*
 * Programs a device over a serial port from an Intel HEX file on a background thread. Send stores
 * the port and file names and starts Run. Run opens the port and calls CreateBlocks, ParseHexFile,
 * ReadFirstRow, PackBlocks, SendBlocks and ResetDevice in that order, all sharing the blocks array
 * and port. The final progress report always carries IsDone true and the error text.
 */
using System;
using System.IO;
using System.Threading;
using System.IO.Ports;
using App.Codes;

namespace Talvevex.BootloaderPIC16
{
	public class Dspic30fProgrammer
	{
		private const int BaudRate = 38400;
		/// <summary>
		/// Milliseconds waited after the reset byte and after closing the port.
		/// </summary>
		private const int SettleDelay = 250;
		private const int IoTimeout = 4000;
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private string error;
		string fileName = "";
		string portName = "";
		SerialPort port = null;
		/// <summary>
		/// Holds 1536 program rows, 128 config rows and 8 reset vector slots, in that order, which
		/// is also the send order.
		/// </summary>
		MemoryBlock[] blocks = new MemoryBlock[1536 + 128 + 8];
		event EventHandler<ProgressEventArgs> progress = null;

		public Dspic30fProgrammer ()
		{

		}

		public String Error {
			get { return error; }
			private set { error = value; }
		}

		/// <summary>
		/// Returns false only if the thread cannot be started, for example with a null callback;
		/// transfer errors arrive later through Error and the last progress report.
		/// </summary>
		public bool Send(string portName, string fileName, EventHandler<ProgressEventArgs> OnProgress)
		{
			bool f = true;

			Error = "";
			this.fileName = fileName;
			this.portName = portName;
			progress = OnProgress;
			try
			{
				if (progress == null)
					throw new Exception(Strings.TheCallbackCannotBeNull);
				System.Threading.Thread t = new System.Threading.Thread(Run);
				t.Start();
			}
			catch(Exception ex)
			{
				f = false;
				Error = ex.Message;
			}

			return f;
		}

		void Run()
		{
			
			try
			{
				port = new SerialPort(portName, BaudRate, Parity.None, 8, StopBits.One);
				port.ReadTimeout = IoTimeout;
				port.WriteTimeout = IoTimeout;
				port.Handshake = Handshake.None;
				port.Open();
				if (port.IsOpen)
				{

					#region hex parsing and sending
					progress (this, new ProgressEventArgs(false, Strings.ParsingHexFile));
					CreateBlocks(Mode.First);
					ParseHexFile(Mode.First);
					ReadFirstRow(Mode.First);
					PackBlocks();
					progress (this, new ProgressEventArgs(false, Strings.HexFileParsed));
					#endregion
					
					#region send program
					SendBlocks();
					progress (this, new ProgressEventArgs(false, Strings.DataSent));

					#endregion

					#region reset
					ResetDevice();
					progress (this, new ProgressEventArgs(false, Strings.DeviceReset));

					#endregion
				}
			}
			catch(Exception ex) 
			{
				Error = ex.Message;
			}
			finally
			{
				if (port != null)
				{
					port.Close();
					Thread.Sleep(SettleDelay);
				}
				// Runs even after an exception, so the caller always gets a done report; Error
				// stays empty when nothing failed.
				progress (this, new ProgressEventArgs(true, Error));
			}
		}



		private void ResetDevice()
		{
			// Single reset command byte; no reply is awaited.
			byte[] b = new byte[1] { 8 };
			port.Write(b, 0, b.Length);
			Thread.Sleep(SettleDelay);
		}

		private void SendBlocks()
		{
			// With 1672 blocks n is 836, so a sending report fires at i = 0 and i = 836.
			int n = blocks.Length / 2;
			for (int i = 0; i < blocks.Length; i++)
			{
				blocks[i].Transmit(port);
				if ((i % n) == 0)
					progress (this, new ProgressEventArgs(false, Strings.SendingData));
			}
		}

		private void PackBlocks()
		{
			for (int i = 0; i < blocks.Length; i++)
				blocks[i].PackPayload();
		}

		private void ReadFirstRow(Mode mode)
		{
			// read back the first row of the device
			int n = 0;
			if (mode == Mode.First)
				n = RowSizes.SmallRowSize * 3;
			else
				n = RowSizes.LargeRowSize * 3;

			byte[] data = new byte[32 * 128];
			data[0] = 0x02;
			data[1] = data[2] = data[3] = 0;
			port.Write(data, 0, 4);
			// In Mode.First this reads 32 * 3 = 96 bytes.
			ReadBytes(port, ref data, n);

			// On a little-endian host {data[1], data[2]} gives data[1] | data[2] << 8, and {0,
			// data[0]} puts data[0] in the high byte. This runs after ParseHexFile, so these four
			// words replace any hex data at addresses 0 to 3.
			byte[] da = new byte[] { data[1], data[2] };
			ushort word = BitConverter.ToUInt16(da, 0);
			blocks[0].TryStoreWord(0x0000, word);
			da = new byte[] { 0x00, data[0] };
			word = BitConverter.ToUInt16(da, 0);
			blocks[0].TryStoreWord(0x0001, word);

			da = new byte[] { data[4], data[5] };
			word = BitConverter.ToUInt16(da, 0);
			blocks[0].TryStoreWord(0x0002, word);
			da = new byte[] { 0x00, data[3] };
			word = BitConverter.ToUInt16(da, 0);
			blocks[0].TryStoreWord(0x0003, word);

		}

		private void ParseHexFile(Mode mode)
		{
			// parse hex file
			StreamReader sr = new StreamReader(fileName);
			try
			{
				int n = 0;
				byte b;
				int address;
				State r;
				string l;
				while ((l = sr.ReadLine()) != null)
				{
					if (l.Trim().Length == 0)
						continue;
					b = byte.Parse(l.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
					address = ushort.Parse(l.Substring(3, 4), System.Globalization.NumberStyles.HexNumber);
					r = (State)byte.Parse(l.Substring(7, 2), System.Globalization.NumberStyles.HexNumber);
					if (r == State.Idle)
					{
						// n holds the upper bits from the last extended address record, and the
						// sum is halved to a word address, so 0x0100 with n = 0 becomes 0x80.
						address = (address + n) >> 1;
						// A word is four hex digits, so a 16-byte record gives i = 0, 4, ..., 28,
						// eight words.
						for (int i = 0; i < (b * 2); i += 4, address++)
						{
							bool f = false;
							// The first block that accepts the address takes the word.
							for (int j = 0; j < blocks.Length; j++)
							{
								ushort t = ushort.Parse(l.Substring(9 + i, 4), System.Globalization.NumberStyles.HexNumber);
								if (f = blocks[j].TryStoreWord((uint)address, t))
									break;
							}
							if (!f)
								throw new Exception(string.Format("{0}: 0x{1:x}\n", Strings.BadHexFileAddressOutOfRange, address));
						}
					}
					else if (r == State.Running)
						continue;
					else if (r == State.Failed)
					{
						n = int.Parse(l.Substring(9, 4), System.Globalization.NumberStyles.HexNumber);
						n <<= 16;
					}
					else
					{
						throw new Exception(Strings.UnknownHexRecordType);
					}
				}
			}
			finally
			{
				if (sr != null)
					sr.Dispose();
			}

		}

		/// <summary>
		/// Must run before ParseHexFile, which looks every address up in these blocks.
		/// </summary>
		private void CreateBlocks(Mode mode)
		{
			// initialize the data structures

			// program low
			for (int i = 0; i < 1536; i++)
				blocks[i] = new MemoryBlock(Level.Low, 0, i, mode);

			// config memory
			for (int i = 0; i < 128; i++)
				blocks[i + 1536] = new MemoryBlock(Level.Medium, 0x7FC000, i, mode);

			// reset vector
			for (int i = 0; i < 8; i++)
				blocks[i + 1536 + 128] = new MemoryBlock(Level.High, 0xF80000, i, mode);

		}

		private void ReadBytes(SerialPort serialPort, ref byte[] buffer, int count)
		{
			int n = 0;
			int a = 0;
			// Up to 400 polls with 10 ms sleeps, about four seconds.
			for (n = 0; n < 400; n++)
			{
				a = (serialPort != null && (serialPort.IsOpen)) ? serialPort.BytesToRead : 0;
				if (a >= count)
				{
					int b = serialPort.Read(buffer, 0, count);
					if (b == count)
						break;
					throw new Exception(Strings.SerialIODidNotReceiveExpectedBytes);
				}
				Thread.Sleep(10);
			}
			if (n >= 400)
				throw new Exception(Strings.SerialIODidNotReceiveExpectedBytes);
		}

	}
}
