using System;
using System.IO;
using System.Diagnostics;
using System.Collections.Generic;
using System.Reflection;
using Miratia.WISCE.Common;

namespace Miratia.WISCE
{
    public class Logging
    {
        #region Public Variables
        //Log directory, file extension and file time format.
        public static string WISCE_LOG_DIR = "Miratia Evaluation Software";
        public static string LOG_EXTENSION = ".log";
        public static string FILE_TIME_FORMAT = "yyyy-MM-dd-HH-mm-ss";
        #endregion

        #region Private Variables
        //Date and name of the current session
        private static DateTime sm_session;
        protected static string sm_sessionName = null;

        //Name of the current log file
        protected static string sm_logFile = null;

        //Log file number
        private static long sm_logNumber = 0;


        //Used to writer log entries.
        private static StreamWriter sm_writer = null;

        //A flag that indicates whether the log file is open.
        private static bool sm_open = false;

        //Cached value for the debug logging flags (see DebugLogFlags)
        private static DebugLogFlags sm_debugLogFlags;
        private static bool sm_debugLogFlagsCached = false;

        //Cached error count
        private static int sm_errorCount = 0;

        //whether auto flushing is enabled or not
        private static bool sm_autoFlushSettingCached = false;
        private static bool sm_autoFlushEnabled = false;

        private static int sm_maxSessionCount = 0;
        private static long sm_maxLogSize = 0;
        private static long sm_maxLogFilesInOneSession = 0;

        //Constants relating to the format and content of the log entries.
        private static string LOG_TIME_FORMAT = "dd-MM-yyyy HH:mm:ss.fff";
        private static string LOG_ENTRY_FORMAT = "{0} * {1}" + Environment.NewLine;

        private static int DEFAULT_SESSIONS = 5;
        private static int BYTES_IN_MEGA_BYTE = 1048576;
        private static int MAX_LOG_SIZE_IN_MB = 10;
        private static int MAX_LOG_FILES_ONE_SESSION = 10;

        protected static string sm_appData = null;
        protected static string sm_computerName = null;

        private static int sm_nextRedundantLogFile = 1;
        #endregion

        //lock object for Log exceptions
        private static object sm_logLock = null;

        static Logging()
        {
            // only construct once throughout AppDomain life (static constructors only ever get called once)
            if (null == sm_logLock)
            {
                sm_logLock = new object();
                
                sm_session = DateTime.Now;
                sm_sessionName = String.Format("{0:" + FILE_TIME_FORMAT + "}", sm_session);
                sm_computerName = System.Environment.GetEnvironmentVariable("COMPUTERNAME");
                sm_appData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);

                SetMaxSessions();
                SetMaxLogSize();
                SetMaxLogFilesInOneSession();
                GenerateNextLogName();
                CleanSessions();
            }
        }

        #region Properties

        /// <summary>
        /// Gets a flag that indicates whether the log file is open.
        /// </summary>
        /// <returns>A boolean flag that indicates whether the log file is open.</returns>
        public static bool IsOpen
        {
            get
            {
                return sm_open;
            }
        }

        private static StreamWriter Writer
        {
            get
            {
                return sm_writer;
            }
            set
            {
                sm_writer = value;
            }
        }

        public static string LogFileName
        {
            get
            {
                if(sm_logFile == null)
                    GenerateNextLogName();
                return sm_logFile;
            }
        }

        private static string AppName
        {
            get
            {
                string name = "LogWISCE";
                Assembly a = Assembly.GetEntryAssembly();
                if (a != null)
                {
                    name = a.GetName().Name;
                }

                return name;
            }
        }

        public static string AppData
        {
            get
            {
                return sm_appData;
            }
        }

        public static string ComputerName
        {
            get
            {
                return sm_computerName;
            }
        }

        private static string SessionName
        {
            get
            {
                return sm_sessionName;
            }
        }
        #endregion

        #region Implementation
        private static void GenerateNextLogName()
        {
            sm_logFile = Path.Combine(Path.Combine(AppData, WISCE_LOG_DIR), AppName + "-" + ComputerName + "_" + SessionName + "_" + sm_logNumber.ToString() + LOG_EXTENSION);
            if(sm_logNumber == int.MaxValue)
                sm_logNumber = 0;
            else
                sm_logNumber++;
        }

