/*
 * Module1 supplies static helpers over raw native memory: accessors for fixed byte offsets inside
 * tree nodes ordered by gon's comparison result, allocation of 64-byte node blocks, conversion
 * between managed strings and native UTF-16 buffers, and queries against the AVS2 client status.
 * ParameterManager is a lazily created single instance that owns a main native ParameterList and a
 * name-sorted set of ParameterListWrapper objects, each owning its own native list. Subscription
 * calls look a parameter up in the main list, add it to a named wrapper, then turn the VariantData
 * of the list entries into managed arrays. Wrappers also read index and string pairs from packet
 * streams, and the handle and marshal_context classes release their native buffers when disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

internal partial class Module1
{
    [return: MarshalAs(UnmanagedType.I1)]
    internal static unsafe bool CompareIterators(boost.filesystem.directory_iterator* f1, boost.filesystem.directory_iterator* f2, MplPlaceholder _unnamed000)
    {
        return *(int*)f1 == *(int*)f2;
    }

    internal static unsafe void AssignCString(sbyte** c_str, NativeStringBuffer* to)
    {
        // The null end pointer is passed as the range end, so the source is taken from *c_str up
        // to its terminator. The result goes into the buffer at to, with hbo()'s result as the
        // last argument.
        Module1.ConvertPathRange(*c_str, (sbyte*)null, to, Module1.hbo());
    }

    internal static unsafe AllocatorBHandle* PassBuffer(AllocatorBHandle* _Arg)
    {
        return _Arg;
    }

    internal static unsafe MplPlaceholder* PassPlaceholder(MplPlaceholder* p)
    {
        return p;
    }

    internal static unsafe TreeNode* GetNodeHead(NodeHeader* a)
    {
        return a->_Myhead;
    }

    internal static unsafe PathComparer* CastToNodeBase(NodeBase* a)
    {
        return (PathComparer*)a;
    }

    internal static unsafe FilePath* GetNodeValuePath(TreeBase* a, TreeNode* _Pnode)
    {
        // A node keeps its value 16 bytes past its start; the tree argument plays no part in the
        // address.
        return (FilePath*)((byte*)_Pnode + 16);
    }

    internal static unsafe NodeValueResult* SetKeyValueSlot(TreeBase* a, NodeValueResult* b, FilePath* _Keyval)
    {
        // guj's result for this key is stored in the slot and the same slot is returned, so the
        // call can feed an enclosing expression.
        b->_Myres = guj(a, _Keyval);
        return b;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal static unsafe bool PathLess(PathComparer* a, FilePath* _Left, FilePath* _Right)
    {
        // Only a negative result from gon counts as less. For example -1 gives true, while 0
        // (equal keys) gives false, so equal paths are not ordered before each other.
        return Module1.gon(_Left, _Right) < 0;
    }

    internal static unsafe PathComparer* CastNodeRef(NodeBaseAlt* a)
    {
        return (PathComparer*)a;
    }

    internal static unsafe NodeValueStorage* NodeValueAddress(TreeNode* _Pnode)
    {
        // Same 16-byte offset as GetNodeValuePath, here typed as the raw value storage.
        return (NodeValueStorage*)((byte*)_Pnode + 16);
    }

    internal static unsafe FilePath* ValueAsPath(TreeBase* a, NodeValueStorage* _Val)
    {
        return (FilePath*)_Val;
    }

    internal static unsafe boost.detail.sp_any_pointer* PassSpAnyPointer(boost.detail.sp_any_pointer* a, AbmTag* A_0)
    {
        return a;
    }

    internal static unsafe boost.detail.sp_any_pointer* PassSpAnyPointerDir(boost.detail.sp_any_pointer* a, boost.filesystem.detail.dir_itr_imp* A_0)
    {
        return a;
    }

    internal static unsafe FilePath* PassPath(FilePath* _Arg)
    {
        return _Arg;
    }

    internal static unsafe PathHolder* AssignPath(PathHolder* a, FilePath* b)
    {
        a->_Myval1 = b;
        return a;
    }

    internal static unsafe ArgsHolder* PassFdHolder(ArgsHolder* a)
    {
        return a;
    }

    internal static unsafe NodeValueResult* ConstructNodeValue(TreeBase* a, NodeValueResult* b, NodeLocation _Where, std.piecewise_construct_t* c, PathHolder* e, ArgsHolder* f)
    {
        // gvb builds the node from the piecewise arguments. gvc then places it at _Where,
        // receiving both the value address (node plus 16) and the node itself.
        TreeNode* g = Module1.gvb((NodeBase*)a, c, e, f);
        Module1.gvc(a, b, _Where, (NodeValueStorage*)((nint)(void*)g + 16), g);
        return b;
    }

    internal static unsafe ByteStringHolder* PassStringRef(ByteStringHolder* a, AllocatorBHandle* _Right)
    {
        return a;
    }

    internal static unsafe FilePath* NodeValueAsPath(NodeValueStorage* _Val)
    {
        return (FilePath*)_Val;
    }

    internal static unsafe void* ReturnNullPointer(DirIteratorBase* a)
    {
        // The address is null regardless of the iterator's state.
        return (void*)null;
    }

    internal static unsafe void* ReturnNullTypeInfo(DirIteratorBase* a, type_info* A_0)
    {
        return (void*)null;
    }

    internal static unsafe void ReleaseDirIterator(DirIteratorBase* a)
    {
        // A null implementation pointer means nothing is held, so gvg runs only on a non-null
        // pointer, with 1 as its second argument.
        boost.filesystem.detail.dir_itr_imp* dirItrImpPtr = a->_Myval;
        if ((IntPtr)dirItrImpPtr != IntPtr.Zero)
            Module1.gvg(dirItrImpPtr, 1U);
    }

    internal static unsafe TreeNode** NodeNextLinkAddress(TreeNode* _Pnode)
    {
        // Node layout as these helpers use it: a link at offset 4, another link at 8, byte flags
        // at 12 and 13, and the value from 16 onward.
        return (TreeNode**)((byte*)_Pnode + 8);
    }

    internal static unsafe sbyte* NodeColorAddress(TreeNode* _Pnode)
    {
        return (sbyte*)_Pnode + 13;
    }

    internal static unsafe TreeNode** TreeHeadRootLink(TreeBase* a)
    {
        // This link is read through the tree's head node, 4 bytes into that head.
        return (TreeNode**)((byte*)a->_Myhead + 4);
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal static unsafe bool PathCompareLess(TreeBase* a, FilePath* _Left, FilePath* _Right)
    {
        // Same rule as PathLess: a negative gon result means less, so the order of the two
        // arguments matters.
        return Module1.gon(_Left, _Right) < 0;
    }

    internal static unsafe PathComparer* CastVoidToNode(NodeBase* a)
    {
        return (PathComparer*)a;
    }

    internal static unsafe TreeNode** NodeLeftLinkAddress(TreeNode* _Pnode)
    {
        return (TreeNode**)((byte*)_Pnode + 4);
    }

    internal static unsafe PathComparer* CastNodeBaseAlt(NodeBaseAlt* a)
    {
        return (PathComparer*)a;
    }

    internal static unsafe void ReleaseDirIteratorIfSet(boost.filesystem.detail.dir_itr_imp* x)
    {
        // Null means nothing is held; otherwise gvg is called with 1 as its second argument.
        if ((IntPtr)x != IntPtr.Zero)
            Module1.gvg(x, 1U);
    }

    internal static unsafe PathHolder* AssignPathFromArg(PathHolder* a, FilePath* _This_arg)
    {
        a->_Myval1 = _This_arg;
        return a;
    }

    internal static unsafe std.piecewise_construct_t* PassPiecewise(std.piecewise_construct_t* _Arg)
    {
        return _Arg;
    }

    internal static unsafe PathHolder* PassPathHolder(PathHolder* _Arg)
    {
        return _Arg;
    }

    internal static unsafe ArgsHolder* PassFdArg(ArgsHolder* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NodeValueResult* PassNodeValueResult(NodeValueResult* _Arg)
    {
        return _Arg;
    }

    internal static unsafe bool* PassBoolPointer(bool* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NodeValueResult* PassNodeValueResultAlt(NodeValueResult* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NodeLocation* DestroyNodeLocation(NodeLocation* a)
    {
        // gvo is handed the same address viewed as a NodeHeader, and the location pointer is
        // returned for chaining.
        Module1.gvo((NodeHeader*)a);
        return a;
    }

    internal static unsafe NodeLocation* ZeroNodeLocation(NodeLocation* a)
    {
        *(int*)a = 0;
        return a;
    }

    internal static unsafe ListAllocator* CastToListNode(NodeBase* a)
    {
        return (ListAllocator*)a;
    }

    internal static unsafe void FreeNodeBlock(NodeBase* a, TreeNode* _Pnode)
    {
        // Releases exactly one block with element size 64, matching the size AllocateNodes passes
        // to dhx.
        Module1.dhy((void*)_Pnode, 1U, 64U);
    }

    internal static unsafe sbyte* NodeIsNilAddress(TreeNode* _Pnode)
    {
        // The byte at offset 12 of a node, next to the byte at 13 that NodeColorAddress returns.
        return (sbyte*)_Pnode + 12;
    }

    internal static unsafe TreeNode** TreeRootLinkAddress(TreeBase* a)
    {
        // Unlike TreeHeadRootLink, which reads 4 bytes into the head, this returns the link 8
        // bytes into the head node.
        return (TreeNode**)((byte*)a->_Myhead + 8);
    }

    internal static unsafe void LinkNewNode(TreeBase* a, TreeNode* _Newnode)
    {
        // The value at offset 16 is passed to gwy with 0 before the 64-byte block is released, so
        // the value is handled before its memory goes.
        Module1.gwy((NodeValueStorage*)((byte*)_Newnode + 16), 0U);
        Module1.dhy((void*)_Newnode, 1U, 64U);
    }

    internal static unsafe NodeHeader* ZeroNodeHeader(NodeHeader* a)
    {
        // Clearing the head pointer leaves the header holding no node.
        a->_Myhead = null;
        return a;
    }

    internal static unsafe ListAllocator* CastListBaseToNode(ListNodeBase* a)
    {
        return (ListAllocator*)a;
    }

    internal static unsafe sbyte* NodeIsNilAddressAlt(TreeNode* _Pnode)
    {
        return (sbyte*)_Pnode + 12;
    }

    internal static unsafe void DeallocateNodes(ListAllocator* a, TreeNode* _Ptr, uint _Count)
    {
        // The count must match the one used at allocation, since both sides pass it together with
        // the fixed 64-byte element size.
        Module1.dhy((void*)_Ptr, _Count, 64U);
    }

    internal static unsafe TreeNode* AllocateNodes(ListAllocator* a, uint _Count)
    {
        // dhx receives the node count, the 64-byte element size and true; the result is taken as
        // the first node of the block.
        return (TreeNode*)Module1.dhx(_Count, 64U, true);
    }

    internal static unsafe TreeNode* AllocateNodesFromAllocator(NodeAllocator2* a, uint _Count)
    {
        // Same allocation as AllocateNodes, reached through the other allocator type.
        return (TreeNode*)Module1.dhx(_Count, 64U, true);
    }

    internal static unsafe void DeallocateNodesFromAllocator(NodeAllocator2* a, TreeNode* _Ptr, uint _Count)
    {
        Module1.dhy((void*)_Ptr, _Count, 64U);
    }

    internal static unsafe ArgsHolder* PassExactArgs(ArgsHolder* a, std._Exact_args_t A_1)
    {
        return a;
    }

    internal static unsafe PathWrapper* AssignPathWrapper(PathWrapper* a, FilePath* _Arg)
    {
        a->_Myval = _Arg;
        return a;
    }

    internal static unsafe void ConstructNodeInPlace(ListAllocator* a, NodeValueStorage* _Ptr, std.piecewise_construct_t* b, PathHolder* c, ArgsHolder* e)
    {
        // The allocator pointer is viewed as NodeAllocator2 so that construction goes through gwt,
        // which ConstructNodeInPlaceFromAllocator also calls.
        Module1.gwt((NodeAllocator2*)a, _Ptr, b, c, e);
    }

    internal static unsafe NodeValueStorage* PassNodeValueStorage(NodeValueStorage* _Arg)
    {
        return _Arg;
    }

    internal static unsafe TreeNode** PassNodeLinkPointer(TreeNode** _Val)
    {
        return _Val;
    }

    internal static unsafe void NoOpDeallocate(ListAllocator* a, TreeNode** _Ptr)
    {
    }

    internal static unsafe void CopyLinkIfNotNull(ListAllocator* a, TreeNode** _Ptr, TreeNode** b)
    {
        // A null target makes the call a no-op; otherwise the 4-byte value at b is copied into it.
        if ((IntPtr)_Ptr == IntPtr.Zero)
            return;
        *(int*)_Ptr = *(int*)b;
    }

    internal static unsafe void DestroyNodeValue(ListAllocator* a, NodeValueStorage* _Ptr)
    {
        // gwy is called with 0, as in LinkNewNode; the node block itself is not released here.
        Module1.gwy(_Ptr, 0U);
    }

    internal static unsafe NodeValueResult* DestroyNodeValueResult(NodeValueResult* a)
    {
        Module1.gvo((NodeHeader*)a);
        return a;
    }

    internal static unsafe uint* NodeSizeAddress(NodeBase* a)
    {
        // Reads as an unsigned count stored 4 bytes into the node base.
        return (uint*)((byte*)a + 4);
    }

    internal static unsafe uint MaxNodeCount(TreeBase* a)
    {
        // Returns the same fixed limit whatever tree is passed; the other MaxNodeCount variants
        // return the same value.
        return 67108863U;
    }

    internal static unsafe uint MaxNodeCountNil(ListAllocator* a, std._Nil A_1)
    {
        return 67108863U;
    }

    internal static unsafe ListAllocator* CastToListAllocator(NodeBase* a)
    {
        return (ListAllocator*)a;
    }

    internal static unsafe ListAllocator* CastListBaseToAllocator(ListNodeBase* a)
    {
        return (ListAllocator*)a;
    }

    internal static unsafe uint MaxNodeCountFromAllocator(NodeAllocator2* _Al)
    {
        return 67108863U;
    }

    internal static unsafe uint MaxNodeCountBeo(NodeAllocator2* a)
    {
        return 67108863U;
    }

    internal static unsafe void ConstructNodeInPlaceFromAllocator(NodeAllocator2* _Al, NodeValueStorage* _Ptr, std.piecewise_construct_t* a, PathHolder* b, ArgsHolder* c)
    {
        Module1.gwt(_Al, _Ptr, a, b, c);
    }

    internal static unsafe TreeNode* PassNodeWithHint(TreeBase* a, TreeNode* _Node, NodeValueStorage* _Val)
    {
        return _Node;
    }

    internal static unsafe void NoOpDeallocateFromAllocator(NodeAllocator2* _Al, TreeNode** _Ptr)
    {
    }

    internal static unsafe TreeNode** PassNodeLinkArg(TreeNode** _Arg)
    {
        return _Arg;
    }

    internal static unsafe void CopyLinkFromAllocator(NodeAllocator2* _Al, TreeNode** _Ptr, TreeNode** a)
    {
        // As in CopyLinkIfNotNull: a null target is skipped, otherwise the 4-byte value at a is
        // copied.
        if (_Ptr == (TreeNode**)IntPtr.Zero)
            return;
        *(int*)_Ptr = *(int*)a;
    }

    internal static unsafe void DestroyNodeValueFromAllocator(NodeAllocator2* _Al, NodeValueStorage* _Ptr)
    {
        Module1.gwy(_Ptr, 0U);
    }

    internal static unsafe void NoOpDeallocateAlt(NodeAllocator2* a, TreeNode** _Ptr)
    {
    }

    internal static unsafe void CopyLinkAlt(NodeAllocator2* a, TreeNode** _Ptr, TreeNode** b)
    {
        if (_Ptr == (TreeNode**)IntPtr.Zero)
            return;
        *(int*)_Ptr = *(int*)b;
    }

    internal static unsafe void DestroyNodeValueAlt(NodeAllocator2* a, NodeValueStorage* _Ptr)
    {
        Module1.gwy(_Ptr, 0U);
    }

    internal static unsafe NodeValueStorage* ConstructPairNode(NodeValueStorage* a, std.piecewise_construct_t _unnamed001, PathHolder* _Val1, ArgsHolder* _Val2)
    {
        // Both default-constructed values are passed to gxb after the two holders, the
        // second-element value before the first.
        PairFirst _defaulted_arg0 = default(PairFirst);
        PairSecond _defaulted_arg1 = default(PairSecond);
        Module1.gxb(a, _Val1, _Val2, _defaulted_arg1, _defaulted_arg0);
        return a;
    }

    internal static unsafe PathHolder* PassTupleHolder(PathHolder* _Arg)
    {
        return _Arg;
    }

    internal static unsafe FilePath* TupleFirstPath(PathHolder* _Tuple)
    {
        // Returns the path pointer that AssignPath or AssignPathFromArg stored in the holder.
        return _Tuple->_Myval1;
    }

    internal static unsafe FilePath* PassPathArg(FilePath* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal static unsafe bool HasDebriefingWarning()
    {
        // Asks the client for status with false, true and a default filter. A null status is
        // treated as no warning.
        AVS2.SimViewStatus status = AVS2.Client.GetStatus(false, true, default(AVS2.FilterType));
        if (status == null)
            return false;
        using (List<AVS2.Warning>.Enumerator enumerator = status.Warnings.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                // The first warning whose Id is DebriefingSystemLost ends the scan with true; if
                // none matches, the result is false.
                if (enumerator.Current.Id == AVS2.NotificationType.DebriefingSystemLost)
                    return true;
            }
        }
        return false;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal static unsafe bool HasDebriefingWarningLogged()
    {
        // Same status query as HasDebriefingWarning, but the result runs the other way: true only
        // when a status came back and none of its warnings is DebriefingSystemLost.
        AVS2.SimViewStatus status = AVS2.Client.GetStatus(false, true, default(AVS2.FilterType));
        if (status == null)
        {
            // A missing status is logged and yields false.
            AVS2.Client.Log("GetStatus returned nullptr");
            return false;
        }
        using (List<AVS2.Warning>.Enumerator enumerator = status.Warnings.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                if (enumerator.Current.Id == AVS2.NotificationType.DebriefingSystemLost)
                {
                    // When the lost-system warning is found, it is logged and the method returns
                    // false right away.
                    AVS2.Client.Log("GetStatus has warning about lost system");
                    return false;
                }
            }
        }
        return true;
    }

    internal static unsafe void AppendUnicodeString(string s, NativeStringBuffer* os)
    {
        // The string is copied into unmanaged memory as UTF-16 with a terminating zero, which the
        // length scan below depends on.
        IntPtr hglobalUni = Marshal.StringToHGlobalUni(s);
        char* ansi = (char*)hglobalUni.ToPointer();
        uint num;
        if (*(ushort*)ansi == (ushort)0)
        {
            num = 0U;
        }
        else
        {
            // Counts UTF-16 units up to the terminator. For "abc" the pointer steps three times to
            // the zero, so num is 3; an empty string skips the loop and gives 0.
            char* chPtr = ansi;
            do
            {
                chPtr += 1;
            }
            while (*(short*)chPtr != (short)0);
            num = (uint)(chPtr - ansi);
        }
        // dlb receives the buffer and its length in characters. The unmanaged copy is freed
        // straight after, so dlb must not keep the pointer.
        Module1.dlb(os, ansi, num);
        Marshal.FreeHGlobal(new IntPtr((void*)ansi));
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal static unsafe bool HasLastCommand()
    {
        return AVS2.Client.HasLastCommand;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal static unsafe bool ResendLastCommand()
    {
        return AVS2.Client.ResendLastCommand();
    }

    internal static unsafe void ResetDebriefingSystem()
    {
        // Sends the reset for the client's own HostName.
        AVS2.Client.ResetDebriefingSystem(AVS2.Client.HostName);
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal static unsafe bool IsConnectedAndRecording()
    {
        // Both flags must hold; being connected without recording gives false.
        return AVS2.Client.IsConnected && AVS2.Client.IsRecording;
    }

    [return: MarshalAs(UnmanagedType.I1)]
    internal static unsafe bool IsConnected()
    {
        return AVS2.Client.IsConnected;
    }

    internal static unsafe string ReadUnicodeString(NativeStringBuffer* str)
    {
        char* charPtr;
        // A reserved capacity of 8 or more means the characters live behind _Bx._Ptr; smaller
        // capacities keep them inline from the start of the struct. With _Myres at 7, the struct
        // address itself is read.
        if (8U <= str->_Myres)
            charPtr = str->_Bx._Ptr;
        else
            charPtr = (char*)str;
        // PtrToStringUni reads up to the first zero character, so the native buffer must be
        // zero-terminated.
        return Marshal.PtrToStringUni(new IntPtr((void*)charPtr));
    }

    internal static unsafe string ReadUnicodeStringCopy(NativeStringBuffer* str)
    {
        char* charPtr;
        // Same inline-versus-heap choice on _Myres as ReadUnicodeString, with the same threshold
        // of 8.
        if (8U <= str->_Myres)
            charPtr = str->_Bx._Ptr;
        else
            charPtr = (char*)str;
        return Marshal.PtrToStringUni(new IntPtr((void*)charPtr));
    }
}

namespace NetParamLib
{
    public partial class ParameterListWrapper : IDisposable
    {
        /// <summary>
        /// Native list owned by this wrapper, or null when the 68-byte allocation returned null.
        /// </summary>
        unsafe private ParameterList* mParameterList;
        unsafe public ParameterListWrapper()
        {
            // Allocates 68 bytes, and gzt constructs the list in that memory.
            ParameterList* parameterListPtr1 = (ParameterList*)Module1.@new(68U);
            bool flag = false;
            ParameterList* parameterListPtr2;
            // flag turns true only after gzt returns. If gzt throws, the finally block frees the
            // raw 68 bytes, so a half-built list is not left allocated.
            try
            {
                if ((IntPtr)parameterListPtr1 != IntPtr.Zero)
                {
                    parameterListPtr2 = Module1.gzt(parameterListPtr1);
                    flag = true;
                }
                else
                {
                    parameterListPtr2 = (ParameterList*)null;
                    flag = true;
                }
            }
            finally
            {
                if (!flag)
                    Module1.delete((void*)parameterListPtr1, 68U);
            }
            mParameterList = parameterListPtr2;
        }

        [HandleProcessCorruptedStateExceptions]
        ~ParameterListWrapper()
        {
            // Finalization goes through the same hfs call as explicit disposal.
            Dispose(false);
        }

        private void Destroy()
        {
            hfs();
        }

        unsafe public int AddParameter(Parameter* aParameter, SendBehavior aSendBehavior)
        {
            // A null parameter is turned away with -1 before gzu sees it.
            if (0 == (long)aParameter)
                return -1;
            return Module1.gzu(this.mParameterList, aParameter, aSendBehavior);
        }

        unsafe public ParameterList* GetParameterList()
        {
            return this.mParameterList;
        }

        public long DeserializeParameterFromStream(System.IO.MemoryStream aStream, NetDataLib.LayoutKind aLayoutKind, int aIndex)
        {
            // For INDEXED layout the index read from the stream replaces aIndex. Failing to read
            // it returns -1.
            if (NetDataLib.LayoutKind.INDEXED == aLayoutKind)
            {
                ushort retVal = 0;
                if (!NetDataLib.DataSerialization.GetUShortFromStream(aStream, ref retVal))
                    return -1;
                aIndex = (int)retVal;
            }
            string retVal1 = (string)null;
            // A missing value string returns -3.
            if (!NetDataLib.DataSerialization.GetStringFromStream(aStream, ref retVal1))
                return -3;
            int count = 0;
            unsafe
            {
                if ((IntPtr)this.mParameterList != IntPtr.Zero)
                {
                    // The pointer 12 bytes into the list leads to an entry vector whose first two
                    // ints are its begin and end addresses.
                    NodeVector* entries = *(NodeVector**)((byte*)this.mParameterList + 12);
                    if ((IntPtr)entries != IntPtr.Zero)
                        count = (*(int*)((byte*)entries + 4) - *(int*)entries >> 2);
                }
            }
            // An index outside 0 to count-1 returns -2, so with no entries every index is
            // rejected.
            if (aIndex < 0 || aIndex >= count)
                return -2;
            // A successful result is scaled by 10, so 1 becomes 10. Non-negative results stay
            // non-negative, which DeserializeRawData checks.
            return this.SetParameterValue(aIndex, retVal1) * 10L;
        }

        public long DeserializeRawData(NetDataLib.DataPacket aPacket)
        {
            // Reads the packet's binary contents from the start, decoding one index and value pair
            // per loop step.
            System.IO.MemoryStream aStream = new System.IO.MemoryStream(aPacket.mContentsData.GetBinary());
            int num = 0;
            while (aStream.Position < aStream.Length)
            {
                // The running counter num supplies the index for non-INDEXED layouts. Any negative
                // result stops the whole packet with -1, and pairs already applied are left as
                // they are.
                if (this.DeserializeParameterFromStream(aStream, aPacket.mContentsData.mLayoutKind, num) < 0L)
                    return -1;
                ++num;
            }
            // Returns how many pairs were decoded; an empty packet gives 0.
            return (long)num;
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool A_0)
        {
            // Both branches call hfs, so explicit disposal and finalization release the native
            // list the same way.
            if (A_0)
            {
                hfs();
            }
            else
            {
                hfs();
            }
        }

        public void Dispose()
        {
            // SuppressFinalize after disposal keeps the finalizer from running hfs a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

/// <summary>
/// Four-byte native struct whose copy and destroy run through gzd and hap.
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct AtlStringHandle
{
    [SpecialName]
    unsafe public static void CopyFrom([In] AtlStringHandle* A_0, [In] AtlStringHandle* A_1)
    {
        // The copy work is done by gzd, with the source and target in the order received.
        Module1.gzd(A_0, A_1);
    }
    [SpecialName]
    unsafe public static void Destroy([In] AtlStringHandle* A_0)
    {
        Module1.hap(A_0);
    }
}

namespace std
{
    /// <summary>
    /// Eight-byte native struct whose copy and destroy go through the runtime's exception-pointer
    /// routines.
    /// </summary>
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct exception_ptr
    {
        [SpecialName]
        unsafe public static void CopyExceptionPtr([In] exception_ptr* A_0, [In] exception_ptr* A_1)
        {
            // Copies through __ExceptionPtrCopy, in the argument order received.
            Module1.__ExceptionPtrCopy((void*)A_0, (void*)A_1);
        }
        [SpecialName]
        unsafe public static void DestroyExceptionPtr([In] exception_ptr* A_0)
        {
            Module1.__ExceptionPtrDestroy((void*)A_0);
        }
    }
}

/// <summary>
/// Copying this struct copies nothing, since NoOpCopy has an empty body.
/// </summary>
[NativeCppClass]
internal struct ArgsHolder
{
    [SpecialName]
    unsafe public static void NoOpCopy(ArgsHolder* A_0, [In] ArgsHolder* A_1)
    {
    }
}

namespace NetParamLib
{
    public partial class ParameterManager : IDisposable
    {
        /// <summary>
        /// Set on the first sGet call and returned unchanged after that.
        /// </summary>
        static ParameterManager sThis = null;
        /// <summary>
        /// Maps list names to their wrappers and also serves as the lock object in
        /// GetParameterList.
        /// </summary>
        private System.Collections.Generic.SortedList<string, ParameterListWrapper> mParameterListList;

        /// <summary>
        /// Every parameter lookup by name, and every add, goes through this list.
        /// </summary>
        unsafe private ParameterList* mMainParameterList;

        private void Destroy()
        {
        }

        unsafe public Parameter* GetParameter(sbyte* aParameterName, ParameterType aParameterType)
        {
            // Looks the name up with the given type in the main list only, not in any named
            // wrapper.
            return Module1.hae(this.mMainParameterList, aParameterName, aParameterType);
        }

        public ParameterListWrapper GetParameterList(string aParameterListname)
        {
            ParameterListWrapper parameterListWrapper = (ParameterListWrapper)null;
            // The lookup and the insertion run under one lock, so callers racing on a new name
            // share a single wrapper.
            System.Threading.Monitor.Enter((object)this.mParameterListList);
            try
            {
                if (this.mParameterListList.TryGetValue(aParameterListname, out parameterListWrapper))
                    return parameterListWrapper;
                ParameterListWrapper parameterListWrapper1 = new ParameterListWrapper();
                // The lock is released in the finally block even if Add throws.
                this.mParameterListList.Add(aParameterListname, parameterListWrapper1);
                return parameterListWrapper1;
            }
            finally
            {
                System.Threading.Monitor.Exit((object)this.mParameterListList);
            }
        }

        unsafe public NetRpcLib.ParameterListEntry[] GetParameterListEntries(string aParameterListName, int start, int count)
        {
            // The named wrapper is created if it does not exist yet, so a new name yields an empty
            // list and an empty result.
            ParameterList* parameterListPtr = this.GetParameterList(aParameterListName).GetParameterList();
            NodeVector* parameterListPtr1 = *(NodeVector**)((byte*)parameterListPtr + 12);
            // Entry count as in DeserializeParameterFromStream: the vector's byte span divided by
            // 4.
            int num1 = (*(int*)((byte*)parameterListPtr1 + 4) - *(int*)parameterListPtr1 >> 2);
            // A start past the end or a non-positive count returns an empty array.
            if (start >= num1 || count <= 0)
                return new NetRpcLib.ParameterListEntry[0];
            // The range is clipped to the list end. With 10 entries, start 8 and count 5, count
            // becomes 2 and ids 8 and 9 are returned.
            if (count + start > num1)
                count = num1 - start;
            NetRpcLib.ParameterListEntry[] parameterListEntryArray = new NetRpcLib.ParameterListEntry[count];
            int num2 = start;
            int index = 0;
            int num3 = count + start;
            while (num2 < num3)
            {
                NetRpcLib.ParameterListEntry parameterListEntry = new NetRpcLib.ParameterListEntry();
                Parameter* parameterPtr = Module1.hae(parameterListPtr, num2);
                // Each Parameter keeps a pointer to its VariantData 72 bytes in, and the value is
                // converted to managed form from there.
                VariantData* variantDataPtr = *(VariantData**)((byte*)parameterPtr + 72);
                parameterListEntry.mData = this.ConvertVariantData(variantDataPtr);
                // mId holds the entry's position in the native list, not its position in the
                // returned array.
                parameterListEntry.mId = num2;
                parameterListEntryArray[index] = parameterListEntry;
                ++num2;
                ++index;
            }
            return parameterListEntryArray;
        }

        unsafe public AnsiString* GetParameterValue(sbyte* aParameterName, ParameterType aParameterType)
        {
            return Module1.haf(this.mMainParameterList, aParameterName, aParameterType);
        }

        public static ParameterManager sGet()
        {
            // Creates the instance on the first call; later calls return that same object.
            if (null == ParameterManager.sThis)
                ParameterManager.sThis = new ParameterManager();
            return ParameterManager.sThis;
        }

        unsafe public int SetParameterValue(sbyte* aParameterName, ParameterType aParameterType, AnsiString* aNewValue)
        {
            return Module1.gzv(this.mMainParameterList, aParameterName, aParameterType, aNewValue);
        }

        unsafe public int AddParameter(Parameter* aParameter)
        {
            // Parameters added here always get SendBehavior.AUTO.
            return Module1.gzu(this.mMainParameterList, aParameter, SendBehavior.AUTO);
        }

        public int AddComponentParameterList(string aListName)
        {
            // ~(-1) is 0, so the result is 0 when a wrapper is obtained and -1 otherwise.
            int num = -1;
            if (null != this.GetParameterList(aListName))
                num = ~num;
            return num;
        }

        public NetDataLib.RetrieveContentsDataDelegate AddServerParameterList(string aListName)
        {
            // The delegate is bound to this name's wrapper, which is created first if needed.
            return new NetDataLib.RetrieveContentsDataDelegate(this.GetParameterList(aListName).SerializeRawData);
        }

        unsafe public Parameter* AddParameterToSubscription(string aParameterListName, VariantData* aParameterValue)
        {
            // Requires a non-null, non-empty list name, a non-null value and a non-zero unsigned
            // count 48 bytes into the value; otherwise null comes back.
            if (!((string)null == aParameterListName) && 0 < aParameterListName.Length && (!(0L == (long)aParameterValue) && 0U < *(uint*)((byte*)aParameterValue + 48)))
            {
                // A new parameter built from the value by hal on hak()'s result is added to both
                // the main list and the named list, each with AUTO.
                Parameter* parameterPtr = Module1.hal(Module1.hak(), aParameterValue);
                Module1.gzu(this.mMainParameterList, parameterPtr, SendBehavior.AUTO);
                this.GetParameterList(aParameterListName).AddParameter(parameterPtr, SendBehavior.AUTO);
                return parameterPtr;
            }
            return (Parameter*)0;
        }

        unsafe public NetRpcLib.VariantData[] AddParameterToSubscription(string aParameterListName, string aParameterName, ParameterType aParameterType, NetDataLib.ByteArrayIndexDelegate aByteArrayIndexDelegate)
        {
            // The name is copied into an ANSI buffer for hae and freed straight after the lookup,
            // before any further work.
            IntPtr hglobalAnsi = Marshal.StringToHGlobalAnsi(aParameterName);
            sbyte* ansi = (sbyte*)hglobalAnsi.ToPointer();
            Parameter* parameterPtr = Module1.hae(this.mMainParameterList, ansi, aParameterType);
            Marshal.FreeHGlobal((IntPtr)(void*)ansi);
            // A name not found in the main list returns null, and no named list is created in that
            // case.
            if (0L == (long)parameterPtr)
                return (NetRpcLib.VariantData[])null;
            ParameterListWrapper parameterList = this.GetParameterList(aParameterListName);
            parameterList.AddParameter(parameterPtr, aByteArrayIndexDelegate);
            ParameterList* parameterListPtr = parameterList.GetParameterList();
            NodeVector* parameterListPtr1 = *(NodeVector**)((byte*)parameterListPtr + 12);
            int num1 = (*(int*)((byte*)parameterListPtr1 + 4) - *(int*)parameterListPtr1 >> 2);
            // had gives the parameter's position in the named list, and the values from there to
            // the end are returned. With 5 entries and position 2, the array holds indices 2, 3
            // and 4.
            int num2 = Module1.had(parameterListPtr, parameterPtr);
            NetRpcLib.VariantData[] variantDataArray = new NetRpcLib.VariantData[num1 - num2];
            int num3 = num2;
            int index;
            // When the position equals the count the array is empty and the loop is skipped.
            if (num2 < num1)
            {
                index = 0;
                do
                {
                    Parameter* parameterPtr1 = Module1.hae(parameterListPtr, num3);
                    VariantData* variantDataPtr = *(VariantData**)((byte*)parameterPtr1 + 72);
                    variantDataArray[index] = this.ConvertVariantData(variantDataPtr);
                    ++num3;
                    ++index;
                }
                while (num3 < num1);
            }
            return variantDataArray;
        }

        unsafe public NetRpcLib.VariantData[] AddParameterToSubscription(string aParameterListName, string aParameterName, ParameterType aParameterType, SendBehavior aSendBehavior)
        {
            IntPtr hglobalAnsi = Marshal.StringToHGlobalAnsi(aParameterName);
            sbyte* ansi = (sbyte*)hglobalAnsi.ToPointer();
            // The main-list lookup always passes AUTO; the caller's aSendBehavior is used only
            // when the parameter is added to the named list.
            Parameter* parameterPtr = Module1.hae(this.mMainParameterList, ansi, aParameterType, SendBehavior.AUTO);
            Marshal.FreeHGlobal((IntPtr)(void*)ansi);
            if (0L == (long)parameterPtr)
                return (NetRpcLib.VariantData[])null;
            ParameterListWrapper parameterList = this.GetParameterList(aParameterListName);
            parameterList.AddParameter(parameterPtr, aSendBehavior);
            ParameterList* parameterListPtr = parameterList.GetParameterList();
            NodeVector* parameterListPtr1 = *(NodeVector**)((byte*)parameterListPtr + 12);
            int num1 = (*(int*)((byte*)parameterListPtr1 + 4) - *(int*)parameterListPtr1 >> 2);
            // Same tail collection as the delegate overload: values from the parameter's position
            // to the end of the named list.
            int num2 = Module1.had(parameterListPtr, parameterPtr);
            NetRpcLib.VariantData[] variantDataArray = new NetRpcLib.VariantData[num1 - num2];
            int num3 = num2;
            int index;
            if (num2 < num1)
            {
                index = 0;
                do
                {
                    Parameter* parameterPtr1 = Module1.hae(parameterListPtr, num3);
                    VariantData* variantDataPtr = *(VariantData**)((byte*)parameterPtr1 + 72);
                    variantDataArray[index] = this.ConvertVariantData(variantDataPtr);
                    ++num3;
                    ++index;
                }
                while (num3 < num1);
            }
            return variantDataArray;
        }

        unsafe public Parameter* AddParameterToSubscription(sbyte* aParameterListName, NetRpcLib.VariantData aParameterValue)
        {
            // The managed value is first converted to a native VariantData, then it goes through
            // the same checks as the pointer overload.
            VariantData* parameterValue = this.ConvertVariantData(aParameterValue);
            // The native ANSI name is copied into a managed string for the lookup.
            return this.AddParameterToSubscription(new string(aParameterListName), parameterValue);
        }

        unsafe public int ResendParameterValue(string aParameterName, ParameterType aParameterType)
        {
            IntPtr hglobalAnsi = Marshal.StringToHGlobalAnsi(aParameterName);
            sbyte* ansi = (sbyte*)hglobalAnsi.ToPointer();
            // The ANSI copy of the name is freed after hag returns, and hag's result is returned
            // unchanged.
            int num = Module1.hag(this.mMainParameterList, ansi, aParameterType);
            Marshal.FreeHGlobal((IntPtr)(void*)ansi);
            return num;
        }

        unsafe public ParameterList* GetMainParameterList()
        {
            return this.mMainParameterList;
        }

        unsafe private ParameterManager()
        {
            // Same guarded 68-byte allocation and gzt construction as the ParameterListWrapper
            // constructor.
            ParameterList* parameterListPtr1 = (ParameterList*)Module1.@new(68U);
            bool flag = false;
            ParameterList* parameterListPtr2;
            try
            {
                if ((IntPtr)parameterListPtr1 != IntPtr.Zero)
                {
                    parameterListPtr2 = Module1.gzt(parameterListPtr1);
                    flag = true;
                }
                else
                {
                    parameterListPtr2 = (ParameterList*)null;
                    flag = true;
                }
            }
            finally
            {
                if (!flag)
                    Module1.delete((void*)parameterListPtr1, 68U);
            }
            this.mMainParameterList = parameterListPtr2;
            // The sorted list is created after the main list, and it starts empty.
            this.mParameterListList = new System.Collections.Generic.SortedList<string, ParameterListWrapper>();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool A_0)
        {
            // Only explicit disposal runs hgd; a false argument does nothing.
            if (A_0)
            {
                this.hgd();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

namespace msclr
{
    namespace interop
    {
        internal class context_node_base
        {
            /// <summary>
            /// Shared by every derived class; this code only ever sets it to true.
            /// </summary>
            public static bool _Needs_Context = true;
        }

        internal class marshal_context : IDisposable
        {
            /// <summary>
            /// Objects registered for release when the context is disposed.
            /// </summary>
            internal readonly System.Collections.Generic.LinkedList<object> _clean_up_list = new System.Collections.Generic.LinkedList<object>();
            public marshal_context()
            {
            }

            private void CleanUp()
            {
                // Walks the list in insertion order and disposes each entry that implements
                // IDisposable, skipping the rest; an empty list returns at once.
                System.Collections.Generic.LinkedList<object>.Enumerator enumerator = this._clean_up_list.GetEnumerator();
                if (!enumerator.MoveNext())
                    return;
                do
                {
                    object current = enumerator.Current;
                    System.IDisposable disposable = current as System.IDisposable;
                    if (null != disposable)
                        disposable.Dispose();
                }
                while (enumerator.MoveNext());
            }

            protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool A_0)
            {
                // Cleanup runs only on explicit disposal, since this class has no finalizer.
                if (A_0)
                {
                    CleanUp();
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }
    }
}

internal class NativeBufferHandle : msclr.interop.context_node_base, IDisposable
{
    /// <summary>
    /// Native buffer released through hab on disposal.
    /// </summary>
    unsafe private sbyte* _ptr;

    unsafe private void ReleaseBuffer()
    {
        Module1.hab((void*)this._ptr);
    }

    unsafe private void FinalizeBuffer()
    {
        Module1.hab((void*)this._ptr);
    }

    [HandleProcessCorruptedStateExceptions]
    ~NativeBufferHandle()
    {
        Dispose(false);
    }

    [HandleProcessCorruptedStateExceptions]
    unsafe protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool A_0)
    {
        // Both paths hand the same pointer to hab, the finalizer path through FinalizeBuffer.
        if (A_0)
        {
            Module1.hab((void*)this._ptr);
        }
        else
        {
            this.FinalizeBuffer();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}

internal class UnicodeStringHandle : msclr.interop.context_node_base, IDisposable
{
    private IntPtr _ip;
    /// <summary>
    /// The string is copied into unmanaged UTF-16 memory, and its address is written to the
    /// caller's slot. The memory belongs to this object until it is disposed.
    /// </summary>
    unsafe public UnicodeStringHandle(char** _to_object, string _from_object)
    {
        IntPtr hglobalUni = Marshal.StringToHGlobalUni(_from_object);
        this._ip = hglobalUni;
        *_to_object = (char*)this._ip.ToPointer();
    }

    private void Release()
    {
        FreeString();
    }

    private void FreeString()
    {
        // A zero handle is skipped, so a handle whose allocation gave zero frees nothing.
        if (!(this._ip != IntPtr.Zero))
            return;
        Marshal.FreeHGlobal(this._ip);
    }

    [HandleProcessCorruptedStateExceptions]
    ~UnicodeStringHandle()
    {
        Dispose(false);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.I1)] bool A_0)
    {
        // Both branches free the same memory; SuppressFinalize in Dispose() keeps the finalizer
        // from repeating it.
        if (A_0)
        {
            this.FreeString();
        }
        else
        {
            this.FreeString();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
