/*
 * Exception carrying a message. Only code in this assembly may create one without a message.
 */
using System;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Web;

namespace VelriVia
{
    public sealed class UsageException : Exception
    {
        internal UsageException()
        {
        }

        public UsageException(
            string message
        )
            : base(message)
        {
        }
    }
}
