/*
 * Wraps one HIDUSBDevice for the shooting power supply and sends it two-byte commands. Calls go in
 * order: construct with the report handler, Initialize to create the device and attach the
 * handler, then Connect to open it and start receiving. Shutdown, also run by Dispose, stops,
 * closes and detaches. Every command returns false when Initialize has not run or the write fails.
 */
using System;
using Talvevex.GenericHIDUSB;

namespace Talvevex.CFSoftware
{
    /// <summary>
    /// The shooting power supply on USB HID: vendor 0x26CC, product 2 (its bootloader answers as
    /// product 1). Each input report goes to the handler given; commands go out as SpsReport lays
    /// them out.
    /// </summary>
    public class SPSDevice : IDisposable
    {
        public const int VendorId = 0x26CC;
        public const int ProductId = 0x0002;

        private readonly EventHandler<DataReceivedEventArgs> m_OnDataReceived;
        private HIDUSBDevice m_Device = null;

        public SPSDevice(EventHandler<DataReceivedEventArgs> onDataReceived)
        {
            m_OnDataReceived = onDataReceived;
        }

        public bool IsOpen
        {
            get { return m_Device != null && m_Device.IsOpen; }
        }

        public void Initialize()
        {
            m_Device = new HIDUSBDevice(VendorId, ProductId);
            m_Device.DataReceived += m_OnDataReceived;
        }

        /// <summary>Opens the device and starts receiving its reports.</summary>
        public bool Connect()
        {
            if (m_Device == null || !m_Device.Open())
                return false;
            m_Device.StartReceivingData();
            return true;
        }

        public bool Disconnect()
        {
            if (m_Device == null)
                return false;
            m_Device.StopReceivingData();
            m_Device.Close();
            // Success means the device reports itself closed after Close.
            return !m_Device.IsOpen;
        }

        public void Shutdown()
        {
            if (m_Device != null)
            {
                Disconnect();
                // The handler is detached before the device is dropped so it does not stay
                // attached to that device; Initialize can then create a fresh one.
                m_Device.DataReceived -= m_OnDataReceived;
                m_Device = null;
            }
        }

        public bool EnableFireRelay(bool enable)
        {
            return Send(SpsReport.FireRelayCommand, enable);
        }

        public bool EnableAudioWhileShooting(bool enable)
        {
            return Send(SpsReport.AudioCommand, enable);
        }

        public bool Calibrate()
        {
            return Send(SpsReport.CalibrateCommand, true);
        }

        public void Dispose()
        {
            Shutdown();
        }

        private bool Send(byte command, bool on)
        {
            // Each command is the command byte followed by 1 for on or 0 for off; Calibrate always
            // sends 1.
            return m_Device != null && m_Device.WriteRawBytes(new byte[] { command, (byte)(on ? 1 : 0) });
        }
    }
}
