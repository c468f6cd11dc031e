/*
 * Static helpers of the Module1 partial class that connect pointer-based native-style structures
 * to managed client APIs. Wide strings are read with a layout where a capacity field of 8 or more
 * means the first word points at heap storage, and otherwise the characters sit inline; these
 * strings feed Marshal conversions and backward character-set searches. A growable array of
 * ScenarioInfo elements, 152 bytes each and tracked by first, last and allocated pointers, is
 * built, appended to, cleared and released through ntd, nte, nur, hgg and hie. Other methods
 * forward to Client for connection, recording and debriefing state, and to SimboxManager for
 * scenarios and licensing. Loaded scenario bytes are copied into a buffer allocated by pea.
 */
using System;
using System.Runtime.InteropServices;
using AVS2;
using std;
using ClientCpp = Simbox.ClientCpp;
using SimboxManager = Simbox.Client.SimboxManager;

internal partial class Module1 {
    internal unsafe static std.eh* nik(std.eh* _Arg) {
        return _Arg;
    }

    internal unsafe static std.eg* nil(std.eg* _Arg) {
        return _Arg;
    }

    internal unsafe static std.eh* gjc(std.eh* a, sbyte _Ch) {
        return hcc(a, 1, _Ch);
    }

    internal unsafe static sbyte* nip(d.aho* _Array) {
        // Returns the address 21 bytes past the start of the array object and reinterprets it as a
        // signed-byte pointer.
        return (sbyte *)((byte*)_Array + 21);
    }

    /// <summary>
    /// Writes the decimal digits of _UVal backwards, ending just before _RNext, and returns a
    /// pointer to the first digit. For 305 it stores '5', then '0', then '3', and returns the
    /// address of '3'. Because the loop is do-while, zero still produces a single '0'. The caller
    /// must reserve up to 10 bytes before _RNext, since that is the most digits a uint can have.
    /// </summary>
    internal unsafe static sbyte* niq(sbyte* _RNext, uint _UVal) {
        var _UValCopy = _UVal;
        do {
            _RNext -= 1;
            var _TmpVal = _UValCopy / 10;
            *_RNext = checked((sbyte) (_UValCopy - _TmpVal * 10 + 48));
            _UValCopy = _TmpVal;
        } while (_UValCopy != 0);

        return _RNext;
    }

    internal unsafe static sbyte* nis(sbyte* _Src) {
        return _Src;
    }

    internal unsafe static void nkg() {
        // Registers nkh with _atexit_m so that it runs when the runtime shuts down.
        _atexit_m(&nkh);
    }

    internal unsafe static void nki() {
        // ian runs before ecz is set, so ecz becomes true only after ian has returned without
        // throwing.
        ian();
        ecz = true;
    }

    internal unsafe static void nkj() {
        foz = ieo();
    }

    internal unsafe static void nkk() {
        fos = ieo();
    }

    internal unsafe static void nkl() {
        fou = ien();
    }

    /// Return type: NetParamLib.Parameter*
    internal unsafe static NetParamLib.Parameter* nks(NetComponentManager* a, sbyte* aHostName, sbyte* aParameterListName, sbyte* aParameterName, NetParamLib.ParameterType aParameterType, NetParamLib.SendBehavior aSendBehavior) {
        return null;
    }

    internal unsafe static int nku(NetComponentManager* a, sbyte* aHostName, sbyte* aParameterName, NetParamLib.ParameterType aParameterType, std.eh* aParameterValue) {
        return 0;
    }

    internal unsafe static int nkv(NetComponentManager* a, sbyte* aHostName, sbyte* aParameterName, NetParamLib.ParameterType aParameterType, std.eh* aParameterValue) {
        return 0;
    }

    internal unsafe static void nkw(NetComponentManager* a, sbyte* aHostName, sbyte* aParameterName, NetParamLib.ParameterType aParameterType) {
    }

    internal unsafe static void nkx(NetComponentManager* a, sbyte* aJobName) {
    }

    internal unsafe static void nky(NetComponentManager* a) {
    }

    internal unsafe static int nkz(NetComponentManager* a) {
        return 0;
    }

