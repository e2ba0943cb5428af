/*
 * Reads only the version attribute and DeviceInfo element of a WMDevice file, so device details
 * are available without building registers, panels or other sections. The XmlRoot name matches
 * WMDevice, and IXmlSerializable takes over reading and writing from XmlSerializer. ReadXml skips
 * every other child element. WriteXml writes only these two parts back out.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Miratia.WISCE.DTOs.TypeConverters;
using Miratia.WISCE.Common;
using Miratia.WISCE;

namespace Miratia.WISCE.DTOs
{
    [Serializable]
    [XmlRoot( "WMDevice" )]
    [TypeConverter( typeof( DTOTypeConverter< WMDevice > ) )]
    [LicenseProvider( typeof( eCore.License.DeviceLicenseProvider ) )]
    public class WMDeviceInfo : BaseDTO, IXmlSerializable
    {
        private DeviceInfo m_deviceInfoField;
        private string m_versionField;

        static WMDeviceInfo()
        {
            LicenseManager.Validate( typeof( WMDeviceInfo ) );
        }

        [Category( "Device" )]
        [Description( "Used to configure device attributes" )]
        [XmlElement( Form = XmlSchemaForm.Unqualified )]
        public DeviceInfo DeviceInfo
        {
            get { return m_deviceInfoField; }
            set { m_deviceInfoField = value; }
        }

        [XmlIgnore()]
        public DeviceInfo Info
        {
            get { return m_deviceInfoField; }
        }

        /// <summary>
        /// The DLL or definition file that drives the device, as its DeviceInfo names it.
        /// </summary>
        [XmlIgnore()]
        public string DLLFilename
        {
            get { return m_deviceInfoField?.DLLFilename; }
        }

        /// <summary>
        /// The folder the device file was read from.
        /// </summary>
        [XmlIgnore()]
        public string InstallDir
        {
            // For a path such as C:\dev\a.xml this gives C:\dev; with no path it gives an empty
            // string.
            get { return string.IsNullOrEmpty( FilePath ) ? string.Empty : System.IO.Path.GetDirectoryName( FilePath ); }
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
                string[] parts = ( m_versionField ?? string.Empty ).Split( '.' );
                uint major;
                // Same parsing as WMDevice: null or a non-numeric first part gives 0.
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
                // "2.7" gives 7, and "2" gives 0.
                return parts.Length > 1 && uint.TryParse( parts[1], out minor ) ? minor : 0;
            }
        }

        // Public Methods
        public void ReadXml( XmlReader reader )
        {
            // Moves past the XML declaration, whitespace and comments to the root element before
            // reading its attribute.
            reader.MoveToContent();
            m_versionField = reader.GetAttribute( "version" );
            // A self-closing root has no children, so reading past it is all that is needed;
            // ReadStartElement and ReadEndElement would not pair up here.
            if ( reader.IsEmptyElement )
            {
                reader.Read();
                return;
            }
            reader.ReadStartElement();

            // Read the Device Info and skip the rest of the device
            var serializer = new XmlSerializer( typeof( DeviceInfo ), new XmlRootAttribute( "DeviceInfo" ) );
            reader.MoveToContent();
            // Handles child elements in any order. Because the loop stops at the first non-element
            // node, the end tag must follow the last child. If there are several DeviceInfo
            // elements, the last one wins.
            while ( reader.NodeType == XmlNodeType.Element )
            {
                if ( reader.LocalName == "DeviceInfo" )
                {
                    m_deviceInfoField = (DeviceInfo) serializer.Deserialize( reader );
                }
                else
                {
                    // Skip consumes the whole subtree, leaving the reader on the next sibling.
                    reader.Skip();
                }
                reader.MoveToContent();
            }

            reader.ReadEndElement();
        }

        public void WriteXml( XmlWriter writer )
        {
            // The attribute must be written before the child element, because attributes can't
            // follow content.
            if ( m_versionField != null )
            {
                writer.WriteAttributeString( "version", m_versionField );
            }
            if ( m_deviceInfoField != null )
            {
                var namespaces = new XmlSerializerNamespaces();
                // An empty prefix and namespace stop the serializer from adding xmlns:xsi and
                // xmlns:xsd declarations to DeviceInfo.
                namespaces.Add( string.Empty, string.Empty );
                new XmlSerializer( typeof( DeviceInfo ), new XmlRootAttribute( "DeviceInfo" ) ).Serialize( writer, m_deviceInfoField, namespaces );
            }
        }

        public XmlSchema GetSchema()
        {
            return null;
        }
    }
}
