/*
 * Finds a HID device on Windows by vendor and product ID, opens it as a stream, and exchanges
 * reports with it. Open walks the HID interface paths, checks each one's attributes, then reopens
 * the match and sizes a FileStream from its report capabilities. Reading is polled: a refresh
 * timer calls ReadData, which starts one asynchronous read at a time and arms a timeout timer.
 * OnReadCompleted stops that timer and raises DataReceived, while a timeout closes the device and
 * stops both timers. Caught exceptions are kept in Error rather than thrown.
 */
using Microsoft.Win32.SafeHandles;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Timers;
using Properties;
using static Properties.HidNative;
using static Properties.NativeFile;

namespace Talvevex.GenericHIDUSB
{
    public sealed class HIDUSBDevice
    {
        /// <summary>
        /// Raised from OnReadCompleted for each read that returns bytes; StartReceivingData does
        /// nothing unless a handler is attached.
        /// </summary>
        public event EventHandler<DataReceivedEventArgs> DataReceived;

        /// <summary>
        /// Read only in the constructor to set the timeout timer's interval, so changing it
        /// afterwards does not alter the timeout.
        /// </summary>
        public int ReadTimeoutMillisec = 5000;
        /// <summary>
        /// Applied in the constructor and again on each StartReceivingData, so a new value takes
        /// effect at the next start.
        /// </summary>
        public int ReadRefreshMillisec = 50;

        private int _productId;
        private int _vendorId;
        private short _inputReportByteLength;
        private short _outputReportByteLength;
        private bool _isOpen;
        /// <summary>
        /// True from the moment ReadData issues BeginRead until OnReadCompleted finishes, so
        /// polling ticks skip while a read is outstanding.
        /// </summary>
        private bool _ongoingRead;

        /// <summary>
        /// Message of the most recent caught exception or failed transfer; Open and Close reset it
        /// to empty.
        /// </summary>
        private string _error = "";
        public bool IsOpen { get { return _isOpen; } }
        public string Error { get { return _error; } }
        public short OutputReportByteLength { get { return _outputReportByteLength; } }

        /// <summary>
        /// Created in Open over _usbDeviceHandle; every read and write goes through it.
        /// </summary>
        FileStream _usbDeviceStream = null;

        SafeFileHandle _usbDeviceHandle = null;

        /// <summary>
        /// Each instance has timers of its own, so a second device does not take over the first
        /// one's ticks and timeouts.
        /// </summary>
        Timer _readTimer = null;
        Timer _readOperationTimeoutTimer = null;

        public HIDUSBDevice(int vendorId, int productId)
        {
            _vendorId = vendorId;
            _productId = productId;
            // Both timers are created here but only started by StartReceivingData and ReadData.
            _readTimer = new Timer(ReadRefreshMillisec);
            if(_readTimer != null)
                _readTimer.Elapsed += HandleReadTick;
            _readOperationTimeoutTimer = new Timer(ReadTimeoutMillisec);
            if(_readOperationTimeoutTimer != null)
                _readOperationTimeoutTimer.Elapsed += HandleReadTimeout;
        }

