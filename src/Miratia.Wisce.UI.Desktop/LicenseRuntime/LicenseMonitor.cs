/*
 * Exposes a static license monitor: three events, start, stop and tick methods, methods to load,
 * apply and read a license, and shared static flags, two System.Threading.Timer fields and handler
 * fields. As shown, every event accessor and void method has an empty body. Subscribing, loading
 * or applying a license therefore changes no state. GetLicense and GetLicenseData return null
 * rather than reading currentLicense.
 */
using System.Runtime.CompilerServices;
using IntelliLock.Licensing;
using System.Windows.Forms;
using System.Threading;
using OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC;
using LicenseRuntime;

namespace LicenseRuntime
{
	internal partial class LicenseMonitor
	{
		/// <summary>
		/// The add and remove bodies are empty, so handlers are never stored in
		/// licenseCheckFinishedHandler and never invoked.
		/// </summary>
		internal static event ABJAIJENBCPDGCFFHNFNDKEELOILLNCFEPFF LicenseCheckFinished
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		internal static event ABJAIJENBCPDGCFFHNFNDKEELOILLNCFEPFF LicenseStatusChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		public static event LLNAHKLJDJLOLIJALALGIBICFJKLDIFAAPHG CurrentLicenseChanged
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			add
			{
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			remove
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void StartMonitoring()
		{
		}

		/// <summary>
		/// The single object parameter matches the TimerCallback signature used by
		/// System.Threading.Timer, and the body does nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void OnMonitorTick(object e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void StopMonitoring()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void OnServerTick(object e)
		{
		}
		
		/// <summary>
		/// Returns null, not currentLicense, so callers must handle a null license.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static DMJHBPBOCLIPMNFDCIHCKLDLBMHPALMKDFPC GetLicense()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LoadLicense(string e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LoadLicense(byte[] e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void LoadLicense(byte[] e, string s)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] GetLicenseData()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ApplyLicense(string e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ApplyLicense(byte[] e)
		{
		}

		/// <summary>
		/// Set once at type load with a new instance; no shown code reads or replaces it.
		/// </summary>
		private static DMJHBPBOCLIPMNFDCIHCKLDLBMHPALMKDFPC currentLicense = new DMJHBPBOCLIPMNFDCIHCKLDLBMHPALMKDFPC();

		internal static bool IsChecked;

		internal static bool IsChecking;

		internal static System.Threading.Timer MonitorTimer;

		internal static System.Threading.Timer ServerTimer;

		private static ABJAIJENBCPDGCFFHNFNDKEELOILLNCFEPFF licenseCheckFinishedHandler;

		private static ABJAIJENBCPDGCFFHNFNDKEELOILLNCFEPFF licenseStatusChangedHandler;

		private static LLNAHKLJDJLOLIJALALGIBICFJKLDIFAAPHG currentLicenseChangedHandler;

		internal static bool IsStopped;
	}
}
