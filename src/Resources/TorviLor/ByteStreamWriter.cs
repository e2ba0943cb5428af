using System;
using System.IO;

namespace TorviLor
{
   public sealed class TLVException : System.Exception
   {
      private TLVException() { }
      public TLVException(string message) : base(message) { }
   }
}

namespace Resources
{
    internal sealed class EndianBinaryWriter : IDisposable
   {
      /// <summary>
      /// The writer writes to a memory stream
      /// </summary>
      MemoryStream stream;
      readonly bool isLittleEndian = (BitConverter.GetBytes((UInt16)1)[0]==1);

      internal EndianBinaryWriter()
      {
         stream = new MemoryStream();
      }

      /// <summary>
        /// Creates a writer that appends to an existing memory stream.
        /// </summary>
        /// <param name="source"></param>
      internal EndianBinaryWriter(MemoryStream source)
      {
         stream = source;
         stream.Seek(0, SeekOrigin.End);
      }

      /// <summary>
      /// Writes the bytes in big-endian order.
      /// </summary>
      /// <param name="bytes"></param>
      private void WriteBigEndian(byte[] bytes)
      {
            if (isLittleEndian) Array.Reverse(bytes);
         stream.Write (bytes, 0, bytes.Length);
      }

      internal void Write(UInt32 value)
      {
         WriteBigEndian(BitConverter.GetBytes(value));
      }

      internal void Write(UInt16 value)
      {
         WriteBigEndian(BitConverter.GetBytes(value));
      }

        internal void Write(byte value)
      {
            byte[] singleByte = new byte[1];
         singleByte[0] = value;
         WriteBigEndian(singleByte);
      }
      
        /// <summary>
        /// Writes an Int32 argument as a four-byte integer  
        /// </summary>
        /// <param name="value"></param>
        internal void Write(Int32 value)
      {
         WriteBigEndian(BitConverter.GetBytes(value));
      }

      internal void Write(Int16 value)
      {
         WriteBigEndian(BitConverter.GetBytes(value));
      }

      internal void Write(sbyte value)
      {
            byte[] singleByte = new byte[1] { (byte)value };
            WriteBigEndian( singleByte );
      }
     

        /// <summary>
        /// Writes the contents of a memory stream
        /// </summary>
        /// <param name="source"></param>
        internal void Write(MemoryStream source)
      {
         // Writes the contents of 'source' bytes to this memory stream without destroying the source memory stream
         Write(source.ToArray());
      }

        /// <summary>
        /// Writes the contents an array of bytes to this memory stream
        /// </summary>
        /// <param name="source"></param>
      internal void Write(byte[] source)
      {
         stream.Write (source, 0, (int)source.Length);
      }

      internal long Length
      {
         get { return stream.Length; }
      }

      internal byte[] ToArray()
      {
         // Returns the stream as an array of bytes
         return stream.ToArray();
      }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize (this);
      }
      
      private void Dispose(bool disposing)
      {
         if (disposing) {
            if (stream != null) { 
               stream.Dispose(); 
               stream = null; 
            }
         }
      }
      
      ~EndianBinaryWriter()
      {
         Dispose(false);
      }

   }
   
}
