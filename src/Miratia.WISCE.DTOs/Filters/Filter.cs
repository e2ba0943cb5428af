/*
 * Describes one filter as a named record with a prefix, a filter type and a channel selection,
 * which XmlSerializer writes as unqualified child elements. The Type and Channels values are
 * FilterType and FilterChannels objects that write their own values as element text, so each
 * appears as a simple text element under the filter. ToString returns the name, and the static
 * constructor performs the same license check as the other DTOs before the class can be used.
 */
namespace Miratia.WISCE.DTOs.Filters
{
    using System;
    using Miratia.WISCE.DTOs.TypeConverters;
    using System.ComponentModel;
    using System.Management;
    using System.ComponentModel.Design.Serialization;
    using Miratia.WISCE.Common ;
    using System.Xml.Serialization;
    using System.Runtime.CompilerServices;

        [TypeConverter(typeof(DTOTypeConverter<Filter>))][LicenseProvider(typeof(DTOLicenseProvider))]
        public class Filter : BaseDTO
        {
            /// <summary>
            /// Backing fields for the four serialized properties; none is initialized, so a new
            /// Filter has a null name, prefix, type and channels.
            /// </summary>
            string m_strFName;
            string m_strPrefix;
            FilterType m_ftType;
            FilterChannels m_fcChannel;

            /// <summary>
            /// Unqualified form writes the element without namespace qualification, matching the
            /// other child elements of the filter.
            /// </summary>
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
            [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public FilterType Type
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                	return m_ftType;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set{ m_ftType = value;
				}
            }

            [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
            public FilterChannels Channels
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                	return m_fcChannel;
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set{ m_fcChannel = value;
				}
            }

             	/// <summary>
             	/// Returns the name, which is null for a Filter created by the parameterless
             	/// constructor until Name is set.
             	/// </summary>
             	[MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
             { 		        return m_strFName;}
             	[MethodImpl(MethodImplOptions.NoInlining)]
            public Filter()
             {
             }
            /// <summary>
            /// Validates the license once before first use; if validation fails, Filter cannot be
            /// used afterwards.
            /// </summary>
            static Filter()
             {
               LicenseManager.Validate(typeof(Filter)) ;
             }
        }
}
