using System;
using System.ComponentModel;
using Licensing;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(CoreLicenseProvider))]
    public class AvailablePlugin : IDisposable
    {
        #region Private fields

        private Type pluginType;
        private string filePath;
        private bool userNotified = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Runs once before first use of the type. It checks the assembly's public key token
        /// against a fixed hash, then validates the licence.
        /// </summary>
        static AvailablePlugin()
        {
            IntegrityGuard.Initialize();
            if (IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(AvailablePlugin).Assembly.GetName().GetPublicKeyToken()), "oc") != "bB23ip4iEsP1YtoCqC8jC58USS5/YQjZUQ3RB+2VOeg=")
            {
                // On a mismatch this never returns, so the type cannot be initialised.
                while (true)
                {
                    IntegrityGuard.Fail();
                }
            }
            LicenseManager.Validate(typeof(AvailablePlugin));
        }

        /// <summary>
        /// Construct an available plugin
        /// </summary>
        /// <param name="pluginType">Type of the plugin</param>
        /// <param name="filePath">Path the plugin was located at</param>
        public AvailablePlugin(Type pluginType, string filePath)
        {
            this.pluginType = pluginType;
            this.filePath = filePath;
        }

        private void Initialize()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The plugin's instance, once created
        /// </summary>
        public IWISCEPlugin Plugin { get; set; }

        /// <summary>
        /// Type of plugin
        /// </summary>
        public Type PluginType
        {
            get
            {
                return this.pluginType;
            }
        }

        /// <summary>
        /// Determines if the plugin is entitled to be accessed in the Global Manager
        /// </summary>
        public bool IsGlobal
        {
            // Always true. The real scope check happens in PluginValidator.ValidatePlugin.
            get
            {
                // ETITLEMENT movd to ValidatePlugin method
                return true;
            }
        }

        /// <summary>
        /// Path to the location that the plugin was found
        /// </summary>
        public string FilePath
        {
            get
            {
                return this.filePath;
            }
        }

        /// <summary>
        /// Reading this marks the user as notified. The first read returns false and later reads
        /// return true until the setter resets it, so read it once per decision.
        /// </summary>
        public bool UserNotified
        {
            get
            {
                bool notified = this.userNotified;
                this.userNotified = true;
                return notified;
            }
            set
            {
                this.userNotified = value;
            }
        }

        #endregion

        #region IDisposable

        protected virtual void Dispose(bool disposing)
        {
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
