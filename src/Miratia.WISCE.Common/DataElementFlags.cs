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
        Protected = 0x20,

        /// <summary>
        /// The element is a whole register (not a bit field)
        /// </summary>
        Register = 0x40,

        /// <summary>
        /// Dirty state is kept by an explicit flag rather than by comparing values
        /// </summary>
        MarkDirtyInSettable = 0x80,

        /// <summary>
        /// The value may change on the device by itself
        /// </summary>
        Volatile = 0x100,

        /// <summary>
        /// Status changes pass down to the fields
        /// </summary>
        Deep = 0x200
    }
}
