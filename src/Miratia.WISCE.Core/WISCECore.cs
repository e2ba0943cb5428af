namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Core settings the host programs make at start
    /// </summary>
    public static partial class WISCECore
    {
        /// <summary>
        /// Sets whether the core's notifications run on their own thread
        /// </summary>
        public static bool UseNotificationThread
        {
            set { NotificationManager.UseThread = value; }
        }
    }
}
