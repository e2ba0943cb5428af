// Stand-in for the audio/DSP chip and its USB/I2C/SPI transport (the native Miratia.WISCE.Transports.dll,
// which is not in the tree). A device holds its register map in memory, loaded from the device definition
// file the program loads for that chip: reads give the file's Default values, writes persist, read-only
// registers refuse writes, HWReset restores the defaults. It implements the program's own ITransport,
// ITransportDevice and ITransportManager. It is compiled into the library (it needs those interfaces), not
// into Stubs.csproj.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.DTOs.Fields;

namespace Miratia.WISCE.Stubs.Device
{
    /// <summary>Hands out the simulated transport: one for the Simulated type, one for a WISCE Bridge on this machine.</summary>
    public class SimulatedTransportManager : ITransportManager
    {
        private readonly Func<string> m_deviceFolder;
        private readonly List<ITransport> m_transports = new List<ITransport>();

        /// <param name="deviceFolder">Gives the folder of device files the simulated chips are made from</param>
        public SimulatedTransportManager(Func<string> deviceFolder) { m_deviceFolder = deviceFolder; }

        public ITransport[] LoadedTransports { get { return m_transports.ToArray(); } }
        public ITransport[] ConnectedTransports { get { return m_transports.Where(t => t.IsConnected).ToArray(); } }

        public void FindTransports()
        {
            if (m_transports.Count == 0)
                CreateTransport(WM_TRANSPORT_TYPE.WM_PORT_STANDALONE, CONTROL_INTERFACE.CTRL_UNKNOWN, "");
        }

        public ITransport CreateTransport(WM_TRANSPORT_TYPE transportType, CONTROL_INTERFACE controlInterface, string deviceAddress)
        {
            return CreateTransport(CommunicationParameters.CreateParameters(transportType, controlInterface, deviceAddress, null));
        }

        public ITransport CreateTransport(CommunicationParameters parameters)
        {
            WISCEBridgeParameters bridge = parameters as WISCEBridgeParameters;
            if (parameters.transportType == WM_TRANSPORT_TYPE.WM_PORT_TCPIP && (bridge == null || !IsThisMachine(bridge.Host)))
                throw new InvalidOperationException("No WISCE Bridge at " + (bridge == null ? "" : bridge.Host));
            if (parameters.transportType != WM_TRANSPORT_TYPE.WM_PORT_TCPIP && parameters.transportType != WM_TRANSPORT_TYPE.WM_PORT_STANDALONE)
                throw new InvalidOperationException("No " + TransportUtils.GetName(parameters.transportType) + " hardware");
            ITransport transport = new SimulatedTransport(parameters, m_deviceFolder);
            m_transports.Add(transport);
            return transport;
        }

