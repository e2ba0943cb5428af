namespace Miratia.WISCE.Common
{
    /// <summary>
    /// Enumeration representing available data communication interfaces, e.g. SPI, I2C, AC97.
    /// </summary>
    public enum CONTROL_INTERFACE
    {
        /// <summary>
        /// Unknown control interface.
        /// </summary>
        CTRL_UNKNOWN = 0,
        /// <summary>
        /// The AC97 control interface.
        /// </summary>
        CTRL_AC97 = 0x01,
        /// <summary>
        /// The 2-wire serial control interface (I2C).
        /// </summary>
        CTRL_2WIRE = 0x02,
        /// <summary>
        /// The 3-wire serial control interface.
        /// </summary>
        CTRL_3WIRE = 0x04,
        /// <summary>
        /// The 4-wire serial control interface.
        /// </summary>
        CTRL_4WIRE = 0x08,
        /// <summary>
        /// AC 97 HDA Interface.
        /// </summary>
        CTRL_HDA = 0x10,
        /// <summary>
        /// TCP/IP interface.
        /// </summary>
        CTRL_TCPIP = 0x20,
        /// <summary>
        /// Not an interface: the message that asks for systems to be detected.
        /// </summary>
        DETECT = 0x40
    }
}
