/*
 * Static helpers that connect native memory layouts with managed objects, reading and writing
 * fields at fixed byte offsets, with addresses kept in 32-bit slots. Managed XML objects are
 * reached from native holder structs through GCHandles. An Alloc helper puts a new empty handle in
 * the holder, Set and Get replace or read its target, and Free releases it and zeroes the slot, so
 * each holder must be allocated before use and freed once. Wrapper structs point to their holder,
 * and releasing a wrapper frees the handle before deleting the holder. String helpers measure
 * zero-terminated text and choose between an inline buffer and a heap pointer by a capacity field,
 * while checked-add, alignment and surrogate helpers do small numeric work.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Each of the seven ReturnL*Handle methods returns the handle it was given and never reads the
	/// category name pointer.
	/// </summary>
	internal static unsafe ATL.CategoryHandleC* ReturnLcHandle(ATL.CategoryHandleC* handle, sbyte* _pszCategoryName)
	{
		return handle;
	}

	internal static unsafe ATL.CategoryHandleE* ReturnLeHandle(ATL.CategoryHandleE* handle, sbyte* _pszCategoryName)
	{
		return handle;
	}

	internal static unsafe ATL.CategoryHandleG* ReturnLgHandle(ATL.CategoryHandleG* handle, sbyte* _pszCategoryName)
	{
		return handle;
	}

	internal static unsafe ATL.CategoryHandleI* ReturnLiHandle(ATL.CategoryHandleI* handle, sbyte* _pszCategoryName)
	{
		return handle;
	}

	internal static unsafe ATL.CategoryHandleK* ReturnLkHandle(ATL.CategoryHandleK* handle, sbyte* _pszCategoryName)
	{
		return handle;
	}

	internal static unsafe ATL.CategoryHandleM* ReturnLmHandle(ATL.CategoryHandleM* handle, sbyte* _pszCategoryName)
	{
		return handle;
	}

	internal static unsafe ATL.CategoryHandleO* ReturnLoHandle(ATL.CategoryHandleO* handle, sbyte* _pszCategoryName)
	{
		return handle;
	}

	/// <summary>
	/// Writes left plus right to the result only when the sum fits in 32 bits, and then returns 0.
	/// Otherwise the result is left untouched and a fixed negative code is returned. The test is
	/// written as MaxValue minus left, so the check itself cannot wrap: left 0xFFFFFFF0 and right
	/// 0x20 give a headroom of 15, which is less than 32, so the call fails.
	/// </summary>
	internal static unsafe int AddUintChecked(uint* _ptResult, uint _tLeft, uint _tRight)
	{
		if (uint.MaxValue - _tLeft >= _tRight)
		{
			*(int*)_ptResult = (int)(_tLeft + _tRight);
			return 0;
		}
		return -2147024362;
	}

	/// <summary>
	/// Signed version with the same contract: it stores the sum and returns 0 when int.MaxValue
	/// minus left is at least right. For example, 2147483600 plus 40 passes because the headroom is
	/// 47, while plus 50 returns the negative code with nothing written.
	/// </summary>
	internal static unsafe int AddIntChecked(int* _ptResult, int _tLeft, int _tRight)
	{
		if (int.MaxValue - _tLeft >= _tRight)
		{
			*_ptResult = _tLeft + _tRight;
			return 0;
		}
		return -2147024362;
	}

	internal static unsafe void ReleaseHo(ATL.ReleasableHandle* handle)
	{
		djw(handle);
	}

	/// <summary>
	/// Rounds n up to the next multiple of nAlign by adding nAlign minus one and clearing the low
	/// bits, which works only when nAlign is a power of two. With nAlign 8, n 10 becomes 17 and
	/// masks to 16, while n 16 becomes 23 and stays at 16.
	/// </summary>
	internal static int AlignSize(int n, uint nAlign)
	{
		return (int)(nAlign + n) - 1 & ~((int)nAlign - 1);
	}

	/// <summary>
	/// Returns false for any pair without reading either holder.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsNeverEqual(std.ByteStringHolder* _Left, std.ByteStringHolder* _Right)
	{
		return false;
	}

	internal static unsafe std.AnsiString* ReturnEuArg(std.AnsiString* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.ByteStringHolder* ReturnIxArg(std.ByteStringHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.IteratorHandle* ReturnIvFromJm(std.IteratorHandle* self, std.AllocatorMHandle* _Right)
	{
		return self;
	}

	internal static unsafe std.ByteStringHolder* ReturnIxFromJb(std.ByteStringHolder* self, std.AllocatorBHandle* _Right)
	{
		return self;
	}

	internal static unsafe void ResetIxPair(std.ByteStringHolder* _Left, std.ByteStringHolder* _Right)
	{
	}

	internal static unsafe char** ReturnCharPtrPtr(char** _Val)
	{
		return _Val;
	}

	internal static unsafe void StoreCharPointer(std.IteratorHandle* self, char** _Ptr)
	{
	}

	internal static unsafe char* ReturnCharPtr(char* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe sbyte** ReturnSbytePtrPtr(sbyte** _Val)
	{
		return _Val;
	}

	internal static unsafe void StoreSbytePointer(std.ByteStringHolder* self, sbyte** _Ptr)
	{
	}

	internal static unsafe sbyte* ReturnSbytePtr(sbyte* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Copies the 32-bit address held in source into the slot at _Ptr, and skips the write when
	/// _Ptr is null; self is not read. The char, Jb and Jm copy helpers below follow the same
	/// pattern.
	/// </summary>
	internal static unsafe void CopySbytePointer(std.ByteStringHolder* self, sbyte** _Ptr, sbyte** source)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)source;
		}
	}

	internal static unsafe void CopyCharPointer(std.IteratorHandle* self, char** _Ptr, char** source)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)source;
		}
	}

	internal static unsafe std.IteratorHandle* ReturnIvArg(std.IteratorHandle* _Arg)
	{
		return _Arg;
	}

	internal static unsafe sbyte* ReturnSbyteArg(sbyte* _Val)
	{
		return _Val;
	}

	internal static unsafe std.ByteStringHolder* ReturnIxPtr(std.ByteStringHolder* self)
	{
		return self;
	}

	internal static unsafe std.BxtyContainerA.StdBxtyIq* ReturnBxtyIq(std.BxtyContainerA.StdBxtyIq* self)
	{
		return self;
	}

	internal static unsafe std.BxtyContainerB.StdBxtyIr* ReturnBxtyIr(std.BxtyContainerB.StdBxtyIr* self)
	{
		return self;
	}

	/// <summary>
	/// Compares the first 32-bit field of both holders, which is the address each stores. Two
	/// holders are therefore equal when they refer to the same location, whatever text lies there.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsSameCg(std.CStringHolder* self, std.CStringHolder* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	/// <summary>
	/// Subtracts the stored addresses, so the sign gives their order: 0x1010 minus 0x1000 gives 16,
	/// a positive distance in bytes.
	/// </summary>
	internal static unsafe int CompareCg(std.CStringHolder* self, std.CStringHolder* _Right)
	{
		return *(int*)self - *(int*)_Right;
	}

	internal static unsafe int CompareCcCg(std.IteratorCounter* self, std.CStringHolder* _Right)
	{
		return *(int*)self - *(int*)_Right;
	}

	/// <summary>
	/// Reads the holder's first field and returns it as a byte pointer, the same way GetCgPointer
	/// does.
	/// </summary>
	internal static unsafe sbyte* GetCcPointer(std.IteratorCounter* self)
	{
		return (sbyte*)*(int*)self;
	}

	internal static unsafe void ResetCg(std.CStringHolder* self, std.CStringHolder* other)
	{
	}

	internal static unsafe sbyte* GetCgPointer(std.CStringHolder* self)
	{
		return (sbyte*)*(int*)self;
	}

	internal static unsafe std.IteratorHandle* ReturnIvPtr(std.IteratorHandle* _Arg)
	{
		return _Arg;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AlwaysTrueIx(std.ByteStringHolder* _Left, std.ByteStringHolder* _Right)
	{
		return true;
	}

	internal static unsafe std.ByteStringHolder* ReturnIxPtrArg(std.ByteStringHolder* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.AllocatorMHandle* ReturnJmArg(std.AllocatorMHandle* _Arg)
	{
		return _Arg;
	}

	internal static unsafe std.AllocatorBHandle* ReturnJbArg(std.AllocatorBHandle* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ResetIxWithTag(std.ByteStringHolder* _Left, std.ByteStringHolder* _Right, std.ConstructTag _Tag)
	{
	}

	internal static unsafe void StoreCharPtrJm(std.AllocatorMHandle* _Al, char** _Ptr)
	{
	}

	internal static unsafe void StoreSbytePtrJb(std.AllocatorBHandle* _Al, sbyte** _Ptr)
	{
	}

	internal static unsafe sbyte** ReturnSbytePtrArg(sbyte** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void CopySbytePtrJb(std.AllocatorBHandle* _Al, sbyte** _Ptr, sbyte** source)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)source;
		}
	}

	internal static unsafe char** ReturnCharPtrArg(char** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void CopyCharPtrJm(std.AllocatorMHandle* _Al, char** _Ptr, char** source)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)source;
		}
	}

	internal static unsafe std.IteratorHandle* ReturnFirstIv(std.IteratorHandle* _Cont, std.IteratorHandle* _Right)
	{
		return _Cont;
	}

	internal static unsafe std.ByteStringHolder* ReturnFirstIx(std.ByteStringHolder* _Cont, std.ByteStringHolder* _Right)
	{
		return _Cont;
	}

	internal static unsafe std.ByteStringHolder* ReturnFirstIxPair(std.ByteStringHolder* _Cont, std.ByteStringHolder* _Right)
	{
		return _Cont;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AlwaysTrueJb(std.AllocatorBHandle* left, std.AllocatorBHandle* right)
	{
		return true;
	}

	internal static unsafe NetParamLib.UnmanagedDelegateMediator* ReturnUnmanagedMediator(NetParamLib.UnmanagedDelegateMediator* input)
	{
		return input;
	}

	internal static unsafe void ResetJmCharPtr(std.AllocatorMHandle* self, char** _Ptr)
	{
	}

	internal static unsafe void ResetJbSbytePtr(std.AllocatorBHandle* self, sbyte** _Ptr)
	{
	}

	internal static unsafe void CopyJbSbytePtr(std.AllocatorBHandle* self, sbyte** _Ptr, sbyte** source)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)source;
		}
	}

	internal static unsafe void CopyJmCharPtr(std.AllocatorMHandle* self, char** _Ptr, char** source)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)source;
		}
	}

	/// <summary>
	/// Queues dsx to be called through _atexit_m; RegisterExitHandlerV does the same with dvd.
	/// </summary>
	internal static unsafe void RegisterExitHandler4()
	{
		_atexit_m(&dsx);
	}

	/// <summary>
	/// Calls dgm and only afterwards sets bzs to true, so bzs stays false if dgm throws;
	/// RunShutdownV below has the same steps.
	/// </summary>
	internal static unsafe void RunShutdown2()
	{
		dgm();
		bzs = true;
	}

	/// <summary>
	/// Counts the bytes before the first zero byte by moving a pointer forward. The first byte is
	/// tested up front, so an empty string returns 0 without entering the loop. For "abc" the walk
	/// stops at the terminator three bytes on and returns 3; _First is read before any check, so it
	/// must not be null.
	/// </summary>
	internal static unsafe uint MeasureSbyteString(sbyte* _First)
	{
		if (*_First != 0)
		{
			sbyte* ptr = _First;
			do
			{
				ptr++;
			}
			while (*ptr != 0);
			return (uint)(int)(ptr - _First);
		}
		return 0u;
	}

	/// <summary>
	/// Any negative result (the failure bit of an HRESULT) goes to _com_issue_error; zero and
	/// positive success codes return normally.
	/// </summary>
	internal static void ThrowIfFailed(int hr)
	{
		if (hr < 0)
		{
			_com_issue_error(hr);
		}
	}

	/// <summary>
	/// Makes _This share the data block of s instead of copying text. It copies the block address
	/// and, when that address is non-zero, atomically increments the 32-bit count at offset 8 of
	/// the block, so both holders keep the block alive. An empty source leaves _This empty with no
	/// increment.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe _bstr_t* CopyBstrFrom(_bstr_t* _This, _bstr_t* s)
	{
		int num = *(int*)s;
		*(int*)_This = num;
		if (num != 0)
		{
			InterlockedIncrement((int*)(num + 8));
		}
		return _This;
	}

	/// <summary>
	/// Applies the same atomic increment to the block that _This already holds, and does nothing
	/// when the slot is zero.
	/// </summary>
	internal static unsafe void AddRefBstr(_bstr_t* _This)
	{
		uint num = (uint)(*(int*)_This);
		if (num != 0)
		{
			InterlockedIncrement((int*)(num + 8u));
		}
	}

	/// <summary>
	/// Increments the count at offset 8 and then reads it back, so a count of 1 becomes 2 and 2 is
	/// returned.
	/// </summary>
	internal static unsafe uint AddRefDataBstr(_bstr_t.Data_t* _This)
	{
		int* ptr = (int*)((byte*)(void*)_This + 8);
		InterlockedIncrement(ptr);
		return (uint)(*ptr);
	}

	/// <summary>
	/// VariantInit runs first because VariantCopy clears the destination before copying, and
	/// clearing uninitialized memory would act on whatever bytes were there. A negative result from
	/// VariantCopy is raised through _com_issue_error.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal static unsafe _variant_t* CopyVariantFrom(_variant_t* _This, _variant_t* varSrc)
	{
		VariantInit((tagVARIANT*)_This);
		int num = VariantCopy((tagVARIANT*)_This, (tagVARIANT*)varSrc);
		if (num < 0)
		{
			_com_issue_error(num);
		}
		return _This;
	}

	/// <summary>
	/// Reads the address stored at byte offset 72 of the parameter and returns it as its variant
	/// data; a zero slot yields a null pointer.
	/// </summary>
	internal static unsafe NetParamLib.VariantData* GetParameterData(NetParamLib.Parameter* parameter)
	{
		return (NetParamLib.VariantData*)*(int*)((byte*)(void*)parameter + 72);
	}

	/// <summary>
	/// Follows the vector pointer at offset 12, subtracts the vector's first address field from its
	/// second, and shifts by two to turn the byte span into a count of 4-byte entries. A begin of
	/// 0x1000 and an end of 0x1010 give 16 bytes, so 4 entries; equal addresses give 0.
	/// </summary>
	internal static unsafe int CountParameterList(NetParamLib.ParameterList* _ThisCapture)
	{
		std.NodeVector* ptr = (std.NodeVector*)*(int*)((byte*)(void*)_ThisCapture + 12);
		return (int)(*(int*)((byte*)(void*)ptr + 4) - *(int*)ptr) >> 2;
	}

	/// <summary>
	/// Returns the held address and zeroes the slot, which passes ownership to the caller.
	/// Afterwards ReadPointer on the same handle returns null and FreePointer passes 0 to hab.
	/// </summary>
	internal static unsafe sbyte* DetachPointer(msclr.interop.details.ManagedStringHandle* handle)
	{
		int result = *(int*)handle;
		*(int*)handle = 0;
		return (sbyte*)result;
	}

	internal static unsafe sbyte* ReadPointer(msclr.interop.details.ManagedStringHandle* handle)
	{
		return (sbyte*)*(int*)handle;
	}

	/// <summary>
	/// Passes the current address to hab without clearing the slot, so the handle still holds that
	/// address afterwards.
	/// </summary>
	internal static unsafe void FreePointer(msclr.interop.details.ManagedStringHandle* handle)
	{
		hab(*(int*)handle);
	}

	internal static unsafe msclr.interop.details.ManagedStringHandle* AllocateSized(msclr.interop.details.ManagedStringHandle* result, uint _size)
	{
		*(int*)result = ham(_size);
		return result;
	}

	/// <summary>
	/// Reads the 32-bit field at offset 16, the same field AppendCharEu increments after each byte
	/// it appends, so it counts the stored characters without the terminator.
	/// </summary>
	internal static unsafe uint GetStringLength(std.AnsiString* _This)
	{
		return (uint)(*(int*)((byte*)(void*)_This + 16));
	}

	/// <summary>
	/// Measures _Ptr up to its zero byte, as MeasureSbyteString does, then hands the pointer and
	/// count to dlf. An empty string still reaches dlf, with a count of 0. AppendNarrowString below
	/// is identical.
	/// </summary>
	internal static unsafe std.AnsiString* AppendCString(std.AnsiString* _This, sbyte* _Ptr)
	{
		uint nCount;
		if (*_Ptr != 0)
		{
			sbyte* ptr = _Ptr;
			do
			{
				ptr++;
			}
			while (*ptr != 0);
			nCount = (uint)(int)(ptr - _Ptr);
		}
		else
		{
			nCount = 0u;
		}
		return dlf(_This, _Ptr, nCount);
	}

	internal static unsafe std.AnsiString* AppendNarrowString(std.AnsiString* _This, sbyte* _Ptr)
	{
		uint nCount;
		if (*_Ptr != 0)
		{
			sbyte* ptr = _Ptr;
			do
			{
				ptr++;
			}
			while (*ptr != 0);
			nCount = (uint)(int)(ptr - _Ptr);
		}
		else
		{
			nCount = 0u;
		}
		return dlf(_This, _Ptr, nCount);
	}

	internal static unsafe void RegisterExitHandlerV()
	{
		_atexit_m(&dvd);
	}

	internal static unsafe void RunShutdownV()
	{
		dgm();
		bzs = true;
	}

	/// <summary>
	/// Same walk as MeasureSbyteString but over 16-bit units. Subtracting char pointers already
	/// divides the byte distance by two, so a two-character string spanning four bytes returns 2.
	/// </summary>
	internal static unsafe uint MeasureWideString(char* _First)
	{
		if (*(short*)_First != 0)
		{
			char* ptr = _First;
			do
			{
				ptr++;
			}
			while (*(short*)ptr != 0);
			return (uint)(int)(ptr - _First);
		}
		return 0u;
	}

	/// <summary>
	/// Stores the holder's address in the wrapper's first field. From then on ReleaseNodeWrapper
	/// frees that holder's handle and deletes the holder.
	/// </summary>
	internal static unsafe ManagedXML.XmlNodeWrapper* BindXmlNodeWrapper(ManagedXML.XmlNodeWrapper* _This, ManagedXML.Holder* holder)
	{
		*(int*)_This = (int)holder;
		return _This;
	}

	internal static unsafe ManagedXML.XmlNodeListWrapper* BindXmlNodeListWrapper(ManagedXML.XmlNodeListWrapper* _This, ManagedXML.NodeListHolder* holder)
	{
		*(int*)_This = (int)holder;
		return _This;
	}

	/// <summary>
	/// The node holder keeps its GCHandle at offset 4 instead of 0, and node holders are deleted
	/// with size 8 while the other holders use 4. Returns the node the handle targets, or null if
	/// no target was ever set.
	/// </summary>
	internal static unsafe object GetNodeValue(ManagedXML.NodeHolder* _This)
	{
		return GetXmlNode((NodeGCHandle*)((byte*)(void*)_This + 4));
	}

	/// <summary>
	/// obj is cast to XmlNode before the handle is touched, so a non-null object of another type
	/// throws InvalidCastException; null clears the target.
	/// </summary>
	internal static unsafe void SetNodeValue(ManagedXML.NodeHolder* _This, object obj)
	{
		SetXmlNode((NodeGCHandle*)((byte*)(void*)_This + 4), (System.Xml.XmlNode)obj);
	}

	/// <summary>
	/// Frees the holder's handle before deleting its 8-byte block, because the handle slot lives
	/// inside that block. A wrapper whose holder pointer is null is left alone.
	/// </summary>
	internal static unsafe void ReleaseNodeWrapper(ManagedXML.XmlNodeWrapper* _This)
	{
		ManagedXML.NodeHolder* ptr = (ManagedXML.NodeHolder*)*(int*)_This;
		if (ptr != null)
		{
			FreeNodeHandle((NodeGCHandle*)((byte*)(void*)ptr + 4));
			delete(ptr, 8u);
		}
	}

	/// <summary>
	/// Always frees the handle, but frees the holder's memory only when bit 0 of flags is set.
	/// Flags 0 destroys the holder in place, flags 1 also deletes it, and the pointer is returned
	/// in both cases. The list, document, parser and enumerator versions follow this rule with
	/// 4-byte blocks.
	/// </summary>
	internal static unsafe void* DeleteNodeHolder(ManagedXML.NodeHolder* _This, uint flags)
	{
		FreeNodeHandle((NodeGCHandle*)((byte*)(void*)_This + 4));
		if ((flags & 1u) != 0)
		{
			delete(_This, 8u);
		}
		return _This;
	}

	/// <summary>
	/// Frees only the handle; the holder's memory stays with the caller.
	/// </summary>
	internal static unsafe void ReleaseNodeHolder(ManagedXML.NodeHolder* _This)
	{
		FreeNodeHandle((NodeGCHandle*)((byte*)(void*)_This + 4));
	}

	/// <summary>
	/// Puts a new empty GCHandle in the holder's first field, and this must run before
	/// SetXmlNodeList or GetXmlNodeList uses the slot.
	/// </summary>
	internal static unsafe ManagedXML.NodeListHolder* InitNodeListHolder(ManagedXML.NodeListHolder* _This)
	{
		AllocNodeListHandle((NodeListGCHandle*)(void*)_This);
		return _This;
	}

	/// <summary>
	/// Same order as ReleaseNodeWrapper, but a node list holder keeps its handle at offset 0 and
	/// occupies 4 bytes.
	/// </summary>
	internal static unsafe void ReleaseNodeListWrapper(ManagedXML.XmlNodeListWrapper* _This)
	{
		ManagedXML.NodeListHolder* ptr = (ManagedXML.NodeListHolder*)*(int*)_This;
		if (ptr != null)
		{
			FreeNodeListHandle((NodeListGCHandle*)(void*)ptr);
			delete(ptr, 4u);
		}
	}

	internal static unsafe void* DeleteNodeListHolder(ManagedXML.NodeListHolder* _This, uint flags)
	{
		FreeNodeListHandle((NodeListGCHandle*)(void*)_This);
		if ((flags & 1u) != 0)
		{
			delete(_This, 4u);
		}
		return _This;
	}

	internal static unsafe void ReleaseNodeListHolder(ManagedXML.NodeListHolder* _This)
	{
		FreeNodeListHandle((NodeListGCHandle*)(void*)_This);
	}

	internal static unsafe ManagedXML.EnumeratorHolder* InitEnumeratorHolder(ManagedXML.EnumeratorHolder* _This)
	{
		AllocEnumeratorHandle((EnumeratorGCHandle*)(void*)_This);
		return _This;
	}

	internal static unsafe ManagedXML.DocumentHolder* InitDocumentHolder(ManagedXML.DocumentHolder* _This)
	{
		AllocDocumentHandle((DocumentGCHandle*)(void*)_This);
		return _This;
	}

	/// <summary>
	/// Frees the document handle, then deletes the 4-byte holder, and skips both when the wrapper
	/// holds no holder.
	/// </summary>
	internal static unsafe void ReleaseDocumentWrapper(ManagedXML.XmlDocumentWrapper* _This)
	{
		ManagedXML.DocumentHolder* ptr = (ManagedXML.DocumentHolder*)*(int*)_This;
		if (ptr != null)
		{
			FreeDocumentHandle((DocumentGCHandle*)(void*)ptr);
			delete(ptr, 4u);
		}
	}

	internal static unsafe void* DeleteDocumentHolder(ManagedXML.DocumentHolder* _This, uint flags)
	{
		FreeDocumentHandle((DocumentGCHandle*)(void*)_This);
		if ((flags & 1u) != 0)
		{
			delete(_This, 4u);
		}
		return _This;
	}

	internal static unsafe void ReleaseDocumentHolder(ManagedXML.DocumentHolder* _This)
	{
		FreeDocumentHandle((DocumentGCHandle*)(void*)_This);
	}

	internal static unsafe ManagedXML.ParserHolder* InitParserHolder(ManagedXML.ParserHolder* _This)
	{
		AllocParserHandle((ParserGCHandle*)(void*)_This);
		return _This;
	}

	/// <summary>
	/// Frees the parser handle, then deletes the 4-byte holder, and skips both when the wrapper
	/// holds no holder.
	/// </summary>
	internal static unsafe void ReleaseParserWrapper(ManagedXML.ManagedXmlParserWrapper* _This)
	{
		ManagedXML.ParserHolder* ptr = (ManagedXML.ParserHolder*)*(int*)_This;
		if (ptr != null)
		{
			FreeParserHandle((ParserGCHandle*)(void*)ptr);
			delete(ptr, 4u);
		}
	}

	internal static unsafe void* DeleteParserHolder(ManagedXML.ParserHolder* _This, uint flags)
	{
		FreeParserHandle((ParserGCHandle*)(void*)_This);
		if ((flags & 1u) != 0)
		{
			delete(_This, 4u);
		}
		return _This;
	}

	internal static unsafe void ReleaseParserHolder(ManagedXML.ParserHolder* _This)
	{
		FreeParserHandle((ParserGCHandle*)(void*)_This);
	}

	/// <summary>
	/// Turns the stored 32-bit value back into a GCHandle and casts its target. A slot freed by
	/// FreeDocumentHandle holds 0, and converting 0 to a GCHandle throws InvalidOperationException.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe System.Xml.XmlDocument GetXmlDocument(DocumentGCHandle* _Fptr)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		return (System.Xml.XmlDocument)gCHandle.Target;
	}

	/// <summary>
	/// Replaces the target of the existing handle in place instead of allocating a new one.
	/// AllocDocumentHandle must therefore have run first, and the slot value stays the same.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe DocumentGCHandle* SetXmlDocument(DocumentGCHandle* _Fptr, System.Xml.XmlDocument t)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return _Fptr;
	}

	/// <summary>
	/// Frees the handle, so the document is no longer kept alive through it, and then zeroes the
	/// slot. A second call converts that zero and throws, so each handle is freed once.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeDocumentHandle(DocumentGCHandle* _Fptr)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)_Fptr = 0;
	}

	/// <summary>
	/// Allocates a normal handle with no target and stores its value in the slot; SetXmlDocument
	/// fills in the target later.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe DocumentGCHandle* AllocDocumentHandle(DocumentGCHandle* _Fptr)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)_Fptr = (int)intPtr.ToPointer();
		return _Fptr;
	}

	/// <summary>
	/// Reads the slot the same way GetXmlNode does and returns the node or null.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe System.Xml.XmlNode GetXmlNodeHandle(NodeGCHandle* _Fptr)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		return (System.Xml.XmlNode)gCHandle.Target;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe System.Xml.XmlNode GetXmlNode(NodeGCHandle* _Fptr)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		return (System.Xml.XmlNode)gCHandle.Target;
	}

	/// <summary>
	/// Same in-place target swap as SetXmlDocument, for nodes; the handle must already exist.
	/// </summary>
	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe NodeGCHandle* SetXmlNode(NodeGCHandle* _Fptr, System.Xml.XmlNode t)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return _Fptr;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeNodeHandle(NodeGCHandle* _Fptr)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)_Fptr = 0;
	}

	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe NodeGCHandle* AllocNodeHandle(NodeGCHandle* _Fptr)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)_Fptr = (int)intPtr.ToPointer();
		return _Fptr;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe System.Xml.XmlNodeList GetXmlNodeList(NodeListGCHandle* _Fptr)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		return (System.Xml.XmlNodeList)gCHandle.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe NodeListGCHandle* SetXmlNodeList(NodeListGCHandle* _Fptr, System.Xml.XmlNodeList t)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return _Fptr;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeNodeListHandle(NodeListGCHandle* _Fptr)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)_Fptr = 0;
	}

	/// <summary>
	/// Same empty-handle allocation as AllocDocumentHandle, used by InitNodeListHolder.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe NodeListGCHandle* AllocNodeListHandle(NodeListGCHandle* _Fptr)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)_Fptr = (int)intPtr.ToPointer();
		return _Fptr;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe EnumeratorGCHandle* SetEnumerator(EnumeratorGCHandle* _Fptr, System.Collections.IEnumerator t)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return _Fptr;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeEnumeratorHandle(EnumeratorGCHandle* _Fptr)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)_Fptr = 0;
	}

	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe EnumeratorGCHandle* AllocEnumeratorHandle(EnumeratorGCHandle* _Fptr)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)_Fptr = (int)intPtr.ToPointer();
		return _Fptr;
	}

	/// <summary>
	/// Casts the target to the parser type, so a handle whose target is another type throws
	/// InvalidCastException.
	/// </summary>
	[System.Security.SecuritySafeCritical]
	internal static unsafe ManagedXML.ManagedXMLParser GetParser(ParserGCHandle* _Fptr)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		return (ManagedXML.ManagedXMLParser)gCHandle.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe ParserGCHandle* SetParser(ParserGCHandle* _Fptr, ManagedXML.ManagedXMLParser t)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Target = t;
		return _Fptr;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeParserHandle(ParserGCHandle* _Fptr)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		gCHandle.Free();
		*(int*)_Fptr = 0;
	}

	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe ParserGCHandle* AllocParserHandle(ParserGCHandle* _Fptr)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
		*(int*)_Fptr = (int)intPtr.ToPointer();
		return _Fptr;
	}

	internal static unsafe ManagedXML.XmlNodeWrapper* ToXmlNodeWrapper(ManagedXML.EnumeratorWrapper* _This)
	{
		return dyp(_This);
	}

	internal static unsafe ManagedXML.EnumeratorWrapper* BindEnumeratorWrapper(ManagedXML.EnumeratorWrapper* _This, ManagedXML.EnumeratorHolder* holder)
	{
		*(int*)_This = (int)holder;
		return _This;
	}

	/// <summary>
	/// Chooses the buffer the way the string stores it: when the field at offset 20 is 8 or more,
	/// the text is at the address in the first field; otherwise it is inline in the struct. Adding
	/// the length at offset 16 gives the end position, so a 3-character inline string at 0x2000
	/// yields 0x2006, just past its last character.
	/// </summary>
	internal static unsafe std.WideStringHolder* GetStringDataPointer(std.NativeStringBuffer* str, std.WideStringHolder* result)
	{
		char* ptr = ((uint)(*(int*)((byte*)(void*)str + 20)) >= 8u) ? (char*)*(int*)str : (char*)(void*)str;
		*(int*)result = (int)(ptr + *(int*)((byte*)(void*)str + 16));
		return result;
	}

	/// <summary>
	/// Same buffer choice as GetStringDataPointer, but returns the start instead of the end.
	/// </summary>
	internal static unsafe std.WideStringHolder* GetStringBeginPointer(std.NativeStringBuffer* str, std.WideStringHolder* result)
	{
		char* ptr = ((uint)(*(int*)((byte*)(void*)str + 20)) >= 8u) ? (char*)*(int*)str : (char*)(void*)str;
		*(int*)result = (int)ptr;
		return result;
	}

	/// <summary>
	/// Stores _Parg as the position; _Pstring is not read.
	/// </summary>
	internal static unsafe std.WideStringHolder* InitStringRef(std.WideStringHolder* _This, char* _Parg, std._Container_base0* _Pstring)
	{
		*(int*)_This = (int)_Parg;
		return _This;
	}

	internal static unsafe char* ReturnCharValue(std.IteratorHandle* self, char* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Measures the 16-bit string up to its zero unit, as MeasureWideString does, then hands the
	/// pointer and count to dlb; an empty string still reaches dlb with a count of 0.
	/// </summary>
	internal static unsafe std.NativeStringBuffer* AssignStringFromPtr(std.NativeStringBuffer* _This, char* _Ptr)
	{
		uint nCount;
		if (*(short*)_Ptr != 0)
		{
			char* ptr = _Ptr;
			do
			{
				ptr++;
			}
			while (*(short*)ptr != 0);
			nCount = (uint)(int)(ptr - _Ptr);
		}
		else
		{
			nCount = 0u;
		}
		return dlb(_This, _Ptr, nCount);
	}

	/// <summary>
	/// For an inline source (field at 20 below 8) the text is copied together with its terminator:
	/// length 3 gives num 4, and 8 bytes are moved. For a heap source the buffer address is taken
	/// over and the source's slot is zeroed, so the source no longer refers to that buffer. Length
	/// and capacity are copied across next, and only then is dla called on the source with false
	/// and 0.
	/// </summary>
	internal static unsafe void MoveStringFrom(std.NativeStringBuffer* _Left, std.NativeStringBuffer* _Right)
	{
		if ((uint)(*(int*)((byte*)(void*)_Right + 20)) < 8u)
		{
			uint num = (uint)(*(int*)((byte*)(void*)_Right + 16) + 1);
			if (num != 0)
			{
				memmove(_Left, _Right, num << 1);
			}
		}
		else
		{
			if (_Left != null)
			{
				*(int*)_Left = *(int*)_Right;
			}
			*(int*)_Right = 0;
		}
		*(int*)((byte*)(void*)_Left + 16) = *(int*)((byte*)(void*)_Right + 16);
		*(int*)((byte*)(void*)_Left + 20) = *(int*)((byte*)(void*)_Right + 20);
		dla(_Right, false, 0u);
	}

	internal static unsafe char* ReturnCharArg(char* _Val)
	{
		return _Val;
	}

	internal static unsafe std.WideIteratorU* InitWStringRef(std.WideIteratorU* _This, char* _Parg, std._Container_base0* _Pstring)
	{
		*(int*)_This = (int)_Parg;
		return _This;
	}

	/// <summary>
	/// True only when _Ptr is at or after the buffer start and strictly before start plus length,
	/// so null and the terminator position both return false. For a 3-character buffer at 0x2000,
	/// 0x2004 passes and 0x2006 fails.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsValidStringPointer(std.NativeStringBuffer* str, char* _Ptr)
	{
		if (_Ptr != null)
		{
			uint num = (uint)(*(int*)((byte*)(void*)str + 20));
			char* ptr = (num < 8u) ? ((char*)(void*)str) : (char*)*(int*)str;
			if (_Ptr >= ptr)
			{
				char* ptr2 = (num < 8u) ? ((char*)(void*)str) : (char*)*(int*)str;
				if (ptr2 + *(int*)((byte*)(void*)str + 16) > _Ptr)
				{
					return true;
				}
			}
		}
		return false;
	}

	internal static unsafe void ReleaseEnumeratorWrapper(ManagedXML.EnumeratorWrapper* _This)
	{
		ManagedXML.EnumeratorHolder* ptr = (ManagedXML.EnumeratorHolder*)*(int*)_This;
		if (ptr != null)
		{
			FreeEnumeratorHandle((EnumeratorGCHandle*)(void*)ptr);
			delete(ptr, 4u);
		}
	}

	/// <summary>
	/// MoveNext advances the enumerator as a side effect, so each call moves to the next element
	/// and returns true only while one remains.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasNextEnumerator(ManagedXML.EnumeratorWrapper* _This)
	{
		bool value = true;
		System.Collections.IEnumerator enumerator = GetEnumerator((EnumeratorGCHandle*)(*(int*)_This));
		return enumerator.MoveNext() == value;
	}

	/// <summary>
	/// Stores the container address; AppendSbyteWj later reads it back to find the string to append
	/// to.
	/// </summary>
	internal static unsafe std.StringBuilderWide* SetStringContainer(std.StringBuilderWide* _This, std.AnsiString* _Cont)
	{
		*(int*)_This = (int)_Cont;
		return _This;
	}

	internal static unsafe std.NativeStringBuffer* ReturnStringArg(std.NativeStringBuffer* _Arg)
	{
		return _Arg;
	}

	internal static unsafe char* ReturnCharValueArg(char* _Val)
	{
		return _Val;
	}

	internal static unsafe void* DeleteEnumeratorHolder(ManagedXML.EnumeratorHolder* _This, uint flags)
	{
		FreeEnumeratorHandle((EnumeratorGCHandle*)(void*)_This);
		if ((flags & 1u) != 0)
		{
			delete(_This, 4u);
		}
		return _This;
	}

	internal static unsafe void ReleaseEnumeratorHolder(ManagedXML.EnumeratorHolder* _This)
	{
		FreeEnumeratorHandle((EnumeratorGCHandle*)(void*)_This);
	}

	internal static unsafe std.StringBuilderWide* SetStringContainerAlt(std.StringBuilderWide* _This, std.AnsiString* _Cont)
	{
		*(int*)_This = (int)_Cont;
		return _This;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe System.Collections.IEnumerator GetEnumerator(EnumeratorGCHandle* _Fptr)
	{
		IntPtr value = new IntPtr(*(int*)_Fptr);
		GCHandle gCHandle = (GCHandle)value;
		return (System.Collections.IEnumerator)gCHandle.Target;
	}

	/// <summary>
	/// Compares only the stored positions, not the characters at them.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsNotEqualWu(std.WideIteratorU* _Left, std.WideIteratorU* _Right)
	{
		return *(int*)_Left != *(int*)_Right;
	}

	internal static unsafe char* GetCharPointerWk(std.WideStringHolder* _This)
	{
		return (char*)*(int*)_This;
	}

	internal static unsafe std.IteratorHandle* ReturnIvSelf(std.IteratorHandle* self)
	{
		return self;
	}

	internal static unsafe std.AllocatorMHandle* ReturnJmSelf(std.AllocatorMHandle* self)
	{
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsEqualWu(std.WideIteratorU* self, std.WideIteratorU* _Right)
	{
		return *(int*)self == *(int*)_Right;
	}

	internal static unsafe char* GetCharPointerWu(std.WideIteratorU* self)
	{
		return (char*)*(int*)self;
	}

	/// <summary>
	/// Adds 2 to the stored address, which steps one 16-bit character, with no check against the
	/// end of the text.
	/// </summary>
	internal static unsafe std.WideStringHolder* AdvanceWk(std.WideStringHolder* self)
	{
		*(int*)self = *(int*)self + 2;
		return self;
	}

	internal static unsafe void NoopWu(std.WideIteratorU* self, std.WideIteratorU* other)
	{
	}

	internal static unsafe std.WideIteratorU* AdvanceWu(std.WideIteratorU* self)
	{
		*(int*)self = *(int*)self + 2;
		return self;
	}

	/// <summary>
	/// Keeps the low 16 bits, so 0x1F600 becomes 0xF600 and values above 0xFFFF lose their upper
	/// bits.
	/// </summary>
	internal static ushort ToUshortCode(uint _Oc)
	{
		return (ushort)_Oc;
	}

	/// <summary>
	/// Subtracting 0xD800 in unsigned arithmetic makes values below it wrap to huge numbers, so one
	/// comparison covers the range 0xD800 to 0xDBFF. 0xD800 gives 0 and passes, while 0x41 wraps
	/// and fails.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsHighSurrogate(uint _Cp)
	{
		return (_Cp - 55296u) <= 1023u;
	}

	/// <summary>
	/// Same wrap test for the range 0xDC00 to 0xDFFF.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsLowSurrogate(uint _Cp)
	{
		return (_Cp - 56320u) <= 1023u;
	}

	internal static unsafe std.AnsiString* ReturnEuVal(std.AnsiString* _Val)
	{
		return _Val;
	}

	internal static unsafe std.StringBuilderWide* ReturnWjArg(std.StringBuilderWide* self)
	{
		return self;
	}

	/// <summary>
	/// Reads the container address stored by SetStringContainer and appends the single byte that
	/// _Val points to.
	/// </summary>
	internal static unsafe std.StringBuilderWide* AppendSbyteWj(std.StringBuilderWide* self, sbyte* _Val)
	{
		AppendCharEu((std.AnsiString*)*(int*)self, *_Val);
		return self;
	}

	/// <summary>
	/// When the length at offset 16 equals the capacity at 20, dmq first grows the string to length
	/// plus one. The capacity is read again after that call, because dmq may have changed it, to
	/// choose between the heap pointer (16 or more) and the inline buffer. A 15-character string
	/// with capacity 15 is grown and ends with length 16 and a zero at index 16.
	/// </summary>
	internal static unsafe void AppendCharEu(std.AnsiString* str, sbyte _Ch)
	{
		uint num = (uint)(*(int*)((byte*)(void*)str + 16));
		if (num == *(int*)((byte*)(void*)str + 20))
		{
			dmq(str, num + 1u, false);
		}
		sbyte* ptr = ((uint)(*(int*)((byte*)(void*)str + 20)) >= 16u) ? (sbyte*)*(int*)str : ((sbyte*)(void*)str);
		*(ptr + *(int*)((byte*)(void*)str + 16)) = _Ch;
		*(int*)((byte*)(void*)str + 16) = *(int*)((byte*)(void*)str + 16) + 1;
		*(ptr + *(int*)((byte*)(void*)str + 16)) = 0;
	}

	/// <summary>
	/// Accepts values up to 0x10FFFF that lie outside the surrogate block 0xD800 to 0xDFFF, using
	/// the same unsigned wrap: 0xDFFF gives 2047 and is rejected, while 0xE000 gives 2048 and is
	/// accepted.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsValidCodePoint(uint _Cp)
	{
		if (_Cp <= 1114111 && (_Cp - 55296u) > 2047u)
		{
			return true;
		}
		return false;
	}

	internal static unsafe sbyte* ReturnSbyteArg2(sbyte* self)
	{
		return self;
	}

	/// <summary>
	/// Covers both surrogate halves, 0xD800 to 0xDFFF, in one comparison.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsSurrogate(uint _Cp)
	{
		return (_Cp - 55296u) <= 2047u;
	}

	/// <summary>
	/// Sets all four 32-bit fields, at offsets 0, 4, 8 and 12, to zero.
	/// </summary>
	internal static unsafe CRect* ZeroRect(CRect* _This)
	{
		*(int*)_This = 0;
		*(int*)((byte*)(void*)_This + 4) = 0;
		*(int*)((byte*)(void*)_This + 8) = 0;
		*(int*)((byte*)(void*)_This + 12) = 0;
		return _This;
	}

	/// <summary>
	/// A null input returns null without calling GetMediaPlayerFromHandle, and any exception from
	/// that call is caught and also returns null. A null result therefore covers both cases.
	/// </summary>
	internal static unsafe AxWMPLib.AxWindowsMediaPlayer GetWMP(void* ptr)
	{
		try
		{
			if (ptr == null)
			{
				return null;
			}
			return GetMediaPlayerFromHandle((WmpPlayerPointer*)ptr);
		}
		catch (System.Exception)
		{
			return null;
		}
	}

	/// <summary>
	/// Unlike GetWMP, this has no null check or catch, so anything GetFormFromHandle throws reaches
	/// the caller.
	/// </summary>
	internal static unsafe System.Windows.Forms.Form GetContainer(void* ptr)
	{
		return GetFormFromHandle((FormPointer*)ptr);
	}

	/// <summary>
	/// Passes size 0 to delete, unlike the holder helpers, which pass the holder's block size.
	/// </summary>
	internal static unsafe void DeletePtr(void* ptr)
	{
		delete(ptr, 0u);
	}
}
