/*
 * Supplies the low-level pieces that this partial class's list, tree, vector, string, hash-table
 * and bit-vector code is built from. It covers raw allocation with overflow guards, size limits,
 * field initialisers, iterator copying and advancing, string hashing and comparison, hash-table
 * growth, and the split of a 32-bit address into page, slot and byte offset. Every structure is
 * reached by fixed byte offsets from its pointer: a vector keeps first, last and end at 0, 4 and
 * 8. A string keeps its buffer at 0, size at 16 and capacity at 20. A hash table keeps its size at
 * 4, bucket count at 24 and maximum load factor at 28. Pointers are read and written as 4-byte
 * ints, so this layout holds only for 32-bit pointers.
 */
using System.Runtime.CompilerServices;

internal partial class Module1
{
    /// <summary>
    /// Returns a fixed element-count limit; 119304647 is the same bound AllocateBaBlock applies to
    /// its 36-byte records, since 119304647 * 36 = 4294967292 still fits in a uint.
    /// </summary>
    internal static unsafe uint MaxCountMs(VectorAllocator* _Al) =>
        119304647u;

    internal static unsafe void DeallocateNode(ListHandle* _Al, TreeNode* _Pnode) =>
        delete(_Pnode);

    /// <summary>
    /// Buys a node with null links to act as the list's head sentinel.
    /// </summary>
    internal static unsafe TreeNode* AllocateNodeHead(ListBase* list) =>
        BuyListNode(list, null, null);

    internal static unsafe NodeAllocator* RebindAllocator(ListBase* list, NodeAllocator* _Right) =>
        _Right;

    internal static unsafe void DeallocateBuffer(NodeAllocator* _Al, TreeNode* _Ptr, uint _Count) =>
        delete(_Ptr);

    /// <summary>
    /// Leaves the list with no head node and a size of zero; no node is allocated, so a head has to
    /// be bought before the list is walked.
    /// </summary>
    internal static unsafe TreeNodeAllocator2* InitListHead(TreeNodeAllocator2* _Val)
    {
        _Val->_Myhead = null;
        _Val->_Mysize = 0;
        return _Val;
    }

    /// <summary>
    /// The node's next pointer is the 4-byte field right after the first pointer field, so the
    /// result is the node address plus 4.
    /// </summary>
    internal static unsafe TreeNode** GetNodeNextSlot(TreeNode* _Pnode) =>
        (TreeNode**)((nint)_Pnode + 4);

    /// <summary>
    /// The iterator is a single node pointer; _Plist is not stored.
    /// </summary>
    internal static unsafe ListIterator* ConstructIteratorFromNode(ListIterator* _Val, TreeNode* _Pnode, TreeNodeAllocator2* _Plist)
    {
        *(TreeNode**)_Val = _Pnode;
        return _Val;
    }

    internal static unsafe ListValueHandle* ConstructIteratorFromTreeNode(ListValueHandle* _Val, SetNode2* _Pnode, SetNodeAllocator* _Plist)
    {
        *(SetNode2**)_Val = _Pnode;
        return _Val;
    }

    /// <summary>
    /// Largest string length, in characters, reported for this string type.
    /// </summary>
    internal static unsafe uint MaxStringSize(KxBuffer* _Right) =>
        0x7fff_fffe;

    /// <summary>
    /// Copies only the first 4-byte field, the current position, from one handle into the other.
    /// </summary>
    internal static unsafe BucketHandle* CopyIteratorPosition(MapHandle* _Right, BucketHandle* _Arg)
    {
        *(int*)_Arg = *(int*)_Right;
        return _Arg;
    }

    /// <summary>
    /// Size and head are zeroed before BuyTreeNode runs, because it receives this same object as
    /// its allocator and would otherwise see whatever bytes were there. The new node then becomes
    /// the head sentinel.
    /// </summary>
    internal static unsafe BucketHandleBase* InitTreeWithAllocator(BucketHandleBase* _Val, MapAllocator* _Al)
    {
        *(int*)_Val = 0;
        *(int*)((nint)_Val + 4) = 0;
        *(SetNode2**)_Val = BuyTreeNode((MapBucketHandle*)_Val, null, null);
        return _Val;
    }

    internal static unsafe void DeallocateTreeNode(MapBucketHandle* _Al, SetNode2* _Pnode) =>
        delete(_Pnode);

    /// <summary>
    /// The value part of a tree node starts 8 bytes in, after two link fields.
    /// </summary>
    internal static unsafe ValueHandle* GetTreeNodeHeaderSlot(SetNode2* _Pnode) =>
        (ValueHandle*)((nint)_Pnode + 8);

    /// <summary>
    /// Indexes the 4-byte element array that starts at the vector's first pointer without checking
    /// bounds; for example, _Pos 3 gives first + 12.
    /// </summary>
    internal static unsafe BucketHandle* GetElementAt(SetHandle* _Right, uint _Pos) =>
        (BucketHandle*)(*(int*)_Right + (int)(_Pos * 4u));

    /// <summary>
    /// Elements of this kind need no destruction, so the range is left as is.
    /// </summary>
    internal static unsafe void EmptyRangeOperation(SetHandle* _Al, BucketHandle* _First, BucketHandle* _Last)
    {
    }

    /// <summary>
    /// A zeroed first, last and end triple is an empty vector with no storage, so size and capacity
    /// both read as zero.
    /// </summary>
    internal static unsafe VectorStorage* InitVectorWithAllocator(VectorStorage* _Val, SetAllocator2* allocator)
    {
        *(int*)_Val = 0;
        *(int*)((nint)_Val + 4) = 0;
        *(int*)((nint)_Val + 8) = 0;
        return _Val;
    }

    internal static unsafe BucketAllocator* GetVectorAllocatorRef(VectorStorage* _Al, BucketAllocator* _Right) =>
        _Right;

