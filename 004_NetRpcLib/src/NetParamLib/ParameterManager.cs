/*
 * Process-wide singleton that wraps one native main parameter list and a name-keyed set of managed
 * wrappers for sub-lists. Most members forward straight to native functions, passing the main list
 * pointer. Subscription members find or create a native parameter and register it in the main
 * list, in a named list, or in both. They then read values back through fixed offsets into the
 * native list layout. String names are copied to ANSI native buffers and freed right after the
 * native call that needs them.
 */
namespace NetParamLib
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections.Generic;
    using System.Collections;
    using System.Threading;
    using std;

    public partial class ParameterManager : IDisposable
    {
        /// <summary>
        /// Named sub-list wrappers keyed by list name; GetParameterList also uses this map as its
        /// lock object, so it must exist before any lookup, and the constructor creates it before
        /// returning.
        /// </summary>
        private SortedList<string, ParameterListWrapper> mParameterListList = null;
        /// <summary>
        /// Single instance handed out by sGet and created on its first call.
        /// </summary>
        static ParameterManager sThis = null;
        /// <summary>
        /// Native main list built in the constructor and passed as the list argument by every
        /// forwarding method; it stays null if the native allocation returned null.
        /// </summary>
        private unsafe ParameterList* mMainParameterList = null;

        private void ReleaseUnmanagedResources()
        {
        }

        /// <summary>
        /// Looks the parameter up in the native main list; the name is a native string owned by the
        /// caller.
        /// </summary>
        public unsafe Parameter* GetParameter(sbyte* aParameterName, ParameterType aParameterType)
        {
            return NativeMethods.ParameterList_getParameter(this.mMainParameterList, aParameterName, aParameterType);
        }

        /// <summary>
        /// Returns the wrapper for a name, creating and registering an empty one on first use, so
        /// an unknown name yields a new list rather than null; two calls with the same name get the
        /// same wrapper.
        /// </summary>
        public ParameterListWrapper GetParameterList(string aParameterListname)
        {
            ParameterListWrapper l_return = null;
            lock (this.mParameterListList)
            {
                // The lookup runs under the same lock as the add, so concurrent callers share one
                // list for a name.
                if (this.mParameterListList.TryGetValue(aParameterListname, out l_return))
                    return l_return;

                l_return = new ParameterListWrapper();
                this.mParameterListList.Add(aParameterListname, l_return);
            }
            return l_return;
        }

        /// <summary>
        /// Pages through a named list: reads the entry count from the native vector, clamps the
        /// requested window to it, and converts each entry's data to a managed value tagged with
        /// its index.
        /// </summary>
        public unsafe NetRpcLib.ParameterListEntry[] GetParameterListEntries(string aParameterListName, int start, int count)
        {
            NetRpcLib.ParameterListEntry[] results;
            NetRpcLib.ParameterListEntry entry;
            int index;
            VariantData* dataPtr;
            ParameterList* parameterList = this.GetParameterList(aParameterListName).GetParameterList();
            // Reads the list's vector pointer at a fixed offset inside the native list; this
            // offset and the ones below must match the native layout.
            ParameterVector* rawParameterVectorPtr = *(ParameterVector**)((byte*)parameterList + 12);
            // The entry count is the difference of the vector's first two int fields divided by 4;
            // for example, fields of 100 and 140 give 10 entries.
            int parameterCount = *(int*)((byte*)rawParameterVectorPtr + 4) - *(int*)rawParameterVectorPtr;
            parameterCount /= 4;
            // A start at or past the end, or a count of zero or less, falls through to an empty
            // array.
            if (start < parameterCount && count > 0)
            {
                // Clamps the window to the end of the list: with 10 entries, start 8 and count 5,
                // count becomes 2 and entries 8 and 9 are returned.
                if ((count + start) > parameterCount)
                {
                    count = parameterCount - start;
                }
                results = new NetRpcLib.ParameterListEntry[count];
                index = start;
                int resultIndex = 0;
                int end = count + start;
                while (index < end)
                {
                    entry = new NetRpcLib.ParameterListEntry();
                    // Each parameter's data pointer is read at a fixed offset from the checked
                    // parameter returned for that index.
                    dataPtr = *(VariantData**)((byte*)NativeMethods.ParameterList_getCheckedParameter(parameterList, (uint)index) + 0x48);
                    entry.mData = ConvertVariantData(dataPtr);
                    // The id is the index in the named list, not the position in the result array.
                    entry.mId = index;
                    results[resultIndex] = entry;
                    index++;
                    resultIndex++;
                }
                return results;
            }
            return new NetRpcLib.ParameterListEntry[0];
        }

        public unsafe eh* GetParameterValue(sbyte* aParameterName, ParameterType aParameterType)
        {
            return NativeMethods.ParameterList_getParameterValue2(this.mMainParameterList, aParameterName, aParameterType);
        }

        /// <summary>
        /// Creates the singleton on first call, which also builds the native main list.
        /// </summary>
        public static ParameterManager sGet()
        {
            if (null == sThis)
            {
                sThis = new ParameterManager();
            }
            return sThis;
        }

        /// <summary>
        /// Writes through the native main list and returns the native status unchanged.
        /// </summary>
        public unsafe int SetParameterValue(sbyte* aParameterName, ParameterType aParameterType, eh* aNewValue)
        {
            return NativeMethods.ParameterList_setParameterValue(this.mMainParameterList, aParameterName, aParameterType, aNewValue);
        }

        /// <summary>
        /// Adds to the main list with automatic send behavior.
        /// </summary>
        public unsafe int AddParameter(Parameter* aParameter)
        {
            return NativeMethods.ParameterList_addParameter(this.mMainParameterList, aParameter, SendBehavior.AUTO);
        }

        /// <summary>
        /// Ensures the named list exists. The result starts at -1, and ~(-1) is 0, so a non-null
        /// wrapper gives 0.
        /// </summary>
        public int AddComponentParameterList(string aListName)
        {
            int result = -1;
            if (null != this.GetParameterList(aListName))
            {
                result = ~result;
            }
            return result;
        }

        /// <summary>
        /// Creates the named list if needed and returns a delegate bound to that wrapper's
        /// SerializeRawData, so later invocations serialize that same list.
        /// </summary>
        public NetDataLib.RetrieveContentsDataDelegate AddServerParameterList(string aListName)
        {
            return new NetDataLib.RetrieveContentsDataDelegate(this.GetParameterList(aListName).SerializeRawData);
        }

        /// <summary>
        /// Builds a new remote parameter from the pool for the native value and registers it in
        /// both the main list and the named list. It returns null, with no side effects, for a null
        /// or empty name or for a null or zero-length value.
        /// </summary>
        public unsafe Parameter* AddParameterToSubscription(string aParameterListName, VariantData* aParameterValue)
        {
            if ((null == aParameterListName) || (0 >= aParameterListName.Length))
            {
                return null;
            }
            if ((IntPtr.Zero == ((IntPtr) aParameterValue)) || (0 == aParameterValue->Length))
            {
                return null;
            }
            Parameter* parameterPtr = NativeMethods.makeRemoteParameter(NativeMethods.ParameterPool_ins(), aParameterValue);
            NativeMethods.ParameterList_addParameter(this.mMainParameterList, parameterPtr, SendBehavior.AUTO);
            this.GetParameterList(aParameterListName).AddParameter(parameterPtr, SendBehavior.AUTO);
            return parameterPtr;
        }

        /// <summary>
        /// Subscribes an existing main-list parameter to a named list and returns the values from
        /// its position to the end of that list. It returns null if the main list has no parameter
        /// with that name and type.
        /// </summary>
        public unsafe NetRpcLib.VariantData[] AddParameterToSubscription(string aParameterListName, string aParameterName, ParameterType aParameterType, NetDataLib.ByteArrayIndexDelegate aByteArrayIndexDelegate)
        {
            // The name is copied to a native ANSI buffer only for the lookup and is freed
            // immediately afterwards.
            IntPtr hglobal = Marshal.StringToHGlobalAnsi(aParameterName);
            sbyte* nameBuffer = (sbyte*) hglobal.ToPointer();
            Parameter* added = NativeMethods.ParameterList_getParameter(this.mMainParameterList, nameBuffer, aParameterType);
            Marshal.FreeHGlobal((IntPtr) nameBuffer);
            if (IntPtr.Zero == ((IntPtr) added))
            {
                return null;
            }
            ParameterListWrapper wrapper = this.GetParameterList(aParameterListName);
            // This overload registers the parameter with the byte-array index delegate instead of
            // a send behavior.
            wrapper.AddParameter(added, aByteArrayIndexDelegate);
            ParameterList* pl = wrapper.GetParameterList();
            ParameterVector* rawParameterVectorPtr = *(ParameterVector**)((byte*)pl + 12);
            int parameterCount = *(int*)((byte*)rawParameterVectorPtr + 4) - *(int*)rawParameterVectorPtr;
            parameterCount /= 4;
            // Values are collected from the added parameter's index onward; for example, 7 entries
            // with the parameter at index 5 give a two-element array.
            int firstIndex = (int) NativeMethods.ParameterList_getIndex(pl, added);
            NetRpcLib.VariantData[] results = new NetRpcLib.VariantData[parameterCount - firstIndex];
            for (int i = firstIndex; i < parameterCount; i++)
            {
                VariantData* dataPtr = *(VariantData**)((byte*)NativeMethods.ParameterList_getCheckedParameter(pl, (uint) i) + 0x48);
                results[i - firstIndex] = ConvertVariantData(dataPtr);
            }
            return results;
        }

        /// <summary>
        /// Same flow as the overload above, except the lookup passes automatic send behavior while
        /// the named list gets the caller's behavior.
        /// </summary>
        public unsafe NetRpcLib.VariantData[] AddParameterToSubscription(string aParameterListName, string aParameterName, ParameterType aParameterType, SendBehavior aSendBehavior)
        {
            IntPtr hglobal = Marshal.StringToHGlobalAnsi(aParameterName);
            sbyte* nameBuffer = (sbyte*) hglobal.ToPointer();
            Parameter* added = NativeMethods.ParameterList_getParameter(this.mMainParameterList, nameBuffer, aParameterType, SendBehavior.AUTO);
            Marshal.FreeHGlobal((IntPtr) nameBuffer);
            if (IntPtr.Zero == ((IntPtr) added))
            {
                return null;
            }
            ParameterListWrapper wrapper = this.GetParameterList(aParameterListName);
            wrapper.AddParameter(added, aSendBehavior);
            ParameterList* pl = wrapper.GetParameterList();
            ParameterVector* rawParameterVectorPtr = *(ParameterVector**)((byte*)pl + 12);
            int parameterCount = *(int*)((byte*)rawParameterVectorPtr + 4) - *(int*)rawParameterVectorPtr;
            parameterCount /= 4;
            int firstIndex = (int) NativeMethods.ParameterList_getIndex(pl, added);
            NetRpcLib.VariantData[] results = new NetRpcLib.VariantData[parameterCount - firstIndex];
            for (int i = firstIndex; i < parameterCount; i++)
            {
                VariantData* dataPtr = *(VariantData**)((byte*)NativeMethods.ParameterList_getCheckedParameter(pl, (uint) i) + 0x48);
                results[i - firstIndex] = ConvertVariantData(dataPtr);
            }
            return results;
        }

        /// <summary>
        /// Converts the managed value to native data, reads the list name from the native string,
        /// and delegates to the pointer overload.
        /// </summary>
        public unsafe Parameter* AddParameterToSubscription(sbyte* aParameterListName, NetRpcLib.VariantData aParameterValue)
        {
            VariantData* dataPtr = ConvertVariantData(aParameterValue);
            return this.AddParameterToSubscription(new string(aParameterListName), dataPtr);
        }

        /// <summary>
        /// Marshals the name, asks the main list to resend that parameter's value, and frees the
        /// buffer before returning the native result.
        /// </summary>
        public unsafe int ResendParameterValue(string aParameterName, ParameterType aParameterType)
        {
            IntPtr hglobal = Marshal.StringToHGlobalAnsi(aParameterName);
            sbyte* nameBuffer = (sbyte*) hglobal.ToPointer();
            int result = NativeMethods.ParameterList_ResendParameterValue(this.mMainParameterList, nameBuffer, aParameterType);
            Marshal.FreeHGlobal((IntPtr) nameBuffer);
            return result;
        }

        public unsafe ParameterList* GetMainParameterList()
        {
            return this.mMainParameterList;
        }

        /// <summary>
        /// Allocates a 0x44-byte block and constructs the native main list in it. The flag stays
        /// false only if the native constructor throws, and in that case finally frees the block
        /// before the exception propagates.
        /// </summary>
        private unsafe ParameterManager()
        {
            ParameterList* between = (ParameterList*) NativeMethods.operator_new(0x44);
            bool constructed = false;
            try
            {
                if (between != null)
                {
                    this.mMainParameterList = NativeMethods.ParameterManager_ParameterManager(between);
                    constructed = true;
                }
                else
                {
                    // A null allocation leaves the main list null but still counts as constructed,
                    // so nothing is freed.
                    this.mMainParameterList = null;
                    constructed = true;
                }
            }
            finally
            {
                if (!constructed)
                {
                    NativeMethods.operator_delete(between, 0x44);
                }
            }
            // The sub-list map is created only after the native part has succeeded.
            this.mParameterListList = new SortedList<string, ParameterListWrapper>();
        }

        #region Explicit Dispose
        /// <summary>
        /// The disposing path releases managed resources; the other path releases only unmanaged
        /// ones.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.ReleaseManagedResources();
            }
            else
            {
                this.ReleaseUnmanagedResources();
            }
        }
        public void Dispose()
        {
            this.Dispose(true);
            // Take yourself off the Finalization queue
            // to prevent finalization code 
            // for this object from executing a second time.
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
