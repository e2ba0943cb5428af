#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Schema;

using Miratia.WISCE.Common;
using System.Xml.Serialization;
using Miratia.WISCE.DTOs.TypeConverters;

#endregion USING


namespace Miratia.WISCE.DTOs.Algorithms
{
	/// <summary>
	/// Algorithm definition with configuration blocks keyed by structure label.
	/// </summary>
	[Serializable]
	[XmlRoot("DSPAlgorithmDef")]
	public class DSPAlgorithmDTO : BaseDTO, IXmlSerializable
	{

		#region Private Fields

		private string m_name;
		private uint m_ID;
		private UInt32? m_vendorID;
		private uint m_revision;
		private DSPCoreType m_core;
		private uint m_coreVersion;
		/// <summary>
		/// Keys are structure labels; setting an existing label replaces its block instead of
		/// adding a second one.
		/// </summary>
		private Dictionary<string, DSPStructureDef> m_structures = new Dictionary<string, DSPStructureDef>();

		#endregion Private Fields

		#region Constructors

		public DSPAlgorithmDTO()
		{
		}

		#endregion Constructors

		#region Public Properties

		public string Name
		{
			get { return m_name; }
			set { m_name = value; m_changeFlag = true; }
		}

		public uint ID
		{
			get { return m_ID; }
			set { m_ID = value; m_changeFlag = true; }
		}

		public uint Revision
		{
			get { return m_revision; }
			set { m_revision = value; m_changeFlag = true; }
		}
		         
		public DSPCoreType Core
		{
			get { return m_core; }
			// Like the other setters, changing the core sets the change flag.
			set
			{
				m_core = value; m_changeFlag = true;
			}
		}

		public string CoreName
		{
			get { return m_core.ToString(); }
		}

		public uint CoreVersion
		{
			get { return m_coreVersion; }
			set { m_coreVersion = value; m_changeFlag = true; }
		}

		public Int32 ConfigurationBlockCount
		{
			get { return m_structures.Count; }
		}

		/// <summary>
		/// The configuration blocks by label.
		/// </summary>
		[XmlIgnore]
		public DSPStructureDatabase Database
		{
			get { return new DSPStructureDatabase(m_structures); }
		}

		/// <summary>
		/// The revision the definition applies to.
		/// </summary>
		[XmlIgnore]
		public uint? ApplicableRevision
		{
			get { return m_revision; }
		}

		public UInt32? VendorID
		{
			get { return m_vendorID; }
			set { m_vendorID = value; m_changeFlag = true; }
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
        /// For a given structure label, update the configuration block
        /// </summary>
        /// <param name="label"></param>
        /// <param name="block"></param>
        public void SetConfigurationBlock(string label, DSPStructureDef block)
        {
            // The indexer adds or overwrites, so a repeated label never throws; a null label
            // throws.
            m_structures[label] = block;
            block.ParentDefnDTO = this;
            m_changeFlag = true;
        }

        /// <summary>
        /// For a given structure label: extract the configuration block.
        /// </summary>
        /// <param name="label"></param>
        /// <returns></returns>
        public DSPStructureDef GetConfigurationBlock(string label)
        {
            DSPStructureDef block;
            // A missing label gives null rather than an exception, so callers must check the
            // result.
            if (!m_structures.TryGetValue(label, out block))
            {
                block = null;
            }
            return block;
        }

        /// <summary>
        /// Returns a List of strings listing the configuration block names for the
        /// currently selected core type
        /// </summary>
        /// <returns></returns>
        public List<string> GetConfigurationNames()
        {
            // Returns a copy of the keys, so changing the list leaves the stored blocks untouched.
            // The order is the dictionary's and is not promised.
            return new List<string>(m_structures.Keys);
		}

		/// <summary>
		/// Store the algorithm definition to a human readable XML file
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public WM_RESULT SaveToXML(string filePath)
		{
			WM_RESULT ret;

			// UTF-8 with no byte order mark; the same encoding is handed to Verify so the checked
			// bytes match what was written.
			Encoding utf8EncWithoutByteOrderMark = new UTF8Encoding(false);

			using (var writer = new Utf8StringWriter(utf8EncWithoutByteOrderMark))
			{
				writer.Settings.Indent = true;
				XmlSerializer DSPAlgorithmDef_writer = new XmlSerializer(typeof(DSPAlgorithmDTO));
				DSPAlgorithmDef_writer.Serialize(writer, this);
				// The file is created only when the check succeeds; otherwise the failing result
				// is returned and any existing file at the path is not touched.
				ret = this.Verify(utf8EncWithoutByteOrderMark);
				if (ret == WM_RESULT.WMR_SUCCESS)
				{
					// FileMode.Create truncates an existing file, and FileShare.None blocks other
					// access until the write finishes.
					using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None)) // Open file for writing
					{
						ret = m_file.writeTo(fs);
						fs.Close();
					}
					m_file.Close();
				}
				writer.Close();
			}
			return ret;
		}

