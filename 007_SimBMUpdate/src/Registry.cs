/*
 * Decides whether a COM port name belongs to a serial device listed under
 * HKEY_LOCAL_MACHINE\HARDWARE\DEVICEMAP\SERIALCOMM by calling the ANSI advapi32 registry functions
 * directly. ValidComPort asks getKeyData for every value of that key, then searches the returned
 * name/data pairs. getKeyData opens the key for reading and enumerates values by index until the
 * API returns a non-zero code. It grows its result by one entry per value, keeps text only for
 * REG_SZ values and closes the handle before returning. A failed open shows a message box and
 * yields null, which ValidComPort turns into false.
 */
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Compatibility.VB6;

namespace SimBMUpdate
{
    internal static class Registry
    {
        [DllImport("advapi32.dll", EntryPoint = "RegOpenKeyExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int RegOpenKeyEx(int hkey, [MarshalAs(UnmanagedType.VBByRefStr)]
ref string lpSubKey, int ulOptions, int samDesired, ref int phkResult);

        [DllImport("advapi32.dll", EntryPoint = "RegEnumKeyExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int RegEnumKeyEx(int hkey, int dwIndex, [MarshalAs(UnmanagedType.VBByRefStr)]
ref string lpName, ref int lpcbName, int lpReserved, [MarshalAs(UnmanagedType.VBByRefStr)]
ref string lpClass, ref int lpcbClass, ref Registry.FILETIME lpftLastWriteTime);
    
        [DllImport("advapi32.dll", EntryPoint = "RegQueryValueExA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int RegQueryValueEx(int mKey, [MarshalAs(UnmanagedType.VBByRefStr)]
ref string lpValueName, int lpReserved, ref int lpType, [MarshalAs(UnmanagedType.VBByRefStr)]
ref string lpData, ref int lpcbData);
    
        [DllImport("advapi32.dll", EntryPoint = "RegCloseKey", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int RegCloseKey(int hkey);

        [DllImport("advapi32.dll", EntryPoint = "RegEnumValueA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int RegEnumValueType(int hkey, int dwIndex, [MarshalAs(UnmanagedType.VBByRefStr)]
ref string lpValueName, ref int lpcbValueName, int lpReserved, ref int lpType, int null1, int null2);

        /// <summary>
        /// Value data arrives through a reference to one byte, so passing buffer[0] lets the call
        /// fill the array from its first element, up to the byte count given in lpcbData.
        /// </summary>
        [DllImport("advapi32.dll", EntryPoint = "RegEnumValueA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int RegEnumValue(int hkey, int dwIndex, [MarshalAs(UnmanagedType.VBByRefStr)]
ref string lpValueName, ref int lpcbValueName, int lpReserved, ref int lpType, ref byte lpData, ref int lpcbData);

        [DllImport("advapi32.dll", EntryPoint = "RegEnumValueA", ExactSpelling = true, CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int RegEnumValueString(int hkey, int dwIndex, [MarshalAs(UnmanagedType.VBByRefStr)]
ref string lpValueName, ref int lpcbValueName, int lpReserved, ref int lpType, [MarshalAs(UnmanagedType.AnsiBStr)]
ref string lpData, ref int lpcbData);

        /// <summary>
        /// The predefined root handles are 0x80000000 and up, written as negative ints because the
        /// imports take a signed 32-bit handle; HKEY_LOCAL_MACHINE is 0x80000002.
        /// </summary>
        private const int HKEY_CLASSES_ROOT = -2147483648;

        private const int HKEY_CURRENT_USER = -2147483647;

        private const int HKEY_LOCAL_MACHINE = -2147483646;

        private const int HKEY_USERS = -2147483645;

        private const int HKEY_PERFORMANCE_DATA = -2147483644;

        private const int HKEY_CURRENT_CONFIG = -2147483643;

        private const int HKEY_DYN_DATA = -2147483642;

        private const short ERR_MORE_DATA = 234;

        private const int KEY_QUERY_VALUE = 1;

        private const int KEY_SET_VALUE = 2;

        private const int KEY_ALL_ACCESS = 63;

        private const int KEY_CREATE_SUBKEY = 4;

        private const int KEY_ENUMERATE_SUBKEY = 8;

        private const int KEY_NOTIFY = 16;

        private const int KEY_CREATE_LINK = 32;

        private const int READ_CONTROL = 131072;

        private const int WRITE_OWNER = 524288;

        private const int STANDARD_RIGHTS_REQUIRED = 983040;

        private const int STANDARD_RIGHTS_READ = 131072;

        private const int STANDARD_RIGHTS_WRITE = 131072;

        private const int STANDARD_RIGHTS_EXECUTE = 131072;

        /// <summary>
        /// KEY_READ is STANDARD_RIGHTS_READ + KEY_QUERY_VALUE + KEY_ENUMERATE_SUBKEY + KEY_NOTIFY:
        /// 131072 + 1 + 8 + 16 = 131097.
        /// </summary>
        private const int KEY_READ = 131097;

        private const int KEY_WRITE = 131078;

        private const short REG_NONE = 0;

        private const short REG_SZ = 1;

        private const short REG_EXPAND_SZ = 2;

        private const short REG_BINARY = 3;

        private const short REG_DWORD = 4;

        private const short REG_DWORD_LITTLE_ENDIAN = 4;

        private const short REG_DWORD_BIG_ENDIAN = 5;

        private const short REG_LINK = 6;

        private const short REG_MULTI_SZ = 7;

        private const short REG_RESOURCE_LIST = 8;

        private const short REG_FULL_RESOURCE_DESCRIPTOR = 9;

        private const short REG_RESOURCE_REQUIREMENTS_LIST = 10;
    
        /// <summary>
        /// Returns true when a value's data contains comPort as a case-insensitive substring and
        /// that value's name holds "Serial" or "U2SPORT" directly after a backslash. The scan stops
        /// at the first such value.
        /// </summary>
        public static bool ValidComPort(string comPort)
        {
            short max, n;
            Registry.T_REGKEY_DATA[] regData = getKeyData(HKEY_LOCAL_MACHINE, "HARDWARE\\DEVICEMAP\\SERIALCOMM");
            short pos;
            bool ret = false;
            if (regData == null)
            {
                ret = false;
            }
            else
            {
                checked
                {
                    max = (short)Information.UBound(regData, 1);
                    for (n = 0; (int)n <= (int)max; n = (short)((int)n + 1))
                    {
                        if (Strings.InStr(1, regData[(int)n].regKeyData, comPort, CompareMethod.Text) > 0)
                        {
                            // Example: the name "\Device\Serial0" puts "Serial" at position 9,
                            // with a backslash at 8, so the port is accepted. Requiring pos > 1
                            // keeps pos − 1 a valid start for Mid.
                            pos = (short)Strings.InStr(1, regData[(int)n].regKey, "Serial", CompareMethod.Text);
                            if (pos > 1)
                            {
                                if (Operators.CompareString(Strings.Mid(regData[(int)n].regKey, (int)(pos - 1), 1), "\\", false) == 0)
                                {
                                    ret = true;
                                    break;
                                }
                            }
                            else
                            {
                                // "U2SPORT" is tried only when "Serial" is absent or starts the
                                // name. A "Serial" found elsewhere without a backslash before it
                                // does not reach this branch.
                                pos = (short)Strings.InStr(1, regData[(int)n].regKey, "U2SPORT", CompareMethod.Text);
                                if (pos > 1 && Operators.CompareString(Strings.Mid(regData[(int)n].regKey, (int)(pos - 1), 1), "\\", false) == 0)
                                {
                                    ret = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        private static Registry.T_REGKEY_DATA[] getKeyData(int inMainKey, string inSubKey)
        {
            byte[] buffer = new byte[1025];
            Registry.T_REGKEY_DATA[] result;
            Registry.T_REGKEY_DATA[] data = null;
            int valueType = 0;
            int hKey = 0;
            int returnCode = Registry.RegOpenKeyEx(inMainKey, ref inSubKey, 0, KEY_READ, ref hKey);
            if (returnCode != 0)
            {
                Interaction.MsgBox("Error RegOpenKeyEx for " + inSubKey, MsgBoxStyle.OkOnly, null);
                result = null;
            }
            else
            {
                int i = 0;
                checked
                {
                    while (true)
                    {
                        // Both sizes are reset on every pass because RegEnumValue overwrites them
                        // with the actual name and data lengths.
                        int bufferSize = 1024;
                        int bDataLen = 1024;
                        string sValueName = Strings.Space((int)bufferSize);
                        returnCode = Registry.RegEnumValue(hKey, i, ref sValueName, ref bufferSize, 0, ref valueType, ref buffer[0], ref bDataLen);
                        // Any non-zero return ends the loop, including the code that reports no
                        // more values.
                        if (returnCode != 0)
                        {
                            break;
                        }
                        // The returned name length excludes the terminator, so Left cuts away the
                        // space padding.
                        sValueName = Strings.Left(sValueName, bufferSize);
                        // An empty name that has data is the key's unnamed value, and it is
                        // labelled "[Default]".
                        if (Operators.CompareString(sValueName, "", false) == 0 & bDataLen > 0)
                        {
                            sValueName = "[Default]";
                        }
                        // Grows the array by one slot per value and keeps the earlier entries, so
                        // index i is the newest slot.
                        data = (Registry.T_REGKEY_DATA[])Utils.CopyArray(data, new Registry.T_REGKEY_DATA[i + 1]);
                        data[i].regKey = sValueName;
                        string sData = "";
                        if (valueType == 1)
                        {
                            // The REG_SZ data length counts the trailing null, so only bytes 0 to
                            // bDataLen − 2 are kept; "COM1" arrives as 5 bytes and yields 4
                            // characters. Other value types get empty data.
                            short max = (short)(bDataLen - 2);
                            for (short n = 0; (int)n <= (int)max; n = (short)((int)n + 1))
                            {
                                sData += Conversions.ToString(Strings.Chr((int)buffer[(int)n]));
                            }
                        }
                        data[i].regKeyData = sData;
                        i++;
                    }
                }
                // The handle is closed only on this path, the only path on which it was opened.
                Registry.RegCloseKey(hKey);
                result = (Registry.T_REGKEY_DATA[])Support.CopyArray(data);
            }
            return result;
        }
    
        /// <summary>
        /// Two 32-bit halves of a 64-bit file time, laid out for the RegEnumKeyEx import.
        /// </summary>
        private struct FILETIME
        {
            public int dwLowDateTime;
            public int dwHighDateTime;
        }

        /// <summary>
        /// regKey holds a value name rather than a subkey name, and regKeyData holds that value's
        /// REG_SZ text or an empty string.
        /// </summary>
        private struct T_REGKEY_DATA
        {
            public string regKey;
            public string regKeyData;
        }
    }
}
