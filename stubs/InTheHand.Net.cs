// Stand-in for 32feet.NET (InTheHand.Net.*), the Bluetooth radio: there is no radio here. The devices in range are
// named in the environment variable CYLAVAN_BT_DEVICES ("MicroLogger.12345=127.0.0.1:7001;Name=host:port;..."),
// and a connection to one of them is a TCP stream to its loopback endpoint.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace InTheHand.Net
{
    public sealed class BluetoothAddress
    {
        internal readonly long Value;

        internal BluetoothAddress(long AValue)
        {
            Value = AValue & 0xFFFFFFFFFFFFL;
        }

        public byte[] ToByteArrayBigEndian()
        {
            byte[] ABytes = new byte[6];
            for (int i = 0; i < 6; i++)
                ABytes[i] = (byte)(Value >> (8 * (5 - i)));
            return ABytes;
        }

        public override string ToString()
        {
            return Value.ToString("X12");
        }

        public override bool Equals(object obj)
        {
            return (obj is BluetoothAddress AOther) && (AOther.Value == Value);
        }

        public override int GetHashCode()
        {
            return Value.GetHashCode();
        }
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        internal readonly IPEndPoint EndPoint;

        internal BluetoothDeviceInfo(string AName, IPEndPoint AEndPoint)
        {
            DeviceName = AName;
            EndPoint = AEndPoint;
            DeviceAddress = tStandInRadio.AddressOf(AName, AEndPoint.Port);
            Refresh();
        }

        public BluetoothAddress DeviceAddress { get; }
        public string DeviceName { get; }
        public bool Authenticated { get; private set; }
        public bool Connected { get; private set; }
        /// <summary>
        /// This stub always returns 0, whereas 32feet.NET reports the signal strength measured for
        /// the device.
        /// </summary>
        public int Rssi { get { return 0; } }

        public void Refresh()
        {
            Authenticated = tStandInRadio.IsPaired(DeviceAddress);
            Connected = tStandInRadio.IsConnected(DeviceAddress);
        }

        public void ShowDialog()
        {
            Refresh();
            MessageBox.Show("Name: " + DeviceName + "\r\nAddress: " + DeviceAddress + "\r\nEndpoint: " + EndPoint
                + "\r\nAuthenticated: " + Authenticated + "\r\nConnected: " + Connected, "Bluetooth Device");
        }
    }

    public class BluetoothClient
    {
        private TcpClient F_Client;
        private BluetoothAddress F_Remote;

        public BluetoothClient()
        {
            if (tStandInRadio.Devices() == null)
                throw new PlatformNotSupportedException("No Bluetooth radio: " + tStandInRadio.Setting + " is not set.");
        }

        public bool Connected
        {
            get { return (F_Client != null) && F_Client.Connected; }
        }

        public int Available
        {
            get { return F_Client.Available; }
        }

        /// <summary>
        /// This stub ignores the PIN, whereas 32feet.NET keeps it for authenticating to the remote
        /// device.
        /// </summary>
        public void SetPin(string APin)
        {
        }

        /// <summary>
        /// This stub ignores AService and always opens a TCP stream to the device's loopback
        /// endpoint, whereas 32feet.NET connects to that service on the remote device.
        /// </summary>
        public void Connect(BluetoothAddress AAddress, Guid AService)
        {
            BluetoothDeviceInfo ADevice = tStandInRadio.Find(AAddress);
            if (ADevice == null)
                throw new SocketException((int)SocketError.HostNotFound);
            TcpClient AClient = new TcpClient();
            AClient.Connect(ADevice.EndPoint);
            F_Client = AClient;
            F_Remote = AAddress;
            tStandInRadio.SetConnected(AAddress, true);
        }

        public NetworkStream GetStream()
        {
            return F_Client.GetStream();
        }

        public void Close()
        {
            if (F_Remote != null)
                tStandInRadio.SetConnected(F_Remote, false);
            F_Client?.Close();
            F_Client = null;
            F_Remote = null;
        }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public class DiscoverDevicesEventArgs : EventArgs
    {
        public DiscoverDevicesEventArgs(BluetoothDeviceInfo[] ADevices)
        {
            Devices = ADevices;
        }

        public BluetoothDeviceInfo[] Devices { get; }
    }

    public class BluetoothComponent
    {
        public event EventHandler<DiscoverDevicesEventArgs> DiscoverDevicesProgress;
        public event EventHandler<DiscoverDevicesEventArgs> DiscoverDevicesComplete;

        public BluetoothComponent(BluetoothClient AClient)
        {
        }

        // Runs on a pool thread: each device found is reported by a Progress event, then all of them by Complete.
        public void DiscoverDevicesAsync(int AMaxDevices, bool AAuthenticated, bool ARemembered, bool AUnknown, bool ADiscoverableOnly, object AState)
        {
            // This stub ignores AAuthenticated, ARemembered, AUnknown and ADiscoverableOnly and
            // lists every device in the setting up to AMaxDevices, whereas 32feet.NET filters the
            // devices it finds by these flags.
            ThreadPool.QueueUserWorkItem(_ =>
            {
                BluetoothDeviceInfo[] ADevices = (tStandInRadio.Devices() ?? new List<BluetoothDeviceInfo>()).Take(AMaxDevices).ToArray();
                foreach (BluetoothDeviceInfo ADevice in ADevices)
                    DiscoverDevicesProgress?.Invoke(this, new DiscoverDevicesEventArgs(new[] { ADevice }));
                DiscoverDevicesComplete?.Invoke(this, new DiscoverDevicesEventArgs(ADevices));
            });
        }
    }

    public static class BluetoothSecurity
    {
        /// <summary>
        /// This stub ignores APin and marks any device listed in the setting as paired at once,
        /// whereas 32feet.NET sends a pairing request to the device.
        /// </summary>
        public static bool PairRequest(BluetoothAddress AAddress, string APin)
        {
            if (tStandInRadio.Find(AAddress) == null)
                return false;
            lock (tStandInRadio.Paired)
                tStandInRadio.Paired.Add(AAddress.Value);
            return true;
        }
    }

    public static class BluetoothService
    {
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    internal static class tStandInRadio
    {
        internal const string Setting = "CYLAVAN_BT_DEVICES";
        internal static readonly HashSet<long> Paired = new HashSet<long>();
        private static readonly HashSet<long> ConnectedSet = new HashSet<long>();

        // null when the setting is absent (no radio); entries whose endpoint is not a loopback address are left out.
        internal static List<BluetoothDeviceInfo> Devices()
        {
            string AValue = Environment.GetEnvironmentVariable(Setting);
            if (string.IsNullOrWhiteSpace(AValue))
                return null;
            List<BluetoothDeviceInfo> ADevices = new List<BluetoothDeviceInfo>();
            foreach (string AEntry in AValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int AEq = AEntry.LastIndexOf('=');
                int AColon = AEntry.LastIndexOf(':');
                if ((AEq > 0) && (AColon > AEq) && IPAddress.TryParse(AEntry.Substring(AEq + 1, AColon - AEq - 1).Trim(), out IPAddress AHost)
                    && IPAddress.IsLoopback(AHost) && int.TryParse(AEntry.Substring(AColon + 1), out int APort))
                    ADevices.Add(new BluetoothDeviceInfo(AEntry.Substring(0, AEq).Trim(), new IPEndPoint(AHost, APort)));
            }
            return ADevices;
        }

        internal static BluetoothDeviceInfo Find(BluetoothAddress AAddress)
        {
            return Devices()?.FirstOrDefault(d => d.DeviceAddress.Equals(AAddress));
        }

        // 32 bits of an FNV-1a hash of the name, then the 16-bit port.
        internal static BluetoothAddress AddressOf(string AName, int APort)
        {
            uint AHash = 2166136261;
            foreach (char c in AName)
                AHash = (AHash ^ c) * 16777619;
            return new BluetoothAddress(((long)AHash << 16) | (ushort)APort);
        }

        internal static bool IsPaired(BluetoothAddress AAddress)
        {
            lock (Paired)
                return Paired.Contains(AAddress.Value);
        }

        internal static bool IsConnected(BluetoothAddress AAddress)
        {
            lock (ConnectedSet)
                return ConnectedSet.Contains(AAddress.Value);
        }

        internal static void SetConnected(BluetoothAddress AAddress, bool AConnected)
        {
            lock (ConnectedSet)
            {
                if (AConnected)
                    ConnectedSet.Add(AAddress.Value);
                else
                    ConnectedSet.Remove(AAddress.Value);
            }
        }
    }
}
