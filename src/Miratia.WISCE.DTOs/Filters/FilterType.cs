/*
 * Wraps a single FilterTypes value and stores it as the text content of its XML element. ReadXml
 * parses that text with DTOExtensions.Parse, and WriteXml emits the value's ToString form, so a
 * written value must parse back to the same value. ToString shows the same text for display.
 */
namespace Miratia.WISCE.DTOs.Filters
{
    using Miratia.WISCE.DTOs.TypeConverters;
    using System.ComponentModel;
    using System.Management;
    using System.ComponentModel.Design.Serialization;
    using Miratia.WISCE.Common ;
    using System.Xml.Serialization;
    using System.Xml.Schema ;
    using System.Xml;
    using System.Runtime.CompilerServices;


        [TypeConverter(typeof(DTOTypeConverter<FilterType>))][LicenseProvider(typeof(DTOLicenseProvider))] 
        public class FilterType : BaseDTO , IXmlSerializable
        {
            FilterTypes m_ftFilter;

        
            public FilterTypes Filter 
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get 
                {
                	return m_ftFilter;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set{ m_ftFilter = value;
				}
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
			 public void ReadXml(XmlReader reader) 
            {
                // Consumes the whole element, text and end tag, so the reader is left after it for
                // the next member.
                m_ftFilter = DTOExtensions.Parse<FilterTypes>(reader.ReadElementContentAsString());
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			public void WriteXml(XmlWriter writer) 
			{
                // Only the content is written; the enclosing element comes from the owning
                // Filter's serializer.
                writer.WriteString(m_ftFilter.ToString());
			 }
			[MethodImpl(MethodImplOptions.NoInlining)]
			public XmlSchema GetSchema() 
			{ 
			      return null;    
			}
             	[MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
             { 		        return m_ftFilter.ToString();}
             	[MethodImpl(MethodImplOptions.NoInlining)]
        	public FilterType()
             {
             }
        	/// <summary>
        	/// Validates the license once before FilterType is first used.
        	/// </summary>
        	static FilterType()
             {
               LicenseManager.Validate(typeof(FilterType)) ;
             }
        }
}
