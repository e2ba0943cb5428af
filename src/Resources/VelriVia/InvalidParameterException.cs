/*
 * Exception carrying a caller's message. Its parameterless constructor is internal, so outside
 * code must pass a message.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Web;

namespace VelriVia
{
    public sealed class InvalidParameterException : Exception
    {
        internal InvalidParameterException()
        {
        }

        public InvalidParameterException(
            string message
        ) : base( message )
        {
        }
    }
}
