/*
 * WebExchange holds one request and its response over HTTP, FTP or TCP, together with transfer
 * sizes, state and any error. The constructor picks Protocol from the runtime type of the
 * connection object. The typed properties cast connection or response back and return null on a
 * mismatch, and their setters write only when Protocol matches. Dispose closes whatever TCP
 * connection, web response or wait handle is still held, then clears the references.
 */
using System;
using System.Net;
using System.Threading;
using System.Net.Sockets;

namespace Resources
{
    internal class WebExchange : IDisposable
    {
        internal FileTransfer owner;
        internal ConnectionKind Protocol;
        internal byte[] requestData;
        internal byte[] responseData;
        internal long? RemoteLength;
        internal long? LocalLength;
        internal bool IsDone = false;
        internal long ExpectedLength = 0;
        internal DateTime LastWriteTimeUtc;
        internal long Offset;
        internal ExchangeState State;
        internal uint Identifier;
        internal Exception Error = null;
        internal object connection;
        internal object response;
        internal ManualResetEvent finished;
        internal WebExchange(FileTransfer owner,
            byte[] requestData, object connection)
        {
            // Starts unsignalled, so waiters block until it is set.
            this.finished = new ManualResetEvent(false);
            this.owner = owner;
            Identifier = ProtectedHolder03.ce7e0d32ebab5059bd31daa93d502819e(owner);
            this.requestData = requestData;
            this.connection = connection;
            // A null or unrecognised connection object leaves Protocol at None, and then every
            // typed setter below does nothing.
            if (connection as HttpWebRequest != null)
            {
                Protocol = ConnectionKind.Http;
            }
            else if (connection as FtpWebRequest != null)
            {
                Protocol = ConnectionKind.Ftp;
            }
            else if (connection as TcpClient != null)
            {
                Protocol = ConnectionKind.Tcp;
            }
            State = ExchangeState.Idle;
        }
        internal enum ConnectionKind : short
        {
            None = 0,
            Tcp,
            Http,
            Ftp,
        }
        internal TcpClient TcpConnection
        {
            get { return connection as TcpClient; }
            // Setting TcpConnection on an HTTP or FTP exchange is ignored without error, and the
            // connection is left as it was.
            set { if (Protocol == ConnectionKind.Tcp) connection = value; }
        }
        internal WebRequest Request
        {
            // Returns the request for both HTTP and FTP exchanges, and null for a TCP exchange.
            get { return connection as WebRequest; }
        }
        internal WebResponse Response
        {
            get { return response as WebResponse; }
        }
        internal HttpWebRequest HttpRequest
        {
            get { return connection as HttpWebRequest; }
            set { if (Protocol == ConnectionKind.Http) connection = value; }
        }
        internal HttpWebResponse HttpResponse
        {
            get { return response as HttpWebResponse; }
            set { if (Protocol == ConnectionKind.Http) response = value; }
        }
        internal FtpWebRequest FtpRequest
        {
            get { return connection as FtpWebRequest; }
            set { if (Protocol == ConnectionKind.Ftp) connection = value; }
        }
        internal FtpWebResponse FtpResponse
        {
            get { return response as FtpWebResponse; }
            set { if (Protocol == ConnectionKind.Ftp) response = value; }
        }
        internal enum ExchangeState : short
        {
            Idle = 0,
            Running,
            Completed,
        }
        public void Dispose() { Dispose(true); }
        protected bool isDisposed;
        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }
            if (Protocol == ConnectionKind.Tcp && connection as TcpClient != null)
            {
                TcpConnection.Close();
            }
            if (response as WebResponse != null)
            {
                try
                {
                    // Errors from closing the response are swallowed, so the fields below are
                    // still cleared and the object is still marked disposed.
                    Response.Close();
                }
                catch { }
            }
            connection = null;
            response = null;
            if (finished != null)
            {
                finished.Close();
            }
            finished = null;
            GC.SuppressFinalize(this);
            // The flag is set last, so any later Dispose call returns at the first check.
            isDisposed = true;
        }
    }
}
