/*
 * Static unsafe helpers that work on native-layout memory through raw pointers and fixed byte
 * offsets: allocator and element routines for node-based containers, character and string
 * routines, and the methods of a transport object. Node storage comes from the Allocate overloads
 * in 24-byte units and goes back through delete, while the Construct and Destroy overloads set up
 * or tear down elements inside those nodes. The std.tz element holds an int at offset 0 and a
 * handle slot at offset 4. Its constructors fill the int from a tuple's stored pointer and then
 * call CreateHandle, and its destroy overloads pass that slot to dbf. The TuN9GMvcV methods share
 * fields stored in the object itself, such as the byte at offset 16 that Open and Close write, the
 * counter at offset 120 and the uint at offset 116. GetStatus, GetInfo and GetReportedId cast
 * their parameters to WISCEBridgeParameters and call don before using any result.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Security;
using System.Security.Permissions;
internal unsafe partial class Module1
{ internal static unsafe std.uc* AddressOf(std.uc* _Val) { return &_Val[0]; } 
	/// <summary>
	/// The empty Destroy and TraitsDestroy overloads leave std.uc, std.qw and node-pointer elements
	/// untouched; among element destroys, only the std.tz overloads further down do any work, by
	/// passing the slot at offset 4 to dbf.
	/// </summary>
	internal static unsafe void Destroy(std.uh* self, std.uc* _Ptr) {  } 
	internal static unsafe std.qw* AddressOf(std.qw* _Val) { return &_Val[0]; } 
	internal static unsafe void Destroy(std.sh* self, std.qw* _Ptr) {  } 
	/// <summary>
	/// Reinterprets the first four bytes of the value as an int, so writes through the result
	/// change the value's leading bytes in place; nothing is copied.
	/// </summary>
	internal static unsafe int* AsIntPointer(std.uc* _Val) { return (int*)(((void*)&_Val[0])); } 
	internal static unsafe std.tq** AddressOf(std.tq** _Val) { return &_Val[0]; } 
	internal static unsafe void Destroy(std.uh* self, std.tq** _Ptr) {  } 
	internal static unsafe int* AsIntPointer(std.qw* _Val) { return (int*)(((void*)&_Val[0])); } 
	internal static unsafe std.qp** AddressOf(std.qp** _Val) { return &_Val[0]; } 
	internal static unsafe void Destroy(std.sh* self, std.qp** _Ptr) {  } 
	internal static unsafe int* AsIntPointer(std.tz* _Val) { return (int*)(((void*)&_Val[0])); } 
	internal static unsafe std.tz* AddressOf(std.tz* _Val) { return &_Val[0]; } 
	/// <summary>
	/// Exchanges the two bytes through a temporary; passing the same pointer twice leaves the byte
	/// unchanged.
	/// </summary>
	internal static unsafe void Swap(sbyte* _Left, sbyte* _Right) { sbyte _Tmp = *_Left; *_Left = *_Right; *_Right=_Tmp; } 
	/// <summary>
	/// _Done becomes true only after the copy, so the finally block calls delete on _Ptr only when
	/// the copy throws; a null _Ptr skips the copy and still counts as done. Every pointer-element
	/// Construct and TraitsConstruct overload below repeats this pattern.
	/// </summary>
	internal static unsafe void Construct(std.uh* self, std.tq** _Ptr, std.tq** _Val)
	{ bool _Done = false; try { if (_Ptr != null) *_Ptr = *_Val; _Done = true; } finally { if (!_Done) delete((void*)_Ptr, (void*)_Ptr); } }
	internal static unsafe void Construct(std.sh* self, std.qp** _Ptr, std.qp** _Val)
	{ bool _Done = false; try { if (_Ptr != null) *_Ptr = *_Val; _Done = true; } finally { if (!_Done) delete((void*)_Ptr, (void*)_Ptr); } }
	internal static unsafe std.tq* Allocate(uint _Count, std.tq* _Unused) { void* _Ptr = null; if (_Count==0) {} else if (178956970 < _Count) { eza(); return null;} else if (null == (_Ptr = @new(_Count * 24))) { eza(); return null;} return (std.tq*)_Ptr; } 
	internal static unsafe std.qp* Allocate(uint _Count, std.qp* _Unused) { void* _Ptr = null; if (_Count==0) {} else if (178956970 < _Count) { eza(); return null;} else if (null == (_Ptr = @new(_Count * 24))) { eza(); return null;} return (std.qp*)_Ptr; } 
	/// <summary>
	/// Clears the pointer at offset 0 and the uint count at offset 4, then calls bwe and stores its
	/// result as the pointer; _Al is not read.
	/// </summary>
	internal static unsafe std.kz* InitContainer(std.kz* self, KybVh0yencTYfYVHLO* _Al) { *(std.mq**)self = null; *(uint*)((byte*)self + 4) = (uint)(0); *(std.mq**)self = bwe((std.mg*)(self), null, null); return (self); } 
	/// <summary>
	/// Reads the count at offset 4, the same field that InitContainer zeroes and Swap exchanges.
	/// </summary>
	internal static unsafe bool IsEmpty(std.kz* self) { return (bool)((*(uint*)((byte*)self + 4) == 0) ? (1 != 0) : (0 != 0)); } 
	/// <summary>
	/// Swapping an object with itself does nothing. Otherwise ezk runs on both objects first, and
	/// then the pointer at offset 0 and the count at offset 4 are exchanged, so each object ends up
	/// with the other's nodes and size.
	/// </summary>
	internal static unsafe void Swap(std.kz* self, std.kz* _Right) { if (self != _Right) { ezk((rQq2ofFmJMWPc3vJ*)(self), (rQq2ofFmJMWPc3vJ*)(_Right));std.mq* _Vptr = *(std.mq**)self; *(std.mq**)self = *(std.mq**)_Right; *(std.mq**)_Right = _Vptr; uint _Vsize = *(uint*)((byte*)self + 4); *(uint*)((byte*)self + 4) = *(uint*)((byte*)_Right + 4); *(uint*)((byte*)_Right + 4) = _Vsize; } } 
	/// <summary>
	/// Stores the argument pointer in the first slot of self; the Get overloads read that slot
	/// back.
	/// </summary>
	internal static unsafe rgi7ShK.un* InitTuple(rgi7ShK.un* self, int* _This_arg) { *(int**)self = _This_arg; return self; } 
	/// <summary>
	/// Passes every argument straight to dhi without checks.
	/// </summary>
	internal static unsafe void Splice(std.kz* self, std.oq _Where, std.kz* _Right, std.oq _First, std.oq _Last, uint _Count) { dhi(self, _Where, _Right, _First, _Last, _Count); } 
	/// <summary>
	/// Nothing is copied between the two allocators.
	/// </summary>
	internal static unsafe void CopyAllocator(std.mg* self, std.mg* _Right) { } 
	/// <summary>
	/// The Forward and Move overloads return their argument pointer unchanged and never copy what
	/// it points to.
	/// </summary>
	internal static unsafe int* Forward(int* _Arg) { return _Arg; } 
	internal static unsafe GoqqATeZbLVeqjH* InitTuple(GoqqATeZbLVeqjH* self, int* _This_arg) { *(int**)self = _This_arg; return self; } 
	internal static unsafe o.ne* Forward(o.ne* _Arg) { return _Arg; } 
	internal static unsafe GoqqATeZbLVeqjH* Forward(GoqqATeZbLVeqjH* _Arg) { return _Arg; } 
	internal static unsafe GrMlaIH5AmS* Forward(GrMlaIH5AmS* _Arg) { return _Arg; } 
	internal static unsafe rgi7ShK.un* Forward(rgi7ShK.un* _Arg) { return _Arg; } 
	internal static unsafe void TraitsDestroy(std.um* _Al, std.uc* _Ptr) {  } 
	internal static unsafe void TraitsDestroy(std.sn* _Al, std.qw* _Ptr) {  } 
	internal static unsafe void TraitsDestroy(std.um* _Al, std.tq** _Ptr) {  } 
	internal static unsafe void TraitsDestroy(std.sn* _Al, std.qp** _Ptr) {  } 
	internal static unsafe sbyte* Forward(sbyte* _Arg) { return _Arg; } 
	internal static unsafe std.tq** Forward(std.tq** _Arg) { return _Arg; } 
	internal static unsafe void TraitsConstruct(std.um* _Al, std.tq** _Ptr, std.tq** _Val)
	{ bool _Done = false; try { if (_Ptr != null) *_Ptr = *_Val; _Done = true; } finally { if (!_Done) delete((void*)_Ptr, (void*)_Ptr); } }
	internal static unsafe std.qp** Forward(std.qp** _Arg) { return _Arg; } 
	internal static unsafe void TraitsConstruct(std.sn* _Al, std.qp** _Ptr, std.qp** _Val)
	{ bool _Done = false; try { if (_Ptr != null) *_Ptr = *_Val; _Done = true; } finally { if (!_Done) delete((void*)_Ptr, (void*)_Ptr); } }
	/// <summary>
	/// Every pair compares equal, and AllocatorsNotEqual below reports false for every pair;
	/// neither argument is read.
	/// </summary>
	internal static unsafe bool AllocatorsEqual(std.mh* _Left, std.mh* _Right) { return (bool)(true); } 
	internal static unsafe ut* InitTuple(ut* self, int* _Arg) { *(int**)self = _Arg; return self; } 
	internal static unsafe bool AllocatorsNotEqual(std.mh* _Left, std.mh* _Right) { return (bool)(false); } 
	/// <summary>
	/// Releases the node memory with delete without destroying any value inside it. Compare the
	/// FreeNode for std.tk, which calls dbf on the stored element first.
	/// </summary>
	internal static unsafe void FreeNode(std.te* self, std.tq* _Newnode)
	{
		delete(_Newnode); 
	}
	internal static unsafe void FreeNode(std.tn* self, std.tq* _Pnode)
	{
		delete(_Pnode); 
	}
	internal static unsafe void FreeNode(std.qn* self, std.qp* _Newnode)
	{
		delete(_Newnode); 
	}
	internal static unsafe void FreeNode(std.sf* self, std.qp* _Pnode)
	{
		delete(_Pnode); 
	}
	/// <summary>
	/// Reads the uint count at offset 4 of the container.
	/// </summary>
	internal static unsafe uint Size(std.tk* self) { return *(uint*)((byte*)self + 4); } 
	/// <summary>
	/// The element sits 16 bytes into the node and its handle slot sits 4 bytes into the element,
	/// so dbf receives the node address plus 20 before delete frees the node.
	/// </summary>
	internal static unsafe void FreeNode(std.tk* self, std.tw* _Newnode)
	{
		std.tz* _P = (std.tz*)((byte*)_Newnode + 16);dbf((tj*)((byte*)_P + 4)); delete(_Newnode); 
	}
	/// <summary>
	/// Follows the pointer at offset 0 and returns the address 8 bytes past it, a slot that holds a
	/// node pointer. LeftMost returns that pointer with no offset, so the two slots are offsets 0
	/// and 8 of the node it points to.
	/// </summary>
	internal static unsafe std.tw** RightMost(std.tk* self) { return (std.tw**)(*(byte**)self + 8); } 
	internal static unsafe void FreeNode(std.ur* self, std.tw* _Pnode)
	{
		delete(_Pnode); 
	}
	internal static unsafe std.uv* Rebind(std.uu* self, std.uv* _Al) {return _Al; } 
	/// <summary>
	/// Returns the address of the byte at offset 12 of the node, so callers can read or change it
	/// in place.
	/// </summary>
	internal static unsafe sbyte* ColorOf(std.tw* _Pnode) { return (sbyte*)((byte*)_Pnode + 12); } 
	/// <summary>
	/// Zeroes only the first int. Destroy and Tidy below cast self to std.ua and call dji and djj,
	/// and the std.pt and std.ta pairs follow the same shape with djk and djl.
	/// </summary>
	internal static unsafe std.tb* Construct(std.tb* self) {
		*(int*)self = 0; 
		return (self); 
	}
	internal static unsafe std.tb* Destroy(std.tb* self) {
		dji((std.ua*)(self)); 
		return (self); 
	}
	internal static unsafe std.tb* Tidy(std.tb* self) {
		djj((std.ua*)(self)); 
		return (self); 
	}
	internal static unsafe std.pt* Construct(std.pt* self) {
		*(int*)self = 0; 
		return (self); 
	}
	internal static unsafe std.pt* Destroy(std.pt* self) {
		djk((std.qx*)(self)); 
		return (self); 
	}
	internal static unsafe std.ta* Construct(std.ta* self) {
		*(int*)self = 0; 
		return (self); 
	}
	internal static unsafe std.ta* Destroy(std.ta* self) {
		djl((std.ud*)(self)); 
		return (self); 
	}
	internal static unsafe std.tw** LeftMost(std.tk* self) {
		return *(std.tw***)self; 
	}
	internal static unsafe std.uv* CopyAllocator(std.uv* self) { return (self); } 
	internal static unsafe std.tw* Allocate(std.uv* self, uint _Count) { // allocate storage for _Count elements of type _Ty
		void* _Ptr = null; 
		// Same limits as the other Allocate overloads: zero yields null without calling eza, while
		// counts above 178956970 or a null result from @new call eza.
		if (_Count==0){} 
		else if (178956970 < _Count) { eza(); return null;} 
		else if ((_Ptr = @new(_Count * 24)) == null) { eza(); return null;} 
		return (std.tw*)_Ptr; 
	}
	/// <summary>
	/// _Count is ignored and delete alone frees the block, so a count that differs from the
	/// allocation changes nothing.
	/// </summary>
	internal static unsafe void Deallocate(std.uv* self, std.tw* _Ptr, uint _Count) { // deallocate object at _Ptr, ignore size
		delete(_Ptr); 
	}
	internal static unsafe std.ua* Construct(std.ua* self) {
		*(int*)self = 0; 
		return (self); 
	}
	internal static unsafe std.qx* Construct(std.qx* self) {
		*(int*)self = 0; 
		return (self); 
	}
	internal static unsafe std.ud* Construct(std.ud* self) {
		*(int*)self = 0; 
		return (self); 
	}
	internal static unsafe std.uw* CopyAllocator(std.uw* self) { return (self); } 
	internal static unsafe void Deallocate(std.uw* self, std.tw* _Ptr, uint _Count) { // deallocate object at _Ptr, ignore size
		delete(_Ptr); 
	}
	internal static unsafe std.tw* Allocate(std.uw* self, uint _Count) { // allocate storage for _Count elements of type _Ty
		void* _Ptr = null; 
		if (_Count==0){} 
		else if (178956970 < _Count) { eza(); return null;} 
		else if ((_Ptr = @new(_Count * 24)) == null) { eza(); return null;} 
		return (std.tw*)_Ptr; 
	}
	/// <summary>
	/// Orders by the pointed-to int values with a plain signed comparison; equal values give false
	/// in both directions.
	/// </summary>
	internal static unsafe bool Less(sz* self, int* _Left, int* _Right) { return (bool)(*_Left < *_Right); } 
	internal static unsafe GS3twVppvN7oZj* InitTuple(GS3twVppvN7oZj* self, int* _Arg) { *(int**)self = _Arg; return self; } 
	/// <summary>
	/// Casts self to std.um and hands every argument to dly; the std.sh and std.uv overloads below
	/// do the same through dmb and dme.
	/// </summary>
	internal static unsafe void Construct(std.uh* self, std.uc* _Ptr, o.ne* _Tag, GoqqATeZbLVeqjH* _Val1, GrMlaIH5AmS* _Args) { dly((std.um*)(self), _Ptr, _Tag, _Val1, _Args); } 
	internal static unsafe std.uc* Forward(std.uc* _Arg) { return _Arg; } 
	internal static unsafe void Construct(std.sh* self, std.qw* _Ptr, o.ne* _Tag, GoqqATeZbLVeqjH* _Val1, GrMlaIH5AmS* _Args) { dmb((std.sn*)(self), _Ptr, _Tag, _Val1, _Args); } 
	internal static unsafe std.qw* Forward(std.qw* _Arg) { return _Arg; } 
	internal static unsafe void Construct(std.uv* self, std.tz* _Ptr, o.ne* _Tag, rgi7ShK.un* _Val1, GrMlaIH5AmS* _Args) { dme((std.uw*)(self), _Ptr, _Tag, _Val1, _Args); } 
	internal static unsafe std.tz* Forward(std.tz* _Arg) { return _Arg; } 
	internal static unsafe void Destroy(std.um* self, std.uc* _Ptr) {  } 
	internal static unsafe void Destroy(std.sn* self, std.qw* _Ptr) {  } 
	internal static unsafe void Destroy(std.um* self, std.tq** _Ptr) {  } 
	internal static unsafe void Destroy(std.sn* self, std.qp** _Ptr) {  } 
	internal static unsafe void Construct(std.um* self, std.tq** _Ptr, std.tq** _Val)
	{ bool _Done = false; try { if (_Ptr != null) *_Ptr = *_Val; _Done = true; } finally { if (!_Done) delete((void*)_Ptr, (void*)_Ptr); } }
	internal static unsafe void Construct(std.sn* self, std.qp** _Ptr, std.qp** _Val)
	{ bool _Done = false; try { if (_Ptr != null) *_Ptr = *_Val; _Done = true; } finally { if (!_Done) delete((void*)_Ptr, (void*)_Ptr); } }
	internal static unsafe bool AllocatorsEqual(std.mw* _Left, std.mw* _Right) { return (bool)(true); } 
	/// <summary>
	/// Leaves the int at offset 0 alone and passes only the slot at offset 4 to dbf.
	/// </summary>
	internal static unsafe void Destroy(std.uv* self, std.tz* _Ptr) { dbf((tj*)((byte*)_Ptr + 4)); } 
	internal static unsafe std.tw** AddressOf(std.tw** _Val) { return &_Val[0]; } 
	internal static unsafe void Construct(std.uv* self, std.tw** _Ptr, std.tw** _Val)
	{ bool _Done = false; try { if (_Ptr != null) *_Ptr = *_Val; _Done = true; } finally { if (!_Done) delete((void*)_Ptr, (void*)_Ptr); } }
	internal static unsafe void Destroy(std.uv* self, std.tw** _Ptr) {  } 
	internal static unsafe std.tw* Allocate(uint _Count, std.tw* _Unused) { void* _Ptr = null; if (_Count==0) {} else if (178956970 < _Count) { eza(); return null;} else if (null == (_Ptr = @new(_Count * 24))) { eza(); return null;} return (std.tw*)_Ptr; } 
	/// <summary>
	/// These MaxSize and TraitsMaxSize overloads return the same limit that Allocate enforces:
	/// 178956970, the largest count whose size at 24 bytes per element fits in a uint.
	/// </summary>
	internal static unsafe uint MaxSize(std.te* self) { return 178956970u; } 
	internal static unsafe uint MaxSize(std.qn* self) { return 178956970u; } 
	internal static unsafe uint MaxSize(std.tk* self) { return 178956970u; } 
	/// <summary>
	/// Runs the same djj call that Tidy performs for std.tb; the std.qo and std.tf overloads below
	/// call djk and djl, like the std.pt and std.ta destroys.
	/// </summary>
	internal static unsafe std.tl* Destroy(std.tl* self) {
		djj((std.ua*)(self)); 
		return (self); 
	}
	internal static unsafe std.qo* Destroy(std.qo* self) {
		djk((std.qx*)(self)); 
		return (self); 
	}
	internal static unsafe std.tf* Destroy(std.tf* self) {
		djl((std.ud*)(self)); 
		return (self); 
	}
	internal static unsafe uint MaxSize(std.uh* self) { return 178956970u; } 
	internal static unsafe uint MaxSize(std.sh* self) { return 178956970u; } 
	internal static unsafe uint MaxSize(std.uv* self) { return 178956970u; } 
	internal static unsafe uint TraitsMaxSize(std.um* _Al) { return 178956970u; } 
	internal static unsafe uint TraitsMaxSize(std.sn* _Al) { return 178956970u; } 
	internal static unsafe uint TraitsMaxSize(std.uw* _Al) { return 178956970u; } 
	internal static unsafe uint MaxSize(std.um* self) { return 178956970u; } 
	internal static unsafe uint MaxSize(std.sn* self) { return 178956970u; } 
	internal static unsafe uint MaxSize(std.uw* self) { return 178956970u; } 
	internal static unsafe void TraitsConstruct(std.um* _Al, std.uc* _Ptr, o.ne* _Tag, GoqqATeZbLVeqjH* _Val1, GrMlaIH5AmS* _Args) { dly(_Al, _Ptr, _Tag, _Val1, _Args); } 
	/// <summary>
	/// Returns the node unchanged; _Val is not read.
	/// </summary>
	internal static unsafe std.tq* PassNode(std.te* self, std.tq* _Node, std.uc* _Val) { return _Node; } 
	internal static unsafe void TraitsConstruct(std.sn* _Al, std.qw* _Ptr, o.ne* _Tag, GoqqATeZbLVeqjH* _Val1, GrMlaIH5AmS* _Args) { dmb(_Al, _Ptr, _Tag, _Val1, _Args); } 
	internal static unsafe std.qp* PassNode(std.qn* self, std.qp* _Node, std.qw* _Val) { return _Node; } 
	internal static unsafe void TraitsConstruct(std.uw* _Al, std.tz* _Ptr, o.ne* _Tag, rgi7ShK.un* _Val1, GrMlaIH5AmS* _Args) { dme(_Al, _Ptr, _Tag, _Val1, _Args); } 
	internal static unsafe std.tw* PassNode(std.tk* self, std.tw* _Node, std.tz* _Val) { return _Node; } 
	internal static unsafe void TraitsDestroy(std.uw* _Al, std.tz* _Ptr) { dbf((tj*)((byte*)_Ptr + 4)); } 
	internal static unsafe std.tw** PointerOf(std.tw** _Val) { return &_Val[0]; } 
	internal static unsafe void TraitsConstruct(std.uw* _Al, std.tw** _Ptr, std.tw** _Val)
	{ bool _Done = false; try { if (_Ptr != null) *_Ptr = *_Val; _Done = true; } finally { if (!_Done) delete((void*)_Ptr, (void*)_Ptr); } }
	internal static unsafe void TraitsDestroy(std.uw* _Al, std.tw** _Ptr) {  } 
	internal static unsafe std.tf* Forward(std.tf* _Arg) { return _Arg; } 
	internal static unsafe std.tf* Move(std.tf* _Arg) { return _Arg; } 
	internal static unsafe std.qo* Forward(std.qo* _Arg) { return _Arg; } 
	internal static unsafe std.qo* Move(std.qo* _Arg) { return _Arg; } 
	internal static unsafe std.tl* Forward(std.tl* _Arg) { return _Arg; } 
	internal static unsafe std.tl* Move(std.tl* _Arg) { return _Arg; } 
	internal static unsafe void Destroy(std.uw* self, std.tz* _Ptr) { dbf((tj*)((byte*)_Ptr + 4)); } 
	internal static unsafe void Construct(std.uw* self, std.tw** _Ptr, std.tw** _Val)
	{ bool _Done = false; try { if (_Ptr != null) *_Ptr = *_Val; _Done = true; } finally { if (!_Done) delete((void*)_Ptr, (void*)_Ptr); } }
	internal static unsafe void Destroy(std.uw* self, std.tw** _Ptr) {  } 
	/// <summary>
	/// Bit 0 of _Flags decides whether the memory is freed after dbf runs on the handle slot: 1
	/// frees it, and 0 only destroys. The pointer is returned in both cases, so after a freeing
	/// call it must not be dereferenced.
	/// </summary>
	internal static unsafe void* DeletingDestroy(std.tz* self, uint _Flags) {
		dbf((tj*)((byte*)self + 4)); if ((_Flags & 0x01) != 0) delete(self); 
		return (std.tz*)(self); 
	}
	internal static unsafe void Destroy(std.tz* self)
	{ // destroy object at ptr
		dbf((tj*)((byte*)self + 4)); 
	}
	/// <summary>
	/// Copies just the first 4 bytes from _Right into self.
	/// </summary>
	internal static unsafe GoqqATeZbLVeqjH* Assign(GoqqATeZbLVeqjH* self, GoqqATeZbLVeqjH* _Right) { *(int*)self = *(int*)_Right; return self; } 
	internal static unsafe rgi7ShK.un* Assign(rgi7ShK.un* self, rgi7ShK.un* _Right) { *(int*)self = *(int*)_Right; return self; } 
	/// <summary>
	/// Copies the int that _Val1's stored pointer targets into offset 0, then allocates a fresh
	/// handle into offset 4; _Tag and _Val2 are not read.
	/// </summary>
	internal static unsafe std.tz* Construct(std.tz* self, o.ne _Tag, rgi7ShK.un* _Val1, GrMlaIH5AmS* _Val2)
	{	*(int*)self = **(int**)_Val1;
		CreateHandle((tj*)((byte*)self + 4)); return (self); 
	}
	/// <summary>
	/// Returns the same address under the tail type; no offset is applied.
	/// </summary>
	internal static unsafe GrMlaIH5AmS* TailOf(GoqqATeZbLVeqjH* self) { return (GrMlaIH5AmS*)(self); } 
	internal static unsafe GrMlaIH5AmS* TailOf(rgi7ShK.un* self) { return (GrMlaIH5AmS*)(self); } 
	internal static unsafe int* Move(int* _Arg) { return _Arg;} 

    /// <summary>
    /// Same steps as the tagged overload above; the two sequence arguments and _Val2 are not read.
    /// </summary>
    internal static unsafe std.tz* Construct(std.tz* self, rgi7ShK.un* _Val1, GrMlaIH5AmS* _Val2, lzC9WeqFnda5.hUPbEWav6XHm _Seq1, lSheZrdoxyZkQSFv8.hCiYFeapeQa _Seq2)
	{	*(int*)self = **(int**)_Val1;
		CreateHandle((tj*)((byte*)self + 4)); 
		return (std.tz*)(self); 
	}
	/// <summary>
	/// GCHandle.Alloc(null) yields a Normal handle whose target is null. Its raw value is stored in
	/// the first slot of self, and the handle stays allocated until Free is called on it.
	/// </summary>
	[SecuritySafeCritical]
	[DebuggerStepThrough]
	internal static unsafe tj* CreateHandle(tj* self)
	{	IntPtr _Hnd = (IntPtr)GCHandle.Alloc(null);
		*(void**)self = _Hnd.ToPointer();
		return (self);
    }
	internal static unsafe GoqqATeZbLVeqjH* Move(GoqqATeZbLVeqjH* _Arg) { return _Arg; } 
	/// <summary>
	/// Reads back the int pointer that InitTuple stored in the first slot.
	/// </summary>
	internal static unsafe int* Get(GoqqATeZbLVeqjH* _Tuple) { return *(int**)_Tuple; } 
	internal static unsafe rgi7ShK.un* Move(rgi7ShK.un* _Arg) { return _Arg; } 
	internal static unsafe int* Get(rgi7ShK.un* _Tuple) { return *(int**)_Tuple; } 
	/// <summary>
	/// Forwards both strings to fdh and returns its result unchanged.
	/// </summary>
	internal static unsafe sbyte* strstr(sbyte* _Str, sbyte* _SubStr) { return (fdh(_Str, _SubStr)); } 
	/// <summary>
	/// Scans at most _N chars and returns the first match or null; a zero _N returns null without
	/// reading memory.
	/// </summary>
	internal static unsafe char* wmemchr(char* _S, char _C, uint _N)
	{	for (; 0 < _N; ++_S, --_N)
			if (*_S == _C)
				return (_S);
		return null;
    }
	/// <summary>
	/// Counts characters until the terminating '\0'; "ab" returns 2.
	/// </summary>
	internal static unsafe uint Length(char*/*[]*/ _First)
	{	// find length of char NTBS
		uint _Count = 0;
		while (_First[_Count] != '\0') ++_Count;
		return (_Count);
	}
	/// <summary>
	/// Compares each char against the single char at _Ch; a zero _Count returns null at once.
	/// </summary>
	internal static unsafe char* Find(char* _First, uint _Count, char* _Ch)
	{	// find first occurrence of _Ch in [_First, _First + _Count)
		for (; 0 < _Count; ++_First, --_Count)
			if (*_First == *_Ch)
				return (_First);
		return (null);
	}
	/// <summary>
	/// The first differing byte decides, and bytes are compared as unsigned through ToIntType. For
	/// example, "ab" against "ac" with _Count 2 matches 'a', then 98 &lt; 99 gives -1, and 0x80
	/// against 0x01 gives +1. A zero _Count returns 0.
	/// </summary>
	internal static unsafe int Compare(sbyte*/*[]*/ _First1, sbyte* _First2, uint _Count)
	{ // order [_First1, _First1 + _Count) with [_First2, ...) 
		for (int _Ans = 0; 0 < _Count; --_Count)
		{	byte _Left = (byte)ToIntType(_First1);
			byte _Right = (byte)ToIntType(_First2);
			if (_Left == _Right)
			{	// advance and loop
				++_First1;
				++_First2;
				}
			else if (_Left < _Right)
				return (-1);
			else
				return (+1);
			}
		return (0);
		}
	internal static unsafe bool Eq(sbyte* _Left, sbyte* _Right) { return (bool)(*_Left == *_Right); } 
	/// <summary>
	/// Truncates the int to its low byte.
	/// </summary>
	internal static unsafe sbyte ToCharType(int* _Meta) {return ((sbyte)(*_Meta)); } 
	/// <summary>
	/// Going through byte maps negative chars to 128..255, so (sbyte)-1 becomes 255 and never the
	/// -1 that Eof returns.
	/// </summary>
	internal static unsafe int ToIntType(sbyte* _Ch) { return ((byte)(*_Ch)); } 
	internal static unsafe bool EqIntType(int* _Left, int* _Right) { return (bool)(*_Left == *_Right); } 
	/// <summary>
	/// Maps the end-of-file code -1 to 0 and passes every other value through.
	/// </summary>
	internal static unsafe int NotEof(int* _Meta) { return (*_Meta != -1 ? *_Meta : 0); } 
	internal static int Eof()
	{ // return end-of-file code
		return (-1); 
	}
	/// <summary>
	/// Calls ezn with 8192 &gt;&gt; 2 = 2048 and 14336 &gt;&gt; 2 = 3584, then returns the same
	/// stream object.
	/// </summary>
	internal static unsafe d04EfBMWQ.Kv* Hex(d04EfBMWQ.Kv* _Iosbase) {
		ezn(_Iosbase, (int)(8192) >> 2, (int)(14336) >> 2); return (_Iosbase); } 
	/// <summary>
	/// Returns a fixed transport type value whatever state self holds.
	/// </summary>
	internal static unsafe Miratia.WISCE.Common.WM_TRANSPORT_TYPE TransportType(TuN9GMvcV* self) { return ((Miratia.WISCE.Common.WM_TRANSPORT_TYPE)512); } 

    /// <summary>
    /// Ignores its arguments and always reports status 0.
    /// </summary>
    internal static unsafe lySffHdYCU6v.RXpf4P79x7rrH Control(TuN9GMvcV* self, Miratia.WISCE.Common.CommunicationParameters parameters, dd.RycHAZeBJXnOL flags)
	{
		return ((lySffHdYCU6v.RXpf4P79x7rrH)(0)); 
		}
	/// <summary>
	/// Pre-increments the uint at offset 120 and returns the new value, so the call after the field
	/// holds 0 returns 1, and 4294967295 wraps to 0. CurrentSequence reads the same field without
	/// changing it.
	/// </summary>
	internal static unsafe uint NextSequence(TuN9GMvcV* self) { return (*(uint*)((byte*)self + 120) = (uint)(*(uint*)((byte*)self + 120) + 1)); } 
	internal static unsafe uint CurrentSequence(TuN9GMvcV* self) { return (*(uint*)((byte*)self + 120)); } 
	/// <summary>
	/// Passes the member at offset 84 to fap and succeeds when the result is at least 258.
	/// CheckLevel259 raises the threshold by one, so a result of exactly 258 passes only this
	/// check.
	/// </summary>
	internal static unsafe bool CheckLevel258(TuN9GMvcV* self) { return ((bool)( 258 <= fap((KMWXup8Pi7*)((byte*)self + 84)))); } 
    internal static unsafe bool CheckLevel259(TuN9GMvcV* self) { return ((bool)( 259 <= fap((KMWXup8Pi7*)((byte*)self + 84)))); }	
	/// <summary>
	/// Reads the byte at offset 24; any nonzero value counts as active.
	/// </summary>
	internal static unsafe bool IsActive(TuN9GMvcV* self) { return (*((byte*)self + 24) != 0); } 
	/// <summary>
	/// Calls caw on the member at offset 4 with true and 0.
	/// </summary>
	internal static unsafe void Destroy(KMWXup8Pi7* self){
		caw((std.kx*)((byte*)self + 4), (bool)(1 != 0), (uint)(0));
		}
	/// <summary>
	/// Copies the int at offset 0, then the member at offset 4 through cca, then the int at offset
	/// 28, in that order.
	/// </summary>
	internal static unsafe KMWXup8Pi7* Assign(KMWXup8Pi7* self, KMWXup8Pi7* _Right)
	{
		{ *(int*)self = *(int*)_Right;
		cca((std.kx*)((byte*)self + 4), (std.kx*)((byte*)_Right + 4)); *(int*)((byte*)self + 28) = *(int*)((byte*)_Right + 28); }
		return self; 
		}
	/// <summary>
	/// Sets the byte at offset 16 to 1 and reports status 0 without reading parameters; Close sets
	/// the byte back to 0.
	/// </summary>
	internal static unsafe lySffHdYCU6v.RXpf4P79x7rrH Open(TuN9GMvcV* self, Miratia.WISCE.Common.CommunicationParameters parameters) 
		{
		*((sbyte*)self + 16) = (sbyte)(1); 
		return ((lySffHdYCU6v.RXpf4P79x7rrH)(0)); 
		}
	internal static unsafe void Close(TuN9GMvcV* self, Miratia.WISCE.Common.CommunicationParameters parameters)
	{
		*((sbyte*)self + 16) = (sbyte)(0); 
		}
	/// <summary>
	/// Fixed block size of 512, whatever state self holds.
	/// </summary>
	internal static unsafe ushort GetBlockSize(TuN9GMvcV* self) { return ((ushort)512); } 
	/// <summary>
	/// Maps don's result to a status: exactly 0 gives 0, and any other result, positive values
	/// included, gives 512.
	/// </summary>
	internal static unsafe dd.RycHAZeBJXnOL GetStatus(TuN9GMvcV* self, Miratia.WISCE.Common.CommunicationParameters parameters)
	{ // Transport status
		dd.RycHAZeBJXnOL rtStatus = (dd.RycHAZeBJXnOL)(0);
		// An explicit cast, so parameters of another runtime type throw InvalidCastException
		// before don runs; GetInfo and GetReportedId cast the same way.
		Miratia.WISCE.Common.WISCEBridgeParameters myParams = (Miratia.WISCE.Common.WISCEBridgeParameters)(parameters);
		return ((don(self, myParams ) == (lySffHdYCU6v.RXpf4P79x7rrH)(0)) ? (rtStatus) : ((dd.RycHAZeBJXnOL)(512))); 
		}
	/// <summary>
	/// Fixed protocol version of 15.
	/// </summary>
	internal static unsafe ushort GetProtocolVersion(TuN9GMvcV* self) { return ((ushort)15); } 
	/// <summary>
	/// Calls GetInfo with a null info pointer, so only its success flag is used. On success the
	/// value 4 is ORed into the uint at offset 4 of pInfo; otherwise that single bit is cleared and
	/// the other bits stay. Example: 0x3 becomes 0x7 on success, and 0x7 becomes 0x3 on failure.
	/// </summary>
	internal static unsafe void UpdateInfo(TuN9GMvcV* self, Miratia.WISCE.Common.CommunicationParameters parameters, K8aZRo74jJioRk.TePsjd3PQ* pInfo)
	{// Return information about the configuration
		if (GetInfo(self, parameters, null ))
			*(uint*)((byte*)pInfo + 4) = (uint)(*(uint*)((byte*)pInfo + 4) |
				((uint)(4)));
		else
			*(uint*)((byte*)pInfo + 4) = (uint)(*(uint*)((byte*)pInfo + 4) &
				(~(uint)(4)));
		}
	/// <summary>
	/// Ignores the address and parameters and reports status 0.
	/// </summary>
	internal static unsafe lySffHdYCU6v.RXpf4P79x7rrH SetAddress(TuN9GMvcV* self, Miratia.WISCE.Common.CommunicationParameters parameters, int address)
	{ // Configuration (but ignore bridge configuration)
		return ((lySffHdYCU6v.RXpf4P79x7rrH)(0)); 
		}
	/// <summary>
	/// Any non-negative status from don loads the uint at offset 116, but only a status of exactly
	/// 0 fills pInfo and returns true. A positive status loads the value and still returns false.
	/// </summary>
	internal static unsafe bool GetInfo(TuN9GMvcV* self, Miratia.WISCE.Common.CommunicationParameters parameters, ba.KCrYpKOHDS4ZvCy* pInfo)
	{
		bool rtOK = false ;
		uint rtValue = default; Miratia.WISCE.Common.WISCEBridgeParameters myParams = (Miratia.WISCE.Common.WISCEBridgeParameters)(parameters); 
		lySffHdYCU6v.RXpf4P79x7rrH status = (lySffHdYCU6v.RXpf4P79x7rrH)(don(self, myParams ));
		if (status >= (lySffHdYCU6v.RXpf4P79x7rrH)(0))
			rtValue = *(uint*)((byte*)self + 116);
		if (( lySffHdYCU6v.RXpf4P79x7rrH)(0) == status)
		{
			// A null pInfo, as UpdateInfo passes, skips the writes but still returns true.
			if (pInfo!=null)
			{
				*(uint*)pInfo = (uint)((uint)(rtValue));
				*(int*)((byte*)pInfo + 8) = 22349;
				}
			rtOK = true ;
			}
		return (rtOK); 
		}
	/// <summary>
	/// pReportedID is written only when don's status is non-negative, so a negative status leaves
	/// the caller's value as it was; the status is returned either way. Unlike GetInfo, a positive
	/// status still delivers the value.
	/// </summary>
	internal static unsafe lySffHdYCU6v.RXpf4P79x7rrH GetReportedId(TuN9GMvcV* self, Miratia.WISCE.Common.CommunicationParameters parameters, uint* pReportedID)
	{ // Get the Bridge ID
		lySffHdYCU6v.RXpf4P79x7rrH status;
		Miratia.WISCE.Common.WISCEBridgeParameters myParams = (Miratia.WISCE.Common.WISCEBridgeParameters)(parameters); 
		if (0 <= (int)(status = don(self, myParams )))
			*pReportedID = *(uint*)((byte*)self + 116);
		return (status); 
		}
	/// <summary>
	/// Works on the member 80 bytes into self: dqv runs on it first, then ezq runs on the same
	/// address viewed as std.lh.
	/// </summary>
	internal static unsafe void Destroy(std.wn* self)
	{ std.wn* _Mytree = (std.wn*)((byte*)self + 80); dqv(_Mytree); ezq((std.lh*)_Mytree); }
	/// <summary>
	/// Values 0 to 9 map to '0'..'9' and 10 to 15 map to 'A'..'F', so 11 gives 11 - 10 + 'A' = 'B'.
	/// Values of 16 or more fall through both branches and return 0.
	/// </summary>
	internal static unsafe sbyte ToHexDigit(TuN9GMvcV* self, int value)
	{ // Convert an int to a hex digit
        sbyte A = (sbyte)(0);
                if (value < 10) A = (sbyte)(value + '0'); // convert to a number
                else if (value < 16)
                    A = (sbyte)(value - 10 + 'A');
		return A;
		} 
}
