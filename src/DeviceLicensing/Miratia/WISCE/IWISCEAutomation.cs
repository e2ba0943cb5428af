using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE
{
    /// <summary>
    /// Automation interface
    /// </summary>
    public interface IWISCEAutomation
    {
        /// <summary>
        /// Gets the core object that controls the low-level operation of WISCE.
        /// </summary>
        IWISCECore TheWISCECore { get; }
    }
}
