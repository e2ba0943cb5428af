/*
 * Groups an ordered array of Filter objects under a chain name and prefix for XML serialization.
 * Name and Prefix become unqualified child elements. Each filter in the array is written as its
 * own Filter element directly inside the chain element, with no element wrapping the array.
 * ToString returns the chain name, and the static constructor checks the license before first use.
 */
namespace Miratia.WISCE.DTOs.Filters
{
    using Miratia.WISCE.DTOs.TypeConverters;
    using System.ComponentModel;
    using System.Management;
    using System.ComponentModel.Design.Serialization;
    using Miratia.WISCE.Common ;
    using System.Xml.Serialization;
    using System.Runtime.CompilerServices;

        [TypeConverter(typeof(DTOTypeConverter<FilterChain>))][LicenseProvider(typeof(DTOLicenseProvider))]
        public class FilterChain : BaseDTO
        {
            string m_strFName;
            string m_strPrefix;
            /// <summary>
            /// Holds the filters in order; it starts null, so callers must handle a chain with no
            /// array as well as one with an empty array.
            /// </summary>
            Filter [] m_fFilters  ;

            [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string Name
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                	return m_strFName;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set{ m_strFName = value;
				}
            }
            [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public string Prefix
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                	return m_strPrefix;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set{ m_strPrefix = value;
				}
            }
            /// <summary>
            /// An XmlElement attribute on an array flattens it into repeated Filter elements; when
            /// reading, XmlSerializer collects those elements back into the array in document
            /// order.
            /// </summary>
            [TypeConverter(typeof(FilterArrayConverter))]
            [XmlElement("Filter", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public Filter[] Filters
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                	return m_fFilters;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set{ m_fFilters = value;
				}
            }

             	[MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
             { 		        return m_strFName;}
             	[MethodImpl(MethodImplOptions.NoInlining)]
            public FilterChain()
             {
             }
            /// <summary>
            /// Validates the license once before first use; a failure here stops every later use of
            /// FilterChain.
            /// </summary>
            static FilterChain()
             {
               LicenseManager.Validate(typeof(FilterChain)) ;
             }
        }
}
