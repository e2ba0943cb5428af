// Stand-in for the wrapper around the IntelliLock licence runtime, which can't be had: it holds no
// key and grants nothing. It is made only when an assembly carries a LicenseKeyAttribute.
using System;

namespace Miratia.WISCE.Licence.IntelliLock
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class LicenseKeyAttribute : Attribute
    {
        public string Key { get; set; }
        public string Module { get; set; }
        public int KeyIndex { get; set; }
    }

    public class IntelliLockLicenseProvider
    {
        public IntelliLockLicenseProvider(string key, string module, int keyIndex)
        {
        }

        /// <summary>
        /// Clears the stored licence key; the stand-in stores none.
        /// </summary>
        public void ClearKey()
        {
        }
    }
}
