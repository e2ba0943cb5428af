/*
 * Gives a string property a fixed drop-down of display-type names in a property grid, and checks
 * the licence once before the type is first used.
 */
using System.ComponentModel;
using Miratia.WISCE.Common.ICore;
using System.Windows.Forms;
using Miratia.WISCE.Plugins;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.UIComponents
{
    [LicenseProvider(typeof(WisceLicenseProvider))]

    public class ElementConverter : StringConverter
    {
        static ElementConverter()
        {
            // If validation throws, type initialisation fails and the converter cannot be used.
            LicenseManager.Validate(typeof(ElementConverter));
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // True limits editing to the listed names, with no free text.
            return true;
        }

        /// <summary>
        /// The display types a FieldLabel shows.
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The names are listed in this order.
            return new StandardValuesCollection(new string[] { "UserValue", "Web", "Value", "Name", "Descript", "Alarm", "Global", "Nominal", "Summary", "Extra", "Text", "WorstCase" });
        }
    }
}
