/*
 * Declares an 8-byte opaque native exception_ptr type whose marshaling copy and destroy hooks pass
 * raw pointers on to Module1 helper routines.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct exception_ptr
	{
		[SpecialName]
		public static unsafe void MarshalCopy(exception_ptr* A_0, exception_ptr* A_1)
		{
			Module1.__ExceptionPtrCopy(A_0, A_1);
		}

		[SpecialName]
		public static unsafe void MarshalDestroy(exception_ptr* A_0)
		{
			Module1.__ExceptionPtrDestroy(A_0);
		}
	}
}
