/*
 * Names three places a license can come from, numbered zero to two.
 */
namespace IntelliLock.Licensing
{
       internal enum LicenseLocation
       {
              Inbuilt = 0,
              ExternalAssembly = 1,
              HDD = 2
       }
}
