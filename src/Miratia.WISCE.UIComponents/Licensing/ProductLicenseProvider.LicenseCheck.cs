// The licence check of ProductLicenseProvider. The licence runtime that would read and verify the
// licence file can't be had (stand-in: stubs/IntelliLock), so no licence is granted.
namespace Licensing
{
    using System;
    using System.ComponentModel;

    internal partial class ProductLicenseProvider : LicenseProvider
    {
        public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
        {
            if (allowExceptions)
                throw new LicenseException(type, instance);
            return null;
        }
    }
}
