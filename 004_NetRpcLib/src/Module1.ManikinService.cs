/*
 * Collects small native-interop helpers used by Module1: HRESULT mapping and overflow-checked
 * 32-bit arithmetic, thin wrappers over Win32 critical sections, heaps, BSTRs, VARIANTs, handles
 * and registry keys, and fixed-offset field readers for structs such as Patient, CMediaAction and
 * PatientJournalManager. Ownership moves zero the source so that only one object releases a
 * handle. A bounded wide-string copy reports truncation through its HRESULT. The start-lock guards
 * pair LockOtherClientsOut with RemoveLockOtherClients on SapsManikinService around a non-blocking
 * entry into a shared critical section, and a GCHandle wrapper keeps a SapsManikinService
 * reachable from native memory until it is freed.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.ServiceModel;
using boost.filesystem;
using Conf;
using i;
using NetDataLib;
using NetParamLib;
using NetRpcLib.Wcf;
using NetRpcLib.Wcf.Server;
using Scripting;
using std;
using ATL;

internal partial class Module1
{
	/// <summary>
	/// Releases the three heap blocks whose pointers sit at offsets 8, 16 and 20; the pointers are
	/// left as they are, so this must run once per object.
	/// </summary>
	internal static unsafe void hwr(um* self)
	{
		free(*(void**)((nint)self + 8));
		free(*(void**)((nint)self + 16));
		free(*(void**)((nint)self + 20));
	}

	/// <summary>
	/// Conversion hook that returns the byte unchanged; the two pointer arguments are ignored.
	/// </summary>
	internal static unsafe sbyte hws(sbyte _Byte, sbyte* __unnamed001, _Cvtvec* __unnamed002)
	{
		return _Byte;
	}

	/// <summary>
	/// Reads the single signed byte stored at offset 13.
	/// </summary>
	internal static unsafe sbyte hxa(um* self)
	{
		return *(sbyte*)((nint)self + 13);
	}

	/// <summary>
	/// Values above zero, read as a signed int, are taken as Win32 error codes: the low 16 bits go
	/// into a failure HRESULT, so 5 becomes 0x80070005. Zero and values with the top bit set pass
	/// through unchanged.
	/// </summary>
	internal static int HRESULT_FROM_WIN32(uint x)
	{
		if ((int)x > 0)
		{
			return (int)(x & 0xFFFF | 0x80070000u);
		}
		return (int)x;
	}

	/// <summary>
	/// Multiplies in 64 bits so the true product is visible; for example 70000 × 70000 =
	/// 4,900,000,000 exceeds uint.MaxValue, so a failure HRESULT is returned and *piResult is left
	/// untouched. Otherwise the product is stored and 0 is returned.
	/// </summary>
	internal static unsafe int hxf(uint* piResult, uint iLeft, uint iRight)
	{
		ulong value = (ulong)iLeft * (ulong)iRight;
		if (value > uint.MaxValue)
		{
			return -2147024362;
		}
		*piResult = (uint)value;
		return 0;
	}

	/// <summary>
	/// Same overflow-checked multiply as hxf, with the same result and failure behaviour.
	/// </summary>
	internal static unsafe int hxg(uint* piResult, uint iLeft, uint iRight)
	{
		ulong value = (ulong)iLeft * (ulong)iRight;
		if (value > uint.MaxValue)
		{
			return -2147024362;
		}
		*piResult = (uint)value;
		return 0;
	}

	/// <summary>
	/// Raises a structured exception with the given code and flags and no argument array.
	/// </summary>
	internal static unsafe void hxh(uint dwExceptionCode, uint dwExceptionFlags)
	{
		RaiseException(dwExceptionCode, dwExceptionFlags, 0u, 0);
	}

	/// <summary>
	/// Turns a failure HRESULT into an MFC exception: the one code compared here goes to
	/// AfxThrowMemoryException, every other value to AfxThrowOleException. hxy, hzh and hzj call it
	/// after a failed allocation or copy.
	/// </summary>
	internal static void hxi(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	/// <summary>
	/// Empty; the section is released in hxm instead.
	/// </summary>
	internal static unsafe void hxk(CComCriticalSection* self)
	{
	}

	/// <summary>
	/// Initializes the critical section through pcm with two zero arguments; when pcm returns zero,
	/// GetLastError is turned into an HRESULT by the same rule as HRESULT_FROM_WIN32. Returns 0 on
	/// success.
	/// </summary>
	internal static unsafe int hxl(CComCriticalSection* self)
	{
		int result = 0;
		if (pcm((_RTL_CRITICAL_SECTION*)self, 0u, 0u) == 0)
		{
			uint lastError = GetLastError();
			uint hresult = ((int)lastError <= 0) ? lastError : (lastError & 0xFFFF | 0x80070000u);
			result = (int)hresult;
		}
		return result;
	}

	/// <summary>
	/// Deletes the section and reports success unconditionally; it must follow a successful hxl.
	/// </summary>
	internal static unsafe int hxm(CComCriticalSection* self)
	{
		DeleteCriticalSection((_RTL_CRITICAL_SECTION*)self);
		return 0;
	}

	/// <summary>
	/// Returns the module instance handle stored at offset 4.
	/// </summary>
	internal static unsafe HINSTANCE__* hxn(CAtlBaseModule* self)
	{
		return *(HINSTANCE__**)((nint)self + 4);
	}

	/// <summary>
	/// Allocates nBytes from the heap handle held at offset 4, with no flags; hxr and hxt use the
	/// same handle, so a block from here must be freed and sized through them.
	/// </summary>
	internal static unsafe void* hxq(CWin32Heap* self, uint nBytes)
	{
		return HeapAlloc(*(void**)((nint)self + 4), 0u, nBytes);
	}

	/// <summary>
	/// Null pointers are skipped, so freeing an empty slot does nothing.
	/// </summary>
	internal static unsafe void hxr(CWin32Heap* self, void* p)
	{
		if (p != null)
		{
			HeapFree(*(void**)((nint)self + 4), 0u, p);
		}
	}

	/// <summary>
	/// Reports the size of a block allocated by hxq from the same heap.
	/// </summary>
	internal static unsafe uint hxt(CWin32Heap* self, void* p)
	{
		return HeapSize(*(void**)((nint)self + 4), 0u, p);
	}

	/// <summary>
	/// Copy-assignment: duplicates src's string through hxz and stores it in self. A null copy is
	/// only an error when src held a string; then the code that hxi maps to a memory exception is
	/// thrown, so a null src simply yields a null self.
	/// </summary>
	[SpecialName]
	internal static unsafe CComBSTR* hxy(CComBSTR* self, CComBSTR* src)
	{
		char* copy = hxz(src);
		*(char**)self = copy;
		if (*(int*)src != 0 && copy == null)
		{
			hxi(-2147024882);
		}
		return self;
	}

	/// <summary>
	/// Returns a fresh BSTR with the same byte length as the current one, so embedded nulls and odd
	/// byte counts survive; a null string gives null rather than an empty allocation.
	/// </summary>
	internal static unsafe char* hxz(CComBSTR* self)
	{
		char* source = *(char**)self;
		if (source == null)
		{
			return null;
		}
		return SysAllocStringByteLen((sbyte*)source, SysStringByteLen(source));
	}

	/// <summary>
	/// True when no string is held (null pointer), which is how an empty CComBSTR is recognised.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool hya(CComBSTR* self)
	{
		return *(int*)self == 0;
	}

	/// <summary>
	/// Copy constructor: the type tag is cleared first so VariantCopy sees an empty destination and
	/// frees nothing. If the copy fails, the variant gets type tag 10 with the HRESULT stored at
	/// offset 8 and the error is thrown, so the object never stays half-copied.
	/// </summary>
	[SpecialName]
	internal static unsafe CComVariant* hzh(CComVariant* self, CComVariant* varSrc)
	{
		*(short*)self = 0;
		int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
		if (hr < 0)
		{
			*(short*)self = 10;
			*(int*)((nint)self + 8) = hr;
			hxi(hr);
		}
		return self;
	}

	/// <summary>
	/// Copies pSrc into self and returns VariantCopy's HRESULT without throwing; callers must check
	/// it. Unlike hzh, the destination's type tag is not cleared first.
	/// </summary>
	internal static unsafe int hzi(CComVariant* self, tagVARIANT* pSrc)
	{
		return VariantCopy((tagVARIANT*)self, pSrc);
	}

	/// <summary>
	/// Throwing form of hzi: on failure it records the HRESULT in the variant as hzh does and then
	/// throws through hxi.
	/// </summary>
	internal static unsafe void hzj(CComVariant* self, tagVARIANT* pSrc)
	{
		int hr = VariantCopy((tagVARIANT*)self, pSrc);
		if (hr < 0)
		{
			*(short*)self = 10;
			*(int*)((nint)self + 8) = hr;
			hxi(hr);
		}
	}

	/// <summary>
	/// Fills in the empty-string record: 2 at offset 12 and zero in the other int fields and in the
	/// two shorts at 16 and 18. hzm later sets the manager pointer at offset 0.
	/// </summary>
	internal static unsafe CNilStringData* hzl(CNilStringData* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 12) = 2;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		*(short*)((nint)self + 16) = 0;
		*(short*)((nint)self + 18) = 0;
		return self;
	}

	/// <summary>
	/// Stores the string manager pointer in the first field, overwriting the zero written by hzl.
	/// </summary>
	internal static unsafe void hzm(CNilStringData* self, IAtlStringMgr* pMgr)
	{
		*(IAtlStringMgr**)self = pMgr;
	}

	/// <summary>
	/// Copies the 64-bit span value.
	/// </summary>
	[SpecialName]
	internal static unsafe CFileTimeSpan* hzn(CFileTimeSpan* self, CFileTimeSpan* span)
	{
		*(long*)self = *(long*)span;
		return self;
	}

	/// <summary>
	/// Reports success with no work done.
	/// </summary>
	internal static int _AfxInitManaged()
	{
		return 0;
	}

	/// <summary>
	/// Assignment does not copy from arSrc; it only calls pcq on the member at offset 20 and
	/// returns self.
	/// </summary>
	[SpecialName]
	internal static unsafe CArchive* hzo(CArchive* self, CArchive* arSrc)
	{
		pcq((ik*)((nint)self + 20));
		return self;
	}

	/// <summary>
	/// Assignment leaves self unchanged and ignores dcSrc.
	/// </summary>
	[SpecialName]
	internal static unsafe CDumpContext* hzp(CDumpContext* self, CDumpContext* dcSrc)
	{
		return self;
	}

	/// <summary>
	/// Move-assignment: takes h's handle and zeroes h, so only self will close it. Any handle self
	/// already held is overwritten, not closed.
	/// </summary>
	[SpecialName]
	internal static unsafe CHandle* hzq(CHandle* self, CHandle* h)
	{
		int handle = *(int*)h;
		*(int*)h = 0;
		*(int*)self = handle;
		return self;
	}

	/// <summary>
	/// Attaches a raw handle, stored as a 32-bit int; a handle already held is overwritten.
	/// </summary>
	internal static unsafe void hzr(CHandle* self, void* h)
	{
		*(int*)self = (int)h;
	}

	/// <summary>
	/// Detaches: returns the stored handle and zeroes the field, so self no longer owns it and the
	/// caller must close it.
	/// </summary>
	internal static unsafe void* hzs(CHandle* self)
	{
		int result = *(int*)self;
		*(int*)self = 0;
		return (void*)result;
	}

	/// <summary>
	/// No initialization work is done.
	/// </summary>
	internal static unsafe CAtlReleaseManagedClassFactories* iac(CAtlReleaseManagedClassFactories* self)
	{
		return self;
	}

	/// <summary>
	/// Registers iaf to run at process exit through _atexit_m.
	/// </summary>
	internal static unsafe void iae()
	{
		_atexit_m(&iaf);
	}

	/// <summary>
	/// Move-assignment of all three fields (key handle, samWOW64 value and transaction field),
	/// clearing each in key before writing self so key no longer refers to the registry key.
	/// </summary>
	[SpecialName]
	internal static unsafe CRegKey* iag(CRegKey* self, CRegKey* key)
	{
		int hKey = *(int*)key;
		uint samWOW64 = (uint)(*(int*)((nint)key + 4));
		int transactionManager = *(int*)((nint)key + 8);
		*(int*)key = 0;
		*(int*)((nint)key + 4) = 0;
		*(int*)((nint)key + 8) = 0;
		*(int*)self = hKey;
		*(int*)((nint)self + 4) = (int)samWOW64;
		*(int*)((nint)self + 8) = transactionManager;
		return self;
	}

	/// <summary>
	/// Detaches the key: returns the handle and zeroes all three fields, leaving self empty.
	/// </summary>
	internal static unsafe HKEY__* iah(CRegKey* self)
	{
		int result = *(int*)self;
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return (HKEY__*)result;
	}

	/// <summary>
	/// Attaches hKey and resets the other two fields to zero.
	/// </summary>
	internal static unsafe void iai(CRegKey* self, HKEY__* hKey)
	{
		*(int*)self = (int)hKey;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
	}

	/// <summary>
	/// Validates the module record before setting up its lock: null returns one failure HRESULT,
	/// and a first field other than 44 returns HRESULT_FROM_WIN32(87). Otherwise the field at 28 is
	/// zeroed and the critical section embedded at offset 4 is initialized through hxl, whose
	/// HRESULT is returned.
	/// </summary>
	internal static unsafe int iak(_ATL_WIN_MODULE70* pWinModule)
	{
		if (pWinModule == null)
		{
			return -2147024809;
		}
		if (*(int*)pWinModule != 44)
		{
			return HRESULT_FROM_WIN32(87u);
		}
		*(int*)((nint)pWinModule + 28) = 0;
		return hxl((CComCriticalSection*)((nint)pWinModule + 4));
	}

	/// <summary>
	/// Reinterprets the manager as its IAtlStringMgr pointer without adjustment, so the interface
	/// must sit at offset 0.
	/// </summary>
	internal static unsafe IAtlStringMgr* ias(CAtlStringMgr* self)
	{
		return (IAtlStringMgr*)self;
	}

	/// <summary>
	/// Calls ian and reports true unconditionally.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool iat()
	{
		ian();
		return true;
	}

	/// <summary>
	/// Calls ian, then sets ecz; ieg does the same.
	/// </summary>
	internal static unsafe void iax()
	{
		ian();
		ecz = true;
	}

	/// <summary>
	/// Move-assignment: takes conn's value and zeroes it so only self holds the connection.
	/// </summary>
	[SpecialName]
	internal static unsafe Connection* har(Connection* self, Connection* conn)
	{
		*(int*)self = *(int*)conn;
		*(int*)conn = 0;
		return self;
	}

	/// <summary>
	/// Releases the held exception reference through the runtime helper.
	/// </summary>
	internal static unsafe void iba(exception_ptr* self)
	{
		__ExceptionPtrDestroy(self);
	}

	/// <summary>
	/// Copy-assignment carried out by __ExceptionPtrCopy.
	/// </summary>
	[SpecialName]
	internal static unsafe exception_ptr* ibb(exception_ptr* self, exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy(self, _Rhs);
		return self;
	}

	/// <summary>
	/// Assignment clears self's first field instead of copying other's, so nothing from other is
	/// shared.
	/// </summary>
	[SpecialName]
	internal static unsafe _Container_base12* hao(_Container_base12* self, _Container_base12* other)
	{
		*(int*)self = 0;
		return self;
	}

	/// <summary>
	/// Assignment that copies nothing and returns self.
	/// </summary>
	[SpecialName]
	internal static unsafe acn* ibc(acn* self, acn* other)
	{
		return self;
	}

	/// <summary>
	/// Bounds-checked element address: the buffer pointer is at offset 0 and the count at offset 4,
	/// with 2-byte elements. With count 3, index 2 returns buffer + 4, while index 3 or any
	/// negative index raises a structured exception; null is returned only if execution resumes
	/// after it.
	/// </summary>
	internal static unsafe ushort* ibe(aek* self, int nIndex)
	{
		if (nIndex >= 0 && nIndex < *(int*)((nint)self + 4))
		{
			return (ushort*)(nIndex * 2 + *(int*)self);
		}
		RaiseException(3221225612u, 1u, 0u, 0);
		return null;
	}

	/// <summary>
	/// Releases the buffer and resets count and the field at 8 to zero, leaving the same state as
	/// ibh, so the object can be reused or cleared again.
	/// </summary>
	internal static unsafe void ibf(aek* self)
	{
		void* data = *(void**)self;
		if (data != null)
		{
			free(data);
			*(int*)self = 0;
		}
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
	}

	/// <summary>
	/// Returns the element count at offset 4, the same bound ibe checks.
	/// </summary>
	internal static unsafe int ibg(aek* self)
	{
		return *(int*)((nint)self + 4);
	}

	/// <summary>
	/// Starts empty: null buffer and zero in both count fields.
	/// </summary>
	internal static unsafe aek* ibh(aek* self)
	{
		*(int*)self = 0;
		*(int*)((nint)self + 4) = 0;
		*(int*)((nint)self + 8) = 0;
		return self;
	}

	/// <summary>
	/// Overflow-checked unsigned add; the check uses subtraction so it cannot itself wrap. With
	/// tLeft 4,000,000,000 and tRight 300,000,000, uint.MaxValue − tLeft is 294,967,295, smaller
	/// than tRight, so a failure HRESULT is returned and *ptResult is untouched.
	/// </summary>
	internal static unsafe int ibp(uint* ptResult, uint tLeft, uint tRight)
	{
		if (uint.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*(int*)ptResult = (int)(tLeft + tRight);
		return 0;
	}

	/// <summary>
	/// This and the following category constructors up to icm ignore pszCategoryName and return
	/// self unchanged.
	/// </summary>
	internal static unsafe afo* ibq(afo* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe afq* ibr(afq* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe afs* ibs(afs* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe afu* ibt(afu* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe afw* ibu(afw* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe afy* ibv(afy* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe aga* ibw(aga* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe agc* ibx(agc* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe age* iby(age* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe agg* ibz(agg* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe agi* ica(agi* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe agk* icb(agk* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe agm* icc(agm* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ago* icd(ago* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe agq* ice(agq* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ags* icf(ags* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe agu* icg(agu* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe agw* ich(agw* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe agy* ici(agy* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe aha* icj(aha* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ahc* ick(ahc* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ahe* icl(ahe* self, sbyte* pszCategoryName)
	{
		return self;
	}

	internal static unsafe ahg* icm(ahg* self, sbyte* pszCategoryName)
	{
		return self;
	}

	/// <summary>
	/// Same unsigned overflow-checked add as ibp.
	/// </summary>
	internal static unsafe int icn(uint* ptResult, uint tLeft, uint tRight)
	{
		if (uint.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*(int*)ptResult = (int)(tLeft + tRight);
		return 0;
	}

	/// <summary>
	/// Signed counterpart of ibp: fails when tLeft + tRight would exceed int.MaxValue, e.g.
	/// 2,000,000,000 + 200,000,000, since int.MaxValue − tLeft is only 147,483,647.
	/// </summary>
	internal static unsafe int ico(int* ptResult, int tLeft, int tRight)
	{
		if (int.MaxValue - tLeft < tRight)
		{
			return -2147024362;
		}
		*ptResult = tLeft + tRight;
		return 0;
	}

	/// <summary>
	/// Forwards to ibf, so destruction and clearing behave the same.
	/// </summary>
	internal static unsafe void icp(aek* self)
	{
		ibf(self);
	}

	/// <summary>
	/// Rounds n up to the next multiple of nAlign, which must be a power of two for the mask to
	/// work: n = 13, nAlign = 8 gives (8 + 13 − 1) &amp; ~7 = 16, while n = 16 stays 16.
	/// </summary>
	internal static int icq(int n, uint nAlign)
	{
		return ((int)nAlign + n - 1) & ~((int)nAlign - 1);
	}

	/// <summary>
	/// ANSI SendMessage passthrough; returns the window procedure's result.
	/// </summary>
	internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
	{
		return SendMessageA(hWnd, Msg, wParam, lParam);
	}

	/// <summary>
	/// Forwards to _time64, which also writes the time through _Time when it is not null.
	/// </summary>
	internal static unsafe long ics(long* _Time)
	{
		return _time64(_Time);
	}

	/// <summary>
	/// Registers ief to run at process exit through _atexit_m.
	/// </summary>
	internal static unsafe void iee()
	{
		_atexit_m(&ief);
	}

	/// <summary>
	/// Same sequence as iax: ian, then ecz set.
	/// </summary>
	internal static unsafe void ieg()
	{
		ian();
		ecz = true;
	}

	/// <summary>
	/// Sends the message to the window handle stored at offset 32; iei below is identical.
	/// </summary>
	internal static unsafe int ieh(CWnd* self, uint message, uint wParam, int lParam)
	{
		return SendMessageA(*(HWND__**)((nint)self + 32), message, wParam, lParam);
	}

	internal static unsafe int iei(CWnd* self, uint message, uint wParam, int lParam)
	{
		return SendMessageA(*(HWND__**)((nint)self + 32), message, wParam, lParam);
	}

	/// <summary>
	/// 32-bit FNV-1a hash of _Count bytes: each byte is XORed in and the result multiplied by the
	/// prime, wrapping modulo 2^32. An empty range returns the offset basis 2166136261 unchanged.
	/// </summary>
	internal static unsafe uint iej(byte* _First, uint _Count)
	{
		uint index = 0u;
		uint hash = 2166136261u;
		if (0 < _Count)
		{
			do
			{
				hash = (_First[index] ^ hash) * 16777619;
				index++;
			}
			while (index < _Count);
		}
		return hash;
	}

	/// <summary>
	/// Empty, and iem below reports no owning container by returning null.
	/// </summary>
	internal static unsafe void iel(_Container_base0* self, _Container_base0* other)
	{
	}

	internal static unsafe _Container_base0* iem(_Iterator_base0* self)
	{
		return null;
	}

	/// <summary>
	/// Returns the VariantData pointer stored at offset 72.
	/// </summary>
	internal static unsafe VariantData* iet(Parameter* self)
	{
		return *(VariantData**)((nint)self + 72);
	}

	/// <summary>
	/// The readers from here to iff return CMediaAction fields at fixed offsets: ints at 56, 76,
	/// 80, 92 and 96, a 64-bit value at 64, flags at 72 and 88, and a MediaSize at 84. Offsets must
	/// match the native layout.
	/// </summary>
	internal static unsafe int iew(CMediaAction* self)
	{
		return *(int*)((nint)self + 80);
	}

	internal static unsafe int iex(CMediaAction* self)
	{
		return *(int*)((nint)self + 56);
	}

	internal static unsafe long iey(CMediaAction* self)
	{
		return *(long*)((nint)self + 64);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool iez(CMediaAction* self)
	{
		return *(byte*)((nint)self + 72) != 0;
	}

	internal static unsafe int ifa(CMediaAction* self)
	{
		return *(int*)((nint)self + 76);
	}

	internal static unsafe CMediaAction.MediaSize ifc(CMediaAction* self)
	{
		return (CMediaAction.MediaSize)(*(int*)((nint)self + 84));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ifd(CMediaAction* self)
	{
		return *(byte*)((nint)self + 88) != 0;
	}

	internal static unsafe int ife(CMediaAction* self)
	{
		return *(int*)((nint)self + 92);
	}

	internal static unsafe int iff(CMediaAction* self)
	{
		return *(int*)((nint)self + 96);
	}

	/// <summary>
	/// Stores pap's result in eiz; ifh below does the same for ehd, and ifi stores paq's result in
	/// ehr.
	/// </summary>
	internal static unsafe void ifg()
	{
		eiz = pap();
	}

	internal static unsafe void ifh()
	{
		ehd = pap();
	}

	internal static unsafe void ifi()
	{
		ehr = paq();
	}

	/// <summary>
	/// Reinterprets the path pointer as eg* with no offset.
	/// </summary>
	internal static unsafe eg* ifk(path* self)
	{
		return (eg*)self;
	}

	/// <summary>
	/// Flag in the byte at offset 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ifo(ModeManager* self)
	{
		return *(byte*)((nint)self + 1) != 0;
	}

	/// <summary>
	/// True only when the int at offset 4 equals exactly 1.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ifp(ModeManager* self)
	{
		return *(int*)((nint)self + 4) == 1;
	}

	/// <summary>
	/// These three return model pointers loaded from offsets 7096, 7100 and 7104, four bytes apart.
	/// </summary>
	internal static unsafe APunctureModel* ifv(PatientJournalManager* self)
	{
		return *(APunctureModel**)((nint)self + 7096);
	}

	internal static unsafe VenousBloodSampleModel* ifw(PatientJournalManager* self)
	{
		return *(VenousBloodSampleModel**)((nint)self + 7100);
	}

	internal static unsafe LumbarPunctureModel* ifx(PatientJournalManager* self)
	{
		return *(LumbarPunctureModel**)((nint)self + 7104);
	}

	/// <summary>
	/// igj, igk and igl pass the int at offset 4 together with id and location to pho, php and phq,
	/// returning a bool, an int and a double.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool igj(SmartPropertyModelBaseRef* self, eh* id, eh* location)
	{
		return pho(*(int*)((nint)self + 4), id, location);
	}

	internal static unsafe int igk(SmartPropertyModelBaseRef* self, eh* id, eh* location)
	{
		return php(*(int*)((nint)self + 4), id, location);
	}

	internal static unsafe double igl(SmartPropertyModelBaseRef* self, eh* id, eh* location)
	{
		return phq(*(int*)((nint)self + 4), id, location);
	}

	/// <summary>
	/// Returns addresses of EcgAction objects embedded at offsets 21960 and 22064 (igt), not
	/// pointers loaded from there.
	/// </summary>
	internal static unsafe EcgAction* igs(SimManECGSelectionManager* self)
	{
		return (EcgAction*)((nint)self + 21960);
	}

	internal static unsafe EcgAction* igt(SimManECGSelectionManager* self)
	{
		return (EcgAction*)((nint)self + 22064);
	}

	/// <summary>
	/// Counts 16-bit characters before the first zero, so "abc" gives 3 and an empty string gives
	/// 0; s must be terminated.
	/// </summary>
	internal static unsafe uint igu(char* s)
	{
		char* ptr = s;
		if (*(short*)s != 0)
		{
			do
			{
				ptr++;
			}
			while (*(short*)ptr != 0);
		}
		return (uint)(ptr - s);
	}

	/// <summary>
	/// Accepts any text, null included, without reading it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool igv(char* text)
	{
		return true;
	}

	/// <summary>
	/// Calls gkf on the member at offset 8.
	/// </summary>
	internal static unsafe void igw(fl* self)
	{
		gkf((gj*)((nint)self + 8));
	}

	/// <summary>
	/// The accessors down to ihk return addresses of members inside Patient rather than copies, so
	/// writes through them change the patient; ihl reads the flag byte at 492.
	/// </summary>
	internal static unsafe eh* ihb(Patient* self)
	{
		return (eh*)((nint)self + 148);
	}

	internal static unsafe eg* ihc(Patient* self)
	{
		return (eg*)((nint)self + 172);
	}

	internal static unsafe eg* ihe(Patient* self)
	{
		return (eg*)((nint)self + 220);
	}

	internal static unsafe eh* ihf(Patient* self)
	{
		return (eh*)((nint)self + 468);
	}

	internal static unsafe eg* ihg(Patient* self)
	{
		return (eg*)((nint)self + 244);
	}

	internal static unsafe eg* ihh(Patient* self)
	{
		return (eg*)((nint)self + 364);
	}

	internal static unsafe eg* ihi(Patient* self)
	{
		return (eg*)((nint)self + 292);
	}

	internal static unsafe eg* ihj(Patient* self)
	{
		return (eg*)((nint)self + 316);
	}

	internal static unsafe eh* ihk(Patient* self)
	{
		return (eh*)((nint)self + 412);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ihl(Patient* self)
	{
		return *(byte*)((nint)self + 492) != 0;
	}

	/// <summary>
	/// Fills the caller-supplied result through iml on the member at offset 52 and returns that
	/// same pointer; iho does the same with imk.
	/// </summary>
	internal static unsafe aqi* ihn(PatientHandler* self, aqi* result)
	{
		iml((arh*)((nint)self + 52), result);
		return result;
	}

	internal static unsafe aqi* iho(PatientHandler* self, aqi* result)
	{
		imk((arh*)((nint)self + 52), result);
		return result;
	}

	/// <summary>
	/// Adds the current time to the 64-bit value stored at offset 4520; with a stored value of 3600
	/// the result is one hour after now.
	/// </summary>
	internal static unsafe long ihq(MasterManager* self)
	{
		long t = _time64(null);
		return *(long*)((nint)self + 4520) + t;
	}

	/// <summary>
	/// Rejects a buffer size of zero or above int.MaxValue before any write, then copies through
	/// ihs with a limit of 2147483646 characters and no length output; the HRESULT from either step
	/// is returned.
	/// </summary>
	internal static unsafe int StringCchCopyW(char* pszDest, uint cchDest, char* pszSrc)
	{
		int result = 0;
		if (cchDest == 0 || cchDest > int.MaxValue)
		{
			result = -2147024809;
		}
		int hr = result;
		if (result >= 0)
		{
			hr = ihs(pszDest, cchDest, null, pszSrc, 2147483646u);
		}
		return hr;
	}

	/// <summary>
	/// Validation only: returns a failure HRESULT when cchDest is zero or above cchMax, otherwise
	/// 0; pszDest is not touched.
	/// </summary>
	internal static unsafe int ihr(char* pszDest, uint cchDest, uint cchMax)
	{
		int result = 0;
		if (cchDest == 0 || cchDest > cchMax)
		{
			result = -2147024809;
		}
		return result;
	}

	/// <summary>
	/// Copies until the source terminator, cchToCopy characters or a full buffer. The source is
	/// read through pszDest plus a fixed offset so only one pointer advances. If the buffer fills,
	/// the last written character is replaced by the terminator and a failure HRESULT is returned:
	/// with cchDest 4 and source "abcdef", "abcd" is written, then the 'd' becomes zero, giving
	/// "abc" and length 3. With source "ab", the terminator follows "b" and 0 is returned.
	/// </summary>
	internal static unsafe int ihs(char* pszDest, uint cchDest, uint* pcchNewDestLength, char* pszSrc, uint cchToCopy)
	{
		int hr = 0;
		uint copied = 0u;
		if (cchDest != 0)
		{
			uint remaining = cchToCopy;
			nint sourceOffset = (nint)pszSrc - (nint)pszDest;
			while (remaining != 0)
			{
				ushort ch = *(ushort*)((nint)pszDest + sourceOffset);
				if (ch == 0)
				{
					break;
				}
				*(ushort*)pszDest = ch;
				pszDest++;
				cchDest--;
				remaining--;
				copied++;
				if (cchDest == 0)
				{
					break;
				}
			}
		}
		if (cchDest == 0)
		{
			pszDest--;
			copied--;
			hr = -2147024774;
		}
		*(short*)pszDest = 0;
		if (pcchNewDestLength != null)
		{
			*(int*)pcchNewDestLength = (int)copied;
		}
		return hr;
	}

	/// <summary>
	/// Returns the pending RFID pointer stored at offset 8232.
	/// </summary>
	internal static unsafe RFIDManager.PendingRFID* iht(RFIDManager* self)
	{
		return *(RFIDManager.PendingRFID**)((nint)self + 8232);
	}

	/// <summary>
	/// Returns the address of the member at offset 124; iij below does the same at offset 48 of
	/// LocationManager.
	/// </summary>
	internal static unsafe eh* iig(FolderManager* self)
	{
		return (eh*)((nint)self + 124);
	}

	internal static unsafe eh* iij(LocationManager* self)
	{
		return (eh*)((nint)self + 48);
	}

	/// <summary>
	/// Constructor storing the six ints in argument order at offsets 0 through 20.
	/// </summary>
	internal static unsafe NotifyWindow.PendingMonitorParameter* iin(NotifyWindow.PendingMonitorParameter* self, int aNumId, int aVal1, int aVal2, int aVal3, int aSeconds, int aTrendshape)
	{
		*(int*)self = aNumId;
		*(int*)((nint)self + 4) = aVal1;
		*(int*)((nint)self + 8) = aVal2;
		*(int*)((nint)self + 12) = aVal3;
		*(int*)((nint)self + 16) = aSeconds;
		*(int*)((nint)self + 20) = aTrendshape;
		return self;
	}

	/// <summary>
	/// Ignores self and wparam; passes lparam to pgk together with pgl's result and returns 0.
	/// </summary>
	internal static unsafe int ije(NotifyWindow* self, uint wparam, int lparam)
	{
		pgk(pgl(), lparam);
		return 0;
	}

	/// <summary>
	/// Forwards to pgv with the window cast to CWnd.
	/// </summary>
	internal static unsafe int ijf(NotifyWindow* self, uint message, uint wParam, int lParam)
	{
		return pgv((CWnd*)self, message, wParam, lParam);
	}

	/// <summary>
	/// Returns the message map from ijk.
	/// </summary>
	internal static unsafe AFX_MSGMAP* ijj(NotifyWindow* self)
	{
		return ijk();
	}

	/// <summary>
	/// Non-throwing start lock: locks other clients out first, then tries to enter the shared
	/// critical section at pcg() + 11232 without waiting. The outcome is kept in the byte at offset
	/// 4 so ijm leaves only a section that was entered; a failed entry is traced with the function
	/// name and the guard still returns, so callers check ijn.
	/// </summary>
	internal unsafe static IgnoreAtStartLock* ijl(IgnoreAtStartLock* self, string function)
	{
		*(int*)self = (int)((nint)pcg() + 11232);
		SapsManikinService.sGet().LockOtherClientsOut();
		int entered;
		if (TryEnterCriticalSection(*(_RTL_CRITICAL_SECTION**)self) == 0)
		{
			entered = 0;
		}
		else
		{
			entered = 1;
		}
		byte* enteredFlag = (byte*)((nint)self + 4);
		*enteredFlag = (byte)entered;
		if (*enteredFlag == 0)
		{
			ClientWarningManager.@get().reportTrace("IgnoreAtStartLock " + function);
		}
		return self;
	}

	/// <summary>
	/// Releases in the reverse order of ijl: leaves the section only when it was entered, then
	/// lifts the client lockout in every case, so each ijl must be matched by one ijm.
	/// </summary>
	internal static unsafe void ijm(IgnoreAtStartLock* self)
	{
		if (*(byte*)((nint)self + 4) != 0)
		{
			LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)self);
		}
		SapsManikinService.sGet().RemoveLockOtherClients();
	}

	/// <summary>
	/// True when ijl managed to enter the critical section.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ijn(IgnoreAtStartLock* self)
	{
		return *(byte*)((nint)self + 4) != 0;
	}

	/// <summary>
	/// Throwing start lock: as ijl, but when the section is busy the lockout is lifted, the failure
	/// traced and a FaultException carrying InvalidStateRetryException is thrown. The lockout must
	/// be undone here because a failed constructor hands back no guard for ijp to release.
	/// </summary>
	internal unsafe static ThrowBusyAtStartLock* ijo(ThrowBusyAtStartLock* self, string function)
	{
		*(int*)self = (int)((nint)pcg() + 11232);
		SapsManikinService.sGet().LockOtherClientsOut();
		if (TryEnterCriticalSection(*(_RTL_CRITICAL_SECTION**)self) == 0)
		{
			SapsManikinService.sGet().RemoveLockOtherClients();
			ClientWarningManager.@get().reportTrace("ThrowBusyAtStartLock " + function);
			throw new FaultException<InvalidStateRetryException>(new InvalidStateRetryException("Busy starting new session"));
		}
		return self;
	}

	/// <summary>
	/// Leaves the section without checking, which holds because ijo throws rather than returning
	/// without entry; then lifts the lockout.
	/// </summary>
	internal static unsafe void ijp(ThrowBusyAtStartLock* self)
	{
		LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)self);
		SapsManikinService.sGet().RemoveLockOtherClients();
	}

	/// <summary>
	/// Same as ijo, except the fault carries InvalidStateForgetException; ijr releases it.
	/// </summary>
	internal unsafe static ThrowIgnoreAtStartLock* ijq(ThrowIgnoreAtStartLock* self, string function)
	{
		*(int*)self = (int)((nint)pcg() + 11232);
		SapsManikinService.sGet().LockOtherClientsOut();
		if (TryEnterCriticalSection(*(_RTL_CRITICAL_SECTION**)self) == 0)
		{
			SapsManikinService.sGet().RemoveLockOtherClients();
			ClientWarningManager.@get().reportTrace("ThrowIgnoreAtStartLock " + function);
			throw new FaultException<InvalidStateForgetException>(new InvalidStateForgetException("Busy starting new session"));
		}
		return self;
	}

	/// <summary>
	/// Mirrors ijp for the guard built by ijq.
	/// </summary>
	internal static unsafe void ijr(ThrowIgnoreAtStartLock* self)
	{
		LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)self);
		SapsManikinService.sGet().RemoveLockOtherClients();
	}

	/// <summary>
	/// Tells clients the server is Starting when the handler is created; ijt reports Started, so
	/// the two calls bracket the start.
	/// </summary>
	internal unsafe static StartingModeHandler* ijs(StartingModeHandler* self)
	{
		SapsManikinService.sGet().StartingModeUpdateClientsCallback(ServerMode.Starting);
		return self;
	}

	internal unsafe static void ijt(StartingModeHandler* self)
	{
		SapsManikinService.sGet().StartingModeUpdateClientsCallback(ServerMode.Started);
	}

	/// <summary>
	/// Passes self to inm as arw.
	/// </summary>
	internal static unsafe void ijy(fk* self)
	{
		inm((arw*)self);
	}

	/// <summary>
	/// Orders LabStruc records by their first int field; strict less-than, so equal keys compare
	/// false both ways as sort predicates need.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ascendingSortLabStruc(PatientJournalManager.LabStruc* a, PatientJournalManager.LabStruc* b)
	{
		return *(int*)a < *(int*)b;
	}

	/// <summary>
	/// Deleting destructor: runs iki, then frees the 120-byte object only when bit 0 of flags is
	/// set; the returned pointer is stale in that case.
	/// </summary>
	internal unsafe static void* ikh(NotifyWindow.PendingDrugEvent* self, uint flags)
	{
		iki(self);
		if ((flags & 1) != 0)
		{
			delete(self, 120u);
		}
		return self;
	}

	/// <summary>
	/// Same pattern with ikm and a 96-byte object.
	/// </summary>
	internal unsafe static void* ikl(NotifyWindow.PendingStartScenario* self, uint flags)
	{
		ikm(self);
		if ((flags & 1) != 0)
		{
			delete(self, 96u);
		}
		return self;
	}

	/// <summary>
	/// Converts s to an ANSI copy in unmanaged memory, measures it up to its terminator (0 for an
	/// empty string) and hands the pointer and length to hdn for os. The buffer is freed right
	/// after hdn returns, so os keeps only what hdn copied.
	/// </summary>
	internal unsafe static void SapsManikinService_MarshalString(string s, eh* os)
	{
		IntPtr intPtr = Marshal.StringToHGlobalAnsi(s);
		sbyte* start = (sbyte*)(void*)intPtr;
		uint length;
		if (*start == 0)
		{
			length = 0u;
		}
		else
		{
			sbyte* end = start;
			do
			{
				end++;
			}
			while (*end != 0);
			length = (uint)(end - start);
		}
		hdn(os, start, length);
		IntPtr buffer = new IntPtr(start);
		Marshal.FreeHGlobal(buffer);
	}

	/// <summary>
	/// Inequality on the first int field alone.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ilf(aqp* self, aqp* _Right)
	{
		return *(int*)self != *(int*)_Right;
	}

	/// <summary>
	/// Returns the pointer held in the first field.
	/// </summary>
	internal static unsafe aqr* ilh(aqq* self)
	{
		return *(aqr**)self;
	}

	/// <summary>
	/// Recovers the SapsManikinService from the GCHandle stored as an int in the first field; it
	/// must follow ilk and precede ilj.
	/// </summary>
	[SecuritySafeCritical]
	internal static unsafe SapsManikinService ili(aqs* self)
	{
		IntPtr ptr = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)ptr;
		return (SapsManikinService)gCHandle.Target;
	}

	/// <summary>
	/// Frees the GCHandle and zeroes the field, so the handle no longer keeps the service alive and
	/// ili can no longer be used on this object.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal static unsafe void ilj(aqs* self)
	{
		IntPtr ptr = new IntPtr(*(int*)self);
		GCHandle gCHandle = (GCHandle)ptr;
		gCHandle.Free();
		*(int*)self = 0;
	}

	/// <summary>
	/// Allocates a normal GCHandle for t and stores it as a 32-bit int in the first field; the
	/// handle keeps t alive until ilj frees it.
	/// </summary>
	internal static unsafe aqs* ilk(aqs* self, SapsManikinService t)
	{
		IntPtr intPtr = (IntPtr)GCHandle.Alloc(t);
		*(int*)self = (int)(void*)intPtr;
		return self;
	}
}
