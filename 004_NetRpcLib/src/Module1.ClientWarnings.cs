internal partial class Module1 {
    /// <summary>
    /// Returns at once when _Ptr is null. Otherwise ntd builds the object at _Ptr from _Val. The
    /// flag is set only after ntd returns, so the finally block calls delete on _Ptr only when ntd
    /// threw, and the exception then carries on to the caller.
    /// </summary>
    internal static unsafe void nwb(std.cex* _Al, Simbox.ClientCpp.ScenarioInfo* _Ptr, Simbox.ClientCpp.ScenarioInfo* _Val) {
        if (_Ptr == null) {
            return;
        }
        bool constructed = false;
        try {
            ntd(_Ptr, _Val);
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    internal static unsafe Simbox.ClientCpp.ScenarioInfo* nwc(Simbox.ClientCpp.ScenarioInfo* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Same guarded construction as nwb: nothing happens on a null _Ptr, and delete runs only if
    /// ntd throws.
    /// </summary>
    internal static unsafe void nwd(std.cex* _Al, Simbox.ClientCpp.ScenarioInfo* _Ptr, Simbox.ClientCpp.ScenarioInfo* _Val) {
        if (_Ptr == null) {
            return;
        }
        bool constructed = false;
        try {
            ntd(_Ptr, _Val);
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    internal static unsafe std.cet* nwe(std.cet* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Writes zero into the three 4-byte words at offsets 0, 4 and 8 and returns the same pointer.
    /// The result comes only from these three stores, not from _Val1 or the tag argument.
    /// </summary>
    internal static unsafe std.cev* nwf(std.cev* a, std._One_then_variadic_args_t _One_then_variadic_args, std.cet* _Val1) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        *(int*)((nint)a + 8) = 0;
        return a;
    }
    /// <summary>
    /// Calls nte on each element of the range from _First up to, but not including, _Last, stepping
    /// 152 bytes at a time. Example: a range of three elements spans 456 bytes and gives three
    /// calls. _Last must lie a whole number of 152-byte steps past _First, or the != test is never
    /// met. An empty range (_First == _Last) makes no call.
    /// </summary>
    internal static unsafe void nwg(Simbox.ClientCpp.ScenarioInfo* _First, Simbox.ClientCpp.ScenarioInfo* _Last, std.cet* _Al, std.bt tag) {
        for(; _First != _Last; _First = (Simbox.ClientCpp.ScenarioInfo*)((nint)_First + 152)) {
            nte(_First);
        }
    }
    internal static unsafe std.cet* nvy(std.cet* a, std.cet* _Right) {
        return a;
    }
    internal static unsafe std.cex* nvz(std.cex* a, std.cex* _Val) {
        return a;
    }
    /// <summary>
    /// Same guarded construction as nwb, with the first parameter passed through unused by the
    /// body.
    /// </summary>
    internal static unsafe void nwi(std.cex* a, Simbox.ClientCpp.ScenarioInfo* _Ptr, Simbox.ClientCpp.ScenarioInfo* _Val) {
        if (_Ptr == null) {
            return;
        }
        bool constructed = false;
        try {
            ntd(_Ptr, _Val);
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Same guarded construction as nwb: a null _Ptr returns at once, and a throwing ntd leads to
    /// delete on _Ptr.
    /// </summary>
    internal static unsafe void nwj(std.cex* a, Simbox.ClientCpp.ScenarioInfo* _Ptr, Simbox.ClientCpp.ScenarioInfo* _Val) {
        if (_Ptr == null) {
            return;
        }
        bool constructed = false;
        try {
            ntd(_Ptr, _Val);
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)_Ptr, (void*)_Ptr);
            }
        }
    }
    internal static unsafe void nwk(std.cet* a, Simbox.ClientCpp.ScenarioInfo* _Ptr) {
        nte(_Ptr);
    }
    internal static unsafe Simbox.ClientCpp.ScenarioInfo* nwl(Simbox.ClientCpp.ScenarioInfo* _Src) {
        return _Src;
    }
    internal static unsafe Simbox.ClientCpp.ScenarioInfo** nwn(Simbox.ClientCpp.ScenarioInfo** _Dest, Simbox.ClientCpp.ScenarioInfo* _Src) {
        *_Dest = _Src;
        return _Dest;
    }
    internal static unsafe void nwo(std.cex* _Al, Simbox.ClientCpp.ScenarioInfo* _Ptr) {
        nte(_Ptr);
    }
    internal static unsafe Simbox.ClientCpp.ScenarioInfo* nwr(Simbox.ClientCpp.ScenarioInfo* _Arg) {
        return _Arg;
    }
    internal static unsafe void nws(std.cex* a, Simbox.ClientCpp.ScenarioInfo* _Ptr) {
        nte(_Ptr);
    }
    /// <summary>
    /// Forwards to qfo only for a non-null _Ptr, so a null target is a silent no-op. Unlike nwb,
    /// this path has no cleanup if qfo throws.
    /// </summary>
    internal static unsafe void nwt(std.cet* a, Simbox.ClientCpp.ScenarioInfo* _Ptr, Simbox.ClientCpp.ScenarioInfo* _Val) {
        if (_Ptr != null) {
            qfo(_Ptr, _Val);
        }
    }
    /// <summary>
    /// Always runs nte on the object first. It then frees the 152 bytes only when bit 0 of A_0 is
    /// set: A_0 = 1 frees them, A_0 = 0 or 2 does not. The same pointer is returned either way, so
    /// the caller must not use it after a freeing call.
    /// </summary>
    internal static unsafe void* nwu(Simbox.ClientCpp.ScenarioInfo* a, uint A_0) {
        nte(a);
        if ((A_0 & 1u) != 0)
        {
            delete((void*)a, 152u);
        }
        return a;
    }
    internal static unsafe Simbox.ClientCpp.ScenarioInfo* nwv(Simbox.ClientCpp.ScenarioInfo* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Null-checked forward to qfo, matching nwt.
    /// </summary>
    internal static unsafe void nww(std.cex* _Al, Simbox.ClientCpp.ScenarioInfo* _Ptr, Simbox.ClientCpp.ScenarioInfo* _Val) {
        if (_Ptr != null) {
            qfo(_Ptr, _Val);
        }
    }
    /// <summary>
    /// Null-checked forward to qfo, matching nwt and nww.
    /// </summary>
    internal static unsafe void nwx(std.cex* a, Simbox.ClientCpp.ScenarioInfo* _Ptr, Simbox.ClientCpp.ScenarioInfo* _Val) {
        if (_Ptr != null) {
            qfo(_Ptr, _Val);
        }
    }
    internal static unsafe CryptoAdapterWrapper* nwy(CryptoAdapterWrapper* a) {
        return a;
    }
    /// <summary>
    /// Works on the sub-object 96 bytes into a. nxd runs before pak on the same address, and that
    /// order must be kept.
    /// </summary>
    internal static unsafe void nxg(std.ym* a) {
        std.ym* _Pimpl = (std.ym*)((nint)a + 96);
        nxd(_Pimpl);
        pak((std.kg*)_Pimpl);
    }
    /// <summary>
    /// Registers nyt with _atexit_m, so it runs when the module shuts down.
    /// </summary>
    internal static unsafe void nys() {
        _atexit_m(&nyt);
    }
    /// <summary>
    /// ecz is set only after ian returns. If ian throws, the flag keeps its earlier value.
    /// </summary>
    internal static unsafe void nyu() {
        ian();
        ecz = true;
    }
    /// <summary>
    /// Turns the null-terminated byte string into a managed string and passes it to reportError on
    /// the shared manager from get(). The pointer a is not read.
    /// </summary>
    internal static unsafe void nzb(ClientWarningManager* a, sbyte* aMsg) {
        NetDataLib.ClientWarningManager.get().reportError(new string((sbyte*)aMsg));
    }
    /// <summary>
    /// Picks where the text lives. When the word at offset 20 is 16 or more, the bytes sit behind
    /// the pointer stored at offset 0; otherwise they lie inline from offset 0. Example: 15 reads
    /// inline, 31 follows the pointer. The text is read up to its first zero byte, not by the
    /// length field.
    /// </summary>
    internal static unsafe void nzb(ClientWarningManager* a, std.eh* aMsg) {
        sbyte* text;
        if (16u <= (uint)(*(int*)((nint)aMsg + 20))) {
            text = (sbyte*)(*(int*)aMsg);
        } else {
            text = (sbyte*)aMsg;
        }
        NetDataLib.ClientWarningManager.get().reportError(new string((sbyte*)text));
    }
    /// <summary>
    /// Same layout choice as the byte overload, but for 16-bit chars, so the threshold is 8.
    /// Example: 7 reads inline, 8 follows the pointer at offset 0.
    /// </summary>
    internal static unsafe void nzb(ClientWarningManager* a, std.eg* aMsg) {
        char* text;
        if (8u <= (uint)(*(int*)((nint)aMsg + 20))) {
            text = (char*)(*(int*)aMsg);
        } else {
            text = (char*)aMsg;
        }
        NetDataLib.ClientWarningManager.get().reportError(new string(text));
    }
    /// <summary>
    /// Stores pPrivateData in the 4-byte slot at offset 4 of a before calling initialize(bIsServer)
    /// on the shared manager.
    /// </summary>
    internal static unsafe void nze(ClientWarningManager* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bIsServer, void* pPrivateData) {
        *(int*)((nint)a + 4) = (int)pPrivateData;
        NetDataLib.ClientWarningManager.get().initialize(bIsServer);
    }
    /// <summary>
    /// Trace counterpart of nzb: converts the null-terminated bytes and passes them to reportTrace.
    /// </summary>
    internal static unsafe void nzf(ClientWarningManager* a, sbyte* aMsg) {
        NetDataLib.ClientWarningManager.get().reportTrace(new string((sbyte*)aMsg));
    }
    /// <summary>
    /// Byte layout choice as in nzb (16 or more at offset 20 means the text is behind the pointer),
    /// then reportTrace.
    /// </summary>
    internal static unsafe void nzf(ClientWarningManager* a, std.eh* aMsg) {
        sbyte* text;
        if (16u <= (uint)(*(int*)((nint)aMsg + 20))) {
            text = (sbyte*)(*(int*)aMsg);
        } else {
            text = (sbyte*)aMsg;
        }
        NetDataLib.ClientWarningManager.get().reportTrace(new string((sbyte*)text));
    }
    /// <summary>
    /// Wide layout choice with threshold 8, then reportTrace.
    /// </summary>
    internal static unsafe void nzf(ClientWarningManager* a, std.eg* aMsg) {
        char* text;
        if (8u <= (uint)(*(int*)((nint)aMsg + 20))) {
            text = (char*)(*(int*)aMsg);
        } else {
            text = (char*)aMsg;
        }
        NetDataLib.ClientWarningManager.get().reportTrace(new string(text));
    }
    /// <summary>
    /// Converts the null-terminated bytes and passes them to reportException.
    /// </summary>
    internal static unsafe void nzg(ClientWarningManager* a, sbyte* aMsg) {
        NetDataLib.ClientWarningManager.get().reportException(new string((sbyte*)aMsg));
    }
    /// <summary>
    /// Uses the byte layout rule (threshold 16 at offset 20) to find the text, then calls
    /// reportWarning with the id.
    /// </summary>
    internal static unsafe void nzh(ClientWarningManager* a, ClientWarningManager.warning_enum aWarningId, std.eh* aMsg) {
        sbyte* text;
        if (16u <= (uint)(*(int*)((nint)aMsg + 20))) {
            text = (sbyte*)(*(int*)aMsg);
        } else {
            text = (sbyte*)aMsg;
        }
        NetDataLib.ClientWarningManager.get().reportWarning(aWarningId, new string(text));
    }
    /// <summary>
    /// Uses the wide layout rule (threshold 8 at offset 20) to find the text, then calls
    /// reportWarning with the id.
    /// </summary>
    internal static unsafe void nzh(ClientWarningManager* a, ClientWarningManager.warning_enum aWarningId, std.eg* msg) {
        char* text;
        if (8u <= (uint)(*(int*)((nint)msg + 20))) {
            text = (char*)(*(int*)msg);
        } else {
            text = (char*)msg;
        }
        NetDataLib.ClientWarningManager.get().reportWarning(aWarningId, new string(text));
    }
    /// <summary>
    /// Converts each of the four null-terminated byte strings and forwards them with the id and
    /// aPrio to reportWarning. aSource does not reach the call.
    /// </summary>
    internal static unsafe void nzh(ClientWarningManager* a, ClientWarningManager.warning_enum aWarningId, sbyte* aParameters, sbyte* aTargetSite, sbyte* aStackTrace, sbyte* aDestination, ClientWarningManager.source_enum aSource, ClientWarningManager.prio_enum aPrio) {
        NetDataLib.ClientWarningManager.get().reportWarning(aWarningId, new string((sbyte*)aParameters), new string((sbyte*)aTargetSite), new string((sbyte*)aStackTrace), new string((sbyte*)aDestination), aPrio);
    }
    /// <summary>
    /// Same conversion as the eight-argument nzh, but routes to reportThreadedWarning.
    /// </summary>
    internal static unsafe void nzi(ClientWarningManager* a, ClientWarningManager.warning_enum aWarningId, sbyte* aParameters, sbyte* aTargetSite, sbyte* aStackTrace, sbyte* aDestination, ClientWarningManager.source_enum aSource, ClientWarningManager.prio_enum aPrio) {
        NetDataLib.ClientWarningManager.get().reportThreadedWarning(aWarningId, new string((sbyte*)aParameters), new string((sbyte*)aTargetSite), new string((sbyte*)aStackTrace), new string((sbyte*)aDestination), aPrio);
    }
    /// <summary>
    /// Priority-less form: the four converted strings and the id go to the shorter reportWarning
    /// overload.
    /// </summary>
    internal static unsafe void nzh(ClientWarningManager* a, ClientWarningManager.warning_enum aWarningId, sbyte* aParameters, sbyte* aTargetSite, sbyte* aStackTrace, sbyte* aDestination) {
        NetDataLib.ClientWarningManager.get().reportWarning(aWarningId, new string((sbyte*)aParameters), new string((sbyte*)aTargetSite), new string((sbyte*)aStackTrace), new string((sbyte*)aDestination));
    }
    /// <summary>
    /// Thin wrapper over the C runtime _time64. It returns seconds since the epoch and also stores
    /// them through _Time when that pointer is non-null.
    /// </summary>
    internal static unsafe long nzk(long* _Time) {
        return _time64(_Time);
    }
    /// <summary>
    /// Wrapper over _gmtime64_s, which fills _Tm with UTC fields and returns zero on success or an
    /// error code.
    /// </summary>
    internal static unsafe int nzl(tm* _Tm, long* _Time) {
        return _gmtime64_s(_Tm, _Time);
    }
    /// <summary>
    /// Wrapper over _localtime64_s, the local-time counterpart of nzl. It also returns zero on
    /// success.
    /// </summary>
    internal static unsafe int nzm(tm* _Tm, long* _Time) {
        return _localtime64_s(_Tm, _Time);
    }
    /// <summary>
    /// Registers oay with _atexit_m for module shutdown.
    /// </summary>
    internal static unsafe void oax() {
        _atexit_m(&oay);
    }
    /// <summary>
    /// Same order as nyu: ian first, then ecz is set only if ian returns.
    /// </summary>
    internal static unsafe void oaz() {
        ian();
        ecz = true;
    }
    /// <summary>
    /// Compares the two chars as raw 16-bit units.
    /// </summary>
    internal static unsafe bool oba(char* _Left, char* _Right) {
        return *(ushort*)_Left == *(ushort*)_Right;
    }
    internal static unsafe char obb(ushort* _Meta) {
        return (char)(*_Meta);
    }
    internal static unsafe ushort obc(char* _Ch) {
        return *(ushort*)_Ch;
    }
    internal static unsafe bool obd(ushort* _Left, ushort* _Right) {
        return *_Left == *_Right;
    }
    /// <summary>
    /// Maps the 65535 sentinel to 0 and passes every other value through. Example: 65 stays 65, and
    /// 65535 becomes 0. The result therefore never equals the sentinel.
    /// </summary>
    internal static unsafe ushort obe(ushort* _Meta) {
        ushort value = *_Meta;
        int result;
        if (value != 65535) {
            result = (int)(value);
        } else {
            result = (int)(0);
        }
        return (ushort)result;
    }
    /// <summary>
    /// The sentinel value that ocp and ocq return on failure and that obe filters out.
    /// </summary>
    internal static ushort obf() {
        return 65535;
    }
    /// <summary>
    /// Caches the result of pap in fvh.
    /// </summary>
    internal static unsafe void obg() {
        fvh = pap();
    }
    internal static unsafe void obh() {
        fug = pap();
    }
    /// <summary>
    /// Caches the result of paq in fus.
    /// </summary>
    internal static unsafe void obi() {
        fus = paq();
    }
    /// <summary>
    /// Same two-step pattern as nxg, at offset 104: ocl runs first, then pqz on the same address.
    /// </summary>
    internal static unsafe void obr(std.cgl* a) {
        std.cgl* _Pimpl = (std.cgl*)((nint)a + 104);
        ocl(_Pimpl);
        pqz((std.adb*)_Pimpl);
    }
    /// <summary>
    /// A zero value leaves the field unchanged. Otherwise it stores value minus the current _time64
    /// seconds as a 64-bit value at offset 4520. Example: value 1000100 with a current time of
    /// 1000000 stores 100.
    /// </summary>
    internal static unsafe void ocd(MasterManager* a, int value) {
        if (value != 0) {
            *(long*)((nint)a + 4520) = value - _time64(null);
        }
    }
    /// <summary>
    /// Counts chars up to the terminating zero, then hands the pointer and that count to the
    /// three-argument hra. Example: "ab" gives length 2. An empty string gives 0.
    /// </summary>
    internal static unsafe std.eg* mah(std.eg* a, char* _Ptr) {
        uint length = 0;
        while (_Ptr[length] != '\0') {
            length++;
        }
        return hra(a, _Ptr, length);
    }
    /// <summary>
    /// Returns the unit at the position prk reports. A null position gives the 65535 sentinel.
    /// </summary>
    internal static unsafe ushort ocp(std.cgm* a) {
        if (prk((std.vu*)a) == null) {
            return 65535;
        }
        // Fast path: while prk is below prh, the unit at prk is returned without any pointer
        // updates.
        if (prk((std.vu*)a) < prh((std.vu*)a)) {
            return *(ushort*)prk((std.vu*)a);
        }
        // Refills only when bit 4 of the flags at offset 60 is clear and pri gives a non-null
        // pointer. Refill is also needed only when pri, or the mark stored at offset 56, lies
        // beyond prk.
        if ((*(int*)((nint)a + 60) & 4) == 0 && pri((std.vu*)a) != null) {
            if (pri((std.vu*)a) > prk((std.vu*)a) || *(uint*)((nint)a + 56) > (nuint)prk((std.vu*)a)) {
                // Raises the offset-56 mark to pri if it is lower, so the mark never falls behind
                // pri.
                if (*(uint*)((nint)a + 56) < (nuint)pri((std.vu*)a)) {
                    *(int*)((nint)a + 56) = (int)pri((std.vu*)a);
                }
                // Resets the three positions to prl, prk and the mark, then reads the unit at prk.
                // The read is valid because the mark is now past prk.
                prf((std.vu*)a, prl((std.vu*)a), prk((std.vu*)a), (char*)(*(int*)((nint)a + 56)));
                return *(ushort*)prk((std.vu*)a);
            }
        }
        return 65535;
    }
    /// <summary>
    /// Steps back one unit and optionally stores _Meta there. This needs a non-null prk that is
    /// past prl, otherwise the result is the sentinel.
    /// </summary>
    internal static unsafe ushort ocq(std.cgm* a, ushort _Meta) {
        if (prk((std.vu*)a) != null && prk((std.vu*)a) > prl((std.vu*)a)) {
            if (65535 != _Meta) {
                char* _Ptr = (char*)((nint)prk((std.vu*)a) - 2);
                // When _Meta differs from the unit just before prk and bit 2 of the flags is set,
                // the write is refused and the position stays unchanged.
                if (_Meta != *(ushort*)_Ptr && (*(int*)((nint)a + 60) & 2) != 0) {
                    return 65535;
                }
            }
            // Calls prg with -1 before any write, so _Meta lands in the slot just before the old
            // prk. A sentinel _Meta moves back without writing.
            prg((std.vu*)a, -1);
            if (65535 != _Meta) {
                *(ushort*)prk((std.vu*)a) = _Meta;
            }
            // Same mapping as obe: the sentinel becomes 0, so a successful call never returns
            // 65535.
            int result;
            if (_Meta != 65535) {
                result = (int)(_Meta);
            } else {
                result = (int)(0);
            }
            return (ushort)result;
        }
        return 65535;
    }
    /// <summary>
    /// True when the byte at offset 4 is non-zero.
    /// </summary>
    internal static unsafe bool ocv(std.acz.sentry* a) {
        return *(byte*)((nint)a + 4) != 0;
    }
    /// <summary>
    /// Searches for _Count chars from _Ptr in the text, starting at _Off, and returns the index of
    /// the first match or uint.MaxValue. An empty needle matches at _Off when _Off is not past the
    /// size stored at offset 16.
    /// </summary>
    internal static unsafe uint ocy(std.eg* a, char* _Ptr, uint _Off, uint _Count) {
        if (_Count == 0 && _Off <= *(uint*)((nint)a + 16)) {
            return _Off;
        }
        uint size = *(uint*)((nint)a + 16);
        if (_Off < size) {
            uint available = size - _Off;
            if (_Count <= available) {
                // The number of start positions where a match can still fit. Example: size 5, _Off
                // 1 and _Count 2 give 4 - 2 + 1 = 3 positions.
                uint _Remaining = 1 - _Count + available;
                char* data;
                // Same storage rule as the wide nzb: a value of 8 or more at offset 20 means the
                // chars are behind the pointer at offset 0.
                if (8u <= *(uint*)((nint)a + 20)) {
                    data = (char*)(*(int*)a);
                } else {
                    data = (char*)a;
                }
                char* _ForwardIt = (char*)((nint)data + (int)(_Off * 2));
                while (_Remaining != 0) {
                    uint left = _Remaining;
                    char* _Pm = _ForwardIt;
                    ushort first = *(ushort*)_Ptr;
                    // Scans for the needle's first char. left counts the start positions
                    // remaining, and running out means there is no match.
                    while (*(ushort*)_Pm != first) {
                        _Pm = (char*)((nint)_Pm + 2);
                        left--;
                        if (left == 0) {
                            return uint.MaxValue;
                        }
                    }
                    // hbd returning 0 means all _Count chars agree. The index is the byte distance
                    // from the start divided by 2. Example: "abcab" searched for "ab" from 1 finds
                    // the 'a' at index 3, so 3 is returned.
                    if (hbd(_Pm, _Ptr, _Count) == 0) {
                        return (uint)(((nint)_Pm - (nint)data) >> 1);
                    }
                    // Subtracts the positions already scanned plus the failed candidate, then
                    // resumes just after that candidate.
                    _Remaining = (uint)(-1 - (int)(((nint)_Pm - (nint)_ForwardIt) >> 1) + (int)_Remaining);
                    _ForwardIt = (char*)((nint)_Pm + 2);
                }
            }
        }
        return uint.MaxValue;
    }
    internal static unsafe std.eg* hra(std.eg* a, char* _Ptr) {
        uint length = 0;
        while (_Ptr[length] != '\0') {
            length++;
        }
        return hra(a, _Ptr, length);
    }
    /// <summary>
    /// Bit 0 of the flags at offset 60 decides whether the buffer from prl is passed to hie. The
    /// count of 2-byte units runs from prl to pre when pri is non-null, or to prh otherwise.
    /// Example: 20 bytes gives 10 units.
    /// </summary>
    internal static unsafe void ocz(std.cgm* a) {
        if ((*(int*)((nint)a + 60) & 1) != 0) {
            char* end;
            if (pri((std.vu*)a) != null) {
                end = (char*)(pre((std.vu*)a));
            } else {
                end = (char*)(prh((std.vu*)a));
            }
            uint count = (uint)(((int)end - (int)prl((std.vu*)a)) >> 1);
            hie((void*)prl((std.vu*)a), count, 2);
        }
        // All positions and the offset-56 mark are zeroed, and bit 0 is cleared whether or not hie
        // ran, so a second call does not pass the buffer to hie again.
        prf((std.vu*)a, 0, 0, 0);
        prc((std.vu*)a, 0, 0);
        *(int*)((nint)a + 56) = 0;
        *(int*)((nint)a + 60) = *(int*)((nint)a + 60) & -2;
    }
    /// <summary>
    /// Converts _Mode bits into a new mask. Clear bit 0 gives 4, clear bit 1 adds 2, bit 3 adds 8
    /// and bit 2 adds 16. Examples: 0 gives 6, 1 gives 2, 3 gives 0 and 9 gives 10.
    /// </summary>
    internal static unsafe int ode(std.cgm* a, int _Mode) {
        int state;
        switch (_Mode & 1) {
        case 0:
            state = 4;
            break;
        default:
            state = 0;
            break;
        }
        int result = state;
        if ((_Mode & 2) == 0) {
            result = result | 2;
        }
        if ((_Mode & 8) != 0) {
            result = result | 8;
        }
        if ((_Mode & 4) != 0) {
            result = result | 16;
        }
        return result;
    }
    /// <summary>
    /// Forwards to the ANSI Win32 call, which returns non-zero on success.
    /// </summary>
    internal static unsafe int CreateDirectory(sbyte* lpPathName, _SECURITY_ATTRIBUTES* lpSecurityAttributes) {
        return CreateDirectoryA(lpPathName, lpSecurityAttributes);
    }
    internal static unsafe int DeleteFile(sbyte* lpFileName) {
        return DeleteFileA(lpFileName);
    }
    /// <summary>
    /// Non-zero bFailIfExists makes the copy fail when the destination already exists.
    /// </summary>
    internal static unsafe int CopyFile(sbyte* lpExistingFileName, sbyte* lpNewFileName, int bFailIfExists) {
        return CopyFileA(lpExistingFileName, lpNewFileName, bFailIfExists);
    }
    /// <summary>
    /// Registers oez with _atexit_m for module shutdown.
    /// </summary>
    internal static unsafe void oey() {
        _atexit_m(&oez);
    }
    /// <summary>
    /// ian runs first, and ecz is set only if it returns.
    /// </summary>
    internal static unsafe void ofa() {
        ian();
        ecz = true;
    }
    /// <summary>
    /// Returns the larger value. On a tie y is chosen, which is the same number.
    /// </summary>
    internal static uint ofb(uint x, uint y) {
        uint result;
        if (x <= y) {
            result = (uint)(y);
        } else {
            result = (uint)(x);
        }
        return result;
    }
    /// <summary>
    /// Clears the first word and returns the same pointer.
    /// </summary>
    internal static unsafe boost.detail.shared_count* gde(boost.detail.shared_count* a) {
        *(int*)a = 0;
        return a;
    }
    /// <summary>
    /// Swaps the first word of a and r through a temporary.
    /// </summary>
    internal static unsafe void ofg(boost.detail.shared_count* a, boost.detail.shared_count* r) {
        boost.detail.sp_counted_base* _Tmp0 = *(boost.detail.sp_counted_base**)r;
        *(int*)r = *(int*)a;
        *(boost.detail.sp_counted_base**)a = _Tmp0;
    }
    internal static void ofh(boost.detail.sp_any_pointer A_0, boost.detail.sp_any_pointer A_1, boost.detail.sp_any_pointer A_2) {
    }
    internal static unsafe void ofk() {
        fzm = pap();
    }
    internal static unsafe void ofl() {
        fyj = pap();
    }
    internal static unsafe void ofm() {
        fyt = paq();
    }
    /// <summary>
    /// Passes both paths on to pws and returns a.
    /// </summary>
    internal static unsafe boost.filesystem.path* ofn(boost.filesystem.path* a, boost.filesystem.path* p) {
        pws((std.eg*)a, (std.eg*)p);
        return a;
    }
    internal static unsafe boost.filesystem.path* qfp(boost.filesystem.path* a, boost.filesystem.path* p) {
        hgt((std.eg*)a, (std.eg*)p);
        return a;
    }
    /// <summary>
    /// Equal when mll reports 0. ofp below treats a negative result as less-than.
    /// </summary>
    internal static unsafe bool mlm(boost.filesystem.path* lhs, boost.filesystem.path* rhs) {
        return mll(lhs, rhs) == 0;
    }
    internal static unsafe bool ofp(boost.filesystem.path* lhs, boost.filesystem.path* rhs) {
        return mll(lhs, rhs) < 0;
    }
    /// <summary>
    /// Forwards with 0 and the result of pal as the extra arguments.
    /// </summary>
    internal static unsafe void gfd(sbyte* from, std.eg* to) {
        gfd(from, 0, to, pal());
    }
    /// <summary>
    /// Starts with type word 0 and 65535 in the second word.
    /// </summary>
    internal static unsafe boost.filesystem.file_status* gfi(boost.filesystem.file_status* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 65535;
        return a;
    }
    internal static unsafe boost.filesystem.file_type ofq(boost.filesystem.file_status* a) {
        return (boost.filesystem.file_type)(*(int*)a);
    }
    /// <summary>
    /// True for any type value other than 0 and 1.
    /// </summary>
    internal static unsafe bool ofr(boost.filesystem.file_status* f) {
        int type = *(int*)f;
        return type != 0 && type != 1;
    }
    /// <summary>
    /// True only for type value 3.
    /// </summary>
    internal static unsafe bool ofs(boost.filesystem.file_status* f) {
        return *(int*)f == 3;
    }
    internal static unsafe bool oft(boost.filesystem.path* p) {
        return psa(p, 0);
    }
    internal static unsafe void ofu(boost.filesystem.path* old_p, boost.filesystem.path* new_p) {
        psc(old_p, new_p, 0);
    }
    internal static unsafe boost.filesystem.path* ofv(boost.filesystem.directory_entry* a) {
        return (boost.filesystem.path*)a;
    }
    /// <summary>
    /// Fills b via psf and returns b, so the result can be used directly.
    /// </summary>
    internal static unsafe boost.filesystem.file_status* ofw(boost.filesystem.directory_entry* a, boost.filesystem.file_status* b) {
        psf(a, b, 0);
        return b;
    }
    /// <summary>
    /// Both words start at zero, and ogd compares iterators by the first word alone.
    /// </summary>
    internal static unsafe boost.filesystem.directory_iterator* gfl(boost.filesystem.directory_iterator* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    /// <summary>
    /// Calls gda only when the word at offset 4 is non-zero, so a zeroed iterator from gfl makes no
    /// call.
    /// </summary>
    internal static unsafe void oga(boost.filesystem.directory_iterator* a) {
        uint impl = *(uint*)((nint)a + 4);
        if (impl != 0) {
            gda(impl);
        }
    }
    internal static unsafe boost.filesystem.directory_entry* ogb(boost.filesystem.directory_iterator* a) {
        return *(boost.filesystem.directory_entry**)a;
    }
    /// <summary>
    /// Advances through prz with 0 as its second argument.
    /// </summary>
    internal static unsafe void ogc(boost.filesystem.directory_iterator* a) {
        prz(a, 0);
    }
    internal static unsafe bool ogd(boost.filesystem.directory_iterator* a, boost.filesystem.directory_iterator* rhs) {
        return *(int*)a == *(int*)rhs;
    }
    /// <summary>
    /// Calls oiu on a and returns a, so calls can be chained.
    /// </summary>
    internal static unsafe std.chs* ogy(std.chs* a) {
        oiu((std.chz*)a);
        return a;
    }
    /// <summary>
    /// The value sits 16 bytes past the node pointer held in the first word.
    /// </summary>
    internal static unsafe std.cht* ogz(std.chs* a) {
        return (std.cht*)((int)(*(int*)a) + 16);
    }
    internal static unsafe bool oha(std.cho* a, std.cho* _Right) {
        return *(int*)a != *(int*)_Right;
    }
    internal static unsafe uint ohb(std.chu* a) {
        return *(uint*)((nint)a + 4);
    }
    internal static unsafe std.chs* ohc(std.chu* a, std.chs* b) {
        *(int*)b = *(int*)a;
        return b;
    }
    /// <summary>
    /// The old flag at offset 52 is read before the overwrite. The object at +4 gets the previous
    /// value and the one at +28 the new value, so the order must stay.
    /// </summary>
    internal static unsafe void ohf(Active.gc* a, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool value_) {
        bool previous = *(bool*)((nint)a + 52);
        *(bool*)((nint)a + 52) = value_;
        oio((gd*)((nint)a + 4), previous);
        oio((gd*)((nint)a + 28), *(bool*)((nint)a + 52));
    }
    internal static unsafe gd* ohg(Active.gc* a) {
        return (gd*)((nint)a + 28);
    }
    internal static unsafe gd* ohh(Active.gc* a) {
        return (gd*)((nint)a + 4);
    }
    internal static unsafe void ohi(Active.gc* a) {
    }
    /// <summary>
    /// Reads the flag byte at offset 53. ohl reads the one at offset 52.
    /// </summary>
    internal static unsafe bool ohk(Active.gc* a) {
        return *(bool*)((nint)a + 53);
    }
    internal static unsafe bool ohl(Active.gc* a) {
        return *(bool*)((nint)a + 52);
    }
    internal static unsafe boost.filesystem.detail.dir_itr_imp* ohv(boost.fc* a) {
        return *(boost.filesystem.detail.dir_itr_imp**)a;
    }
    internal static unsafe boost.fc* gim(boost.fc* a) {
        *(int*)a = 0;
        *(int*)((nint)a + 4) = 0;
        return a;
    }
    internal static unsafe boost.filesystem.directory_iterator* ohw(boost.iterators.detail.gz* a) {
        prz((boost.filesystem.directory_iterator*)a, 0);
        return (boost.filesystem.directory_iterator*)a;
    }
    internal static unsafe boost.filesystem.directory_entry* ohx(boost.iterators.detail.gz* a) {
        return *(boost.filesystem.directory_entry**)a;
    }
    internal static unsafe boost.filesystem.directory_entry* ohy(boost.iterators.detail.gz* a) {
        return *(boost.filesystem.directory_entry**)a;
    }
    /// <summary>
    /// Takes the size from offset 16 and the text using the threshold-16 rule, then forwards both
    /// to the four-argument lcf.
    /// </summary>
    internal static unsafe uint lcf(std.eh* a, std.eh* _Right, uint _Off) {
        sbyte* text;
        uint size = *(uint*)((nint)_Right + 16);
        if (16u <= *(uint*)((nint)_Right + 20)) {
            text = (sbyte*)(*(int*)_Right);
        } else {
            text = (sbyte*)_Right;
        }
        return lcf(a, text, _Off, size);
    }
    internal static unsafe std.cht* oif(std.cht* _Val) {
        return _Val;
    }
    internal static unsafe std.cht* oig(std.chs* a) {
        return (std.cht*)((int)(*(int*)a) + 16);
    }
    /// <summary>
    /// Stores only the node pointer. _Plist is not kept.
    /// </summary>
    internal static unsafe std.chs* oih(std.chs* a, std.chw* _Pnode, std.chx* _Plist) {
        *(std.chw**)a = _Pnode;
        return a;
    }
    internal static unsafe bool oii(std.cho* a, std.cho* _Right) {
        return *(int*)a == *(int*)_Right;
    }
    internal static unsafe std.cho* oij(std.cho* a) {
        oiu((std.chz*)a);
        return a;
    }
    internal static unsafe uint* oik(std.chy* a) {
        return (uint*)((nint)a + 4);
    }
    internal static unsafe std.chw** oil(std.chy* a) {
        return (std.chw**)a;
    }
    internal static unsafe std.chx* oim(std.chy* a) {
        return (std.chx*)a;
    }
    internal static unsafe std.chw** oin(std.chu* a) {
        return (std.chw**)(*(int*)a);
    }
    internal static unsafe boost.filesystem.directory_entry* oir(boost.filesystem.directory_entry* x) {
        return x;
    }
    internal static unsafe boost.filesystem.directory_iterator* ois(boost.iterators.detail.gz* a) {
        return (boost.filesystem.directory_iterator*)a;
    }
    internal static unsafe boost.filesystem.directory_iterator* qft(boost.iterators.detail.gz* p) {
        return (boost.filesystem.directory_iterator*)p;
    }
    internal static unsafe std.cib* oiv(std.cia* a) {
        return (std.cib*)a;
    }
    internal static unsafe std.chx* oiw(std.cib* a) {
        return (std.chx*)a;
    }
    internal static unsafe std.cht* oix(std.cho* a) {
        return (std.cht*)((int)(*(int*)a) + 16);
    }
    internal static unsafe std.cho* oiy(std.cho* a, std.chw* _Pnode, std.chx* _Plist) {
        *(std.chw**)a = _Pnode;
        return a;
    }
    internal static unsafe std.chw** qfr(std.chy* a) {
        return (std.chw**)a;
    }
    internal static unsafe std.chx* qfs(std.chy* a) {
        return (std.chx*)a;
    }
    internal static unsafe std.chw** oiz(std.chw* _Pnode) {
        return (std.chw**)_Pnode;
    }
    internal static unsafe std.chz* ojc(std.chz* a, std.chw* _Pnode, std.chx* _Plist) {
        *(std.chw**)a = _Pnode;
        return a;
    }
    internal static unsafe std.cib* qfu(std.cia* a) {
        return (std.cib*)a;
    }
    internal static unsafe std.chx* qfv(std.cib* a) {
        return (std.chx*)a;
    }
    /// <summary>
    /// Node layout used here: link words at offsets 0, 4 and 8, a byte at 13, and the value from
    /// offset 16.
    /// </summary>
    internal static unsafe std.cht* oje(std.chw* _Pnode) {
        return (std.cht*)((nint)_Pnode + 16);
    }
    internal static unsafe std.chw** ojf(std.chw* _Pnode) {
        return (std.chw**)((nint)_Pnode + 8);
    }
    internal static unsafe std.chw** ojg(std.chw* _Pnode) {
        return (std.chw**)((nint)_Pnode + 4);
    }
    internal static unsafe std.chw** ojh(std.chw* _Pnode) {
        return (std.chw**)_Pnode;
    }
    internal static unsafe sbyte* oji(std.chw* _Pnode) {
        return (sbyte*)((nint)_Pnode + 13);
    }
    internal static unsafe boost.filesystem.path* ojk(boost.filesystem.path* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Equality compares only the first word of each object.
    /// </summary>
    internal static unsafe bool ojm(boost.fc* a, boost.fc* b) {
        return *(int*)a == *(int*)b;
    }
    internal static unsafe bool ojn(boost.iterators.pa* lhs, boost.iterators.pa* rhs) {
        return *(int*)lhs != *(int*)rhs;
    }
    /// <summary>
    /// okh writes into result, which is then returned for chaining.
    /// </summary>
    internal static unsafe std.cic* oju(std.chr* a, std.cic* result, boost.filesystem.path* _Keyval) {
        okh(a, result, _Keyval);
        return result;
    }
    /// <summary>
    /// Advances the iterator via prz, like ogc.
    /// </summary>
    internal static unsafe void ojv(boost.filesystem.directory_iterator* f) {
        prz(f, 0);
    }
    internal static unsafe boost.filesystem.directory_entry* ojw(boost.filesystem.directory_iterator* f) {
        return *(boost.filesystem.directory_entry**)f;
    }
    internal static unsafe std.cht* ojx(std.cht* _Val) {
        return _Val;
    }
    internal static unsafe boost.filesystem.directory_entry* ojy(boost.filesystem.directory_entry* v) {
        return v;
    }
}
