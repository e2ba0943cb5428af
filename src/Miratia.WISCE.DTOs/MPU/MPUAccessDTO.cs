/*
 * Holds one MPU access entry for XML and property-grid use: an index attribute, an AvailableBanks
 * element whose mask is also exposed as a plain number, and a list of Bank elements. Editors work
 * with the mask and the Banks list, while the serializer reads and writes the underlying Default
 * object and the array.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Miratia.WISCE.DTOs.Fields;
using Miratia.WISCE.DTOs.TypeConverters;

namespace Miratia.WISCE.DTOs.MPU
{
    [TypeConverter(typeof(DTOTypeConverter<MPUAccessDTO>))]
    public class MPUAccessDTO : BaseDTO
    {
        #region Private Members
        private Int32 indexField;

        private MPUBankDTO[] banksField;

        private Default availableBanks;
        #endregion

        #region Constructors
        public MPUAccessDTO() { }
        #endregion

        #region Public Methods
        [XmlAttribute("index")]
        public Int32 Index { get { return indexField; } set { indexField = value; } }

        /// <summary>
        /// Hidden from property grids; AvailableBanksMask is the editable view of the same data and
        /// is kept out of XML so the value is written only once.
        /// </summary>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [Browsable(false)]
        public Default AvailableBanks { get { return this.availableBanks; } set { this.availableBanks = value; } }

        [XmlIgnore]
        public UInt64 AvailableBanksMask {
            // Reads as zero when AvailableBanks is unset, as when the element is
            // missing from the XML; setting the mask creates it.
            get { return this.availableBanks == null ? 0UL : this.availableBanks.Mask; }
            set { if (this.availableBanks == null) this.availableBanks = new Default(); this.availableBanks.Mask = value; }
        }

        [Description("Used to configure Banks")]
        [TypeConverter(typeof(MPUBanksConverter))]
        [XmlArray]
        [XmlArrayItem("Bank", typeof(MPUBankDTO), Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public MPUBankDTO[] Banks { get { return banksField; } set { banksField = value; } }
        #endregion
    }


}
