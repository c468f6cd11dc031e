/*
 * Helpers that work on native structures through 32-bit words read and written at fixed byte
 * offsets, so every stored pointer is treated as an int. GCHandle slots let native memory refer to
 * managed objects such as a parser or an IEnumerator; the wrappers then step through the
 * enumerator and release it. Other members cover the shared playback manager, a lazily created
 * UnitTestManager, setters that notify two sub-objects, nodes of 24 bytes, and worker-thread
 * shutdown. The rest forward window messages and copy managed strings into native streams. State
 * lives in the pointed-to memory and in static fields such as fbi and fmh.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Sets the managed target of the GCHandle whose value is the first word of ptr, so native
    /// memory can refer to obj; the slot must first be filled by lvv.
    /// </summary>
    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe bul* lvt(bul* ptr, ManagedXML.ManagedXMLParser obj)
    {
        IntPtr intPtr = (IntPtr)(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = obj;
        return ptr;
    }

    /// <summary>
    /// Frees the handle and zeroes the slot so no stale handle value stays in native memory; each
    /// slot filled by lvv is freed once, here.
    /// </summary>
    [System.Security.SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void lvu(bul* ptr)
    {
        IntPtr intPtr = (IntPtr)(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        *(int*)ptr = 0;
    }

    /// <summary>
    /// Allocates a handle with no target and stores its value truncated to int in the first word,
    /// matching the 32-bit words used throughout this class; returns ptr so it can be chained like
    /// a constructor.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe bul* lvv(bul* ptr)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc((object)null);
        *(int*)ptr = (int)((void*)intPtr);
        return ptr;
    }

    internal static unsafe ManagedXML.XmlNodeWrapper* lvw(ManagedXML.bug* ptr)
    {
        return lvz(ptr);
    }

    /// <summary>
    /// Stores the holder pointer as the wrapper's first word without copying it; lvy later releases
    /// that same holder, so the wrapper owns it from here on.
    /// </summary>
    internal static unsafe ManagedXML.bug* lvx(ManagedXML.bug* ptr, ManagedXML.EnumeratorHolder* holder)
    {
        *(int*)ptr = (int)holder;
        return ptr;
    }

    /// <summary>
    /// When a holder is stored, lvq releases its content and the 4-byte holder block is freed; a
    /// null holder is skipped, and the wrapper's own word is left unchanged.
    /// </summary>
    internal static unsafe void lvy(ManagedXML.bug* ptr)
    {
        ManagedXML.EnumeratorHolder* intPtr = (ManagedXML.EnumeratorHolder*)(*(int*)ptr);
        if (intPtr != null)
        {
            lvq((buk*)intPtr);
            delete((void*)intPtr, 4u);
        }
    }

    /// <summary>
    /// Advances the managed IEnumerator reached through the holder's GCHandle; the compare with a
    /// true flag and the byte round trip just hand MoveNext's result to native callers as a
    /// one-byte bool.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool lwa(ManagedXML.bug* ptr)
    {
        bool flag = true;
        return (byte)((lwg((buk*)(*(int*)ptr)).MoveNext() == flag) ? 1 : 0) != 0;
    }

    /// <summary>
    /// Stores the stream pointer _Cont as the first word; lwf does the same.
    /// </summary>
    internal static unsafe std.bud* lwb(std.bud* ptr, std.eh* _Cont)
    {
        *(int*)ptr = (int)_Cont;
        return ptr;
    }

    /// <summary>
    /// lvq always runs; the 4-byte block is freed only when bit 0 of A_0 is set, so A_0 = 1
    /// destroys and frees while A_0 = 0 only destroys. The pointer is returned even when freed.
    /// </summary>
    internal unsafe static void* lwd(ManagedXML.EnumeratorHolder* holder, uint A_0)
    {
        lvq((buk*)holder);
        if ((A_0 & 1u) != 0)
        {
            delete((void*)holder, 4u);
        }
        return (void*)holder;
    }

    internal unsafe static void lwe(ManagedXML.EnumeratorHolder* holder)
    {
        lvq((buk*)holder);
    }

    internal static unsafe std.bud* lwf(std.bud* ptr, std.eh* _Cont)
    {
        *(int*)ptr = (int)_Cont;
        return ptr;
    }

    /// <summary>
    /// Reads the handle value from the holder's first word and casts its target to IEnumerator; a
    /// target of another type makes the cast throw InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe IEnumerator lwg(buk* ptr)
    {
        IntPtr intPtr = (IntPtr)(*(int*)ptr);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (IEnumerator)gCHandle.Target;
    }

    /// <summary>
    /// Keeps the low 16 bits: 0x1F600 becomes 0xF600, and higher bits are dropped without error.
    /// </summary>
    internal static ushort lwh(uint oc)
    {
        return (ushort)oc;
    }

    /// <summary>
    /// True for UTF-16 high surrogates 55296 to 56319. The unsigned subtraction makes values below
    /// 55296 wrap to huge numbers, so one comparison checks both bounds: 55296 gives 0 (true),
    /// 56320 gives 1024 (false), and 100 wraps past four billion (false).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool lwi(uint cp)
    {
        bool result;
        if (cp - 55296 <= 1023)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    /// <summary>
    /// Same single-comparison test for low surrogates 56320 to 57343: 57343 gives 1023 (true) and
    /// 57344 gives 1024 (false).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool lwj(uint cp)
    {
        bool result;
        if (cp - 56320 <= 1023)
        {
            result = true;
        }
        else
        {
            result = false;
        }
        return result;
    }

    internal static unsafe std.eh* lwl(std.eh* _Val)
    {
        return _Val;
    }

    internal static unsafe std.bud* lwn(std.bud* _Right)
    {
        return _Right;
    }

    /// <summary>
    /// Writes the one character *_Val, via ipn, to the stream whose pointer is the first word, then
    /// returns ptr so insertions can chain.
    /// </summary>
    internal static unsafe std.bud* lwo(std.bud* ptr, sbyte* _Val)
    {
        ipn((std.eh*)(*(int*)ptr), *_Val);
        return ptr;
    }

    internal static unsafe sbyte* lwp(sbyte* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Registers lyd with _atexit_m so it runs at module shutdown.
    /// </summary>
    internal static unsafe void lyc()
    {
        _atexit_m(&lyd);
    }

    /// <summary>
    /// ecz becomes true only after ian returns; if ian throws, the flag stays as it was.
    /// </summary>
    internal static unsafe void lye()
    {
        ian();
        ecz = true;
    }

    /// <summary>
    /// Caches pap's result in a static. lyj, mbo, mbp, mli and mlj do the same for other statics,
    /// and lyk, mbq and mlk cache paq's result.
    /// </summary>
    internal static unsafe void lyi()
    {
        ewd = pap();
    }

    internal static unsafe void lyj()
    {
        evh = pap();
    }

    internal static unsafe void lyk()
    {
        evr = paq();
    }

    /// <summary>
    /// Loads the Signal0 pointer stored at offset 232; mlw loads the one at 240. Unlike mbv, these
    /// return a stored pointer, not the address of an embedded field.
    /// </summary>
    internal static unsafe Signal0* lyp(EulerApp* ptr)
    {
        return (Signal0*)(void*)(*(int*)((byte*)ptr + 232));
    }

    internal static unsafe void lyq(MainFrame* ptr)
    {
        pof(*(int*)((byte*)ptr + 420));
    }

    /// <summary>
    /// Increments the 32-bit count at offset 16 in place, with no locking.
    /// </summary>
    internal static unsafe void lyr(Bitlib.AttributeManager* ptr)
    {
        *(int*)((byte*)ptr + 16) = *(int*)((byte*)ptr + 16) + 1;
    }

    /// <summary>
    /// Returns the address of the handler embedded at offset 32, not a pointer read from there.
    /// </summary>
    internal static unsafe PersonActionHandler* lys(InlineStabManager* ptr)
    {
        return (PersonActionHandler*)((byte*)ptr + 32);
    }

    /// <summary>
    /// These PlaybackManager helpers ignore ptr and act on the instance from
    /// PlaybackManagerRef.sGet(). lzc locks and lzd unlocks, so each lzc needs a matching lzd; lze
    /// reports the lock state and lzf waits for an unlock.
    /// </summary>
    internal static unsafe void lzc(SaveRestore.PlaybackManager* ptr)
    {
        SaveRestore.PlaybackManagerRef.sGet().doLock();
    }

    internal static unsafe void lzd(SaveRestore.PlaybackManager* ptr)
    {
        SaveRestore.PlaybackManagerRef.sGet().doUnlock();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool lze(SaveRestore.PlaybackManager* ptr)
    {
        return SaveRestore.PlaybackManagerRef.sGet().isLocked();
    }

    internal static unsafe void lzf(SaveRestore.PlaybackManager* ptr)
    {
        SaveRestore.PlaybackManagerRef.sGet().waitForUnlock();
    }

    /// <summary>
    /// lzg, lzh and lzi forward stop, start and resume recording to the same shared instance.
    /// </summary>
    internal static unsafe void lzg(SaveRestore.PlaybackManager* ptr)
    {
        SaveRestore.PlaybackManagerRef.sGet().stopRecording();
    }

    internal static unsafe void lzh(SaveRestore.PlaybackManager* ptr)
    {
        SaveRestore.PlaybackManagerRef.sGet().startRecording();
    }

    internal static unsafe void lzi(SaveRestore.PlaybackManager* ptr)
    {
        SaveRestore.PlaybackManagerRef.sGet().resumeRecording();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool lzo(SaveRestore.PlaybackManager* ptr)
    {
        return SaveRestore.PlaybackManagerRef.sGet().isPerformingPlayback();
    }

    /// <summary>
    /// The unsigned cast lets one test cover 0 to 4: a value of 4 enables recording, 5 disables it,
    /// and -1 becomes 4294967295 and disables it.
    /// </summary>
    internal static unsafe void mac(SaveRestore.PlaybackManager* ptr, int manikinAsInt)
    {
        if ((uint)manikinAsInt <= 4)
        {
            SaveRestore.PlaybackManagerRef.sGet().setIsCapableOfRecording(true);
        }
        else
        {
            SaveRestore.PlaybackManagerRef.sGet().setIsCapableOfRecording(false);
        }
    }

    /// <summary>
    /// mad, mae, maf, mam and man each return the first word reinterpreted as a typed pointer.
    /// </summary>
    internal static unsafe UDPHeartBeat* mad(std.ard* ptr)
    {
        return (UDPHeartBeat*)(void*)(*(int*)ptr);
    }

    internal static unsafe Signal0* mae(std.gl* ptr)
    {
        return (Signal0*)(void*)(*(int*)ptr);
    }

    internal static unsafe PersonActionHandler* maf(std.bvo* ptr)
    {
        return (PersonActionHandler*)(void*)(*(int*)ptr);
    }

    internal static unsafe Active.DocEventBoolAction* mag(Active.bvp* result)
    {
        return (Active.DocEventBoolAction*)result;
    }

    /// <summary>
    /// Delegates to the four-argument hra, passing 0 and uint.MaxValue as its two extra arguments;
    /// the two-argument hra below does the same.
    /// </summary>
    internal static unsafe std.eg* mah(std.eg* ptr, std.eg* _Right)
    {
        return hra(ptr, _Right, 0u, uint.MaxValue);
    }

    internal static unsafe UDPHeartBeat* mam(std.ard* result)
    {
        return (UDPHeartBeat*)(void*)(*(int*)result);
    }

    internal static unsafe PersonActionHandler* man(std.bvo* result)
    {
        return (PersonActionHandler*)(void*)(*(int*)result);
    }

    internal static unsafe std.eg* hra(std.eg* result, std.eg* _Right)
    {
        return hra(result, _Right, 0u, uint.MaxValue);
    }

    internal static unsafe void mbo()
    {
        fbr = pap();
    }

    internal static unsafe void mbp()
    {
        fbp = pap();
    }

    internal static unsafe void mbq()
    {
        fbn = paq();
    }

    /// <summary>
    /// Returns the address of the Signal0 embedded 4 bytes in; mbw passes that same address to lyf.
    /// </summary>
    internal static unsafe Signal0* mbv(Active.Serializable* ptr)
    {
        return (Signal0*)((byte*)ptr + 4);
    }

    internal static unsafe void mbw(Active.Serializable* ptr)
    {
        lyf((Signal0*)((byte*)ptr + 4));
    }

    internal static unsafe void mbx(Active.Serializable* ptr)
    {
    }

    internal static unsafe UnitTestManager* mcd()
    {
        if (fbi == null)
        {
            UnitTestManager* intPtr = (UnitTestManager*)@new(4432u);
            bool constructed = false;
            UnitTestManager* intPtr2;
            try
            {
                if (intPtr != null)
                {
                    intPtr2 = mce(intPtr);
                }
                else
                {
                    intPtr2 = null;
                }
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    delete((void*)intPtr, 4432u);
                }
            }
            fbi = intPtr2;
        }
        return fbi;
    }

    internal static unsafe void mcm(UnitTestManager* ptr)
    {
    }

    /// <summary>
    /// Setter for the pointer at offset 52. The old value is read before the overwrite, so mem
    /// tells the object at offset 4 the previous value and the object at 28 the new one; reversing
    /// the steps would report the new value twice. mcq and mcp return those two objects.
    /// </summary>
    internal static unsafe void mco(Active.blg* ptr, Active.gx* value)
    {
        Active.gx* ptr2 = (Active.gx*)(*(int*)((byte*)ptr + 52));
        *(int*)((byte*)ptr + 52) = (int)value;
        mem((blh*)((byte*)ptr + 4), ptr2);
        mem((blh*)((byte*)ptr + 28), (Active.gx*)(*(int*)((byte*)ptr + 52)));
    }

    internal static unsafe blh* mcp(Active.blg* ptr)
    {
        return (blh*)((byte*)ptr + 28);
    }

    internal static unsafe blh* mcq(Active.blg* ptr)
    {
        return (blh*)((byte*)ptr + 4);
    }

    internal static unsafe void mcr(Active.blg* ptr)
    {
    }

    /// <summary>
    /// mct reads the pointer at offset 56; mcu reads the value at 52 that mco sets.
    /// </summary>
    internal static unsafe Active.gx* mct(Active.blg* ptr)
    {
        return (Active.gx*)(*(int*)((byte*)ptr + 56));
    }

    internal static unsafe Active.gx* mcu(Active.blg* ptr)
    {
        return (Active.gx*)(*(int*)((byte*)ptr + 52));
    }

    /// <summary>
    /// Same pattern for the double at offset 56. If it held 1.5 and value is 2.0, the gr at offset
    /// 4 gets 1.5 and the gr at 28 gets 2.0. mdp reads this double and mdo the one at 64.
    /// </summary>
    internal unsafe static void mdj(Active.gq* ptr, double value)
    {
        double num = *(double*)((byte*)ptr + 56);
        *(double*)((byte*)ptr + 56) = value;
        mep((gr*)((byte*)ptr + 4), num);
        mep((gr*)((byte*)ptr + 28), *(double*)((byte*)ptr + 56));
    }

    internal static unsafe gr* mdk(Active.gq* ptr)
    {
        return (gr*)((byte*)ptr + 28);
    }

    internal static unsafe gr* mdl(Active.gq* ptr)
    {
        return (gr*)((byte*)ptr + 4);
    }

    internal static unsafe void mdm(Active.gq* ptr)
    {
    }

    internal static unsafe double mdo(Active.gq* ptr)
    {
        return *(double*)((byte*)ptr + 64);
    }

    internal static unsafe double mdp(Active.gq* ptr)
    {
        return *(double*)((byte*)ptr + 56);
    }

    /// <summary>
    /// Passes the sentry, viewed as its base type, to mfi.
    /// </summary>
    internal static unsafe void mej(std.fh.sentry* ptr)
    {
        mfi((std.fh._Sentry_base*)ptr);
    }

    /// <summary>
    /// mes and mfr compare iterators by the node pointer in their first word, so two iterators are
    /// equal exactly when they point at the same node.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mes(std.ec* ptr, std.ec* _Right)
    {
        return (*(int*)ptr != *(int*)_Right) ? true : false;
    }

    /// <summary>
    /// Applies mfl to the iterator in place and returns it so calls can chain; mjx and mkj do the
    /// same with mkb.
    /// </summary>
    internal static unsafe std.ec* meu(std.ec* ptr)
    {
        mfl((std.kl*)ptr);
        return ptr;
    }

    /// <summary>
    /// Returns the address 16 bytes into the node the iterator points at, where the node holds its
    /// value; mgn and mhg do the same for std.ns.
    /// </summary>
    internal static unsafe std.jp* mev(std.ec* ptr)
    {
        return (std.jp*)(void*)(*(int*)ptr + 16);
    }

    internal static unsafe std.ec* mew(std.ec* ptr)
    {
        *(int*)ptr = 0;
        return ptr;
    }

    /// <summary>
    /// Frees the single 24-byte node stored in the first word through hie with a count of 1. mfx,
    /// mjy and mka free a given node the same way, and mgt and mhi free _Count nodes.
    /// </summary>
    internal static unsafe void mex(std.lx* ptr)
    {
        hie((void*)(*(int*)ptr), 1u, 24u);
    }

    /// <summary>
    /// The element count lives at offset 4; mgd reports empty when it is zero.
    /// </summary>
    internal static unsafe uint mfa(std.jq* ptr)
    {
        return (uint)(*(int*)((byte*)ptr + 4));
    }

    internal static unsafe std.ec* mfb(std.jq* ptr, std.ec* _Where)
    {
        *(int*)_Where = *(int*)ptr;
        return _Where;
    }

    /// <summary>
    /// Both words are zeroed first so the count at offset 4 starts at 0; then the node returned by
    /// mhs becomes the first word. mge and mgv do the same.
    /// </summary>
    internal static unsafe std.ly* mfd(std.ly* ptr)
    {
        *(int*)ptr = 0;
        *(int*)((byte*)ptr + 4) = 0;
        *(int*)ptr = (int)mhs((std.lx*)ptr);
        return ptr;
    }

    /// <summary>
    /// The byte at offset 29 is set to 1 before the container at offset 40 is cleared by mgb and
    /// mfe is called with -1 and the int at offset 36, so the byte already reads 1 while those
    /// calls run.
    /// </summary>
    internal static unsafe void mff(Active.gx* ptr)
    {
        *(sbyte*)((byte*)ptr + 29) = 1;
        mgb((std.jq*)((byte*)ptr + 40));
        mfe(ptr, -1, (int*)((byte*)ptr + 36), true);
    }

    /// <summary>
    /// The sentry's byte at offset 4 counts as true when nonzero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mfg(std.fh.sentry* ptr)
    {
        return *(byte*)((byte*)ptr + 4) != 0;
    }

    internal static unsafe std.km* mfk(std.kl* ptr)
    {
        return (std.km*)(void*)(*(int*)ptr);
    }

    internal static unsafe std.kl* mfm(std.kl* ptr)
    {
        *(int*)ptr = 0;
        return ptr;
    }

    /// <summary>
    /// Passes the pointer stored at offset 460 to mem on the object at offset 436.
    /// </summary>
    internal static unsafe void mfp(Active.blj* ptr)
    {
        mem((blh*)((byte*)ptr + 436), (Active.gx*)(*(int*)((byte*)ptr + 460)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mfr(std.ec* ptr, std.ec* _Right)
    {
        return (*(int*)ptr == *(int*)_Right) ? true : false;
    }

    internal static unsafe std.ec* mew(std.ec* ptr, std.km* _Pnode, std.lw* _Plist)
    {
        *(int*)ptr = (int)_Pnode;
        return ptr;
    }

    /// <summary>
    /// Nodes are 24 bytes, with links at offsets 0, 4 and 8, flag bytes at 12 and 13, and the value
    /// at 16; these accessors return field addresses. mgs and mhm give byte 13, while mhn and mhr
    /// give byte 12.
    /// </summary>
    internal static unsafe std.jp* mfs(std.km* _Pnode)
    {
        return (std.jp*)((byte*)_Pnode + 16);
    }

    internal static unsafe uint* mft(std.lx* ptr)
    {
        return (uint*)((byte*)ptr + 4);
    }

    internal static unsafe std.km** mfu(std.lx* ptr)
    {
        return (std.km**)ptr;
    }

    internal static unsafe std.km** qdu(std.lx* result)
    {
        return (std.km**)result;
    }

    internal static unsafe std.lw* mfv(std.lx* ptr)
    {
        return (std.lw*)ptr;
    }

    internal static unsafe std.lj* mfw(std.lx* ptr)
    {
        return (std.lj*)ptr;
    }

    internal static unsafe void mfx(std.lx* ptr, std.km* _Pnode)
    {
        hie((void*)_Pnode, 1u, 24u);
    }

    internal static unsafe int* mfy(std.jq* ptr, std.km* _Pnode)
    {
        return (int*)((byte*)_Pnode + 16);
    }

    internal static unsafe std.km** mfz(std.jq* ptr)
    {
        return (std.km**)(*(int*)ptr);
    }

    /// <summary>
    /// Stores the node that mic finds for the key into iterator b; the std.ns overload of mga does
    /// the same.
    /// </summary>
    internal static unsafe std.ec* mga(std.jq* ptr, std.ec* b, int* _Keyval)
    {
        *(int*)b = (int)mic(ptr, _Keyval);
        return b;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mgd(std.jq* ptr)
    {
        return (*(int*)((byte*)ptr + 4) == 0) ? true : false;
    }

    internal static unsafe std.ns* mfb(std.jq* ptr, std.ns* _Where)
    {
        *(int*)_Where = *(int*)ptr;
        return _Where;
    }

    internal static unsafe std.jq* mge(std.jq* ptr, std.lj* _Parg)
    {
        *(int*)ptr = 0;
        *(int*)((byte*)ptr + 4) = 0;
        *(int*)ptr = (int)mhs((std.lx*)ptr);
        return ptr;
    }

    internal static unsafe std.kl* mfm(std.kl* ptr, std.km* _Pnode, std.lw* _Plist)
    {
        *(int*)ptr = (int)_Pnode;
        return ptr;
    }

    internal static unsafe std.nr* mgk(std.nq* ptr)
    {
        return (std.nr*)ptr;
    }

    internal static unsafe std.lj* mgl(std.nq* ptr)
    {
        return (std.lj*)ptr;
    }

    internal static unsafe std.lw* mgm(std.nr* ptr)
    {
        return (std.lw*)ptr;
    }

    internal static unsafe std.jp* mgn(std.ns* ptr)
    {
        return (std.jp*)(void*)(*(int*)ptr + 16);
    }

    internal static unsafe std.ns* mgo(std.ns* ptr, std.km* _Pnode, std.lw* _Plist)
    {
        *(int*)ptr = (int)_Pnode;
        return ptr;
    }

    internal static unsafe std.km** mgq(std.km* _Pnode)
    {
        return (std.km**)((byte*)_Pnode + 8);
    }

    internal static unsafe std.km** mgr(std.km* _Pnode)
    {
        return (std.km**)((byte*)_Pnode + 4);
    }

    internal static unsafe sbyte* mgs(std.km* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 13);
    }

    internal static unsafe void mgt(std.op* ptr, std.km* _Ptr, uint _Count)
    {
        hie((void*)_Ptr, _Count, 24u);
    }

    internal static unsafe uint* qdt(std.lx* result)
    {
        return (uint*)((byte*)result + 4);
    }

    internal static unsafe std.lw* qdv(std.lx* result)
    {
        return (std.lw*)result;
    }

    internal static unsafe std.op* mgu(std.lx* ptr)
    {
        return (std.op*)ptr;
    }

    internal static unsafe std.lx* mgv(std.lx* ptr, std.lj* _Parg)
    {
        *(int*)ptr = 0;
        *(int*)((byte*)ptr + 4) = 0;
        *(int*)ptr = (int)mhs(ptr);
        return ptr;
    }

    internal static unsafe std.jp* mgw(std.km* _Pnode)
    {
        return (std.jp*)((byte*)_Pnode + 16);
    }

    internal static unsafe std.km** mgx(std.km* _Pnode)
    {
        return (std.km**)((byte*)_Pnode + 8);
    }

    internal static unsafe std.km** mgy(std.km* _Pnode)
    {
        return (std.km**)((byte*)_Pnode + 4);
    }

    internal static unsafe std.km** mgz(std.km* _Pnode)
    {
        return (std.km**)_Pnode;
    }

    internal static unsafe int* mha(std.jq* ptr, std.jp* _Val)
    {
        return (int*)_Val;
    }

    internal static unsafe std.km** mhb(std.jq* ptr)
    {
        return (std.km**)(void*)(*(int*)ptr + 4);
    }

    internal static unsafe std.km** mhc(std.jq* ptr)
    {
        return (std.km**)(void*)(*(int*)ptr + 8);
    }

    /// <summary>
    /// Frees a subtree. A node whose byte at offset 13 is nonzero ends the walk, so passing such a
    /// node frees nothing. For each other node it recurses into the link at offset 8, then
    /// continues along the link at offset 0. The root and count of the container are not reset
    /// here.
    /// </summary>
    internal static unsafe void mhd(std.jq* ptr, std.km* _Rootnode)
    {
        std.km* ptr2 = _Rootnode;
        if (*(sbyte*)((byte*)_Rootnode + 13) == 0)
        {
            do
            {
                mhd(ptr, (std.km*)(*(int*)((byte*)ptr2 + 8)));
                // The offset-0 link must be read before hie frees the node, because the node's
                // memory is released afterwards.
                ptr2 = (std.km*)(void*)(*(int*)ptr2);
                hie((void*)_Rootnode, 1u, 24u);
                _Rootnode = ptr2;
            }
            while (*(sbyte*)((byte*)ptr2 + 13) == 0);
        }
    }

    internal static unsafe std.jp* mhe(std.jp* _Val)
    {
        return _Val;
    }

    internal static unsafe std.nr* qdx(std.nq* result)
    {
        return (std.nr*)result;
    }

    internal static unsafe std.lw* qdz(std.nr* result)
    {
        return (std.lw*)result;
    }

    internal static unsafe std.op* mhf(std.nr* result)
    {
        return (std.op*)result;
    }

    internal static unsafe std.jp* mhg(std.ns* ptr)
    {
        return (std.jp*)(void*)(*(int*)ptr + 16);
    }

    internal static unsafe std.km** mhh(std.km* _Pnode)
    {
        return (std.km**)_Pnode;
    }

    internal static unsafe void mhi(std.ox* ptr, std.km* _Ptr, uint _Count)
    {
        hie((void*)_Ptr, _Count, 24u);
    }

    internal static unsafe void mhj(std.lx* ptr)
    {
        *(int*)ptr = (int)mhs(ptr);
    }

    internal static unsafe sbyte* mhm(std.km* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 13);
    }

    internal static unsafe sbyte* mhn(std.km* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 12);
    }

    internal static unsafe sbyte* mhr(std.km* _Pnode)
    {
        return (sbyte*)((byte*)_Pnode + 12);
    }

    /// <summary>
    /// Allocates space for _Count nodes of 24 bytes through hgg; mhu does the same, and hie
    /// releases with the same element size.
    /// </summary>
    internal static unsafe std.km* mht(std.op* ptr, uint _Count)
    {
        return (std.km*)hgg(_Count, 24u, true);
    }

    internal static unsafe std.km* mhu(std.ox* ptr, uint _Count)
    {
        return (std.km*)hgg(_Count, 24u, true);
    }

    internal static unsafe std.km** mia(std.km** _Val)
    {
        return _Val;
    }

    internal static unsafe void mib(std.op* ptr, std.km** _Ptr)
    {
    }

    /// <summary>
    /// Runs miq for the key with b as the output and returns b.
    /// </summary>
    internal static unsafe std.pj* mid(std.ly* ptr, std.pj* b, int* _Keyval)
    {
        miq(ptr, b, _Keyval);
        return b;
    }

    /// <summary>
    /// mie, mis and mix zero the first two words and return the object.
    /// </summary>
    internal static unsafe std.nq* mie(std.nq* ptr, std._One_then_variadic_args_t __unnamed000, std.lj* _Val1, std._Zero_then_variadic_args_t* b)
    {
        std._Zero_then_variadic_args_t @struct = *b;
        *(int*)ptr = 0;
        *(int*)((byte*)ptr + 4) = 0;
        return ptr;
    }

    internal static unsafe int* mif(std.jp* _Val)
    {
        return (int*)_Val;
    }

    internal static unsafe std.jp* mig(std.jp* _Val)
    {
        return _Val;
    }

    internal static unsafe void mih(std.op* ptr, std.jp* _Ptr)
    {
    }

    /// <summary>
    /// Copies the node pointer from b into _Ptr only when _Ptr is non-null, so a null destination
    /// is ignored; miv and mjg behave the same.
    /// </summary>
    internal static unsafe void mii(std.op* ptr, std.km** _Ptr, std.km** b)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)b;
        }
    }

    /// <summary>
    /// Keys are ordered by signed int less-than, so -1 sorts before 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mil(std.jq* ptr, int* _Left, int* _Right)
    {
        return (*_Left < *_Right) ? true : false;
    }

    internal static unsafe void mip(std.ox* _Al, std.km** _Ptr)
    {
    }

    internal static unsafe std.lj* mir(std.lj* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.nr* mis(std.nr* ptr, std._Zero_then_variadic_args_t A_0)
    {
        *(int*)ptr = 0;
        *(int*)((byte*)ptr + 4) = 0;
        return ptr;
    }

    internal static unsafe void mit(std.ox* _Al, std.jp* _Ptr)
    {
    }

    internal static unsafe std.km** miu(std.km** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void miv(std.ox* _Al, std.km** _Ptr, std.km** b)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)b;
        }
    }

    internal static unsafe std.lw* mix(std.lw* ptr)
    {
        *(int*)ptr = 0;
        *(int*)((byte*)ptr + 4) = 0;
        return ptr;
    }

    internal static unsafe std.op* miy(std.op* _This_arg)
    {
        return _This_arg;
    }

    internal static unsafe std.lj* qdw(std.lx* result)
    {
        return (std.lj*)result;
    }

    internal static unsafe std.ns* mga(std.jq* ptr, std.ns* b, int* _Keyval)
    {
        *(int*)b = (int)mic(ptr, _Keyval);
        return b;
    }

    internal static unsafe std.lj* qdy(std.nq* result)
    {
        return (std.lj*)result;
    }

    internal static unsafe std.ox* miz(std.ox* ptr)
    {
        return ptr;
    }

    internal static unsafe void mja(std.ox* _Al, std.km** _Ptr)
    {
    }

    /// <summary>
    /// Stores the int pointer b in the tuple's first word; mjp does the same, and mlb reads it
    /// back.
    /// </summary>
    internal static unsafe std.qp* mjb(std.qp* ptr, int* b)
    {
        *(int*)ptr = (int)b;
        return ptr;
    }

    /// <summary>
    /// Builds a new node with mjr from the piecewise arguments, then gives mjs the hint _Where, the
    /// node's value at offset 16 and the node itself; b receives the resulting iterator.
    /// </summary>
    internal static unsafe std.ns* mjc(std.jq* ptr, std.ns* b, std.ec _Where, std.piecewise_construct_t* c, std.qp* e, std.ei* f)
    {
        std.km* ptr2 = mjr((std.lx*)ptr, c, e, f);
        mjs(ptr, b, _Where, (std.jp*)((byte*)ptr2 + 16), ptr2);
        return b;
    }

    internal static unsafe void mjf(std.ox* _Al, std.jp* _Ptr)
    {
    }

    internal static unsafe void mjg(std.ox* _Al, std.km** _Ptr, std.km** b)
    {
        if (_Ptr != null)
        {
            *(int*)_Ptr = *(int*)b;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mjh(double* arg, std.eh* result)
    {
        return mjj(arg, result);
    }

    /// <summary>
    /// Runs kub and then pak on the same sub-object at offset 80.
    /// </summary>
    internal static unsafe void mjk(boost.detail.qx* ptr)
    {
        boost.detail.qx* ptr2 = (boost.detail.qx*)((byte*)ptr + 80);
        kub((std.im*)ptr2);
        pak((std.kg*)ptr2);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mjl(boost.detail.qx* ptr, double val)
    {
        return mjv(ptr, val);
    }

    /// <summary>
    /// mjm and mjn return the pointers stored at offsets 188 and 184 as character pointers.
    /// </summary>
    internal static unsafe sbyte* mjm(boost.detail.qx* ptr)
    {
        return (sbyte*)(*(int*)((byte*)ptr + 188));
    }

    internal static unsafe sbyte* mjn(boost.detail.qx* ptr)
    {
        return (sbyte*)(*(int*)((byte*)ptr + 184));
    }

    internal static unsafe std.qp* mjp(std.qp* ptr, int* _This_arg)
    {
        *(int*)ptr = (int)_This_arg;
        return ptr;
    }

    internal static unsafe std.qp* mjq(std.qp* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ns* mjt(std.ns* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ns* mju(std.ns* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.ec* mjx(std.ec* ptr)
    {
        mkb((std.kl*)ptr);
        return ptr;
    }

    internal static unsafe void mjy(std.lx* ptr, std.km* _Pnode)
    {
        hie((void*)_Pnode, 1u, 24u);
    }

    internal static unsafe void mka(std.jq* ptr, std.km* _Newnode)
    {
        hie((void*)_Newnode, 1u, 24u);
    }

    internal static unsafe std.ri* mkc(std.ri* ptr, int* _Arg)
    {
        *(int*)ptr = (int)_Arg;
        return ptr;
    }

    internal static unsafe std.jp* mke(std.jp* _Arg)
    {
        return _Arg;
    }

    internal static unsafe long mki(double* A_0)
    {
        return 17L;
    }

    internal static unsafe std.ns* mkj(std.ns* ptr)
    {
        mkb((std.kl*)ptr);
        return ptr;
    }

    /// <summary>
    /// 178956970 is 4294967295 divided by 24 and rounded down: the largest count of 24-byte nodes
    /// whose byte size fits in a uint. mkl, mkm and mkn return the same limit.
    /// </summary>
    internal static unsafe uint mkk(std.jq* ptr)
    {
        return 178956970u;
    }

    internal static unsafe uint mkl(std.op* ptr, std._Nil A_0)
    {
        return 178956970u;
    }

    internal static unsafe std.op* qea(std.lx* result)
    {
        return (std.op*)result;
    }

    internal static unsafe std.op* qeb(std.nr* result)
    {
        return (std.op*)result;
    }

    internal static unsafe uint mkm(std.ox* _Al)
    {
        return 178956970u;
    }

    internal static unsafe uint mkn(std.ox* ptr)
    {
        return 178956970u;
    }

    internal static unsafe std.km* mkp(std.jq* ptr, std.km* _Node, std.jp* __unnamed001)
    {
        return _Node;
    }

    internal static unsafe std.qp* mla(std.qp* _Arg)
    {
        return _Arg;
    }

    internal static unsafe int* mlb(std.qp* _Tuple)
    {
        return (int*)(*(int*)_Tuple);
    }

    /// <summary>
    /// Moves the id: it is copied from obj and obj's word is zeroed, so only ptr releases it later
    /// through mlh.
    /// </summary>
    internal static unsafe void mlg(Connection* ptr, Connection* obj)
    {
        *(int*)ptr = *(int*)obj;
        *(int*)obj = 0;
    }

    /// <summary>
    /// Releases a nonzero id through hdc and then zeroes it, so a repeat call, or a call on an
    /// object that was moved from or set up by har, does nothing.
    /// </summary>
    internal static unsafe void mlh(Connection* ptr)
    {
        uint num = (uint)(*(int*)ptr);
        if (num != 0)
        {
            hdc(num);
            *(int*)ptr = 0;
        }
    }

    internal static unsafe Connection* har(Connection* ptr)
    {
        *(int*)ptr = 0;
        return ptr;
    }

    internal static unsafe void mli()
    {
        fnk = pap();
    }

    internal static unsafe void mlj()
    {
        fni = pap();
    }

    internal static unsafe void mlk()
    {
        fng = paq();
    }

    /// <summary>
    /// Thread entry: runs the wrapper's work through mnc, then ends the thread with _endthread once
    /// mnc returns.
    /// </summary>
    internal static unsafe void mlt(void* pParams)
    {
        mnc((ConnectionThreadWrapper*)pParams);
        _endthread();
    }

    /// <summary>
    /// Reports the byte at offset 4, the flag that mmx and mnb wait on; mlv sets the byte at offset
    /// 6.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool mlu(ConnectionThreadWrapper* ptr)
    {
        return *(byte*)((byte*)ptr + 4) != 0;
    }

    internal static unsafe void mlv(ConnectionThreadWrapper* ptr)
    {
        *(sbyte*)((byte*)ptr + 6) = 1;
    }

    internal static unsafe Signal0* mlw(EulerApp* ptr)
    {
        return (Signal0*)(void*)(*(int*)((byte*)ptr + 240));
    }

    internal static unsafe UnifiedCapabilityManager* mlx(ManikinManager* ptr)
    {
        return (UnifiedCapabilityManager*)(void*)(*(int*)((byte*)ptr + 96));
    }

    internal static unsafe std.eg* mly(OptionsManager* ptr)
    {
        return (std.eg*)((byte*)ptr + 428);
    }

    internal static unsafe Signal0* mlz(ModelManager* ptr)
    {
        return (Signal0*)((byte*)ptr + 6140);
    }

    internal static unsafe Signal0* mma(UnifiedVocalSound* ptr)
    {
        return (Signal0*)((byte*)ptr + 5572);
    }

    /// <summary>
    /// Sets the byte at offset 6, then polls the byte at offset 4 every 100 ms, with no timeout,
    /// until it reads zero; the caller blocks until some other code clears it. Only after that is
    /// the 12-byte wrapper freed, and only when bit 0 of A_0 is set. mnb performs the same wait
    /// without freeing.
    /// </summary>
    internal static unsafe void* mmx(ConnectionThreadWrapper* ptr, uint A_0)
    {
        *(sbyte*)((byte*)ptr + 6) = 1;
        if (*(byte*)((byte*)ptr + 4) != 0)
        {
            do
            {
                Sleep(100u);
            }
            while (*(byte*)((byte*)ptr + 4) != 0);
        }
        if ((A_0 & 1u) != 0)
        {
            delete(ptr, 12u);
        }
        return ptr;
    }

    internal static unsafe void mnb(ConnectionThreadWrapper* ptr)
    {
        *(sbyte*)((byte*)ptr + 6) = 1;
        if (*(byte*)((byte*)ptr + 4) != 0)
        {
            do
            {
                Sleep(100u);
            }
            while (*(byte*)((byte*)ptr + 4) != 0);
        }
    }

    /// <summary>
    /// Each of these handlers forwards to the object stored at offset 128, passing lparam where the
    /// target takes it, and returns 0; wparam is not used, and mnk only returns 0.
    /// </summary>
    internal static unsafe int mnf(k.GarmeLixNotifyWindow* ptr, uint wparam, int lparam)
    {
        mnq(*(int*)((byte*)ptr + 128), lparam);
        return 0;
    }

    internal static unsafe int mng(k.GarmeLixNotifyWindow* ptr, uint wparam, int lparam)
    {
        mnt(*(int*)((byte*)ptr + 128), lparam);
        return 0;
    }

    internal static unsafe int mnh(k.GarmeLixNotifyWindow* ptr, uint wparam, int lparam)
    {
        mnu(*(int*)((byte*)ptr + 128));
        return 0;
    }

    internal static unsafe int mni(k.GarmeLixNotifyWindow* ptr, uint wparam, int lparam)
    {
        mnw(*(int*)((byte*)ptr + 128));
        return 0;
    }

    internal static unsafe int mnj(k.GarmeLixNotifyWindow* ptr, uint wparam, int lparam)
    {
        mny(*(int*)((byte*)ptr + 128), lparam);
        return 0;
    }

    internal static unsafe int mnk(k.GarmeLixNotifyWindow* ptr, uint wparam, int lparam)
    {
        return 0;
    }

    /// <summary>
    /// Returns the message map provided by mnp.
    /// </summary>
    internal static unsafe AFX_MSGMAP* mno(k.GarmeLixNotifyWindow* ptr)
    {
        return mnp();
    }

    internal static unsafe void mnv(GarmeLixManager* ptr)
    {
    }

    internal static unsafe void mot(GarmeLixManager* ptr)
    {
    }

    internal static unsafe void moz(GarmeLixManager* ptr, int value)
    {
    }

    /// <summary>
    /// Steps back 28 bytes from ptr to the enclosing GarmeLixManager and calls the overload that
    /// takes no source; mpk does the same, so 28 must equal the offset of this part within the
    /// object.
    /// </summary>
    internal static unsafe void mpj(GarmeLixManager* ptr, std.fk* paramsAndValues, IUnifiedResponseSource* source)
    {
        mpj((GarmeLixManager*)((byte*)ptr - 28), paramsAndValues);
    }

    internal static unsafe void mpk(GarmeLixManager* ptr, IUnifiedResponseSource* source)
    {
        mpk((GarmeLixManager*)((byte*)ptr - 28));
    }

    /// <summary>
    /// When fmh is set, posts message 1176, with zero wparam and lparam, to the window handle at
    /// offset 32 of fmh; PostMessageA queues the message and returns without waiting. mpq and mpr
    /// post 1173 and 1174 the same way.
    /// </summary>
    internal static unsafe void mpn(object source, EventArgs e)
    {
        if (fmh != null)
        {
            PostMessageA(*(int*)((byte*)fmh + 32), 1176u, 0u, 0);
        }
    }

    internal static unsafe void mpq(object source, EventArgs e)
    {
        if (fmh != null)
        {
            PostMessageA(*(int*)((byte*)fmh + 32), 1173u, 0u, 0);
        }
    }

    internal static unsafe void mpr(object source, EventArgs e)
    {
        if (fmh != null)
        {
            PostMessageA(*(int*)((byte*)fmh + 32), 1174u, 0u, 0);
        }
    }

    /// <summary>
    /// Copies s into unmanaged memory as NUL-terminated ANSI, counts bytes up to the first NUL,
    /// writes that many to os through hdn, then frees the copy. An empty string gives a count of 0,
    /// and an embedded NUL cuts the count short.
    /// </summary>
    internal static unsafe void mpt(string s, std.eh* os)
    {
        IntPtr intPtr = Marshal.StringToHGlobalAnsi(s);
        sbyte* ptr = (sbyte*)intPtr.ToPointer();
        uint count;
        if (*ptr == 0)
        {
            count = 0u;
        }
        else
        {
            sbyte* intPtr2 = ptr;
            while (*intPtr2 != 0)
            {
                intPtr2 = intPtr2 + 1;
            }
            count = (uint)(int)((byte*)intPtr2 - (byte*)ptr);
        }
        hdn(os, ptr, count);
        IntPtr intPtr3 = (IntPtr)ptr;
        Marshal.FreeHGlobal(intPtr3);
    }

    /// <summary>
    /// UTF-16 form of the previous method: counts 2-byte units up to the first zero unit, passes
    /// them to hcq, then frees the unmanaged copy.
    /// </summary>
    internal static unsafe void mpt(string s, std.eg* os)
    {
        IntPtr intPtr = Marshal.StringToHGlobalUni(s);
        char* ptr = (char*)intPtr.ToPointer();
        uint count;
        if (*(ushort*)ptr == 0)
        {
            count = 0u;
        }
        else
        {
            char* ptr2 = ptr;
            while (*(short*)ptr2 != 0)
            {
                ptr2 += 1;
            }
            // The byte distance is halved to get units, so for "ab" ptr2 ends 4 bytes past ptr and
            // count is 2.
            count = (uint)(int)((byte*)ptr2 - (byte*)ptr >> 1);
        }
        hcq(os, ptr, count);
        IntPtr intPtr2 = (IntPtr)ptr;
        Marshal.FreeHGlobal(intPtr2);
    }
}
