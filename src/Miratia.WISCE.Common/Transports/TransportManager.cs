/*
 * Declares the contracts for the transport layer. A transport manager builds transports, either
 * from a transport type, control interface and address or from a CommunicationParameters object,
 * and exposes the loaded and connected ones. Each transport holds a collection of transport
 * devices, which are looked up by control interface and device address. A device carries the
 * register, block and raw-stream reads and writes, each returning a WM_RESULT, plus hardware reset
 * and wake.
 */
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Common.Transports
{
	public interface ITransportManager
	{
		ITransport[] ConnectedTransports { get; }

		ITransport CreateTransport(WM_TRANSPORT_TYPE transportType, CONTROL_INTERFACE controlInterface, string deviceAddress);
		ITransport CreateTransport(CommunicationParameters parameters);

		ITransport[] LoadedTransports { get; }
		void FindTransports();
	}

	/// <summary>
	/// Each device belongs to one Transport and is keyed by its ControlInterface and DeviceAddress.
	/// </summary>
	public interface ITransportDevice
	{
		ITransport Transport { get; }

		CONTROL_INTERFACE ControlInterface { get; }
		WM_COMMS_PROTOCOL Protocol { get; set; }
		int DeviceAddress { get; }
		uint ReportedID { get; set; }
		uint SubID { get; set; }
		uint Vendor { get; set; }

		CommunicationParameters Parameters { get; }

		WM_RESULT WriteRegister(ulong address, ulong value);
		/// <summary>
		/// This overload takes a protocol and device address per call, alongside the device's own
		/// Protocol and DeviceAddress properties.
		/// </summary>
		WM_RESULT WriteRegister(ulong address, ulong value, WM_COMMS_PROTOCOL protocol, int deviceAddress);
		WM_RESULT ReadRegister(ulong address, ref ulong value);
		WM_RESULT ReadRegister(ulong address, ref ulong value, WM_COMMS_PROTOCOL protocol, int deviceAddress);
		WM_RESULT BlockWrite(ulong startAddress, byte[] data, uint dataLength);
		WM_RESULT BlockWrite(ulong startAddress, byte[] data, uint dataLength, WM_COMMS_PROTOCOL protocol, int deviceAddress);
		/// <summary>
		/// Because bytesRead is a ref parameter, the call can report back how many bytes it read
		/// into data.
		/// </summary>
		WM_RESULT BlockRead(ulong startAddress, byte[] data, uint bufferLength, ref uint bytesRead);
		WM_RESULT BlockRead(ulong startAddress, byte[] data, uint bufferLength, ref uint bytesRead, WM_COMMS_PROTOCOL protocol, int deviceAddress);
		/// <summary>
		/// rxPackedData and rxPackedDataExpectedSize are ref parameters, so the call may replace
		/// the receive buffer and update its expected size.
		/// </summary>
		WM_RESULT RawStreamRead(CommunicationParameters parameters, WM_COMMS_PROTOCOL protocol, ulong devAddr,
			byte[] txPackedData, ref byte[] rxPackedData, ref uint rxPackedDataExpectedSize, bool calculateBytesToRead);
		WM_RESULT RawStreamWrite(CommunicationParameters parameters, WM_COMMS_PROTOCOL protocol, ulong devAddr, byte[] txPackedData);

		WM_RESULT HWReset();
		WM_RESULT Wake();
	}

	/// <summary>
	/// Collection class for transport devices
	/// </summary>
	public interface ITransportDeviceCollection : System.Collections.IEnumerable
	{
		int Count { get; }
		ITransportDevice this[int index] { get; }
	}

	public interface ITransport
	{
		WM_TRANSPORT_TYPE TransportType { get; set; }
		string DeviceAddress { get; }
		CONTROL_INTERFACE ControlIF { get; set; }
		bool IsConnected { get; }
		bool CanDisconnect { get; }
		bool Enabled { get; set; }
		string Name { get; }
		CommunicationParameters Parameters { get; set; }
		ITransportDeviceCollection Devices { get; }

		/// <summary>
		/// The method is generic, so each caller chooses the type a preference key is read as.
		/// </summary>
		T GetUserValue<T>(string key);
		WM_RESULT UserValueChanged(string userPreferenceKey);

		void DetectDevices();
		ITransportDevice DeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress);
		ITransportDevice CheckDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress);
		ITransportDevice MoveDevice(ITransportDevice oldDevice, CONTROL_INTERFACE newInterface, int newAddress);

		bool CanConnect { get; }
		void Connect();
		void Open();
		void Close();
	}
}
