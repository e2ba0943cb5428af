using System;
using System.Collections.Generic;
using Miratia.WISCE.DTOs;

namespace Miratia.WISCE.Core
{
    /// <summary>
    /// DeviceData class for describing the DeviceID and other identification codes for
    /// a Miratia Micro Device.
    /// The <see cref="LibraryDevice"/> class is derived from this class.
    /// </summary>
    public class DeviceData
    {
        /// <summary>
        /// Defines a Comparer used for comparing two Device Data object
        /// </summary>
        public class Comparer : IEqualityComparer<DeviceData>
        {
            /// <summary>
            /// Identity is DeviceID, ReportedID, SubID and Revision only; name, OTP ID, metal and
            /// hardware revision are ignored, so two definitions that differ only in those count as
            /// the same device. Neither argument may be null.
            /// </summary>
            public virtual bool Equals(DeviceData x, DeviceData y)
            {
                return (x.DeviceID == y.DeviceID &&
                        x.ReportedID == y.ReportedID &&
                        x.SubID == y.SubID &&
                        x.Revision == y.Revision);
            }

            /// <summary>
            /// Packs the four identity fields a byte apart, e.g. 0x12, 0x34, 0x5, 0x1 gives
            /// 0x12340501. Higher bits shifted out or overlapping only cause collisions; equal
            /// objects still hash equally.
            /// </summary>
            public virtual int GetHashCode(DeviceData x)
            {
                return (int)(x.DeviceID << 24) + (int)(x.ReportedID << 16) + (int)(x.SubID << 8) + (int)x.Revision;
            }
        }

        #region Private Members
       
        private uint m_DeviceID;
        private uint m_ReportedID;
        private uint m_SubID;
        private uint m_Revision;
        private string m_ReportedRevisionField;
        private uint m_ReportedRevision;
        private uint m_HardwareRevision;
        private uint? m_OTPID;
        private string m_Character;
        private string m_Suffix;
        private string m_MetalLayers;
        private string m_FullName;
        private uint? m_MetalRevision;
        private uint? m_ReportedMetalRevision;

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Currently used for initialising the device ID from a string.
        /// </summary>
        public DeviceData(string deviceID, string reportedID, string subID, uint revision, string reportedRevisionField, uint hardwareRevision, string otpID, string deviceRevisionField, uint? metalRevision)
        {
            Initialise(deviceID, reportedID, subID, revision, reportedRevisionField, hardwareRevision, otpID, deviceRevisionField, metalRevision);
        }

        /// <summary>
        /// Used when the device is created from an actual device (ultimately from a PluginDevice).
        /// The DevID structure returned from the device contains the deviceID data in these formats.
        /// </summary>
        public DeviceData(uint deviceID, uint reportedID, uint subID, uint revision)
        {
            Initialise(deviceID, reportedID, subID, revision);
        }

