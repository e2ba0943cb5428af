/*
 * Declares the control surface of a watchdog: commands return a WM_RESULT, and timeout and warning
 * values travel as strings. The panel's Search calls Reset, Enable, then BeginPolling, stopping at
 * the first failure.
 */
using Miratia.WISCE.Common.ICore;

namespace Miratia.WISCE.Common.ICore
{
	/// <summary>
	/// IWatchdog
	/// 
	/// Simple interface to the 'onboard' Watchdog
	/// </summary>
	public interface IWatchdog
	{
		WM_RESULT Enable( );

		WM_RESULT Disable( );

		WM_RESULT Reset( );

		bool IsEnabled( );

		bool IsTimedOut( );

		string GetTimeoutValue( );

		string[] GetTimeoutValues( );

		WM_RESULT SetTimeoutValue( string value );

		WM_RESULT BeginPolling( );

		WM_RESULT EndPolling( );

		bool IsPolling( );

		int GetPollingInterval( );

		void SetPollingInterval( int interval );

		bool HasWarning( );

		/// <summary>
		/// The panel calls this only when HasWarning is true, and shows an empty string otherwise.
		/// </summary>
		string GetWarningValue( );

		string[] GetWarningValues( );

		WM_RESULT SetWarningValue( string value );
	}
}
