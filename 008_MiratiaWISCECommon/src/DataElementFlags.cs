using System;

namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Flags used to determine whether a specific oject has particular properties
    /// </summary>
    [Flags()]
    public enum DataElementFlags
    {
        /// <summary>
        /// Nothing set: not a valid combination
        /// </summary>
        None = 0,

        /// <summary>
        /// The object is reset.
        /// </summary>
        Reset = 0x2,

        /// <summary>
        /// The element is readable
        /// </summary>
        Readable = 0x4,

        /// <summary>
        /// The element is writable
        /// </summary>
        Writable = 0x8,

        /// <summary>
        /// The element is internal
        /// </summary>
        Internal = 0x10,

        /// <summary>
        /// The component is protected
        /// </summary>
        Protected = 0x20
    }
}
