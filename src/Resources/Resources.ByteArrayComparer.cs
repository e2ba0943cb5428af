/*
 * Compares byte arrays by content so they can serve as keys in hashed collections. Equals checks
 * nulls first, then lengths, then the bytes position by position, and GetHashCode adds up byte
 * values. The loop starts, the loop steps and the returned booleans are all read through
 * ResourceDataReader.ReadInt, so which positions get visited depends on those stored values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using VelriVia;


namespace Resources
{
    internal sealed class ByteArrayComparer : IEqualityComparer<byte[]>
    {
        public ByteArrayComparer()
        {
        }

        public bool Equals(byte[] left, byte[] right)
        {
            if (left == null || right == null)
            {
                // Two nulls are equal, and a null against an array is not.
                return left == right;
            }

            if ((int)ByteArrayLength.GetByteArrayLength(left) != 
                (int)ByteArrayLength.GetByteArrayLength(right)
            )
            {
                return ResourceDataReader.ReadInt(4907) != 0;
            }

            for (int i = ResourceDataReader.ReadInt(4911);
                i < (int)ByteArrayLength.GetByteArrayLength(left);
                i += ResourceDataReader.ReadInt(4919)
            )
            {
                if (left[i] != right[i])
                {
                    return ResourceDataReader.ReadInt(4915) != 0;
                }
            }

            return ResourceDataReader.ReadInt(4923) != 0;
        }

        public int GetHashCode(byte[] key)
        {
            if (key == null)
            {
                throw new ArgumentNullException(ResourceLookup.GetString(
                    ResourceStringReader.ReadString(64281)
                ));
            }

            int sum = ResourceDataReader.ReadInt(4927);

            for (int i = ResourceDataReader.ReadInt(4931);
                i < (int)ByteArrayLength.GetByteArrayLength(key);
                i += ResourceDataReader.ReadInt(4935)
            )
            {
                // The sum runs in C#'s default unchecked context, so a long array wraps around
                // instead of throwing.
                sum += key[i];
            }

            return sum;
        }
    }
}
