using System;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// Attempts to represent a range, with exceptions, that covers all possible
    /// ranges held in the model without the cost of caching each address
    /// within each range
    /// </summary>
    public class RangeDef
    {
        private uint mStart;
        private uint mEnd;
        /// <summary>
        /// Instantiates a new <see cref="RangeDef"/> object with range data from DTO
        /// </summary>
        /// <param name="rangeDTO">The DTO containing the range data</param>
        public RangeDef(Miratia.WISCE.DTOs.SecureMode.Range rangeDTO)
        {
            mStart = rangeDTO.Start;
            mEnd = rangeDTO.End;
        }

        /// <summary>
        /// Instantiates a new <see cref="RangeDef"/> object zeroed
        /// </summary>
        public RangeDef()
        {
            mStart = 0; mEnd = 0;
        }

        /// <summary>
        /// Gets or sets the start - inclusive - of the range
        /// </summary>
        public uint Start
        {
            get
            {
                return mStart;
            }
            set
            {
                mStart = value;
            }
        }

        /// <summary>
        /// The end of the range (inclusive)
        /// </summary>
        public uint End
        {
            get
            {
                return mEnd;
            }
            set
            {
                mEnd = value;
            }
        }

        /// <summary>
        /// Checks if an address falls within this range
        /// </summary>
        /// <param name="address">The address to check</param>
        /// <returns>True if in range, false otherwise</returns>
        public bool Contains(uint address)
        {
            // Part of the range?
            return ((address & 0xfffffff0) >= mStart) && ((address & 0xfffffff0) <= mEnd);
        }

        /// <summary>
        /// Checks if the two ranges overlap and return TRUE if they do
        /// </summary>
        /// <param name="other">The range to check this range to see if they overlap</param>
        /// <returns>True if at least one overlap, False otherwise</returns>
        public bool Overlaps(RangeDef other)
        {
            // Both ends are inclusive, so [0,16] and [16,32] overlap on 16.
            return (mStart <= other.mEnd) && (mEnd >= other.mStart);
        }

        /// <summary>
        /// Checks to see if two ranges are separated by no more than 32
        /// </summary>
        /// <param name="other">The range to test for</param>
        /// <returns>True for a contiguous range, false otherwise</returns>
        public bool Contiguous(RangeDef other)
        {
            // Ranges count as contiguous when the gap is at most 32, e.g. End 100 and Start 132.
            // The uint addition wraps when End is above 0xFFFFFFDF, which makes the test false.
            return (mEnd + 32 >= other.mStart) && (other.mEnd + 32 >= mStart);
        }

        /// <summary>
        /// Extends the range and preserves contigousness
        /// </summary>
        /// <param name="other">Range to add to this range</param>
        public void Extend(RangeDef other)
        {
            if (mEnd < other.mEnd)
                mEnd = other.mEnd;
            if (mStart > other.mStart)
                mStart = other.mStart;
        }
    }
}
