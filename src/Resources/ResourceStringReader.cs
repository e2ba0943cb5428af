/*
 * Loads a second embedded resource the same way as ResourceDataReader and reads length-prefixed
 * strings from it by byte offset. The static constructor decodes the whole resource into
 * ResourceBytes once. ReadString then parses the same one-, two- or four-byte size prefix and
 * decodes that many bytes as text.
 */
using System;
using System.Reflection;
using System.Text;

namespace Resources
{
    class ResourceStringReader
    {
        internal static readonly byte[] ResourceBytes;
        static ResourceStringReader()
        {
            if (ResourceBytes == null)
            {
				var resourceName = @"Rmx4Q2xpZW50Q29tbW9uJA==";
				var nameBytes = System.Convert.FromBase64String(resourceName);
				resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                var stream = Assembly.GetExecutingAssembly().
                    GetManifestResourceStream(resourceName);
                ResourceBytes = StreamDecoder.DecodeSafe(0x61, stream);
            }

        }    // cctor()

        internal static String ReadString(int offset)
        {
            int length = 0;
            // The prefix counts bytes, not characters, so a five-character string has length 10.
            if ((ResourceBytes[offset] & 0x80) == 0)
            {
                length = ResourceBytes[offset];
                offset++;
            }
            else if ((ResourceBytes[offset] & 0x40) == 0)
            {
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
            
            if (length < 1)
            {
                return string.Empty;
            }

            // Encoding.Unicode is little-endian UTF-16, and the result is interned, so equal
            // strings share one instance.
            var text = Encoding.Unicode.GetString(
                ResourceBytes, offset, length);
            return string.Intern(text);
        }    // ReadString()
    }    // end of class ResourceStringReader
}    // end of namespace Resources
