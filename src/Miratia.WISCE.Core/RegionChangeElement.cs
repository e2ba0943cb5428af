/*
 * Records one change of a data element to a new 64-bit value, together with the comms protocol it
 * is sent with, and exposes all three through read-only properties. The type is licence-checked
 * once on first use. Elements built without a protocol take whatever DefaultProtocol.Protocol
 * holds at that moment.
 */
using System;
using System.Net.Sockets;
using System.Xml.Serialization;
using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;
using System.ComponentModel;
using Miratia.WISCE.Licence;
using LicenseManager = System.ComponentModel.LicenseManager;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(WFTLIC))]
    public class RegionChangeElement : IRegionChangeElement
    {
        private DataElement m_dataElement;
        private UInt64 m_newValue;
        private WM_COMMS_PROTOCOL m_commsProtocol;

        /// <summary>
        /// This runs once before first use. If LicenseManager.Validate refuses a licence it throws,
        /// and every later use of the type then fails with a type-initialization error.
        /// </summary>
        static RegionChangeElement()
        {
            LicenseManager.Validate(typeof(RegionChangeElement));
        }

        private void InternalInit(DataElement e, UInt64 t, WM_COMMS_PROTOCOL x) 
        {
            this.m_dataElement = e;
            this.m_newValue = t;
            this.m_commsProtocol = x;
        }

        public RegionChangeElement(DataElement element, UInt64 newValue, WM_COMMS_PROTOCOL protocol)
        {
            InternalInit(element, newValue, protocol);
        }

        public RegionChangeElement(DataElement element, UInt64 newValue)
        {
            // The default is read here at construction, so changing DefaultProtocol.Protocol later
            // does not affect elements already built.
            InternalInit(element, newValue, DefaultProtocol.Protocol);
        }

        public virtual DataElement Element { get { return this.m_dataElement; } }
        IDataElement IRegionChangeElement.Element { get { return this.m_dataElement; } }
        public virtual UInt64 NewValue { get { return this.m_newValue; } }
        public virtual WM_COMMS_PROTOCOL Protocol { get { return this.m_commsProtocol; } }
    }

    /// <summary>
    /// The protocol a region change is recorded with when none is given.
    /// </summary>
    public static class DefaultProtocol
    {
        /// <summary>
        /// Until it is assigned, this holds the enum's default value.
        /// </summary>
        public static WM_COMMS_PROTOCOL Protocol { get; set; }
    }
}
