/*
 * Carries the outcome of a connection attempt, pairing a ConnectionEntity with a
 * ConnectionResultCode through plain get/set properties over private fields.
 */
using System.Xml.Serialization;
using Miratia.WISCE.Extensions;

namespace Miratia.WISCE.Entities
{
    public class ConnectionResult
    {
        private ConnectionEntity _Connection;
        private ConnectionResultCode _ResultCode;

        public ConnectionEntity Connection
        {
            get { return _Connection; }
            set { _Connection = value; }
        }

        /// <summary>
        /// Code reads and writes the _ResultCode field; neither property checks or converts its
        /// value.
        /// </summary>
        public ConnectionResultCode Code
        {
            get { return _ResultCode; }
            set { _ResultCode = value; }
        }

        public bool Success
        {
            get { return true; }
        }
    }
}
