using System;
namespace Miratia.WISCE
{
    /// <summary>
    /// Flags values representing different debug log file options. Can be combined - see Logging.SetDebugLogFile.
    /// </summary>
    [Flags()]
    public enum DebugLogFlags
    {
        /// <summary>
        /// No option specified.
        /// </summary>
        None = 0,
        /// <summary>
        /// Notifications sent from the DLL.
        /// </summary>
        Notifications = 1,
        /// <summary>
        /// Library access e.g. calls to TakeOwnership, CloseOwnership, LibraryInitializeDeviceGroup and LibraryUnInitialize.
        /// </summary>
        LibraryAccess = 2,
        /// <summary>
        /// File handling operations e.g. OpenFile, ReadFile, CloseFile.
        /// </summary>
        FileHandling = 4,
        /// <summary>
        /// Calls affecting the hardware register map e.g. TestRegisterRead, TestRegisterWrite, ReadAll.
        /// </summary>
        RegisterMap = 8,
        /// <summary>
        /// Detailed debugging information for internal error investigation.
        /// </summary>
        Debug = -1
    }
}
