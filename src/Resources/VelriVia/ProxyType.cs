/*
 * Lists proxy kinds for reaching the server, each with a display note and an explicit value.
 */
using System;

namespace VelriVia
{
    /// <summary>
    /// Type of proxy used to reach the server.
    /// </summary>
    public enum ProxyType : int
    {
        /// <summary>
        /// Being 0, Default is what an unset field holds.
        /// </summary>
        [Resources.Note("Default")]
        Default = 0,

        [Resources.Note("None")]
        None = 1,

        [Resources.Note("Http")]
        Http = 2,

        [Resources.Note("Ftp")]
        Ftp = 3,

        [Resources.Note("Socks v4")]
        Socksv4 = 4,

        [Resources.Note("Socks v4a")]
        Socksv4a = 5,

        [Resources.Note("Socks v5")]
        Socksv5 = 6,
    }
}
