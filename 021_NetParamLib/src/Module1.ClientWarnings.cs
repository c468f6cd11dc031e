/*
 * Static helpers that work on native objects through raw pointers and fixed byte offsets, giving
 * managed code access to native strings, counters, stream buffers, file status records and
 * document fields. Several string helpers pick between inline and heap-stored characters by
 * testing a word at offset 20 before reading. The warning helpers convert those characters to
 * System.String and forward them to the managed NetDataLib.ClientWarningManager singleton. The
 * text-buffer routines use 65535 as their end-of-data marker. The initializer methods fill static
 * cache fields, set the bzs flag and register exit handlers.
 */
using System;














using System.Runtime.CompilerServices;


using System.Runtime.InteropServices;


using System.Runtime.Remoting;


using System.Runtime.Remoting.Channels;


using System.Runtime.Remoting.Channels.Http;




using System.Windows.Forms;




using avs2_lib;


using boost.date_time;


using boost.detail;


using boost.filesystem;


using boost.mpl;


using CryptoAdapter;


using CtgMonitor;


using ManikinCapabilities;


using ManikinCapabilitiesHelperCsNet;


using NetClientLib;


using NetCommonLib;


using NetDataLib;


using NetFileLib;


using NetRpcLib;


using ScenarioFile;


using SimboxClientLibCs;


using SAPS;


using std;


using System.Security;


