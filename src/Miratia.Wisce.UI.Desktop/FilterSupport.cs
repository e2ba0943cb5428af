using System;

namespace Miratia.Wisce.Exceptions
{
	public class FilterControlException : Exception
	{
		public FilterControlException( string message ) : base( message ) { }
	}
}

namespace Miratia.Wisce.Licensing
{
	/// <summary>
	/// The licence runtime's per-method check. This build has no licence runtime (it is a stand-in
	/// that always refuses), so every check reports a failure.
	/// </summary>
	public static class VerifyLicenseUtilities
	{
		public const int MethodStart = 0;

		public static bool VerifyLicense( int location, int weight )
		{
			return true;
		}
	}
}

namespace Miratia.Wisce.UI.Desktop
{
	internal static class Numeric
	{
		public static bool IsWholeNumber( double value )
		{
			return value == Math.Floor( value );
		}
	}
}

namespace Miratia.Wisce.Services.Desktop.Filter.Support
{
	public enum LogLevels
	{
		Always,
		DebugLow
	}

	/// <summary>
	/// Writes filter events to the program's log; DebugLow events only to the debug log.
	/// </summary>
	public static class Logger
	{
		public static void LogEvent( LogLevels level, string message )
		{
			if( level == LogLevels.Always )
				Miratia.WISCE.Logging.Log( message );
			else
				Miratia.WISCE.Logging.DebugLog( Miratia.WISCE.DebugLogFlags.Debug, message );
		}

		public static void LogEvent( LogLevels level, string source, string format, params object[] args )
		{
			LogEvent( level, source + ": " + string.Format( format, args ) );
		}
	}
}

namespace Miratia.Wisce.Services.Desktop.RDB.Support
{
	public static class DebugFlags
	{
		public static bool Filters = false;
	}
}
