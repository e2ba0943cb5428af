/*
 * Holds an algorithm ID and an optional vendor ID, with a comparer for hashed collections in which
 * a missing vendor acts as a wildcard.
 */
using System.Collections.Generic;

namespace Miratia.WISCE.Core
{
    public class AlgorithmIDKey
    {
        public uint? vendorID;
        public uint ID;
    
        /// <summary>
        /// Constructor, vendor ID and algorithm ID
        /// </summary>
        public AlgorithmIDKey(uint? algorithmVendorID, uint algorithmID)
        {
            vendorID = algorithmVendorID;
            ID = algorithmID;
        }

        /// <summary>
        /// Constructor, algorithm ID only
        /// </summary>
        public AlgorithmIDKey(uint algorithmID)
        {
            vendorID = null;
            ID = algorithmID;
        }

        public class Comparer : IEqualityComparer<AlgorithmIDKey>
        {
            public virtual bool Equals(AlgorithmIDKey x, AlgorithmIDKey y)
            {
                bool equals = x.ID == y.ID;

                // A null vendor on either side matches any vendor: (null, 5) equals (7, 5), but
                // (3, 5) does not equal (7, 5).
                equals &= (!x.vendorID.HasValue || !y.vendorID.HasValue || x.vendorID == y.vendorID);

                return equals;
            }

            public virtual int GetHashCode(AlgorithmIDKey key)
            {
                // Hashes the ID alone, so keys that compare equal through a null vendor land in
                // the same bucket.
                return key.ID.GetHashCode();
            }
        }
    }
}
