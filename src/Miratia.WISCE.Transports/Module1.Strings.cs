/*
 * Low-level helpers that work on unmanaged structures through fixed byte offsets. They cover
 * closing a communication socket under a lock and logging socket errors, narrow and wide string
 * primitives, stream-buffer put-back, underflow and cleanup, iterator and allocator helpers, SPI
 * transport methods that return fixed answers, HDA controller helpers including verb address
 * packing, and a growable vector of 16-byte codec records. The string routines share one layout: a
 * 16-byte area at offset 0 that holds either the characters themselves or a pointer to them, the
 * length at offset 16 and the capacity at offset 20. Every string constructor zeroes length and
 * capacity before calling bqd, so the helpers that follow always start from an empty string.
 */
using System.Runtime.InteropServices;
using Miratia.WISCE.Common;

internal partial class Module1
{
	/// <summary>
	/// Closes the interface's socket while holding the interface's lock. If the close fails, it
	/// logs the failure, returns Error and keeps the handle. If it succeeds, it marks the handle as
	/// closed, so a second call does nothing and returns Success.
	/// </summary>
	internal unsafe static ResultCode CloseSocket(CommunicationInterface* d)
	{
		ResultCode result = ResultCode.Success;
		// The critical section is embedded in the interface at byte offset 156, and it serialises
		// access to the socket handle at offset 20.
		CriticalSection* ptr = (CriticalSection*)((byte*)d + 156);
		EnterCriticalSection(ptr);
		uint num = *(uint*)((byte*)d + 20);
		// A handle of uint.MaxValue means no socket is open; the success branch writes -1, which
		// is that same bit pattern.
		if (uint.MaxValue != num)
		{
			if (closesocket(num) != 0)
			{
				Miratia.WISCE.Logging.Log("Could not close socket\n");
				result = ResultCode.Error;
			}
			else
			{
				*(int*)((byte*)d + 20) = -1;
			}
		}
		LeaveCriticalSection(ptr);
		return result;
	}

	/// <summary>
	/// Chooses a log message from the Winsock error code by subtracting 10048. For example, 10054
	/// gives case 6, the hard/abortive close message, and 10061 gives case 13, the connection
	/// refused message. Any code outside the six listed cases falls through to the generic message
	/// at the end.
	/// </summary>
	internal unsafe static void LogSocketError(CommunicationInterface* d, char* functionName, char* failedCall, int wsaError)
	{
		switch (wsaError - 10048)
		{
		case 0:
			Miratia.WISCE.Logging.Log(string.Format("{0:s}: connection failure on {1:s}, connection in use ({2:d}).\n", new string(functionName), new string(failedCall), wsaError));
			return;
		case 4:
			Miratia.WISCE.Logging.Log(string.Format("{0:s}: keepalive failure on {1:s}, connection timeout ({2:d}).\n", new string(functionName), new string(failedCall), wsaError));
			return;
		case 6:
			Miratia.WISCE.Logging.Log(string.Format("{0:s}: connection failure on {1:s}, hard/abortive close ({2:d}).\n", new string(functionName), new string(failedCall), wsaError));
			return;
		case 9:
			Miratia.WISCE.Logging.Log(string.Format("{0:s}: connection failure on {1:s}, connection closed ({2:d}).\n", new string(functionName), new string(failedCall), wsaError));
			return;
		case 12:
			Miratia.WISCE.Logging.Log(string.Format("{0:s}: connection failure on {1:s}, connection timeout ({2:d}).\n", new string(functionName), new string(failedCall), wsaError));
			return;
		case 13:
			Miratia.WISCE.Logging.Log(string.Format("{0:s}: connection failure on {1:s}, connection refused (no server) ({2:d}).\n", new string(functionName), new string(failedCall), wsaError));
			return;
		}
		// This generic form is used for every code not matched above, including codes below 10048,
		// which give a negative switch value.
		Miratia.WISCE.Logging.Log(string.Format("{0:s}: {1:s} failure, {2:d}.\n", new string(functionName), new string(failedCall), wsaError));
	}

	/// <summary>
	/// Forwards to dpb and returns its result unchanged as a one-byte boolean.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool OpenConnection(CommunicationInterface* d, CommunicationParameters parameters)
	{
		return dpb(d, parameters);
	}

	/// <summary>
	/// Builds an empty narrow string in place. Length and capacity are zeroed first, so the bqd
	/// call that follows sees a consistent empty state.
	/// </summary>
	internal unsafe static std.NarrowString* StringConstruct(std.NarrowString* d)
	{
		*(int*)((byte*)d + 16) = 0;
		*(int*)((byte*)d + 20) = 0;
		bqd(d, false, 0u);
		return d;
	}

	/// <summary>
	/// Builds an empty string, then takes over the contents of _Right through StringTakeContents,
	/// which leaves _Right reset by bqd.
	/// </summary>
	internal unsafe static std.NarrowString* StringMoveConstruct(std.NarrowString* d, std.NarrowString* _Right)
	{
		*(int*)((byte*)d + 16) = 0;
		*(int*)((byte*)d + 20) = 0;
		bqd(d, false, 0u);
		StringTakeContents(d, _Right);
		return d;
	}

