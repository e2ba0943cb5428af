internal unsafe partial class Module1
{
    internal static unsafe VectorItem* AllocateItems(std.ItemAllocator* d, uint count)
    {
        void* items = null;

        if (count != 0u)
        {
            if (count <= 268435455u)
                items = @new(count * 16u);

            if (items == null)
            {
                ThrowBadAlloc();
                return null;
            }
        }

        return (VectorItem*)items;
    }

    /// <summary>
    /// This is the same limit that AllocateItems checks before multiplying by 16.
    /// </summary>
    internal static unsafe uint MaxSize(std.ItemAllocator* d)
    {
        return 268435455u;
    }

    internal static unsafe VectorItem* AllocateItems(std.NodeAllocator* d, uint count)
    {
        void* items = null;

        if (count != 0u)
        {
            if (count <= 268435455u)
                items = @new(count * 16u);

            if (items == null)
            {
                ThrowBadAlloc();
                return null;
            }
        }

        return (VectorItem*)items;
    }

    internal static unsafe uint AllocatorMaxSize(std.NodeAllocator* _Al)
    {
        return 268435455u;
    }

    internal static unsafe uint MaxSize(std.NodeAllocator* d)
    {
        return 268435455u;
    }

    /// <summary>
    /// Move, Forward and Unchecked all return their argument unchanged.
    /// </summary>
    internal static unsafe VectorItem* Move(VectorItem* _Val)
    {
        {
            return _Val;
        }
    }

    internal static unsafe VectorItem* Forward(VectorItem* _Arg)
    {
        {
            return _Arg;
        }
    }

    /// <summary>
    /// Item destruction does nothing here; every DestroyRange, DestroyItem and DestroyElement
    /// overload has an empty body.
    /// </summary>
    internal static unsafe void DestroyRange(VectorItem* _First, VectorItem* _Last, std.ItemAllocator* _Al)
    {
        {
        }
    }

    internal static unsafe VectorItem* AllocateItems(uint count, VectorItem* hint)
    {
        void* items = null;

        if (count != 0u)
        {
            if (count <= 268435455u)
                items = @new(count * 16u);

            if (items == null)
            {
                ThrowBadAlloc();
                return null;
            }
        }

        return (VectorItem*)items;
    }

    /// <summary>
    /// Returns a default IteratorTag, the same kind of tag the copy helpers pass on.
    /// </summary>
    internal static unsafe IteratorTag PointerCategory(VectorItem* first, VectorItem* last)
    {
        IteratorTag tag = default(IteratorTag);
        return tag;
    }

    internal static unsafe void DestroyRange(VectorItem* _First, VectorItem* _Last, std.ItemAllocator* _Al, IteratorTag tag)
    {
    }

    /// <summary>
    /// Makes the same UninitializedCopyImpl call as UninitializedCopy, with identical arguments.
    /// </summary>
    internal static unsafe VectorItem* UninitializedMove(VectorItem* _First, VectorItem* _Last, VectorItem* _Dest, std.ItemAllocator* _Al)
    {
        {
            IteratorTag tag = default(IteratorTag);

            return UninitializedCopyImpl(_First, _Last, _Dest, _Al, 0, tag);
        }
    }

    internal static unsafe void DestroyItem(std.ItemAllocator* __formal, VectorItem* _Ptr)
    {
        {
        }
    }

    internal static unsafe VectorItem* Unchecked(VectorItem* _Src)
    {
        {
            return _Src;
        }
    }

    internal static unsafe VectorItem* UninitializedCopy(VectorItem* _First, VectorItem* _Last, VectorItem* _Dest, std.ItemAllocator* _Al)
    {
        {
            IteratorTag tag = default(IteratorTag);

            return UninitializedCopyImpl(_First, _Last, _Dest, _Al, 0, tag);
        }
    }

    /// <summary>
    /// Writes the pointer as a 32-bit int into the storage at _Dest and returns _Dest.
    /// </summary>
    internal static unsafe VectorItem** StorePointer(VectorItem** _Dest, VectorItem* _Src)
    {
        {
            *((int*)_Dest) = (int)_Src;

            return _Dest;
        }
    }

    internal static unsafe void DestroyItem(std.NodeAllocator* _Al, VectorItem* _Ptr)
    {
        {
        }
    }

    /// <summary>
    /// Ignores its argument and always returns null.
    /// </summary>
    internal static unsafe VectorItem* GetNullItem(VectorItem* item)
    {
        {
            return (null);
        }
    }

    internal static unsafe void DestroyElement(std.NodeAllocator* __formal, VectorItem* _Ptr)
    {
        {
        }
    }
}
