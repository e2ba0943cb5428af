/*
 * Holds one data block of a driver file and serialises it in a fixed layout: ushort address,
 * ushort region, uint algorithm ID, a 32-bit version, uint sample rate, int data length, the data
 * bytes, then zero padding up to a 4-byte boundary. WriteToFile and ReadFromFile use the same
 * field order, so a written block reads back field for field. The BinaryReader constructor reads
 * immediately, so the stream must be positioned at the start of a block.
 */
using System;
using System.IO;
namespace Miratia.WISCE.Common
{
    public class DriverFileDataBlock
    {
        #region Constructors
        public DriverFileDataBlock()
        {
            Address = 0;
            Region = DSPMemoryRegionType.ODL_PM;
            AlgorithmID = 0;
            AlgorithmVersion = new WMVersion(0);
            SampleRate = 0;
            Data = null;
        }

        /// <summary>
        /// Builds a NAME-region block holding the text as one byte per character. Any character
        /// above 0xFF is stored as '?', so "A€" becomes 0x41, 0x3F.
        /// </summary>
        public DriverFileDataBlock(string text)
        {
            Address = 0;
            Region = DSPMemoryRegionType.NAME;
            AlgorithmID = 0;
            AlgorithmVersion = new WMVersion(0);
            SampleRate = 0;
            char[] temp = text.ToCharArray();
            byte[] p_bytes = new byte[temp.Length];
            for (int i = 0; i < temp.Length; i++)
            {
                p_bytes[i] = temp[i] <= 0xFF ? Convert.ToByte(temp[i]) : (byte)'?';
            }
            Data = p_bytes;
        }

        public DriverFileDataBlock(BinaryReader reader)
        {
            // The version object is created first because ReadFromFile initialises the existing
            // instance rather than assigning a new one.
            AlgorithmVersion = new WMVersion(0);
            ReadFromFile(reader);
        }
        #endregion

        #region Publics
        public ushort Address { get; set; }
        public DSPMemoryRegionType Region { get; set; }
        public uint AlgorithmID { get; set; }
        public WMVersion AlgorithmVersion { get; set; }
        public uint SampleRate { get; set; }
        public byte[] Data { get; set; }

        public int DataLength
        {
            get
            {
                if ( null != Data )
                {
                    return Data.Length;
                }
                return 0;
            }
        }

        /// <summary>
        /// Number of zero bytes needed to reach a multiple of 4. A length of 5 gives 5 % 4 = 1, so
        /// 3 bytes; a length of 8 or a null Data gives 0.
        /// </summary>
        public int PaddingBytes
        {
            get
            {
                if ( null != Data && ( 0 != ( Data.Length % sizeof( UInt32 ) ) ) )
                {
                    return ( sizeof( UInt32 ) - ( Data.Length % sizeof( UInt32 ) ) );
                }
                return 0;
            }
        }
        #endregion

        #region Methods
        public void WriteToFile( BinaryWriter writer )
        {
            writer.Write( Address );
            writer.Write( (ushort)Region );
            writer.Write( AlgorithmID );
            writer.Write( AlgorithmVersion.GetVersion );
            writer.Write( SampleRate );
            // The stored length excludes padding. When Data is null, 0 is written and no data or
            // padding follows.
            writer.Write( DataLength );
            if ( null != Data )
            {
                writer.Write( Data );
                for ( int i = 0; i < PaddingBytes; i++ )
                {
                    writer.Write( (byte)0 );
                }
            }
        }

        public void ReadFromFile( BinaryReader reader )
        {
            Address = reader.ReadUInt16();
            Region = (DSPMemoryRegionType)reader.ReadUInt16();
            AlgorithmID = reader.ReadUInt32();
            UInt32 version = reader.ReadUInt32();
            // Bits 31-24, 23-16 and 15-8 are passed in that order. The low byte is discarded, so
            // 0x01020300 yields 1, 2, 3.
            AlgorithmVersion.Initalise( (byte)( ( version & 0xFF000000 ) >> 24 ), (byte)( ( version & 0x00FF0000 ) >> 16 ), (byte)( ( version & 0x0000FF00 ) >> 8 ), 32 );
        
            SampleRate = reader.ReadUInt32();
            int dataLength = reader.ReadInt32();
            // PaddingBytes is computed from the bytes actually returned here. Skipping that
            // padding leaves the reader at the next block.
            Data = reader.ReadBytes( dataLength );
            if ( 0 < PaddingBytes )
            {
                reader.ReadBytes( PaddingBytes );
            }
        }
        #endregion
    }
}
