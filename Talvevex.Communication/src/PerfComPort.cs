/*
 * Wraps one serial port at 19200 baud, 8N1 with no handshake, and exchanges fixed seven-byte
 * command packets with a device. Open and Port_Send retry with one-second pauses, then show a
 * Retry/Cancel dialog; with IsMessageBoxSilent set, one last attempt is made without asking. Send
 * routes a packet either to the retrying Port_Send or to a single Port_TrySend, which clears both
 * buffers, writes the packet and hands the reply to one of three polling readers chosen by command
 * id. The m_Aborted flag makes Close skip the port until ForcedClose clears it.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Windows.Forms;
using System.Threading;

namespace Talvevex.Communication
{
   public class PerfComPort
   {
      #region Constants
      const int RetriesToOpenPort = 5;
      const int BaudRate = 19200;
      /// <summary>
      /// Initial value of ReadRetries and the fixed poll count of both PS readers; 500 polls 10 ms
      /// apart wait about five seconds for a reply.
      /// </summary>
      const int DefaultReadRetries = 500;
      const int DelaysBeforeRetriesToOpenPortMillisec = 1000;
      /// <summary> Sleep time after a port is closed </summary>
      const int SleepAfterClosingMillisec = 250;
      const int DelaysBetweenReadsMillisec = 10;
      const int PacketLength = 7;

      public const int ReadDelayMillisec = DelaysBetweenReadsMillisec;
      #endregion

      #region Private Fields
      private string m_PortName = "";
      private SerialPort m_Port = null;
      /// <summary>
      /// Set after the first ThreadAbortException in Port_TrySend is reset; later aborts are not
      /// reset and go on unwinding the thread.
      /// </summary>
      private bool m_IsAbortedDone = false;
      /// <summary>
      /// While true, Close leaves the port alone; set when a send throws or a reopen fails, cleared
      /// by ForcedClose and by a successful reopen.
      /// </summary>
      private bool m_Aborted = false;
      #endregion

      #region Public Methods
      public PerfComPort(string portName)
      {
         IsRetryEnabled = true;
         ReadRetries = DefaultReadRetries;
         PortName = portName;
         m_Port = new SerialPort(portName, BaudRate, Parity.None, 8, StopBits.One);
         m_Port.WriteTimeout = m_Port.ReadTimeout = 5000;
         m_Port.Handshake = Handshake.None;
      }
      #endregion

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsMessageBoxSilent { get; set; }

      #region Private Properties
      private const int TimeoutOpeningPort = 8000;
      private Stopwatch TimerOpenPort = new Stopwatch();
      #endregion

      #region Public Properties
      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public bool IsRetryEnabled { get; set; }

      [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
      public int ReadRetries { get; set; }

      public int BytesToRead
      {
         get { return m_Port.BytesToRead; }
      }

      public string PortName
      {
         get { return m_PortName; }
         // Stored as given, so IsOnline compares it with the names the OS reports.
         private set { m_PortName = value; }
      }
      #endregion

      #region Public Methods
      /// <summary>
      /// Makes up to five attempts through Port_Open with a one-second sleep after each failure,
      /// stopping after the first when IsRetryEnabled is false; if all fail, the operator may ask
      /// for one more. Returns false rather than throwing.
      /// </summary>
      public bool Open()
      {
         bool result = false;
         try
         {
            for (int i = 0; i < RetriesToOpenPort; i++)
            {
               if (i > 0)
                  Logger.WriteOperator(StringHelper.Format("Re-opening port {0} (attempt #{1})", PortName, i + 1));
               result = Port_Open();
               if (result || !IsRetryEnabled)
               {
                  break;
               }
               // The sleep also follows the fifth failed attempt, so a fully failing loop takes at
               // least five seconds before the dialog appears.
               System.Threading.Thread.Sleep(DelaysBeforeRetriesToOpenPortMillisec);
            }
            if (!result)
            {
               // Starts as Retry so that, with IsMessageBoxSilent, the last attempt below still
               // runs.
               DialogResult res = DialogResult.Retry;
               if (!IsMessageBoxSilent)
               {
                  res = Dialog.ShowRetryCancel(StringHelper.Format("{0}: {1}\n\n{2}\n\n{3}\n\n{4}", Strings.Port_CannotOpenPort, PortName, Strings.CheckUsbCable, Strings.Port_SwitchToArmCFAndWait10Sec, Strings.Port_ClickRetryOrCancel));
               }

               if (res == DialogResult.Retry)
               {
                  Logger.WriteOperator(StringHelper.Format("Re-opening port {0} (last attempt)", PortName));
                  result = Port_Open();
               }
            }
         }
         catch (Exception exc)
         {
            result = false;
            Logger.WriteOperator("Cannot open the port. " + exc.Message);
         }
         return result;
      }

      /// <summary>Determines whether the communication port is open.</summary>
      public bool IsOpen()
      {
         bool result = false;
         try
         {
            if (m_Port != null)
               result = m_Port.IsOpen;
         }
         catch
         {
            result = false;
         }
         return result;
      }

      /// <summary>
      /// Clears m_Aborted first because Close does nothing while it is set.
      /// </summary>
      public void ForcedClose()
      {
         m_Aborted = false;
         Close();
      }

      /// <summary>
      /// Reads one packet and retries up to three more times while none arrives, stopping at the
      /// first packet read; with defaults each try waits about five seconds, so a quiet line can
      /// block here for around twenty seconds.
      /// </summary>
      public void ClearInputPackets()
      {
         int retry = 0;
         Command readPacket = ReadCommandPacket();
         while (retry < 3 && readPacket == null)
         {
            retry++;
            readPacket = ReadCommandPacket();
         }
      }

      /// <summary>Is the port is online in OS</summary>
      public static bool IsOnline(string portName)
      {
         bool result = false;
         try
         {
            if (!string.IsNullOrEmpty(portName))
            {
               string[] portNames = SerialPort.GetPortNames();
               // Exact, case-sensitive match against the names the OS lists now, so a port
               // unplugged after construction reports offline.
               result = portNames != null && portNames.Length > 0 && Array.IndexOf(portNames, portName) > -1;
            }
         }
         catch
         {
            result = false;
         }
         return result;
      }

      /// <summary>
      /// Returns the reply packet, or null with error set. Only protocol A commands go through the
      /// retrying Port_Send, and only while IsRetryEnabled; everything else gets a single
      /// Port_TrySend.
      /// </summary>
      public Command Send(Command sendPacket, out string error)
      {
         error = "";
         Command result = null;
         if (sendPacket == null)
         {
            error = Strings.Port_CannotSendNullPacket;
            Logger.WriteOperator(error);
         }
         else if (sendPacket is CommandProtocolA && IsRetryEnabled)
         {
            result = Port_Send(sendPacket, out error);
         }
         else
         {
            result = Port_TrySend(sendPacket, out error);
         }
         return result;
      }

      public void Read(byte[] buffer, int bytesToRead)
      {
         m_Port.Read(buffer, 0, bytesToRead);
      }
      #endregion

      #region Private Methods
      /// <summary>
      /// A failed open leaves m_Aborted set, so later Close calls skip the port; exceptions give
      /// false.
      /// </summary>
      private bool Port_Reopen()
      {
         bool result = false;
         try
         {
            Close();
            if (m_Port != null)
            {
               m_Port.Open();
               result = m_Port.IsOpen;
               m_Aborted = !result;
            }
         }
         catch
         {
            result = false;
         }
         return result;
      }

      /// <summary>
      /// Closes only when the port is not aborted and the OS still lists it, then waits 250 ms;
      /// errors are swallowed.
      /// </summary>
      public void Close()
      {
         try
         {
            if (!m_Aborted)
            {
               if (IsOnline(PortName))
               {
                  m_Port.Close();
                  System.Threading.Thread.Sleep(SleepAfterClosingMillisec);
               }
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Sends once with no retry. It returns the reply, or null with error holding the exception
      /// message or the abort text.
      /// </summary>
      private Command Port_TrySend(Command command, out string error)
      {
         error = "";
         Command result = null;
         try
         {
            if (command != null && m_Port != null && m_Port.IsOpen)
            {
               // Dropping stale bytes in both directions keeps an earlier reply from being taken
               // as the answer to this command.
               m_Port.DiscardInBuffer();
               m_Port.DiscardOutBuffer();
               m_Port.Write(command.GetRawPacketCopy(), 0, PacketLength);
               // The two PS capture commands get readers that realign a shifted stream; all other
               // ids take the next seven bytes as the reply.
               if (command.Id == CommandId.StartShootingPSVICapture)
                  result = ReadPSVoltCurrPacket();
               else if (command.Id == CommandId.StopShootingPSVICapture)
                  result = ReadPSVoltCurrSetZeroPacket();
               else
                  result = ReadCommandPacket();
            }
         }
         catch (ThreadAbortException)
         {
            // ResetAbort cancels the abort only the first time; after that the exception is
            // rethrown at the end of this block, once the input is drained.
            if (!m_IsAbortedDone)
               Thread.ResetAbort();
            m_IsAbortedDone = true;
            // Drains replies still arriving so they are not read as the answer to the next
            // command.
            ClearInputPackets();
            result = null;
            error = Strings.AbortReceived;
         }
         catch (Exception exc)
         {
            // Any other failure marks the port aborted, so Close will not touch it until
            // ForcedClose or a successful reopen.
            m_Aborted = true;
            result = null;
            error = exc.Message;
         }
         return result;
      }

      /// <summary>
      /// Polls every 10 ms, up to ReadRetries times, while the port is open; once seven bytes are
      /// buffered it reads them, so null means nothing arrived in time.
      /// </summary>
      private Command ReadCommandPacket()
      {
         Command result = null;
         for (int i = 0; i < ReadRetries && m_Port.IsOpen; ++i)
         {
            if (m_Port.BytesToRead >= PacketLength)
            {
               byte[] res = new byte[PacketLength];
               m_Port.Read(res, 0, PacketLength);
               if (Command.CheckIfProtocolB((CommandId)res[0]))
                  result = new CommandProtocolB(res);
               else
                  result = new CommandProtocolA(res);

               break;
            }
            System.Threading.Thread.Sleep(ReadDelayMillisec);
         }
         return result;
      }

      /// <summary>
      /// Accepts a packet that starts with the StartShootingPSVICapture or DetoAsync byte;
      /// otherwise it tries to realign on the start byte. Packets that match neither are dropped,
      /// and reading goes on.
      /// </summary>
      private Command ReadPSVoltCurrPacket()
      {
         Command result = null;
         // Sleeps only when too few bytes are buffered, so queued unrelated packets are skipped
         // without delay.
         for (int i = 0; i < DefaultReadRetries; ++i)
         {
            if (m_Port.BytesToRead >= PacketLength)
            {
               byte[] res = new byte[PacketLength];
               m_Port.Read(res, 0, PacketLength);
               if (res[0] == ((byte)CommandId.StartShootingPSVICapture) || res[0] == ((byte)CommandId.DetoAsync))
               {
                  result = new CommandProtocolA(res);
                  break;
               }
               byte[] psVoltCurrentPacket;
               if (CheckPSVoltCurrentPacket(res, CommandId.StartShootingPSVICapture, out psVoltCurrentPacket))
               {
                  result = new CommandProtocolA(psVoltCurrentPacket);
                  break;
               }
            }
            else
            {
               System.Threading.Thread.Sleep(ReadDelayMillisec);
            }
         }
         return result;
      }

      /// <summary>
      /// Uses the same scheme as ReadPSVoltCurrPacket, but accepts only the StopShootingPSVICapture
      /// byte and logs realigned packets in hex.
      /// </summary>
      private Command ReadPSVoltCurrSetZeroPacket()
      {
         Command result = null;
         for (int i = 0; i < DefaultReadRetries; ++i)
         {
            if (m_Port.BytesToRead >= PacketLength)
            {
               byte[] res = new byte[PacketLength];
               m_Port.Read(res, 0, PacketLength);
               if (res[0] == ((byte)CommandId.StopShootingPSVICapture))
               {
                  result = new CommandProtocolA(res);
                  break;
               }
               byte[] psVoltCurrentPacket;
               if (CheckPSVoltCurrentPacket(res, CommandId.StopShootingPSVICapture, out psVoltCurrentPacket))
               {
                  result = new CommandProtocolA(psVoltCurrentPacket);
                  Logger.WriteOperator("Synchronized packet: " + BitConverter.ToString(psVoltCurrentPacket));
                  break;
               }
            }
            else
            {
               System.Threading.Thread.Sleep(ReadDelayMillisec);
            }
         }
         return result;
      }

      /// <summary>
      /// Finds the first byte equal to cmdId. At a position pos above zero, the packet is taken as
      /// shifted by pos bytes and is completed with pos more bytes from the port. Example: pos 2
      /// moves bytes 2 to 6 into slots 0 to 4, and the two bytes read fill slots 5 and 6.
      /// </summary>
      private bool CheckPSVoltCurrentPacket(byte[] packet, CommandId cmdId, out byte[] synchronizedPacket)
      {
         bool result = false;
         int pos = 0;
         synchronizedPacket = null;
         for (int i = 0; i < packet.Length; i++)
         {
            if (packet[i] == (byte)cmdId)
            {
               pos = i;
               break;
            }
         }
         System.Threading.Thread.Sleep(1);
         // Position zero counts as not found; both callers already accept a packet whose first
         // byte is the start byte before calling here.
         if (pos > 0)
         {
            // Good packet is found at pos in bytes readed: 
            // the good packet has the beginning of readed
            // bytes at pos and the rest must be read from
            // the port

            byte[] second = new byte[pos];
            // Each read blocks up to ReadTimeout and may return fewer bytes, so reads go on until
            // the pos bytes are in.
            for (int read = 0; read < pos; )
               read += m_Port.Read(second, read, pos - read);
            synchronizedPacket = new byte[PacketLength];
            Buffer.BlockCopy(packet, pos, synchronizedPacket, 0, packet.Length - pos);
            Buffer.BlockCopy(second, 0, synchronizedPacket, packet.Length - pos, second.Length);
            result = true;
         }
         return result;
      }

      /// <summary>
      /// Returns true at once if the port is already open; an offline port is logged and gives
      /// false without an open attempt.
      /// </summary>
      private bool Port_Open()
      {
         bool result = false;
         try
         {
            if (IsOnline(PortName))
            {
               result = IsOpen();
               if (!result)
               {
                  result = Port_Reopen();
                  if (!result)
                     Logger.WriteOperator(StringHelper.Format("Cannot open port {0}", PortName));
               }
            }
            else
            {
               Logger.WriteOperator(StringHelper.Format("Port {0} is offline", PortName));
            }
         }
         catch
         {
            result = false;
         }
         return result;
      }

      /// <summary>
      /// Retries Port_TrySend up to five times, pausing one second and reopening between tries, and
      /// gives up early once 8000 ms have passed since the call began. A reply containing the abort
      /// text counts as success, so an aborted send is not retried. After failure, the same dialog
      /// as Open allows one last send.
      /// </summary>
      private Command Port_Send(Command command, out string error)
      {
         Command result = null;
         error = "";
         try
         {
            bool good = false;
            if (TimerOpenPort != null)
            {
               TimerOpenPort.Stop();
               TimerOpenPort.Reset();
               TimerOpenPort.Start();
            }
            for (int i = 0; i < RetriesToOpenPort && !good; i++)
            {
               result = Port_TrySend(command, out error);
               good = result != null || StringHelper.ContainsNoCase(error, Strings.AbortReceived);
               if (!good)
               {
                  Logger.WriteOperator(StringHelper.Format("Attempt {0} to send command {1} failed\n{2}", i + 1, command.Id, error));
                  if (TimerOpenPort.ElapsedMilliseconds >= TimeoutOpeningPort)
                     break;
                  System.Threading.Thread.Sleep(DelaysBeforeRetriesToOpenPortMillisec);

                  Port_Open();
               }
            }
            if (!good)
            {
               DialogResult res = DialogResult.Retry;
               if (!IsMessageBoxSilent)
               {
                  res = Dialog.ShowRetryCancel(StringHelper.Format("{0}: {1}\n\n{2}\n\n{3}\n\n{4}", Strings.Port_CannotOpenPort, PortName, Strings.CheckUsbCable, Strings.Port_SwitchToArmCFAndWait10Sec, Strings.Port_ClickRetryOrCancel));
               }
               if (res == DialogResult.Retry)
               {
                  Port_Open();
                  Logger.WriteOperator(StringHelper.Format("Re-sending command {0} (last attempt)", command.Id));
                  result = Port_TrySend(command, out error);
                  good = result != null || StringHelper.ContainsNoCase(error, Strings.AbortReceived);
                  if (!good)
                     Logger.WriteOperator(StringHelper.Format("The last attempt to send command {0} failed", command.Id));
               }
            }
         }
         catch (Exception exc)
         {
            result = null;
            error = exc.Message;
         }
         finally
         {
            if (TimerOpenPort != null)
               TimerOpenPort.Stop();
         }
         return result;
      }
      #endregion
   }
}
