using System;
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Plugins
{
    /// <summary>
    /// Marks a plug-in that runs for the whole program (the global region) rather than for one device
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class GlobalPluginAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a plug-in that needs a licence of its own
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class LicencedPluginAttribute : Attribute
    {
    }

    /// <summary>
    /// A system plug-in whose view the host shows for a region
    /// </summary>
    public interface IPiSystemPlugin : IWISCEPlugin
    {
        void ShowView(IDataRegion region);
    }

    /// <summary>
    /// A plug-in that the host tells when it has been ended
    /// </summary>
    public interface IWISCEndPluginPlugin : IWISCEPlugin
    {
        void AfterEnd(IDataRegion region);
    }
}
