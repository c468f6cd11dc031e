/*
 * Provides small native-layout helpers in which every pointer is handled as a 32-bit int. Most
 * helpers read or write fields at fixed byte offsets. Others run the allocate, grow, move and
 * destroy steps of contiguous arrays whose words at offsets 0, 4 and 8 hold the start, the end of
 * the used part and the end of capacity. Element strides are 24 bytes for eh arrays, 8 for double
 * arrays and 112 for EcgInfo arrays, and the chw nodes are 64 bytes with their value at offset 16.
 * Memory comes from hgg and goes back through hie with the same element size, while a few startup
 * hooks fill static fields and register an exit callback.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using boost.filesystem;
using std;

internal partial class Module1
{
	internal static unsafe directory_entry* ojz(boost.detail.pr* a)
	{
		// The first word of a holds the directory_entry address, stored as a 32-bit int.
		return (directory_entry*)(*(int*)a);
	}

	internal static unsafe boost.detail.pr* oka(boost.detail.pr* a, directory_entry* v)
	{
		*(int*)a = (int)v;
		return a;
	}

	internal static unsafe directory_entry* okb(directory_entry* v, int __unnamed001)
	{
		return v;
	}

	internal static unsafe boost.filesystem.detail.dir_itr_imp* okc(boost.fc* a)
	{
		return (boost.filesystem.detail.dir_itr_imp*)(*(int*)a);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool okf(directory_iterator* f1, directory_iterator* f2, boost.mpl.ds __unnamed002)
	{
		// Two iterators are equal exactly when their first words match; the contents behind those
		// words are never compared.
		return *(int*)f1 == *(int*)f2;
	}

	internal static unsafe void okg(sbyte** c_str, eg* to)
	{
		// Passes the string pointer held in the first word of c_str, not c_str itself, together
		// with the value from pal().
		gfd(*(int*)c_str, 0, (std.eg*)to, pal());
	}

	internal static unsafe boost.mpl.ds* oki(boost.mpl.ds* p)
	{
		return p;
	}

	internal static unsafe chw* okj(chz* a)
	{
		return (std.chw*)(*(int*)a);
	}

	internal static unsafe cid* okk(chy* a)
	{
		return (std.cid*)a;
	}

	internal static unsafe path* okl(chu* a, chw* _Pnode)
	{
		// The node's value starts 16 bytes into the node, so a node at 0x1000 yields a path at
		// 0x1010; okp and okw rely on the same offset.
		return (boost.filesystem.path*)((int)_Pnode + 16);
	}

	internal static unsafe chs* okm(chu* a, chs* b, path* _Keyval)
	{
		*(int*)b = okz(a, _Keyval);
		return b;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool okn(cid* a, path* _Left, path* _Right)
	{
		// Acts as a strict less-than: _Left orders before _Right only when mll reports a negative
		// result, so equal paths compare false both ways.
		return mll(_Left, _Right) < 0;
	}

	internal static unsafe cid* oko(cia* a)
	{
		return (std.cid*)a;
	}

	internal static unsafe cht* okp(chw* _Pnode)
	{
		return (std.cht*)((int)_Pnode + 16);
	}

	internal static unsafe path* okq(chu* a, cht* _Val)
	{
		return (boost.filesystem.path*)_Val;
	}

	internal static unsafe boost.detail.sp_any_pointer* oks(boost.detail.sp_any_pointer* a, boost.fc* other)
	{
		return a;
	}

	internal static unsafe boost.detail.sp_any_pointer* okt(boost.detail.sp_any_pointer* a, boost.filesystem.detail.dir_itr_imp* other)
	{
		return a;
	}

	internal static unsafe path* oku(path* _Arg)
	{
		return _Arg;
	}

	internal static unsafe cie* okv(cie* a, path* b)
	{
		*(int*)a = (int)b;
		return a;
	}

	internal static unsafe chs* okw(chu* a, chs* b, cho _Where, piecewise_construct_t* c, cie* e, ei* f)
	{
		// olp builds the node first, and only then does olq link it in at _Where. The value handed
		// to olq is the one at node + 16, matching okl and okp.
		chw* chw = olp((std.chy*)a, c, e, (std.ei*)f);
		olq(a, b, _Where, (std.cht*)((int)chw + 16), chw);
		return b;
	}

	internal static unsafe path* ola(cht* _Val)
	{
		return (boost.filesystem.path*)_Val;
	}

	internal static unsafe void* olb(boost.detail.qw* a)
	{
		return (void*)0;
	}

	internal static unsafe void* olc(boost.detail.qw* a, type_info* info)
	{
		return (void*)0;
	}

	internal static unsafe void old(boost.detail.qw* a)
	{
		// The pointer sits at byte 12 of a; a null there means there is nothing to release.
		boost.filesystem.detail.dir_itr_imp* ptr = (boost.filesystem.detail.dir_itr_imp*)(*(int*)((int)a + 12));
		if (ptr != null)
		{
			// Same release call as olm, with 1u as the second argument.
			olt(ptr, 1u);
		}
	}

	internal static unsafe chw** olf(chw* _Pnode)
	{
		// Node link fields sit at offsets 4 (oll) and 8 (olf); the single-byte fields at 12 and 13
		// are read by oly, omd and olg.
		return (std.chw**)((int)_Pnode + 8);
	}


	internal static unsafe sbyte* olg(chw* _Pnode)
	{
		return (sbyte*)((int)_Pnode + 13);
	}

	internal static unsafe chw** olh(chu* a)
	{
		// Unlike olf and oll, this dereferences a first, so the offset is taken from the node that
		// a points to. olz does the same with offset 8.
		return (std.chw**)(*(int*)a + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool oli(chu* a, path* _Left, path* _Right)
	{
		return mll(_Left, _Right) < 0;
	}

	internal static unsafe cid* qfw(chy* a)
	{
		return (std.cid*)a;
	}

	internal static unsafe std.chw** oll(chw* _Pnode)
	{
		return (std.chw**)((int)_Pnode + 4);
	}

	internal static unsafe cid* qfx(cia* a)
	{
		return (std.cid*)a;
	}

	internal static unsafe void olm(boost.filesystem.detail.dir_itr_imp* x)
	{
		if (x != null)
		{
			olt(x, 1u);
		}
	}

	internal static unsafe cie* oln(cie* a, path* _This_arg)
	{
		*(int*)a = (int)_This_arg;
		return a;
	}

	internal static unsafe cie* olo(cie* _Arg)
	{
		return _Arg;
	}

	internal static unsafe chs* olr(chs* _Arg)
	{
		return _Arg;
	}

	internal static unsafe chs* ols(chs* _Arg)
	{
		return _Arg;
	}

	internal static unsafe cho* olu(cho* a)
	{
		omb((std.chz*)a);
		return a;
	}

	internal static unsafe cho* oiy(cho* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe cig* olv(chy* a)
	{
		return (std.cig*)a;
	}

	internal static unsafe void olw(chy* a, chw* _Pnode)
	{
		// A single node is released as one 64-byte element, matching the size omf and omh allocate
		// with.
		hie((void*)_Pnode, 1, 64u);
	}

	internal static unsafe sbyte* oly(chw* _Pnode)
	{
		return (sbyte*)((int)_Pnode + 12);
	}

	internal static unsafe chw** olz(chu* a)
	{
		return (std.chw**)(*(int*)a + 8);
	}

	internal static unsafe void oma(chu* a, chw* _Newnode)
	{
		// The value at node + 16 is torn down through onk before the 64-byte block is freed, so
		// the value never outlives its storage.
		onk((std.cht*)((int)_Newnode + 16), 0u);
		hie((void*)_Newnode, 1, 64u);
	}

	internal static unsafe chz* ojc(chz* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static unsafe cig* omc(cib* a)
	{
		return (std.cig*)a;
	}

	internal static unsafe sbyte* omd(chw* _Pnode)
	{
		return (sbyte*)((int)_Pnode + 12);
	}

	internal static unsafe void ome(cig* a, chw* _Ptr, uint _Count)
	{
		hie((void*)_Ptr, _Count, 64u);
	}

	internal static unsafe chw* omf(cig* a, uint _Count)
	{
		// Allocates _Count nodes of 64 bytes each through hgg; ome and omi free them with the same
		// count and size.
		return (std.chw*)hgg(_Count, 64u, true);
	}

	internal static unsafe chw* omh(cih* a, uint _Count)
	{
		return (std.chw*)hgg(_Count, 64u, true);
	}

	internal static unsafe void omi(cih* a, chw* _Ptr, uint _Count)
	{
		hie((void*)_Ptr, _Count, 64u);
	}

	internal static unsafe cii* omj(cii* a, path* _Arg)
	{
		*(int*)a = (int)_Arg;
		return a;
	}

	internal static unsafe void omk(cig* a, cht* _Ptr, piecewise_construct_t* b, cie* c, ei* e)
	{
		onf((std.cih*)a, _Ptr, b, c, e);
	}

	internal static unsafe cht* oml(cht* _Arg)
	{
		return _Arg;
	}

	internal static unsafe chw** omo(chw** _Val)
	{
		return _Val;
	}

	internal static unsafe void omp(cig* a, chw** _Ptr)
	{
	}

	internal static unsafe void omq(cig* a, chw** _Ptr, chw** b)
	{
		// Copies the pointer into *_Ptr only when _Ptr is non-null, so a null destination is
		// silently skipped; ond and onh follow the same rule.
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)b;
		}
	}

	internal static unsafe void omr(cig* a, cht* _Ptr)
	{
		onk(_Ptr, 0u);
	}

	internal static unsafe chs* oms(chs* a)
	{
		omb((std.chz*)a);
		return a;
	}

	internal static unsafe uint* qfq(chy* a)
	{
		return (uint*)((int)a + 4);
	}

	internal static unsafe uint omv(chu* a)
	{
		// Fixed upper bound on the node count; 67108863 × 64 = 4,294,967,232, the largest multiple
		// of 64 below 2^32.
		return 67108863u;
	}

	internal static unsafe uint omw(cig* a, _Nil nil)
	{
		return 67108863u;
	}

	internal static unsafe cig* qfy(chy* a)
	{
		return (std.cig*)a;
	}

	internal static unsafe cig* qfz(cib* a)
	{
		return (std.cig*)a;
	}

	internal static unsafe uint omx(cih* _Al)
	{
		return 67108863u;
	}

	internal static unsafe uint omy(cih* a)
	{
		return 67108863u;
	}

	internal static unsafe void omz(cih* _Al, cht* _Ptr, piecewise_construct_t* a, cie* b, ei* c)
	{
		onf(_Al, _Ptr, a, b, c);
	}

	internal static unsafe chw* ona(chu* a, chw* _Node, cht* __unnamed001)
	{
		return _Node;
	}

	internal static unsafe void onb(cih* _Al, chw** _Ptr)
	{
	}

	internal static unsafe chw** onc(chw** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void ond(cih* _Al, chw** _Ptr, chw** a)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)a;
		}
	}

	internal static unsafe void one(cih* _Al, cht* _Ptr)
	{
		onk(_Ptr, 0u);
	}

	internal static unsafe void ong(cih* a, chw** _Ptr)
	{
	}

	internal static unsafe void onh(cih* a, chw** _Ptr, chw** b)
	{
		if (_Ptr != null)
		{
			*(int*)_Ptr = *(int*)b;
		}
	}

	internal static unsafe void oni(cih* a, cht* _Ptr)
	{
		onk(_Ptr, 0u);
	}

	internal static unsafe cht* onm(cht* a, piecewise_construct_t __unnamed000, cie* _Val1, ei* _Val2)
	{
		ee aliasedUninitialized = default(ee);
		ef aliasedUninitialized2 = default(ef);
		// onn receives default-valued ee and ef instances along with the two forwarded arguments.
		onn(a, _Val1, _Val2, aliasedUninitialized2, aliasedUninitialized);
		return a;
	}

	internal static unsafe cie* ono(cie* _Arg)
	{
		return _Arg;
	}

	internal static unsafe path* onp(cie* _Tuple)
	{
		// The tuple's first word holds the path address, as written by okv or oln.
		return (path*)(*(int*)_Tuple);
	}

	internal static unsafe path* onq(path* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void opc()
	{
		// Registers opd to run at process exit through _atexit_m.
		_atexit_m(opd);
	}

	internal static unsafe void ope()
	{
		ian();
		// The flag is set only after ian returns, so an exception from ian leaves ecz false.
		ecz = true;
	}

	internal static unsafe void opf()
	{
		gar = pap();
	}

	internal static unsafe void opg()
	{
		gam = pap();
	}

	internal static unsafe void oph()
	{
		gao = paq();
	}

	internal static unsafe cjn* opi(UnifiedEcgManager* a)
	{
		return (std.cjn*)a;
	}

	internal static unsafe int opj()
	{
		UnifiedEcgManager* a = (UnifiedEcgManager*)psg();
		// Counts EcgInfo records as (end - start) / 112. For example, a used span of 336 bytes
		// gives 3.
		return (int)(*(int*)((int)a + 4) - *(int*)a) / 112;
	}

	internal unsafe static void MarshalString(string s, eh* os)
	{
		// The ANSI copy lives in unmanaged memory and is freed at the end of this method, so hdn
		// gets a buffer that is valid only during the call.
		IntPtr intPtr = Marshal.StringToHGlobalAnsi(s);
		sbyte* ptr = (sbyte*)(void*)intPtr;
		uint num;
		// An empty string skips the scan and gives length 0; otherwise the scan stops at the
		// terminating zero byte. For "abc" that yields 3.
		if (*ptr == 0)
		{
			num = 0u;
		}
		else
		{
			sbyte* ptr2 = ptr;
			do
			{
				ptr2++;
			}
			while (*ptr2 != 0);
			num = (uint)(int)(ptr2 - ptr);
		}
		// The length is passed explicitly, so hdn does not need to search for the terminator.
		hdn((std.eh*)os, ptr, num);
		Marshal.FreeHGlobal((IntPtr)ptr);
	}

	internal static unsafe UnifiedEcgManager.EcgInfo* opv(cjn* a, uint _Pos)
	{
		// Element address is start + _Pos × 112, with no bounds check. _Pos 2 on a start of 0x1000
		// gives 0x10E0.
		return (UnifiedEcgManager.EcgInfo*)((int)(_Pos * 112u) + *(int*)a);
	}

	internal static unsafe uint opw(cjn* a)
	{
		// Returns the element count, computed the same way as opj, but from the given container
		// rather than the one psg returns.
		return (uint)((int)(*(int*)((int)a + 4) - *(int*)a) / 112);
	}

	internal static unsafe void opx(cjn* a)
	{
		oqj(a);
	}

	internal static unsafe void opz(art* a, eh* _Val)
	{
		int num = *(int*)((int)a + 4);
		int num2;
		// Tests whether _Val points into the array's own used range [start, end). If it does, the
		// value may move when the array grows.
		if ((uint)_Val < (uint)num && (uint)(*(int*)a) <= (uint)_Val)
		{
			num2 = 1;
		}
		else
		{
			num2 = 0;
		}
		if ((byte)num2 != 0)
		{
			// Keeps the element index rather than the address, because oqo may reallocate. With
			// start 0x1000 and _Val 0x1030 the index is 2, and after a move to 0x2000 ptr2 becomes
			// 0x2030.
			int num3 = ((int)_Val - (int)(std.eh*)(*(int*)a)) / 24;
			if (num == *(int*)((int)a + 8))
			{
				// Grows the array by at least one slot when end has reached capacity, before
				// anything is written at end.
				oqo(a, 1u);
			}
			std.eh* ptr = (std.eh*)(*(int*)((int)a + 4));
			std.eh* ptr2 = (std.eh*)(num3 * 24 + *(int*)a);
			eh* ptr3 = (eh*)ptr;
			try
			{
				if (ptr != null)
				{
					// Copies the element at its recomputed address into the slot at the old end.
					// The end word is advanced only after this copy succeeds.
					hbj((std.eh*)ptr, ptr2);
				}
			}
			catch
			{
				delete((void*)ptr3, (void*)ptr);
				throw;
			}
			*(int*)((int)a + 4) = *(int*)((int)a + 4) + 24;
		}
		else
		{
			if (num == *(int*)((int)a + 8))
			{
				// For a value outside the array, its address stays valid across growth, so it is
				// used directly after any reallocation.
				oqo(a, 1u);
			}
			nat((std.ayq*)a, (std.eh*)(*(int*)((int)a + 4)), _Val);
			*(int*)((int)a + 4) = *(int*)((int)a + 4) + 24;
		}
	}

	internal static unsafe art* oqa(art* a, art* _Right)
	{
		*(int*)a = *(int*)_Right;
		*(int*)((int)a + 4) = *(int*)((int)_Right + 4);
		*(int*)((int)a + 8) = *(int*)((int)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((int)_Right + 4) = 0;
		*(int*)((int)_Right + 8) = 0;
		return a;
	}

	internal static unsafe art* oqa(art* a)
	{
		*(int*)a = 0;
		*(int*)((int)a + 4) = 0;
		*(int*)((int)a + 8) = 0;
		return a;
	}

	internal static unsafe void oqb(bmi* a)
	{
		oqx(a);
	}

	internal static unsafe bmi* oqd(bmi* a, bmi* _Right)
	{
		*(int*)a = *(int*)_Right;
		*(int*)((int)a + 4) = *(int*)((int)_Right + 4);
		*(int*)((int)a + 8) = *(int*)((int)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((int)_Right + 4) = 0;
		*(int*)((int)_Right + 8) = 0;
		return a;
	}

	internal static unsafe bmi* oqd(bmi* a)
	{
		*(int*)a = 0;
		*(int*)((int)a + 4) = 0;
		*(int*)((int)a + 8) = 0;
		return a;
	}

	internal static unsafe std.aum* oqe(std.aum* a)
	{
		*(int*)a = 0;
		*(int*)((int)a + 4) = 0;
		*(int*)((int)a + 8) = 0;
		return a;
	}

	internal static unsafe cjo* oqf(cjo* a, cjo* b, _Nil nil)
	{
		return b;
	}

	internal static unsafe UnifiedEcgManager.EcgInfo** oqg(cjq* a)
	{
		return (UnifiedEcgManager.EcgInfo**)((int)a + 4);
	}

	internal static unsafe UnifiedEcgManager.EcgInfo** qga(std.cjq* a)
	{
		return (UnifiedEcgManager.EcgInfo**)((int)a + 4);
	}

	internal static unsafe UnifiedEcgManager.EcgInfo** oqh(cjq* a)
	{
		return (UnifiedEcgManager.EcgInfo**)a;
	}

	internal static unsafe UnifiedEcgManager.EcgInfo** qgb(std.cjq* a)
	{
		return (UnifiedEcgManager.EcgInfo**)a;
	}

	internal static unsafe cjo* oqi(cjq* a)
	{
		return (std.cjo*)a;
	}

	internal static unsafe void oqj(cjn* a)
	{
		// A zero start word means no buffer was ever allocated, so nothing is destroyed or freed.
		uint num = (uint)(*(int*)a);
		if (num != 0)
		{
			UnifiedEcgManager.EcgInfo* ptr = (UnifiedEcgManager.EcgInfo*)(*(int*)((int)a + 4));
			UnifiedEcgManager.EcgInfo* ptr2 = (UnifiedEcgManager.EcgInfo*)num;
			if (ptr2 != ptr)
			{
				do
				{
					// Each record in [start, end) is torn down with ovt, stepping 112 bytes,
					// before the block is freed.
					ovt(ptr2, 0u);
					ptr2 = (UnifiedEcgManager.EcgInfo*)((int)ptr2 + 112);
				}
				while (ptr2 != ptr);
			}
			num = (uint)(*(int*)a);
			// Frees with the capacity count (capacity end - start) / 112, not the used count, so
			// the size matches what was allocated. All three words are then zeroed so a second
			// call is a no-op.
			hie((void*)num, (uint)((int)(*(int*)((int)a + 8) - (int)num) / 112), 112u);
			*(int*)a = 0;
			*(int*)((int)a + 4) = 0;
			*(int*)((int)a + 8) = 0;
		}
	}

	internal static unsafe cjk* oql(cjn* a, cjk* b)
	{
		*(int*)b = *(int*)((int)a + 4);
		return b;
	}

	internal static unsafe cjk* oqm(cjn* a, cjk* b)
	{
		*(int*)b = *(int*)a;
		return b;
	}

	internal static unsafe void oqn(art* a, eh* first, eh* last)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool oqp(art* a, eh* _Ptr)
	{
		int num;
		// True when _Ptr lies in [start, end). For start 0x1000 and end 0x1048 (three 24-byte
		// elements), 0x1030 is inside and 0x1048 is not.
		if ((uint)(*(int*)a) <= (uint)_Ptr && (uint)_Ptr < (uint)(*(int*)((int)a + 4)))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return (byte)num != 0;
	}

	internal static unsafe void oqq(art* a, art* _Right, dq __unnamed001)
	{
		*(int*)a = *(int*)_Right;
		*(int*)((int)a + 4) = *(int*)((int)_Right + 4);
		*(int*)((int)a + 8) = *(int*)((int)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((int)_Right + 4) = 0;
		*(int*)((int)_Right + 8) = 0;
	}

	internal static unsafe double** oqr(std.bog* a)
	{
		return (double**)((int)a + 8);
	}

	internal static unsafe double** oqs(std.bog* a)
	{
		return (double**)((int)a + 4);
	}

	internal static unsafe double** oqt(bog* a)
	{
		return (double**)a;
	}

	internal static unsafe boe* oqu(bog* a)
	{
		return (std.boe*)a;
	}

	internal static unsafe bog* oqv(bog* a)
	{
		*(int*)a = 0;
		*(int*)((int)a + 4) = 0;
		*(int*)((int)a + 8) = 0;
		return a;
	}

	internal static unsafe void oqw(bmi* a, double* first, double* last)
	{
	}

	internal static unsafe void oqx(bmi* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0)
		{
			// Frees using the capacity in doubles, (capacity end - start) >> 3; for 80 bytes that
			// is 10 elements of 8 bytes. The words are reset only when a buffer existed.
			hie((void*)num, (uint)((int)((uint)(*(int*)((int)a + 8)) - num) >> 3), 8u);
			*(int*)a = 0;
			*(int*)((int)a + 4) = 0;
			*(int*)((int)a + 8) = 0;
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool oqz(bmi* a, double* _Ptr)
	{
		int num;
		// Same half-open [start, end) test as oqp, but on a double array.
		if ((double*)(*(int*)a) <= _Ptr && _Ptr < (double*)(*(int*)((int)a + 4)))
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		return (byte)num != 0;
	}

	internal static unsafe void ora(bmi* a, bmi* _Right, dq __unnamed001)
	{
		*(int*)a = *(int*)_Right;
		*(int*)((int)a + 4) = *(int*)((int)_Right + 4);
		*(int*)((int)a + 8) = *(int*)((int)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((int)_Right + 4) = 0;
		*(int*)((int)_Right + 8) = 0;
	}

	internal static unsafe void orb(std.aum* a, std.aum* _Right)
	{
	}

	internal static unsafe cjo* orc(cjr* a)
	{
		return (std.cjo*)a;
	}

	internal static unsafe cjk* ord(cjk* a, UnifiedEcgManager.EcgInfo* _Parg, _Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal static unsafe cjt* ore(cjt* a, cjt* _Al)
	{
		return a;
	}

	internal static unsafe void orf(cjo* a, UnifiedEcgManager.EcgInfo* _Ptr, uint _Count)
	{
		// Frees _Count EcgInfo records of 112 bytes, the size org and osi allocate with.
		hie((void*)_Ptr, _Count, 112u);
	}

	internal static unsafe UnifiedEcgManager.EcgInfo* org(cjo* a, uint _Count)
	{
		return (UnifiedEcgManager.EcgInfo*)hgg(_Count, 112u, true);
	}

	internal static unsafe UnifiedEcgManager.EcgInfo** orh(cjq* a)
	{
		return (UnifiedEcgManager.EcgInfo**)((int)a + 8);
	}

	internal static unsafe cju* ori(cjq* a)
	{
		return (std.cju*)a;
	}

	internal static unsafe cju* qgi(cjq* a)
	{
		return (std.cju*)a;
	}

	internal static unsafe cjo* qgc(cjq* a)
	{
		return (std.cjo*)a;
	}

	internal static unsafe void orj(cjq* a)
	{
	}

	internal static unsafe void orl(cjn* a, UnifiedEcgManager.EcgInfo* _First, UnifiedEcgManager.EcgInfo* _Last)
	{
		UnifiedEcgManager.EcgInfo* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				// Destroys each record in [_First, _Last) at the 112-byte stride without freeing
				// the storage; an empty range does nothing. otq does the same.
				ovt(ptr, 0u);
				ptr = (UnifiedEcgManager.EcgInfo*)((int)ptr + 112);
			}
			while (ptr != _Last);
		}
	}

	internal static unsafe uint orm(cjn* a)
	{
		// Upper bound on EcgInfo count; 38347922 × 112 = 4,294,967,264, below 2^32.
		return 38347922u;
	}

	internal static unsafe uint orp(art* a, uint _Count)
	{
		uint num3;
		// The current capacity in 24-byte elements is taken from the capacity-end word, not from
		// end.
		uint num = (uint)((int)(*(int*)((int)a + 8) - *(int*)a) / 24);
		uint num2 = num >> 1;
		// Growth is capacity plus half of it; if that would exceed the 178956970 cap returned by
		// orq, the proposal becomes 0.
		if (178956970u - num2 < num)
		{
			num3 = 0u;
		}
		else
		{
			num3 = num2 + num;
		}
		// The result is never less than _Count. Capacity 10 proposes 15, so a request for 12 gives
		// 15 while a request for 20 gives 20; after the overflow case, _Count itself is returned.
		uint num4 = ((num3 < _Count) ? _Count : num3);
		return num4;
	}

	internal static unsafe uint orq(art* a)
	{
		return 178956970u;
	}

	internal static unsafe uint orr(art* a)
	{
		// Unused slots are counted as (capacity end - end) / 24.
		return (uint)((int)(*(int*)((int)a + 8) - *(int*)((int)a + 4)) / 24);
	}

	internal static unsafe boe* ors(bqe* a)
	{
		return (std.boe*)a;
	}

	internal static unsafe void ort(boe* a, double* _Ptr, uint _Count)
	{
		hie((void*)_Ptr, _Count, 8u);
	}

	internal static unsafe double** qge(std.bog* a)
	{
		return (double**)((int)a + 4);
	}

	internal static unsafe double** qgf(std.bog* a)
	{
		return (double**)a;
	}

	internal static unsafe bqf* oru(bog* a)
	{
		return (std.bqf*)a;
	}

	internal static unsafe void orv(bog* a, bog* _Right)
	{
	}

	internal static unsafe void orw(bog* a)
	{
	}

	internal static unsafe uint orz(bmi* a, uint _Count)
	{
		uint num3;
		// Same growth rule as orp, for 8-byte doubles with a cap of 536870911. Capacity 4 proposes
		// 6.
		uint num = (uint)(int)((*(int*)((int)a + 8) - *(int*)a) >> 3);
		uint num2 = num >> 1;
		if (536870911u - num2 < num)
		{
			num3 = 0u;
		}
		else
		{
			num3 = num2 + num;
		}
		uint num4 = ((num3 < _Count) ? _Count : num3);
		return num4;
	}

	internal static unsafe void osa(bmi* a, double* _First, double* _Last)
	{
	}

	internal static unsafe uint osb(bmi* a)
	{
		return 536870911u;
	}

	internal static unsafe uint osc(bmi* a)
	{
		// Used count in doubles, as (end - start) >> 3; osd gives the spare slots and osp the
		// capacity.
		return (uint)(int)((*(int*)((int)a + 4) - *(int*)a) >> 3);
	}

	internal static unsafe uint osd(bmi* a)
	{
		return (uint)(int)((*(int*)((int)a + 8) - *(int*)((int)a + 4)) >> 3);
	}

	internal static unsafe uint ose(aun* a, _Nil nil)
	{
		return 178956970u;
	}

	internal static unsafe eh* osf(aun* a, uint _Count)
	{
		// Allocates _Count 24-byte elements through hgg; the count is bounded by 178956970
		// elsewhere (orq, ose, osr, osx).
		return (std.eh*)hgg(_Count, 24u, true);
	}

	internal static unsafe eh** pyt(aum* a)
	{
		return (std.eh**)((int)a + 8);
	}

	internal static unsafe aun* pyw(std.aum* a)
	{
		return (std.aun*)a;
	}

	internal static unsafe cju* osg(cjr* a)
	{
		return (std.cju*)a;
	}

	internal static unsafe cju* qgl(std.cjr* a)
	{
		return (std.cju*)a;
	}

	internal static unsafe cjo* qgh(std.cjr* a)
	{
		return (std.cjo*)a;
	}

	internal static unsafe uint osh(cjo* a, _Nil nil)
	{
		return 38347922u;
	}

	internal static unsafe UnifiedEcgManager.EcgInfo* osi(cjt* a, uint _Count)
	{
		return (UnifiedEcgManager.EcgInfo*)hgg(_Count, 112u, true);
	}

	internal static unsafe void osj(cjt* a, UnifiedEcgManager.EcgInfo* _Ptr, uint _Count)
	{
		hie((void*)_Ptr, _Count, 112u);
	}

	[SpecialName]
	internal static unsafe cjt* osk(cjt* a, cjt* other)
	{
		return a;
	}

	internal static unsafe uint osl(art* a)
	{
		return (uint)((int)(*(int*)((int)a + 8) - *(int*)a) / 24);
	}

	internal static unsafe bqf* osm(bqe* a)
	{
		return (std.bqf*)a;
	}

	internal static unsafe uint osn(boe* a, _Nil nil)
	{
		return 536870911u;
	}

	internal static unsafe double* oso(boe* a, uint _Count)
	{
		return (double*)hgg(_Count, 8u, true);
	}

	internal static unsafe double** qgd(std.bog* a)
	{
		return (double**)((int)a + 8);
	}

	internal static unsafe bqf* qgk(std.bog* a)
	{
		return (std.bqf*)a;
	}

	internal static unsafe boe* qgg(std.bog* a)
	{
		return (std.boe*)a;
	}

	internal static unsafe uint osp(bmi* a)
	{
		return (uint)((int)(*(int*)((int)a + 8) - *(int*)a) >> 3);
	}

	internal static unsafe void osq(bqg* a, double* _Ptr, uint _Count)
	{
		hie((void*)_Ptr, _Count, 8u);
	}

	internal static unsafe aun* qac(axr* a)
	{
		return (std.aun*)a;
	}

	internal static unsafe uint osr(ayq* _Al)
	{
		return 178956970u;
	}

	internal static unsafe uint oss(cjt* _Al)
	{
		return 38347922u;
	}

	internal static unsafe bqf* qgm(bqe* a)
	{
		return (std.bqf*)a;
	}

	internal static unsafe boe* qgj(bqe* a)
	{
		return (std.boe*)a;
	}

	internal static unsafe uint ost(bqg* _Al)
	{
		return 536870911u;
	}

	internal static unsafe double* osu(bqg* a, uint _Count)
	{
		return (double*)hgg(_Count, 8u, true);
	}

	internal static unsafe uint osv(cjt* a)
	{
		return 38347922u;
	}

	internal static unsafe uint osw(bqg* a)
	{
		return 536870911u;
	}

	internal static unsafe uint osx(ayq* a)
	{
		return 178956970u;
	}

	internal static unsafe cjq* osy(cjq* a, cjo* _Al)
	{
		*(int*)a = 0;
		*(int*)((int)a + 4) = 0;
		*(int*)((int)a + 8) = 0;
		return a;
	}

	internal static unsafe UnifiedEcgManager.EcgInfo* osz(cjn* a, cjk _First, cjk _Last, UnifiedEcgManager.EcgInfo* _Ptr)
	{
		// Forwards to oub, treating the container itself as the allocator argument.
		return oub(_First, _Last, _Ptr, (std.cjo*)a);
	}

	internal static unsafe eh* ota(eh* _Val)
	{
		return _Val;
	}

	internal static unsafe void otb(aun* a, eh* _Ptr, eh* b)
	{
		ouw((std.ayq*)a, _Ptr, b);
	}

	internal static unsafe void otc(aun* a, eh* _Ptr, eh* b)
	{
		nat((std.ayq*)a, _Ptr, b);
	}

	internal static unsafe aun* otd(aun* _Arg)
	{
		return _Arg;
	}

	internal static unsafe aum* ote(aum* a, aun* _Al)
	{
		*(int*)a = 0;
		*(int*)((int)a + 4) = 0;
		*(int*)((int)a + 8) = 0;
		return a;
	}

	internal static unsafe art* otf(art* _Arg)
	{
		return _Arg;
	}

	internal static unsafe double* otg(double* _Val)
	{
		return _Val;
	}

	internal static unsafe double* oth(double* _Ptr)
	{
		return _Ptr;
	}

	internal static unsafe double* oti(double* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void otj(boe* a, double* _Ptr, double* b)
	{
		if (_Ptr != null)
		{
			*(long*)_Ptr = *(long*)b;
		}
	}

	internal static unsafe boe* otk(boe* _Arg)
	{
		return _Arg;
	}

	internal static unsafe bog* otl(bog* a, boe* _Al)
	{
		*(int*)a = 0;
		*(int*)((int)a + 4) = 0;
		*(int*)((int)a + 8) = 0;
		return a;
	}

	internal static unsafe bmi* otm(bmi* _Arg)
	{
		return _Arg;
	}

	internal static unsafe axr* otn(axr* a, _Zero_then_variadic_args_t tag)
	{
		*(int*)a = 0;
		*(int*)((int)a + 4) = 0;
		*(int*)((int)a + 8) = 0;
		return a;
	}

	internal static unsafe cjo* oto(cjo* a, cjt* _Right)
	{
		return a;
	}

	internal static unsafe bqe* otp(bqe* a, _Zero_then_variadic_args_t tag)
	{
		*(int*)a = 0;
		*(int*)((int)a + 4) = 0;
		*(int*)((int)a + 8) = 0;
		return a;
	}

	internal static unsafe void otq(UnifiedEcgManager.EcgInfo* _First, UnifiedEcgManager.EcgInfo* _Last, cjo* _Al)
	{
		UnifiedEcgManager.EcgInfo* ptr = _First;
		if (_First != _Last)
		{
			do
			{
				ovt(ptr, 0u);
				ptr = (UnifiedEcgManager.EcgInfo*)((int)ptr + 112);
			}
			while (ptr != _Last);
		}
	}

	internal unsafe static eh* otr(art* a, eh* _First, eh* _Last, eh* _Ptr)
	{
		return oum(_First, _Last, _Ptr, (std.aun*)a);
	}

	internal unsafe static double* ots(bmi* a, double* _First, double* _Last, double* _Ptr)
	{
		// Byte count is _Last - _First; 3 doubles give 24 bytes. memmove copes with overlapping
		// source and destination.
		uint num = (uint)((int)_Last - (int)_First);
		memmove((void*)_Ptr, (void*)_First, num);
		// Returns the address just past the copied block, so 3 doubles copied to _Ptr yield _Ptr +
		// 3.
		return (double*)(num + (int)_Ptr);
	}

	internal unsafe static void ott(double* _First, double* _Last, boe* _Al)
	{
	}
}
