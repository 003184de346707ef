/*
 * Connects to HPR readers over USB HID through HidSharp and keeps a shared list of attached
 * readers. Each instance opens the device whose path matches its connection string and runs a
 * background thread that turns incoming reports into bytes and CR-terminated lines. Send splits
 * outgoing bytes into output reports. The static side enumerates matching devices into a
 * lock-guarded cache and raises AvailableDevices on request or when a device notification changes
 * the list. Link failures only clear the connected flag, so callers check Connected rather than
 * catching exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using HidSharp;

namespace CylaVan
{
    public delegate void HPRAvailableDevices(HPRDeviceInfo[] devices);

    /// <summary>
    /// USB HID link to an HPR reader. Each HID report carries report ID 0 and then text bytes,
    /// zero-padded to the report length. Received text is split into lines at CR and queued in
    /// HPRDevice.RecQueue; every received byte also goes to HPRDevice.ByteQueue for the terminal.
    /// </summary>
    public class USBDevice : HPRDevice
    {
        public const int VendorID = 0x25E5;

        /// <summary>
        /// Raised by GetDevices, and after a device change that alters the list.
        /// </summary>
        public static event HPRAvailableDevices AvailableDevices;

        private static HPRDeviceInfo[] _devices = new HPRDeviceInfo[0];
        private static readonly object _devicesLock = new object();

        private HidStream _stream;
        private Thread _receiver;
        /// <summary>
        /// Volatile because the receiver thread polls it while the constructor, Send and Dispose
        /// change it from other threads.
        /// </summary>
        private volatile bool _connected;
        /// <summary>
        /// Holds the part of a line received so far; it persists across reports, so a line split
        /// over two reports arrives whole.
        /// </summary>
        private readonly StringBuilder _line = new StringBuilder();

        /// <summary>
        /// device.Connection must be a HID device path as listed by DoEnumerate; if the device
        /// cannot be found or opened, the object is still built with Connected false and no
        /// receiver thread.
        /// </summary>
        public USBDevice(HPRDeviceInfo device) : base(device)
        {
            try
            {
                HidDevice ADevice = DeviceList.Local.GetHidDevices(VendorID).FirstOrDefault(x => x.DevicePath == device.Connection);
                if (ADevice != null && ADevice.TryOpen(out _stream))
                {
                    _connected = true;
                    _receiver = new Thread(DoReceive) { IsBackground = true, Name = "USBDevice receiver" };
                    _receiver.Start();
                }
            }
            catch
            {
                _connected = false;
            }
        }

        public override bool Connected { get { return _connected; } }

        public override void Send(string txt)
        {
            Send(Encoding.UTF8.GetBytes(txt));
        }

        public override void Send(byte[] binary)
        {
            if (!_connected)
                return;
            try
            {
                // The first report byte is the report ID, so a 65-byte report carries 64 data
                // bytes; the floor of 1 keeps the loop advancing when the reported length is 1 or
                // less.
                int APayload = Math.Max(1, _stream.Device.GetMaxOutputReportLength() - 1);
                for (int AOffset = 0; AOffset < binary.Length; AOffset += APayload)
                {
                    // A fresh zeroed report per chunk, so 100 bytes with a 64-byte payload end in
                    // a report of 36 data bytes padded with zeros, all with report ID 0.
                    byte[] AReport = new byte[APayload + 1];
                    Array.Copy(binary, AOffset, AReport, 1, Math.Min(APayload, binary.Length - AOffset));
                    _stream.Write(AReport);
                }
            }
            catch
            {
                // After a write failure Connected is false and later sends return without writing.
                _connected = false;
            }
        }

        public override void Dispose()
        {
            // Cleared first so the receiver loop stops; disposing the stream makes its next read
            // fail, which also ends the loop, and the join waits at most half a second.
            _connected = false;
            try
            {
                _stream?.Dispose();
            }
            catch
            {
            }
            _receiver?.Join(500);
        }

        private void DoReceive()
        {
            while (_connected)
            {
                byte[] AReport;
                try
                {
                    AReport = _stream.Read();
                }
                catch (TimeoutException)
                {
                    // A timeout only means no data arrived; the loop goes round and checks
                    // _connected again.
                    continue;
                }
                catch
                {
                    _connected = false;
                    break;
                }
                // Starts after the report ID and stops at the first zero byte, the padding, so a
                // zero data byte cuts off the rest of its report.
                for (int i = 1; i < AReport.Length && AReport[i] != 0; i++)
                {
                    byte B = AReport[i];
                    ByteQueue.Enqueue(B);
                    // CR closes the line; LF, control and non-ASCII bytes go only to ByteQueue, so
                    // "OK\r\n" queues the line "OK".
                    if (B == 13)
                    {
                        RecQueue.Enqueue(_line.ToString());
                        _line.Clear();
                    }
                    else if (B >= 0x20 && B < 0x7F)
                    {
                        _line.Append((char)B);
                    }
                }
            }
        }

        /// <summary>
        /// Lists the HID devices with the reader vendor ID and raises AvailableDevices. Where HID
        /// enumeration is not available the list is empty.
        /// </summary>
        public static void GetDevices()
        {
            HPRDeviceInfo[] ADevices = DoEnumerate();
            lock (_devicesLock)
            {
                _devices = ADevices;
            }
            // Raised outside the lock, and on the caller's thread when reached through GetDevices.
            AvailableDevices?.Invoke(ADevices);
        }

        /// <summary>
        /// Called with the WM_DEVICECHANGE parameters; on arrival or removal the list is read again
        /// and reported only when it changed.
        /// </summary>
        public static void DeviceChange(IntPtr lParam, IntPtr wParam)
        {
            // For WM_DEVICECHANGE the event code arrives in wParam; all other codes are ignored.
            int AEvent = wParam.ToInt32();
            if (AEvent == DBT_DEVICEARRIVAL || AEvent == DBT_DEVICEREMOVECOMPLETE)
                DoCheckDevices();
        }

        /// <summary>
        /// Asks Windows to send HID arrival and removal messages to the window AHandle. Where that
        /// call does not exist, HidSharp's device-list change event reports them instead.
        /// </summary>
        public static IntPtr RegisterDeviceNotification(IntPtr AHandle)
        {
            try
            {
                DEV_BROADCAST_DEVICEINTERFACE AFilter = new DEV_BROADCAST_DEVICEINTERFACE
                {
                    dbcc_size = Marshal.SizeOf(typeof(DEV_BROADCAST_DEVICEINTERFACE)),
                    dbcc_devicetype = DBT_DEVTYP_DEVICEINTERFACE,
                    dbcc_classguid = GUID_DEVINTERFACE_HID
                };
                IntPtr ANotifyHandle = RegisterDeviceNotification(AHandle, ref AFilter, DEVICE_NOTIFY_WINDOW_HANDLE);
                if (ANotifyHandle != IntPtr.Zero)
                    return ANotifyHandle;
            }
            catch
            {
            }
            try
            {
                // The fallback is installed when the Windows call fails or returns zero, and the
                // method then returns IntPtr.Zero.
                DeviceList.Local.Changed += (s, e) => DoCheckDevices();
            }
            catch
            {
            }
            return IntPtr.Zero;
        }

        private static void DoCheckDevices()
        {
            HPRDeviceInfo[] ADevices = DoEnumerate();
            lock (_devicesLock)
            {
                // The new list is compared element by element with the cached one; an unchanged
                // list raises no event.
                if (ADevices.SequenceEqual(_devices))
                    return;
                _devices = ADevices;
            }
            AvailableDevices?.Invoke(ADevices);
        }

        private static HPRDeviceInfo[] DoEnumerate()
        {
            List<HPRDeviceInfo> AResult = new List<HPRDeviceInfo>();
            try
            {
                foreach (HidDevice ADevice in DeviceList.Local.GetHidDevices(VendorID))
                {
                    string AName;
                    try
                    {
                        AName = ADevice.GetProductName() ?? "HPR Reader";
                    }
                    catch
                    {
                        AName = "HPR Reader";
                    }
                    AResult.Add(new HPRDeviceInfo(ADevice.DevicePath, AName, HPRDeviceInfo.HPRConnType.USB_HID));
                }
            }
            catch
            {
                // An enumeration failure gives an empty list rather than a partial one.
                AResult.Clear();
            }
            return AResult.ToArray();
        }

        private const int DBT_DEVICEARRIVAL = 0x8000;
        private const int DBT_DEVICEREMOVECOMPLETE = 0x8004;
        private const int DBT_DEVTYP_DEVICEINTERFACE = 5;
        private const int DEVICE_NOTIFY_WINDOW_HANDLE = 0;
        private static readonly Guid GUID_DEVINTERFACE_HID = new Guid("4D1E55B2-F16F-11CF-88CB-001111000030");

        /// <summary>
        /// Sequential layout matches the native filter structure, and Marshal.SizeOf supplies
        /// dbcc_size; dbcc_name occupies the start of the name field, which registration does not
        /// fill.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct DEV_BROADCAST_DEVICEINTERFACE
        {
            public int dbcc_size;
            public int dbcc_devicetype;
            public int dbcc_reserved;
            public Guid dbcc_classguid;
            public short dbcc_name;
        }

        [DllImport("user32.dll", SetLastError = true)]
        private static extern IntPtr RegisterDeviceNotification(IntPtr hRecipient, ref DEV_BROADCAST_DEVICEINTERFACE NotificationFilter, int Flags);
    }
}
