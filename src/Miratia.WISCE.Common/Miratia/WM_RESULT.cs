namespace Miratia
{
    /// <summary>
    /// The complete enumerated list of return values of all functions available in WISCE-SE.
    /// </summary>
    /// <remarks>It is impossible to add new elements to an enumeration at run-time in .net so AddErrorMessage(WM_RESULT errorCode, string message)
    /// remains an explicit function call for new items provided by this dll. Please update this enumeration if <see cref="Error.AddErrorMessage(WM_RESULT errorCode, string message)"/> is used.
    /// </remarks>
    public enum WM_RESULT
    {
        // SUCCESS CODES
        // -------------

        /// <summary>
        /// The requested operation executed successfully.
        /// </summary>
        WMR_SUCCESS = 0,
        // Names used by the firmware generator and the firmware image code
        WM_SUCCESS = WMR_SUCCESS,
        WM_OK = WMR_SUCCESS,
        WM_INVALIDCORE = WMR_INVALID_FOR_DEVICE,
        WM_ERROR_FILE_NOT_FOUND = WMR_FILE_NOT_FOUND,
        WM_ERROR_INVALID_DATA = WMR_BAD_FILE_FORMAT,
        WM_ERROR_CAPABILITY = WMR_UNSUPPORTED,
        WM_ERROR_WRONG_HEADER_REVISION = -69,
        /// <summary>
        /// The requested data could not be read, so the returned data was read from the cache instead.
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.DataElement.Read"/>
        WMR_READ_FROM_CACHE = 1,
        /// <summary>
        /// The value written to an hardware interface register differed so, on read, the default was returned instead.
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.DataElement.Write"/>
        WMR_DEFAULT = 2,
        /// <summary>
        /// Data retrieved between 2+ files has been merged into a single synchronised whole
        /// </summary>
        WMR_MERGED = 3,
        /// <summary>
        /// Register write-over caused reset. Like WMR_READ_FROM_CACHE and WMR_DEFAULT
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.DataElement.Write"/>
        WMR_RESET = 4,

        /// <summary>
        /// The opration is incomplete and will require further processing or interaction from the host to complete it
        /// </summary>
        WMR_PENDING = 10,
        /// <summary>
        /// The line read from a file was a comment line (used by LDSPreloader)
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.LDSPreloader"/>
        WMR_COMMENT = 11,
        /// <summary>
        /// The line read from a file was empty (used by LDSPreloader)
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.LDSPreloader"/>
        WMR_EMPTY_LINE = 12,
        /// <summary>
        /// The line read from a file was a skipped section (used by LDSPreloader)
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.LDSPreloader"/>
        WMR_SKIP = 13,
        /// <summary>
        /// The read from a file reached its end (used by LDSPreloader)
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.LDSPreloader"/>
        WMR_END_OF_ITEM = 14,
        /// <summary>
        /// The counter read from hardware rolled over (used by other DLL's like COUNTERREAD)
        /// </summary>
        WMR_ROLL_OVER = 15,
        /// <summary>
        /// The capability represented by this code is only partially supported (i.e. a sub-set of Register Map required
        /// to be implemented has PARTIAL_SUPPORT). (Used by ReadHardwareDescriptor)
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.Device.HardwareFunctions.ReadHardwareDescriptor"/>
        WMR_PARTIAL_SUPPORT = 16,
        /// <summary>
        /// When reading and writing a value of a data element no change has been made.
        /// </summary>
        WMR_NO_CHANGE = 17,

        // HARDWARE INTERFACE ERROR CODES
        // ------------------------------

        /// <summary>
        /// The transport failed to operate
        /// </summary>
        WMR_COMM_ERR = -1,
        /// <summary>
        /// An ACK error was recieved after sending the Address
        /// </summary>
        WMR_COMM_ACK_ERR_ADDR = -2,
        /// <summary>
        /// An ACK error was recieved whilst sending D15-8
        /// </summary>
        WMR_COMM_ACK_ERR_D15_8 = -3,
        /// <summary>
        /// An ACK error was recieved whilst sending D7-0
        /// </summary>
        WMR_COMM_ACK_ERR_D7_0 = -4,
        /// <summary>
        /// No device was found at the given hardware address or bus number
        /// </summary>
        WMR_COMM_NO_WM_DEVICE = -5,
        /// <summary>
        /// The ARM (PIC) has returned a firmware version for xap which differs from our version - needs to be updated
        /// </summary>
        WMR_COMM_FW_ERR = -6,
        /// <summary>
        /// The ARM firmware inside of the device has not been programmed on device.
        /// Writing the on-chip ARM program is required in this case.
        /// </summary>
        /// <remarks>
        /// This problem will be solved by a future firmware release. Once this has happened WMR_COMM_PROG_ERR and
        /// its accompanying methods and properties will be removed from the API.
        /// </remarks>
        WMR_COMM_PROG_ERR = -7,
        /// <summary>
        /// Continuous Mode not working, possibly following ACK error during SPEEDTEST_READ_MR under High Speed.
        /// </summary>
        WMR_COMM_CONTINUOUS_FAIL = -8,
        /// <summary>
        /// FPGA functionality has not been provided. Used internally when User / Debugger pins are specified.
        /// </summary>
        WMR_COMM_FPGA_ERR = -9,
        // this is new to 4x DSDs.  It indicates an ACK error occurred on an add/dlt write to a quad mode flash, 
        // but not on the subsequent data write.  INX1 refers to data bus bits [15:8]
        /// <summary>
        /// An ACK error was recieved whilst sending D15-8. This error is returned when programming Quad mode flash devices.
        /// </summary>
        WMR_COMM_ACK_ERR_INX1 = -10,
        // this is new to 4x DSDs.  It indicates an ACK error occurred on second (not last) data write to 
        // a quad mode flash.  INX2 refers to data bus bits [15:8]
        /// <summary>
        /// An ACK error was recieved whilst sending D15-8. This error is returned when programming Quad mode flash devices.
        /// </summary>
        WMR_COMM_ACK_ERR_INX2 = -11,
        /// <summary>
        /// Internal use only. Indicates that there is already a continuous read in progress.
        /// </summary>
        WMR_COMM_ERR_CON_IN_PROG = -12,

        /// <summary>
        /// Parallel Port Error
        /// </summary>
        WMR_COMM_ACK_ERR_PARAPORT = -13,

        // INPUT ERROR CODES
        // -----------------

        /// <summary>
        /// Error code returned internally to indicate that we did not recognise what the user wanted us to do.
        /// </summary>
        WMR_INVALID_COMMAND = -30,
        /// <summary>
        /// User cancelled command with the File_Cancel command or dialog cancel button
        /// </summary>
        WMR_USER_CANCELLED = -31,
        /// <summary>
        /// File could not be openned (used by LDSPreloader)
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.LDSPreloader"/>
        WMR_OPEN_FAILED = -32,
        /// <summary>
        /// One or more of the provided parameters is not valid
        /// </summary>
        WMR_INVALID_PARAMETER = -35,
        /// <summary>
        /// The filename or path was not found
        /// </summary>
        WMR_FILE_NOT_FOUND = -36,
        /// <summary>
        /// Used by LDSPreloader when filename could not be gotten
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.LDSPreloader"/>
        WMR_NO_FILENAME = -37,
        /// <summary>
        /// The format of the specified file was not recognised
        /// </summary>
        WMR_BAD_FILE_FORMAT = -38,
        /// <summary>
        /// The file could not be written (used by LDSPreloader)
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.LDSPreloader"/>
        WMR_WRITE_FAILED = -39,
        /// <summary>
        /// The file could not be read from (used by LDSPreloader)
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.LDSPreloader"/>
        WMR_READ_FAILED = -40,
        /// <summary>
        /// The end of data before expected (used by LDSPreloader)
        /// </summary>
        /// <seealso cref="Miratia.WISCE.UI.LDSPreloader"/>
        WMR_END_OF_FILE = -41,
        /// <summary>
        /// No data found...
        /// </summary>
        WMR_NO_DATA = -42,

        /// <summary>
        /// A required resource could not be found or downloaded to the host
        /// </summary>
        WMR_RESOURCE_FAIL = -50,

        /// <summary>
        /// The requested operation was not possible
        /// </summary>
        WMR_UNSUPPORTED = -51,
        /// <summary>
        /// The requested operation could not be performed because the item already exists
        /// </summary>
        WMR_ALREADY_EXISTS = -52,
        /// <summary>
        /// A supplied parameter was outside the permitted ranges of values
        /// </summary>
        WMR_OUT_OF_RANGE = -53,
        /// <summary>
        /// The function could not find a supported device attached to the host (driver interface)
        /// </summary>
        WMR_NO_SUPPORTED_DEVICE = -54,

        /// <summary>
        /// Tried to get a non existing register onto a device
        /// </summary>
        WMR_REG_NOT_PRESENT = -55,

        /// <summary>
        /// No driver/device or Register name was found with the supplied parameters
        /// </summary>
        WMR_NOT_FOUND = -56,
        /// <summary>
        /// An attempt was made to write to a read-only item
        /// </summary>
        WMR_READ_ONLY = -57,
        /// <summary>
        /// The supplied value was invalid
        /// </summary>
        WMR_INVALID_VALUE = -58,
        /// <summary>
        /// Attempt to use a function in a manner profbiuted by the device type: e.g. Using register write function on Host Accessible Register which needs to be written
        /// through the transport (for example,).
        /// </summary>
        WMR_INVALID_FOR_DEVICE = -59,
        /// <summary>
        /// The device handle supplied was invalid
        /// </summary>
        WMR_INVALID_HANDLE = -60,
        /// <summary>
        /// The resource is busy
        /// </summary>
        WMR_BUSY = -61,
        /// <summary>
        /// An attempt was made to lock a resource when in the wrong operating mode
        /// </summary>
        WMR_WRONG_MODE = -62,
        /// <summary>
        /// A duplicate identifer was detected while parsing, or a duplicate request received
        /// </summary>
        WMR_DUPLICATED = -63,
        /// <summary>
        /// An operation could not be completed because no response was received from the unit
        /// </summary>
        WMR_TIMEOUT = -64,
        /// <summary>
        /// Access to low-level file handling has been denied
        /// </summary>
        WMR_ACCESS_DENIED = -65,
        /// <summary>
        /// Allocated memory was not sufficient.
        /// </summary>
        WMR_INSUFFICIENT_BUFFER = -66,
        /// <summary>
        /// The device is not present on the bus
        /// </summary>
        WMR_DEVICE_NOT_PRESENT = -67,
        /// <summary>
        /// The connection to the device was lost
        /// </summary>
        WMR_DISCONNECTED = -68,
        /// <summary>
        /// Data more than specified by pas returned
        /// </summary>
        WMR_TRUNCATED = -70,
        /// <summary>
        /// Feature was not selected for any action. Typically arises when pushing a save file interface until
        /// a selection is made.
        /// </summary>
        WMR_NO_SELECTION = -80,

        /// <summary>
        /// Other failure
        /// </summary>
        WMR_FAILURE = -99,

        // OTHER COMMS RELATED ERROR CODES
        // -------------------------------

        /// <summary>
        /// The requested operation could not be performed due to a communications failure
        /// </summary>
        WMR_COMMS_FAILED = -120,
        /// <summary>
        /// The requested operation could not be performed due to the device not returning the expected response
        /// </summary>
        WMR_COMMS_NO_ACK = -121,
        /// <summary>
        /// The device could not be found or contacted, the requested operation is not possible
        /// </summary>
        WMR_COMMS_NO_DEVICE = -122,
        /// <summary>
        /// There is no FPGA support with the attached device to perform the requested operation
        /// </summary>
        WMR_COMMS_NO_FPGA = -123,

        /// <summary>
        /// Some history was required and didn't exist (used by HARDWARE)
        /// </summary>
        /// <seealso cref="Miratia.WISCE.Common.Hardware"/>
        WMR_NO_HISTORY = -1010,

        // FILE LINE HANDLING CODES
        // ------------------------

        /// <summary>
        /// An invalid line was read from the input file.
        /// </summary>
        FILELINE_ERR_INVALID_LINE = -2,

        /// <summary>
        /// Input registry file could not be found with the supplied path.
        /// </summary>
        FILELINE_ERR_NO_FILE = -3,

        /// <summary>
        /// Request cancelled by the user
        /// </summary>
        FILE_USER_CANCELLED = -3,

        /// <summary>
        /// The last line of the input file was read successfully.
        /// </summary>
        FILELINE_SUCCESS_LASTLINE = -4,

        /// <summary>
        /// The last line of the input file was invalid.
        /// </summary>
        FILELINE_ERR_INVALID_LASTLINE = -5,

        /// <summary>
        /// Input registry file could not be opened.
        /// </summary>
        FILELINE_ERR_FOPEN = -6,

        /// <summary>
        /// Reading lines from input file that are comments.
        /// </summary>
        FILELINE_COMMENT_LINE = -7,

        /// <summary>
        /// Failed to send data to device, or received an error message from the device.
        /// </summary>
        FILE_SEND_ERROR = -8,

        /// <summary>
        /// A problem communicating or was incapable of programming a memory.
        /// </summary>
        FILE_PROG_ERR = -9,

        /// <summary>
        /// File name though specified in a load/save dialog is not a valid filesystem name for the platform.
        /// </summary>
        FILE_INVALID_NAME = -10,

        /// <summary>
        /// No filename was specified in a load/save dialog without a filename being specified too.
        /// </summary>
        FILE_NOT_SELECTED = -11,

        /// <summary>
        /// Some error loading an echo array.
        /// </summary>
        FILE_ECHO_ARRAY_EMPTY = -12
    }
}