        internal static bool IsThisMachine(string host)
        {
            IPAddress address;
            return string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase) || string.Equals(host, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase)
                || (IPAddress.TryParse(host, out address) && IPAddress.IsLoopback(address));
        }
    }

    /// <summary>A bus with one simulated chip per device file in the device folder, at the file's first device address.</summary>
    public class SimulatedTransport : ITransport
    {
        private readonly Func<string> m_deviceFolder;
        private List<ITransportDevice> m_devices = new List<ITransportDevice>();
        private bool m_open;

        public SimulatedTransport(CommunicationParameters parameters, Func<string> deviceFolder)
        {
            Parameters = parameters;
            TransportType = parameters.transportType;
            ControlIF = parameters.controlInterface;
            m_deviceFolder = deviceFolder;
            Enabled = true;
        }

        public WM_TRANSPORT_TYPE TransportType { get; set; }
        public string DeviceAddress { get { return Parameters is WISCEBridgeParameters ? ((WISCEBridgeParameters)Parameters).Host : Parameters.deviceAddress.ToString(); } }
        public CONTROL_INTERFACE ControlIF { get; set; }
        public bool IsConnected { get { return m_open; } }
        public bool CanDisconnect { get { return true; } }
        public bool Enabled { get; set; }
        public string Name { get { return TransportUtils.GetName(TransportType); } }
        public CommunicationParameters Parameters { get; set; }
        public ITransportDeviceCollection Devices { get { return new TransportDeviceCollection(m_devices.ToArray()); } }
        public bool CanConnect { get { return !m_open; } }

        public void Connect() { Open(); }
        /// <summary>A WISCE Bridge connects only when its host is this machine.</summary>
        public void Open() { m_open = !(Parameters is WISCEBridgeParameters) || SimulatedTransportManager.IsThisMachine(((WISCEBridgeParameters)Parameters).Host); }
        public void Close() { m_open = false; }

        public T GetUserValue<T>(string key) { return CommunicationParameters.GetUserValue<T>(key); }
        public WM_RESULT UserValueChanged(string userPreferenceKey) { return WM_RESULT.WMR_SUCCESS; }

        public void DetectDevices()
        {
            List<ITransportDevice> known = m_devices;
            m_devices = new List<ITransportDevice>();
            string folder = m_deviceFolder();
            if (!Directory.Exists(folder))
                return;
            foreach (string file in Directory.GetFiles(folder, "*.xml").OrderBy(f => f))
            {
                // a chip already on the bus stays as it is: its registers and its address
                SimulatedDevice chip = known.OfType<SimulatedDevice>().FirstOrDefault(d => d.File == file);
                if (chip != null)
                {
                    m_devices.Add(chip);
                    continue;
                }
                WMDevice definition;
                try { definition = WMDevice.CreateDevice(file); }
                catch (InvalidOperationException) { continue; }
                ControlInterface ci = definition.DeviceInfo == null ? null : definition.DeviceInfo.ControlInterfaces;
                if (ci == null || ci.DeviceAddress == null || ci.DeviceAddress.Count == 0 || CheckDeviceAt(ci.Interface, (int)StringUtils.ParseValue(ci.DeviceAddress[0])) != null)
                    continue;
                m_devices.Add(new SimulatedDevice(this, definition, ci.Interface, (int)StringUtils.ParseValue(ci.DeviceAddress[0])) { File = file });
            }
        }

        public ITransportDevice CheckDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress)
        {
            return m_devices.FirstOrDefault(d => d.ControlInterface == controlInterface && d.DeviceAddress == deviceAddress);
        }

        public ITransportDevice DeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress)
        {
            if (m_devices.Count == 0)
                DetectDevices();
            return CheckDeviceAt(controlInterface, deviceAddress);
        }

        public ITransportDevice MoveDevice(ITransportDevice oldDevice, CONTROL_INTERFACE newInterface, int newAddress)
        {
            SimulatedDevice device = oldDevice as SimulatedDevice;
            if (device == null || CheckDeviceAt(newInterface, newAddress) != null)
                return null;
            device.Move(newInterface, newAddress);
            return device;
        }
    }

    /// <summary>One simulated chip: registers and a word-addressed byte store (DSP memory) in memory.</summary>
    public class SimulatedDevice : ITransportDevice
    {
        private readonly WMDevice m_definition;
        private readonly Dictionary<ulong, ulong> m_registers = new Dictionary<ulong, ulong>();
        private readonly Dictionary<ulong, byte> m_memory = new Dictionary<ulong, byte>();

        public SimulatedDevice(ITransport transport, WMDevice definition, CONTROL_INTERFACE controlInterface, int deviceAddress)
        {
            Transport = transport;
            m_definition = definition;
            ControlInterface = controlInterface;
            DeviceAddress = deviceAddress;
            string protocol = definition.DeviceInfo.ControlInterfaces.InterfaceProtocol;
            WM_COMMS_PROTOCOL parsed;
            Protocol = Enum.TryParse(protocol, out parsed) ? parsed : CommsProtocol.GetProtocolFromFileString(controlInterface, protocol);
            ReportedID = definition.ID;
            Parameters = new CommunicationParameters(transport.Parameters) { controlInterface = controlInterface, deviceAddress = deviceAddress, protocol = Protocol };
            HWReset();
        }

        public ITransport Transport { get; private set; }
        public CONTROL_INTERFACE ControlInterface { get; private set; }
        public WM_COMMS_PROTOCOL Protocol { get; set; }
        public int DeviceAddress { get; private set; }
        public uint ReportedID { get; set; }
        public uint SubID { get; set; }
        public uint Vendor { get; set; }
        public CommunicationParameters Parameters { get; private set; }
        /// <summary>The device file the chip was made from</summary>
        internal string File { get; set; }
        /// <summary>The serial flash behind the chip's EEPROM transport: raw streams go to it.</summary>
        public SimulatedSerialFlash Flash { get; } = new SimulatedSerialFlash();

        internal void Move(CONTROL_INTERFACE controlInterface, int deviceAddress)
        {
            ControlInterface = controlInterface;
            DeviceAddress = deviceAddress;
        }

        private static ulong Mask(int bits) { return bits <= 0 || bits >= 64 ? ulong.MaxValue : (1UL << bits) - 1; }

        public WM_RESULT WriteRegister(ulong address, ulong value) { return WriteRegister(address, value, Protocol, DeviceAddress); }

        public WM_RESULT WriteRegister(ulong address, ulong value, WM_COMMS_PROTOCOL protocol, int deviceAddress)
        {
            address &= Mask(CommsProtocol.IndexBits(protocol));
            Register register;
            if (m_definition.Registers.TryGetValue((uint)address, out register) && !register.IsWritable)
                return WM_RESULT.WMR_READ_ONLY;
            m_registers[address] = value & Mask(CommsProtocol.NumberBits(protocol));
            return WM_RESULT.WMR_SUCCESS;
        }

        public WM_RESULT ReadRegister(ulong address, ref ulong value) { return ReadRegister(address, ref value, Protocol, DeviceAddress); }

        public WM_RESULT ReadRegister(ulong address, ref ulong value, WM_COMMS_PROTOCOL protocol, int deviceAddress)
        {
            ulong stored;
            m_registers.TryGetValue(address & Mask(CommsProtocol.IndexBits(protocol)), out stored);
            value = stored & Mask(CommsProtocol.NumberBits(protocol));
            return WM_RESULT.WMR_SUCCESS;
        }

        private ulong WordBytes(WM_COMMS_PROTOCOL protocol) { return (ulong)Math.Max(1, CommsProtocol.NumberBits(protocol) / 8); }

        public WM_RESULT BlockWrite(ulong startAddress, byte[] data, uint dataLength) { return BlockWrite(startAddress, data, dataLength, Protocol, DeviceAddress); }

        public WM_RESULT BlockWrite(ulong startAddress, byte[] data, uint dataLength, WM_COMMS_PROTOCOL protocol, int deviceAddress)
        {
            ulong start = startAddress * WordBytes(protocol);
            for (uint i = 0; i < dataLength && i < data.Length; i++)
                m_memory[start + i] = data[i];
            return WM_RESULT.WMR_SUCCESS;
        }

        public WM_RESULT BlockRead(ulong startAddress, byte[] data, uint bufferLength, ref uint bytesRead) { return BlockRead(startAddress, data, bufferLength, ref bytesRead, Protocol, DeviceAddress); }

        public WM_RESULT BlockRead(ulong startAddress, byte[] data, uint bufferLength, ref uint bytesRead, WM_COMMS_PROTOCOL protocol, int deviceAddress)
        {
            ulong start = startAddress * WordBytes(protocol);
            for (bytesRead = 0; bytesRead < bufferLength && bytesRead < data.Length; bytesRead++)
            {
                byte b;
                m_memory.TryGetValue(start + bytesRead, out b);
                data[bytesRead] = b;
            }
            return WM_RESULT.WMR_SUCCESS;
        }

        public WM_RESULT RawStreamRead(CommunicationParameters parameters, WM_COMMS_PROTOCOL protocol, ulong devAddr,
            byte[] txPackedData, ref byte[] rxPackedData, ref uint rxPackedDataExpectedSize, bool calculateBytesToRead)
        {
            return Flash.Transfer(txPackedData, rxPackedData, ref rxPackedDataExpectedSize);
        }

        public WM_RESULT RawStreamWrite(CommunicationParameters parameters, WM_COMMS_PROTOCOL protocol, ulong devAddr, byte[] txPackedData)
        {
            uint none = 0;
            return Flash.Transfer(txPackedData, new byte[0], ref none);
        }

        /// <summary>Power-on state: every register at its Default value from the device file, memory cleared.</summary>
        public WM_RESULT HWReset()
        {
            m_registers.Clear();
            m_memory.Clear();
            foreach (Register register in m_definition.Registers.Values)
                m_registers[register.Address] = register.Default == null ? 0 : register.Default.Mask & Mask(CommsProtocol.NumberBits(Protocol));
            return WM_RESULT.WMR_SUCCESS;
        }

        public WM_RESULT Wake() { return WM_RESULT.WMR_SUCCESS; }
    }
}
