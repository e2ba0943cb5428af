using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;
using System.Web.Services.Protocols;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.DTOs
{
    #region BaseDTO

    /// <summary>
    /// This class represents an abstract base class for all Data Transfer Objects (DTOs).
    /// A DTO is an object containing the configuration of one or more Audio SmartCard 
    /// Micro devices. They can be loaded directly into a host device and thus programmatic 
    /// control (via an API ) can be achieved using the integral control interface, 
    /// and this is the RECOMMENDED way of operation on almost all occasions. 
    /// <para />
    /// Many DTO objects may also be serialized to an industry standard XML approach 
    /// and this feature can be used to edit files in order to bulk create the settings
    /// required to support many applications.
    /// <para />
    /// </summary>
    [Serializable()]
    [LicenseProvider(typeof(Licensing.DTOLicenseProvider))]
    public abstract class BaseDTO
    {
        // General Purpose Increasing Integer ID 
        private static Int32 sm_uid = 0;

        // Crypto key (placeholder).
        private static readonly byte[] sm_cryptoKeyPlaceholder = new byte[] { 0x00 };

        /// <summary>
        /// Static constructor, validates the licence.
        /// </summary>
        static BaseDTO()
        {
            // Runs once per type, before the first instance or static member is used; if the
            // licence check throws, the type cannot be used at all in this application domain.
            LicenseManager.Validate(typeof(BaseDTO));
        }

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BaseDTO()
            : base()
        {
        }

        #region Public Properties

        private string m_comment = null;
        
        /// <summary>
        /// Get or set any comments for this object.
        /// <remarks>
        /// Available to all DTO types serialized to XML.
        /// </remarks>
        /// </summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Comment
        {
            get
            {
                return m_comment;
            }
            set
            {
                m_comment = value;
            }
        }

        /// <summary>
        /// Get an ID for this object.
        /// <para />
        /// All objects have a unique ID which can be retrieved using this property.
        /// </summary>
        [Browsable(false)]
        public int GetID
        {
            get
            {
                // A null ID reads as 0, so an object with no ID and one whose ID was set to 0
                // return the same value here.
                return (int)(m_objectID == null ? 0 : m_objectID);
            }
        }

        /// <summary>
        /// Get an ID for this object in a string.
        /// <para />
        /// All objects have a unique ID which can be retrieved using this property.
        /// A lot of internals use this ID string as a means of comparing whether objects
        /// are similar enough to represent the same loadable configuration.
        /// </summary>
        [Browsable(false)]
        public string GetIDString
        {
            get
            {
                // Both a null ID and an ID of 0 give WMConstants.ID_STRING_NONE, so two such
                // objects compare as the same configuration by this string.
                if (m_objectID == null || (int)m_objectID == 0)
                    return Common.WMConstants.ID_STRING_NONE;

                // For an ID of 42 this gives "ID_42".
                return "ID_" + m_objectID.ToString();
            }
        }

        /// <summary>
        /// Protected method to set ID.
        /// </summary>
        /// <param name="id"></param>
        protected void SetID(int? id)
        {
            // Passing null clears the ID, so GetID returns 0 and GetIDString returns
            // ID_STRING_NONE.
            m_objectID = id;
        }

        /// <summary>
        /// Nullable so that "no ID" can be told apart from a set value; DeepCopy finds this field
        /// by its name through reflection, so renaming it breaks DeepCopy.
        /// </summary>
        private int? m_objectID = null;
        private static bool sm_writeInternalData = false;
        /// <summary>
        /// Static and shared by every DTO type; InternalError raises it, and only ResetErrorCount
        /// clears it.
        /// </summary>
        private static int sm_errorCount = 0;

        private string m_filePath = "";

        /// <summary>
        /// Internal file path for DTO
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public string FilePath
        {
            get
            {
                return m_filePath;
            }
            set
            {
                m_filePath = value;
            }
        }

        /// <summary>
        /// MinValue means the object has not been saved or loaded from a file yet.
        /// </summary>
        private DateTime m_fileLastWriteTime = DateTime.MinValue;

        private string m_header;

        /// <summary>
        /// Internal modified status.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public DateTime FileLastWriteTime
        {
            get
            {
                return m_fileLastWriteTime;
            }
            set
            {
                m_fileLastWriteTime = value;
            }
        }

        [XmlIgnore]
        [Browsable(false)]
        protected static bool WriteInternalData
        {
            // Static, so a change here applies to every DTO in the process, not just one instance.
            get { return sm_writeInternalData; }
            set { sm_writeInternalData = value; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Save a configuration DTO object to file.
        /// </summary>
        /// <typeparam name="T">DTO type</typeparam>
        /// <param name="dto">DTO Object</param>
        /// <param name="filePath">Path to file</param>
        /// <param name="brief">Brief description</param>
        /// <param name="compress">true to compress saved file, false to leave uncompressed (GZip).</param>
        /// <param name="encrypt">true to encrypt saved file, false to leave unencrypted.</param>
        /// <returns>Miratia.WM_RESULT.WMR_SUCCESS on success, appropriate error code
        /// otherwise.</returns>
        public Miratia.WM_RESULT SaveDTO<T>(T dto 
                                            , string filePath
                                            , string brief 
                                            , bool compress
                                            , bool encrypt)
        {
            try
            {
                string documentMode = string.Empty;

                // The order of the type checks matters if one of these types derives from another,
                // because the first match wins. The mode string is worked out but not used later
                // in this method.
                if (dto is CoreConfigDTO)
                {
                    documentMode = WMConstants.WM_CORE_XML_SIGNATURE_MODE_STRING;
                }
                else if (dto is AISchemaRoot)
                {
                    documentMode = WMConstants.WM_AI_XML_SIGNATURE_MODE_STRING;
                }
                else if (dto is MicroConfigDTO)
                {
                    documentMode = WMConstants.WM_MICRO_XML_SIGNATURE_MODE_STRING;
                }
                else
                {
                    // Any other DTO type cannot be saved; the catch below turns this into
                    // EX_SaveFailed.
                    throw new NotSupportedException();
                }

                using (MemoryStream stream = new MemoryStream())
                { 
                    XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, null);
                    xmlTextWriter.Formatting = Formatting.Indented;
                    // needed - cause is unknown as yet.
                    xmlTextWriter.Namespaces = false;
                    XmlSerializer xs = new XmlSerializer(dto.GetType());
                    // The object is serialized by its runtime type, not by T, so members added by
                    // a derived class are written too. It is written with no namespace
                    // declarations, which a writer without namespaces refuses.
                    xs.Serialize(xmlTextWriter, dto, s_namespace);
                    // flush the above xmlTextWriter to the stream
                    XmlDocument xd = new XmlDocument();
                    // The writer has to be flushed before the stream is rewound and read, or the
                    // XmlDocument would load an incomplete document.
                    xmlTextWriter.Flush();
                    stream.Position = 0;
                    xd.Load(stream);
                    xmlTextWriter.Close();

                    #region v3 approach
                    WM_RESULT wmr = Miratia.WM_RESULT.WMR_SUCCESS;

                    // ASCIIEncoding.UTF8 is the inherited Encoding.UTF8, so the bytes are UTF-8,
                    // not ASCII.
                    byte[] buffer = System.Text.ASCIIEncoding.UTF8.GetBytes(xd.OuterXml);

                    // Very crude, but gets the job done.
                    if (compress)
                    {
                        // Compression runs before encryption, so LoadDTO decompresses after it
                        // decrypts.
                        Common.Crypto.WISCECrypto crypto = new Common.Crypto.WISCECrypto(true, sm_cryptoKeyPlaceholder, 0);
                        buffer = crypto.DoCompress(buffer);
                    }

                    if (encrypt)
                    {
                        Common.Crypto.WISCECrypto crypto = new Common.Crypto.WISCECrypto(true, sm_cryptoKeyPlaceholder, 0);
                        buffer = crypto.DoCrypto(buffer, 1);
                    }

                    // FileMode.Create overwrites an existing file, so a failed write can leave
                    // that file truncated.
                    using (Stream saveFileStream = File.Open(filePath, FileMode.Create, FileAccess.Write))
                    {
                        saveFileStream.Write(buffer, 0, buffer.Length);
                        saveFileStream.Close();
                    }

                    // Need this to ensure GetFileLastWriteTime will have same millisecond resolution as the one used by Windows File.Move
                    // See WISCE Shell code where this has been accommodated.
                    FileInfo fileInfo = new FileInfo(filePath);

                    // Remove fractional seconds.
                    DateTime fileLastWriteTime = new DateTime(fileInfo.LastWriteTime.Year
                                                                , fileInfo.LastWriteTime.Month
                                                                , fileInfo.LastWriteTime.Day
                                                                , fileInfo.LastWriteTime.Hour
                                                                , fileInfo.LastWriteTime.Minute
                                                                , fileInfo.LastWriteTime.Second
                                                                , 0);

                    // Example: if the last write time is 10:15:30.742, the stored value is
                    // 10:15:30.000, with the same year, month and day.
                    this.FileLastWriteTime = fileLastWriteTime;

                    return wmr;
                    #endregion
                }
            }
            catch
            {
                // Every exception, including NotSupportedException for an unknown type and any I/O
                // error, is reported as this single code.
                return WM_RESULT.WMR_WRITE_FAILED;
            }
        }

        /// <summary>
        /// Load an existing configuration file into a DTO object.
        /// </summary>
        /// <typeparam name="T">DTO type</typeparam>
        /// <param name="filePath">Path to file</param>
        /// <param name="decrypt">true to decrypt file, false to leave unencrypted</param>
        /// <param name="dto">Out, DTO Object</param>
        /// <returns>Miratia.WM_RESULT.WMR_SUCCESS on success, appropriate error code
        /// otherwise.</returns>
        public static Miratia.WM_RESULT LoadDTO<T>(string filePath
                                                    , bool decrypt
                                                    , out T dto)
        {
            try
            {
                byte[] dataBytes = File.ReadAllBytes(filePath);

                if (decrypt)
                {
                    Common.Crypto.WISCECrypto crypto = new Common.Crypto.WISCECrypto(true, sm_cryptoKeyPlaceholder, 0);
                    // Mode 0 reverses mode 1 used in SaveDTO. The flag must match the one used
                    // when the file was saved, or the XML parse fails below.
                    dataBytes = crypto.DoCrypto(dataBytes, 0);
                }

                // A compressed file starts with the GZip magic bytes, which no XML text does.
                if (dataBytes.Length > 1 && dataBytes[0] == 0x1f && dataBytes[1] == 0x8b)
                {
                    MemoryStream decompressed;
                    DecompressStream(new MemoryStream(dataBytes), out decompressed);
                    dataBytes = decompressed.ToArray();
                }

                using (MemoryStream ms = new MemoryStream(dataBytes))
                {
                    return LoadDTODataStream<T>(ms, filePath, out dto);
                }
            }
            catch
            {
                dto = default(T);
                // Any failure, whether reading, decrypting or parsing, gives this code and a
                // default dto (null for reference types).
                return WM_RESULT.WMR_BAD_FILE_FORMAT;
            }
        }

        
        /// <summary>
        /// Load an existing configuration file into a DTO object via its xml string.
        /// </summary>
        /// <typeparam name="T">DTO type.</typeparam>
        /// <param name="xmlDataString">The xml string to load into T.</param>
        /// <param name="dto">Out, DTO Object.</param>
        /// <returns>Miratia.WM_RESULT.WMR_SUCCESS on success, appropriate error code
        /// otherwise.</returns>
        public static Miratia.WM_RESULT LoadDTOFromString<T>(string xmlDataString
                                                            , out T dto)
        {
            // Null and empty strings are rejected here, before any stream is created.
            if (string.IsNullOrEmpty(xmlDataString))
            {
                dto = default(T);
                return WM_RESULT.WMR_BAD_FILE_FORMAT;
            }
            try
            {
                using (MemoryStream ms = new MemoryStream(System.Text.ASCIIEncoding.UTF8.GetBytes(xmlDataString)))
                {
                    return LoadDTODataStream<T>(ms, string.Empty, out dto);
                }
            }
            catch
            {
                dto = default(T);
                return WM_RESULT.WMR_BAD_FILE_FORMAT;
            }
        }

        /// <summary>
        /// Load an existing DTO data stream.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dataStream"></param>
        /// <returns></returns>
        private static Miratia.WM_RESULT LoadDTODataStream<T>(Stream dataStream,
                                                                string filePath, 
                                                                out T dto )
        {
            //Read the rest of the data into a byte array.
            byte[] dataBytes = new byte[dataStream.Length];
            // A single Read call is enough because callers only pass a MemoryStream, which returns
            // all the bytes at once.
            dataStream.Read(dataBytes, 0, dataBytes.Length);

            // This closes the caller's stream; callers that use "using" then dispose it a second
            // time, which is allowed.
            dataStream.Close();

            // Create a MemoryStream on the bytes and read it with an xml reader.
            using (Stream textStream = new MemoryStream(dataBytes))
            {
                XmlTextReader xReader = new XmlTextReader(textStream);
                // With no resolver, external entities and DTDs that the XML points to are not
                // fetched.
                xReader.XmlResolver = null;

                // Deserialize the data into a DTO object.
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                
                try
                {
                    dto = (T)xmlSerializer.Deserialize(xReader);

                    // Set the file last write time property, used by interfaces to verify whether 
                    // the entity has changed and should be reloaded.
                    if (!string.IsNullOrEmpty(filePath))
                    {
                        // Unlike SaveDTO, the fractional seconds are kept here, so a time from
                        // loading and one from saving the same file may differ below one second.
                        FileInfo fileInfo = new FileInfo(filePath);
                        (dto as BaseDTO).FileLastWriteTime = fileInfo.LastWriteTime;
                        (dto as BaseDTO).FilePath = filePath;
                    }
                }
                catch (Exception ex)
                {
                    // XmlSerializer wraps parse errors; the inner message carries the useful
                    // detail. Callers catch this and turn it into EX_ConfigFileInvalid.
                    if (ex.InnerException != null && ex.InnerException.Message != null)
                    {
                        string internalMessage = ex.InnerException.Message;
                        throw new Exception("Serialization Error: " + internalMessage);
                    }
                    else
                        throw ex;
                }
                return WM_RESULT.WMR_SUCCESS;
            }
        }

        /// <summary>
        /// Set when a property of the DTO changes.
        /// </summary>
        protected bool m_changeFlag = false;

        /// <summary>
        /// The file image of the DTO that Verify made and Save writes.
        /// </summary>
        [NonSerialized]
        protected WM_File m_file;

        /// <summary>
        /// Writes DTO parts with no namespace declarations.
        /// </summary>
        protected static readonly XmlSerializerNamespaces s_namespace = new XmlSerializerNamespaces(new XmlQualifiedName[] { new XmlQualifiedName(string.Empty, string.Empty) });

        /// <summary>
        /// Namespace of the WISCE device files.
        /// </summary>
        protected const string NamespaceURI = "http://www.wolfsoft.com/WIS-CE";

        /// <summary>
        /// True when no public property of the DTO holds a value.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public virtual bool IsEmpty
        {
            get
            {
                foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (!property.CanWrite || property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(XmlIgnoreAttribute), true)
                        || (property.PropertyType.IsValueType && Nullable.GetUnderlyingType(property.PropertyType) == null))
                        continue;
                    object value = property.GetValue(this, null);
                    if (value != null && !"".Equals(value))
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Escapes text for an XML attribute.
        /// </summary>
        protected static string r_Escape(string text)
        {
            return System.Security.SecurityElement.Escape(text);
        }

        /// <summary>
        /// Undoes r_Escape.
        /// </summary>
        protected static string r_Unescape(string text)
        {
            return text.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&apos;", "'").Replace("&amp;", "&");
        }

        /// <summary>
        /// Serializes the DTO into m_file with the given encoding and checks the image reads back.
        /// </summary>
        public WM_RESULT Verify(System.Text.Encoding encoding)
        {
            m_file = new WM_File();
            return m_file.Store(this, encoding);
        }

        /// <summary>
        /// Saves the DTO to a file.
        /// </summary>
        public WM_RESULT Save(string filePath)
        {
            WM_RESULT ret = Verify(new System.Text.UTF8Encoding(false));
            if (ret != WM_RESULT.WMR_SUCCESS)
                return ret;
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
                ret = m_file.writeTo(fs);
            m_file.Close();
            return ret;
        }

        /// <summary>
        /// A function intended to be overridden as a final pre-save or post load call 
        /// to do any "fixing up". Can be used to enable DTOs created with Visual Studio
        /// (which has to default everything) to be used....e.g. set ID defaults to null etc.
        /// </summary>
        public virtual void FixUp()
        {
        }

        #endregion

        #region Private and Internal methods

        /// <summary>
        /// Compress a given stream, output is in the given Out MemoryStream.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="compressedStream"></param>
        /// <returns></returns>
        private WM_RESULT CompressStream(System.IO.MemoryStream stream,
                                        out System.IO.MemoryStream compressedStream)
        {
            System.IO.MemoryStream outputStream = new System.IO.MemoryStream();

            byte[] buffer = new byte[stream.Length];

            try
            {
                // Copy the input MemoryStream attributes.
                stream.Position = 0;
                stream.Read(buffer, 0, buffer.Length);
                stream.Flush();

                // leaveOpen is true so that closing the GZip stream writes the GZip footer but
                // leaves outputStream readable.
                GZipStream gzipStream = new GZipStream(outputStream, CompressionMode.Compress, true);

                gzipStream.Write(buffer, 0, buffer.Length);
                gzipStream.Flush();
                gzipStream.Close();

                compressedStream = outputStream;
                return Miratia.WM_RESULT.WMR_SUCCESS;
            }
            catch (Exception ex)
            {
                // SoapException is thrown again; every other error becomes EX_INTERNAL_ERROR with
                // an empty stream.
                if (ex is SoapException)
                    throw ex;

                compressedStream = new MemoryStream();
                return Miratia.WM_RESULT.WMR_FAILURE;
            }
        }

        /// <summary>
        /// Decompress a given stream, output is in the given Out MemoryStream.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="compressedStream"></param>
        /// <returns></returns>
        private static WM_RESULT DecompressStream(System.IO.MemoryStream stream,
                                                   out System.IO.MemoryStream decompressedStream)
        {
            try
            {
                GZipStream inputStream = new GZipStream(stream, CompressionMode.Decompress);

                System.IO.MemoryStream outputStream = new System.IO.MemoryStream();
                byte[] buffer = new byte[16384];
                int bytesRead;

                // Read the compressed data stream into an uncompressed memory stream.
                while (inputStream.CanRead == true && (bytesRead = inputStream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    outputStream.Write(buffer, 0, bytesRead);
                }

                outputStream.Flush();

                decompressedStream = outputStream;
                return Miratia.WM_RESULT.WMR_SUCCESS;
            }
            catch
            {
                decompressedStream = new MemoryStream();
                return Miratia.WM_RESULT.WMR_FAILURE;
            }
        }


        /// <summary>
        /// Perform a full copy of a DTO.
        /// 
        /// WARNING: All POCO types included in the DTO MUST be changed to public. This will cause issues with 
        /// accessibility levels, as some fields may be exposed which previously were not directly visible.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj"></param>
        /// <param name="copyID">true to also copy the ID, false to ensure new DTO is allocated a new ID.</param>
        /// <returns></returns>
        public static T DeepCopy<T>(T obj, bool copyID)
            where T : BaseDTO
        {
            // The counter goes up on every copy; nothing here reads it.
            sm_uid++;

            T copy = (T)CopyObject(obj);

            if (copyID == false)
            {
                // Setting the ID to null makes the copy report ID_STRING_NONE, so it is not taken
                // to be the same configuration as the source.
                System.Reflection.FieldInfo fn = typeof(BaseDTO).GetField("m_objectID", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
                fn.SetValue(copy, null);
            }
            return copy;
        }

        /// <summary>
        /// Copy an object via reflection.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static object CopyObject(object obj)
        {
            FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

            // The binary round trip already copies the whole graph. The loop below copies nested
            // BaseDTO fields again separately. Clone needs every type in the graph to be
            // [Serializable].
            object copy = Clone(obj);

            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo fi = fields[i];

                // Cast to BaseDTO for simplicity. All
                // objects are or should be derived from BaseDTO
                BaseDTO dto = fi.GetValue(obj) as BaseDTO;

                if (dto != null)
                {
                    object copyField = copy.GetType().GetField(fi.Name,
                                                         BindingFlags.Instance |
                                                         BindingFlags.NonPublic |
                                                         BindingFlags.Public);

                    copyField = BaseDTO.CopyObject(dto);

                    // Fields are taken from obj's type and set on copy; this works because Clone
                    // gives back the same type. If Clone fails and returns a plain object,
                    // SetValue throws.
                    fields[i].SetValue(copy, copyField);
                }
            }

            return copy;
        }

        /// <summary>
        /// Clone a base DTO object using a MemoryStream interface.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private static object Clone(Object obj)
        {
            MemoryStream memoryStream = null;  //serialized object intermediate value (in memory stream) 

            try
            {
                // Deserialize the DTO from a memory stream containing the DTO object.
                Object clonedObject;
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                //declare a new (in memory) stream for the intermediary serialized object
                memoryStream = new MemoryStream();

                //serialize the object into the stream
                new BinaryFormatter().Serialize(memoryStream, obj);

                // Move the current position back to the beginning of the stream, 
                memoryStream.Position = 0;

                //deserialize the object back from the stream
                clonedObject = new BinaryFormatter().Deserialize(memoryStream);

                // close the stream and finish, return the cloned object.
                memoryStream.Flush();
                memoryStream.Close();
                return clonedObject;
            }
            catch (Exception ex)
            {
                if (memoryStream != null)
                {
                    if (ex is SoapException)
                    {
                        throw ex;
                    }
                    // On any failure other than SoapException, a bare object is returned, and the
                    // cast in DeepCopy then throws InvalidCastException.
                    return new object(); // affords some protection. 
                }
                else if (ex is SoapException)
                {
                    throw ex;
                }
                return new object(); // affords some protection.
            }
        }
        #endregion

        /// <summary>
        /// Get the error count for the base DTO object.
        /// </summary>
        /// <returns></returns>
        public static int GetErrorCount()
        {
            return sm_errorCount;
        }

        /// <summary>
        /// Resets the internal error counter.
        /// </summary>
        public static void ResetErrorCount()
        {
            sm_errorCount = 0;
        }

        /// <summary>
        /// Method for DTO interval error reporting.
        /// </summary>
        /// <param name="message">Message, Internal error text</param>
        /// <returns></returns>
        public static void InternalError(string message)
        {
             // The message is not kept; only the count changes.
             sm_errorCount++;
        }
    }

    #endregion
}
