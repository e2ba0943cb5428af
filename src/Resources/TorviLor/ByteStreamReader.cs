/*
 * Reads one-, two- and four-byte integers in big-endian order, plus raw byte blocks, from a
 * MemoryStream, and defines the exception raised when too few bytes remain. Every integer reader
 * goes through ReadUnsigned, which right-aligns the bytes in a four-byte buffer before converting.
 * Narrower and signed results come from casting that value. The reader owns its stream and
 * disposes it.
 */
using System;
using System.IO;
using TorviLor;

namespace TorviLor
{
   public sealed class ByteStreamReaderException : System.Exception
   {
      private ByteStreamReaderException() { }
      public ByteStreamReaderException(string message) : base(message) { }
   }
}

namespace Resources
{
    /// <summary>
    /// Reads big-endian values from a memory stream.
    /// </summary>
    internal sealed class EndianBinaryReader : IDisposable
    {
        /// <summary>
        /// The reader reads from a memory stream
        /// </summary>
        MemoryStream stream;
        /// <summary>
        /// True on little-endian hosts, where the low byte of 1 comes first; decides whether the
        /// buffer is reversed before conversion.
        /// </summary>
        readonly bool isLittleEndian = (BitConverter.GetBytes((UInt16)1)[0]==1);

        private EndianBinaryReader() {}
    
        public EndianBinaryReader(byte[] baSource)
        {
            stream = new MemoryStream (baSource);
        }
        public EndianBinaryReader(MemoryStream source) 
        {
            stream = source;
            // Seeking zero from the current position leaves it unchanged, so reading starts
            // wherever the caller left the stream.
            stream.Seek (0, SeekOrigin.Current);
        }
      
        private UInt32 ReadUnsigned(int byteCount)
        {
            if (stream.Length - stream.Position < byteCount) 
            {
                throw new ByteStreamReaderException ("Not enough bytes remaining");
            }
            if (byteCount > 4) 
            {
                throw new ByteStreamReaderException ("Integral type too big");
            }

            byte[] baByteContents = new byte [4];
            // Bytes fill the end of the buffer after leading zeros. For example, 01 02 gives
            // {0,0,1,2}, which is reversed on little-endian hosts to {2,1,0,0} and converts to
            // 258.
            int reduced_result = stream.Read (baByteContents, baByteContents.Length - byteCount, byteCount);
            if (isLittleEndian ) 
            {
                Array.Reverse(baByteContents);
            }
            return BitConverter.ToUInt32 (baByteContents, 0);
        }

        internal UInt32 ReadUInt32()
        {
            return ReadUnsigned(4);
        }

        internal UInt16 ReadUInt16()
        {
            return (UInt16)ReadUnsigned(2);
        }

        internal byte ReadByte()
         {
            return (byte)(ReadUnsigned(1));
         }

        internal int ReadInt32()
         {
            return (int)(ReadUnsigned(4));
         }

        internal Int16 ReadInt16()
         {
            // The cast keeps the low 16 bits, so bytes FF FF read as -1 when unchecked.
            return (Int16)(ReadUnsigned(2));
         }

        internal sbyte ReadSByte()
        {
            return (sbyte)(ReadUnsigned(1));
        }
      
        internal void ReadBlock(out byte[] bytes, UInt32 length)
        {
            bytes = null;
            // The check runs before allocating, so an oversized length throws
            // ByteStreamReaderException instead of creating the array.
            if (stream.Position + length > stream.Length) 
            {
                throw new ByteStreamReaderException ("Not enough bytes remaining");
            }
            bytes = new byte[(int)length];
            stream.Read (bytes, 0, (int)length);
        }

        internal long Length
        {
            get { return stream.Length; }
        }

        internal long Remaining
        {
            get { return stream.Length - stream.Position; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize (this);
        }
      
        /// <summary>
        /// Only an explicit Dispose releases the stream; the finalizer passes false and does
        /// nothing.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing) {
                if (stream != null) { 
                    stream.Dispose(); 
                    stream = null;
                }
            }
        }

        ~EndianBinaryReader()
        {
            Dispose(false);
        }
    }
   
}
