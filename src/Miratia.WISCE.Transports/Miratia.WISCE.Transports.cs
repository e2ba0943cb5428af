/*
 * Supplies the default behaviour of a device connection and the low-level helpers its native
 * containers use. Most device methods return WM_E_NOT_S_UNSPECIFIED, false, zero or empty values,
 * while OpenDeviceByName and the AC97 and HDA detection return WM_S_OK, so a connection does real
 * work only when its type supplies its own versions. ReadProtocolValue and WriteProtocolValue
 * convert register values to and from big-endian bytes; the byte width comes from
 * GetProtocolNumberBits, and both advance a shared byte cursor. The remaining methods read and
 * write raw 32-bit words at fixed offsets of strings, vectors, lists, trees, sets and hash tables,
 * so every method that touches one structure must agree on its layout. For vectors, for example,
 * begin is at offset 0, end at 4 and the end of capacity at 8, with 36-byte elements.
 */
using Miratia.WISCE;
using Miratia.WISCE.Common;

internal partial class Module1
{
    /// <summary>
    /// Exchanges the two values through their pointers. Both pointers must be valid, and passing
    /// the same pointer twice leaves the value unchanged.
    /// </summary>
    internal unsafe static void SwapUInt(uint* left, uint* right)
    {
        uint temp = *left;
        *left = *right;
        *right = temp;
    }

    internal unsafe static Element** ForwardElementPointer(Element** value)
    {
        return value;
    }

    /// <summary>
    /// Takes no action, so both the allocator and the pointer are left as they were.
    /// </summary>
    internal unsafe static void DeallocateElementPointer(ElementAllocator2* allocator, Element** pointer)
    {
    }

    internal unsafe static int* ForwardIntPointer(int* value)
    {
        return value;
    }

    internal unsafe static void DeallocateIntPointer(ElementAllocator2* allocator, int* pointer)
    {
    }

    /// <summary>
    /// Stores a copy of *value in the slot at pointer, if there is a slot. Only the first 4 bytes
    /// are copied, as one 32-bit word.
    /// </summary>
    internal unsafe static void ConstructElementPointer(ElementAllocator2* allocator, Element** pointer, Element** value)
    {
        Element** original = pointer;
        // Becomes true only after the copy finishes, so the finally block can tell normal
        // completion from an exception thrown part way through.
        bool constructed = false;

        try
        {
            // A null slot is skipped without error and still counts as constructed.
            if (pointer != null)
            {
                *(int*)pointer = *(int*)value;
            }
            constructed = true;
        }
        finally
        {
            // Reached only when the copy threw; the slot is then passed to delete and the
            // exception continues.
            if (!constructed)
            {
                delete(original, pointer);
            }
        }
    }

    /// <summary>
    /// Returns raw storage for count elements of 12 bytes each, or null.
    /// </summary>
    internal unsafe static Element* AllocateElements(uint count, Element* hint)
    {
        // No elements need no storage, so null is returned without calling @new.
        if (count == 0)
        {
            return null;
        }
        // 357913941 × 12 = 4294967292, the largest multiple of 12 that fits in a uint. Any larger
        // count would make count * 12 wrap and request too little memory, so it is reported
        // through RaiseAllocationFailure instead.
        if (357913941u < count)
        {
            RaiseAllocationFailure();
            return null;
        }
        void* storage = @new(count * 12u);
        // A failed @new is reported the same way; if control comes back after the report, null is
        // returned.
        if (storage == null)
        {
            RaiseAllocationFailure();
            return null;
        }
        return (Element*)storage;
    }

    /// <summary>
    /// Exchanges the two element pointers, using a temporary to hold the right-hand one.
    /// </summary>
    internal unsafe static void SwapElementPointers(Element** left, Element** right)
    {
        Element* temp = *right;
        *right = *left;
        *left = temp;
    }

    internal unsafe static uint* ForwardUIntPointer(uint* value)
    {
        return value;
    }

    internal unsafe static void DeallocateByteElementPointer(ByteAllocator* allocator, Element** pointer)
    {
    }

    internal unsafe static void DeallocateByteIntPointer(ByteAllocator* allocator, int* pointer)
    {
    }

    internal unsafe static Element** ForwardElementPointerRef(Element** value)
    {
        return value;
    }

    internal unsafe static void ConstructByteElementPointer(ByteAllocator* allocator, Element** pointer, Element** value)
    {
        Element** original = pointer;
        bool constructed = false;

        try
        {
            if (pointer != null)
            {
                *(int*)pointer = *(int*)value;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(original, pointer);
            }
        }
    }

    internal unsafe static Element** ForwardElementPointerAlias(Element** value)
    {
        return value;
    }

    internal unsafe static void DestroyByteElementPointer(ByteAllocator* allocator, Element** pointer)
    {
    }

    internal unsafe static void DestroyByteIntPointer(ByteAllocator* allocator, int* pointer)
    {
    }

    internal unsafe static void CopyConstructByteElementPointer(ByteAllocator* allocator, Element** pointer, Element** value)
    {
        Element** original = pointer;
        bool constructed = false;

        try
        {
            if (pointer != null)
            {
                *(int*)pointer = *(int*)value;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(original, pointer);
            }
        }
    }

