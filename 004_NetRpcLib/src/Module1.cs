/*
 * Static helpers that work on native object layouts through raw pointer offsets. They fall into a
 * few groups: accessors that return the address of a field at a fixed byte offset, assignment
 * routines that copy words or pass both operands to another helper and return the target, release
 * routines that hand a stored block or element range to hie and zero the fields, and a few
 * stream-buffer, comparison and flag-mapping routines. Pointer fields are read and written as
 * 32-bit ints. The only static fields written here are czp, czn, czl and cwt.
 */
using std;

using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


internal unsafe partial class Module1
{
	/// <summary>
	/// Returns the address 220 bytes into the Active.Doc object as an eg. gcm, gcn and gco follow
	/// at 244, 268 and 292, so the four fields sit 24 bytes apart and each offset must match the
	/// native layout of Active.Doc.
	/// </summary>
	internal static eg* gcl(Active.Doc* a)
	{
		return (eg*)((nint)a + 220L);
	}

	internal static eg* gcm(Active.Doc* a)
	{
		return (eg*)((nint)a + 244L);
	}

	internal static eh* gcn(Active.Doc* a)
	{
		return (eh*)((nint)a + 268L);
	}

	internal static eh* gco(Active.Doc* a)
	{
		return (eh*)((nint)a + 292L);
	}

	/// <summary>
	/// The three Signal0 accessors use offsets 332, 356 and 380, again 24 bytes apart.
	/// </summary>
	internal static Signal0* gcp(Active.Doc* a)
	{
		return (Signal0*)((nint)a + 332L);
	}

	internal static Signal0* gcq(Active.Doc* a)
	{
		return (Signal0*)((nint)a + 356L);
	}

	internal static Signal0* gcr(Active.Doc* a)
	{
		return (Signal0*)((nint)a + 380L);
	}

	/// <summary>
	/// This assignment operator returns the target unchanged and copies nothing from A_0.
	/// </summary>
	[SpecialName]
	internal static ei* gct(ei* a, ei* A_0)
	{
		return a;
	}

	/// <summary>
	/// Reads the first 32-bit word as unsigned and calls gda with it only when it is nonzero, so a
	/// zero word leads to no call.
	/// </summary>
	internal static void gdd(boost.detail.shared_count* a)
	{
		uint num = (uint)(*(int*)a);
		if(num != 0)
		{
			gda(num);
		}
	}

	/// <summary>
	/// Views the EscapedOut as a Formatter.Out and passes it to pat.
	/// </summary>
	internal static void ged(Formatter.EscapedOut* a)
	{
		Formatter.EscapedOut* ptr = a;
		pat((Formatter.Out*)ptr);
	}

	/// <summary>
	/// Assignment passes both operands to gdy as Formatter.Out, target first and source second,
	/// then returns the target so calls can chain.
	/// </summary>
	[SpecialName]
	internal static Formatter.EscapedOut* geb(Formatter.EscapedOut* a, Formatter.EscapedOut* A_0)
	{
		Formatter.EscapedOut* ptr = A_0;
		Formatter.EscapedOut* ptr2 = a;
		gdy((Formatter.Out*)ptr2, (Formatter.Out*)ptr);
		return a;
	}

	/// <summary>
	/// Same shape as geb, but the copy is done by puu.
	/// </summary>
	internal static Formatter.EscapedOut* puv(Formatter.EscapedOut* a, Formatter.EscapedOut* A_0)
	{
		Formatter.EscapedOut* ptr = A_0;
		Formatter.EscapedOut* ptr2 = a;
		puu((Formatter.Out*)ptr2, (Formatter.Out*)ptr);
		return a;
	}

	/// <summary>
	/// Stores pap's result in the static czp. gep does the same for czn, and geq stores paq's
	/// result in czl; each call overwrites the earlier value.
	/// </summary>
	internal static void geo()
	{
		czp = pap();
	}

	internal static void gep()
	{
		czn = pap();
	}

	internal static void geq()
	{
		czl = paq();
	}

	/// <summary>
	/// Returns the int stored at offset 0 of the error_code.
	/// </summary>
	internal static int ger(boost.system.error_code* a)
	{
		return *(int*)a;
	}

	/// <summary>
	/// True when the 32-bit value at offset 16 of the path is 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gez(boost.filesystem.path* a)
	{
		return *(int*)((nint)a + 16L) == 0;
	}

	/// <summary>
	/// Overload without a fourth argument: forwards the range [from, from_end) and the destination
	/// to the four-argument gfd, with pal() as the last argument.
	/// </summary>
	internal static void gfd(char* from, char* from_end, eh* to)
	{
		eh* ptr = to;
		gfd(from, from_end, ptr, pal());
	}

	/// <summary>
	/// Same pattern as gdd, but the word is read at offset 4. gfk and gfo repeat it for their own
	/// types.
	/// </summary>
	internal static void gfh(boost.fb* a)
	{
		uint num = (uint)(*(int*)((nint)a + 4L));
		if(num != 0)
		{
			gda(num);
		}
	}

	/// <summary>
	/// Copies two consecutive 32-bit fields from rhs into a and returns a.
	/// </summary>
	[SpecialName]
	internal static boost.filesystem.file_status* gfi(boost.filesystem.file_status* a, boost.filesystem.file_status* rhs)
	{
		*(int*)a = *(int*)rhs;
		*(int*)((nint)a + 4L) = *(int*)((nint)rhs + 4L);
		return a;
	}

