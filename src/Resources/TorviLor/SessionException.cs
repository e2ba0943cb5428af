/*
 * Defines a sealed exception for an expired session, built only with a message and optionally the
 * causing exception; both pass straight to the base Exception, so a catch can match this type
 * alone.
 */
using System;

namespace TorviLor
{
    // This exception is thrown when user session expired
    public sealed class SessionException : Exception
    {
        /// <summary>
        /// Being private, this forces outside code to give a message; sealing means no subclass can
        /// call it.
        /// </summary>
        private SessionException()
        {
            // Hide the default constructor
        }

        /// <summary>
        /// Exception constructor without inner exception.
        /// </summary>
        /// <param name="message">Message to display when logging this exception.</param>
        public SessionException(string message) : base(message)
        {
        }

        /// <summary>
        /// Exception constructor with inner exception.
        /// </summary>
        /// <param name="message">Message to display when logging this exception.</param>
        /// <param name="exc">Origin exception.</param>
        public SessionException(string message, Exception exc) : base(message, exc)
        {
        }
    }
}
