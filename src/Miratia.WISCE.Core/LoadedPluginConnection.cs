namespace Miratia.WISCE.Core
{
    public partial class LoadedPlugin
    {
        /// <summary>
        /// The plugin's title
        /// </summary>
        public string Name
        {
            get { return plugin.Title; }
        }

        /// <summary>
        /// The device region the plugin was loaded for, through which it reaches its system
        /// </summary>
        public DataRegion Connection
        {
            get { return region; }
        }

        /// <summary>
        /// The plugin's coefficient operations; null when the plugin writes no coefficients
        /// </summary>
        public Miratia.WISCE.Plugins.ICoefficientOperations Operations
        {
            get { return plugin as Miratia.WISCE.Plugins.ICoefficientOperations; }
        }
    }
}
