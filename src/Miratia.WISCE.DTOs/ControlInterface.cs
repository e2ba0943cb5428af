using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Miratia.WISCE.Common;

namespace Miratia.WISCE.DTOs
{
    /// <summary>
    /// Control Interface Data Transfer Object.
    /// </summary>
    [Serializable, XmlRoot("ControlInterfaces")]
    [LicenseProvider(typeof(Licensing.DTOLicenseProvider))]
    [System.ComponentModel.TypeConverter(typeof(TypeConverters.DTOTypeConverter<ControlInterface>))]
    public class ControlInterface : BaseDTO, IXmlSerializable
    {
        private CONTROL_INTERFACE m_controlInterface;
        private string m_interfaceProtocolField;
        private List<string> m_deviceAddressFields;
        private string m_addressCountField;
        private string m_secureAccessField;

        /// <summary>
        /// Static constructor, validates the licence.
        /// </summary>
        static ControlInterface()
        {
            // Runs after BaseDTO's own licence check, so both checks must pass before this type
            // can be used.
            LicenseManager.Validate(typeof(ControlInterface));
        }

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public ControlInterface()
            : base()
        {
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="controlInterface"></param>
        /// <param name="protocol"></param>
        /// <param name="deviceAddresses"></param>
        /// <param name="addressCount"></param>
        /// <param name="secureAccess"></param>
        public ControlInterface(CONTROL_INTERFACE controlInterface,
                                string protocol,
                                List<string> deviceAddresses,
                                string addressCount,
                                string secureAccess)
        {
            // The list is stored by reference, so later changes the caller makes to it show
            // through DeviceAddress.
            this.m_controlInterface = controlInterface;
            this.m_interfaceProtocolField = protocol;
            this.m_deviceAddressFields = deviceAddresses;
            this.m_addressCountField = addressCount;
            this.m_secureAccessField = secureAccess;
        }

        /// <summary>
        /// Get or set Control Interface type.
        /// </summary>
        public CONTROL_INTERFACE Interface
        {
            get
            {
                return this.m_controlInterface;
            }
            set
            {
                this.m_controlInterface = value;
            }
        }

        /// <summary>
        /// Get or set Control Interface protocol, see Common.WM_COMMS_PROTOCOL
        /// for support protocols per host platform.
        /// </summary>
        public WM_COMMS_PROTOCOL Protocol
        {
            // The constructor does not set this; it keeps the enum's default until it is assigned.
            get;
            set;
        }

        /// <summary>
        /// Get or set Control Interface protocol.
        /// </summary>
        public string InterfaceProtocol
        {
            get
            {
                // Raw string kept next to Protocol; nothing here keeps the two values consistent.
                return this.m_interfaceProtocolField;
            }
            set
            {
                this.m_interfaceProtocolField = value;
            }
        }

        /// <summary>
        /// Get or set device address.
        /// </summary>
        public List<string> DeviceAddress
        {
            get
            {
                return this.m_deviceAddressFields;
            }
            set
            {
                this.m_deviceAddressFields = value;
            }
        }

        /// <summary>
        /// Get or set address count.
        /// </summary>
        public string AddressCountField
        {
            get
            {
                return this.m_addressCountField;
            }
            set
            {
                this.m_addressCountField = value;
            }
        }

        /// <summary>
        /// Get or set secure access.
        /// </summary>
        public string SecureAccess
        {
            get
            {
                return this.m_secureAccessField;
            }
            set
            {
                this.m_secureAccessField = value;
            }
        }

        #region IXmlSerializable Members

        /// <summary>
        /// Custom XML deserialization for this object.
        /// </summary>
        /// <param name="reader"></param>
        public void ReadXml(XmlReader reader)
        {
            m_controlInterface = GetTransportControlInterface(DTOExtensions.Parse<ControlInterfacesDTO>(reader.GetAttribute("type") ?? "UNKNOWN"));
            m_interfaceProtocolField = reader.GetAttribute("protocol");
            m_addressCountField = reader.GetAttribute("addressCount");
            m_secureAccessField = reader.GetAttribute("secureAccess");
            m_deviceAddressFields = new List<string>();
            reader.MoveToElement();
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.ReadStartElement();
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                if (reader.LocalName == "DeviceAddress")
                    m_deviceAddressFields.Add(reader.ReadElementContentAsString());
                else
                    reader.Skip();
            }
            reader.ReadEndElement();
        }
        /// <summary>
        /// Custom XML serialization for this object.
        /// </summary>
        /// <param name="writer"></param>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("type", GetControlInterfacesDTO(m_controlInterface).ToString());
            this.WriteAttributeBool(writer, "protocol", m_interfaceProtocolField);
            this.WriteAttributeBool(writer, "addressCount", m_addressCountField);
            this.WriteAttributeBool(writer, "secureAccess", m_secureAccessField);
            if (m_deviceAddressFields != null)
                foreach (string address in m_deviceAddressFields)
                    writer.WriteElementString("DeviceAddress", address);
        }

