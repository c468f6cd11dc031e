internal partial class Module1 {
    /// <summary>
    /// Runs knd on the element at _Ptr; the allocator argument is not used.
    /// </summary>
    internal static unsafe void kli(std.bda* _Al, Scripting.Answer.Value* _Ptr) {
        knd(_Ptr);
    }
    internal static unsafe void klj(std.yi* allocator, char* _Ptr) {
    }
    /// <summary>
    /// Copies one character from value into _Ptr; a null _Ptr leaves nothing written.
    /// </summary>
    internal static unsafe void klk(std.jx* allocator, char* _Ptr, char* value) {
        if (_Ptr != null) {
            *_Ptr = *value;
        }
    }
    /// <summary>
    /// Moves the byte span between _First and _Last to _Dest with memmove, so overlapping ranges
    /// are handled, and returns the address just past the last copied slot. With a 32-bit layout,
    /// three pointer slots span 12 bytes, and the result is _Dest plus 12 bytes, which is three
    /// slots on.
    /// </summary>
    internal static unsafe char** kll(char** _First, char** _Last, char** _Dest, std.bdw* _Al) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (char**)((int)byteCount + (nint)_Dest);
    }
    internal static unsafe void kln(char** _First, char** _Last, std.bdw* _Al) {
    }
    internal static unsafe std.bcv* klt(std.bcv* self, std.bcv* other, std._Nil nil) {
        return other;
    }
    internal static unsafe std.bcv* qbw(std.bcx* self) {
        return (std.bcv*)self;
    }
    /// <summary>
    /// Element count is the byte distance from begin (offset 0) to end (offset 4) divided by 88,
    /// the element size also passed to hgg in kma and kme; a span of 176 bytes gives 2.
    /// </summary>
    internal static unsafe uint klv(std.bcu* vector) {
        return (uint)((*(int*)((nint)vector + 4) - *(int*)vector) / 88);
    }
    /// <summary>
    /// Builds an iterator from the end pointer at offset 4, while klx uses the begin pointer at
    /// offset 0.
    /// </summary>
    internal static unsafe std.apv* klw(std.bcu* vector, std.apv* result) {
        *(int*)result = *(int*)((nint)vector + 4);
        return result;
    }
    internal static unsafe std.apv* klx(std.bcu* vector, std.apv* result) {
        *(int*)result = *(int*)vector;
        return result;
    }
    /// <summary>
    /// Forwards to the six-argument overload with 0 and uint.MaxValue as the final two arguments.
    /// </summary>
    internal static unsafe std.eg* jdn(std.eg* self, uint _Off, uint _N0, std.eg* _Right) {
        return jdn(self, _Off, _N0, _Right, 0u, uint.MaxValue);
    }
    internal static unsafe std.bcv* qbx(std.bcy* self) {
        return (std.bcv*)self;
    }
    /// <summary>
    /// Stores _Parg as the iterator's only word; _Pvector is not recorded.
    /// </summary>
    internal static unsafe std.apv* kly(std.apv* iterator, Scripting.Answer.Value* _Parg, std._Container_base0* _Pvector) {
        *(int*)iterator = (int)_Parg;
        return iterator;
    }
    internal static unsafe std.bda* klz(std.bda* self, std.bda* _Al) {
        return self;
    }
    /// <summary>
    /// Passes the count with 88 as the per-element size, the same divisor klv uses to turn a byte
    /// span back into a count.
    /// </summary>
    internal static unsafe Scripting.Answer.Value* kma(std.bcv* vector, uint _Count) {
        return (Scripting.Answer.Value*)hgg(_Count, 88u, true);
    }
    /// <summary>
    /// Gives the slot at offset 4 (the end pointer); qbv gives offset 0 (the begin pointer), the
    /// same layout klv reads.
    /// </summary>
    internal static unsafe Scripting.Answer.Value** qbu(std.bcx* self) {
        return (Scripting.Answer.Value**)((nint)self + 4);
    }
    internal static unsafe Scripting.Answer.Value** qbv(std.bcx* self) {
        return (Scripting.Answer.Value**)self;
    }
    internal static unsafe std.bcz* qby(std.bcx* self) {
        return (std.bcz*)self;
    }
    /// <summary>
    /// Returns the same constant as kmd, kmg and kmh, whatever argument it gets.
    /// </summary>
    internal static unsafe uint kmc(std.bcu* vector) {
        return 48806446u;
    }
    internal static unsafe std.bcz* qbz(std.bcy* self) {
        return (std.bcz*)self;
    }
    internal static unsafe uint kmd(std.bcv* vector, std._Nil nil) {
        return 48806446u;
    }
    internal static unsafe Scripting.Answer.Value* kme(std.bda* allocator, uint _Count) {
        return (Scripting.Answer.Value*)hgg(_Count, 88u, true);
    }
    internal static unsafe std.bda* kmf(std.bda* self, std.bda* other) {
        return self;
    }
    internal static unsafe uint kmg(std.bda* _Al) {
        return 48806446u;
    }
    internal static unsafe uint kmh(std.bda* allocator) {
        return 48806446u;
    }
    internal static unsafe void kmp(std.ayi* _Al, std.arv* _Ptr, std.piecewise_construct_t* piecewise, std.bcj* keyArgs, std.ei* valueArgs) {
        knt(_Al, _Ptr, piecewise, keyArgs, valueArgs);
    }
    /// <summary>
    /// Copies value into the node at _Ptr through koc. A null _Ptr counts as done, so nothing is
    /// freed. If koc throws, constructed stays false, and the finally block hands node and _Ptr,
    /// the same address, to the two-argument delete before the exception continues.
    /// </summary>
    internal static unsafe void kmq(std.ayi* _Al, std.arv* _Ptr, std.arv* value) {
        std.arv* node = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr == null) {
                constructed = true;
                return;
            }
            koc(_Ptr, value);
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)node, (void*)_Ptr);
            }
        }
    }
    internal static unsafe void kmr(std.bda* allocator, Scripting.Answer.Value* _Ptr) {
        knd(_Ptr);
    }
    internal static unsafe char* kms(char* _Arg) {
        return _Arg;
    }
    internal static unsafe void kmt(std.yi* _Al, char* _Ptr, char* value) {
        if (_Ptr != null) {
            *_Ptr = *value;
        }
    }
    internal static unsafe char** kmu(char** _Src) {
        return _Src;
    }
    internal static unsafe char** kmv(char** _First, char** _Last, char** _Dest, std.bdw* _Al) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (char**)((int)byteCount + (nint)_Dest);
    }
    internal static unsafe char*** kmw(char*** _Dest, char** _Src) {
        *(int*)_Dest = (int)_Src;
        return _Dest;
    }
    internal static unsafe void kmy(char** first, char** last, std.bdw* allocator, std.dq tag) {
    }
    /// <summary>
    /// Zeroes the words at offsets 0, 4 and 8, so begin and end are both null and klv would report
    /// 0 elements.
    /// </summary>
    internal static unsafe std.bcx* kmz(std.bcx* self, std.bcv* _Al) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe Scripting.Answer.Value* kna(std.bcu* vector, std.apv _First, std.apv _Last, Scripting.Answer.Value* _Ptr) {
        return koa(_First, _Last, _Ptr, (std.bcv*)vector);
    }
    internal static unsafe std.bcv* knb(std.bcv* self, std.bda* _Right) {
        return self;
    }
    /// <summary>
    /// Runs knd on the value first, then frees its 88 bytes only when bit 0 of flags is set. With
    /// flags 0 the memory stays allocated, and the caller still owns it. The pointer is returned
    /// either way.
    /// </summary>
    internal static unsafe void* knc(Scripting.Answer.Value* value, uint flags) {
        knd(value);
        if ((flags & 1u) != 0u) {
            delete((void*)value, 88u);
        }
        return (void*)value;
    }
    /// <summary>
    /// Steps the offset held at +4 back by one; the container pointer at +0 is untouched.
    /// </summary>
    internal static unsafe std.apu* kne(std.apu* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)iterator + 4) - 1;
        return iterator;
    }
    internal static unsafe std.apu* knf(std.apu* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)iterator + 4) + 1;
        return iterator;
    }
    /// <summary>
    /// Compares only the offsets at +4, so iterators over different containers with equal offsets
    /// count as equal.
    /// </summary>
    internal static unsafe bool kng(std.bek* left, std.bek* _Right) {
        return *(int*)((nint)left + 4) != *(int*)((nint)_Right + 4);
    }
    internal static unsafe bool knh(std.bek* left, std.bek* _Right) {
        return *(int*)((nint)left + 4) == *(int*)((nint)_Right + 4);
    }
    /// <summary>
    /// Fills the container pointer at +0 and the offset at +4; knn does the same for the other
    /// iterator type.
    /// </summary>
    internal static unsafe std.apu* knk(std.apu* iterator, uint _Off, std._Container_base12* _Pdeque) {
        *(int*)iterator = (int)_Pdeque;
        *(int*)((nint)iterator + 4) = (int)_Off;
        return iterator;
    }
    internal static unsafe std.bek* knl(std.bek* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)iterator + 4) - 1;
        return iterator;
    }
    internal static unsafe std.bek* knm(std.bek* iterator) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)iterator + 4) + 1;
        return iterator;
    }
    internal static unsafe std.bek* knn(std.bek* iterator, uint _Off, std._Container_base12* _Pdeque) {
        *(int*)iterator = (int)_Pdeque;
        *(int*)((nint)iterator + 4) = (int)_Off;
        return iterator;
    }
    /// <summary>
    /// Measures the distance with koq first and calls hok with that count. The input-iterator
    /// overload then walks the same range. The iterators are passed by value, so counting does not
    /// move the copies used afterwards.
    /// </summary>
    internal static unsafe void kns(std.eg* target, std.apu _First, std.apu _Last, std.forward_iterator_tag forwardTag) {
        uint count = (uint)koq(_First, _Last);
        hok(target, count);
        std.input_iterator_tag inputTag = default(std.input_iterator_tag);
        kns(target, _First, _Last, inputTag);
    }
    internal static unsafe void knu(std.ayi* allocator, std.arv* _Ptr, std.arv* value) {
        std.arv* node = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr == null) {
                constructed = true;
                return;
            }
            koc(_Ptr, value);
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)node, (void*)_Ptr);
            }
        }
    }
    internal static unsafe void knv(std.yi* allocator, char* _Ptr, char* value) {
        if (_Ptr != null) {
            *_Ptr = *value;
        }
    }
    internal static unsafe std._Really_trivial_ptr_iterator_tag* knw(std._Really_trivial_ptr_iterator_tag* self, char*** first, char*** last) {
        return self;
    }
    internal static unsafe char** knx(char** _First, char** _Last, char** _Dest, std.bdw* allocator, std._Really_trivial_ptr_iterator_tag iteratorTag, std.dq tag) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (char**)((int)byteCount + (nint)_Dest);
    }
    internal static unsafe std.bcv* kny(std.bcv* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Resets all three words to zero; the _Val1 argument is not stored.
    /// </summary>
    internal static unsafe std.bcy* knz(std.bcy* self, std._One_then_variadic_args_t tag, std.bcv* _Val1) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe std.bda* kob(std.bda* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Subtracts the offsets as unsigned numbers and reinterprets the result as signed. A left
    /// offset of 3 and a right offset of 5 give 0xFFFFFFFE, which becomes -2.
    /// </summary>
    internal static unsafe int kod(std.apu* left, std.bek* _Right) {
        uint rightOffset = (uint)(*(int*)((nint)_Right + 4));
        uint leftOffset = (uint)(*(int*)((nint)left + 4));
        return (int)(leftOffset - rightOffset);
    }
    /// <summary>
    /// Reads through the iterator as if it were the other iterator type, which kom handles.
    /// </summary>
    internal static unsafe char* kof(std.apu* iterator) {
        return kom((std.bek*)iterator);
    }
    internal static unsafe std.bcz* kog(std.bcz* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe std.bcv* koh(std.bcv* self, std.bcv* _Right) {
        return self;
    }
    internal static unsafe char* koi(std.dg* iterator) {
        return (char*)*(int*)iterator;
    }
    internal static unsafe char* koj(char* _Ptr) {
        return _Ptr;
    }
    /// <summary>
    /// Moves the offset by _Off, which may be negative to step back.
    /// </summary>
    internal static unsafe std.apu* kok(std.apu* iterator, int _Off) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)iterator + 4) + _Off;
        return iterator;
    }
    internal static unsafe int kol(std.bek* left, std.bek* _Right) {
        uint rightOffset = (uint)(*(int*)((nint)_Right + 4));
        uint leftOffset = (uint)(*(int*)((nint)left + 4));
        return (int)(leftOffset - rightOffset);
    }
    internal static unsafe std.bek* kon(std.bek* iterator, int _Off) {
        *(int*)((nint)iterator + 4) = *(int*)((nint)iterator + 4) + _Off;
        return iterator;
    }
    /// <summary>
    /// Same memmove copy as kll, but over characters. Char is two bytes in C#, so copying five
    /// characters moves 10 bytes, and the result is _Dest plus 10 bytes.
    /// </summary>
    internal static unsafe char* koo(char* _First, char* _Last, char* _Dest) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (char*)((int)byteCount + (nint)_Dest);
    }
    /// <summary>
    /// Builds the pair in place by passing both argument packs, plus default tag values, to kpf.
    /// </summary>
    internal static unsafe std.arv* kor(std.arv* node, std.piecewise_construct_t piecewise, std.bcj* _Val1, std.ei* _Val2) {
        std.ee firstTag = default(std.ee);
        std.ef secondTag = default(std.ef);
        kpf(node, _Val1, _Val2, secondTag, firstTag);
        return node;
    }
    internal static unsafe std.bcj* kos(std.bcj* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Reads the tuple's first word as a pointer to the stored string.
    /// </summary>
    internal static unsafe std.eg* kot(std.bcj* _Tuple) {
        return (std.eg*)*(int*)_Tuple;
    }
    internal static unsafe char** kou(char** _First, char** _Last, char** _Dest) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (char**)((int)byteCount + (nint)_Dest);
    }
    internal static unsafe Scripting.Answer.Value* kow(Scripting.Answer.Value* _Src) {
        return _Src;
    }
    /// <summary>
    /// Writes _Src into the first 32-bit word of _Dest, which is how these helpers store every
    /// pointer.
    /// </summary>
    internal static unsafe Scripting.Answer.Value** koy(Scripting.Answer.Value** _Dest, Scripting.Answer.Value* _Src) {
        *(int*)_Dest = (int)_Src;
        return _Dest;
    }
    internal static unsafe std.bcv* koz(std.bcv* _Arg) {
        return _Arg;
    }
    internal static unsafe Scripting.Answer.Value* kpa(std.apv* iterator) {
        return (Scripting.Answer.Value*)*(int*)iterator;
    }
    internal static unsafe std.dg* kpb(std.dg* iterator, char* _Right) {
        *(int*)iterator = (int)_Right;
        return iterator;
    }
    internal static unsafe std._Really_trivial_ptr_iterator_tag* kpc(std._Really_trivial_ptr_iterator_tag* self, char** first, char** last) {
        return self;
    }
    internal static unsafe char* kpd(char* _First, char* _Last, char* _Dest, std._Trivially_copyable_ptr_iterator_tag tag) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (char*)((int)byteCount + (nint)_Dest);
    }
    internal static unsafe char* kpi(char* _First, char* _Last, char* _Dest) {
        uint byteCount = (uint)(int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, byteCount);
        return (char*)((int)byteCount + (nint)_Dest);
    }
    /// <summary>
    /// Same guarded copy as kmq, using kpn for the element type. kpl and kpm below repeat this
    /// pattern unchanged.
    /// </summary>
    internal static unsafe void kpj(std.bcv* allocator, Scripting.Answer.Value* _Ptr, Scripting.Answer.Value* value) {
        Scripting.Answer.Value* target = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr == null) {
                constructed = true;
                return;
            }
            kpn(_Ptr, value);
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }
    internal static unsafe Scripting.Answer.Value* kpk(Scripting.Answer.Value* _Arg) {
        return _Arg;
    }
    internal static unsafe void kpl(std.bda* _Al, Scripting.Answer.Value* _Ptr, Scripting.Answer.Value* value) {
        Scripting.Answer.Value* target = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr == null) {
                constructed = true;
                return;
            }
            kpn(_Ptr, value);
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }
    internal static unsafe void kpm(std.bda* allocator, Scripting.Answer.Value* _Ptr, Scripting.Answer.Value* value) {
        Scripting.Answer.Value* target = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr == null) {
                constructed = true;
                return;
            }
            kpn(_Ptr, value);
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }
    internal static unsafe std.auw* kpq(std.auw* self, std.auw* other, std._Nil nil) {
        return other;
    }
    internal static unsafe std.ayb* kpr(std.ayb* self, std.ayb* _Al) {
        return self;
    }
    internal static unsafe std.ayb* kps(std.ayb* self, std.ayb* other) {
        return self;
    }
    /// <summary>
    /// Empties the three-word header at offsets 0, 4 and 8, as kmz does for the other vector type.
    /// </summary>
    internal static unsafe std.auz* kpt(std.auz* self, std.auw* _Al) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Forwards to kpy, passing the vector itself as the allocator argument.
    /// </summary>
    internal static unsafe Scripting.AtomicTest* kpu(std.aro* vector, std.aow _First, std.aow _Last, Scripting.AtomicTest* _Ptr) {
        return kpy(_First, _Last, _Ptr, (std.auw*)vector);
    }
    internal static unsafe std.auw* kpv(std.auw* self, std.ayb* _Right) {
        return self;
    }
    internal static unsafe std.auw* kpw(std.auw* _Arg) {
        return _Arg;
    }
    internal static unsafe std.axz* kpx(std.axz* self, std._One_then_variadic_args_t tag, std.auw* _Val1) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe std.ayb* kpz(std.ayb* _Arg) {
        return _Arg;
    }
    internal static unsafe std.aya* kqa(std.aya* self) {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(int*)((nint)self + 8) = 0;
        return self;
    }
    internal static unsafe std.auw* kqb(std.auw* self, std.auw* _Right) {
        return self;
    }
    internal static unsafe std.auw* kqd(std.auw* _Arg) {
        return _Arg;
    }
    /// <summary>
    /// Guarded copy through klo. A null _Ptr returns at once, and a throwing klo triggers the
    /// delete in the finally block.
    /// </summary>
    internal static unsafe void kqg(std.auw* allocator, Scripting.AtomicTest* _Ptr, Scripting.AtomicTest* value) {
        Scripting.AtomicTest* target = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr == null) {
                constructed = true;
                return;
            }
            klo(_Ptr, value);
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }
    internal static unsafe Scripting.AtomicTest* kqh(Scripting.AtomicTest* _Arg) {
        return _Arg;
    }
    internal static unsafe void kqi(std.ayb* _Al, Scripting.AtomicTest* _Ptr, Scripting.AtomicTest* value) {
        Scripting.AtomicTest* target = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr == null) {
                constructed = true;
                return;
            }
            klo(_Ptr, value);
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }
    internal static unsafe void kqj(std.ayb* allocator, Scripting.AtomicTest* _Ptr, Scripting.AtomicTest* value) {
        Scripting.AtomicTest* target = _Ptr;
        bool constructed = false;
        try {
            if (_Ptr == null) {
                constructed = true;
                return;
            }
            klo(_Ptr, value);
            constructed = true;
        } finally {
            if (!constructed) {
                delete((void*)target, (void*)_Ptr);
            }
        }
    }
    /// <summary>
    /// Registers krv with _atexit_m so it runs when the process shuts down. ktk, kwi and kyo do the
    /// same with their own functions.
    /// </summary>
    internal static unsafe void kru() {
        _atexit_m((delegate*<void>)(&krv));
    }
    /// <summary>
    /// Calls ian, then sets ecz to true.
    /// </summary>
    internal static unsafe void krw() {
        ian();
        ecz = true;
    }
    /// <summary>
    /// Stores the result of pap in eln. kry stores it in elj, and krz stores paq's result in ell.
    /// </summary>
    internal static unsafe void krx() {
        eln = pap();
    }
    internal static unsafe void kry() {
        elj = pap();
    }
    internal static unsafe void krz() {
        ell = paq();
    }
    internal static unsafe void ktk() {
        _atexit_m((delegate*<void>)(&ktl));
    }
    internal static unsafe void ktm() {
        ian();
        ecz = true;
    }
    /// <summary>
    /// The list keeps a pointer to its vector at offset 12. The count is (end - begin) &gt;&gt; 2
    /// because the elements are 4 bytes; begin 0x1000 and end 0x100C give 12 &gt;&gt; 2 = 3.
    /// Subtraction binds tighter than the shift, so the difference is shifted, not the end alone.
    /// </summary>
    internal static unsafe uint kto(NetParamLib.ParameterList* list) {
        std.bhf* parameters = (std.bhf*)*(int*)((nint)list + 12);
        return (uint)(*(int*)((nint)parameters + 4) - *(int*)parameters >> 2);
    }
    /// <summary>
    /// Frees the mediator's GCHandle through ktw, treating the mediator's first word as the handle
    /// slot.
    /// </summary>
    internal static unsafe void ktq(NetParamLib.UnmanagedDelegateMediator* mediator) {
        ktw((bhg*)mediator);
    }
    /// <summary>
    /// Works on the member at offset 80: kub runs first, then pak on the same address.
    /// </summary>
    internal static unsafe void kts(std.im* self) {
        std.im* member = (std.im*)((nint)self + 80);
        kub(member);
        pak((std.kg*)member);
    }
    internal static unsafe uint ktt(std.bhf* vector) {
        return (uint)(*(int*)((nint)vector + 4) - *(int*)vector >> 2);
    }
    /// <summary>
    /// The first 32-bit word of handle holds a GCHandle as an integer. The delegate is recovered
    /// from its Target, so ktx must have allocated the handle before this is called.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe NetDataLib.ByteArrayIndexDelegate ktu(bhg* handle) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (NetDataLib.ByteArrayIndexDelegate)gcHandle.Target;
    }
    /// <summary>
    /// Replaces the target of the existing GCHandle; the slot keeps the same handle value.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe bhg* ktv(bhg* handle, NetDataLib.ByteArrayIndexDelegate t) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Target = t;
        return handle;
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void ktw(bhg* handle) {
        nint pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Free();
        *(int*)handle = 0;
    }
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe bhg* ktx(bhg* handle) {
        System.IntPtr pointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)handle = (int)pointer.ToPointer();
        return handle;
    }
    /// <summary>
    /// Returns the end-pointer slot at offset 4; kug returns the begin slot at offset 0.
    /// </summary>
    internal static unsafe NetParamLib.Parameter*** kuf(std.bhi* vector) {
        return (NetParamLib.Parameter***)((nint)vector + 4);
    }
    internal static unsafe NetParamLib.Parameter*** kug(std.bhi* vector) {
        return (NetParamLib.Parameter***)vector;
    }
    internal static unsafe std.bhj* kui(std.bhi* self) {
        return (std.bhj*)self;
    }
    internal static unsafe std.bhj* kuk(std.bhk* self) {
        return (std.bhj*)self;
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe NetParamLib.UnmanagedDelegateMediator* kut(NetParamLib.UnmanagedDelegateMediator* input) {
        return input;
    }
    internal static unsafe void kwi() {
        _atexit_m((delegate*<void>)(&kwj));
    }
    internal static unsafe void kwk() {
        ian();
        ecz = true;
    }
    /// <summary>
    /// A negative HRESULT means failure under COM rules, and it goes to _com_issue_error; zero and
    /// positive codes return normally.
    /// </summary>
    internal static void kwl(int hr) {
        if (hr < 0) {
            _com_issue_error(hr);
        }
    }
    /// <summary>
    /// Shares the string data rather than copying it. The pointer is copied, and the reference
    /// count 8 bytes into the data block goes up atomically. A null data pointer is copied without
    /// any count change.
    /// </summary>
    internal static unsafe _bstr_t* kwm(_bstr_t* self, _bstr_t* s) {
        int data = *(int*)s;
        *(int*)self = data;
        if (data != 0) {
            InterlockedIncrement((int*)(data + 8));
        }
        return self;
    }
    /// <summary>
    /// Adds a reference to the current data block if there is one.
    /// </summary>
    internal static unsafe void kwn(_bstr_t* self) {
        uint data = (uint)(*(int*)self);
        if (data != 0u) {
            InterlockedIncrement((int*)(data + 8u));
        }
    }
    /// <summary>
    /// Increments the count at offset 8 atomically, then reads the field again to return it.
    /// </summary>
    internal static unsafe uint kwo(_bstr_t.Data_t* data) {
        _bstr_t.Data_t* refCount = (_bstr_t.Data_t*)((nint)data + 8);
        InterlockedIncrement((int*)refCount);
        return (uint)(*(int*)refCount);
    }
    /// <summary>
    /// VariantInit runs first so the destination holds an empty variant. VariantCopy clears its
    /// destination before copying and must not see uninitialised memory. A failing copy goes to
    /// _com_issue_error.
    /// </summary>
    internal static unsafe _variant_t* kwp(_variant_t* self, _variant_t* varSrc) {
        VariantInit((tagVARIANT*)self);
        int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
        if (hr < 0) {
            _com_issue_error(hr);
        }
        return self;
    }
    internal static unsafe int kwt(NetParamLib.ParameterList* list) {
        std.bhf* parameters = (std.bhf*)*(int*)((nint)list + 12);
        return *(int*)((nint)parameters + 4) - *(int*)parameters >> 2;
    }
    /// <summary>
    /// Hands over the buffer: returns the pointer and zeroes the holder, so a later kwz on the
    /// holder passes 0 rather than this buffer to pav.
    /// </summary>
    internal static unsafe sbyte* kwx(msclr.interop.details.bin* holder) {
        int buffer = *(int*)holder;
        *(int*)holder = 0;
        return (sbyte*)buffer;
    }
    internal static unsafe sbyte* kwy(msclr.interop.details.bin* holder) {
        return (sbyte*)*(int*)holder;
    }
    /// <summary>
    /// Passes whatever pointer the holder still has to pav; it does not zero the slot.
    /// </summary>
    internal static unsafe void kwz(msclr.interop.details.bin* holder) {
        pav(*(int*)holder);
    }
    /// <summary>
    /// Stores the buffer from pea(_size) into the holder, replacing any earlier pointer without
    /// releasing it.
    /// </summary>
    internal static unsafe msclr.interop.details.bin* kxa(msclr.interop.details.bin* holder, uint _size) {
        *(int*)holder = (int)pea(_size);
        return holder;
    }
    /// <summary>
    /// Returns the 32-bit field at offset 16 of the string object.
    /// </summary>
    internal static unsafe uint kxb(std.eh* str) {
        return (uint)(*(int*)((nint)str + 16));
    }
    /// <summary>
    /// Wraps the CRT _localtime64, whose result points to a buffer that later calls overwrite, so
    /// copy the fields before calling again.
    /// </summary>
    internal static unsafe tm* kxc(long* _Time) {
        return _localtime64(_Time);
    }
    internal static unsafe long kxd(long* _Time) {
        return _time64(_Time);
    }
    internal static unsafe void kyo() {
        _atexit_m((delegate*<void>)(&kyp));
    }
    internal static unsafe void kyq() {
        ian();
        ecz = true;
    }
    /// <summary>
    /// Flag bits live in the word at offset 172. kyr through kyw each test one bit, from 1 to 32,
    /// and return the masked value, not 0 or 1. With bit 2 set, kyt returns 4.
    /// </summary>
    internal static unsafe int kyr(CWinApp* app) {
        return *(int*)((nint)app + 172) & 1;
    }
    internal static unsafe int kys(CWinApp* app) {
        return *(int*)((nint)app + 172) & 2;
    }
    internal static unsafe int kyt(CWinApp* app) {
        return *(int*)((nint)app + 172) & 4;
    }
    internal static unsafe int kyu(CWinApp* app) {
        return *(int*)((nint)app + 172) & 8;
    }
    internal static unsafe int kyv(CWinApp* app) {
        return *(int*)((nint)app + 172) & 16;
    }
    internal static unsafe int kyw(CWinApp* app) {
        return *(int*)((nint)app + 172) & 32;
    }
    internal static unsafe uint kyx(CWinApp* app) {
        return 0u;
    }
    internal static unsafe void* kyy(CWinApp* app) {
        return null;
    }
    /// <summary>
    /// Returns a fixed 5000 for every app.
    /// </summary>
    internal static unsafe uint kyz(CWinApp* app) {
        return 5000u;
    }
    /// <summary>
    /// The instance handle is the word at offset 8 of the structure AfxGetModuleState returns.
    /// </summary>
    internal static unsafe HINSTANCE__* AfxGetInstanceHandle() {
        return (HINSTANCE__*)*(int*)((nint)AfxGetModuleState() + 8);
    }
    /// <summary>
    /// A null window gives a null handle; otherwise the handle comes from offset 32.
    /// </summary>
    internal static unsafe HWND__* kza(CWnd* window) {
        int handle;
        if (window == null) {
            handle = 0;
        } else {
            handle = *(int*)((nint)window + 32);
        }
        return (HWND__*)handle;
    }
    internal static unsafe _EXCEPTION_POINTERS* kzb(CSeException* exception) {
        return (_EXCEPTION_POINTERS*)*(int*)((nint)exception + 12);
    }
    /// <summary>
    /// Appends one line to ExceptionLog.txt. The path is relative, so the file sits in the
    /// process's current directory and is created if missing. The line has the long date, a space,
    /// the long time, a colon, then the message. The date and time come from two separate reads of
    /// the clock.
    /// </summary>
    internal static unsafe void kzs(CDumpHandleApp* app, sbyte* msg) {
        System.IO.StreamWriter sw;
        string message = new string(msg);
        sw = new System.IO.StreamWriter("ExceptionLog.txt", true);
        System.DateTime date;
        System.DateTime time = System.DateTime.Now;
        date = System.DateTime.Now;
        sw.WriteLine("{0} {1}:{2}", date.ToLongDateString(), time.ToLongTimeString(), message);
        sw.Close();
    }
    internal static unsafe void kzw() {
        esa = pap();
    }
    internal static unsafe void kzx() {
        ery = pap();
    }
    internal static unsafe void kzy() {
        erw = paq();
    }
    /// <summary>
    /// Builds the path from the character string through hcs, then returns the same object.
    /// </summary>
    internal static unsafe boost.filesystem.path* gex(boost.filesystem.path* path, char* s) {
        hcs((std.eg*)path, s);
        return path;
    }
    internal static unsafe ggcl.dummy_property_accessor* lab(ggcl.dummy_property_accessor* self, ggcl.dummy_property_accessor* x) {
        *(int*)self = *(int*)x;
        return self;
    }
    internal static unsafe ggcl.null_visitor* lac(ggcl.null_visitor* self, ggcl.null_visitor* x) {
        return self;
    }
    /// <summary>
    /// Copies an edge by converting the source's first word through pnv when it is nonzero. A zero
    /// source stays a null expression, so pnv never receives 0.
    /// </summary>
    internal static unsafe Aid.Edge* lad(Aid.Edge* self, Aid.Edge* e) {
        Aid.Expression* expression;
        uint source = (uint)(*(int*)e);
        if (source != 0u) {
            expression = pnv(source);
        } else {
            expression = null;
        }
        *(int*)self = (int)expression;
        return self;
    }
    internal static unsafe UnifiedScenarioExecuter.IFileDecrypter* laf(UnifiedManikinAdapter* adapter) {
        return (UnifiedScenarioExecuter.IFileDecrypter*)((nint)adapter + 264);
    }
    internal static unsafe std.eh* laj(OptionsManager* options) {
        return (std.eh*)((nint)options + 508);
    }
    internal static unsafe bool lak(OptionsManager* options) {
        return *(byte*)((nint)options + 532) != 0;
    }
    /// <summary>
    /// Hands the string field at offset 1064 and p to pux. lam uses offset 1088 and lan uses offset
    /// 1552.
    /// </summary>
    internal static unsafe void lal(SimTestManager* manager, std.eh* p) {
        pux((std.eh*)((nint)manager + 1064), p);
    }
    internal static unsafe void lam(SimTestManager* manager, std.eh* l) {
        pux((std.eh*)((nint)manager + 1088), l);
    }
    internal static unsafe void lan(SimTestManager* manager, std.eh* folder) {
        pux((std.eh*)((nint)manager + 1552), folder);
    }
    /// <summary>
    /// Writes the flag byte at offset 1453; lap writes the neighbouring byte at 1452.
    /// </summary>
    internal static unsafe void lao(SimTestManager* manager, bool v) {
        *(bool*)((nint)manager + 1453) = v;
    }
    internal static unsafe void lap(SimTestManager* manager, bool v) {
        *(bool*)((nint)manager + 1452) = v;
    }
    internal static unsafe std.aqw* laq(DrugListManager* manager) {
        return (std.aqw*)((nint)manager + 4);
    }
    internal static unsafe AFX_MSGMAP* lat(EulerApp* app) {
        return lau();
    }
    internal static bool lbd() {
        return erj;
    }
    internal static unsafe void StopMDNS() {
        hrr(mDNS);
    }
    /// <summary>
    /// Runs hiy on the manager, then frees its 72 bytes only if bit 0 of flags is set, as knc does
    /// with its 88 bytes.
    /// </summary>
    internal static unsafe void* lbf(CtgServerManager* manager, uint flags) {
        hiy(manager);
        if ((flags & 1u) != 0u) {
            delete((void*)manager, 72u);
        }
        return (void*)manager;
    }
    internal static unsafe void lbo(CrashDialog* dialog) {
        pkc((CDialog*)dialog);
    }
    /// <summary>
    /// Tracks how far a stream of keys has matched text. *index is the next position to match. It
    /// returns true, and resets to 0, when the last position matches. On a mismatch, a key equal to
    /// position 0 restarts the match at 1, and any other key resets to 0. For "ab": 'a' sets index
    /// 1, 'b' then reaches 2 and returns true. 'a' at index 1 fails 'b' but matches position 0, so
    /// index becomes 1 again.
    /// </summary>
    internal static unsafe bool lbr(sbyte key, ATL.ik* text, int* index) {
        if (pko((ATL.vo*)text, *index) == key) {
            *index = *index + 1;
            if (*index >= pjc((ATL.vo*)text)) {
                *index = 0;
                return true;
            }
            return false;
        }
        if (pko((ATL.vo*)text, 0) == key) {
            // A one-character text finishes on the restart match itself, so it reports true at
            // once instead of leaving index at 1.
            if (pjc((ATL.vo*)text) == 1) {
                *index = 0;
                return true;
            }
            *index = 1;
            return false;
        }
        *index = 0;
        return false;
    }
    /// <summary>
    /// Forwards to kzl, treating the EulerApp as a CDumpHandleApp.
    /// </summary>
    internal static unsafe int lbv(EulerApp* app, CException* e, tagMSG* pMsg) {
        return kzl((CDumpHandleApp*)app, e, pMsg);
    }
    /// <summary>
    /// Returns true without using type.
    /// </summary>
    internal static bool messageBeep(int type) {
        return true;
    }
    internal static unsafe std.gl* lcb(std.gl* self, Signal0* _Ptr) {
        *(int*)self = (int)_Ptr;
        return self;
    }
    /// <summary>
    /// Measures the string's length up to its terminator, then calls the four-argument overload.
    /// The empty check is needed because the do-while advances before testing, so on an empty
    /// string it would step past the terminator. "abc" stops at the terminator after 3 steps,
    /// giving a length of 3.
    /// </summary>
    internal static unsafe uint lcd(std.eh* str, sbyte* _Ptr, uint _Off) {
        sbyte* end;
        uint length;
        if (*_Ptr == 0) {
            length = 0u;
        } else {
            end = _Ptr;
            do {
                end = end + 1;
            } while (*end != 0);
            length = (uint)(int)((nint)end - (nint)_Ptr);
        }
        return lcd(str, _Ptr, _Off, length);
    }
    /// <summary>
    /// Measures the length the same way as lcd, then calls its own four-argument overload.
    /// </summary>
    internal static unsafe uint lce(std.eh* str, sbyte* _Ptr, uint _Off) {
        sbyte* end;
        uint length;
        if (*_Ptr == 0) {
            length = 0u;
        } else {
            end = _Ptr;
            do {
                end = end + 1;
            } while (*end != 0);
            length = (uint)(int)((nint)end - (nint)_Ptr);
        }
        return lce(str, _Ptr, _Off, length);
    }
    /// <summary>
    /// Measures the length the same way, then calls the four-argument lcf.
    /// </summary>
    internal static unsafe uint lcf(std.eh* str, sbyte* _Ptr, uint _Off) {
        sbyte* end;
        uint length;
        if (*_Ptr == 0) {
            length = 0u;
        } else {
            end = _Ptr;
            do {
                end = end + 1;
            } while (*end != 0);
            length = (uint)(int)((nint)end - (nint)_Ptr);
        }
        return lcf(str, _Ptr, _Off, length);
    }
}
