/*
 * Helpers for a USB box device's native state, plus the node-based containers that state is built
 * from. The top methods work on a UsbBoxDeviceState block at fixed byte offsets: two counters at
 * 20 and 24, two list headers at 28 and 36, a node owner at 0, and the logging level at 64. They
 * also build the log file path and clamp the port-close time and the timeout. The rest repeats one
 * layout for each container kind. A header keeps a head-node pointer in its first word and a count
 * in its second. Nodes keep links at 0, 4 and 8, flag bytes at 12 and 13, and the value at 16.
 * Iterators are a single word holding a node address, and each Release method frees with delete
 * what the matching Initialize or Allocate method produced.
 */
using Miratia.WISCE;
using Miratia.WISCE.Common;
using std;
using stdext;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Builds the full log path from local time, so each call gets a name stamped with the moment
	/// it runs. The folder is the application-data root joined with the log directory, and nothing
	/// is created on disk here.
	/// </summary>
	internal unsafe static string BuildLogFilePath(UsbBoxDeviceState* d)
	{
		string text;
		DateTime now = DateTime.Now;
		// The name is the fixed prefix, a dash, the computer name, an underscore, the current time
		// formatted with FILE_TIME_FORMAT, and then the log extension. Wrapping the format in
		// "{0:...}" applies it as a custom DateTime format string.
		text = "libCLcomms" + '-' + Logging.ComputerName + '_' + string.Format("{0:" + Logging.FILE_TIME_FORMAT + "}", now) + Logging.LOG_EXTENSION;
		// Path.Combine adds the directory separators between the three parts, so none of the parts
		// needs a trailing slash.
		return global::System.IO.Path.Combine(Logging.AppData, Logging.WISCE_LOG_DIR, text);
	}
	/// <summary>
	/// Returns PortCloseTime forced into the range from MinimumXMOSPortCloseTime to
	/// MaximumXMOSPortCloseTime, inclusive. Whenever it replaces the value, it logs the change and
	/// also writes the clamped value back as the "XMOSPortCloseTime" user value. The stored
	/// preference then matches what is actually used, and the out-of-range value is not read again
	/// next time.
	/// </summary>
	internal unsafe static uint ClampPortCloseTime(UsbBoxDeviceState* d, uint PortCloseTime)
	{
		if (ICore.UserPreferencesDefines.MaximumXMOSPortCloseTime < PortCloseTime)
		{
			Logging.Log($"[CFUSBBoxDevice::CheckPortCloseTime] Port close time '{PortCloseTime}ms' exceeds the maximum. Replacing with the maximum value of {ICore.UserPreferencesDefines.MaximumXMOSPortCloseTime}ms.");
			PortCloseTime = ICore.UserPreferencesDefines.MaximumXMOSPortCloseTime;
			// For example, a value one above the maximum becomes the maximum here and is
			// persisted. The minimum check below then compares that maximum, not the original
			// input.
			CommunicationParameters.SetUserValue<uint>("XMOSPortCloseTime", ICore.UserPreferencesDefines.MaximumXMOSPortCloseTime);
		}
		// This runs after the maximum check, so if the maximum were ever set below the minimum,
		// the minimum would win.
		if (ICore.UserPreferencesDefines.MinimumXMOSPortCloseTime > PortCloseTime)
		{
			Logging.Log($"[CFUSBBoxDevice::CheckPortCloseTime] Port close time '{PortCloseTime}ms' is below the minimum valid value. Replacing with the minimum value {ICore.UserPreferencesDefines.MinimumXMOSPortCloseTime}ms.");
			PortCloseTime = ICore.UserPreferencesDefines.MinimumXMOSPortCloseTime;
			CommunicationParameters.SetUserValue<uint>("XMOSPortCloseTime", ICore.UserPreferencesDefines.MinimumXMOSPortCloseTime);
		}
		return PortCloseTime;
	}
	/// <summary>
	/// Caps e at 30000000 and has no lower bound. For example, 45000000 becomes 30000000, 30000000
	/// itself is kept, and zero or negative values are returned unchanged.
	/// </summary>
	internal unsafe static int ClampTimeoutValue(UsbBoxDeviceState* d, int e)
	{
		int result;
		if (e <= 30000000)
		{
			result = e;
		}
		else
		{
			result = 30000000;
		}
		e = result;
		return e;
	}
	/// <summary>
	/// Zeroes the two 32-bit counters at byte offsets 20 and 24 of the device state; nothing else
	/// in the block is touched.
	/// </summary>
	internal unsafe static void ResetCounters(UsbBoxDeviceState* d)
	{
		*(int*)((byte*)d + 20u) = 0;
		*(int*)((byte*)d + 24u) = 0;
	}
	/// <summary>
	/// Empties the two list headers at offsets 28 and 36 first, then the node owner at offset 0.
	/// The headers and the owner are separate regions, so each clear sees only its own container.
	/// </summary>
	internal unsafe static void ResetBuffers(UsbBoxDeviceState* d)
	{
		ClearListHeader((ListHeader*)((byte*)d + 28u));
		ClearListHeader((ListHeader*)((byte*)d + 36u));
		ClearNodeOwner((NodeOwner*)((byte*)d + 0u));
	}
	/// <summary>
	/// Reads the logging level stored at byte offset 64 of the device state; the value is not
	/// validated against the enum's defined members.
	/// </summary>
	internal unsafe static USBLoggingLevel GetLoggingLevel(UsbBoxDeviceState* d)
	{
		return *(USBLoggingLevel*)((byte*)d + 64u);
	}
	internal unsafe static LookupTable* InitializeLookupTable(LookupTable* d)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateTreeHeadNode((TreeNodeAllocator*)d);
		return d;
	}
	/// <summary>
	/// Copies the head-node pointer from the owner's first word into the iterator e and returns e.
	/// The result is an iterator positioned on the head node.
	/// </summary>
	internal unsafe static NodeHandle* CopyHeadTo(NodeOwner* d, NodeHandle* e)
	{
		*(int*)e = *(int*)d;
		return e;
	}
	/// <summary>
	/// The element count lives in the owner's second word, at offset 4; it is reinterpreted from
	/// int to uint.
	/// </summary>
	internal unsafe static uint GetSizeField(NodeOwner* d)
	{
		return (uint)(*(int*)((byte*)d + 4u));
	}
	/// <summary>
	/// True exactly when the count word at offset 4 is zero, which agrees with GetSizeField
	/// returning 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEmpty(NodeOwner* d)
	{
		return (*(int*)((byte*)d + 4u) != 0) ? false : true;
	}
	/// <summary>
	/// Same zero-then-allocate sequence as InitializeLookupTable, but the head node comes from the
	/// set allocator.
	/// </summary>
	internal unsafe static SetHolder* InitializeStorageSet(SetHolder* d)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateSetHeadNode((SetAllocator*)d);
		return d;
	}
	internal unsafe static ListHolder* InitializeStorageList(ListHolder* d)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateListHeadNode((ListAllocator*)d);
		return d;
	}
	internal unsafe static ListPosition* CopyListHeadTo(ListHeader* d, ListPosition* e)
	{
		*(int*)e = *(int*)d;
		return e;
	}
	/// <summary>
	/// The map form takes its head node from the unordered allocator, the same one
	/// InitializeUnorderedWithArgument uses.
	/// </summary>
	internal unsafe static MapHeaderStorage* InitializeStorageMap(MapHeaderStorage* d)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateUnorderedHeadNode((UnorderedStorage*)d);
		return d;
	}
	/// <summary>
	/// Replaces the managed object referenced by the GCHandle whose value is kept in the holder's
	/// first word, and returns the holder. The word must contain a handle that was allocated and
	/// not yet freed, because the conversion below trusts it.
	/// </summary>
	[DebuggerStepThrough]
	[SecurityCritical]
	internal unsafe static HandleHolder* SetHandleTarget(HandleHolder* d, string t)
	{
		// The 32-bit word is widened into an IntPtr, and the explicit cast rebuilds the GCHandle
		// from it. No new handle is allocated; only Target changes.
		IntPtr intPtr = new IntPtr(*(int*)d);
		GCHandle gCHandle = (GCHandle)intPtr;
		gCHandle.Target = t;
		return d;
	}
	/// <summary>
	/// Two positions are equal when their first words, the node addresses, are equal. The Not
	/// variants negate that same comparison.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotEqualSetPosition(ResetBase* d, ResetBase* _Right)
	{
		return ((int)(byte)((*(int*)d == *(int*)_Right) ? 1 : 0)) == 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEqualListPosition(ListIterator2* d, ListIterator2* _Right)
	{
		return ((*(int*)d == *(int*)_Right) ? 1 : 0) != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotEqualListPosition(ListIterator2* d, ListIterator2* _Right)
	{
		return ((int)(byte)((*(int*)d == *(int*)_Right) ? 1 : 0)) == 0;
	}
	/// <summary>
	/// Each Release*Storage/Holder/Block method frees the memory whose address is in the first
	/// word, which is the head node an Initialize method allocated. The word itself is not cleared
	/// afterwards.
	/// </summary>
	internal unsafe static void ReleaseTreeBuffer(TreeBuffer* d)
	{
		delete((void*)(*(int*)d));
	}
	internal unsafe static void ReleaseSetStorage(SetStorage* d)
	{
		delete((void*)(*(int*)d));
	}
	internal unsafe static void ReleaseListStorage(ListStorage* d)
	{
		delete((void*)(*(int*)d));
	}
	internal unsafe static void ReleaseTreeStorage(TreeStorage* d)
	{
		delete((void*)(*(int*)d));
	}
	internal unsafe static void ReleaseMapNodeBlock(MapNodeBlock* d)
	{
		delete((void*)(*(int*)d));
	}
	internal unsafe static void ReleaseMapHolder(MapHolder* d)
	{
		delete((void*)(*(int*)d));
	}
	internal unsafe static void ReleaseListNodeBlock(ListNodeBlock* d)
	{
		delete((void*)(*(int*)d));
	}
	internal unsafe static void ReleaseUnorderedRoot(NodeRelocatorSource* d)
	{
		delete((void*)(*(int*)d));
	}
	/// <summary>
	/// The tag and allocator arguments are not read; only the owner's two words are set, with the
	/// head node coming from the tree allocator.
	/// </summary>
	internal unsafe static NodeOwner* InitializeTreeWithArgument(NodeOwner* d, ParameterTag* _Parg, TreeAllocator* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateTreeHeadNode((TreeNodeAllocator*)d);
		return d;
	}
	/// <summary>
	/// Stores the node returned by FindLowerBoundNode for *_Keyval into iterator e and returns e,
	/// so the caller gets an iterator rather than a raw node.
	/// </summary>
	internal unsafe static NodeHandle* FindLowerBound(NodeOwner* d, NodeHandle* e, int* _Keyval)
	{
		*(int*)e = FindLowerBoundNode(d, _Keyval);
		return e;
	}
	/// <summary>
	/// Deletes every node reachable from _Rootnode. It recurses into the link at offset 8, then
	/// walks the link at offset 0 in a loop. Recursion depth therefore follows only the offset-8
	/// chain, while the offset-0 chain is handled iteratively.
	/// </summary>
	internal unsafe static void FreeTreeNodes(NodeOwner* d, NodeTrait* _Rootnode)
	{
		NodeTrait* ptr = _Rootnode;
		// A nonzero byte at offset 13 marks a node that must not be freed. Starting on such a node
		// does nothing, and the loop stops on reaching one.
		if (*(sbyte*)((byte*)_Rootnode + 13u) == 0)
		{
			do
			{
				// The next node at offset 0 is read before the delete, because the node's memory
				// cannot be read after it is freed.
				FreeTreeNodes(d, *(NodeTrait**)((byte*)ptr + 8u));
				ptr = *(NodeTrait**)ptr;
				delete(_Rootnode);
				_Rootnode = ptr;
			}
			while (*(sbyte*)((byte*)ptr + 13u) == 0);
		}
	}
	/// <summary>
	/// These three return addresses inside the head node: offset 0 here, offset 8 for the tail link
	/// and offset 4 for the root link. All of them require the head word to be set by an
	/// initializer first.
	/// </summary>
	internal unsafe static NodeTrait** GetHeadLinkPointer(NodeOwner* d)
	{
		return *(NodeTrait***)d;
	}
	internal unsafe static NodeTrait** GetTailLinkPointer(NodeOwner* d)
	{
		return (NodeTrait**)(*(int*)d + 8);
	}
	internal unsafe static NodeTrait** GetRootLinkPointer(NodeOwner* d)
	{
		return (NodeTrait**)(*(int*)d + 4);
	}
	/// <summary>
	/// Every node kind stores its value at byte 16, after the three link words and the flag bytes
	/// at 12 and 13.
	/// </summary>
	internal unsafe static int* GetNodeValuePointer(NodeOwner* d, NodeTrait* _Pnode)
	{
		return (int*)((byte*)_Pnode + 16u);
	}
	/// <summary>
	/// The PassThrough* methods return one of their arguments unchanged, so callers can chain them
	/// without any conversion taking place.
	/// </summary>
	internal unsafe static ParameterTag* PassThroughTagPointer(TreeBuffer* d, ParameterTag* e)
	{
		return e;
	}
	internal unsafe static TreeAllocator* PassThroughAllocator(TreeAllocator* d)
	{
		return d;
	}
	internal unsafe static void ReleaseNodeBuffer(TreeNodeAllocator* d)
	{
		delete((void*)(*(int*)d));
	}
	/// <summary>
	/// Same as InitializeTreeWithArgument but for set headers; the tag and allocator arguments are
	/// not read.
	/// </summary>
	internal unsafe static SetHeader* InitializeSetWithArgument(SetHeader* d, ParameterTag* _Parg, SetNodeAllocatorArg* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateSetHeadNode((SetAllocator*)d);
		return d;
	}
	internal unsafe static ResetIteratorAlt2* CopySetHeadTo(SetHeader* d, ResetIteratorAlt2* e)
	{
		*(int*)e = *(int*)d;
		return e;
	}
	/// <summary>
	/// Set counterpart of FindLowerBound: it stores FindSetLowerBoundNode's result for *_Keyval
	/// into e.
	/// </summary>
	internal unsafe static ResetIteratorAlt2* FindSetLowerBound(SetHeader* d, ResetIteratorAlt2* e, int* _Keyval)
	{
		*(int*)e = FindSetLowerBoundNode(d, _Keyval);
		return e;
	}
	/// <summary>
	/// Same freeing walk as FreeTreeNodes for set nodes: recurse on offset 8, loop on offset 0, and
	/// stop at a node whose byte 13 is nonzero.
	/// </summary>
	internal unsafe static void FreeSetTreeNodes(SetHeader* d, SetNode* _Rootnode)
	{
		SetNode* ptr = _Rootnode;
		if (*(sbyte*)((byte*)_Rootnode + 13u) == 0)
		{
			do
			{
				FreeSetTreeNodes(d, *(SetNode**)((byte*)ptr + 8u));
				ptr = *(SetNode**)ptr;
				delete(_Rootnode);
				_Rootnode = ptr;
			}
			while (*(sbyte*)((byte*)ptr + 13u) == 0);
		}
	}
	internal unsafe static SetNode** GetSetHeadLinkPointer(SetHeader* d)
	{
		return *(SetNode***)d;
	}
	internal unsafe static SetNode** GetSetTailLinkPointer(SetHeader* d)
	{
		return (SetNode**)(*(int*)d + 8);
	}
	internal unsafe static SetNode** GetSetRootLinkPointer(SetHeader* d)
	{
		return (SetNode**)(*(int*)d + 4);
	}
	internal unsafe static int* GetSetNodeValuePointer(SetHeader* d, SetNode* _Pnode)
	{
		return (int*)((byte*)_Pnode + 16u);
	}
	internal unsafe static ParameterTag* PassThroughSetTagPointer(SetStorage* d, ParameterTag* e)
	{
		return e;
	}
	internal unsafe static SetNodeAllocatorArg* PassThroughSetAllocator(SetNodeAllocatorArg* d)
	{
		return d;
	}
	internal unsafe static void ReleaseSetNodeBlock(SetAllocator* d)
	{
		delete((void*)(*(int*)d));
	}
	internal unsafe static ListHeader* InitializeListWithArgument(ListHeader* d, ParameterTag* _Parg, ListNodeAllocator* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateListHeadNode((ListAllocator*)d);
		return d;
	}
	internal unsafe static ListPosition* FindListLowerBound(ListHeader* d, ListPosition* e, int* _Keyval)
	{
		*(int*)e = FindListLowerBoundNode(d, _Keyval);
		return e;
	}
	/// <summary>
	/// List-node copy of the same walk, with the same flag at offset 13 and the same order of
	/// reading the next link before delete.
	/// </summary>
	internal unsafe static void FreeListTreeNodes(ListHeader* d, ListNode* _Rootnode)
	{
		ListNode* ptr = _Rootnode;
		if (*(sbyte*)((byte*)_Rootnode + 13u) == 0)
		{
			do
			{
				FreeListTreeNodes(d, *(ListNode**)((byte*)ptr + 8u));
				ptr = *(ListNode**)ptr;
				delete(_Rootnode);
				_Rootnode = ptr;
			}
			while (*(sbyte*)((byte*)ptr + 13u) == 0);
		}
	}
	internal unsafe static ListNode** GetListHeadLinkPointer(ListHeader* d)
	{
		return *(ListNode***)d;
	}
	internal unsafe static ListNode** GetListTailLinkPointer(ListHeader* d)
	{
		return (ListNode**)(*(int*)d + 8);
	}
	internal unsafe static ListNode** GetListRootLinkPointer(ListHeader* d)
	{
		return (ListNode**)(*(int*)d + 4);
	}
	internal unsafe static int* GetListNodeValuePointer(ListHeader* d, ListNode* _Pnode)
	{
		return (int*)((byte*)_Pnode + 16u);
	}
	internal unsafe static ParameterTag* PassThroughListTagPointer(ListStorage* d, ParameterTag* e)
	{
		return e;
	}
	internal unsafe static ListNodeAllocator* PassThroughListAllocator(ListNodeAllocator* d)
	{
		return d;
	}
	internal unsafe static void ReleaseListAllocatorBuffer(ListAllocator* d)
	{
		delete((void*)(*(int*)d));
	}
	internal unsafe static NodeRelocatorOwner* InitializeUnorderedWithArgument(NodeRelocatorOwner* d, ParameterTag* _Parg, UnorderedAllocator* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateUnorderedHeadNode((UnorderedStorage*)d);
		return d;
	}
	/// <summary>
	/// Same walk as FreeTreeNodes, but each node's value holds a handle holder at byte 20 (value
	/// offset 16 plus 4). That holder is freed before the node, because it lives inside the node's
	/// memory.
	/// </summary>
	internal unsafe static void FreeUnorderedTreeNodes(NodeRelocatorOwner* d, NodeRelocatorResult* _Rootnode)
	{
		NodeRelocatorResult* ptr = _Rootnode;
		if (*(sbyte*)((byte*)_Rootnode + 13u) == 0)
		{
			do
			{
				FreeUnorderedTreeNodes(d, *(NodeRelocatorResult**)((byte*)ptr + 8u));
				ptr = *(NodeRelocatorResult**)ptr;
				NodeRelocator* ptr2 = (NodeRelocator*)((byte*)_Rootnode + 16u);
				FreeHandleHolder((HandleHolder*)((byte*)ptr2 + 4u));
				delete(_Rootnode);
				_Rootnode = ptr;
			}
			while (*(sbyte*)((byte*)ptr + 13u) == 0);
		}
	}
	internal unsafe static UnorderedAllocator* PassThroughUnorderedAllocator(UnorderedAllocator* d)
	{
		return d;
	}
	internal unsafe static void ReleaseUnorderedStorage(UnorderedStorage* d)
	{
		delete((void*)(*(int*)d));
	}
	internal unsafe static AllocatorSource* PassThroughStringAllocator(AllocatorSource* d)
	{
		return d;
	}
	/// <summary>
	/// Delegates to ReleaseOwnedString, so it is safe to call on a vector that was already
	/// released.
	/// </summary>
	internal unsafe static void ReleaseStringHandle(StringVector* d)
	{
		ReleaseOwnedString(d);
	}
	/// <summary>
	/// An iterator is only a node address in its first word; the sequence argument is not stored.
	/// </summary>
	internal unsafe static ListPosition* InitializeListNodeIterator(ListPosition* d, ListNode* _Pnode, ListNodeSequence* _Plist)
	{
		*(int*)d = (int)_Pnode;
		return d;
	}
	/// <summary>
	/// Dereferences the node held by the iterator and returns the address of its value at offset
	/// 16. The iterator must not hold 0.
	/// </summary>
	internal unsafe static ListValue* GetListIteratorValuePointer(ListPosition* d)
	{
		return (ListValue*)(*(int*)d + 16);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEqualSetPosition(ResetBase* d, ResetBase* _Right)
	{
		return ((*(int*)d == *(int*)_Right) ? 1 : 0) != 0;
	}
	internal unsafe static ListNode* GetSetHeadNode(ResetBaseCore* d)
	{
		return *(ListNode**)d;
	}
	internal unsafe static NodeHandle* InitializeTreeIterator(NodeHandle* d, NodeTrait* _Pnode, TreeListLink* _Plist)
	{
		*(int*)d = (int)_Pnode;
		return d;
	}
	internal unsafe static NodeValue* GetTreeIteratorValue(NodeHandle* d)
	{
		return (NodeValue*)(*(int*)d + 16);
	}
	internal unsafe static NodeTrait* GetListLinkNode(ListNodeLink* d)
	{
		return *(NodeTrait**)d;
	}
	internal unsafe static SetValue* GetSetIteratorValue(ResetIteratorAlt2* d)
	{
		return (SetValue*)(*(int*)d + 16);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsEqualSetCursor(ResetIterator* d, ResetIterator* _Right)
	{
		return ((*(int*)d == *(int*)_Right) ? 1 : 0) != 0;
	}
	internal unsafe static SetNode* GetSetCursorNode(ResetTagAlt* d)
	{
		return *(SetNode**)d;
	}
	internal unsafe static void ReleaseStringTreeBuffer(StringTree* d)
	{
		delete((void*)(*(int*)d));
	}
	/// <summary>
	/// These Cast*ToInt methods reinterpret a value pointer as an int pointer; the address is
	/// unchanged.
	/// </summary>
	internal unsafe static int* CastNodeValueToInt(NodeOwner* d, NodeValue* _Val)
	{
		return (int*)_Val;
	}
	internal unsafe static TreeBuffer* InitializeTreeBufferWithArgument(TreeBuffer* d, ParameterTag* __unnamed000, TreeAllocator* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateTreeHeadNode((TreeNodeAllocator*)d);
		return d;
	}
	/// <summary>
	/// Frees one node allocated by the node allocators below. Any handle or buffer inside the value
	/// is not released here.
	/// </summary>
	internal unsafe static void ReleaseTreeNode(TreeNodeAllocator* d, NodeTrait* _Pnode)
	{
		delete(_Pnode);
	}
	internal unsafe static ValueAllocator* PassThroughTreeVectorAllocator(TreeNodeAllocator* d, ValueAllocator* e)
	{
		return e;
	}
	/// <summary>
	/// The array Release* methods free the block with a single delete and do not use the count.
	/// </summary>
	internal unsafe static void ReleaseTreeNodeArray(ValueAllocator* d, NodeTrait* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}
	/// <summary>
	/// Returns the address of the byte at offset 13, the same flag that the Free*TreeNodes methods
	/// test to stop.
	/// </summary>
	internal unsafe static sbyte* GetTreeNodeColorPointer(NodeTrait* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13u);
	}
	internal unsafe static NodeTrait** CastTreeNodeToLinkPointer(NodeTrait* _Pnode)
	{
		return (NodeTrait**)_Pnode;
	}
	/// <summary>
	/// The left link is at offset 4 and the right at offset 8; the right link is the one the free
	/// walk recurses into.
	/// </summary>
	internal unsafe static NodeTrait** GetTreeNodeLeftLink(NodeTrait* _Pnode)
	{
		return (NodeTrait**)((byte*)_Pnode + 4u);
	}
	internal unsafe static NodeTrait** GetTreeNodeRightLink(NodeTrait* _Pnode)
	{
		return (NodeTrait**)((byte*)_Pnode + 8u);
	}
	internal unsafe static NodeValue* GetTreeNodeValueAddress(NodeTrait* _Pnode)
	{
		return (NodeValue*)((byte*)_Pnode + 16u);
	}
	internal unsafe static int* CastSetValueToInt(SetHeader* d, SetValue* _Val)
	{
		return (int*)_Val;
	}
	internal unsafe static SetStorage* InitializeSetStorageWithArgument(SetStorage* d, ParameterTag* __unnamed000, SetNodeAllocatorArg* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateSetHeadNode((SetAllocator*)d);
		return d;
	}
	internal unsafe static void ReleaseSetNode(SetAllocator* d, SetNode* _Pnode)
	{
		delete(_Pnode);
	}
	internal unsafe static SetArrayAllocator* PassThroughSetNodeAllocator(SetAllocator* d, SetArrayAllocator* e)
	{
		return e;
	}
	internal unsafe static void ReleaseSetNodeArray(SetArrayAllocator* d, SetNode* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}
	internal unsafe static sbyte* GetSetNodeColorPointer(SetNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13u);
	}
	internal unsafe static SetNode** CastSetNodeToLinkPointer(SetNode* _Pnode)
	{
		return (SetNode**)_Pnode;
	}
	internal unsafe static SetNode** GetSetNodeLeftLink(SetNode* _Pnode)
	{
		return (SetNode**)((byte*)_Pnode + 4u);
	}
	internal unsafe static SetNode** GetSetNodeRightLink(SetNode* _Pnode)
	{
		return (SetNode**)((byte*)_Pnode + 8u);
	}
	internal unsafe static SetValue* GetSetNodeValueAddress(SetNode* _Pnode)
	{
		return (SetValue*)((byte*)_Pnode + 16u);
	}
	internal unsafe static int* CastListValueToInt(ListHeader* d, ListValue* _Val)
	{
		return (int*)_Val;
	}
	internal unsafe static ListStorage* InitializeListStorageWithArgument(ListStorage* d, ParameterTag* __unnamed000, ListNodeAllocator* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateListHeadNode((ListAllocator*)d);
		return d;
	}
	internal unsafe static void ReleaseListNode(ListAllocator* d, ListNode* _Pnode)
	{
		delete(_Pnode);
	}
	internal unsafe static ListArrayAllocator* PassThroughListArrayAllocator(ListAllocator* d, ListArrayAllocator* e)
	{
		return e;
	}
	internal unsafe static void ReleaseListNodeArray(ListArrayAllocator* d, ListNode* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}
	internal unsafe static sbyte* GetListNodeColorPointer(ListNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 13u);
	}
	internal unsafe static ListNode** CastListNodeToLinkPointer(ListNode* _Pnode)
	{
		return (ListNode**)_Pnode;
	}
	internal unsafe static ListNode** GetListNodeLeftLink(ListNode* _Pnode)
	{
		return (ListNode**)((byte*)_Pnode + 4u);
	}
	internal unsafe static ListNode** GetListNodeRightLink(ListNode* _Pnode)
	{
		return (ListNode**)((byte*)_Pnode + 8u);
	}
	internal unsafe static ListValue* GetListNodeValueAddress(ListNode* _Pnode)
	{
		return (ListValue*)((byte*)_Pnode + 16u);
	}
	internal unsafe static TreeStorage* InitializeTreeStorageWithArgument(TreeStorage* d, ParameterTag* __unnamed000, UnorderedAllocator* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateUnorderedHeadNode((UnorderedStorage*)d);
		return d;
	}
	internal unsafe static void ReleaseUnorderedNode(UnorderedStorage* d, NodeRelocatorResult* _Pnode)
	{
		delete(_Pnode);
	}
	internal unsafe static TraitsHolder* PassThroughStringTraits(TraitsHolder* d, HashTraits* _Traits)
	{
		return d;
	}
	/// <summary>
	/// The string map's head node is obtained with both extra arguments zero, the same call
	/// InitializeStringTree and InitializeStringNodeAllocator make.
	/// </summary>
	internal unsafe static StringMap* InitializeStringMap(StringMap* d, AllocatorSource* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateStringHeadNode((StringNodeAllocator*)d, 0, 0);
		return d;
	}
	internal unsafe static void ClearStringMap(StringMap* d)
	{
		ClearStringMapNodes(d);
	}
	internal unsafe static void ReleaseStringMapBuffer(StringNodeAllocator* d)
	{
		delete((void*)(*(int*)d));
	}
	/// <summary>
	/// Zeroes all three words of the vector without allocating, so a fresh vector owns no buffer
	/// and ReleaseOwnedString will skip it.
	/// </summary>
	internal unsafe static StringVector* InitializeStringVector(StringVector* d, RangeAllocator* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)((byte*)d + 8u) = 0;
		return d;
	}
	/// <summary>
	/// Releases the vector's buffer only when the first word is nonzero. It then zeroes all three
	/// words, so a second call finds 0 and does nothing.
	/// </summary>
	internal unsafe static void ReleaseOwnedString(StringVector* d)
	{
		if (*(int*)d != 0)
		{
			// The slots are reset before the delete, while the buffer they live in is still valid.
			ResetSlots((NativeVectorHandle*)d);
			delete((void*)(*(int*)d));
			*(int*)d = 0;
			*(int*)((byte*)d + 4u) = 0;
			*(int*)((byte*)d + 8u) = 0;
		}
	}
	internal unsafe static ListValue* GetListIteratorValueAddress(ListPosition* d)
	{
		return (ListValue*)(*(int*)d + 16);
	}
	internal unsafe static ResetBase* InitializeSetIteratorNode(ResetBase* d, ListNode* _Pnode, ListNodeSequence* _Plist)
	{
		*(int*)d = (int)_Pnode;
		return d;
	}
	internal unsafe static NodeValue* GetTreeIteratorValueAddress(NodeHandle* d)
	{
		return (NodeValue*)(*(int*)d + 16);
	}
	internal unsafe static ListIterator2* InitializeUnorderedIteratorNode(ListIterator2* d, NodeTrait* _Pnode, TreeListLink* _Plist)
	{
		*(int*)d = (int)_Pnode;
		return d;
	}
	internal unsafe static ResetIteratorAlt2* InitializeSetIteratorFromNode(ResetIteratorAlt2* d, SetNode* _Pnode, NodeList* _Plist)
	{
		*(int*)d = (int)_Pnode;
		return d;
	}
	internal unsafe static SetValue* GetSetIteratorValueAddress(ResetIteratorAlt2* d)
	{
		return (SetValue*)(*(int*)d + 16);
	}
	internal unsafe static ListValue* PassThroughListValuePointer(ListValue* _Val)
	{
		return _Val;
	}
	internal unsafe static NodeValue* PassThroughNodeValue(NodeValue* _Val)
	{
		return _Val;
	}
	internal unsafe static SetValue* PassThroughSetValuePointer(SetValue* _Val)
	{
		return _Val;
	}
	internal unsafe static MapNodeBlock* InitializeMapNodeBlock(MapNodeBlock* d, TreeAllocator* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateTreeHeadNode((TreeNodeAllocator*)d);
		return d;
	}
	internal unsafe static ValueAllocator* PassThroughVectorArrayAllocator(ValueAllocator* d)
	{
		return d;
	}
	internal unsafe static void ReleaseVectorArray(NodeAllocator* d, NodeTrait* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}
	internal unsafe static MapHolder* InitializeMapHolder(MapHolder* d, SetNodeAllocatorArg* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateSetHeadNode((SetAllocator*)d);
		return d;
	}
	internal unsafe static SetArrayAllocator* PassThroughSetArrayAllocator(SetArrayAllocator* d)
	{
		return d;
	}
	internal unsafe static void ReleaseSetArrayBuffer(SetArrayHeader* d, SetNode* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}
	internal unsafe static ListNodeBlock* InitializeListNodeBlock(ListNodeBlock* d, ListNodeAllocator* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateListHeadNode((ListAllocator*)d);
		return d;
	}
	internal unsafe static ListArrayAllocator* PassThroughListNodeArray(ListArrayAllocator* d)
	{
		return d;
	}
	internal unsafe static void ReleaseListNodeArrayBuffer(ListArrayHeader* d, ListNode* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}
	internal unsafe static NodeRelocatorSource* InitializeUnorderedRoot(NodeRelocatorSource* d, UnorderedAllocator* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateUnorderedHeadNode((UnorderedStorage*)d);
		return d;
	}
	/// <summary>
	/// Copies the first word, a node address, from the snapshot into e, giving an element pointer
	/// to the same node.
	/// </summary>
	internal unsafe static ElementPointer* CopySnapshotTo(ListSnapshot* d, ElementPointer* e)
	{
		*(int*)e = *(int*)d;
		return e;
	}
	internal unsafe static StringTree* InitializeStringTree(StringTree* d, AllocatorSource* _Al)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateStringHeadNode((StringNodeAllocator*)d, 0, 0);
		return d;
	}
	internal unsafe static void ReleaseRangeNode(StringNodeAllocator* d, MapNodePointer* _Pnode)
	{
		delete(_Pnode);
	}
	internal unsafe static void ClearRange(StringVector* d, ElementPointer* _First, ElementPointer* _Last)
	{
	}
	/// <summary>
	/// Starts a range header as three zero words, with no allocation, like InitializeStringVector.
	/// </summary>
	internal unsafe static RangeHeader* InitializeRangeHeader(RangeHeader* d, RangeAllocator* A_0)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)((byte*)d + 8u) = 0;
		return d;
	}
	internal unsafe static ElementAllocator* PassThroughRangeIterator(RangeHeader* d, ElementAllocator* e)
	{
		return e;
	}
	internal unsafe static void ReleaseRangeArray(ElementAllocator* d, ElementPointer* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}
	internal unsafe static ListValue* GetSetValueAddress(ResetBase* d)
	{
		return (ListValue*)(*(int*)d + 16);
	}
	internal unsafe static ResetBaseCore* InitializeSetHeadNode(ResetBaseCore* d, ListNode* _Pnode, ListNodeSequence* _Plist)
	{
		*(int*)d = (int)_Pnode;
		return d;
	}
	internal unsafe static NodeValue* GetUnorderedValueAddress(ListIterator2* d)
	{
		return (NodeValue*)(*(int*)d + 16);
	}
	internal unsafe static ListNodeLink* InitializeListLinkNode(ListNodeLink* d, NodeTrait* _Pnode, TreeListLink* _Plist)
	{
		*(int*)d = (int)_Pnode;
		return d;
	}
	internal unsafe static ResetIterator* InitializeSetCursor(ResetIterator* d, SetNode* _Pnode, NodeList* _Plist)
	{
		*(int*)d = (int)_Pnode;
		return d;
	}
	internal unsafe static SetValue* GetSetCursorValueAddress(ResetIterator* d)
	{
		return (SetValue*)(*(int*)d + 16);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsNotEqualSetCursor(ResetIterator* d, ResetIterator* _Right)
	{
		return ((int)(byte)((*(int*)d == *(int*)_Right) ? 1 : 0)) == 0;
	}
	internal unsafe static TreeNodeAllocator* InitializeTreeAllocator(TreeNodeAllocator* d, TreeAllocator* A_0)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateTreeHeadNode((TreeNodeAllocator*)d);
		return d;
	}
	internal unsafe static NodeAllocator* PassThroughVectorHeader(NodeAllocator* d)
	{
		return d;
	}
	/// <summary>
	/// Reads the byte at offset 12, a different flag from the one at offset 13 that stops the free
	/// walk.
	/// </summary>
	internal unsafe static sbyte* GetTreeRootColorPointer(NodeTrait* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 12u);
	}
	internal unsafe static SetAllocator* InitializeSetAllocator(SetAllocator* d, SetNodeAllocatorArg* A_0)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateSetHeadNode((SetAllocator*)d);
		return d;
	}
	internal unsafe static SetArrayHeader* PassThroughSetArrayHeader(SetArrayHeader* d)
	{
		return d;
	}
	internal unsafe static sbyte* GetSetNodeHeaderColor(SetNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 12u);
	}
	internal unsafe static ListAllocator* InitializeListAllocator(ListAllocator* d, ListNodeAllocator* A_0)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateListHeadNode((ListAllocator*)d);
		return d;
	}
	internal unsafe static ListArrayHeader* PassThroughListArrayHeader(ListArrayHeader* d)
	{
		return d;
	}
	internal unsafe static sbyte* GetListNodeHeaderColor(ListNode* _Pnode)
	{
		return (sbyte*)((byte*)_Pnode + 12u);
	}
	internal unsafe static UnorderedStorage* InitializeUnorderedAllocator(UnorderedStorage* d, UnorderedAllocator* A_0)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateUnorderedHeadNode((UnorderedStorage*)d);
		return d;
	}
	internal unsafe static ElementPointer* CopyStringMapTo(StringMap* d, ElementPointer* e)
	{
		*(int*)e = *(int*)d;
		return e;
	}
	/// <summary>
	/// Disposes the buffer stored at byte 8 inside the node before deleting the node, because the
	/// buffer lives inside the node's memory.
	/// </summary>
	internal unsafe static void ReleaseStringTreeNode(StringTree* d, MapNodePointer* _Pnode)
	{
		NodeHeadLink* ptr = (NodeHeadLink*)((byte*)_Pnode + 8u);
		DisposeKxBuffer((KxBuffer*)ptr, true, 0u);
		delete(_Pnode);
	}
	internal unsafe static StringNodeAllocator* InitializeStringNodeAllocator(StringNodeAllocator* d, AllocatorSource* A_0)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)d = AllocateStringHeadNode(d, 0, 0);
		return d;
	}
	internal unsafe static EndIterator* PassThroughStringEnd(StringNodeAllocator* d, EndIterator* e)
	{
		return e;
	}
	internal unsafe static void ReleaseStringEndArray(EndIterator* d, MapNodePointer* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}
	internal unsafe static MapNodePointer** GetRangeNodeLinkPointer(MapNodePointer* _Pnode)
	{
		return (MapNodePointer**)_Pnode;
	}
	internal unsafe static MapNodePointer** GetRangeNodeRightLink(MapNodePointer* _Pnode)
	{
		return (MapNodePointer**)((byte*)_Pnode + 4u);
	}
	internal unsafe static PointerOffset* CopyStringVectorTo(StringVector* d, PointerOffset* e)
	{
		*(int*)e = *(int*)d;
		return e;
	}
	/// <summary>
	/// Forwards to InsertRangeAt with the same arguments and returns e, so the position written by
	/// InsertRangeAt reaches the caller.
	/// </summary>
	internal unsafe static PointerOffset* InsertRange(StringVector* d, PointerOffset* e, InsertPosition _Where, uint _Count, ElementPointer* _Val)
	{
		InsertRangeAt(d, e, _Where, _Count, _Val);
		return e;
	}
	/// <summary>
	/// Resets the slots, then sets the second word equal to the first. The buffer stays allocated,
	/// and only the used region becomes empty.
	/// </summary>
	internal unsafe static void ClearStringVector(StringVector* d)
	{
		ResetSlots((NativeVectorHandle*)d);
		*(int*)((byte*)d + 4u) = *(int*)d;
	}
	internal unsafe static void ReleaseRangeAllocatorArray(RangeAllocator* d, ElementPointer* _Ptr, uint _Count)
	{
		delete(_Ptr);
	}
	internal unsafe static ElementAllocator* PassThroughRangeArray(ElementAllocator* d)
	{
		return d;
	}
	internal unsafe static RangeLinks* InitializeRangeLinks(RangeLinks* d)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		*(int*)((byte*)d + 8u) = 0;
		return d;
	}
	/// <summary>
	/// The Reset* methods reinitialize an iterator in place through the matching Initialize*
	/// default, then return it for chaining.
	/// </summary>
	internal unsafe static ResetBase* ResetSetHead(ResetBase* d)
	{
		InitializeResetBaseCore((ResetBaseCore*)d);
		return d;
	}
	internal unsafe static ListIterator2* ResetUnorderedSet(ListIterator2* d)
	{
		InitializeListNodeLinkDefault((ListNodeLink*)d);
		return d;
	}
	internal unsafe static ResetIterator* ResetSetCursor(ResetIterator* d)
	{
		InitializeResetTag((ResetTagAlt*)d);
		return d;
	}
	internal unsafe static ResetTagAlt* InitializeSetCursorNode(ResetTagAlt* d, SetNode* _Pnode, NodeList* _Plist)
	{
		*(int*)d = (int)_Pnode;
		return d;
	}
	internal unsafe static TreeListLink* InitializeTreeListLink(TreeListLink* d)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		return d;
	}
	internal unsafe static NodeList* InitializeEmptyRange(NodeList* d)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		return d;
	}
	internal unsafe static ListNodeSequence* InitializeEmptyList(ListNodeSequence* d)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		return d;
	}
	internal unsafe static TreeLinkPair* InitializeEmptyTreeLinks(TreeLinkPair* d)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		return d;
	}
	/// <summary>
	/// Returns whatever AllocateStringHeadNode gives for zero arguments, the same call the string
	/// initializers use to create their head node.
	/// </summary>
	internal unsafe static MapNodePointer* GetStringEndIterator(StringNodeAllocator* d)
	{
		return AllocateStringHeadNode(d, 0, 0);
	}
	internal unsafe static EndIterator* PassThroughStringEndIterator(EndIterator* d)
	{
		return d;
	}
	internal unsafe static void ReleaseRangeEndArray(MapNodeAllocator* d, MapNodePointer* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}
	internal unsafe static NodeListRef* InitializeEmptyRangeList(NodeListRef* d)
	{
		*(int*)d = 0;
		*(int*)((byte*)d + 4u) = 0;
		return d;
	}
	internal unsafe static NodeHeadLink* GetRangeNodeLinkAddress(MapNodePointer* _Pnode)
	{
		return (NodeHeadLink*)((byte*)_Pnode + 8u);
	}
	internal unsafe static RangeAllocator* PassThroughRangeAllocatorRef(RangeAllocator* d)
	{
		return d;
	}
	internal unsafe static void ReleaseRangeIteratorArray(AllocatorRef* d, ElementPointer* _Ptr, uint __unnamed001)
	{
		delete(_Ptr);
	}
	internal unsafe static ElementPointer* InitializeRangeValueNode(ElementPointer* d, MapNodePointer* _Pnode, NodeListRef* _Plist)
	{
		*(int*)d = (int)_Pnode;
		return d;
	}
	/// <summary>
	/// Stores the address of the element pointer itself, not the node it refers to. The vector
	/// argument is not stored.
	/// </summary>
	internal unsafe static PointerOffset* InitializeRangeIteratorHeader(PointerOffset* d, ElementPointer* _Parg, NativeVectorHandle* _Pvector)
	{
		*(int*)d = (int)_Parg;
		return d;
	}
	/// <summary>
	/// A zero count returns null without allocating and without signalling failure. Otherwise the
	/// count must keep _Count * 24 within 32 bits: 178956970 * 24 = 4294967280. A count of 10, for
	/// example, requests 240 bytes.
	/// </summary>
	internal unsafe static NodeTrait* AllocateTreeNodes(ValueAllocator* d, uint _Count)
	{
		void* result = null;
		if (_Count == 0)
		{
			return (NodeTrait*)result;
		}
		if (178956970 >= _Count)
		{
			result = @new(_Count * 24);
			if (result != null)
			{
				return (NodeTrait*)result;
			}
		}
		// Reached when the count exceeds the limit or new returns null; the null return follows
		// RaiseAllocationFailure.
		RaiseAllocationFailure();
		return null;
	}
	/// <summary>
	/// Set nodes take 116 bytes each, and 37025580 * 116 = 4294967280, so the byte count still fits
	/// in 32 bits. Zero and overflow are handled as in AllocateTreeNodes.
	/// </summary>
	internal unsafe static SetNode* AllocateSetNodes(SetArrayAllocator* d, uint _Count)
	{
		void* result = null;
		if (_Count == 0)
		{
			return (SetNode*)result;
		}
		if (37025580 >= _Count)
		{
			result = @new(_Count * 116);
			if (result != null)
			{
				return (SetNode*)result;
			}
		}
		RaiseAllocationFailure();
		return null;
	}
	/// <summary>
	/// List nodes use the same 24-byte size and limit as tree nodes.
	/// </summary>
	internal unsafe static ListNode* AllocateListNodes(ListArrayAllocator* d, uint _Count)
	{
		void* result = null;
		if (_Count == 0)
		{
			return (ListNode*)result;
		}
		if (178956970 >= _Count)
		{
			result = @new(_Count * 24);
			if (result != null)
			{
				return (ListNode*)result;
			}
		}
		RaiseAllocationFailure();
		return null;
	}
	/// <summary>
	/// Returns the allocator unchanged, like the other PassThrough methods.
	/// </summary>
	internal unsafe static MapNodeAllocator* PassThroughRangeEndAllocator(MapNodeAllocator* d)
	{
		return d;
	}
}
