/*
 * Finds plugin types in the assemblies of the program's startup folder and decides which of them
 * may be offered. The constructor scans at once. Each file that passes IsPluginDLL and the
 * exclusion list is loaded and its first non-interface type taken. That type is kept unless it is
 * a global plugin that IsPluginLicensed rejects or it carries LicenseProviderAttribute. The kept
 * types are split into global and device plugins by GlobalPluginAttribute, and CreateInstance
 * builds a plugin from a chosen type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Windows.Forms;
using Miratia.WISCE.Plugins;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.Common;
using Miratia.WISCE.Licence;
using Comparison = System.StringComparison;

namespace Miratia.WISCE.Core
{
    public class PluginLibrary : IDisposable
    {
        #region Members

        /// <summary>
        /// Filled by the scan in the constructor. AvailablePlugins hands out this same list, not a
        /// copy.
        /// </summary>
        private List<AvailablePlugin> m_availablePlugins;

        #endregion

        #region Constructor

        public PluginLibrary()
        {
            this.InitialiseLibrary();
        }
        
        #endregion

        #region Properties

        public List<AvailablePlugin> AvailablePlugins
        {
            get
            {
                return this.m_availablePlugins;
            }
        }

        public List<AvailablePlugin> AvailableGlobalPlugins
        {
            get
            {
                // A type counts as global only with exactly one GlobalPluginAttribute declared on
                // itself, ignoring inherited ones. Each read filters into a new list.
                return this.m_availablePlugins.FindAll((AvailablePlugin plugin) => (plugin.PluginType.GetCustomAttributes(typeof(GlobalPluginAttribute), false).Length == 1));
            }
        }

        public List<AvailablePlugin> AvailableDevicePlugins
        {
            get
            {
                // Types with no GlobalPluginAttribute of their own count as device plugins.
                return this.m_availablePlugins.FindAll((AvailablePlugin plugin) => (plugin.PluginType.GetCustomAttributes(typeof(GlobalPluginAttribute), false).Length == 0));
            }
        }

        #endregion

        #region Methods

        private void InitialiseLibrary()
        {
            this.m_availablePlugins = new List<AvailablePlugin>();
            // Every new PluginLibrary loads and inspects the startup folder's assemblies again.
            this.FindPluginsFromPaths(new string[] { Application.StartupPath });
        }
    
        public IWISCEPlugin CreateInstance(Type pluginType)
        {
            // The type needs a public parameterless constructor, or Activator throws
            // MissingMethodException. A type not implementing IWISCEPlugin fails the cast with
            // InvalidCastException.
            return (IWISCEPlugin)Activator.CreateInstance(pluginType);
        }
        
        public Type FindInstance(string fileName)
        {
            // Path.Combine returns fileName unchanged when it is already rooted. So the full paths
            // from FindPluginsFromDLLs are used as given, while bare names are looked for in the
            // startup folder.
            string text = Path.Combine(Application.StartupPath, fileName);

            if (File.Exists(text) == true)
            {
                Assembly assembly = Assembly.LoadFrom(text);
                Type[] types = assembly.GetTypes();
                Type[] array = types;
                // Returns the first non-interface type in the order GetTypes yields them. GetTypes
                // throws ReflectionTypeLoadException when some type in the assembly cannot be
                // loaded.
                for (int i = 0; i < array.Length; i++)
                {
                    Type type = array[i];
                    if (type.IsInterface == false)
                    {
                        return type;
                    }
                }

                throw new Exception(
                    string.Format("Could not find an MEF component inside the {0} DLL",
                    fileName));
            }

            throw new Exception(string.Format("Could not find {0}", fileName));
        }

        public void FindPluginsFromPaths(string[] paths)
        {
            // Results from all paths go into the same list, so a plugin found under two paths is
            // added twice.
            foreach (string path in paths)
            {
                this.FindPluginsFromDLLs(path);
            }
        }

        public void FindPluginsFromDLLs(string path)
        {
            foreach (string text in Directory.GetFiles(path))
            {
                if (this.IsPluginDLL(text))
                {
                    // Keeps only the part after the last backslash, so the exclusion test below
                    // sees the file name and not its folder.
                    string dllName = text.Substring(text.LastIndexOf("\\") + 1);

                    // Files for which FlexibleString.ContainsMultiple returns true against these
                    // host, framework and tool names are skipped before FindInstance loads them.
                    if (FlexibleString.ContainsMultiple(new string[]
                       {
                            "WISCE.dll",
                            "WISCE.Common.dll",
                            "WISCE.Licence.dll",
                            "WISCE.Core.dll",
                            "WISCE.Plugins.dll",
                            "WISCE.DTOs.dll",
                            "WISCE.UI.WPF.dll",
                            ".vshost",
                            "System.",
                            "Microsoft."

                       }, Comparison.InvariantCultureIgnoreCase, dllName) == false) 
                    {
                        // FindInstance and GetPluginFullName both load the assembly. Nothing here
                        // catches their exceptions, so a failure ends the whole scan.
                        AvailablePlugin availablePlugin = new AvailablePlugin(
                            this.FindInstance(text), 
                            this.GetPluginFullName(text));

                        object[] obj = availablePlugin.PluginType.GetCustomAttributes(typeof(GlobalPluginAttribute), false);

                        // A type without GlobalPluginAttribute passes straight on. A global one
                        // passes only when IsPluginLicensed accepts the plugin's FilePath.
                        if ((obj.Length <= 0) || this.IsPluginLicensed(
                            availablePlugin.FilePath))
                        {
                            if (availablePlugin.PluginType.IsInterface == false)
                            {
                                // Types declaring System.ComponentModel.LicenseProviderAttribute
                                // are never added.
                                if (availablePlugin.PluginType.GetCustomAttributes(typeof(
                                    System.ComponentModel.LicenseProviderAttribute), false).Length == 0)
                                {
                                    this.m_availablePlugins.Add(
                                        availablePlugin);
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Accepts names ending in .dll, .vshost.exe or .manifest, ignoring case; a .vshost.exe
        /// counts only when the program runs from a folder whose path ends in bin, and any other
        /// file only when it is a .NET assembly.
        /// </summary>
        public bool IsPluginDLL(string dllName)
        {
            if (FlexibleString.EndsWithMultiple(new string[]
                {
                    ".dll",
                    ".vshost.exe",
                    ".manifest"

                }, Comparison.InvariantCultureIgnoreCase, dllName) == true) 
            {
                if (dllName.EndsWith(".vshost.exe", true, null))
                {
                    if (Application.StartupPath.EndsWith("bin", true, null) == false)
                    {
                        return false;
                    }
                    return dllName.Contains(new FileInfo(dllName).Name);
                }
                // Only BadImageFormatException becomes false. Other failures of GetAssemblyName,
                // such as FileLoadException, reach the caller.
                try
                {
                    AssemblyName.GetAssemblyName(dllName);
                }
                catch (BadImageFormatException)
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public string GetPluginFullName(string dllName)
        {
            Assembly assembly = Assembly.LoadFrom(dllName);
            // The fallback is the path up to its first dot, so C:\Tools\Foo.dll gives
            // C:\Tools\Foo. Paths from the scan end in an accepted extension and so always contain
            // a dot.
            string name = dllName.Substring(0, dllName.IndexOf("."));
            object[] customAttributes = assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (customAttributes.Length == 1)
            {
                // Used only when exactly one AssemblyTitleAttribute is present.
                name = ((AssemblyTitleAttribute)customAttributes[0]).Title;
            }
            return name;
        }

        private bool IsPluginLicensed(string pluginFullName)
        {
            // On the maker's own machines every global plugin counts as licensed; otherwise a
            // valid product of the licence must hold its full name as a capability.
            return LicenseManager.IsInternal || LicenseManager.AllProducts.Exists(
                product => product.IsValid && product.Capabilities.Contains(pluginFullName));
        }

        #region IDisposable implementation
    
        /// <summary>
        /// Nothing is released here. Assemblies loaded during the scan stay loaded in the
        /// application domain.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
               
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
