/*
 * Holds a device description read from or written to XML by XmlSerializer, along with lookups
 * built from its register blocks. CreateDevice deserializes a file, records its path and calls
 * FixUp; a device can later pull in the rest of that file through Load. Every assignment of
 * RegisterArray goes through LoadRegisters, which rebuilds the address-to-register dictionary and
 * the name-to-field collection and points each block back at this device. Helpers then answer
 * questions from that state: field addresses, custom settings, version numbers, the address mask
 * and control interfaces.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Miratia.WISCE.DTOs.TypeConverters;
using Miratia.WISCE.DTOs.Fields;
using Miratia.WISCE.DTOs.Panels;
using Miratia.WISCE.DTOs.Filters;
using System.Xml.Schema;
using Miratia.WISCE.DTOs.SecureMode;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.DTOs
{
    [TypeConverter(typeof(DTOTypeConverter< WMDevice >))]
    [LicenseProvider( typeof( eCore.License.DeviceLicenseProvider ) )]
    public class WMDevice : BaseDTO
    {
        /// <summary>
        /// Name-to-bit-field lookup; it is replaced on every LoadRegisters call and stays null
        /// until the first one.
        /// </summary>
        private WMFieldCollection m_fields;
        private Dictionary<string, string> m_metaFiles;
        /// <summary>
        /// Address-to-register lookup built from m_registerArray; a later register with the same
        /// address replaces an earlier one.
        /// </summary>
        private Dictionary< uint, Register > m_registers;
        private DeviceInfo m_deviceInfoField;
        private string m_versionField;
        private FilterChain[] m_filterChains;
        private Registers[] m_registerArray;
        private Node[] m_nodes;
        private List< Panel > m_panels;
        private CustomSettings[] m_customSettings;
        private DSPCoreDTO[] m_dspCores;
        private Panel m_dmc;
        private SecureModeDTO m_secureMode;
        private Metafile[] m_metafiles;

        static WMDevice()
        {
            LicenseManager.Validate( typeof( WMDevice ) );
        }

        [Category( "Device" )]
        [Description( "Used to configure device attributes" )]
        [XmlElement( Form = XmlSchemaForm.Unqualified )]
        public DeviceInfo DeviceInfo
        {
            get { return m_deviceInfoField; }
            set { m_deviceInfoField = value; }
        }

        [XmlAttribute( "version" )]
        [ReadOnly( true )]
        public string Version
        {
            get { return m_versionField; }
            set { m_versionField = value; }
        }

        [XmlIgnore()]
        public uint GetMajorVersion
        {
            get
            {
                // A null version becomes an empty string, and splitting that gives one empty part.
                // TryParse then fails and the result is 0. For "2.7" the result is 2.
                string[] parts = ( m_versionField ?? string.Empty ).Split( '.' );
                uint major;
                return uint.TryParse( parts[0], out major ) ? major : 0;
            }
        }

        [XmlIgnore()]
        public uint GetMinorVersion
        {
            get
            {
                string[] parts = ( m_versionField ?? string.Empty ).Split( '.' );
                uint minor;
                // Needs a second dot-separated part: "2.7" gives 7, while "2" or null give 0.
                return parts.Length > 1 && uint.TryParse( parts[1], out minor ) ? minor : 0;
            }
        }

        [Category( "Device" )]
        [XmlArray( ElementName = "DSPCores", Form = XmlSchemaForm.Unqualified )]
        [XmlArrayItem( "DSPCore", typeof( DSPCore ), Form = XmlSchemaForm.Unqualified, IsNullable = false )]
        [Description( "Used to configure DSP core attributes" )]
        [TypeConverter( typeof( DSPCoresArrayConverter ) )]
        public DSPCoreDTO[] DSPCores
        {
            get
            {
                return m_dspCores;
            }

            set
            {
                m_dspCores = value;
            }
        }

        [XmlIgnore()]
        public int DSPCoreCount
        {
            get
            {
                // A null array counts as 0, as it does in the other Count properties.
                return m_dspCores?.Length ?? 0;
            }
        }

        [Category( "Device" )]
        [XmlElement( "SecureMode", Form = XmlSchemaForm.Unqualified )]
        [Description( "The Secure Mode used by the device" )]
        public SecureModeDTO SecureMode
        {
            get { return m_secureMode; }
            set { m_secureMode = value; }
        }

        [Category( "Device" )]
        [TypeConverter( typeof( FilterChainArrayConverter ) )]
        [Description( "The filter chains the device uses" )]
        [XmlArray( Form = XmlSchemaForm.Unqualified )]
        [XmlArrayItem( "FilterChain", typeof( FilterChain ), Form = XmlSchemaForm.Unqualified, IsNullable = false )]
        public FilterChain[] FilterChains
        {
            get { return m_filterChains; }
            set { m_filterChains = value; }
        }

        [Description( "The current number of filter chains" )]
        [XmlIgnore()]
        public int FilterChainCount
        {
            get
            {
                return m_filterChains?.Length ?? 0;
            }
        }

        [Browsable( false )]
        [XmlIgnore()]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Dictionary< uint, Register > Registers
        {
            get
            {
                // Built by LoadRegisters, not serialized; it follows whatever RegisterArray was
                // last assigned.
                return m_registers;
            }
        }

        [Browsable( false )]
        [XmlElement( "Registers" )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Registers[] RegisterArray
        {
            get { return m_registerArray; }
            // Any assignment, including one made by the XML reader, resets and rebuilds the
            // register and field lookups. A null value leaves them empty but not null.
            set { LoadRegisters( value ); }
        }

        [XmlIgnore()]
        public int RegisterCount
        {
            get
            {
                return m_registerArray?.Length ?? 0;
            }
        }

        [Browsable( false )]
        [XmlArray( Form = XmlSchemaForm.Unqualified )]
        [XmlArrayItem( "Node", typeof( Node ), Form = XmlSchemaForm.Unqualified, IsNullable = false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Node[] Nodes
        {
            get { return m_nodes; }
            set { m_nodes = value; }
        }

        [XmlIgnore()]
        public int NodeCount
        {
            get
            {
                return m_nodes?.Length ?? 0;
            }
        }

        [XmlArray( Form = XmlSchemaForm.Unqualified )]
        [XmlArrayItem( "Panel", typeof( Panel ), Form = XmlSchemaForm.Unqualified, IsNullable = false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        [Browsable( false )]
        public List< Panel > Panels
        {
            get { return m_panels; }
            set { m_panels = value; }
        }

        [XmlIgnore()]
        public int PanelCount
        {
            get
            {
                return m_panels?.Count ?? 0;
            }
        }

        [Category( "Device" )]
        [XmlElement( "CustomSettings" )]
        [Description( "The custom setting associated with the device" )]
        public CustomSettings[] CustomSettings
        {
            get { return m_customSettings; }
            set { m_customSettings = value; }
        }

        [XmlIgnore()]
        [Description( "The current number of custom settings" )]
        public int CustomSettingsCount
        {
            get
            {
                return m_customSettings?.Length ?? 0;
            }
        }

        [Browsable( false )]
        [XmlArrayItem( "Metafile", typeof( Metafile ), Form = XmlSchemaForm.Unqualified, IsNullable = false )]
        [XmlArray( Form = XmlSchemaForm.Unqualified )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Metafile[] Metafiles
        {
            get { return m_metafiles; }
            set { m_metafiles = value; }
        }

        [XmlIgnore()]
        [Browsable( false )]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public WMFieldCollection Fields
        {
            get
            {
                return m_fields;
            }
        }

        [Browsable( false )]
        [XmlIgnore()]
        [DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public Dictionary< string, string > MetaFiles
        {
            get { return m_metaFiles; }
        }

        /// <summary>
        /// Written to the file and restored on load by XmlSerializer; CreateDMC replaces it with an
        /// empty panel.
        /// </summary>
        [Category( "Device" )]
        [XmlElement( Form = XmlSchemaForm.Unqualified )]
        [Description( "Used to configure device attributes" )]
        public Panel DMC
        {
            get { return m_dmc; }
            set { m_dmc = value; }
        }

        public static WMDevice CreateDevice( string fileName )
        {
            // DTDs are refused and no resolver is set, so a document with a DOCTYPE throws
            // XmlException and nothing outside the file is fetched.
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using ( var reader = XmlReader.Create( fileName, settings ) )
            {
                var device = (WMDevice) new XmlSerializer( typeof( WMDevice ) ).Deserialize( reader );
                // The path is kept so that Load can read the same file again later.
                device.FilePath = fileName;
                device.FixUp();
                return device;
            }
        }

        public override void FixUp()
        {
        }

        /// <summary>
        /// Reads the rest of the device file when only part of the device is loaded.
        /// </summary>
        public void Load()
        {
            // A non-null register array counts as already fully loaded. Without a file path there
            // is nothing to re-read.
            if ( m_registerArray != null || string.IsNullOrEmpty( FilePath ) )
            {
                return;
            }
            // Reads a complete second instance from the same file and takes over its state.
            // FilePath is not copied, so this instance keeps its own.
            WMDevice device = CreateDevice( FilePath );
            m_deviceInfoField = device.m_deviceInfoField;
            m_versionField = device.m_versionField;
            m_filterChains = device.m_filterChains;
            m_nodes = device.m_nodes;
            m_panels = device.m_panels;
            m_customSettings = device.m_customSettings;
            m_dspCores = device.m_dspCores;
            m_dmc = device.m_dmc;
            m_secureMode = device.m_secureMode;
            m_metafiles = device.m_metafiles;
            // Registers go through LoadRegisters rather than a plain copy, so the blocks point
            // back at this device instead of the temporary one and the lookups are rebuilt here.
            LoadRegisters( device.m_registerArray );
        }

        [XmlIgnore()]
        public uint ID
        {
            get
            {
                uint id;
                // The value is whatever StringUtils.ParseHex32 writes from DeviceID, read as
                // hexadecimal.
                StringUtils.ParseHex32( m_deviceInfoField?.DeviceID, out id );
                return id;
            }
        }

        [XmlIgnore()]
        public string Name
        {
            get { return m_deviceInfoField?.Name; }
        }

        [XmlIgnore()]
        public string FileName
        {
            get { return FilePath; }
        }

        [XmlIgnore()]
        public bool IsAC97
        {
            get { return HasInterface( CONTROL_INTERFACE.CTRL_AC97 ); }
        }

        [XmlIgnore()]
        public bool IsHDA
        {
            get { return HasInterface( CONTROL_INTERFACE.CTRL_HDA ); }
        }

        private bool HasInterface( CONTROL_INTERFACE controlInterface )
        {
            ControlInterface interfaces = m_deviceInfoField?.ControlInterfaces;
            // Tests the requested flag bit(s) against the device's interface flags. A device
            // without DeviceInfo or ControlInterfaces reports false.
            return interfaces != null && ( interfaces.Interface & controlInterface ) != 0;
        }

        /// <summary>
        /// All ones up to the highest register index of the device's register blocks.
        /// </summary>
        [XmlIgnore()]
        public uint AddressMask
        {
            get
            {
                // Shifts ones in until the mask reaches each block's MaximumIndex. Because mask
                // never shrinks, the largest block decides the result. Example: MaximumIndex 0x1F
                // goes 0, 1, 3, 7, 0xF, 0x1F; MaximumIndex 0x20 goes on to 0x3F. With no blocks
                // the mask is 0.
                uint mask = 0;
                foreach ( var block in m_registerArray ?? new Registers[ 0 ] )
                {
                    while ( mask < block.MaximumIndex )
                    {
                        mask = ( mask << 1 ) | 1;
                    }
                }
                return mask;
            }
        }

        /// <summary>
        /// The address of the register that holds a field ("0x" and hex), or null when the device
        /// has no such field.
        /// </summary>
        public string GetFieldAddress( string name, out WMField field )
        {
            BitField bitField = null;
            // Before registers are loaded, or for a null name, the lookup is skipped and the
            // result is null.
            if ( m_fields != null && name != null )
            {
                m_fields.TryGetValue( name, out bitField );
            }
            field = bitField;
            // RegisterAddress is set by LoadRegisters. It is printed in uppercase hex without
            // padding, so address 26 gives "0x1A".
            return bitField == null ? null : "0x" + bitField.RegisterAddress.ToString( "X" );
        }

        /// <summary>
        /// The value of a setting in the custom settings of the given name, or null.
        /// </summary>
        public string GetCustomSetting( string settingClass, string settingName )
        {
            foreach ( var settings in m_customSettings ?? new CustomSettings[ 0 ] )
            {
                // Names are compared with ==, which is case-sensitive. The first class and setting
                // that match win, even if later entries share the same names.
                if ( settings.Name == settingClass && settings.Setting != null )
                {
                    foreach ( var setting in settings.Setting )
                    {
                        if ( setting.Name == settingName )
                        {
                            return setting.Value;
                        }
                    }
                }
            }
            return null;
        }

        public WM_RESULT SaveDevice( string fileName )
        {
            // File.Create overwrites an existing file. Any I/O or serialization exception escapes,
            // so success is returned only after a complete write.
            using ( var stream = File.Create( fileName ) )
            {
                new XmlSerializer( typeof( WMDevice ) ).Serialize( stream, this );
            }
            return WM_RESULT.WMR_SUCCESS;
        }

        private void LoadRegisters( Registers[] registers )
        {
            m_registerArray = registers;
            // The lookups are reset before the null check, so assigning null clears the old
            // registers and fields instead of keeping stale ones.
            m_registers = new Dictionary< uint, Register >();
            m_fields = new WMFieldCollection();
            if ( registers == null )
            {
                return;
            }
            foreach ( var block in registers )
            {
                // Back-reference from each block to its owning device.
                block.Device = this;
                // A block with no register list adds nothing.
                LoadRegisters( block.RegisterList?.ToArray() );
            }
        }

        private void LoadRegisters( Register [] registers )
        {
            if ( registers == null )
            {
                return;
            }
            foreach ( var register in registers )
            {
                LoadRegisters( register );
            }
        }

        private void LoadRegisters( Register register )
        {
            m_registers[ register.Address ] = register;
            if ( register.BitFields == null )
            {
                return;
            }
            foreach ( var field in register.BitFields )
            {
                // The owning register's address is stamped on each field so that GetFieldAddress
                // can report it without searching.
                field.RegisterAddress = register.Address;
                // Unnamed fields are kept on their register but cannot be found by name. A later
                // field with the same name is stored over an earlier one through the indexer.
                if ( field.Name != null )
                {
                    m_fields[ field.Name ] = field;
                }
            }
        }

        public void CreateDMC()
        {
            // Any DMC read from the file is discarded.
            m_dmc = new Panel();
        }

        private IEnumerable< string > GetNames()
        {
            var names = new List< string >();
            return names;
        }
    }
}
