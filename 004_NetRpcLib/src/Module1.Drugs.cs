/*
 * Pointer-level helpers for native containers that are laid out as consecutive 32-bit words. The
 * growable arrays keep their start address in the first word, the end of the used elements in the
 * second and the end of reserved space in the third. Element access is therefore start plus index
 * times element size, and a count is the used byte span divided by that size. Iterator wrappers
 * hold one address in their first word: begin/end helpers copy the start or used-end word into
 * them, and increment helpers move it by the element size. The append helpers check capacity, grow
 * through a separate routine, then build the new element at the used end before moving that end
 * forward.
 */
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Native cdecl entry point taking an address and a 32-bit value. SetLastError lets a caller
    /// read the native error code through Marshal.GetLastWin32Error right after the call, and
    /// SuppressUnmanagedCodeSecurity skips the runtime's unmanaged-code permission stack walk on
    /// each call.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError=true, 
        CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* p0, uint p1);
    /// <summary>
    /// Single-argument overload of the same native name. The append helpers call delete from their
    /// finally blocks when building an element throws.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError=true, 
        CallingConvention=CallingConvention.Cdecl)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern void delete(void* p0);
    /// <summary>
    /// ThisCall passes p0 as the native object's this pointer. ipo relies on this routine returning
    /// 0 to mean a match against the byte string p1.
    /// </summary>
    [DllImport("", EntryPoint = "", SetLastError=true, 
        CallingConvention=CallingConvention.ThisCall)]
    [SuppressUnmanagedCodeSecurity]
    internal unsafe static extern int pct(ATL.ik* p0, sbyte* p1);
    /// <summary>
    /// Dereferences an aqt iterator by reinterpreting the address held in its first word as an aqm
    /// pointer; iqt does the same.
    /// </summary>
    internal unsafe static std.aqm* ill(std.aqt* self)
    {
        return (std.aqm*)(*(int*)self);
    }
    /// <summary>
    /// Indexes the 424-byte elements from the start word. For example, _Pos 2 gives start + 848.
    /// There is no range check, so _Pos must be below the element count.
    /// </summary>
    internal unsafe static DrugInformation* ilm(std.aqv* self, uint _Pos)
    {
        return (DrugInformation*)((int)(_Pos * 424u) + *(int*)self);
    }
    /// <summary>
    /// Same indexing with 280-byte elements, matching the stride that ilo and irf use for std.aqw.
    /// </summary>
    internal unsafe static DrugAdminInfo* iln(std.aqw* self, uint _Pos)
    {
        return (DrugAdminInfo*)((int)(_Pos * 280u) + *(int*)self);
    }
    /// <summary>
    /// Count is (used end − start) / 280; a used span of 840 bytes gives 3. An empty container has
    /// both words equal and yields 0.
    /// </summary>
    internal unsafe static uint ilo(std.aqw* self)
    {
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 280);
    }
    /// <summary>
    /// Releases every element and the buffer through irf, which leaves all three words zero.
    /// </summary>
    internal unsafe static void ilp(std.aqw* self)
    {
        irf(self);
    }
    /// <summary>
    /// Iterator inequality compares only the stored addresses, not the elements they point to; irg
    /// is the matching equality test.
    /// </summary>
    internal unsafe static bool ilq(std.aqx* self, std.aqx* _Right)
    {
        return !(*(int*)self == *(int*)_Right);
    }
    internal unsafe static CMediaAction* ils(std.aqy* self)
    {
        return (CMediaAction*)(*(int*)self);
    }
    /// <summary>
    /// Resets the iterator to a null address. Callers must assign it with the three-argument ilt
    /// overload before dereferencing it.
    /// </summary>
    internal unsafe static std.aqy* ilt(std.aqy* self)
    {
        *(int*)self = 0;
        return self;
    }
    internal unsafe static bool ilu(std.aqz* self, std.aqz* _Right)
    {
        return !(*(int*)self == *(int*)_Right);
    }
    /// <summary>
    /// The iterator's first word is a node address, and the ProbableEvent pointer sits 8 bytes into
    /// that node, as irp also assumes.
    /// </summary>
    internal unsafe static ProbableEvent** ilw(std.aqz* self)
    {
        return (ProbableEvent**)(*(int*)self + 8);
    }
    /// <summary>
    /// Returns the 32-bit count stored in the second word of the ara object.
    /// </summary>
    internal unsafe static uint ilx(std.ara* self)
    {
        return (uint)(*(int*)((byte*)self + 4));
    }
    /// <summary>
    /// Copies the ara object's first word into the caller-supplied iterator and returns that
    /// iterator, so the caller controls where it is stored.
    /// </summary>
    internal unsafe static std.aqz* ily(std.ara* self, std.aqz* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    /// <summary>
    /// Same node layout as ilw: the payload starts 8 bytes past the node address held in the
    /// iterator. irv is an identical accessor.
    /// </summary>
    internal unsafe static ManikinHardwareInterface3G.BaseboardPacket* imb(std.arb* self)
    {
        return (ManikinHardwareInterface3G.BaseboardPacket*)(*(int*)self + 8);
    }
    internal unsafe static uint imc(std.arc* self)
    {
        return (uint)(*(int*)((byte*)self + 4));
    }
    /// <summary>
    /// Both words are cleared before jhy runs, so jhy receives the object in a zeroed state. The
    /// pointer jhy returns becomes the first word, while the count in the second word stays 0.
    /// </summary>
    internal unsafe static std.arc* imf(std.arc* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)jhy(((std.auj*)self), 0, 0);
        return self;
    }
    internal unsafe static bool img(std.arf* self, std.arf* _Right)
    {
        return !(*(int*)self == *(int*)_Right);
    }
    internal unsafe static Scripting.Patient* imi(std.arf* self)
    {
        return *(Scripting.Patient**)self;
    }
    internal unsafe static std.arf* imj(std.arf* self)
    {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// End iterator: copies the used-end word at offset 4. iml is the begin counterpart and copies
    /// the start word.
    /// </summary>
    internal unsafe static std.aqi* imk(std.arh* self, std.aqi* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }
    internal unsafe static std.aqi* iml(std.arh* self, std.aqi* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    internal unsafe static void imm(std.aro* self)
    {
        isu(self);
    }
    /// <summary>
    /// ActiveDermal elements are 64 bytes, so the address is start + _Pos × 64; _Pos 3 gives start
    /// + 192.
    /// </summary>
    internal unsafe static DrugComboRpcHandler.ActiveDermal* imn(std.arp* self, uint _Pos)
    {
        return (DrugComboRpcHandler.ActiveDermal*)((int)(_Pos * 64u) + *(int*)self);
    }
    /// <summary>
    /// Because the stride is 64, the byte span is divided by shifting right 6 bits; 320 bytes gives
    /// 5.
    /// </summary>
    internal unsafe static uint imo(std.arp* self)
    {
        return (uint)(*(int*)((byte*)self + 4) - *(int*)self >> 6);
    }
    internal unsafe static void imp(std.arp* self)
    {
        isy(self);
    }
    /// <summary>
    /// 88-byte stride: _Pos 2 is start + 176. _Pos must be below the imr count.
    /// </summary>
    internal unsafe static DrugComboRpcHandler.ActiveNebulizer* imq(std.arq* self, uint _Pos)
    {
        return (DrugComboRpcHandler.ActiveNebulizer*)((int)(_Pos * 88u) + *(int*)self);
    }
    internal unsafe static uint imr(std.arq* self)
    {
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 88);
    }
    internal unsafe static void ims(std.arq* self)
    {
        isz(self);
    }
    /// <summary>
    /// 104-byte stride for ActiveInfusion; the imu count divides the span by the same size.
    /// </summary>
    internal unsafe static DrugComboRpcHandler.ActiveInfusion* imt(std.ars* self, uint _Pos)
    {
        return (DrugComboRpcHandler.ActiveInfusion*)((int)(_Pos * 104u) + *(int*)self);
    }
    internal unsafe static uint imu(std.ars* self)
    {
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 104);
    }
    internal unsafe static void imv(std.ars* self)
    {
        ita(self);
    }
    /// <summary>
    /// 24-byte stride; imx divides the used span by 24 to give the matching count.
    /// </summary>
    internal unsafe static std.eh* imw(std.art* self, uint _Pos)
    {
        return (std.eh*)((int)(_Pos * 24u) + *(int*)self);
    }
    internal unsafe static uint imx(std.art* self)
    {
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 24);
    }
    internal unsafe static void imy(std.art* self)
    {
        itb(self);
    }
    /// <summary>
    /// 28-byte stride; a used span of 84 bytes means ina reports 3 and valid positions are 0 to 2.
    /// </summary>
    internal unsafe static UnifiedManikinAdapterBase.NamedId* imz(std.aru* self, uint _Pos)
    {
        return (UnifiedManikinAdapterBase.NamedId*)((int)(_Pos * 28u) + *(int*)self);
    }
    internal unsafe static uint ina(std.aru* self)
    {
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 28);
    }
    internal unsafe static void inb(std.aru* self)
    {
        itd(self);
    }
    /// <summary>
    /// Begin iterator of std.aqn: copies the start word.
    /// </summary>
    internal unsafe static std.aqt* inc(std.aqn* self, std.aqt* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    internal unsafe static void ind(std.aqn* self)
    {
        itf(self);
    }
    /// <summary>
    /// Appends a copy of *_Val. The second word is the used end (held here in _Count), and the
    /// third is the capacity end, so equality between them means the buffer is full.
    /// </summary>
    internal unsafe static void ine(std.aqn* self, std.aqm* _Val)
    {
        uint _Count = (uint)(*(int*)((byte*)self + 4));
        std.aqm* _Ptr_containee;
        std.aqm* _Ptr_containee2;
        // Tests whether _Val points inside the container's own used range [start, used end). This
        // case needs special handling because growing the storage happens before the copy.
        if (!((uint)_Val >= _Count || (uint)_Val < (uint)(*(int*)self)))
        {
            // The position is taken before itg runs, so the source can be found again from the
            // buffer start afterwards. For example, an address 72 bytes past start gives position
            // 2.
            uint _Pos = (uint)(((int)_Val - *(int*)self) / 36);
            if ((int)_Count == *(int*)((byte*)self + 8))
            {
                // Reserves room for one more 36-byte element when the used end has reached the
                // capacity end.
                itg(self, 1u);
            }
            _Ptr_containee2 = (std.aqm*)(*(int*)((byte*)self + 4));
            if (_Ptr_containee2 != null)
            {
                // Builds the new element at the used end from start + _Pos × 36, which reads the
                // start word after growth rather than the address captured before it.
                qbs(_Ptr_containee2, (std.aqm*)((int)(_Pos * 36u) + *(int*)self));
            }
            *(int*)((byte*)self + 4) += 36;
        }
        else
        {
            // When _Val lies outside the container, the same capacity check and growth apply, but
            // the copy uses _Val directly.
            if ((int)_Count == *(int*)((byte*)self + 8))
            {
                itg(self, 1u);
            }
            _Ptr_containee = (std.aqm*)(*(int*)((byte*)self + 4));
            if (_Ptr_containee != null)
            {
                qbs(_Ptr_containee, _Val);
            }
            *(int*)((byte*)self + 4) += 36;
        }
    }
    /// <summary>
    /// Empty state: start, used end and capacity end are all null, so every count helper yields 0.
    /// </summary>
    internal unsafe static std.aqn* inf(std.aqn* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Node payload access: returns the address 8 bytes past the node held in the iterator.
    /// </summary>
    internal unsafe static std.arv* inh(std.aog* self)
    {
        return (std.arv*)(*(int*)self + 8);
    }
    internal unsafe static bool ini(std.aod* self, std.aod* _Right)
    {
        return !(*(int*)self == *(int*)_Right);
    }
    /// <summary>
    /// Both wrappers delegate to itt or itu on the sub-object that begins 4 bytes into std.arw,
    /// writing the resulting iterator into result.
    /// </summary>
    internal unsafe static std.aog* ink(std.arw* self, std.aog* result)
    {
        itt((std.ave*)((byte*)self + 4), result);
        return result;
    }
    internal unsafe static std.aog* inl(std.arw* self, std.aog* result)
    {
        itu((std.ave*)((byte*)self + 4), result);
        return result;
    }
    /// <summary>
    /// 96-byte elements, so a span of 288 bytes is 3 elements; ilg advances std.aqq iterators by
    /// the same 96.
    /// </summary>
    internal unsafe static uint inn(std.arx* self)
    {
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 96);
    }
    internal unsafe static std.aqq* ino(std.arx* self, std.aqq* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }
    internal unsafe static std.aqq* inp(std.arx* self, std.aqq* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    internal unsafe static void inq(std.arx* self)
    {
        iuc(self);
    }
    /// <summary>
    /// StateInfo elements are 60 bytes apart; _Pos 4 gives start + 240.
    /// </summary>
    internal unsafe static UnifiedScenarioExecuter.ExecuterManager.StateInfo* inr(std.ary* self, uint _Pos)
    {
        return (UnifiedScenarioExecuter.ExecuterManager.StateInfo*)((int)(_Pos * 60u) + *(int*)self);
    }
    internal unsafe static uint ins(std.ary* self)
    {
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 60);
    }
    internal unsafe static void inu(std.ary* self)
    {
        iud(self);
    }
    /// <summary>
    /// Payload 8 bytes into the node whose address the iterator holds.
    /// </summary>
    internal unsafe static UnifiedScenarioExecuter.ExecuterManager.ParameterSettingInfo* inw(std.arz* self)
    {
        return (UnifiedScenarioExecuter.ExecuterManager.ParameterSettingInfo*)(*(int*)self + 8);
    }
    internal unsafe static bool inx(std.aoi* self, std.aoi* _Right)
    {
        return !(*(int*)self == *(int*)_Right);
    }
    internal unsafe static uint inz(std.asa* self)
    {
        return (uint)(*(int*)((byte*)self + 4));
    }
    internal unsafe static std.arz* ioa(std.asa* self, std.arz* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    /// <summary>
    /// Same zero-then-initialise sequence as imf, but the first word comes from jiv.
    /// </summary>
    internal unsafe static std.asa* iod(std.asa* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)jiv(((std.avk*)self), 0, 0);
        return self;
    }
    /// <summary>
    /// Appends a copy of a 28-byte LabStruc. It uses the same in-range test and index-before-growth
    /// order as ine, but builds the element field by field under a try/finally.
    /// </summary>
    internal unsafe static void iog(std.asc* self, PatientJournalManager.LabStruc* _Val)
    {
        uint _Count = (uint)(*(int*)((byte*)self + 4));
        PatientJournalManager.LabStruc* _Ptr_containee;
        PatientJournalManager.LabStruc* _Ptr_containee2;
        // True only when _Val lies inside [start, used end), meaning the source would be in the
        // buffer that iuu may change.
        if (!((uint)_Val >= _Count || (uint)_Val < (uint)(*(int*)self)))
        {
            // The element index is recovered from the byte offset; 56 bytes past start gives
            // position 2.
            uint _Pos = (uint)(((int)_Val - *(int*)self) / 28);
            if ((int)_Count == *(int*)((byte*)self + 8))
            {
                iuu(self, 1u);
            }
            _Ptr_containee2 = (PatientJournalManager.LabStruc*)(*(int*)((byte*)self + 4));
            // The source address is rebuilt from the start word after iuu, so it tracks the
            // current buffer.
            PatientJournalManager.LabStruc* _Ptr_cont2 = (PatientJournalManager.LabStruc*)((int)(_Pos * 28u) + *(int*)self);
            PatientJournalManager.LabStruc* _Ptr_containee3 = _Ptr_containee2;
            bool _Success = false;
            try 
            {
                if (_Ptr_containee2 != null)
                {
                    *(int*)_Ptr_containee2 = *(int*)_Ptr_cont2;
                    hcs(((std.eg*)((byte*)_Ptr_containee2 + 4)), ((std.eg*)((byte*)_Ptr_cont2 + 4)));
                }
                // _Success is set only after the copy returns. If the copy throws, the finally
                // block still runs but the used end is not advanced.
                _Success = true;
            }
            finally 
            {
                if (!_Success)
                {
                    // Reached only when the element copy threw; the slot address is passed to
                    // delete before the exception continues outward.
                    delete((void*)_Ptr_containee3, (void*)_Ptr_containee2);
                }
            }
            *(int*)((byte*)self + 4) += 28;
        }
        else
        {
            // Source outside the container: grow if full, then let jzd build the element straight
            // from _Val.
            if ((int)_Count == *(int*)((byte*)self + 8))
            {
                iuu(self, 1u);
            }
            _Ptr_containee = (PatientJournalManager.LabStruc*)(*(int*)((byte*)self + 4));
            PatientJournalManager.LabStruc* _Ptr_containee4 = _Ptr_containee;
            bool _Success0 = false;
            try 
            {
                if (_Ptr_containee != null)
                {
                    jzd(_Ptr_containee, _Val);
                }
                _Success0 = true;
            }
            finally 
            {
                if (!_Success0)
                {
                    delete((void*)_Ptr_containee4, (void*)_Ptr_containee);
                }
            }
            *(int*)((byte*)self + 4) += 28;
        }
    }
    /// <summary>
    /// Count of 28-byte LabStruc elements, matching the stride that iog advances the used end by.
    /// </summary>
    internal unsafe static uint ioi(std.asc* self)
    {
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 28);
    }
    /// <summary>
    /// End iterator: copies the used-end word. iok below copies the start word for begin.
    /// </summary>
    internal unsafe static std.aob* ioj(std.asc* self, std.aob* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }
    internal unsafe static std.aob* iok(std.asc* self, std.aob* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    internal unsafe static void iol(std.asc* self)
    {
        iut(self);
    }
    /// <summary>
    /// Clears all three words, giving an empty array with no buffer.
    /// </summary>
    internal unsafe static std.asc* iom(std.asc* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// These three accessors read the first word as a pointer to the pointed-to model object.
    /// </summary>
    internal unsafe static LumbarPunctureModel* ion(std.asg* self)
    {
        return *(LumbarPunctureModel**)self;
    }
    internal unsafe static VenousBloodSampleModel* ioo(std.ash* self)
    {
        return *(VenousBloodSampleModel**)self;
    }
    internal unsafe static APunctureModel* iop(std.asi* self)
    {
        return *(APunctureModel**)self;
    }
    /// <summary>
    /// 128-byte elements: the span is shifted right 7 bits, so 384 bytes gives 3. ilr advances
    /// std.aqy iterators by the same 128.
    /// </summary>
    internal unsafe static uint ioq(std.aao* self)
    {
        return (uint)(*(int*)((byte*)self + 4) - *(int*)self >> 7);
    }
    /// <summary>
    /// End and begin iterators for std.aao, taken from the used-end and start words respectively.
    /// </summary>
    internal unsafe static std.aqy* ior(std.aao* self, std.aqy* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }
    internal unsafe static std.aqy* ios(std.aao* self, std.aqy* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    internal unsafe static void iot(std.aao* self)
    {
        ivc(self);
    }
    /// <summary>
    /// Zeroes start, used end and capacity end.
    /// </summary>
    internal unsafe static std.aao* iou(std.aao* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }
    internal unsafe static void iow(std.aql* self)
    {
        ive(self);
    }
    internal unsafe static std.aql* iox(std.aql* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }
    internal unsafe static bool ipa(std.aon* self, std.aon* _Right)
    {
        return !(*(int*)self == *(int*)_Right);
    }
    internal unsafe static std.eg* ipc(std.asy* self)
    {
        return (std.eg*)(*(int*)self);
    }
    /// <summary>
    /// Appends a copy of a 24-byte element, following the same pattern as ine and iog.
    /// </summary>
    internal unsafe static void ipd(std.aqo* self, std.eg* _Val)
    {
        uint _Count = (uint)(*(int*)((byte*)self + 4));
        std.eg* _Ptr_containee2;
        if (!((uint)_Val >= _Count || (uint)_Val < (uint)(*(int*)self)))
        {
            // Index computed before iwc may change the buffer; an address 48 bytes past start
            // gives position 2.
            uint _Pos = (uint)(((int)_Val - *(int*)self) / 24);
            if ((int)_Count == *(int*)((byte*)self + 8))
            {
                iwc(self, 1u);
            }
            _Ptr_containee2 = (std.eg*)(*(int*)((byte*)self + 4));
            // Source address re-derived from the current start word after any growth.
            std.eg* _Ptr_cont2 = (std.eg*)((int)(_Pos * 24u) + *(int*)self);
            std.eg* _Ptr_containee3 = _Ptr_containee2;
            bool _Success = false;
            try 
            {
                if (_Ptr_containee2 != null)
                {
                    // hcs builds the new element at the used end from the element already stored
                    // in the container.
                    hcs(_Ptr_containee2, _Ptr_cont2);
                }
                _Success = true;
            }
            finally 
            {
                if (!_Success)
                {
                    // Only runs if hcs threw; the used end then stays where it was.
                    delete((void*)_Ptr_containee3, (void*)_Ptr_containee2);
                }
            }
            *(int*)((byte*)self + 4) += 24;
        }
        else
        {
            if ((int)_Count == *(int*)((byte*)self + 8))
            {
                iwc(self, 1u);
            }
            // For an outside source, jwr receives the container, the used-end slot and _Val to
            // build the new element.
            jwr(((std.azf*)self), (std.eg*)(*(int*)((byte*)self + 4)), _Val);
            *(int*)((byte*)self + 4) += 24;
        }
    }
    /// <summary>
    /// 24-byte stride indexing with no bounds check.
    /// </summary>
    internal unsafe static std.eg* ipe(std.aqo* self, uint _Pos)
    {
        return (std.eg*)((int)(_Pos * 24u) + *(int*)self);
    }
    internal unsafe static uint ipf(std.aqo* self)
    {
        return (uint)((*(int*)((byte*)self + 4) - *(int*)self) / 24);
    }
    /// <summary>
    /// End and begin iterators taken from the used-end and start words.
    /// </summary>
    internal unsafe static std.asy* ipg(std.aqo* self, std.asy* result)
    {
        *(int*)result = *(int*)((byte*)self + 4);
        return result;
    }
    internal unsafe static std.asy* iph(std.aqo* self, std.asy* result)
    {
        *(int*)result = *(int*)self;
        return result;
    }
    internal unsafe static void ipi(std.aqo* self)
    {
        iwb(self);
    }
    internal unsafe static std.aqo* ipj(std.aqo* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Reads the 32-bit value at byte offset 16 of the object.
    /// </summary>
    internal unsafe static uint ipk(std.eg* self)
    {
        return (uint)(*(int*)((byte*)self + 16));
    }
    /// <summary>
    /// Self-assignment guard: if both pointers are equal the object is returned untouched.
    /// Otherwise hil runs first and hjx then takes _Right's contents.
    /// </summary>
    internal unsafe static std.eg* pws(std.eg* self, std.eg* _Right)
    {
        if ((uint)self != (uint)_Right)
        {
            hil(self, true, 0u);
            hjx(self, _Right);
        }
        return self;
    }
    /// <summary>
    /// Measures a zero-terminated byte string and forwards to the four-argument overload with that
    /// length.
    /// </summary>
    internal unsafe static uint ipm(std.eh* self, sbyte* _Ptr, uint _Off)
    {
        uint _Count;
        // An empty string gives a length of 0 without scanning.
        if (*_Ptr == 0)
        {
            _Count = 0;
        }
        else
        {
            sbyte* _Scan = _Ptr;
            // The scan starts past the first byte, which is already known to be non-zero, and
            // stops at the terminator. For "abc" the pointer moves 3 bytes, so _Count is 3.
            do 
            {
                _Scan += 1;
            }
            while (*_Scan != 0);
            _Count = (uint)((int)_Scan - (int)_Ptr);
        }
        return ipm(self, _Ptr, _Off, _Count);
    }
    /// <summary>
    /// Appends one byte. The length is kept at offset 16 and the capacity at offset 20.
    /// </summary>
    internal unsafe static void ipn(std.eh* self, sbyte _Ch)
    {
        uint _Num = (uint)(*(int*)((byte*)self + 16));
        // When length equals capacity, hfj is asked for room for length + 1 before writing.
        if ((int)_Num == *(int*)((byte*)self + 20))
        {
            hfj(self, _Num + 1u, false);
        }
        sbyte* _Ptr;
        // With a capacity of 16 or more, the characters live in a separate buffer whose address is
        // the first word. Below that, they are stored inside the object itself.
        if ((uint)16 <= (uint)(*(int*)((byte*)self + 20)))
        {
            _Ptr = *(sbyte**)self;
        }
        else
        {
            _Ptr = ((sbyte*)self);
        }
        // The byte goes at the old length, and the length is incremented. A new zero terminator
        // follows, so with "abc" the write lands at index 3 and index 4 becomes 0.
        _Ptr[*(int*)((byte*)self + 16)] = _Ch;
        *(int*)((byte*)self + 16) += 1;
        _Ptr[*(int*)((byte*)self + 16)] = 0;
    }
    /// <summary>
    /// Self-assignment guard, then hdn copies from _Right starting at 0 with the largest uint value
    /// as the count argument.
    /// </summary>
    internal unsafe static std.eh* pux(std.eh* self, std.eh* _Right)
    {
        if ((uint)self != (uint)_Right)
        {
            hdn(self, _Right, 0u, 4294967295u);
        }
        return self;
    }
    /// <summary>
    /// True when pct returns 0 for the two arguments.
    /// </summary>
    internal unsafe static bool ipo(ATL.ik* str1, sbyte* psz2)
    {
        return pct(str1, psz2) == 0;
    }
    /// <summary>
    /// Passes the address in the first word to hie with a count of 1 and a size of 36, the same
    /// count-and-size argument pattern irf uses for its buffer.
    /// </summary>
    internal unsafe static void ipp(std.asz* self)
    {
        hie((void*)(*(int*)self), 1u, 36u);
    }
    /// <summary>
    /// Same hie call pattern with a size of 112.
    /// </summary>
    internal unsafe static void ipq(std.ata* self)
    {
        hie((void*)(*(int*)self), 1u, 112u);
    }

    /// <summary>
    /// Each of these overloads returns its argument unchanged.
    /// </summary>
    internal unsafe static UnifiedScenarioExecuter.ExecuterManager.ParameterSettingInfo* ipr(UnifiedScenarioExecuter.ExecuterManager.ParameterSettingInfo* _Val)
    {
        return _Val;
    }

    internal unsafe static std.arv* ips(std.arv* _Val)
    {
        return _Val;
    }
    internal unsafe static ManikinHardwareInterface3G.BaseboardPacket* ipt(ManikinHardwareInterface3G.BaseboardPacket* _Val)
    {
        return _Val;
    }
    internal unsafe static std.aqm* ipu(std.aqm* _Val)
    {
        return _Val;
    }
    internal unsafe static std.aqr* ipv(std.aqr* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Field-address accessors: +4 is the used-end word and +0 the start word. pxq repeats ipx.
    /// </summary>
    internal unsafe static UnifiedScenarioExecuter.ExecuterManager.StateInfo** ipw(std.atj* self)
    {
        return (UnifiedScenarioExecuter.ExecuterManager.StateInfo**)((byte*)self + 4);
    }
    internal unsafe static UnifiedScenarioExecuter.ExecuterManager.StateInfo** ipx(std.atj* self)
    {
        return (UnifiedScenarioExecuter.ExecuterManager.StateInfo**)self;
    }

    internal unsafe static UnifiedScenarioExecuter.ExecuterManager.StateInfo** pxq(std.atj* self)
    {
        return (UnifiedScenarioExecuter.ExecuterManager.StateInfo**)(self);
    }
    /// <summary>
    /// The same +4 and +0 field-address accessors for the NamedId array.
    /// </summary>
    internal unsafe static UnifiedManikinAdapterBase.NamedId** ipy(std.atk* self)
    {
        return (UnifiedManikinAdapterBase.NamedId**)((byte*)self + 4);
    }
    internal unsafe static UnifiedManikinAdapterBase.NamedId** ipz(std.atk* self)
    {
        return (UnifiedManikinAdapterBase.NamedId**)self;
    }

    internal unsafe static UnifiedManikinAdapterBase.NamedId** pxs(std.atk* self)
    {
        return (UnifiedManikinAdapterBase.NamedId**)(self);
    }
    /// <summary>
    /// Points the iterator at _Parg; _Pvector is accepted but not read.
    /// </summary>
    internal unsafe static std.aob* iqa(std.aob* self, PatientJournalManager.LabStruc* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }
    /// <summary>
    /// Addresses of the capacity-end (+8), used-end (+4) and start (+0) words of the LabStruc
    /// array. pxu and pxv repeat iqc and iqd.
    /// </summary>
    internal unsafe static PatientJournalManager.LabStruc** iqb(std.atl* self)
    {
        return (PatientJournalManager.LabStruc**)((byte*)self + 8);
    }
    internal unsafe static PatientJournalManager.LabStruc** iqc(std.atl* self)
    {
        return (PatientJournalManager.LabStruc**)((byte*)self + 4);
    }

    internal unsafe static PatientJournalManager.LabStruc** pxu(std.atl* self)
    {
        return (PatientJournalManager.LabStruc**)((byte*)self + 4);
    }
    internal unsafe static PatientJournalManager.LabStruc** iqd(std.atl* self)
    {
        return (PatientJournalManager.LabStruc**)(self);
    }

    internal unsafe static PatientJournalManager.LabStruc** pxv(std.atl* self)
    {
        return (PatientJournalManager.LabStruc**)(self);
    }
    /// <summary>
    /// Reinterpret the same address as another view type; no data is read.
    /// </summary>
    internal unsafe static std.atm* iqe(std.atl* self)
    {
        return (std.atm*)(self);
    }
    internal unsafe static std.atn* iqf(std.atl* self)
    {
        return (std.atn*)(self);
    }
    /// <summary>
    /// Zeroes all three words.
    /// </summary>
    internal unsafe static std.atl* iqg(std.atl* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Equality compares only the first words of the two objects.
    /// </summary>
    internal unsafe static bool iqh(std.aqp* self, std.aqp* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }
    /// <summary>
    /// Advances the iterator by one 96-byte element in place and returns it.
    /// </summary>
    internal unsafe static std.aqq* ilg(std.aqq* self)
    {
        (*(int*)self) += 96;
        return self;
    }
    internal unsafe static std.aqr* iqi(std.aqq* self)
    {
        return (std.aqr*)(*(int*)self);
    }
    /// <summary>
    /// Sets the iterator to _Parg; the container argument is ignored.
    /// </summary>
    internal unsafe static std.aqq* iqj(std.aqq* self, std.aqr* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }
    /// <summary>
    /// +4 is the used-end word and +0 the start word; pxy and pxz repeat these accessors.
    /// </summary>
    internal unsafe static std.aqr** iqk(std.atp* self)
    {
        return (std.aqr**)((byte*)self + 4);
    }

    internal unsafe static std.aqr** pxy(std.atp* self)
    {
        return (std.aqr**)((byte*)self + 4);
    }
    internal unsafe static std.aqr** iql(std.atp* self)
    {
        return (std.aqr**)(self);
    }

    internal unsafe static std.aqr** pxz(std.atp* self)
    {
        return (std.aqr**)(self);
    }
    internal unsafe static std.atq* iqm(std.atp* self)
    {
        return (std.atq*)(self);
    }
    /// <summary>
    /// Used-end (+4) and start (+0) word addresses for the active dermal, nebulizer and infusion
    /// arrays.
    /// </summary>
    internal unsafe static DrugComboRpcHandler.ActiveDermal** iqn(std.atr* self)
    {
        return (DrugComboRpcHandler.ActiveDermal**)((byte*)self + 4);
    }
    internal unsafe static DrugComboRpcHandler.ActiveDermal** iqo(std.atr* self)
    {
        return (DrugComboRpcHandler.ActiveDermal**)(self);
    }
    internal unsafe static DrugComboRpcHandler.ActiveNebulizer** iqp(std.ats* self)
    {
        return (DrugComboRpcHandler.ActiveNebulizer**)((byte*)self + 4);
    }
    internal unsafe static DrugComboRpcHandler.ActiveNebulizer** iqq(std.ats* self)
    {
        return (DrugComboRpcHandler.ActiveNebulizer**)(self);
    }
    internal unsafe static DrugComboRpcHandler.ActiveInfusion** iqr(std.att* self)
    {
        return (DrugComboRpcHandler.ActiveInfusion**)((byte*)self + 4);
    }
    internal unsafe static DrugComboRpcHandler.ActiveInfusion** iqs(std.att* self)
    {
        return (DrugComboRpcHandler.ActiveInfusion**)(self);
    }
    internal unsafe static std.aqm* iqt(std.aqt* self)
    {
        return (std.aqm*)(*(int*)self);
    }
    /// <summary>
    /// Stores _Parg as the iterator's address and ignores _Pvector.
    /// </summary>
    internal unsafe static std.aqt* iqu(std.aqt* self, std.aqm* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }
    /// <summary>
    /// Returns result without writing to it; self and nil are not used.
    /// </summary>
    internal unsafe static std.atu* iqv(std.atu* self, std.atu* result, std._Nil nil)
    {
        return result;
    }
    /// <summary>
    /// Capacity-end, used-end and start word addresses of std.atw.
    /// </summary>
    internal unsafe static std.aqm** iqw(std.atw* self)
    {
        return (std.aqm**)((byte*)self + 8);
    }
    internal unsafe static std.aqm** iqx(std.atw* self)
    {
        return (std.aqm**)((byte*)self + 4);
    }

    internal unsafe static std.aqm** iqy(std.atw* self)
    {
        return (std.aqm**)(self);
    }
    internal unsafe static std.atx* iqz(std.atw* self)
    {
        return (std.atx*)(self);
    }
    internal unsafe static std.atu* ira(std.atw* self)
    {
        return (std.atu*)(self);
    }

    internal unsafe static std.atu* pyl(std.atw* self)
    {
        return (std.atu*)(self);
    }
    /// <summary>
    /// Empty std.atw: all three words null.
    /// </summary>
    internal unsafe static std.atw* irb(std.atw* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }
    /// <summary>
    /// Start word address of the 424-byte DrugInformation array.
    /// </summary>
    internal unsafe static DrugInformation** irc(std.aua* self)
    {
        return (DrugInformation**)(self);
    }
    /// <summary>
    /// Used-end (+4) and start (+0) word addresses of the DrugAdminInfo array.
    /// </summary>
    internal unsafe static DrugAdminInfo** ird(std.aub* self)
    {
        return (DrugAdminInfo**)((byte*)self + 4);
    }
    internal unsafe static DrugAdminInfo** ire(std.aub* self)
    {
        return (DrugAdminInfo**)(self);
    }
    /// <summary>
    /// Clears a DrugAdminInfo array. With a null start word nothing is done; otherwise each element
    /// is released and then the buffer is freed.
    /// </summary>
    internal unsafe static void irf(std.aqw* self)
    {
        uint _Num = (uint)(*(int*)((byte*)self + 0));
        if (_Num != 0u)
        {
            DrugAdminInfo* _Flast = (DrugAdminInfo*)(*(int*)((byte*)self + 4));
            // Walks from start to used end in 280-byte steps, calling ijv on each element before
            // moving on.
            for (DrugAdminInfo* _Fchk = (DrugAdminInfo*)_Num; ; )
            {
                if (_Fchk != _Flast)
                {
                    ijv(_Fchk);
                }
                else
                {
                    break;
                }
                _Fchk = (DrugAdminInfo*)(((byte*)_Fchk) + 280);
            }
            // Rereads the start word after the element loop.
            _Num = (uint)(*(int*)((byte*)self + 0));
            // The buffer is released with its full capacity in elements. A capacity end 1120 bytes
            // past start gives 4 elements of 280 bytes.
            hie((void*)(_Num), (uint)((*(int*)((byte*)self + 8) - (int)_Num) / 280), 280u);
            *(int*)((byte*)self + 0) = 0;
            *(int*)((byte*)self + 4) = 0;
            *(int*)((byte*)self + 8) = 0;
        }
    }
    internal unsafe static bool irg(std.aqx* self, std.aqx* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }
    internal unsafe static CMediaAction* irh(std.aqx* self)
    {
        return (CMediaAction*)(*(int*)self);
    }
    internal unsafe static std.aqx* iri(std.aqx* self)
    {
        *(int*)self = 0;
        return self;
    }
    /// <summary>
    /// Moves the iterator forward by one 128-byte element in place.
    /// </summary>
    internal unsafe static std.aqy* ilr(std.aqy* self)
    {
        *(int*)self += 128;
        return self;
    }
    /// <summary>
    /// Overload that sets the iterator to _Parg; _Pvector is not used.
    /// </summary>
    internal unsafe static std.aqy* ilt(std.aqy* self, CMediaAction* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }
    /// <summary>
    /// Used-end (+4) and start (+0) word addresses of the CMediaAction array; pyo and pyp repeat
    /// them.
    /// </summary>
    internal unsafe static CMediaAction** irj(std.auc* self)
    {
        return (CMediaAction**)((byte*)self + 4);
    }

    internal unsafe static CMediaAction** pyo(std.auc* self)
    {
        return (CMediaAction**)((byte*)self + 4);
    }
    internal unsafe static CMediaAction** irk(std.auc* self)
    {
        return (CMediaAction**)(self);
    }

    internal unsafe static CMediaAction** pyp(std.auc* self)
    {
        return (CMediaAction**)(self);
    }
    internal unsafe static std.aud* irl(std.auc* self)
    {
        return (std.aud*)(self);
    }
    internal unsafe static std.auc* irm(std.auc* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)((byte*)self + 8) = 0;
        return self;
    }
    internal unsafe static bool irn(std.aqz* self, std.aqz* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }
    /// <summary>
    /// Stores the node address; the list argument is not read.
    /// </summary>
    internal unsafe static std.aqz* iro(std.aqz* self, std.aue* _Pnode, std.auf* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }
    /// <summary>
    /// Returns the address of the ProbableEvent pointer stored 8 bytes into the node.
    /// </summary>
    internal unsafe static ProbableEvent** irp(std.aue* _Pnode)
    {
        return (ProbableEvent**)((byte*)_Pnode + 8);
    }
    /// <summary>
    /// A node's first word is itself a node pointer, so the node address doubles as the address of
    /// that link; iru is identical.
    /// </summary>
    internal unsafe static std.aue** irq(std.aue* _Pnode)
    {
        return (std.aue**)(_Pnode);
    }
    /// <summary>
    /// The second word holds a 32-bit count and the first a node pointer.
    /// </summary>
    internal unsafe static uint* irr(std.aug* self)
    {
        return (uint*)((byte*)self + 4);
    }
    internal unsafe static std.aue** irs(std.aug* self)
    {
        return (std.aue**)(self);
    }
    internal unsafe static std.auf* irt(std.aug* self)
    {
        return (std.auf*)(self);
    }
    internal unsafe static std.aue** iru(std.aue* _Pnode)
    {
        return (std.aue**)(_Pnode);
    }
    internal unsafe static ManikinHardwareInterface3G.BaseboardPacket* irv(std.arb* self)
    {
        return (ManikinHardwareInterface3G.BaseboardPacket*)(*(int*)self + 8);
    }
    /// <summary>
    /// Stores the node address in the iterator and ignores the list argument.
    /// </summary>
    internal unsafe static std.arb* irw(std.arb* self, std.auh* _Pnode, std.aui* _Plist)
    {
        *(int*)self = (int)_Pnode;
        return self;
    }

    /// <summary>
    /// Count word at +4 and node pointer at +0 of std.auj.
    /// </summary>
    internal unsafe static uint* irx(std.auj* self)
    {
        return (uint*)((byte*)self + 4);
    }
    internal unsafe static std.auh** iry(std.auj* self)
    {
        return (std.auh**)(self);
    }
    internal unsafe static std.aui* irz(std.auj* self)
    {
        return (std.aui*)(self);
    }
    /// <summary>
    /// Passes the first word to hie with a count of 1 and a size of 36, like ipp.
    /// </summary>
    internal unsafe static void isa(std.auj* self)
    {
        hie((void*)(*(int*)self), 1u, 36u);
    }
    internal unsafe static std.auh** isb(std.auh* _Pnode)
    {
        return (std.auh**)(_Pnode);
    }
    /// <summary>
    /// Clears both words, then installs the node returned by jhy, following the same order as imf.
    /// </summary>
    internal unsafe static std.asz* isc(std.asz* self)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        *(int*)self = (int)jhy(((std.auj*)self), 0, 0);
        return self;
    }
    internal unsafe static void isd(std.arc* self)
    {
        izd(self);
    }
    internal unsafe static bool ise(std.arf* self, std.arf* _Right)
    {
        return *(int*)self == *(int*)_Right;
    }
    /// <summary>
    /// Advances the iterator by one 736-byte Patient element.
    /// </summary>
    internal unsafe static std.arf* imh(std.arf* self)
    {
        (*(int*)self) += 736;
        return self;
    }
    /// <summary>
    /// Both overloads store _Parg and ignore the container argument.
    /// </summary>
    internal unsafe static std.arf* imj(std.arf* self, Scripting.Patient* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }
    internal unsafe static std.aqi* isf(std.aqi* self, Scripting.Patient* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)self = (int)_Parg;
        return self;
    }
    /// <summary>
    /// Used-end (+4) and start (+0) word addresses of the Patient array.
    /// </summary>
    internal unsafe static Scripting.Patient** isg(std.auk* self)
    {
        return (Scripting.Patient**)((byte*)self + 4);
    }
    internal unsafe static Scripting.Patient** ish(std.auk* self)
    {
        return (Scripting.Patient**)(self);
    }
    internal unsafe static std.aul* isi(std.auk* self)
    {
        return (std.aul*)(self);
    }
    /// <summary>
    /// Capacity-end (+8), used-end (+4) and start (+0) word addresses; pyu and pyv repeat isk and
    /// isl.
    /// </summary>
    internal unsafe static std.eh** isj(std.aum* self)
    {
        return (std.eh**)(((byte*)self + 8));
    }
    internal unsafe static std.eh** isk(std.aum* self)
    {
        return (std.eh**)((byte*)self + 4);
    }

    internal unsafe static std.eh** pyu(std.aum* self)
    {
        return (std.eh**)((byte*)self + 4);
    }
    internal unsafe static std.eh** isl(std.aum* self)
    {
        return (std.eh**)(self);
    }

    internal unsafe static std.eh** pyv(std.aum* self)
    {
        return (std.eh**)(self);
    }
    internal unsafe static std.aun* ism(std.aum* self)
    {
        return (std.aun*)(self);
    }
    internal unsafe static void isn(std.aum* self)
    {

    }
    /// <summary>
    /// Passes _Ptr to hie with _Count elements of 132 bytes each; self is not read.
    /// </summary>
    internal unsafe static void iso(std.auw* self, Scripting.AtomicTest* _Ptr, uint _Count)
    {
        hie((void*)(_Ptr), _Count, 132u);
    }
    /// <summary>
    /// Address of the word at offset 8 of std.auz, typed as an AtomicTest pointer.
    /// </summary>
    internal unsafe static Scripting.AtomicTest** isp(std.auz* self)
    {
        return (Scripting.AtomicTest**)((byte*)self + 8);
    }
}
