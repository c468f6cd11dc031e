internal unsafe partial class Module1
{
    /// <summary>
    /// Returns the pointer it is given, with no change or check; a null argument comes back as
    /// null.
    /// </summary>
    internal static std.bmo* ljx(std.bmo* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The same identity pass-through as ljx, for the other pointer type.
    /// </summary>
    internal static std.bmr* ljy(std.bmr* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// The body is empty, so the range and the allocator are accepted and nothing is done with
    /// them; any pointers, null included, have no effect.
    /// </summary>
    internal static void ljz(ggcl.detail.bru* _First, ggcl.detail.bru* _Last, std.brs* _Al)
    {
    }

    /// <summary>
    /// Reads the pointer stored in the first field of self and returns it as a TestVariable
    /// pointer; self is dereferenced directly, so it must not be null.
    /// </summary>
    internal static Scripting.TestVariable* lkb(std.bkv* self)
    {
        return *(Scripting.TestVariable**)self;
    }

    /// <summary>
    /// Like lkb but for ActionVariable: the result is whatever pointer sits in the first field of
    /// self.
    /// </summary>
    internal static Scripting.ActionVariable* lkc(std.bkw* self)
    {
        return *(Scripting.ActionVariable**)self;
    }

    /// <summary>
    /// The allocator argument is never read; the element at _Ptr is handed to lkv together with a
    /// flags value of 0.
    /// </summary>
    internal static void lkh(std.bpq* _Al, Aid.Algorithm* _Ptr)
    {
        lkv(_Ptr, 0u);
    }

    /// <summary>
    /// Ignores the allocator and hands the element straight to lim.
    /// </summary>
    internal static void lki(std.bpt* _Al, std.bnw* _Ptr)
    {
        lim(_Ptr);
    }

    /// <summary>
    /// Ignores the allocator and passes the TestVariable to lla.
    /// </summary>
    internal static void lkj(std.bom* _Al, Scripting.TestVariable* _Ptr)
    {
        lla(_Ptr);
    }

    /// <summary>
    /// Ignores the allocator and passes the ActionVariable to llb.
    /// </summary>
    internal static void lkk(std.boq* _Al, Scripting.ActionVariable* _Ptr)
    {
        llb(_Ptr);
    }

    /// <summary>
    /// Also an empty body; the extra tag parameter only tells this overload apart from ljz and is
    /// never read.
    /// </summary>
    internal static void lkl(ggcl.detail.bru* first, ggcl.detail.bru* last, std.brs* allocator, std.dq tag)
    {
    }

    /// <summary>
    /// Identity pass-through: the argument is returned unchanged.
    /// </summary>
    internal static ggcl.boa* lkm(ggcl.boa* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Has llo fill the storage at _Ptr from value, with a flag so that a failure hands the storage
    /// back; self is not used. The steps below show how each exit path sets the flag.
    /// </summary>
    internal static void lkn(std.bmo* self, Scripting.TestVariable* _Ptr, Scripting.TestVariable* value)
    {
        var target = _Ptr;
        bool constructed = false;
        try
        {
            // A null destination is a no-op, and the flag is set before returning so the finally
            // block does not pass a null pointer to delete.
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            // If llo throws, the next line never runs and constructed stays false, so the finally
            // block passes the storage to delete before the exception continues up the stack.
            llo(_Ptr, value);
            constructed = true;
        }
        finally
        {
            // Runs on every exit, but only the throwing case gets here with the flag still false.
            // target and _Ptr hold the same address.
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// The same guarded pattern as lkn, with llp doing the work for an ActionVariable; self is not
    /// used.
    /// </summary>
    internal static void lko(std.bmr* self, Scripting.ActionVariable* _Ptr, Scripting.ActionVariable* value)
    {
        var target = _Ptr;
        bool constructed = false;
        try
        {
            // Null destination: mark as done and return, so nothing is deleted.
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            // A throw from llp leaves constructed false and sends the storage to delete in the
            // finally block.
            llp(_Ptr, value);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// Same as lkh, with the unused first parameter named self; it is likewise never read.
    /// </summary>
    internal static void lkp(std.bpq* self, Aid.Algorithm* _Ptr)
    {
        lkv(_Ptr, 0u);
    }

    /// <summary>
    /// Same as lki: the first argument is ignored and lim gets the element.
    /// </summary>
    internal static void lkq(std.bpt* self, std.bnw* _Ptr)
    {
        lim(_Ptr);
    }

    /// <summary>
    /// Same as lkj: only lla is called.
    /// </summary>
    internal static void lkr(std.bom* self, Scripting.TestVariable* _Ptr)
    {
        lla(_Ptr);
    }

    /// <summary>
    /// Same as lkk: only llb is called.
    /// </summary>
    internal static void lks(std.boq* self, Scripting.ActionVariable* _Ptr)
    {
        llb(_Ptr);
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static ggcl.detail.bru* lkt(ggcl.detail.bru* _Src)
    {
        return _Src;
    }

    /// <summary>
    /// Writes _Src through _Dest and returns _Dest, so calls can be chained; _Dest must point to
    /// writable storage.
    /// </summary>
    internal static ggcl.detail.bru** lku(ggcl.detail.bru** _Dest, ggcl.detail.bru* _Src)
    {
        *_Dest = _Src;
        return _Dest;
    }

    /// <summary>
    /// Always runs lim on self, and when bit 0 of flags is set it also frees the 12 bytes of self.
    /// For example, flags 1 or 3 clean up and free, while 0 or 2 only clean up. self is returned in
    /// both cases, even after a freeing call, so that pointer must not be used again then.
    /// </summary>
    internal static void* lkw(std.bnw* self, uint flags)
    {
        lim(self);
        if ((flags & 1) != 0)
        {
            delete(self, 12u);
        }

        return self;
    }

    /// <summary>
    /// The same pattern as lkw for TestVariable: lla always runs, and bit 0 of flags adds a delete
    /// of 96 bytes.
    /// </summary>
    internal static void* lkx(Scripting.TestVariable* self, uint flags)
    {
        lla(self);
        if ((flags & 1) != 0)
        {
            delete(self, 96u);
        }

        return self;
    }

    /// <summary>
    /// The ActionVariable version: llb always runs, and bit 0 of flags frees 160 bytes.
    /// </summary>
    internal static void* lky(Scripting.ActionVariable* self, uint flags)
    {
        llb(self);
        if ((flags & 1) != 0)
        {
            delete(self, 160u);
        }

        return self;
    }

    /// <summary>
    /// The pointer cast keeps the address, so ldz works on the same bytes it would get from llg.
    /// </summary>
    internal static void lld(ggcl.detail.ble* self)
    {
        ldz((std.bmc*)self);
    }

    /// <summary>
    /// Forwards to ldp with no other work.
    /// </summary>
    internal static void lle(std.bmb* self)
    {
        ldp(self);
    }

    /// <summary>
    /// Forwards to lim, like lki without the allocator.
    /// </summary>
    internal static void llf(std.bnw* self)
    {
        lim(self);
    }

    /// <summary>
    /// Forwards to ldz; lld reaches the same call through a cast.
    /// </summary>
    internal static void llg(std.bmc* self)
    {
        ldz(self);
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static Scripting.TestVariable* llh(Scripting.TestVariable* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Another copy of the guarded construction in lkn. llo fills _Ptr from value, a null _Ptr
    /// returns at once, and a throw from llo sends that address to delete. The allocator argument
    /// is not read.
    /// </summary>
    internal static void lli(std.bom* _Al, Scripting.TestVariable* _Ptr, Scripting.TestVariable* value)
    {
        var target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            llo(_Ptr, value);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static Scripting.ActionVariable* llj(Scripting.ActionVariable* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Matches lko with llp: a null destination does nothing, and a failure in llp hands the
    /// storage to delete before the exception propagates.
    /// </summary>
    internal static void llk(std.boq* _Al, Scripting.ActionVariable* _Ptr, Scripting.ActionVariable* value)
    {
        var target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            llp(_Ptr, value);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static ggcl.detail.bru* lll(ggcl.detail.bru* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// The same as lli; only the name of the unused first parameter differs.
    /// </summary>
    internal static void llm(std.bom* self, Scripting.TestVariable* _Ptr, Scripting.TestVariable* value)
    {
        var target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            llo(_Ptr, value);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// The same as llk, with self in place of _Al.
    /// </summary>
    internal static void lln(std.boq* self, Scripting.ActionVariable* _Ptr, Scripting.ActionVariable* value)
    {
        var target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            llp(_Ptr, value);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// Casts both pointers and forwards them to llw, then returns self so assignments can be
    /// chained.
    /// </summary>
    internal static ggcl.detail.ble* lls(ggcl.detail.ble* self, ggcl.detail.ble* other)
    {
        llw((std.bmc*)self, (std.bmc*)other);
        return self;
    }

    /// <summary>
    /// Returns other; self and the nil marker are ignored, so the result is always the second
    /// argument.
    /// </summary>
    internal static std.bnl* llx(std.bnl* self, std.bnl* other, std._Nil nil)
    {
        return other;
    }

    /// <summary>
    /// Copies the 32-bit value at byte offset 4 of self into the first field of result and returns
    /// result; only those four bytes of result are written.
    /// </summary>
    internal static std.bkx* lly(std.bma* self, std.bkx* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }

    /// <summary>
    /// Like lly but reads offset 0, the first field of self.
    /// </summary>
    internal static std.bkx* llz(std.bma* self, std.bkx* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    /// <summary>
    /// Like llx: returns other unchanged.
    /// </summary>
    internal static std.brs* lma(std.brs* self, std.brs* other, std._Nil nil)
    {
        return other;
    }

    /// <summary>
    /// Returns other; the remaining arguments are not read.
    /// </summary>
    internal static std.bnu* lmb(std.bnu* self, std.bnu* other, std._Nil nil)
    {
        return other;
    }

    /// <summary>
    /// Copies the 32-bit value at byte offset 4 of self into result's first field.
    /// </summary>
    internal static std.bky* lmc(std.bmb* self, std.bky* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }

    /// <summary>
    /// Copies the 32-bit value at offset 0 of self into result's first field.
    /// </summary>
    internal static std.bky* lmd(std.bmb* self, std.bky* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    /// <summary>
    /// Offset 4 of self into result, as in lly.
    /// </summary>
    internal static std.bkz* lme(std.bnw* self, std.bkz* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }

    /// <summary>
    /// Offset 0 of self into result, as in llz.
    /// </summary>
    internal static std.bkz* lmf(std.bnw* self, std.bkz* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    /// <summary>
    /// Returns other unchanged.
    /// </summary>
    internal static std.bny* lmg(std.bny* self, std.bny* other, std._Nil nil)
    {
        return other;
    }

    /// <summary>
    /// Copies the 32-bit value at offset 4 of self into result.
    /// </summary>
    internal static std.bla* lmh(std.bmc* self, std.bla* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }

    /// <summary>
    /// Copies the 32-bit value at offset 0 of self into result.
    /// </summary>
    internal static std.bla* lmi(std.bmc* self, std.bla* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }

    /// <summary>
    /// Stores _Parg in the first field of self and returns self. _Pvector is not read, so the
    /// result holds only the raw pointer, which los reads back.
    /// </summary>
    internal static std.bkx* lmj(std.bkx* self, Aid.Algorithm* _Parg, std._Container_base0* _Pvector)
    {
        *(Aid.Algorithm**)self = _Parg;
        return self;
    }

    /// <summary>
    /// Returns self untouched; the allocator argument is neither copied nor stored.
    /// </summary>
    internal static std.bpq* lmk(std.bpq* self, std.bpq* _Al)
    {
        return self;
    }

    /// <summary>
    /// Stores _Parg in self's first field; lot reads it back, and _Pvector is ignored.
    /// </summary>
    internal static std.bkz* lml(std.bkz* self, ggcl.detail.bru* _Parg, std._Container_base0* _Pvector)
    {
        *(ggcl.detail.bru**)self = _Parg;
        return self;
    }

    /// <summary>
    /// Returns self; _Al is not read.
    /// </summary>
    internal static std.bsa* lmm(std.bsa* self, std.bsa* _Al)
    {
        return self;
    }

    /// <summary>
    /// Stores _Parg in self's first field; lou reads it back.
    /// </summary>
    internal static std.bky* lmn(std.bky* self, std.bnw* _Parg, std._Container_base0* _Pvector)
    {
        *(std.bnw**)self = _Parg;
        return self;
    }

    /// <summary>
    /// Returns self; _Al is not read.
    /// </summary>
    internal static std.bpt* lmo(std.bpt* self, std.bpt* _Al)
    {
        return self;
    }

    /// <summary>
    /// Stores _Parg in self's first field; lov reads it back.
    /// </summary>
    internal static std.bla* lmp(std.bla* self, ggcl.boa* _Parg, std._Container_base0* _Pvector)
    {
        *(ggcl.boa**)self = _Parg;
        return self;
    }

    /// <summary>
    /// Returns self; _Al is not read.
    /// </summary>
    internal static std.bpw* lmq(std.bpw* self, std.bpw* _Al)
    {
        return self;
    }

    /// <summary>
    /// Returns self; other is ignored.
    /// </summary>
    internal static std.bpq* lmr(std.bpq* self, std.bpq* other)
    {
        return self;
    }

    /// <summary>
    /// Returns self; other is ignored.
    /// </summary>
    internal static std.bpt* lms(std.bpt* self, std.bpt* other)
    {
        return self;
    }

    /// <summary>
    /// Returns self; other is ignored.
    /// </summary>
    internal static std.bsa* lmt(std.bsa* self, std.bsa* other)
    {
        return self;
    }

    /// <summary>
    /// Returns self; other is ignored.
    /// </summary>
    internal static std.bpw* lmu(std.bpw* self, std.bpw* other)
    {
        return self;
    }

    /// <summary>
    /// Zeroes the three 32-bit fields that make up the first 12 bytes of self; _Al is not read.
    /// </summary>
    internal static std.bnn* lmv(std.bnn* self, std.bnl* _Al)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Reinterprets self as the other pointer type and passes it, with the two by-value arguments
    /// and _Ptr, to lnk; lnk's result is returned as is.
    /// </summary>
    internal static Aid.Algorithm* lmw(std.bma* self, std.bkx _First, std.bkx _Last, Aid.Algorithm* _Ptr)
    {
        return lnk(_First, _Last, _Ptr, (std.bnl*)self);
    }

    /// <summary>
    /// Zeroes the first 12 bytes of self as three ints; _Al is ignored.
    /// </summary>
    internal static std.bnx* lmx(std.bnx* self, std.bnu* _Al)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Forwards to lnn with self cast, returning its result.
    /// </summary>
    internal static std.bnw* lmy(std.bmb* self, std.bky _First, std.bky _Last, std.bnw* _Ptr)
    {
        return lnn(_First, _Last, _Ptr, (std.bnu*)self);
    }

    /// <summary>
    /// Zeroes the first 12 bytes of self; _Al is ignored.
    /// </summary>
    internal static std.brv* lmz(std.brv* self, std.brs* _Al)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Forwards to lnq with self cast, returning its result.
    /// </summary>
    internal static ggcl.detail.bru* lna(std.bnw* self, std.bkz _First, std.bkz _Last, ggcl.detail.bru* _Ptr)
    {
        return lnq(_First, _Last, _Ptr, (std.brs*)self);
    }

    /// <summary>
    /// Zeroes the first 12 bytes of self; _Al is ignored.
    /// </summary>
    internal static std.bob* lnb(std.bob* self, std.bny* _Al)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Forwards to lnt with self cast, returning its result.
    /// </summary>
    internal static ggcl.boa* lnc(std.bmc* self, std.bla _First, std.bla _Last, ggcl.boa* _Ptr)
    {
        return lnt(_First, _Last, _Ptr, (std.bny*)self);
    }

    /// <summary>
    /// Returns self; _Right is not read.
    /// </summary>
    internal static std.bnl* lnd(std.bnl* self, std.bpq* _Right)
    {
        return self;
    }

    /// <summary>
    /// Returns self; _Right is not read.
    /// </summary>
    internal static std.brs* lne(std.brs* self, std.bsa* _Right)
    {
        return self;
    }

    /// <summary>
    /// Returns self; _Right is not read.
    /// </summary>
    internal static std.bnu* lnf(std.bnu* self, std.bpt* _Right)
    {
        return self;
    }

    /// <summary>
    /// Returns self; _Right is not read.
    /// </summary>
    internal static std.bny* lng(std.bny* self, std.bpw* _Right)
    {
        return self;
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.bnl* lni(std.bnl* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Ignores both the tag and _Val1 and fills the first 12 bytes of self with zeros, the same
    /// result lmv gives.
    /// </summary>
    internal static std.bpi* lnj(std.bpi* self, std._One_then_variadic_args_t tag, std.bnl* _Val1)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.bnu* lnl(std.bnu* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Zeroes 12 bytes of self; tag and _Val1 are not read.
    /// </summary>
    internal static std.bpr* lnm(std.bpr* self, std._One_then_variadic_args_t tag, std.bnu* _Val1)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.brs* lno(std.brs* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Zeroes 12 bytes of self; tag and _Val1 are not read.
    /// </summary>
    internal static std.bry* lnp(std.bry* self, std._One_then_variadic_args_t tag, std.brs* _Val1)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.bny* lnr(std.bny* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Zeroes 12 bytes of self; tag and _Val1 are not read.
    /// </summary>
    internal static std.bpu* lns(std.bpu* self, std._One_then_variadic_args_t tag, std.bny* _Val1)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.bpq* lnu(std.bpq* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.bsa* lnv(std.bsa* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.bpt* lnw(std.bpt* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.bpw* lnx(std.bpw* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Zeroes the first 12 bytes of self with no other input.
    /// </summary>
    internal static std.bpj* lny(std.bpj* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Returns self; _Right is ignored.
    /// </summary>
    internal static std.bnl* lnz(std.bnl* self, std.bnl* _Right)
    {
        return self;
    }

    /// <summary>
    /// Zeroes the first 12 bytes of self.
    /// </summary>
    internal static std.brz* loa(std.brz* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Returns self; _Right is ignored.
    /// </summary>
    internal static std.brs* lob(std.brs* self, std.brs* _Right)
    {
        return self;
    }

    /// <summary>
    /// Zeroes the first 12 bytes of self.
    /// </summary>
    internal static std.bps* loc(std.bps* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Returns self; _Right is ignored.
    /// </summary>
    internal static std.bnu* lod(std.bnu* self, std.bnu* _Right)
    {
        return self;
    }

    /// <summary>
    /// Zeroes the first 12 bytes of self.
    /// </summary>
    internal static std.bpv* loe(std.bpv* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }

    /// <summary>
    /// Returns self; _Right is ignored.
    /// </summary>
    internal static std.bny* lof(std.bny* self, std.bny* _Right)
    {
        return self;
    }

    /// <summary>
    /// Builds two default-valued tag variables and passes them, with the range, destination and
    /// allocator, to lpb, returning lpb's result; the tags add only their types to the call.
    /// </summary>
    internal static ggcl.detail.bru* lol(ggcl.detail.bru* _First, ggcl.detail.bru* _Last, ggcl.detail.bru* _Dest, std.brs* _Al)
    {
        var anyTag = default(std._Any_tag);
        var iteratorTag = default(std._General_ptr_iterator_tag);
        return lpb(_First, _Last, _Dest, _Al, iteratorTag, anyTag);
    }

    /// <summary>
    /// The same forwarding as lol, to lpd.
    /// </summary>
    internal static ggcl.boa* lon(ggcl.boa* _First, ggcl.boa* _Last, ggcl.boa* _Dest, std.bny* _Al)
    {
        var anyTag = default(std._Any_tag);
        var iteratorTag = default(std._General_ptr_iterator_tag);
        return lpd(_First, _Last, _Dest, _Al, iteratorTag, anyTag);
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.bnl* loo(std.bnl* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.brs* lop(std.brs* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.bnu* loq(std.bnu* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.bny* lor(std.bny* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reads back the pointer that lmj stores in the first field.
    /// </summary>
    internal static Aid.Algorithm* los(std.bkx* self)
    {
        return *(Aid.Algorithm**)self;
    }

    /// <summary>
    /// Reads back the pointer that lml stores.
    /// </summary>
    internal static ggcl.detail.bru* lot(std.bkz* self)
    {
        return *(ggcl.detail.bru**)self;
    }

    /// <summary>
    /// Reads back the pointer that lmn stores.
    /// </summary>
    internal static std.bnw* lou(std.bky* self)
    {
        return *(std.bnw**)self;
    }

    /// <summary>
    /// Reads back the pointer that lmp stores.
    /// </summary>
    internal static ggcl.boa* lov(std.bla* self)
    {
        return *(ggcl.boa**)self;
    }

    /// <summary>
    /// Returns self; first and last are not read.
    /// </summary>
    internal static std._Trivially_copyable_ptr_iterator_tag* lpa(std._Trivially_copyable_ptr_iterator_tag* self, ggcl.detail.bru** first, ggcl.detail.bru** last)
    {
        return self;
    }

    /// <summary>
    /// Returns self; first and last are not read.
    /// </summary>
    internal static std._Trivially_copyable_ptr_iterator_tag* lpc(std._Trivially_copyable_ptr_iterator_tag* self, ggcl.boa** first, ggcl.boa** last)
    {
        return self;
    }

    /// <summary>
    /// Guarded construction as in lkn, for Algorithm: llq fills _Ptr from value, a null _Ptr
    /// returns, and a throw from llq sends the address to delete.
    /// </summary>
    internal static void lpe(std.bnl* self, Aid.Algorithm* _Ptr, Aid.Algorithm* value)
    {
        var target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            llq(_Ptr, value);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// Guarded construction with llv: a null destination is a no-op, and a throw from llv leads to
    /// delete on _Ptr.
    /// </summary>
    internal static void lpf(std.bnu* self, std.bnw* _Ptr, std.bnw* value)
    {
        var target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            llv(_Ptr, value);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static Aid.Algorithm* lpi(Aid.Algorithm* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same as lpe; _Al is not read.
    /// </summary>
    internal static void lpj(std.bpq* _Al, Aid.Algorithm* _Ptr, Aid.Algorithm* value)
    {
        var target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            llq(_Ptr, value);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static std.bnw* lpk(std.bnw* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same as lpf; _Al is not read.
    /// </summary>
    internal static void lpl(std.bpt* _Al, std.bnw* _Ptr, std.bnw* value)
    {
        var target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            llv(_Ptr, value);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static ggcl.detail.bru* lpm(ggcl.detail.bru* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Identity pass-through.
    /// </summary>
    internal static ggcl.boa* lpo(ggcl.boa* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same as lpe, with the unused first parameter named self.
    /// </summary>
    internal static void lpq(std.bpq* self, Aid.Algorithm* _Ptr, Aid.Algorithm* value)
    {
        var target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            llq(_Ptr, value);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// Same as lpf, with the unused first parameter named self.
    /// </summary>
    internal static void lpr(std.bpt* self, std.bnw* _Ptr, std.bnw* value)
    {
        var target = _Ptr;
        bool constructed = false;
        try
        {
            if (_Ptr == null)
            {
                constructed = true;
                return;
            }
            llv(_Ptr, value);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(target, _Ptr);
            }
        }
    }

    /// <summary>
    /// Returns the address, not the value, of the 32-bit unsigned field at byte offset 20 of self,
    /// so callers can write through it.
    /// </summary>
    internal static uint* pwt(std.kb* self)
    {
        return (uint*)((byte*)self + 20);
    }

    /// <summary>
    /// Reads the 32-bit unsigned value at byte offset 20 of self.
    /// </summary>
    internal static uint lpu(std.eh* self)
    {
        return *(uint*)((byte*)self + 20);
    }

    /// <summary>
    /// Returns result as given; neither self nor result is read or written.
    /// </summary>
    internal static std.yi* lpv(std.eg* self, std.yi* result)
    {
        return result;
    }

    /// <summary>
    /// Looks up a top-level window by class and title with the ANSI FindWindowA and hands the
    /// handle to ozo. Either string may be null to match any value; when no window matches,
    /// FindWindowA returns null and that null is what ozo receives.
    /// </summary>
    internal static CWnd* lpw(sbyte* lpszClassName, sbyte* lpszWindowName)
    {
        return ozo(FindWindowA(lpszClassName, lpszWindowName));
    }

    /// <summary>
    /// Reads the window handle stored at byte offset 32 of the CWnd and passes it to UpdateWindow;
    /// the return value of UpdateWindow is dropped.
    /// </summary>
    internal static void lpy(CWnd* window)
    {
        UpdateWindow(*(HWND__**)((byte*)window + 32));
    }

    /// <summary>
    /// Thin forward to the ANSI MessageBoxA, so both strings must be single-byte, null-terminated
    /// text.
    /// </summary>
    internal static int MessageBox(HWND__* hWnd, sbyte* lpText, sbyte* lpCaption, uint uType)
    {
        return MessageBoxA(hWnd, lpText, lpCaption, uType);
    }

    /// <summary>
    /// Forwards both strings to qds and returns its result unchanged.
    /// </summary>
    internal static sbyte* strstr(sbyte* _String, sbyte* _SubString)
    {
        return qds(_String, _SubString);
    }

    /// <summary>
    /// Finds the module that holds the named resource, passing type value 12, then loads the cursor
    /// from that module under the same name. app is not used.
    /// </summary>
    internal static HICON__* lqa(CWinApp* app, sbyte* lpszResourceName)
    {
        return LoadCursorA(AfxFindResourceHandle(lpszResourceName, 12), lpszResourceName);
    }

    /// <summary>
    /// The ID is cut to its low 16 bits before both the module lookup, with type value 14, and
    /// LoadIconW. For example, 0x10065 becomes 0x0065, so icon 101 is loaded. app is not used.
    /// </summary>
    internal static HICON__* lqb(CWinApp* app, uint nIDResource)
    {
        ushort resourceId = (ushort)nIDResource;
        return LoadIconW(AfxFindResourceHandle(resourceId, 14), resourceId);
    }

    /// <summary>
    /// Forwards to AfxGetStringManager and returns the manager it gives.
    /// </summary>
    internal static ATL.IAtlStringMgr* lqd()
    {
        return AfxGetStringManager();
    }

    /// <summary>
    /// Passes lrq's address to _atexit_m; lrq is not called here.
    /// </summary>
    internal static void lrp()
    {
        _atexit_m(&lrq);
    }

    /// <summary>
    /// Calls ian and only then sets ecz, so if ian throws, ecz keeps its previous value.
    /// </summary>
    internal static void lrr()
    {
        ian();
        ecz = true;
    }

    /// <summary>
    /// Passes ltf's address to _atexit_m; ltf is not called here.
    /// </summary>
    internal static void lte()
    {
        _atexit_m(&ltf);
    }

    /// <summary>
    /// Same as lrr: ecz is set only after ian returns normally.
    /// </summary>
    internal static void ltg()
    {
        ian();
        ecz = true;
    }

    /// <summary>
    /// Stores the holder pointer in the wrapper's first field and returns the wrapper. From then on
    /// the wrapper releases it: lts frees the holder's handle and deletes it.
    /// </summary>
    internal static ManagedXML.XmlNodeWrapper* lth(ManagedXML.XmlNodeWrapper* self, ManagedXML.Holder* holder)
    {
        *(ManagedXML.Holder**)self = holder;
        return self;
    }

    /// <summary>
    /// Stores the list holder in the wrapper's first field; lub later frees its handle and deletes
    /// it.
    /// </summary>
    internal static ManagedXML.XmlNodeListWrapper* lti(ManagedXML.XmlNodeListWrapper* self, ManagedXML.NodeListHolder* holder)
    {
        *(ManagedXML.NodeListHolder**)self = holder;
        return self;
    }

    /// <summary>
    /// Reads the XmlNode through the GCHandle slot at byte offset 4 of NodeHolder, the same offset
    /// lto, ltt, ltu and lts use.
    /// </summary>
    internal static object ltn(ManagedXML.NodeHolder* self)
    {
        return lvh((bui*)((byte*)self + 4));
    }

    /// <summary>
    /// Casts obj to XmlNode and makes it the handle's target. A null obj is accepted and clears the
    /// target; any other type throws InvalidCastException before the handle is touched.
    /// </summary>
    internal static void lto(ManagedXML.NodeHolder* self, object obj)
    {
        lvi((bui*)((byte*)self + 4), (System.Xml.XmlNode)obj);
    }

    /// <summary>
    /// A null holder pointer means nothing is held and the call does nothing. Otherwise the
    /// GCHandle is freed first and then the 8-byte holder is deleted; the pointer in the wrapper
    /// itself is left as it was.
    /// </summary>
    internal static void lts(ManagedXML.XmlNodeWrapper* self)
    {
        ManagedXML.NodeHolder* holder = *(ManagedXML.NodeHolder**)self;
        if (holder != null)
        {
            lvj((bui*)((byte*)holder + 4));
            delete(holder, 8u);
        }
    }

    /// <summary>
    /// NodeHolder teardown: the handle is always freed, and bit 0 of flags also deletes the 8-byte
    /// holder. flags 1 frees both; flags 0 leaves the memory in place.
    /// </summary>
    internal static void* ltt(ManagedXML.NodeHolder* self, uint flags)
    {
        lvj((bui*)((byte*)self + 4));
        if ((flags & 1) != 0)
        {
            delete(self, 8u);
        }

        return self;
    }

    /// <summary>
    /// Frees only the handle; the holder's memory stays allocated.
    /// </summary>
    internal static void ltu(ManagedXML.NodeHolder* self)
    {
        lvj((bui*)((byte*)self + 4));
    }

    /// <summary>
    /// Puts a fresh, empty GCHandle in the holder's first field through lvo; lvl and lvm need this
    /// live handle before they can use the slot.
    /// </summary>
    internal static ManagedXML.NodeListHolder* ltw(ManagedXML.NodeListHolder* self)
    {
        lvo((buj*)self);
        return self;
    }

    /// <summary>
    /// Like lts, but the NodeListHolder is 4 bytes with its handle at offset 0, so lvn frees it and
    /// delete gets size 4.
    /// </summary>
    internal static void lub(ManagedXML.XmlNodeListWrapper* self)
    {
        ManagedXML.NodeListHolder* holder = *(ManagedXML.NodeListHolder**)self;
        if (holder != null)
        {
            lvn((buj*)holder);
            delete(holder, 4u);
        }
    }

    /// <summary>
    /// Frees the list handle, and bit 0 of flags also deletes the 4-byte holder; returns self
    /// either way.
    /// </summary>
    internal static void* luc(ManagedXML.NodeListHolder* self, uint flags)
    {
        lvn((buj*)self);
        if ((flags & 1) != 0)
        {
            delete(self, 4u);
        }

        return self;
    }

    /// <summary>
    /// Frees only the list handle.
    /// </summary>
    internal static void lud(ManagedXML.NodeListHolder* self)
    {
        lvn((buj*)self);
    }

    /// <summary>
    /// Puts an empty handle in the EnumeratorHolder's first field through lvr; lvp later sets its
    /// target and lvq frees it.
    /// </summary>
    internal static ManagedXML.EnumeratorHolder* luf(ManagedXML.EnumeratorHolder* self)
    {
        lvr((buk*)self);
        return self;
    }

    /// <summary>
    /// Puts an empty handle in the DocumentHolder's first field through lvf; lvc reads it, lvd sets
    /// it and lve frees it.
    /// </summary>
    internal static ManagedXML.DocumentHolder* luh(ManagedXML.DocumentHolder* self)
    {
        lvf((buh*)self);
        return self;
    }

    /// <summary>
    /// A null holder does nothing; otherwise the document handle is freed and then the 4-byte
    /// holder is deleted.
    /// </summary>
    internal static void lui(ManagedXML.XmlDocumentWrapper* self)
    {
        ManagedXML.DocumentHolder* holder = *(ManagedXML.DocumentHolder**)self;
        if (holder != null)
        {
            lve((buh*)holder);
            delete(holder, 4u);
        }
    }

    /// <summary>
    /// The document handle is always freed; bit 0 of flags also deletes the 4-byte holder.
    /// </summary>
    internal static void* luj(ManagedXML.DocumentHolder* self, uint flags)
    {
        lve((buh*)self);
        if ((flags & 1) != 0)
        {
            delete(self, 4u);
        }

        return self;
    }

    /// <summary>
    /// Frees only the document handle.
    /// </summary>
    internal static void luk(ManagedXML.DocumentHolder* self)
    {
        lve((buh*)self);
    }

    /// <summary>
    /// Sets up the ParserHolder through lvv; lvs reads its target, and luq, lur and lus release it
    /// through lvu.
    /// </summary>
    internal static ManagedXML.ParserHolder* lup(ManagedXML.ParserHolder* self)
    {
        lvv((bul*)self);
        return self;
    }

    /// <summary>
    /// A null holder does nothing; otherwise lvu releases the parser slot and the 4-byte holder is
    /// deleted.
    /// </summary>
    internal static void luq(ManagedXML.ManagedXmlParserWrapper* self)
    {
        ManagedXML.ParserHolder* holder = *(ManagedXML.ParserHolder**)self;
        if (holder != null)
        {
            lvu((bul*)holder);
            delete(holder, 4u);
        }
    }

    /// <summary>
    /// lvu always runs; bit 0 of flags also deletes the 4-byte holder.
    /// </summary>
    internal static void* lur(ManagedXML.ParserHolder* self, uint flags)
    {
        lvu((bul*)self);
        if ((flags & 1) != 0)
        {
            delete(self, 4u);
        }

        return self;
    }

    /// <summary>
    /// Releases only the parser slot through lvu.
    /// </summary>
    internal static void lus(ManagedXML.ParserHolder* self)
    {
        lvu((bul*)self);
    }

    /// <summary>
    /// Turns the 32-bit value in the first field back into a GCHandle and returns its target as an
    /// XmlDocument. A null target gives null, and a target of another type throws
    /// InvalidCastException. A slot that lve has zeroed makes FromIntPtr throw
    /// InvalidOperationException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static System.Xml.XmlDocument lvc(buh* self)
    {
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        return (System.Xml.XmlDocument)handle.Target;
    }

    /// <summary>
    /// Replaces the target of the existing handle without allocating a new one; the handle keeps
    /// the document reachable until lve frees it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static buh* lvd(buh* self, System.Xml.XmlDocument value)
    {
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        handle.Target = value;
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void lve(buh* self)
    {
        // Frees the handle and then zeroes the slot, so a later read or second free fails in
        // FromIntPtr with InvalidOperationException instead of resolving a freed handle value.
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static buh* lvf(buh* self)
    {
        // Allocates a normal, strong GCHandle with a null target and stores its value in 32 bits;
        // IntPtr.ToInt32 throws OverflowException if that value does not fit.
        System.IntPtr handle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *(int*)self = handle.ToInt32();
        return self;
    }

    /// <summary>
    /// Reads the node target exactly as lvh does; a non-XmlNode target throws InvalidCastException.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static System.Xml.XmlNode lvg(bui* self)
    {
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        return (System.Xml.XmlNode)handle.Target;
    }

    /// <summary>
    /// Resolves the 32-bit slot to its GCHandle and casts the target to XmlNode; null comes back as
    /// null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static System.Xml.XmlNode lvh(bui* self)
    {
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        return (System.Xml.XmlNode)handle.Target;
    }

    /// <summary>
    /// Sets the node handle's target in place; the node stays reachable until lvj frees the handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static bui* lvi(bui* self, System.Xml.XmlNode value)
    {
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        handle.Target = value;
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void lvj(bui* self)
    {
        // Frees the node handle and zeroes the slot, so the slot cannot be resolved again.
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecuritySafeCritical]
    internal static bui* lvk(bui* self)
    {
        // Allocates an empty strong handle for a node and stores it as a 32-bit value.
        System.IntPtr handle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *(int*)self = handle.ToInt32();
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static System.Xml.XmlNodeList lvl(buj* self)
    {
        // Returns the handle's target cast to XmlNodeList.
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        return (System.Xml.XmlNodeList)handle.Target;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static buj* lvm(buj* self, System.Xml.XmlNodeList value)
    {
        // Sets the list handle's target without reallocating it.
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        handle.Target = value;
        return self;
    }

    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void lvn(buj* self)
    {
        // Frees the list handle and zeroes the slot.
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static buj* lvo(buj* self)
    {
        // Allocates an empty strong handle for a node list and stores it in 32 bits.
        System.IntPtr handle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *(int*)self = handle.ToInt32();
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static buk* lvp(buk* self, System.Collections.IEnumerator value)
    {
        // Sets the enumerator handle's target in place.
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        handle.Target = value;
        return self;
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static void lvq(buk* self)
    {
        // Frees the enumerator handle and zeroes the slot.
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        handle.Free();
        *(int*)self = 0;
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static buk* lvr(buk* self)
    {
        // Allocates an empty strong handle for an enumerator and stores it in 32 bits.
        System.IntPtr handle = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(null));
        *(int*)self = handle.ToInt32();
        return self;
    }

    [System.Security.SecuritySafeCritical]
    internal static ManagedXML.ManagedXMLParser lvs(bul* self)
    {
        // Resolves the slot and casts its target to ManagedXMLParser; a null target returns null,
        // and any other type throws InvalidCastException.
        var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*(int*)self));
        return (ManagedXML.ManagedXMLParser)handle.Target;
    }
}
