// Stand-in for the Welrotec licence runtime (the VelriVia client), which can't be had. The licence
// wrapper (the licence part's WelrotecLicenseProvider) only names these types; the runtime holds no licence, so
// through it no feature, key or licence file is ever valid.
using System.Collections.Generic;

namespace VelriVia
{
    public interface ILicensing { }

    public interface IFeature { }

    public interface IFeatureCollection : IEnumerable<IFeature> { }

    public interface ICapabilityRequestData { }
}
