/*
 * Holds the constants, static caches and native signatures of a provider built on the .NET
 * LicenseProvider base. All static fields are shared by every instance and thread, while the
 * generator words are kept per object. The file calls trade raw handles as integers, so each
 * CreateFile must be followed by ReadFile or WriteFile and then CloseHandle.
 */
namespace Licensing
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing.Drawing2D;
    using System.Management;
    using System.Net.NetworkInformation;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;
    using Miratia.WISCE.Common;

    [DesignTimeVisible(false)]
	internal partial class ProductLicenseProvider : LicenseProvider
	{
		private const int DefaultSeed = 1718264361;
		private const double RealUnitInt = 4.6566128730773926E-10;
		private const double RealUnitUint = 2.3283064365386963E-10;
		private const uint SeedY = 842502087;
		private const uint SeedZ = 3579807591;
		private const uint SeedW = 273326509;
		/// <summary>
		/// Access rights are bit flags: GenericRead | GenericWrite gives 0xC0000000 for a
		/// read-write handle.
		/// </summary>
		private const uint GenericWrite = 0x40000000;
		private const uint GenericRead = 0x80000000;
		/// <summary>
		/// Share modes are flags too; 1 | 2 = 3 lets other handles read and write while this one is
		/// open.
		/// </summary>
		private const uint FileShareRead = 1;
		private const uint FileShareWrite = 2;
		/// <summary>
		/// Dispositions are single values, not flags: CreateNew fails if the file exists,
		/// CreateAlways truncates it, OpenExisting fails if it is absent, and OpenAlways creates it
		/// only when absent.
		/// </summary>
		private const uint CreateNew = 1;
		private const uint CreateAlways = 2;
		private const uint OpenExisting = 3;
		private const uint OpenAlways = 4;
		internal static object lockObject;
		internal static object licenseLock;
		private static SortedList licenseCache;
		private static SortedList validatedLicenses;
		private static bool initialized;
		private static bool licenseChecked;
		internal static byte[] publicKey;
		/// <summary>
		/// These are instance fields, so each provider object keeps its own generator state.
		/// </summary>
		private uint x;
		private uint y;
		private uint z;
		private uint w;
		private uint bitBuffer;
		private uint bitMask;
		internal static byte[] encryptionKey;
		internal static byte[] encryptionIV;
		internal static string licenseFilePath;
		internal static string machineId;
		private static System.Timers.Timer checkTimer;
		private static DateTime lastCheckTime;
		private static byte[] fileHash;
		private static bool fileHashComputed;
		private static string productName;
		private static string productVersion;
		private static string userName;
		private static string companyName;
		private static bool isTrial;
		private static bool isExpired;
		private static object timerLock;
		private static bool shutdownRequested;
		internal static bool isLicensed;
		internal static int daysRemaining;
		private static string licenseText;
		internal static string licenseKey;
		internal static string licenseOwner;
		private static string cachedId1;
		private static bool cachedId1Read;
		private static string cachedId2;
		private static bool cachedId2Read;
		private static string cachedId3;
		private static bool cachedId3Read;
		private static string cachedId4;
		private static bool cachedId4Read;
		private static string cachedId5;
		private static bool cachedId5Read;
		private static string cachedId6;
		private static bool cachedId6Read;
		private static string cachedId7;
		private static bool cachedId7Read;
		private static string cachedId8;
		private static bool cachedId8Read;
		private static string cachedId9;
		private static bool cachedId9Read;

		[DllImport("user32.dll", EntryPoint = "EnableWindow")]
		internal static extern bool EnableWindow(IntPtr p0, bool p1);

		/// <summary>
		/// With p0 as IntPtr.Zero it reports the current executable's path; p2 is the buffer
		/// capacity in characters, and the return is the count copied, or zero on failure.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "GetModuleFileName", SetLastError = true)]
		public static extern uint GetModuleFileName([In] IntPtr p0, [Out] StringBuilder p1, [In][MarshalAs(UnmanagedType.U4)] int p2);

		/// <summary>
		/// Given the pseudo-handle from GetCurrentProcess, it ends this process at once with exit
		/// code p1, skipping finally blocks and finalizers.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "TerminateProcess", CharSet = System.Runtime.InteropServices.CharSet.Auto, SetLastError = true)]
		internal static extern bool TerminateProcess(IntPtr p0, int p1);

		[DllImport("kernel32.dll", EntryPoint = "GetCurrentProcess", CharSet = System.Runtime.InteropServices.CharSet.Ansi, SetLastError = true)]
		internal static extern IntPtr GetCurrentProcess();

		/// <summary>
		/// With p1 as IntPtr.Zero only the low 32 bits of the size come back; 0xFFFFFFFF signals
		/// failure.
		/// </summary>
		[DllImport("kernel32", EntryPoint = "GetFileSize", SetLastError = true)]
		private static extern uint GetFileSize(uint p0, IntPtr p1);

		/// <summary>
		/// p3 receives the bytes read; a nonzero return with p3 at 0 means end of file.
		/// </summary>
		[DllImport("kernel32", EntryPoint = "ReadFile", SetLastError = true)]
		private static extern uint ReadFile(uint p0, byte[] p1, uint p2, ref uint p3, IntPtr p4);

		/// <summary>
		/// Failure returns INVALID_HANDLE_VALUE, seen through this uint as 0xFFFFFFFF.
		/// </summary>
		[DllImport("kernel32", EntryPoint = "CreateFile", SetLastError = true)]
		private static extern uint CreateFile(string p0, uint p1, uint p2, IntPtr p3, uint p4, uint p5, IntPtr p6);

		/// <summary>
		/// Without SetLastError, Marshal.GetLastWin32Error does not report this overload's
		/// failures, and the uint constants need casts for its int parameters.
		/// </summary>
		[DllImportAttribute("kernel32.dll", EntryPoint = "CreateFile")]
		private static extern IntPtr CreateFileHandle(String p0, uint p1, int p2, IntPtr p3, int p4, int p5, IntPtr p6);

		[DllImport("kernel32.dll", EntryPoint = "WriteFile", SetLastError = true)]
		private static extern bool WriteFile(uint p0, byte[] p1, uint p2, ref uint p3, IntPtr p4);

		[DllImport("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
		private static extern bool CloseHandle(uint p0);

		/// <summary>
		/// A first call with p0 as IntPtr.Zero returns ERROR_BUFFER_OVERFLOW (111) and sets p1 to
		/// the size the second call needs.
		/// </summary>
		[DllImport("iphlpapi.dll", EntryPoint = "GetAdaptersInfo", CharSet = CharSet.Ansi)]
		internal static extern int GetAdaptersInfo(IntPtr p0, ref long p1);
	}
}
