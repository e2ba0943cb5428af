/*
 * Decodes typed values from a byte buffer where each value is a tag-length-value record: a
 * two-byte tag, a four-byte length and the payload, all read big-endian through
 * EndianBinaryReader. Each typed reader first checks the tag against the matching ChannelState
 * value. For fixed-size types it also checks the length against the type's size, then reads the
 * payload. Strings and byte blocks take their length from the record instead. Records must be read
 * in the order they were written, since nothing is skipped or rewound.
 */
using System;
using System.Text;
using TorviLor;

namespace Resources
{
    internal sealed class TlvReader : IDisposable
   {
      /// <summary>
      /// Characters stripped from the end of decoded strings, so trailing padding such as NUL
      /// bytes, spaces or line breaks is dropped.
      /// </summary>
      private static readonly char[] trimChars = { (char)' ', (char)'\t', (char)'\n', (char)'\r', (char)'\0' };

        /// <summary>
        /// A filter over the byte stream reader.
        /// Checks the TLV (tag, length, value) structure of each value it reads.
        /// </summary>
      private EndianBinaryReader reader;

        private TlvReader() { }

        internal TlvReader(byte[] bytes) 
      {
         reader = new EndianBinaryReader(bytes);
      }

        /// <summary>
        /// Takes over the given reader, so disposing this TlvReader also disposes it and its
        /// stream.
        /// </summary>
        internal TlvReader(EndianBinaryReader source) 
      {
         reader = source;
      }

      /// <summary>
      /// Checks the tag and the length of the next TLV triplet.
      /// </summary>
      /// <param name="expectedTag"></param>
      /// <param name="expectedLength"></param>
      private void CheckTagAndLength(ChannelState expectedTag, UInt32 expectedLength)
      {
         // Consumes the six tag and length bytes whether or not they match, so after a
         // TLVException the stream stays past them.
         if (reader.ReadUInt16() != (ushort)expectedTag) {
            throw new TLVException (String.Format("At the start of the stream the tag should be {0} but is not", (ushort)expectedTag));
         }
         if (reader.ReadUInt32() != expectedLength) {
            throw new TLVException (String.Format("At the start of the stream the length of the message after the tag should be {0} but is not", (ushort)expectedTag));
         }
      }

        internal UInt32 ReadUInt32()
      {
         // A fixed-size record is tag, length and payload, so this call consumes ten bytes in
         // total.
         CheckTagAndLength(ChannelState.UInt32, 4); 
         return reader.ReadUInt32();
      }

      internal UInt16 ReadUInt16()
      {
         CheckTagAndLength(ChannelState.UInt16, 2);
         return reader.ReadUInt16();
      }

      internal byte ReadByte()
      {
         CheckTagAndLength(ChannelState.Byte, 1);
         return reader.ReadByte();
      }

      internal int ReadInt32()
      {
         CheckTagAndLength(ChannelState.Int32, 4);
         return reader.ReadInt32();
      }

      internal Int16 ReadInt16()
      {
         CheckTagAndLength(ChannelState.Int16, 2);
         return reader.ReadInt16();
      }

      internal sbyte ReadSByte()
      {
         CheckTagAndLength(ChannelState.SByte, 1);
         return reader.ReadSByte();
      }

      internal string ReadString()
      {
         if (reader.ReadUInt16() != (ushort)ChannelState.UnicodeString) {
            throw new TLVException ("Nominated tag is other than a UNICODE string");
         }
         // A zero length returns null rather than an empty string and reads no payload.
         UInt32 reduced_result = reader.ReadUInt32 ();
         if (reduced_result == 0) {
            return null;
         }
         byte[] ba;
         reader.ReadBlock (out ba, reduced_result);
         // The payload is taken as UTF-8 and re-encoded to UTF-16 before decoding, so a payload
         // padded with NUL bytes loses them in the trim.
         byte[] baUnicode = System.Text.Encoding.Convert(Encoding.UTF8, Encoding.Unicode, ba);
         return Encoding.Unicode.GetString(baUnicode, 0, (int)baUnicode.Length).TrimEnd(trimChars);
      }

      internal byte[] ReadBytes()
      {
         if (reader.ReadUInt16() != (ushort)ChannelState.ByteString) {
            throw new TLVException ("Nominated tag is other than a byte string");
         }
         // Unlike ReadString, a zero length here gives an empty array, not null.
         UInt32 reduced_result = reader.ReadUInt32 ();
         byte[] r_ba_array_of_bytes;
         reader.ReadBlock(out r_ba_array_of_bytes, reduced_result);
         return  r_ba_array_of_bytes;
      }

      internal long Length {
         get { return reader.Length; }
      }

      internal long Remaining
      {
         get { return reader.Remaining; }
      }
      
      /// <summary>
      /// Disposes the wrapped reader and its stream; the finalizer passes false and releases
      /// nothing.
      /// </summary>
      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize (this);
      }
     
      private void Dispose(bool disposing)
      {
         if (disposing) {
            if (reader != null) {
               reader.Dispose();
               reader = null;
            }
         }
      }
      
      ~TlvReader()
      {
         Dispose(false);
      }

   }
   
}
