using System;
using System.ComponentModel;
using System.IO;
using Miratia.WISCE.Core;
using Xunit;
using ProductLicence = Miratia.WISCE.Licence.LicenseManager;

namespace Miratia.WISCE.Tests.Licence
{
    public class LicenceTests
    {
        [LicenseProvider(typeof(ProductLicence.Provider))]
        class GuardedByTheProductLicence
        {
        }

        [Fact]
        public void NoLicenceAndAMadeUpLicenceFileAreBothInvalid()
        {
            Assert.False(ProductLicence.IsInternal);
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ProductLicence.ReInitializeWelrotecLicenseProvider(folder, folder);
            ProductLicence.TryLoadLicense(null);
            Assert.False(ProductLicence.IsLicenceValid());

            File.WriteAllText(ProductLicence.LicenseFilePath, "made-up licence");
            ProductLicence.TryLoadLicense(null);
            Assert.False(ProductLicence.IsLicenceValid());
            Assert.Equal("UNKNOWN", ProductLicence.GetLicencedCompanyName("AlgorithmPackager"));
        }

        [Fact]
        public void ATypeGuardedByTheProductLicenceIsRefused()
        {
            Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(GuardedByTheProductLicence)));
        }

        [Fact]
        public void ALicensedCoreTypeOfThisProgramCanBeUsed()
        {
            // RegionChangeElement validates its per-type licence in its static constructor
            Assert.NotNull(LicenseManager.Validate(typeof(RegionChangeElement), null));
            Assert.NotNull(new RegionChangeList());
        }
    }
}
