/*
 * Static helpers that work on native object memory through raw pointers, reading and writing
 * fields at fixed byte offsets. One group drives an adapter's GPIO pins and applies preference
 * keys. A second group reports values for the GKRrkSvSPNILXJ transport, partly from fixed
 * constants and partly from the shared tc box returned by eei. A third group stores managed arrays
 * and strings in 32-bit slots as GCHandle values; each slot must be initialised before it is read
 * or assigned, and released once. The rest are tree containers: a header holds a head-node pointer
 * and an element count, and each node keeps left, parent and right links at offsets 0, 4 and 8,
 * flag bytes at 12 and 13, and its value at 16.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using lncLaaKijb;
using lySffHdYCU6v;
using rePxt;
using Miratia.WISCE.Common;

internal unsafe partial class Module1
{
    /// <param name="sdaOn">I2C data pin state.  SET = ON, CLEAR = OFF.</param>
    /// <param name="sclOn">I2C clock pin state.  SET = ON, CLEAR = OFF.</param>
    internal static RXpf4P79x7rrH SetI2CPins(GMkor6Qll* self, bool sdaOn, bool sclOn)
    {
        // Bit 1 (value 2) carries SDA and bit 0 (value 1) carries SCL, so SDA on with SCL off
        // gives 2, and both on gives 3.
        byte pinMask = sdaOn ? (byte)2 : (byte)0;
        if (sclOn)
        {
            pinMask |= 1;
        }
        // The native handle is read from offset 32 of self. Any nonzero return from the GPIO set
        // call is reported as CommunicationError.
        if (aa_gpio_set(*(int*)((byte*)self + 32), pinMask) != 0)
        {
            return RXpf4P79x7rrH.CommunicationError;
        }
        return RXpf4P79x7rrH.Success;
    }

    internal static RXpf4P79x7rrH ApplyUserPreference(GMkor6Qll* self, CommunicationParameters parameters, string userPreferenceKey)
    {
        // A null key or a key outside the three groups below returns Success and changes nothing.
        RXpf4P79x7rrH status = RXpf4P79x7rrH.Success;
        if (userPreferenceKey != null)
        {
            if (userPreferenceKey == "AardvarkTargetPower")
            {
                status = cyc(self);
            }
            else if (userPreferenceKey == "AardvarkPullupResistors")
            {
                status = cyd(self);
            }
            else if (userPreferenceKey == "AardvarkI2CBaud" || userPreferenceKey == "AardvarkSPIBaud")
            {
                // The return value of cyb is not stored, so both baud keys leave status at
                // Success.
                cyb(self);
            }
        }
        return status;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static sy* GcRootInit(sy* self)
    {
        // The handle is allocated with a null target so that GcRootAssign can attach an array
        // later without allocating a new handle. The handle goes into the first 4 bytes of the
        // slot, and each GcRootInit must be matched by one GcRootRelease.
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)handle;
        return self;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void GcRootRelease(sy* self)
    {
        // After the handle is freed, the slot is set to zero. A later Get or Assign on this slot
        // would then build a GCHandle from a zero pointer, and GCHandle rejects that with
        // InvalidOperationException.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static sy* GcRootAssign(sy* self, ValueType[] values)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        // This replaces the handle's target in place. The slot must already hold a handle from
        // GcRootInit.
        handle.Target = values;
        return self;
    }

    [SecuritySafeCritical]
    internal static ValueType[] GcRootGet(sy* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        // The result is null until GcRootAssign has stored an array, because GcRootInit gives the
        // handle a null target.
        return (ValueType[])handle.Target;
    }

    internal static og GetProtocol(hzFBFFxrKha* self)
    {
        // The protocol is stored as a 32-bit integer at offset 8 and is cast to og with no range
        // check.
        return (og)(*(int*)((byte*)self + 8));
    }

    internal static bool ReadStatusFlag(RBJNkLXqmFlT* self)
    {
        // Any nonzero byte at offset 17 counts as true.
        return *((byte*)self + 17) != 0;
    }

    internal static GrMlaIH5AmS* Identity(GrMlaIH5AmS* self)
    {
        return self;
    }

    // CWMTransportBases is always connected...no need to connect.
    internal static bool IsConnected(GKRrkSvSPNILXJ* self)
    {
        // The result is true whatever the object's state.
        return true;
    }

    internal static WM_TRANSPORT_TYPE GetTransportType(GKRrkSvSPNILXJ* self)
    {
        return WM_TRANSPORT_TYPE.FUSB;
    }

    internal static int GetLowerDeviceAddress(GKRrkSvSPNILXJ* self)
    {
        return 0;
    }

    internal static int GetHigherDeviceAddress(GKRrkSvSPNILXJ* self)
    {
        // Together with GetLowerDeviceAddress, this gives a fixed device address range of 0 to 16.
        return 16;
    }

    internal static int GetI2CBaudRate(GKRrkSvSPNILXJ* self)
    {
        // The I2C rate is read at offset 48 and the SPI rate at offset 52 of the transport object.
        return *(int*)((byte*)self + 48);
    }

    internal static int GetSPIBaudRate(GKRrkSvSPNILXJ* self)
    {
        return *(int*)((byte*)self + 52);
    }

    internal static bool IsAvailable(GKRrkSvSPNILXJ* self)
    {
        // Availability is checked by passing a freshly constructed, default
        // CommunicationParameters to dae.
        CommunicationParameters parameters = new CommunicationParameters();
        return dae(self, parameters);
    }

    internal static int GetActiveSPIBaudRate(GKRrkSvSPNILXJ* self)
    {
        return *(int*)((byte*)self + 52);
    }

    internal static ValueType[] GetSPIBaudRates(tc* self)
    {
        // On a tc, offsets 48 and 52 hold GCHandle slots (sy) for the rate arrays. On
        // GKRrkSvSPNILXJ, the same offsets hold plain integers.
        return GcRootGet((sy*)((byte*)self + 52));
    }

    internal static ValueType[] GetI2CBaudRates(tc* self)
    {
        return GcRootGet((sy*)((byte*)self + 48));
    }

    /// Gets the user preferences based upon capabilities.
    /// <param name="key">
    /// User preference key value.
    /// </param>
    internal static object GetUserPreference(GKRrkSvSPNILXJ* self, string key)
    {
        object value = null;
        // If eei returns null, every key yields null. An unknown key also yields null.
        tc* box = eei();
        if (box != null)
        {
            if (key == "CTRL_2WIRE_MAX_BAUD")
            {
                // The maximum rates are returned as boxed doubles: 0.4 for 2-wire, and 30 for both
                // 3-wire and 4-wire.
                value = 0.4;
            }
            else if (key == "CTRL_3WIRE_MAX_BAUD" || key == "CTRL_4WIRE_MAX_BAUD")
            {
                value = 30d;
            }
            else if (key == "CTRL_2WIRE_DEFAULT_BAUD")
            {
                value = ICore.UserPreferencesDefines.DefaultFUSBI2CBaud;
            }
            else if (key == "CTRL_3WIRE_DEFAULT_BAUD" || key == "CTRL_4WIRE_DEFAULT_BAUD")
            {
                value = ICore.UserPreferencesDefines.DefaultFUSBSPIBaud;
            }
            else if (key == "CTRL_2WIRE_BAUD_RATES")
            {
                // The arrays are read from the box's GC slots and may be null if no array was ever
                // assigned.
                value = GcRootGet((sy*)((byte*)box + 48));
            }
            else if (key == "CTRL_3WIRE_BAUD_RATES" || key == "CTRL_4WIRE_BAUD_RATES")
            {
                value = GcRootGet((sy*)((byte*)box + 52));
            }
            else if (key == TransportUtils.USB_LOGGING_LEVEL_KEY)
            {
                value = efd(box);
            }
        }
        return value;
    }

    internal static void UpdateChannelStatus(GKRrkSvSPNILXJ* self, CommunicationParameters parameters, K8aZRo74jJioRk.TePsjd3PQ* pInfo)
    {
        // The flags word is at offset 4 of pInfo. Only bit 0x10 is touched, so 0x21 becomes 0x31
        // when czs is true, and 0x31 becomes 0x21 when it is false.
        int* flags = (int*)((byte*)pInfo + 4);
        if (czs(self, parameters))
        {
            *flags |= 16;
        }
        else
        {
            *flags &= ~16;
        }
    }

    /// Set the communication parameters.
    /// <param name="parameters">
    /// Communication parameter set.
    /// </param>
    internal static RXpf4P79x7rrH SetCommunicationParameters(GKRrkSvSPNILXJ* self, CommunicationParameters parameters)
    {
        RXpf4P79x7rrH status;
        og protocol = parameters.protocol;
        // A channel of -1 fails at once, before czo runs and before transportType is set.
        if (parameters.channel == -1)
        {
            status = RXpf4P79x7rrH.NoChannel;
        }
        else
        {
            GKRrkSvSPNILXJ.GTgqxa4xHT9aukZUEM mode;
            // 3-wire is tested before 2-wire, so a protocol that matches both gets ThreeWire.
            // og.Default also maps to ThreeWire. Any other protocol returns UnsupportedProtocol
            // without touching self or parameters.
            if (ProtocolIs3Wire((int)protocol) != 0)
            {
                mode = GKRrkSvSPNILXJ.GTgqxa4xHT9aukZUEM.ThreeWire;
            }
            else if (ProtocolIs2Wire((int)protocol) != 0)
            {
                mode = GKRrkSvSPNILXJ.GTgqxa4xHT9aukZUEM.TwoWire;
            }
            else if (protocol == og.Default)
            {
                mode = GKRrkSvSPNILXJ.GTgqxa4xHT9aukZUEM.ThreeWire;
            }
            else
            {
                return RXpf4P79x7rrH.UnsupportedProtocol;
            }
            status = czo(self, parameters, mode);
            // Any status of zero or above counts as success. Only then is the byte at offset 16
            // set to 1.
            if ((int)status >= 0)
            {
                *((sbyte*)self + 16) = 1;
            }
            // transportType is set after czo whatever status czo returned.
            parameters.transportType = WM_TRANSPORT_TYPE.FUSB;
        }
        return status;
    }

    internal static ushort GetTransportCode(GKRrkSvSPNILXJ* self)
    {
        return 4096;
    }

    /// Get the device transport property.
    /// <returns>
    /// device transport property
    /// </returns>
    internal static dd.RycHAZeBJXnOL GetDeviceTransportProperty(GKRrkSvSPNILXJ* self, CommunicationParameters parameters)
    {
        // The transport property depends on czs for the given parameters, not on any cached field.
        return czs(self, parameters) ? dd.RycHAZeBJXnOL.FUSB : dd.RycHAZeBJXnOL.None;
    }

    internal static string GetChannelDescription(GKRrkSvSPNILXJ* self, CommunicationParameters parameters)
    {
        // An empty string, not null, is returned when there is no box.
        string description = string.Empty;
        tc* box = eei();
        if (box != null)
        {
            description = cze(box, parameters.channel);
        }
        return description;
    }

    internal static ushort GetWriteBufferSize(GKRrkSvSPNILXJ* self)
    {
        return 14;
    }

    internal static ushort GetWriteBufferSizeForChannel(GKRrkSvSPNILXJ* self, CommunicationParameters parameters)
    {
        // The size is 14 when czs accepts the parameters, and 0 when it does not.
        return czs(self, parameters) ? (ushort)14 : (ushort)0;
    }

    internal static RXpf4P79x7rrH SetDeviceAddress(GKRrkSvSPNILXJ* self, int address)
    {
        // The address is ignored and Success is returned.
        return RXpf4P79x7rrH.Success;
    }

    internal static ulong GetCapabilities(GKRrkSvSPNILXJ* self)
    {
        // The capability mask has only bit 0 set.
        return 1ul;
    }

    /// Updates the cached USB logging level from the registry.
    internal static void UpdateCachedUSBLoggingLevelFromRegistry(GKRrkSvSPNILXJ* self)
    {
        tc* box = eei();
        if (box == null)
        {
            // If no box instance is available, the failure is only logged and the cached level
            // stays as it was.
            Miratia.WISCE.Logging.Log("CWMTransportFUSBBox::UpdateCachedUSBLoggingLevelFromRegistry failed to get instance.\n");
        }
        else
        {
            eef(box);
        }
    }

    internal static uint KzSize(std.kz* self)
    {
        // The element count of a kz container is the 32-bit word at offset 4.
        return (uint)(*(int*)((byte*)self + 4));
    }

    /// <summary>
    /// Both header words are zeroed first. The head node pointer returned by dfx is then stored in
    /// the first word, and the count stays 0.
    /// </summary>
    internal static std.td* ConstructTd(std.td* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)dfx((std.tr*)self);
        return self;
    }

    internal static std.tf* TreeAEnd(std.te* self, std.tf* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    internal static bool TreeAEmpty(std.te* self)
    {
        // The tree is empty exactly when the count word at offset 4 is zero.
        return *(int*)((byte*)self + 4) == 0;
    }

    internal static std.qf* ConstructQf(std.qf* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)dfz((std.sg*)self);
        return self;
    }

    internal static std.qo* TreeBEnd(std.qn* self, std.qo* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    internal static bool TreeBEmpty(std.qn* self)
    {
        return *(int*)((byte*)self + 4) == 0;
    }

    internal static std.tl* TreeCEnd(std.tk* self, std.tl* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    internal static bool TreeCConstIteratorNotEqual(std.tb* self, std.tb* right)
    {
        return *(int*)self != *(int*)right;
    }

    internal static tj* GcStringInit(tj* self, string value)
    {
        // The string is referenced through a new normal handle stored in the first 4 bytes.
        // GcStringRelease must free it.
        IntPtr handle = (IntPtr)GCHandle.Alloc(value);
        *(int*)self = (int)handle;
        return self;
    }

    internal static tj* GcStringInit(tj* self, tj* other)
    {
        GCHandle source = (GCHandle)new IntPtr(*(int*)other);
        // A second, independent handle is allocated to the same string target. Each tj therefore
        // has to be released on its own, and the source handle must still be allocated when this
        // runs.
        IntPtr handle = (IntPtr)GCHandle.Alloc(source.Target);
        *(int*)self = (int)handle;
        return self;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void GcStringRelease(tj* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical]
    internal static string GcStringGet(tj* self)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)self);
        // A null result means the handle was created with a null string.
        return (string)handle.Target;
    }

    internal static std.qw* TreeBIteratorDereference(std.qo* self)
    {
        // The element value starts 16 bytes into the node the iterator points at.
        return (std.qw*)(*(int*)self + 16);
    }

    internal static std.qo* TreeBIteratorIncrement(std.qo* self)
    {
        // Advancing to the next node is left to del, which updates the node pointer held in self.
        del((std.qx*)self);
        return self;
    }

    internal static bool TreeBConstIteratorEqual(std.pt* self, std.pt* right)
    {
        return *(int*)self == *(int*)right;
    }

    internal static bool TreeBConstIteratorNotEqual(std.pt* self, std.pt* right)
    {
        return *(int*)self != *(int*)right;
    }

    internal static bool TreeAConstIteratorEqual(std.ta* self, std.ta* right)
    {
        return *(int*)self == *(int*)right;
    }

    internal static bool TreeAConstIteratorNotEqual(std.ta* self, std.ta* right)
    {
        return *(int*)self != *(int*)right;
    }

    internal static void DestroyTm(std.tm* self)
    {
        // The node stored in the first word is deleted, but the nodes reachable from it are not.
        delete((void*)(*(int*)self));
    }

    internal static void DestroyQq(std.qq* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static void DestroyTn(std.tn* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static void DestroySf(std.sf* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static std.to* KzEnd(std.kz* self, std.to* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    internal static std.te* ConstructTreeA(std.te* self, GdcQZJC8LrKPM* comparator, std.tp* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)dfx((std.tr*)self);
        return self;
    }

    internal static uint TreeASize(std.te* self)
    {
        return (uint)(*(int*)((byte*)self + 4));
    }

    internal static std.tf* TreeAFind(std.te* self, std.tf* result, int* key)
    {
        *(int*)result = (int)ddi(self, key);
        return result;
    }

    /// Erases a subtree recursively.
    internal static void TreeAErase(std.te* self, std.tq* rootNode)
    {
        // Recursion happens only on the right child at offset 8, and the loop moves down the left
        // child at offset 0. Stack depth therefore grows only with right-hand steps.
        std.tq* node = rootNode;
        // A nonzero byte at offset 13 marks a nil node and ends the walk, so the nil sentinel
        // itself is never deleted.
        while (*((sbyte*)node + 13) == 0)
        {
            TreeAErase(self, (std.tq*)(*(int*)((byte*)node + 8)));
            // The left link is saved before the node is deleted, because the node's memory cannot
            // be read after delete. For example, with root P, left L and right R, the subtree at R
            // is erased first, then P is deleted, then the loop continues at L.
            std.tq* next = (std.tq*)(*(int*)node);
            delete((void*)node);
            node = next;
        }
    }

    internal static std.tq** TreeALmost(std.te* self)
    {
        // The leftmost, root and rightmost pointers live in the head node's left (0), parent (4)
        // and right (8) slots. These accessors return the address of each slot so callers can
        // overwrite them.
        return (std.tq**)(*(int*)self);
    }

    internal static std.tq** TreeARmost(std.te* self)
    {
        return (std.tq**)(*(int*)self + 8);
    }

    internal static std.tq** TreeARoot(std.te* self)
    {
        return (std.tq**)(*(int*)self + 4);
    }

    internal static int* TreeAKey(std.te* self, std.tq* node)
    {
        // The key is the first int of the value at node offset 16, which is why the KeyOfValue
        // helpers simply reinterpret the value pointer.
        return (int*)((byte*)node + 16);
    }

    internal static bool KeyLess(GdcQZJC8LrKPM* self, int* left, int* right)
    {
        // This is a strict integer less-than. Two equal keys are each not less than the other, so
        // they are treated as equivalent.
        return *left < *right;
    }

    internal static GdcQZJC8LrKPM* SelectComparatorTm(std.tm* self, GdcQZJC8LrKPM* comparator)
    {
        return comparator;
    }

    internal static std.tp* CopyAllocatorTp(std.tp* self)
    {
        return self;
    }

    internal static void DestroyTr(std.tr* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static std.qn* ConstructTreeB(std.qn* self, GdcQZJC8LrKPM* comparator, std.ts* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)dfz((std.sg*)self);
        return self;
    }

    internal static uint TreeBSize(std.qn* self)
    {
        return (uint)(*(int*)((byte*)self + 4));
    }

    internal static std.qo* TreeBFind(std.qn* self, std.qo* result, int* key)
    {
        *(int*)result = (int)ddu(self, key);
        return result;
    }

    /// Erases a subtree recursively.
    internal static void TreeBErase(std.qn* self, std.qp* rootNode)
    {
        std.qp* node = rootNode;
        while (*((sbyte*)node + 13) == 0)
        {
            // This mirrors TreeAErase for qp nodes, using the same offsets for the nil flag, the
            // left link and the right link.
            TreeBErase(self, (std.qp*)(*(int*)((byte*)node + 8)));
            std.qp* next = (std.qp*)(*(int*)node);
            delete((void*)node);
            node = next;
        }
    }

    internal static std.qp** TreeBLmost(std.qn* self)
    {
        return (std.qp**)(*(int*)self);
    }

    internal static std.qp** TreeBRmost(std.qn* self)
    {
        return (std.qp**)(*(int*)self + 8);
    }

    internal static std.qp** TreeBRoot(std.qn* self)
    {
        return (std.qp**)(*(int*)self + 4);
    }

    internal static int* TreeBKey(std.qn* self, std.qp* node)
    {
        return (int*)((byte*)node + 16);
    }

    internal static GdcQZJC8LrKPM* SelectComparatorQq(std.qq* self, GdcQZJC8LrKPM* comparator)
    {
        return comparator;
    }

    internal static std.ts* CopyAllocatorTs(std.ts* self)
    {
        return self;
    }

    internal static void DestroySg(std.sg* self)
    {
        delete((void*)(*(int*)self));
    }

    internal static std.tl* TreeCFind(std.tk* self, std.tl* result, int* key)
    {
        *(int*)result = (int)def(self, key);
        return result;
    }

    internal static int* TreeCKey(std.tk* self, std.tw* node)
    {
        return (int*)((byte*)node + 16);
    }

    internal static GdcQZJC8LrKPM* SelectComparatorTx(std.tx* self, GdcQZJC8LrKPM* comparator)
    {
        return comparator;
    }

    internal static std.tl* ConstructTreeCIterator(std.tl* self, std.tw* node, std.ty* list)
    {
        *(int*)self = (int)node;
        return self;
    }

    internal static std.tz* TreeCIteratorDereference(std.tl* self)
    {
        // The value is at offset 16 of the node the iterator holds.
        return (std.tz*)(*(int*)self + 16);
    }

    internal static bool TreeCConstIteratorEqual(std.tb* self, std.tb* right)
    {
        return *(int*)self == *(int*)right;
    }

    internal static std.tw* TreeCUncheckedNode(std.ua* self)
    {
        return (std.tw*)(*(int*)self);
    }

    internal static std.qo* ConstructTreeBIterator(std.qo* self, std.qp* node, std.rd* list)
    {
        *(int*)self = (int)node;
        return self;
    }

    internal static std.qw* TreeBIteratorArrow(std.qo* self)
    {
        return (std.qw*)(*(int*)self + 16);
    }

    internal static std.qw* TreeBConstIteratorValue(std.pt* self)
    {
        return (std.qw*)(*(int*)self + 16);
    }

    internal static std.pt* TreeBConstIteratorIncrement(std.pt* self)
    {
        del((std.qx*)self);
        return self;
    }

    internal static std.qp* TreeBUncheckedNode(std.qx* self)
    {
        return (std.qp*)(*(int*)self);
    }

    internal static std.tf* ConstructTreeAIterator(std.tf* self, std.tq* node, std.ub* list)
    {
        *(int*)self = (int)node;
        return self;
    }

    internal static std.uc* TreeAIteratorDereference(std.tf* self)
    {
        return (std.uc*)(*(int*)self + 16);
    }

    internal static std.tq* TreeAUncheckedNode(std.ud* self)
    {
        return (std.tq*)(*(int*)self);
    }

    internal static int* TreeAKeyOfValue(std.te* self, std.uc* value)
    {
        // The value pointer is returned as the key pointer, because the int key is stored first in
        // the value.
        return (int*)value;
    }

    internal static std.tm* ConstructTm(std.tm* self, GdcQZJC8LrKPM* comparator, std.tp* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)dfx((std.tr*)self);
        return self;
    }

    internal static void FreeTreeANode(std.tr* self, std.tq* node)
    {
        delete((void*)node);
    }

    internal static std.uh* TreeANodeAllocator(std.tr* self, std.uh* result)
    {
        // The allocator holds no state, so the caller's result buffer is returned without being
        // written.
        return result;
    }

    internal static void DeallocateTreeANode(std.uh* self, std.tq* pointer, uint count)
    {
        delete((void*)pointer);
    }

    internal static sbyte* IsNilA(std.tq* node)
    {
        // Byte 13 is the nil flag that the erase loops test.
        return (sbyte*)node + 13;
    }

    internal static std.tq** LeftA(std.tq* node)
    {
        return (std.tq**)node;
    }

    internal static std.tq** ParentA(std.tq* node)
    {
        return (std.tq**)((byte*)node + 4);
    }

    internal static std.tq** RightA(std.tq* node)
    {
        return (std.tq**)((byte*)node + 8);
    }

    internal static std.uc* ValueA(std.tq* node)
    {
        return (std.uc*)((byte*)node + 16);
    }

    internal static int* TreeBKeyOfValue(std.qn* self, std.qw* value)
    {
        return (int*)value;
    }

    internal static std.qq* ConstructQq(std.qq* self, GdcQZJC8LrKPM* comparator, std.ts* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)dfz((std.sg*)self);
        return self;
    }

    internal static void FreeTreeBNode(std.sg* self, std.qp* node)
    {
        delete((void*)node);
    }

    internal static std.sh* TreeBNodeAllocator(std.sg* self, std.sh* result)
    {
        return result;
    }

    internal static void DeallocateTreeBNode(std.sh* self, std.qp* pointer, uint count)
    {
        delete((void*)pointer);
    }

    internal static sbyte* IsNilB(std.qp* node)
    {
        return (sbyte*)node + 13;
    }

    internal static std.qp** LeftB(std.qp* node)
    {
        return (std.qp**)node;
    }

    internal static std.qp** ParentB(std.qp* node)
    {
        return (std.qp**)((byte*)node + 4);
    }

    internal static std.qp** RightB(std.qp* node)
    {
        return (std.qp**)((byte*)node + 8);
    }

    internal static std.qw* ValueB(std.qp* node)
    {
        return (std.qw*)((byte*)node + 16);
    }

    internal static int* TreeCKeyOfValue(std.tk* self, std.tz* value)
    {
        return (int*)value;
    }

    internal static std.tz* ValueC(std.tw* node)
    {
        return (std.tz*)((byte*)node + 16);
    }

    internal static std.tz* TreeCIteratorArrow(std.tl* self)
    {
        return (std.tz*)(*(int*)self + 16);
    }

    internal static std.tb* ConstructTreeCConstIterator(std.tb* self, std.tw* node, std.ty* list)
    {
        *(int*)self = (int)node;
        return self;
    }

    internal static std.pt* ConstructTreeBConstIterator(std.pt* self, std.qp* node, std.rd* list)
    {
        *(int*)self = (int)node;
        return self;
    }

    internal static std.uc* TreeAIteratorArrow(std.tf* self)
    {
        return (std.uc*)(*(int*)self + 16);
    }

    internal static std.ta* ConstructTreeAConstIterator(std.ta* self, std.tq* node, std.ub* list)
    {
        *(int*)self = (int)node;
        return self;
    }

    internal static std.to* ConstructKzIterator(std.to* self, std.mq* node, std.mx* list)
    {
        *(int*)self = (int)node;
        return self;
    }

    internal static std.tz* ForwardC(std.tz* value)
    {
        return value;
    }

    internal static std.qw* ForwardB(std.qw* value)
    {
        return value;
    }

    internal static std.uc* ForwardA(std.uc* value)
    {
        return value;
    }

    internal static std.tn* ConstructTn(std.tn* self, std.tp* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)dfx((std.tr*)self);
        return self;
    }

    internal static std.uh* CopyNodeAllocatorA(std.uh* self)
    {
        return self;
    }

    internal static void DeallocateTreeANodeRaw(std.um* self, std.tq* pointer, uint count)
    {
        delete((void*)pointer);
    }

    internal static std.sf* ConstructSf(std.sf* self, std.ts* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)dfz((std.sg*)self);
        return self;
    }

    internal static std.sh* CopyNodeAllocatorB(std.sh* self)
    {
        return self;
    }

    internal static void DeallocateTreeBNodeRaw(std.sn* self, std.qp* pointer, uint count)
    {
        delete((void*)pointer);
    }

    internal static std.tw** TreeCRoot(std.tk* self)
    {
        return (std.tw**)(*(int*)self + 4);
    }

    internal static sbyte* IsNilC(std.tw* node)
    {
        return (sbyte*)node + 13;
    }

    internal static std.tw** LeftC(std.tw* node)
    {
        return (std.tw**)node;
    }

    internal static std.tw** RightC(std.tw* node)
    {
        return (std.tw**)((byte*)node + 8);
    }

    internal static std.tz* TreeCConstIteratorValue(std.tb* self)
    {
        return (std.tz*)(*(int*)self + 16);
    }

    internal static std.ua* ConstructTreeCUncheckedIterator(std.ua* self, std.tw* node, std.ty* list)
    {
        *(int*)self = (int)node;
        return self;
    }

    internal static std.qx* ConstructTreeBUncheckedIterator(std.qx* self, std.qp* node, std.rd* list)
    {
        *(int*)self = (int)node;
        return self;
    }

    internal static std.uc* TreeAConstIteratorValue(std.ta* self)
    {
        return (std.uc*)(*(int*)self + 16);
    }

    internal static std.ud* ConstructTreeAUncheckedIterator(std.ud* self, std.tq* node, std.ub* list)
    {
        *(int*)self = (int)node;
        return self;
    }

    internal static std.tr* ConstructTr(std.tr* self, std.tp* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)dfx(self);
        return self;
    }

    internal static std.um* CopyRawAllocatorA(std.um* self)
    {
        return self;
    }

    internal static sbyte* ColorA(std.tq* node)
    {
        // Byte 12 is the node byte that ColorA and ColorB expose. It sits between the links and
        // the nil flag.
        return (sbyte*)node + 12;
    }

    internal static std.sg* ConstructSg(std.sg* self, std.ts* allocator)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)dfz(self);
        return self;
    }

    internal static std.sn* CopyRawAllocatorB(std.sn* self)
    {
        return self;
    }

    internal static sbyte* ColorB(std.qp* node)
    {
        return (sbyte*)node + 12;
    }

    internal static std.tw** ParentC(std.tw* node)
    {
        return (std.tw**)((byte*)node + 4);
    }

    internal static std.ta* TreeAConstIteratorIncrement(std.ta* self)
    {
        // dgb advances the node pointer in place, reading this const iterator as its unchecked
        // form, which has the same single-word layout.
        dgb((std.ud*)self);
        return self;
    }

    /// <summary>
    /// Both words are zeroed and nothing is allocated.
    /// </summary>
    internal static std.ub* ConstructUb(std.ub* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    internal static std.rd* ConstructRd(std.rd* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        return self;
    }

    internal static std.tq* AllocateTreeANodes(std.uh* self, uint count)
    {
        void* memory = null;
        // A count of zero returns null without calling eza.
        if (count != 0u)
        {
            // This guard stops count * 24 from wrapping in 32 bits. uint.MaxValue / 24 is
            // 178956970, and 178956970 * 24 = 4294967280 fits, while 178956971 * 24 would exceed
            // 4294967295. Larger counts call eza and return null.
            if (count > uint.MaxValue / 24u)
            {
                eza();
                return null;
            }
            // Each node takes 24 bytes: three links in bytes 0 to 11, the two flag bytes at 12 and
            // 13, and 8 bytes for the value starting at offset 16.
            memory = @new(count * 24u);
            if (memory == null)
            {
                eza();
                return null;
            }
        }
        return (std.tq*)memory;
    }

    internal static std.qp* AllocateTreeBNodes(std.sh* self, uint count)
    {
        void* memory = null;
        if (count != 0u)
        {
            // This uses the same overflow guard as the tree A allocator, with the same 24-byte
            // node size.
            if (count > uint.MaxValue / 24u)
            {
                eza();
                return null;
            }
            memory = @new(count * 24u);
            if (memory == null)
            {
                eza();
                return null;
            }
        }
        return (std.qp*)memory;
    }

    internal static std.tq* AllocateTreeANodesRaw(std.um* self, uint count)
    {
        void* memory = null;
        if (count != 0u)
        {
            if (count > uint.MaxValue / 24u)
            {
                eza();
                return null;
            }
            memory = @new(count * 24u);
            if (memory == null)
            {
                eza();
                return null;
            }
        }
        return (std.tq*)memory;
    }

    internal static std.qp* AllocateTreeBNodesRaw(std.sn* self, uint count)
    {
        void* memory = null;
        if (count != 0u)
        {
            if (count > uint.MaxValue / 24u)
            {
                eza();
                return null;
            }
            memory = @new(count * 24u);
            if (memory == null)
            {
                eza();
                return null;
            }
        }
        return (std.qp*)memory;
    }

    internal static int* ForwardInt(int* arg)
    {
        // The pointer is passed through unchanged so that it can be forwarded to the insert
        // helpers.
        return arg;
    }

    internal static GoqqATeZbLVeqjH* StoreKeyPointer(GoqqATeZbLVeqjH* self, int* key)
    {
        *(int*)self = (int)key;
        return self;
    }

    internal static std.tf* InsertTreeAHint(std.te* self, std.tf* result, std.ta where, o.ne* construct, GoqqATeZbLVeqjH* keyArgs, GrMlaIH5AmS* valueArgs)
    {
        // dht allocates and constructs the node from the key and value arguments. dhu then links
        // it in using the hint iterator "where", receiving the value address (node + 16) and the
        // node itself.
        std.tq* node = dht((std.tn*)self, construct, keyArgs, valueArgs);
        dhu(self, result, where, (std.uc*)((byte*)node + 16), node);
        return result;
    }

    internal static std.qo* InsertTreeBHint(std.qn* self, std.qo* result, std.pt where, o.ne* construct, GoqqATeZbLVeqjH* keyArgs, GrMlaIH5AmS* valueArgs)
    {
        std.qp* node = dhv((std.sf*)self, construct, keyArgs, valueArgs);
        dhw(self, result, where, (std.qw*)((byte*)node + 16), node);
        return result;
    }

    internal static rgi7ShK.un* StoreKeyReference(rgi7ShK.un* self, int* key)
    {
        *(int*)self = (int)key;
        return self;
    }

    internal static std.tl* InsertTreeCHint(std.tk* self, std.tl* result, std.tb where, o.ne* construct, rgi7ShK.un* keyArgs, GrMlaIH5AmS* valueArgs)
    {
        // This follows the same build-then-link order as InsertTreeAHint, using dhy to construct
        // the node and dhz to link it.
        std.tw* node = dhy((std.ur*)self, construct, keyArgs, valueArgs);
        dhz(self, result, where, (std.tz*)((byte*)node + 16), node);
        return result;
    }
}
