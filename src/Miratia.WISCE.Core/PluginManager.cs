/*
 * Keeps the plugins of one data region, the global one when none is given, and loads, ends and
 * messages them. UpdateLoadedPlugins is the loading path. When the region's PluginValidator
 * accepts, a fresh PluginLibrary scans the startup folder and IsGlobal picks its global or device
 * types. Each type not yet in m_pluginCache is then instantiated, initialised with the region and
 * cached. Every load raises OnCreatePluginViews with the result and publishes RESETALLPLUGINS
 * through the DeviceBroker. UnloadPlugins calls AfterEnd on end plugins and empties the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    public partial class PluginManager : IDisposable
    {
        #region Members

        private CreatePluginViewsHandler m_onCreatePluginViews; 
        /// <summary>
        /// Outlives each load: repeated calls to UpdateLoadedPlugins add only types not yet cached,
        /// and only UnloadPlugins empties it.
        /// </summary>
        protected List<LoadedPlugin> m_pluginCache;
        /// <summary>
        /// Handed out as is by AvailableProductsForOfflineActivation, which PluginFactory reads for
        /// its user message.
        /// </summary>
        protected List<string> m_availableProductsForActivation;

        private DataRegion m_region;
        private DeviceBroker m_deviceBroker;
        /// <summary>
        /// Created only when the manager falls back to the global region.
        /// </summary>
        private LogBroker m_logBroker;
        private PluginValidator m_validator;

        #endregion

        #region Constructors

        /// <summary>
        /// A null region is replaced by the global one in InitialiseManager.
        /// </summary>
        public PluginManager(DataRegion region)
        {
            this.m_region = region;
            this.m_pluginCache = new List<LoadedPlugin>();
            this.m_availableProductsForActivation = new List<string>();
            this.InitialiseManager();
        }

        public PluginManager()
        {
            this.m_pluginCache = new List<LoadedPlugin>();
            this.m_availableProductsForActivation = new List<string>();
            this.InitialiseManager();
        }

        #endregion

        #region Methods

        private void InitialiseManager()
        {
            // The region must be settled before the broker and validator are built, since both
            // take it.
            if (this.m_region == null)
            {
                this.CreateGlobalRegion();
            }
            this.m_deviceBroker = new DeviceBroker(this.m_region);
            this.m_validator = new PluginValidator(this.m_region);
        }

        public LoadedPlugin[] LoadPlugins()
        {
            return this.UpdateLoadedPlugins("Program started");
        }
        
        public LoadedPlugin[] UpdateLoadedPlugins(string reason, List<string> features)
        {
            LoadedPlugin[] result;

            // When the validator rejects the region, no plugin is created and an empty array is
            // returned. The event and RESETALLPLUGINS below still go out.
            if (this.m_validator.IsValid == true)
            {
                PluginLibrary library = new PluginLibrary();
                // A manager built without a region is global and so takes the global plugins.
                List<AvailablePlugin> availablePlugins = this.IsGlobal ?
                    library.AvailableGlobalPlugins : library.AvailableDevicePlugins;

                foreach (AvailablePlugin availablePlugin in availablePlugins)
                {
                    // A type counts as cached when an entry's FullNameWithoutExtension equals the
                    // type's full name, so each such type is instantiated once while it stays in
                    // the cache.
                    if (this.FindCachedPlugin(availablePlugin.PluginType) == null)
                    {
                        IWISCEPlugin plugin = this.GetPluginInstance(availablePlugin);
                        this.m_pluginCache.Add(new LoadedPlugin(this.m_region, plugin, 
                            availablePlugin.FilePath));
                    }
                }
                // The result copies the whole cache, so it holds earlier plugins as well as new
                // ones.
                result = this.GetLoadedPlugins();
            }
            else
            {
                result = new LoadedPlugin[0];
            }
                
            if (this.m_onCreatePluginViews != null)
            {
                // Handlers run synchronously, before RESETALLPLUGINS is published.
                this.m_onCreatePluginViews(this, result);
            }
            this.m_deviceBroker.PublishEvent("RESETALLPLUGINS", 
                string.Empty, true);
            
            return result;
        }

        public LoadedPlugin[] UpdateLoadedPlugins(string reason)
        {
            return this.UpdateLoadedPlugins(reason, new List<string>());
        }

        public LoadedPlugin[] GetLoadedPlugins()
        {
            return this.m_pluginCache.ToArray();
        }
        
        public void UnloadPlugins(string reason)
        {
            // Iterates a copy, so the cache can be cleared after the loop. Plugins that are not
            // IWISCEndPluginPlugin are dropped without any call.
            foreach (LoadedPlugin plugin in this.GetLoadedPlugins())
            {
                if (this.IsEndPlugin(plugin.Plugin))
                {
                    this.EndPlugin(plugin.Plugin);
                }
            }
            this.m_pluginCache.Clear();
        }

        public void ShowSystemPlugin(string name)
        {
            foreach (LoadedPlugin plugin in this.GetLoadedPlugins())
            {
                // Uses a case-sensitive substring test, and the view of every matching plugin is
                // shown.
                if (plugin.Name.Contains(name))
                {
                    plugin.PluginView.Show();
                }
            }
        }

        public void SendWISCEEventToAllPlugins(WISCEEventArgs wisceEvent)
        {
            foreach (LoadedPlugin plugin in this.GetLoadedPlugins())
            {
                // Exceptions from one plugin are swallowed so the rest still receive the event.
                try
                {
                    plugin.WISCEEvent(wisceEvent);
                }
                catch
                {
                }
            }
        }
            
        public void SendWISCEEventToPlugin(string name, WISCEEventArgs wisceEvent)
        {
            foreach (LoadedPlugin plugin in this.GetLoadedPlugins())
            {
                // Case-insensitive substring match: the name "reg" reaches plugins named
                // "Registers" and "Register Map". Unlike SendWISCEEventToAllPlugins, an exception
                // from a plugin stops the loop and reaches the caller.
                if (plugin.Name.ToLowerInvariant().Contains(
                    name.ToLowerInvariant()))
                {
                    plugin.WISCEEvent(wisceEvent);
                }
            }
        }

        public event CreatePluginViewsHandler OnCreatePluginViews
        {
            // Synchronized locks on this manager instance for each add and remove.
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            add
            {
                this.m_onCreatePluginViews += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
            remove
            {
                this.m_onCreatePluginViews -= value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataRegion GetRegion()
        {
            return this.m_region;
        }

        #endregion

        #region Properties

        public bool IsGlobal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The region is global when it is the core's global region.
                return this.m_region == DataRegion.Global;
            }
        }

        public List<string> AvailableProductsForOfflineActivation
        {
            get
            {
                return this.m_availableProductsForActivation;
            }
        }

        #endregion

        #region Calculated Methods

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool IsValidationRequired(IWISCEPlugin plugin, string reason, 
            List<string> features)
        {
            // Both reason strings are compared exactly, with case. Any other reason needs a cached
            // entry holding this same plugin instance with ValidationRequired set.
            return (reason.Equals("Program started") || reason.Equals("Plugins refresh")) ||
                this.m_pluginCache.Exists((LoadedPlugin pl) => pl.Plugin == plugin && 
                pl.ValidationRequired);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateGlobalRegion()
        {
            this.m_region = DataRegion.Global;
            this.m_logBroker = new LogBroker();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsLicencedPlugin(IWISCEPlugin plugin)
        {
            Type type = plugin.GetType();

            // With exactly one LicencedPluginAttribute, a type counts when its namespace lies
            // outside Miratia.WISCE.Plugins or ends in .DeviceUI.FrontEnd. So
            // Miratia.WISCE.Plugins.Scope gives false, while
            // Miratia.WISCE.Plugins.Scope.DeviceUI.FrontEnd and Other.Tools give true.
            if (type.GetCustomAttributes(typeof(LicencedPluginAttribute), false).Length == 
                1)
            {
                return type.Namespace.StartsWith("Miratia.WISCE.Plugins") == false || type.
                    Namespace.EndsWith(".DeviceUI.FrontEnd");
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IWISCEPlugin GetPluginInstance(AvailablePlugin availablePlugin)
        {
            // Creates and initialises the plugin only on first use of this AvailablePlugin, then
            // returns that same instance. Creating it builds another PluginLibrary, which rescans
            // the startup folder.
            if (availablePlugin.Plugin == null)
            {
                availablePlugin.Plugin = new PluginLibrary().CreateInstance
                    (availablePlugin.PluginType);
                availablePlugin.Plugin.Initialise(this.m_region);
            }
            return availablePlugin.Plugin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private LoadedPlugin FindCachedPlugin(string name)
        {
            // When the program runs from a folder ending in \configuration (any case), an entry
            // matches if its lower-cased FullNameWithoutExtension plus ".vshost" contains name. So
            // Foo.Bar gives foo.bar.vshost, which matches bar.vshost. Otherwise Name must equal
            // name exactly.
            if (Application.StartupPath.EndsWith("\\configuration", true, null))
            {
                return this.m_pluginCache.Find((LoadedPlugin pl) =>
                    (pl.FullNameWithoutExtension.ToLower() + ".vshost").Contains(name));
            }
            return this.m_pluginCache.Find((LoadedPlugin pl) => pl.Name == name);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private LoadedPlugin FindCachedPlugin(Type pluginType)
        {
            return this.m_pluginCache.Find((LoadedPlugin pl) =>
                pl.FullNameWithoutExtension == pluginType.FullName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsSystemPlugin(IWISCEPlugin plugin)
        {
            return plugin is IPiSystemPlugin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsEndPlugin(IWISCEPlugin plugin)
        {
            return plugin is IWISCEndPluginPlugin;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EndPlugin(IWISCEPlugin plugin)
        {
            // Published before AfterEnd and once per ended plugin, so unloading three end plugins
            // publishes it three times.
            this.m_deviceBroker.PublishEvent("ENDLOADEDPLUGINS",
                 string.Empty, true);
            if (plugin != null)
            {
                ((IWISCEndPluginPlugin)plugin).AfterEnd(this.m_region);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowSystemPluginView(IWISCEPlugin plugin)
        {
            ((IPiSystemPlugin)plugin).ShowView(this.m_region);
        }

        #region IDisposable implementation
    
        protected virtual void Dispose(bool disposing)
        {
            // Published once here ahead of UnloadPlugins, which publishes it again for each end
            // plugin. The calling thread then blocks for 500 ms.
            this.m_deviceBroker.PublishEvent("ENDLOADEDPLUGINS",
                 string.Empty, true);
            this.UnloadPlugins("Client closed");
            Thread.Sleep(500);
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
