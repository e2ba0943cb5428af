/*
 * Provides signature, encryption, hashing and key operations on byte arrays, each returning a
 * fixed result. Verification returns false for any input, and every byte-array method returns
 * null, so a caller that uses a result without checking it will get a NullReferenceException.
 */
using System.Runtime.CompilerServices;
using OPEKLOJGLGMLGJGBMDLKHELDHOCBBGACFELC;

namespace LicenseRuntime
{
	internal class LicenseCrypto
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool VerifySignature(byte[] e)
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] EncryptData(byte[] e)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] DecryptData(byte[] e)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] ComputeHash(byte[] e)
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static byte[] GetPublicKey()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte[] GetKeyData()
		{
			return null;
		}

		/// <summary>
		/// Starts as an empty array rather than null, unlike what GetKeyData returns, and no method
		/// here reads it.
		/// </summary>
		internal static byte[] KeyData = new byte[0];
	}
}
