using System.ComponentModel;
using System.Windows.Forms;

namespace Miratia.WISCE.UIComponents
{
	/// <summary>
	/// Class of static functions intended to make it easier to use WISCEChart, WISCEPluginControl and WISCERegisterMap.
	/// </summary>
	[LicenseProvider(typeof(ControlLicenseProvider))]
    public class ControlUtils
    {
        /// <summary>
        /// Licence is validated once per AppDomain, before the first helper call.
        /// </summary>
        static ControlUtils()
        {
            LicenseManager.Validate(typeof(ControlUtils));
        }

        /// <summary>
        /// Locate a WISCEPluginControl within a container.
        /// </summary>
        /// <remarks>
        /// Hunts recursively within the supplied container for a <see cref = "WISCEPluginControl">WISCEPluginControl</see>.
        /// </remarks>
        /// <returns>WISCEPluginControl if one was found, otherwise null.</returns>
        /// <example>
        /// This example searches the form for a WISCEPluginControl and then selects a filter to plot. 
        /// <code>
        /// FrequencyData data = new FrequencyData();
        /// data.Response = ControlUtils.FindWISCEPluginControl(this).BuildFilter("FILTER", 10000);
        /// WISCEChart1.DataSource = data;
        /// </code>
        /// </example>
        public static WISCEPluginControl FindWISCEPluginControl(Control parentControl)
        {
			if (parentControl is WISCEPluginControl)
				return ((WISCEPluginControl)parentControl);
			foreach (Control child in parentControl.Controls)
			{
				WISCEPluginControl found = FindWISCEPluginControl(child);
				if (found != null)
					return (found);
			}
			return (null);
        }
    }
}
