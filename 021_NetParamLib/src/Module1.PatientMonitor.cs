/*
 * Connects the native patient-monitor layer to managed Windows Forms and Windows Media Player
 * objects. It also supplies small accessors over native containers and strings laid out as 32-bit
 * words. Managed objects stay reachable through GCHandle values kept in 4-byte native cells:
 * MakePtr creates the cells, GetFormFromHandle and GetMediaPlayerFromHandle read them back, and
 * DisposePlayerWindow frees them. The player-window routines take a VideoPlayerWindow whose first
 * word points at the form's cell and whose second word is passed to GetWMP. The remaining helpers
 * read or write fields at fixed byte offsets, derive counts from begin, used-end and
 * allocation-end pointers, and pass element sizes of 12, 0x70, 44, 52, 8 or 4 bytes to dhx and
 * dhy.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

internal partial class Module1
{
    #region unmanaged Pointer Wrapper Helpers
    internal static unsafe void* MakePtr(AxWMPLib.AxWindowsMediaPlayer wmp)
    {
        WmpPlayerPointer* pvoid = (WmpPlayerPointer*)@new(4u);
        bool constructed = false;
        WmpPlayerPointer* result;
        try
        {
            if (pvoid != null)
            {
                IntPtr handle = (IntPtr)GCHandle.Alloc(wmp);
                *(Int32*)pvoid = (Int32)handle.ToPointer();
                result = pvoid;
            }
            else
            {
                result = null;
            }
            // Set only after the try body completes; if GCHandle.Alloc or the store throws, the
            // flag stays false and the finally block passes the cell back to delete with its size
            // of 4.
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete(pvoid,
                               4u);
            }
        }
        return result;
    }
    /// <summary>
    /// Same steps as the player overload, for a form; GetFormFromHandle and GetFormWindowHandle
    /// read the cell this returns.
    /// </summary>
    internal static unsafe void* MakePtr(System.Windows.Forms.Form wmp)
    {
        FormPointer* pvoid = (FormPointer*)@new(4u);
        bool constructed = false;
        FormPointer* result;
        try
        {
            if (pvoid != null)
            {
                IntPtr handle = (IntPtr)GCHandle.Alloc(wmp);
                *(Int32*)pvoid = (Int32)handle.ToPointer();
                result = pvoid;
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete(pvoid,
                               4u);
            }
        }
        return result;
    }
    #endregion

    /// <summary>
    /// Tears down a player window in a fixed order: stop playback, detach the player's window from
    /// its parent, close the form, free both GCHandles, release both cells and zero both words. The
    /// handles must be freed before the cells go to delete, because the handle values are read out
    /// of the cells.
    /// </summary>
    internal static unsafe void DisposePlayerWindow(VideoPlayerWindow* player)
    {
        if (GetWMP(*(Int32*)((Byte*)player + 4)) != null)
        {
            GetWMP(*(Int32*)((Byte*)player + 4)).Ctlcontrols.stop();
            // Casting to Control gives the player's Win32 window handle; a null parent passed to
            // SetParent detaches it, so it is no longer a child of the form when the form is
            // closed on the next step.
            IntPtr handle = ((Control)GetWMP(*(Int32*)((Byte*)player + 4))).Handle;
            SetParent((HWND__*)handle.ToPointer(),
                      null);
            GetFormFromHandle((FormPointer*)*(Int32*)player).Close();
            // Reads the word at offset 0, the form cell's address, and then the handle value
            // stored in that cell; the next line does the same through offset 4 for the player
            // cell.
            GCHandle.FromIntPtr(new IntPtr(*(Int32*)(*(Int32*)player))).Free();
            GCHandle.FromIntPtr(new IntPtr(*(Int32*)(*(Int32*)((Byte*)player + 4)))).Free();
            // Both words are zeroed after the release so the window no longer refers to the
            // released cells.
            delete((void*)*(Int32*)player,
                   0u);
            delete((void*)*(Int32*)((Byte*)player + 4),
                   0u);
            *(Int32*)player = 0;
            *(Int32*)((Byte*)player + 4) = 0;
        }
    }

    /// <summary>
    /// Starts playback only when the player and its Ctlcontrols are present, and returns true in
    /// both cases, so the result does not report whether play was called.
    /// </summary>
    internal static unsafe bool PlayMedia(VideoPlayerWindow* player)
    {
        if (GetWMP(*(Int32*)((Byte*)player + 4)) != null && GetWMP(*(Int32*)((Byte*)player + 4)).Ctlcontrols != null)
        {
            GetWMP(*(Int32*)((Byte*)player + 4)).Ctlcontrols.play();
        }
        return true;
    }

    /// <summary>
    /// Pauses only when the player and its Ctlcontrols are present; returns true either way.
    /// </summary>
    internal static unsafe bool PauseMedia(VideoPlayerWindow* player)
    {
        if (GetWMP(*(Int32*)((Byte*)player + 4)) != null && GetWMP(*(Int32*)((Byte*)player + 4)).Ctlcontrols != null)
        {
            GetWMP(*(Int32*)((Byte*)player + 4)).Ctlcontrols.pause();
        }
        return true;
    }

    /// <summary>
    /// Performs the same checks and pause call as PauseMedia and likewise returns true whether or
    /// not the pause ran.
    /// </summary>
    internal static unsafe bool PauseMediaChecked(VideoPlayerWindow* player)
    {
        if (GetWMP(*(Int32*)((Byte*)player + 4)) != null && GetWMP(*(Int32*)((Byte*)player + 4)).Ctlcontrols != null)
        {
            GetWMP(*(Int32*)((Byte*)player + 4)).Ctlcontrols.pause();
        }
        return true;
    }

    /// <summary>
    /// Returns the pixel width of the current media's source image, or 0 when there is no player or
    /// no current media, such as before anything is loaded.
    /// </summary>
    internal static unsafe Int32 GetImageWidth(VideoPlayerWindow* player)
    {
        if (GetWMP(*(Int32*)((Byte*)player + 4)) != null)
        {
            if (GetWMP(*(Int32*)((Byte*)player + 4)).currentMedia == null)
            {
                return 0;
            }
            return GetWMP(*(Int32*)((Byte*)player + 4)).currentMedia.imageSourceWidth;
        }
        return 0;
    }

    /// <summary>
    /// Height counterpart of GetImageWidth, with the same 0 result for a missing player or missing
    /// media.
    /// </summary>
    internal static unsafe Int32 GetImageHeight(VideoPlayerWindow* player)
    {
        if (GetWMP(*(Int32*)((Byte*)player + 4)) != null)
        {
            if (GetWMP(*(Int32*)((Byte*)player + 4)).currentMedia == null)
            {
                return 0;
            }
            return GetWMP(*(Int32*)((Byte*)player + 4)).currentMedia.imageSourceHeight;
        }
        return 0;
    }

    /// <summary>
    /// Returns the form's Win32 window handle, or null when the form cell resolves to no form.
    /// Reading Form.Handle creates the window if it does not exist yet.
    /// </summary>
    internal static unsafe void* GetFormWindowHandle(VideoPlayerWindow* player)
    {
        if (GetFormFromHandle((FormPointer*)*(Int32*)player) != null)
        {
            return (void*)GetFormFromHandle((FormPointer*)*(Int32*)player).Handle;
        }
        return null;
    }

    /// <summary>
    /// Reads the 32-bit GCHandle value from the cell and returns its target cast to Form. The cell
    /// must hold a value written by MakePtr or SetFormHandle; GCHandle.FromIntPtr throws on a zero
    /// value, and the cast throws if the target is not a Form.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Form GetFormFromHandle(FormPointer* pointer)
    {
        IntPtr intPtr = new IntPtr(*(Int32*)pointer);
        return (Form)GCHandle.FromIntPtr(intPtr).Target;
    }

    /// <summary>
    /// Allocates a new GCHandle for t and writes it into the cell, returning the same cell pointer;
    /// the handle keeps t reachable until it is freed.
    /// </summary>
    internal static unsafe FormPointer* SetFormHandle(FormPointer* pointer,
                                                      Form t)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(t);
        *(Int32*)pointer = (Int32)handle.ToPointer();
        return pointer;
    }

    /// <summary>
    /// Player counterpart of GetFormFromHandle, with the same requirements on the cell's contents.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe AxWMPLib.AxWindowsMediaPlayer GetMediaPlayerFromHandle(WmpPlayerPointer* pointer)
    {
        IntPtr intPtr = new IntPtr(*(Int32*)pointer);
        return (AxWMPLib.AxWindowsMediaPlayer)GCHandle.FromIntPtr(intPtr).Target;
    }

    /// <summary>
    /// Player counterpart of SetFormHandle: a new GCHandle for t is written into the cell.
    /// </summary>
    internal static unsafe WmpPlayerPointer* SetMediaPlayerHandle(WmpPlayerPointer* pointer,
                                                                  AxWMPLib.AxWindowsMediaPlayer t)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(t);
        *(Int32*)pointer = (Int32)handle.ToPointer();
        return pointer;
    }

    internal static unsafe void delete(void* cPtr,
                                       UInt32 cLen)
    {
    }

    #region Atexit Logic
    /// <summary>
    /// Registers edc with _atexit_m, passing it as an unmanaged function pointer.
    /// </summary>
    internal static unsafe void RegisterExitHandler()
    {
        _atexit_m((delegate*<void>)&edc);
    }

    /// <summary>
    /// Runs dgm first and sets bzs only after it returns, so bzs stays unset if dgm throws.
    /// </summary>
    internal static unsafe void ShutdownRuntime()
    {
        Module1.dgm();
        Module1.bzs = true;
    }
    #endregion

    /// <summary>
    /// Reads the word at offset 4 of the structure returned by AfxGetModuleState and returns it as
    /// the application object pointer.
    /// </summary>
    internal static unsafe CWinApp* AfxGetApp()
    {
        return (CWinApp*)*(Int32*)((Byte*)AfxGetModuleState() + 4);
    }

    internal static unsafe void DestroyContainerBase(std._Container_base0* container)
    {
    }

    /// <summary>
    /// Zeros both words of the 8-byte proxy and returns the same pointer so the call can be
    /// chained.
    /// </summary>
    internal static unsafe std._Container_proxy* InitContainerProxy(std._Container_proxy* proxy)
    {
        *(Int32*)proxy = 0;
        *(Int32*)((Byte*)proxy + 4) = 0;
        return proxy;
    }

    /// <summary>
    /// Zeros only the first word of the container.
    /// </summary>
    internal static unsafe std._Container_base12* InitContainerBase12(std._Container_base12* container)
    {
        *(Int32*)container = 0;
        return container;
    }

    internal static unsafe void DestroyContainerBase12(std._Container_base12* container)
    {
    }

    /// <summary>
    /// Zeros both words of the iterator.
    /// </summary>
    internal static unsafe std._Iterator_base12* InitIteratorBase12(std._Iterator_base12* iterator)
    {
        *(Int32*)iterator = 0;
        *(Int32*)((Byte*)iterator + 4) = 0;
        return iterator;
    }

    internal static unsafe void DestroyIteratorBase12(std._Iterator_base12* iterator)
    {
    }

    internal static unsafe void ReleaseContainerBase12(std._Container_base12* container)
    {
    }

    /// <summary>
    /// Reads the first word as unsigned and hands it to edq only when it is non-zero, so an empty
    /// count is skipped.
    /// </summary>
    internal static unsafe void ReleaseSharedCount(boost.detail.shared_count* count)
    {
        UInt32 num = (UInt32)(*(Int32*)count);
        if (num != 0)
        {
            Module1.edq(num);
        }
    }

    /// <summary>
    /// Delegates to een with both objects viewed as Formatter.Out, then returns target for
    /// chaining.
    /// </summary>
    [SpecialName]
    internal static unsafe Formatter.EscapedOut* CopyEscapedOutput(Formatter.EscapedOut* target,
                                                                   Formatter.EscapedOut* source)
    {
        Module1.een((Formatter.Out*)target,
                    (Formatter.Out*)source);
        return target;
    }

    /// <summary>
    /// Stores hbp's result in cjl; InitCguDefault stores a separate hbp result in cgu, and
    /// InitCibDefault uses hbq for cib.
    /// </summary>
    internal static unsafe void InitCjlDefault()
    {
        cjl = hbp();
    }

    internal static unsafe void InitCguDefault()
    {
        cgu = hbp();
    }

    internal static unsafe void InitCibDefault()
    {
        cib = hbq();
    }

    /// <summary>
    /// Returns the first 32-bit word of the error code object.
    /// </summary>
    internal static unsafe Int32 GetErrorCodeValue(boost.system.error_code* errorCode)
    {
        return *(Int32*)errorCode;
    }

    /// <summary>
    /// Treats the word at offset 16 as the length; zero means empty.
    /// </summary>
    internal static unsafe Boolean IsPathEmpty(FilePath* path)
    {
        return *(Int32*)((Byte*)path + 16) == 0;
    }

    /// <summary>
    /// Passes the half-open range [from, fromEnd), the target string and the value from hbo to efk.
    /// </summary>
    internal static unsafe void ConvertCharRange(char* from,
                                                 char* fromEnd,
                                                 AnsiString* to)
    {
        Module1.efk(from,
                    fromEnd,
                    to,
                    hbo());
    }

    /// <summary>
    /// Same test as ReleaseSharedCount but on the word at offset 4; ReleaseAbmBuffer and
    /// ReleaseAboBuffer repeat it for their own types.
    /// </summary>
    internal static unsafe void ReleaseAblBuffer(boost.abl* holder)
    {
        UInt32 num = (UInt32)(*(Int32*)((Byte*)holder + 4));
        if (num != 0)
        {
            Module1.edq(num);
        }
    }

    /// <summary>
    /// Copies both 32-bit words from rhs to target; copying an object onto itself leaves it
    /// unchanged.
    /// </summary>
    [SpecialName]
    internal static unsafe boost.filesystem.file_status* CopyFileStatus(boost.filesystem.file_status* target,
                                                                        boost.filesystem.file_status* rhs)
    {
        *(Int32*)target = *(Int32*)rhs;
        *(Int32*)((Byte*)target + 4) = *(Int32*)((Byte*)rhs + 4);
        return target;
    }

    internal static unsafe void ReleaseAbmBuffer(AbmTag* holder)
    {
        UInt32 num = (UInt32)(*(Int32*)((Byte*)holder + 4));
        if (num != 0)
        {
            Module1.edq(num);
        }
    }

    internal static unsafe void ReleaseAboBuffer(boost.abo* holder)
    {
        UInt32 num = (UInt32)(*(Int32*)((Byte*)holder + 4));
        if (num != 0)
        {
            Module1.edq(num);
        }
    }

    [SpecialName]
    internal static unsafe HandleValue* AssignHandleValue(HandleValue* target,
                                                          HandleValue* source)
    {
        HandleValue.Counter* ptr = (HandleValue.Counter*)@new(8u);
        bool constructed = false;
        HandleValue.Counter* result;
        try
        {
            if (ptr != null)
            {
                *(Int32*)ptr = 0;
                *(SByte*)((Byte*)ptr + 4) = 1;
                result = ptr;
            }
            else
            {
                result = null;
            }
            // If the initialisation throws, the flag stays false and the finally block returns the
            // 8-byte block to delete.
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                Module1.delete(ptr,
                               8u);
            }
        }
        *(Int32*)target = (Int32)result;
        return target;
    }

    /// <summary>
    /// Sets the word at offset 0 to 0 and the byte at offset 4 to 1; the remaining three bytes of
    /// the 8-byte counter are not written.
    /// </summary>
    internal static unsafe HandleValue.Counter* InitHandleCounter(HandleValue.Counter* counter)
    {
        *(Int32*)counter = 0;
        *(SByte*)((Byte*)counter + 4) = 1;
        return counter;
    }

    [SpecialName]
    internal static unsafe PatientJournalModel* AssignJournalModel(PatientJournalModel* target,
                                                                   PatientJournalModel* m)
    {
        return target;
    }

    /// <summary>
    /// Reads the dialog pointer stored at byte offset 40612 of the monitor, so the offset must
    /// match the monitor's layout.
    /// </summary>
    internal static unsafe CLabsMonitorDialog* GetMonitorDialog(PatientMonitor* monitor)
    {
        return (CLabsMonitorDialog*)*(Int32*)((Byte*)monitor + 40612);
    }

    /// <summary>
    /// Copies only the first word of rhs.
    /// </summary>
    [SpecialName]
    internal static unsafe DrugLocation* AssignDrugLocation(DrugLocation* target,
                                                            DrugLocation* rhs)
    {
        *(Int32*)target = *(Int32*)rhs;
        return target;
    }

    /// <summary>
    /// Copies through egx, with both units viewed as std.ach vectors.
    /// </summary>
    [SpecialName]
    internal static unsafe Unit* AssignUnit(Unit* target,
                                            Unit* u)
    {
        Module1.egx((std.ach*)target,
                    (std.ach*)u);
        return target;
    }

    /// <summary>
    /// Releases the unit's storage through ClearUnitVector.
    /// </summary>
    internal static unsafe void ClearUnit(Unit* unit)
    {
        Module1.ClearUnitVector((std.ach*)unit);
    }

    /// <summary>
    /// A unit value is an 8-byte double followed by a unit at offset 8; the double is copied
    /// directly and the unit through egx.
    /// </summary>
    [SpecialName]
    internal static unsafe UnitValue* AssignUnitValue(UnitValue* target,
                                                      UnitValue* u)
    {
        *(Double*)target = *(Double*)u;
        Unit* unit = (Unit*)((Byte*)target + 8);
        Module1.egx((std.ach*)unit,
                    (std.ach*)((Byte*)u + 8));
        return target;
    }

    /// <summary>
    /// Clears only the unit part at offset 8 and leaves the double as it is.
    /// </summary>
    internal static unsafe void ClearUnitValue(UnitValue* value)
    {
        Unit* unit = (Unit*)((Byte*)value + 8);
        Module1.ClearUnitVector((std.ach*)unit);
    }

    /// <summary>
    /// Returns the window handle stored at offset 4.
    /// </summary>
    internal static unsafe HWND__* GetFrameworkWindow(Zalrevel.MfcPatientMonitor.IFrameworkImpl* framework)
    {
        return (HWND__*)*(Int32*)((Byte*)framework + 4);
    }

    /// <summary>
    /// Forwards value to the command callback of the adapter instance; when there is no instance or
    /// no callback, the value is dropped without error. getInstanceOrNull is called again for each
    /// check and for the call itself.
    /// </summary>
    internal static void RaiseCommand(Int32 value)
    {
        if (Zalrevel.MfcPatientMonitor.MfcComponentAdapter.getInstanceOrNull() != null && Zalrevel.MfcPatientMonitor.MfcComponentAdapter.getInstanceOrNull().getCommandCallback() != null)
        {
            Zalrevel.MfcPatientMonitor.MfcComponentAdapter.getInstanceOrNull().getCommandCallback().Invoke(value);
        }
    }

    /// <summary>
    /// Writes the vector's used-end pointer at offset 4 into result; GetUnitFirstPointer below
    /// writes the begin pointer at offset 0.
    /// </summary>
    internal static unsafe std.zp* GetUnitLastPointer(std.ach* vector,
                                                      std.zp* result)
    {
        *(Int32*)result = *(Int32*)((Byte*)vector + 4);
        return result;
    }

    internal static unsafe std.zp* GetUnitFirstPointer(std.ach* vector,
                                                       std.zp* result)
    {
        *(Int32*)result = *(Int32*)vector;
        return result;
    }

    /// <summary>
    /// Wrapper over ClearUnitVector; ClearMenuItemList likewise wraps ClearMenuItems.
    /// </summary>
    internal static unsafe void ClearUnitList(std.ach* vector)
    {
        Module1.ClearUnitVector(vector);
    }

    internal static unsafe void ClearMenuItemList(std.abw* vector)
    {
        Module1.ClearMenuItems(vector);
    }

    /// <summary>
    /// Returns holder's first word as the implementation pointer; GetErrorImpCopy reads the same
    /// word.
    /// </summary>
    internal static unsafe boost.filesystem.filesystem_error.m_imp* GetErrorImp(boost.abl* holder)
    {
        return (boost.filesystem.filesystem_error.m_imp*)*(Int32*)holder;
    }

    internal static unsafe boost.filesystem.filesystem_error.m_imp* GetErrorImpCopy(boost.abl* holder)
    {
        return (boost.filesystem.filesystem_error.m_imp*)*(Int32*)holder;
    }

    /// <summary>
    /// Delegates to eiw with both objects viewed as std.ael.
    /// </summary>
    [SpecialName]
    internal static unsafe std.abk* AssignAbk(std.abk* target,
                                              std.abk* _Right)
    {
        Module1.eiw((std.ael*)target,
                    (std.ael*)_Right);
        return target;
    }

    /// <summary>
    /// Returns holder's first word as the container pointer.
    /// </summary>
    internal static unsafe boost.exception_detail.error_info_container* GetErrorInfoContainer(boost.exception_detail.afg* holder)
    {
        return (boost.exception_detail.error_info_container*)*(Int32*)holder;
    }

    /// <summary>
    /// Passes target and x's first word, its container pointer, to ejc.
    /// </summary>
    internal static unsafe boost.exception_detail.afg* AssignErrorInfo(boost.exception_detail.afg* target,
                                                                       boost.exception_detail.afg* x)
    {
        Module1.ejc(target,
                    *(Int32*)x);
        return target;
    }

    /// <summary>
    /// Zeros the container pointer.
    /// </summary>
    internal static unsafe boost.exception_detail.afg* InitErrorInfo(boost.exception_detail.afg* holder)
    {
        *(Int32*)holder = 0;
        return holder;
    }

    /// <summary>
    /// Length lives at offset 16, as for the other string types here.
    /// </summary>
    internal static unsafe Boolean IsStringEmpty(NativeStringBuffer* text)
    {
        return *(Int32*)((Byte*)text + 16) == 0;
    }

    /// <summary>
    /// Returns the same word at offset 16 as an unsigned count.
    /// </summary>
    internal static unsafe UInt32 GetStringLength(NativeStringBuffer* text)
    {
        return (UInt32)(*(Int32*)((Byte*)text + 16));
    }

    /// <summary>
    /// The word at offset 20 decides where the characters live. At 8 or more, the first word points
    /// to separate storage; below 8, the characters sit inline at the start of the object. For
    /// example, 5 gives the object's own address, while 15 gives the stored pointer.
    /// </summary>
    internal static unsafe WideIteratorU* GetStringData(NativeStringBuffer* text,
                                                        WideIteratorU* ret)
    {
        Char* ptr;
        // The comparison is unsigned, so a negative stored word counts as large and selects the
        // pointer.
        if ((UInt32)8 <= (UInt32)(*(Int32*)((Byte*)text + 20)))
        {
            ptr = (Char*)*(Int32*)text;
        }
        else
        {
            ptr = (Char*)text;
        }
        *(Int32*)ret = (Int32)ptr;
        return ret;
    }

    internal static unsafe Boolean IsStdStringEmpty(AnsiString* text)
    {
        return *(Int32*)((Byte*)text + 16) == 0;
    }

    /// <summary>
    /// Measures the null-terminated _Ptr by scanning for the terminator, then passes the pointer
    /// and length to ehr. For "abc" the scan stops at the terminator three bytes in, so Count is 3.
    /// </summary>
    internal static unsafe AnsiString* AssignFromCString(AnsiString* text,
                                                         SByte* _Ptr)
    {
        UInt32 Count;
        // The first byte is tested before the do-while because that loop advances before testing
        // and would step past the terminator of an empty string.
        if (*_Ptr == 0)
        {
            Count = 0;
        }
        else
        {
            SByte* ptr = _Ptr;
            do
            {
                ptr++;
            }
            while (*ptr != 0);
            Count = (UInt32)(ptr - _Ptr);
        }
        return Module1.ehr(text,
                           _Ptr,
                           Count);
    }

    /// <summary>
    /// Passes position 0 and UInt32.MaxValue as the count to the four-argument ehr overload.
    /// </summary>
    internal static unsafe AnsiString* AssignFromString(AnsiString* text,
                                                        AnsiString* _Right)
    {
        return Module1.ehr(text,
                           _Right,
                           0,
                           UInt32.MaxValue);
    }

    /// <summary>
    /// Measures _Ptr in the same way as AssignFromCString and makes the same three-argument ehr
    /// call.
    /// </summary>
    internal static unsafe AnsiString* AppendFromCString(AnsiString* text,
                                                         SByte* _Ptr)
    {
        UInt32 Count;
        if (*_Ptr == 0)
        {
            Count = 0;
        }
        else
        {
            SByte* ptr = _Ptr;
            do
            {
                ptr++;
            }
            while (*ptr != 0);
            Count = (UInt32)(ptr - _Ptr);
        }
        return Module1.ehr(text,
                           _Ptr,
                           Count);
    }

    /// <summary>
    /// Makes the same four-argument ehr call as AssignFromString.
    /// </summary>
    internal static unsafe AnsiString* AppendFromString(AnsiString* text,
                                                        AnsiString* _Right)
    {
        return Module1.ehr(text,
                           _Right,
                           0,
                           UInt32.MaxValue);
    }

    /// <summary>
    /// Compares addresses rather than contents and skips dlf when both arguments are the same
    /// object, so self-assignment leaves text untouched.
    /// </summary>
    internal static unsafe AnsiString* AssignIfDifferent(AnsiString* text,
                                                         AnsiString* _Right)
    {
        if (text != _Right)
        {
            Module1.dlf(text,
                        _Right,
                        0,
                        UInt32.MaxValue);
        }
        return text;
    }

    /// <summary>
    /// The iterator is just the element's address.
    /// </summary>
    internal static unsafe std.zp* InitZpFromUnitElement(std.zp* iterator,
                                                         UnitElement* _Parg,
                                                         std._Container_base0* _Pvector)
    {
        *(Int32*)iterator = (Int32)_Parg;
        return iterator;
    }

    /// <summary>
    /// Hands the block to dhy with _Count and the 12-byte unit element size.
    /// </summary>
    internal static unsafe void ReleaseUnitElements(std.afv* allocator,
                                                    UnitElement* _Ptr,
                                                    UInt32 _Count)
    {
        dhy((void*)_Ptr,
            _Count,
            12);
    }

    internal static unsafe std.afv* AssignAfv(std.afv* target,
                                              std.afv* b,
                                              std._Nil nil)
    {
        return b;
    }

    /// <summary>
    /// A unit vector is three pointers: begin at offset 0, used end at 4 and allocation end at 8.
    /// These accessors return the address of each slot so callers can update it.
    /// </summary>
    internal static unsafe UnitElement** GetUnitEndSlot(std.afx* vector)
    {
        return (UnitElement**)((Byte*)vector + 8);
    }

    internal static unsafe UnitElement** GetUnitLastSlot(std.afx* vector)
    {
        return (UnitElement**)((Byte*)vector + 4);
    }

    internal static unsafe UnitElement** GetUnitLastSlotAlt(std.afx* vector)
    {
        return (UnitElement**)((Byte*)vector + 4);
    }

    internal static unsafe UnitElement** GetUnitFirstSlot(std.afx* vector)
    {
        return (UnitElement**)vector;
    }

    internal static unsafe UnitElement** GetUnitFirstSlotAlt(std.afx* vector)
    {
        return (UnitElement**)vector;
    }

    internal static unsafe std.afy* CastToAfy(std.afx* vector)
    {
        return (std.afy*)vector;
    }

    internal static unsafe std.afv* CastToAfv(std.afx* vector)
    {
        return (std.afv*)vector;
    }

    internal static unsafe std.afv* CastToAfvAlt(std.afx* vector)
    {
        return (std.afv*)vector;
    }

    internal static unsafe void DestroyAfx(std.afx* vector)
    {
    }

    /// <summary>
    /// When begin is non-null, releases the whole allocation, sized from begin to the allocation
    /// end, then zeros all three pointers. With begin 0x1000 and allocation end 0x1030, dhy
    /// receives 48 / 12 = 4 elements. Unlike ClearMenuItems, elements are not visited one by one
    /// first.
    /// </summary>
    internal static unsafe void ClearUnitVector(std.ach* vector)
    {
        UInt32 num = (UInt32)(*(Int32*)vector);
        if (num != 0)
        {
            dhy((void*)num,
                (UInt32)((*(Int32*)((Byte*)vector + 8) - (Int32)num) / 12),
                (UInt32)12);
            *(Int32*)vector = 0;
            *(Int32*)((Byte*)vector + 4) = 0;
            *(Int32*)((Byte*)vector + 8) = 0;
        }
    }

    internal static unsafe void EraseUnitRange(std.ach* vector,
                                               UnitElement* _First,
                                               UnitElement* _Last)
    {
    }

    /// <summary>
    /// Counts from begin to the used end, not the allocation end: begin 0x1000 and used end 0x1024
    /// give 36 / 12 = 3.
    /// </summary>
    internal static unsafe UInt32 GetUnitCount(std.ach* vector)
    {
        return (UInt32)((*(Int32*)((Byte*)vector + 4) - *(Int32*)vector) / 12);
    }

    /// <summary>
    /// Menu items are 0x70, that is 112, bytes each.
    /// </summary>
    internal static unsafe void ReleaseMenuItems(std.agd* allocator,
                                                 PatientMonitorMenuDialogItem* _Ptr,
                                                 UInt32 _Count)
    {
        dhy((void*)_Ptr,
            _Count,
            0x70);
    }

    internal static unsafe std.agd* AssignAgd(std.agd* target,
                                              std.agd* b,
                                              std._Nil nil)
    {
        return b;
    }

    /// <summary>
    /// Same three-pointer layout as the unit vector: begin at 0, used end at 4, allocation end at
    /// 8.
    /// </summary>
    internal static unsafe PatientMonitorMenuDialogItem** GetMenuItemEndSlot(std.agf* vector)
    {
        return (PatientMonitorMenuDialogItem**)((Byte*)vector + 8);
    }

    internal static unsafe PatientMonitorMenuDialogItem** GetMenuItemLastSlot(std.agf* vector)
    {
        return (PatientMonitorMenuDialogItem**)((Byte*)vector + 4);
    }

    internal static unsafe PatientMonitorMenuDialogItem** GetMenuItemLastSlotAlt(std.agf* vector)
    {
        return (PatientMonitorMenuDialogItem**)((Byte*)vector + 4);
    }

    internal static unsafe PatientMonitorMenuDialogItem** GetMenuItemFirstSlot(std.agf* vector)
    {
        return (PatientMonitorMenuDialogItem**)vector;
    }

    internal static unsafe PatientMonitorMenuDialogItem** GetMenuItemFirstSlotAlt(std.agf* vector)
    {
        return (PatientMonitorMenuDialogItem**)vector;
    }

    internal static unsafe std.agd* CastToAgd(std.agf* vector)
    {
        return (std.agd*)vector;
    }

    internal static unsafe std.agd* CastToAgdAlt(std.agf* vector)
    {
        return (std.agd*)vector;
    }

    internal static unsafe void DestroyAgf(std.agf* vector)
    {
    }

    /// <summary>
    /// Calls euh on every item from begin up to the used end, then releases the full allocation and
    /// zeros the three pointers. Begin is read again after the loop, before the release.
    /// </summary>
    internal static unsafe void ClearMenuItems(std.abw* vector)
    {
        UInt32 num = (UInt32)(*(Int32*)vector);
        if (num != 0)
        {
            PatientMonitorMenuDialogItem* ptr = (PatientMonitorMenuDialogItem*)*(Int32*)((Byte*)vector + 4);
            PatientMonitorMenuDialogItem* ptr2 = (PatientMonitorMenuDialogItem*)num;
            // This equality check guards the do-while, which would otherwise call euh on begin
            // even for an empty vector.
            if (ptr2 != ptr)
            {
                do
                {
                    Module1.euh(ptr2);
                    ptr2 = (PatientMonitorMenuDialogItem*)((Byte*)ptr2 + 0x70);
                }
                while (ptr2 != ptr);
            }
            num = (UInt32)(*(Int32*)vector);
            dhy((void*)num,
                (UInt32)((*(Int32*)((Byte*)vector + 8) - (Int32)num) / 0x70),
                (UInt32)0x70);
            *(Int32*)vector = 0;
            *(Int32*)((Byte*)vector + 4) = 0;
            *(Int32*)((Byte*)vector + 8) = 0;
        }
    }

    /// <summary>
    /// Calls euh on each item in [_First, _Last), stepping 0x70 bytes; nothing is called when the
    /// two bounds are equal.
    /// </summary>
    internal static unsafe void EraseMenuItemRange(std.abw* vector,
                                                   PatientMonitorMenuDialogItem* _First,
                                                   PatientMonitorMenuDialogItem* _Last)
    {
        PatientMonitorMenuDialogItem* ptr = _First;
        if (_First != _Last)
        {
            do
            {
                Module1.euh(ptr);
                ptr = (PatientMonitorMenuDialogItem*)((Byte*)ptr + 0x70);
            }
            while (ptr != _Last);
        }
    }

    /// <summary>
    /// Begin 0x2000 and used end 0x20E0 give 224 / 112 = 2 items.
    /// </summary>
    internal static unsafe UInt32 GetMenuItemCount(std.abw* vector)
    {
        return (UInt32)((*(Int32*)((Byte*)vector + 4) - *(Int32*)vector) / 0x70);
    }

    /// <summary>
    /// Writes the used-end pointer into ret; GetMenuItemFirstPointer writes begin.
    /// </summary>
    internal static unsafe std.zr* GetMenuItemEndPointer(std.abw* vector,
                                                         std.zr* ret)
    {
        *(Int32*)ret = *(Int32*)((Byte*)vector + 4);
        return ret;
    }

    internal static unsafe std.zr* GetMenuItemFirstPointer(std.abw* vector,
                                                           std.zr* ret)
    {
        *(Int32*)ret = *(Int32*)vector;
        return ret;
    }

    internal static unsafe std.ahi* AssignAhi(std.ahi* target,
                                              std.ahi* b,
                                              std._Nil nil)
    {
        return b;
    }

    internal static unsafe std.ahi* CastToAhi(ListHead* list)
    {
        return (std.ahi*)list;
    }

    /// <summary>
    /// Releases one 44-byte node whose address is the list's first word.
    /// </summary>
    internal static unsafe void ReleaseNodeBuffer(ListHead* list)
    {
        dhy((void*)*(Int32*)list,
            1,
            (UInt32)44);
    }

    internal static unsafe Char* ReturnCharPointer(IteratorHandle* iterator,
                                                   Char* _Val)
    {
        return _Val;
    }

    internal static unsafe void DestroyIh(std.ih* holder,
                                          ByteStringHolder* _Al)
    {
    }

    /// <summary>
    /// Calls dlf with position 0 and UInt32.MaxValue, as AssignIfDifferent does, but without the
    /// self-assignment check.
    /// </summary>
    internal static unsafe AnsiString* AssignStringCopy(AnsiString* text,
                                                        AnsiString* _Right)
    {
        return Module1.dlf(text,
                           _Right,
                           0,
                           UInt32.MaxValue);
    }

    /// <summary>
    /// Returns AfxGetStringManager's result unchanged.
    /// </summary>
    internal static unsafe ATL.IAtlStringMgr* GetStringManager()
    {
        return AfxGetStringManager();
    }

    internal static unsafe void DestroyAhk(std.ahk* deque)
    {
    }

    internal static unsafe void DestroyAhl(std.ahl* iterator)
    {
    }

    internal static unsafe void DestroyAhm(std.ahm* deque)
    {
    }

    internal static unsafe Char* ReturnCharPointerAlt(Char* _Val)
    {
        return _Val;
    }

    internal static unsafe std.afy* CastToAfyFromAic(std.aic* vector)
    {
        return (std.afy*)vector;
    }

    internal static unsafe std.afv* CastToAfvFromAic(std.aic* vector)
    {
        return (std.afv*)vector;
    }

    internal static unsafe std.afv* CastToAfvFromAicAlt(std.aic* vector)
    {
        return (std.afv*)vector;
    }

    internal static unsafe std.aie* AssignAie(std.aie* target,
                                              std.aie* _Al)
    {
        return target;
    }

    /// <summary>
    /// Requests _Count elements of 12 bytes from dhx, with the flag set to true.
    /// </summary>
    internal static unsafe UnitElement* AllocUnitElements(std.afv* allocator,
                                                          UInt32 _Count)
    {
        return (UnitElement*)dhx(_Count,
                                 (UInt32)12,
                                 true);
    }

    internal static unsafe std.afy* CastToAfyFromAfx(std.afx* vector)
    {
        return (std.afy*)vector;
    }

    /// <summary>
    /// 357913941 is UInt32.MaxValue / 12 rounded down, the largest count of 12-byte elements whose
    /// size fits in 32 bits: 357913941 * 12 = 4294967292.
    /// </summary>
    internal static unsafe UInt32 GetMaxUnitCount(std.ach* vector)
    {
        return 357913941u;
    }

    internal static unsafe void ReleaseUnitBuffer(std.aie* allocator,
                                                  UnitElement* _Ptr,
                                                  UInt32 _Count)
    {
        dhy((void*)_Ptr,
            _Count,
            12);
    }

    internal static unsafe std.agd* CastToAgdFromAij(std.aij* vector)
    {
        return (std.agd*)vector;
    }

    internal static unsafe std.agd* CastToAgdFromAijAlt(std.aij* vector)
    {
        return (std.agd*)vector;
    }

    internal static unsafe std.zr* InitZrFromMenuItem(std.zr* iterator,
                                                      PatientMonitorMenuDialogItem* _Parg,
                                                      std._Container_base0* _Pvector)
    {
        *(Int32*)iterator = (Int32)_Parg;
        return iterator;
    }

    internal static unsafe std.ail* AssignAil(std.ail* target,
                                              std.ail* _Al)
    {
        return target;
    }

    /// <summary>
    /// Same as AllocUnitElements, with the 0x70-byte item size.
    /// </summary>
    internal static unsafe PatientMonitorMenuDialogItem* AllocMenuItems(std.agd* allocator,
                                                                        UInt32 _Count)
    {
        return (PatientMonitorMenuDialogItem*)dhx(_Count,
                                                  0x70,
                                                  true);
    }

    internal static unsafe std.aim* CastToAimFromAgf(std.agf* vector)
    {
        return (std.aim*)vector;
    }

    internal static unsafe std.aim* CastToAimFromAgfAlt(std.agf* vector)
    {
        return (std.aim*)vector;
    }

    /// <summary>
    /// 38347922 is UInt32.MaxValue / 112 rounded down: 38347922 * 112 = 4294967264, while one more
    /// item would need 4294967376 and exceed 32 bits.
    /// </summary>
    internal static unsafe UInt32 GetMaxMenuItemCount(std.abw* vector)
    {
        return 38347922u;
    }

    internal static unsafe void ReleaseMenuItemBuffer(std.ail* allocator,
                                                      PatientMonitorMenuDialogItem* _Ptr,
                                                      UInt32 _Count)
    {
        dhy((void*)_Ptr,
            _Count,
            0x70);
    }

    /// <summary>
    /// Releases an array of 4-byte state pointers; ReleaseStates below uses the 0x34, that is 52,
    /// byte state size.
    /// </summary>
    internal static unsafe void ReleaseStatePointers(std.ajy* allocator,
                                                     Formatter.PostIn.State** _Ptr,
                                                     UInt32 _Count)
    {
        dhy((void*)_Ptr,
            _Count,
            4);
    }

    internal static unsafe void ReleaseStates(std.ajz* allocator,
                                              Formatter.PostIn.State* _Ptr,
                                              UInt32 _Count)
    {
        dhy((void*)_Ptr,
            _Count,
            0x34);
    }

    internal static unsafe std.ajz* AssignAjz(std.ajz* target,
                                              std.ajz* b,
                                              std._Nil nil)
    {
        return b;
    }

    /// <summary>
    /// Returns the address of the word at offset 8, the value GetMaskedOffset wraps by; the
    /// state-pointer array sits at offset 4 and the proxy pointer at offset 0.
    /// </summary>
    internal static unsafe UInt32* GetSizeField(std.ahh* deque)
    {
        return (UInt32*)((Byte*)deque + 8);
    }

    internal static unsafe Formatter.PostIn.State*** GetStatesPointerSlot(std.ahh* deque)
    {
        return (Formatter.PostIn.State***)((Byte*)deque + 4);
    }

    internal static unsafe std.ajz* CastToAjz(std.ahh* deque)
    {
        return (std.ajz*)deque;
    }

    internal static unsafe std.ajz* CastToAjzAlt(std.ahh* deque)
    {
        return (std.ajz*)deque;
    }

    /// <summary>
    /// Releases the single 8-byte block referenced by the first word, then zeros that word.
    /// </summary>
    internal static unsafe void ReleaseAhhBuffer(std.ahh* deque)
    {
        dhy((void*)*(Int32*)deque,
            1,
            (UInt32)8);
        *(Int32*)deque = 0;
    }

    /// <summary>
    /// Length at offset 16, as for the other string types.
    /// </summary>
    internal static unsafe Boolean IsAelEmpty(std.ael* text)
    {
        return *(Int32*)((Byte*)text + 16) == 0;
    }

    internal static unsafe std.ake* CastToAke(std.akd* list)
    {
        return (std.ake*)list;
    }

    internal static unsafe std.ahi* CastToAhiFromAke(std.ake* list)
    {
        return (std.ahi*)list;
    }

    internal static unsafe NodeAllocator* AssignAkg(NodeAllocator* target,
                                                    NodeAllocator* _Al)
    {
        return target;
    }

    /// <summary>
    /// The list's first word is the node pointer slot; ReleaseNodeBuffer releases the node stored
    /// there.
    /// </summary>
    internal static unsafe ListNode** GetNodePointerSlot(ListHead* list)
    {
        return (ListNode**)list;
    }

    /// <summary>
    /// Releases one 44-byte node.
    /// </summary>
    internal static unsafe void ReleaseNode(ListHead* list,
                                            ListNode* _Pnode)
    {
        dhy((void*)_Pnode,
            1,
            (UInt32)44);
    }

    internal static unsafe std.aki* CopyAadToAki(std.aad* list,
                                                 std.aki* ret)
    {
        *(Int32*)ret = *(Int32*)list;
        return ret;
    }

    /// <summary>
    /// Proxies are 8 bytes each, the two words InitContainerProxy clears.
    /// </summary>
    internal static unsafe void ReleaseProxies(std.akj* allocator,
                                               std._Container_proxy* _Ptr,
                                               UInt32 _Count)
    {
        dhy((void*)_Ptr,
            _Count,
            8);
    }

    internal static unsafe std._Container_proxy* ReturnProxy(std.akj* allocator,
                                                             std._Container_proxy* _Val)
    {
        return _Val;
    }

    internal static unsafe std.afy* CastToAfyFromAicAlt2(std.aic* vector)
    {
        return (std.afy*)vector;
    }

    /// <summary>
    /// Same bound as GetMaxUnitCount.
    /// </summary>
    internal static unsafe UInt32 GetMaxUnitElementCount(std.afv* allocator,
                                                         std._Nil nil)
    {
        return 357913941u;
    }

    internal static unsafe UnitElement* AllocUnitsFromAie(std.aie* allocator,
                                                          UInt32 _Count)
    {
        return (UnitElement*)dhx(_Count,
                                 (UInt32)12,
                                 true);
    }

    [SpecialName]
    internal static unsafe std.aie* AssignAieCopy(std.aie* target,
                                                  std.aie* source)
    {
        return target;
    }

    internal static unsafe std.aim* CastToAimFromAij(std.aij* vector)
    {
        return (std.aim*)vector;
    }

    internal static unsafe std.aim* CastToAimFromAijAlt(std.aij* vector)
    {
        return (std.aim*)vector;
    }

    /// <summary>
    /// Same bound as GetMaxMenuItemCount.
    /// </summary>
    internal static unsafe UInt32 GetMaxAgdCount(std.agd* allocator,
                                                 std._Nil nil)
    {
        return 38347922u;
    }

    internal static unsafe PatientMonitorMenuDialogItem* AllocMenuItemsFromAil(std.ail* allocator,
                                                                               UInt32 _Count)
    {
        return (PatientMonitorMenuDialogItem*)dhx(_Count,
                                                  0x70,
                                                  true);
    }

    [SpecialName]
    internal static unsafe std.ail* AssignAilCopy(std.ail* target,
                                                  std.ail* source)
    {
        return target;
    }

    internal static unsafe std.ajz* CastToAjzFromAhk(std.ahk* deque)
    {
        return (std.ajz*)deque;
    }

    internal static unsafe std.ajz* CastToAjzFromAhkAlt(std.ahk* deque)
    {
        return (std.ajz*)deque;
    }

    internal static unsafe void ReleaseStatePointerBuffer(std.alm* allocator,
                                                          Formatter.PostIn.State** _Ptr,
                                                          UInt32 _Count)
    {
        dhy((void*)_Ptr,
            _Count,
            4);
    }

    internal static unsafe ElementAllocator* AssignAlo(ElementAllocator* target,
                                                       ElementAllocator* _Al)
    {
        return target;
    }

    /// <summary>
    /// Offsets 12 and 16 are returned as UInt32 slots; offsets 0, 4 and 8 have accessors above.
    /// </summary>
    internal static unsafe UInt32* GetSixteenthSlot(std.ahh* deque)
    {
        return (UInt32*)((Byte*)deque + 16);
    }

    internal static unsafe UInt32* GetSixteenthSlotAlt(std.ahh* deque)
    {
        return (UInt32*)((Byte*)deque + 16);
    }

    internal static unsafe UInt32* GetTwelfthSlot(std.ahh* deque)
    {
        return (UInt32*)((Byte*)deque + 12);
    }

    internal static unsafe UInt32* GetTwelfthSlotAlt(std.ahh* deque)
    {
        return (UInt32*)((Byte*)deque + 12);
    }

    internal static unsafe std.ahm* CastToAhm(std.ahh* deque)
    {
        return (std.ahm*)deque;
    }

    internal static unsafe std.ahm* CastToAhmAlt(std.ahh* deque)
    {
        return (std.ahm*)deque;
    }

    internal static unsafe void DestroyAhh(std.ahh* deque)
    {
    }

    internal static unsafe std._Container_proxy** GetContainerProxySlot(std.ahh* deque)
    {
        return (std._Container_proxy**)deque;
    }

    /// <summary>
    /// Wraps _Off by masking with the word at offset 8 minus 1, which equals _Off modulo that word
    /// when it is a power of two. A size of 8 and _Off of 11 give 7 &amp; 11 = 3. A size of 0 makes
    /// the mask all ones, so _Off comes back unchanged.
    /// </summary>
    internal static unsafe UInt32 GetMaskedOffset(std.ahh* deque,
                                                  UInt32 _Off)
    {
        return (UInt32)(*(Int32*)((Byte*)deque + 8) - 1) & _Off;
    }

    /// <summary>
    /// Releases states of 0x34 bytes each.
    /// </summary>
    internal static unsafe void ReleaseStateBuffer(ElementAllocator* allocator,
                                                   Formatter.PostIn.State* _Ptr,
                                                   UInt32 _Count)
    {
        dhy((void*)_Ptr,
            _Count,
            0x34);
    }

    internal static unsafe std.aki* InitAkiFromNode(std.aki* iterator,
                                                    ListNode* _Pnode,
                                                    std.alp* _Plist)
    {
        *(Int32*)iterator = (Int32)_Pnode;
        return iterator;
    }

    /// <summary>
    /// Iterators differ when their first words, the node addresses stored by InitZzFromNode,
    /// differ; IsEqualZz is the plain equality.
    /// </summary>
    internal static unsafe Boolean IsNotEqualZz(std.zz* iterator,
                                                std.zz* _Right)
    {
        return (*(Int32*)iterator == *(Int32*)_Right) == false;
    }

    internal static unsafe Boolean IsEqualZz(std.zz* iterator,
                                             std.zz* _Right)
    {
        return *(Int32*)iterator == *(Int32*)_Right;
    }

    internal static unsafe void ReleaseNodes(std.ahi* allocator,
                                             ListNode* _Ptr,
                                             UInt32 _Count)
    {
        dhy((void*)_Ptr,
            _Count,
            (UInt32)44);
    }

    [SpecialName]
    internal static unsafe NodeAllocator* AssignAkgCopy(NodeAllocator* target,
                                                        NodeAllocator* source)
    {
        return target;
    }

    internal static unsafe std.alp* CastToAlp(ListHead* list)
    {
        return (std.alp*)list;
    }

    internal static unsafe std.ahi* CastToAhiAlt(ListHead* list)
    {
        return (std.ahi*)list;
    }

    /// <summary>
    /// A 44-byte node starts with three pointer words at offsets 0, 4 and 8; these accessors return
    /// the address of each.
    /// </summary>
    internal static unsafe ListNode** GetNodeRightSlot(ListNode* _Pnode)
    {
        return (ListNode**)((Byte*)_Pnode + 8);
    }

    internal static unsafe ListNode** GetNodeLeftSlot(ListNode* _Pnode)
    {
        return (ListNode**)((Byte*)_Pnode + 4);
    }

    internal static unsafe ListNode** GetNodeSelfSlot(ListNode* _Pnode)
    {
        return (ListNode**)_Pnode;
    }

    /// <summary>
    /// Returns the list's first word as a slot address.
    /// </summary>
    internal static unsafe ListNode** GetAadHeadNode(std.aad* list)
    {
        return (ListNode**)*(Int32*)list;
    }

    internal static unsafe std._Container_proxy* ReturnProxyValue(std._Container_proxy* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Requests _Count 8-byte proxies from dhx.
    /// </summary>
    internal static unsafe std._Container_proxy* AllocProxies(std.akj* allocator,
                                                              UInt32 _Count)
    {
        return (std._Container_proxy*)dhx(_Count,
                                          (UInt32)8,
                                          true);
    }

    internal static unsafe void ReleaseProxyBuffer(std.alx* allocator,
                                                   std._Container_proxy* _Ptr,
                                                   UInt32 _Count)
    {
        dhy((void*)_Ptr,
            _Count,
            (UInt32)8);
    }

    /// <summary>
    /// Returns the iterator's stored node pointer.
    /// </summary>
    internal static unsafe ListNode* GetAlyHeadNode(std.aly* iterator)
    {
        return (ListNode*)*(Int32*)iterator;
    }

    internal static unsafe UInt32 GetMaxUnitAllocCount(std.aie* _Al)
    {
        return 357913941u;
    }

    internal static unsafe UInt32 GetMaxMenuItemAllocCount(std.ail* _Al)
    {
        return 38347922u;
    }

    internal static unsafe std.ahm* CastToAhmFromAhk(std.ahk* deque)
    {
        return (std.ahm*)deque;
    }

    internal static unsafe std.ahm* CastToAhmFromAhkAlt(std.ahk* deque)
    {
        return (std.ahm*)deque;
    }

    /// <summary>
    /// Copies the deque's first word into the iterator only when the deque is non-null; with null
    /// the iterator keeps its previous first word.
    /// </summary>
    internal static unsafe void InitAhlFromDeque(std.ahl* iterator,
                                                 std.ahm* _Pdeque)
    {
        if (_Pdeque != null)
        {
            *(Int32*)iterator = *(Int32*)_Pdeque;
        }
    }

    /// <summary>
    /// Same masking as GetMaskedOffset, read from offset 8 of this deque type.
    /// </summary>
    internal static unsafe UInt32 GetMaskedDequeOffset(std.ahm* deque,
                                                       UInt32 _Off)
    {
        return (UInt32)(*(Int32*)((Byte*)deque + 8) - 1) & _Off;
    }

    [SpecialName]
    internal static unsafe ElementAllocator* AssignAloCopy(ElementAllocator* target,
                                                           ElementAllocator* source)
    {
        return target;
    }

    internal static unsafe std.ake* CastToAkeAlt(std.akd* list)
    {
        return (std.ake*)list;
    }

    internal static unsafe std.alp* CastToAlpFromAke(std.ake* list)
    {
        return (std.alp*)list;
    }

    internal static unsafe std.ahi* CastToAhiFromAkeAlt(std.ake* list)
    {
        return (std.ahi*)list;
    }

    /// <summary>
    /// Passes the iterator to enc, viewed as std.aly, then returns it.
    /// </summary>
    internal static unsafe std.zz* DestroyZz(std.zz* iterator)
    {
        Module1.enc((std.aly*)iterator);
        return iterator;
    }

    /// <summary>
    /// Stores the node address as the iterator's only word.
    /// </summary>
    internal static unsafe std.zz* InitZzFromNode(std.zz* iterator,
                                                  ListNode* _Pnode,
                                                  std.alp* _Plist)
    {
        *(Int32*)iterator = (Int32)_Pnode;
        return iterator;
    }

    /// <summary>
    /// Same offsets as GetNodeRightSlot and GetNodeLeftSlot.
    /// </summary>
    internal static unsafe ListNode** GetNodeRightSlotAlt(ListNode* _Pnode)
    {
        return (ListNode**)((Byte*)_Pnode + 8);
    }

    internal static unsafe ListNode** GetNodeLeftSlotAlt(ListNode* _Pnode)
    {
        return (ListNode**)((Byte*)_Pnode + 4);
    }
}
