/*
 * Describes one MPU region bank: a region name and a region type stored as XML attributes, plus an
 * array of MPUAccessDTO entries written as repeated Access child elements with no wrapper element.
 * The array property carries a Description and a custom TypeConverter for component-model tools.
 * The static constructor checks the license once before the class is first used.
 */
using System.Management;
using Miratia.WISCE.DTOs.MPU;
using Miratia.WISCE.Common ;
using System.ComponentModel;

using System.ComponentModel.Design.Serialization;
using System.Xml.Serialization ;
using Miratia.WISCE.DTOs.TypeConverters;

namespace Miratia.WISCE.DTOs.MPU
{
    using System.Runtime.CompilerServices;
    [TypeConverter(typeof(DTOTypeConverter<MPURegionBankDTO>))][LicenseProvider(typeof(DTOLicenseProvider))]
    public class MPURegionBankDTO : BaseDTO
    {
        /// <summary>
        /// Backing fields for the three serialized properties; all start null until set or filled
        /// by deserialization.
        /// </summary>
        string m_strRegionName;
        string m_strRegionType ;
        MPUAccessDTO[] m_mpuAccessDTOFieldArray;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MPURegionBankDTO()
        {
        }

        /// <summary>
        /// Serialized as the region attribute of the bank element, not as a child element.
        /// </summary>
        [XmlAttribute("region")]
        public string RegionName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return m_strRegionName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
            	m_strRegionName = value;
            }
        }
        [XmlAttribute("type")]
        public string RegionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return m_strRegionType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
            	m_strRegionType = value;
            }
        }
        /// <summary>
        /// Each array entry becomes an Access element of type MPUAccessDTO, placed directly under
        /// the bank element in array order.
        /// </summary>
        [Description("Used to configure MPU")]
        [XmlElement("Access", typeof(MPUAccessDTO), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        [TypeConverter(typeof(MPUAccessIndexesConverter ))]
        public MPUAccessDTO[] AccessDTOs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
            	return m_mpuAccessDTOFieldArray;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set{
            	m_mpuAccessDTOFieldArray = value;
            }
        }


        /// <summary>
        /// Validates the license once before first use; a failure here makes MPURegionBankDTO
        /// unusable afterwards.
        /// </summary>
        static MPURegionBankDTO()
        {
          LicenseManager.Validate(typeof(MPURegionBankDTO)) ;
        }
    }
}
