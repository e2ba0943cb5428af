/*
 * Gives plugins a log target. Registration and LogData each run only the licence check here, so no
 * plugin is stored and no data is written unless a derived class overrides the virtual LogData.
 */
using System;
using System.ComponentModel;
using Licensing;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(CoreLicenseProvider))]
    public class LogBroker : ILog, IDisposable
    {
        #region Private fields

        #endregion

        #region Constructor

        static LogBroker()
        {
            // This is the same start-up check as the other core types. A hash mismatch on the
            // public key token loops on IntegrityGuard.Fail, and LicenseManager.Validate throws
            // when no licence is granted.
            IntegrityGuard.Initialize();
            if (IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(LogBroker).Assembly.GetName().GetPublicKeyToken()), "Ia") != "codYR+ZDvP4ITtdy/TdwO6isDMLPealRU9HQKjQmREs=")
            {
                while (true)
                {
                    IntegrityGuard.Fail();
                }
            }
            LicenseManager.Validate(typeof(LogBroker));
        }

        public LogBroker()
        {
        }

        private void Initialize()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Registers a plugin with the log broker
        /// </summary>
        /// <param name="plugin">The plugin</param>
        public void RegisterPlugin(IWISCELogClient plugin)
        {
            WISCELicenceManager.CheckLicence(this);
        }
        #endregion

        public virtual void LogData(string sender, string data)
        {
            WISCELicenceManager.CheckLicence(this);
        }

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
            // When RuntimeState.IsEnabled is false nothing is released, and this class holds no
            // fields to free in either case.
            if (RuntimeState.IsEnabled)
            {
                // Free managed resources here


            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
