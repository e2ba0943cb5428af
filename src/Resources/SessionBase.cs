/*
 * Manages one numeric session per caller over a channel supplied by a subclass, where a session id
 * of 0 means no session. EnsureInitialized or OpenSession open a session through a handshake.
 * OpenSession also sends a request and checks the reply status, and CloseSession releases the
 * session. The caller's id is passed by reference and changed only under sessionLock, so opening,
 * sending and closing on one instance never interleave.
 */
using TorviLor;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Resources
{
    abstract class SessionBase : ClientBase
    {
        abstract internal SessionChannel Channel { get; }
        abstract internal string Endpoint { get; }
        abstract internal byte[] SessionKey { get; }
        /// <summary>
        /// Shared by all three session methods, so one instance serializes every open, request and
        /// close.
        /// </summary>
        readonly object sessionLock = new object();
        protected SessionBase()
            : base()
        {
        }    // ctor()
        /// <summary>
        /// Static, so it is read once, which also runs ResourceDataReader's static constructor.
        /// </summary>
        static readonly ushort RequestVersion = (ushort)ResourceDataReader.ReadInt(328);
        internal void EnsureInitialized(
            ref ushort sessionId,
            uint primaryId,
            uint secondaryId)
        {
            lock (sessionLock)
            {
                // An existing session is kept, and the given ids are then ignored.
                if (sessionId != ((UInt16)0))
                {
                    return;
                }
                sessionId = RequestSession(primaryId, secondaryId);
            }
        }    // EnsureInitialized()
        internal TlvReader OpenSession(
            ref ushort sessionId,
            byte[] request)
        {
            lock (sessionLock)
            {
                // Lazily opens a session with ids read from the data resource at offsets 300 and
                // 304.
                if (sessionId == ((UInt16)0))
                {
                    try
                    {
                        sessionId = RequestSession(
                            (uint)(ResourceDataReader.ReadInt(300)),
                            (uint)(ResourceDataReader.ReadInt(304)));
                    }
                    catch (System.Exception ex)
                    {
                        // A missing native library is rethrown, either as caught or as its inner
                        // exception. Any other failure goes with its message to
                        // SingletonHolder57.Invoke, and the result is thrown.
                        if (ObjectAsDllNotFoundException.TryCastDllNotFoundException(ex) != null)
                        {
                            throw;
                        }
                        if (ObjectAsDllNotFoundException.TryCastDllNotFoundException(ex.InnerException) != null)
                        {
                            throw ex.InnerException;
                        }
                        throw SingletonHolder57.Invoke(ex.Message, ex);
                    }
                }
                var response = SendRequest(sessionId, request);
                var reader = new TlvReader(response);
                // The reply starts with a UInt16 status. Values not defined in SvcErrorID throw at
                // once, with a message that includes the code.
                var statusCode = reader.ReadUInt16();
                SvcErrorID errorId;
                if (Enum.IsDefined(typeof (SvcErrorID), statusCode))
                {
                    errorId = (SvcErrorID)statusCode;
                }
                else
                {
                    throw SingletonHolder07.Invoke
                        (StringConcatenation3.ConcatThreeStrings
                            (ResourceLookup.GetString(
                                ResourceStringReader.ReadString(57818)),
                            String.Format(
                                ResourceLookup.GetString(
                                    ResourceStringReader.ReadString(57847)),
                                statusCode),
                            ResourceLookup.GetString(
                                ResourceStringReader.ReadString(57288))));
                }
                if (((UInt16)errorId) != 0)
                {
                    var message = StringHolder.Value;
                    // A failed read of the error text is ignored, and an empty result falls back
                    // to the enum's description.
                    try
                    {
                        message = reader.ReadString();
                    }
                    catch
                    {
                    }
                    if (String.IsNullOrEmpty(message))
                    {
                        message = EnumDescriptions.
                            GetDescription(errorId);
                    }
                    // Any nonzero status throws with a message formatted from the status code.
                    throw SingletonHolder07.Invoke(
                        String.Format(
                            ResourceLookup.GetString(
                                ResourceStringReader.ReadString(57884)),
                            statusCode));
                }
                // The reader is returned positioned just after the status, ready for the payload.
                return reader;
            }
        }    // OpenSession()
        internal void CloseSession(ref ushort sessionId)
        {
            lock (sessionLock)
            {
                if (sessionId == ((UInt16)0))
                {
                    return;
                }
                ReleaseSession(
                    sessionId);
                // After release, the id is set to the value at data offset 308, and
                // SingletonHolder59.Invoke receives this instance.
                sessionId = (ushort)ResourceDataReader.ReadInt(308);
                SingletonHolder59.Invoke
                    (this);
            }
        }    // CloseSession()
        private ushort RequestSession(
            uint primaryId,
            uint secondaryId)
        {
            // Request payload: primaryId and secondaryId as UInt32, then RequestVersion as UInt16.
            var writer = new RecordWriter();
            writer.WriteUInt32(
                primaryId);
            writer.WriteUInt32(
                secondaryId);
            writer.WriteUInt16(
                RequestVersion);
            byte[] response;
            var sessionId = Handshake
                (Channel,
                Endpoint,
                (ushort)(ResourceDataReader.ReadInt(312)),
                (ushort)(ResourceDataReader.ReadInt(316)),
                (uint)NextSecureInt(
                    (ResourceDataReader.ReadInt(320)),
                    (ResourceDataReader.ReadInt(324))),
                SessionKey,
                writer.ToArray(),
                out response);
            // A returned response has its leading UInt32 read. The session id comes from Handshake
            // either way.
            if (response != null)
            {
                var responseReader = new TlvReader(
                    response);
                uint status = responseReader.ReadUInt32();
            }
            return sessionId;

        }    // RequestSession()
        private static int NextSecureInt(int minValue, int maxValue)
        {
            // An empty or inverted range yields minValue.
            if (maxValue <= minValue)
            {
                return minValue;
            }
            var buffer = new byte[4];
            using (var generator = RandomNumberGenerator.Create())
            {
                generator.GetBytes(buffer);
            }
            // The range is computed as long so wide spans cannot overflow. For example, min -10
            // and max 10 give range 20, and a random 45 gives -10 + 5 = -5.
            long range = (long)maxValue - minValue;
            return (int)(minValue + (BitConverter.ToUInt32(buffer, 0) % range));
        }    // NextSecureInt()
    }    // end of class SessionBase
}    // end of namespace Resources
