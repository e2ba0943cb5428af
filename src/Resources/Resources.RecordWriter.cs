/*
 * Serializes typed records into an EndianBinaryWriter. Each Write method emits a ushort tag and a
 * uint field before the payload, and both numbers are read through ResourceDataReader.ReadInt.
 * Strings are stored as UTF-8 with a count field and a trailing terminator block, and byte arrays
 * with their length. The writer can be created here, wrap a MemoryStream, or be passed in. In
 * every case Dispose hands it to ProtectedHolder08.Invoke and drops the reference, so no member
 * may be used afterwards.
 */
using System;
using System.IO;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using VelriVia;


namespace Resources
{
    internal sealed class RecordWriter : IDisposable
    {
        private EndianBinaryWriter writer;

        internal RecordWriter()
        {
            writer = new EndianBinaryWriter();
        }

        internal RecordWriter(MemoryStream stream)
        {
            writer = new EndianBinaryWriter(stream);
        }

        internal RecordWriter(EndianBinaryWriter binaryWriter)
        {
            writer = binaryWriter;
        }

        /// <summary>
        /// Shared by every instance, its length comes from ResourceDataReader, and it is written
        /// after each non-null string.
        /// </summary>
        private static readonly byte[] terminator = ByteArrayFactory.CreateByteArray(
            ResourceDataReader.ReadInt(4850)
        );

        internal void WriteUInt32(uint value)
        {
            writer.Write((ushort)ResourceDataReader.ReadInt(4770)); // Int ( uint )
            writer.Write((uint)ResourceDataReader.ReadInt(4774));
            writer.Write(value);
        }

        internal void WriteUInt16(ushort value)
        {
            writer.Write((ushort)ResourceDataReader.ReadInt(4778)); // Int ( ushort )
            writer.Write((uint)ResourceDataReader.ReadInt(4782));
            writer.Write(value);
        }

        internal void WriteByte(byte value)
        {
            writer.Write((ushort)ResourceDataReader.ReadInt(4786)); // Int ( byte )
            writer.Write((uint)ResourceDataReader.ReadInt(4790));
            writer.Write(value);
        }

        internal void WriteInt32(int value)
        {
            writer.Write((ushort)ResourceDataReader.ReadInt(4794)); // Int ( int )
            writer.Write((uint)ResourceDataReader.ReadInt(4798));
            writer.Write(value);
        }

        internal void WriteInt16(short value)
        {
            writer.Write((ushort)ResourceDataReader.ReadInt(4802)); // Int ( short )
            writer.Write((uint)ResourceDataReader.ReadInt(4806));
            writer.Write(value);
        }

        internal void WriteSByte(sbyte value)
        {
            writer.Write((ushort)ResourceDataReader.ReadInt(4810)); // Int ( sbyte )
            writer.Write((uint)ResourceDataReader.ReadInt(4814));
            writer.Write(value);
        }

        internal void WriteString(string text)
        {
            writer.Write((ushort)ResourceDataReader.ReadInt(4818)); // String

            // A null string writes the tag and one uint with no payload, so a reader can tell null
            // apart from empty.
            if (text == null)
            {
                writer.Write((uint)ResourceDataReader.ReadInt(4822));
                return;
            }

            // The empty string still writes the terminator, unlike null.
            if (StringEquality.EqualStrings(text, string.Empty))
            {
                writer.Write((uint)ResourceDataReader.ReadInt(4826));
                writer.Write(terminator);
                return;
            }

            // Taking the UTF-16 bytes and converting them gives the same bytes as encoding the
            // text to UTF-8 directly. The count written below is the UTF-8 byte length plus a
            // stored adjustment, not a character count.
            byte[] bytes = Encoding.Convert(Encoding.Unicode, Encoding.UTF8, Encoding.Unicode.GetBytes(text));

            writer.Write(
                (uint)((int)ByteArrayLength.GetByteArrayLength(bytes) + ResourceDataReader.ReadInt(4830)
            ));    // Count
            writer.Write(bytes);
            writer.Write(terminator);
        }

        internal void WriteBytes(MemoryStream stream)
        {
            WriteBytes(stream.ToArray());
        }

        internal void WriteBytes(byte[] bytes)
        {
            writer.Write((ushort)ResourceDataReader.ReadInt(4834)); // Bytes

            // Null writes only the tag and a fixed uint. Otherwise the uint is the array length,
            // followed by the bytes with no terminator.
            if (bytes == null)
            {
                writer.Write((uint)ResourceDataReader.ReadInt(4838));
                return;
            }

            writer.Write((uint)(int)ByteArrayLength.GetByteArrayLength(bytes));
            writer.Write(bytes);
        }

        internal long Length => writer.Length;

        internal byte[] ToArray()
        {
            return writer.ToArray();
        }

        public void Dispose()
        {
            Dispose(ResourceDataReader.ReadInt(4842) != 0);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The writer is released only when disposing is true. Setting it to null afterwards
            // makes a second call do nothing.
            if (disposing)
            {
                if (writer != null)
                {
                    ProtectedHolder08.Invoke(writer);
                    writer = null;
                }
            }
        }

        ~RecordWriter()
        {
            Dispose(ResourceDataReader.ReadInt(4846) != 0);
        }
    }
}