	internal static void gfk(boost.fc* a)
	{
		uint num = (uint)(*(int*)((nint)a + 4L));
		if(num != 0)
		{
			gda(num);
		}
	}

	internal static void gfo(boost.fe* a)
	{
		uint num = (uint)(*(int*)((nint)a + 4L));
		if(num != 0)
		{
			gda(num);
		}
	}

	/// <summary>
	/// True when the first byte of the ModeManager is nonzero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gfs(ModeManager* a)
	{
		return *(sbyte*)a != 0;
	}

	internal static void gft(IPipeClient* a, eg* trace)
	{
	}

	internal static void gfu(BleCommServerManager* a, eg* trace)
	{
	}

	/// <summary>
	/// Copies the single 32-bit field and returns the target.
	/// </summary>
	[SpecialName]
	internal static DrugLocation* gfv(DrugLocation* a, DrugLocation* rhs)
	{
		*(int*)a = *(int*)rhs;
		return a;
	}

	/// <summary>
	/// Unit assignment is done by ghu, with both operands viewed as gj.
	/// </summary>
	[SpecialName]
	internal static Unit* gfw(Unit* a, Unit* u)
	{
		Unit* ptr = u;
		Unit* ptr2 = a;
		ghu((gj*)ptr2, (gj*)ptr);
		return a;
	}

	/// <summary>
	/// Releases the Unit through gkf. gkf passes the element block to hie and zeroes the three
	/// words.
	/// </summary>
	internal static void gfx(Unit* a)
	{
		Unit* ptr = a;
		gkf((gj*)ptr);
	}

	/// <summary>
	/// UnitValue holds a double at offset 0 and a Unit at offset 8. The double is copied directly,
	/// then the Unit part is assigned through ghu, the same way gfw does it.
	/// </summary>
	[SpecialName]
	internal static UnitValue* gfy(UnitValue* a, UnitValue* u)
	{
		*(double*)a = *(double*)u;
		Unit* ptr = (Unit*)((nint)a + 8L);
		Unit* ptr2 = (Unit*)u;
		Unit* ptr3 = (Unit*)((nint)ptr2 + 8L);
		ghu((gj*)ptr, (gj*)ptr3);
		return a;
	}

	/// <summary>
	/// Releases only the Unit part at offset 8; the double at offset 0 is left as it is.
	/// </summary>
	internal static void gfz(UnitValue* a)
	{
		Unit* ptr = (Unit*)((nint)a + 8L);
		gkf((gj*)ptr);
	}

	internal static eh* gga(OptionsManager* a)
	{
		return (eh*)((nint)a + 476L);
	}

	/// <summary>
	/// Looks up an entry by passing the ft field at offset 480 and the priority's integer value to
	/// ghq.
	/// </summary>
	internal static fn* ggc(StatusManager* a, StatusManager.StatusPriorityEnum priority)
	{
		return ghq((ft*)((nint)a + 480L), (int)priority);
	}

	/// <summary>
	/// Works on the member at offset 104: gjf is called on it first, then pak gets the same address
	/// viewed as kg.
	/// </summary>
	internal static void ghd(fo* a)
	{
		fo* ptr = (fo*)((nint)a + 104L);
		gjf(ptr);
		pak((kg*)ptr);
	}

	/// <summary>
	/// Message handler: gets the object from ozr and passes it lparam and then wparam (as int)
	/// through ozs. It also increments the static counter cwt and returns 0.
	/// </summary>
	internal static int ghj(o.BleCommNotifyWindow* a, uint wparam, int lparam)
	{
		ozs(ozr(), lparam, (int)wparam);
		cwt++;
		return 0;
	}

	/// <summary>
	/// Like ghj, but calls ozq and leaves cwt unchanged.
	/// </summary>
	internal static int ghk(o.BleCommNotifyWindow* a, uint wparam, int lparam)
	{
		ozq(ozr(), lparam, (int)wparam);
		return 0;
	}

	/// <summary>
	/// Passes only lparam to ozp; wparam is ignored.
	/// </summary>
	internal static int ghl(o.BleCommNotifyWindow* a, uint wparam, int lparam)
	{
		ozp(ozr(), lparam);
		return 0;
	}

	/// <summary>
	/// Ignores the window pointer and returns the message map from gho.
	/// </summary>
	internal static AFX_MSGMAP* ghn(o.BleCommNotifyWindow* a)
	{
		return gho();
	}

	/// <summary>
	/// Writes the word at offset 4 into b. gki treats that word as the end position, while ghs
	/// below takes the start at offset 0.
	/// </summary>
	internal static dd* ghr(gj* a, dd* b)
	{
		*(int*)b = *(int*)((nint)a + 4L);
		return b;
	}

	internal static dd* ghs(gj* a, dd* b)
	{
		*(int*)b = *(int*)a;
		return b;
	}

	internal static void ght(gj* a)
	{
		gj* ptr = a;
		gkf(ptr);
	}

	/// <summary>
	/// gib returns the gv at offset 28 and gic the one at offset 4.
	/// </summary>
	internal static gv* gib(Active.gu* a)
	{
		return (gv*)((nint)a + 28L);
	}

	internal static gv* gic(Active.gu* a)
	{
		return (gv*)((nint)a + 4L);
	}

	internal static void gid(Active.gu* a)
	{
	}

