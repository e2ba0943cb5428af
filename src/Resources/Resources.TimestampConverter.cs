/*
 * Turns a pair of uints into a local DateTime. PackParts joins them into one 64-bit count of
 * seconds, and FromUnixSeconds adds that count to an epoch built from stored values and converts
 * the result to local time.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using VelriVia;


namespace Resources
{
    internal static class TimestampConverter
    {
        private static long reserved;
        private static readonly byte[] offsetBytes = ByteArrayFactory.CreateByteArray(
            ResourceDataReader.ReadInt(4886)
        );

        private static long offsetSeconds = ResourceDataReader.ReadInt(4899);

        static TimestampConverter()
        {
            // The bytes are filled from a stored block and reversed on little-endian machines, so
            // the block is read as big-endian on every platform.
            ResourceDataReader.CopyBlockTo(offsetBytes, 4890);

            if (BitConverter.IsLittleEndian)
            {
                Array.Reverse(offsetBytes);
            }

            offsetSeconds = BitConverter.ToInt64(offsetBytes, ResourceDataReader.ReadInt(4903));
        }

        internal static DateTime DateFromParts(
            UIntPair parts
        )
        {
            return FromUnixSeconds(PackParts(parts));
        }

        internal static ulong PackParts(
            UIntPair parts
        )
        {
            // Second is shifted left by a stored amount and OR-ed with First, so First supplies
            // the low bits.
            return (ulong)(
                ((ulong)parts.Second << ResourceDataReader.ReadInt(4854)) | 
                parts.First
            );
        }

        public static DateTime FromUnixSeconds(
            ulong seconds
        )
        {
            var epoch = new DateTime(
                ResourceDataReader.ReadInt(4858),
                ResourceDataReader.ReadInt(4862),
                ResourceDataReader.ReadInt(4866),
                ResourceDataReader.ReadInt(4870),
                ResourceDataReader.ReadInt(4874),
                ResourceDataReader.ReadInt(4878),
                (DateTimeKind)ResourceDataReader.ReadInt(4882)
            );

            // AddSeconds rounds to the millisecond and throws ArgumentOutOfRangeException when the
            // result falls outside the DateTime range.
            return epoch.AddSeconds((double)seconds).ToLocalTime();
        }
    }
}
