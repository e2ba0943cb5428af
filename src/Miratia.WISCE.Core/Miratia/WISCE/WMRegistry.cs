using System.ComponentModel;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace Miratia.WISCE
{
	/// <summary>
	/// A Registry class to store information used by the software between sessions
	/// </summary>
	[LicenseProvider(typeof(LicenceProvider))]
    public class WMRegistry
    {
        #region Properties and Variables

        /// <summary>
        /// The Registry reference in HKEY_CURRENT_USER where all WM settings are
        /// stored.
        /// </summary>
        public static string MiratiaRegKey { get; }

        /// <summary>
        /// The Registry hive within the <see cref="Miratia.WISCE.WMRegistry.MiratiaRegKey" />
        /// where all the WISCEWM
        /// specific settings are stored.
        /// </summary>
        public static string WisceRegKey { get; }
        #endregion

        #region Methods        
        /// <summary>
        /// Method to retrieve the information saved by SaveState()
        /// </summary>
        /// <param Name="transportType">A WM_TRANSPORT_TYPE that represents the connection type, initially the user was using to connect to the EVB</param>
        /// <param Name="controlInterface">A CONTROL_INTERFACE that represents the control interface that was loaded between sessions</param>
        /// <param Name="reportedID">A uint that represents the register that the device reported its chip version in.  Initially 0 for i2c parts, and OxC01 for SPI parts</param>
        /// <param Name="deviceAddress">An int that represents the device address used by the device.</param>
        public static void LoadState(ref WM_TRANSPORT_TYPE transportType, ref CONTROL_INTERFACE controlInterface, ref uint reportedID, ref int deviceAddress)
        {
        }

        /// <summary>
        /// Saves information between sessions in the Registry
        /// </summary>
        /// <param Name="transportType">The WM_TRANSPORT_TYPE the user is using to connect to the EVB</param>
        /// <param Name="controlInterface">The CONTROL_INTERFACE that represents the control interface used to communicate with the device</param>
        /// <param Name="reportedID">The uint the device reported back as its ID</param>
        /// <param Name="deviceAddress">The int representing the device address used by the part</param>
        public static void SaveState(WM_TRANSPORT_TYPE transportType, CONTROL_INTERFACE controlInterface, uint reportedID, int deviceAddress)
        {
        }

        /// <summary>
        /// Save System Files to user directory in XML
        /// </summary>
        /// <param Name="systemsFiles">The System string path to be saved.</param>
		public static void SaveSystemFiles(string systemsFiles)
		{
		}

		/// <summary>
		/// Load System Files from user directory in XML
		/// </summary>
		/// <returns>XMl System path from installation.</returns>
		public static string LoadSystemFiles()
		{
			// Returns an empty string, so callers must treat "" as "no system files path stored".
			string systemFiles="";
			return systemFiles;
		}

		/// <summary>
		/// Save WISCE Bridge settings. </summary>
		/// <param Name="assWisceBridgeSettingsStrings"> The strings to save for the Client and Server configs 
		///  separated by the pipe operator |
		///  e.g.-
		///  client|server
		/// </param>
		public static void SaveWISCEBridgeConnectionSettings(string assWisceBridgeSettingsStrings)
		{
		}

		/// <summary>
		/// load existing WISCE Bridge settings. </summary>
		/// The strings are separated by the pipe operator |
		/// e.g. - <returns> A string containing the Client and Server config settings 
		///  client|server
		/// </returns>
		public static string LoadWISCEBridgeConnectionSettings()
		{
			// The stored form is the client settings and the server settings joined by "|" as
			// "client|server". Callers that split on "|" get an empty result from this empty
			// return.
			return "";
		}

		/// <summary>
		/// Getter for the installation directory of this version of WISCE
		/// </summary>
		public static string InstallationDirectory()
		{
			// An empty result means no installation directory is known, and callers that combine
			// it with a path get a relative path.
			return "";
		}

		/// <summary>
		/// Get the internal system key
		/// </summary>
		public static string InternalKeyValue()
		{
			// Returns an empty string, so nothing may rely on a particular key value from this
			// method.
			return "";
		}

        static WMRegistry()
        {
            // Licence check on first use. A failure here blocks both loading and saving of
            // settings between sessions.
            LicenseManager.Validate(typeof(WMRegistry));
        }
	    #endregion
    }
}
