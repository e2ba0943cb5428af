using System;
using System.Linq;

using System.Windows.Forms;
using System.Drawing;

namespace Miratia.WISCE.Plugins
{
    /// <summary>
	/// Basic definition of a WISCE plug-in
	/// </summary>
	public interface IWISCEPlugin
    {
        /// <summary>
        /// Provides a title for this plug-in
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Allows the WISCE host to refer to a specific revision of the plugin framework
        /// </summary>
        WMRevision Version { get; }

        /// <summary>
        /// Allows the WISCE host to request the plug-in to perform special processing when notified of WISCE events
        /// </summary>
        /// <param name="sender">Programmatic source of the event</param>
        /// <param name="e">Arguments that describe the event</param>
        void OnWISCEEvent(Object sender, EventArgs e);
    }

    /// <summary>
    /// A plug-in that exposes a user interface to the user, which is mean't to service a non-singular window
    /// that can be included in a wider environment, e.g. a TabPage
    /// </summary>
	public interface IWISCEPluginUI
	{
        /// <summary>
        /// When implemented, allows the WISCE host to integrate this plug-in into a display area
        /// </summary>
        Control UIControl { get; }
    }

    public interface IWISCEPluginErrorProvider
    {
        /// <summary>
        /// Allows the WISCE host to integrate this plug-in into a display area.
        /// 
        /// Each user control has its own error provider for displaying validation fails
        /// These are combined together in the main window to allow friendlier messages to be
        /// produced for the user. Becuase these are windows elements of type ErrorProvider 
        /// that directly interact with other elements the WISCE Host has implemented it as
        /// a specified support interface similar to IWISCEPluginUI due to requiring a similar 
        /// structure for extracting this data from the user control and hence WISCECore.
        /// </summary>
        ErrorProvider PluginErrorProvider { get; }
    }

    /// <summary>
    /// A plug-in that runs in the context of the WISCE host and can appear either as a primary window, a menu extension
    /// a configuration dialog, or anywhere else. The minimum requirement is a presence on the menu system
    /// </summary>
	public interface IWISCESystemPlugin : IWISCEPlugin
	{
        /// <summary>
        /// Allows the plug-in a menu presence that will not be owned by any specific device or revision.
        /// At a minimum, this will always be added to the "Help | About" menu
        /// </summary>
        ToolStripMenuItem PluginMenuItem { get; }
	}

    /// <summary>
    /// A system plug-in that outputs a user interface
    /// </summary>
    public interface IWISCESystemPluginUI :  IWISCESystemPlugin, IWISCEPlugin, IWISCEPluginUI
    {
        /// <summary>
        /// Allows the plug-in to select an icon that will be shown on the system tabs. If the plug-in does not
        /// specify an icon, a default will be used.
        /// </summary>
        System.Drawing.Icon PaneIcon { get; }

        /// <summary>
        /// When no plug-in with this name is currently active, the host will issue an activation event to notify
        /// it to load UI components. Once loaded, the plug-in is expected to persist across further events and
        /// perform specific updates to the UI components dependent on the event.
        /// </summary>
        event System.EventHandler OnShowPlugin;
    }
}
