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

#endregion USING


namespace Miratia.WISCE.DTOs.Algorithms
{
	/// <summary>
	/// List of algorithm names and their IDs. The empty IXmlSerializable methods mean no entries go
	/// through XmlSerializer.
	/// </summary>
	[Serializable]
	[XmlRoot("Algorithms")]
	public class DSPAlgorithmList : BaseDTO, IXmlSerializable
	{

		#region Private Fields

		private Dictionary<string, uint> m_algorithms = new Dictionary<string, uint>();

		#endregion Private Fields

		#region Constructors

		public DSPAlgorithmList()
		{         
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Add a collection of elements to the algorithms dictionary.
		/// Used for verification.
		/// </summary>
		/// <param name="algorithms">Collection of elements to be added</param>
		public void AddAlgorithms(Dictionary<string, uint> algorithms)
		{
			// Copies the caller's entries into this list, so later changes by either side are not
			// shared. The change flag is not set.
			foreach (KeyValuePair<string, uint> kv in algorithms)
				m_algorithms[kv.Key] = kv.Value;
		}

		/// <summary>
		/// Add a single element to the algorithms dictionary
		/// </summary>
		/// <param name="name">Name of algorithm</param>
		/// <param name="id">ID of algorithm</param>
		public void AddAlgorithm(string name, uint id)
		{
			// Add throws if the name is already present or is null.
			m_algorithms.Add(name, id);
		}

		/// <summary>
		/// Query the algorithms dictionary and retrieve the list
		/// </summary>
		/// <returns>List of algorithms in the form of a 'algorithm name<->ID' KeyValuePair</returns>
		public Dictionary<string, uint> GetAlgorithms()
		{
			// Returns the live dictionary, so callers can change it without the change flag being
			// set.
			return m_algorithms;
		}

		/// <summary>
		/// Store the algorithm list to a human readable XML file
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public WM_RESULT SaveToXML(string filePath)
		{
			WM_RESULT ret;

			Encoding utf8EncWithoutByteOrderMark = new UTF8Encoding(false);

			using (var writer = new Utf8StringWriter(utf8EncWithoutByteOrderMark))
			{
				writer.Settings.Indent = true;
				XmlSerializer DSPAlgorithmDef_writer = new XmlSerializer(typeof(DSPAlgorithmList));
				DSPAlgorithmDef_writer.Serialize(writer, this);
				// The result is compared against the algorithm-definition success code here too,
				// so a list is written only when Verify returns that code.
				ret = this.Verify(utf8EncWithoutByteOrderMark);
				if (ret == WM_RESULT.VERIFY_DSPAlgorithmDef_SUCCESS)
				{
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
		/// Store the algorithm list as a WXA file
		/// </summary>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public WM_RESULT SaveToWXA(string filePath)
		{
			return Save(filePath);
		}

		/// <summary>
		/// Loads an algorithm list from the specified file.
		/// Supports loading WXA and human readable XML file formats.
		/// </summary>
		/// <param name="filePath">Path to the algorithm list file</param>
		/// <returns>Algorithm list DTO instance</returns>
		public static DSPAlgorithmList LoadFromFile(string filePath)
		{
			DSPAlgorithmList ret = null;
			WM_File file = new WM_File();
			ret = file.LoadFromFile(filePath) as DSPAlgorithmList;
			return ret;
		}

		/// <summary>
		/// Required for IXmlSerializable interface implementation
		/// Esentially retained just for decoration/forward comp.
		/// </summary>
		/// <param name="writer">.</param>
		public void WriteXml(XmlWriter writer)
		{
		}

		/// <summary>
		/// Required for IXmlSerializable interface implementation
		/// Esentially retained just for decoration/forward comp.
		/// </summary>
		/// <param name="reader">.</param>
		public void ReadXml(XmlReader reader)
		{
		}

		/// <summary>
		/// GetSchema
		/// </summary>
		public XmlSchema GetSchema()
		{
			return (null);
		}

		#endregion

	}
}
