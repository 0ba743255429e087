// Stand-in for the outside library "CommLayerInterface": the device communication layer. It holds
// a virtual DALI interface with one virtual driver connected to it. The ports offered are the serial
// ports of this machine; the virtual driver keeps the features and schedule written to it in
// memory, so they can be read back.
namespace CommLayerInterface
{
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// The communication protocols.
    /// </summary>
    public enum CommType
    {
        /// <summary>
        /// No protocol chosen.
        /// </summary>
        None,

        /// <summary>
        /// DALI.
        /// </summary>
        Dali,

        /// <summary>
        /// ZigBee.
        /// </summary>
        ZigBee,

        /// <summary>
        /// ZigBee over LAN.
        /// </summary>
        ZigBeeLan,

        /// <summary>
        /// NFC.
        /// </summary>
        NFC,

        /// <summary>
        /// ColorBus.
        /// </summary>
        ColorBus,

        /// <summary>
        /// G5.
        /// </summary>
        G5,

        /// <summary>
        /// Art-Net.
        /// </summary>
        ArtNet
    }

    /// <summary>
    /// The connection state of an interface.
    /// </summary>
    public enum InterfaceConnectionStatus
    {
        /// <summary>
        /// The interface is not connected.
        /// </summary>
        Disconnected,

        /// <summary>
        /// The interface is connected.
        /// </summary>
        Connected,

        /// <summary>
        /// The interface is connected and its DALI bus is powered.
        /// </summary>
        HasDaliBusPower
    }

    /// <summary>
    /// Arguments of <see cref="ICommHandler.ConnectionStatusChanged" />.
    /// </summary>
    public class ConnectionEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionEventArgs" /> class.
        /// </summary>
        /// <param name="status">The new connection state.</param>
        public ConnectionEventArgs(InterfaceConnectionStatus status)
        {
            this.Status = status;
        }

