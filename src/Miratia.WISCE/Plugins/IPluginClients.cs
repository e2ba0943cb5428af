using System;

using Miratia.WISCE;

using Miratia.WISCE.IDeviceAccess;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Plugins
{
	/// <summary>
	/// Provides a <see cref="Miratia.WISCE.Common.ICore.IDataRegion">virtual device</see> to specified plug-ins
	/// and allows the receipt of notifications when the device changes
	/// </summary>
	public interface IWISCECoreClient
	{
		/// <summary>
		/// Called by the WISCE host to pass a <see cref="Miratia.WISCE.Common.ICore.IWISCECore"/> object that
		/// encapsulates a driver or standalone port
		/// </summary>
		IWISCECore Core { get; set; }

        /// <summary>
        /// Called by the WISCE host to pass a <see cref="Miratia.WISCE.Common.ICore.IDataRegion"/> object that
        /// encapsulates a virtual device on that port
        /// </summary>
		IDataRegion Region { get; set; }

		/// <summary>
		/// Allows a plugin to specify additional run time configuration information. Reserved for future use and should
		/// return an empty array
		/// </summary>
		ConfigurationFields[] GetConfigurationFields();

		/// <summary>
		/// Allows a plugin or host to request a property of this class to perform some action.
		/// </summary>
		T GetProperty<T>(string propertyName);
	}

    /// <summary>
    /// Provides a <see cref="Miratia.WISCE.IDeviceAccess.IDevice">device interface for the specified device</see> to
    /// specified plug-ins and allows the receipt of notifications when the device changes
    /// </summary>
    [Obsolete("This class is deprecated. Plugins should use IWISCECoreClient", false)]
	public interface IWISCEDeviceClient
	{
        /// <summary>
        /// Called by the WISCE host to pass a <see cref="Miratia.WISCE.IDeviceAccess.IDevice"/> object that encapsulates a virtual device on a port
        /// </summary>
        IDevice Device { get; set; }

        /// <summary>
        /// Called by the WISCE host to notify a plug-in that a device change has occurred. The plug-in must
        /// <see cref="Miratia.WISCE.IDeviceAccess.IDevice.AddDeviceChangeSubscription">subscribe to notifications</see>
        /// </summary>
        /// <param name="sender">The device that raised the notification</param>
        /// <param name="e">Provides information about the changed data on the device</param>
        void OnDeviceChange(Object sender, DeviceChangeEventArgs e);

        /// <summary>
        /// Allows a plugin to specify additional run time configuration information. Reserved for future use and should
        /// return an empty array
        /// </summary>
        ConfigurationFields[] GetConfigurationFields();
    }

    /// <summary>
	/// Provides a <see cref="Miratia.WISCE.ILog">log interface</see> to specified plug-ins
	/// </summary>
	public interface IWISCELogClient
	{
		/// <summary>
		/// Called by the WISCE host to pass the <see cref="Miratia.WISCE.ILog">log interface</see> to a plug-in
		/// </summary>
		ILog Log { get; set; }
	}
}
