internal partial class Module1
{
    /// <summary>
    /// Reinterprets the node's own address as a pointer to a ListNode pointer, so dereferencing the
    /// result reads the node's first pointer-sized field as the next node.
    /// </summary>
    internal static unsafe ListNode** AsNodeHandle(ListNode* node)
    {
        return (ListNode**)node;
    }

    /// <summary>
    /// The allocator argument is not read. The 44-byte element size passed to dhy is the same size
    /// AllocateNodes and AllocateNodeBlock pass to dhx, so a block and its count from those calls
    /// should come back here with the same count.
    /// </summary>
    internal static unsafe void FreeNodeBlock(NodeAllocator* allocator, ListNode* node, uint count)
    {
        dhy(node, count, 44u);
    }

    /// <summary>
    /// The list head keeps its element count as a 32-bit value at offset 4. Offset 0 holds the node
    /// pointer that InitListHead and SetHeadSizeField store.
    /// </summary>
    internal static unsafe uint* GetHeadSizeField(ListHead* head)
    {
        return (uint*)((byte*)head + 4);
    }

    /// <summary>
    /// Views the head's first field, at offset 0, as the ListNode pointer slot.
    /// </summary>
    internal static unsafe ListNode** HeadAsNodeHandle(ListHead* head)
    {
        return (ListNode**)head;
    }

    /// <summary>
    /// A node's value starts at byte 16, after the two one-byte flags at 12 and 13.
    /// GetNodeValueSlot computes the same address.
    /// </summary>
    internal static unsafe std.amk* GetNodeValueAddress(ListNode* node)
    {
        return (std.amk*)((byte*)node + 16);
    }

    internal static unsafe sbyte* GetNodeFlag13Address(ListNode* node)
    {
        return (sbyte*)((byte*)node + 13);
    }

    internal static unsafe sbyte* GetNodeFlag12Address(ListNode* node)
    {
        return (sbyte*)((byte*)node + 12);
    }

    /// <summary>
    /// Loads the node pointer stored at offset 0 of the head, then points 4 bytes into that node.
    /// The head itself is not offset.
    /// </summary>
    internal static unsafe ListNode** GetHeadNodePlus4(std.aad* head)
    {
        return (ListNode**)(*(byte**)head + 4);
    }

    /// <summary>
    /// Same as GetHeadNodePlus4, but points 8 bytes into the node that the head's first field
    /// refers to.
    /// </summary>
    internal static unsafe ListNode** GetHeadNodePlus8(std.aad* head)
    {
        return (ListNode**)(*(byte**)head + 8);
    }

    /// <summary>
    /// Each proxy element is counted as 8 bytes. The allocator pointer is ignored, and count is
    /// passed through unchanged.
    /// </summary>
    internal static unsafe std._Container_proxy* AllocateContainerProxy(std.alx* allocator, uint count)
    {
        return (std._Container_proxy*)dhx(count, 8u, true);
    }

    /// <summary>
    /// Only the node pointer is written, into the iterator's first field. The list argument is not
    /// stored, so the iterator carries no link back to its container.
    /// </summary>
    internal static unsafe std.aly* InitIteratorFromNode(std.aly* iterator, ListNode* node, std.alp* list)
    {
        *(ListNode**)iterator = node;
        return iterator;
    }

    /// <summary>
    /// Returns a fixed constant whatever allocator is passed. GetMaxSizeForBytes and the state and
    /// element variants below each return their own constant, also without reading the allocator.
    /// </summary>
    internal static unsafe uint GetMaxSizeForElements(std.aie* allocator)
    {
        return 357913941u;
    }

    internal static unsafe uint GetMaxSizeForBytes(std.ail* allocator)
    {
        return 38347922u;
    }

    internal static unsafe std.amk* GetNodeValueSlot(ListNode* node)
    {
        return (std.amk*)((byte*)node + 16);
    }

    internal static unsafe sbyte* GetNodeFlag13Slot(ListNode* node)
    {
        return (sbyte*)((byte*)node + 13);
    }

    internal static unsafe sbyte* GetNodeFlag12Slot(ListNode* node)
    {
        return (sbyte*)((byte*)node + 12);
    }

    internal static unsafe std.alp* HeadAsIteratorBase(ListHead* head)
    {
        return (std.alp*)head;
    }

    internal static unsafe std.alp* ViewAsIteratorBase(std.ake* value)
    {
        return (std.alp*)value;
    }

    internal static unsafe UnitElement* IdentityUnitElement(UnitElement* element)
    {
        return element;
    }

    /// <summary>
    /// Zeroes three consecutive 32-bit fields, 12 bytes in all, giving an empty container. The
    /// allocator is not read, so nothing is allocated.
    /// </summary>
    internal static unsafe std.afx* InitEmptyContainer(std.afx* container, std.afv* allocator)
    {
        *(int*)container = 0;
        *(int*)((byte*)container + 4) = 0;
        *(int*)((byte*)container + 8) = 0;
        return container;
    }

    /// <summary>
    /// The owner pointer is handed to epv reinterpreted as the afv allocator, and the result of epv
    /// is returned as is.
    /// </summary>
    internal static unsafe UnitElement* UninitCopyUnitElements(std.ach* owner, std.zp first, std.zp last, UnitElement* dest)
    {
        return epv(first, last, dest, (std.afv*)owner);
    }

    /// <summary>
    /// Same 12-byte zeroing as InitEmptyContainer, applied to the menu-item vector layout.
    /// </summary>
    internal static unsafe std.agf* InitEmptyVector(std.agf* vector, std.agd* allocator)
    {
        *(int*)vector = 0;
        *(int*)((byte*)vector + 4) = 0;
        *(int*)((byte*)vector + 8) = 0;
        return vector;
    }

