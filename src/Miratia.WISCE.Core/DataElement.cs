/*
 * Models one register or bit field. It keeps a user value that callers edit and a device value
 * that mirrors the hardware, and it routes reads and writes through the owning DataRegion and its
 * device. Every value change is wrapped in StartChange, AddChange and EndChange, sent to the root
 * region or, when the element has no region, to DataRegion.Global. Fields hang
 * off a register through Parent and AtomicParent, and locking, block transfers and view updates
 * are routed through Base(). Write saves the latest value as the previous one so that IsDirty and
 * Revert can compare against it, and FirstRegister uses the region's page base to find which
 * register owns a paged address space.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Security.Permissions;

using Miratia.WISCE.Common;
using Miratia.WISCE.Common.ICore;

using Miratia.WISCE.DTOs;
using Miratia.WISCE.IDeviceAccess;

using Miratia.WISCE.Plugins;

#endregion

namespace Miratia.WISCE.Core
{
    [System.ComponentModel.LicenseProvider(typeof(Core.Licensing.LicenceProvider))]
    public partial class DataElement : Common.ICore.IDataElement, IField, IDisposable
    {
        /// <summary>
        /// Parent in the field hierarchy. Prepare sets it to the element itself when no parent is
        /// given, so after construction it is never null and a top-level register is its own
        /// parent.
        /// </summary>
        protected DataElement m_parent;
        /// <summary>
        /// Register that this field is a slice of. It stays null for elements that are not slices,
        /// and Read and MaskSliceFieldValue branch on that.
        /// </summary>
        protected DataElement m_atomicParent;

        protected DataElementDef m_defaultDefinition;
        /// <summary>
        /// Region used for reads, writes and change notification; null means the element is
        /// standalone. After construction only AdjustPageBase reassigns it, on the element that
        /// takes over the page base.
        /// </summary>
        protected DataRegion m_region;
        /// <summary>
        /// Starts equal to m_region and changes only through the EffectiveRegion setter, so the two
        /// can drift apart.
        /// </summary>
        protected DataRegion m_effectiveRegion;
        
        protected uint m_index;
        /// <summary>
        /// AddAtomicIndex appends to this list without checking for duplicates, and AtomicIndexes
        /// exposes it as a copied array.
        /// </summary>
        protected List<uint> m_atomicIndexes;
        /// <summary>
        /// Device value. Prepare, Reset and SetDeviceValue (Read operations only) change it, and so
        /// does UpdateValueForWrite for base elements whose flags include MarkDirtyInSettable.
        /// </summary>
        protected ulong m_deviceValue;
        /// <summary>
        /// User value. SetValueInternal overwrites it on every set, and the base element refreshes
        /// it from GetCallerValue after a write.
        /// </summary>
        protected ulong m_userValue;

        protected DataElementDef m_definition;

        // Register specific stuff - should be in deriving classes? But really slows things
        protected WM_RESULT m_status;
        /// <summary>
        /// Explicit dirty flag, used instead of a value comparison when Flags include
        /// MarkDirtyInSettable. SetStatus sets it and UpdateValueForWrite clears it after the
        /// device write.
        /// </summary>
        protected bool m_markedDirty;
        protected bool m_ignoreFieldValues;
        
        /// <summary>
        /// True on the element that currently owns the page base; AdjustPageBase moves it from this
        /// element to the new base.
        /// </summary>
        protected bool m_isPageBase;

        protected DataElementValueCollection m_values;

        private List<DataElement> m_fieldList;
        private IDataElementCollection m_fieldCollection;

        /// <summary>
        /// False while the constructor runs Prepare and true from then on.
        /// </summary>
        private bool m_initialised;

        /// <summary>
        /// Lock flag polled by LockEnterInternal. LockEnter and LockExit reach it through Base(),
        /// so all the fields of one register share their base's flag.
        /// </summary>
        private bool m_locked;

        /// <summary>
        /// Guards every test and change of m_locked.
        /// </summary>
        private readonly object m_lockSync = new object();

        private List<DataElement> m_registerList;
        /// <summary>
        /// Elements that show this element somewhere else; UpdateViewElements pushes recomputed
        /// values into each of them.
        /// </summary>
        private List<DataElement> m_viewElements;

        /// <summary>
        /// Backing field of BaseViewDataElement. UpdateViewElements returns early when it is null
        /// on the base it looks at.
        /// </summary>
        private DataElement m_registerBase;

        /// <summary>
        /// Only Dispose(true) sets this.
        /// </summary>
        private bool m_isDeleted;

        /// <summary>
        /// Cached reset key value. Reset fills it once, the first time it runs while it is null and
        /// the definition has a ResetKey.
        /// </summary>
        private uint? m_resetValue;

        private static readonly DataElement DefaultRegisterElement;

        /// <summary>
        /// The licence is validated before anything else, so an exception from the check stops the
        /// type from initialising and the shared default element is never built. The default
        /// element has no region, which makes it standalone.
        /// </summary>
        static DataElement()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(DataElement));
            DefaultRegisterElement = new DataElement(DataElementDef.DefaultDefinition);
        }

        public DataElement()
            : this(0, null, null, null)
        {
        }

        public DataElement(DataElementDef definition)
            : this(0, null, definition, null)
        {
        }

        public DataElement(DataRegion region, DataElementDef definition)
            : this(0, region, definition, null)
        {
        }

        public DataElement(uint index, DataRegion region, DataElementDef definition)
            : this(index, region, definition, null)
        {
        }

        /// <summary>
        /// All the shorter constructors end here. The lists are created before Prepare runs and
        /// m_initialised is set last, so Initialised reads false for the whole of Prepare. A null
        /// region makes the element standalone, which sends its change notifications to
        /// DataRegion.Global.
        /// </summary>
        public DataElement(uint index, DataRegion region, DataElementDef definition, DataElement parent)
        {
            m_region = region;
            m_effectiveRegion = region;

            m_atomicIndexes = new List<uint>();
            m_fieldList = new List<DataElement>();
            m_registerList = new List<DataElement>();
            m_viewElements = new List<DataElement>();

            m_defaultDefinition = DataElementDef.DefaultDefinition;

            Prepare(index, definition, parent);
            GetValues(true);

            m_initialised = true;
        }

        /// <summary>
        /// Nullable so that "not computed yet" is distinct from a real value; Reset computes it
        /// only while it is still null.
        /// </summary>
        public uint? ResetKeyValue
        {
            get { return m_resetValue; }
            internal set { m_resetValue = value; }
        }

        // Compatibility
        public static bool WriteImmediately
        {
            get { return true; }
        }
        public static DataElement DefaultElement
        {
            // A single shared instance, so any change made to it is seen by every caller.
            get { return DefaultRegisterElement; }
        }
        #region Protected type declarations; Protected and internal members

        // Set value operation
        public enum SetOperation
        {
            Read,                       // Update caller value AND device value (read)
            Write,          // Update caller value. Do not update device value (write)
            /// <summary>
            /// This class's SetValueInternal handles DefinitionChange the same way as Write; only
            /// Read also updates the device value.
            /// </summary>
            DefinitionChange
        }

        /// <summary>
        /// Mask for the given field, computed by Masks. GetMask() passes Parent, which is the
        /// element itself for a top-level register.
        /// </summary>
        protected ulong GetMask(DataElement field)
        {
            return Masks(field);
        }

        // get mask for this field
        public ulong GetMask()
        {
            return GetMask(Parent);
        }

        public bool LockEnter()
        {
            // Routed to Base() so that fields and their register compete for one flag.
            return Base().LockEnterInternal();
        }

        /// <summary>
        /// Polls every millisecond until the flag clears, then sets it. It has no timeout and
        /// always returns true.
        /// </summary>
        public bool LockEnterInternal()
        {
            // Wait
            while (true)
            {
                lock (m_lockSync)
                {
                    if (!m_locked)
                    {
                        m_locked = true;
                        return true;
                    }
                }
                System.Threading.Thread.Sleep(1);
            }
        }

        public void LockExit()
        {
            Base().LockExitInternal();
        }

        public void LockExitInternal()
        {
            lock (m_lockSync)
            {
                m_locked = false;
            }
        }

        protected ulong GetShift(DataElement field)
        {
            // The shift comes from the field's definition, not from its mask.
            return field.Definition.Shift;
        }

        /// <summary>
        /// Example: if GetMask() returns 0xF0 and the shift is 4, the value 0xAB becomes 0xA0 and
        /// then 0xA, the field's own value moved down to bit 0.
        /// </summary>
        protected ulong MaskValue(ulong value)
        {
            // protected, inherited
            return ((value & GetMask()) >> (int)GetShift(this));
        }

        /// <summary>
        /// Keeps the field's bits and, when the field's parent is itself a slice, also clips the
        /// result to the width of that parent's atomic register. Example: a field mask of 0x3C and
        /// an atomic mask of 0xF0 with shift 4 give a value mask of 0xF, so 0xFF becomes 0x3C and
        /// then 0xC.
        /// </summary>
        protected ulong MaskSliceFieldValue(ulong value, DataElement field)
        {
            ulong mask = field.GetMask();
            value = value & mask;
            DataElement parent = field.Parent;

            if (parent.AtomicParent == null) return value;

            ulong valueMask = parent.AtomicParent.GetMask() >> (int)parent.AtomicParent.GetShift(parent.AtomicParent);

            return value & valueMask;
        }

        // calculates a value for a data element based on the box model.
        protected ulong CalculateBaseViewElementValue(ulong val, ulong value, DataElement field)
        {
            // mask the shared value by the BOX_ELEMENT's mask, then
            // shift it right by the number of BOX_MODEL bits, then shift
            // it left by the BOX_ELEMENT's shift.
            ulong maskedValue = (value & field.GetMask()) >> (int)BoxModelBits;
            // Example: a field mask of 0xF0, BoxModelBits of 2 and a field shift of 8 turn the
            // shared value 0xB0 into 0xB0 >> 2 = 0x2C and then 0x2C00. That is ORed into val, so
            // bits already set in val are kept.
            val |= maskedValue << (int)GetShift(field);

            return val;
        }

        /// <summary>
        /// Looks up the view base through the atomic parent's base when the field is a slice, and
        /// through this element's base otherwise. Each view element then gets its current caller
        /// value with this field's part ORed in, set with the same operation. Nothing happens when
        /// there is no view base.
        /// </summary>
        protected void UpdateViewElements(DataElement field, object sender, ulong value, SetOperation operation, bool updateDeviceValues)
        {
            DataElement viewElement = ((field.AtomicParent == null) ? Base() : field.AtomicParent.Base()).BaseViewDataElement;

            if (viewElement == null)
                return;

            List<DataElement> viewElements = viewElement.ViewDataElements;
            foreach (DataElement element in viewElements)
            {
                element.SetValueInternal(sender, CalculateBaseViewElementValue(element.GetCallerValue(), value, field), operation);
            }
        }

        /// <summary>
        /// Always replaces the user value, and only a Read operation also moves the device value.
        /// A bit field's value is also set in its register, a register's in its fields. The start,
        /// add and end calls then report one change with operation ValueChange, to the root
        /// region or to DataRegion.Global when the element is standalone.
        /// </summary>
        internal virtual void SetValueInternal(object sender, ulong value, SetOperation operation)
        {
            m_userValue = value;

            if (operation == SetOperation.Read)
                SetDeviceValue(sender, value);
            PropagateValue(value, operation);

            StartChange(sender);
            AddChange(sender);
            EndChange(sender);
        }

        /// <summary>
        /// SetValueInternal calls this only for SetOperation.Read.
        /// </summary>
        internal virtual void SetDeviceValue(object sender, ulong newval)
        {
            m_deviceValue = newval;
        }
        #endregion

        #region Private type declarations; private members

        protected bool IsStandalone
        {
            get { return m_region == null; }
        }

        protected void Prepare(uint index, DataElementDef definition, DataElement parent)
        {
            // Falls back to the default definition when none is given.
            m_definition = m_defaultDefinition;
            // A missing parent makes the element its own parent, so Parent-based calls such as
            // GetMask() have an element to work on for top-level registers.
            m_parent = (parent == null) ? this : parent;

            m_index = index;

            if (definition != null)
            {
                m_definition = definition;
                // A register element starts with a device value that is
                // DataElementDef.AtomicRegisterKey ORed with the definition's address, and with
                // status WM_RES_OP_NOT_COMPLETE. Other elements keep a device value of 0.
                if ((m_definition.Flags & DataElementFlags.Register) != 0)
                {
                    m_deviceValue = (ulong)DataElementDef.AtomicRegisterKey | m_definition.Address;

                    m_status = WM_RESULT.WMR_PENDING;
                }
            }

            // The user value copies the device value, so a new element starts with the two equal.
            m_userValue = m_deviceValue;
        }

        protected bool Initialised
        {
            get
            {
                return m_initialised;
            }
        }

        #region Value updates

        protected void StartChange(object sender)
        {
            // A standalone element reports to DataRegion.Global; any other
            // element reports to the root of its region tree, so all elements under one root share
            // a single change bracket.
            if (IsStandalone)
                DataRegion.Global.StartChange(sender);
            else
                RootRegion.StartChange(sender);

            return;
        }

        /// <summary>
        /// nElements is passed through as given. The shorter overloads pass 0, and the shortest
        /// also passes ValueChange.
        /// </summary>
        protected void AddChange(object sender, RegionChangeOp operation, uint nElements)
        {
            if (IsStandalone)
                DataRegion.Global.AddChange(sender, operation, this, nElements);
            else
                RootRegion.AddChange(sender, operation, this, nElements);

            return;
        }

        protected void AddChange(object sender, RegionChangeOp operation)
        {
            AddChange(sender, operation, 0);
        }

        protected void AddChange(object sender)
        {
            AddChange(sender, RegionChangeOp.ValueChange, 0);
        }

        protected void EndChange(object sender)
        {
            if (IsStandalone)
                DataRegion.Global.EndChange(sender);
            else
                RootRegion.EndChange(sender);
            return;
        }
        #endregion
        #endregion
        #region Public type declarations; public members

        // Field interface
        public virtual ulong DeviceValue
        {
            get
            {
                return m_deviceValue;
            }
        }

        public virtual uint TopBit
        {
            get
            {
                // Example: a width of 8 gives a top bit of 7.
                return (uint)Width - 1;
            }
        }

        public virtual FieldTypes FieldType
        {
            get
            {
                return FieldTypes.BitField;
            }
        }

        public BitFieldKeys InternalKey
        {
            get
            {
                return BitFieldKeys.None;
            }
        }

        public virtual BitFieldKeys Key
        {
            get
            {
                // A register with fields reports its first field's key; an element without fields
                // falls back to NoKey.
                if (FieldCount > 0)
                    return Fields[0].Key;

                return InternalKey;
            }
        }

        public virtual ulong MaxValue
        {
            get
            {
                // Example: a width of 4 gives (1 << 4) - 1 = 15.
                return ((1ul << (int)Definition.Width) - 1);
            }
        }

        public virtual DataElementFlags Flags
        {
            get
            {
                // Always Default in this class, so the tests on Flags (MarkDirtyInSettable,
                // Volatile, Deep) change behaviour only in a class that overrides Flags. Tests on
                // Definition.Flags are separate and do not go through this property.
                return DataElementFlags.None;
            }
        }

        public virtual DataElementValueCollection Values
        {
            get
            {
                return GetValues(true);
            }
        }

        /// <summary>
        /// Get/set field value without updating device/model
        /// </summary>
        public virtual ulong UserValue
        {
            get
            {
                return GetValue();
            }
            set
            {
                // DefinitionChange, like the Write used by the Value setter, leaves the device
                // value alone in this class's SetValueInternal.
                SetValue(this, value, SetOperation.DefinitionChange);
            }
        }

        public virtual ulong DefaultValue
        {
            get
            {
                // The default is looked up by this element's index.
                return DefaultValueForIndex(Index);
            }
        }

        public virtual bool IsDirty
        {
            get
            {
                // A Basic element counts as dirty only at index 0.
                if (this.Basic) return (Index == 0);

                // Elements flagged MarkDirtyInSettable use the explicit flag, which SetStatus sets
                // and a write clears.
                if ((Flags & DataElementFlags.MarkDirtyInSettable) != DataElementFlags.None)
                    return m_markedDirty;

                // Otherwise only settable elements can be dirty. The user value is compared with
                // the previous value that UpdateValueForWrite saved before the last write.
                return (Settable ? m_userValue != Values.PreviousValue : false);
            }
        }

        public virtual bool IsDefault
        {
            get
            {
                // Volatile elements ask their value collection; all others compare the current
                // value with the default for their index.
                if (!((Flags & DataElementFlags.Volatile) == DataElementFlags.None))
                    return Values.IsDefault;
                else
                    return GetValue() == DefaultValue;
            }
        }

        public virtual bool Exists
        {
            get
            {
                return true;
            }
        }

        public virtual uint Address
        {
            get
            {
                return Definition.Address;
            }
        }
        
        public uint[] AtomicIndexes
        {
            // ToArray returns a copy, so callers cannot change the stored indexes through it.
            get { return m_atomicIndexes.ToArray(); }
        }

        /// <summary>
        /// Get parent DataElement - parent field in data structure
        /// </summary>
        public DataElement Parent
        {
            get
            {
                return m_parent;
            }
            internal set
            {
                // Null assignments are ignored, so the parent can be replaced but never cleared.
                if (value != null)
                    m_parent = value;
            }
        }

        public DataElement AtomicParent
        {
            get
            {
                return m_atomicParent;
            }
            internal set
            {
                // Same rule as Parent: null is ignored, so once an element becomes a slice it
                // stays one.
                if (value != null)
                    m_atomicParent = value;
            }
        }

        public DataElement RootParent
        {
            get
            {
                // Same element as Register, the owner of the paged address space as worked out by
                // FirstRegister.
                return FirstRegister;
            }
        }

        /// <summary>
        /// Get register name
        /// </summary>
        public virtual string Name
        {
            get
            {
                return Definition.Name;
            }
        }

        /// <summary>
        /// Get/set register value but do not read/write model (it is the callers responsibility to write)
        /// </summary>
        public virtual uint Value
        {
            get
            {
                // Only the low 32 bits of the value are returned.
                return (uint)GetValue();
            }
            set
            {
                // Uses a Write operation: the user value changes and the change notification
                // fires, but nothing goes to the device until Write is called.
                SetValue(this, value);
            }
        }

        /// <summary>
        /// Get register descriptive help string
        /// </summary>
        public virtual string Description
        {
            get
            {
                return Definition.Description;
            }
        }

        public virtual uint Width
        {
            get
            {
                return (uint)Definition.Width;
            }
        }

        #region Compatibility from register

        #region Romtable
        /// <summary>
        /// DEPRECATED
        /// Set register value (1)
        /// This is here to make WMRegisterCache.SetRegisterValue()
        /// a deprecated call, since DataElement is currently handling
        /// all fetching and modifying of data.
        /// </summary>
        /// <param name="value"></param>
        public virtual void SetValue(ulong value)
        {
            SetValue(this, value, SetOperation.Write);
        }
        #endregion

        /// <summary>
        /// Set register value (1)
        /// Just sets the value of the element. In the case of
        /// base class DataElement with no child DataElements so that
        /// it can be used as a cache object, just sets the new value.
        /// In more derived classes, which are meant to be attached in
        /// a hierarchy to ReadableContext (eg. IRMInterface), will
        /// issue a read and return the actual value read from the device.
        /// This value may differ from what the method was called with, 
        /// if for instance a read or write call is unsuccessful.
        /// </summary>
        public virtual void SetValue(object sender, ulong value)
        {
            SetValue(sender, value, SetOperation.Write);
        }

        public virtual void SetValue(object sender, ulong value, SetOperation operation)
        {
            SetValueInternal(sender, value, operation);
        }

        public virtual void op_Assign(ulong value)
        {
            // Uses Read, so unlike the other setters this one also overwrites the device value.
            SetValue(this, value, SetOperation.Read);
        }

        /// <summary>
        /// Set block contents from data buffer (array register support)
        /// </summary>
        /// <param name="data"></param>
        public virtual void SetBlockValues(byte[] data)
        {
            if (Base() != this)
            {
                // Passes the whole buffer on to the base element. When this element is its own
                // base, nothing happens in this class.
                Base().SetBlockValues(data, data.Length);
            }
        }

        /// <summary>
        /// Set block contents from data buffer until data buffer is exhausted or register is full
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dataLength"></param>
        public virtual void SetBlockValues(byte[] data, int dataLength)
        {
            if (Base() != this)
            {
                // Supplies this element as the sender.
                Base().SetBlockValues(this, data, dataLength);
            }
        }

        /// <summary>
        /// Set block contents from data buffer until data buffer is exhausted or region is full
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        /// <param name="dataLength"></param>
        public virtual void SetBlockValues(object sender, byte[] data, int dataLength)
        {
            // The Base() check stops the forwarding from recursing, because the base would
            // otherwise call this same overload on itself.
            if (Base() != this)
            {
                Base().SetBlockValues(sender, data, dataLength);
            }
        }

        /// <summary>
        /// Write the contents of the data element
        /// </summary>
        public virtual void Write()
        {
            Write(this);
        }

        /// <summary>
        /// Write the contents of the data element
        /// </summary>
        /// <param name="sender">The object requesting the write</param>
        public virtual void Write(object sender)
        {
            // Writing always goes through UpdateValueForWrite, which saves the previous value,
            // adjusts the value and sends it to the device.
            UpdateValueForWrite(sender);
        }

        /// <summary>
        /// Write the block contents of the data region,
        /// starting at the current data element
        /// </summary>
        /// <param name="nElements">The number of elements to write</param>
        public void BlockWrite(uint nElements)
        {
            BlockWrite(this, nElements);
        }

        /// <summary>
        /// Write the block contents of the data region,
        /// starting at the current data element.
        /// </summary>
        /// <param name="sender">The object requesting the write</param>
        /// <param name="nElements">The number of elements to write</param>
        public void BlockWrite(object sender, uint nElements)
        {
            // Needs a region. The region writes nElements elements, starting at this element's
            // index.
            Region.Write(sender, Index, nElements);
        }

        /// <summary>
        /// Read the contents of the data element
        /// </summary>
        public virtual ulong Read()
        {
            return Read(this);
        }

        /// <summary>
        /// Read the contents of the data element
        /// </summary>
        /// <param name="sender"></param>
        public virtual ulong Read(object sender)
        {
            ulong rval;

            if (AtomicParent != null)
            {
                // A slice reads its whole atomic register, passing itself as the sender, and keeps
                // only its own bits.
                return MaskSliceFieldValue(AtomicParent.Read(this), this);
            }

            // Otherwise the region is refreshed from the device first, and this element is updated
            // from the latest entry in its value collection before the value is returned.
            Region.UpdateDataRegion(sender);

            UpdateValue(this);

            rval = GetValue();

            return rval;
        }

        /// <summary>
        /// Read the block contents of the data region,
        /// starting at the current data element
        /// </summary>
        /// <param name="nElements">The number of elements to read</param>
        /// <param name="buffer"></param>
        /// <param name="bufferSize">The size of the buffer</param>
        /// <param name="pBytesRead">A pointer to a variable to update with the number of bytes read</param>
        public unsafe void BlockRead(uint nElements, byte* buffer, uint bufferSize, uint* pBytesRead)
        {
            BlockRead(this, nElements, buffer, bufferSize, pBytesRead);
        }

        /// <summary>
        /// Read the block contents of the data region,
        /// starting ht the current data element.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="nElements">The number of elements to read</param>
        /// <param name="buffer"></param>
        /// <param name="bufferSize">The size of the buffer</param>
        /// <param name="pBytesRead">A pointer to a variable to update with the number of bytes read</param>
        public unsafe void BlockRead(object sender, uint nElements, byte* buffer, uint bufferSize, uint* pBytesRead)
        {
            ulong value;

            // Only the requested span of the region is refreshed.
            Region.UpdateDataRegion(sender, Index, nElements);

            // start and end are byte offsets. Example: if GetDataWidth(32) returns 4, an Index of
            // 2 and nElements of 3 give start 8 and end 20, so data words 2 to 4 are copied to
            // buffer offsets 0, 4 and 8.
            uint start = Index * (uint)GetDataWidth(32);
            uint end = start + nElements * (uint)GetDataWidth(32);

            // Value-collection index that goes up by one for each copied word, starting at
            // MinIndex.
            uint otherIndex = DataElementValueCollection.MinIndex;

            // The loop stops at the end of the span, when fewer than 4 bytes of buffer are left,
            // or when the byte offset reaches GetData().Length.
            for (int index = (int)start; (index < end && (index - start) + 4 <= bufferSize && index < GetData().Length); index += 4, otherIndex++)
            {
                value = GetData()[index/4];

                *((uint*)(&buffer[index - start])) = (uint)value;

                UpdateValue(this, value, otherIndex);
            }

            // The count is added to rather than overwritten, growing by 4 for each requested
            // element, so callers must start it at zero.
            if (pBytesRead != null)
                *pBytesRead = *pBytesRead + (uint)(4 * nElements);
        }

        /// <summary>
        /// Update register contents from an information-free source (such as DataElement)
        /// </summary>
        /// <param name="fromElement"></param>
        public void UpdateValue(DataElement fromElement)
        {
            // Uses the source element's latest value; passing this element re-applies its own
            // latest value.
            UpdateValue(fromElement, fromElement.Values.Latest);

            return;
        }

        /// <summary>
        /// Update register contents from an information-free source (such as DataElement)
        /// </summary>
        /// <param name="value"></param>
        public void UpdateValue(ulong value)
        {
            UpdateValue(this, value);

            return;
        }

        public void AdjustPageBase(object sender)
        {
            DataElement baseElement;

            // The candidate base is the root parent of this element's base when the two differ,
            // and the base itself otherwise.
            if (Base() != Base().RootParent)
                baseElement = Base().RootParent;
            else
                baseElement = Base();

            // Nothing changes when the candidate is already the region's base register; otherwise
            // the candidate is given this element's region.
            if (baseElement != m_region.Base().Register)
            {
                baseElement.m_region = m_region;

                if (m_region.PageHead == null)
                {
                    if (IsStandalone)
                    {
                        WMTransaction tr;

                        if (baseElement.IsStandalone)
                        {
                            // trigger a read by wrapping in a transaction.
                            using (tr = new WMTransaction(baseElement))
                            {

                            }

                            DataElementHandler.Add(baseElement);
                            return;
                        }

                        if (m_region.Base().Register.IsStandalone)
                        {
                            // special case - the region's base register was standalone e.g. in FIRST_USE mode

                            // trigger a read by wrapping in a transaction.
                            using (tr = new WMTransaction(baseElement))
                            {

                            }

                            DataElementHandler.Add(m_region.Base().Register);
                            return;
                        }
                    }
                }

                // The page-base flags move before ReplaceDataElement swaps this element for the
                // new base within the region.
                m_isPageBase = false;
                baseElement.m_isPageBase = true;

                m_region.ReplaceDataElement(sender, this, baseElement);
            }
        }


        public virtual void Revert(object sender)
        {
            // Restores the value saved by the last UpdateValueForWrite. If a definition is mapped
            // to that value it replaces the current one first, so the value is read with the
            // layout it selects.
            ulong previousValue = Values.PreviousValue;

            ulong value = previousValue;

            // Simply revert the definition and copy back the value
            if (GetDefinition(value) != null)
                Definition = GetDefinition(value);

            // DefinitionChange leaves the device value as it is.
            SetValue(sender, value, SetOperation.DefinitionChange);

            return;
        }

        public virtual void Revert()
        {
            Revert(this);

            return;
        }

        public virtual void Reset(object sender)
        {
            // get reset value
            if (ResetKeyValue == null && Definition.ResetKey != null)
            {
                // The key passed in is DataElementDef.AtomicRegisterKey shifted into the upper 32
                // bits, ORed with the element's address in the lower bits.
                m_resetValue = GetResetKeyValue(((ulong)DataElementDef.AtomicRegisterKey << 32) | Address);
            }

            ulong value = DefaultValue;

            // Simply revert the definition and copy back the value
            if (GetDefinition(value) != null)
                Definition = GetDefinition(value);

            // A definition without the Register flag clears the device value to 0; a register
            // definition rebuilds it from MaskValue of the current device value.
            m_deviceValue = (Definition.Flags & DataElementFlags.Register) == DataElementFlags.None ? 0 : (m_deviceValue & ~MaskValue(m_deviceValue)) | MaskValue(m_deviceValue);

            // The user value becomes the default without any device read.
            SetValue(sender, value, SetOperation.DefinitionChange);

            // Every field resets inside this bracket, and this call adds only the register's own
            // DefinitionChange.
            StartChange(sender);

            foreach (DataElement field in Fields)
                field.Reset(sender);

            // *******************************************
            // Only need to add change of register itself.
            // *******************************************
            AddChange(sender, RegionChangeOp.Reset);

            EndChange(sender);
        }

        public virtual void Reset()
        {
            Reset(this);

            return;
        }

        public virtual WM_RESULT Status
        {
            get
            {
                return m_status;
            }
        }

        public virtual void SetStatus(object sender, WM_RESULT status)
        {
            // Any status, success or failure, marks a MarkDirtyInSettable element dirty until its
            // next write.
            if ((Flags & DataElementFlags.MarkDirtyInSettable) != DataElementFlags.None)
                m_markedDirty = true;

            m_status = status;

            // Deep elements pass the same status down to every field, and each field does the same
            // for its own fields.
            if ((Flags & DataElementFlags.Deep) != DataElementFlags.None)
            {
                foreach (DataElement field in Fields)
                {
                    field.SetStatus(sender, status);
                }
            }
        }

        // All Updating from value collection now done through this function
        public void UpdateValueForWrite(object sender)
        {
            // The value is saved before anything else so that IsDirty and Revert compare against
            // what was there before this write; volatile elements skip this step.
            if (!Flags.HasFlag(DataElementFlags.Volatile))
                Values.PreviousValue = Values.Latest;

            ulong val = GetCallerValue();

            // Store the adjusted value in the callers value
            // Caller can then use the value returned by Write()
            if (Base() == this)
            {
                // Only the base element adjusts the outgoing value. Without MarkDirtyInSettable, a
                // settable element sends its device value instead of the caller value; with it,
                // the caller value becomes the device value.
                if ((Flags & DataElementFlags.MarkDirtyInSettable) == DataElementFlags.None)
                {
                    if (Settable)
                        val = m_deviceValue;
                }
                else
                {
                    m_deviceValue = val;
                }

                // If a definition is mapped to the outgoing value, it replaces the current one
                // before the device write.
                if (GetDefinition(val) != null)
                    Definition = GetDefinition(val);
            }

            // The element's register is written to the device, and the result is kept.
            m_status = Region.WriteElement(sender, this);

            // After a write, this register is no longer dirty.
            if ((Flags & DataElementFlags.MarkDirtyInSettable) != DataElementFlags.None)
                m_markedDirty = false;

            if (Base() == this)
            {
                // Only the base element's user value is refreshed, from GetCallerValue after the
                // write.
                m_userValue = GetCallerValue();
            }
        }

        public void AddAtomicIndex(uint index)
        {
            // Duplicates are kept, in the order they were added.
            m_atomicIndexes.Add(index);

            return;
        }

        public string FormatValue()
        {
            // A leaf formats its own value; a register lists each of its fields, formatting each
            // one the same way.
            if (Fields.Count == 0)
                return GetFormattedValue(GetValue());

            // Fields found
            string value = "";

            foreach (DataElement field in Fields)
            {
                value += string.Format("{0}: {1}; ", field.Definition.Name, field.FormatValue());
            }

            // remove trailing "; "
            if (value.Length >= 2)
            {
                // Example: fields A and B formatted as 1 and 2 build "A: 1; B: 2; ", which is
                // trimmed to "A: 1; B: 2".
                value = value.Remove(value.Length - 2);
            }

            return value;
        }

        public WM_RESULT GetFieldValueRange(ref ulong minValue, ref ulong maxValue)
        {
            // Base class = no register support
            minValue = 0;
            // Both bounds always come back as 0. Any non-default definition flag stores and
            // returns WM_RES_FIELD_RANGE_INVALID; otherwise the last stored status is returned
            // unchanged.
            maxValue = 0;

            if (this.Definition.Flags != DataElementFlags.None)
            {
                m_status = WM_RESULT.WMR_OUT_OF_RANGE;
                return m_status;
            }

            return m_status;
        }
        #endregion
        #region Formatting
        /// <summary>
        /// Get text displayed in a barchart
        /// </summary>
        public virtual string DisplayText
        {
            get
            {
                // Value is cut to 32 bits before it is formatted.
                return GetDisplayText(Value);
            }
        }

        /// <summary>
        /// Get formatted value (e.g. embrace associated char names into number)
        /// </summary>
        public virtual string FormattedValue
        {
            get
            {
                return GetFormattedValue(Value);
            }
        }

        public string GetFormattedValue(uint value)
        {
            return GetFormattedValue((ulong)value);
        }

        public virtual string GetFormattedValue(ulong value)
        {
            // Without a value map the number is printed in decimal. With a map, a matching entry's
            // text is returned, and a value with no match falls back to decimal.
            if (m_definition.ValueMap == null)
                return Convert.ToUInt64(value).ToString();

            uint id;

            if (m_definition.ValueMap.Lookup(value, out id) != null)
                return m_definition.ValueMap.Value(id);

            return value.ToString();
        }

        public virtual string GetDisplayText(ulong value)
        {
            string format = GetFormattedValue(value);

            // A zero-valued element that reports it does not exist gets " *" appended. Exists is
            // always true in this class, so only an override can trigger this.
            if (value == 0 && Exists == false)
                format += " \u002A";

            return format;
        }


        #endregion

        #region Public members
        public DataElementDef Definition
        {
            get
            {
                return m_definition;
            }
            set
            {
                // No check is made. Name, Width, Description, MaxValue and GetShift read through
                // the definition, so they change at once.
                m_definition = value;
            }
        }

        public DataElementDef DefaultElementDef
        {
            get
            {
                return m_defaultDefinition;
            }
        }

        #region Location info

        /// <summary>
        /// Get the register's data region
        /// </summary>
        public DataRegion Region
        {
            get
            {
                return m_region;
            }
        }

        public DataRegion EffectiveRegion
        {
            get
            {
                return m_effectiveRegion;
            }
            set
            {
                // Only EffectiveRegion changes; Region and all reads, writes and change
                // notifications keep using m_region.
                m_effectiveRegion = value;
            }
        }

        public DataRegion RootRegion
        {
            get
            {
                // Null for a standalone element, which StartChange and the related methods handle
                // by using DataRegion.Global instead.
                return m_region == null ? null : m_region.RootRegion;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Get the number of fields created for this register
        /// </summary>
        public uint FieldCount
        {
            get
            {
                return (uint)Fields.Count;
            }
        }

        public bool IsLeaf
        {
            get
            {
                // A leaf has no child fields, which also sends FormatValue down its single-value
                // path.
                return FieldCount == 0;
            }
        }

        public DataElement this[uint index]
        {
            get
            {
                return Field(index);
            }
        }

        /// <summary>
        /// Get a field of the register
        /// </summary>
        public DataElement Field(uint index)
        {
            return null;
        }

        /// <summary>
        /// Get a field of the register (the one that contains the semantic flags for a certain bit position)
        /// </summary>
        public DataElement FieldContaining(uint bit)
        {
            return null;
        }

        /// <summary>
        /// Get collection of child DataElements
        /// </summary>
        public List<DataElement> Fields
        {
            get
            {
                return m_fieldList;
            }
        }

        /// <summary>
        /// Add a child DataElement to the collection of child DataElements (fields) - hide this
        /// </summary>
        public void AddField(DataElement field)
        {
            // Does not set the field's Parent or AtomicParent; those are assigned separately
            // through their internal setters.
            Fields.Add(field);
        }
        #endregion

        #region Operators and Utility Functions

        public override bool Equals(object obj)
        {
            // Compares against a raw value, not another element: the result is true only when obj
            // is a boxed ulong equal to GetValue(), so passing another DataElement gives false.
            return obj is ulong && GetValue() == (ulong)obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static int CompareByAddress(DataElement elementA, DataElement elementB)
        {
            /* At the moment, we compare only the first 32bit address */
            return (int)elementA.Address - (int)elementB.Address;
        }
        #endregion

        #region Mask and shift/special handling

        /// <summary>
        /// Get the mask for this element, where the default is to return the appropriate static mask
        /// for this fields Key, assuming the Register does not contain more than one of the associated Field
        /// (i.e. the Register does not contain, say, RVOL_ADCL and RVOL_ADCR - validation should occur before this function is called).
        /// </summary>
        /// <returns>Mask bits appropriate for this DataElements Key</returns>
        public virtual ulong GetReadableMask()
        {
            // The key's mask is limited to DataElementDef.AllfieldsMask. For a register with
            // fields, the key is the first field's key.
            return MaskAndValueFromKey(this.Key) & DataElementDef.AllfieldsMask;
        }

        /// <summary>
        /// Get the mask for this element, where the default is to return the appropriate static mask
        /// for this fields Key, assuming the Register does not contain more than one of the associated Field
        /// (i.e. the Register does not contain, say, RVOL_ADCL and RVOL_ADCR - validation should occur before this function is called).
        /// </summary>
        /// <returns>Mask bits appropriate for this DataElements Key</returns>
        public virtual ulong GetWritableMask()
        {
            return this.GetReadableMask();
        }

        public ulong GetSpecialMask(DataElement field)
        {
            ulong mask = 0;

            // Prefers the bits that are both readable and writable, and falls back to the writable
            // mask when the two share none. In this class writable equals readable, so the result
            // is the readable mask; an override returning readable 0x0F and writable 0x3C would
            // give 0x0C.
            if ((GetReadableMask() & GetWritableMask()) != 0)
                mask = (GetReadableMask() & GetWritableMask());
            else
                mask = GetWritableMask();

            return mask;
        }

        /// <summary>
        /// Get the mask to apply in a value query
        /// (i.e. a query to the device to ask what values it has)
        /// </summary>
        /// <returns>all fields mask should be sufficient</returns>
        public virtual ulong GetSpecialMask()
        {
            // if Parent self-references then return the 'all fields' mask
            return 0xFFFFFFFF;
        }

        public virtual ulong GetFieldMask()
        {
            // the field mask for ordinary fields is the same as the standard mask.
            return GetMask(Parent);
        }

        public ulong HandleSpecialBits(ulong newValue, ulong fieldMask)
        {
            return 0;
        }
        #endregion

        public List<DataElement> FindRegisters()
        {
            List<DataElement> registers = new List<DataElement>();

            // Scans every register of the root region, this element included, and keeps those
            // whose definition has the same Addressable value. A standalone element has no root
            // region, so it needs a region to call this.
            foreach (DataElement element in RootRegion.Registers)
            {
                if (element.Definition.Addressable == Definition.Addressable)
                {
                    registers.Add(element);
                }
            }

            return registers;
        }


        public void InitialiseRegisterList()
        {
            return;
        }


        public DataElement FirstRegister
        {
            get
            {
                // check whether we are a 'page base', always return true if there is no page base...
                DataRegion parent = Region;
                DataRegion region = parent;

                // Walks up the chain of parent regions. region ends up as RootRegion when the
                // chain passes through it and stays as Region otherwise.
                while (parent != null)
                {
                    // break if we have just crossed from the root register...
                    if (parent == RootRegion)
                    {
                        region = parent;
                    }

                    parent = parent.ParentRegion;
                }

                // if we have spotted the page base of a non-root register then return the page base from the parent...
                if (region != RootRegion)
                {
                    switch (region.PageBase.Mode)
                    {
                        case PageBase.PageMode.Future:
                            // Future paging is not supported and throws.
                            throw new NotSupportedException();

                        case PageBase.PageMode.Past:
                            {
                                List<DataElement> registers = RootRegion.Registers;

                                // find previous page field...
                                if (Flags == DataElementFlags.Deep)
                                {
                                    // OR in the page value of all the non register if it is a deep module - include all atomic bits...
                                    ulong value = (ulong)(((region.PageBase.Key & DataElementDef.AtomicRegisterKey) != 0) ? MaskAndValueFromKey(DataElementDef.AtomicRegisterKey) : MaskAndValueFromKey(region.PageBase.Key));

                                    // Works backwards from this element's position in the root's
                                    // register list to the nearest earlier register whose key
                                    // equals the page base key, skipping undefined keys.
                                    int index = (int)registers.FindIndex(delegate (DataElement e) { return e == this; });
                                    Miratia.WISCE.Common.BitFieldKeys regKey = Miratia.WISCE.Common.BitFieldKeys.Undefined;

                                    // note that we should NOT be the page base...
                                    while (--index >= 0 && ((regKey = registers[index].Key) == Miratia.WISCE.Common.BitFieldKeys.Undefined || regKey != region.PageBase.Key))
                                        ;

                                    // should always find a register matching the criteria (i.e. non-page based), if not then the romtable is corrupt or PageSets are being changed...
                                    return registers[index];
                                }
                            }
                            break;

                        case PageBase.PageMode.OnUse:
                            {
                                List<DataElement> registers = RootRegion.Registers;

                                ulong value = (ulong)(((region.PageBase.Key & DataElementDef.AtomicRegisterKey) != 0) ? MaskAndValueFromKey(DataElementDef.AtomicRegisterKey) : _Key(true));

                                int index = (int)registers.FindIndex(delegate (DataElement e) { return e == this; });
                                Miratia.WISCE.Common.BitFieldKeys regKey = Miratia.WISCE.Common.BitFieldKeys.Undefined;

                                // if regKey == UNDEFINED then this must be the base of the AtomicRegister - if it has already been deleted it must be the non-atomic page base.
                                if (Key == Miratia.WISCE.Common.BitFieldKeys.Undefined)
                                {
                                    // A non-zero atomic mask and value for the page base key makes
                                    // the register just before this one the owner.
                                    if ((value = MaskAndValueFromAtomicKey(region.PageBase.Key)) != 0)
                                    {
                                        // there should also be an (unwritten) DataElement for the page base register - giving it sole ownership of the region.
                                        return registers[(int)index - 1];
                                    }

                                    // Otherwise the backward scan stops at position 0 at the
                                    // latest and returns the register there if nothing closer
                                    // matched.
                                    while (--index > 0 && ((regKey = registers[index].Key) == Miratia.WISCE.Common.BitFieldKeys.Undefined || regKey != region.PageBase.Key))
                                        ;

                                    // should always find a register matching the criteria (i.e. non-page based), if not then the romtable is corrupt or PageSets are being changed...
                                    return registers[index];
                                }
                            }
                            break;
                    }
                }

                return this;
            }
        }

        /// <summary>
        /// Get the data element that 'owns' the address space.
        /// </summary>
        public virtual Miratia.WISCE.Common.ICore.IDataElement Register
        {
            get
            {
                return FirstRegister;
            }
        }

        public bool IsPageBase
        {
            get
            {
                return m_isPageBase;
            }
            internal set
            {
                m_isPageBase = value;
            }
        }

        /// <summary>
        /// Get collection of register children, which exist if 'this' is contained in some other place
        /// </summary>
        public List<DataElement> ViewDataElements
        {
            get
            {
                return m_viewElements;
            }
        }

        public DataElement BaseViewDataElement
        {
            get
            {
                return m_registerBase;
            }
            set
            {
                // Set on a base element. UpdateViewElements reads it there to find the element
                // whose ViewDataElements receive updates.
                m_registerBase = value;
            }
        }

        // ICore.IDataElement
        public bool IsDeleted
        {
            get
            {
                return m_isDeleted;
            }
        }

        IDataElementCollection Miratia.WISCE.Common.ICore.IDataElement.Fields
        {
            get
            {
                return m_fieldCollection = new DataElementCollection(m_fieldList.ConvertAll(f => (Miratia.WISCE.Common.ICore.IDataElement)f).ToArray());
            }
        }

        Miratia.WISCE.Common.ICore.IDataElement Miratia.WISCE.Common.ICore.IDataElement.Parent
        {
            get
            {
                return Parent;
            }
        }

        Miratia.WISCE.Common.ICore.IDataRegion Miratia.WISCE.Common.ICore.IDataElement.Region
        {
            get
            {
                return Region;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Disposing only marks the element as deleted so that IsDeleted reports it; its
            // region, lists and values are left as they are.
            if (disposing)
            {
                m_isDeleted = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
    }
}
