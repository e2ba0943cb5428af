using System;
using Miratia.WISCE.Plugins;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Properties of the core that the plug-in factory reads
    /// </summary>
    public static class GlobalProperties
    {
        /// <summary>
        /// The version a program built without version information reports
        /// </summary>
        public const string CODE_VERSION = "0.0.0.0";
    }

    /// <summary>
    /// Matches a text against several parts at once (the plug-in library's file name checks)
    /// </summary>
    public static class FlexibleString
    {
        public static bool ContainsMultiple(string[] parts, StringComparison comparison, string text)
        {
            return Array.Exists(parts, part => text.IndexOf(part, comparison) >= 0);
        }

        public static bool EndsWithMultiple(string[] endings, StringComparison comparison, string text)
        {
            return Array.Exists(endings, ending => text.EndsWith(ending, comparison));
        }
    }

    public enum ExceptionCategory
    {
        Device
    }

    /// <summary>
    /// A request the core cannot serve, by the area it concerns
    /// </summary>
    public class WISCEException : Exception
    {
        public WISCEException(ExceptionCategory category, string message, Exception innerException)
            : base(message, innerException)
        {
            Category = category;
        }

        public ExceptionCategory Category { get; private set; }
    }

    public static class PluginInitialiser
    {
        /// <summary>
        /// Hands a plug-in that is a core client the core and the region it works on
        /// </summary>
        public static void Initialise(this IWISCEPlugin plugin, DataRegion region)
        {
            IWISCECoreClient client = plugin as IWISCECoreClient;
            if (client != null)
            {
                client.Core = WISCECore.Data;
                client.Region = region;
            }
        }
    }

    public partial class LoadedPlugin
    {
        /// <summary>
        /// Loads a plugin found under the given full name
        /// </summary>
        public LoadedPlugin(DataRegion region, IWISCEPlugin plugin, string fullName)
            : this(region, plugin)
        {
            FullNameWithoutExtension = fullName;
        }

        public string FullNameWithoutExtension { get; private set; }

        public bool ValidationRequired { get; set; }

        /// <summary>
        /// Passes a host event to the plugin
        /// </summary>
        public void WISCEEvent(WISCEEventArgs wisceEvent)
        {
            plugin.OnWISCEEvent(this, wisceEvent);
        }
    }
}
