/*
 * Represents one bank as an XML element whose index is an attribute and whose name is the element
 * text, so <Bank index="2">name</Bank> gives Index 2 and Name "name".
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using Miratia.WISCE.DTOs.Diagramming;
using Miratia.WISCE.DTOs.TypeConverters;

namespace Miratia.WISCE.DTOs.MPU
{
    [TypeConverter(typeof(DTOTypeConverter<MPUBankDTO>))]
    public class MPUBankDTO : BaseDTO
    {
        #region Private Members
        private Int32 indexField;

        private string bankField;
        #endregion

        #region Constructors
        public MPUBankDTO() { }
        #endregion

        #region Public Methods
        [XmlAttribute("index")]
        public Int32 Index { get { return indexField; } set { indexField = value; } }

        [XmlText()]
        public string Name { get { return bankField; } set { bankField = value; } }
        #endregion
    }
}
