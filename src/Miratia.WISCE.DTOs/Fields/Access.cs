/*
 * Holds five independent access flags for a register field and converts them between three forms:
 * XML attributes, the Register.Flags bit set, and a comma-separated list of the names of the set
 * flags. ReadXml and WriteXml let XmlSerializer map the flags to attributes on the element itself.
 * WriteXml builds its output from ToString, so the name list in ToString also decides which
 * attributes are written. GetFlags and SetFlags convert to and from Register.Flags, and the static
 * constructor runs a license check before the type is first used.
 */
using System;
using System.ComponentModel;
using System.Management;
using System.ComponentModel.Design.Serialization;
using System.Xml;
using Miratia.WISCE.Common ;
using System.Xml.Serialization ;
using System.Xml.Schema;
using System.Runtime.CompilerServices;


namespace Miratia.WISCE.DTOs.Fields
{
    [Serializable()][LicenseProvider(typeof(DTOLicenseProvider))] public class Access : IXmlSerializable 
    {
        /// <summary>
        /// Backing fields that every conversion below reads or writes directly; all of them start
        /// as false.
        /// </summary>
        bool m_readField;
        bool m_writeField;
        bool m_internalField;
        bool m_dualField;
        bool m_notUsedField;

        public bool Read
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return m_readField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
				m_readField = value;
				}
        }
        public bool Write
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return m_writeField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
				m_writeField = value;
				}
        }
        public bool Internal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return m_internalField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
				m_internalField = value;
				}
        }
        public bool Dual
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return m_dualField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
				m_dualField = value;
				}
        }
        public bool NotUsed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return m_notUsedField;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
				m_notUsedField = value;
				}
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		 public void ReadXml(XmlReader reader) 
        {
            // Each flag comes from an attribute of the current element. A missing attribute yields
            // null, which IsTrue maps to false, so absent flags are cleared rather than kept from
            // an earlier value.
            m_readField = IsTrue(reader.GetAttribute("Read"));
            m_writeField = IsTrue(reader.GetAttribute("Write"));
            m_internalField = IsTrue(reader.GetAttribute("Internal"));
            m_dualField = IsTrue(reader.GetAttribute("Dual"));
            m_notUsedField = IsTrue(reader.GetAttribute("NotUsed"));
            // MoveToElement returns from any attribute to the element, and Skip then moves past
            // the element and its content, leaving the reader on the following node where
            // XmlSerializer expects it after ReadXml returns.
            reader.MoveToElement();
            reader.Skip();
        }

        /// <summary>
        /// Accepts "1" or "true" in any letter case; anything else, including null and "0", counts
        /// as false.
        /// </summary>
        private static bool IsTrue(string value)
        {
            return value != null && (value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteXml(XmlWriter writer) 
		{
            // Writes one attribute per set flag, always with the value "true", and nothing for
            // clear flags. With Read and Dual set, ToString gives "Read,Dual", so the element gets
            // Read="true" Dual="true". With no flag set, ToString gives an empty string, its split
            // yields a single empty entry, and the length check skips it.
            foreach (string flag in ToString().Split(','))
                if (flag.Length > 0)
                    writer.WriteAttributeString(flag, "true");
		  }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        public Register.Flags GetFlags()
        { 
        	// ORs in one Register.Flags bit per true field and 0 for each false one; with Write
        	// and NotUsed set, the result is Register.Flags.Write | Register.Flags.NotUsed.
        	return (m_readField ? Register.Flags.Read : 0) | (m_writeField ? Register.Flags.Write : 0) | (m_internalField ? Register.Flags.Internal : 0)
        	     | (m_dualField ? Register.Flags.Dual : 0) | (m_notUsedField ? Register.Flags.NotUsed : 0);
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFlags(Register.Flags flags)
        {
            // Each field is set from its own bit and any other bits in flags are ignored, so
            // GetFlags after SetFlags returns only these five bits.
            m_readField = (flags & Register.Flags.Read) != 0;
            m_writeField = (flags & Register.Flags.Write) != 0;
            m_internalField = (flags & Register.Flags.Internal) != 0;
            m_dualField = (flags & Register.Flags.Dual) != 0;
            m_notUsedField = (flags & Register.Flags.NotUsed) != 0;
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
        public XmlSchema GetSchema()
        { 
        	// No schema is supplied for this attribute-only XML form.
        	return null;
        }
             	/// <summary>
             	/// Keeps each name whose same-named public bool property is true, in the fixed
             	/// order Read, Write, Internal, Dual, NotUsed. Properties are looked up by these
             	/// strings, so renaming a property without updating the array makes GetProperty
             	/// return null and the lambda throw.
             	/// </summary>
             	[MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
             { 		        return string.Join(",", System.Array.FindAll(new string[] { "Read", "Write", "Internal", "Dual", "NotUsed" }, flag => (bool)GetType().GetProperty(flag).GetValue(this, null)));}
             	[MethodImpl(MethodImplOptions.NoInlining)]
            public Access() 
            { 
            }

        /// <summary>
        /// Sets only Read and Write from the ReadWriteAccess bits; Internal, Dual and NotUsed stay
        /// false.
        /// </summary>
        public Access(ReadWriteAccess access)
        {
            m_readField = (access & ReadWriteAccess.Read) != 0;
            m_writeField = (access & ReadWriteAccess.Write) != 0;
        }
        
        /// <summary>
        /// Runs once before the type is first used; if LicenseManager.Validate throws, every later
        /// use of Access fails with a TypeInitializationException.
        /// </summary>
        static Access()
             {
               LicenseManager.Validate(typeof(Access)) ;
             }
        }
}
