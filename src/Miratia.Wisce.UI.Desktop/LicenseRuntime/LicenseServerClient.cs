/*
 * SendRequest accepts a string and a byte payload and always returns null without sending
 * anything.
 */
using System.Runtime.CompilerServices;
using OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC;

namespace LicenseRuntime
{
	internal class LicenseServerClient
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] SendRequest(string e, byte[] s)
		{
			return null;
		}
	}
}
