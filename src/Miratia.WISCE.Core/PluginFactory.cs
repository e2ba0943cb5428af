/*
 * Wraps a PluginManager for the host program: it builds the manager for a given data region or for
 * the global one, loads plugins straight away, and passes messages on to the loaded plugins as
 * WISCE events. Topic messages arrive through a Subscriber created by LoadPluginsForVersion and
 * are forwarded by their topic name. The list in m_loadedPlugins is refreshed by
 * LoadPluginsForVersion and set to null by the unload methods. The LoadedPlugins property asks the
 * manager again on each read. Disposing the factory disposes the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    public partial class PluginFactory : IDisposable
    {
        #region Members

        private PluginsChangedHandler m_onPluginsChanged;
        /// <summary>
        /// Set on the first call to NotifyUserAboutAvailableProducts, so the message appears at
        /// most once per factory.
        /// </summary>
        private bool m_userNotified;
        private Subscriber m_subscriber;

        private PluginManager m_manager;
        private List<LoadedPlugin> m_loadedPlugins;
        /// <summary>
        /// Created empty by InitialiseFactory and handed to UpdateLoadedPlugins as its feature
        /// list.
        /// </summary>
        private List<string> m_features;
        private bool m_updating;

        #endregion

        #region Constructors

        public PluginFactory(DataRegion region)
        {
            // Runs first so both lists exist before the manager is built and loads.
            this.InitialiseFactory();
            this.Manager = new PluginManager(region);
            // Attached before LoadPlugins, so the first load already sends WISCEPluginsLoaded to
            // the plugins it cached. The parameterless constructor attaches no such handler.
            this.Manager.OnCreatePluginViews += delegate(object sender, 
                LoadedPlugin[] plugins)
            {
                this.SendWISCEEventToAllPlugins("WISCEPluginsLoaded");
            };

            this.Manager.LoadPlugins();
        }

        public PluginFactory()
        {
            this.InitialiseFactory();

            // A manager made without a region falls back to the global region.
            this.Manager = new PluginManager();
            this.Manager.LoadPlugins();
        }

        #endregion

        #region Properties

        public PluginManager Manager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_manager;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_manager = value;
            }
        }

        public List<LoadedPlugin> LoadedPlugins
        {
            get
            {
                // Each read calls LoadPlugins on the manager. That loads any plugin types not yet
                // cached, raises OnCreatePluginViews and publishes RESETALLPLUGINS, and every read
                // returns a new list.
                return this.m_manager.LoadPlugins().ToList();
            }
        }

        private bool IsUpdating
        {
            get
            {
                return this.m_updating;
            }
            set
            {
                this.m_updating = value;
            }
        }

        #endregion

        #region Events

        public event PluginsChangedHandler OnPluginsChanged
        {
            // Synchronized locks on this factory instance for each add and remove.
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add
            {
                this.m_onPluginsChanged += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onPluginsChanged -= value;
            }
        }
        
        #endregion

        #region Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnloadPlugins(string reason)
        {
            this.m_manager.UnloadPlugins(reason);
            this.m_loadedPlugins = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnloadPlugins()
        {
            this.UnloadPlugins("Program ended");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnloadPlugin(string pluginFullName)
        {
            this.m_manager.UnloadPlugins("Plugin ended");
            this.m_loadedPlugins = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadPlugins()
        {
            this.LoadPluginsForVersion(Application.ProductVersion.ToString(), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadPluginsForVersion(string version, bool isStartup)
        {
            // Loading happens only when the version passed differs from
            // GlobalProperties.CODE_VERSION. Otherwise the call changes nothing.
            if (version != GlobalProperties.CODE_VERSION)
            { 
                // Each call makes a new Subscriber and stores it in m_subscriber, replacing any
                // earlier one.
                this.SubscribeToMessages();

                this.m_loadedPlugins = this.m_manager.
                        UpdateLoadedPlugins("Program started", this.
                        m_features).ToList();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SendWISCEEventToAllPlugins(string message)
        {
            // The manager swallows exceptions thrown by each plugin, so one failing plugin does
            // not stop the rest from getting the event.
            this.m_manager.SendWISCEEventToAllPlugins(new WISCEEventArgs(message, 
                null));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyUserAboutAvailableProducts()
        {
            // The flag is set even when the list is empty, so products added later are not shown
            // by a further call. For example, products A and B are shown as "A, B".
            if (this.m_userNotified == false && 
                this.m_manager.AvailableProductsForOfflineActivation.
                Count > 0)
            {
                WISCECore.Data.DisplayMessage(string.Join(", ", this.m_manager.
                    AvailableProductsForOfflineActivation), Common.ICore.MessageType.Informational);
            }
            this.m_userNotified = true;
        }

        #endregion

        #region Calculated methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SubscribeToMessages()
        {
            this.m_subscriber = new Subscriber(this, null) { OnMessage = this.OnTopicMessage };
        }
            
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitialiseFactory()
        {
            this.m_loadedPlugins = new List<LoadedPlugin>();
            this.m_features = new List<string>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaisePluginsChanged(object sender)
        {
            // With no handler attached, nothing happens.
            if (this.m_onPluginsChanged != null)
            {
                this.m_onPluginsChanged(sender);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnTopicMessage(object sender, Common.ICore.ITopicMessage message)
        {
            // The topic of the message is the event passed on.
            string text = message.TopicName;

            this.SendWISCEEventToAllPlugins(text);
        }
        
        #region IDisposable implementation

        protected virtual void Dispose(bool disposing)
        {
            // The disposing flag is not consulted. The manager's Dispose blocks the calling thread
            // for 500 ms after unloading.
            this.Manager.Dispose();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        #endregion
    }
}