    /// <summary>
    /// Forwards to epy with owner reinterpreted as the agd menu allocator. The first and last
    /// iterators are passed by value.
    /// </summary>
    internal static unsafe PatientMonitorMenuDialogItem* UninitCopyMenuItems(std.abw* owner, std.zr first, std.zr last, PatientMonitorMenuDialogItem* dest)
    {
        return epy(first, last, dest, (std.agd*)owner);
    }

    /// <summary>
    /// Returns the left-hand allocator unchanged and never reads right. Assigning between these
    /// allocators has no effect on state.
    /// </summary>
    internal static unsafe std.afv* AssignAllocator(std.afv* allocator, std.aie* right)
    {
        return allocator;
    }

    /// <summary>
    /// Empty body: no unit element in the range is touched, so elements need no per-item cleanup
    /// here.
    /// </summary>
    internal static unsafe void DestroyUnitRange(UnitElement* first, UnitElement* last, std.afv* allocator)
    {
    }

    internal static unsafe std.agd* AssignMenuAllocator(std.agd* allocator, std.ail* right)
    {
        return allocator;
    }

    /// <summary>
    /// Walks the range in 112-byte steps and calls euh on each item. If first equals last, nothing
    /// runs. The distance from first to last must be a multiple of 112, or the loop never meets
    /// last and runs past it.
    /// </summary>
    internal static unsafe void DestroyMenuItemRange(PatientMonitorMenuDialogItem* first, PatientMonitorMenuDialogItem* last, std.agd* allocator)
    {
        PatientMonitorMenuDialogItem* item = first;
        while (item != last)
        {
            euh(item);
            item = (PatientMonitorMenuDialogItem*)((byte*)item + 112);
        }
    }

    internal static unsafe std.ajy* AssignStateAllocator(std.ajy* allocator, std.ajz* right)
    {
        return allocator;
    }

    internal static unsafe Formatter.PostIn.State** IdentityStatePointerPtr(Formatter.PostIn.State** value)
    {
        return value;
    }

    /// <summary>
    /// Empty body, so the pointer block passed in is not released by this method.
    /// </summary>
    internal static unsafe void DeallocateStatePointers(std.ajz* allocator, Formatter.PostIn.State** pointer)
    {
    }

    internal static unsafe std.ajz* IdentityStateAllocator(std.ajz* allocator)
    {
        return allocator;
    }

    internal static unsafe std.ahi* AssignNodeAllocator(std.ahi* allocator, NodeAllocator* right)
    {
        return allocator;
    }

    /// <summary>
    /// Does nothing with either holder. The range is left as it is.
    /// </summary>
    internal static unsafe void DisposeRange(ByteStringHolder* left, ByteStringHolder* right)
    {
    }

    internal static unsafe char* IdentityCharPointer(char* value)
    {
        return value;
    }

    internal static unsafe std.ajz* AssignElementAllocator(std.ajz* allocator, ElementAllocator* right)
    {
        return allocator;
    }

    internal static unsafe std.akj* AssignProxyAllocator(std.akj* allocator, std.ajz* right)
    {
        return allocator;
    }

    internal static unsafe void DeallocateProxy(std.akj* allocator, std._Container_proxy* proxy)
    {
    }

    internal static unsafe Formatter.PostIn.State* IdentityStatePointer(Formatter.PostIn.State* state)
    {
        return state;
    }

    /// <summary>
    /// Calls esp on the state with a 0 argument. The allocator is not used.
    /// </summary>
    internal static unsafe void DestroyState(std.ajz* allocator, Formatter.PostIn.State* state)
    {
        esp(state, 0u);
    }

    internal static unsafe ListNode** IdentityNodeHandlePtr(ListNode** value)
    {
        return value;
    }

    /// <summary>
    /// Empty body: the node-handle block is not released here.
    /// </summary>
    internal static unsafe void DeallocateNodeHandles(std.ahi* allocator, ListNode** pointer)
    {
    }

    /// <summary>
    /// Exchanges two signed bytes through a temporary. If both pointers are the same address, the
    /// value is unchanged.
    /// </summary>
    internal static unsafe void SwapBytes(sbyte* left, sbyte* right)
    {
        sbyte temp = *left;
        *left = *right;
        *right = temp;
    }

    internal static unsafe std._Container_proxy* IdentityProxyPtr(std._Container_proxy* proxy)
    {
        return proxy;
    }

    internal static unsafe std.amk* IdentityNodeValue(std.amk* value)
    {
        return value;
    }

    internal static unsafe std._Container_proxy* IdentityProxyValue(std._Container_proxy* value)
    {
        return value;
    }

    /// <summary>
    /// Clears a 12-byte header as three 32-bit zeros. It is the same pattern as InitEmptyContainer
    /// and InitZeroedHeaderAlt.
    /// </summary>
    internal static unsafe std.afy* InitZeroedHeader(std.afy* header)
    {
        *(int*)header = 0;
        *(int*)((byte*)header + 4) = 0;
        *(int*)((byte*)header + 8) = 0;
        return header;
    }

    internal static unsafe std.aim* InitZeroedHeaderAlt(std.aim* header)
    {
        *(int*)header = 0;
        *(int*)((byte*)header + 4) = 0;
        *(int*)((byte*)header + 8) = 0;
        return header;
    }

    /// <summary>
    /// Returns true when the 32-bit index fields at offset 8 differ, so it is the negation of
    /// AreIndicesEqual. For example, indices 3 and 5 give true.
    /// </summary>
    internal static unsafe bool AreIndicesEqualInverted(std.ahl* left, std.ahl* right)
    {
        return *(int*)((byte*)left + 8) != *(int*)((byte*)right + 8);
    }

    /// <summary>
    /// Adds one to the index at offset 8 and returns the same object, so calls can be chained.
    /// Example: an index holding 5 holds 6 afterwards.
    /// </summary>
    internal static unsafe std.ahl* IncrementIndex(std.ahl* index)
    {
        *(int*)((byte*)index + 8) = *(int*)((byte*)index + 8) + 1;
        return index;
    }