	internal unsafe static std.NarrowString* StringAssign(std.NarrowString* d, std.NarrowString* _Right)
	{
		// Assigning a string to itself is skipped; otherwise StringTakeContents would reset
		// _Right, which is d, after copying from it.
		if (d != _Right)
		{
			bqd(d, true, 0u);
			StringTakeContents(d, _Right);
		}
		return d;
	}

	/// <summary>
	/// Measures the zero-terminated input, then passes the pointer and the byte count to bqb. For
	/// "abc" the loop stops on the terminator with ptr three bytes past _Ptr, so num is 3.
	/// </summary>
	internal unsafe static std.NarrowString* StringAssign(std.NarrowString* d, sbyte* _Ptr)
	{
		uint num;
		// An empty input skips the scan and passes a length of 0.
		if (*_Ptr == 0)
		{
			num = 0u;
		}
		else
		{
			sbyte* ptr = _Ptr;
			do
			{
				ptr++;
			}
			while (*ptr != 0);
			num = (uint)(ptr - _Ptr);
		}
		return bqb(d, _Ptr, num);
	}

	/// <summary>
	/// This overload and StringAppend(NarrowString*) make the same dpz call, so += and append
	/// behave identically for string arguments.
	/// </summary>
	internal unsafe static std.NarrowString* StringAddAssign(std.NarrowString* d, std.NarrowString* _Right)
	{
		return dpz(d, _Right, 0u, uint.MaxValue);
	}

	/// <summary>
	/// Measures the terminated input the same way as StringAssign, then appends exactly that many
	/// bytes through dpz. StringAppend(sbyte*) below does the same.
	/// </summary>
	internal unsafe static std.NarrowString* StringAddAssign(std.NarrowString* d, sbyte* _Ptr)
	{
		uint num;
		if (*_Ptr == 0)
		{
			num = 0u;
		}
		else
		{
			sbyte* ptr = _Ptr;
			do
			{
				ptr++;
			}
			while (*ptr != 0);
			num = (uint)(ptr - _Ptr);
		}
		return dpz(d, _Ptr, num);
	}

	internal unsafe static std.NarrowString* StringAppend(std.NarrowString* d, std.NarrowString* _Right)
	{
		return dpz(d, _Right, 0u, uint.MaxValue);
	}

	internal unsafe static std.NarrowString* StringAppend(std.NarrowString* d, sbyte* _Ptr)
	{
		uint num;
		if (*_Ptr == 0)
		{
			num = 0u;
		}
		else
		{
			sbyte* ptr = _Ptr;
			do
			{
				ptr++;
			}
			while (*ptr != 0);
			num = (uint)(ptr - _Ptr);
		}
		return dpz(d, _Ptr, num);
	}

	/// <summary>
	/// A capacity of 16 or more means offset 0 holds a pointer to the characters; a smaller
	/// capacity means the characters are stored inline starting at offset 0.
	/// </summary>
	internal unsafe static std.StringIterator* StringBegin(std.NarrowString* d, std.StringIterator* e)
	{
		*(sbyte**)e = (16u <= *(uint*)((byte*)d + 20)) ? *(sbyte**)d : (sbyte*)d;
		return e;
	}

	/// <summary>
	/// Returns one past the last character: the data start, chosen as in StringBegin, plus the
	/// length at offset 16. For an empty string this equals StringBegin.
	/// </summary>
	internal unsafe static std.StringIterator* StringEnd(std.NarrowString* d, std.StringIterator* e)
	{
		sbyte* ptr = (16u <= *(uint*)((byte*)d + 20)) ? *(sbyte**)d : (sbyte*)d;
		*(sbyte**)e = ptr + *(int*)((byte*)d + 16);
		return e;
	}

