/*
 * Reads and writes the driver file header: four magic characters, a length word holding 16, then
 * two 32-bit words. The first word is either a device ID with the format version in its top byte,
 * or firmware patch, minor and major bytes followed by the format version byte. The second word
 * holds core patch, minor and major bytes plus a core-type byte. ReadFromFile picks between the
 * two first-word meanings by checking whether the core revision bytes are all zero.
 */
using System;
using System.IO;

namespace Miratia.WISCE.Common
{
    public class DriverFileHeaderBlock
    {
        #region Constant Definitions
        private readonly string m_magicID = "WMDR";
        /// <summary>
        /// Evaluates to 4 * 4 = 16.
        /// </summary>
        private readonly UInt32 m_length = 4 * sizeof( UInt32 );
        private readonly UInt32 m_fileFormatVersion = 1;
        #endregion

        #region Constructors
        public DriverFileHeaderBlock()
        {
            DeviceID = 0;
            UseDeviceID = false;
            FirmwareRevision = new WMVersion( 0 );
            CoreRevision = new WMVersion( 0 );
            CoreType = DSPCoreType.NONE;
        }

        public DriverFileHeaderBlock( int deviceID )
        {
            DeviceID = deviceID;
            // Device-ID mode leaves CoreRevision at 0, which is what makes ReadFromFile recognise
            // this layout when the header is read back.
            UseDeviceID = true;
            FirmwareRevision = new WMVersion( 0 );
            CoreRevision = new WMVersion( 0 );
            CoreType = DSPCoreType.NONE;
        }

        public DriverFileHeaderBlock( WMVersion firmwareRevision, WMVersion coreRevision, DSPCoreType coreType )
        {
            DeviceID = 0;
            UseDeviceID = false;
            FirmwareRevision = firmwareRevision;
            CoreRevision = coreRevision;
            CoreType = coreType;
        }

        public DriverFileHeaderBlock( BinaryReader reader )
        {
            FirmwareRevision = new WMVersion( 0 );
            CoreRevision = new WMVersion( 0 );
            ReadFromFile( reader );
        }
        #endregion

        #region Publics
        public int DeviceID { get; set; }
        private bool UseDeviceID { get; set; }
        public WMVersion FirmwareRevision { get; set; }
        public WMVersion CoreRevision { get; set; }
        public DSPCoreType CoreType { get; set; }
        #endregion

        #region Methods
        public void WriteToFile( BinaryWriter writer )
        {
            // The four ASCII characters encode to one byte each, so the length word that follows
            // starts at offset 4.
            writer.Write( m_magicID.ToCharArray() );
            writer.Write( m_length );

            if ( UseDeviceID )
            {
                // The format version sits in the top byte and the device ID in the rest. For
                // example, DeviceID 0x5102 is written as 0x01005102.
                UInt32 packedDeviceID = ( m_fileFormatVersion << 24 ) + (UInt32)DeviceID;
                writer.Write( packedDeviceID );
            }
            else
            {
                // Written lowest byte first, so the word ReadFromFile sees has patch level in bits
                // 0-7, minor in 8-15, major in 16-23 and the format version on top.
                writer.Write( FirmwareRevision.PatchLevel );
                writer.Write( FirmwareRevision.Minor );
                writer.Write( FirmwareRevision.Major );
                writer.Write( (byte)m_fileFormatVersion );
            }
            writer.Write( CoreRevision.PatchLevel );
            writer.Write( CoreRevision.Minor );
            writer.Write( CoreRevision.Major );
            writer.Write( (byte)CoreType );
        }

        public void ReadFromFile( BinaryReader reader )
        {
            // The magic and length words are read only to move past them; their values are not
            // compared.
            UInt32 magic = reader.ReadUInt32();
            UInt32 len = (UInt32)reader.ReadInt32();

            // Masking drops the format version byte and keeps the device ID or firmware revision
            // bits.
            UInt32 firstDataField = reader.ReadUInt32() & 0x00FFFFFF;
            UInt32 secondDataField = reader.ReadUInt32();

            UInt32 coreRevisionField = secondDataField & 0x00FFFFFF;
            UInt32 coreTypeField = ( secondDataField & 0xFF000000 ) >> 24;

            // An all-zero core revision selects device-ID mode. A firmware-mode header whose core
            // revision is 0.0.0 also reads back this way, with its firmware bytes taken as a
            // device ID.
            if ( 0 == coreRevisionField )
            {
                UseDeviceID = true;
                // Only the low 24 bits survive, so a written 0x01005102 reads back as 0x5102.
                DeviceID = (int)firstDataField;
                FirmwareRevision.Initalise( 0, 0, 0, 32 );
                CoreRevision.Initalise( 0, 0, 0, 32 );
                CoreType = DSPCoreType.NONE;
            }
            else
            {
                UseDeviceID = false;
                FirmwareRevision.Initalise( (byte)( ( firstDataField & 0x00FF0000 ) >> 16 ),
                                    (byte)( ( firstDataField & 0x0000FF00 ) >> 8 ),
                                    (byte)( firstDataField & 0x000000FF ), 32 );

                CoreRevision.Initalise( (byte)( ( coreRevisionField & 0x00FF0000 ) >> 16 ),
                           (byte)( ( coreRevisionField & 0x0000FF00 ) >> 8 ),
                           (byte)( coreRevisionField & 0x000000FF ), 32 );
                CoreType = (DSPCoreType)coreTypeField;
                DeviceID = 0;
            }
        }
        #endregion
    }
}
