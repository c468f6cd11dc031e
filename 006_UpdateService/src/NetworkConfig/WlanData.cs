/*
 * Wraps one wireless profile held as XML and uses the native WLAN API in wlanapi.dll to read, list
 * and install such profiles. The profile text is parsed into doc when the object is built. Named
 * parameters map to XPath expressions in the profile namespace, so GetParameter and SetParameter
 * read and edit the first matching element in memory. Installing goes through ApplyWLANProfile,
 * which needs WlanGuid set (by a constructor or ApplyConfigTo) and opens and closes its own native
 * handle per call. Failures are collected in a list that Errors returns and then empties; the
 * static helpers work against the hardware without an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Resources;
using System.Management;
using System.Runtime.InteropServices;

namespace NetworkConfig
{
    public class WlanData
    {
        /// <summary>
        /// Reads the profile's root name element; like the other properties below, it returns null
        /// when the element is absent.
        /// </summary>
        public  string WlanName
        {
            get { return GetParameter("WlanName"); }
        }
        public  string SsidName
        {
            // Looked up under the key SSIDName, not SsidName; the key must match a
            // ParameterDictionary entry exactly or GetParameter returns null.
            get { return GetParameter("SSIDName"); }
        }
        public  string ConnectionType
        {
            get { return GetParameter("ConnectionType"); }
        }
        public  string AuthenticationType
        {
            get { return GetParameter("Authentication"); }
        }
        public  string EncryptionType
        {
            get { return GetParameter("Encryption"); }
        }
        public  string KeyMaterial
        {
            // Returns the element's text exactly as stored in the XML; no decoding or conversion
            // is done here.
            get { return GetParameter("KeyMaterial"); }
        }

        /// <summary>
        /// Built in InitXmlHandling and bound to the prefix ns, which every XPath in
        /// ParameterDictionary uses; without it SelectNodes could not resolve the prefix.
        /// </summary>
        private XmlNamespaceManager nsmgr;

        /// <summary>
        /// Maps parameter keys to XPath expressions. ConnectionMode, KeyType and KeyProtected have
        /// no property and can only be reached through GetParameter and SetParameter.
        /// </summary>
        private Dictionary<string, string> ParameterDictionary = new Dictionary<string, string>();
        private XmlDocument doc = new XmlDocument();

        /// <summary>
        /// Messages from applying the profile, added by ApplyWLANProfile and ApplyConfig and
        /// emptied each time Errors is read.
        /// </summary>
        private List<string> errors = new List<string>();

        /// <summary>
        /// Target interface for installing. Null means no interface is known, and ApplyWLANProfile
        /// then records an error instead of calling the native API.
        /// </summary>
        private Nullable<Guid> WlanGuid;

        /// <summary>
        /// Returns a header line naming the profile, followed by the collected messages, and then
        /// clears the list, so a second read straight after gives only the header. Building the
        /// header runs GetParameter, so a loaded document is needed.
        /// </summary>
        public string[] Errors
        {
            get
            {
                List<string> e1 = new List<string>();
                e1.Add("Results for: " + WlanName);
                e1.AddRange(errors.ToArray());
                errors.Clear();
                return e1.ToArray();
            }
        }
         

        /// <summary>
        /// Releases buffers that the native API allocates and returns through out pointers; each
        /// list or profile string read below is freed with it once its contents are copied into
        /// managed memory.
        /// </summary>
        [DllImport("wlanapi.dll")]
        public static extern void WlanFreeMemory(IntPtr pMemory);

        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern int WlanOpenHandle([In] uint dwClientVersion, [In, Out] IntPtr pReserved, out uint pdwNegotiatedVersion, out IntPtr phClientHandle);

        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern int WlanCloseHandle([In] IntPtr hClientHandle, [In, Out] IntPtr pReserved);

        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern int WlanEnumInterfaces([In] IntPtr hClientHandle, [In, Out] IntPtr pReserved, out IntPtr ppInterfaceList);

        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern int WlanScan([In] IntPtr hClientHandle, [In] IntPtr pInterfaceGuid, [In] IntPtr pDot11Ssid, [In] IntPtr pIeData, [In, Out] IntPtr pReserved);

        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern int WlanGetAvailableNetworkList([In] IntPtr hClientHandle, [In] IntPtr pInterfaceGuid, [In] uint dwFlags, [In, Out] IntPtr pReserved, out IntPtr ppAvailableNetworkList);

        /// <summary>
        /// SetLastError is false here; the native status comes back as the return value, and a
        /// separate reason code comes back in the last out parameter.
        /// </summary>
        [DllImport("wlanapi.dll", SetLastError = false)]
        private static extern int WlanSetProfile([In] IntPtr clientHandle, [In, MarshalAs(UnmanagedType.LPStruct)] Guid interfaceGuid, [In] IntPtr flags, [In, MarshalAs(UnmanagedType.LPWStr)] string profileXml, [In, Optional, MarshalAs(UnmanagedType.LPWStr)] string allUserProfileSecurity, [In] Boolean overwrite, [In] IntPtr pReserved, out IntPtr reasonCode);

        [DllImport("wlanapi.dll", SetLastError = false)]
        public static extern int WlanReasonCodeToString([In] int reasonCode, [In] int bufferSize, [In, Out] StringBuilder stringBuffer, IntPtr pReserved);

        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern int WlanGetProfile([In] IntPtr hClientHandle, [In, MarshalAs(UnmanagedType.LPStruct)] Guid interfaceGuid, [In, MarshalAs(UnmanagedType.LPWStr)] string strProfileName, [In] IntPtr pReserved, out IntPtr pstrProfileXml, [Optional] out IntPtr flags, [Optional] out IntPtr grantedAccess);

        [DllImport("wlanapi.dll", SetLastError = true)]
        private static extern int WlanDeleteProfile([In] IntPtr hClientHandle, [In, MarshalAs(UnmanagedType.LPStruct)] Guid interfaceGuid, [In, MarshalAs(UnmanagedType.LPWStr)] string strProfileName, [In] IntPtr pReserved);

        [Flags]
        public enum WlanProfileFlags
        {
            AllUser = 0,
            GroupPolicy = 1,
            User = 2,
        }

        /// <summary>
        /// Matches one entry of the native profile list: 256 UTF-16 characters (512 bytes) for the
        /// name plus the 4-byte flags. Marshal.SizeOf therefore gives 516, and
        /// GetWlanProfilesFromHardware steps through the entries by that amount.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WlanProfileInfo
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String profileName;           // Profile name is a string representation of a WLAN Profile Name.
            public WlanProfileFlags profileFlags;
        }

        /// <summary>
        /// Two 32-bit counters, 8 bytes in all, that come before the entries in the list buffer;
        /// only numberOfItems is read.
        /// </summary>
        internal struct WlanProfileInfoListHeader
        {
            public UInt32 numberOfItems;
            public UInt32 index;
        }

        [DllImport("wlanapi.dll")]
        private static extern int WlanGetProfileList([In] IntPtr clientHandle, [In, MarshalAs(UnmanagedType.LPStruct)] Guid interfaceGuid, [In] IntPtr pReserved, out IntPtr profileList);

        private static void checkReturnCode(System.Management.ManagementBaseObject outParams, string msg)
        {

            // Throws only when the result is greater than 1, so 0 and 1 both pass as success.
            UInt32 retVal = (UInt32)outParams["returnValue"];

            // values are defined here, http://msdn.microsoft.com/en-us/library/aa393931(VS.85).aspx
            if (retVal != 1 && retVal > 1)
                throw new Exception(msg + ", error code " + retVal);
        }

        /// <summary>
        /// Any positive status throws; zero and negative values are treated as success.
        /// </summary>
        private static void checkReturnCode(int res, string msg)
        {
            if (res > 0)
                throw new Exception(msg + ", error code " + res);
        }

        /// <summary>
        /// Same rule as the overload above, with the native reason code added to the message.
        /// </summary>
        private static void checkReturnCode(int res, int reason, string msg)
        {
            if (res > 0)
                throw new Exception(msg + ", error code =" + res + " reason code =" + reason);
        }

        /// <summary>
        /// Opens a native handle, lists the profiles stored for the given interface, fetches each
        /// profile's XML by name and returns the XML strings in list order. If opening the handle
        /// fails, the exception is thrown before the try, so nothing needs releasing. Once the
        /// handle is open, the finally block frees the list and closes the handle even when a fetch
        /// throws.
        /// </summary>
        public static string[] GetWlanProfilesFromHardware(Guid wlanGuid)
        {
            List<string> profiles = new List<string>();


            uint serviceVersion;
            IntPtr handle;
            // Client version 1 is requested; the negotiated version is returned but not used.
            checkReturnCode(WlanOpenHandle(1, IntPtr.Zero, out serviceVersion, out handle), "Could not get handle to NativeWIFI");

            IntPtr pList = new IntPtr();

            try
            {
                checkReturnCode(WlanGetProfileList(handle, wlanGuid, IntPtr.Zero, out pList), "Failed to get list of WLAN profiles");

                WlanProfileInfoListHeader profileHeader = (WlanProfileInfoListHeader)Marshal.PtrToStructure(pList, typeof(WlanProfileInfoListHeader));

                WlanProfileInfo[] profileInfos = new WlanProfileInfo[profileHeader.numberOfItems];
                // Entries start right after the 8-byte header, so entry i is read at pList + 8 + i
                // * 516. For example, the third entry (i = 2) starts at offset 1040.
                Int64 iRef = ((IntPtr)pList).ToInt64() + Marshal.SizeOf(profileHeader);
                for (int i = 0; i < (Int64)profileHeader.numberOfItems; i++)
                {
                    WlanProfileInfo profileInfo = (WlanProfileInfo)Marshal.PtrToStructure(new IntPtr(iRef), typeof(WlanProfileInfo));
                    profileInfos[i] = profileInfo;
                    iRef += Marshal.SizeOf(profileInfo);

                    IntPtr iP, iP2, iP3;

                    // Looks the profile up again by its name; the two trailing out values are
                    // returned but ignored.
                    checkReturnCode(WlanGetProfile(handle, wlanGuid, profileInfos[i].profileName, IntPtr.Zero, out iP, out iP2, out iP3), "Failed to get WLAN profile");

                    // Copies the native UTF-16 string before WlanFreeMemory releases it, because
                    // reading iP after the free would touch released memory.
                    profiles.Add(Marshal.PtrToStringUni(iP));

                    WlanFreeMemory(iP);
                }
            }

            finally
            {
                WlanFreeMemory(pList);
                WlanCloseHandle(handle, IntPtr.Zero);
            }


            return profiles.ToArray();
        }

        /// <summary>
        /// Creates a NetworkConfig.WlanData from an entire profile string
        /// </summary>
        /// <param name="aProfile">The string to create a NetworkConfig.WlanData from</param>
        public WlanData(string aProfile)
        {
            // Builds the namespace manager and parameter map before loading. LoadXml throws
            // XmlException for text that is not well-formed. With WlanGuid null, ApplyConfig only
            // records an error until ApplyConfigTo supplies an interface.
            InitXmlHandling();
            WlanGuid = null;
            doc = new XmlDocument();
            doc.LoadXml(aProfile);
        }
        /// <summary>
        /// Creates a NetworkConfig.WlanData from an entire profile string, and a specific Guid for a network interface
        /// </summary>
        /// <param name="aGuid">The WLAN interface to append the SetProfile command</param>
        /// <param name="aProfile">The profile to create a NetworkConfig.WlanData from</param>
        public WlanData(Guid? aGuid, string aProfile)
        {
            // Same as the single-argument form, but it also stores the interface, so ApplyConfig
            // can install the profile without a later ApplyConfigTo.
            InitXmlHandling();
            WlanGuid = aGuid;
            doc = new XmlDocument();
            doc.LoadXml(aProfile);
        }

        private void InitXmlHandling()
        {
            // Dictionary.Add throws on duplicate keys, so this must run only once per instance,
            // which is what each constructor does.
            nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("ns", "http://www.microsoft.com/networking/WLAN/profile/v1");
            // Every path is absolute from a WLANProfile root in the profile v1 namespace; a
            // document with another root or namespace matches none of them.
            ParameterDictionary.Add("WlanName", "/ns:WLANProfile/ns:name");
            ParameterDictionary.Add("SSIDName", "/ns:WLANProfile/ns:SSIDConfig/ns:SSID/ns:name");
            ParameterDictionary.Add("ConnectionType", "/ns:WLANProfile/ns:connectionType");
            ParameterDictionary.Add("ConnectionMode", "/ns:WLANProfile/ns:connectionMode");
            ParameterDictionary.Add("Authentication", "/ns:WLANProfile/ns:MSM/ns:security/ns:authEncryption/ns:authentication");
            ParameterDictionary.Add("Encryption", "/ns:WLANProfile/ns:MSM/ns:security/ns:authEncryption/ns:encryption");
            ParameterDictionary.Add("KeyType", "/ns:WLANProfile/ns:MSM/ns:security/ns:sharedKey/ns:keyType");
            ParameterDictionary.Add("KeyProtected", "/ns:WLANProfile/ns:MSM/ns:security/ns:sharedKey/ns:protected");
            ParameterDictionary.Add("KeyMaterial", "/ns:WLANProfile/ns:MSM/ns:security/ns:sharedKey/ns:keyMaterial");

        }
        /// <summary>
        /// Gets the value of any parameter contained in the profile
        /// </summary>
        /// <param name="param">The name of the desired parameter</param>
        /// <returns>The string value of the desired parameter</returns>
        public string GetParameter(string param)
        {
            // Returns null for an unknown key or when the profile lacks that element. When several
            // elements match, the text of the first one is returned.
            if (ParameterDictionary.ContainsKey(param))
            {
                String XmlNode = ParameterDictionary[param];

                if (XmlNode != null)
                {
                    XmlNodeList nodes = doc.DocumentElement.SelectNodes(XmlNode, nsmgr);
                    if (nodes != null && nodes.Count > 0)
                    {
                        return nodes[0].InnerText;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Sets the value of any parameter contained in the profile
        /// </summary>
        /// <param name="param">The name of the desired parameter</param>
        /// <param name="value">The string value of the desired parameter</param>
        public void SetParameter(string param, string value)
        {
            // Only edits an element that already exists. Unknown keys and missing elements are
            // ignored without error, and nothing new is inserted into the document.
            if (ParameterDictionary.ContainsKey(param))
            {
                String XmlNode = ParameterDictionary[param];

                if (XmlNode != null)
                {
                    XmlNodeList nodes = doc.DocumentElement.SelectNodes(XmlNode, nsmgr);
                    if (nodes != null && nodes.Count > 0)
                    {
                        nodes[0].InnerText = value;
                    }
                }
            }
        }
        /// <summary>
        /// Creates profile as an XML node and appends it to an XmlWriter document
        /// </summary>
        /// <param name="xw">An already defined XmlWriter, to append a node to</param>
        public void CreateProfile(XmlWriter xw)
        {
            // Writes only the root element and its children, with no XML declaration, so the
            // caller's writer controls the surrounding document.
            doc.DocumentElement.WriteTo(xw);
        }
        /// <summary>
        /// Applies the profile read from the reader to the WLAN interface using the interface Guid provided at Initialization
        /// </summary>
        /// <param name="xr">An Xml reader with the full profile string</param>
        public void ApplyConfig(XmlReader xr)
        {
            // ReadOuterXml takes the element at the reader's current position and moves past it.
            // Exceptions, including native failures that checkReturnCode turns into exceptions,
            // are caught and stored in errors rather than propagated.
            try
            {
                ApplyWLANProfile(xr.ReadOuterXml());
            }
            catch (Exception e)
            {
                errors.Add("Error in apply config: " + e.ToString());
            }

        }
        /// <summary>
        /// Applies a profile to a specific WLAN interface by Guid
        /// </summary>
        /// <param name="aGuid">The Guid to set the profile for</param>
        public void ApplyConfigTo(Nullable<Guid> aGuid)
        {
            // Replaces the stored interface and then serialises the in-memory document, so edits
            // made through SetParameter are what gets installed. Unlike ApplyConfig, exceptions
            // from the native calls are not caught here.
            WlanGuid = aGuid;

            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);
            doc.DocumentElement.WriteTo(xw);
            ApplyWLANProfile(sw.ToString());
            xw.Close();
            sw.Close();
        }
        private void ApplyWLANProfile(string profile)
        {
            // The serialised root element carries no declaration, so one is added before the
            // string goes to the native call.
            profile = "<?xml version=\"1.0\"?>" + profile;

            // Checked before any native call, so a missing interface never opens a handle.
            if (WlanGuid == null)
            {
                errors.Add("Did not find the WLAN interface.");   
                return;
            }

            uint serviceVersion;
            IntPtr handle;

            checkReturnCode(WlanOpenHandle(1, IntPtr.Zero, out serviceVersion, out handle), "Could not get handle to NativeWIFI");

            try
            {

                IntPtr reasonCode = IntPtr.Zero;
                // C# evaluates arguments left to right, so WlanSetProfile runs and fills
                // reasonCode before reasonCode.ToInt32() is read for the message. overwrite is
                // true, so a stored profile with the same name is replaced.
                checkReturnCode(WlanSetProfile(handle, (Guid)WlanGuid, IntPtr.Zero, profile, null, true, IntPtr.Zero, out reasonCode), reasonCode.ToInt32(), "Failed to set profile.");

            }
            finally
            {
                // The handle is opened per call and closed here whether or not WlanSetProfile
                // succeeded.
                WlanCloseHandle(handle, IntPtr.Zero);
            }
        }
        /// <summary>
        /// Gets a Guid from a WLAN interface with a specific name. 
        /// </summary>
        /// <param name="aCaption">A string to compare WLAN interface names against.</param>
        /// <returns>Nullable Guid representing the first matching interface, NULL if none found</returns>
        public static Nullable<Guid> GetWlanGuid(string aCaption)
        {
            // Holds the result, which is the first interface whose description contains aCaption
            // as a case-sensitive ordinal substring; for example, the caption Wireless matches any
            // description containing that word. An empty caption matches the first interface, and
            // null stays the result when nothing matches.
            Nullable<Guid> wlanGuid = null;

            uint serviceVersion;
            IntPtr handle;

            int ret1 = WlanOpenHandle(1, IntPtr.Zero, out serviceVersion, out handle);
            // If the handle cannot be opened, this prints to the console and returns null. A
            // failure to enumerate, by contrast, throws after the finally block has released the
            // resources.
            if (ret1 > 0)
            {
                Console.WriteLine("Could not get handle to Native WIFI, error code " + ret1);
                return null;
            }

            IntPtr ppInterfaceList = new IntPtr();

            try
            {

                int ret3 = WlanEnumInterfaces(handle, IntPtr.Zero, out ppInterfaceList);
                checkReturnCode(ret3, "Failed to list all WLAN interfaces");

                // The first 32-bit value in the buffer is the number of interfaces.
                int count = Marshal.ReadInt32(ppInterfaceList, 0);

                // Entries start at byte 8 and are 532 bytes apart, so entry i begins at 8 + i *
                // 532 (1072 for i = 2). The first 16 bytes of an entry are read as a GUID and the
                // next 512 as UTF-16 text.
                int adaptersOffset = 8;
                int length = 532;

                for (int i = 0; i < count; i++)
                {
                    int adaptersOffsetI = adaptersOffset + (i * length);

                    // The Guid constructor takes a 32-bit part, two 16-bit parts and eight single
                    // bytes, read here in that order from the entry's first 16 bytes.
                    Guid guid = new Guid(
                        Marshal.ReadInt32(ppInterfaceList, adaptersOffsetI + 0),
                        (short)Marshal.ReadInt16(ppInterfaceList, adaptersOffsetI + 4),
                        (short)Marshal.ReadInt16(ppInterfaceList, adaptersOffsetI + 6),
                        Marshal.ReadByte(ppInterfaceList, adaptersOffsetI + 8),
                        Marshal.ReadByte(ppInterfaceList, adaptersOffsetI + 9),
                        Marshal.ReadByte(ppInterfaceList, adaptersOffsetI + 10),
                        Marshal.ReadByte(ppInterfaceList, adaptersOffsetI + 11),
                        Marshal.ReadByte(ppInterfaceList, adaptersOffsetI + 12),
                        Marshal.ReadByte(ppInterfaceList, adaptersOffsetI + 13),
                        Marshal.ReadByte(ppInterfaceList, adaptersOffsetI + 14),
                        Marshal.ReadByte(ppInterfaceList, adaptersOffsetI + 15));

                    // The 512 bytes decode as UTF-16 into up to 256 characters. Trailing zero
                    // characters stay in the string but do not stop Contains from matching the
                    // text before them.
                    byte[] bytes = new byte[512];

                    for (int j = 0; j < 512; j++)
                    {
                        bytes[j] = Marshal.ReadByte(ppInterfaceList, adaptersOffset + 16 + (i * length) + j);
                    }

                    if (Encoding.Unicode.GetString(bytes).Contains(aCaption))
                    {
                        wlanGuid = guid;
                        break;
                    }
                }
            }
            finally
            {
                // Runs even when enumeration throws, so once the handle is open the list buffer
                // and the handle are released on every path.
                WlanFreeMemory(ppInterfaceList);
                WlanCloseHandle(handle, IntPtr.Zero);
            }

            return wlanGuid;
        }
    }
}