        /// <summary>
        /// Initialises the log file, optionally appending to an existing file.
        /// </summary>
        /// <param name="append">
        /// A flag that indicates whether the user wants to overwrite an existing file or create a new 
        /// one and overwrite an existing file.
        /// </param>
        public static void InitLog(string logStartMessage, bool append)
        {
            if (Writer == null)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(LogFileName));
                    Writer = new StreamWriter(LogFileName, append);
                    CleanSessions();

                    if(GetAutoFlushSetting())
                        Writer.AutoFlush = true;

                    Log(logStartMessage);

                    sm_open = true;
                }
                catch (Exception)
                {
                    Writer = null;
                    sm_open = false;
                }
            }
        }

        public static void FlushLog()
        {
            lock (sm_logLock)
            {
                if (Writer != null)
                    Writer.Flush();
            }
        }

        /// <summary>
        /// Closes the log file
        /// </summary>
        public static void CloseLog(string logCloseMessage)
        {
            CloseLog(logCloseMessage, true);
        }

        private static void CloseLog(string logCloseMessage, bool resetErrors)
        {
            lock (sm_logLock)
            {
                if (Writer != null)
                {
                    Writer.Write(String.Format(LOG_ENTRY_FORMAT, GetDateTimeLogString(System.DateTime.Now), logCloseMessage));

                    FlushLog();
                    Writer.Close();
                    Writer = null;
                    sm_open = false;

                    if(resetErrors)
                        ResetErrorCount();
                }
            }
        }

        public static Dictionary<string, List<string>> GetSessionsLogs(string logPath, string searchPattern)
        {
            List<string> fileNames = new List<string>();
            Dictionary<string, List<string>> logs = new Dictionary<string, List<string>>();
            fileNames.AddRange(Directory.GetFiles(logPath, searchPattern, System.IO.SearchOption.TopDirectoryOnly));

            for (int i = 0; i < fileNames.Count; i ++) 
            { 
                string fileName = System.IO.Path.GetFileName(fileNames[i]);

                int startIndex = fileName.LastIndexOf('_');
                int endIndex = fileName.LastIndexOf('_', (fileName.LastIndexOf('_') - 1)) + 1;
                if (endIndex == 0)
                {
                    endIndex = startIndex + 1;
                    startIndex = fileName.IndexOf(LOG_EXTENSION, endIndex);
                }

                int length = startIndex - endIndex;

                if ((startIndex != 0) && (endIndex != 0) && (length != 0) && (endIndex <= startIndex))
                { 
                    string key = fileName.Substring(endIndex, length);

                    DateTime dateTime;
                    if (DateTime.TryParseExact(key, FILE_TIME_FORMAT, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateTime))
                    {
                        if (logs.ContainsKey(key))
                        {
                            logs[key].Add(fileNames[i]);
                        }
                        else
                        {
                            List<string> list = new List<string>();
                            list.Add(fileNames[i]);
                            logs.Add(key, list);
                        }
                    }
                }
            }
            return logs;
        }
        
        public static void CleanSessions()
        {
            CleanSessions(AppName + "-" + ComputerName + "_*" + LOG_EXTENSION);
        }

        public static void CleanSessions(string searchPattern)
        {
            try
            {
                Dictionary<string, List<string>> logs = GetSessionsLogs(Path.Combine(AppData, WISCE_LOG_DIR), searchPattern);

                if (logs.Count > sm_maxSessionCount)
                {
                    int sessionsToDelete = logs.Count - sm_maxSessionCount;
                    int sessionsDeleted = 0;
                    List<string> oldestFirst = new List<string>(logs.Keys);
                    oldestFirst.Sort(StringComparer.Ordinal);
                    foreach (string session in oldestFirst)
                    { 
                        foreach (string s in logs[session])
                        {
                            System.IO.File.Delete(s);
                        }
                        sessionsDeleted++;
                        if (sessionsDeleted >= sessionsToDelete)
                            break;
                    }
                }
            }
            catch (Exception) { }
        }

        //this function allows logging of any kind, it is called by the
        //public dedicated Log functions (Error, InternalError, DebugLog), which are NOT thread safe.
        public static void Log(string message)
        {
            // lock region start - thread synchronisation
            lock (sm_logLock)
            {
                // automatically initialize the log if it has not been done as yet
                if (null == Writer)
                {
                    Logging.InitLog("Auto-creating Log", true);
                }

                if (!(null == Writer))
                {
                    try
                    {
                        if(sm_maxLogSize <= Writer.BaseStream.Length)
                        {
                            CloseLog("Max log size hit, creating new file", false);
                            EnforceSessionLogLimit();
                            GenerateNextLogName();
                            InitLog("Auto-creating next Log", false);
                        }

                        Writer.Write(String.Format(LOG_ENTRY_FORMAT, GetDateTimeLogString(System.DateTime.Now), message));
                    }
                    catch (Exception) { }
                }
            }
            // lock region end - thread synchronisation
        }

        public static void Error(string message)
        {
            sm_errorCount++;
            Logging.Log("Error - " + message);
        }

        public static void InternalError(string message)
        {
            sm_errorCount++;
            Logging.Log("Internal Error - " + message);
        }

        public static int GetErrorCount()
        {
            return sm_errorCount;
        }

        public static void ResetErrorCount()
        {
            sm_errorCount = 0;
        }

        public static string GetDateTimeLogString(DateTime dateTime)
        {
            return dateTime.ToString(LOG_TIME_FORMAT);
        }

        /// <summary>
        /// Writes a DebugLog message to the current log file.
        /// </summary>
        /// <param name="flags">
        /// The DebugLogFlags that the message applies to, e.g.
        /// 
        /// DebugLog(DebugLogFlags.Registers, "Opened device");
        /// 
        /// will only be logged if <code>HKEY_LOCAL_MACHINE\SOFTWARE\Miratia Microelectronics\WISCE</code>
        /// contains a "Debug Logging Flags" entry that has the Registers flag set.
        /// </param>
        /// <param name="message">Message to write to the log file.</param>
        public static void DebugLog(DebugLogFlags flags, string message)
        {
            if (CheckDebugLogging(flags))
            {
                DebugLogInternal(flags, message);
            }
        }

        /// <summary>
        /// Version with the same semantics as DebugLog(flags, msg) but allows callers to use a 
        /// format string + arguments.
        /// 
        /// The output is only generated if the format & arguments are not null, so you
        /// can leave resource intensive arguments as null unless debug logging is
        /// enabled.
        /// </summary>
        /// <example>
        /// DebugLog(DebugLogFlags.Registers, "Written to device: [0x{0:X8}]={1}", (uint)register, (ulong)data);
        /// </example>
        /// <param name="flags">
        /// The DebugLogFlags that the message applies to, e.g.
        /// DebugLog(DebugLogFlags.Registers, "Opened device");
        /// 
        /// will only be logged if <code>HKEY_LOCAL_MACHINE\SOFTWARE\Miratia Microelectronics\WISCE</code>
        /// contains a "Debug Logging Flags" entry that has the Registers flag set.
        /// </param>
        public static void DebugLog(DebugLogFlags flags, string formatMessage, params object[] args)
        {
            if (CheckDebugLogging(flags))
            {
                string msg;
                try
                {
                    msg = string.Format(formatMessage, args);
                }
                catch (Exception ex)
                {
                    msg = string.Format("ERROR - failed to format message string \"{0}\": {1}", formatMessage, ex);
                    if (Debugger.IsAttached)
                    {
                        Debugger.Break();
                    }
                }

                DebugLogInternal(flags, msg);
            }
        }

        private static void DebugLogInternal(DebugLogFlags flags, string message)
        {
            Logging.Log(string.Format("DEBUG ({0}) - {1}", flags.ToString(), message));
        }

        private static bool CheckDebugLogging(DebugLogFlags flags)
        {
            DebugLogFlags f = GetDebugLogFlags();

            return ((f != DebugLogFlags.None) && (flags == (f & flags)));
        }

        private static DebugLogFlags GetDebugLogFlags()
        {
            if (!sm_debugLogFlagsCached)
            {
                sm_debugLogFlagsCached = true;
                sm_debugLogFlags = RegistryAccess.Read<DebugLogFlags>("HKEY_LOCAL_MACHINE", @"SOFTWARE\Miratia Microelectronics\WISCE", @"Debug Logging Flags", DebugLogFlags.None);
            }

            return sm_debugLogFlags;
        }

        private static bool GetAutoFlushSetting()
        {
            if (!sm_autoFlushSettingCached)
            {
                sm_autoFlushSettingCached = true;
                int autoflush = RegistryAccess.Read<int>("HKEY_LOCAL_MACHINE", @"SOFTWARE\Miratia Microelectronics\WISCE", @"Auto Flush Log", 0);
                sm_autoFlushEnabled = autoflush != 0; 
            }

            return sm_autoFlushEnabled;
        }

        private static void SetMaxSessions()
        { 
            if(sm_maxSessionCount == 0)
                sm_maxSessionCount = RegistryAccess.Read<int>("HKEY_LOCAL_MACHINE", @"SOFTWARE\Miratia Microelectronics\WISCE", @"Max Sessions", DEFAULT_SESSIONS);
        }

        private static void SetMaxLogSize()
        {
            if(sm_maxLogSize == 0)
                sm_maxLogSize = RegistryAccess.Read<int>("HKEY_LOCAL_MACHINE", @"SOFTWARE\Miratia Microelectronics\WISCE", @"Log Size MB", MAX_LOG_SIZE_IN_MB) * BYTES_IN_MEGA_BYTE;
        }

        private static void SetMaxLogFilesInOneSession()
        {
            if (sm_maxLogFilesInOneSession == 0)
                sm_maxLogFilesInOneSession = RegistryAccess.Read<int>("HKEY_LOCAL_MACHINE", @"SOFTWARE\Miratia Microelectronics\WISCE", @"Session Log Limit", MAX_LOG_FILES_ONE_SESSION);
        }

        public static void EnforceSessionLogLimit()
        {
            try
            {
                string path = System.IO.Path.Combine(AppData, Logging.WISCE_LOG_DIR);
                string searchPattern = AppName + "-" + ComputerName + "_*" + LOG_EXTENSION;
                Dictionary<string, List<string>> logs = GetSessionsLogs(path, searchPattern);

                if (sm_maxLogFilesInOneSession == logs[SessionName].Count)
                {
                    foreach (string fileName in logs[SessionName])
                    {
                        if (fileName.Contains("_" + sm_nextRedundantLogFile + LOG_EXTENSION))
                        {
                            System.IO.File.Delete(fileName);
                            string filename = System.IO.Path.GetFileName(fileName);
                            string.Format("Maximum number of log files in session reached. In order to continue logging, deleting redundant log file: {0}", filename);
                            sm_nextRedundantLogFile++;
                            break;
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Uses the current process' version information to get a descriptive name for running
        /// operating system.
        /// </summary>
        /// <returns>A descriptive name for the evaluating OS, e.g. "Windows XP", "Windows Vista"</returns>
        /// <example>
        /// Logging.GetOSName();
        /// </example>
        public static string GetOSName()
        {
            return GetOSName( Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor);
        }

        /// <summary>
        /// Get a description of Windows OS from the provided Major and Minor version numbers if implemented via version specific checks,
        /// Gets the ProductName from the Registry if it is a super-set version number (added in command-line version 3.1.0).
        /// </summary>
        /// <param name="osMajorVersion">the Major version number</param>
        /// <param name="osMinorVersion">the Minor version number</param>
        /// <returns>the name of the Windows OS</returns>
        public static string GetOSName(int osMajorVersion, int osMinorVersion)
        {
            string osName = String.Empty;

            if (5 == osMajorVersion)
            {
                if (0 == osMinorVersion)
                {
                    osName = "Windows 2000";
                }
                else if (1 == osMinorVersion)
                {
                    osName = "Windows XP";
                }
                else if (2 == osMinorVersion)
                {
                    osName = "Windows XP Professional / Windows Server 2003";
                }
            }
            else if (6 == osMajorVersion)
            {
                if (0 == osMinorVersion)
                {
                    osName = "Windows Vista";
                }
                else if (1 == osMinorVersion)
                {
                    osName = "Windows 7";
                }
                else if (2 >= osMinorVersion)
                {
                    osName = RegistryAccess.Read<String>("HKEY_LOCAL_MACHINE", @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "Windows 8 (or higher)");
                }
            }
            else if (10 == osMajorVersion)
            {
                if (0 == osMinorVersion)
                {
                    osName = "Windows 10";
                }
                else
                {
                    osName = RegistryAccess.Read<String>("HKEY_LOCAL_MACHINE", @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", "Windows 10 (or higher)");
                }
            }
            
            if (string.IsNullOrEmpty(osName))
            {
                osName = RegistryAccess.Read<String>("HKEY_LOCAL_MACHINE", @"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductName", osMajorVersion + "." + osMinorVersion);
            }

            return osName;
        }
        #endregion
    }
}
