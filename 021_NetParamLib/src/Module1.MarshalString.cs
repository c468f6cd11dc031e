/*
 * Copies a managed string as ANSI text into os by way of a temporary unmanaged buffer, which is
 * freed afterwards, and reports whether the translator bridge is enabled.
 */
using System;
using System.Runtime.InteropServices;

unsafe internal partial class Module1 {
    internal static void MarshalString(string s, std.AnsiString* os) {
        sbyte* sbyte_ptr1;
        uint uint1;
        IntPtr intptr1 = Marshal.StringToHGlobalAnsi(s);
        sbyte_ptr1 = (sbyte*)intptr1.ToPointer();
        if (*sbyte_ptr1 == 0)
        {
            uint1 = 0;
        }
        else
        {
            sbyte* sbyte_ptr2;
            sbyte_ptr2 = sbyte_ptr1;
            // Starts one byte past the first one, which is already known to be nonzero, and counts
            // the bytes before the terminator, so "abc" gives 3.
            while (*++sbyte_ptr2 != 0)
                ;
            uint1 = (uint)(sbyte_ptr2 - sbyte_ptr1);
        }
        AssignStringCopy(os, sbyte_ptr1, uint1);
        IntPtr intptr2 = new IntPtr((void*)sbyte_ptr1);
        // Freed only after AssignStringCopy returns.
        Marshal.FreeHGlobal(intptr2);
    }
    internal static bool SapsCommonResourcesBridge_isBridgeEnabled() {
        bool isEnabled = SapsCommonResources.Translator.IsBridgeEnabled;
        return isEnabled;
    }
}
