namespace Miratia.WISCE
{
    /// <summary>
    /// Log interface passed by the WISCE host to plug-ins
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Writes data to the log
        /// </summary>
        /// <param name="sender">Name of the source of the data</param>
        /// <param name="data">The data to log</param>
        void LogData(string sender, string data);
    }
}
