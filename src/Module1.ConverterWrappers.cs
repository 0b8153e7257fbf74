/*
 * Bridges native converter, DVD recorder and recording wizard objects to managed code and to
 * helper routines by reading and writing fields at fixed byte offsets from raw pointers. Callback
 * wrappers recover a managed object from a handle stored inside the native object and raise its
 * event, or add or remove the native object as a listener on a global notifier; the starting and
 * ended wrappers are meant to be called in matching pairs. The container helpers work on a
 * three-pointer layout (first, last, end of capacity) and throw before a size multiplication could
 * overflow 32 bits. GCHandle slots must be constructed before they are assigned or destroyed.
 * Wizard pages store their timer ids, and the recorder stores its session id, in fields that a
 * later call reads back.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

unsafe partial class Module1
{
    /// <summary>
    /// Compared with the HRESULT in afxThrowMemoryOrOleException to choose a memory exception
    /// instead of an OLE exception.
    /// </summary>
    private const int E_OUTOFMEMORY = unchecked((int)0x8007000E);

    internal static void trackPreviewEndsWrapper(ConverterTrackConversionPreviewNative* f, [MarshalAs(UnmanagedType.U1)] bool wasCancelled, [MarshalAs(UnmanagedType.U1)] bool isRecordedFileCorrupt, [MarshalAs(UnmanagedType.U1)] bool isProtected) {
        // The managed preview object is found through the handle stored 8 bytes into the native
        // object, and the three flags are passed through unchanged.
        GetConversionPreview((ConversionPreviewHandle*)((byte*)f + 8)).raise_TrackPreviewEnd(wasCancelled, isRecordedFileCorrupt, isProtected);
    }

    internal static void trackPreviewVideoCaptureStatusUpdateWrapper(ConverterTrackConversionPreviewNative* f, CVideoCaptureStatus* videoCaptureStatus) {
        // Stepping back 4 bytes gives the base from which offset 8 is read, so the handle actually
        // comes from 4 bytes past the incoming pointer.
        ConverterTrackConversionPreviewNative* self = (ConverterTrackConversionPreviewNative*)((byte*)f - 4);
        Converter.ConverterTrackConversionPreview pThis = GetConversionPreview((ConversionPreviewHandle*)((byte*)self + 8));
        ManagedInterfaces.VideoCaptureStatus managedVideoCaptureStatus = createManagedVideoCaptureStatus(self, videoCaptureStatus);
        pThis.raise_TrackPreviewVideoCaptureStatusUpdate(managedVideoCaptureStatus);
    }

    /// <summary>
    /// Copies fields from fixed byte offsets of the native status, so any change to the native
    /// layout must be mirrored here; the first argument is not read.
    /// </summary>
    internal static ManagedInterfaces.VideoCaptureStatus createManagedVideoCaptureStatus(ConverterTrackConversionPreviewNative* f, CVideoCaptureStatus* nativeStatus) {
        var ret = new ManagedInterfaces.VideoCaptureStatus();
        byte* status = (byte*)nativeStatus;

        ret.timeStampMSec = *(double*)status;
        ret.videoFrameDurationSec = *(double*)(status + 8);
        ret.capturedVideoFrames_byCapturer = *(int*)(status + 16);
        ret.missedVideoFrames_byCapturer = *(int*)(status + 20);
        ret.insertedVideoFrames_byCapturer = *(int*)(status + 24);
        ret.droppedVideoFrames_byCapturer = *(int*)(status + 28);
        ret.reconstructedVideoFrames_byCapturer = *(int*)(status + 32);
        // Bytes 36 to 39 are skipped, so this double starts at 40, right after the int at 32.
        ret.reconstructedVideoFrameDurationMSec = *(double*)(status + 40);
        ret.overallCapturedVideoFrameRate_byCapturer = *(double*)(status + 48);
        ret.currentCapturedVideoFrameRate_byCapturer = *(double*)(status + 56);
        ret.lastCapturedVideoFrameTimeStampMSec_byCapturer = *(double*)(status + 64);
        ret.allVideoBuffers = *(int*)(status + 72);
        ret.freeVideoBuffers = *(int*)(status + 76);
        ret.videoBufferOverflowCount = *(int*)(status + 80);
        ret.droppedVideoFrames_byVideoBufferOverflow = *(int*)(status + 84);
        // Bytes 88 to 119 are not copied; the quality and encoder fields resume at 120.
        ret.currentQuality = *(double*)(status + 120);
        ret.totalQuality = *(double*)(status + 128);
        ret.droppedVideoFrames_byEncoder = *(int*)(status + 136);
        ret.insertedVideoFrames_byEncoder = *(int*)(status + 140);
        ret.overallDroppedAndInsertedVideoFrameSec_byEncoder = *(double*)(status + 144);
        ret.currentDroppedAndInsertedVideoFrameRate_byEncoder = *(double*)(status + 152);

        return ret;
    }

    internal static void trackConversionStartingWrapper(ConverterTrackConversionProgressNative* f)
    {
        // Registers the native object as a listener on the process-wide notifier;
        // trackConversionEndedWrapper removes the same pointer, so the two calls must be paired.
        cConverterTrackConversionProgressGlobalsAddGlobalNotifier(cConverterTrackConversionProgressGlobalsGetGlobals(), (ITrackConversionProgressListener*)f);
    }

    internal static void trackConversionEndedWrapper(ConverterTrackConversionProgressNative* f) {
        cConverterTrackConversionProgressGlobalsRemoveGlobalNotifier(cConverterTrackConversionProgressGlobalsGetGlobals(), (ITrackConversionProgressListener*)f);
    }

    internal static void trackConversionFinishedWrapper(ConverterTrackConversionProgressNative* f, ATL.CString* trackFilePath, [MarshalAs(UnmanagedType.U1)]bool originalIsProtected, [MarshalAs(UnmanagedType.U1)]bool originalHasVideo, PLAYER_PROXY player) {
        // Only destroys the path string it receives; the other arguments are ignored.
        destroyCString(trackFilePath);
    }

    internal static void capturingStartingWrapper(ConverterVcdwNative* f) {
        // Paired with capturingEndedWrapper, which removes the same pointer from the same global
        // notifier.
        cConverterVcdwGlobalAddGlobalNotifier_CTVcdwEvents(cConverterVcdwGlobalGetGlobal(), (IVcdwEventListener*)f);
    }

    internal static void capturingEndedWrapper(ConverterVcdwNative* f) {
        cConverterVcdwGlobalRemoveGlobalNotifier_CTVcdwEvents(cConverterVcdwGlobalGetGlobal(), (IVcdwEventListener*)f);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool vcdSessionStartedWrapper(ConverterVcdwNative* f, int vcdSessionId) {
        // The managed object comes from the handle 4 bytes into the native object; every vcd
        // wrapper below reads the same slot and reports true whatever the event handlers do.
        GetVcdw((VcdwHandle*)((byte*)f + 4)).raise_VcdSessionStarted(vcdSessionId);
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool vcdSessionEndedWrapper(ConverterVcdwNative* f) {
        GetVcdw((VcdwHandle*)((byte*)f + 4)).raise_VcdSessionEnded();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool vcdFilesAddedWrapper(ConverterVcdwNative* f) {
        GetVcdw((VcdwHandle*)((byte*)f + 4)).raise_VcdFilesAdded();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool vcdBurningStartedWrapper(ConverterVcdwNative* f) {
        GetVcdw((VcdwHandle*)((byte*)f + 4)).raise_VcdBurningStarted();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool vcdBurningEndedWrapper(ConverterVcdwNative* f) {
        GetVcdw((VcdwHandle*)((byte*)f + 4)).raise_VcdBurningEnded();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool vcdRippingStartedWrapper(ConverterVcdwNative* f) {
        GetVcdw((VcdwHandle*)((byte*)f + 4)).raise_VcdRippingStarted();
        return true;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool vcdRippingEndedWrapper(ConverterVcdwNative* f) {
        GetVcdw((VcdwHandle*)((byte*)f + 4)).raise_VcdRippingEnded();
        return true;
    }

    //CConversionProblem::FileInfo destructor
    internal static void destroyFileInfo(CConversionProblem.FileInfo* f)
    {
        // Only the CString at offset 0 of the entry is destroyed.
        destroyCString((ATL.CString*)f);
    }

    internal static CConversionProblem.FileInfo* pushBack(std.FileInfoVector* f, CConversionProblem.FileInfo* p)
    {
        // The vector keeps its first element at offset 0, its last element at 4 and its capacity
        // end at 8; while last differs from the capacity end there is room, so the element is
        // constructed in place, otherwise the storage is reallocated.
        CConversionProblem.FileInfo* last = (CConversionProblem.FileInfo*)*(int*)((byte*)f + 4);
        return (last != (CConversionProblem.FileInfo*)*(int*)((byte*)f + 8)) ? pushBackInPlace(f, p) : pushBackReallocate(f, last, p);
    }

    internal static void destroyFileInfoVector(std.FileInfoVector* f)
    {
        tidyFileInfoVector(f);
    }

    internal static ATL.CString* pushBack(std.CStringVector* f, ATL.CString* p)
    {
        ATL.CString* last = (ATL.CString*)*(int*)((byte*)f + 4);
        return (last != (ATL.CString*)*(int*)((byte*)f + 8)) ? pushBackInPlace(f, p) : pushBackReallocate(f, last, p);
    }

    internal static ATL.CString* pushBackInPlace(std.CStringVector* f, ATL.CString* p)
    {
        // Copy-constructs the new CString at the current last position and then moves last forward
        // by 4 bytes, one element.
        int* last = (int*)((byte*)f + 4);
        ATL.CString* result = (ATL.CString*)*last;

        constructCString(result, p);

        *last = *last + 4;
        return result;
    }

    internal static void _Destroy_range(std.FileInfoVector* f, CConversionProblem.FileInfo* _First, CConversionProblem.FileInfo* _Last)
    {
        // FileInfo entries are 8 bytes apart, and only the CString at the start of each entry is
        // destroyed.
        for (; _First != _Last; _First = (CConversionProblem.FileInfo*)((byte*)_First + 8))
            destroyCString((ATL.CString*)_First);
    }

    internal static CConversionProblem.FileInfo* _Allocate(std.FileInfoAllocator* f, uint _Count)
    {
        // 0x1FFFFFFF is the largest count for which count * 8 still fits in 32 bits; 0x20000000 *
        // 8 would wrap to 0.
        if (_Count > 0x1FFFFFFF)
            _Throw_bad_array_new_length();

        uint size = _Count * 8;
        // Blocks of 4096 bytes or more go through the aligned allocator, a count of zero gives
        // null, and everything else uses plain new.
        bool multi_align = size >= 0x1000;

        return (CConversionProblem.FileInfo*)(multi_align ? AllocateAligned(size) : ((size == 0) ? null : @new(size)));
    }

    internal static void _Tidy(std.FileInfoVectorVal* f)
    {
        // Destroys each element from first to last without releasing the storage.
        CConversionProblem.FileInfo* last = (CConversionProblem.FileInfo*)*(int*)((byte*)f + 4);
        CConversionProblem.FileInfo* ptr = (CConversionProblem.FileInfo*)*(int*)f;

        for (; ptr != last; ptr = (CConversionProblem.FileInfo*)((byte*)ptr + 8))
            destroyCString((ATL.CString*)ptr);
    }

    //ConverterDefs::ConverterFileProperties
    internal static void internalCleanup(ConverterDefs.ConverterFileProperties* f)
    {
        destroyCString((ATL.CString*)f);
    }

    //CDVDRecorder
    internal static void setPluggableModules(CDVDRecorder* f, ITormeraManager* pTormeraManager, IConverterFeatures* pITormeraFeatures)
    {
        *(int*)((byte*)f + 80) = (int)pTormeraManager;
        *(int*)((byte*)f + 84) = (int)pITormeraFeatures;
    }

    //CDVDRecorder
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isDvdRecorderAllowedOnThisOs(CDVDRecorder* f)
    {
        // Before Windows 8 the recorder is always allowed; from Windows 8 on, the separate check
        // decides.
        return isWin8OrLater() ? isDvdRecorderAllowedOnWin8() : true;
    }

    //CDVDRecorder
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isRecorderBusy(CDVDRecorder* f)
    {
        return isThreadActive((CTThreadObject*)((byte*)f + 4));
    }

    //CDVDRecorder
    internal static double getRecordingProgressRatio(CDVDRecorder* f)
    {
        int posOutOfMaxPos;
        double progressValue = 0.0;

        posOutOfMaxPos = getInternalDVDTransferingProgress(f);

        if (-1 != posOutOfMaxPos)
        {
            // The divisor is the slot commented as the ISO size; a result of -1 or a zero size
            // leaves 0.0. The value is scaled by 100, so position 50 of size 200 gives 25.0.
            if (0 != /*dvdRecordCopySettings.isoSizeInBytes*/*(int*)((byte*)f + 232))
                progressValue = posOutOfMaxPos * 100.0 / /*dvdRecordCopySettings.isoSizeInBytes*/*(int*)((byte*)f + 232);
        }

        return progressValue;
    }

    //CDVDRecorder
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isRecordingInProgress(CDVDRecorder* f)
    {
        // Unlike isRecorderBusy, which reads the thread object at offset 4, this one steps back 64
        // bytes first, so the two read different thread objects for the same pointer.
        return isThreadActive((CTThreadObject*)((byte*)f - 64 + 4));
    }

    //CDVDRecorder
    internal static void prepareToStartRecording(CDVDRecorder* f)
    {
        // Screen enhancements are disabled before the session environment variables are set.
        disableScreenEnhancements((CScreenEnhancementsDisabler*)((byte*)f + 172));
        setCustomRecordingSessionEnvVariables((CRecordingSessionEnvironmentSetter*)((byte*)f + 128));
    }

    //CDVDRecorder
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isFileSystemSelectionAllowed(CDVDRecorder* f)
    {
        bool result = false;

        // With no selected media the answer is false and the media check is not called.
        if (0 != /*selectedMedia*/*(int*)((byte*)f + 212))
            result = trueIfFileSystemSelectionIsAllowed(/*selectedMedia*/*(int*)((byte*)f + 212));

        return result;
    }

    //CDVDRecorder
    //operations required to be performed before showing to the user track changing dialogs
    //should be placed in this method
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool prepareToBrowseForTrackChange(CDVDRecorder* f, CMedia* pMedia)
    {
        bool result = true;

        // A null media pointer allows browsing; otherwise browsing is allowed only when the media
        // is not rejected.
        if (null != pMedia)
        {
            result = !isMediaRejected(pMedia);
        }

        return result;
    }

    internal static void microCallback(CDVDRecorder* f, ITrackProgressMonitor* capturer, ATL.CString* trackFilePath, CRect videoWindowRect)
    {
    }

    internal static void finishConversion(CDVDRecorder* f, ITrackProgressMonitor* capturer, ATL.CString* trackFilePath, CONVERSION_RESULT conversionResult, [MarshalAs(UnmanagedType.U1)] bool wasCanceled)
    {
        // The incoming pointer lies 68 bytes into the recorder, so self is the recorder base from
        // which the other offsets are read.
        CDVDRecorder* self = (CDVDRecorder*)((byte*)f - 68);

        // The capturer is released and the preview state reset before the overload records the
        // result; the success flag is true only for CONVERSION_RESULT.SUCCESS.
        releaseCapturer((CSelfContainedHsdPlayer*)((byte*)self + 276), capturer);
        resetPreviewState(self, 0);

        finishConversion(self, trackFilePath, wasCanceled, conversionResult == CONVERSION_RESULT.SUCCESS);
    }

    //CDVDRecorder
    internal static void dvdRecorderGetTrackDuration(CDVDRecorder* f, ATL.CString* trackFilePath, int trackDuration)
    {
        destroyCString(trackFilePath);
    }

    //CDVDRecorder
    internal static void dvdRecorderFileConversionInfo(CDVDRecorder* f, ATL.CString* trackFilePath)
    {
        destroyCString(trackFilePath);
    }

    //CDVDRecorder
    internal static void setWasCanceledFlag(CDVDRecorder* f, int* wasCanceled)
    {
    }

    //CDVDRecorder
    internal static ITrackConversionProgressListener* getTrackConversionProgressListener(CDVDRecorder* f)
    {
        // Always returns null.
        ITrackConversionProgressListener* listener = null;
        return listener;
    }

    //CDVDRecorder
    internal static void addTrackConversionProgressListener(CDVDRecorder* f, ITrackConversionProgressListener* pListener)
    {
        // Offset 304 is the notifier that both add and remove use, so a listener must be removed
        // from the same recorder it was added to.
        cTrackConversionProgressNotifierAddListener(/* m_trackConversionProgressNotifier */(CTrackConversionProgressNotifier*)((byte*)f + 304), pListener);
    }

    //CDVDRecorder
    internal static void removeTrackConversionProgressListener(CDVDRecorder* f, ITrackConversionProgressListener* pListener)
    {
        cTrackConversionProgressNotifierRemoveListener(/* m_trackConversionProgressNotifier */(CTrackConversionProgressNotifier*)((byte*)f + 304), pListener);
    }

    //CDVDRecorder
    internal static void dvdRecordingWizardShown(CDVDRecorder* f)
    {
        *(int*)((byte*)f + 220) = startConvertSession(f, ConvertSession.DVD_Backup);
        // The session id stored at offset 220 is read back by dvdRecordingWizardClosed, so Shown
        // must run before Closed for the right session to be ended.
        cDVDRecorderListenersStartNestedConvertSession((CDVDRecorderListeners*)((byte*)f + 348), *(int*)((byte*)f + 220));
    }

    //CDVDRecorder
    internal static void dvdRecordingWizardClosed(CDVDRecorder* f)
    {
        TormeraComponents.MM.IMusicOrganizer musicOrganizer = TormeraComponents.MM.MMHolder.MusicOrganizer;
        // Ends the session whose id Shown stored at offset 220, then closes the nested session
        // that Shown opened on the listeners.
        musicOrganizer.EndTormeraSession(*(int*)((byte*)f + 220));

        cDVDRecorderListenersEndNestedConvertSession((CDVDRecorderListeners*)((byte*)f + 348));
    }

    //CDVDRecorder
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dvdRecorderCanStartNewConversion(CDVDRecorder* f, ConvertSession sessionType)
    {
        CPostProcessingConfig* _PostProcessingConfig = getPostProcessingConfig();
        // A nested conversion may start only while post-processing is idle; DVD backup and DVD
        // direct sessions may always start, and any other session type is refused.
        return (sessionType == ConvertSession.Nested && !isPostProcessingBusy(_PostProcessingConfig)) || sessionType == ConvertSession.DVD_Backup || sessionType == ConvertSession.DVD_Direct;
    }

    //CDVDRecorder
    internal static void addDvdRecorderListener(CDVDRecorder* f, IDVDRecorderListener* pListener)
    {
        cDVDRecorderListenersAddListener((CDVDRecorderListeners*)((byte*)f + 348), pListener);
    }

    //CDVDRecorder
    internal static void removeDvdRecorderListener(CDVDRecorder* f, IDVDRecorderListener* pListener)
    {
        cDVDRecorderListenersRemoveListener((CDVDRecorderListeners*)((byte*)f + 348), pListener);
    }

    internal static void destroyHandleList(std.HandleList* f)
    {
        tidyHandleList(f);
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static TagsCollectionRoot* _Assign(TagsCollectionRoot* f, MediaManager.Tagging.TagsCollection t)
    {
        // The first 4 bytes hold a GCHandle stored as an int by _Construct; this reconstructs it
        // and replaces its target, keeping the same handle.
        GCHandle handle = (GCHandle)new IntPtr(*(int*)f);

        handle.Target = t;

        return f;
    }

    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void _Destroy(TagsCollectionRoot* f)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)f);

        // Frees the handle and zeroes the slot, so destroy must run once per construct.
        handle.Free();

        *(int*)f = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static TagsCollectionRoot* _Construct(TagsCollectionRoot* f)
    {
        *(int*)f = ((IntPtr)GCHandle.Alloc(null)).ToInt32();

        return f;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void _Destroy(ManagedRootA* f)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)f);

        handle.Free();

        *(int*)f = 0;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static ManagedRootA* _Construct(ManagedRootA* f)
    {
        *(int*)f = ((IntPtr)GCHandle.Alloc(null)).ToInt32();

        return f;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void _Destroy(ManagedRootB* f)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)f);

        handle.Free();

        *(int*)f = 0;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static ManagedRootB* _Construct(ManagedRootB* f)
    {
        *(int*)f = ((IntPtr)GCHandle.Alloc(null)).ToInt32();

        return f;
    }

    internal static std.HandleListNode* _Allocate(std.HandleListAllocator* f, uint _Count)
    {
        // 357913941 is the largest count whose product with the 12-byte node size fits in 32 bits:
        // 357913941 * 12 = 4294967292.
        if (_Count > 357913941)
            _Throw_bad_array_new_length();

        uint size = _Count * 12;
        bool multi_align = size >= 0x1000;

        return (std.HandleListNode*)(multi_align ? AllocateAligned(size) : ((size == 0) ? null : @new(size)));
    }

    //CSingleLock
    //Unlock
    internal static void Unlock(CSingleLock* f)
    {
        unlockSingleLock(f);
    }

    //CCriticalSection::~CCriticalSection
    internal static void deleteCriticalSection(void* p)
    {
        op_delete(p);
    }

    internal static int initCriticalSection(CCriticalSection* f)
    {
        uint FirstThreadCS;
        int result;

        // Success returns 0; the section sits 8 bytes into the object and is initialized with a
        // spin count of 0.
        if (InitializeCriticalSectionAndSpinCount((_RTL_CRITICAL_SECTION*)((byte*)f + 8), 0) != 0)
        {
            result = 0;
        }
        else
        {
            FirstThreadCS = GetLastError();
            // A positive Win32 error is packed into an HRESULT: code 5 becomes 0x80070005. Values
            // that are zero or negative as an int are returned as they are.
            result = ((int)FirstThreadCS <= 0) ? (int)FirstThreadCS : (int)((FirstThreadCS & 0xFFFF) | 0x70000 | 0x80000000);
        }

        return result;
    }

    internal static void afxThrowMemoryOrOleException(int hr)
    {
        // Any other code, success codes included, becomes an OLE exception.
        if (hr == E_OUTOFMEMORY)
        {
            AfxThrowMemoryException();
        }
        else
        {
            AfxThrowOleException(hr);
        }
    }

    internal static void clear(std.Tree* f)
    {
        std.TreeVal* val = (std.TreeVal*)f;
        std.TreeNode* head = (std.TreeNode*)*(int*)val;

        // The slot at offset 4 of the head node holds the root, and the whole tree under it is
        // erased.
        eraseTree(val, (std.TreeAllocator*)f, (std.TreeNode*)*(int*)((byte*)head + 4));

        *(int*)((byte*)head + 4) = (int)head;
        *(int*)head = (int)head;
        *(int*)((byte*)head + 8) = (int)head;
        *(int*)((byte*)val + 4) = 0;
    }

    internal static std.TreeNode* buyHeadNode(std.TreeAllocator* _Al)
    {
        // Allocates one 20-byte node, links its three pointer slots to itself and sets the two
        // flag bytes at 12 and 13 to 1.
        std.TreeNode* node = _Allocate(_Al, 1u);

        *(int*)node = (int)node;
        *(int*)((byte*)node + 4) = (int)node;
        *(int*)((byte*)node + 8) = (int)node;
        *((byte*)node + 12) = 1;
        *((byte*)node + 13) = 1;

        return node;
    }

    internal static std.TreeNode* _Allocate(std.TreeAllocator* f, uint _Count)
    {
        // 214748364 * 20 = 4294967280 still fits in 32 bits; one more element would overflow.
        if (_Count > 214748364)
            _Throw_bad_array_new_length();

        uint size = _Count * 20;
        bool multi_align = size >= 0x1000;

        return (std.TreeNode*)(multi_align ? AllocateAligned(size) : ((size == 0) ? null : @new(size)));
    }

    internal static void destroyContainer(std.Container* f)
    {
        tidyContainer((std.ContainerVal*)f);
    }

    //CDVDRecordingWizardPage
    internal static CRuntimeClass* wizardPageGetBaseClass()
    {
        return getDialogThisClass();
    }

    internal static AFX_MSGMAP* wizardPageGetMessageMap(CDVDRecordingWizardPage* f)
    {
        return wizardPageGetThisMessageMap();
    }

    internal static void dialogWithExceptionHandlerDestroy(CDialogWithExceptionHandler* f)
    {
        dialogDestroy((CDialog*)f);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool wizardPageIsWindowValid(CDVDRecordingWizardPage* f)
    {
        // The window handle is read 168 bytes before the pointer plus 32; a zero handle counts as
        // invalid without calling IsWindow.
        int hwnd = *(int*)((byte*)f - 168 + 32);
        return hwnd != 0 && IsWindow(hwnd) != 0;
    }

    internal static void wizardPageEnableOk(CDVDRecordingWizardPage* f)
    {
        // Enables the dialog item whose id is 1.
        enableWindow(getDlgItem((CWnd*)f, 1), 1);
    }

    internal static void wizardPageOnDestroy(CDVDRecordingWizardPage* f)
    {
        cwndOnDestroy((CWnd*)f);
    }

    internal static void wizardPageDoDataExchange(CDVDRecordingWizardPage* f, CDataExchange* pDX)
    {
        // Binds control 1911 to the window object at offset 184, the same object that the info
        // icon methods set, show and hide.
        DDX_Control(pDX, 1911, (CWnd*)((byte*)f + 184));
    }

    internal static IDVDRecordingWizardSheet* wizardPageGetSheet(CDVDRecordingWizardPage* f)
    {
        return (IDVDRecordingWizardSheet*)*(int*)((byte*)f + 176);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool wizardPageCanAdvance(CDVDRecordingWizardPage* f)
    {
        return true;
    }

    internal static void wizardPageSetInfoIcon(CDVDRecordingWizardPage* f)
    {
        //IDI_INFORMATION, IMAGE_ICON, 16x16, LR_SHARED
        HICON__* icon = (HICON__*)LoadImageW(0, 32516, 1u, 16, 16, 32768u);
        // Offset 32 inside the icon control object holds its window handle, the target of the icon
        // message.
        HWND__* iconWindow = (HWND__*)*(int*)((byte*)f + 184 + 32);

        //STM_SETICON
        SendMessageW(iconWindow, 368u, icon, 0);
    }

    internal static void wizardPageShowInfoIcon(CDVDRecordingWizardPage* f)
    {
        // Both show and hide act on the control at offset 184 and differ only in the command value
        // passed.
        showWindow((CWnd*)((byte*)f + 184), 5);
    }

    internal static void wizardPageHideInfoIcon(CDVDRecordingWizardPage* f)
    {
        showWindow((CWnd*)((byte*)f + 184), 0);
    }

    //CDVDRecordingWizardPage1
    internal static CDVDRecordingWizardPage.Layout wizardPage1GetLayout(CDVDRecordingWizardPage1* f)
    {
        return CDVDRecordingWizardPage.Layout.Standard;
    }

    internal static CRuntimeClass* wizardPage1GetBaseClass()
    {
        return wizardPageGetThisClass();
    }

    internal static AFX_MSGMAP* wizardPage1GetMessageMap(CDVDRecordingWizardPage1* f)
    {
        return wizardPage1GetThisMessageMap();
    }

    internal static void wizardPage1DoDataExchange(CDVDRecordingWizardPage1* f, CDataExchange* pDX)
    {
        // Runs the base page exchange first so that the info icon binding is kept, then binds
        // control 1931.
        wizardPageDoDataExchange((CDVDRecordingWizardPage*)f, pDX);
        DDX_Control(pDX, 1931, (CWnd*)((byte*)f + 320));
    }

    internal static void wizardPage1StartTimer(CDVDRecordingWizardPage1* f)
    {
        *(int*)((byte*)f + 312) = (int)SetTimer(*(int*)((byte*)f + 32), 1u, 1000u, 0);
    }

    internal static void wizardPage1StopTimer(CDVDRecordingWizardPage1* f)
    {
        KillTimer(*(int*)((byte*)f + 32), (uint)*(int*)((byte*)f + 312));
    }

    //CDVDRecordingWizardPage2
    internal static CDVDRecordingWizardPage.Layout wizardPage2GetLayout(CDVDRecordingWizardPage2* f)
    {
        return CDVDRecordingWizardPage.Layout.Standard;
    }

    internal static CRuntimeClass* wizardPage2GetBaseClass()
    {
        return wizardPageGetThisClass();
    }

    internal static AFX_MSGMAP* wizardPage2GetMessageMap(CDVDRecordingWizardPage2* f)
    {
        return wizardPage2GetThisMessageMap();
    }

    internal static int wizardPage2OnInitDialog(CDVDRecordingWizardPage2* f)
    {
        // The base page is initialized before the timer starts; returning 1 leaves focus handling
        // to the dialog.
        wizardPageOnInitDialog((CDVDRecordingWizardPage*)f);
        wizardPage2StartTimer(f);
        return 1;
    }

    internal static void wizardPage2OnDestroy(CDVDRecordingWizardPage2* f)
    {
        // The timer is stopped before the base destroy runs.
        wizardPage2StopTimer(f);
        wizardPageOnDestroy((CDVDRecordingWizardPage*)f);
    }

    internal static void wizardPage2OnTimer(CDVDRecordingWizardPage2* f, uint nIDEvent)
    {
        // Only the id stored by wizardPage2StartTimer triggers a tick; any other timer goes to
        // default handling.
        if ((int)nIDEvent == *(int*)((byte*)f + 328))
            wizardPage2OnTimerTick(f);
        else
            cwndDefault((CWnd*)f);
    }

    internal static void wizardPage2StartTimer(CDVDRecordingWizardPage2* f)
    {
        *(int*)((byte*)f + 328) = (int)SetTimer(*(int*)((byte*)f + 32), 2u, 500u, 0);
    }

    internal static void wizardPage2StopTimer(CDVDRecordingWizardPage2* f)
    {
        KillTimer(*(int*)((byte*)f + 32), (uint)*(int*)((byte*)f + 328));
    }

    internal static void wizardPage2TrackConversionFinished(CDVDRecordingWizardPage2* f, ATL.CString* trackFilePath, [MarshalAs(UnmanagedType.U1)] bool originalIsProtected, [MarshalAs(UnmanagedType.U1)] bool originalHasVideo, PLAYER_PROXY player)
    {
        destroyCString(trackFilePath);
    }

    internal static void wizardPage2ShowPreview(CDVDRecordingWizardPage2* f, ATL.CString* trackFilePath, CRect videoWindowRect)
    {
        destroyCString(trackFilePath);
    }

    //CDVDRecordingWizardSheet
    internal static CRuntimeClass* wizardSheetGetBaseClass()
    {
        return getDialogThisClass();
    }

    internal static AFX_MSGMAP* wizardSheetGetMessageMap(CDVDRecordingWizardSheet* f)
    {
        return wizardSheetGetThisMessageMap();
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool wizardSheetIsWindowValid(CDVDRecordingWizardSheet* f)
    {
        int hwnd = *(int*)((byte*)f - 168 + 32);
        return hwnd != 0 && IsWindow(hwnd) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool wizardSheetIsActivePage(CDVDRecordingWizardSheet* f, int pageIdx)
    {
        // Offset 196 holds the index of the active page, the same index that wizardSheetOnDestroy
        // deactivates.
        return *(int*)((byte*)f + 196) == pageIdx;
    }

    internal static void wizardSheetDoDataExchange(CDVDRecordingWizardSheet* f, CDataExchange* pDX)
    {
    }

    internal static int wizardSheetOnInitDialog(CDVDRecordingWizardSheet* f)
    {
        dialogOnInitDialog((CDialog*)f);
        // Two style changes are made after base initialization; the pages are then created before
        // the layout is applied to them.
        modifyStyle((CWnd*)f, 0u, 0x02000000u, 0u);
        modifyStyle((CWnd*)f, 0x10000000u, 0u, 0u);
        wizardSheetCreatePages(f);
        wizardSheetApplyLayout(f);
        return 1;
    }

    internal static void wizardSheetOnDestroy(CDVDRecordingWizardSheet* f)
    {
        // Teardown order: timer, then the active page, then all pages, and finally the base
        // window.
        wizardSheetStopTimer(f);
        wizardSheetDeactivatePage(f, *(int*)((byte*)f + 196));
        wizardSheetDestroyPages(f);
        cwndOnDestroy((CWnd*)f);
    }

    internal static int wizardSheetOnNcHitTest(CDVDRecordingWizardSheet* f, CPoint point)
    {
        // When the field at offset 184 equals 1, hit testing returns 0 instead of the default
        // result.
        if (*(int*)((byte*)f + 184) == 1)
            return 0;

        return cwndDefault((CWnd*)f);
    }

    internal static int wizardSheetGetTemplateId(CDVDRecordingWizardSheet* f, CDVDRecordingWizardPage.Layout layout)
    {
        // Compact layout uses template 1933; every other layout uses 1932.
        return (layout == CDVDRecordingWizardPage.Layout.Compact) ? 1933 : 1932;
    }

    internal static void wizardSheetResizePage(CDVDRecordingWizardSheet* f, CDVDRecordingWizardPage* pPage, CDVDRecordingWizardSheet.CPageLayout* pageLayout)
    {
        //SWP_NOZORDER | SWP_SHOWWINDOW
        setWindowPos((CWnd*)pPage, 0, 0, 0, *(int*)((byte*)pageLayout + 4), *(int*)((byte*)pageLayout + 8), 68u);
    }
}
