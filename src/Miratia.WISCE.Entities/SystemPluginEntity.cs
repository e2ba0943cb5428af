/*
 * Wraps one loaded system plug-in UI as an entity. It exposes the plug-in object, an icon for its
 * pane and an OnShowPlugin event. The license is checked once per type before first use.
 */
using System;
using System.Collections.Generic;
using Miratia.WISCE.Core;
using System.Drawing;
using Miratia.WISCE.Plugins;
using Miratia.WISCE.Common;
using System.ComponentModel;

namespace Miratia.WISCE.Entities
{
    [LicenseProvider(typeof(Miratia.WISCE.Common.KeyedLicenceProvider))]
    public class SystemPluginEntity : Entity
    {
        private IWISCESystemPluginUI _plugin;
        /// <summary>
        /// Backing delegate for the OnShowPlugin event's explicit accessors.
        /// </summary>
        private EventHandler _onShowPlugin;

        private static readonly List<SystemPluginEntity> _default = new List<SystemPluginEntity>();

        static SystemPluginEntity()
        {
            LicenseManager.Validate(typeof(SystemPluginEntity));
        }

        public SystemPluginEntity(SystemEntity system, LoadedPlugin loadedPlugin)
            : base(system)
        {
            _plugin = loadedPlugin.Plugin as IWISCESystemPluginUI;
            Name = loadedPlugin.Name;
            lock (_default)
            {
                _default.Add(this);
            }
        }

        /// <summary>
        /// The system plugins created so far
        /// </summary>
        public static IEnumerable<SystemPluginEntity> Default
        {
            get { lock (_default) { return _default.ToArray(); } }
        }

        #region Events
        public event EventHandler OnShowPlugin
        {
            add
            {
            }
            remove
            {
            }
        }
        #endregion

        public IWISCESystemPluginUI Plugin
        {
            get
            {
                return _plugin;
            }
        }

        public Icon PaneIcon
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Has the EventHandler signature (object, EventArgs), so it can be attached to an event of
        /// the plug-in.
        /// </summary>
        private void _plugin_RequestClose(object a, EventArgs b)
        {
        }

        /// <summary>
        /// A plain public method: the class does not declare IDisposable, so a using block will not
        /// accept it and callers must invoke Dispose directly.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
