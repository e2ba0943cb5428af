/*
 * Holds one control-interface protocol with its distinct device addresses, an address count and a
 * secure-access value, all parsed once from strings in the constructor. Only the two I2C protocols
 * get addresses. The count falls back to the number of distinct addresses when given as 0 or 1,
 * and Dispose releases the address list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Security;
using System.ComponentModel;
using System.ServiceModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.DTOs.Fields;
using Miratia.WISCE.DTOs.Algorithms;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(Miratia.WISCE.Licence.LicenseProvider))]
    public class ProtocolDef : IDisposable
    {
        public static UInt32 UNSECURED_ACCESS;

        WM_COMMS_PROTOCOL protocol;
        List<Int32> addresses;
        uint addressCount;
        uint secureAccess;

        static ProtocolDef()
        {
            LicenseManager.Validate(typeof(ProtocolDef));
            // UNSECURED_ACCESS is UInt32.MaxValue, the largest value secureAccess can hold.
            UNSECURED_ACCESS = UInt32.MaxValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProtocolDef(WM_COMMS_PROTOCOL protocol, List<string> addresses, string addressCount, string 
            secureAccessLine)
        {
            this.protocol = protocol;

            this.addresses = new List<int>();
            // Addresses are parsed only for the two I2C protocols. Every other protocol keeps an
            // empty list and never reads the addresses argument.
            if (this.protocol == WM_COMMS_PROTOCOL.P_I2C_TRUE_8BIT || this.protocol == WM_COMMS_PROTOCOL.P_I2C_TRUE_16BIT)
            {
                string[] addressArr;
                // If the first entry contains a comma, only that entry is split and the rest of
                // the list is ignored; otherwise every entry is parsed. Repeats are dropped,
                // keeping first-seen order.
                if (addresses[0].Contains(','))
                    addressArr = addresses[0].Split(',');
                else
                    addressArr = addresses.ToArray();
                foreach (string thisAddress in addressArr)
                {
                    int addr = (int)StringUtils.ParseValue(thisAddress);
                    if (!this.addresses.Contains(addr))
                        this.addresses.Add(addr);
                }
            }
            
            // Convert.ToUInt32 throws OverflowException when a parsed value is negative.
            this.addressCount = Convert.ToUInt32(StringUtils.ParseValue(addressCount));
            this.secureAccess = Convert.ToUInt32(StringUtils.ParseValue(secureAccessLine));

            // A count of 0 or 1 is replaced by the number of distinct addresses: count 1 with two
            // distinct addresses gives 2, and any non-I2C protocol gives 0.
            if (this.addressCount == 1 ||this.addressCount==0)
                this.addressCount = Convert.ToUInt32(this.addresses.Count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)] private void Cleanup(){}

        public WM_COMMS_PROTOCOL Protocol
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return protocol; }
        }

        public List<Int32> Addresses
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return addresses; }
        }

        public uint AddressCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return addressCount; }
        }

        public uint SecureAccess
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return secureAccess; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // No disposed flag is kept. The null check makes repeated calls harmless, and
            // Addresses returns null afterwards.
            if (A_0)
            {
                if (this.addresses != null)
                    this.addresses.Clear();
                this.addresses = null;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    }
}
