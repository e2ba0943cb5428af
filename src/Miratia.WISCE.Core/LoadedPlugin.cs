/*
 * Holds a loaded plugin together with its data region and, for plugins that implement
 * IWISCEPluginUI, the control and menu item the host displays. The constructor reads those UI
 * members once, so PluginView and PluginMenuItem keep the values they had at that moment. Disposal
 * calls the plugin's own Dispose through a delegate bound by name, then clears the references so
 * that a second Dispose does not reach the plugin again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Licensing;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(CoreLicenseProvider))]
    public partial class LoadedPlugin : IDisposable
    {
        #region Private fields

        private PluginClosingHandler pluginDisposeHandler;
        private IWISCEPlugin plugin;
        private DataRegion region;
        private Control pluginView;
        private ToolStripMenuItem pluginMenuItem;

        private bool isSystemUIPlugin;
        private ErrorBlinkStyle errorProviderBlinkStyle = ErrorBlinkStyle.NeverBlink;
        private ErrorProvider pluginErrorProvider;

        #endregion

        #region Constructor

        static LoadedPlugin()
        {
            // Runs once before the type is first used. The hash of this assembly's public key
            // token is compared with a stored value, and on a mismatch IntegrityGuard.Fail is
            // called in an endless loop, so type initialization never finishes. After that,
            // LicenseManager.Validate checks the licence through CoreLicenseProvider and throws
            // LicenseException when none is granted, which leaves the type unusable.
            IntegrityGuard.Initialize();
            if (IntegrityGuard.ComputeHash(Convert.ToBase64String(typeof(LoadedPlugin).Assembly.GetName().GetPublicKeyToken()), "x7") != "SqOLnwjw0d9ze1GkQb5360za3+wLrGZXx40BjKmDcJg=")
            {
                while (true)
                {
                    IntegrityGuard.Fail();
                }
            }
            LicenseManager.Validate(typeof(LoadedPlugin));
        }

        /// <summary>
        /// Loads a plugin
        /// </summary>
        /// <param name="region">Plugin region</param>
        /// <param name="plugin">Loaded plugin</param>
        public LoadedPlugin(DataRegion region, IWISCEPlugin plugin)
        {
            // CreateDelegate below binds to an instance method named Dispose whose signature fits
            // PluginClosingHandler. If the plugin has no such method it throws ArgumentException,
            // which is rethrown, so no LoadedPlugin is created.
            try
            {
                this.region = region;
                this.plugin = plugin;

                // Get UI elements
                if (this.plugin is IWISCEPluginUI)
                {
                    this.pluginView = ((IWISCEPluginUI)this.plugin).UIControl;
                    // The menu item is taken only from system plugins, so a UI plugin that is not
                    // an IWISCESystemPlugin leaves it null. Non-UI plugins leave the control, the
                    // menu item and isSystemUIPlugin at their defaults.
                    this.pluginMenuItem = (this.plugin is IWISCESystemPlugin) ? ((IWISCESystemPlugin)this.plugin).PluginMenuItem : null;
                    this.isSystemUIPlugin = this.plugin is IWISCESystemPluginUI;
                }
            
                // Have to do this since Plugin.Dispose isn't visible IWISCEPlugin
                this.pluginDisposeHandler = (LoadedPlugin.PluginClosingHandler)Delegate.CreateDelegate(typeof(LoadedPlugin.PluginClosingHandler), plugin, "Dispose");

            }
            catch
            {
                throw;
            }
        }

        private void Initialize()
        {
        }

        #endregion

        #region Events

        /// <summary>
        /// The argument passed when Dispose invokes this delegate is the LoadedPlugin itself, not
        /// the plugin.
        /// </summary>
        public delegate void PluginClosingHandler(object sender);

        public event PluginClosingHandler OnPluginClosing;

        protected void raise_OnPluginClosing(object sender)
        {
            // Copying the event to a local lets a handler be removed between the null check and
            // the call without causing a null invocation.
            PluginClosingHandler handler = this.OnPluginClosing;
            if (handler != null)
            {
                handler(sender);
            }
        }

        #endregion
           
        #region Public Properties

        public IWISCEPlugin Plugin
        {
            get
            {
                return this.plugin;
            }
        }

        /// <summary>
        /// Get Plugin Has UI
        /// </summary>
        public bool HasUI
        {
            get
            {
                // Worked out from the plugin's type on each call, unlike PluginView, which is
                // fixed at construction.
                return this.plugin is IWISCEPluginUI;
            }
        }

        /// <summary>
        /// Gets the Control to Host on Plugin Panel
        /// </summary>
        public Control PluginView
        {
            get
            {
                return this.pluginView;
            }
        }

        /// <summary>
        /// Gets the Menu Item to Host on Plugins Menu
        /// </summary>
        public ToolStripMenuItem PluginMenuItem
        {
            get
            {
                return this.pluginMenuItem;
            }
        }

        public bool IsSystemUIPlugin
        {
            get
            {
                return this.isSystemUIPlugin;
            }
        }

        public ErrorBlinkStyle ErrorProviderBlinkStyle
        {
            get
            {
                return this.errorProviderBlinkStyle;
            }
        }

        /// <summary>
        /// Set by the host; this class neither creates nor disposes it.
        /// </summary>
        public ErrorProvider PluginErrorProvider
        {
            get
            {
                return this.pluginErrorProvider;
            }
            set
            {
                this.pluginErrorProvider = value;
            }
        }

        #endregion

        #region Public

        /// <summary>
        /// Calls Plugin Dispose Method
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (RuntimeState.IsEnabled)
            {
                // Free Unmanagad resource before managed 
                try
                {
                    // Exceptions from the plugin's Dispose are caught so that the references below
                    // are still released.
                    if (this.pluginDisposeHandler != null)
                    {
                        this.pluginDisposeHandler.Invoke(this);
                    }
                }
                catch (Exception ex)
                {
                }

                // Clearing pluginDisposeHandler means a repeated Dispose skips the plugin call.
                // All of this, the plugin call included, is skipped when RuntimeState.IsEnabled is
                // false.
                if (disposing)
                {
                    // Free managed resources here
                    this.pluginDisposeHandler = null;
                    this.pluginView = null;
                    this.pluginMenuItem = null;
                    this.plugin = null;                      
                }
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
