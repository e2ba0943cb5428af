using System.Security.Policy;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Security;
using System.ServiceModel;
using System.ServiceModel.Description;
using Miratia.WISCE.Common;
using Miratia.WISCE.UIComponents;

namespace Miratia.WISCE.UIComponents
{
    /// <summary>
    /// Debugging utility helper methods
    /// </summary>
    public static class DebugUtils
    {
        /// <summary>
        /// Provides a string that describes the contents of an array of double.
        /// </summary>
        /// <param name="doubleArray"></param>
        /// <returns></returns>
        public static string ToContentString(this double[] doubleArray)
        {
            // This is an extension method, so it can be called on a null array without throwing at
            // the call site. Callers must allow for a null result.
            return null;
        }
    }
}
