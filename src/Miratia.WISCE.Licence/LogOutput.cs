// The licence manager's log output, written to the program's log (Miratia.WISCE.Logging).
namespace Miratia.WISCE.Licence.LogOutput
{
    public enum Level
    {
        Trace,
        Exception
    }

    public class LogHandler
    {
        public static readonly LogHandler Handler = new LogHandler();

        public static bool LogFileInitialized
        {
            get { return Logging.IsOpen; }
        }

        public static void Initialize(Common.Configuration.ConfigurationHandler configuration)
        {
            Logging.InitLog(configuration.Name, true);
        }

        public void Log(Level level, string message)
        {
            if (level == Level.Exception)
                Logging.Error(message + "\n");
            else
                Logging.Log(message + "\n");
        }
    }
}
