/*
 * Uses the native Windows WLAN API (wlanapi.dll) to read and set two per-interface flags,
 * background scanning and media streaming mode, on the first wireless interface it finds. initWLan
 * opens a client handle and stores it in clientHandle. Each getter and setter then enumerates
 * interfaces with that handle, parses the unmanaged list into WLAN_INTERFACE_INFO_LIST, takes the
 * GUID of item 0, and queries or sets one opcode. closeWLan releases the handle, so it belongs
 * after the last get or set. Results come back as int values, and every thrown error is swallowed.
 */
using System;
using System.Runtime.InteropServices;

namespace VoiceConf
{
    /// <summary>
    /// Each instance owns one client handle, so two instances open two native sessions, and each
    /// one has to be closed separately.
    /// </summary>
    public class WLan
    {
        /// <summary>
        /// The constructor fills this field by field with Marshal reads rather than through the
        /// marshaler, so the sequential layout and the managed array field have no effect on how
        /// the native list is read.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WLAN_INTERFACE_INFO_LIST
        {
            public int dwNumberOfItems;
            public int dwIndex;

            public WLAN_INTERFACE_INFO[] InterfaceInfo;
            /// <summary>
            /// Parses the buffer that WlanEnumInterfaces returns: a 4-byte item count at offset 0,
            /// a 4-byte index at offset 4, then one entry per item.
            /// </summary>
            public WLAN_INTERFACE_INFO_LIST(IntPtr pList)
            {
                dwNumberOfItems = Marshal.ReadInt32(pList, 0);
                dwIndex = Marshal.ReadInt32(pList, 4);
                InterfaceInfo = new WLAN_INTERFACE_INFO[dwNumberOfItems];

                for (int i = 0; i < dwNumberOfItems; i++)
                {
                    // Entries are read at a fixed stride of 284 bytes from the list start. For
                    // item 1 the entry base is pList+284, its GUID bytes come from pList+292 to
                    // pList+307, and its description starts at pList+308.
                    IntPtr pItemList = new IntPtr(pList.ToInt64() + (i * 284));
                    WLAN_INTERFACE_INFO wii = new WLAN_INTERFACE_INFO();
                    byte[] temp = new byte[16];
                    for (int j = 0; j < 16; j++)
                    {
                        // The 16 GUID bytes start 8 bytes into each entry and are copied one at a
                        // time into a managed array, because Guid(byte[]) needs exactly 16 bytes.
                        temp[j] = Marshal.ReadByte(pItemList, 8 + j);
                    }
                    wii.InterfaceGuid = new Guid(temp);
                    // This points into the native list memory, so it only means something while
                    // that buffer is still allocated.
                    wii.InterfacePtr = new IntPtr(pItemList.ToInt64() + 8);
                    // Reads a fixed 256 UTF-16 characters and then removes every embedded null, so
                    // a shorter description loses its trailing padding of terminators.
                    wii.strInterfaceDescription = Marshal.PtrToStringUni(new IntPtr(pItemList.ToInt64() + 24), 256).Replace("\0", "");
                    InterfaceInfo[i] = wii;
                }
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WLAN_INTERFACE_INFO
        {
            public Guid InterfaceGuid;
            public IntPtr InterfacePtr;
            public string strInterfaceDescription;
            public WLAN_INTERFACE_STATE isState;
        }

        /// <summary>
        /// WlanQueryInterface returns one of these to say where a queried setting's value came
        /// from: query-only, group policy, user, or invalid.
        /// </summary>
        public enum WLAN_OPCODE_VALUE_TYPE
        {
            wlan_opcode_value_type_query_only = 0,
            wlan_opcode_value_type_set_by_group_policy = 1,
            wlan_opcode_value_type_set_by_user = 2,
            wlan_opcode_value_type_invalid = 3
        }

        //Opcodes used to query and set WLAN interface parameters.
        public enum WLAN_INTF_OPCODE
        {
            /// <summary>
            /// Members without an initializer count up from the previous one, so autoconf_enabled
            /// is 1, background_scan_enabled is 2 and media_streaming_mode is 3. These are the
            /// values passed to the native set and query calls.
            /// </summary>
            wlan_intf_opcode_autoconf_start = 0x000000000,
            wlan_intf_opcode_autoconf_enabled,
            wlan_intf_opcode_background_scan_enabled,
            wlan_intf_opcode_media_streaming_mode,
            wlan_intf_opcode_radio_state,
            wlan_intf_opcode_bss_type,
            wlan_intf_opcode_interface_state,
            wlan_intf_opcode_current_connection,
            wlan_intf_opcode_channel_number,
            wlan_intf_opcode_supported_infrastructure_auth_cipher_pairs,
            wlan_intf_opcode_supported_adhoc_auth_cipher_pairs,
            wlan_intf_opcode_supported_country_or_region_string_list,
            wlan_intf_opcode_current_operation_mode,
            wlan_intf_opcode_autoconf_end = 0x0fffffff,

            /// <summary>
            /// Each opcode group starts at its own base value. statistics and rssi follow
            /// msm_start, so they are 0x10000101 and 0x10000102.
            /// </summary>
            wlan_intf_opcode_msm_start = 0x10000100,
            wlan_intf_opcode_statistics,
            wlan_intf_opcode_rssi,
            wlan_intf_opcode_msm_end = 0x1fffffff,

            wlan_intf_opcode_security_start = 0x20010000,
            wlan_intf_opcode_security_end = 0x2fffffff,

            wlan_intf_opcode_ihv_start = 0x30000000,
            wlan_intf_opcode_ihv_end = 0x3fffffff
        }

        /// <summary>
        /// These are plain int constants grouped in a struct rather than enum members, so they are
        /// compared against raw ints.
        /// </summary>
        public struct WLAN_INTERFACE_STATE
        {
            public const int wlan_interface_state_not_ready = 0;
            public const int wlan_interface_state_connected = 1;
            public const int wlan_interface_state_ad_hoc_network_formed = 2;
            public const int wlan_interface_state_disconnecting = 3;
            public const int wlan_interface_state_disconnected = 4;
            public const int wlan_interface_state_associating = 5;
            public const int wlan_interface_state_discovering = 6;
            public const int wlan_interface_state_authenticating = 6;
        }

        /// <summary>
        /// Opens a client session. The negotiated version and the handle come back through out
        /// parameters, and the int return is a Win32 error code, 0 on success.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern int WlanOpenHandle([In] UInt32 dwClientVersion, [In, Out] IntPtr pReserved, out UInt32 pdwNegotiatedVersion, out IntPtr phClientHandle);

        [DllImport("wlanapi.dll")]
        public static extern int WlanCloseHandle([In] IntPtr clientHandle, [In, Out] IntPtr pReserved);

        /// <summary>
        /// Allocates the interface list in native memory and returns its address through
        /// ppInterfaceList. WLAN_INTERFACE_INFO_LIST parses that buffer.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern int WlanEnumInterfaces([In] IntPtr hClientHandle, [In, Out] IntPtr pReserved, out IntPtr ppInterfaceList);

        /// <summary>
        /// On success, ppData points to a native buffer owned by the API, and the caller must pass
        /// it to WlanFreeMemory.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern int WlanQueryInterface([In] IntPtr hClientHandle, [In] ref Guid pInterfaceGuid, [In] WLAN_INTF_OPCODE opCode, [In, Out] IntPtr pReserved, out UInt32 pdwDataSize, out IntPtr ppData, out WLAN_OPCODE_VALUE_TYPE pWlanOpcodeValueType);

        /// <summary>
        /// pData must stay valid for the whole call, which is why the setters keep their HGlobal
        /// buffer alive until the call returns.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = true)]
        public static extern int WlanSetInterface([In] IntPtr clientHandle, [In] ref Guid pInterfaceGuid, [In] WLAN_INTF_OPCODE opCode, [In] UInt32 dataSize, [In] IntPtr pData, [In, Out] IntPtr pReserved);

        [DllImport("wlanapi.dll")]
        public static extern void WlanFreeMemory(IntPtr pMemory);

        /// <summary>
        /// This stays zero until initWLan runs, and every other method uses it as it is, so all of
        /// them depend on initWLan having been called first.
        /// </summary>
        private IntPtr clientHandle = IntPtr.Zero;

        public WLan()
        {
        }


        /// <summary>
        /// Returns 1 whenever the native call does not throw, even if that call returns a non-zero
        /// error code. It returns 0 only when the call itself throws, for example when wlanapi.dll
        /// cannot be loaded.
        /// </summary>
        public int initWLan()
        {
            UInt32 clientVersion = 1;
            UInt32 negotiatedVersion = 0;
            try
            {
                WlanOpenHandle(clientVersion, IntPtr.Zero, out negotiatedVersion, out clientHandle);
            }
            catch (Exception)
            {
                return 0;
            }
            return 1;
        }
        public void closeWLan()
        {
            // Ends the native session opened by initWLan and ignores the return code.
            WlanCloseHandle(clientHandle, IntPtr.Zero);
        }

        /// <summary>
        /// Sets background scanning on the first enumerated interface only. It returns 1 when the
        /// native set call returns 0, and 0 otherwise, including when there is no interface or an
        /// exception was thrown.
        /// </summary>
        public int setBackgroundScanEnabled(bool scanEnabled)
        {

            UInt32 dataSize;
            IntPtr interfaceList = IntPtr.Zero;
            UInt32 intfLength = 4;
            Guid interfaceGuid;

            IntPtr wlanData = IntPtr.Zero;


            try
            {
                int rslt = WlanEnumInterfaces(clientHandle, IntPtr.Zero, out interfaceList);
                if (rslt == 0)
                {
                    WLAN_INTERFACE_INFO_LIST intfList = new WLAN_INTERFACE_INFO_LIST(interfaceList);
                    if (intfList.dwNumberOfItems > 0)
                    {
                        interfaceGuid = intfList.InterfaceInfo[0].InterfaceGuid;
                        // The native value is a 4-byte integer flag: true becomes 1 and false
                        // becomes 0.
                        int scaninterval = 0;
                        if (scanEnabled == true)
                        {
                            scaninterval = 1;
                        }

                        UInt32 writeSize = intfLength;
                        int result = 1;
                        try
                        {
                            // The flag is written into a 4-byte unmanaged buffer because
                            // WlanSetInterface takes a pointer and a size, not a managed value.
                            wlanData = Marshal.AllocHGlobal((int)intfLength);
                            Marshal.WriteInt32(wlanData, scaninterval);
                            result = WlanSetInterface(clientHandle, ref interfaceGuid,
                                       WLAN_INTF_OPCODE.wlan_intf_opcode_background_scan_enabled,
                                       writeSize, wlanData, IntPtr.Zero);
                        }
                        finally
                        {
                            // Freed in finally so the buffer is released even if the native call
                            // throws.
                            Marshal.FreeHGlobal(wlanData);
                        }
                        if (result == 0)
                        {
                            return (1);
                        }
                        return (0);

                    }
                }
            }
            catch (Exception)
            {
            }
            return (0);        
        }


        /// <summary>
        /// Same flow as setBackgroundScanEnabled but with the media streaming opcode, so here
        /// scanEnabled switches streaming mode on the first interface.
        /// </summary>
        public int setStreamingMediaModeEnabled(bool scanEnabled)
        {

            UInt32 dataSize;

            IntPtr interfaceList = IntPtr.Zero;
            UInt32 intfLength = 4;
            Guid interfaceGuid;

            IntPtr wlanData = IntPtr.Zero;


            try
            {
                int rslt = WlanEnumInterfaces(clientHandle, IntPtr.Zero, out interfaceList);
                if (rslt == 0)
                {
                    WLAN_INTERFACE_INFO_LIST intfList = new WLAN_INTERFACE_INFO_LIST(interfaceList);
                    if (intfList.dwNumberOfItems > 0)
                    {
                        interfaceGuid = intfList.InterfaceInfo[0].InterfaceGuid;
                        int scaninterval = 0;
                        if (scanEnabled == true)
                        {
                            scaninterval = 1;
                        }

                        UInt32 writeSize = intfLength;
                        int result = 1;
                        try
                        {
                            wlanData = Marshal.AllocHGlobal((int)intfLength);
                            Marshal.WriteInt32(wlanData, scaninterval);
                            result = WlanSetInterface(clientHandle, ref interfaceGuid,
                                       WLAN_INTF_OPCODE.wlan_intf_opcode_media_streaming_mode,
                                       writeSize, wlanData, IntPtr.Zero);
                        }
                        finally
                        {
                            Marshal.FreeHGlobal(wlanData);
                        }
                        if (result == 0)
                        {
                            return (1);
                        }
                        return (0);

                    }
                }
            }
            catch (Exception)
            {
            }
            return(0);
        }

        /// <summary>
        /// Returns the integer flag read for the first interface, so 1 means enabled. It returns 0
        /// both for disabled and for any failure (no handle, no interface, a non-zero native result
        /// or an exception), so callers cannot tell these apart.
        /// </summary>
        public int GetBackgroundScanEnabled()
        {
            IntPtr wlanData = IntPtr.Zero;
            IntPtr interfaceList = IntPtr.Zero;

            UInt32 dataSize;


            WLAN_OPCODE_VALUE_TYPE valueType;
            Guid interfaceGuid;

            try
            {
                int rslt = WlanEnumInterfaces(clientHandle, IntPtr.Zero, out interfaceList);
                if (rslt == 0)
                {
                    WLAN_INTERFACE_INFO_LIST intfList = new WLAN_INTERFACE_INFO_LIST(interfaceList);
                    if (intfList.dwNumberOfItems > 0)
                    {
                        interfaceGuid = intfList.InterfaceInfo[0].InterfaceGuid;
                        if (0 == WlanQueryInterface(clientHandle, ref interfaceGuid, WLAN_INTF_OPCODE.wlan_intf_opcode_background_scan_enabled, IntPtr.Zero, out dataSize, out wlanData, out valueType))
                        {
                            try
                            {
                                // The value is copied out before the finally block runs, so the
                                // result is already read when WlanFreeMemory releases the native
                                // buffer.
                                return Marshal.ReadInt32(wlanData);
                            }
                            finally
                            {
                                WlanFreeMemory(wlanData);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return (0);
        }
        /// <summary>
        /// Reads the media streaming mode flag the same way as GetBackgroundScanEnabled, with the
        /// same single 0 for both off and failure.
        /// </summary>
        public  int GetStreamingModeEnabled()
        {
            IntPtr wlanData = IntPtr.Zero;
            IntPtr interfaceList = IntPtr.Zero;

            UInt32 dataSize;


            WLAN_OPCODE_VALUE_TYPE valueType;
            Guid interfaceGuid;

            try
            {
                int rslt = WlanEnumInterfaces(clientHandle, IntPtr.Zero, out interfaceList);
                if (rslt == 0)
                {
                    WLAN_INTERFACE_INFO_LIST intfList = new WLAN_INTERFACE_INFO_LIST(interfaceList);
                    if (intfList.dwNumberOfItems > 0)
                    {
                        interfaceGuid = intfList.InterfaceInfo[0].InterfaceGuid;
                        if (0 == WlanQueryInterface(clientHandle, ref interfaceGuid, WLAN_INTF_OPCODE.wlan_intf_opcode_media_streaming_mode, IntPtr.Zero, out dataSize, out wlanData, out valueType))
                        {
                            try
                            {
                                return Marshal.ReadInt32(wlanData);
                            }
                            finally
                            {
                                WlanFreeMemory(wlanData);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return (0);
        }
    }
}