	/// <summary>
	/// Treats the first word as an m_imp pointer; gio does exactly the same.
	/// </summary>
	internal static boost.filesystem.filesystem_error.m_imp* gin(boost.fb* a)
	{
		return (boost.filesystem.filesystem_error.m_imp*)(*(int*)a);
	}

	internal static boost.filesystem.filesystem_error.m_imp* gio(boost.fb* a)
	{
		return (boost.filesystem.filesystem_error.m_imp*)(*(int*)a);
	}

	/// <summary>
	/// Assignment of ez goes through gko, with both operands viewed as hd.
	/// </summary>
	[SpecialName]
	internal static ez* giq(ez* a, ez* _Right)
	{
		ez* ptr = _Right;
		ez* ptr2 = a;
		gko((hd*)ptr2, (hd*)ptr);
		return a;
	}

	internal static boost.exception_detail.error_info_container* giu(boost.exception_detail.hz* a)
	{
		return (boost.exception_detail.error_info_container*)(*(int*)a);
	}

	/// <summary>
	/// Reads the container pointer held in x first, then passes it and a to gku and returns a.
	/// </summary>
	internal static boost.exception_detail.hz* giv(boost.exception_detail.hz* a, boost.exception_detail.hz* x)
	{
		boost.exception_detail.error_info_container* ptr = (boost.exception_detail.error_info_container*)(*(int*)x);
		boost.exception_detail.hz* ptr2 = a;
		gku(ptr2, ptr);
		return a;
	}

