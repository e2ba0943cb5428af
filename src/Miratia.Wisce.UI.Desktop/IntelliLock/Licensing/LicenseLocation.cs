/*
 * Lists three license locations: Inbuilt, ExternalAssembly and HDD.
 */
namespace IntelliLock.Licensing
{
	internal enum LicenseLocation
	{
		Inbuilt,
		ExternalAssembly,
		HDD
	}
}