		/// <summary>
		/// Store the algorithm definition as a WXA file
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public WM_RESULT SaveToWXA(string filePath)
		{
			return Save(filePath);
		}

		/// <summary>
		/// Loads an algorithm definition from the specified file.
		/// Supports loading WXA and human readable XML file formats.
		/// </summary>
		/// <param name="filePath">Path to the algorithm definition file</param>
		/// <returns>Algorithm definition DTO instance</returns>
		public static DSPAlgorithmDTO LoadFromFile(string filePath)
		{
			DSPAlgorithmDTO ret = null;
			WM_File file = new WM_File();
			// Returns null when the file holds some other DTO type, because of the as cast.
			ret = file.LoadFromFile(filePath) as DSPAlgorithmDTO;
			return (ret);
		}

		/// <summary>
		/// Writes the algorithm's attributes and one ConfigurationBlock element per block.
		/// </summary>
		/// <param name="writer">.</param>
		public void WriteXml(XmlWriter writer)
		{
			this.WriteAttributeBool(writer, "name", m_name);
			writer.WriteAttributeString("id", XmlConvert.ToString(m_ID));
			if (m_vendorID.HasValue)
				writer.WriteAttributeString("vendorId", XmlConvert.ToString(m_vendorID.Value));
			writer.WriteAttributeString("revision", XmlConvert.ToString(m_revision));
			writer.WriteAttributeString("core", m_core.ToString());
			writer.WriteAttributeString("coreVersion", XmlConvert.ToString(m_coreVersion));
			foreach (KeyValuePair<string, DSPStructureDef> block in m_structures)
			{
				writer.WriteStartElement("ConfigurationBlock");
				writer.WriteAttributeString("label", block.Key);
				block.Value.WriteXml(writer);
				writer.WriteEndElement();
			}
		}

