/*
 * Loads an embedded manifest resource once, decodes it through StreamDecoder.DecodeSafe and serves
 * typed reads from the resulting bytes by offset. The static constructor fills ResourceBytes
 * before any static member runs, so every read uses the same decoded array. Numeric reads use
 * BitConverter directly at the offset, while CopyBlockTo first parses a variable-length size
 * prefix.
 */
using System;
using System.Reflection;
using System.Text;

namespace Resources
{
    class ResourceDataReader
    {
        internal static readonly byte[] ResourceBytes;
        internal readonly int ResourceOffset;
        static ResourceDataReader()
        {
            if (ResourceBytes == null)
            {
				// The resource name is kept as Base64 of UTF-8 text and turned back into a string
				// before the lookup.
				var resourceName = @"Rmx4Q2xpZW50Q29tbW9uJQ==";
				var nameBytes = System.Convert.FromBase64String(resourceName);
				resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                var stream = Assembly.GetExecutingAssembly().
                    GetManifestResourceStream(resourceName);
                ResourceBytes = StreamDecoder.DecodeSafe(0x61, stream);
            }

        }    // cctor()

        internal static Int32 ReadInt(int offset)
        {
            return BitConverter.ToInt32(
                ResourceBytes, offset);
        }
    
        internal static Int64 ReadLong(int offset)
        {
            return BitConverter.ToInt64(
                ResourceBytes, offset);
        }
    
        internal static Single ReadFloat(int offset)
        {
            return BitConverter.ToSingle(
                ResourceBytes, offset);
        }
    
        internal static Double ReadDouble(int offset)
        {
            return BitConverter.ToDouble(
                ResourceBytes, offset);
        }
    
        internal static void CopyBlockTo(Array destination, int offset)
        {
            int length = 0;
            // Size prefix: a clear top bit means a one-byte length of 0 to 127, top bits 10 mean a
            // 14-bit big-endian length in two bytes, and otherwise a 30-bit length fills four
            // bytes.
            if ((ResourceBytes[offset] & 0x80) == 0)
            {
                length = ResourceBytes[offset];
                offset++;
            }
            else if ((ResourceBytes[offset] & 0x40) == 0)
            {
                // Example: bytes 0x81 0x2C give (1 << 8) | 44 = 300, and the data starts two bytes
                // later.
                length  = (ResourceBytes[offset] & ~0x80) << 8;
                length |= ResourceBytes[offset + 1];

                offset += 2;
            }
            else
            {
                length  = (ResourceBytes[offset] & ~0xC0) << 24;
                length |= ResourceBytes[offset + 1] << 16;
                length |= ResourceBytes[offset + 2] << 8;
                length |= ResourceBytes[offset + 3];

                offset += 4;
            }

            // A zero length leaves the destination untouched.
            if (length < 1)
            {
                return;
            }
            
            // Bytes land in destination from index 0, so it must hold at least length bytes.
            Buffer.BlockCopy(
                ResourceBytes,
                offset, destination, 0, length);
        }    // CopyBlockTo()
    }    // end of class ResourceDataReader
}    // end of namespace Resources
