/*
 * Sealed exception type with internal constructors, so only this assembly creates it; the inner
 * cause is optional.
 */
using System;
namespace VelriVia
{
    public sealed class SvcSessionException : Exception
    {
        internal SvcSessionException(string Message) : base(Message)
        {
        }

        internal SvcSessionException(string Message, Exception InnerException) : base(Message, InnerException)
        {
        }

        /// <summary>
        /// Private, so every instance must be created through a constructor that takes a message.
        /// </summary>
        private SvcSessionException()
        {
        }
    }
}