    internal unsafe static int nla(NetComponentManager* a) {
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool nlb(NetComponentManager* a, std.eh* id, std.eh* location) {
        return true;
    }

    /// Return type: int
    internal unsafe static int nlc(NetComponentManager* a, std.eh* id, std.eh* location) {
        return 0;
    }

    internal unsafe static double nld(NetComponentManager* a, std.eh* id, std.eh* location) {
        return 0;
    }

    internal unsafe static double nlf(NetComponentManager* a, std.eh* id) {
        return -1;
    }

    internal unsafe static void nlk(NetComponentManager* a, int numId, int val1, int val2, int val3, int seconds, int trendshape) {
    }

    internal unsafe static void nll(NetComponentManager* a, EcgAction* ecgData) {
        ikk(ecgData);
    }

    internal unsafe static void nlm(NetComponentManager* a, EcgAction* _curEcgData, EcgAction* _waitEcgData) {
    }

    internal unsafe static void nln(NetComponentManager* a, EcgAction* _waitEcgData) {
        ikk(_waitEcgData);
    }

    /// Return type: int
    internal unsafe static int nlq(NetComponentManager* a) {
        return 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool nlr(NetComponentManager* a) {
        return false;
    }

    internal unsafe static double nls(NetComponentManager* a, sbyte* aParameterName) {
        return 0;
    }

    internal unsafe static int nlt(NetComponentManager* a, sbyte* aParameterName, double val) {
        return 0;
    }

    /// <summary>
    /// Same pattern as nkg, but registers nnf.
    /// </summary>
    internal unsafe static void nne() {
        _atexit_m(&nnf);
    }

    internal unsafe static void nng() {
        ian();
        ecz = true;
    }

    internal unsafe static void nni() {
        fqy = ieo();
    }

    internal unsafe static void nnj() {
        fpp = ieo();
    }

    internal unsafe static void nnk() {
        fqa = ien();
    }

    internal unsafe static void nnx(StatusManager* a)
    {
        // Ticks are 100-nanosecond intervals measured in UTC, so the stored check time does not
        // depend on the local time zone.
        long num = DateTime.Now.ToUniversalTime().Ticks;
        NetCommonLib.AliveDataStorage.get().mLastPhysicalCheck = num.ToString();
        // mUpdated is set only after the new timestamp string is in place, so a reader that sees
        // the flag also sees the new value.
        NetCommonLib.AliveDataStorage.get().mUpdated = true;
    }

    /// <summary>
    /// Saves the old status before overwriting it. mPhysical is then notified with the previous
    /// status and mVisitor with the new one, and mStatus is already updated when both npd calls
    /// run.
    /// </summary>
    internal unsafe static void noa(Active.fq* a, Status value_)
    {
        Status previous = a->mStatus;
        a->mStatus = value_;
        npd(&a->mPhysical, previous);
        npd(&a->mVisitor, a->mStatus);
    }

    internal unsafe static fr* nob(Active.fq* a)
    {
        return &a->mVisitor;
    }

    internal unsafe static fr* noc(Active.fq* a)
    {
        return &a->mPhysical;
    }

    internal unsafe static void nod(Active.fq* a)
    {
    }

    internal unsafe static Status nof(Active.fq* a)
    {
        return a->mReadStatus;
    }

    internal unsafe static Status nog(Active.fq* a)
    {
        return a->mStatus;
    }

    /// <summary>
    /// Zeroes both words before npz is called on the same object, so npz always sees a zeroed
    /// object. The first word is then replaced by npz's result. npk, npr and npv follow the same
    /// sequence.
    /// </summary>
    internal unsafe static ft* nor(ft* a)
    {
        ((int*)a)[0] = 0;
        ((int*)a)[1] = 0;
        ((int*)a)[0] = npz((std.ql*)a);
        return a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool npg(std.kv* a, std.kv* _Right)
    {
        // Inequality is decided only by the first 32-bit word of each object; any later words are
        // ignored.
        return *(int*)a != *(int*)_Right;
    }

    internal unsafe static std.kv* nph(std.kv* a)
    {
        npn((std.qk*)a);
        return a;
    }

    internal unsafe static std.iu* npi(std.pb* a, std.iu* b)
    {
        *(int*)b = *(int*)a;
        return b;
    }

    internal unsafe static std.cdl* npk(std.cdl* a)
    {
        ((int*)a)[0] = 0;
        ((int*)a)[1] = 0;
        ((int*)a)[0] = npz((std.ql*)a);
        return a;
    }

    /// Return type: void
    internal unsafe static void npp(std.ql* a)
    {
        // Releases the single 24-byte block that a's first word points to.
        hie(*(void**)a, 1, 24);
    }

    internal unsafe static std.pb* npr(std.pb* a, std.lj* _Parg)
    {
        ((int*)a)[0] = 0;
        ((int*)a)[1] = 0;
        ((int*)a)[0] = npz((std.ql*)a);
        return a;
    }

    /// Return type: void
    internal unsafe static void npu(std.ql* a, std.mx* _Pnode)
    {
        hie(_Pnode, 1, 24);
    }

    internal unsafe static std.ql* npv(std.ql* a, std.lj* _Parg)
    {
        ((int*)a)[0] = 0;
        ((int*)a)[1] = 0;
        ((int*)a)[0] = npz(a);
        return a;
    }

    /// Return type: void
    internal unsafe static void npx(std.ql* a)
    {
        *(int*)a = npz((std.ql*)a);
    }

    /// <summary>
    /// Frees a whole tree: each node's right subtree is freed by recursion, and its left chain is
    /// walked by the loop. Recursion depth therefore grows only with the depth of right subtrees.
    /// _Left is read into the copy before the node is passed to hie, because the node's fields
    /// cannot be read after it is freed. A root whose _Isnil is set is treated as empty.
    /// </summary>
    internal unsafe static void nqc(std.pb* a, std.mx* _Rootnode)
    {
        var _RootnodeCopy = _Rootnode;
        if (_Rootnode->_Isnil == 0)
        {
            do
            {
                nqc(a, _RootnodeCopy->_Right);
                _RootnodeCopy = _RootnodeCopy->_Left;
                hie(_Rootnode, 1, 24);
                _Rootnode = _RootnodeCopy;
            } while (_RootnodeCopy->_Isnil == 0);
        }
    }

    internal unsafe static std.qm* nqh(std.qm* a, std._One_then_variadic_args_t oneThenVariadic, std.lj* _Val1, std._Zero_then_variadic_args_t* zeroThenVariadic)
    {
        std._Zero_then_variadic_args_t zero_then_variadic_args_t = *zeroThenVariadic;
        ((int*)a)[0] = 0;
        ((int*)a)[1] = 0;
        return a;
    }

    /// Return type: void
    internal unsafe static void nqi(std.rb* a, std.iv* _Ptr)
    {
    }

    internal unsafe static std.qn* nrd(std.qn* a, std._Zero_then_variadic_args_t zeroThenVariadic)
    {
        *(int*)a = 0;
        ((int*)a)[1] = 0;
        return a;
    }

    /// Return type: void
    internal unsafe static void nre(std.rd* _Al, std.iv* _Ptr)
    {
    }

    internal unsafe static std.mw* nrf(std.mw* a)
    {
        ((int*)a)[0] = 0;
        ((int*)a)[1] = 0;
        return a;
    }

    /// Return type: rb*
    internal unsafe static std.rb* nrg(std.rb* a)
    {
        return a;
    }

    /// Return type: rd*
    internal unsafe static std.rd* nrh(std.rd* a)
    {
        return a;
    }

    /// Return type: void
    internal unsafe static void nri(std.rd* a, std.iv* _Ptr)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool nrk(sbyte* url, sbyte* filepath, int timeoutMs, sbyte* user, sbyte* pass)
    {
        // Passes the arguments straight through and returns the downloader's result unchanged.
        return ManagedHTTP.HTTPDownloader.DownloadFile(url, filepath, timeoutMs, user, pass);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool nrl()
    {
        // Returns true only when a status is available and one of its warnings is
        // DebriefingSystemLost. A null status counts as "not lost".
        SimViewStatus status = Client.GetStatus(false, true, default(FilterType));
        if (status == null)
        {
            return false;
        }

        foreach (Warning warning in status.Warnings)
        {
            if (warning.Id == NotificationType.DebriefingSystemLost)
            {
                return true;
            }
        }

        return false;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool nrm()
    {
        // Returns the inverse of nrl for a present status. A null status also returns false here,
        // and that case is logged.
        SimViewStatus status = Client.GetStatus(false, true, default(FilterType));
        if (status == null)
        {
            Client.Log("GetStatus returned nullptr");
            return false;
        }

        foreach (Warning warning in status.Warnings)
        {
            if (warning.Id == NotificationType.DebriefingSystemLost)
            {
                Client.Log("GetStatus has warning about lost system");
                return false;
            }
        }
        return true;
    }

    internal unsafe static void nro(string s, std.eg* os)
    {
        // Copies s into unmanaged UTF-16 memory. The length is then counted in characters up to
        // the terminator, so "abc" gives 3 and an empty string gives 0.
        char* ptr = (char*)Marshal.StringToHGlobalUni(s).ToPointer();
        uint num;
        if (*(ushort*)ptr == 0)
        {
            num = 0u;
        }
        else
        {
            var _ptr2 = ptr;
            do
            {
                _ptr2 += 1;
            }
            while (*(short*)_ptr2 != 0);
            num = (uint)(_ptr2 - ptr);
        }
        fpb(os, ptr, num);

        // The unmanaged copy is freed only after fpb has returned, because fpb reads from it.
        IntPtr ptr2 = new IntPtr(ptr);
        Marshal.FreeHGlobal(ptr2);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool nrs()
    {
        return Client.HasLastCommand == true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool nrt()
    {
        return Client.ResendLastCommand();
    }

    internal static void nru()
    {
        Client.ResetDebriefingSystem(Client.HostName);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool nsa()
    {
        // True only when the client is both connected and recording; either flag being false gives
        // false.
        if (!Client.IsConnected || !Client.IsRecording)
        {
            return false;
        }
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool nsb()
    {
        return Client.IsConnected ? true : false;
    }

    internal unsafe static string nsu(std.eg* str)
    {
        char* ptr;
        // Capacities below 8 keep the characters inline in the object itself; larger ones keep a
        // heap pointer in the first word. For example, a capacity of 7 reads from str directly.
        if (8u <= (uint)str->mRes)
        {
            ptr = *(char**)str;
        }
        else
        {
            ptr = (char*)str;
        }
        // PtrToStringUni reads up to the first null character, so the stored mSize is not used.
        return Marshal.PtrToStringUni(new IntPtr(ptr));
    }

    /// <summary>
    /// Same conversion as nsu.
    /// </summary>
    internal unsafe static string nsv(std.eg* str)
    {
        char* ptr;
        if (8u <= (uint)str->mRes)
        {
            ptr = *(char**)str;
        }
        else
        {
            ptr = (char*)str;
        }
        return Marshal.PtrToStringUni(new IntPtr(ptr));
    }

    /// <summary>
    /// Checks up to _N characters and returns the first one equal to _C, or null if none match.
    /// When _N is 0 it returns null at once.
    /// </summary>
    internal unsafe static char* wmemchr(char* _S, [MarshalAs(UnmanagedType.U2)] char _C, uint _N)
    {
        if (0u < _N)
        {
            do
            {
                if (*(ushort*)_S == _C)
                {
                    return _S;
                }
                _S += 1;
                _N = checked(_N - 1u);
            } while (0u < _N);
        }
        return null;
    }

    /// <summary>
    /// Same search as wmemchr, but the target character is read through _Ch once, before the loop
    /// starts.
    /// </summary>
    internal unsafe static char* ntb(char* _First, uint _Count, char* _Ch)
    {
        char* result = null;
        if (_Count != 0u)
        {
            uint i = _Count;
            var ptr = _First;
            ushort num = *(ushort*)_Ch;
            do
            {
                if (*(ushort*)ptr == num)
                {
                    result = ptr;
                    break;
                }
                ptr += 1;
                i = checked(i - 1u);
            }
            while (0u < i);
        }
        return result;
    }

    internal static void ntf([MarshalAs(UnmanagedType.U1)] bool isRunningOnServer)
    {
        SimboxManager.IsRunningOnServer = isRunningOnServer;
    }

    internal unsafe static ClientCpp.Result ntj(std.eg* folderCpp, sbyte** bufferCpp, int* size)
    {
        byte[] array = null;
        // nsw converts the folder string for the managed call.
        string pathToScenario = nsw(folderCpp);
        array = null;
        var result = SimboxManager.LoadScenario(pathToScenario, ref array);
        // A zero-valued result means success. Only then are *size and *bufferCpp written, so on
        // failure the caller's values stay unchanged.
        if (result == default(Simbox.Client.Result))
        {
            int num = array.Length;
            *(int*)size = num;
            // The buffer comes from pea. The caller owns it and must release it when finished.
            void* ptr = pea(checked((uint)num));
            *bufferCpp = (sbyte*)ptr;
            // Copies exactly *size bytes, which equals the array length just stored.
            Marshal.Copy(array, 0, new IntPtr(ptr), *size);
        }

        return (ClientCpp.Result)result;
    }

    internal unsafe static ClientCpp.Result ntl(std.eg* folderCpp)
    {
        return SimboxManager.RemoveScenario(nsw(folderCpp));
    }

    internal unsafe static ClientCpp.Result ntm(std.eg* fileCpp)
    {
        return SimboxManager.ImportScenarios(nsw(fileCpp), "");
    }

    internal unsafe static ClientCpp.Result nto(std.eg* fileCpp)
    {
        // Unlike the other scenario wrappers, this one converts the path with nsu rather than nsw.
        return SimboxManager.CheckLicense(nsu(fileCpp));
    }

    internal unsafe static void ntp(std.eh* productNameCpp, double productVersion)
    {
        // The product name is converted by nst with a second argument of 0.
        SimboxManager.InitDeviceId(nst(productNameCpp, 0u), productVersion);
    }

    internal unsafe static void ntu(byte* bufferCpp)
    {
        // Releases the block through Marshal.FreeHGlobal, which expects memory from the HGlobal
        // allocator.
        IntPtr ptr = new IntPtr(bufferCpp);
        Marshal.FreeHGlobal(ptr);
    }

    internal static void nub()
    {
        SimboxManager.SyncAbort();
    }

    /// Return type: void
    internal unsafe static void nuc(std.cer* a)
    {
        // Destroys every element in [mFirst, mLast) with nte, then sets mLast back to mFirst. The
        // storage and its capacity are kept for reuse.
        ClientCpp.ScenarioInfo* ptr = a->mLast;
        ClientCpp.ScenarioInfo* num = a->mFirst;
        if (num != ptr)
        {
            do
            {
                nte(num);
                num += 1;
            } while (num != ptr);
        }
        a->mLast = a->mFirst;
    }

    /// <summary>
    /// Appends a copy of *_Val. If _Val points inside this array, nur may move the storage, so the
    /// element's index is taken first and its address is rebuilt afterwards. For example, a byte
    /// offset of 304 gives index 304 / 152 = 2.
    /// </summary>
    internal unsafe static void nud(cer* a, ClientCpp.ScenarioInfo* _Val)
    {
        var mLast = a->mLast;
        bool num = _Val < mLast && a->mFirst <= _Val;
        if (num)
        {
            ClientCpp.ScenarioInfo* mFirst = a->mFirst;
            var value = checked((nint)_Val - (nint)mFirst) / 152;

            // Grows the storage only when no free slot is left after mLast.
            if (mLast == a->mAllocated)
            {
                nur(a, 1);
            }
            
            var result = a->mLast;
            var num2 = a->mFirst + value;
            var mFirst2 = result;

            try
            {
                if (result != null)
                {
                    ntd(result, num2);
                }
            }
            catch
            {
                // If the copy throws, the partly built slot is released and the exception is
                // passed on; mLast has not been advanced in that case.
                delete(mFirst2, result);
                throw;
            }
            // mLast moves only after ntd has succeeded, so the new slot counts as part of the
            // array only once it is fully constructed.
            a->mLast = a->mLast + 1;
        }
        else
        {
            // Same append path for a value that lies outside this array's storage, so _Val stays
            // valid even if nur moves the storage.
            if (mLast == a->mAllocated)
            {
                nur(a, 1);
            }
            var result2 = a->mLast;
            var mFirst3 = result2;

            try
            {
                if (result2 != null)
                {
                    ntd(result2, _Val);
                }
            }
            catch
            {
                delete(mFirst3, result2);
                throw;
            }
            a->mLast = a->mLast + 1;
        }
    }

    internal unsafe static void nue(cer* a)
    {
        // Releases everything through nuq.
        nuq(a);
    }

    /// Return type: cer*
    internal unsafe static cer* nuf(cer* a, cer* _Right)
    {
        *(int*)a = *(int*)_Right;
        ((int*)a)[1] = ((int*)_Right)[1];
        ((int*)a)[2] = ((int*)_Right)[2];
        *(int*)_Right = 0;
        ((int*)_Right)[1] = 0;
        ((int*)_Right)[2] = 0;
        // Moves the three words from _Right into a and zeroes _Right, so only a owns the buffer
        // and destroying _Right afterwards frees nothing.
        return a;
    }

    /// Return type: cer*
    internal unsafe static cer* nuf(cer* a)
    {
        ((int*)a)[0] = 0;
        ((int*)a)[1] = 0;
        ((int*)a)[2] = 0;
        // Leaves all three words null, which is the empty, unallocated state that nuq checks for.
        return a;
    }

    /// Return type: unsigned int
    internal unsafe static uint nuh(std.eg* a, char* _Ptr, uint _Off)
    {
        // Counts the characters of the null-terminated set _Ptr, for example 2 for "/\\", and
        // passes that count to the four-argument search.
        char* ptr;
        uint num;
        if (*(ushort*)_Ptr == 0)
        {
            num = 0u;
        }
        else
        {
            ptr = _Ptr;
            do
            {
                ptr += 1;
            }
            while (*(short*)ptr != 0);
            num = (uint)(ptr - _Ptr);
        }

        return nuh(a, _Ptr, _Off, num);
    }

    /// Return type: std.eg*
    internal unsafe static std.eg* mah(std.eg* a, [MarshalAs(UnmanagedType.U2)] char _Ch)
    {
        // Forwards with a count of 1, so exactly one _Ch is used.
        return hra(a, 1, _Ch);
    }

    /// Return type: unsigned int
    internal unsafe static uint nui(std.eh* a, sbyte* _Ptr, uint _Off)
    {
        // Narrow-string version of nuh: measures _Ptr up to its terminator, then calls the
        // four-argument nui with that length.
        sbyte* ptr;
        uint num;

        if (*_Ptr == 0)
        {
            num = 0u;
        }
        else
        {
            ptr = _Ptr;
            do
            {
                ptr += 1;
            }
            while (*ptr != 0);
            num = (uint)checked((nint)(ptr - _Ptr));
        }

        return nui(a, _Ptr, _Off, num);
    }

    /// Return type: ClientCpp.ScenarioInfo**
    internal unsafe static ClientCpp.ScenarioInfo** nuj(ces* a)
    {
        // Returns the address of the word at byte offset 8; nuk returns offset 4 and nul returns
        // offset 0.
        return (ClientCpp.ScenarioInfo**)((byte*)a + 8);
    }

    /// Return type: ClientCpp.ScenarioInfo**
    internal unsafe static ClientCpp.ScenarioInfo** nuk(ces* a)
    {
        return (ClientCpp.ScenarioInfo**)((byte*)a + 4);
    }

    /// Return type: ClientCpp.ScenarioInfo**
    internal unsafe static ClientCpp.ScenarioInfo** nul(ces* a)
    {
        return (ClientCpp.ScenarioInfo**)a;
    }

    /// Return type: std.cet*
    internal unsafe static std.cet* num(ces* a)
    {
        return (std.cet*)a;
    }

    /// Return type: void
    internal unsafe static void nun(ces* a)
    {
    }

    /// Return type: ces*
    internal unsafe static ces* nuo(ces* a)
    {
        ((int*)a)[0] = 0;
        ((int*)a)[1] = 0;
        ((int*)a)[2] = 0;
        return a;
    }

    /// Return type: void
    internal unsafe static void nup(cer* a, ClientCpp.ScenarioInfo* _First, ClientCpp.ScenarioInfo* _Last)
    {
    }

    /// Return type: void
    internal unsafe static void nuq(cer* a)
    {
        // A null mFirst means there is nothing to free, so a second call does nothing.
        ClientCpp.ScenarioInfo* num = a->mFirst;
        if (num != null)
        {
            var mLast = a->mLast;
            var num2 = num;
            if (num2 != mLast)
            {
                do
                {
                    nte(num2);
                    num2 += 1;
                } while (num2 != mLast);
            }
            num = a->mFirst;
            // Frees the full capacity, which is mAllocated minus mFirst elements of 152 bytes
            // each, not just the used part.
            hie(num, (uint)(a->mAllocated - num), 152);
            a->mFirst = null;
            a->mLast = null;
            // All three pointers are cleared so that the array returns to the empty state nuf(a)
            // produces.
            a->mAllocated = null;
        }
    }

    /// Return type: bool
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool nus(cer* a, ClientCpp.ScenarioInfo* _Ptr)
    {
        // True when _Ptr lies in [mFirst, mLast). nud uses the same test to spot values that come
        // from the array itself.
        return _Ptr < a->mLast && a->mFirst <= _Ptr;
    }

    /// Return type: void
    internal unsafe static void nut(cer* a, ClientCpp.ScenarioInfo* _First, ClientCpp.ScenarioInfo* _Last)
    {
        // Destroys each element from _First up to, but not including, _Last; nvv does the same.
        var num = _First;
        if (num != _Last)
        {
            do
            {
                nte(num);
                num += 1;
            }
            while (num != _Last);
        }
    }

    internal unsafe static void nuu(cer* a, cer* _Right, dq tag)
    {
        *(int*)a = *(int*)_Right;
        ((int*)a)[1] = ((int*)_Right)[1];
        ((int*)a)[2] = ((int*)_Right)[2];
        *(int*)_Right = 0;
        ((int*)_Right)[1] = 0;
        ((int*)_Right)[2] = 0;
    }

    /// Return type: unsigned int
    internal unsafe static uint nuh(std.eg* a, char* _Ptr, uint _Off, uint _Count)
    {
        // Returns the position of the last character, at or before _Off, that matches any of the
        // _Count characters in _Ptr. An empty set or an empty string gives uint.MaxValue. For
        // example, with "a/b/c", the set "/" and a large _Off, the search starts at index 4 ('c')
        // and returns 3.
        if (0u < _Count)
        {
            uint mSize = a->mSize;
            if (0u < mSize)
            {
                uint num;
                if (_Off < mSize)
                {
                    num = _Off;
                }
                else
                {
                    // An offset past the end is clamped to the last character, so a large _Off
                    // searches the whole string.
                    num = checked(mSize - 1u);
                }
                uint mRes = a->mRes;
                char* ptr;
                if (8u <= mRes)
                {
                    ptr = *(char**)a;
                }
                else
                {
                    ptr = (char*)a;
                }
                char* ptr2 = ptr + num;
                while (true)
                {
                    if (_Count != 0u)
                    {
                        uint num2 = _Count;
                        char* ptr3 = _Ptr;
                        ushort num4 = *(ushort*)ptr2;
                        do
                        {
                            if (*(ushort*)ptr3 == num4)
                            {
                                return (uint)(ptr2 - ptr);
                            }
                            ptr3 += 1;
                            num2 = checked(num2 - 1u);
                        }
                        while (0u < num2);
                    }
                    // Stops once index 0 has been checked; moving the pointer below the start
                    // would read outside the string.
                    if (ptr2 == ptr)
                    {
                        break;
                    }
                    ptr2 -= 1;
                }
            }
        }
        return uint.MaxValue;
    }

    /// Return type: std.cet*
    internal unsafe static cet* nuv(cev* a)
    {
        return (cet*)a;
    }

    internal unsafe static void nuw(cet* a, ClientCpp.ScenarioInfo* _Ptr, uint _Count)
    {
        // Releases _Count elements of 152 bytes at _Ptr.
        hie(_Ptr, _Count, 152);
    }

    /// Return type: ClientCpp.ScenarioInfo**
    internal unsafe static ClientCpp.ScenarioInfo** qfi(ces* a)
    {
        return (ClientCpp.ScenarioInfo**)((byte*)a + 4);
    }

    /// Return type: ClientCpp.ScenarioInfo**
    internal unsafe static ClientCpp.ScenarioInfo** qfj(ces* a)
    {
        return (ClientCpp.ScenarioInfo**)a;
    }

    /// Return type: std.cew*
    internal unsafe static cew* nux(ces* a)
    {
        return (cew*)a;
    }

    /// Return type: void
    internal unsafe static void nuy(ces* a, ces* _Right)
    {
    }

    /// Return type: unsigned int
    internal unsafe static uint nvb(cer* a, uint _Count)
    {
        // Computes the new capacity as current capacity times 1.5, or the requested _Count if that
        // is larger. A capacity of 10 with _Count 11 gives 15. A capacity of 0 with _Count 1 gives
        // 1.
        uint num = (uint)(a->mAllocated - a->mFirst);
        uint num2 = num >> 1;
        uint result;
        // When adding half again would go past the 28256363-element cap, growth is set to 0. The
        // function then returns _Count unchanged.
        if (28256363u - num2 < num)
        {
            result = 0u;
        }
        else
        {
            result = num2 + num;
        }

        if (result >= _Count)
        {
            _Count = result;
        }

        return _Count;
    }

    /// Return type: unsigned int
    internal unsafe static uint nvc(cer* a)
    {
        return 28256363u;
    }

    /// Return type: unsigned int
    internal unsafe static uint nvd(cer* a)
    {
        // Number of constructed elements; pointer subtraction already divides by the element size.
        return (uint)(a->mLast - a->mFirst);
    }

    /// Return type: unsigned int
    internal unsafe static uint nve(cer* a)
    {
        // Number of free slots left before the storage must grow.
        return (uint)(a->mAllocated - a->mLast);
    }

    /// Return type: std.cew*
    internal unsafe static cew* nvf(cev* a)
    {
        return (cew*)a;
    }

    /// Return type: unsigned int
    internal unsafe static uint nvg(cet* a, _Nil nil)
    {
        return 28256363u;
    }

    /// Return type: ClientCpp.ScenarioInfo*
    internal unsafe static ClientCpp.ScenarioInfo* nvh(cet* a, uint _Count)
    {
        // Asks hgg for room for _Count elements of 152 bytes each.
        return (ClientCpp.ScenarioInfo*)hgg(_Count, 152, true);
    }

    /// Return type: ClientCpp.ScenarioInfo**
    internal unsafe static ClientCpp.ScenarioInfo** qfh(ces* a)
    {
        return (ClientCpp.ScenarioInfo**)((byte*)a + 8);
    }

    /// Return type: std.cew*
    internal unsafe static cew* qfm(ces* a)
    {
        return (cew*)a;
    }

    /// Return type: std.cet*
    internal unsafe static cet* qfk(ces* a)
    {
        return (cet*)a;
    }

    /// Return type: unsigned int
    internal unsafe static uint nvi(cer* a)
    {
        // Total capacity in elements, counting both used and free slots.
        return (uint)(a->mAllocated - a->mFirst);
    }

    /// Return type: void
    internal unsafe static void nvj(cex* a, ClientCpp.ScenarioInfo* _Ptr, uint _Count)
    {
        hie(_Ptr, _Count, 152);
    }

    /// Return type: std.cew*
    internal unsafe static cew* qfn(cev* a)
    {
        return (cew*)a;
    }

    /// Return type: std.cet*
    internal unsafe static cet* qfl(cev* a)
    {
        return (cet*)a;
    }

    /// Return type: unsigned int
    internal unsafe static uint nvk(cex* _Al)
    {
        return 28256363u;
    }

    /// Return type: ClientCpp.ScenarioInfo*
    internal unsafe static ClientCpp.ScenarioInfo* nvl(cex* a, uint _Count)
    {
        return (ClientCpp.ScenarioInfo*)hgg(_Count, 152, true);
    }

    /// Return type: unsigned int
    internal unsafe static uint nvm(cex* a)
    {
        return 28256363u;
    }

    internal unsafe static ClientCpp.ScenarioInfo* nvn(ClientCpp.ScenarioInfo* _Val)
    {
        return _Val;
    }

    internal unsafe static ClientCpp.ScenarioInfo* nvo(ClientCpp.ScenarioInfo* _Ptr)
    {
        return _Ptr;
    }

    internal unsafe static void nvp(cet* a, ClientCpp.ScenarioInfo* _Ptr, ClientCpp.ScenarioInfo* _Right)
    {
        // Copy-constructs *_Right into the slot at _Ptr. If the copy throws, cof cleans up the
        // slot and the exception is passed on. nvq does the same.
        ClientCpp.ScenarioInfo* mFirst = _Ptr;
        try
        {
            if (_Ptr != null)
            {
                ntd(_Ptr, _Right);
            }
        }
        catch
        {
            cof(mFirst, _Ptr);
            throw;
        }
    }

    internal unsafe static void nvq(cet* a, ClientCpp.ScenarioInfo* _Ptr, ClientCpp.ScenarioInfo* _Right)
    {
        ClientCpp.ScenarioInfo* mFirst = _Ptr;
        try
        {
            if (_Ptr != null)
            {
                ntd(_Ptr, _Right);
            }
        }
        catch
        {
            cof(mFirst, _Ptr);
            throw;
        }
    }

    /// Return type: std.cet*
    internal unsafe static cet* nvr(cet* _Arg)
    {
        return _Arg;
    }

    /// Return type: ces*
    internal unsafe static ces* nvs(ces* a, cet* _Al)
    {
        ((int*)a)[0] = 0;
        ((int*)a)[1] = 0;
        ((int*)a)[2] = 0;
        return a;
    }

    /// Return type: std.cer*
    internal unsafe static cer* nvt(cer* _Arg)
    {
        return _Arg;
    }

    /// Return type: std.cev*
    internal unsafe static cev* nvu(cev* a, _Zero_then_variadic_args_t zeroThenVariadic)
    {
        ((int*)a)[0] = 0;
        ((int*)a)[1] = 0;
        ((int*)a)[2] = 0;
        return a;
    }

    /// Return type: void
    internal unsafe static void nvv(ClientCpp.ScenarioInfo* _First, ClientCpp.ScenarioInfo* _Last, cet* _Al)
    {
        var num = _First;
        if (num != _Last)
        {
            do
            {
                nte(num);
                num += 1;
            }
            while (num != _Last);
        }
    }

    /// Return type: ClientCpp.ScenarioInfo*
    internal unsafe static ClientCpp.ScenarioInfo* nvw(cer* a, ClientCpp.ScenarioInfo* _First, ClientCpp.ScenarioInfo* _Last, ClientCpp.ScenarioInfo* _Ptr)
    {
        // Forwards the range to nwh, with the array itself reinterpreted as the allocator
        // argument.
        return nwh(_First, _Last, _Ptr, (cet*)a);
    }

    /// Return type: std.cew*
    internal unsafe static cew* nvx(cew* a)
    {
        ((int*)a)[0] = 0;
        ((int*)a)[1] = 0;
        ((int*)a)[2] = 0;
        return a;
    }

    /// Return type: std.cet*
    internal unsafe static cet* nvy(cet* a)
    {
        return a;
    }

    /// Return type: std.cex*
    internal unsafe static cex* nvz(cex* a)
    {
        return a;
    }

    /// Return type: ClientCpp.ScenarioInfo*
    internal unsafe static ClientCpp.ScenarioInfo* nwa(ClientCpp.ScenarioInfo* _Arg)
    {
        return _Arg;
    }
}