        /// <summary>
        /// Method required by XSD schema coms with serialized class object.
        /// </summary>
        /// <returns></returns>
        public XmlSchema GetSchema()
        {
            // Returning null is what IXmlSerializable expects of implementers.
            return null;
        }

        /// <summary>
        /// Override for ToString method.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Includes the current time, so two calls on the same object return different strings;
            // do not use the result for comparison.
            string str = "ControlInterface ---" + DateTime.Now.ToString() +
                "---- typeof:" + this.GetType().ToString() +
                "oStackDtoType=";

            return str;
        }

        #endregion

        /// <summary>
        /// Font-end to resolve Control Interface.
        /// </summary>
        /// <param name="controlInterfacesDTO">ControlInterfacesDTO</param>
        /// <returns></returns>
        private static CONTROL_INTERFACE GetTransportControlInterface(ControlInterfacesDTO controlInterfacesDTO)
        {
            // Values that are not listed, including UNKNOWN, map to CONTROL_INTERFACE.CTRL_UNKNOWN.
            switch (controlInterfacesDTO)
            {
                case ControlInterfacesDTO.HDA:
                    return CONTROL_INTERFACE.CTRL_HDA;
                case ControlInterfacesDTO.TwoWire:
                    return CONTROL_INTERFACE.CTRL_2WIRE;
                case ControlInterfacesDTO.ThreeWire:
                    return CONTROL_INTERFACE.CTRL_3WIRE;
                case ControlInterfacesDTO.FourWire:
                    return CONTROL_INTERFACE.CTRL_4WIRE;
                case ControlInterfacesDTO.AC97:
                    return CONTROL_INTERFACE.CTRL_AC97;
                default:
                    return CONTROL_INTERFACE.CTRL_UNKNOWN;
            }
        }

        /// <summary>
        /// Font-end to resolve DTO interface category.
        /// </summary>
        /// <param name="controlInterface">CONTROL_INTERFACE</param>
        /// <returns></returns>
        private static ControlInterfacesDTO GetControlInterfacesDTO(CONTROL_INTERFACE controlInterface)
        {
            // The reverse of GetTransportControlInterface; unlisted values map to UNKNOWN. Both
            // switches must be changed together when an interface is added.
            switch (controlInterface)
            {
                case CONTROL_INTERFACE.CTRL_HDA:
                    return ControlInterfacesDTO.HDA;
                case CONTROL_INTERFACE.CTRL_2WIRE:
                    return ControlInterfacesDTO.TwoWire;
                case CONTROL_INTERFACE.CTRL_3WIRE:
                    return ControlInterfacesDTO.ThreeWire;
                case CONTROL_INTERFACE.CTRL_4WIRE:
                    return ControlInterfacesDTO.FourWire;
                case CONTROL_INTERFACE.CTRL_AC97:
                    return ControlInterfacesDTO.AC97;
                default:
                    return ControlInterfacesDTO.UNKNOWN;
            }
        }

        /// <summary>
        /// Local enum to allow for DTO derivation validation.
        /// </summary>
        private enum ControlInterfacesDTO
        {
            /// <summary>
            /// UNKNOWN is 0, so a ControlInterfacesDTO that is never set reads as UNKNOWN.
            /// </summary>
            UNKNOWN = 0,
            HDA,
            TwoWire,
            ThreeWire,
            FourWire,
            AC97
        }
    }

}
