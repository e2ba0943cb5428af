/*
 * Keeps the user's preferences as text entries in a WMSettings store under the "Preferences"
 * section. The constructor loads the store from the user's settings file, or starts an empty one,
 * before any property can be read. Each typed property getter goes through ReadSetting<T>, which
 * parses the stored text or falls back to a default. Each setter goes through WriteSetting, which
 * stores the invariant-culture text and, when persistence is on, rewrites the whole file. The
 * folder, message-suppression and transport-selection members return fixed values without touching
 * the store, and TempTransport is a separately licensed class whose two properties are also fixed.
 */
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
        /// <summary>
        /// The only store behind the persisted properties; after LoadSettings it is never null, so
        /// getters and setters can use it without checks.
        /// </summary>
        private WMSettings settings;
        /// <summary>
        /// Decides both whether LoadSettings reads the file and whether SaveSettings writes it; it
        /// is set once in the constructor.
        /// </summary>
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

        /// <summary>
        /// Section name for every persisted property; renaming it would leave values already saved
        /// in existing files unread, so every property would fall back to its default.
        /// </summary>
        private static string SettingKeyRoot = "Preferences";
        private static string SettingKeyCurrentFolders = "CurrentFolders";
        private static string SettingKeyFolderLocations = "FolderLocations";
        private static string SettingKeySuppressedMessages = "SuppressedMessages";
        /// <summary>
        /// Placeholders are {0} the offending text, {1} the key and {2} the exception message;
        /// LoadSettings reuses it with the file path as {0} and the section name as {1}.
        /// </summary>
        private static string ErrorBadUserSetting = "UserPreferences: Bad user setting format '{0}' for '{1}'. Using default setting!\n{2}";
        private static string SubDirDevices = "Devices\\";
        private static string SubDirPlugins = "Plugins\\";
        private static string SubDirFirmware = "Firmware\\";
        private static string SubDirAlgorithms = "Algorithms\\";
        private static string SubDirProfiles = "Profiles\\";
        private static string SubDirSystems = "Systems\\";
        private static string SubDirResponse = "Response\\";

        private static int stringsBufferLength = 16384;
        /// <summary>
        /// Defaults for the chart's frequency range, 100 to 20000, used only while the matching key
        /// is unset or unparsable.
        /// </summary>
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
        /// With loadUserSettings, the preferences are read from and saved to the user's settings
        /// file; without it they start at their defaults and are kept in memory only.
        /// </summary>
        public UserPreferences(bool loadUserSettings)
        {
            // Must be assigned before LoadSettings runs, because LoadSettings reads it to decide
            // whether to open the file.
            this.loadUserSettings = loadUserSettings;
            // Leaves settings non-null even when no file exists or the file is malformed, so every
            // property works right after construction.
            this.LoadSettings();
        }

        #endregion


        #region Generic Properties

        /// <summary>
        /// An auto-property outside the settings store, so a value set here is lost when the
        /// instance goes away and each new instance starts at the default again.
        /// </summary>
        public uint ArrayDisplayThreshold { get; set; } = UserPreferencesDefines.DefaultArrayDisplayThreshold;

        public DisplayFormat RegisterFormat
        {
            get
            {
                // default(DisplayFormat) is the enum's zero value; stored text goes through
                // Enum.Parse, which accepts a member name or a numeric string such as "1".
                return this.ReadSetting(SettingKeyRoot, "RegisterFormat", default(DisplayFormat));
            }
            set
            {
                // Every set both updates the store and, when persistence is on, rewrites the whole
                // settings file at once.
                this.WriteSetting(SettingKeyRoot, "RegisterFormat", value);
            }
        }


        public DisplayFormat ValueFormat
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "ValueFormat", default(DisplayFormat));
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "ValueFormat", value);
            }
        }


        public virtual bool WriteImmediately
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "WriteImmediately", UserPreferencesDefines.DefaultWriteImmediately);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "WriteImmediately", value);
            }
        }


        public int HistoryLines
        {
            get
            {
                // An unset key gives 0 lines.
                return this.ReadSetting(SettingKeyRoot, "HistoryLines", 0);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "HistoryLines", value);
            }
        }


        public double ChartFrequencyMin
        {
            get
            {
                // Example: stored text "250.5" parses with the invariant culture to 250.5 on any
                // locale; stored text "abc" throws FormatException, which is logged, and 100.0
                // comes back.
                return this.ReadSetting(SettingKeyRoot, "ChartFrequencyMin", defaultChartFreqMin);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "ChartFrequencyMin", value);
            }
        }


        public double ChartFrequencyMax
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "ChartFrequencyMax", defaultChartFreqMax);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "ChartFrequencyMax", value);
            }
        }


        public bool ShowDiagramGrid
        {
            get
            {
                // The grid is shown by default while the key is unset.
                return this.ReadSetting(SettingKeyRoot, "ShowDiagramGrid", true);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "ShowDiagramGrid", value);
            }
        }


        public virtual bool AutoRefresh
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "AutoRefresh", UserPreferencesDefines.DefaultAutoRefresh);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "AutoRefresh", value);
            }
        }


        public virtual bool AutoDetectDevices
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "AutoDetectDevices", UserPreferencesDefines.DefaultAutoDetectDevices);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "AutoDetectDevices", value);
            }
        }


        public NameAlignment FieldNameAlignment
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "FieldNameAlignment", default(NameAlignment));
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "FieldNameAlignment", value);
            }
        }


        public RowHeightSize RowHeight
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "RowHeight", default(RowHeightSize));
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "RowHeight", value);
            }
        }


        /// <summary>
        /// Baud rates are kept in Hz; the defaults are given in MHz.
        /// </summary>
        public virtual double FUSBSPIBaud
        {
            get
            {
                // Only the default is multiplied by 1000000; a stored value is returned unscaled,
                // so the setter must be given Hz. For example, a default of 1 yields 1000000 until
                // a value is saved.
                return this.ReadSetting(SettingKeyRoot, "FUSBSPIBaud", UserPreferencesDefines.DefaultFUSBSPIBaud * 1000000);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "FUSBSPIBaud", value);
            }
        }


        public virtual double AardvarkSPIBaud
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "AardvarkSPIBaud", UserPreferencesDefines.DefaultAardvarkSPIBaud * 1000000);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "AardvarkSPIBaud", value);
            }
        }


        public virtual double FUSBI2CBaud
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "FUSBI2CBaud", UserPreferencesDefines.DefaultFUSBI2CBaud * 1000000);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "FUSBI2CBaud", value);
            }
        }


        public virtual double AardvarkI2CBaud
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "AardvarkI2CBaud", UserPreferencesDefines.DefaultAardvarkI2CBaud * 1000000);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "AardvarkI2CBaud", value);
            }
        }


        public virtual bool AardvarkTargetPower
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "AardvarkTargetPower", UserPreferencesDefines.DefaultAardvarkTargetPower);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "AardvarkTargetPower", value);
            }
        }


        public virtual bool AardvarkPullupResistors
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "AardvarkPullupResistors", UserPreferencesDefines.DefaultAardvarkPullupResistors);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "AardvarkPullupResistors", value);
            }
        }


        public virtual uint XMOSPortCloseTime
        {
            get
            {
                // Parsed as UInt32, so stored text such as "-1" throws OverflowException, which
                // ReadSetting<T> catches and logs before returning the default.
                return this.ReadSetting(SettingKeyRoot, "XMOSPortCloseTime", UserPreferencesDefines.DefaultXMOSPortCloseTime);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "XMOSPortCloseTime", value);
            }
        }


        public virtual bool MergeCommands
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "MergeCommands", UserPreferencesDefines.DefaultMergeCommands);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "MergeCommands", value);
            }
        }


        public virtual bool UseUSBTransport
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "UseUSBTransport", UserPreferencesDefines.DefaultUseUSBTransport);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "UseUSBTransport", value);
            }
        }


        public virtual bool UseFUSBTransport
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "UseFUSBTransport", UserPreferencesDefines.DefaultUseFUSBTransport);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "UseFUSBTransport", value);
            }
        }


        public virtual bool UseAardvarkTransport
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "UseAardvarkTransport", UserPreferencesDefines.DefaultUseAardvarkTransport);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "UseAardvarkTransport", value);
            }
        }


        public virtual bool UseDriverTransport
        {
            get
            {
                return this.ReadSetting(SettingKeyRoot, "UseDriverTransport", UserPreferencesDefines.DefaultUseDriverTransport);
            }
            set
            {
                this.WriteSetting(SettingKeyRoot, "UseDriverTransport", value);
            }
        }


        /// <summary>
        /// Getter only, so the interface needs no setter for this transport.
        /// </summary>
        public bool UsePromiraTransport
        {
            get
            {
                // Fixed at true, independent of any stored setting.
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


        /// <summary>
        /// The body is empty and the transport setters shown do not call it, so changing a
        /// transport preference sends no notification through here.
        /// </summary>
        public void PublishTransportPreferenceChange(string userPreferenceKey)
        {
        }

        #endregion


        #region Message Display Handling

        /// <summary>
        /// Both SuppressMessage overloads store nothing, so the settings file never gains
        /// suppression entries from them.
        /// </summary>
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
        /// Reports every transport type as enabled.
        /// </summary>
        public virtual bool UseTransport(WM_TRANSPORT_TYPE transportType)
        {
            // The argument and every Use*Transport setting are ignored.
            return (true);
        }

        #endregion


        #region Settings Storage

        /// <summary>
        /// The user's settings file, in the user's application data folder.
        /// </summary>
        private string UserSettingsPath
        {
            get
            {
                // ApplicationData is the per-user roaming folder; the file is named the same for
                // every user, so only the user's folder differs.
                return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Miratia Evaluation Software", "UserSettings.xml");
            }
        }


        private void LoadSettings()
        {
            // Cleared first so that a load that throws still falls through to the fresh empty
            // store below.
            this.settings = null;
            // On a first run there is no file, so the check skips loading rather than letting
            // LoadSettings fail on a missing path.
            if (this.loadUserSettings && File.Exists(this.UserSettingsPath))
            {
                try
                {
                    // Only InvalidOperationException is caught; any other exception from loading,
                    // such as an I/O error, escapes from the constructor.
                    this.settings = WMSettings.LoadSettings(this.UserSettingsPath);
                }
                catch (System.InvalidOperationException e)
                {
                    // XmlSerializer wraps the WMSettingException of a malformed file
                    Logging.Log(string.Format(ErrorBadUserSetting, this.UserSettingsPath, SettingKeyRoot, e.Message));
                }
            }
            // Covers in-memory mode, a missing file and a malformed file alike, leaving every
            // property at its default.
            if (this.settings == null)
                this.settings = new WMSettings();
        }


        private void SaveSettings()
        {
            // In in-memory mode writes still reach the store and are visible to getters, but
            // nothing is written to disk.
            if (!this.loadUserSettings)
                return;
            // Has no effect if the folder exists, and creates it on the first save when the
            // application data subfolder is not there yet.
            Directory.CreateDirectory(Path.GetDirectoryName(this.UserSettingsPath));
            // Writes the complete store each time, not only the key that changed.
            this.settings.SaveSettings(this.UserSettingsPath);
        }


        private string ReadSetting(string section, string key)
        {
            // The arguments go in key-then-section order. Null marks an unset key, which lets the
            // generic overload tell unset apart from a stored empty string.
            return this.settings.ContainsProfileSetting(key, section) ? this.settings.GetProfileSetting(key, section) : null;
        }


        /// <summary>
        /// The setting's value, or defaultValue when it is unset or badly formed.
        /// </summary>
        private T ReadSetting<T>(string section, string key, T defaultValue)
        {
            // An empty string is not null, so it goes on to parsing and, for numbers, fails and is
            // logged.
            string value = this.ReadSetting(section, key);
            if (value == null)
                return defaultValue;
            try
            {
                // Enums need their own branch because Convert.ChangeType cannot turn a string into
                // an enum. The invariant culture makes "0.5" read the same on every locale, and
                // bool accepts "True" or "false" in any letter case.
                return typeof(T).IsEnum ? (T)System.Enum.Parse(typeof(T), value) : (T)System.Convert.ChangeType(value, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (System.Exception e) when (e is System.FormatException || e is System.ArgumentException || e is System.OverflowException)
            {
                // The bad text stays in the store and is logged again on every read until the
                // property is set.
                Logging.Log(string.Format(ErrorBadUserSetting, value, key, e.Message));
                return defaultValue;
            }
        }


        private void WriteSetting(string section, string key, object value)
        {
            // Invariant formatting writes 0.5 as "0.5", enums by member name and bools as
            // "True"/"False", which are forms ReadSetting<T> can parse back.
            this.settings.SetProfileSetting(key, System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), section);
            // Saving on every write means a change survives even if no explicit save follows.
            this.SaveSettings();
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
