// The licence manager's resource strings.
namespace Miratia.WISCE.Licence.Properties
{
    internal class Resources
    {
        internal static string LICENCE_EXPIRY_INFORMATION
        {
            // Returns the same literal on every call; nothing is loaded from a resource file.
            get { return "Licence expiry information is shown in the Available Products dialog."; }
        }
    }
}
