/*
 * Declares a 12-byte opaque native value type whose marshaling copy and destroy hooks pass raw
 * pointers to Module1.yu and Module1.abs.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace std
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct NativeEntry
	{
		[SpecialName]
		public static unsafe void MarshalCopy(NativeEntry* destination, NativeEntry* source)
		{
			Module1.yu(destination, source);
		}

		[SpecialName]
		public static unsafe void MarshalDestroy(NativeEntry* entry)
		{
			Module1.abs(entry);
		}
	}
}
