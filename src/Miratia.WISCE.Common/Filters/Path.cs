/*
 * Signal path of a DRC block: ADCPath 0, DACPath 1, UnknownPath 2.
 */
using Miratia.WISCE.Common;


namespace Miratia.WISCE.Common.Filters
{
	[Scope(Scope.ScopeExtent.CommonInterfaces)] public enum Path
	{
		ADCPath,
		DACPath,
		UnknownPath

	}
}
