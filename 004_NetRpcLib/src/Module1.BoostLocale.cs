unsafe static partial class Module1
{
	#region boost.detail.qy

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool hvu(boost.detail.qy* _this, int n)
	{
		return hwb(_this, n);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool hvr(int* arg, std.eh* result)
	{
		return hvt(arg, result);
	}

	internal static sbyte* hvv(boost.detail.qy* _this)
	{
		return *(sbyte**)((byte*)_this + 28);
	}

	internal static sbyte* hvw(boost.detail.qy* _this)
	{
		return *(sbyte**)((byte*)_this + 24);
	}

	/// <summary>
	/// Points the slots at +24 and +28 into the object's own bytes, at offsets 1 and 22, so hvw and
	/// hvv return addresses inside the object rather than separate memory.
	/// </summary>
	internal static boost.detail.qy* hvx(boost.detail.qy* _this)
	{
		*(sbyte**)((byte*)_this + 24) = (sbyte*)_this + 1;
		*(sbyte**)((byte*)_this + 28) = (sbyte*)_this + 22;
 
		return _this;
	}
	
	#endregion

	#region boost.detail.ra

	/// <summary>
	/// Stores the range as two 4-byte pointers, begin at 0 and end at 4; hwa later passes that pair
	/// to hdn.
	/// </summary>
	internal static boost.detail.ra* hvy(boost.detail.ra* _this, sbyte* begin, sbyte* end)
	{
		*(sbyte**)_this = begin;
		*(sbyte**)((byte*)_this + 4) = end;

		return _this;
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal static bool hwa(boost.detail.ra* _this, std.eh* str)
	{
		hdn(str, *(sbyte**)_this, *(sbyte**)((byte*)_this + 4));

		return true;
	}

	#endregion

	#region boost.detail.rg

	/// <summary>
	/// Stores n_param at 0 and finish at 4, and sets both the byte at 8 and the int at 12 to 48.
	/// </summary>
	internal static boost.detail.rg* hwd(boost.detail.rg* _this, uint n_param, sbyte* finish)
	{
		*(uint*)_this = n_param;
		*(sbyte**)((byte*)_this + 4) = finish;

		*(sbyte*)((byte*)_this + 8) = 48;
		*(int*)((byte*)_this + 12) = 48;

		return _this;
	}

	internal static sbyte* hwe(boost.detail.rg* _this)
	{
		// Repeats hwf until it returns false, then returns the pointer at +4, which hwd first set
		// to finish.
		while (hwf(_this))
		{
		}

		return *(sbyte**)((byte*)_this + 4);
	}

	internal static uint hwi(int value)
	{
		int _value;

		// Magnitude of value, e.g. -5 gives 5u and 7 gives 7u.
		if (value < 0)
			_value = -value;
		else
			_value = value;

		return (uint)_value;
	}

	#endregion

	#region std.locale.id

	internal static std.locale* hbo(std.locale* _this)
	{
		*(int*)((byte*)_this + 4) = (int)pbo(true);

		return _this;
	}

	#endregion

	#region std.um

	internal static sbyte hwn(std.um* _this)
	{
		return *(sbyte*)((byte*)_this + 12);
	}

	#endregion

	#region Cvt

	/// <summary>
	/// Copies the NUL-terminated string at _Ptr, terminator included, into a new calloc block and
	/// returns it; the other two arguments are ignored.
	/// </summary>
	internal static sbyte* hwq(sbyte* _Ptr, sbyte* __unnamed001, _Cvtvec* __unnamed002)
	{
		sbyte* ptr = _Ptr;

		if (*_Ptr != 0)
		{
			do
			{
				ptr = ptr + 1;
			}
			while (*ptr != 0);
		}

		// Length plus one for the terminator, e.g. "abc" gives 4 and an empty string gives 1.
		uint uintValue = (uint)(ptr - _Ptr + 1);

		sbyte* voidPointer = (sbyte*)calloc(uintValue, 1u);

		if (voidPointer == null)
		{
			paz();
		}

		sbyte* ptr1 = voidPointer;

		for (uint i = uintValue; i > 0; i--)
		{
			*ptr1 = *_Ptr;

			ptr1 = ptr1 + 1;
			_Ptr = _Ptr + 1;
		}

		return voidPointer;
	}

	#endregion

	internal static void htp(std.exception* __unnamed000)
	{
	}
}