	/// <summary>
	/// The length excludes the terminating zero; StringTakeContents copies length + 1 bytes to
	/// include it.
	/// </summary>
	internal unsafe static uint StringSize(std.NarrowString* d)
	{
		return *(uint*)((byte*)d + 16);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringEmpty(std.NarrowString* d)
	{
		return *(int*)((byte*)d + 16) == 0;
	}

	/// <summary>
	/// StringFind, StringReverseFind and StringFindFirstOf each measure the terminated pattern and
	/// pass (pattern, offset, length) to dqj, dqk or dql respectively.
	/// </summary>
	internal unsafe static uint StringFind(std.NarrowString* d, sbyte* _Ptr, uint _Off)
	{
		uint num;
		if (*_Ptr == 0)
		{
			num = 0u;
		}
		else
		{
			sbyte* ptr = _Ptr;
			do
			{
				ptr++;
			}
			while (*ptr != 0);
			num = (uint)(ptr - _Ptr);
		}
		return dqj(d, _Ptr, _Off, num);
	}

	internal unsafe static uint StringReverseFind(std.NarrowString* d, sbyte* _Ptr, uint _Off)
	{
		uint num;
		if (*_Ptr == 0)
		{
			num = 0u;
		}
		else
		{
			sbyte* ptr = _Ptr;
			do
			{
				ptr++;
			}
			while (*ptr != 0);
			num = (uint)(ptr - _Ptr);
		}
		return dqk(d, _Ptr, _Off, num);
	}

	internal unsafe static uint StringFindFirstOf(std.NarrowString* d, sbyte* _Ptr, uint _Off)
	{
		uint num;
		if (*_Ptr == 0)
		{
			num = 0u;
		}
		else
		{
			sbyte* ptr = _Ptr;
			do
			{
				ptr++;
			}
			while (*ptr != 0);
			num = (uint)(ptr - _Ptr);
		}
		return dql(d, _Ptr, _Off, num);
	}

	/// <summary>
	/// The wide counterpart of the narrow length scan: it counts UTF-16 code units before the
	/// terminating zero and passes that count to cdk. WideStringAssign below is identical.
	/// </summary>
	internal unsafe static std.WideString* WideStringAssignOperator(std.WideString* d, char* _Ptr)
	{
		uint num;
		if (*_Ptr == 0)
		{
			num = 0u;
		}
		else
		{
			char* ptr = _Ptr;
			do
			{
				ptr++;
			}
			while (*ptr != 0);
			num = (uint)(ptr - _Ptr);
		}
		return cdk(d, _Ptr, num);
	}

	/// <summary>
	/// Measures the terminated needle and delegates to the four-argument WideStringFind.
	/// </summary>
	internal unsafe static uint WideStringFind(std.WideString* d, char* _Ptr, uint _Off)
	{
		uint num;
		if (*_Ptr == 0)
		{
			num = 0u;
		}
		else
		{
			char* ptr = _Ptr;
			do
			{
				ptr++;
			}
			while (*ptr != 0);
			num = (uint)(ptr - _Ptr);
		}
		return WideStringFind(d, _Ptr, _Off, num);
	}

	/// <summary>
	/// CharBuffer holds a single pointer. Construct fills it from ezj, Get reads it, Release hands
	/// it to the caller and nulls the field, and Destroy passes it to delete.
	/// </summary>
	internal unsafe static CharBuffer* CharBufferConstruct(CharBuffer* d, uint _size)
	{
		*(void**)d = ezj(_size);
		return d;
	}

	internal unsafe static void CharBufferDestroy(CharBuffer* d)
	{
		delete(*(void**)d);
	}

	internal unsafe static sbyte* CharBufferGet(CharBuffer* d)
	{
		return *(sbyte**)d;
	}

	/// <summary>
	/// Nulling the field transfers ownership, so the caller now owns the returned pointer.
	/// </summary>
	internal unsafe static sbyte* CharBufferRelease(CharBuffer* d)
	{
		sbyte* result = *(sbyte**)d;
		*(sbyte**)d = null;
		return result;
	}

	internal unsafe static sbyte* ConstIteratorGet(std.ConstStringIterator* d)
	{
		return *(sbyte**)d;
	}

	/// <summary>
	/// Steps the read position back one byte and optionally stores _Meta there. It returns -1 when
	/// there is nothing to back up over, or when state bit 2 is set and _Meta differs from the byte
	/// already there. Otherwise it returns _Meta, or 0 when _Meta is -1, so a successful put-back
	/// never looks like end of file.
	/// </summary>
	internal unsafe static int StringBufferPutBack(std.StringBuffer* d, int _Meta)
	{
		// Put-back requires the pointer returned by ezx to be non-null and strictly past the one
		// returned by ezw; otherwise there is no earlier byte to return to.
		if (ezx((std.StreamBuffer*)d) != null && ezx((std.StreamBuffer*)d) > ezw((std.StreamBuffer*)d))
		{
			if (-1 != _Meta)
			{
				// This is the byte just before the current read position, which a put-back would
				// overwrite.
				sbyte* ptr = ezx((std.StreamBuffer*)d) - 1;
				// State bit 2 is set by StringBufferModeToState when the open mode lacks bit 2. In
				// that state the existing byte must not change, so only a put-back of the same
				// byte is allowed.
				if ((sbyte)_Meta != *ptr && (*(int*)((byte*)d + 60) & 2) != 0)
				{
					return -1;
				}
			}
			// The position moves back first, so the write below lands on the byte that was just
			// backed over.
			fab((std.StreamBuffer*)d, -1);
			if (-1 != _Meta)
			{
				*ezx((std.StreamBuffer*)d) = (sbyte)_Meta;
			}
			return (_Meta != -1) ? _Meta : 0;
		}
		return -1;
	}

	/// <summary>
	/// Returns the next readable byte without consuming it, or -1 when none can be made available.
	/// </summary>
	internal unsafe static int StringBufferUnderflow(std.StringBuffer* d)
	{
		if (ezx((std.StreamBuffer*)d) == null)
		{
			return -1;
		}
		if (ezx((std.StreamBuffer*)d) < faa((std.StreamBuffer*)d))
		{
			// The byte is cast to byte first, so a value such as 0xFF is returned as 255 and
			// cannot be confused with -1.
			return (byte)*ezx((std.StreamBuffer*)d);
		}
		sbyte** seekHigh = (sbyte**)((byte*)d + 56);
		// The read area can be extended only when state bit 4 is clear (the mode had bit 1). It
		// also needs a non-null ezz that reaches past the read position, or a recorded high mark
		// at offset 56 that does.
		if ((*(int*)((byte*)d + 60) & 4) == 0 && ezz((std.StreamBuffer*)d) != null && (ezz((std.StreamBuffer*)d) > ezx((std.StreamBuffer*)d) || *seekHigh > ezx((std.StreamBuffer*)d)))
		{
			// The high mark at offset 56 only ever moves forward, to the furthest ezz seen, so
			// bytes written earlier stay readable.
			if (*seekHigh < ezz((std.StreamBuffer*)d))
			{
				*seekHigh = ezz((std.StreamBuffer*)d);
			}
			// Resets the read area to run from ezw to the high mark, keeping the current position,
			// and then returns the byte there.
			fac((std.StreamBuffer*)d, ezw((std.StreamBuffer*)d), ezx((std.StreamBuffer*)d), *seekHigh);
			return (byte)*ezx((std.StreamBuffer*)d);
		}
		return -1;
	}

	internal unsafe static std.NarrowString* StringConstruct(std.NarrowString* d, std.NarrowString* _Right, uint _Roff, uint _Count, StringAllocator* _Al)
	{
		*(int*)((byte*)d + 16) = 0;
		*(int*)((byte*)d + 20) = 0;
		bqd(d, false, 0u);
		bqb(d, _Right, _Roff, _Count);
		return d;
	}

	/// <summary>
	/// Moves _Right's contents into d, then resets _Right through bqd. An inline string is copied
	/// byte by byte; a string stored elsewhere has its pointer moved and _Right's pointer nulled,
	/// so only d refers to the buffer.
	/// </summary>
	internal unsafe static void StringTakeContents(std.NarrowString* d, std.NarrowString* _Right)
	{
		// Below capacity 16 the characters live inside _Right, so they must be copied, because a
		// pointer to them would become invalid once _Right changes.
		if (*(uint*)((byte*)_Right + 20) < 16u)
		{
			// Length + 1 includes the terminating zero; for "hi" this copies 3 bytes.
			uint num = *(uint*)((byte*)_Right + 16) + 1;
			if (num != 0)
			{
				ezi((void*)d, (void*)_Right, num);
			}
		}
		else
		{
			try
			{
				if (d != null)
				{
					*(sbyte**)d = *(sbyte**)_Right;
				}
			}
			catch
			{
				delete((void*)d, (void*)d);
				throw;
			}
			*(sbyte**)_Right = null;
		}
		*(int*)((byte*)d + 16) = *(int*)((byte*)_Right + 16);
		*(int*)((byte*)d + 20) = *(int*)((byte*)_Right + 20);
		bqd(_Right, false, 0u);
	}

	internal unsafe static StringAllocator* StringGetAllocator(std.NarrowString* d, StringAllocator* e)
	{
		return e;
	}

	internal unsafe static void VectorBaseConstruct(std.VectorBase* d, std.ElementAllocator* A_0)
	{
	}

	internal unsafe static std.WideString* WideStringAssign(std.WideString* d, char* _Ptr)
	{
		uint num;
		if (*_Ptr == 0)
		{
			num = 0u;
		}
		else
		{
			char* ptr = _Ptr;
			do
			{
				ptr++;
			}
			while (*ptr != 0);
			num = (uint)(ptr - _Ptr);
		}
		return cdk(d, _Ptr, num);
	}

	/// <summary>
	/// Searches for _Count code units from _Ptr, starting at code unit _Off. It returns the match
	/// index, or uint.MaxValue when there is no match. An empty needle matches at _Off whenever
	/// _Off is no more than the length, even at the very end.
	/// </summary>
	internal unsafe static uint WideStringFind(std.WideString* d, char* _Ptr, uint _Off, uint _Count)
	{
		uint size = *(uint*)((byte*)d + 16);
		if (_Count == 0 && _Off <= size)
		{
			return _Off;
		}
		if (_Off < size)
		{
			uint num = size - _Off;
			if (_Count <= num)
			{
				// num becomes the number of start positions that leave room for a full match. For
				// length 10, _Off 2 and _Count 3, there are 10 - 2 = 8 remaining units and 8 - 3 +
				// 1 = 6 starts, indices 2 to 7.
				num = 1 - _Count + num;
				// The wide buffer is stored inline only below capacity 8, because 8 UTF-16 units
				// fill the same 16-byte area as the narrow string.
				char* data = (8u <= *(uint*)((byte*)d + 20)) ? *(char**)d : (char*)d;
				char* ptr = data + _Off;
				while (num != 0)
				{
					uint num2 = num;
					char* ptr2 = ptr;
					char first = *_Ptr;
					// A fast scan for the needle's first code unit; if none of the remaining start
					// positions holds it, the search ends at once.
					while (*ptr2 != first)
					{
						ptr2++;
						if (--num2 == 0)
						{
							return uint.MaxValue;
						}
					}
					// Once the first unit matches, bxd compares the full _Count units. The index
					// returned is measured from the start of the data, not from _Off.
					if (bxd(ptr2, _Ptr, _Count) == 0)
					{
						char* ptr3 = (8u <= *(uint*)((byte*)d + 20)) ? *(char**)d : (char*)d;
						return (uint)(ptr2 - ptr3);
					}
					// Removes the start positions skipped and the one that just failed, then
					// resumes one unit after the failed candidate.
					num = num - 1 - (uint)(ptr2 - ptr);
					ptr = ptr2 + 1;
				}
			}
		}
		return uint.MaxValue;
	}

	internal unsafe static std.StringIterator* IteratorConstruct(std.StringIterator* d, sbyte* _Parg, ContainerBase* _Pstring)
	{
		*(sbyte**)d = _Parg;
		return d;
	}

	internal unsafe static std.ConstStringIterator* ConstIteratorDecrement(std.ConstStringIterator* d)
	{
		*(sbyte**)d = *(sbyte**)d - 1;
		return d;
	}

	/// <summary>
	/// Releases the buffer only when state bit 1 marks it as owned, deleting the block returned by
	/// ezw. It then nulls every pointer through fac and faf, zeroes the high mark at offset 56 and
	/// clears bit 1, so a second tidy deletes nothing.
	/// </summary>
	internal unsafe static void StringBufferTidy(std.StringBuffer* d)
	{
		if ((*(int*)((byte*)d + 60) & 1) != 0)
		{
			if (ezz((std.StreamBuffer*)d) != null)
			{
				fad((std.StreamBuffer*)d);
			}
			else
			{
				faa((std.StreamBuffer*)d);
			}
			ezw((std.StreamBuffer*)d);
			delete((void*)ezw((std.StreamBuffer*)d));
		}
		fac((std.StreamBuffer*)d, null, null, null);
		faf((std.StreamBuffer*)d, null, null);
		*(int*)((byte*)d + 56) = 0;
		*(int*)((byte*)d + 60) &= -2;
	}

	/// <summary>
	/// A stream position is three fields: a 64-bit offset at 0, a second 64-bit value at 8 that
	/// starts at 0, and an int at 16 that starts at 0.
	/// </summary>
	internal unsafe static StreamPosition* StreamPositionConstruct(StreamPosition* d, long _Off)
	{
		*(long*)d = _Off;
		*(long*)((byte*)d + 8) = 0L;
		*(int*)((byte*)d + 16) = 0;
		return d;
	}

	/// <summary>
	/// The effective offset is the sum of the two 64-bit fields; for a position built from 100 it
	/// is 100 + 0 = 100.
	/// </summary>
	internal unsafe static long StreamPositionOffset(StreamPosition* d)
	{
		return *(long*)((byte*)d + 8) + *(long*)d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool SentryIsOk(std.OutputStream.sentry* d)
	{
		// The sentry reports success through the byte at offset 4.
		return *((byte*)d + 4) != 0;
	}

	internal unsafe static std.NarrowString* StringConstruct(std.NarrowString* d, sbyte* _Ptr, uint _Count)
	{
		*(int*)((byte*)d + 16) = 0;
		*(int*)((byte*)d + 20) = 0;
		bqd(d, false, 0u);
		bqb(d, _Ptr, _Count);
		return d;
	}

	internal unsafe static std.ConstStringIterator* ConstIteratorConstruct(std.ConstStringIterator* d, sbyte* _Parg, ContainerBase* _Pstring)
	{
		*(sbyte**)d = _Parg;
		return d;
	}

	/// <summary>
	/// Maps open-mode bits to state bits. Mode without bit 1 gives 4, mode without bit 2 gives 2,
	/// mode bit 8 gives 8 and mode bit 4 gives 0x10. For example, mode 1 gives 2, mode 2 gives 4,
	/// mode 3 gives 0 and mode 0 gives 6.
	/// </summary>
	internal unsafe static int StringBufferModeToState(std.StringBuffer* d, int _Mode)
	{
		int num = 0;
		num = ((((uint)_Mode & 1u) == 0) ? 4 : num);
		if ((_Mode & 2) == 0)
		{
			num |= 2;
		}
		if ((_Mode & 8) != 0)
		{
			num |= 8;
		}
		if ((_Mode & 4) != 0)
		{
			num |= 0x10;
		}
		return num;
	}

	/// <summary>
	/// True only for a non-null pointer in the half-open range from the first code unit to one past
	/// the last; a pointer at the end position is outside.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool WideStringInside(std.WideString* d, char* _Ptr)
	{
		if (_Ptr != null)
		{
			uint num = *(uint*)((byte*)d + 20);
			char* ptr = (8u <= num) ? *(char**)d : (char*)d;
			if (_Ptr >= ptr)
			{
				ptr = (8u <= num) ? *(char**)d : (char*)d;
				if (ptr + *(int*)((byte*)d + 16) > _Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Iterators are bare pointers, so their difference is the number of bytes between them,
	/// negative when d is before _Right.
	/// </summary>
	internal unsafe static int ConstIteratorDifference(std.ConstStringIterator* d, std.ConstStringIterator* _Right)
	{
		return (int)(*(sbyte**)d - *(sbyte**)_Right);
	}

	internal unsafe static void ConstIteratorCheckCompatible(std.ConstStringIterator* d, std.ConstStringIterator* A_0)
	{
	}

	internal unsafe static std.NarrowString* StringMove(std.NarrowString* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Allocators here carry no state, so any two compare equal: AllocatorEqual and
	/// StringAllocatorEqual always return true, and this method always returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AllocatorNotEqual(std.ElementAllocator* _Left, std.ElementAllocator* _Right)
	{
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ConstIteratorNotEqual(std.ConstStringIterator* d, std.ConstStringIterator* _Right)
	{
		return *(sbyte**)d != *(sbyte**)_Right;
	}

	internal unsafe static sbyte* IteratorDereference(std.StringIterator* d)
	{
		return *(sbyte**)d;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool ConstIteratorEqual(std.ConstStringIterator* d, std.ConstStringIterator* _Right)
	{
		return *(sbyte**)d == *(sbyte**)_Right;
	}

	internal unsafe static std.NarrowString* StringForward(std.NarrowString* _Arg)
	{
		return _Arg;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AllocatorEqual(std.ElementAllocator* _Left, std.ElementAllocator* _Right)
	{
		return true;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool StringAllocatorEqual(StringAllocator* A_0, StringAllocator* A_1)
	{
		return true;
	}

	internal unsafe static sbyte* IteratorArrow(std.StringIterator* d)
	{
		return *(sbyte**)d;
	}

	internal unsafe static std.StringIterator* IteratorIncrement(std.StringIterator* d)
	{
		*(sbyte**)d = *(sbyte**)d + 1;
		return d;
	}

	internal unsafe static std.ConstStringIterator* ConstIteratorIncrement(std.ConstStringIterator* d)
	{
		*(sbyte**)d = *(sbyte**)d + 1;
		return d;
	}

	internal unsafe static WM_TRANSPORT_TYPE SpiGetTransportType(SPITrans* d)
	{
		return WM_TRANSPORT_TYPE.WM_TRANSPORT_SPI;
	}

	/// <summary>
	/// Open and close only set or clear the flag byte at offset 16. The other SPI methods below
	/// return fixed values without reading it.
	/// </summary>
	internal unsafe static ResultCode SpiOpen(SPITrans* d, CommunicationParameters parameters)
	{
		*((sbyte*)d + 16) = 1;
		return ResultCode.Success;
	}

	internal unsafe static void SpiClose(SPITrans* d, CommunicationParameters parameters)
	{
		*((sbyte*)d + 16) = 0;
	}

	internal unsafe static ushort SpiGetVersion(SPITrans* d)
	{
		return 1;
	}

	internal unsafe static PortType SpiGetPort(SPITrans* d, CommunicationParameters parameters)
	{
		return PortType.Default;
	}

	internal unsafe static ResultCode SpiSetDeviceAddress(SPITrans* d, CommunicationParameters parameters, int address)
	{
		return ResultCode.Success;
	}

	internal unsafe static ResultCode SpiSetControlInterface(SPITrans* d, CommunicationParameters parameters, ControlInterface controlIF)
	{
		return ResultCode.Success;
	}

	/// <summary>
	/// Both overloads report the same value, 31, whatever the parameters.
	/// </summary>
	internal unsafe static ushort SpiGetCapabilities(SPITrans* d)
	{
		return 31;
	}

	internal unsafe static ushort SpiGetCapabilities(SPITrans* d, CommunicationParameters parameters)
	{
		return 31;
	}

	internal unsafe static ResultCode SpiEnumerateDevice(SPITrans* d, CommunicationParameters parameters, DeviceInfo* pPrevDevice, DeviceInfo* pInfo)
	{
		return ResultCode.NoDevice;
	}

	internal unsafe static ResultCode SpiGetDevices(SPITrans* d, CommunicationParameters parameters, std.DeviceVector* pDevices)
	{
		return ResultCode.Success;
	}

	internal unsafe static void SpiGetInfo(SPITrans* d, CommunicationParameters parameters, TransportInfo* pInfo)
	{
	}

	internal unsafe static ResultCode SpiSetPort(SPITrans* d, CommunicationParameters parameters, PortType port)
	{
		return ResultCode.Success;
	}

	internal unsafe static ResultCode SpiReadRegister(SPITrans* d, CommunicationParameters parameters, uint reg, uint* pValue, Protocol protocol, int devAddr)
	{
		return ResultCode.NotSupported;
	}

	internal unsafe static ResultCode SpiWriteRegister(SPITrans* d, CommunicationParameters parameters, uint reg, uint value, uint mask, Protocol protocol, int devAddr)
	{
		return ResultCode.Success;
	}

	internal unsafe static ResultCode SpiWriteBlock(SPITrans* d, CommunicationParameters parameters, uint startAddr, byte* data, uint datalen, Protocol protocol, int devAddr)
	{
		return ResultCode.Success;
	}

	/// <summary>
	/// Fills a 16-byte codec record: e at offset 0, r at 4, s at 8 and aIsHda at 12. That size
	/// matches the stride used by HdaGetCodec and the codec vector.
	/// </summary>
	internal unsafe static IntelHDAController.CodecInfo* CodecInfoConstruct(IntelHDAController.CodecInfo* d, int e, uint r, uint s, [MarshalAs(UnmanagedType.U1)] bool aIsHda)
	{
		*(int*)d = e;
		*(uint*)((byte*)d + 4) = r;
		*(uint*)((byte*)d + 8) = s;
		*(bool*)((byte*)d + 12) = aIsHda;
		return d;
	}

	/// <summary>
	/// Packs a node id, verb and data into one 32-bit word, with the layout chosen by bit 0 of
	/// aEncodedVerbBase. That bit stays in the result in both layouts, because both masks keep bit
	/// 0.
	/// </summary>
	internal unsafe static uint Addr(byte aNodeId, ushort aEncodedVerbBase, ushort aData)
	{
		int num;
		// Odd layout: verb low 4 bits in bits 0-3, node in bits 4-11, data in bits 16-31. For node
		// 2, verb 3 and data 5, the value 0x5002 shifted left 4 gives 0x50020, and OR with 3 gives
		// 0x50023.
		if ((aEncodedVerbBase & 1) != 0)
		{
			num = ((aData << 12) | aNodeId) << 4;
			uint num2 = (uint)(aEncodedVerbBase & 0xF);
			num |= (int)num2;
		}
		else
		{
			// Even layout: verb low 9 bits in bits 0-8, node in bits 16-23, data in bits 24-31, so
			// only the low 8 bits of aData remain. For node 2, verb 0xF0 and data 0, the result is
			// 0x200F0.
			num = ((aData << 8) | aNodeId) << 16;
			uint num3 = (uint)(aEncodedVerbBase & 0x1FF);
			num |= (int)num3;
		}
		return (uint)num;
	}

	internal unsafe static void HdaClose(IntelHDAController* d, CommunicationParameters parameters)
	{
		duf(d);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool HdaIsAvailable(IntelHDAController* d)
	{
		return true;
	}

	internal unsafe static WM_TRANSPORT_TYPE HdaGetTransportType(IntelHDAController* d)
	{
		return WM_TRANSPORT_TYPE.WM_TRANSPORT_HDA;
	}

	internal unsafe static ushort HdaGetVersion(IntelHDAController* d)
	{
		return 2;
	}

	internal unsafe static ushort HdaGetCapabilities(IntelHDAController* d)
	{
		return 18;
	}

	/// <summary>
	/// Codec records are 16 bytes each in the array whose pointer is at offset 24, so codec e lies
	/// e * 16 bytes in.
	/// </summary>
	internal unsafe static IntelHDAController.CodecInfo* HdaGetCodec(IntelHDAController* d, int e)
	{
		return (IntelHDAController.CodecInfo*)(*(byte**)((byte*)d + 24) + e * 16);
	}

	internal unsafe static ResultCode HdaSetDeviceAddress(IntelHDAController* d, CommunicationParameters parameters, int address)
	{
		return ResultCode.NotSupported;
	}

	internal unsafe static ResultCode HdaSetPort(IntelHDAController* d, CommunicationParameters parameters, PortType port)
	{
		return ResultCode.NotSupported;
	}

	internal unsafe static PortType HdaGetPort(IntelHDAController* d)
	{
		return PortType.None;
	}

	internal unsafe static ResultCode HdaSetControlInterface(IntelHDAController* d, CommunicationParameters parameters, ControlInterface controlIF)
	{
		return ResultCode.NotSupported;
	}

	internal unsafe static ControlInterface HdaGetControlInterface(IntelHDAController* d)
	{
		return ControlInterface.None;
	}

	internal unsafe static ResultCode HdaEnumerateDevice(IntelHDAController* d, CommunicationParameters parameters, DeviceInfo* pPrevDevice, DeviceInfo* pInfo)
	{
		return ResultCode.NotSupported;
	}

	/// <summary>
	/// The vector is three 32-bit pointers: first element at 0, end of used elements at 4 and end
	/// of storage at 8. All zero means empty with no storage.
	/// </summary>
	internal unsafe static std.CodecVector* CodecVectorConstruct(std.CodecVector* d)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4) = 0;
		*(int*)((byte*)d + 8) = 0;
		return d;
	}

	internal unsafe static void CodecVectorDestroy(std.CodecVector* d)
	{
		CodecVectorTidy(d);
	}

	/// <summary>
	/// Byte distances are divided by the 16-byte record size; for first 0x1000 and used end 0x1030
	/// the size is 0x30 &gt;&gt; 4 = 3.
	/// </summary>
	internal unsafe static uint CodecVectorSize(std.CodecVector* d)
	{
		return (uint)((*(int*)((byte*)d + 4) - *(int*)d) >> 4);
	}

	internal unsafe static IntelHDAController.CodecInfo* CodecVectorAt(std.CodecVector* d, uint _Pos)
	{
		return (IntelHDAController.CodecInfo*)(*(byte**)d + _Pos * 16u);
	}

	/// <summary>
	/// Clearing moves the used end back to first but keeps the storage, so the capacity does not
	/// change.
	/// </summary>
	internal unsafe static void CodecVectorClear(std.CodecVector* d)
	{
		eyy((ContainerBase*)d);
		*(int*)((byte*)d + 4) = *(int*)d;
	}

	internal unsafe static void CodecVectorDestroyRange(std.CodecVector* d, IntelHDAController.CodecInfo* _First, IntelHDAController.CodecInfo* _Last)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool CodecVectorInside(std.CodecVector* d, IntelHDAController.CodecInfo* _Ptr)
	{
		int result;
		// True when first <= _Ptr < used end, meaning _Ptr points at an element currently in use.
		if (!(_Ptr >= *(IntelHDAController.CodecInfo**)((byte*)d + 4)) && !(*(IntelHDAController.CodecInfo**)d > _Ptr))
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}

	/// <summary>
	/// Frees the storage only when one exists, then zeroes all three pointers, so a second tidy, or
	/// a destroy after a tidy, does nothing.
	/// </summary>
	internal unsafe static void CodecVectorTidy(std.CodecVector* d)
	{
		if (*(int*)d != 0)
		{
			eyy((ContainerBase*)d);
			delete(*(void**)d);
			*(int*)d = 0;
			*(int*)((byte*)d + 4) = 0;
			*(int*)((byte*)d + 8) = 0;
		}
	}

	internal unsafe static void CodecVectorOrphanRange(std.CodecVector* d, IntelHDAController.CodecInfo* A_0, IntelHDAController.CodecInfo* A_1)
	{
	}

	internal unsafe static std.CodecAllocator* CodecAllocatorConstruct(std.CodecAllocator* d)
	{
		return d;
	}

	internal unsafe static std.CodecVectorValue* CodecVectorValueConstruct(std.CodecVectorValue* d, std.CodecAllocator* A_0)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4) = 0;
		*(int*)((byte*)d + 8) = 0;
		return d;
	}

	internal unsafe static std.CodecAllocatorCopy* CodecVectorValueGetAllocator(std.CodecVectorValue* d, std.CodecAllocatorCopy* e)
	{
		return e;
	}

	internal unsafe static uint CodecVectorUnusedCapacity(std.CodecVector* d)
	{
		return (uint)((*(int*)((byte*)d + 8) - *(int*)((byte*)d + 4)) >> 4);
	}

	internal unsafe static uint CodecVectorMaxSize(std.CodecVector* d)
	{
		// 268435455 is 0xFFFFFFF, the same limit CodecVectorGrowTo checks against.
		return 268435455u;
	}

	/// <summary>
	/// Proposes a new capacity: 1.5 times the current one, or _Count if that is larger. With
	/// capacity 10 a request for 12 gives 15, and a request for 20 gives 20; with capacity 0 the
	/// request itself is returned.
	/// </summary>
	internal unsafe static uint CodecVectorGrowTo(std.CodecVector* d, uint _Count)
	{
		uint num = (uint)((*(int*)((byte*)d + 8) - *(int*)d) >> 4);
		uint num2 = num >> 1;
		// If adding half the capacity would exceed 0xFFFFFFF, the growth proposal becomes 0, so
		// _Count wins the comparison below.
		uint num3 = ((0xFFFFFFF - num2 >= num) ? (num2 + num) : 0u);
		return (num3 < _Count) ? _Count : num3;
	}

	internal unsafe static std.CodecAllocatorCopy* CodecAllocatorCopyConstruct(std.CodecAllocatorCopy* d)
	{
		return d;
	}

	internal unsafe static void CodecAllocatorDeallocate(std.CodecAllocatorCopy* d, IntelHDAController.CodecInfo* _Ptr, uint _Count)
	{
		delete((void*)_Ptr);
	}

	internal unsafe static std.CodecVectorStorage* CodecVectorStorageConstruct(std.CodecVectorStorage* d)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4) = 0;
		*(int*)((byte*)d + 8) = 0;
		return d;
	}

	internal unsafe static uint CodecVectorCapacity(std.CodecVector* d)
	{
		return (uint)((*(int*)((byte*)d + 8) - *(int*)d) >> 4);
	}

	internal unsafe static void CodecAllocatorDeallocate(std.CodecAllocator* d, IntelHDAController.CodecInfo* _Ptr, uint __unnamed001)
	{
		delete((void*)_Ptr);
	}
}