    internal static unsafe void DeallocateElements(BucketAllocator* _Al, BucketHandle* _Ptr, uint _Count) =>
        delete(_Ptr);

    internal static unsafe uint MaxSizeForKs(KsAllocator* _Al) =>
        119304647u;

    internal static unsafe NodeAllocator* GetAllocatorRef(NodeAllocator* _Al) =>
        _Al;

    internal static unsafe void DeallocateNodes(ListNodeAllocator* _Al, TreeNode* _Ptr, uint _Count) =>
        delete(_Ptr);

    /// <summary>
    /// A count of zero returns null without allocating or raising anything. The limit 0x7fffffff
    /// keeps _Count * 2 within a uint, since 0x7fffffff * 2 = 0xfffffffe. If RaiseAllocationFailure
    /// returns, null comes back to the caller.
    /// </summary>
    internal static unsafe char* AllocateCharBuffer(StringHandle* _Al, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 0x7fff_ffff)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 2u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (char*)ptr;
    }

    internal static unsafe uint MaxCharCount(StringHandle* _Al) =>
        0x7fff_ffff;

    /// <summary>
    /// Zeroes both fields before buying the head sentinel, in the same order as
    /// InitTreeWithAllocator, so BuyTreeNode sees defined values.
    /// </summary>
    internal static unsafe MapBucketHandle* InitTreeRoot(MapBucketHandle* _Val, MapAllocator* allocator)
    {
        *(int*)_Val = 0;
        *(int*)((nint)_Val + 4) = 0;
        *(SetNode2**)_Val = BuyTreeNode(_Val, null, null);
        return _Val;
    }

    internal static unsafe TreeNodeAllocator* GetTreeAllocatorRef(MapBucketHandle* _Al, TreeNodeAllocator* _Right) =>
        _Right;

    internal static unsafe void DeallocateTreeNodes(TreeNodeAllocator* _Al, SetNode2* _Ptr, uint _Count) =>
        delete(_Ptr);

    internal static unsafe SetNode2** GetTreeNodeLinkSlot(SetNode2* _Pnode) =>
        (SetNode2**)((nint)_Pnode + 4);

    internal static unsafe VectorIterator* CopyVectorIterator(SetHandle* _Right, VectorIterator* _Arg)
    {
        *(int*)_Arg = *(int*)_Right;
        return _Arg;
    }

    /// <summary>
    /// Forwards to InsertFillValues, which writes the resulting position into _Arg, and returns
    /// that same pointer for chaining.
    /// </summary>
    internal static unsafe VectorIterator* InsertFillAt(SetHandle* _Al, VectorIterator* _Arg, VectorConstIterator _Where, uint _Count, BucketHandle* _Val)
    {
        InsertFillValues(_Al, _Arg, _Where, _Count, _Val);
        return _Arg;
    }

    /// <summary>
    /// ResetSlots runs first; setting last equal to first then makes the size zero while the end
    /// pointer, and so the capacity, stays as it was.
    /// </summary>
    internal static unsafe void ResetVectorBuffer(SetHandle* _Right)
    {
        ResetSlots((NativeVectorHandle*)_Right);
        *(int*)((nint)_Right + 4) = *(int*)_Right;
    }

    internal static unsafe void DeallocateVectorElements(SetAllocator2* _Al, BucketHandle* _Ptr, uint _Count) =>
        delete(_Ptr);

    internal static unsafe BucketAllocator* GetAllocatorReference(BucketAllocator* _Al) =>
        _Al;

    internal static unsafe RecordVector* InitEmptyRecord(RecordVector* _Val)
    {
        *(int*)_Val = 0;
        *(int*)((nint)_Val + 4) = 0;
        *(int*)((nint)_Val + 8) = 0;
        return _Val;
    }

    internal static unsafe uint MaxSizeForKsBlock(KsAllocator* _Al) =>
        119304647u;

    /// <summary>
    /// Sizes the block for 12-byte list nodes. The limit 0x15555555 is the largest count whose
    /// product with 12 fits in a uint (0xfffffffc). Zero count returns null and allocates nothing.
    /// </summary>
    internal static unsafe TreeNode* AllocateNodesBlock(NodeAllocator* _Al, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 0x1555_5555)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 12u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (TreeNode*)ptr;
    }

    internal static unsafe ListNodeAllocator* GetNodeAllocatorRef(ListNodeAllocator* _Al) =>
        _Al;

    /// <summary>
    /// Stores the node pointer as the element's only field; _Plist is ignored.
    /// </summary>
    internal static unsafe BucketHandle* ConstructElementFromNode(BucketHandle* _Newoff, SetNode2* _Pnode, SetNodeAllocator* _Plist)
    {
        *(SetNode2**)_Newoff = _Pnode;
        return _Newoff;
    }

    /// <summary>
    /// Same guards as AllocateCharBuffer: nothing is allocated for zero, and counts above
    /// 0x7fffffff are refused so the byte size cannot wrap.
    /// </summary>
    internal static unsafe char* AllocateWideCharBuffer(StringAllocatorHandle* _Al, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 0x7fff_ffff)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 2u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (char*)ptr;
    }

    internal static unsafe uint MaxWideCharCount(StringAllocatorHandle* _Al) =>
        0x7fff_ffff;

    internal static unsafe SetNode2* GetTreeHeadNode(MapBucketHandle* _Al) =>
        BuyTreeNode(_Al, null, null);

    internal static unsafe TreeNodeAllocator* GetTreeAllocatorCopy(TreeNodeAllocator* _Al) =>
        _Al;

    internal static unsafe void DeallocateMapNodes(MapNodeAllocator* _Al, SetNode2* _Ptr, uint _Count) =>
        delete(_Ptr);

    /// <summary>
    /// Both pointer-sized fields are zeroed, giving an iterator that points at no node.
    /// </summary>
    internal static unsafe SetNodeAllocator* InitIteratorEmpty(SetNodeAllocator* _Val)
    {
        *(int*)_Val = 0;
        *(int*)((nint)_Val + 4) = 0;
        return _Val;
    }

    internal static unsafe SetAllocator2* GetVectorAllocatorCopy(SetAllocator2* _Al) =>
        _Al;

    internal static unsafe void DeallocateSetElements(SetBucketAllocator* _Al, BucketHandle* _Ptr, uint _Count) =>
        delete(_Ptr);

    /// <summary>
    /// Same 12-byte node sizing and overflow limit as AllocateNodesBlock.
    /// </summary>
    internal static unsafe TreeNode* AllocateNodeBlock(ListNodeAllocator* _Al, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 0x1555_5555)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 12u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (TreeNode*)ptr;
    }

    internal static unsafe VectorIterator* ConstructIteratorFromElement(VectorIterator* _Arg, BucketHandle* _Parg, NativeVectorHandle* _Pvector)
    {
        *(BucketHandle**)_Arg = _Parg;
        return _Arg;
    }

    internal static unsafe uint MaxWideCharCountAlt(StringAllocatorHandle* _Al) =>
        0x7fff_ffff;

    internal static unsafe MapNodeAllocator* GetMapAllocatorRef(MapNodeAllocator* allocator) =>
        allocator;

    /// <summary>
    /// End minus last, divided by 4, is the number of unused slots left in the current storage, not
    /// the number of elements held.
    /// </summary>
    internal static unsafe uint CountVectorElements(SetHandle* _Right) =>
        (uint)((*(int*)((nint)_Right + 8) - *(int*)((nint)_Right + 4)) >> 2);

    /// <summary>
    /// Last minus first, divided by 4, is the element count; for example, first 0x1000 and last
    /// 0x1010 give 4.
    /// </summary>
    internal static unsafe uint CountVectorLength(SetHandle* _Right) =>
        (uint)((*(int*)((nint)_Right + 4) - *(int*)_Right) >> 2);

    /// <summary>
    /// Largest element count whose 4-byte total still fits in a uint.
    /// </summary>
    internal static unsafe uint MaxVectorSize(SetHandle* _Right) =>
        0x3fff_ffff;

    /// <summary>
    /// Proposes a new capacity that is 1.5 times the current one, reading capacity as end minus
    /// first in 4-byte slots. If adding half would pass 0x3fffffff, the proposal drops to zero, and
    /// the requested count is then returned instead. The result is never below _Count: capacity 10
    /// with _Count 12 gives 15, and capacity 10 with _Count 20 gives 20.
    /// </summary>
    internal static unsafe uint ComputeVectorGrowth(SetHandle* _Right, uint _Count)
    {
        uint num2;
        uint num3;
        uint diffType = (uint)((*(int*)((nint)_Right + 8) - *(int*)_Right) >> 2);
        uint num10 = diffType / 2;
        // Written as a subtraction so the test itself cannot overflow while checking whether the
        // sum stays within 0x3fffffff.
        if (0x3fff_ffff - num10 >= diffType)
        {
            num3 = num10 + diffType;
        }
        else
        {
            num3 = 0;
        }

        num2 = num3;
        uint num;
        if (num3 < _Count)
        {
            num = _Count;
        }
        else
        {
            num = num2;
        }

        num2 = num;
        return num2;
    }

    internal static unsafe void NoopVectorRange(SetHandle* _Al, BucketHandle* first, BucketHandle* last)
    {
    }

    internal static unsafe SetBucketAllocator* GetSetAllocatorRef(SetBucketAllocator* _Al) =>
        _Al;

    /// <summary>
    /// Allocates 4-byte elements; 0x3fffffff * 4 = 0xfffffffc, so the byte size cannot wrap. Zero
    /// count returns null and allocates nothing.
    /// </summary>
    internal static unsafe BucketHandle* AllocateElementBlock(BucketAllocator* _Al, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 0x3fff_ffff)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 4u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (BucketHandle*)ptr;
    }

    /// <summary>
    /// Only the element pointer is stored; the vector handle is not kept.
    /// </summary>
    internal static unsafe VectorConstIterator* ConstructIteratorFromPtr(VectorConstIterator* _Arg, BucketHandle* _Parg, NativeVectorHandle* _Pvector)
    {
        *(BucketHandle**)_Arg = _Parg;
        return _Arg;
    }

    /// <summary>
    /// Tree nodes are 88 bytes, and 48806446 is the largest count with 48806446 * 88 = 4294967248
    /// still inside a uint.
    /// </summary>
    internal static unsafe SetNode2* AllocateTreeNodeBlock(TreeNodeAllocator* _Al, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 48806446u)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 88u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (SetNode2*)ptr;
    }

    /// <summary>
    /// End minus first, divided by 4, is the capacity in elements.
    /// </summary>
    internal static unsafe uint CountVectorElementsAlt(SetHandle* _Right) =>
        (uint)((*(int*)((nint)_Right + 8) - *(int*)_Right) >> 2);

    /// <summary>
    /// Same 4-byte sizing and limit as AllocateElementBlock.
    /// </summary>
    internal static unsafe BucketHandle* AllocateVectorElements(SetAllocator2* _Al, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 0x3fff_ffff)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 4u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (BucketHandle*)ptr;
    }

    internal static unsafe uint MaxElementCountForRp(BucketAllocator* _Al) =>
        0x3fff_ffff;

    /// <summary>
    /// The offset is counted in elements and shifted left by 2 to get bytes, so an offset of -3
    /// moves the position 12 bytes back.
    /// </summary>
    internal static unsafe VectorIterator* AdvanceVectorIterator(VectorIterator* _Arg, int _Off)
    {
        *(int*)_Arg = *(int*)_Arg + (_Off << 2);
        return _Arg;
    }

    /// <summary>
    /// Same 88-byte node sizing and limit as AllocateTreeNodeBlock.
    /// </summary>
    internal static unsafe SetNode2* AllocateMapNodes(MapNodeAllocator* _Al, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 48806446u)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 88u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (SetNode2*)ptr;
    }

    internal static unsafe BucketHandle* AllocateSetElements(SetBucketAllocator* _Al, uint _Count)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 0x3fff_ffff)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 4u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (BucketHandle*)ptr;
    }

    internal static unsafe uint MaxVectorCountAlt(SetAllocator2* _Al) =>
        0x3fff_ffff;

    internal static unsafe VectorConstIterator* AdvanceIterator(VectorConstIterator* _Arg, int _Off)
    {
        *(int*)_Arg = *(int*)_Arg + (_Off << 2);
        return _Arg;
    }

    internal static unsafe DeviceHandle** GetRbjPointer(DeviceHandle** _Val) =>
        _Val;

    internal static unsafe ElementRange* GetBaPointer(ElementRange* _Arg) =>
        _Arg;

    internal static unsafe ProtocolNumber* GetOgPointer(ProtocolNumber* _Arg) =>
        _Arg;

    /// <summary>
    /// Copies the pointer held in *_Val into *_Ptr; a null _Ptr means nothing is stored. The ok
    /// flag is set only after the store, so the finally branch acts only if the store does not
    /// complete.
    /// </summary>
    internal static unsafe void AssignCharPointer(StringHandle* _Al, char** _Ptr, char** _Val)
    {
        bool ok = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *_Val;
            }

            ok = true;
        }
        finally
        {
            if (!ok)
            {
                delete(_Ptr, _Ptr);
            }
        }
    }

    internal static unsafe void NoopCharPointerCleanup(StringHandle* _Al, char** _Ptr)
    {
    }

    internal static unsafe char* GetCharPointer(char* _Val) =>
        _Val;

    internal static unsafe KxBuffer* CastToStringPointer(ValueHandle* _Val) =>
        (KxBuffer*)_Val;

    /// <summary>
    /// Always reports the two allocators as different.
    /// </summary>
    internal static unsafe bool CompareCharAllocators(StringHandle* _Left, StringHandle* _Right) =>
        false;

    internal static unsafe SetAllocator2* AssignVectorAllocator(SetAllocator2* _Al, MapAllocator* _Right) =>
        _Al;

    internal static unsafe TreeNode** GetNodePointerPointer(TreeNode** _Val) =>
        _Val;

    internal static unsafe void NoopNodeDeallocate(NodeAllocator* _Al, TreeNode** _Ptr)
    {
    }

    internal static unsafe ValueHandle* GetStringSlot(ValueHandle* _Val) =>
        _Val;

    /// <summary>
    /// Hashes the string's bytes with the FNV-1a scheme, using the standard 32-bit offset basis and
    /// prime. Each byte is XORed in and then multiplied by the prime. Two bytes are hashed per
    /// character, so a 3-character string feeds 6 bytes, and an empty string returns the offset
    /// basis unchanged.
    /// </summary>
    internal static unsafe uint ComputeStringHash(KxBuffer* _Str)
    {
        // When the capacity at offset 20 is 8 or more, the characters are on the heap through the
        // pointer at offset 0; below that they sit inline in the first 16 bytes of the structure.
        byte* bytes = (*(uint*)((nint)_Str + 20) >= 8) ? *(byte**)_Str : (byte*)_Str;
        uint hash = 2166136261u;
        uint index = 0;
        uint byteCount = (uint)(*(int*)((nint)_Str + 16) * 2);
        if (index < byteCount)
        {
            do
            {
                hash = (bytes[index] ^ hash) * 16777619u;
                index++;
            }
            while (index < byteCount);
        }

        return hash;
    }

    /// <summary>
    /// Picks _Right's character buffer by the same capacity rule as ComputeStringHash. It then
    /// compares the whole of _Left against it and reports true only when _Left sorts strictly
    /// first.
    /// </summary>
    internal static unsafe bool IsStringLess(KxBuffer* _Left, KxBuffer* _Right)
    {
        char* chPtr;
        uint num3 = (uint)(*(int*)((nint)_Right + 16));
        if (*(uint*)((nint)_Right + 20) >= 8)
        {
            chPtr = *(char**)_Right;
        }
        else
        {
            chPtr = (char*)_Right;
        }

        return CompareSubstring(_Left, 0u, (uint)(*(int*)((nint)_Left + 16)), chPtr, num3) < 0;
    }

    /// <summary>
    /// Records here are 36 bytes, and 119304647 * 36 = 4294967292 is the largest total that fits in
    /// a uint. The hint argument is not used.
    /// </summary>
    internal static unsafe ElementRange* AllocateBaBlock(uint _Count, ElementRange* hint)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 119304647u)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 36u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (ElementRange*)ptr;
    }

    internal static unsafe ProtocolNumber* GetOgPointerCopy(ProtocolNumber* _Arg) =>
        _Arg;

    internal static unsafe void NoopOgDeallocate(NodeAllocator* _Al, ProtocolNumber* _Ptr)
    {
    }

    internal static unsafe SetNode2** GetTreeNodePointerPointer(SetNode2** _Val) =>
        _Val;

    internal static unsafe void NoopTreeNodeDeallocate(TreeNodeAllocator* _Al, SetNode2** _Ptr)
    {
    }

    internal static unsafe void NoopRangeDestroy(BucketHandle* _First, BucketHandle* _Last, BucketAllocator* _Al)
    {
    }

    /// <summary>
    /// Same store as AssignCharPointer, for list node pointers: nothing is written when _Ptr is
    /// null.
    /// </summary>
    internal static unsafe void AssignNodePointer(NodeAllocator* _Al, TreeNode** _Ptr, TreeNode** _Val)
    {
        bool ok = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *_Val;
            }

            ok = true;
        }
        finally
        {
            if (!ok)
            {
                delete(_Ptr, _Ptr);
            }
        }
    }

    /// <summary>
    /// Same sizing and guards as AllocateCharBuffer; the hint argument is not used.
    /// </summary>
    internal static unsafe char* AllocateCharArray(uint _Count, char* hint)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 0x7fff_ffff)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 2u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (char*)ptr;
    }

    internal static unsafe BucketHandle* GetElementPointer(BucketHandle* _Val) =>
        _Val;

    internal static unsafe BucketHandle* GetElementPointerCopy(BucketHandle* _Val) =>
        _Val;

    /// <summary>
    /// Same 12-byte node sizing as AllocateNodesBlock; the hint is not used.
    /// </summary>
    internal static unsafe TreeNode* AllocateNodeArray(uint _Count, TreeNode* hint)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 0x1555_5555)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 12u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (TreeNode*)ptr;
    }

    /// <summary>
    /// Same guarded store as AssignCharPointer, for tree node pointers.
    /// </summary>
    internal static unsafe void AssignTreePointer(TreeNodeAllocator* _Al, SetNode2** _Ptr, SetNode2** _Val)
    {
        bool ok = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *_Val;
            }

            ok = true;
        }
        finally
        {
            if (!ok)
            {
                delete(_Ptr, _Ptr);
            }
        }
    }

    /// <summary>
    /// Passes an empty tag value and 0 to UninitializedFill, which copies *_Pval into _Count slots
    /// starting at _First.
    /// </summary>
    internal static unsafe void FillElementsDefault(BucketHandle* _First, uint _Count, BucketHandle* _Pval, BucketAllocator* _Al)
    {
        EmptyIteratorRange tag = default(EmptyIteratorRange);
        UninitializedFill(_First, _Count, _Pval, _Al, 0, tag);
    }

    /// <summary>
    /// Same 88-byte sizing and limit as AllocateTreeNodeBlock; the hint is not used.
    /// </summary>
    internal static unsafe SetNode2* AllocateTreeNodeArray(uint _Count, SetNode2* hint)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 48806446u)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 88u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (SetNode2*)ptr;
    }

    /// <summary>
    /// Same 4-byte sizing and limit as AllocateElementBlock; the hint is not used.
    /// </summary>
    internal static unsafe BucketHandle* AllocateElementArray(uint _Count, BucketHandle* hint)
    {
        void* ptr = null;
        if (_Count != 0)
        {
            if (_Count > 0x3fff_ffff)
            {
                RaiseAllocationFailure();
                return null;
            }

            ptr = @new(_Count * 4u);
            if (ptr == null)
            {
                RaiseAllocationFailure();
                return null;
            }
        }

        return (BucketHandle*)ptr;
    }

    internal static unsafe uint MaxVectorCapacityForInt(int tag, SetAllocator2* _Al) =>
        0x3fff_ffff;

    /// <summary>
    /// Size and capacity are zeroed first, so TidyString treats _Val as an empty inline string and
    /// does not read the heap pointer. AssignSubstring then copies from position 0 with a count of
    /// uint.MaxValue, which takes all of _Right.
    /// </summary>
    [SpecialName]
    internal static unsafe HsString* CopyAssignHsString(HsString* _Val, HsString* _Right)
    {
        *(int*)((nint)_Val + 16) = 0;
        *(int*)((nint)_Val + 20) = 0;
        TidyString((KxBuffer*)_Val, false, 0u);
        AssignSubstring((KxBuffer*)_Val, (KxBuffer*)_Right, 0u, uint.MaxValue);
        return _Val;
    }

    /// <summary>
    /// Same sequence as CopyAssignHsString: clear size and capacity, tidy, then copy all of _Right
    /// from position 0.
    /// </summary>
    [SpecialName]
    internal static unsafe KxBuffer* AssignString(KxBuffer* _Val, KxBuffer* _Right)
    {
        *(int*)((nint)_Val + 16) = 0;
        *(int*)((nint)_Val + 20) = 0;
        TidyString(_Val, false, 0u);
        AssignSubstring(_Val, _Right, 0u, uint.MaxValue);
        return _Val;
    }

    /// <summary>
    /// Returns CompareSubstring's signed result for the whole of _Op against the whole of _Right.
    /// The buffer for _Right is chosen by the capacity-8 rule, and IsStringLess is this result
    /// tested against zero.
    /// </summary>
    internal static unsafe int CompareStrings(KxBuffer* _Op, KxBuffer* _Right)
    {
        char* chPtr;
        uint num = (uint)(*(int*)((nint)_Right + 16));
        if (*(uint*)((nint)_Right + 20) >= 8)
        {
            chPtr = *(char**)_Right;
        }
        else
        {
            chPtr = (char*)_Right;
        }

        return CompareSubstring(_Op, 0u, (uint)(*(int*)((nint)_Op + 16)), chPtr, num);
    }

    internal static unsafe uint MaxVectorCountLimit(SetAllocator2* _Al) =>
        0x3fff_ffff;

    internal static unsafe TreeNode* GetIteratorNode(ListIterator* _Val) =>
        *(TreeNode**)_Val;

    /// <summary>
    /// The top 12 bits select the page in both modes; for example, address 0x12345678 gives page
    /// 0x123.
    /// </summary>
    internal static unsafe uint GetPageIndexForAddress(PageMap* pageMap, uint addr) =>
        addr >> 20;

    /// <summary>
    /// The flag byte at offset 20 decides how the low 20 bits are split. With the flag set, 12 bits
    /// give the slot and 8 give the byte, so 0x12345678 gives slot 0x456. With it clear, 8 bits
    /// give the slot and 12 give the byte, so the same address gives slot 0x45.
    /// </summary>
    internal static unsafe uint GetPageOffsetIndex(PageMap* pageMap, uint addr) =>
        *(byte*)((nint)pageMap + 20) != 0 ? (addr >> 8) & 0xfff : (addr >> 12) & 0xff;

    /// <summary>
    /// Takes the low bits left over after GetPageOffsetIndex. For 0x12345678 this is 0x78 with the
    /// flag set and 0x678 with it clear.
    /// </summary>
    internal static unsafe uint GetPageByteOffset(PageMap* pageMap, uint addr) =>
        *(byte*)((nint)pageMap + 20) != 0 ? addr & 0xff : addr & 0xfff;

    internal static unsafe ElementIterator* CopyOsIterator(ElementContainer* _Right, ElementIterator* _Arg)
    {
        *(int*)_Arg = *(int*)_Right;
        return _Arg;
    }

    internal static unsafe StringHandle* GetCharAllocatorRef(StringHandle* _Al, StringHandle* _Right) =>
        _Right;

    internal static unsafe TreeNodeAllocator* GetTreeAllocatorRefAlt(TreeNodeAllocator* _Al, TreeNodeAllocator* _Right) =>
        _Right;

    internal static unsafe uint MaxSetCount(SetBucketAllocator* _Al) =>
        0x3fff_ffff;

    internal static unsafe uint MaxSizeQc(TreeHandle* _Al) =>
        0x1555_5555;

    /// <summary>
    /// A nonzero byte at offset 20 selects the 12-bit slot and 8-bit byte split used by the
    /// page-mapping methods.
    /// </summary>
    internal static unsafe bool IsLargePageMode(PageMap* pageMap) =>
        *(byte*)((nint)pageMap + 20) != 0;

    internal static unsafe StringHandle* GetCharAllocatorCopy(StringHandle* _Val, StringAllocatorHandle* _Right) =>
        _Val;

    internal static unsafe StringAllocatorHandle* GetWideAllocatorRef(StringAllocatorHandle* _Val, StringAllocatorHandle* _Al) =>
        _Val;

    internal static unsafe TreeNodeAllocator* GetTreeAllocatorFromMap(TreeNodeAllocator* _Val, MapNodeAllocator* _Right) =>
        _Val;

    internal static unsafe MapNodeAllocator* GetMapAllocatorCopy(MapNodeAllocator* _Al, MapNodeAllocator* _Right) =>
        _Al;

    internal static unsafe uint MaxSetCountAlt(SetBucketAllocator* _Al) =>
        0x3fff_ffff;

    internal static unsafe uint MaxNodeCountForRn(NodeAllocator* _Al) =>
        0x1555_5555;

    internal static unsafe StringAllocatorHandle* GetWideAllocatorCopy(StringAllocatorHandle* _Val, StringAllocatorHandle* _Right) =>
        _Right;

    /// <summary>
    /// Empties the list through ClearMapList and then resets the bucket array to 8 buckets, the
    /// starting size that GrowHashTableIfNeeded later multiplies.
    /// </summary>
    internal static unsafe void ainer_copy_construction(HashTable* _Right)
    {
        ClearMapList((MapHandle*)_Right);
        InitBuckets(_Right, 8u);
    }

    internal static unsafe MapNodeAllocator* GetMapNodeCopy(MapNodeAllocator* _Val, MapNodeAllocator* _Right) =>
        _Right;

    [SpecialName]
    internal static unsafe MapNodeAllocator* AssignMapAllocator(MapNodeAllocator* _Val, MapNodeAllocator* _Right) =>
        _Val;

    internal static unsafe uint MaxNodeCountForRs(ListNodeAllocator* _Al) =>
        0x1555_5555;

    internal static unsafe uint MaxNodeCountForRsAlt(ListNodeAllocator* _Al) =>
        0x1555_5555;

    internal static unsafe ElementContainerAllocator* GetFcAllocatorRef(ElementContainerAllocator* _Al, ElementContainer* container) =>
        _Al;

    internal static unsafe ElementRange* GetBaAllocatorRef(ElementRange* _Arg) =>
        _Arg;

    internal static unsafe ElementRange* GetBaAllocatorCopy(ElementRange* _Arg) =>
        _Arg;

    /// <summary>
    /// Always reports the two allocators as equal.
    /// </summary>
    internal static unsafe bool IsWideAllocatorEqual(StringAllocatorHandle* left, StringAllocatorHandle* right) =>
        true;

    internal static unsafe char** GetCharPointerPointer(char** _Arg) =>
        _Arg;

    internal static unsafe void AssignWideCharPointer(StringAllocatorHandle* _Al, char** _Ptr, char** _Val)
    {
        bool ok = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *_Val;
            }

            ok = true;
        }
        finally
        {
            if (!ok)
            {
                delete(_Ptr, _Ptr);
            }
        }
    }

    internal static unsafe void NoopWideCharPointerCleanup(StringAllocatorHandle* _Al, char** _Ptr)
    {
    }

    internal static unsafe bool IsCharAllocatorEqual(StringHandle* _Left, StringHandle* _Right) =>
        true;

    internal static unsafe SetBucketAllocator* GetSetAllocatorRefAlt(SetBucketAllocator* allocator, MapAllocator* source) =>
        allocator;

    /// <summary>
    /// Copies [_First, _Last) into uninitialised storage at _Dest through UninitializedCopyRange,
    /// passing an empty tag and 0, and returns its result.
    /// </summary>
    internal static unsafe ElementRange* CopyBaRange(ElementRange* _First, ElementRange* _Last, ElementRange* _Dest, VectorAllocator* _Al)
    {
        EmptyIteratorRange tag = default(EmptyIteratorRange);
        return UninitializedCopyRange(_First, _Last, _Dest, _Al, 0, tag);
    }

    internal static unsafe void NoopNodeArrayDeallocate(ListNodeAllocator* _Al, TreeNode** _Ptr)
    {
    }

    internal static unsafe void NoopOgArrayDeallocate(ListNodeAllocator* _Al, ProtocolNumber* _Ptr)
    {
    }

    internal static unsafe void NoopMapNodeDeallocate(MapNodeAllocator* _Al, SetNode2** _Ptr)
    {
    }

    internal static unsafe EmptyIteratorRange CreateDefaultIterator(BucketHandle* _Src, BucketHandle* _Dest) =>
        default(EmptyIteratorRange);

    internal static unsafe void NoopRangeDestroyWithTag(BucketHandle* _First, BucketHandle* _Last, BucketAllocator* _Al, EmptyIteratorRange tag)
    {
    }

    internal static unsafe TreeNode** GetNodePointerArg(TreeNode** _Arg) =>
        _Arg;

    internal static unsafe void AssignNodeArrayPointer(ListNodeAllocator* _Al, TreeNode** _Ptr, TreeNode** _Val)
    {
        bool ok = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *_Val;
            }

            ok = true;
        }
        finally
        {
            if (!ok)
            {
                delete(_Ptr, _Ptr);
            }
        }
    }

    /// <summary>
    /// Element version of CopyBaRange: the copy goes through UninitializedCopyElements and its
    /// result is returned.
    /// </summary>
    internal static unsafe BucketHandle* CopyElementRange(BucketHandle* _First, BucketHandle* _Last, BucketHandle* _Dest, BucketAllocator* _Al)
    {
        EmptyIteratorRange tag = default(EmptyIteratorRange);
        return UninitializedCopyElements(_First, _Last, _Dest, _Al, 0, tag);
    }

    internal static unsafe BucketHandle* GetSourceElement(BucketHandle* _Src) =>
        _Src;

    internal static unsafe SetNode2** GetTreeNodePointerArg(SetNode2** _Arg) =>
        _Arg;

    /// <summary>
    /// Same guarded store as AssignCharPointer, for map node pointers.
    /// </summary>
    internal static unsafe void AssignMapNodePointer(MapNodeAllocator* _Al, SetNode2** _Ptr, SetNode2** _Val)
    {
        bool ok = false;
        try
        {
            if (_Ptr != null)
            {
                *_Ptr = *_Val;
            }

            ok = true;
        }
        finally
        {
            if (!ok)
            {
                delete(_Ptr, _Ptr);
            }
        }
    }

    internal static unsafe BucketHandle* GetNullElement(BucketHandle* element) =>
        null;

    internal static unsafe MapAllocator* GetAllocatorCopyForMap(MapAllocator* _Val, MapNodeAllocator* source) =>
        _Val;

    /// <summary>
    /// Reuses the bucket handle's bytes as a hash handle. InsertNode adds it to the table's node
    /// list, and AttachNode then links the new node into the bucket structure, so the two steps
    /// have to run in this order.
    /// </summary>
    internal static unsafe void InsertListEntry(HashTable* _Arg, BucketHandle _Plist)
    {
        HashHandle handle = *(HashHandle*)&_Plist;
        SetNode2* node = InsertNode((MapHandle*)_Arg, handle);
        AttachNode((BucketHandleBase*)_Arg, node);
    }

    /// <summary>
    /// Grows the table only when size divided by bucket count is above the maximum load factor.
    /// Below 512 buckets the count is multiplied by 8; below 0x1fffffff it is doubled; otherwise it
    /// stays the same. The buckets are then rebuilt and every entry rehashed. For example, 8
    /// buckets, a maximum of 1.0 and 9 entries give a load of 1.125, so the table grows to 64
    /// buckets.
    /// </summary>
    internal static unsafe void GrowHashTableIfNeeded(HashTable* _Arg)
    {
        uint diffType;
        float num;
        diffType = (uint)(*(int*)((nint)_Arg + 24));
        num = *(float*)((nint)_Arg + 28);
        if (num < (float)(uint)(*(int*)((nint)_Arg + 4)) / (float)diffType)
        {
            uint num2 = diffType;
            if (num2 < 0x200)
            {
                num2 <<= 3;
            }
            else if (num2 < 0x1fff_ffff)
            {
                num2 <<= 1;
            }

            // InitBuckets has to come before Rehash, because Rehash redistributes the entries into
            // whatever bucket array is in place at that point.
            InitBuckets(_Arg, num2);
            Rehash(_Arg);
        }
    }

    /// <summary>
    /// Positions are compared by their first 4-byte field only.
    /// </summary>
    internal static unsafe bool IsIteratorNotEqual(HashHandle* _Left, HashHandle* _Right) =>
        *(int*)_Left != *(int*)_Right;

    /// <summary>
    /// Byte span of one slot: 0x1000 when the flag is clear and 0x100 when it is set, matching the
    /// byte-offset masks in GetPageByteOffset.
    /// </summary>
    internal static unsafe int GetPageSizeSmall(PageMap* _Al) =>
        (*(byte*)((nint)_Al + 20) == 0) ? 0x1000 : 0x100;

    /// <summary>
    /// Number of slots in a page: 0x100 when the flag is clear and 0x1000 when it is set.
    /// Multiplied by GetPageSizeSmall, this always gives 0x100000, the range covered by one page
    /// index.
    /// </summary>
    internal static unsafe uint GetPageSizeLarge(PageMap* _Al) =>
        (uint)((*(byte*)((nint)_Al + 20) == 0) ? 0x100 : 0x1000);

    internal static unsafe BucketHandle* ResetElementValue(BucketHandle* _Newoff)
    {
        *(int*)_Newoff = 0;
        return _Newoff;
    }

    /// <summary>
    /// Four zeroed fields and -1 in the fifth at offset 16 give the record's empty state.
    /// </summary>
    internal static unsafe PageMap.GroupRecord* ResetGroupRecord(PageMap.GroupRecord* record)
    {
        *(int*)record = 0;
        *(int*)((nint)record + 4) = 0;
        *(int*)((nint)record + 8) = 0;
        *(int*)((nint)record + 12) = 0;
        *(int*)((nint)record + 16) = -1;
        return record;
    }

    internal static unsafe uint GetBucketCount(HashTable* _Al) =>
        (uint)(*(int*)((nint)_Al + 24));

    /// <summary>
    /// Size over bucket count as a float; this is the ratio that GrowHashTableIfNeeded tests
    /// against GetMaxLoadFactor.
    /// </summary>
    internal static unsafe float ComputeLoadFactor(HashTable* _Al) =>
        (float)(uint)(*(int*)((nint)_Al + 4)) / (float)(uint)(*(int*)((nint)_Al + 24));

    internal static unsafe float GetMaxLoadFactor(HashTable* _Al) =>
        *(float*)((nint)_Al + 28);

    internal static unsafe SetIterator* ResetPointerWrapper(SetIterator* _Val)
    {
        *(int*)_Val = 0;
        return _Val;
    }

    internal static unsafe SetNode2* GetPointerWrapperValue(SetIterator* _Val) =>
        *(SetNode2**)_Val;

    internal static unsafe Element* GetOsValue(ElementIterator* _Val) =>
        *(Element**)_Val;

    /// <summary>
    /// Starts a bit position at the source's first word, with a bit offset of 0.
    /// </summary>
    internal static unsafe BitPosition* InitSkFromSi(BitVectorSource* _Arg, BitPosition* position)
    {
        *(int*)position = *(int*)_Arg;
        *(int*)((nint)position + 4) = 0;
        return position;
    }

    internal static unsafe void ClearSetNodes(BitVectorBase* _Arg) =>
        TidyBitVector((BitVector*)_Arg);

    internal static unsafe WordAllocator* GetGpsPointer(WordAllocator* _Al) =>
        _Al;

    internal static unsafe uint* GetBitwordPointer(BitReference* _Arg) =>
        *(uint**)_Arg;

    /// <summary>
    /// Single-bit mask for the bit offset stored at offset 4; for example, offset 5 gives 0x20.
    /// </summary>
    internal static unsafe uint GetBitMask(BitReference* _Arg) =>
        1u << *(int*)((nint)_Arg + 4);

    /// <summary>
    /// Adds the offset to the current bit index. Each full group of 32 bits moves the word pointer
    /// forward by 4 bytes, and the remainder becomes the new bit index. For example, bit 30 plus 5
    /// gives 35, so the pointer moves one word and the bit index becomes 3.
    /// </summary>
    internal static unsafe void AdvanceBitIterator(BitCursor* _Arg, uint _Off)
    {
        uint num2 = _Off + (uint)(*(int*)((nint)_Arg + 4));
        *(int*)_Arg = *(int*)_Arg + (int)(num2 >> 5 << 2);
        *(int*)((nint)_Arg + 4) = (int)(num2 & 31);
    }

    /// <summary>
    /// Copies both the word pointer and the bit offset into reference.
    /// </summary>
    internal static unsafe BitReference* CopyBitIterator(BitPosition* _Right, BitReference* reference)
    {
        *(int*)reference = *(int*)_Right;
        *(int*)((nint)reference + 4) = *(int*)((nint)_Right + 4);
        return reference;
    }

    internal static unsafe uint GetHashSize(HashTable* _Al) =>
        (uint)(*(int*)((nint)_Al + 4));

    internal static unsafe uint MaxBitCount(BitVectorSource* source) =>
        uint.MaxValue;

    internal static unsafe void NoopSetClear(BitVectorBase* bits)
    {
    }

    internal static unsafe void NoopSetClearAlt(BitVectorBase* bits)
    {
    }

    /// <summary>
    /// Rounds up to whole 32-bit words: 33 bits need 2 words, 32 need 1, and 0 need none.
    /// </summary>
    internal static uint ComputeBitwordCount(uint _Count) =>
        (_Count + 31u) >> 5;

    /// <summary>
    /// The three pointer fields are zeroed before ConstructBitWords runs, so it starts from an
    /// empty vector with no storage.
    /// </summary>
    internal static unsafe BitVector* InitBitSet(BitVector* _Al, uint _Count, uint* _Val, WordAllocator* allocator)
    {
        *(int*)_Al = 0;
        *(int*)((nint)_Al + 4) = 0;
        *(int*)((nint)_Al + 8) = 0;
        ConstructBitWords(_Al, _Count, _Val);
        return _Al;
    }

    internal static unsafe void DestroyBitSet(BitVector* _Al)
    {
        TidyBitVector(_Al);
    }

    /// <summary>
    /// Copies the first field of the bit vector, its start position, into the iterator.
    /// </summary>
    internal static unsafe BitWordIterator* CopyBitSetHeader(BitVector* _Al, BitWordIterator* _Arg)
    {
        *(int*)_Arg = *(int*)_Al;
        return _Arg;
    }

    /// <summary>
    /// Copies the field at offset 4 of the bit vector into the iterator.
    /// </summary>
    internal static unsafe BitWordIterator* CopyBitSetSize(BitVector* _Al, BitWordIterator* _Arg)
    {
        *(int*)_Arg = *(int*)((nint)_Al + 4);
        return _Arg;
    }
}
