/*
 * Declares a license runtime, a machine identity, license data and a license client whose members
 * each return at once: reference results are null, IsValid, Matches and Verify give false, and
 * IsAvailable gives true. The events accept and discard handlers, so none is ever raised. Every
 * member carries NoInlining, which stops the JIT from inlining it, so each call stays a real call.
 */
namespace LicenseProtection
{
	internal partial class LicenseRuntime
	{
		private static DMJHBPBOCLIPMNFDCIHCKLDLBMHPALMKDFPC currentLicense;
		internal static bool initialized;
		internal static bool validated;
		internal static  System.Threading.Timer refreshTimer;
		internal static  System.Threading.Timer watchdogTimer;
		private static  ABJAIJENBCPDGCFFHNFNDKEELOILLNCFEPFF statusChangedHandler;
		private static  ABJAIJENBCPDGCFFHNFNDKEELOILLNCFEPFF verifiedHandler;
		private static  LLNAHKLJDJLOLIJALALGIBICFJKLDIFAAPHG updateFailedHandler;
		internal static bool networkLost;
		/// <summary>
		/// The add and remove accessors have empty bodies, so += and -= on StatusChanged keep no
		/// handler and the event can never invoke one.
		/// </summary>
		internal static  event ABJAIJENBCPDGCFFHNFNDKEELOILLNCFEPFF StatusChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add { }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove { }
		}

		/// <summary>
		/// Same empty accessors as StatusChanged: handlers attached to Verified are dropped.
		/// </summary>
		internal static  event ABJAIJENBCPDGCFFHNFNDKEELOILLNCFEPFF Verified
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add { }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove { }
		}

		/// <summary>
		/// Public, unlike the other two events, yet it likewise drops every handler given to it.
		/// </summary>
		public static  event LLNAHKLJDJLOLIJALALGIBICFJKLDIFAAPHG UpdateFailed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			add { }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			remove { }
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void HandleWatchdog()
		{
		}

		/// <summary>
		/// Takes a single object state argument, the shape of System.Threading.TimerCallback, so it
		/// can serve as a timer callback; the body does nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void WatchdogCallback(object state)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void HandleWatchdogRetry()
		{
		}

		/// <summary>
		/// Same callback shape as WatchdogCallback and likewise returns at once.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void WatchdogRetryCallback(object state)
		{
		}

		/// <summary>
		/// Returns the default value of the license type, which is null if that type is a class; no
		/// field is consulted.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static DMJHBPBOCLIPMNFDCIHCKLDLBMHPALMKDFPC GetCurrentLicense()
		{
			return default(DMJHBPBOCLIPMNFDCIHCKLDLBMHPALMKDFPC);
		}

		/// <summary>
		/// None of the three SaveLicense overloads touches its arguments, so a null path or null
		/// array raises nothing here.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SaveLicense(string path)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SaveLicense(byte[] data)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SaveLicense(byte[] data, string path)
		{
		}

		/// <summary>
		/// Always returns null, so callers must cope with a missing byte array.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] GetLicenseBytes()
		{
			return default(byte[]);
		}

		/// <summary>
		/// Like the other overload, it ignores its argument and changes no state.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetLicenseSource(string path)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetLicenseSource(byte[] data)
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LicenseRuntime()
		{
		}
	}

	internal class MachineIdentity
	{
		internal static string cachedId;
		/// <summary>
		/// IsValid gives false while IsAvailable gives true, so a caller sees the identity as
		/// available but never valid.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool IsValid()
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool IsAvailable()
		{
			return true;
		}

		/// <summary>
		/// Both GetId overloads return null, whatever the six flags passed to the second.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetId()
		{
			return default(string);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetId(bool option1, bool option2, bool option3, bool option4, bool option5, bool option6)
		{
			return default(string);
		}

		/// <summary>
		/// Returns false for every id, null included.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool Matches(string id)
		{
			return false;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MachineIdentity()
		{
		}
	}

	internal class LicenseData
	{
		internal static byte[] rawData;
		/// <summary>
		/// Returns false for every input, so no data ever verifies.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool Verify(byte[] data)
		{
			return false;
		}

		/// <summary>
		/// Encode, Decode and Transform each return null, so Decode(Encode(x)) yields null rather
		/// than x.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] Encode(byte[] data)
		{
			return default(byte[]);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] Decode(byte[] data)
		{
			return default(byte[]);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] Transform(byte[] data)
		{
			return default(byte[]);
		}

		/// <summary>
		/// Load and LoadEmbedded both return null and read nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] Load()
		{
			return default(byte[]);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static byte[] LoadEmbedded()
		{
			return default(byte[]);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LicenseData()
		{
		}
	}

	internal class LicenseClient
	{
		/// <summary>
		/// Returns null without using the address or the data, so no request is made.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static byte[] Send(string address, byte[] data)
		{
			return default(byte[]);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public LicenseClient()
		{
		}
	}
}