    /// <summary>
    /// Compares count UTF-16 code units in order, as unsigned values. It returns -1 or 1 at the
    /// first difference and 0 when all units match or count is 0. For example, "ab" against "ac"
    /// with count 2 gives -1 at the second unit.
    /// </summary>
    internal unsafe static int CompareWideChars(char* first, char* second, uint count)
    {
        for (; count > 0; count--, first++, second++)
        {
            if (*first != *second)
            {
                return *first < *second ? -1 : 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// count &lt;&lt; 1 converts characters to bytes because each char is 2 bytes; a count of 2^31
    /// or more would wrap.
    /// </summary>
    internal unsafe static char* MoveWideChars(char* destination, char* source, uint count)
    {
        return (char*)MoveMemory(destination, source, count << 1);
    }

    /// <summary>
    /// FNV-1a hash: it starts from the offset basis, then for each byte XORs the byte in and
    /// multiplies by the FNV prime, wrapping modulo 2^32. With count 0 the loop does not run and
    /// 2166136261 is returned.
    /// </summary>
    internal unsafe static uint ComputeFnvHash(byte* first, uint count)
    {
        uint result = 2166136261u;

        for (uint index = 0u; index < count; index++)
        {
            result = (first[index] ^ result) * 16777619u;
        }
        return result;
    }

    /// <summary>
    /// Returns the same results as CompareWideChars; it counts down a copy of count instead of
    /// count itself.
    /// </summary>
    internal unsafe static int CompareWideCharsOrdinal(char* first1, char* first2, uint count)
    {
        for (uint remaining = count; remaining > 0; remaining--, first1++, first2++)
        {
            if (*first1 != *first2)
            {
                return *first1 < *first2 ? -1 : 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// With count 0, MoveMemory is not called and first1 is returned unchanged; otherwise count
    /// &lt;&lt; 1 bytes are moved from first2 to first1.
    /// </summary>
    internal unsafe static char* MoveWideCharsChecked(char* first1, char* first2, uint count)
    {
        char* result;

        if (count != 0)
        {
            result = (char*)MoveMemory(first1, first2, count << 1);
        }
        else
        {
            result = first1;
        }
        return result;
    }

    internal unsafe static void AssignWideChar(char* left, char* right)
    {
        *left = *right;
    }

    /// <summary>
    /// Releases the buffer through the base-type routine by casting it to CommandBufferBase.
    /// </summary>
    internal unsafe static void ReleaseCommandBuffer(CommandBuffer* buffer)
    {
        ReleaseCommandBufferBase((CommandBufferBase*)buffer);
    }

    /// <summary>
    /// Default for connections that do not supply their own version: reports WM_E_NOT_S_UNSPECIFIED
    /// without touching the device.
    /// </summary>
    internal unsafe static DeviceStatus InitializeDeviceStatus(DeviceHandle* device, CommunicationParameters parameters)
    {
        return DeviceStatus.WM_E_NOT_S_UNSPECIFIED;
    }

    /// <summary>
    /// Always false, so a default connection never reports itself as ready.
    /// </summary>
    internal unsafe static bool IsDeviceReady(DeviceHandle* device)
    {
        return false;
    }

    internal unsafe static object GetDeviceProperty(DeviceHandle* device, string name)
    {
        return null;
    }

    /// <summary>
    /// Unlike the other defaults, it returns WM_S_OK without opening anything, so callers see
    /// success even though no device state changes.
    /// </summary>
    internal unsafe static DeviceStatus OpenDeviceByName(DeviceHandle* device, CommunicationParameters parameters, string name)
    {
        return DeviceStatus.WM_S_OK;
    }

    internal unsafe static DeviceStatus SetDeviceMode(DeviceHandle* device, int mode)
    {
        return DeviceStatus.WM_E_NOT_S_UNSPECIFIED;
    }

    internal unsafe static DeviceStatus SetDeviceState(DeviceHandle* device, DeviceState state)
    {
        return DeviceStatus.WM_E_NOT_S_UNSPECIFIED;
    }

    internal unsafe static DeviceState GetDeviceState(DeviceHandle* device)
    {
        // Always UnknownDevice, whatever SetDeviceState was given.
        return DeviceState.UnknownDevice;
    }

    internal unsafe static DeviceStatus BindDeviceInterface(DeviceHandle* device, CommunicationParameters parameters, DeviceInterface controlInterface)
    {
        return DeviceStatus.WM_E_NOT_S_UNSPECIFIED;
    }

    /// <summary>
    /// Always BinderControl, whatever was passed to BindDeviceInterface.
    /// </summary>
    internal unsafe static DeviceInterface GetBoundInterface(DeviceHandle* device)
    {
        return DeviceInterface.BinderControl;
    }

    internal unsafe static DeviceStatus ConfigureDeviceWindow(DeviceHandle* device, uint first, uint second, uint third, uint fourth)
    {
        return DeviceStatus.WM_E_NOT_S_UNSPECIFIED;
    }

    /// <summary>
    /// Writes 1 to the byte at offset 17 of the handle; DisableDeviceFlag writes 0 to the same
    /// byte.
    /// </summary>
    internal unsafe static void EnableDeviceFlag(DeviceHandle* device)
    {
        *(sbyte*)((nint)device + 17) = 1;
    }

    internal unsafe static void DisableDeviceFlag(DeviceHandle* device)
    {
        *(sbyte*)((nint)device + 17) = 0;
    }

    /// <summary>
    /// Reads the byte at offset 16 of the handle, and any nonzero value counts as set. parameters
    /// is not used.
    /// </summary>
    internal unsafe static bool IsDeviceFlagSet(DeviceHandle* device, CommunicationParameters parameters)
    {
        return *(byte*)((nint)device + 16) != 0;
    }

    /// <summary>
    /// Always true, with a version of 1 below, so callers treat the default connection as
    /// supported.
    /// </summary>
    internal unsafe static bool IsDeviceSupported(DeviceHandle* device)
    {
        return true;
    }

    internal unsafe static int GetDeviceVersion(DeviceHandle* device)
    {
        return 1;
    }

    internal unsafe static DeviceStatus ReadDeviceRange(DeviceHandle* device, CommunicationParameters parameters, ElementRange* first, ElementRange* last)
    {
        return DeviceStatus.WM_E_NOT_S_UNSPECIFIED;
    }

    /// <summary>
    /// Both counts are zero, so loops over buses or channels do not run.
    /// </summary>
    internal unsafe static int GetDeviceBusCount(DeviceHandle* device)
    {
        return 0;
    }

    internal unsafe static int GetDeviceChannelCount(DeviceHandle* device)
    {
        return 0;
    }

    internal unsafe static DeviceStatus StartDeviceTransfer(DeviceHandle* device, CommunicationParameters parameters)
    {
        return DeviceStatus.WM_E_NOT_S_UNSPECIFIED;
    }

    internal unsafe static DeviceStatus StopDeviceTransfer(DeviceHandle* device, CommunicationParameters parameters)
    {
        return DeviceStatus.WM_E_NOT_S_UNSPECIFIED;
    }

    /// <summary>
    /// Leaves query untouched.
    /// </summary>
    internal unsafe static void QueryDeviceTransfer(DeviceHandle* device, CommunicationParameters parameters, TransferQuery* query)
    {
    }

    internal unsafe static GrnuHandle* ForwardGrnuPointer(GrnuHandle* handle)
    {
        return handle;
    }

    /// <summary>
    /// Returns left without copying anything from right.
    /// </summary>
    internal unsafe static GrmlaHandle* AssignGrmlaPointer(GrmlaHandle* left, GrmlaHandle* right)
    {
        return left;
    }

    /// <summary>
    /// Builds the device from the transport type and control interface in parameters; no other
    /// fields are read.
    /// </summary>
    internal unsafe static DeviceHandle* CreateDeviceFromParameters(CommunicationParameters parameters)
    {
        return CreateDevice(parameters.transportType, parameters.controlInterface);
    }

    /// <summary>
    /// Only logs a message. pDevices is not changed, so the caller gets WM_S_OK with no devices
    /// added.
    /// </summary>
    internal unsafe static DeviceStatus DetectAc97Devices(DeviceHandle* device, CommunicationParameters parameters, Vector* pDevices)
    {
        Logging.Log("Detecting AC97 Devices.");
        return DeviceStatus.WM_S_OK;
    }

    /// <summary>
    /// Behaves like the AC97 detection: it logs, adds nothing and reports success.
    /// </summary>
    internal unsafe static DeviceStatus DetectHdaDevices(DeviceHandle* device, CommunicationParameters parameters, Vector* pDevices)
    {
        Logging.Log("Detecting HDA Devices.");
        return DeviceStatus.WM_S_OK;
    }

    internal unsafe static DeviceStatus ReadDeviceData(DeviceHandle* device, CommunicationParameters parameters, uint startAddr, byte* dataBuffer, uint bufferSize, uint* datalen, ProtocolNumber protocol, int devAddr)
    {
        return DeviceStatus.WM_E_NOT_S_UNSPECIFIED;
    }

    /// <summary>
    /// Logs an internal error and fails; rxPackedData and rxPackedDataExpectedSize keep the values
    /// passed in.
    /// </summary>
    internal unsafe static DeviceStatus RawStreamRead2(DeviceHandle* device, CommunicationParameters parameters, WM_COMMS_PROTOCOL protocol, ulong devAddr, byte[] txPackedData, ref byte[] rxPackedData, ref uint rxPackedDataExpectedSize, bool calculateBytesToRead)
    {
        Logging.InternalError("RawStreamRead() was called on a type that does not implement it.");
        return DeviceStatus.WM_E_NOT_S_UNSPECIFIED;
    }

    /// <summary>
    /// Logs an internal error and fails; nothing is written.
    /// </summary>
    internal unsafe static DeviceStatus RawStreamWrite2(DeviceHandle* device, CommunicationParameters parameters, WM_COMMS_PROTOCOL protocol, ulong devAddr, byte[] txPackedData)
    {
        Logging.InternalError("RawStreamWrite() was called on a type that does not implement it.");
        return DeviceStatus.WM_E_NOT_S_UNSPECIFIED;
    }

    /// <summary>
    /// Reads one big-endian value from pData starting at *pCurrentByte. pData must hold every byte
    /// the width needs, because no bounds are checked. For example, with a 16-bit protocol and
    /// bytes 0x12 0x34 at cursor 5, the value is 0x1234 and the cursor becomes 7.
    /// </summary>
    internal unsafe static void ReadProtocolValue(DeviceHandle* device, ProtocolNumber protocol, byte* pData, uint* pCurrentByte, uint* pValue)
    {
        uint offset = *pCurrentByte;
        uint value = 0u;
        // The three tests are separate and their thresholds descend, so a width over 24 bits
        // passes all of them and reads 4 bytes, over 16 reads 3, over 8 reads 2, and anything
        // smaller reads 1.
        uint bits = (uint)GetProtocolNumberBits((int)protocol);

        if (bits > 24u)
        {
            value = (uint)pData[offset] << 24;
            offset += 1u;
        }
        if (bits > 16u)
        {
            value |= (uint)pData[offset] << 16;
            offset += 1u;
        }
        if (bits > 8u)
        {
            value |= (uint)pData[offset] << 8;
            offset += 1u;
        }
        // The lowest byte is always read, so even a width of 8 bits or fewer consumes one byte.
        value |= pData[offset];
        *pCurrentByte = offset + 1u;
        *pValue = value;
    }

    /// <summary>
    /// Writes value big-endian at *pCurrentByte, most significant byte first, using the same width
    /// rules as ReadProtocolValue so the two round-trip. Bits above the width are dropped: with a
    /// 16-bit protocol, 0x00AB1234 is written as 0x12 0x34.
    /// </summary>
    internal unsafe static void WriteProtocolValue(DeviceHandle* device, ProtocolNumber protocol, byte* pData, uint* pCurrentByte, uint value)
    {
        uint offset = *pCurrentByte;
        uint bits = (uint)GetProtocolNumberBits((int)protocol);

        if (bits > 24u)
        {
            pData[offset] = (byte)(value >> 24);
            offset += 1u;
        }
        if (bits > 16u)
        {
            pData[offset] = (byte)(value >> 16);
            offset += 1u;
        }
        if (bits > 8u)
        {
            pData[offset] = (byte)(value >> 8);
            offset += 1u;
        }
        // The cursor ends one past the last byte written, so successive calls pack values back to
        // back.
        pData[offset] = (byte)value;
        *pCurrentByte = offset + 1u;
    }

    internal unsafe static string GetDeviceDescription(DeviceHandle* device, CommunicationParameters parameters)
    {
        return string.Empty;
    }

    /// <summary>
    /// Zeroes the length word at offset 16 and the capacity word at offset 20 before
    /// TidyStringBuffer reads them.
    /// </summary>
    internal unsafe static KxBuffer* InitializeStringBuffer(KxBuffer* buffer)
    {
        *(int*)((nint)buffer + 16) = 0;
        *(int*)((nint)buffer + 20) = 0;
        TidyStringBuffer(buffer, false, 0u);
        return buffer;
    }

    internal unsafe static void ReleaseStringBuffer(KxBuffer* buffer)
    {
        TidyStringBuffer(buffer, true, 0u);
    }

    /// <summary>
    /// Zeroes both words so the handle is defined before the call, then stores the node returned by
    /// AllocateObjectNode in the first word. The second word stays zero.
    /// </summary>
    internal unsafe static ObjectHandle* InitializeObjectHandle(ObjectHandle* handle)
    {
        *(int*)handle = 0;
        *(int*)((nint)handle + 4) = 0;
        *(int*)handle = (int)AllocateObjectNode((ObjectHandleBase*)handle, 0, 0);
        return handle;
    }

    /// <summary>
    /// Copies only the first word, the node address, into result.
    /// </summary>
    internal unsafe static ObjectHandleRef* CopyObjectHandle(ObjectHandle* handle, ObjectHandleRef* result)
    {
        *(int*)result = *(int*)handle;
        return result;
    }

    internal unsafe static SizedHandle* InitializeSizedHandle(SizedHandle* handle)
    {
        *(int*)handle = 0;
        *(int*)((nint)handle + 4) = 0;
        *(int*)handle = (int)AllocateSizedNode((SizedHandleBase*)handle, 0, 0);
        return handle;
    }

    internal unsafe static HashHandle* CopyHashHandle(HashTable* table, HashHandle* result)
    {
        *(int*)result = *(int*)table;
        return result;
    }

    /// <summary>
    /// The vector is empty when its begin word at offset 0 equals its end word at offset 4.
    /// </summary>
    internal unsafe static bool IsVectorEmpty(Vector* vector)
    {
        return *(int*)vector == *(int*)((nint)vector + 4);
    }

    /// <summary>
    /// ResetSlots runs over the elements first, then end is moved back to begin. The storage and
    /// capacity are kept.
    /// </summary>
    internal unsafe static void ClearVector(Vector* vector)
    {
        ResetSlots((NativeVectorHandle*)vector);
        *(int*)((nint)vector + 4) = *(int*)vector;
    }

    internal unsafe static TreeHandle* InitializeTreeHandle(TreeHandle* tree)
    {
        *(int*)tree = 0;
        *(int*)((nint)tree + 4) = 0;
        *(int*)tree = (int)AllocateListBaseNode((ListBase*)tree, 0, 0);
        return tree;
    }

    internal unsafe static TreeNodeHandle* CopyTreeHandle(TreeHandle* tree, TreeNodeHandle* result)
    {
        *(int*)result = *(int*)tree;
        return result;
    }

    /// <summary>
    /// The value lies 8 bytes past the start of the node whose address is held in the iterator.
    /// </summary>
    internal unsafe static ProtocolNumber* GetTreeValuePointer(TreeIterator* iterator)
    {
        return (ProtocolNumber*)(*(int*)iterator + 8);
    }

    /// <summary>
    /// Iterators are compared by node address only.
    /// </summary>
    internal unsafe static bool IsTreeIteratorNotEqual(TreeIterator* left, TreeIterator* right)
    {
        return *(int*)left != *(int*)right;
    }

    /// <summary>
    /// Frees the node whose address is in the first word; the word itself is not cleared.
    /// </summary>
    internal unsafe static void ReleaseListHandle(ListHandle* list)
    {
        delete((void*)(*(int*)list));
    }

    internal unsafe static void ClearStringBufferHandle(StringBufferHandle* handle)
    {
        TidyStringBuffer((KxBuffer*)handle, true, 0u);
    }

    /// <summary>
    /// Returns the character count stored at offset 16.
    /// </summary>
    internal unsafe static uint GetStringLength(KxBuffer* buffer)
    {
        return (uint)(*(int*)((nint)buffer + 16));
    }

    internal unsafe static StringAllocatorHandle* ForwardStringAllocator(StringAllocatorHandle* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Zeroes the length and capacity words; source is not read.
    /// </summary>
    internal unsafe static StringAllocator* InitializeStringAllocator(StringAllocator* allocator, StringAllocatorHandle* source)
    {
        *(int*)((nint)allocator + 16) = 0;
        *(int*)((nint)allocator + 20) = 0;
        return allocator;
    }

    internal unsafe static StringHandle* GetStringAllocatorHandle(StringAllocator* allocator, StringHandle* result)
    {
        return result;
    }

    internal unsafe static ListIterator* CopyListIterator(ObjectHandle* handle, ListIterator* result)
    {
        *(int*)result = *(int*)handle;
        return result;
    }

    internal unsafe static KitHandle* ForwardKitPointer(KitHandle* handle)
    {
        return handle;
    }

    internal unsafe static SizedHandleRef* CopySizedHandle(SizedHandle* handle, SizedHandleRef* result)
    {
        *(int*)result = *(int*)handle;
        return result;
    }

    internal unsafe static KybHandle* ForwardKybPointer(KybHandle* handle)
    {
        return handle;
    }

    internal unsafe static ElementAllocator2* ReturnAllocatorPointer(ElementAllocator2* left, ElementAllocator2* right)
    {
        return right;
    }

    internal unsafe static HashHandle* CopyMapHandle(MapHandle* map, HashHandle* result)
    {
        *(int*)result = *(int*)map;
        return result;
    }

    internal unsafe static bool IsHashHandleEqual(HashHandle* left, HashHandle* right)
    {
        return *(int*)left == *(int*)right;
    }

    internal unsafe static DeviceHandle** GetObjectHandleValue(ObjectHandleRef* handle)
    {
        // The handle's first word holds the node address, and the value sits 8 bytes into that
        // node.
        return (DeviceHandle**)(*(int*)handle + 8);
    }

    internal unsafe static VectorIterator* CopyVectorBegin(Vector* vector, VectorIterator* result)
    {
        *(int*)result = *(int*)vector;
        return result;
    }

    /// <summary>
    /// Copies the end word at offset 4, the address just past the last element.
    /// </summary>
    internal unsafe static VectorIterator* CopyVectorEnd(Vector* vector, VectorIterator* result)
    {
        *(int*)result = *(int*)((nint)vector + 4);
        return result;
    }

    /// <summary>
    /// True only when begin &lt;= pointer &lt; end, with addresses compared unsigned. With begin
    /// 0x1000 and end 0x1048, 0x1024 is in range and 0x1048 is not.
    /// </summary>
    internal unsafe static bool IsVectorPointerInRange(Vector* vector, ElementRange* pointer)
    {
        return !((uint)(*(int*)((nint)vector + 4)) <= (nuint)(nint)pointer || (uint)(*(int*)vector) > (nuint)(nint)pointer);
    }

    internal unsafe static void NoOpVectorRange(Vector* vector, ElementRange* first, ElementRange* last)
    {
    }

    internal unsafe static VectorAllocator* ReturnAllocatorRef(VectorAllocator* left, VectorAllocator* right)
    {
        return right;
    }

    internal unsafe static TreeRange* CopyTreeIterator(TreeHandle* tree, TreeRange* result)
    {
        *(int*)result = *(int*)tree;
        return result;
    }

    internal unsafe static void ReleaseTreeHandle(TreeHandle* tree)
    {
        DestroyTree(tree);
    }

    /// <summary>
    /// Sets up the list the same way as InitializeListHandle; the allocator argument is not used.
    /// </summary>
    internal unsafe static ListHandle* InitializeListWithAllocator(ListHandle* list, GkuHandle* allocator)
    {
        *(int*)list = 0;
        *(int*)((nint)list + 4) = 0;
        *(int*)list = (int)AllocateListBaseNode((ListBase*)list, 0, 0);
        return list;
    }

    internal unsafe static GkuHandle* ForwardGkuPointer(GkuHandle* handle)
    {
        return handle;
    }

    internal unsafe static void ReleaseListNode(ListBase* list)
    {
        delete((void*)(*(int*)list));
    }

    internal unsafe static TreeNode** CastNodeToHandle(TreeNode* node)
    {
        return (TreeNode**)node;
    }

    internal unsafe static ProtocolNumber* GetNodeValuePointer(TreeNode* node)
    {
        return (ProtocolNumber*)((nint)node + 8);
    }

    internal unsafe static bool IsTreeHandleEqual(TreeIterator* left, TreeIterator* right)
    {
        return *(int*)left == *(int*)right;
    }

    /// <summary>
    /// Stores the node address as the handle; list is not used.
    /// </summary>
    internal unsafe static TreeNodeHandle* CreateTreeHandleFromNode(TreeNodeHandle* handle, TreeNode* node, TreeNodeAllocator2* list)
    {
        *(int*)handle = (int)node;
        return handle;
    }

    /// <summary>
    /// Assigning a buffer to itself is skipped; otherwise the whole string is copied by passing the
    /// range 0 to uint.MaxValue.
    /// </summary>
    internal unsafe static KxBuffer* AssignStringBuffer(KxBuffer* left, KxBuffer* right)
    {
        if (left != right)
        {
            AssignStringBufferFull(left, right, 0u, uint.MaxValue);
        }
        return left;
    }

    /// <summary>
    /// Stores newSize as the length, then writes a zero char right after the last character.
    /// newSize must not exceed the capacity, or the terminator lands past the characters.
    /// </summary>
    internal unsafe static void ResizeStringBuffer(KxBuffer* buffer, uint newSize)
    {
        *(int*)((nint)buffer + 16) = (int)newSize;
        char* chars;

        // When the capacity word at offset 20 is 8 or more, the first word holds a pointer to the
        // characters; below 8 they are stored inline from offset 0. For example, with capacity 7
        // and newSize 3, buffer's own char 3 is set to zero.
        if (8u <= (uint)(*(int*)((nint)buffer + 20)))
        {
            chars = (char*)(*(int*)buffer);
        }
        else
        {
            chars = (char*)buffer;
        }
        chars[newSize] = '\0';
    }

    internal unsafe static StringHandle* ForwardStringHandle(StringHandle* handle)
    {
        return handle;
    }

    /// <summary>
    /// count is ignored; the characters are freed through delete.
    /// </summary>
    internal unsafe static void ReleaseStringChars(StringHandle* handle, char* pointer, uint count)
    {
        delete((void*)pointer);
    }

    /// <summary>
    /// Only zeroes the length and capacity words; unlike InitializeStringBuffer, it does not call
    /// TidyStringBuffer.
    /// </summary>
    internal unsafe static BufferHandle* InitializeBufferHandle(BufferHandle* buffer)
    {
        *(int*)((nint)buffer + 16) = 0;
        *(int*)((nint)buffer + 20) = 0;
        return buffer;
    }

    internal unsafe static ElementAllocator2* ReturnAllocatorFromBytes(ElementAllocator2* allocator, ByteAllocator* right)
    {
        return allocator;
    }

    internal unsafe static ByteAllocator* ReturnByteAllocator(ByteAllocator* allocator, ByteAllocator* source)
    {
        return allocator;
    }

    /// <summary>
    /// Masks the key's hash with the mask at offset 20. A result at or above the limit at offset 24
    /// is folded into the lower half. For example, with mask 7, limit 6 and a hash of 14: 14 &amp;
    /// 7 = 6, 6 is not below 6, so the bucket becomes 2.
    /// </summary>
    internal unsafe static uint ComputeHashBucket(HashTable* table, KxBuffer* key)
    {
        uint mask = (uint)(*(int*)((nint)table + 20));
        uint bucket = HashKey((HashTraits*)table, key) & mask;

        if ((uint)(*(int*)((nint)table + 24)) <= bucket)
        {
            // In uint arithmetic this wraps to bucket - (mask >> 1) - 1, so with mask 7 it
            // subtracts 4.
            bucket = uint.MaxValue - (mask >> 1) + bucket;
        }
        return bucket;
    }

    internal unsafe static HashTraits* ForwardHashTraits(HashTraits* traits, KeyPredicate predicate)
    {
        return traits;
    }

    internal unsafe static bool AreKeysEqual(HashTraits* traits, KxBuffer* first, KxBuffer* second)
    {
        return IsStringLess(first, second);
    }

    internal unsafe static SetNode2** CastListNodeToHandle(SetNode2* node)
    {
        return (SetNode2**)node;
    }

    internal unsafe static void ReleaseSetHandle(SetHandle* set)
    {
        ClearSetHandle(set);
    }

    internal unsafe static HashHandle* CreateHashHandleFromNode(HashHandle* handle, SetNode2* node, SetNodeAllocator* list)
    {
        *(int*)handle = (int)node;
        return handle;
    }

    internal unsafe static bool IsSetHandleNotEqual(SetIterator* left, SetIterator* right)
    {
        return *(int*)left != *(int*)right;
    }

    /// <summary>
    /// Divides the difference between the words at offsets 8 and 4 by the 36-byte element size.
    /// </summary>
    internal unsafe static uint GetVectorCount(Vector* vector)
    {
        return (uint)((*(int*)((nint)vector + 8) - *(int*)((nint)vector + 4)) / 36);
    }

    internal unsafe static uint GetVectorMaxSize(Vector* vector)
    {
        // The ceiling shared with ComputeVectorGrowth and the allocators: the largest count whose
        // size in bytes, count × 36, still fits in a uint.
        return 119304647u;
    }

    /// <summary>
    /// Takes the current capacity as (capacity end − begin) / 36 and proposes growing it by half,
    /// but never below count. With capacity 10, a request for 12 gives 15, while a request for 20
    /// gives 20.
    /// </summary>
    internal unsafe static uint ComputeVectorGrowth(Vector* vector, uint count)
    {
        uint capacity = (uint)((*(int*)((nint)vector + 8) - *(int*)vector) / 36);
        uint half = capacity >> 1;
        uint grown;

        // Written as a subtraction so the test itself cannot wrap. When growing by half would pass
        // the ceiling, grown becomes 0 and the requested count is returned unchanged.
        if (119304647u - half < capacity)
        {
            grown = 0u;
        }
        else
        {
            grown = half + capacity;
        }
        return grown >= count ? grown : count;
    }

    internal unsafe static VectorAllocator* ReturnAllocatorHandle(VectorAllocator* allocator, KsAllocator* right)
    {
        return allocator;
    }

    /// <summary>
    /// Works like AllocateElements, but with 36-byte elements; 119304647 × 36 = 4294967292 keeps
    /// count * 36 within a uint.
    /// </summary>
    internal unsafe static ElementRange* AllocateVectorStorage(VectorAllocator* allocator, uint count)
    {
        if (count == 0)
        {
            return null;
        }
        if (119304647u < count)
        {
            RaiseAllocationFailure();
            return null;
        }
        void* storage = @new(count * 36u);
        if (storage == null)
        {
            RaiseAllocationFailure();
            return null;
        }
        return (ElementRange*)storage;
    }

    internal unsafe static KsAllocator* ForwardKsAllocator(KsAllocator* allocator, KsAllocator* source)
    {
        return allocator;
    }

    /// <summary>
    /// Zeroes both words, then stores a node from AllocateListBaseNode in the first; the allocator
    /// argument is not used.
    /// </summary>
    internal unsafe static ListBase* InitializeListHandle(ListBase* list, GkuHandle* allocator)
    {
        *(int*)list = 0;
        *(int*)((nint)list + 4) = 0;
        *(int*)list = (int)AllocateListBaseNode(list, 0, 0);
        return list;
    }

    /// <summary>
    /// Frees the node directly, without unlinking it from the list.
    /// </summary>
    internal unsafe static void ReleaseListNodePointer(ListBase* list, TreeNode* node)
    {
        delete((void*)node);
    }

    internal unsafe static TreeIterator* CreateTreeIteratorFromNode(TreeIterator* iterator, TreeNode* node, TreeNodeAllocator2* list)
    {
        *(int*)iterator = (int)node;
        return iterator;
    }

    internal unsafe static ListIterator* CreateListIteratorFromNode(ListIterator* iterator, ListNode2* node, ListNodeAllocator2* list)
    {
        *(int*)iterator = (int)node;
        return iterator;
    }

    /// <summary>
    /// The value lies 8 bytes into the node whose address the handle holds.
    /// </summary>
    internal unsafe static ValueHandle* GetListValuePointer(ListValueHandle* handle)
    {
        return (ValueHandle*)(*(int*)handle + 8);
    }

    internal unsafe static VectorIterator* CreateVectorIterator(VectorIterator* iterator, ElementRange* pointer, NativeVectorHandle* vector)
    {
        *(int*)iterator = (int)pointer;
        return iterator;
    }

    internal unsafe static TreeRange* CreateTreeRangeFromNode(TreeRange* range, TreeNode* node, TreeNodeAllocator2* list)
    {
        *(int*)range = (int)node;
        return range;
    }

    /// <summary>
    /// Uses the same 8-byte value offset as the other node handles.
    /// </summary>
    internal unsafe static ValueHandle* GetBucketValuePointer(BucketHandle* bucket)
    {
        return (ValueHandle*)(*(int*)bucket + 8);
    }

    /// <summary>
    /// Frees the node in the first word and leaves the word unchanged.
    /// </summary>
    internal unsafe static void ReleaseBucketHandle(BucketHandleBase* bucket)
    {
        delete((void*)(*(int*)bucket));
    }

    /// <summary>
    /// Copies the whole of right into left using the range 0 to uint.MaxValue, and returns whatever
    /// that overload returns.
    /// </summary>
    internal unsafe static KxBuffer* AssignStringBufferFull(KxBuffer* left, KxBuffer* right)
    {
        return AssignStringBufferFull(left, right, 0u, uint.MaxValue);
    }

    internal unsafe static void ReleaseAllocatorChars(StringAllocatorHandle* allocator, char* pointer, uint count)
    {
        delete((void*)pointer);
    }

    internal unsafe static void NoOpStringAllocator(StringAllocator* allocator, StringHandle* handle)
    {
    }

    internal unsafe static ByteAllocator* ReturnByteAllocatorAlias(ByteAllocator* left, ByteAllocator* right)
    {
        return right;
    }

    internal unsafe static ByteAllocator* AssignByteAllocator(ByteAllocator* left, ByteAllocator* right)
    {
        return left;
    }

    internal unsafe static BucketHandle* CopyHashBucketHandle(HashTable* table, BucketHandle* result)
    {
        *(int*)result = *(int*)table;
        return result;
    }

    /// <summary>
    /// The bucket array's address is stored at offset 8 of the table, and each bucket takes 8
    /// bytes. Bucket 3 therefore starts 24 bytes in, and its end handle, from GetBucketEndHandle,
    /// is the second word at 28.
    /// </summary>
    internal unsafe static BucketHandle* GetBucketHandle(HashTable* table, uint bucket)
    {
        return (BucketHandle*)((int)(bucket * 8u) + *(int*)((nint)table + 8));
    }

    internal unsafe static BucketHandle* GetBucketEndHandle(HashTable* table, uint bucket)
    {
        return (BucketHandle*)((int)(bucket * 8u) + *(int*)((nint)table + 8) + 4);
    }

    internal unsafe static HashTraitsHandle* ReturnHashTraitsHandle(HashTraitsHandle* handle, HashTraits* traits)
    {
        return handle;
    }

    internal unsafe static bool AreStringKeysEqual(KeyPredicate* predicate, KxBuffer* left, KxBuffer* right)
    {
        return IsStringLess(left, right);
    }

    internal unsafe static TraitsPredicate* ForwardTraitsPredicate(TraitsPredicate* traits, KeyPredicate predicate)
    {
        return traits;
    }

    internal unsafe static KeyPredicate* ReturnTraitsPredicatePointer(TraitsPredicate* traits, KeyPredicate* predicate)
    {
        return predicate;
    }

    /// <summary>
    /// Zeroes both words, then stores the node from AllocateMapNode in the first word.
    /// </summary>
    internal unsafe static MapHandle* InitializeMapStorage(MapHandle* map, MapAllocator* allocator)
    {
        *(int*)map = 0;
        *(int*)((nint)map + 4) = 0;
        *(int*)map = (int)AllocateMapNode((MapBucketHandle*)map, 0, 0);
        return map;
    }

    internal unsafe static void ReleaseMapHandle(MapHandle* map)
    {
        DestroyMap(map);
    }

    internal unsafe static void ReleaseMapBucketHandle(MapBucketHandle* bucket)
    {
        delete((void*)(*(int*)bucket));
    }

    /// <summary>
    /// Zeroes begin, end and capacity end without allocating anything; storage is left for later.
    /// </summary>
    internal unsafe static SetHandle* InitializeSetHandle(SetHandle* set, SetAllocator2* allocator)
    {
        *(int*)set = 0;
        *(int*)((nint)set + 4) = 0;
        *(int*)((nint)set + 8) = 0;
        return set;
    }

    /// <summary>
    /// When the begin word is already null nothing happens, so a second call after a clear does
    /// nothing.
    /// </summary>
    internal unsafe static void ClearSetHandle(SetHandle* set)
    {
        if (*(int*)set != 0)
        {
            // The slots are reset before their storage is freed, and all three words are then
            // zeroed so no freed address stays behind.
            ResetSlots((NativeVectorHandle*)set);
            delete((void*)(*(int*)set));
            *(int*)set = 0;
            *(int*)((nint)set + 4) = 0;
            *(int*)((nint)set + 8) = 0;
        }
    }

    internal unsafe static ValueHandle* GetHashValuePointer(HashHandle* handle)
    {
        return (ValueHandle*)(*(int*)handle + 8);
    }

    internal unsafe static SetIterator* CreateSetHandleFromNode(SetIterator* iterator, SetNode2* node, SetNodeAllocator* list)
    {
        *(int*)iterator = (int)node;
        return iterator;
    }

    /// <summary>
    /// The value lies 8 bytes into the node the iterator points to.
    /// </summary>
    internal unsafe static ValueHandle* GetSetValuePointer(SetIterator* iterator)
    {
        return (ValueHandle*)(*(int*)iterator + 8);
    }

    internal unsafe static bool IsSetHandleEqual(SetIterator* left, SetIterator* right)
    {
        return *(int*)left == *(int*)right;
    }

    /// <summary>
    /// Computes the same capacity as ComputeVectorGrowth: (capacity end − begin) / 36.
    /// </summary>
    internal unsafe static uint GetVectorElementCount(Vector* vector)
    {
        return (uint)((*(int*)((nint)vector + 8) - *(int*)vector) / 36);
    }

    internal unsafe static KsAllocator* ReturnKsHandle(KsAllocator* left, KsAllocator* right)
    {
        return right;
    }

    internal unsafe static KsAllocator* AssignKsHandle(KsAllocator* left, KsAllocator* right)
    {
        return left;
    }

    /// <summary>
    /// Follows the same rules as AllocateVectorStorage: null for zero, a failure report above
    /// 119304647, and count × 36 bytes otherwise.
    /// </summary>
    internal unsafe static ElementRange* AllocateKsStorage(KsAllocator* allocator, uint count)
    {
        if (count == 0)
        {
            return null;
        }
        if (119304647u < count)
        {
            RaiseAllocationFailure();
            return null;
        }
        void* storage = @new(count * 36u);
        if (storage == null)
        {
            RaiseAllocationFailure();
            return null;
        }
        return (ElementRange*)storage;
    }
}
