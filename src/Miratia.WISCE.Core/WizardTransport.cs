using Miratia.WISCE.Common;
using Miratia.WISCE.Common.Transports;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Names shared by the program's transports.
    /// </summary>
    public static class Transport
    {
        public const string WIZARD_PROTOCOL = "Wizard";
    }

    /// <summary>
    /// The transport of the wizard system: it reaches no bus, so it has no devices.
    /// </summary>
    public class WizardTransport : ITransport
    {
        public WM_TRANSPORT_TYPE TransportType { get; set; }
        public string DeviceAddress { get { return string.Empty; } }
        public CONTROL_INTERFACE ControlIF { get; set; }
        public bool IsConnected { get { return true; } }
        public bool CanDisconnect { get { return false; } }
        public bool Enabled { get; set; }
        public string Name { get { return Transport.WIZARD_PROTOCOL; } }
        public CommunicationParameters Parameters { get; set; } = new CommunicationParameters();
        public ITransportDeviceCollection Devices { get { return new TransportDeviceCollection(new ITransportDevice[0]); } }
        public bool CanConnect { get { return false; } }

        public T GetUserValue<T>(string key) { return CommunicationParameters.GetUserValue<T>(key); }
        public WM_RESULT UserValueChanged(string userPreferenceKey) { return WM_RESULT.WMR_SUCCESS; }
        public void DetectDevices() { }
        public ITransportDevice DeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress) { return null; }
        public ITransportDevice CheckDeviceAt(CONTROL_INTERFACE controlInterface, int deviceAddress) { return null; }
        public ITransportDevice MoveDevice(ITransportDevice oldDevice, CONTROL_INTERFACE newInterface, int newAddress) { return null; }
        public void Connect() { }
        public void Open() { }
        public void Close() { }
    }
}
