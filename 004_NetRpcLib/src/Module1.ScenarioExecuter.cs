/*
 * Helpers over raw memory laid out in 4-byte words: growth-count rules, largest-count bounds and
 * used-or-free slot counts for blocks of fixed-size elements, walkers that call a per-element
 * routine over a pointer range, and accessors that return link or payload addresses at fixed
 * offsets inside list, hash-bucket and tree nodes. None of the methods keeps state of its own.
 * Each one works only through the pointers it is given, so callers must pass blocks with the
 * expected layout and element size. Blocks and nodes are handed to hgg and hie with an explicit
 * element count and byte size. jgk computes an FNV-1a hash over a 2-byte character buffer, and jhk
 * recursively walks a tree of 20-byte nodes.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

partial class Module1
{
    /// <summary>
    /// Walks the half-open range [_First, _Last) in 104-byte steps and calls kil on each element; a
    /// is not read. _Last must lie an exact multiple of 104 bytes past _First, because the loop
    /// stops only on equality. For example, two elements means _Last = _First + 208.
    /// </summary>
    internal unsafe static void izq(std.ars* a, DrugComboRpcHandler.ActiveInfusion* _First, DrugComboRpcHandler.ActiveInfusion* _Last)
    {
        DrugComboRpcHandler.ActiveInfusion* activeInfusion = _First;
        // An empty range (equal pointers) skips the do-while, which would otherwise run its body
        // once before testing the end condition.
        if (_First != _Last)
        {
            do
            {
                Module1.kil(activeInfusion);
                activeInfusion = (DrugComboRpcHandler.ActiveInfusion*)((int)activeInfusion + 104);
            }
            while (activeInfusion != _Last);
        }
    }

    /// <summary>
    /// Computes a new element count for a block of 36-byte elements: the current count plus half of
    /// it, raised to _Count if _Count is larger.
    /// </summary>
    internal unsafe static uint izu(std.aqn* a, uint _Count)
    {
        uint result;
        // Current count is the byte span from the first word to the third, divided by 36. For
        // example, 360 bytes gives 10 and num2 is 5, so the grown value is 15.
        uint num = (uint)(*(int*)((int)a + 8) - *(int*)a) / 36u;
        uint num2 = num >> 1;
        uint right;
        // 119304647 is 4294967295 / 36 rounded down, the bound izw returns. If adding half would
        // pass it, the grown value is set to 0, so the comparison below picks _Count whenever
        // _Count is nonzero.
        if (119304647u - num2 < num)
        {
            right = 0u;
        }
        else
        {
            right = num2 + num;
        }
        result = right;
        uint result2;
        // A request larger than the grown value wins: asking for 20 on a 10-element block returns
        // 20 rather than 15.
        if (right >= _Count)
        {
            result2 = result;
        }
        else
        {
            result2 = _Count;
        }
        result = result2;
        return result;
    }

    /// <summary>
    /// Forwards the element range to jno, with the owner reinterpreted as std.atu.
    /// </summary>
    internal unsafe static void izv(std.aqn* a, std.aqm* _First, std.aqm* _Last)
    {
        Module1.jno(_First, _Last, (std.atu*)a);
    }

    /// <summary>
    /// Fixed largest element count for 36-byte elements, the same cap izu, jec and jhu use.
    /// </summary>
    internal unsafe static uint izw(std.aqn* a)
    {
        return 119304647u;
    }

    /// <summary>
    /// Counts the 36-byte slots between the second word and the third. For example, a 72-byte gap
    /// gives 2.
    /// </summary>
    internal unsafe static uint izx(std.aqn* a)
    {
        return (uint)(*(int*)((int)a + 8) - *(int*)((int)a + 4)) / 36u;
    }

    /// <summary>
    /// Hands the int block whose start is in the first word to hie, with its slot count and a
    /// 4-byte element size, then clears all three words.
    /// </summary>
    internal unsafe static void izy(std.ava* a)
    {
        uint num = (uint)(*(int*)a);
        // A zero first word means there is no block, so nothing is passed on and the words stay as
        // they are.
        if (num != 0u)
        {
            // Slot count is the third word minus the first, shifted right by 2, so a 40-byte span
            // gives 10. Clearing the words afterwards makes a second call see zero and do nothing.
            Module1.hie((void*)num, (uint)(*(int*)((int)a + 8) - (int)num) >> 2, 4u);
            *(int*)a = 0;
            *(int*)((int)a + 4) = 0;
            *(int*)((int)a + 8) = 0;
        }
    }

    /// <summary>
    /// Sets the three header words to zero, which is the state izy treats as empty; _Al is not
    /// read.
    /// </summary>
    internal unsafe static std.ava* izz(std.ava* a, std.ayc* _Al)
    {
        *(int*)a = 0;
        *(int*)((int)a + 4) = 0;
        *(int*)((int)a + 8) = 0;
        return a;
    }

    internal unsafe static std.avb* jaa(std.aye* a)
    {
        return (std.avb*)a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jad(std.api* a, std.api* _Right)
    {
        // Two positions are equal when their first words, the stored node addresses, match.
        return *(int*)a == *(int*)_Right;
    }

    /// <summary>
    /// Copies the node address held in a into _Tonode and returns _Tonode, so the call can be
    /// chained.
    /// </summary>
    internal unsafe static std.apq* jae(std.aog* a, std.apq* _Tonode)
    {
        *(int*)_Tonode = *(int*)a;
        return _Tonode;
    }

    /// <summary>
    /// Stores the node address as the position's only word; _Plist is accepted but not kept. jbd,
    /// jbg, jfm, jfq, jgd, jei and jgy follow the same pattern.
    /// </summary>
    internal unsafe static std.aog* jaf(std.aog* a, std.ayf* _Pnode, std.ayg* _Plist)
    {
        *(int*)a = (int)_Pnode;
        return a;
    }

    /// <summary>
    /// The node payload starts 8 bytes in, after the two 4-byte link words at offsets 0 and 4; jfv
    /// returns the same address.
    /// </summary>
    internal unsafe static std.arv* jag(std.ayf* _Pnode)
    {
        return (std.arv*)((int)_Pnode + 8);
    }

    /// <summary>
    /// Returns the link word at offset 0 of a node; jfw returns the one at offset 4.
    /// </summary>
    internal unsafe static std.ayf** jah(std.ayf* _Pnode)
    {
        return (std.ayf**)_Pnode;
    }

    internal unsafe static std.ayi* jai(std.ayi* a, std.ayi* _Al)
    {
        return a;
    }

    internal unsafe static std.ayf** jaj(std.avd* a)
    {
        return (std.ayf**)((int)a + 0);
    }

    internal unsafe static std.ayg* jak(std.avd* a)
    {
        return (std.ayg*)a;
    }

    /// <summary>
    /// Passes the node address stored in the owner's first word to hie as one 56-byte element, the
    /// node size that jfu and jan also use.
    /// </summary>
    internal unsafe static void jal(std.avd* a)
    {
        Module1.hie((void*)(*(int*)((int)a + 0)), 1u, 56u);
    }

    internal unsafe static std.ayf** jam(std.ayf* _Pnode)
    {
        return (std.ayf**)_Pnode;
    }

    /// <summary>
    /// The payload at offset 8 goes to jze with a 0 argument first, and the 56-byte node goes to
    /// hie second. The payload address is derived from the node, so this order means the node
    /// pointer is not used after hie.
    /// </summary>
    internal unsafe static void jan(std.awf* a, std.ayf* _Pnode)
    {
        Module1.jze((std.arv*)((int)_Pnode + 8), 0u);
        Module1.hie((void*)_Pnode, 1u, 56u);
    }

    internal unsafe static void jao(std.ave* a)
    {
        Module1.jfx(a);
    }

    /// <summary>
    /// Clears both header words, then stores in the first word the node that juw returns for this
    /// owner with two zero arguments; juw therefore sees an owner that is already zeroed.
    /// </summary>
    internal unsafe static std.ave* jar(std.ave* a, std.avg* _Al)
    {
        *(int*)a = 0;
        *(int*)((int)a + 4) = 0;
        *(int*)a = (int)Module1.juw((std.avd*)a, 0, 0);
        return a;
    }

    internal unsafe static float* jas(std.arw* a)
    {
        return (float*)a;
    }

    /// <summary>
    /// The bucket table address is in the word at offset 12, and each bucket holds two 4-byte
    /// words; this returns the second. Bucket 3 lies at table + 24, so the result is table + 28.
    /// </summary>
    internal unsafe static std.apq* jau(std.arw* a, uint _Bucket)
    {
        return (std.apq*)(*(int*)((int)a + 12) + _Bucket * 8u + 4);
    }

    /// <summary>
    /// Returns the first word of the same 8-byte bucket; for bucket 3 that is table + 24.
    /// </summary>
    internal unsafe static std.apq* jav(std.arw* a, uint _Bucket)
    {
        return (std.apq*)(*(int*)((int)a + 12) + _Bucket * 8u);
    }

    /// <summary>
    /// Copies the word at offset 4 of the table owner into _Tonode.
    /// </summary>
    internal unsafe static std.apq* jaw(std.arw* a, std.apq* _Tonode)
    {
        *(int*)_Tonode = *(int*)((int)a + 4);
        return _Tonode;
    }

    /// <summary>
    /// Hashes the key through jgk, with the owner reinterpreted as std.aok.
    /// </summary>
    internal unsafe static uint jay(std.avf* a, std.eg* _Keyval)
    {
        return Module1.jgk((std.aok*)a, _Keyval);
    }

    internal unsafe static void jaz(std.arx* a, std.aqr* _First, std.aqr* _Last)
    {
        Module1.jnu(_First, _Last, (std.awq*)a);
    }

    /// <summary>
    /// Calls ila on each 60-byte state record from _First up to _Last. As in izq, _Last must be an
    /// exact multiple of 60 bytes away, or the equality test is never met.
    /// </summary>
    internal unsafe static void jba(std.ary* a, UnifiedScenarioExecuter.ExecuterManager.StateInfo* _First, UnifiedScenarioExecuter.ExecuterManager.StateInfo* _Last)
    {
        UnifiedScenarioExecuter.ExecuterManager.StateInfo* stateInfo = _First;
        if (_First != _Last)
        {
            do
            {
                Module1.ila(stateInfo);
                stateInfo = (UnifiedScenarioExecuter.ExecuterManager.StateInfo*)((int)stateInfo + 60);
            }
            while (stateInfo != _Last);
        }
    }

    internal unsafe static std.avi* jbb(std.ayk* a)
    {
        return (std.avi*)a;
    }

    internal unsafe static std.avj* jbc(std.ayk* a)
    {
        return (std.avj*)a;
    }

    internal unsafe static std.avl* jbd(std.avl* a, std.avh* _Pnode, std.avi* _Plist)
    {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal unsafe static UnifiedScenarioExecuter.ExecuterManager.ParameterSettingInfo* jbf(std.aoi* a)
    {
        // Reads the node address from the position's first word and returns the settings record 8
        // bytes into that node, as jge does when given a node pointer directly.
        return (UnifiedScenarioExecuter.ExecuterManager.ParameterSettingInfo*)(*(int*)a + 8);
    }

    internal unsafe static std.aoi* jbg(std.aoi* a, std.avh* _Pnode, std.avi* _Plist)
    {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal unsafe static std.avh** jbh(std.avh* _Pnode)
    {
        return (std.avh**)_Pnode;
    }

    internal unsafe static std.aym* jbi(std.aym* a, std.aym* _Al)
    {
        return a;
    }

    internal unsafe static std.avh** pzc(std.avk* a)
    {
        return (std.avh**)((int)a + 0);
    }

    internal unsafe static std.avi* pzd(std.avk* a)
    {
        return (std.avi*)a;
    }

    /// <summary>
    /// Passes a node to hie as one 112-byte element without touching its payload; jgj is the
    /// variant that runs ikw on the payload first.
    /// </summary>
    internal unsafe static void jbj(std.avk* a, std.avh* _Pnode)
    {
        Module1.hie((void*)_Pnode, 1u, 112u);
    }

    /// <summary>
    /// Uses the same two-step setup as jar: both words are zeroed, then the first word is replaced
    /// by what jiv returns for this owner.
    /// </summary>
    internal unsafe static std.avk* jbk(std.avk* a)
    {
        *(int*)a = 0;
        *(int*)((int)a + 4) = 0;
        *(int*)a = (int)Module1.jiv(a, 0, 0);
        return a;
    }

    /// <summary>
    /// Applies the same growth rule as izu to 28-byte elements, capped at 153391689 (4294967295 /
    /// 28 rounded down). For example, a 7-element block grows to 10 (7 + 3), or to _Count if that
    /// is larger.
    /// </summary>
    internal unsafe static uint jbo(std.asc* a, uint _Count)
    {
        uint result;
        uint num = (uint)(*(int*)((int)a + 8) - *(int*)a) / 28u;
        uint num2 = num >> 1;
        uint right;
        if (153391689u - num2 < num)
        {
            right = 0u;
        }
        else
        {
            right = num2 + num;
        }
        result = right;
        uint result2;
        if (right >= _Count)
        {
            result2 = result;
        }
        else
        {
            result2 = _Count;
        }
        result = result2;
        return result;
    }

    /// <summary>
    /// Largest count for 28-byte records, the same value jdt and jht return.
    /// </summary>
    internal unsafe static uint jbq(std.asc* a)
    {
        return 153391689u;
    }

    internal unsafe static uint jbr(std.asc* a)
    {
        // Counts the 28-byte slots between the second word and the third.
        return (uint)(*(int*)((int)a + 8) - *(int*)((int)a + 4)) / 28u;
    }

    internal unsafe static void jbs(std.ayq* a, std.eh* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 24u);
    }

    internal unsafe static std.avq* jbt(std.ayr* a)
    {
        return (std.avq*)a;
    }

    internal unsafe static std.avq* qam(std.ayr* a)
    {
        return (std.avq*)a;
    }

    /// <summary>
    /// Stores the element address as the position's only word; _Pvector is ignored.
    /// </summary>
    internal unsafe static std.aom* jbu(std.aom* a, int* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)a = (int)_Parg;
        return a;
    }

    internal unsafe static std.ayt* jbv(std.ayt* a, std.ayt* _Al)
    {
        return a;
    }

    internal unsafe static void jbw(std.avq* a, int* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 4u);
    }

    internal unsafe static int* jbx(std.avq* a, uint _Count)
    {
        // Requests room for _Count ints from hgg with a 4-byte element size and true as the third
        // argument; jgr does the same.
        return (int*)Module1.hgg(_Count, 4u, true);
    }

    /// <summary>
    /// Returns the address of the word at offset 4 of the three-word header; pzh returns offset 0
    /// and pzf returns offset 8.
    /// </summary>
    internal unsafe static int** pzg(std.avt* a)
    {
        return (int**)((int)a + 4);
    }

    internal unsafe static int** pzh(std.avt* a)
    {
        return (int**)((int)a + 0);
    }

    internal unsafe static std.ayu* jby(std.avt* a)
    {
        return (std.ayu*)a;
    }

    internal unsafe static std.ayu* qan(std.avt* a)
    {
        return (std.ayu*)a;
    }

    internal unsafe static void jbz(std.avt* a)
    {
    }

    /// <summary>
    /// Growth rule for int elements. The byte span is shifted right by 2 instead of divided, and
    /// the cap 1073741823 is 4294967295 / 4 rounded down. For example, a 16-byte span gives 4
    /// elements, which grow to 6.
    /// </summary>
    internal unsafe static uint jcd(std.aql* a, uint _Count)
    {
        uint result;
        uint num = (uint)(*(int*)((int)a + 8) - *(int*)a >> 2);
        uint num2 = num >> 1;
        uint right;
        if (1073741823u - num2 < num)
        {
            right = 0u;
        }
        else
        {
            right = num2 + num;
        }
        result = right;
        uint result2;
        if (right >= _Count)
        {
            result2 = result;
        }
        else
        {
            result2 = _Count;
        }
        result = result2;
        return result;
    }

    internal unsafe static void jce(std.aql* a, int* _First, int* _Last)
    {
    }

    internal unsafe static uint jcf(std.aql* a)
    {
        return 1073741823u;
    }

    /// <summary>
    /// Counts the int slots between the second word and the third, using the same shift by 2.
    /// </summary>
    internal unsafe static uint jcg(std.aql* a)
    {
        return (uint)(*(int*)((int)a + 8) - *(int*)((int)a + 4) >> 2);
    }

    internal unsafe static std.ayz* jch(std.ayy* a)
    {
        return (std.ayz*)a;
    }

    internal unsafe static std.avu* jci(std.ayz* a)
    {
        return (std.avu*)a;
    }

    internal unsafe static std.azb* jcj(std.azb* a, std.azb* _Al)
    {
        return a;
    }

    internal unsafe static std.azc** jck(std.avv* a)
    {
        return (std.azc**)a;
    }

    internal unsafe static std.avu* pzj(std.avv* a)
    {
        return (std.avu*)a;
    }

    internal unsafe static std.avw* jcl(std.avv* a)
    {
        return (std.avw*)a;
    }

    /// <summary>
    /// Passes one 20-byte tree node to hie, the node size that jhk and jgz also use.
    /// </summary>
    internal unsafe static void jcm(std.avv* a, std.azc* _Pnode)
    {
        Module1.hie((void*)_Pnode, 1u, 20u);
    }

    internal unsafe static std.aot* jcp(std.aou* a, std.aot* _Tonode)
    {
        *(int*)_Tonode = *(int*)a;
        return _Tonode;
    }

    internal unsafe static std.awc* jcr(std.azd* a)
    {
        return (std.awc*)a;
    }

    internal unsafe static std.avx* jcs(std.azd* a)
    {
        return (std.avx*)a;
    }

    internal unsafe static std.avx* qas(std.azd* a)
    {
        return (std.avx*)a;
    }

    internal unsafe static void jct(std.aon* a, std.aon* A_0)
    {
    }

    /// <summary>
    /// Advances the position by one 24-byte element, the stride jcx, jcy and jdc also use.
    /// </summary>
    internal unsafe static std.aon* jcu(std.aon* a)
    {
        *(int*)a = *(int*)a + 24;
        return a;
    }

    internal unsafe static std.aon* jcv(std.aon* a, std.eg* _Parg, std._Container_base0* _Pvector)
    {
        *(int*)a = (int)_Parg;
        return a;
    }

    internal unsafe static std.azf* jcw(std.azf* a, std.azf* _Al)
    {
        return a;
    }

    internal unsafe static void jcx(std.avx* a, std.eg* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 24u);
    }

    internal unsafe static std.eg* jcy(std.avx* a, uint _Count)
    {
        return (std.eg*)Module1.hgg(_Count, 24u, true);
    }

    internal unsafe static std.awc* pzn(std.awb* a)
    {
        return (std.awc*)a;
    }

    internal unsafe static void jcz(std.awb* a)
    {
    }

    /// <summary>
    /// Growth rule for 24-byte elements, capped at 178956970 (4294967295 / 24 rounded down). For
    /// example, a 24-element block grows to 36, or to _Count if that is larger.
    /// </summary>
    internal unsafe static uint jdc(std.aqo* a, uint _Count)
    {
        uint result;
        uint num = (uint)(*(int*)((int)a + 8) - *(int*)a) / 24u;
        uint num2 = num >> 1;
        uint right;
        if (178956970u - num2 < num)
        {
            right = 0u;
        }
        else
        {
            right = num2 + num;
        }
        result = right;
        uint result2;
        if (right >= _Count)
        {
            result2 = result;
        }
        else
        {
            result2 = _Count;
        }
        result = result2;
        return result;
    }

    internal unsafe static uint jde(std.aqo* a)
    {
        return 178956970u;
    }

    internal unsafe static uint jdf(std.aqo* a)
    {
        return (uint)(*(int*)((int)a + 8) - *(int*)((int)a + 4)) / 24u;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jdg(std.cf* a, std.cf* _Right)
    {
        // Positions differ when their stored addresses differ; jhr is the matching equality test.
        return !(*(int*)a == *(int*)_Right);
    }

    internal unsafe static int jdh(std.cf* a, std.cf* _Right)
    {
        // Distance in 2-byte characters: the byte difference is shifted right by 1, so addresses
        // 0x1010 and 0x1000 give 8. A negative difference stays negative because the shift is done
        // on a signed int, so -16 becomes -8.
        return *(int*)a - *(int*)_Right >> 1;
    }

    /// <summary>
    /// Steps the stored address forward by one 2-byte character.
    /// </summary>
    internal unsafe static std.cf* jdi(std.cf* a)
    {
        *(int*)a = *(int*)a + 2;
        return a;
    }

    /// <summary>
    /// Stores the character address; _Pstring is ignored.
    /// </summary>
    internal unsafe static std.dg* jdk(std.dg* a, char* _Parg, std._Container_base0* _Pstring)
    {
        *(int*)a = (int)_Parg;
        return a;
    }

    internal unsafe static char* pvd(std.jx* a, char* _Val)
    {
        return _Val;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jdl(std.dh* a, std.dh* _Right)
    {
        return !(*(int*)a == *(int*)_Right);
    }

    /// <summary>
    /// Steps the stored address forward by 1 byte, unlike the 2-byte step in jdi.
    /// </summary>
    internal unsafe static std.dh* jdm(std.dh* a)
    {
        *(int*)a = *(int*)a + 1;
        return a;
    }

    internal unsafe static char* jdo(char* _Val)
    {
        return _Val;
    }

    internal unsafe static std.awj* jdp(std.azg* a)
    {
        return (std.awj*)a;
    }

    internal unsafe static std.awj* qat(std.azg* a)
    {
        return (std.awj*)a;
    }

    internal unsafe static std.awh* jdq(std.azg* a)
    {
        return (std.awh*)a;
    }

    internal unsafe static std.awm* jdr(std.azh* a)
    {
        return (std.awm*)a;
    }

    internal unsafe static std.awm* qau(std.azh* a)
    {
        return (std.awm*)a;
    }

    internal unsafe static std.awk* jds(std.azh* a)
    {
        return (std.awk*)a;
    }

    internal unsafe static std.atm* pzr(std.awn* a)
    {
        return (std.atm*)a;
    }

    /// <summary>
    /// Fixed largest count for 28-byte records, equal to the value jbq returns.
    /// </summary>
    internal unsafe static uint jdt(std.atn* a, std._Nil A_0)
    {
        return 153391689u;
    }

    /// <summary>
    /// Requests room for _Count 28-byte lab records from hgg, the same element size jgm passes to
    /// hie.
    /// </summary>
    internal unsafe static PatientJournalManager.LabStruc* jdu(std.atn* a, uint _Count)
    {
        return (PatientJournalManager.LabStruc*)Module1.hgg(_Count, 28u, true);
    }

    /// <summary>
    /// Returns the address of the word at offset 8 of the owner.
    /// </summary>
    internal unsafe static PatientJournalManager.LabStruc** pxt(std.atl* a)
    {
        return (PatientJournalManager.LabStruc**)((int)a + 8);
    }

    internal unsafe static std.atn* pxx(std.atl* a)
    {
        return (std.atn*)a;
    }

    internal unsafe static std.atq* pzt(std.awp* a)
    {
        return (std.atq*)a;
    }

    internal unsafe static std.awq* jdv(std.awp* a)
    {
        return (std.awq*)a;
    }

    internal unsafe static std.awu* jdw(std.azi* a)
    {
        return (std.awu*)a;
    }

    internal unsafe static std.aws* jdx(std.azi* a)
    {
        return (std.aws*)a;
    }

    internal unsafe static std.awu* pzu(std.atr* a)
    {
        return (std.awu*)a;
    }

    internal unsafe static std.awx* jdy(std.azj* a)
    {
        return (std.awx*)a;
    }

    internal unsafe static std.awv* jdz(std.azj* a)
    {
        return (std.awv*)a;
    }

    internal unsafe static std.awx* pzv(std.ats* a)
    {
        return (std.awx*)a;
    }

    internal unsafe static std.axa* jea(std.azk* a)
    {
        return (std.axa*)a;
    }

    internal unsafe static std.awy* jeb(std.azk* a)
    {
        return (std.awy*)a;
    }

    internal unsafe static std.axa* pzw(std.att* a)
    {
        return (std.axa*)a;
    }

    internal unsafe static std.atx* pzx(std.axb* a)
    {
        return (std.atx*)a;
    }

    /// <summary>
    /// Same bound as izw for the 36-byte layout; A_0 is not read.
    /// </summary>
    internal unsafe static uint jec(std.atu* a, std._Nil A_0)
    {
        return 119304647u;
    }

    internal unsafe static std.aqm** pyh(std.atw* a)
    {
        return (std.aqm**)((int)a + 8);
    }

    internal unsafe static std.axf* jed(std.azn* a)
    {
        return (std.axf*)a;
    }

    internal unsafe static std.axi* jee(std.azo* a)
    {
        return (std.axi*)a;
    }

    internal unsafe static std.axg* jef(std.azo* a)
    {
        return (std.axg*)a;
    }

    internal unsafe static std.axi* pzz(std.aub* a)
    {
        return (std.axi*)a;
    }

    /// <summary>
    /// Passes _Count records of 280 bytes each to hie.
    /// </summary>
    internal unsafe static void jeg(std.azp* a, DrugAdminInfo* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 280u);
    }

    internal unsafe static std.aud* qaa(std.axj* a)
    {
        return (std.aud*)a;
    }

    internal unsafe static std.axk* jeh(std.axj* a)
    {
        return (std.axk*)a;
    }

    internal unsafe static std.aui* qab(std.axo* a)
    {
        return (std.aui*)a;
    }

    internal unsafe static std.azq* jei(std.azq* a, std.auh* _Pnode, std.aui* _Plist)
    {
        *(int*)a = (int)_Pnode;
        return a;
    }

    /// <summary>
    /// The packet inside a node starts after the two 4-byte link words, at offset 8.
    /// </summary>
    internal unsafe static ManikinHardwareInterface3G.BaseboardPacket* jej(std.auh* _Pnode)
    {
        return (ManikinHardwareInterface3G.BaseboardPacket*)((int)_Pnode + 8);
    }

    internal unsafe static void jek(std.azr* a, std.auh* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 36u);
    }

    /// <summary>
    /// Returns the address of the word at offset 4, read as an unsigned value.
    /// </summary>
    internal unsafe static uint* pyr(std.auj* a)
    {
        return (uint*)((int)a + 4);
    }

    internal unsafe static std.azr* jel(std.auj* a)
    {
        return (std.azr*)a;
    }

    internal unsafe static std.auh* jem(std.auj* a)
    {
        // Returns the node that jhy produces for this owner with two zero arguments, the same call
        // shape jgh uses with jiv.
        return Module1.jhy(a, 0, 0);
    }

    /// <summary>
    /// Returns the link word at offset 4 of a packet node.
    /// </summary>
    internal unsafe static std.auh** jen(std.auh* _Pnode)
    {
        return (std.auh**)((int)_Pnode + 4);
    }

    internal unsafe static std.axs* jep(std.axr* a)
    {
        return (std.axs*)a;
    }

    internal unsafe static std.axs* qaz(std.axr* a)
    {
        return (std.axs*)a;
    }

    internal unsafe static std.aya* jeq(std.axz* a)
    {
        return (std.aya*)a;
    }

    internal unsafe static std.aya* qba(std.axz* a)
    {
        return (std.aya*)a;
    }

    /// <summary>
    /// 32537631 is 4294967295 / 132 rounded down, matching the 132-byte element size that jes
    /// requests.
    /// </summary>
    internal unsafe static uint jer(std.auw* a, std._Nil A_0)
    {
        return 32537631u;
    }

    /// <summary>
    /// Requests room for _Count 132-byte test records from hgg.
    /// </summary>
    internal unsafe static Scripting.AtomicTest* jes(std.ayb* a, uint _Count)
    {
        return (Scripting.AtomicTest*)Module1.hgg(_Count, 132u, true);
    }

    internal unsafe static void jet(std.azy* a, DrugComboRpcHandler.ActiveDermal* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 64u);
    }

    internal unsafe static void jeu(std.azz* a, DrugComboRpcHandler.ActiveNebulizer* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 88u);
    }

    /// <summary>
    /// The 104-byte element size matches the stride izq uses to walk infusion records.
    /// </summary>
    internal unsafe static void jev(std.baa* a, DrugComboRpcHandler.ActiveInfusion* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 104u);
    }

    internal unsafe static void jew(std.bab* a, UnifiedManikinAdapterBase.NamedId* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 28u);
    }

    /// <summary>
    /// Counts the 36-byte slots from the first word to the third, the same figure izu starts from.
    /// </summary>
    internal unsafe static uint jex(std.aqn* a)
    {
        return (uint)(*(int*)((int)a + 8) - *(int*)a) / 36u;
    }

    internal unsafe static std.aqm* jey(std.axd* a, uint _Count)
    {
        return (std.aqm*)Module1.hgg(_Count, 36u, true);
    }

    internal unsafe static void jez(std.axd* a, std.aqm* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 36u);
    }

    /// <summary>
    /// Returns a without reading A_0; jfs, jgg, jgt, jha and jhp follow the same pattern.
    /// </summary>
    [SpecialName]
    internal unsafe static std.axd* jfa(std.axd* a, std.axd* A_0)
    {
        return a;
    }

    internal unsafe static void jfb(std.bac* a, std.apq* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 4u);
    }

    /// <summary>
    /// Returns the address of the word at offset 8 of the header; jfd and jfe return offsets 4 and
    /// 0.
    /// </summary>
    internal unsafe static std.apq** jfc(std.bae* a)
    {
        return (std.apq**)((int)a + 8);
    }

    internal unsafe static std.apq** jfd(std.bae* a)
    {
        return (std.apq**)((int)a + 4);
    }

    internal unsafe static std.apq** jfe(std.bae* a)
    {
        return (std.apq**)((int)a + 0);
    }

    internal unsafe static std.bac* jff(std.bae* a)
    {
        return (std.bac*)a;
    }

    internal unsafe static void jfg(std.bae* a)
    {
    }

    internal unsafe static void jfh(std.ava* a, std.apq* _First, std.apq* _Last)
    {
    }

    /// <summary>
    /// Returns the address of slot _Pos in the 4-byte array whose start is in the first word. _Pos
    /// is used as given, so it must lie inside the array; for example, _Pos 5 gives start + 20.
    /// </summary>
    internal unsafe static std.apq* jfj(std.ava* a, uint _Pos)
    {
        return (std.apq*)(*(int*)a + _Pos * 4u);
    }

    internal unsafe static std.ayg* jfl(std.aye* a)
    {
        return (std.ayg*)a;
    }

    internal unsafe static std.apq* jfm(std.apq* a, std.ayf* _Pnode, std.ayg* _Plist)
    {
        *(int*)a = (int)_Pnode;
        return a;
    }

    /// <summary>
    /// Reads the node address back out of a position.
    /// </summary>
    internal unsafe static std.ayf* jfn(std.api* a)
    {
        return (std.ayf*)(*(int*)a);
    }

    internal unsafe static std.aod* jfq(std.aod* a, std.ayf* _Pnode, std.ayg* _Plist)
    {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal unsafe static void jfr(std.avb* a, std.ayf* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 56u);
    }

    [SpecialName]
    internal unsafe static std.ayi* jfs(std.ayi* a, std.ayi* A_0)
    {
        return a;
    }

    /// <summary>
    /// Returns the address of the word at offset 4 of the owner, read as an unsigned value.
    /// </summary>
    internal unsafe static uint* jft(std.avd* a)
    {
        return (uint*)((int)a + 4);
    }

    internal unsafe static std.ayg* qai(std.avd* a)
    {
        return (std.ayg*)a;
    }

    internal unsafe static std.avb* pza(std.avd* a)
    {
        return (std.avb*)a;
    }

    internal unsafe static void jfu(std.avd* a, std.ayf* _Pnode)
    {
        Module1.hie((void*)_Pnode, 1u, 56u);
    }

    internal unsafe static std.arv* jfv(std.ayf* _Pnode)
    {
        return (std.arv*)((int)_Pnode + 8);
    }

    /// <summary>
    /// Returns the link word at offset 4 of a node, the counterpart to the offset-0 link from jah
    /// and jam.
    /// </summary>
    internal unsafe static std.ayf** jfw(std.ayf* _Pnode)
    {
        return (std.ayf**)((int)_Pnode + 4);
    }

    /// <summary>
    /// Copies the owner's first word into _Tonode and returns _Tonode.
    /// </summary>
    internal unsafe static std.apq* jfy(std.ave* a, std.apq* _Tonode)
    {
        *(int*)_Tonode = *(int*)a;
        return _Tonode;
    }

    /// <summary>
    /// Treats the first 4 bytes of the owner as a float.
    /// </summary>
    internal unsafe static float* jfz(std.avf* a)
    {
        return (float*)a;
    }

    internal unsafe static std.aok* jga(std.avf* a)
    {
        return (std.aok*)a;
    }

    internal unsafe static void jgb(std.baf* a, std.aqr* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 96u);
    }

    /// <summary>
    /// The 60-byte element size matches the stride jba uses to walk state records.
    /// </summary>
    internal unsafe static void jgc(std.bag* a, UnifiedScenarioExecuter.ExecuterManager.StateInfo* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 60u);
    }

    internal unsafe static std.avi* qak(std.ayk* a)
    {
        return (std.avi*)a;
    }

    internal unsafe static std.aoh* jgd(std.aoh* a, std.avh* _Pnode, std.avi* _Plist)
    {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal unsafe static UnifiedScenarioExecuter.ExecuterManager.ParameterSettingInfo* jge(std.avh* _Pnode)
    {
        return (UnifiedScenarioExecuter.ExecuterManager.ParameterSettingInfo*)((int)_Pnode + 8);
    }

    internal unsafe static void jgf(std.avj* a, std.avh* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 112u);
    }

    [SpecialName]
    internal unsafe static std.aym* jgg(std.aym* a, std.aym* A_0)
    {
        return a;
    }

    internal unsafe static uint* pzb(std.avk* a)
    {
        return (uint*)((int)a + 4);
    }

    internal unsafe static std.avj* pze(std.avk* a)
    {
        return (std.avj*)a;
    }

    internal unsafe static std.avh* jgh(std.avk* a)
    {
        return Module1.jiv(a, 0, 0);
    }

    internal unsafe static std.avh** jgi(std.avh* _Pnode)
    {
        return (std.avh**)((int)_Pnode + 4);
    }

    /// <summary>
    /// Runs ikw on the settings record 8 bytes into the node before passing the 112-byte node to
    /// hie. The record address comes from the node, so the record is handled first.
    /// </summary>
    internal unsafe static void jgj(std.ata* a, std.avh* _Pnode)
    {
        Module1.ikw((UnifiedScenarioExecuter.ExecuterManager.ParameterSettingInfo*)((int)_Pnode + 8));
        Module1.hie((void*)_Pnode, 1u, 112u);
    }

    /// <summary>
    /// FNV-1a hash of the key's characters. Starting from 2166136261, each byte is XORed into the
    /// value, which is then multiplied by 16777619 with wraparound modulo 2^32.
    /// </summary>
    internal unsafe static uint jgk(std.aok* a, std.eg* _Keyval)
    {
        // The character count is taken from the word at offset 16 of the key.
        int num = *(int*)((int)_Keyval + 16);
        int num2;
        // When the word at offset 20 is 8 or more, the characters are at the address stored in the
        // first word; otherwise they are stored inside the key object itself.
        if (8u <= (uint)(*(int*)((int)_Keyval + 20)))
        {
            num2 = *(int*)_Keyval;
        }
        else
        {
            num2 = (int)_Keyval;
        }
        uint result = 2166136261u;
        uint num3 = 0u;
        // Each character is 2 bytes, so a 3-character key hashes 6 bytes.
        uint num4 = (uint)(num * 2);
        // An empty key skips the loop and returns the starting value 2166136261 unchanged.
        if (0u < num4)
        {
            do
            {
                result = ((uint)(*(byte*)(num3 + num2)) ^ result) * 16777619u;
                num3 += 1u;
            }
            while (num3 < num4);
        }
        return result;
    }

    /// <summary>
    /// Counts the 28-byte slots from the first word to the third, the figure jbo starts from.
    /// </summary>
    internal unsafe static uint jgl(std.asc* a)
    {
        return (uint)(*(int*)((int)a + 8) - *(int*)a) / 28u;
    }

    internal unsafe static void jgm(std.bak* a, PatientJournalManager.LabStruc* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 28u);
    }

    internal unsafe static std.ayu* jgn(std.ayr* a)
    {
        return (std.ayu*)a;
    }

    internal unsafe static std.ayu* qbi(std.ayr* a)
    {
        return (std.ayu*)a;
    }

    internal unsafe static uint jgo(std.avq* a, std._Nil A_0)
    {
        return 1073741823u;
    }

    internal unsafe static int** pzf(std.avt* a)
    {
        return (int**)((int)a + 8);
    }

    /// <summary>
    /// Passes _Count media actions of 128 bytes each to hie.
    /// </summary>
    internal unsafe static void jgp(std.ban* a, CMediaAction* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 128u);
    }

    /// <summary>
    /// Counts the int slots from the first word to the third, the figure jcd starts from.
    /// </summary>
    internal unsafe static uint jgq(std.aql* a)
    {
        return (uint)(*(int*)((int)a + 8) - *(int*)a >> 2);
    }

    internal unsafe static int* jgr(std.ayt* a, uint _Count)
    {
        return (int*)Module1.hgg(_Count, 4u, true);
    }

    internal unsafe static void jgs(std.ayt* a, int* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 4u);
    }

    [SpecialName]
    internal unsafe static std.ayt* jgt(std.ayt* a, std.ayt* A_0)
    {
        return a;
    }

    internal unsafe static std.ayz* qao(std.ayy* a)
    {
        return (std.ayz*)a;
    }

    internal unsafe static std.avw* jgu(std.ayy* a)
    {
        return (std.avw*)a;
    }

    internal unsafe static std.avu* qap(std.ayz* a)
    {
        return (std.avu*)a;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jgv(std.aot* a, std.aot* _Right)
    {
        // Positions differ when their stored node addresses differ; jgw is the equality form.
        return !(*(int*)a == *(int*)_Right);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jgw(std.aot* a, std.aot* _Right)
    {
        return *(int*)a == *(int*)_Right;
    }

    internal unsafe static std.aot* jgy(std.aot* a, std.azc* _Pnode, std.bao* _Plist)
    {
        *(int*)a = (int)_Pnode;
        return a;
    }

    internal unsafe static void jgz(std.avu* a, std.azc* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 20u);
    }

    [SpecialName]
    internal unsafe static std.azb* jha(std.azb* a, std.azb* A_0)
    {
        return a;
    }

    internal unsafe static uint* jhb(std.avv* a)
    {
        return (uint*)((int)a + 4);
    }

    internal unsafe static std.bao* jhc(std.avv* a)
    {
        return (std.bao*)a;
    }

    /// <summary>
    /// Replaces the first word with what jje returns for this owner.
    /// </summary>
    internal unsafe static void jhd(std.avv* a)
    {
        *(int*)a = (int)Module1.jje(a);
    }

    /// <summary>
    /// Returns the link at offset 8 of a tree node, the one jhk recurses into; jhg returns offset
    /// 0, which jhk steps along.
    /// </summary>
    internal unsafe static std.azc** jhe(std.azc* _Pnode)
    {
        return (std.azc**)((int)_Pnode + 8);
    }

    internal unsafe static std.azc** jhf(std.azc* _Pnode)
    {
        return (std.azc**)((int)_Pnode + 4);
    }

    internal unsafe static std.azc** jhg(std.azc* _Pnode)
    {
        return (std.azc**)_Pnode;
    }

    /// <summary>
    /// Follows the owner's first word to a node and returns the address of that node's offset-4
    /// link; jhi and jhj return offsets 8 and 0.
    /// </summary>
    internal unsafe static std.azc** jhh(std.aou* a)
    {
        return (std.azc**)(*(int*)a + 4);
    }

    internal unsafe static std.azc** jhi(std.aou* a)
    {
        return (std.azc**)(*(int*)a + 8);
    }

    internal unsafe static std.azc** jhj(std.aou* a)
    {
        return (std.azc**)(*(int*)a + 0);
    }

    /// <summary>
    /// Hands a subtree of 20-byte nodes to hie. For each node, jhk first recurses into the link at
    /// offset 8, then moves along the link at offset 0. A nonzero byte at offset 13 marks a node
    /// that ends the walk and is not passed to hie.
    /// </summary>
    internal unsafe static void jhk(std.aou* a, std.azc* _Rootnode)
    {
        std.azc* ptr = _Rootnode;
        // If the start node itself has the offset-13 flag set, nothing happens.
        if ((int)(*(sbyte*)((int)_Rootnode + 13)) == 0)
        {
            do
            {
                Module1.jhk(a, (std.azc*)(*(int*)((int)ptr + 8)));
                // The offset-0 link is read before the current node goes to hie, so the loop never
                // reads that node afterwards.
                ptr = (std.azc*)(*(int*)ptr);
                Module1.hie((void*)_Rootnode, 1u, 20u);
                _Rootnode = ptr;
            }
            while ((int)(*(sbyte*)((int)ptr + 13)) == 0);
        }
    }

    internal unsafe static std.awc* qar(std.azd* a)
    {
        return (std.awc*)a;
    }

    internal unsafe static uint jhl(std.avx* a, std._Nil A_0)
    {
        return 178956970u;
    }

    internal unsafe static std.eg** pzk(std.awb* a)
    {
        return (std.eg**)((int)a + 8);
    }

    /// <summary>
    /// Counts the 24-byte slots from the first word to the third, the figure jdc starts from.
    /// </summary>
    internal unsafe static uint jhm(std.aqo* a)
    {
        return (uint)(*(int*)((int)a + 8) - *(int*)a) / 24u;
    }

    internal unsafe static std.eg* jhn(std.azf* a, uint _Count)
    {
        return (std.eg*)Module1.hgg(_Count, 24u, true);
    }

    internal unsafe static void jho(std.azf* a, std.eg* _Ptr, uint _Count)
    {
        Module1.hie((void*)_Ptr, _Count, 24u);
    }

    [SpecialName]
    internal unsafe static std.azf* jhp(std.azf* a, std.azf* A_0)
    {
        return a;
    }

    internal unsafe static void jhq(std.cf* a, std.cf* A_0)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool jhr(std.cf* a, std.cf* _Right)
    {
        return *(int*)a == *(int*)_Right;
    }

    /// <summary>
    /// Moves the position by _Off 2-byte characters; for example, an offset of -3 steps back 6
    /// bytes.
    /// </summary>
    internal unsafe static std.dg* jhs(std.dg* a, int _Off)
    {
        *(int*)a = *(int*)a + (_Off << 1);
        return a;
    }

    internal unsafe static std.atn* pzs(std.awn* a)
    {
        return (std.atn*)a;
    }

    /// <summary>
    /// Same 28-byte bound as jbq, taken with an argument that is not read.
    /// </summary>
    internal unsafe static uint jht(std.bak* _Al)
    {
        return 153391689u;
    }

    internal unsafe static std.awu* qav(std.azi* a)
    {
        return (std.awu*)a;
    }

    internal unsafe static std.awx* qaw(std.azj* a)
    {
        return (std.awx*)a;
    }

    internal unsafe static std.axa* qax(std.azk* a)
    {
        return (std.axa*)a;
    }

    /// <summary>
    /// Same 36-byte bound as izw, taken with an argument that is not read.
    /// </summary>
    internal unsafe static uint jhu(std.axd* _Al)
    {
        return 119304647u;
    }
}