    internal static unsafe std.anu* IdentityAnuPointer(std.aad* owner, std.anu* value)
    {
        return value;
    }

    /// <summary>
    /// Compares only the 32-bit field at offset 8. Anything else in the two index objects is
    /// ignored.
    /// </summary>
    internal static unsafe bool AreIndicesEqual(std.ahl* left, std.ahl* right)
    {
        return *(int*)((byte*)left + 8) == *(int*)((byte*)right + 8);
    }

    internal static unsafe std.anu* HeadAsAnuPointer(ListHead* head)
    {
        return (std.anu*)head;
    }

    /// <summary>
    /// Empty body: the left index keeps its value and right is not read.
    /// </summary>
    internal static unsafe void NoOpIndexAssign(std.ahl* left, std.ahl* right)
    {
    }

    internal static unsafe std.anu* ViewAsAnuPointer(std.akd* value)
    {
        return (std.anu*)value;
    }

    internal static unsafe UnitElement* IdentityUnitPointer(UnitElement* element)
    {
        return element;
    }

    internal static unsafe std.afv* IdentityAllocator(std.afv* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// The tag and allocator arguments only choose this overload. The container ends up as three
    /// zeroed 32-bit fields.
    /// </summary>
    internal static unsafe std.aic* InitSingleValueContainer(std.aic* container, std._One_then_variadic_args_t tag, std.afv* allocator)
    {
        *(int*)container = 0;
        *(int*)((byte*)container + 4) = 0;
        *(int*)((byte*)container + 8) = 0;
        return container;
    }

    internal static unsafe std.agd* IdentityMenuAllocator(std.agd* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Same zero initialization as InitSingleValueContainer, for the menu-item container. The tag
    /// and allocator are not read.
    /// </summary>
    internal static unsafe std.aij* InitSingleMenuContainer(std.aij* container, std._One_then_variadic_args_t tag, std.agd* allocator)
    {
        *(int*)container = 0;
        *(int*)((byte*)container + 4) = 0;
        *(int*)((byte*)container + 8) = 0;
        return container;
    }

    internal static unsafe std.ahi* IdentityNodeAllocator(std.ahi* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// First clears the node pointer at offset 0 and the count at offset 4. It then stores erh's
    /// result for this head at offset 0, so the count stays 0 while the node slot holds erh's
    /// value. The argument and allocator are not read.
    /// </summary>
    internal static unsafe ListHead* InitListHead(ListHead* head, std.anu* argument, std.ahi* allocator)
    {
        *(int*)head = 0;
        *(int*)((byte*)head + 4) = 0;
        *(ListNode**)head = erh(head);
        return head;
    }

    internal static unsafe std.aie* IdentityMaxSizeA(std.aie* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Empty body: no unit element between first and last is written.
    /// </summary>
    internal static unsafe void UninitFillUnits(UnitElement* first, UnitElement* last, std.afv* allocator, ConstructTag tag)
    {
    }

    internal static unsafe std.ail* IdentityMaxSizeB(std.ail* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Same 112-byte stepping and euh call as DestroyMenuItemRange. The tag only selects the
    /// overload, and an empty range does nothing.
    /// </summary>
    internal static unsafe void DestroyMenuItemsWithTag(PatientMonitorMenuDialogItem* first, PatientMonitorMenuDialogItem* last, std.agd* allocator, CountTag tag)
    {
        while (first != last)
        {
            euh(first);
            first = (PatientMonitorMenuDialogItem*)((byte*)first + 112);
        }
    }

    internal static unsafe std.ajz* IdentityStateAllocatorAlt(std.ajz* allocator)
    {
        return allocator;
    }

    internal static unsafe std.alm* AssignPointerAllocator(std.alm* allocator, ElementAllocator* right)
    {
        return allocator;
    }

    /// <summary>
    /// Empty body, so the state pointer block is not freed here.
    /// </summary>
    internal static unsafe void DeallocateStatePtrs(ElementAllocator* allocator, Formatter.PostIn.State** pointer)
    {
    }

    internal static unsafe std.ajz* IdentityStateAllocatorBase(std.ajz* allocator)
    {
        return allocator;
    }

    internal static unsafe NodeAllocator* IdentityNodeAllocatorAlt(NodeAllocator* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// The tag selects this overload. Like DisposeRange, it leaves the holders untouched.
    /// </summary>
    internal static unsafe void DisposeRangeWithTag(ByteStringHolder* left, ByteStringHolder* right, CountTag tag)
    {
    }

    internal static unsafe ElementAllocator* IdentityElementAllocator(ElementAllocator* allocator)
    {
        return allocator;
    }

    internal static unsafe std.alx* AssignProxyContainer(std.alx* allocator, ElementAllocator* right)
    {
        return allocator;
    }

    internal static unsafe void DeallocateProxyContainer(std.alx* allocator, std._Container_proxy* proxy)
    {
    }

    /// <summary>
    /// Calls esp on the state with argument 0. The allocator parameter is ignored.
    /// </summary>
    internal static unsafe void DestroyStateElement(ElementAllocator* allocator, Formatter.PostIn.State* state)
    {
        esp(state, 0u);
    }

    internal static unsafe void DeallocateNodeHandlePtrs(NodeAllocator* allocator, ListNode** pointer)
    {
    }

    internal static unsafe sbyte* IdentitySBytePointer(sbyte* value)
    {
        return value;
    }

    internal static unsafe std._Container_proxy* IdentityProxyPointer(std._Container_proxy* proxy)
    {
        return proxy;
    }

    internal static unsafe std.afv* AssignAllocatorFrom(std.afv* allocator, std.afv* right)
    {
        return allocator;
    }

    internal static unsafe std.agd* AssignMenuAllocatorFrom(std.agd* allocator, std.agd* right)
    {
        return allocator;
    }

    /// <summary>
    /// Each state element is sized at 52 bytes. AllocateStateElements passes the same size and flag
    /// to dhx, so arrays from either method have the same layout.
    /// </summary>
    internal static unsafe Formatter.PostIn.State* AllocateStateArray(std.ajz* allocator, uint count)
    {
        return (Formatter.PostIn.State*)dhx(count, 52u, true);
    }

    internal static unsafe std.ajz* AssignStateAllocatorFrom(std.ajz* allocator, std.ajz* right)
    {
        return allocator;
    }

    /// <summary>
    /// Despite the name, writes erh's result into the node slot at offset 0, the same store
    /// InitListHead ends with. The count at offset 4 is left unchanged.
    /// </summary>
    internal static unsafe void SetHeadSizeField(ListHead* head)
    {
        *(ListNode**)head = erh(head);
    }

    /// <summary>
    /// Reads the 32-bit count at offset 4 of the head as unsigned. A stored -1, for example, comes
    /// back as 4294967295.
    /// </summary>
    internal static unsafe uint GetHeadSize(std.aad* head)
    {
        return (uint)(*(int*)((byte*)head + 4));
    }

    /// <summary>
    /// Each element is 4 bytes, one state pointer. MoveStatePointers and its variants work on
    /// ranges of this element type.
    /// </summary>
    internal static unsafe Formatter.PostIn.State** AllocateStatePointers(std.ajy* allocator, uint count)
    {
        return (Formatter.PostIn.State**)dhx(count, 4u, true);
    }

    /// <summary>
    /// A fixed constant for state containers. GetNilMaxSize and both GetElementMaxSize variants
    /// return the same value.
    /// </summary>
    internal static unsafe uint GetStateMaxSize(std.ael* allocator)
    {
        return 82595524u;
    }

    internal static unsafe Formatter.PostIn.State* AllocateStateElements(ElementAllocator* allocator, uint count)
    {
        return (Formatter.PostIn.State*)dhx(count, 52u, true);
    }

    /// <summary>
    /// Same address as GetHeadSizeField: the count field at offset 4 of the head.
    /// </summary>
    internal static unsafe uint* HeadAsSizePointer(ListHead* head)
    {
        return (uint*)((byte*)head + 4);
    }

    internal static unsafe Formatter.PostIn.State** AllocateStatePointerBlock(std.alm* allocator, uint count)
    {
        return (Formatter.PostIn.State**)dhx(count, 4u, true);
    }

    internal static unsafe uint GetNilMaxSize(std.ajz* allocator, std._Nil nil)
    {
        return 82595524u;
    }

    /// <summary>
    /// Node blocks use 44 bytes per node. FreeNodeBlock and FreeHeadNodes pass 44 to dhy, so node
    /// blocks are sized the same way in all four methods.
    /// </summary>
    internal static unsafe ListNode* AllocateNodes(std.ahi* allocator, uint count)
    {
        return (ListNode*)dhx(count, 44u, true);
    }

    internal static unsafe uint GetElementMaxSize(ElementAllocator* allocator)
    {
        return 82595524u;
    }

    internal static unsafe ListNode* AllocateNodeBlock(NodeAllocator* allocator, uint count)
    {
        return (ListNode*)dhx(count, 44u, true);
    }

    internal static unsafe uint GetElementMaxSizeAlt(ElementAllocator* allocator)
    {
        return 82595524u;
    }

    internal static unsafe UnitElement* IdentityUnitSource(UnitElement* source)
    {
        return source;
    }

    /// <summary>
    /// Stores source through dest and returns dest, so the caller keeps the slot address rather
    /// than the stored value.
    /// </summary>
    internal static unsafe UnitElement** AssignUnitPointer(UnitElement** dest, UnitElement* source)
    {
        *dest = source;
        return dest;
    }

    internal static unsafe UnitElement* CopyUnitElements(UnitElement* first, UnitElement* last, UnitElement* dest, std.afv* allocator)
    {
        // The default tag values only pick the esw overload for general pointer iterators. The
        // copy itself is done by esw.
        return esw(first, last, dest, allocator, default(std._General_ptr_iterator_tag), default(std._Any_tag));
    }

    internal static unsafe PatientMonitorMenuDialogItem* IdentityMenuSource(PatientMonitorMenuDialogItem* source)
    {
        return source;
    }

    internal static unsafe PatientMonitorMenuDialogItem** AssignMenuPointer(PatientMonitorMenuDialogItem** dest, PatientMonitorMenuDialogItem* source)
    {
        *dest = source;
        return dest;
    }

    /// <summary>
    /// Zeroes only the first two 32-bit fields. None of the tag, argument, inner-tag or allocator
    /// parameters are read.
    /// </summary>
    internal static unsafe std.akd* InitEmptyNodeList(std.akd* list, std._One_then_variadic_args_t tag, std.anu* argument, std._One_then_variadic_args_t* innerTag, std.ahi* allocator)
    {
        *(int*)list = 0;
        *(int*)((byte*)list + 4) = 0;
        return list;
    }

    internal static unsafe PatientMonitorMenuDialogItem* IdentityMenuPointer(PatientMonitorMenuDialogItem* item)
    {
        return item;
    }

    /// <summary>
    /// Calls euh on one item. The allocator is not used.
    /// </summary>
    internal static unsafe void DestroyMenuItem(std.agd* allocator, PatientMonitorMenuDialogItem* item)
    {
        euh(item);
    }

    internal static unsafe void DeallocateStatePointerBlock(ElementAllocator* allocator, Formatter.PostIn.State** pointer)
    {
    }

    internal static unsafe Formatter.PostIn.State* IdentityStateSource(Formatter.PostIn.State* state)
    {
        return state;
    }

    /// <summary>
    /// Builds target from source through eeu inside try/finally. If target is null, nothing is
    /// built but the flag is still set, so no cleanup runs. If eeu throws, the flag stays false and
    /// delete(memory, target) runs before the exception carries on.
    /// </summary>
    internal static unsafe void ConstructStateWithCleanup(std.ajz* allocator, Formatter.PostIn.State* target, Formatter.PostIn.State* source)
    {
        Formatter.PostIn.State* memory = target;
        bool constructed = false;
        try
        {
            if (target != null)
            {
                eeu(target, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, target);
            }
        }
    }

    /// <summary>
    /// Empty body: the proxy is not released here.
    /// </summary>
    internal static unsafe void ReleaseProxyContainer(std.alx* allocator, std._Container_proxy* proxy)
    {
    }

    /// <summary>
    /// Same esp call with a 0 argument as DestroyStateElement.
    /// </summary>
    internal static unsafe void DestroyStateElementAlt(ElementAllocator* allocator, Formatter.PostIn.State* state)
    {
        esp(state, 0u);
    }

    internal static unsafe void ReleaseNodeHandlePtrs(NodeAllocator* allocator, ListNode** pointer)
    {
    }

    internal static unsafe std.afv* IdentityAllocatorSource(std.afv* allocator)
    {
        return allocator;
    }

    internal static unsafe std.agd* IdentityMenuAllocatorSource(std.agd* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Copies the raw bytes of the pointer range with memmove, so overlapping source and
    /// destination are handled. It returns one past the last written slot. Example: with 4-byte
    /// elements, three pointers give byteCount 12 and the result is dest plus 12 bytes.
    /// </summary>
    internal static unsafe Formatter.PostIn.State** MoveStatePointers(Formatter.PostIn.State** first, Formatter.PostIn.State** last, Formatter.PostIn.State** dest, std.ajy* allocator)
    {
        uint byteCount = (uint)((byte*)last - (byte*)first);
        memmove(dest, first, byteCount);
        return (Formatter.PostIn.State**)((byte*)dest + byteCount);
    }

    /// <summary>
    /// Empty body: the state pointers in the range need no per-element teardown.
    /// </summary>
    internal static unsafe void DestroyStatePointerRange(Formatter.PostIn.State** first, Formatter.PostIn.State** last, std.ajy* allocator)
    {
    }

    /// <summary>
    /// Copies one node pointer from source into target. A null target skips the copy and source is
    /// never dereferenced, so source may then be null as well.
    /// </summary>
    internal static unsafe void AssignNodeHandle(std.ahi* allocator, ListNode** target, ListNode** source)
    {
        if (target != null)
        {
            *target = *source;
        }
    }

    /// <summary>
    /// An iterator here is a single pointer field, so its current element is whatever is stored at
    /// offset 0.
    /// </summary>
    internal static unsafe UnitElement* GetUnitFromIterator(std.zp* iterator)
    {
        return *(UnitElement**)iterator;
    }

    internal static unsafe PatientMonitorMenuDialogItem* GetMenuFromIterator(std.zr* iterator)
    {
        return *(PatientMonitorMenuDialogItem**)iterator;
    }

    internal static unsafe std._Any_tag* IdentityAnyTag(std._Any_tag* tag, ConstructTag* source)
    {
        return tag;
    }

    internal static unsafe std._Trivially_copyable_ptr_iterator_tag* IdentityTrivialIteratorTag(std._Trivially_copyable_ptr_iterator_tag* tag, UnitElement** first, UnitElement** last)
    {
        return tag;
    }

    internal static unsafe std.anu* IdentityAnuSource(std.anu* value)
    {
        return value;
    }

    internal static unsafe std._One_then_variadic_args_t* IdentityVariadicArgs(std._One_then_variadic_args_t* value)
    {
        return value;
    }

    /// <summary>
    /// Clears two 32-bit fields. The tag and allocator are not read.
    /// </summary>
    internal static unsafe std.ake* InitEmptyIteratorBase(std.ake* iterator, std._One_then_variadic_args_t tag, std.ahi* allocator)
    {
        *(int*)iterator = 0;
        *(int*)((byte*)iterator + 4) = 0;
        return iterator;
    }

    /// <summary>
    /// The copy tag and count tag only choose this overload. The head is reinterpreted as a
    /// ListHead and passed with value to etz, whose node is returned.
    /// </summary>
    internal static unsafe ListNode* CopyConstructHead(std.aad* head, std.amk* value, std.aad._Copy_tag copyTag, CountTag countTag)
    {
        return etz((ListHead*)head, value);
    }

    internal static unsafe void DestroyMenuItemAlt(std.ail* allocator, PatientMonitorMenuDialogItem* item)
    {
        euh(item);
    }

    /// <summary>
    /// Same guarded construction as ConstructStateWithCleanup: delete runs only when eeu throws
    /// with a non-null target.
    /// </summary>
    internal static unsafe void ConstructStateElement(ElementAllocator* allocator, Formatter.PostIn.State* target, Formatter.PostIn.State* source)
    {
        Formatter.PostIn.State* memory = target;
        bool constructed = false;
        try
        {
            if (target != null)
            {
                eeu(target, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, target);
            }
        }
    }

    internal static unsafe Formatter.PostIn.State** IdentityStatePointerSource(Formatter.PostIn.State** source)
    {
        return source;
    }

    /// <summary>
    /// Identical to MoveStatePointers. memmove copies byteCount bytes and the result is dest
    /// advanced by that many bytes. An empty range copies nothing and returns dest.
    /// </summary>
    internal static unsafe Formatter.PostIn.State** MoveStatePointersAlt(Formatter.PostIn.State** first, Formatter.PostIn.State** last, Formatter.PostIn.State** dest, std.ajy* allocator)
    {
        uint byteCount = (uint)((byte*)last - (byte*)first);
        memmove(dest, first, byteCount);
        return (Formatter.PostIn.State**)((byte*)dest + byteCount);
    }

    /// <summary>
    /// Writes the state pointer slot source into dest and returns dest.
    /// </summary>
    internal static unsafe Formatter.PostIn.State*** AssignStatePointerPointer(Formatter.PostIn.State*** dest, Formatter.PostIn.State** source)
    {
        *dest = source;
        return dest;
    }

    internal static unsafe void DestroyStatePointerRangeTagged(Formatter.PostIn.State** first, Formatter.PostIn.State** last, std.ajy* allocator, ConstructTag tag)
    {
    }

    internal static unsafe ListNode** IdentityNodeHandleSource(ListNode** value)
    {
        return value;
    }

    /// <summary>
    /// Same null-guarded copy as AssignNodeHandle. Source is read only when target is non-null.
    /// </summary>
    internal static unsafe void AssignNodeHandleAlt(NodeAllocator* allocator, ListNode** target, ListNode** source)
    {
        if (target != null)
        {
            *target = *source;
        }
    }

    /// <summary>
    /// Zeroes the two 32-bit fields of the iterator, leaving no current node.
    /// </summary>
    internal static unsafe std.alp* InitZeroedIterator(std.alp* iterator)
    {
        *(int*)iterator = 0;
        *(int*)((byte*)iterator + 4) = 0;
        return iterator;
    }

    internal static unsafe std.ahi* IdentityNodeAllocatorFrom(std.ahi* allocator, std.ahi* right)
    {
        return allocator;
    }

    /// <summary>
    /// Builds the menu item in target from source with eur. If eur throws, constructed is still
    /// false, so delete(memory, target) runs before the exception leaves. A null target skips both.
    /// </summary>
    internal static unsafe void ConstructMenuItem(std.agd* allocator, PatientMonitorMenuDialogItem* target, PatientMonitorMenuDialogItem* source)
    {
        PatientMonitorMenuDialogItem* memory = target;
        bool constructed = false;
        try
        {
            if (target != null)
            {
                eur(target, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, target);
            }
        }
    }

    internal static unsafe void DestroyMenuItemBase(std.ail* allocator, PatientMonitorMenuDialogItem* item)
    {
        euh(item);
    }

    /// <summary>
    /// Same try/finally guard around eeu as ConstructStateElement. Cleanup happens only on a throw.
    /// </summary>
    internal static unsafe void ConstructStateElementAlt(ElementAllocator* allocator, Formatter.PostIn.State* target, Formatter.PostIn.State* source)
    {
        Formatter.PostIn.State* memory = target;
        bool constructed = false;
        try
        {
            if (target != null)
            {
                eeu(target, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, target);
            }
        }
    }

    internal static unsafe std._Really_trivial_ptr_iterator_tag* IdentityTrivialStateIterator(std._Really_trivial_ptr_iterator_tag* tag, Formatter.PostIn.State*** first, Formatter.PostIn.State*** last)
    {
        return tag;
    }

    /// <summary>
    /// The iterator and construct tags choose this overload. The body is the same byte-wise memmove
    /// copy as MoveStatePointers, returning the end of the destination range.
    /// </summary>
    internal static unsafe Formatter.PostIn.State** MoveStatePointersTagged(Formatter.PostIn.State** first, Formatter.PostIn.State** last, Formatter.PostIn.State** dest, std.ajy* allocator, std._Really_trivial_ptr_iterator_tag iteratorTag, ConstructTag constructTag)
    {
        uint byteCount = (uint)((byte*)last - (byte*)first);
        memmove(dest, first, byteCount);
        return (Formatter.PostIn.State**)((byte*)dest + byteCount);
    }

    /// <summary>
    /// Copies one node pointer only when target is non-null, like the other AssignNodeHandle
    /// variants.
    /// </summary>
    internal static unsafe void AssignNodeHandleBase(NodeAllocator* allocator, ListNode** target, ListNode** source)
    {
        if (target != null)
        {
            *target = *source;
        }
    }

    internal static unsafe std.ahi* IdentityNodeAllocatorSource(std.ahi* allocator)
    {
        return allocator;
    }

    /// <summary>
    /// Always runs euh on the item. The 112-byte block is passed to delete only when bit 0 of flags
    /// is set, so flags 1 or 3 free it and 0 or 2 do not. The same item address is returned either
    /// way.
    /// </summary>
    internal static unsafe void* FreeMenuItemBlock(PatientMonitorMenuDialogItem* item, uint flags)
    {
        euh(item);
        if ((flags & 1u) != 0u)
        {
            delete(item, 112u);
        }
        return item;
    }

    /// <summary>
    /// The head argument is not read. It hands exactly one 44-byte node to dhy.
    /// </summary>
    internal static unsafe void FreeHeadNodes(ListHead* head, ListNode* node)
    {
        dhy(node, 1u, 44u);
    }

    internal static unsafe PatientMonitorMenuDialogItem* IdentityMenuItemSource(PatientMonitorMenuDialogItem* item)
    {
        return item;
    }

    /// <summary>
    /// Same guarded construction with eur as ConstructMenuItem. The allocator parameter type only
    /// differs.
    /// </summary>
    internal static unsafe void ConstructMenuItemAlt(std.ail* allocator, PatientMonitorMenuDialogItem* target, PatientMonitorMenuDialogItem* source)
    {
        PatientMonitorMenuDialogItem* memory = target;
        bool constructed = false;
        try
        {
            if (target != null)
            {
                eur(target, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, target);
            }
        }
    }

    internal static unsafe std.amk* IdentityNodeValueSource(std.amk* value)
    {
        return value;
    }

    /// <summary>
    /// Builds the node value in target from source with euv. If euv throws, constructed is still
    /// false and delete(memory, target) runs before the exception propagates. A null target skips
    /// both.
    /// </summary>
    internal static unsafe void ConstructNodeValue(std.ahi* allocator, std.amk* target, std.amk* source)
    {
        std.amk* memory = target;
        bool constructed = false;
        try
        {
            if (target != null)
            {
                euv(target, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, target);
            }
        }
    }

    /// <summary>
    /// Same byte-count memmove as MoveStatePointers without the allocator argument. The returned
    /// pointer marks the end of the copied range.
    /// </summary>
    internal static unsafe Formatter.PostIn.State** MoveStatePointersBasic(Formatter.PostIn.State** first, Formatter.PostIn.State** last, Formatter.PostIn.State** dest)
    {
        uint byteCount = (uint)((byte*)last - (byte*)first);
        memmove(dest, first, byteCount);
        return (Formatter.PostIn.State**)((byte*)dest + byteCount);
    }

    /// <summary>
    /// Guarded eur construction, matching ConstructMenuItemAlt.
    /// </summary>
    internal static unsafe void ConstructMenuItemBase(std.ail* allocator, PatientMonitorMenuDialogItem* target, PatientMonitorMenuDialogItem* source)
    {
        PatientMonitorMenuDialogItem* memory = target;
        bool constructed = false;
        try
        {
            if (target != null)
            {
                eur(target, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, target);
            }
        }
    }

    /// <summary>
    /// Guarded euv construction, the same as ConstructNodeValue. Cleanup happens only when euv
    /// throws.
    /// </summary>
    internal static unsafe void ConstructNodeValueAlt(NodeAllocator* allocator, std.amk* target, std.amk* source)
    {
        std.amk* memory = target;
        bool constructed = false;
        try
        {
            if (target != null)
            {
                euv(target, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, target);
            }
        }
    }

    /// <summary>
    /// Same as ConstructNodeValueAlt: delete(memory, target) runs only if euv throws for a non-null
    /// target.
    /// </summary>
    internal static unsafe void ConstructNodeValueBase(NodeAllocator* allocator, std.amk* target, std.amk* source)
    {
        std.amk* memory = target;
        bool constructed = false;
        try
        {
            if (target != null)
            {
                euv(target, source);
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(memory, target);
            }
        }
    }

    /// <summary>
    /// Registers ewr with the runtime's _atexit_m, so ewr runs at exit time.
    /// </summary>
    internal static unsafe void RegisterExitHandler2()
    {
        _atexit_m(&ewr);
    }

    /// <summary>
    /// bzs is set only after dgm returns. If dgm throws, the flag stays false.
    /// </summary>
    internal static unsafe void RunShutdown()
    {
        dgm();
        bzs = true;
    }

    /// <summary>
    /// The Win32 GetFocus result is passed to hbr, and hbr's return is given back as a CWnd
    /// pointer.
    /// </summary>
    internal static unsafe CWnd* GetFocusedWindow()
    {
        return hbr(GetFocus());
    }

    /// <summary>
    /// Reads the 32-bit value at offset 32 of the window and passes it as the handle to Win32
    /// GetParent. The parent handle then goes through hbr, as in GetFocusedWindow.
    /// </summary>
    internal static unsafe CWnd* GetParentWindow(CWnd* window)
    {
        return hbr(GetParent(*(int*)((byte*)window + 32)));
    }

    /// <summary>
    /// Scans exactly count characters and does not stop at a terminating zero. Returns the address
    /// of the first match, or null when count is 0 or no match is found. Example: searching "abca"
    /// for 'c' with count 4 returns text plus 2.
    /// </summary>
    internal static unsafe char* wmemchr(char* text, char value, uint count)
    {
        while (count > 0u)
        {
            if (*text == value)
            {
                return text;
            }
            text++;
            count--;
        }
        return null;
    }

    /// <summary>
    /// Compares character by character as unsigned UTF-16 code units. It returns -1 or 1 at the
    /// first difference and 0 if the first count characters match. Example: "abc" against "abd"
    /// with count 3 returns -1 at index 2.
    /// </summary>
    internal static unsafe int CompareWideChars(char* left, char* right, uint count)
    {
        while (count > 0u)
        {
            if (*left != *right)
            {
                return *left < *right ? -1 : 1;
            }
            left++;
            right++;
            count--;
        }
        return 0;
    }

    /// <summary>
    /// Registers eyg with _atexit_m, the same way RegisterExitHandler2 registers ewr.
    /// </summary>
    internal static unsafe void RegisterExitHandlerAlt()
    {
        _atexit_m(&eyg);
    }

    /// <summary>
    /// Same ordering as RunShutdown: dgm first, then bzs is set to true.
    /// </summary>
    internal static unsafe void RunShutdownAlt()
    {
        dgm();
        bzs = true;
    }

    /// <summary>
    /// Same result as CompareWideChars. A count of 0 returns 0 without reading either pointer.
    /// </summary>
    internal static unsafe int CompareCharRanges(char* first1, char* first2, uint count)
    {
        char* left = first1;
        char* right = first2;
        uint remaining = count;
        while (remaining > 0u)
        {
            if (*left != *right)
            {
                return *left < *right ? -1 : 1;
            }
            left++;
            right++;
            remaining--;
        }
        return 0;
    }

    /// <summary>
    /// The character to find is read through ch only when count is non-zero, so ch is never
    /// dereferenced for an empty range. The first matching address is returned, or null.
    /// </summary>
    internal static unsafe char* FindCharInRange(char* first, uint count, char* ch)
    {
        if (count == 0u)
        {
            return null;
        }
        char value = *ch;
        char* current = first;
        uint remaining = count;
        while (remaining > 0u)
        {
            if (*current == value)
            {
                return current;
            }
            current++;
            remaining--;
        }
        return null;
    }

    internal static unsafe void NoOpContainerBase(std._Container_base0* container, std._Container_base0* other)
    {
    }

    /// <summary>
    /// CMediaAction keeps its fields at fixed byte offsets. This getter reads the 32-bit value at
    /// 80, and the neighbours read 56, 64 (64-bit), 72 (one byte) and 76.
    /// </summary>
    internal static unsafe int GetMediaField80(CMediaAction* media)
    {
        return *(int*)((byte*)media + 80);
    }

    internal static unsafe int GetMediaField56(CMediaAction* media)
    {
        return *(int*)((byte*)media + 56);
    }

    internal static unsafe long GetMediaField64(CMediaAction* media)
    {
        return *(long*)((byte*)media + 64);
    }

    /// <summary>
    /// Any non-zero byte at offset 72 counts as set.
    /// </summary>
    internal static unsafe bool IsMediaFlag72Set(CMediaAction* media)
    {
        return *((byte*)media + 72) != 0;
    }

    internal static unsafe int GetMediaField76(CMediaAction* media)
    {
        return *(int*)((byte*)media + 76);
    }

    /// <summary>
    /// The media size is a 32-bit enum value at offset 84. SetMediaSize writes the same slot.
    /// </summary>
    internal static unsafe CMediaAction.MediaSize GetMediaSize(CMediaAction* media)
    {
        return (CMediaAction.MediaSize)(*(int*)((byte*)media + 84));
    }

    internal static unsafe void SetMediaSize(CMediaAction* media, CMediaAction.MediaSize newSize)
    {
        *(int*)((byte*)media + 84) = (int)newSize;
    }

    /// <summary>
    /// Wait is one byte at offset 88, and any non-zero value reads as true. SetWait writes it
    /// through a bool pointer.
    /// </summary>
    internal static unsafe bool GetWait(CMediaAction* media)
    {
        return *((byte*)media + 88) != 0;
    }

    internal static unsafe void SetWait(CMediaAction* media, bool wait)
    {
        *(bool*)((byte*)media + 88) = wait;
    }

    /// <summary>
    /// The close time in seconds is a 32-bit value at offset 92. GetCloseSecondsAlt and
    /// SetCloseSecondsAlt use a separate slot at offset 96.
    /// </summary>
    internal static unsafe int GetCloseSeconds(CMediaAction* media)
    {
        return *(int*)((byte*)media + 92);
    }

    internal static unsafe void SetCloseSeconds(CMediaAction* media, int closeSec)
    {
        *(int*)((byte*)media + 92) = closeSec;
    }

    internal static unsafe int GetCloseSecondsAlt(CMediaAction* media)
    {
        return *(int*)((byte*)media + 96);
    }

    internal static unsafe void SetCloseSecondsAlt(CMediaAction* media, int closeSec)
    {
        *(int*)((byte*)media + 96) = closeSec;
    }

    /// <summary>
    /// cmz and cmi each take their own hbp result, while cmm takes hbq's result.
    /// </summary>
    internal static unsafe void InitCmzHandle()
    {
        cmz = hbp();
    }

    internal static unsafe void InitCmiHandle()
    {
        cmi = hbp();
    }

    internal static unsafe void InitCmmHandle()
    {
        cmm = hbq();
    }

    /// <summary>
    /// The path is reinterpreted as a NativeStringBuffer and handed to dje with the text. The path
    /// is returned for chaining.
    /// </summary>
    internal static unsafe FilePath* AssignPathFromString(FilePath* path, char* text)
    {
        dje((NativeStringBuffer*)path, text);
        return path;
    }

    /// <summary>
    /// Both paths are reinterpreted as NativeStringBuffer for hiz. The left path is returned.
    /// </summary>
    internal static unsafe FilePath* AssignPath(FilePath* path, FilePath* other)
    {
        hiz((NativeStringBuffer*)path, (NativeStringBuffer*)other);
        return path;
    }

    internal static unsafe bool IsPathValid(FilePath* path)
    {
        // The && short-circuits, so ezh is not called when ezg returns false.
        return ezg(path) && ezh(path);
    }

    internal static unsafe void ConvertPathRange(sbyte* from, sbyte* fromEnd, NativeStringBuffer* to)
    {
        // Passes the byte range, the target buffer and hbo's current result to efk.
        efk(from, fromEnd, to, hbo());
    }

    internal static unsafe void FetchMedia(NetComponentManager* manager, std.aee* values, CMediaAction.MediaType type)
    {
        // The manager argument is not read. The media list for type comes from the net client
        // reached through the NetClientProxy singleton and is passed to fas with values and type.
        fas(NetClientLib.NetClientProxy.@get().getNetClient().getMedia(type), values, type);
    }

    internal static unsafe void FetchDelayedMedia(NetComponentManager* manager, std.aee* values, CMediaAction.MediaType type)
    {
        // Same path as FetchMedia but uses the client's getMediaDelayed result. The manager is not
        // read.
        fas(NetClientLib.NetClientProxy.@get().getNetClient().getMediaDelayed(type), values, type);
    }

    internal static unsafe int GetZeroStatus(NetComponentManager* manager)
    {
        // Always returns 0, and the manager is not read.
        return 0;
    }

    internal static unsafe void ReleaseComponentBlock(std.asv* component)
    {
        // The block lives at offset 96 of the component. fcc runs on it first, then gzc receives
        // the same address viewed as a std.gf.
        std.asv* block = (std.asv*)((byte*)component + 96);
        fcc(block);
        gzc((std.gf*)block);
    }

    internal static unsafe std.avb* ClearNodeList(std.avb* list)
    {
        // Calls fdu on the list viewed as std.avn and returns the list, so calls can be chained.
        fdu((std.avn*)list);
        return list;
    }

    internal static unsafe AllocatorHead* GetNodeListHead(std.avb* list)
    {
        // Loads the pointer stored at offset 0 of the list and returns the address 16 bytes into
        // what it points to.
        return (AllocatorHead*)(*(byte**)list + 16);
    }

    /// <summary>
    /// Clears only the first 32-bit field. Other fields of the list keep their values.
    /// </summary>
    internal static unsafe std.avb* ResetNodeList(std.avb* list)
    {
        *(int*)list = 0;
        return list;
    }
}
