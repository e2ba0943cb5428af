/*
 * Holds the element definitions of one register region and resolves lookups by index and bit.
 * Init(WMDevice) is reached from the WMDevice and filename constructors and from LoadDevice. It
 * resets the scalar state, replaces the element, overlay and interface tables, and fills the
 * structured table from each register set of the device. The Registers constructor fills either
 * this region or a parent region. Element returns the structured entry for an index or, failing
 * that, a shared default element rewritten under a lock on each call, while Dispose releases all
 * four tables and the nested overlay regions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Miratia.WISCE.Common;
using Miratia.WISCE.DTOs;
using Miratia.WISCE.DTOs.Algorithms;
using Miratia.WISCE.DTOs.Fields;
using System.Security;
using System.ComponentModel;
using System.ServiceModel;

namespace Miratia.WISCE.Core
{
    [LicenseProvider(typeof(Miratia.WISCE.Licence.LicenseProvider))]
    public class DataRegionDef : IDisposable
    {
        public static UInt32 MaxBitWidth;
        public static UInt32 MaxAddress;
        public static UInt32 InvalidAddress;
        public static UInt32 DefaultBitWidth;
        public static UInt32 DefaultBitWidthHALO;
        public static UInt32 DefaultMaxIndex;
        public static UInt32 DefaultAddressIncrement;

        UInt32 bitWidth;
        UInt32 reportedId;
        UInt32 id;
        uint subId;
        uint revision;
        uint maxIndex;
        int allocatedElements;
        string name;
        int hardwareRev;
        uint reportedOtpId;
        uint addressIncrement;
        string hardwareRevisionField;
        string reportedRevisionField;
        uint maximumStructuredIndex;
        bool isDevelopmentRegions;

        static DataRegionDef()
        {
            // LicenseManager.Validate throws LicenseException when the provider named in the class
            // attribute grants no licence. The type then fails to initialise, and every later use
            // of DataRegionDef fails with TypeInitializationException. The defaults below are set
            // only after the check passes.
            LicenseManager.Validate(typeof(DataRegionDef));

            DefaultAddressIncrement = 1;
            MaxBitWidth = 64;
            // MaxAddress stops one below InvalidAddress, so InvalidAddress can mark an unset id,
            // sub-id or revision without colliding with a usable address.
            MaxAddress = 0xFFFFFFFE;
            InvalidAddress = 0xFFFFFFFF;
            DefaultBitWidth = 16;
            DefaultBitWidthHALO = 32;
            // DefaultMaxIndex also serves as an unset marker. Init(WMDevice) reads a maxIndex
            // equal to it as 0 before taking the maximum over the register sets.
            DefaultMaxIndex = MaxAddress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataRegionDef(DataRegionDef parentDef, Registers regs)
        {
            // Init copies the device, name, maximum index and ids from the register set into this
            // region, and it reads the first entry of regs.Descriptions.
            Init(this, regs);
            
            UInt32 regIndex;
            for (uint regId = 0; regId < regs.RegisterCount; ++regId)
            {
                // With an Addresses list, the loop position is mapped through it: position 2 of a
                // list holding 0x10, 0x14 and 0x18 passes 0x18 to regs.Register. Without such a
                // list, the position itself is passed.
                if (regs.Addresses.Count > 0)
                    regIndex = regs.Addresses[Convert.ToInt32(regId)];
                else
                    regIndex = regId;
                Register reg = regs.Register(Convert.ToUInt32(regIndex));
                // Without a parent, every register becomes an element of this region, with its
                // access type taken from the readable and writable flags. A register that is both
                // readable and writable uses the constructor without an access type.
                if (parentDef == null)
                {
                    if (reg.IsReadable && reg.IsWritable)
                        AddElement(new DataElementDef(this, reg));
                    else if (reg.IsReadable)
                        AddElement(new DataElementDef(this, reg, Access_Type.READ));
                    else if (reg.IsWritable)
                        AddElement(new DataElementDef(this, reg, Access_Type.WRITE));
                    else
                        AddElement(new DataElementDef(this, reg, Access_Type.DATA));
                }
                else
                {
                    // With a parent, elements go into the parent instead, and only for indexes the
                    // parent does not already hold. This region's own tables therefore stay empty,
                    // while the parent's count and maximum index grow.
                    if(parentDef.StructuredElement(regIndex) == null)
                        parentDef.AddElement(new DataElementDef(parentDef, reg));
                }
            }
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataRegionDef(DSPMemoryRegionDef regionDef, UInt32 bitWidth)
        {
            Init(regionDef, bitWidth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataRegionDef(DSPCoreDef coreDef, UInt32 bitWidth)
        {
            Init(coreDef, bitWidth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataRegionDef(string filename)
        {
            // These values hold only until LoadDevice runs. Init(WMDevice) then resets most of
            // them and overwrites them from the loaded device, replacing this placeholder WMDevice
            // as well.
            device = new WMDevice();
            bitWidth = DefaultBitWidth;
            maxIndex = DefaultMaxIndex;
            id = InvalidAddress;
            reportedId = InvalidAddress;
            subId = InvalidAddress;
            revision = InvalidAddress;
            name = "";
            addressIncrement = DefaultAddressIncrement;
            allocatedElements = 0;
            maximumStructuredIndex = 0;
            isDevelopmentRegions = false;

            this.LoadDevice(filename);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataRegionDef(
            DSPAlgorithmDTO algorithm, string block, uint maxRegionIndex, uint bitWidth, uint addressIncrement, DSPMemoryRegionType memoryType, 
            uint startIndex)
        {
            Init(algorithm, block, maxRegionIndex, bitWidth, 
                addressIncrement, memoryType, startIndex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataRegionDef(
            DSPAlgorithmDTO algorithm, string block, uint maxRegionIndex, uint bitWidth, uint addressIncrement)
        {
            Init(algorithm, block, maxRegionIndex, bitWidth, 
                addressIncrement);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataRegionDef(WMDevice device)
        {
            Init(device);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataRegionDef(int bitWidth)
        {
            // Convert.ToUInt32 throws OverflowException for a negative width, so a negative value
            // never reaches the field. Only the width is set: device stays null, the element
            // tables are the empty ones from the field initialisers, and the overlay and interface
            // tables stay null.
            this.bitWidth = Convert.ToUInt32(bitWidth);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataRegionDef()
        {
            // Same as the width constructor but with DefaultBitWidth. Every other field keeps its
            // initialiser or default value.
            this.bitWidth = DefaultBitWidth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetDefaults()
        {
            // Leaves subId, the address increment, the tables and maximumStructuredIndex
            // untouched. Init(WMDevice) assigns subId, the increment and the tables itself
            // afterwards, while maximumStructuredIndex keeps whatever value it had.
            device = null;
            bitWidth = DefaultBitWidth;
            reportedId = InvalidAddress;
            id = InvalidAddress;
            maxIndex = DefaultMaxIndex;
            allocatedElements = 0;
            revision = 0;
            name = "";
        }

        /// <summary>
        /// Disposes every element in both tables, then loads the device definition file and
        /// builds the tables afresh from its registers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadDevice(string filename)
        {
            // Disposal must come before Init, because Init replaces both dictionaries with new
            // ones and would drop the only references to the old elements.
            if (atomicElements != null)
                foreach (KeyValuePair<uint, DataElementDef> thisElem in atomicElements)
                    thisElem.Value.Dispose();
            if (structuredElements != null)
                foreach (KeyValuePair<uint, DataElementDef> thisElem in structuredElements)
                    thisElem.Value.Dispose();
            Init(WMDevice.CreateDevice(filename));
        }

        public bool IsAC97
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return device != null && device.IsAC97; }
        }

        public bool IsHDA
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return device != null && device.IsHDA; }
        }

        WMDevice device;
        Register basicRegister;
        /// <summary>
        /// Shared fallback returned by Element for indexes with no structured entry. Element
        /// rewrites it on every call, and AddAtomicElement can replace it.
        /// </summary>
        DataElementDef defaultElement = new DataElementDef();
        /// <summary>
        /// Keyed by element Index, filled through AddElement, and replaced wholesale by
        /// Init(WMDevice).
        /// </summary>
        Dictionary<uint, DataElementDef> structuredElements = new Dictionary<uint, DataElementDef>();
        /// <summary>
        /// Keyed by the index passed to AddAtomicElement. Only an entry at index 0 without a field
        /// affects the default element.
        /// </summary>
        Dictionary<uint, DataElementDef> atomicElements = new Dictionary<uint, DataElementDef>();
        /// <summary>
        /// Nested regions, disposed one by one in Dispose. The field is null until Init(WMDevice)
        /// runs.
        /// </summary>
        Dictionary<uint, DataRegionDef> overlayDefs;
        bool disposed;
        /// <summary>
        /// Protocol definitions per control interface. The field is null until Init(WMDevice) runs,
        /// and each entry is disposed in Dispose.
        /// </summary>
        Dictionary<CONTROL_INTERFACE, ProtocolDef> interfaces;

        public UInt32 BitWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return bitWidth; }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { bitWidth = value; }
        }

        public UInt32 ID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return id; }
        }

        /// <summary>
        /// Returns the same field as ID.
        /// </summary>
        public UInt32 IDRaw
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return id; }
        }

        public UInt32 ReportedID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return reportedId; }
        }

        public UInt32 SubID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return subId; }
        }

        public UInt32 Revision
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToUInt32(revision); }
        }

        public int DeviceRevision
        {
            // A revision above Int32.MaxValue, for example InvalidAddress, reads back as its
            // negative bit pattern.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return unchecked((int)revision); }
        }

        public int HardwareRevision
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return hardwareRev; }
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return name; }
        }

        public string DeviceRevisionField
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return hardwareRevisionField; }
        }

        public string ReportedRevisionField
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return reportedRevisionField; }
        }       

        public UInt32 ReportedOTPID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToUInt32(reportedOtpId); }
        }

        public UInt32 MaxIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return maxIndex; }
            
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { maxIndex = value; }
        }

        public UInt32 AllocatedElements
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToUInt32(allocatedElements); }
        }

        /// <summary>
        /// Equals AllocatedElements, which counts AddElement calls. Use StructuredElementCount for
        /// the number of entries actually in the table.
        /// </summary>
        public UInt32 ElementCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return AllocatedElements; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataElementDef Element(UInt32 index, UInt32 bit)
        {
            uint address;
            uint shift;
            DataElementDef element = null;
            UInt32 dataWidth = 0;

            // With a device, the address is a flat bit position: index 3, bit 5 and width 16 give
            // 3 × 16 + 5 = 53.
            if (device != null)
                address = BitWidth * index + bit;
            else
            {
                // Without a device and with a nonzero bit, the same formula applies: index 3, bit
                // 2 and width 16 give 50. With bit 0, both index and address are forced to 0, so
                // the lookup below reads entry 0 whatever index was asked for.
                dataWidth = BitWidth;
                if (bit == 0)
                {
                    dataWidth = 0;
                    address = 0;
                    dataWidth = dataWidth + address;
                    index = 0;
                }
                address = dataWidth * index + bit;
            }

            // The lock serialises writes to the shared default element. A caller that gets it back
            // holds the same object, whose fields the next call overwrites.
            lock (defaultElement)
            {
                defaultElement.Index = index;
                defaultElement.Address = address;
                defaultElement.AccessType = Access_Type.DATA;
                defaultElement.Bit = bit;
                defaultElement.Meaning = "";

                if (device != null)
                {
                    // The masked address is matched against each field's inclusive
                    // StartBit..EndBit range, and the first match wins. If no field matches, Field
                    // is left null.
                    shift = address & device.AddressMask;
                    defaultElement.Field = null;
                    foreach (DTOs.Fields.Field fld in device.Fields.Fields)
                    {
                        if ((Convert.ToUInt32(fld.StartBit) <= shift) && (Convert.ToUInt32(fld.EndBit) >= shift))
                        {
                            defaultElement.Field = fld;
                            break;
                        }
                    }
                }

                // A structured entry, when present, is returned unchanged. The Index, Address, Bit
                // and Field computed above then remain only on the default element.
                element = StructuredElement(index);
                if (element == null)
                    element = defaultElement;
            }
            return element;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataElementDef Element(uint index)
        {
            return Element(index, 0);
        }

        public DataElementDef this[uint index, uint bit]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Element(index, bit); }
        }

        public DataElementDef this[uint index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Element(index); }
        }

        public UInt32 MaxStructuredIndex
        {
            // This is 0 both for an empty table and for one holding only index 0;
            // StructuredElementCount tells the two apart.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return maximumStructuredIndex; }
        }

        public UInt32 StructuredElementCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Convert.ToUInt32(structuredElements.Count); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataElementDef StructuredElement(UInt32 index)
        {
            DataElementDef elem;
            // A missing index yields null rather than an exception. Element relies on this to fall
            // back to the default element.
            if (structuredElements.TryGetValue(index, out elem))
                return elem;
            else
                return null;
        }

        public Dictionary<uint, DataElementDef> StructuredElements
        {
            // Returns the live dictionary. Entries added through it bypass AddElement, so
            // AllocatedElements and MaxStructuredIndex do not follow such changes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return structuredElements; }
        }

        public Dictionary<uint, DataElementDef> AtomicElements
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return atomicElements; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddAtomicElement(UInt32 index, DataElementDef element)
        {
            // A duplicate index shows a message box and leaves the table as it was; no exception
            // reaches the caller.
            if (atomicElements.ContainsKey(index))
                MessageBox.Show("DataRegionDef: Attempt to add atomic element at duplicate address");
            else
            {
                atomicElements.Add(index, element);

                // An index-0 element without a field becomes the new default element, and its
                // Index, Address and Bit are zeroed. Because the same object sits in the atomic
                // table, Element's later rewrites change that table entry too.
                if (index == 0 && element.Field == null)
                {
                    defaultElement = element;
                    defaultElement.Index = index;
                    defaultElement.Address = 0;
                    defaultElement.Bit = 0;
                    defaultElement.Field = null;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddStructuredElement(UInt32 index, DataElementDef element)
        {
            // A duplicate index shows a message box and keeps the existing entry; the caller gets
            // no signal of the refusal.
            if (structuredElements.ContainsKey(index))
                MessageBox.Show("DataRegionDef: Attempt to add element at duplicate address");
            else
                structuredElements.Add(index, element);
        }

        public Dictionary<uint, DataRegionDef> OverlayDefs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return overlayDefs; }
        }

        public DataElementDef DefaultElement
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return defaultElement; }
        }

        public Register BasicRegister
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return basicRegister; }
        }

        public WMDevice Device
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return device; }
        }

        public bool IsDevelopmentDescription
        {
            // True only when the flag is set and at least one element was added through
            // AddElement.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDevelopmentRegions && allocatedElements > 0; }
        }

        public Dictionary<CONTROL_INTERFACE, ProtocolDef> Interfaces
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return interfaces; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init(DataRegionDef region, Registers regs)
        {
            // Writes to the region passed in rather than to this. The Registers constructor passes
            // this.
            region.device = regs.Device;
            region.revision = 0;
            region.name = regs.Name;
            region.MaxIndex = Convert.ToUInt32(regs.MaximumIndex);
            region.reportedId = regs.Descriptions[0].Address;

            if (region.device != null)
            {
                // revision was set to 0 on the line above, so hardwareRev becomes 0 whenever a
                // device is present and keeps its earlier value otherwise.
                region.hardwareRev = Convert.ToInt32(region.revision);
            }
            // For an HDA device whose first description address is 0xFFF0, id is set to the
            // all-ones value and the first description's Data becomes subId. In every other case,
            // id copies reportedId and subId is set to all ones.
            if (region.device != null && region.device.IsHDA && region.reportedId == 0xFFF0)
            {
                region.id = 0xFFFFFFFF;
                region.subId = Convert.ToUInt32(regs.Descriptions[0].Data);
            }
            else
            {
                region.id = region.reportedId;
                region.subId = 0xFFFFFFFF;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init(DSPCoreDef coreDef, uint bitWidth)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init(DSPMemoryRegionDef regionDef, uint bitWidth)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init(DSPAlgorithmDTO algorithm, string block, uint maxRegionIndex, uint bitWidth, uint addressIncrement, DSPMemoryRegionType memoryType, uint startIndex)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init(DSPAlgorithmDTO algorithm, string block, uint maxRegionIndex, uint bitWidth, uint addressIncrement)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init(WMDevice device)
        {
            ResetDefaults();
            this.device = device;
            name = device.Name;
            id = device.ID;
            uint reported;
            // ReportedID is parsed as 32-bit hex. When DeviceInfo is missing or the parse fails,
            // reportedId falls back to the device ID.
            reportedId = device.DeviceInfo != null && StringUtils.ParseHex32(device.DeviceInfo.ReportedID, out reported) ? reported : id;
            subId = InvalidAddress;
            revision = device.DeviceInfo == null ? 0 : device.DeviceInfo.Revision;
            addressIncrement = DefaultAddressIncrement;
            // Fresh tables replace any earlier ones, so elements of a previous device must already
            // be disposed, as LoadDevice does.
            structuredElements = new Dictionary<uint, DataElementDef>();
            atomicElements = new Dictionary<uint, DataElementDef>();
            overlayDefs = new Dictionary<uint, DataRegionDef>();
            interfaces = new Dictionary<CONTROL_INTERFACE, ProtocolDef>();
            defaultElement = new DataElementDef();
            // A null RegisterArray is treated as empty, which leaves maxIndex at DefaultMaxIndex
            // and the tables empty.
            foreach (Registers regs in device.RegisterArray ?? new Registers[0])
            {
                // Each register set is linked back to this device before its registers are turned
                // into elements.
                regs.Device = device;
                // The unset marker is read as 0, so the first set's MaximumIndex replaces it. Sets
                // with 0x7F and 0x3FF give 0x7F and then 0x3FF; a later smaller set leaves the
                // value unchanged.
                maxIndex = Math.Max(maxIndex == DefaultMaxIndex ? 0 : maxIndex, regs.MaximumIndex);
                foreach (Register reg in regs.RegisterList)
                    if (StructuredElement(reg.Address) == null)
                        AddElement(new DataElementDef(this, reg));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Init(uint bitWidth)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private unsafe void UpdateIndexRange(UInt32* lowIndex, UInt32* highIndex, DataElementDef element, Nullable<UInt32> maxIndex, uint increment, DSPMemoryRegionType memoryType)
        { 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddElement(DataElementDef element)
        {
            // allocatedElements and maximumStructuredIndex are updated even when
            // AddStructuredElement turns a duplicate away, so AllocatedElements can exceed
            // StructuredElementCount.
            AddStructuredElement(element.Index, element);
            allocatedElements++;
            maximumStructuredIndex = Math.Max(maximumStructuredIndex, element.Index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            // The disposed flag makes repeated calls do nothing. When a default element exists,
            // it is disposed first, and the tables are then released as well.
            if (!disposed && A_0)
            {
                // Disposing the default element first matters when it is also an atomic entry. The
                // atomic loop below then disposes that same object again.
                if (defaultElement != null)
                {
                    defaultElement.Dispose();
                    defaultElement = null;
                }
                {
                    if (structuredElements != null)
                    {
                        while (structuredElements.Count > 0)
                        {
                            // A fresh enumerator is taken on each pass because removing an entry
                            // invalidates the previous one. Each pass disposes and removes the
                            // first entry until none remain.
                            IEnumerator<KeyValuePair<uint, DataElementDef>> iter = structuredElements.GetEnumerator();
                            iter.MoveNext();
                            if (iter.Current.Value != null)
                                iter.Current.Value.Dispose();

                            structuredElements.Remove(iter.Current.Key);
                        }
                        structuredElements.Clear();
                    }
                    structuredElements = null;

                    if (atomicElements != null)
                    {
                        while (atomicElements.Count > 0)
                        {
                            IEnumerator<KeyValuePair<uint, DataElementDef>> iter = atomicElements.GetEnumerator();
                            iter.MoveNext();
                            if (iter.Current.Value != null)
                                iter.Current.Value.Dispose();
                            atomicElements.Remove(iter.Current.Key);
                        }
                        atomicElements.Clear();
                    }
                    atomicElements = null;

                    if (overlayDefs != null)
                    {
                        while (overlayDefs.Count > 0)
                        {
                            IEnumerator<KeyValuePair<uint, DataRegionDef>> iter = overlayDefs.GetEnumerator();
                            iter.MoveNext();
                            // Overlay regions are released recursively through this same method,
                            // including their own tables.
                            if (iter.Current.Value != null)
                                iter.Current.Value.Dispose();

                            overlayDefs.Remove(iter.Current.Key);
                        }
                        overlayDefs.Clear();
                    }
                    overlayDefs = null;

                    if (interfaces != null)
                    {
                        while (interfaces.Count > 0)
                        {
                            IEnumerator<KeyValuePair<CONTROL_INTERFACE, ProtocolDef>> iter = interfaces.GetEnumerator();
                            iter.MoveNext();
                            // Each ProtocolDef disposal clears and drops its address list.
                            iter.Current.Value.Dispose();

                            interfaces.Remove(iter.Current.Key);
                        }
                        interfaces.Clear();
                    }

                    interfaces = null;
                }
                // The string fields are then dropped. After disposal, Name returns
                // null.
                name = null;
                hardwareRevisionField = null;
                reportedRevisionField = null;
                // Set only after every table is released. A call with false never sets it, so a
                // later call with true still cleans up.
                disposed = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
    }
}
