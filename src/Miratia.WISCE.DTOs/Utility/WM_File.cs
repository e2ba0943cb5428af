using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Miratia.WISCE.DTOs
{
    /// <summary>
    /// The file image of a DTO: its XML in a given encoding, written to or loaded from a file.
    /// </summary>
    public class WM_File
    {
        private byte[] m_data;

        /// <summary>
        /// Serializes the DTO and checks the image reads back as the same type.
        /// </summary>
        public WM_RESULT Store(BaseDTO dto, Encoding encoding)
        {
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = encoding, Indent = true }))
                        new XmlSerializer(dto.GetType()).Serialize(writer, dto);
                    m_data = stream.ToArray();
                }
                using (MemoryStream stream = new MemoryStream(m_data))
                    return new XmlSerializer(dto.GetType()).Deserialize(stream).GetType() == dto.GetType() ? WM_RESULT.WMR_SUCCESS : WM_RESULT.WMR_BAD_FILE_FORMAT;
            }
            catch (InvalidOperationException)
            {
                m_data = null;
                return WM_RESULT.WMR_BAD_FILE_FORMAT;
            }
        }

        public WM_RESULT writeTo(Stream stream)
        {
            if (m_data == null)
                return WM_RESULT.WMR_NO_DATA;
            stream.Write(m_data, 0, m_data.Length);
            return WM_RESULT.WMR_SUCCESS;
        }

        public void Close()
        {
            m_data = null;
        }

        /// <summary>
        /// Loads the DTO a file holds, chosen by its root element (the DTO class name or its XmlRoot).
        /// </summary>
        public BaseDTO LoadFromFile(string filePath)
        {
            m_data = File.ReadAllBytes(filePath);
            string root;
            using (XmlReader reader = XmlReader.Create(new MemoryStream(m_data), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                root = reader.MoveToContent() == XmlNodeType.Element ? reader.LocalName : null;
            foreach (Type type in typeof(BaseDTO).Assembly.GetTypes())
            {
                XmlRootAttribute xmlRoot = (XmlRootAttribute)Attribute.GetCustomAttribute(type, typeof(XmlRootAttribute));
                if (type.IsSubclassOf(typeof(BaseDTO)) && !type.IsAbstract && root == (xmlRoot != null && !string.IsNullOrEmpty(xmlRoot.ElementName) ? xmlRoot.ElementName : type.Name))
                    using (MemoryStream stream = new MemoryStream(m_data))
                        return (BaseDTO)new XmlSerializer(type).Deserialize(stream);
            }
            return null;
        }
    }

    /// <summary>
    /// A StringWriter that reports the encoding it was given (so the XML declaration names it).
    /// </summary>
    public class Utf8StringWriter : StringWriter
    {
        private readonly Encoding m_encoding;
        private readonly XmlWriterSettings m_settings;

        public Utf8StringWriter(Encoding encoding)
        {
            m_encoding = encoding;
            m_settings = new XmlWriterSettings { Encoding = encoding };
        }

        public override Encoding Encoding
        {
            get { return m_encoding; }
        }

        public XmlWriterSettings Settings
        {
            get { return m_settings; }
        }
    }
}