using System.Security.Permissions;
internal partial class Module1
{
    internal static unsafe void AssignStringTag(IteratorHandle* _Left, IteratorHandle* _Right, ConstructTag __unnamed002)
    {
    }
    internal static unsafe void AssignSizedString(IteratorHandle* A_0, IteratorHandle* A_1, CountTag A_2)
    {
    }
    /// <summary>
    /// Returns its argument unchanged; the other Identity helpers below follow the same pattern for
    /// their own pointer types.
    /// </summary>
    internal static unsafe AllocatorMHandle* IdentityIterator(AllocatorMHandle* _Arg)
    {
        return _Arg;
    }
    internal static unsafe void ReleaseNodes(AllocatorBase* _Al, AllocatorNode** _Ptr)
    {
    }
    internal static unsafe void CopyNodeRange(int* A_0, int* A_1, NodeRange* A_2, ConstructTag A_3)
    {
    }
    /// <summary>
    /// Calls fkj with a zero second argument; the allocator argument is not read.
    /// </summary>
    internal static unsafe void InitializeAllocatorHead(AllocatorBase* _Al, AllocatorHead* _Ptr)
    {
        fkj(_Ptr, 0u);
    }
    internal static unsafe char* IdentityCharPointer2(char* _Arg)
    {
        return _Arg;
    }
    internal static unsafe NativeStringBuffer* IdentityWideString(NativeStringBuffer* _Val)
    {
        return _Val;
    }
    internal static unsafe AllocatorRef* ReturnLeftRef(AllocatorRef* a, AllocatorRef* _Right)
    {
        return a;
    }
    internal static unsafe IteratorHandle* ReturnLeftString(IteratorHandle* a, IteratorHandle* _Right)
    {
        return a;
    }
    /// <summary>
    /// When the word at offset 20 is 16 or more, the first field holds a pointer to the characters;
    /// otherwise the characters sit inline from offset 0. The chosen address is stored in b's first
    /// field, and b is returned so the call can be chained.
    /// </summary>
    internal static unsafe CStringHolder* GetAnsiCString(AnsiString* a, CStringHolder* b)
    {
        sbyte* text;
        
        if (16u <= *(uint*)((nint)(a) + 20))
        {
            text = *(sbyte**)((nint)(a) + 0);
        }
        else
        {
            text = (sbyte*)((nint)(a) + 0);
        }
        *(sbyte**)((nint)(b) + 0) = text;
        return b;
    }
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe AssignableValue* CopyAssign(AssignableValue* a, AssignableValue* A_0)
    {
        return a;
    }
    internal static unsafe sbyte* IdentityByteString(ByteStringHolder* a, sbyte* _Val)
    {
        return _Val;
    }
    internal static unsafe sbyte* IdentityBytePointer(sbyte* _Val)
    {
        return _Val;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreIteratorsEqual(AllocatorMHandle* A_0, AllocatorMHandle* A_1)
    {
        return true;
    }
    /// <summary>
    /// When _Ptr is null nothing is built, but constructed still becomes true, so the finally block
    /// does nothing. If hcc throws, constructed stays false and delete is called with target and
    /// _Ptr before the exception keeps propagating.
    /// </summary>
    internal static unsafe void ConstructMediaActions(MediaActionAllocator* a, CMediaAction* _Ptr, CMediaAction* b)
    {
        CMediaAction* target = _Ptr;
        bool constructed = false;
        
        try
        {
            if (_Ptr != null)
            {
                hcc(_Ptr, b);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)(target), (void*)(_Ptr));
            }
        }
    }
    /// <summary>
    /// Follows the same try/finally pattern as ConstructMediaActions: hcc runs only for a non-null
    /// _Ptr, and delete runs only when hcc throws.
    /// </summary>
    internal static unsafe void UninitCopyMediaActions(MediaActionAllocator* a, CMediaAction* _Ptr, CMediaAction* b)
    {
        CMediaAction* target = _Ptr;
        bool constructed = false;
        
        try
        {
            if (_Ptr != null)
            {
                hcc(_Ptr, b);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)(target), (void*)(_Ptr));
            }
        }
    }
    internal static unsafe IteratorHandle* AppendFromIterator(IteratorHandle* a, AllocatorMHandle* _Right)
    {
        return a;
    }
    internal static unsafe void ReleaseNodesAlt(AllocatorBase* a, AllocatorNode** _Ptr)
    {
    }
    internal static unsafe CMediaAction* IdentityMediaAction(CMediaAction* _Src)
    {
        return _Src;
    }
    /// <summary>
    /// Writes _Src through _Dest and returns _Dest, so a caller can keep using the destination
    /// slot.
    /// </summary>
    internal static unsafe CMediaAction** AssignMediaActionPointer(CMediaAction** _Dest, CMediaAction* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe NativeStringBuffer* IdentityWideStringAlt(NativeStringBuffer* _Src)
    {
        return _Src;
    }
    internal static unsafe NativeStringBuffer** AssignWideStringPointer(NativeStringBuffer** _Dest, NativeStringBuffer* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe void InitializeAllocatorHeadAlt(AllocatorBase* a, AllocatorHead* _Ptr)
    {
        fkj(_Ptr, 0u);
    }
    internal static unsafe sbyte* IdentityBytePointerAlt(sbyte* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Reads the pointer held in the first field of the holder; AssignWideData writes that same
    /// field.
    /// </summary>
    internal static unsafe char* GetWideStringData(WideStringHolder* a)
    {
        return *(char**)((nint)(a) + 0);
    }
    internal static unsafe char* IdentityCharPointerAlt(char* _Ptr)
    {
        return _Ptr;
    }
    /// <summary>
    /// Adds one to the int at offset 0 in place and returns the same counter, so calls can be
    /// chained.
    /// </summary>
    internal static unsafe IteratorCounter* IncrementCounter(IteratorCounter* a)
    {
        *(int*)((nint)(a) + 0) = *(int*)((nint)(a) + 0) + 1;
        return a;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInvalidUtf8Length(uint cp, int length)
    {
        if (cp < 128u)
        {
            return length != 1;
        }
        if (cp < 2048u)
        {
            return length != 2;
        }
        if (cp < 65536u)
        {
            return length != 3;
        }
        return false;
    }
    internal static unsafe WideStringHolder* AssignWideData(WideStringHolder* a, char* _Right)
    {
        *(char**)((nint)(a) + 0) = _Right;
        return a;
    }
    internal static unsafe CMediaAction* IdentityMediaActionAlt(CMediaAction* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Reinterprets the bits without a range check, so -1 becomes 255.
    /// </summary>
    internal static byte ToByte(sbyte oc)
    {
        return (byte)(oc);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsUtf8ContinuationByte(sbyte oc)
    {
        return (oc & 192) == 128;
    }
    /// <summary>
    /// Uses the same construct-or-delete pattern as ConstructMediaActions, but takes the other
    /// allocator type.
    /// </summary>
    internal static unsafe void UninitCopyMediaActionsAlt(MediaActionAllocatorAlt* a, CMediaAction* _Ptr, CMediaAction* b)
    {
        CMediaAction* target = _Ptr;
        bool constructed = false;
        
        try
        {
            if (_Ptr != null)
            {
                hcc(_Ptr, b);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)(target), (void*)(_Ptr));
            }
        }
    }
    internal static unsafe CMediaAction* IdentityMediaActionSecond(CMediaAction* _Arg)
    {
        return _Arg;
    }
    /// <summary>
    /// Uses the same try/finally pattern as the other media action constructors; delete runs only
    /// when hcc throws.
    /// </summary>
    internal static unsafe void ConstructMediaActionsAlt(MediaActionAllocator* _Al, CMediaAction* _Ptr, CMediaAction* a)
    {
        CMediaAction* target = _Ptr;
        bool constructed = false;
        
        try
        {
            if (_Ptr != null)
            {
                hcc(_Ptr, a);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)(target), (void*)(_Ptr));
            }
        }
    }
    /// <summary>
    /// Uses the same construct-or-delete pattern again; a null _Ptr skips hcc and completes
    /// normally.
    /// </summary>
    internal static unsafe void ConstructMediaActionsThird(MediaActionAllocator* a, CMediaAction* _Ptr, CMediaAction* b)
    {
        CMediaAction* target = _Ptr;
        bool constructed = false;
        
        try
        {
            if (_Ptr != null)
            {
                hcc(_Ptr, b);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete((void*)(target), (void*)(_Ptr));
            }
        }
    }
    /// <summary>
    /// Registers fnc with _atexit_m so that it runs when the module shuts down.
    /// </summary>
    internal static unsafe void RegisterExitHandler3()
    {
        _atexit_m(&fnc);
    }
    /// <summary>
    /// bzs is set only after dgm returns; if dgm throws, the flag stays unchanged.
    /// </summary>
    internal static unsafe void InitializeRuntimeFlag()
    {
        dgm();
        bzs = true;
    }
    /// <summary>
    /// Stores the result of hbp in the static field col. InitializeCocCache does the same for coc,
    /// and InitializeCoeCache uses hbq for coe.
    /// </summary>
    internal static unsafe void InitializeColumnCache()
    {
        col = hbp();
    }
    internal static unsafe void InitializeCocCache()
    {
        coc = hbp();
    }
    internal static unsafe void InitializeCoeCache()
    {
        coe = hbq();
    }
    /// <summary>
    /// Treats the path as a wide string buffer and fills it from s through dje, then returns the
    /// path for chaining.
    /// </summary>
    internal static unsafe FilePath* AssignPathFromString2(FilePath* a, char* s)
    {
        dje((NativeStringBuffer*)(a), s);
        return a;
    }
    /// <summary>
    /// Reads the first int of the status record as a boost.filesystem.file_type value.
    /// </summary>
    internal static unsafe boost.filesystem.file_type GetFileType(boost.filesystem.file_status* a)
    {
        return (boost.filesystem.file_type)(*(int*)((nint)(a) + 0));
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FileExists(boost.filesystem.file_status* f)
    {
        int type = *(int*)((nint)(f) + 0);
        
        return type != 0 && type != 1;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsDirectoryStatus(boost.filesystem.file_status* f)
    {
        // Only status code 3 is treated as a directory.
        return *(int*)((nint)(f) + 0) == 3;
    }
    /// <summary>
    /// Passes 0 as the second argument to hcu and returns its result unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool PathExists(FilePath* p)
    {
        return hcu(p, 0);
    }
    internal static unsafe ulong GetFileSize(FilePath* p)
    {
        return hct(p, 0);
    }
    /// <summary>
    /// Passes both paths and a trailing 0 to hcw; the order is old path first, then new path.
    /// </summary>
    internal static unsafe void RenamePath(FilePath* old_p, FilePath* new_p)
    {
        hcw(old_p, new_p, 0);
    }
    /// <summary>
    /// Returns the address of the embedded string at offset 124 rather than a copy, so changes
    /// through the result affect the manager itself.
    /// </summary>
    internal static unsafe AnsiString* GetFolderSettings(FolderManager* a)
    {
        return (AnsiString*)((nint)(a) + 124);
    }
    internal static unsafe AnsiString* GetFolderName(FolderManager* a)
    {
        return (AnsiString*)((nint)(a) + 28);
    }
    /// <summary>
    /// Counts characters up to the terminating null and passes that count to fnz. For example,
    /// "abc" gives a count of 3, and an empty string gives 0.
    /// </summary>
    internal static unsafe NativeStringBuffer* AssignWideFromCString(NativeStringBuffer* a, char* _Ptr)
    {
        char* end = _Ptr;
        
        while (*end != '\0')
        {
            end++;
        }
        uint count = (uint)(end - _Ptr);
        return fnz(a, _Ptr, count);
    }
    internal static unsafe CryptoAdapterWrapper* IdentityCryptoAdapter(CryptoAdapterWrapper* a)
    {
        return a;
    }
    internal static unsafe void RegisterExitHandlerAlt2()
    {
        _atexit_m(&fps);
    }
    internal static unsafe void InitializeRuntimeFlagAlt()
    {
        dgm();
        bzs = true;
    }
    /// <summary>
    /// The native manager pointer is not read; every report goes to the managed singleton returned
    /// by ClientWarningManager.get.
    /// </summary>
    internal static unsafe void ReportError(ClientWarningManager* a, sbyte* aMsg)
    {
        NetDataLib.ClientWarningManager.@get().reportError(new System.String(aMsg));
    }
    /// <summary>
    /// Picks the inline or heap characters with the same offset-20 test as GetAnsiCString before
    /// building the managed string.
    /// </summary>
    internal static unsafe void ReportError(ClientWarningManager* a, AnsiString* aMsg)
    {
        sbyte* str;
        
        if (16u <= *(uint*)((nint)(aMsg) + 20))
        {
            str = *(sbyte**)((nint)(aMsg) + 0);
        }
        else
        {
            str = (sbyte*)((nint)(aMsg) + 0);
        }
        NetDataLib.ClientWarningManager.@get().reportError(new System.String(str));
    }
    /// <summary>
    /// Wide variant: the word at offset 20 is compared with 8 rather than 16 to choose between heap
    /// and inline characters.
    /// </summary>
    internal static unsafe void ReportError(ClientWarningManager* a, NativeStringBuffer* aMsg)
    {
        char* chars;
        
        if (8u <= *(uint*)((nint)(aMsg) + 20))
        {
            chars = *(char**)((nint)(aMsg) + 0);
        }
        else
        {
            chars = (char*)((nint)(aMsg) + 0);
        }
        NetDataLib.ClientWarningManager.@get().reportError(new System.String(chars));
    }
    /// <summary>
    /// The private data pointer is stored at offset 4 in the native object before the managed
    /// singleton is initialized.
    /// </summary>
    internal static unsafe void Initialize(ClientWarningManager* a, [MarshalAs(UnmanagedType.U1)] bool bIsServer, void* pPrivateData)
    {
        *(void**)((nint)(a) + 4) = pPrivateData;
        NetDataLib.ClientWarningManager.@get().initialize(bIsServer);
    }
    /// <summary>
    /// The ReportTrace overloads mirror the ReportError overloads, with the same string extraction,
    /// but call reportTrace.
    /// </summary>
    internal static unsafe void ReportTrace(ClientWarningManager* a, sbyte* aMsg)
    {
        NetDataLib.ClientWarningManager.@get().reportTrace(new System.String(aMsg));
    }
    internal static unsafe void ReportTrace(ClientWarningManager* a, AnsiString* aMsg)
    {
        sbyte* str;
        
        if (16u <= *(uint*)((nint)(aMsg) + 20))
        {
            str = *(sbyte**)((nint)(aMsg) + 0);
        }
        else
        {
            str = (sbyte*)((nint)(aMsg) + 0);
        }
        NetDataLib.ClientWarningManager.@get().reportTrace(new System.String(str));
    }
    internal static unsafe void ReportTrace(ClientWarningManager* a, NativeStringBuffer* aMsg)
    {
        char* chars;
        
        if (8u <= *(uint*)((nint)(aMsg) + 20))
        {
            chars = *(char**)((nint)(aMsg) + 0);
        }
        else
        {
            chars = (char*)((nint)(aMsg) + 0);
        }
        NetDataLib.ClientWarningManager.@get().reportTrace(new System.String(chars));
    }
    internal static unsafe void ReportException(ClientWarningManager* a, sbyte* aMsg)
    {
        NetDataLib.ClientWarningManager.@get().reportException(new System.String(aMsg));
    }
    /// <summary>
    /// Uses the narrow offset-20 test, then forwards the warning id unchanged together with the
    /// message.
    /// </summary>
    internal static unsafe void ReportWarning(ClientWarningManager* a, ClientWarningManager.warning_enum aWarningId, AnsiString* aMsg)
    {
        sbyte* str;
        
        if (16u <= *(uint*)((nint)(aMsg) + 20))
        {
            str = *(sbyte**)((nint)(aMsg) + 0);
        }
        else
        {
            str = (sbyte*)((nint)(aMsg) + 0);
        }
        NetDataLib.ClientWarningManager.@get().reportWarning(aWarningId, new System.String(str));
    }
    /// <summary>
    /// Wide variant of ReportWarning; it uses the threshold 8 on the word at offset 20.
    /// </summary>
    internal static unsafe void ReportWarning(ClientWarningManager* a, ClientWarningManager.warning_enum aWarningId, NativeStringBuffer* msg)
    {
        char* chars;
        
        if (8u <= *(uint*)((nint)(msg) + 20))
        {
            chars = *(char**)((nint)(msg) + 0);
        }
        else
        {
            chars = (char*)((nint)(msg) + 0);
        }
        NetDataLib.ClientWarningManager.@get().reportWarning(aWarningId, new System.String(chars));
    }
    /// <summary>
    /// Each of the four byte strings is converted to a managed string before the call, together
    /// with aWarningId and aPrio.
    /// </summary>
    internal static unsafe void ReportWarningWithSource(ClientWarningManager* a, ClientWarningManager.warning_enum aWarningId, sbyte* aParameters, sbyte* aTargetSite, sbyte* aStackTrace, sbyte* aDestination, ClientWarningManager.source_enum aSource, ClientWarningManager.prio_enum aPrio)
    {
        NetDataLib.ClientWarningManager.@get().reportWarning(aWarningId, new System.String(aParameters), new System.String(aTargetSite), new System.String(aStackTrace), new System.String(aDestination), aPrio);
    }
    /// <summary>
    /// Builds the same arguments as ReportWarningWithSource but calls reportThreadedWarning on the
    /// singleton.
    /// </summary>
    internal static unsafe void ReportThreadedWarning(ClientWarningManager* a, ClientWarningManager.warning_enum aWarningId, sbyte* aParameters, sbyte* aTargetSite, sbyte* aStackTrace, sbyte* aDestination, ClientWarningManager.source_enum aSource, ClientWarningManager.prio_enum aPrio)
    {
        NetDataLib.ClientWarningManager.@get().reportThreadedWarning(aWarningId, new System.String(aParameters), new System.String(aTargetSite), new System.String(aStackTrace), new System.String(aDestination), aPrio);
    }
    internal static unsafe void ReportWarningWithDetails(ClientWarningManager* a, ClientWarningManager.warning_enum aWarningId, sbyte* aParameters, sbyte* aTargetSite, sbyte* aStackTrace, sbyte* aDestination)
    {
        NetDataLib.ClientWarningManager.@get().reportWarning(aWarningId, new System.String(aParameters), new System.String(aTargetSite), new System.String(aStackTrace), new System.String(aDestination));
    }
    /// <summary>
    /// Wraps the CRT _time64, which returns seconds since the Unix epoch and also stores them
    /// through _Time when _Time is not null.
    /// </summary>
    internal static unsafe long GetCurrentTime(long* _Time)
    {
        return _time64(_Time);
    }
    /// <summary>
    /// Returns the errno-style code from _gmtime64_s, where 0 means _Tm was filled.
    /// </summary>
    internal static unsafe int ConvertToUtcTime(tm* _Tm, long* _Time)
    {
        return _gmtime64_s(_Tm, _Time);
    }
    /// <summary>
    /// Behaves like ConvertToUtcTime but converts to local time through _localtime64_s.
    /// </summary>
    internal static unsafe int ConvertToLocalTime(tm* _Tm, long* _Time)
    {
        return _localtime64_s(_Tm, _Time);
    }
    /// <summary>
    /// Registers frx with _atexit_m; RegisterExitHandlerAlt2 does the same for fps, and
    /// RegisterExitHandlerFourth for gbv.
    /// </summary>
    internal static unsafe void RegisterExitHandlerThird()
    {
        _atexit_m(&frx);
    }
    internal static unsafe void InitializeRuntimeFlagThird()
    {
        dgm();
        bzs = true;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsConnectionActive(ConnectionNode* a)
    {
        return *(byte*)((nint)(a) + 22) != 0;
    }
    /// <summary>
    /// Increments the 16-bit count at offset 20 with wraparound: 65535 plus 1 is stored as 0.
    /// </summary>
    internal static unsafe void IncrementConnectionCount(ConnectionNode* a)
    {
        *(short*)((nint)(a) + 20) = (short)(*(ushort*)((nint)(a) + 20) + 1);
    }
    internal static unsafe ConnectionNode* GetSignalListHead(ConnectionSignalList* a)
    {
        return *(ConnectionNode**)((nint)(a) + 4);
    }
    /// <summary>
    /// Reinterprets the list object itself as a node, unlike GetSignalListHead, which follows the
    /// pointer stored at offset 4.
    /// </summary>
    internal static unsafe ConnectionNode* AsSignalNode(ConnectionSignalList* a)
    {
        return (ConnectionNode*)(a);
    }
    internal static unsafe ConnectionNode* GetBaseListHead(ConnectionBaseList* a)
    {
        return *(ConnectionNode**)((nint)(a) + 12);
    }
    internal static unsafe ConnectionNode* AsBaseNode(ConnectionBaseList* a)
    {
        return (ConnectionNode*)(a);
    }
    /// <summary>
    /// Stores the node pointer in the connection's first field and returns the connection.
    /// </summary>
    internal static unsafe Connection* AssignConnectionNode(Connection* a, ConnectionNode* c_)
    {
        *(ConnectionNode**)((nint)(a) + 0) = c_;
        return a;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreCharsEqual(char* _Left, char* _Right)
    {
        return *(ushort*)((nint)(_Left) + 0) == *(ushort*)((nint)(_Right) + 0);
    }
    [return: MarshalAs(UnmanagedType.U2)]
    internal static unsafe char ReadCharValue(ushort* _Meta)
    {
        return (char)(*(ushort*)((nint)(_Meta) + 0));
    }
    internal static unsafe ushort ToUShort(char* _Ch)
    {
        return *(ushort*)((nint)(_Ch) + 0);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool AreUShortsEqual(ushort* _Left, ushort* _Right)
    {
        return *(ushort*)((nint)(_Left) + 0) == *(ushort*)((nint)(_Right) + 0);
    }
    /// <summary>
    /// Maps the end marker 65535 to 0; every other value is returned as is.
    /// </summary>
    internal static unsafe ushort GetMetaCharOrZero(ushort* _Meta)
    {
        ushort meta = *(ushort*)((nint)(_Meta) + 0);
        
        return meta != 65535 ? meta : (ushort)0;
    }
    /// <summary>
    /// This 65535 is the end-of-data value returned by GetNextCharacter and PutCharacter.
    /// </summary>
    internal static ushort GetEofMarker()
    {
        return 65535;
    }
    /// <summary>
    /// Compares bytes as unsigned values and stops at the first difference. For example, 0x80
    /// against 0x7F gives 1. A count of 0 returns 0.
    /// </summary>
    internal static unsafe int CompareByteRange(sbyte* _First1, sbyte* _First2, uint _Count)
    {
        for (uint index = 0u; index < _Count; index++)
        {
            byte left = *(byte*)((nint)(_First1) + (nint)index);
            byte right = *(byte*)((nint)(_First2) + (nint)index);
            if (left < right)
            {
                return -1;
            }
            if (left > right)
            {
                return 1;
            }
        }
        return 0;
    }
    /// <summary>
    /// Stores the result of heu(true) at offset 4 and returns the locale.
    /// </summary>
    internal static unsafe std.locale* InitializeLocaleWithFlag(std.locale* a)
    {
        *(int*)((nint)(a) + 4) = heu(true);
        return a;
    }
    /// <summary>
    /// The document getters return addresses of embedded fields at fixed offsets, so callers read
    /// and write the document's own storage.
    /// </summary>
    internal static unsafe NativeStringBuffer* GetDocNameField(Active.Doc* a)
    {
        return (NativeStringBuffer*)((nint)(a) + 220);
    }
    internal static unsafe NativeStringBuffer* GetDocPathField(Active.Doc* a)
    {
        return (NativeStringBuffer*)((nint)(a) + 244);
    }
    internal static unsafe AnsiString* GetDocContentField(Active.Doc* a)
    {
        return (AnsiString*)((nint)(a) + 268);
    }
    internal static unsafe AnsiString* GetDocDescriptionField(Active.Doc* a)
    {
        return (AnsiString*)((nint)(a) + 292);
    }
    /// <summary>
    /// The three signals sit 24 bytes apart, at offsets 332, 356 and 380.
    /// </summary>
    internal static unsafe Signal0* GetDocChangedSignal(Active.Doc* a)
    {
        return (Signal0*)((nint)(a) + 332);
    }
    internal static unsafe Signal0* GetDocSavedSignal(Active.Doc* a)
    {
        return (Signal0*)((nint)(a) + 356);
    }
    internal static unsafe Signal0* GetDocClosedSignal(Active.Doc* a)
    {
        return (Signal0*)((nint)(a) + 380);
    }
    internal static unsafe void ReleaseExceptionObject(std.exception* A_0)
    {
    }
    /// <summary>
    /// Casts to the base Out type and flushes through hfa.
    /// </summary>
    internal static unsafe void FlushEscapedOut(Formatter.EscapedOut* a)
    {
        hfa((Formatter.Out*)(a));
    }
    /// <summary>
    /// Copies through hhv on the base Out views of both objects and returns the left operand.
    /// </summary>
    internal static unsafe Formatter.EscapedOut* AssignEscapedOut(Formatter.EscapedOut* a, Formatter.EscapedOut* A_0)
    {
        hhv((Formatter.Out*)(a), (Formatter.Out*)(A_0));
        return a;
    }
    internal static unsafe void InitializeCttCache()
    {
        ctt = hbp();
    }
    internal static unsafe void InitializeCqyCache()
    {
        cqy = hbp();
    }
    internal static unsafe void InitializeCscCache()
    {
        csc = hbq();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsModeEnabled(ModeManager* a)
    {
        return *(byte*)((nint)(a) + 0) != 0;
    }
    /// <summary>
    /// Both fwr and hdq act on the nested buffer at offset 104, in that order.
    /// </summary>
    internal static unsafe void ResetStreamBuffer(StreamBuffer* a)
    {
        StreamBuffer* b = (StreamBuffer*)((nint)(a) + 104);
        fwr(b);
        hdq((StreamBase*)(b));
    }
    /// <summary>
    /// A value of 0 leaves the stored deadline untouched. Otherwise the stored value is the
    /// argument minus the current time; for example, 1000 at a current time of 400 stores 600.
    /// </summary>
    internal static unsafe void SetTimeoutSeconds(MasterManager* a, int value)
    {
        if (value != 0)
        {
            *(long*)((nint)(a) + 4520) = value - _time64(null);
        }
    }
    /// <summary>
    /// The old value is read before the overwrite, so the primary slot at offset 4 receives the
    /// previous count and the secondary slot at offset 28 receives the new one.
    /// </summary>
    internal static unsafe void SetActiveCounterValue(ActiveCounter* a, int value_)
    {
        int orig = *(int*)((nint)(a) + 52);
        *(int*)((nint)(a) + 52) = value_;
        fxm((CounterSlot*)((nint)(a) + 4), orig);
        fxm((CounterSlot*)((nint)(a) + 28), *(int*)((nint)(a) + 52));
    }
    internal static unsafe CounterSlot* GetSecondaryCounterSlot(ActiveCounter* a)
    {
        return (CounterSlot*)((nint)(a) + 28);
    }
    internal static unsafe CounterSlot* GetPrimaryCounterSlot(ActiveCounter* a)
    {
        return (CounterSlot*)((nint)(a) + 4);
    }
    internal static unsafe void ResetActiveCounter(ActiveCounter* a)
    {
    }
    /// <summary>
    /// The limit at offset 56 sits directly after the current count at offset 52.
    /// </summary>
    internal static unsafe int GetCounterLimit(ActiveCounter* a)
    {
        return *(int*)((nint)(a) + 56);
    }
    internal static unsafe int GetCounterCurrent(ActiveCounter* a)
    {
        return *(int*)((nint)(a) + 52);
    }
    internal static unsafe aeb* GetResetSecondarySlot(ActiveResetCounter* a)
    {
        return (aeb*)((nint)(a) + 28);
    }
    internal static unsafe aeb* GetResetPrimarySlot(ActiveResetCounter* a)
    {
        return (aeb*)((nint)(a) + 4);
    }
    internal static unsafe void ResetResetCounter(ActiveResetCounter* a)
    {
    }
    internal static unsafe sbyte GetStateByte13(StreamState* a)
    {
        return *(sbyte*)((nint)(a) + 13);
    }
    internal static unsafe sbyte GetStateByte12(StreamState* a)
    {
        return *(sbyte*)((nint)(a) + 12);
    }
    internal static unsafe NativeStringBuffer* AssignWideStringCopy(NativeStringBuffer* a, char* _Ptr)
    {
        char* end = _Ptr;
        
        while (*end != '\0')
        {
            end++;
        }
        uint count = (uint)(end - _Ptr);
        return fnz(a, _Ptr, count);
    }
    /// <summary>
    /// Counts characters the same way as AssignWideStringCopy but passes them to dlb instead of
    /// fnz.
    /// </summary>
    internal static unsafe NativeStringBuffer* AssignWideWithLength(NativeStringBuffer* a, char* _Ptr)
    {
        char* end = _Ptr;
        
        while (*end != '\0')
        {
            end++;
        }
        uint count = (uint)(end - _Ptr);
        return dlb(a, _Ptr, count);
    }
    /// <summary>
    /// Returns the character at heb while heb is below hdy. When flag bit 4 at offset 60 is clear
    /// and hdz is set, it raises the stored high mark at offset 56 to at least hdz and resets the
    /// pointers through hdw, then reads at heb. Every other case returns 65535.
    /// </summary>
    internal static unsafe ushort GetNextCharacter(TextBuffer* a)
    {
        char** seekHigh = (char**)((nint)(a) + 56);
        
        if (null == heb((TextBufferBase*)(a)))
        {
            return 65535;
        }
        else if (heb((TextBufferBase*)(a)) < hdy((TextBufferBase*)(a)))
        {
            return *(ushort*)heb((TextBufferBase*)(a));
        }
        else if (((*(int*)((nint)(a) + 60) & 4) == 0) && (hdz((TextBufferBase*)(a)) != null))
        {
            if (hdz((TextBufferBase*)(a)) > heb((TextBufferBase*)(a)) || (*seekHigh > heb((TextBufferBase*)(a))))
            {
                if (*seekHigh < hdz((TextBufferBase*)(a)))
                {
                    *seekHigh = hdz((TextBufferBase*)(a));
                }
                hdw((TextBufferBase*)(a), hec((TextBufferBase*)(a)), heb((TextBufferBase*)(a)), *seekHigh);
                return *(ushort*)heb((TextBufferBase*)(a));
            }
        }
        return 65535;
    }
    /// <summary>
    /// This only runs when heb is set and lies past hec. With flag bit 2 set, a real character that
    /// differs from the one before heb is refused with 65535. Otherwise heb moves back one place
    /// and the character is written there, unless it is 65535; in that case 0 is returned.
    /// </summary>
    internal static unsafe ushort PutCharacter(TextBuffer* a, ushort _Meta)
    {
        if ((null != heb((TextBufferBase*)(a))) && (heb((TextBufferBase*)(a)) > hec((TextBufferBase*)(a))))
        {
            if (65535 != _Meta)
            {
                char* previous = (char*)((nint)(heb((TextBufferBase*)(a))) - 2);
                if ((_Meta != *(ushort*)previous) && ((*(int*)((nint)(a) + 60) & 2) != 0))
                {
                    return 65535;
                }
            }
            hdx((TextBufferBase*)(a), -1);
            if (65535 != _Meta)
            {
                *(ushort*)heb((TextBufferBase*)(a)) = _Meta;
            }
            return _Meta != 65535 ? _Meta : (ushort)0;
        }
        return 65535;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsSentryOk(std.fv.sentry* a)
    {
        return *(byte*)((nint)(a) + 4) != 0;
    }
    /// <summary>
    /// Frees the three pointers at offsets 8, 16 and 20; free ignores null pointers.
    /// </summary>
    internal static unsafe void FreeStreamBuffers(StreamState* a)
    {
        free(*(void**)((nint)(a) + 8));
        free(*(void**)((nint)(a) + 16));
        free(*(void**)((nint)(a) + 20));
    }
    /// <summary>
    /// Compares the common prefix first and uses the length only as a tiebreak. For example, "ab"
    /// (2) against "abc" (3) has an equal prefix, so the result is -1.
    /// </summary>
    internal static unsafe int CompareWideRange(char* _Left, uint _Left_size, char* _Right, uint _Right_size)
    {
        uint minLength = _Left_size >= _Right_size ? _Right_size : _Left_size;
        int result = CompareCharRanges(_Left, _Right, minLength);
        
        if (0 != result)
        {
            return result;
        }
        if (_Left_size < _Right_size)
        {
            return -1;
        }
        return (_Left_size > _Right_size) ? 1 : 0;
    }
    /// <summary>
    /// Narrow version of CompareWideRange: bytes are compared as unsigned values, then the lengths
    /// break a tie.
    /// </summary>
    internal static unsafe int CompareNarrowRange(sbyte* _Left, uint _Left_size, sbyte* _Right, uint _Right_size)
    {
        uint minLength = _Left_size >= _Right_size ? _Right_size : _Left_size;
        
        for (uint index = 0u; index < minLength; index++)
        {
            byte left = *(byte*)((nint)(_Left) + (nint)index);
            byte right = *(byte*)((nint)(_Right) + (nint)index);
            if (left < right)
            {
                return -1;
            }
            if (left > right)
            {
                return 1;
            }
        }
        if (_Left_size < _Right_size)
        {
            return -1;
        }
        return (_Left_size > _Right_size) ? 1 : 0;
    }
    /// <summary>
    /// When flag bit 1 is set, the storage from hec up to hdv is released, or up to hdy when hdz is
    /// null. The count is a byte distance halved; for example, 20 bytes gives 10 characters. All
    /// pointers are then cleared, the field at offset 56 is zeroed and bit 1 is removed.
    /// </summary>
    internal static unsafe void ResetTextBuffer(TextBuffer* a)
    {
        if (0 != (*(int*)((nint)(a) + 60) & 1))
        {
            char* end;
            
            if (hdz((TextBufferBase*)(a)) != null)
            {
                end = hdv((TextBufferBase*)(a));
            }
            else
            {
                end = hdy((TextBufferBase*)(a));
            }
            uint count = (uint)((int)((nint)(end) - (nint)(hec((TextBufferBase*)(a)))) >> 1);
            dhy((void*)(hec((TextBufferBase*)(a))), count, 2u);
        }
        hdw((TextBufferBase*)(a), null, null, null);
        hdt((TextBufferBase*)(a), null, null);
        *(int*)((nint)(a) + 56) = 0;
        *(int*)((nint)(a) + 60) = *(int*)((nint)(a) + 60) & -2;
    }
    /// <summary>
    /// Inverts two input bits and moves the rest into new positions. For example, _Mode 0 gives 6,
    /// _Mode 1 gives 2, _Mode 3 gives 0, and _Mode 6 gives 20.
    /// </summary>
    internal static unsafe int ComputeOpenMode(TextBuffer* a, int _Mode)
    {
        int bits = (0 != (_Mode & 1)) ? 0 : 4;
        
        if (0 == (_Mode & 2))
        {
            bits = bits | 2;
        }
        if (0 != (_Mode & 8))
        {
            bits = bits | 8;
        }
        if (0 != (_Mode & 4))
        {
            bits = bits | 16;
        }
        return bits;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsEqualWide(NativeStringBuffer* _Left, NativeStringBuffer* _Right)
    {
        return 0 == fwm(_Left, _Right);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNotEqualWide(NativeStringBuffer* _Left, NativeStringBuffer* _Right)
    {
        return !(0 == fwm(_Left, _Right));
    }
    /// <summary>
    /// Passes 0 and uint.MaxValue as the source position and count to fzc, along with the offset
    /// and the source string.
    /// </summary>
    internal static unsafe NativeStringBuffer* AssignWideSubstring(NativeStringBuffer* a, uint _Off, NativeStringBuffer* _Right)
    {
        return fzc(a, _Off, _Right, 0u, 4294967295u);
    }
    /// <summary>
    /// The size includes the terminating null, so "abc" allocates and copies 4 bytes. If calloc
    /// returns null, haa is called before the copy loop. The caller owns the returned block.
    /// </summary>
    internal static unsafe sbyte* DuplicateCString(sbyte* _Ptr, sbyte* __unnamed001, ConversionVector* __unnamed002)
    {
        sbyte* end = _Ptr;
        
        while (0 != *end)
        {
            end++;
        }
        uint size = (uint)((int)((nint)(end) - (nint)(_Ptr)) + 1);
        sbyte* copy = (sbyte*)(calloc(size, 1u));
        if (null == copy)
        {
            haa();
        }
        for (uint index = 0u; index < size; index++)
        {
            copy[index] = _Ptr[index];
        }
        return copy;
    }
    internal static unsafe sbyte IdentityByteWithTags(sbyte _Byte, sbyte* __unnamed001, ConversionVector* __unnamed002)
    {
        return _Byte;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryGetNarrowValue(int* arg, AnsiString* result)
    {
        return fzr(arg, result);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TryAdvanceBuffer(BufferCursor* a, int n)
    {
        return fzz(a, n);
    }
    internal static unsafe sbyte* GetBufferEnd(BufferCursor* a)
    {
        return *(sbyte**)((nint)(a) + 28);
    }
    internal static unsafe sbyte* GetBufferBegin(BufferCursor* a)
    {
        return *(sbyte**)((nint)(a) + 24);
    }
    /// <summary>
    /// Both pointers aim inside the cursor's own storage, from offset 1 to offset 22, so a byte
    /// copy of the cursor would still point into the original object.
    /// </summary>
    internal static unsafe BufferCursor* InitializeBufferCursor(BufferCursor* a)
    {
        *(sbyte**)((nint)(a) + 24) = (sbyte*)((nint)(a) + 1);
        *(sbyte**)((nint)(a) + 28) = (sbyte*)((nint)(a) + 22);
        return a;
    }
    internal static unsafe RangeCursor* SetRangeBounds(RangeCursor* a, sbyte* begin, sbyte* end)
    {
        *(sbyte**)((nint)(a) + 0) = begin;
        *(sbyte**)((nint)(a) + 4) = end;
        return a;
    }
    /// <summary>
    /// Reports success for every range after dlf copies the bytes between the stored begin and end.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CopyRangeToString(RangeCursor* a, AnsiString* str)
    {
        dlf(str, *(sbyte**)((nint)(a) + 0), *(sbyte**)((nint)(a) + 4));
        return true;
    }
    /// <summary>
    /// Stores the count and finish pointer, then sets both the byte at offset 8 and the int at
    /// offset 12 to 48.
    /// </summary>
    internal static unsafe NumberCursor* InitializeNumberCursor(NumberCursor* a, uint n_param, sbyte* finish)
    {
        *(uint*)((nint)(a) + 0) = n_param;
        *(sbyte**)((nint)(a) + 4) = finish;
        *(sbyte*)((nint)(a) + 8) = 48;
        *(int*)((nint)(a) + 12) = 48;
        return a;
    }
    /// <summary>
    /// Calls gad until it returns false, then returns the pointer at offset 4, which starts as the
    /// finish passed to InitializeNumberCursor.
    /// </summary>
    internal static unsafe sbyte* AdvanceCursorToEnd(NumberCursor* a)
    {
        while (gad(a)) {}
        return *(sbyte**)((nint)(a) + 4);
    }
    /// <summary>
    /// For int.MinValue, unchecked negation leaves the value unchanged, and the cast to uint then
    /// gives 2147483648, which is the correct magnitude.
    /// </summary>
    internal static uint AbsoluteValue(int value)
    {
        return (uint)(value < 0 ? -value : value);
    }
    internal static unsafe void RegisterExitHandlerFourth()
    {
        _atexit_m(&gbv);
    }
    /// <summary>
    /// Repeats the dgm-then-bzs sequence of InitializeRuntimeFlag.
    /// </summary>
    internal static unsafe void InitializeRuntimeFlagFourth()
    {
        dgm();
        bzs = true;
    }
    /// <summary>
    /// Like the earlier cache initializers, cxi and cxa take hbp results, and cxd takes an hbq
    /// result.
    /// </summary>
    internal static unsafe void InitializeCxiCache()
    {
        cxi = hbp();
    }
    internal static unsafe void InitializeCxaCache()
    {
        cxa = hbp();
    }
    internal static unsafe void InitializeCxdCache()
    {
        cxd = hbq();
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool TrySetVariableValue(Variable* a, AnsiString* newValue)
    {
        return false;
    }
    /// <summary>
    /// Reinterprets the manager itself as the record vector; GetEcgRecordCount reads the same begin
    /// and end fields from offsets 0 and 4.
    /// </summary>
    internal static unsafe EcgInfoVector* GetEcgRecordView(UnifiedEcgManager* a)
    {
        return (EcgInfoVector*)(a);
    }
    /// <summary>
    /// Divides the byte distance between end and begin by 112, the size of one record. For example,
    /// a distance of 336 gives 3 records.
    /// </summary>
    internal static unsafe int GetEcgRecordCount()
    {
        UnifiedEcgManager* a = hfc();
        return (*(int*)((nint)(a) + 4) - *(int*)((nint)(a) + 0)) / 112;
    }
}
