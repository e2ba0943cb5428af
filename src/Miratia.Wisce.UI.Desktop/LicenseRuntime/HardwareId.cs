/*
 * Answers hardware-identity queries with fixed results: both availability checks return true, both
 * id getters return null whatever flags they are given, and matching any string returns false.
 */
using System.Runtime.CompilerServices;
using OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC;

namespace LicenseRuntime
{
	internal class HardwareId
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsAvailable()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSupported()
		{
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetHardwareId()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetHardwareId(bool e, bool s, bool ab, bool ac, bool ad, bool ae)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool MatchesHardwareId(string e)
		{
			return false;
		}

		/// <summary>
		/// Starts as an empty string, and no method in this class reads or writes it.
		/// </summary>
		internal static string CachedHardwareId = "";
	}
}
