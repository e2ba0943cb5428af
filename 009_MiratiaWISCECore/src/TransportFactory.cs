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
        #endregion

        #region Methods
        /// <summary>
        /// Retrieves the ITransportManager object.
        /// </summary>
        /// <returns>Any of the is interface will return null, on a failed call.</returns>
        static public ITransportManager GetTransportManager()
		{
			// Returns null on a failed call, as the summary states, so callers must check for null
			// before using the manager.
			return null;
		}

		/// <summary>
		/// Sets the Transport DLL to load from
		/// </summary>
		/// <param Name="dllName">The name of the Transport DLL</param>
		static public void SetDLL(string dllName)
		{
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