	/// <summary>
	/// Sets the stored pointer to 0 and returns a.
	/// </summary>
	internal static boost.exception_detail.hz* gix(boost.exception_detail.hz* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal static char* giy(cf* a)
	{
		return (char*)(*(int*)a);
	}

	/// <summary>
	/// True when the 32-bit value at offset 16 is 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gja(eg* a)
	{
		return *(int*)((nint)a + 16L) == 0;
	}

	/// <summary>
	/// Picks the data address. If the value at offset 20 is 8 or more, it uses the pointer stored
	/// at offset 0; otherwise the data starts at a itself. For example, 7 at offset 20 gives a, and
	/// 15 gives the stored pointer. The address is written into b.
	/// </summary>
	internal static cf* gjb(eg* a, cf* b)
	{
		char* ptr;
		if (8u <= (uint)(*(int*)((nint)a + 20L)))
		{
			ptr = (char*)(*(int*)a);
		}
		else
		{
			ptr = (char*)a;
		}
		*(int*)b = (int)ptr;
		return b;
	}

	/// <summary>
	/// Finds the length by scanning to the first zero byte, then passes _Ptr and that count to hcc.
	/// For "abc" the scan stops at index 3, so count is 3. An empty input gives 0 without entering
	/// the loop.
	/// </summary>
	internal static eh* gjc(eh* a, sbyte* _Ptr)
	{
		sbyte* ptr;
		uint count;
		if(*_Ptr == 0)
		{
			count = 0;
		}
		else
		{
			ptr = _Ptr;
			do
			{
				ptr = ptr + 1;
			} while(*ptr != 0);
			count = (uint) ((nint)(void*) ptr - (nint) _Ptr);
		}
		return hcc(a, _Ptr, count);
	}

	/// <summary>
	/// Same length scan as gjc, but the pointer and count go to hdn.
	/// </summary>
	internal static eh* gjd(eh* a, sbyte* _Ptr)
	{
		sbyte* ptr;
		uint count;
		if (*_Ptr == 0)
		{
			count = 0;
		}
		else
		{
			ptr = _Ptr;
			do
			{
				ptr = ptr + 1;
			} while (*ptr != 0);
			count = (uint)((nint)(void*)ptr - (nint)_Ptr);
		}
		return hdn(a, _Ptr, count);
	}

	/// <summary>
	/// Does nothing on self-assignment. Otherwise it first calls hhp on a with true and 0, then
	/// copies _Right into a through hdf.
	/// </summary>
	internal static eh* gjd(eh* a, eh* _Right)
	{
		eh* ptr = _Right;
		eh* ptr2 = a;
		if((nint)ptr2 != (nint)ptr)
		{
			hhp(ptr2, true, 0u);
			hdf(ptr2, ptr);
		}
		return a;
	}

	/// <summary>
	/// Returns the byte at the current position from ozl, as 0 to 255, if there is more data to
	/// read; otherwise it returns -1.
	/// </summary>
	internal static int gjj(ij* a)
	{
		sbyte* ptr = ozl((ih*)a);
		if(ptr == null)
		{
			return -1;
		}
		sbyte* ptr2 = ozl((ih*)a);
		sbyte* ptr3 = oyn((ih*)a);
		// Fast path: the current position is still below the limit that oyn gives.
		if((nuint)ptr2 < (nuint)ptr3)
		{
			sbyte* ptr4 = ozl((ih*)a);
			// Going through byte makes a stored 0xFF come back as 255, so it cannot be mistaken
			// for -1.
			byte b = (byte)(*ptr4);
			return b;
		}
		// When bit 4 of the flags at offset 60 is set, the range is never extended and the call
		// returns -1.
		if((*(int*)((nint)a + 60L) & 4) == 0)
		{
			sbyte* ptr5 = ozk((ih*)a);
			if(ptr5 != null)
			{
				sbyte* ptr6 = ozk((ih*)a);
				// Extends only if ozk, or the mark at offset 56, lies past the current position;
				// otherwise nothing new can be read.
				if((nuint)ptr6 > (nuint)ozl((ih*)a) || !((uint)(*(int*)((nint)a + 56L)) <= (nuint)ozl((ih*)a)))
				{
					// Raises the mark to ozk when it is behind, so the mark never moves backwards.
					if(!((uint)(*(int*)((nint)a + 56L)) >= (nuint)ozk((ih*)a)))
					{
						sbyte* ptr7 = ozk((ih*)a);
						*(int*)((nint)a + 56L) = (int)ptr7;
					}
					sbyte* ptr8 = oyp((ih*)a);
					sbyte* ptr9 = ozl((ih*)a);
					sbyte* ptr10 = (sbyte*)(*(int*)((nint)a + 56L));
					// Resets the read range to (oyp, current position, mark) before reading the
					// byte.
					oym((ih*)a, ptr8, ptr9, ptr10);
					sbyte* ptr11 = ozl((ih*)a);
					return (byte)(*ptr11);
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// Steps the current position back by one when it lies after oyp. Returns -1 if there is no
	/// current position or it is already at oyp.
	/// </summary>
	internal static int gjk(ij* a, int _Meta)
	{
		sbyte* ptr = ozl((ih*)a);
		if (ptr != null)
		{
			sbyte* ptr2 = ozl((ih*)a);
			sbyte* ptr3 = oyp((ih*)a);
			if ((nuint)ptr2 > (nuint)ptr3)
			{
				if (-1 != _Meta)
				{
					sbyte* ptr4 = ozl((ih*)a);
					sbyte b = *(ptr4 + -1L);
					// Both values are compared as signed bytes, so _Meta 255 matches a stored
					// 0xFF.
					int num = (sbyte)_Meta;
					// When bit 2 of the flags at offset 60 is set, a different byte may not be
					// written back, so the call fails before moving.
					if (num != b && (*(int*)((nint)a + 60L) & 2) != 0)
					{
						return -1;
					}
				}
				// Moves back one position; only after that is _Meta stored at the new current
				// position.
				ozg((ih*)a, -1);
				if (-1 != _Meta)
				{
					sbyte* ptr5 = ozl((ih*)a);
					int num2 = (sbyte)_Meta;
					*ptr5 = (sbyte)num2;
				}
				int result;
				// Returns 0 for _Meta -1 so that success is not mistaken for the -1 failure value.
				if (_Meta == -1)
				{
					result = 0;
				}
				else
				{
					result = _Meta;
				}
				return result;
			}
		}
		return -1;
	}

	/// <summary>
	/// Follows the pointer at offset 0 and returns the address 16 bytes into what it points to; glp
	/// does the same for kv.
	/// </summary>
	internal static iv* gju(iu* a)
	{
		iv* intPtr = (iv*)(*(int*)a);
		return (iv*)((nint)intPtr + 16L);
	}

	/// <summary>
	/// Stores the element address as the position; the container argument is not recorded.
	/// </summary>
	internal static dd* gjw(dd* a, UnitElement* _Parg, _Container_base0* _Pvector)
	{
		*(int*)a = (int) _Parg;
		return a;
	}

	/// <summary>
	/// Passes _Ptr and _Count to hie with 12, the per-element size that gkf and gki divide by.
	/// </summary>
	internal static void gjx(iy* a, UnitElement* _Ptr, uint _Count)
	{
		UnitElement* ptr = _Ptr;
		uint count = _Count;
		hie((void*)ptr, count, 0xCu);
	}

	internal static iy* gjy(iy* a, iy* b, _Nil A_0)
	{
		return b;
	}

	/// <summary>
	/// gjz, gka and gkb return the words at offsets 8, 4 and 0 of ja, the three that gqf zeroes.
	/// puy returns the same address as gka, and puz the same as gkb.
	/// </summary>
	internal static UnitElement** gjz(ja* a)
	{
		return (UnitElement**)((nint)a + 8L);
	}

	internal static UnitElement** gka(ja* a)
	{
		return (UnitElement**)((nint)a + 4L);
	}

	internal static UnitElement** puy(ja* a)
	{
		return (UnitElement**)((nint)a + 4L);
	}

	internal static UnitElement** gkb(ja* a)
	{
		return (UnitElement**)a;
	}

	internal static UnitElement** puz(ja* a)
	{
		return (UnitElement**)a;
	}

	internal static jb* gkc(ja* a)
	{
		return (jb*)a;
	}

	internal static iy* gkd(ja* a)
	{
		return (iy*)a;
	}

	internal static iy* pvb(ja* a)
	{
		return (iy*)a;
	}

	internal static void gke(ja* a)
	{
	}

	/// <summary>
	/// When the first word is nonzero, passes the block to hie with count (word at 8 − word at 0) /
	/// 12 and size 12. It then zeroes all three words, so a second call does nothing. Example:
	/// 0x1000 and 0x1030 give 48 / 12 = 4.
	/// </summary>
	internal static void gkf(gj* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0)
		{
			hie((void*)num, (uint)((*(int*)((nint)a + 8L) - (int)num) / 12), 0xCu);
			*(int*)a = 0;
			*(int*)((nint)a + 4L) = 0;
			*(int*)((nint)a + 8L) = 0;
		}
	}

	internal static void gkg(gj* a, UnitElement* _First, UnitElement* _Last)
	{
	}

	/// <summary>
	/// Element count is (word at 4 − word at 0) / 12; for example, 36 bytes apart gives 3. This
	/// uses offset 4, while gkf uses offset 8.
	/// </summary>
	internal static uint gki(gj* a)
	{
		return (uint)((*(int*)((nint)a + 4L) - *(int*) a) / 12);
	}

	internal static jv* gkp(jv* a, jv* b, _Nil A_0)
	{
		return b;
	}

	internal static jv* gkq(jw* a)
	{
		return (jv*)a;
	}

	/// <summary>
	/// Passes the pointer at offset 0 to hie as one item of 0x2C bytes.
	/// </summary>
	internal static void gkr(jw* a)
	{
		char* ptr = (char*)(*(int*)a);
		hie((void*)ptr, 1u, 0x2Cu);
	}

	internal static cf* gkv(cf* a, char* _Parg, _Container_base0* _Pstring)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal static char* gkw(jx* a, char* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// True when the byte at offset 4 of the sentry is nonzero.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gkx(fj.sentry* a)
	{
		return *(sbyte*)((nint)a + 4) != 0;
	}

	internal static sbyte* gla(di* a)
	{
		return (sbyte*)(*(int*)a);
	}

	internal static void glb(kb* a, kc* _Al)
	{
	}

	/// <summary>
	/// Three-way compare: hbd checks the first min(_Left_size, _Right_size) characters and any
	/// nonzero result from it is returned. If that prefix is equal, the shorter input orders first.
	/// For example, sizes 3 and 5 with equal prefixes give -1, and equal sizes give 0.
	/// </summary>
	internal static int glc(char* _Left, uint _Left_size, char* _Right, uint _Right_size)
	{
		uint num;
		if (_Left_size >= _Right_size)
		{
			num = _Right_size;
		}
		else
		{
			num = _Left_size;
		}
		int num2;
		uint num3 = num;
		num2 = hbd(_Left, _Right, num3);
		if (num2 != 0)
		{
			return num2;
		}
		if (_Left_size < _Right_size)
		{
			return -1;
		}
		if (_Left_size > _Right_size)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// End address: the start is chosen as in gle, then the count at offset 16 is added. For
	/// example, inline data with 5 at offset 16 gives a + 5. The cutoff here is 16, while gjb uses
	/// 8.
	/// </summary>
	internal static di* gld(eh* a, di* b)
	{
		sbyte* ptr;
		if (16u <= (uint)(*(int*)((nint)a + 20L)))
		{
			ptr = (sbyte*)(*(int*)a);
		}
		else
		{
			ptr = (sbyte*)a;
		}
		sbyte* ptr2 = (sbyte*)((long)(*(int*)((nint)a + 16L)) + (long)ptr);
		*(int*)b = (int)ptr2;
		return b;
	}

	/// <summary>
	/// Uses the pointer at offset 0 when the value at offset 20 is 16 or more; otherwise it uses a
	/// itself.
	/// </summary>
	internal static di* gle(eh* a, di* b)
	{
		sbyte* ptr;
		if (16u <= (uint)(*(int*)((nint)a + 20L)))
		{
			ptr = (sbyte*)(*(int*)a);
		}
		else
		{
			ptr = (sbyte*)a;
		}
		*(int*)b = (int)ptr;
		return b;
	}

	/// <summary>
	/// When bit 1 of the flags at offset 60 is set, passes the block starting at oyp to hie with
	/// size 1. Its length runs up to oyl if ozk is non-null, or up to oyn if not.
	/// </summary>
	internal static void glf(ij* a)
	{
		if ((*(int*)((nint)a + 60L) & 1) != 0)
		{
			sbyte* ptr = ozk((ih*)a);
			sbyte* ptr2;
			if (ptr != null)
			{
				ptr2 = oyl((ih*)a);
			}
			else
			{
				ptr2 = oyn((ih*)a);
			}
			sbyte* ptr3 = oyp((ih*)a);
			uint count = (uint)((nint)(void*)ptr2 - (nint)(void*)ptr3);
			sbyte* _Ptr = oyp((ih*)a);
			hie(_Ptr, count, 1u);
		}
		// Clears both pointer ranges, zeroes the mark at offset 56 and clears bit 1, so the block
		// is not passed to hie again.
		oym((ih*)a, null, null, null);
		oyk((ih*)a, null, null);
		*(int*)((nint)a + 56L) = 0;
		*(int*)((nint)a + 60L) = *(int*)((nint)a + 60L) & -2;
	}

	/// <summary>
	/// Sum of the 64-bit value at offset 8 and the one at offset 0.
	/// </summary>
	internal static long gli(ii* a)
	{
		long num = *(long*)((nint)a + 8L);
		long num2 = *(long*)a;
		return num + num2;
	}

	internal static void glk(kh* a)
	{
	}

	internal static void gll(ki* a)
	{
	}

	internal static void glm(kj* a)
	{
	}

	internal static char* glo(char* _Val)
	{
		return _Val;
	}

	internal static iv* glp(kv* a)
	{
		iv* intPtr = (iv*)(*(int*)a);
		return (iv*)((nint)intPtr + 16L);
	}

	internal static jb* glq(lc* a)
	{
		return (jb*)a;
	}

	internal static iy* glr(lc* a)
	{
		return (iy*)a;
	}

	internal static iy* pvf(lc* a)
	{
		return (iy*)a;
	}

	internal static le* gls(le* a, le* _Al)
	{
		return a;
	}

	/// <summary>
	/// Requests _Count items of 12 bytes from hgg, with true as the third argument.
	/// </summary>
	internal static UnitElement* glt(iy* a, uint _Count)
	{
		return (UnitElement*)hgg(_Count, 0xCu, true);
	}

	internal static jb* pva(ja* a)
	{
		return (jb*) a;
	}

	/// <summary>
	/// Returns a fixed constant whatever a is; gnh, gop and gpo return the same value.
	/// </summary>
	internal static uint glv(gj* a)
	{
		return 357913941u;
	}

	internal static void glw(le* a, UnitElement* _Ptr, uint _Count)
	{
		UnitElement* ptr = _Ptr;
		uint count = _Count;
		hie((void*)ptr, count, 0xCu);
	}

	/// <summary>
	/// Item size 4 here; gma and gnv use 0x34.
	/// </summary>
	internal static void glz(mg* a, Formatter.PostIn.State** _Ptr, uint _Count)
	{
		Formatter.PostIn.State** ptr = _Ptr;
		uint count = _Count;
		hie((void*)ptr, count, 4u);
	}

	internal static void gma(mh* a, Formatter.PostIn.State* _Ptr, uint _Count)
	{
		hie((void*)_Ptr, _Count, 0x34u);
	}

	internal static mh* gmb(mh* a, mh* b, _Nil A_0)
	{
		return b;
	}

	/// <summary>
	/// js exposes words at offsets 4, 8, 12 and 16. gno and pvm return the same address, as do gnp
	/// and pvn.
	/// </summary>
	internal static uint* gmc(js* a)
	{
		return (uint*)((nint)a + 8L);
	}

	internal static Formatter.PostIn.State*** gmd(js* a)
	{
		return (Formatter.PostIn.State***)((nint)a + 4L);
	}

	internal static mh* gme(js* a)
	{
		return (mh*)a;
	}

	internal static mh* pvg(js* a)
	{
		return (mh*)a;
	}

	/// <summary>
	/// Passes the proxy pointer at offset 0 to hie as one 8-byte item, then clears the field.
	/// </summary>
	internal static void gmf(js* a)
	{
		_Container_proxy* ptr = (_Container_proxy*)(*(int*)a);
		hie((void*)ptr, 1u, 8u);
		*(int*)a = 0;
	}

	/// <summary>
	/// True when the 32-bit value at offset 16 is 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmh(hd* a)
	{
		return *(int*)((nint)a + 16L) == 0;
	}

	internal static mm* gmk(ml* a)
	{
		return (mm*)a;
	}

	internal static jv* gml(mm* a)
	{
		return (jv*)a;
	}

	internal static mo* gmm(mo* a, mo* _Al)
	{
		return a;
	}

	internal static mp** gmn(jw* a)
	{
		return (mp**)a;
	}

	internal static void gmo(jw* a, mp* _Pnode)
	{
		mp* ptr = _Pnode;
		hie((void*)ptr, 1u, 0x2Cu);
	}

	internal static mq* gmq(du* a, mq* b)
	{
		uint num = (uint)(*(int*) a);
		*(int*)b = (int)num;
		return b;
	}

	/// <summary>
	/// Byte distance between the two stored pointers, a minus _Right.
	/// </summary>
	internal static int gmv(dh* a, dh* _Right)
	{
		sbyte* ptr = (sbyte*)(*(int*)a);
		sbyte* ptr2 = (sbyte*)(*(int*)_Right);
		return (int) (ptr - ptr2);
	}

	internal static sbyte* gmw(dh* a)
	{
		return (sbyte*)(*(int*) a);
	}

	internal static di* gmx(di* a, sbyte* _Parg, _Container_base0* _Pstring)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal static sbyte* gmy(kc* a, sbyte* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Strict less-than on the pointed-to ints; a is not read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gna(lj* a, int* _Left, int* _Right)
	{
		return *_Left < *_Right;
	}

	/// <summary>
	/// Maps mode bits to result flags. Bit 1 clear gives 4, bit 2 clear adds 2, bit 8 passes
	/// through and bit 4 becomes 0x10. For example, _Mode 1 gives 2, _Mode 3 gives 0 and _Mode 6
	/// gives 0x14.
	/// </summary>
	internal static int gnb(ij* a, int _Mode)
	{
		int result = 0;
		int num;
		if ((_Mode & 0x1) != 0)
		{
			num = result;
		}
		else
		{
			num = 4;
		}
		result = num;
		if ((_Mode & 0x2) == 0)
		{
			result |= 0x2;
		}
		if ((_Mode & 0x8) != 0)
		{
			result |= 0x8;
		}
		if ((_Mode & 0x4) != 0)
		{
			result |= 0x10;
		}
		return result;
	}

	internal static sbyte* gnd(sbyte* _Val)
	{
		return _Val;
	}

	internal static void gne(mv* a, _Container_proxy* _Ptr, uint _Count)
	{
		_Container_proxy* ptr = _Ptr;
		uint count = _Count;
		hie((void*)ptr, count, 8u);
	}

	internal static _Container_proxy* gnf(mv* a, _Container_proxy* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Address 16 bytes into the node.
	/// </summary>
	internal static iv* gng(mx* _Pnode)
	{
		return (iv*)((nint)_Pnode + 16L);
	}

	internal static jb* pve(lc* a)
	{
		return (jb*)a;
	}

	internal static uint gnh(iy* a, _Nil A_0)
	{
		return 357913941u;
	}

	internal static UnitElement* gni(le* a, uint _Count)
	{
		return (UnitElement*)hgg(_Count, 0xCu, true);
	}

	[SpecialName]
	internal static le* gnj(le* a, le* A_0)
	{
		return a;
	}

	internal static mh* gnl(kh* a)
	{
		return (mh*)a;
	}

	internal static mh* pvl(kh* a)
	{
		return (mh*)a;
	}

	internal static void gnm(nx* a, Formatter.PostIn.State** _Ptr, uint _Count)
	{
		Formatter.PostIn.State** ptr = _Ptr;
		uint count = _Count;
		hie((void*)ptr, count, 4u);
	}

	internal static nz* gnn(nz* a, nz* _Al)
	{
		return a;
	}

	internal static uint* gno(js* a)
	{
		return (uint*)((nint)a + 16L);
	}

	internal static uint* pvm(js* a)
	{
		return (uint*)((nint)a + 16L);
	}

	internal static uint* gnp(js* a)
	{
		return (uint*)((nint)a + 12L);
	}

	internal static uint* pvn(js* a)
	{
		return (uint*)((nint)a + 12L);
	}

	internal static kj* gnq(js* a)
	{
		return (kj*)a;
	}

	internal static kj* pvo(js* a)
	{
		return (kj*)a;
	}

	internal static void gnr(js* a)
	{
	}

	internal static _Container_proxy** gns(js* a)
	{
		return (_Container_proxy**)a;
	}

	/// <summary>
	/// Masks _Off with (word at offset 8 − 1). For 8 at offset 8 the mask is 7, so 11 becomes 3.
	/// gos computes the same for kj.
	/// </summary>
	internal static uint gnu(js* a, uint _Off)
	{
		return ((uint)(*(int*)((nint)a + 8L) - 1) & _Off);
	}

	internal static void gnv(nz* a, Formatter.PostIn.State* _Ptr, uint _Count)
	{
		hie((void*)_Ptr, _Count, 0x34u);
	}

	internal static mq* gnw(mq* a, mp* _Pnode, oa* _Plist)
	{
		*(int*)a = (int)_Pnode;
		return a;
	}

	/// <summary>
	/// gnx tests whether the stored pointers differ; gny tests whether they are equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gnx(dr* a, dr* _Right)
	{
		sbyte* ptr = (sbyte*)(*(int*)a);
		sbyte* ptr2 = (sbyte*)(*(int*)_Right);
		return ptr != ptr2;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gny(dr* a, dr* _Right)
	{
		sbyte* ptr = (sbyte*)(*(int*)a);
		sbyte* ptr2 = (sbyte*)(*(int*)_Right);
		return (byte)((int)ptr == (int)ptr2 ? 1 : 0) != 0;
	}

	internal static void goa(jv* a, mp* _Ptr, uint _Count)
	{
		mp* ptr = _Ptr;
		uint count = _Count;
		hie((void*)ptr, count, 0x2Cu);
	}

	[SpecialName]
	internal static mo* gob(mo* a, mo* A_0)
	{
		return a;
	}

	internal static oa* goc(jw* a)
	{
		return (oa*)a;
	}

	internal static jv* pvc(jw* a)
	{
		return (jv*)a;
	}

	/// <summary>
	/// god, goe and gof return the node's words at offsets 8, 4 and 0; gow, gox and goy return the
	/// same three addresses.
	/// </summary>
	internal static mp** god(mp* _Pnode)
	{
		return (mp**)((nint)_Pnode + 8L);
	}

	internal static mp** goe(mp* _Pnode)
	{
		return (mp**)((nint)_Pnode + 4L);
	}

	internal static mp** gof(mp* _Pnode)
	{
		return (mp**)_Pnode;
	}

	internal static mp** gog(du* a)
	{
		return (mp**) (*(int*)a);
	}


	internal static void goi(dh* a, dh* A_0)
	{
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool goj(dh* a, dh* _Right)
	{
		sbyte* ptr = (sbyte*)(*(int*)a);
		sbyte* ptr2 = (sbyte*)(*(int*)_Right);
		return (byte)((int)ptr == (int)ptr2 ? 1 : 0) != 0;
	}

	internal static dh* gok(dh* a, sbyte* _Parg, _Container_base0* _Pstring)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal static _Container_proxy* gol(_Container_proxy* _Val)
	{
		return _Val;
	}

	internal static _Container_proxy* gom(mv* a, uint _Count)
	{
		return (_Container_proxy*)hgg(_Count, 8u, true);
	}

	internal static void gon(oi* a, _Container_proxy* _Ptr, uint _Count)
	{
		_Container_proxy* ptr = _Ptr;
		uint count = _Count;
		hie((void*)ptr, count, 8u);
	}

	internal static mp* goo(oj* a)
	{
		mp* ptr = (mp*)(*(int*)a);
		return ptr;
	}

	internal static uint gop(le* _Al)
	{
		return 357913941u;
	}

	internal static kj* goq(kh* a)
	{
		return (kj*)a;
	}

	internal static kj* pvq(kh* a)
	{
		return (kj*)a;
	}

	/// <summary>
	/// Copies the first word of _Pdeque into a only when _Pdeque is non-null; otherwise a keeps its
	/// earlier contents.
	/// </summary>
	internal static void gor(ki* a, kj* _Pdeque)
	{
		if(_Pdeque != null)
		{
			int ptr = *(int*)_Pdeque;
			*(int*)a = ptr;
		}
	}

	internal static uint gos(kj* a, uint _Off)
	{
		uint num = (uint)(*(int*)((nint)a + 8L) - 1);
		return num & _Off;
	}

	[SpecialName]
	internal static nz* got(nz* a, nz* A_0)
	{
		return a;
	}

	internal static mm* pvh(ml* a)
	{
		return (mm*)a;
	}

	internal static oa* gou(mm* a)
	{
		return (oa*)a;
	}

	internal static jv* pvi(mm* a)
	{
		return (jv*)a;
	}

	/// <summary>
	/// Passes a, viewed as oj, to gpm and returns a.
	/// </summary>
	internal static dr* gnz(dr* a)
	{
		gpm((oj*)a);
		return a;
	}

	internal static dr* gov(dr* a, mp* _Pnode, oa* _Plist)
	{
		*(int*)a = (int)_Pnode;
		return a;
	}

	internal static mp** gow(mp* _Pnode)
	{
		return (mp**)((nint)_Pnode + 8L);
	}

	internal static mp** gox(mp* _Pnode)
	{
		return (mp**)((nint)_Pnode + 4L);
	}

	internal static mp** goy(mp* _Pnode)
	{
		return (mp**)_Pnode;
	}

	internal static void goz(mo* a, mp* _Ptr, uint _Count)
	{
		mp* ptr = _Ptr;
		uint count = _Count;
		hie((void*)ptr, count, 0x2Cu);
	}

	internal static uint* gpa(jw* a)
	{
		return (uint*)((nint)a + 4L);
	}

	internal static mp** pvj(jw* a)
	{
		return (mp**)a;
	}

	/// <summary>
	/// Node field addresses: gpd returns offset 16, gpe the byte at 13 and gpf the byte at 12. gpr,
	/// gps and gpt return the same addresses.
	/// </summary>
	internal static oq* gpd(mp* _Pnode)
	{
		return (oq*)((nint)_Pnode + 16L);
	}

	internal static sbyte* gpe(mp* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 13L);
	}

	internal static sbyte* gpf(mp* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 12L);
	}

	/// <summary>
	/// Dereferences the word at offset 0 and returns the address 4 bytes past it; gpi uses 8.
	/// </summary>
	internal static mp** gph(du* a)
	{
		return (mp**)(*(int*)a + 4);
	}

	internal static mp** gpi(du* a)
	{
		return (mp**)(*(int*)a + 8);
	}

	internal static _Container_proxy* gpl(oi* a, uint _Count)
	{
		return (_Container_proxy*)hgg(_Count, 8u, true);
	}

	internal static oj* gpn(oj* a, mp* _Pnode, oa* _Plist)
	{
		*(int*)a = (int)_Pnode;
		return a;
	}

	internal static uint gpo(le* a)
	{
		return 357913941u;
	}

	internal static oq* gpr(mp* _Pnode)
	{
		return (oq*)((nint)_Pnode + 16L);
	}

	internal static sbyte* gps(mp* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 13L);
	}

	internal static sbyte* gpt(mp* _Pnode)
	{
		return (sbyte*)((nint)_Pnode + 12L);
	}

	internal static oa* pvp(jw* a)
	{
		return (oa*)a;
	}

	internal static oa* pvr(mm* a)
	{
		return (oa*)a;
	}

	/// <summary>
	/// Equal when giz returns 0; gqh returns the opposite test.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gpy(eg* _Left, eg* _Right)
	{
		return giz(_Left, _Right) == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gpy(eg* _Left, char* _Right)
	{
		int num = giz(_Left, _Right);
		return num == 0;
	}

	/// <summary>
	/// Fills a two-word pair: the first word comes from *_Val1, the second from the pointer held in
	/// *_Val2. Returns a.
	/// </summary>
	internal static iv* gqb(iv* a, int* _Val1, fn** _Val2)
	{
		fn** ptr = _Val2;
		*(int*)a = *_Val1;
		*(int*)((nint)a + 4L) = *(int*)ptr;
		return a;
	}

	/// <summary>
	/// Calls gsz with false and a default _Nil, writing into b, then returns b.
	/// </summary>
	internal static pc* gqc(pb* a, pc* b, iv* _Val)
	{
		_Nil v9 = default(_Nil);
		gsz(a, b, false, _Val, v9);
		return b;
	}

	internal static UnitElement* gqd(UnitElement* _Ptr)
	{
		return _Ptr;
	}

	/// <summary>
	/// Zeroes all three words, the same empty state gkf leaves behind; _Al is not stored.
	/// </summary>
	internal static ja* gqf(ja* a, iy* _Al)
	{
		*(int*)a = 0;
		*(int*)((nint)a + 4L) = 0;
		*(int*)((nint)a + 8L) = 0;
		return a;
	}

	/// <summary>
	/// Forwards the range and destination to gte, passing a itself as the iy argument.
	/// </summary>
	internal static UnitElement* gqg(gj* a, dd _First, dd _Last, UnitElement* _Ptr)
	{
		return gte(_First, _Last, _Ptr, (iy*)a);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gqh(eg* _Left, eg* _Right)
	{
		return giz(_Left, _Right) != 0;
	}

	internal static iy* gqk(iy* a, le* _Right)
	{
		return a;
	}

	internal static void gql(UnitElement* _First, UnitElement* _Last, iy* _Al)
	{
	}

	internal static mg* gqm(mg* a, mh* _Right)
	{
		return a;
	}

	internal static Formatter.PostIn.State** gqn(Formatter.PostIn.State** _Val)
	{
		return _Val;
	}

	internal static void gqo(mh* a, Formatter.PostIn.State** _Ptr)
	{
	}
}