		/// <summary>
		/// Reads what WriteXml writes; unknown child elements are skipped.
		/// </summary>
		/// <param name="reader">.</param>
		public void ReadXml(XmlReader reader)
		{
			reader.MoveToContent();
			m_name = reader.GetAttribute("name");
			m_ID = XmlConvert.ToUInt32(reader.GetAttribute("id") ?? "0");
			string vendorID = reader.GetAttribute("vendorId");
			m_vendorID = vendorID == null ? (uint?)null : XmlConvert.ToUInt32(vendorID);
			m_revision = XmlConvert.ToUInt32(reader.GetAttribute("revision") ?? "0");
			m_core = DTOExtensions.Parse<DSPCoreType>(reader.GetAttribute("core") ?? "NONE");
			m_coreVersion = XmlConvert.ToUInt32(reader.GetAttribute("coreVersion") ?? "0");
			m_structures.Clear();
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return;
			}
			reader.ReadStartElement();
			while (reader.MoveToContent() == XmlNodeType.Element)
			{
				if (reader.LocalName == "ConfigurationBlock")
				{
					string label = reader.GetAttribute("label");
					DSPStructureDef block = new DSPStructureDef();
					block.ReadXml(reader);
					SetConfigurationBlock(label, block);
				}
				else
				{
					reader.Skip();
				}
			}
			reader.ReadEndElement();
		}

		/// <summary>
		/// GetSchema
		/// </summary>
		public XmlSchema GetSchema()
		{
			return (null);
		}
        
		/// <summary>
		/// Test DSPAlgorithmDef objects for equality.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals(DSPAlgorithmDTO other)
		{
			bool ret = false;
			// Only core, ID, name and revision are compared; vendor ID, core version and
			// configuration blocks are ignored. A null other throws.
			if (other.Core ==
				this.Core &&
				other.ID ==
				this.ID &&
				other.Name ==
				this.Name &&
				other.Revision ==
				this.Revision)
				ret = true;
			return ret;
		}

		/// <summary>
		/// Fixed block names for each core. A core not listed gives null, not an empty list.
		/// </summary>
		public static List<string> GetCoreConfigurationNames(DSPCoreType core)
		{
			switch (core)
			{
				case DSPCoreType.DSP1:
				return new List<string> { "Control Data", "Performance Control Data", "Input Path Gains" };
				case DSPCoreType.DSP2:
				case DSPCoreType.DSP2PLUS:
				return new List<string>{ "Control Data YM", "Control Data XR", "Control Data XD1", "Control Data XD2",
											"Performance Control Data", "Input Path Gains" };
				case DSPCoreType.DSP3:
				return new List<string> {
												"Control Data XM",										
												"Control Data YM",
												"Control Data XA1",
												"Control Data XDI1",
												"Control Data YA1",
												"Control Data YDI1",										
											};
				case DSPCoreType.DSP3C:
				return new List<string> { "Control Data XM", "Control Data XA", "Control Data XD" };
			}
			return null;
		}
		/// <summary>
		/// Mapping from a block name to its memory region. Names are matched exactly and are
		/// case-sensitive, so anything else gives Unknown.
		/// </summary>
		public static DSPMemoryRegionType GetRegionTypeFromConfigName(string configName)
		{
			switch (configName)
			{
				case "Control Data":
				case "Control Data YM":
				case "Control Data XM":
					return DSPMemoryRegionType.Control;
				case "Performance Control Data":
				case "Control Data YDI1":
				case "Control Data XDI1":
					return DSPMemoryRegionType.Performance;
				case "Input Path Gains":
				case "Control Data YA1":
				case "Control Data XA1":
					return DSPMemoryRegionType.Gain;
				case "Control Data XR":
				case "Control Data XD1":
				case "Control Data XD":
					return DSPMemoryRegionType.Auto;
				case "Control Data XD2":
				case "Control Data XA":
					return DSPMemoryRegionType.Static;
				default:
					return DSPMemoryRegionType.Unknown;
			}
		}
		/// <summary>
		/// Reverse of GetRegionTypeFromConfigName for one core. For example, Auto on DSP3C gives
		/// "Control Data XD", and on any other core gives "Control Data XD1". The pairing is not
		/// symmetric for every core. Control on DSP1 gives "Control Data YM", which is not in
		/// DSP1's own name list.
		/// </summary>
		public static string GetConfigNameFromRegionType(DSPMemoryRegionType regionType, DSPCoreType coreType)
		{
			string ret;
			switch (regionType)
			{
				case DSPMemoryRegionType.Control:
					ret = (coreType == DSPCoreType.DSP3 || coreType == DSPCoreType.DSP3C) ? "Control Data XM" : "Control Data YM";
					break;
				case DSPMemoryRegionType.Performance:
					ret = (coreType == DSPCoreType.DSP3) ? "Control Data YDI1" : "Performance Control Data";
					break;
				case DSPMemoryRegionType.Gain:
					ret = (coreType == DSPCoreType.DSP3) ? "Control Data YA1" : "Input Path Gains";
					break;
				case DSPMemoryRegionType.Auto:
					ret = (coreType == DSPCoreType.DSP3C) ? "Control Data XD" : "Control Data XD1";
					break;
				case DSPMemoryRegionType.Static:
					ret = (coreType == DSPCoreType.DSP3C) ? "Control Data XA" : "Control Data XD2";
					break;
				default:
					ret = null;
					break;
			}
			return ret;
		}

		/// <summary>
		/// Display the current algorithm to string
		/// </summary>
		/// <returns>string representation</returns>
		public override string ToString()
		{
			StringBuilder slocBuilder = new StringBuilder();
			slocBuilder.AppendFormat("Name: {0}, ID: {1}, Core: {2}, CoreVersion: {3}, Revision: {4}\n", m_name, m_ID, m_core, m_coreVersion, m_revision);
			foreach (var lSturcture in m_structures.Values)
			{
				slocBuilder.Append(lSturcture.ToString());
			}
			return slocBuilder.ToString();
		}

		#endregion Public Methods
    }
}
