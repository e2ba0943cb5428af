namespace VelriVia
{
    using System;

    /// <summary>
    /// An exception that denotes that the Uri for the targeted server is not applicable for the request or session 
    /// methods being invoked.
    /// </summary>
    public sealed class UnsupportedUriException : CommException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnsupportedUriException"/> class.
        /// </summary>
        /// <param name="message">
        /// Message to indicate what the exception was for.
        /// </param>
        internal UnsupportedUriException(string message)
            : base(message)
        {
        }

        private UnsupportedUriException()
        {
        }
    }
}
