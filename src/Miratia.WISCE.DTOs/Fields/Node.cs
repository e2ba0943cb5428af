/*
 * A plain data object with an id, a name and a list of Register verbs, serialized by the standard
 * XmlSerializer through attributes rather than IXmlSerializable.
 */
using System.ComponentModel;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace Miratia.WISCE.DTOs.Fields
{
	[System.ComponentModel.LicenseProvider(typeof(ProtectedLicenseProvider))]
	public class Node : BaseDTO
	{
		/// <summary>
		/// m_nodeId element
		/// </summary>
		private string m_nodeIdField;

		/// <summary>
		/// m_nameField Element
		/// </summary>
		private string m_nameField;

		/// <summary>
		/// A verb
		/// </summary>
		private Register[] m_verbField;

		#region Accessors/Modifiers
		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public string Id
		{
			get { return m_nodeIdField; }
			set { m_nodeIdField = value; }
		}

		[XmlElementAttribute(Form=XmlSchemaForm.Unqualified)]
		public string Name
		{
			get { return m_nameField; }
			set { m_nameField = value; }
		}

		/// <summary>
		/// Each Register is written as its own repeated Verb element with no wrapper element around
		/// the list.
		/// </summary>
		[XmlElementAttribute("Verb", typeof(Register), Form=XmlSchemaForm.Unqualified)]
		public Register[] Verb
		{
			get { return m_verbField; }
			set { m_verbField = value; }
		}
		#endregion
	}
}
