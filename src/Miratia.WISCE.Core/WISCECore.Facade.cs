namespace Miratia.WISCE.Core
{
    public static partial class WISCECore
    {
        public delegate void PluginInstantiated(object plugin);

        /// <summary>
        /// Whether this is one of the maker's own machines: the licence manager's internal flag,
        /// which a buyer build never sets.
        /// </summary>
        public static bool IsMiratiaMachine()
        {
            return Miratia.WISCE.Licence.LicenseManager.IsInternal;
        }
    }
}
