using System.ComponentModel;
using Miratia.WISCE;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.Transports;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// The Transport Factory class determines which Transport Class to load to control 
    /// communications with the EVB
    /// </summary>
    [LicenseProvider(typeof(LicenceProvider))]
    public class TransportFactory
    {
        #region Variables
        /// <summary>
        /// string to identify the Transport DLL
        /// </summary>
        static private string TransportDLLName = "Miratia.WISCE.Transports.dll";
        /// <summary>
        /// bool representing whether a new Transport DLL is being loaded
        /// </summary>
        static private bool NewDLL = true;
        static private ITransportManager TransportManager;
        #endregion

        #region Methods
        /// <summary>
        /// Retrieves the ITransportManager object.
        /// </summary>
        /// <returns>Any of the is interface will return null, on a failed call.</returns>
        static public ITransportManager GetTransportManager()
		{
			// The native transport DLL is not part of this build: the simulated transport stands in
			// for it, over the device files in the device folder.
			if (NewDLL || TransportManager == null)
			{
				TransportManager = new Miratia.WISCE.Stubs.Device.SimulatedTransportManager(() => Devices.WMDeviceLibrary.DeviceFolder);
				NewDLL = false;
			}
			return TransportManager;
		}

		/// <summary>
		/// Sets the Transport DLL to load from
		/// </summary>
		/// <param Name="dllName">The name of the Transport DLL</param>
		static public void SetDLL(string dllName)
		{
			TransportDLLName = dllName;
			NewDLL = true;
		}

		/// <summary>
		/// Creates a transport for the parameters; throws when no such transport can be made.
		/// </summary>
		static public ITransport ConstructTransport(CommunicationParameters parameters)
		{
			return GetTransportManager().CreateTransport(parameters);
		}

		static public ITransport ConstructWISCEBridgeTransport(WISCEBridgeParameters parameters)
		{
			return GetTransportManager().CreateTransport(parameters);
		}

        static TransportFactory()
        {
            // Licence check on first use. A failure blocks access to any transport, and so to the
            // board.
            LicenseManager.Validate(typeof(TransportFactory));
        }
        #endregion
    }
}
