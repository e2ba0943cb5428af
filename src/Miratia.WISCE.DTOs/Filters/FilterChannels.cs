/*
 * Wraps a single Channels value so that XmlSerializer stores it as the plain text of its element.
 * ReadXml parses the element text through DTOExtensions.Parse, and WriteXml writes the value's
 * ToString text, so the two must accept and produce the same spelling. ToString returns that same
 * text for display.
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
    
    
        [TypeConverter(typeof(DTOTypeConverter<FilterChannels>))][LicenseProvider(typeof(DTOLicenseProvider))] 
        public class FilterChannels : BaseDTO , IXmlSerializable
        {
            Channels m_cChannels;

        
            public Channels Channel 
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get 
                {
                	return m_cChannels;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set{ m_cChannels = value;
				}
            }

			[MethodImpl(MethodImplOptions.NoInlining)]
			 public void ReadXml(XmlReader reader) 
            {
                // ReadElementContentAsString reads the text of the current element and moves the
                // reader past its end tag, the position XmlSerializer expects afterwards.
                m_cChannels = DTOExtensions.Parse<Channels>(reader.ReadElementContentAsString());
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			public void WriteXml(XmlWriter writer) 
			{
                // Writes only the text; the serializer of the containing object opens and closes
                // the surrounding element.
                writer.WriteString(m_cChannels.ToString());
			 }
			[MethodImpl(MethodImplOptions.NoInlining)]
			public XmlSchema GetSchema() 
			{ 
			      return null;    
			}
             	[MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
             { 		        return m_cChannels.ToString();}
             	[MethodImpl(MethodImplOptions.NoInlining)]
        	public FilterChannels()
             {
             }
        	/// <summary>
        	/// Validates the license once before first use of FilterChannels.
        	/// </summary>
        	static FilterChannels()
             {
               LicenseManager.Validate(typeof(FilterChannels)) ;
             }
        }
}
