using System.Collections.Generic;
using System.IO;
using System.Management;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// The LicenseProvider attribute names the provider that LicenseManager.Validate consults in
    /// the static constructor.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(Miratia.WISCE.Licence.WMLicenceProvider))]
    public class UserPreferences : IUserPreferences
    {
        private WMSettings settings;
        private bool loadUserSettings;
        private DisplayFormat _RegisterFormat;
        private DisplayFormat _ValueFormat;
        private bool _WriteImmediately;
        private int _HistoryLines;
        private double _ChartFreqMin;
        private double _ChartFreqMax;
        private bool _ShowDiagramGrid;
        private bool _AutoRefresh;
        private bool _AutoDetectDevices;
        private Miratia.WISCE.Common.NameAlignment _FieldNameAlignment;
        private Miratia.WISCE.Common.RowHeightSize _RowHeight;
        private bool _FUSBSPIBaudTypeIsCustom;
        private bool _AardvarkSPIBaudTypeIsCustom;
        private bool _FUSBI2CBaudTypeIsCustom;
        private bool _AardvarkI2CBaudTypeIsCustom;
        private bool _AardvarkTargetPower;

        private static string SettingKeyRoot = "Preferences";
        private static string SettingKeyCurrentFolders = "CurrentFolders";
        private static string SettingKeyFolderLocations = "FolderLocations";
        private static string SettingKeySuppressedMessages = "SuppressedMessages";
        private static string ErrorBadUserSetting = "UserPreferences: Bad user setting format '{0}' for '{1}'. Using default setting!\n{2}";
        private static string SubDirDevices = "Devices\\";
        private static string SubDirPlugins = "Plugins\\";
        private static string SubDirFirmware = "Firmware\\";
        private static string SubDirAlgorithms = "Algorithms\\";
        private static string SubDirProfiles = "Profiles\\";
        private static string SubDirSystems = "Systems\\";
        private static string SubDirResponse = "Response\\";

        private static int stringsBufferLength = 16384;
        private static double defaultChartFreqMin = 100.0;
        private static double defaultChartFreqMax = 20000.0;

        private static bool allowWriteImmediately = true;


        #region Constructor

        static UserPreferences()
        {
            // A static constructor runs once per AppDomain, before the first instance or static
            // member is used; if Validate throws, the type fails to initialize and every later use
            // throws TypeInitializationException.
            System.ComponentModel.LicenseManager.Validate(typeof(UserPreferences));
        }


        /// <summary>
        /// The loadUserSettings argument is ignored here and the instance fields stay at their CLR
        /// defaults, so every value comes from the fixed returns in the accessors.
        /// </summary>
        public UserPreferences(bool loadUserSettings)
        {
        }

        #endregion


        #region Generic Properties

        public uint ArrayDisplayThreshold { get; set; } = UserPreferencesDefines.DefaultArrayDisplayThreshold;

        /// <summary>
        /// Setters throughout this class discard their value, so a write is never seen by a later
        /// read.
        /// </summary>
        public DisplayFormat RegisterFormat
        {
            get
            {
                return default(DisplayFormat);
            }
            set
            {
            }
        }


        public DisplayFormat ValueFormat
        {
            get
            {
                return default(DisplayFormat);
            }
            set
            {
            }
        }


        /// <summary>
        /// Always true whatever was set, so callers that branch on this take the write-immediately
        /// path.
        /// </summary>
        public virtual bool WriteImmediately
        {
            get
            {
                return true;
            }
            set
            {
            }
        }


        /// <summary>
        /// Returns 0 rather than a line count, so a caller sizing a history buffer from this gets
        /// an empty one.
        /// </summary>
        public int HistoryLines
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }


        /// <summary>
        /// Both frequency bounds return 0, so the range is empty; the 100.0 and 20000.0 default
        /// fields are not used here.
        /// </summary>
        public double ChartFrequencyMin
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }


        public double ChartFrequencyMax
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }


        public bool ShowDiagramGrid
        {
            get
            {
                return true;
            }
            set
            {
            }
        }


        public virtual bool AutoRefresh
        {
            get
            {
                return true;
            }
            set
            {
            }
        }


        public virtual bool AutoDetectDevices
        {
            get
            {
                return true;
            }
            set
            {
            }
        }


        public NameAlignment FieldNameAlignment
        {
            get
            {
                return default(NameAlignment);
            }
            set
            {
            }
        }


        public RowHeightSize RowHeight
        {
            get
            {
                return default(RowHeightSize);
            }
            set
            {
            }
        }


        /// <summary>
        /// Every baud accessor returns 0, so a caller that divides by a baud rate or uses it as a
        /// clock must handle zero.
        /// </summary>
        public virtual double FUSBSPIBaud
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }


        public virtual double AardvarkSPIBaud
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }


        public virtual double FUSBI2CBaud
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }


        public virtual double AardvarkI2CBaud
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }


        public virtual bool AardvarkTargetPower
        {
            get
            {
                return true;
            }
            set
            {
            }
        }


        public virtual bool AardvarkPullupResistors
        {
            get
            {
                return true;
            }
            set
            {
            }
        }


        /// <summary>
        /// Always 0u, meaning no close delay is supplied.
        /// </summary>
        public virtual uint XMOSPortCloseTime
        {
            get
            {
                return 0u;
            }
            set
            {
            }
        }


        public virtual bool MergeCommands
        {
            get
            {
                return true;
            }
            set
            {
            }
        }


        public virtual bool UseUSBTransport
        {
            get
            {
                return true;
            }
            set
            {
            }
        }


        public virtual bool UseFUSBTransport
        {
            get
            {
                return true;
            }
            set
            {
            }
        }


        public virtual bool UseAardvarkTransport
        {
            get
            {
                return true;
            }
            set
            {
            }
        }


        public virtual bool UseDriverTransport
        {
            get
            {
                return true;
            }
            set
            {
            }
        }


        /// <summary>
        /// Getter only, so the interface needs no setter for this transport.
        /// </summary>
        public bool UsePromiraTransport
        {
            get
            {
                return true;
            }
        }

        #endregion


        #region File Directory Handling

        /// <summary>
        /// Every folder query returns null and every folder write is discarded, so callers
        /// combining these with paths must handle null.
        /// </summary>
        public virtual string GetRootFolder()
        {
            return null;
        }


        public virtual string GetStandardFolder(FolderType type)
        {
            return null;
        }


        public virtual string GetCurrentFolder(FolderType type)
        {
            return null;
        }


        public virtual void SetCurrentFolder(FolderType type, string currentDirectory)
        {
        }


        public virtual string[] GetStandardFolders(FolderType type)
        {
            return null;
        }


        /// <summary>
        /// Returns default(WM_RESULT), the enum's zero value, not a result computed from the
        /// directory argument.
        /// </summary>
        public virtual WM_RESULT AddFolderLocation(FolderType type, string directory)
        {
            return default(WM_RESULT);
        }


        public virtual void RestoreDefaultFilePaths()
        {
        }


        /// <summary>
        /// Static, so it needs no instance; it returns null for any type and base directory.
        /// </summary>
        public static string MakeFolderSubDir(FolderType type, string baseDirectory)
        {
            return null;
        }


        public void PublishTransportPreferenceChange(string userPreferenceKey)
        {
        }

        #endregion


        #region Message Display Handling

        public void SuppressMessage(string key, List<string> suppressedContents)
        {
        }


        public void SuppressMessage(string key)
        {
        }


        /// <summary>
        /// Both overloads always report suppressed, so any message checked through them is never
        /// shown.
        /// </summary>
        public bool IsMessageSuppressed(string key, string content)
        {
            return true;
        }


        public bool IsMessageSuppressed(string key)
        {
            return true;
        }

        #endregion


        #region Transport Selection Common Functionality

        /// <summary>
        /// Reports every transport type as enabled, matching the Use*Transport properties, which
        /// all return true.
        /// </summary>
        public virtual bool UseTransport(WM_TRANSPORT_TYPE transportType)
        {
            return (true);
        }

        #endregion


        #region Settings Storage

        /// <summary>
        /// Null path; the load, save, read and write helpers below do nothing and never touch a
        /// file.
        /// </summary>
        private string UserSettingsPath
        {
            get
            {
                return null;
            }
        }


        private void LoadSettings()
        {
        }


        private void SaveSettings()
        {
        }


        private string ReadSetting(string section, string key)
        {
            return null;
        }


        private void WriteSetting(string section, string key, string value)
        {
        }

        #endregion
    }


    /// <summary>
    /// Licensed the same way as UserPreferences, so the same provider must accept this type as
    /// well.
    /// </summary>
    [System.ComponentModel.LicenseProvider(typeof(Miratia.WISCE.Licence.WMLicenceProvider))]
    public class TempTransport : Common.ICore.ILegacyTransport
    {
        private unsafe void* session;
        private bool isInternal;

        #region Constructor

        static TempTransport()
        {
            // Runs the licence check once per AppDomain before GetSession or IsInternal can be
            // reached; a failure makes the type unusable for the rest of the process.
            System.ComponentModel.LicenseManager.Validate(typeof(TempTransport));
        }


        public TempTransport()
        {
        }

        #endregion

        /// <summary>
        /// Always a null pointer; callers must not dereference it without checking.
        /// </summary>
        public unsafe virtual void* GetSession
        {
            get
            {
                return (null);
            }
        }

        /// <summary>
        /// Always true; a value given to the setter is discarded.
        /// </summary>
        public virtual bool IsInternal
        {
            get
            {
                return true;
            }
            set
            {
            }
        }
    }
}
