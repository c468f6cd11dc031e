/*
 * Declares the managed view of a native COM interface, so .NET code can call the object behind it
 * through a runtime-callable wrapper. The runtime routes each call to the matching slot of the COM
 * object's vtable, so the members must stay in the same order and keep the same signatures as the
 * native interface. Strings cross as BSTRs, and object results come back as COM interface
 * pointers. No method sets PreserveSig, so a failing HRESULT is raised as an exception and the
 * declared return value is the native out-retval.
 */
namespace MANIKINCOM2Lib
{

    /// <summary>
    /// The GUID is the interface ID the runtime asks for when casting a COM object to this type;
    /// ComImport tells the runtime the implementation lives in the COM object.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4096)]
    [System.Runtime.InteropServices.GuidAttribute("C8AF2368-27AD-4738-B62B-44EB57AEA64E")]
    [System.Runtime.InteropServices.ComImport()]
    public interface IManikinFactory
    {

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int getNumberOfManikins();

        /// <summary>
        /// The returned interface pointer is wrapped in a runtime-callable wrapper before managed
        /// code gets it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        ZalrevelManikin getManikin([System.Runtime.InteropServices.In()] int iVal);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool initAll([System.Runtime.InteropServices.In()] int iType);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ShowDebug([System.Runtime.InteropServices.In()] bool bShow);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool CancelInitialisation();

        /// <summary>
        /// Both counters are passed in and copied back after the call, so the caller sees whatever
        /// values the COM side writes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void getProgress([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref int progress, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.Out()] ref int total);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool AllowManikin([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string type);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool initAllKeepOpen([System.Runtime.InteropServices.In()] int iType);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool SetMaxNumberOfManikins([System.Runtime.InteropServices.In()] int iMaxNumber);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void StartSearchForNetworkedManikins();

        /// <summary>
        /// The two strings and the port are set only by the native side; their types match the
        /// parameters of AllowNetworkManikin below.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool GetNetworkedManikinInfo([System.Runtime.InteropServices.In()] int index, [System.Runtime.InteropServices.Out(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string id, [System.Runtime.InteropServices.Out(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] out string ipAddress, [System.Runtime.InteropServices.Out()] out int listenPort);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        bool AllowNetworkManikin([System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string id, [System.Runtime.InteropServices.In(), System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string ipAddress, [System.Runtime.InteropServices.In()] int port);
    }
}