        /// <summary>
        /// Used when the DeviceData is created from a DeviceInfo object transmitted over WCP
        /// </summary>
        public DeviceData(DeviceInfo info)
        {
            // The OTP ID is formatted as hex here because Initialise parses it back with base 16.
            Initialise(info.DeviceID, info.ReportedID, info.SubID, info.Revision, info.ReportedRevisionField, info.HardwareRevision, info.OTPID == null ? null : info.OTPID.OTPID.ToString("X"), info.RevisionField, info.MetalRevision);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Miratia Register Map Device ID
        /// </summary>
        public uint DeviceID
        {
            get { return m_DeviceID; }
        }

        /// <summary>
        /// Miratia Register Map Reported Device ID
        /// </summary>
        public uint ReportedID
        {
            get { return m_ReportedID; }
        }

        /// <summary>
        /// Value of Device Sub ID from device doubleword
        /// </summary>
        public uint SubID
        {
            get { return m_SubID; }
        }

        /// <summary>
        /// Value of Device Revision from device doubleword
        /// </summary>
        public uint Revision
        {
            get { return m_Revision; }
        }

        /// <summary>
        /// Value of Device Reported Revision Field from device doubleword
        /// </summary>
        public string ReportedRevisionField
        {
            get { return m_ReportedRevisionField; }
        }

        /// <summary>
        /// Value of Device Reported Revision
        /// </summary>
        public uint ReportedRevision
        {
            get { return m_ReportedRevision; }
        }

        /// <summary>
        /// Value of Device Hardware Revision from device doubleword
        /// </summary>
        public uint HardwareRevision
        {
            get { return m_HardwareRevision; }
        }

        /// <summary>
        /// Value of Device OTP ID
        /// </summary>
        public uint? OTPID
        {
            get { return m_OTPID; }
        }

        /// <summary>
        /// Character property. e.g. WM20cglet -> "cg" (col ID and sheet ID)
        /// </summary>
        public string Character
        {
            get { return m_Character; }
        }

        /// <summary>
        /// Suffix property. e.g. WM20xxg (g suffix)
        /// </summary>
        public string Suffix
        {
            get { return m_Suffix; }
        }

        /// <summary>
        /// FullName property. e.g. WM20cgletA
        /// </summary>
        public string FullName
        {
            get { return m_FullName; }
        }

        /// <summary>
        /// Device Revision Field e.g. A
        /// </summary>
        public string DeviceRevisionField
        {
            get { return m_MetalLayers; }
        }

        /// <summary>
        /// Metal Revision e.g. xxA where A =! 0
        /// </summary>
        public uint? MetalRevision
        {
            get { return m_MetalRevision; }
        }

        /// <summary>
        /// Reported Metal Revision e.g. when reported revision == "xxA" where A =! 0
        /// </summary>
        public uint? ReportedMetalRevision
        {
            get { return m_ReportedMetalRevision; }
        }

        #endregion Properties


        #region Public Methods

        /// <summary>
        /// Sets the device data from the numeric IDs passed
        /// </summary>
        public void Initialise(uint deviceID, uint reportedID, uint subID, uint revision)
        {
            // On the numeric path the hardware revision is 0 and there is no OTP ID or metal
            // revision.
            Initialise(Utility.SubIDIntToString(deviceID), Utility.SubIDIntToString(reportedID), subID.ToString("X"), revision, Utility.HexStringFormat(revision), 0, null, Utility.StringFormat(Utility.RevisionCharCode(revision)), null);
        }

        /// <summary>
        /// Sets the device data from the strings passed
        /// </summary>
        public void Initialise(string deviceID, string reportedID, string subID, uint revision, string reportedRevisionField, uint hardwareRevision, string otpID, string deviceRevisionField, uint? metalRevision)
        {
            // Set the formatted device ID
            m_DeviceID = Convert.ToUInt32(deviceID, 16);
            // All ID strings are parsed as hex, so "6163" becomes 0x6163; a non-hex string throws
            // FormatException.
            m_SubID = Convert.ToUInt32(subID, 16);

            m_ReportedID = Convert.ToUInt32(reportedID, 16);
            m_ReportedRevisionField = reportedRevisionField;
            m_ReportedRevision = Convert.ToUInt32(reportedRevisionField, 16);
            m_HardwareRevision = hardwareRevision;

            string character;
            string suffix;

            // For device 0x6163 the character and suffix come from the reported ID instead of the
            // device ID. Whichever string is used must have at least four characters, or Substring
            // throws.
            if (m_DeviceID==0x6163)
            {
                character = reportedID.Substring(0, 2);
                suffix = reportedID.Substring(2, 2);
            }
            else
            {
                character = deviceID.Substring(0, 2);
                suffix = deviceID.Substring(2, 2);
            }

            // A null or empty OTP string both mean the device has no OTP ID.
            if ((otpID == null) || (otpID == ""))
                m_OTPID = null;
            else
                m_OTPID = Convert.ToUInt32(otpID, 16);

            m_Character = character;
            m_Suffix = suffix;
            m_MetalLayers = deviceRevisionField;

            // A metal revision of 0 is stored as null, so "no metal revision" has one
            // representation.
            if ((metalRevision == null) || (metalRevision == 0))
                m_MetalRevision = null;
            else
                m_MetalRevision = metalRevision;

            // FullName depends on DeviceID and SubID already being parsed above.
            m_FullName = (Utility.CombineDeviceIDAndSubIDStrings(m_DeviceID, m_SubID)) + m_MetalLayers;

            m_Revision = revision;
        }

        /// <summary>
        /// Sets the deviceID from the string passed
        /// </summary>
        public void InitialiseDevice(string deviceID)
        {
            // Set the formatted device ID
            if (!Utility.TryFormatDeviceIDString(deviceID, out m_DeviceID))
            {
                // An unparseable string leaves DeviceID as 0 rather than throwing.
                m_DeviceID = 0;
            }
        }

        #endregion Public Methods

        #region Overrides

        public override string ToString()
        {
            string deviceInfo = "Library Device '" + FullName + "' (Device " + Utility.SubIDIntToString(DeviceID);

            // The sub ID, and the reported ID where it differs from the device ID, are shown only
            // when the sub ID is non-zero.
            if (SubID > 0)
            {
                deviceInfo += "." + Utility.SubIDIntToString(SubID);

                if (DeviceID != ReportedID)
                {
                    deviceInfo += ", Reported " + Utility.SubIDIntToString(ReportedID);
                }
            }

            deviceInfo += ", rev " + Revision.ToString("X") + ", rev chars" +
                                        DeviceRevisionField +
                                        ", HW Rev 0x" + HardwareRevision.ToString("X") +
                                        ", Metal revision 0x" + (MetalRevision == null ? "None" : MetalRevision.ToString()) +
                                        ", OTP ID 0x" + (OTPID == null ? "None" : OTPID.ToString()) +
                                        ", Reported Revision Field " + ReportedRevisionField +
                                        ")";

            return deviceInfo;
        }
        #endregion Overrides
    }
}
