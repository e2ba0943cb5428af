using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs.Fields;

namespace Miratia.WISCE.DTOs
{
    /// <summary>
    /// Identity of a device: the IDs and revisions its ID registers report, and its control interface.
    /// </summary>
    [Serializable]
    public class DeviceInfo : BaseDTO
    {
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string Name { get; set; }

        /// <summary>Device ID as hex text, e.g. "8281".</summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string DeviceID { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ReportedID { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string SubID { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint Revision { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string RevisionField { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string ReportedRevisionField { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint HardwareRevision { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public uint? MetalRevision { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public DeviceOTPID OTPID { get; set; }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public ControlInterface ControlInterfaces { get; set; }

        /// <summary>The DLL or definition (GDF) file that drives the device.</summary>
        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string DLLFilename { get; set; }
    }

    /// <summary>
    /// The OTP ID a device reports.
    /// </summary>
    [Serializable]
    public class DeviceOTPID
    {
        [XmlAttribute]
        public uint OTPID { get; set; }
    }

    /// <summary>
    /// One ID register of a register block: its address and the data it reads.
    /// </summary>
    [Serializable]
    public class RegistersDescription
    {
        [XmlAttribute]
        public uint Address { get; set; }

        [XmlAttribute]
        public string Data { get; set; }
    }

    /// <summary>
    /// A block of registers of a device (the Registers element of a device file).
    /// </summary>
    [Serializable]
    public class Registers : BaseDTO
    {
        private List<Register> m_registers = new List<Register>();

        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("maxIndex")]
        public uint MaximumIndex { get; set; }

        [XmlElement("Description", Form = XmlSchemaForm.Unqualified)]
        public List<RegistersDescription> Descriptions { get; set; }

        [XmlElement("Register", Form = XmlSchemaForm.Unqualified)]
        public List<Register> RegisterList
        {
            get { return m_registers; }
            set { m_registers = value; }
        }

        /// <summary>
        /// The device these registers belong to; set when the device is loaded.
        /// </summary>
        [XmlIgnore]
        public WMDevice Device { get; set; }

        [XmlIgnore]
        public int RegisterCount
        {
            get { return m_registers == null ? 0 : m_registers.Count; }
        }

        /// <summary>
        /// Addresses of the registers in file order.
        /// </summary>
        [XmlIgnore]
        public List<uint> Addresses
        {
            get { return m_registers == null ? new List<uint>() : m_registers.ConvertAll(r => r.Address); }
        }

        /// <summary>
        /// The register at an address, or null.
        /// </summary>
        public Register Register(uint address)
        {
            return m_registers == null ? null : m_registers.Find(r => r.Address == address);
        }
    }

    /// <summary>
    /// A DSP core of a device.
    /// </summary>
    [Serializable]
    public class DSPCoreDTO : BaseDTO
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Prefix { get; set; }

        [XmlAttribute]
        public DSPCoreType CoreType { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// A DSP core of a device with the algorithms it runs.
    /// </summary>
    [Serializable]
    public class DSPCore : DSPCoreDTO
    {
        [XmlElement("Algorithm", Form = XmlSchemaForm.Unqualified)]
        public List<DSPAlgorithm> Algorithms { get; set; } = new List<DSPAlgorithm>();

        [XmlIgnore]
        public string CorePrefix
        {
            get { return Prefix; }
        }
    }

    /// <summary>
    /// An algorithm a DSP core runs, by ID.
    /// </summary>
    [Serializable]
    public class DSPAlgorithm : BaseDTO
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public int ID { get; set; }
    }

    /// <summary>
    /// A named file that goes with a device or scenario.
    /// </summary>
    [Serializable]
    public class Metafile : BaseDTO
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlText]
        public string File { get; set; }
    }
}
