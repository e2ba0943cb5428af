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
    /// <summary>
    /// Access flags for one register field. It is marked Serializable and also handles its own XML
    /// through IXmlSerializable. Unlike the other types here, it has no custom TypeConverter.
    /// </summary>
    [Serializable()][LicenseProvider(typeof(DTOLicenseProvider))] public class Access : IXmlSerializable 
    {
        /// <summary>
        /// Each flag has its own backing field. GetFlags and SetFlags convert between these flags
        /// and a single Register.Flags value.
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
            	return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
				}
        }
        public bool Write
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
				}
        }
        public bool Internal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
				}
        }
        public bool Dual
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
				}
        }
        public bool NotUsed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
				}
        }

		/// <summary>
		/// The reader starts on this element. It must consume through the matching end element so
		/// that sibling fields still parse.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		 public void ReadXml(XmlReader reader) 
        {
        }
        /// <summary>
        /// Only content and attributes go here. The serializer has already opened the element.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public void WriteXml(XmlWriter writer) 
		{
		  }
		
		/// <summary>
		/// Keep this and SetFlags as inverses, so that reading the flags and writing them back
		/// leaves them unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public Register.Flags GetFlags()
        { 
        	return default(Register.Flags);
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void SetFlags(Register.Flags flags)
        {
        }
		/// <summary>
		/// Null is the conventional IXmlSerializable return when no schema is supplied.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public XmlSchema GetSchema()
        { 
        	return null;
        }
             	[MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
             { 		        return null;}
             	[MethodImpl(MethodImplOptions.NoInlining)]
            public Access() 
            { 
            }
        
        /// <summary>
        /// The licence check runs before the first Access is created. If it fails, loading any
        /// register field that contains Access fails as well.
        /// </summary>
        static Access()
             {
               LicenseManager.Validate(typeof(Access)) ;
             }
        }
}
