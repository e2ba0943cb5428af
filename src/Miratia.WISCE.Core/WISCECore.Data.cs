using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Miratia.WISCE.Common.ICore;
using Miratia.WISCE.Common.Transports;

namespace Miratia.WISCE.Core
{
    public delegate DialogResult PromptHandler(string message, MessageBoxButtons buttons);
    public delegate string QueryHandler(string message, string[] options);
    public delegate void PrintHandler(string text);
    public delegate string QueryPrintHandler(string message, string[] options);
    public delegate void MessageBoxCheckHandler(string title, string message, List<string> suppressedContents);

    public static partial class WISCECore
    {
        private static CoreData s_data;
        private static readonly object s_lock = new object();

        /// <summary>
        /// The program's core, created on first use
        /// </summary>
        public static CoreData Data
        {
            get
            {
                lock (s_lock)
                    return s_data ?? (s_data = new CoreData());
            }
        }

        /// <summary>
        /// The core: the systems reached through the transport manager, notifications, preferences,
        /// plug-ins, and the host's callbacks for talking to the user.
        /// </summary>
        public class CoreData : IWISCECore
        {
            public PromptHandler PromptDelegate;
            public QueryHandler QueryDelegate;
            public PrintHandler PrintDelegate;
            public QueryPrintHandler QueryPrintDelegate;
            public MessageBoxCheckHandler MessageBoxCheckDelegate;

            public event PluginInstantiated OnPluginInstantiated;

            private readonly SynchronizationContext m_context;
            private readonly UserPreferences m_preferences;
            private readonly NotificationManager m_notifications;
            private readonly SystemManager m_systems;

            internal CoreData()
            {
                m_context = SynchronizationContext.Current ?? new SynchronizationContext();
                TransportManager = TransportFactory.GetTransportManager();
                m_preferences = new UserPreferences(true);
                m_notifications = new NotificationManager();
                m_systems = new SystemManager(TransportManager);
            }

            public ITransportManager TransportManager { get; private set; }
            public IWMSystemList Systems { get { return m_systems; } }
            public IWMSystem CurrentSystem { get { return m_systems.CurrentSystem; } set { m_systems.CurrentSystem = value; } }
            public INotificationManager Notifications { get { return m_notifications; } }
            public IElementWatcher Watcher { get; set; }
            public IUserPreferences Preferences { get { return m_preferences; } }

            public SynchronizationContext GetSynchronizationContext() { return m_context; }

            public void DisplayMessage(string message, MessageType type) { DisplayMessage(type.ToString(), message, type); }

            public void DisplayMessage(string title, string message, MessageType type)
            {
                Logging.Log(title + ": " + message + "\n");
                if (PrintDelegate != null)
                    PrintDelegate(message);
            }

            public string GetRootFolder() { return m_preferences.GetRootFolder(); }
            public string GetStandardFolder(FolderType type) { return m_preferences.GetStandardFolder(type); }
            public string GetCurrentFolder(FolderType type) { return m_preferences.GetCurrentFolder(type); }
            public string[] GetStandardFolders(FolderType type) { return m_preferences.GetStandardFolders(type); }

            public IWMSystem ConnectToSystem(SystemType typeOfSystem, string name, string address)
            {
                return m_systems.ConnectToSystem(typeOfSystem, name, address);
            }
        }
    }
}
