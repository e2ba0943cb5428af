namespace Startup
{
    internal class Bootstrap
    {
        private static bool firstRun;

        internal static void Initialize()
        {
        }

        internal static void LogMessage(string e)
        {
        }

        /// <summary>
        /// Empty constructor
        /// </summary>
        public Bootstrap()
        {
        }

        /// <summary>
        /// Runs the integrity check once, before any static member or instance of Bootstrap is
        /// first used.
        /// </summary>
        static Bootstrap()
        {
            Integrity.IntegrityGuard.Verify();
        }
    }
}
