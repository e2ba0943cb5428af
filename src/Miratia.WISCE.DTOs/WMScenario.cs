/*
 * Holds a scenario's panels, metafiles and version attribute, loaded from and saved to XML through
 * XmlSerializer. CreateScenario reads a file with DTDs refused and no resolver. SaveScenario
 * writes the whole object back out. Neither method records the file name.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Miratia.WISCE.DTOs.TypeConverters;
using Miratia.WISCE.DTOs.Fields;
using Miratia.WISCE.DTOs.Panels;

namespace Miratia.WISCE.DTOs
{
    [LicenseProvider( typeof( eCore.License.DeviceLicenseProvider ) )]
    public class WMScenario : BaseDTO
    {
        private Panel[] m_panels;
        private Metafile[] m_metafiles;
        private string m_version;
        private string m_fileName;

        static WMScenario()
        {
            LicenseManager.Validate( typeof( WMScenario ) );
        }

        [XmlArray( Form = XmlSchemaForm.Unqualified )]
        [XmlArrayItem( "Panel", typeof( Panel ), Form = XmlSchemaForm.Unqualified, IsNullable = false )]
        public Panel[] Panels
        {
            get { return m_panels; }
            set { m_panels = value; }
        }

        [XmlArray( Form = XmlSchemaForm.Unqualified )]
        [XmlArrayItem( "Metafile", typeof( Metafile ), Form = XmlSchemaForm.Unqualified, IsNullable = false )]
        public Metafile[] Metafiles
        {
            get { return m_metafiles; }
            set { m_metafiles = value; }
        }

        [XmlAttribute( "version" )]
        public string Version
        {
            get { return m_version; }
            set { m_version = value; }
        }

        public static WMScenario CreateScenario( string fileName )
        {
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using ( var reader = XmlReader.Create( fileName, settings ) )
            {
                // A DOCTYPE in the file throws XmlException, and no external resources are
                // resolved.
                return (WMScenario) new XmlSerializer( typeof( WMScenario ) ).Deserialize( reader );
            }
        }

        public void SaveScenario( string fileName )
        {
            // File.Create overwrites any existing file. Serialization errors propagate after the
            // stream is closed, which can leave a partial file behind.
            using ( var stream = File.Create( fileName ) )
            {
                new XmlSerializer( typeof( WMScenario ) ).Serialize( stream, this );
            }
        }
    }
}
