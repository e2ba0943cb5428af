namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Enumeration representing keys for bitfield definitions.
    /// </summary>
    public enum BitFieldKeys
    {
        /// <summary>
        /// No bit field
        /// </summary>
        None,
        /// <summary>
        /// The user bit field.
        /// </summary>
        User,
        /// <summary>
        /// The test bit field.
        /// </summary>
        Test,
        /// <summary>
        /// The ROM bit field.
        /// </summary>
        ROM,
        /// <summary>
        /// The ROM and user bit field.
        /// </summary>
        User_ROM,
        /// <summary>
        /// The development bit field.
        /// </summary>
        Development,
        /// <summary>
        /// The safety bit field.
        /// </summary>
        Safety,
        /// <summary>
        /// The internal control bit field - used on e.g. WM8978 for Headphone Detect (internal bit) routing.
        /// </summary>
        InternalControl,
        /// <summary>
        /// The internal or test bit field.
        /// </summary>
        InternalOrTest,
        /// <summary>
        /// The secure RTC bit field.
        /// </summary>
        SecureRTC,
        /// <summary>
        /// The key is not known.
        /// </summary>
        Undefined
    }
}
