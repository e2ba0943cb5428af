/*
 * Chooses which DRC enable IsDRCEnabled and EnableDRC address: master, ADC or DAC.
 */
namespace Miratia.WISCE.Common.Filters
{
	[Scope(Scope.ScopeExtent.CommonInterfaces)] public enum EnableType
	{
		MasterEnable,
		ADCEnable,
		DACEnable
	}

}
