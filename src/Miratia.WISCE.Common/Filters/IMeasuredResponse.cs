/*
 * Contract for a response curve built from measurements: Configure loads a whole set from an array
 * or a string, AddMeasurement appends one point, and the getters read points back or give the
 * response at any frequency, each with a flag choosing dB or linear values.
 */
using Miratia.WISCE.Common;

namespace Miratia.WISCE.Common.Filters
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[Scope(Scope.ScopeExtent.CommonInterfaces)] public interface IMeasuredResponse
	{
		WM_RESULT Configure(WMMeasurement[] measurements, bool isDbResponse);

		WM_RESULT Configure(string measurementString, bool isDbResponse);

		WM_RESULT AddMeasurement(double frequency, double response, bool isDbResponse);

		WM_RESULT AddMeasurement(WMMeasurement measurement, bool isDbResponse);

		WM_RESULT AddMeasurement(string measurementString, bool isDbResponse);

		void Clear();

		int GetMeasurementCount();

		WMMeasurement GetMeasurement(int index, bool isDb);

		string GetMeasurements(bool isDb);

		double GetResponse(double frequency, bool isDb);
	}
}
