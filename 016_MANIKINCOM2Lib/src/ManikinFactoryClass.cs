#pragma warning disable 1591

namespace MANIKINCOM2Lib {
    
    
    /// <summary>
    /// Sequential layout with Pack=4 keeps fields in declaration order so the record matches the
    /// native one; four ints take 16 bytes and the short adds 2, and the total of 18 is padded to
    /// 20 bytes.
    /// </summary>
    [System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential, Pack=4)]
    [System.Runtime.InteropServices.GuidAttribute("E0410F79-6860-46AD-9841-BDF5AAED73F8")]
    public struct ManikinData {
        
        /// <summary>
        /// Offsets follow from the layout: manikinid at 0, msgid at 4, timestamp at 8 and data at
        /// 12, so reordering or retyping a field changes every later offset.
        /// </summary>
        public int manikinid;
        
        public int msgid;
        
        public int timestamp;
        
        public int data;
        
        /// <summary>
        /// A 16-bit field at offset 16, followed by 2 bytes of padding at the end of the record.
        /// </summary>
        public short fromlog;
    }
    


    /// <summary>
    /// ComImport with this Guid makes "new" perform COM creation by this CLSID rather than run a
    /// managed constructor; ClassInterfaceType.None means callers reach the object only through the
    /// interfaces listed, and ComSourceInterfaces names the outgoing event interface in a
    /// double-null-terminated list.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("CF8EE005-75CF-42B4-ADA4-279E23C64971")]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("MANIKINCOM2Lib._IManikinFactoryEvents\0\0")]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public class ManikinFactoryClass : IManikinFactory, ManikinFactory, _IManikinFactoryEvents_Event {
        
        /// <summary>
        /// InternalCall extern methods have no managed body; the runtime forwards each call to the
        /// COM object, and since PreserveSig is absent a failing HRESULT is raised as an exception
        /// instead of being returned. I4 marshals the result as a 32-bit integer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)]
        public virtual extern int getNumberOfManikins();
        
        /// <summary>
        /// The returned interface pointer is wrapped in a runtime callable wrapper typed as
        /// ZalrevelManikin; iVal is passed in only, as a 32-bit integer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.Interface)]
        public virtual extern ZalrevelManikin getManikin([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)] int iVal);
        
        /// <summary>
        /// VariantBool maps the COM VARIANT_BOOL result (-1 for true, 0 for false) onto a managed
        /// bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool initAll([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)] int iType);
        
        /// <summary>
        /// The managed bool is converted to VARIANT_BOOL on the way in, so true arrives as -1.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ShowDebug([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)] bool bShow);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool CancelInitialisation();
        
        /// <summary>
        /// In/Out on the ref parameters copies both integers to the COM side and copies the updated
        /// values back, so callers must initialise them before the call and read them afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void getProgress([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)] ref int progress, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.Out()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)] ref int total);
        
        /// <summary>
        /// The managed string is marshaled as a BSTR that the marshaler allocates for the call and
        /// releases afterwards.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool AllowManikin([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string type);
        
        /// <summary>
        /// Same signature and marshaling as initAll: one 32-bit input and a VARIANT_BOOL result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool initAllKeepOpen([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)] int iType);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool SetMaxNumberOfManikins([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)] int iMaxNumber);
        
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void StartSearchForNetworkedManikins();
        
        /// <summary>
        /// Each out string is received as a BSTR, copied into a managed string and freed by the
        /// marshaler; listenPort comes back as a 32-bit integer, and the three out values are read
        /// alongside the VARIANT_BOOL result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool GetNetworkedManikinInfo([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)] int index, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string id, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string ipAddress, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)] out int listenPort);
        
        /// <summary>
        /// The extern event's add and remove accessors are supplied by the runtime, which routes
        /// subscriptions through the event provider declared on _IManikinFactoryEvents_Event.
        /// </summary>
        public virtual extern event _IManikinFactoryEvents_NetworkedManikinsFoundEventHandler NetworkedManikinsFound;
        
        /// <summary>
        /// All three arguments are input only: two BSTR strings and a 32-bit port.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.VariantBool)]
        public virtual extern bool AllowNetworkManikin([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string id, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ipAddress, [System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)] int port);
    }

    /// <summary>
    /// A dispatch-only source interface, so the COM object calls its sink through IDispatch by
    /// DISPID rather than through a vtable.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("064FF832-B6B5-4B8A-BCE9-98B160399BFC")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _IManikinFactoryEvents {
        
        /// <summary>
        /// PreserveSig keeps the signature exactly as written, and DispId 1 is the identifier the
        /// COM source invokes, so changing it would stop notifications reaching the sink.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        void NetworkedManikinsFound([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)] int numberOfManikins);
    }

    /// <summary>
    /// Hidden from COM; its single I4 parameter matches the sink method, so the count handed to the
    /// sink can be passed straight to managed handlers.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public delegate void _IManikinFactoryEvents_NetworkedManikinsFoundEventHandler([System.Runtime.InteropServices.In()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.I4)] int numberOfManikins);

    /// <summary>
    /// Managed face of the factory's event source: subscribing goes through the event provider,
    /// which advises a sink on the COM object's connection point.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(_IManikinFactoryEvents), typeof(_IManikinFactoryEvents_EventProvider))]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface _IManikinFactoryEvents_Event {
        
        /// <summary>
        /// The same name and delegate as the extern event on ManikinFactoryClass, which is how that
        /// class satisfies this interface.
        /// </summary>
        event _IManikinFactoryEvents_NetworkedManikinsFoundEventHandler NetworkedManikinsFound;
    }

    /// <summary>
    /// The coclass interface: "new ManikinFactory()" creates ManikinFactoryClass through COM.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("C8AF2368-27AD-4738-B62B-44EB57AEA64E")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(ManikinFactoryClass))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface ManikinFactory : IManikinFactory, _IManikinFactoryEvents_Event {
    }

    /// <summary>
    /// Event interface of a manikin; the type library declares no methods on it.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("3DD9F63F-D884-4666-92EE-DDF6045365A9")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface _IZalrevelManikinEvents {
    }

    /// <summary>
    /// Declares no events, matching its source interface; it exists so ZalrevelManikin can inherit
    /// an event interface tied to its provider.
    /// </summary>
    [System.Runtime.InteropServices.ComEventInterfaceAttribute(typeof(_IZalrevelManikinEvents), typeof(_IZalrevelManikinEvents_EventProvider))]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public interface _IZalrevelManikinEvents_Event {
    }

    /// <summary>
    /// The coclass interface of a manikin, as getManikin returns it.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("5DB6FD44-0C3C-416C-9F3F-9A3E4D01707C")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(ZalrevelManikinClass))]
    [System.Runtime.InteropServices.ComImportAttribute()]
    public interface ZalrevelManikin : IZalrevelManikin, _IZalrevelManikinEvents_Event {
    }
      
}
#pragma warning restore 1591