        public bool Open()
        {
            _error = "";
            System.Guid systemGUID = Guid.Empty;            
            _inputReportByteLength = 0;
            _outputReportByteLength = 0;
            string devicePath = "";
            // Fixed capacity of 128 paths; the search loop walks at most this many entries.
            string[] devicePathNames = new string[128];

            try
            {
                // Releases the stream and handle of any earlier Open before new ones are assigned.
                Close();
                HidNative win32Api = new HidNative();

                #region start searching for target device
                HidD_GetHidGuid(ref systemGUID);
                DeviceEnumerator setupDis = new DeviceEnumerator();                
                if (setupDis.GetDevicePathNames(systemGUID, ref devicePathNames))// Get apt device path name(s) containing the term "HID" into array
                {
                    // parse all actually opened devices and close their handles
                    int usbFullDevicesIndex = 0;                    
                    do
                    {
                        // Each path is opened with access value 0, used here only to query
                        // attributes.
                        _usbDeviceHandle = CreateFile(devicePathNames[usbFullDevicesIndex], 0, FileShare.Read | FileShare.Write, IntPtr.Zero, System.IO.FileMode.Open, 0, 0);
                        if (!_usbDeviceHandle.IsInvalid)
                        {
                            // The attributes struct's Size field must hold its marshalled size
                            // before HidD_GetAttributes fills it.
                            win32Api._attributes.Size = Marshal.SizeOf(win32Api._attributes);
                            if (HidD_GetAttributes(_usbDeviceHandle, ref win32Api._attributes))
                            {
                                // Only a match on both IDs sets _isOpen and ends the loop; the
                                // matching handle stays open so its capabilities can be read next.
                                if (win32Api._attributes.VendorID == _vendorId && win32Api._attributes.ProductID == _productId)// if we have the desired device, thus if they match
                                {
                                    _isOpen = true;
                                    devicePath = devicePathNames[usbFullDevicesIndex];
                                }
                                else
                                {
                                    _isOpen = false;
                                    _usbDeviceHandle.Close();
                                }
                            }
                            else
                            {
                                _isOpen = false;
                                _usbDeviceHandle.Close();
                            }
                        }
                        // The loop stops at the first match or after the last array slot.
                        usbFullDevicesIndex++;
                    } while (!_isOpen && usbFullDevicesIndex < devicePathNames.Length);
                }
                #endregion
                #region open the desired device by filling in all the required fields for the device
                if (_isOpen)
                {
                    // Capabilities are read through the query handle before it is closed, because
                    // the report lengths size the stream and every buffer.
                    win32Api._caps = win32Api.Get_PreparsedData(_usbDeviceHandle);
                    _usbDeviceHandle.Close();
                    // Reopens the same path, this time with the access the stream needs for
                    // reading and writing.
                    _usbDeviceHandle = CreateFile(devicePath, 0xC0000000, FileShare.Read | FileShare.Write, IntPtr.Zero, System.IO.FileMode.Open, 0, 0);
                    // The assignment sits inside the condition, so _isOpen becomes false and Open
                    // returns false if the reopen fails.
                    if (_isOpen = !_usbDeviceHandle.IsInvalid)
                    {
                        // SET capabilities
                        _inputReportByteLength = win32Api._caps.InputReportByteLength;
                        _outputReportByteLength = win32Api._caps.OutputReportByteLength;
                        // open device stream if possible; a device with output reports only still
                        // needs it for writing
                        if (win32Api._caps.InputReportByteLength > 0 || win32Api._caps.OutputReportByteLength > 0)
                        {
                            // The stream buffer takes the larger report length; for 65-byte input
                            // and 33-byte output reports it is 65 bytes.
                            _usbDeviceStream = new FileStream(_usbDeviceHandle, System.IO.FileAccess.ReadWrite, Math.Max(win32Api._caps.InputReportByteLength, win32Api._caps.OutputReportByteLength), false);
                        }
                        // free unmanaged memory
                        win32Api.Free_PreparsedData(_usbDeviceHandle);
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
            // True only when a matching device was found and reopened for reading and writing.
            return _isOpen;
        }

        /// <summary>
        /// Does not stop the timers; ticks keep firing but HandleReadTick issues no read once
        /// _isOpen is false.
        /// </summary>
        public void Close()
        {
            _error = "";    
            try
            {
                if (_usbDeviceStream != null)
                    _usbDeviceStream.Close();
                // The handle is closed separately, since Open may have failed before any stream
                // was created.
                if (_usbDeviceHandle != null && !_usbDeviceHandle.IsInvalid)
                    _usbDeviceHandle.Close();
                _isOpen = false;
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
        }

        public void StartReceivingData()
        {
            try
            {
                // Clearing _ongoingRead lets the first tick start a read even if an earlier one
                // was left flagged.
                if (DataReceived != null && _readTimer != null)
                {
                    _ongoingRead = false;
                    _readTimer.Interval = ReadRefreshMillisec;
                    _readTimer.Start();
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
        }

        public void StopReceivingData()
        {
            // Stops polling and the pending timeout; a read already issued still completes through
            // OnReadCompleted.
            _readTimer.Stop();
            _readOperationTimeoutTimer.Stop();
        }

        // Synchronized, as timer ticks on pool threads can overlap and must not both find no read
        // outstanding.
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void ReadData()
        {
            try
            {
                if (!_ongoingRead)
                {
                    // Needs input reports; a device with only output reports never starts a read.
                    if (!_usbDeviceHandle.IsInvalid && _inputReportByteLength > 0)
                    {
                        _ongoingRead = true;
                        // A fresh buffer per read is passed as the async state, so OnReadCompleted
                        // gets back the exact array that was filled.
                        byte[] readData = new byte[_inputReportByteLength];
                        // Started before BeginRead so a read that never completes triggers
                        // HandleReadTimeout after the timeout interval.
                        _readOperationTimeoutTimer.Start();
                        if(_usbDeviceStream.CanRead)
                            _usbDeviceStream.BeginRead(readData, 0, readData.Length, new AsyncCallback(OnReadCompleted), readData);
                        else
                            Close();
                    }
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
        }

        /// <summary>
        /// Assigned to the Timer.Elapsed callback function to call the ReadData function perennially.
        /// </summary>
        private void HandleReadTick(object unused, ElapsedEventArgs e)
        {
            try
            {
                // Checked here without the lock as a cheap skip; ReadData checks again while
                // holding its lock.
                if (!_ongoingRead)
                {
                    if (_isOpen)
                        ReadData();
                }
            }
            catch (Exception ex)
            {
                _error = ex.Message;
            }
        }

        /// <summary>
        /// Assigned to the Timer.Elapsed callback for the read operation to break out of a blocked asynchronous read and close the open device if a timeout occurs.
        /// </summary>
        private void HandleReadTimeout(object unused, ElapsedEventArgs e)
        {
            // Closing the stream ends the blocked read, and stopping both timers halts polling
            // until StartReceivingData is called again.
            Close();
            _readOperationTimeoutTimer.Stop();            
            _readTimer.Stop();
        }

        /// <summary>
        /// A non-blocking callback of an asynchronous read request.
        /// </summary>
        private void OnReadCompleted(IAsyncResult iResult)
        {
            byte[] readData = null;
            try
            {
                readData = (byte[])iResult.AsyncState;
                // EndRead returns the byte count, but the whole buffer is handed on regardless of
                // that count.
                int count = _usbDeviceStream.EndRead(iResult);
                _readOperationTimeoutTimer.Stop();
                // A read that ends with no bytes (the device is gone) did not complete.
                if(iResult.IsCompleted && count > 0 && DataReceived != null)
                    DataReceived(this, new DataReceivedEventArgs(readData));
                else                
                    _error = Resources.TheTransferDidNotComplete;
                // Cleared on every path, failure included, so the next tick can issue a new read.
                _ongoingRead = false;
            }
            catch(Exception ex)
            {
                _error = ex.Message;
                _ongoingRead = false;
            }            
        }

        public bool WriteRawBytes(byte[] data)
        {
            bool success = false;
            try
            {
                // data must be shorter than the report to leave room for the leading report ID
                // byte: with a 65-byte report at most 64 bytes fit, landing at indices 1 to 64,
                // and shorter data leaves the tail zero.
                if (_isOpen && _outputReportByteLength > 0 && data != null && data.Length > 0 && data.Length < _outputReportByteLength)
                {
                    byte[] writeData = new byte[_outputReportByteLength];
                    writeData[0] = 0;// always set the written report id to be 0
                    for (int index = 0; index < data.Length; index++)
                        writeData[index + 1] = data[index];

                    // Reported as success only when the report was written.
                    if (_usbDeviceStream.CanWrite)
                    {
                        // The full report length is written every time, not just data.Length + 1
                        // bytes.
                        _usbDeviceStream.Write(writeData, 0, writeData.Length);
                        success = true;
                    }
                }
            }
            catch (Exception e)
            {
                _error = e.Message;
            }
            return success;
        }

    }

    public class DataReceivedEventArgs : EventArgs
    {
        /// <summary>
        /// The same array the read filled, sized to the device's input report length.
        /// </summary>
        public byte[] Data = null;

        public DataReceivedEventArgs(byte[] data)
        {
            Data = data;
        }
    }

}
