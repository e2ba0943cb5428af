namespace Miratia.WISCE.Common.ICore
{
    /// <summary>
    /// The user preferences with defaults
    /// </summary>
    public class UserPreferencesDefines
    {
        /// <summary>
        /// Constructor: intentionally does nothing
        /// </summary>
        public UserPreferencesDefines()
        {
        }

        /// <summary>
        /// The default write immediately at startup
        /// </summary>
        public static bool DefaultWriteImmediately = true;

        /// <summary>
        /// The default auto refresh at startup
        /// </summary>
        public static bool DefaultAutoRefresh = true;

        /// <summary>
        /// The default auto detect devices at startup
        /// </summary>
        public static bool DefaultAutoDetectDevices = true;

        /// <summary>
        /// The default USB Transport available at startup
        /// </summary>
        public static bool DefaultUseUSBTransport = true;

        /// <summary>
        /// The default FUSB Transport available at startup
        /// </summary>
        public static bool DefaultUseFUSBTransport = true;

        /// <summary>
        /// The default Aardvark Transport available at startup
        /// </summary>
        public static bool DefaultUseAardvarkTransport = true;

        /// <summary>
        /// The default Driver Transport available at startup
        /// </summary>
        public static bool DefaultUseDriverTransport = true;

        /// <summary>
        /// The default FUSB SPI Clock Speed at startup
        /// </summary>
        public static double DefaultFUSBSPIBaud = 10;

        /// <summary>
        /// The default FUSB I2C Clock Speed at startup
        /// </summary>
        public static double DefaultFUSBI2CBaud = 0.2;

        /// <summary>
        /// The default delay until a port of the XMOS device is closed 
        /// (thereby ending exclusive ownership of USB bus).
        /// Unit: [min].
        /// Default: 10min.
        /// </summary>
        public static uint DefaultXMOSPortCloseTime = 10; // control in preferences dialog will be spin button with units of minutes
        public static uint MinimumXMOSPortCloseTime = 0; // this is to indicate that the connection will remain open indefinitely, and exlcusive bus control won't be released.
        public static uint MaximumXMOSPortCloseTime = 5000;

        /// <summary>
        /// The default Aardvark SPI Clock Speed at startup
        /// </summary>
        public static double DefaultAardvarkSPIBaud = 2;

        /// <summary>
        /// The default Aardvark I2C Clock Speed at startup
        /// </summary>
        public static double DefaultAardvarkI2CBaud = 0.2;

        /// <summary>
        /// The default Aardvark target power at startup
        /// </summary>
        public static bool DefaultAardvarkTargetPower = false;

        /// <summary>
        /// The default Aardvark pullup resistors at startup
        /// </summary>
        public static bool DefaultAardvarkPullupResistors = false;

        /// <summary>
        /// The default merge commands setting
        /// </summary>
        public static bool DefaultMergeCommands = false;

        /// <summary>
        /// The default display threshold
        /// </summary>
        public static uint DefaultArrayDisplayThreshold = 50;
    }
}