        /// <summary>
        /// Gets the new connection state.
        /// </summary>
        public InterfaceConnectionStatus Status { get; private set; }
    }

    /// <summary>
    /// A snapshot of the connection of an interface.
    /// </summary>
    public class ConnectionStatus
    {
        /// <summary>
        /// Gets or sets the port the interface is connected through (empty when it needs none).
        /// </summary>
        public string ConnectedPort { get; set; }

        /// <summary>
        /// Gets or sets the name of the connected interface.
        /// </summary>
        public string ConnectedInterface { get; set; }

        /// <summary>
        /// Gets or sets the connection state.
        /// </summary>
        public InterfaceConnectionStatus InterfaceConnectionStatus { get; set; }
    }

    /// <summary>
    /// The handler of one protocol's interface.
    /// </summary>
    public interface ICommHandler
    {
        /// <summary>
        /// Raised when the connection status changes.
        /// </summary>
        event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;

        /// <summary>
        /// Tells whether the given port of the given interface is available.
        /// </summary>
        /// <param name="port">The port name.</param>
        /// <param name="interfaceName">The interface name.</param>
        /// <returns>True when the port is available.</returns>
        bool FindSelectedPort(string port, string interfaceName);

        /// <summary>
        /// Gets the ports the interface can be reached through.
        /// </summary>
        /// <returns>The port names.</returns>
        string[] GetConnectedPorts();

        /// <summary>
        /// Gets the unique id of the connected interface.
        /// </summary>
        /// <returns>The unique id, or null when not connected.</returns>
        string GetApplicationUniqueId();

        /// <summary>
        /// Gets the current connection status.
        /// </summary>
        /// <returns>A snapshot of the connection.</returns>
        ConnectionStatus GetConnectionStatus();

        /// <summary>
        /// Gets the application name of the connected interface.
        /// </summary>
        /// <returns>The name, or null when not connected.</returns>
        string GetApplication();

        /// <summary>
        /// Gets the hardware version of the connected interface.
        /// </summary>
        /// <returns>The hardware version, or an empty text when not connected.</returns>
        string GetHardwareVersion();

        /// <summary>
        /// Gets the firmware version of the connected interface.
        /// </summary>
        /// <returns>The firmware version, or null when not connected.</returns>
        string GetVersion();
    }

    /// <summary>
    /// A virtual device (driver) on the bus. It keeps what is written to it.
    /// </summary>
    public class VirtualDevice
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualDevice" /> class.
        /// </summary>
        public VirtualDevice()
        {
            this.Features = new Dictionary<int, string>();
        }

        /// <summary>
        /// Gets or sets the device (model) name.
        /// </summary>
        public string DeviceName { get; set; }

        /// <summary>
        /// Gets or sets the device version.
        /// </summary>
        public string DeviceVersion { get; set; }

        /// <summary>
        /// Gets or sets the unique id of the device.
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// Gets the feature values written to the device, by feature id.
        /// </summary>
        public Dictionary<int, string> Features { get; private set; }

        /// <summary>
        /// Gets or sets the schedule written to the device (null when none).
        /// </summary>
        public byte[] Schedule { get; set; }
    }

    /// <summary>
    /// A virtual DALI interface with one virtual driver connected to it.
    /// </summary>
    public class VirtualDaliHandler : ICommHandler
    {
        private readonly object _lock = new object();
        private readonly string _uniqueId;
        private string _connectedInterface = string.Empty;
        private string _connectedPort = string.Empty;
        private InterfaceConnectionStatus _status = InterfaceConnectionStatus.Disconnected;

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualDaliHandler" /> class with one virtual driver.
        /// </summary>
        public VirtualDaliHandler()
        {
            var random = new Random();
            this._uniqueId = NewUniqueId(random);
            this.ConnectedDevice = new VirtualDevice
                {
                    DeviceName = "Virtual LED driver",
                    DeviceVersion = "1.0",
                    UniqueId = NewUniqueId(random)
                };
        }

        /// <inheritdoc />
        public event EventHandler<ConnectionEventArgs> ConnectionStatusChanged;

        /// <summary>
        /// Gets the name of the virtual interface.
        /// </summary>
        public string InterfaceName
        {
            get
            {
                return "Virtual DALI interface";
            }
        }

        /// <summary>
        /// Gets or sets the device on the bus; null when no device is connected.
        /// </summary>
        public VirtualDevice ConnectedDevice { get; set; }

        /// <summary>
        /// Connects the virtual interface through the given port. Without a port the virtual interface
        /// connects directly; a port this machine does not have leaves it disconnected.
        /// </summary>
        /// <param name="interfaceName">The interface name (empty: the virtual interface's own name).</param>
        /// <param name="port">The port name, may be null or empty.</param>
        public void Connect(string interfaceName, string port)
        {
            var newInterface = string.IsNullOrEmpty(interfaceName) ? this.InterfaceName : interfaceName;
            var newPort = port ?? string.Empty;
            var newStatus = newPort.Length == 0 || this.GetConnectedPorts().Contains(newPort)
                                ? InterfaceConnectionStatus.Connected
                                : InterfaceConnectionStatus.Disconnected;
            lock (this._lock)
            {
                if (newInterface == this._connectedInterface && newPort == this._connectedPort && newStatus == this._status)
                {
                    return;
                }

                this._connectedInterface = newInterface;
                this._connectedPort = newPort;
                this._status = newStatus;
            }

            this.ConnectionStatusChanged?.Invoke(this, new ConnectionEventArgs(newStatus));
        }

        /// <summary>
        /// Tells whether the port exists on this machine. The virtual interface sits behind every
        /// port, so the interface name is not checked.
        /// </summary>
        /// <param name="port">The port name.</param>
        /// <param name="interfaceName">The interface name.</param>
        /// <returns>True when the port is available.</returns>
        public bool FindSelectedPort(string port, string interfaceName)
        {
            return !string.IsNullOrEmpty(port) && this.GetConnectedPorts().Contains(port);
        }

        /// <inheritdoc />
        public string[] GetConnectedPorts()
        {
            return SerialPort.GetPortNames();
        }

        /// <inheritdoc />
        public string GetApplicationUniqueId()
        {
            return this.IsConnected ? this._uniqueId : null;
        }

        /// <inheritdoc />
        public ConnectionStatus GetConnectionStatus()
        {
            lock (this._lock)
            {
                return new ConnectionStatus
                    {
                        ConnectedInterface = this._connectedInterface,
                        ConnectedPort = this._connectedPort,
                        InterfaceConnectionStatus = this._status
                    };
            }
        }

        /// <inheritdoc />
        public string GetApplication()
        {
            return this.IsConnected ? this.InterfaceName : null;
        }

        /// <inheritdoc />
        public string GetHardwareVersion()
        {
            return this.IsConnected ? "1.0" : string.Empty;
        }

        /// <summary>
        /// Gets the firmware version of the virtual interface: the version of this stand-in.
        /// </summary>
        /// <returns>The firmware version, or null when not connected.</returns>
        public string GetVersion()
        {
            return this.IsConnected ? Assembly.GetExecutingAssembly().GetName().Version.ToString() : null;
        }

        /// <summary>
        /// Gets a value indicating whether the interface is connected.
        /// </summary>
        private bool IsConnected
        {
            get
            {
                lock (this._lock)
                {
                    return this._status != InterfaceConnectionStatus.Disconnected;
                }
            }
        }

        /// <summary>
        /// Makes a new unique id of 8 bytes as hexadecimal text.
        /// </summary>
        private static string NewUniqueId(Random random)
        {
            var bytes = new byte[8];
            random.NextBytes(bytes);
            return BitConverter.ToString(bytes).Replace("-", string.Empty);
        }
    }
}
