using System;

namespace Miratia.WISCE.Common.ICore
{
    /// <summary>
    /// Allows definition and checking of a range of 32-bit memory addresses for SPI (and similar protocols where the number of address
    /// bytes changes between read and write commands) protocols
    /// </summary>
    public class AddressRange : IEquatable<AddressRange>
    {
        /// <summary>
        /// Constructs and initialises a new instance
        /// </summary>
        /// <param name="start"><see cref="Start"/></param>
        /// <param name="end"><see cref="End"/></param>
        /// <seealso cref="Contains"/>
        public AddressRange(UInt32 start, UInt32 end)
        {
            Start = start;
            End = end;
        }

        /// <summary>
        /// First address in the range (inclusive)
        /// </summary>
        public UInt32 Start { get; private set; }

        /// <summary>
        /// Last address in the range (inclusive)
        /// </summary>
        public UInt32 End { get; private set; }

        /// <summary>
        /// Determines if an address is in the range
        /// </summary>
        /// <param name="address">Address to test</param>
        /// <returns>True if the address is in range</returns>
        public bool Contains(UInt32 address)
        {
            return ((address >= Start) && (address <= End));
        }
        /// <summary>
        /// Compares two address ranges to determine if they are equal.
        /// </summary>
        /// <param name="other">The other address range with which this address range is to be compared.</param>
        /// <returns>True if the two address ranges are equivalent.</returns>
        public bool Equals(AddressRange other)
        {
            if (other == null)
            {
                return false;
            }

            return (this.Start == other.Start) &&
                   (this.End == other.End);
        }

        /// <summary>
        /// Compares two address ranges to determine if they are equal.
        /// </summary>
        /// <param name="obj">The object with which this address range is to be compared.</param>
        /// <returns>True if the two address ranges are equivalent.</returns>
        public override bool Equals(object obj)
        {
            var addressRange = obj as AddressRange;
            return (addressRange != null) ? Equals(addressRange) : base.Equals(obj);
        }

        /// <summary>
        /// Retrieves a hash of the address range.
        /// </summary>
        /// <returns>Hash of the address range's data.</returns>
        public override int GetHashCode()
        {
            string hashString = Start.ToString() + "+" + End.ToString();

            return hashString.GetHashCode();
        }

        /// <summary>
        /// Textual representation of the address range
        /// </summary>
        /// <returns>The address range's start and end addresses</returns>
        public override string ToString()
        {
            return string.Format("0x{0:X} ... 0x{1:X}", Start, End);
        }
    }
}
