/*
 * Finds the tool's binary folder once per process in the static constructor, then hooks
 * process-exit and assembly-resolve handlers on the current AppDomain. The path comes from the
 * WISCEPath app setting when that setting is present, or else from the registry, with a bin folder
 * appended. Six native handle fields and the LoadLibrary and FreeLibrary imports sit next to the
 * core accessors, which hand out the program's core (WISCECore.Data). Where the install folder is
 * missing, assemblies are looked for in the program's own folder.
 */
using System;
using System.Configuration;
using Microsoft.Win32;
using System.Reflection;
using Miratia.WISCE.Common.ICore;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Miratia.WISCE.Common;

namespace Miratia.WISCE
{
    /// <summary>
    /// Automation interface
    /// </summary>
    public class WISCEAutomation : IWISCEAutomation
    {
        private static string registryKeyPath;
        private static string installPath;

        /// <summary>
        /// Locates the installation and hooks the process events
        /// </summary>
        static WISCEAutomation()
        {
            registryKeyPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Miratia Microelectronics\\WISCE";
            installPath = string.Empty;

            AppDomain domain = AppDomain.CurrentDomain;
            string configuredPath = ConfigurationManager.AppSettings["WISCEPath"];
            // A configured path is used verbatim with no bin check, so it must name the binaries
            // folder itself.
            if (configuredPath != null)
            {
                installPath = configuredPath;
            }
            else
            {
                // Registry.GetValue returns null when the key is missing and string.Empty when
                // only the value is missing; the ?? covers the first case, so installPath is never
                // null. An install folder D becomes D\bin, and an empty result becomes \bin.
                installPath = (string)Registry.GetValue(registryKeyPath, "Installation directory", string.Empty) ?? string.Empty;
                if (!installPath.EndsWith("bin", StringComparison.CurrentCultureIgnoreCase))
                    installPath += "\\bin";
            }

            domain.ProcessExit += new EventHandler(OnProcessExit);
            // The static constructor runs before WISCEAutomation is first used, so the resolver is
            // in place before any of the tool's assemblies is requested.
            domain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
        }

        #region Miratia.WISCE.WISCEAutomation.IWISCEAutomation Members

        /// <summary>
        /// Gets the core object that controls the low-level operation of WISCE.
        /// </summary>
        public IWISCECore TheWISCECore
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
            	return GetWISCECore();
            }
        }

        #endregion

        /// <summary>
        /// Gets the core object
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Miratia.WISCE.Common.ICore.IWISCECore GetWISCECore()
        {
        	return Miratia.WISCE.Core.WISCECore.Data;
        }

        /// <summary>
        /// Each handle starts at IntPtr.Zero, the value LoadLibrary returns when loading fails.
        /// </summary>
        private static IntPtr libraryHandle1 = IntPtr.Zero;
        private static IntPtr libraryHandle2 = IntPtr.Zero;
        private static IntPtr libraryHandle3 = IntPtr.Zero;
        private static IntPtr libraryHandle4 = IntPtr.Zero;
        private static IntPtr libraryHandle5 = IntPtr.Zero;
        private static IntPtr libraryHandle6 = IntPtr.Zero;

        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary(string dllToLoad);

        [DllImport("kernel32.dll")]
        private static extern bool FreeLibrary(IntPtr hModule);


        /// <summary>
        /// Ini logging
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void InitLogging()
        {
            Logging.InitLog("WISCE Automation", true);
        }

        /// <summary>
        /// Release the handles
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void OnProcessExit(object sender, EventArgs e)
        {
            CleanUp();
        }

        /// <summary>
        /// Clean up
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void CleanUp()
        {
            Logging.CloseLog("WISCE Automation");
        }

        /// <summary>
        /// Needed to find the Assemblies
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
        {
        	string file = System.IO.Path.Combine(GetInstallationPath(), new AssemblyName(args.Name).Name + ".dll");
        	return System.IO.File.Exists(file) ? Assembly.LoadFrom(file) : null;
        }

        /// <summary>
        /// Get the path to the installation directory
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string GetInstallationPath()
        {
        	return System.IO.Directory.Exists(installPath) ? installPath : AppDomain.CurrentDomain.BaseDirectory;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public WISCEAutomation()
        {
        }
    }
}
