using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using TormeraItems;
using ManagedInterfaces;
using MediaManager.Model;
using PostProcessing;

internal unsafe partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasNoManagedState(CPPQItemWithManagedData* self)
    {
        int flag;
        if (ItemStateTarget((ItemStateHandle*)((byte*)self + 576)) == null)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        bool result = flag != 0;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsFailedOrStopped(CPPQItemWithManagedData* self)
    {
        bool result;
        if (ItemStateTarget((ItemStateHandle*)((byte*)self + 576)) != null)
        {
            int flag;
            if (!GetItemState((ItemStateHandle*)((byte*)self + 576)).IsFailed && !GetItemState((ItemStateHandle*)((byte*)self + 576)).IsStopped)
            {
                flag = 0;
            }
            else
            {
                flag = 1;
            }
            result = flag != 0;
        }
        else
        {
            result = false;
        }
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNotProcessing(CPPQItemWithManagedData* self)
    {
        bool result;
        if (ItemStateTarget((ItemStateHandle*)((byte*)self + 576)) != null)
        {
            int flag;
            if (!GetItemState((ItemStateHandle*)((byte*)self + 576)).IsProcessing)
            {
                flag = 1;
            }
            else
            {
                flag = 0;
            }
            result = flag != 0;
        }
        else
        {
            result = true;
        }
        return result;
    }

    [SecuritySafeCritical]
    internal static IPostProcessing GetPostProcessing(PostProcessingHandle* self)
    {
        IPostProcessing target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (IPostProcessing)handle.Target;
        return target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static PostProcessingHandle* SetPostProcessing(PostProcessingHandle* self, IPostProcessing value)
    {
        PostProcessingHandle* result;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Target = value;
        result = self;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static void FreePostProcessing(PostProcessingHandle* self)
    {
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static PostProcessingHandle* AllocPostProcessing(PostProcessingHandle* self)
    {
        IntPtr address = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)address.ToPointer();
        return self;
    }

    [SecuritySafeCritical]
    internal static ManagedTormeraItemState GetItemState(ItemStateHandle* self)
    {
        ManagedTormeraItemState target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (ManagedTormeraItemState)handle.Target;
        return target;
    }

    [SecuritySafeCritical]
    internal static ManagedTormeraItemState ItemStateTarget(ItemStateHandle* self)
    {
        ManagedTormeraItemState target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (ManagedTormeraItemState)handle.Target;
        return target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static ItemStateHandle* SetItemState(ItemStateHandle* self, ManagedTormeraItemState value)
    {
        ItemStateHandle* result;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Target = value;
        result = self;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static void FreeItemState(ItemStateHandle* self)
    {
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static ItemStateHandle* AllocItemState(ItemStateHandle* self)
    {
        IntPtr address = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)address.ToPointer();
        return self;
    }

    [SecuritySafeCritical]
    internal static IFeaturesValidator GetFeaturesValidator(FeaturesValidatorHandle* self)
    {
        IFeaturesValidator target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (IFeaturesValidator)handle.Target;
        return target;
    }

    internal static void ReleaseOwned(std.HandleOwner* self)
    {
        if (*(int*)((byte*)self + 4) != 0)
        {
            deleteOwnedObject(*(int*)((byte*)self + 4));
        }
    }

    internal static void* AllocateAligned(uint _Bytes)
    {
        uint size = _Bytes + 35u;
        if (size <= _Bytes)
        {
            _Throw_bad_array_new_length();
        }
        uint raw = (uint)@new(size);
        if (raw == 0u)
        {
            _invalid_parameter_noinfo_noreturn();
        }
        void* aligned = (void*)((raw + 35u) & 4294967264u);
        *(int*)((byte*)aligned - 4) = (int)raw;
        return aligned;
    }

    internal static int _AfxInitManaged()
    {
        int result = 0;
        return result;
    }

    internal static int AddCString(CStringArray* self, ATL.CString* newElement)
    {
        int index = *(int*)((byte*)self + 8);
        cStringArraySetAtGrow(self, index, newElement);
        int result = index;
        return result;
    }

    internal static void delete(void* pointer, void* place, __clr_placement_new_t tag)
    {
    }

    internal static void ConfigureConverter(CConverterTormeraComponentNative* self, RSConfig* pConfig)
    {
        bindConvertFilesConfig(pConfig);
        bindPcastOptions(pConfig, false);
        bindAudioOptions(pConfig);
        bindFileOutputOptions(pConfig);
        bindBackgroundThreads(pConfig);
        bindPostProcessingConfig(pConfig);
        ddh(pConfig);
    }

    internal static void DestroyFormatString(CFormatString* self)
    {
        destroyCString((ATL.CString*)self);
    }

    internal static void DestroyOnUiReadyFiles(ConverterBusinessLogicNative.OnUiReadyFiles* self)
    {
        destroyCStringArray((CStringArray*)self);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool InitializeBusinessLogic(ConverterBusinessLogicNative* self, ITormeraManager* pTormeraManager, IConverterFeatures* pITormeraFeatures, IPostProcessor* pPostProcessor)
    {
        *(int*)((byte*)self + 16) = (int)pTormeraManager;
        *(int*)((byte*)self + 20) = (int)pITormeraFeatures;
        initializeEngine(*(int*)((byte*)self + 24), pTormeraManager, pITormeraFeatures, pPostProcessor);
        CConversionProgressReporter* reporter = getConversionProgressReporter();
        ConverterBusinessLogicNative* listener;
        if (self != null)
        {
            listener = (ConverterBusinessLogicNative*)((byte*)self + 8);
        }
        else
        {
            listener = null;
        }
        cConversionProgressReporterAddTotalProgressListener(reporter, (ITotalConversionProgressListener*)listener);
        GetTrackCollection((TrackCollectionHandle*)((byte*)self + 60)).Subscribe();
        GetConversionProgress((ConversionProgressHandle*)((byte*)self + 64)).Subscribe();
        GetConversionPreview((ConversionPreviewHandle*)((byte*)self + 68)).Subscribe();
        GetServiceConfig((ServiceConfigHandle*)((byte*)self + 56)).Subscribe();
        GetVcdw((VcdwHandle*)((byte*)self + 72)).Subscribe();
        return true;
    }

    internal static void AttachBusinessLogic(ConverterBusinessLogicNative* self, Converter.ConverterBusinessLogic businessLogic)
    {
        SetBusinessLogic((BusinessLogicHandle*)((byte*)self + 52), businessLogic);
        SetServiceConfig((ServiceConfigHandle*)((byte*)self + 56), GetBusinessLogic((BusinessLogicHandle*)((byte*)self + 52)).GetConfig());
        SetTrackCollection((TrackCollectionHandle*)((byte*)self + 60), GetBusinessLogic((BusinessLogicHandle*)((byte*)self + 52)).GetTrackCollection());
        SetConversionProgress((ConversionProgressHandle*)((byte*)self + 64), GetBusinessLogic((BusinessLogicHandle*)((byte*)self + 52)).GetTrackConversionProgress());
        SetConversionPreview((ConversionPreviewHandle*)((byte*)self + 68), GetBusinessLogic((BusinessLogicHandle*)((byte*)self + 52)).GetTrackConversionPreview());
        SetVcdw((VcdwHandle*)((byte*)self + 72), GetBusinessLogic((BusinessLogicHandle*)((byte*)self + 52)).GetVcdw());
    }

    internal static void SetStartStopListener(ConverterBusinessLogicNative* self, IConversionStartStopListener* pConversionStartStopListener)
    {
        *(int*)((byte*)self + 28) = (int)pConversionStartStopListener;
    }

    internal static void ReleaseAttachedInterface(ConverterBusinessLogicNative* self)
    {
        if (*(int*)((byte*)self + 32) != 0)
        {
            deleteAttachedInterface(*(int*)((byte*)self + 32));
        }
    }

    internal static void OnSessionBegin(ConverterBusinessLogicNative* self, int sessionId, ConvertSession sessionType)
    {
        *(int*)((byte*)self - 8 + 48) = sessionId;
        *(int*)((byte*)self - 8 + 40) = 0;
        int flag;
        if (sessionType == ConvertSession.AudibleBook)
        {
            flag = 1;
        }
        else
        {
            flag = 0;
        }
        bool isAudibleBook = flag != 0;
        GetBusinessLogic((BusinessLogicHandle*)((byte*)self - 8 + 52)).raise_SessionBegin(sessionId, isAudibleBook);
    }

    internal static void OnSessionProgressInit(ConverterBusinessLogicNative* self, int trackCount, [MarshalAs(UnmanagedType.U1)] bool hasAllTracksDuration, int allTracksDuration, [MarshalAs(UnmanagedType.U1)] bool hasProtectedTracks)
    {
        GetBusinessLogic((BusinessLogicHandle*)((byte*)self - 8 + 52)).raise_SessionProgressInit(trackCount, hasAllTracksDuration, allTracksDuration, hasProtectedTracks);
    }

    internal static void OnSessionProgressUpdateDuration(ConverterBusinessLogicNative* self, int allTracksDuration, int recordedDuration, int estimatedLeftTime, double captureSpeed)
    {
        GetBusinessLogic((BusinessLogicHandle*)((byte*)self - 8 + 52)).raise_SessionProgressUpdateDuration(allTracksDuration, recordedDuration, estimatedLeftTime, captureSpeed);
    }

    internal static void OnSessionProgressUpdateCaptureSpeed(ConverterBusinessLogicNative* self, double captureSpeed)
    {
        setEngineCaptureSpeed(*(int*)((byte*)self - 8 + 24), captureSpeed);
        GetBusinessLogic((BusinessLogicHandle*)((byte*)self - 8 + 52)).raise_SessionProgressUpdateCaptureSpeed(captureSpeed);
    }

    internal static void OnSessionProgressUpdateTracksCount(ConverterBusinessLogicNative* self, uint recordedTracksCount, uint skippedTracksCount, uint inprogressTracksCount, uint corruptTracksCount)
    {
        *(int*)((byte*)self - 8 + 40) = (int)inprogressTracksCount;
        GetBusinessLogic((BusinessLogicHandle*)((byte*)self - 8 + 52)).raise_SessionProgressUpdateTracksCount(recordedTracksCount, skippedTracksCount, inprogressTracksCount, corruptTracksCount);
    }

    internal static void OnSessionStatusTextUpdate(ConverterBusinessLogicNative* self, char* statusText)
    {
        Converter.ConverterBusinessLogic businessLogic = GetBusinessLogic((BusinessLogicHandle*)((byte*)self - 8 + 52));
        string text = new string(statusText);
        businessLogic.raise_SessionStatusTextUpdate(text);
    }

    internal static double GetProgressInterval(ConverterBusinessLogicNative* self)
    {
        double result = 300d;
        return result;
    }

    internal static ATL.CString* PushBack(std.CStringVector* self, ATL.CString* value)
    {
        ATL.CString* result;
        std.CStringVectorData* data = (std.CStringVectorData*)self;
        ATL.CString** last = (ATL.CString**)((byte*)data + 4);
        if (*(int*)last != *(int*)((byte*)data + 8))
        {
            result = EmplaceBackInPlace(self, value);
        }
        else
        {
            int position = *(int*)last;
            result = pushBackReallocate(self, (ATL.CString*)position, value);
        }
        return result;
    }

    internal static ATL.CString* EmplaceBackInPlace(std.CStringVector* self, ATL.CString* value)
    {
        std.CStringVectorData* data = (std.CStringVectorData*)self;
        ATL.CString** last = (ATL.CString**)((byte*)data + 4);
        int slot = *(int*)last;
        constructCString((ATL.CString*)slot, value);
        ATL.CString* created = (ATL.CString*)(*(int*)last);
        *(int*)last = *(int*)last + 4;
        return created;
    }

    internal static void DestroyVector(std.CStringVector* self)
    {
        tidyCStringVector(self);
    }

    [SecuritySafeCritical]
    internal static List<MediaFile> GetMediaFiles(MediaFileListHandle* self)
    {
        List<MediaFile> target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (List<MediaFile>)handle.Target;
        return target;
    }

    [SecuritySafeCritical]
    internal static List<MediaFile> MediaFilesTarget(MediaFileListHandle* self)
    {
        List<MediaFile> target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (List<MediaFile>)handle.Target;
        return target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static MediaFileListHandle* SetMediaFiles(MediaFileListHandle* self, List<MediaFile> value)
    {
        MediaFileListHandle* result;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Target = value;
        result = self;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static void FreeMediaFiles(MediaFileListHandle* self)
    {
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static MediaFileListHandle* AllocMediaFiles(MediaFileListHandle* self)
    {
        IntPtr address = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)address.ToPointer();
        return self;
    }

    [SecuritySafeCritical]
    internal static Converter.ConverterVcdw GetVcdw(VcdwHandle* self)
    {
        Converter.ConverterVcdw target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (Converter.ConverterVcdw)handle.Target;
        return target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static VcdwHandle* SetVcdw(VcdwHandle* self, Converter.ConverterVcdw value)
    {
        VcdwHandle* result;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Target = value;
        result = self;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static void FreeVcdw(VcdwHandle* self)
    {
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static VcdwHandle* AllocVcdw(VcdwHandle* self)
    {
        IntPtr address = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)address.ToPointer();
        return self;
    }

    [SecuritySafeCritical]
    internal static Converter.ConverterTrackConversionPreview GetConversionPreview(ConversionPreviewHandle* self)
    {
        Converter.ConverterTrackConversionPreview target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (Converter.ConverterTrackConversionPreview)handle.Target;
        return target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static ConversionPreviewHandle* SetConversionPreview(ConversionPreviewHandle* self, Converter.ConverterTrackConversionPreview value)
    {
        ConversionPreviewHandle* result;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Target = value;
        result = self;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static void FreeConversionPreview(ConversionPreviewHandle* self)
    {
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static ConversionPreviewHandle* AllocConversionPreview(ConversionPreviewHandle* self)
    {
        IntPtr address = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)address.ToPointer();
        return self;
    }

    [SecuritySafeCritical]
    internal static Converter.ConverterTrackConversionProgress GetConversionProgress(ConversionProgressHandle* self)
    {
        Converter.ConverterTrackConversionProgress target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (Converter.ConverterTrackConversionProgress)handle.Target;
        return target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static ConversionProgressHandle* SetConversionProgress(ConversionProgressHandle* self, Converter.ConverterTrackConversionProgress value)
    {
        ConversionProgressHandle* result;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Target = value;
        result = self;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static void FreeConversionProgress(ConversionProgressHandle* self)
    {
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static ConversionProgressHandle* AllocConversionProgress(ConversionProgressHandle* self)
    {
        IntPtr address = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)address.ToPointer();
        return self;
    }

    [SecuritySafeCritical]
    internal static Converter.ConverterTrackCollection GetTrackCollection(TrackCollectionHandle* self)
    {
        Converter.ConverterTrackCollection target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (Converter.ConverterTrackCollection)handle.Target;
        return target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static TrackCollectionHandle* SetTrackCollection(TrackCollectionHandle* self, Converter.ConverterTrackCollection value)
    {
        TrackCollectionHandle* result;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Target = value;
        result = self;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static void FreeTrackCollection(TrackCollectionHandle* self)
    {
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static TrackCollectionHandle* AllocTrackCollection(TrackCollectionHandle* self)
    {
        IntPtr address = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)address.ToPointer();
        return self;
    }

    [SecuritySafeCritical]
    internal static Converter.ConverterServiceConfig GetServiceConfig(ServiceConfigHandle* self)
    {
        Converter.ConverterServiceConfig target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (Converter.ConverterServiceConfig)handle.Target;
        return target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static ServiceConfigHandle* SetServiceConfig(ServiceConfigHandle* self, Converter.ConverterServiceConfig value)
    {
        ServiceConfigHandle* result;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Target = value;
        result = self;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static void FreeServiceConfig(ServiceConfigHandle* self)
    {
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Free();
        *(int*)self = 0;
    }

    [SecuritySafeCritical, DebuggerStepThrough]
    internal static ServiceConfigHandle* AllocServiceConfig(ServiceConfigHandle* self)
    {
        IntPtr address = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)address.ToPointer();
        return self;
    }

    [SecuritySafeCritical]
    internal static Converter.ConverterBusinessLogic GetBusinessLogic(BusinessLogicHandle* self)
    {
        Converter.ConverterBusinessLogic target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (Converter.ConverterBusinessLogic)handle.Target;
        return target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static BusinessLogicHandle* SetBusinessLogic(BusinessLogicHandle* self, Converter.ConverterBusinessLogic value)
    {
        BusinessLogicHandle* result;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Target = value;
        result = self;
        return result;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static void FreeBusinessLogic(BusinessLogicHandle* self)
    {
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static BusinessLogicHandle* AllocBusinessLogic(BusinessLogicHandle* self)
    {
        IntPtr address = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)address.ToPointer();
        return self;
    }

    internal static void DestroyRange(std.CStringVector* self, ATL.CString* _First, ATL.CString* _Last)
    {
        ATL.CString* item = _First;
        for (; item != _Last; item = (ATL.CString*)((byte*)item + 4))
        {
            destroyCString(item);
        }
    }

    internal static ATL.CString* AllocateCStrings(std.CStringAllocator* self, uint _Count)
    {
        if (_Count > 1073741823u)
        {
            _Throw_bad_array_new_length();
        }
        uint bytes = _Count * 4u;
        void* block;
        if (bytes >= 4096u)
        {
            block = AllocateAligned(bytes);
        }
        else if (bytes != 0u)
        {
            block = (void*)@new(bytes);
        }
        else
        {
            block = null;
        }
        ATL.CString* result = (ATL.CString*)block;
        return result;
    }

    internal static void DestroyBackout(std.CStringBackout* self)
    {
        ATL.CString* item;
        ATL.CString* last;
        last = (ATL.CString*)(*(int*)((byte*)self + 4));
        item = (ATL.CString*)(*(int*)self);
        for (; item != last; item = (ATL.CString*)((byte*)item + 4))
        {
            destroyCString(item);
        }
    }

    internal static void AdjustAlignedAllocation(void** _Ptr, uint* _Bytes)
    {
        *(int*)_Bytes = *(int*)_Bytes + 35;
        uint* user = (uint*)(*(int*)_Ptr);
        uint raw = (uint)(*(int*)((byte*)user - 4));
        uint offset = (uint)(*(int*)_Ptr) - raw;
        if (!(offset >= 4u && offset <= 35u))
        {
            _invalid_parameter_noinfo_noreturn();
        }
        *(int*)_Ptr = (int)raw;
    }

    internal static void AttachConfigListener(ConverterServiceConfigNative* self)
    {
        rsConfigAddListener((IRSConfigListener*)self);
    }

    internal static void DetachConfigListener(ConverterServiceConfigNative* self)
    {
        rsConfigRemoveListener((IRSConfigListener*)self);
    }

    internal static void OnTrackPathChanged(ConverterTrackCollectionNative* self, ATL.CString* strOldMediaPath, ATL.CString* strNewMediaPath)
    {
    }

    internal static void OnFileAdditionStarted(ConverterTrackCollectionNative* self, [MarshalAs(UnmanagedType.U1)] bool silent)
    {
        Converter.ConverterTrackCollection collection = GetTrackCollection((TrackCollectionHandle*)((byte*)self + 4));
        Converter.ConverterFileAdditionProgress progress = GetFileAdditionProgress((FileAdditionProgressHandle*)((byte*)self + 8));
        collection.raise_FileAdditionStarted(progress, silent);
    }

    internal static void OnFileAdditionFinished(ConverterTrackCollectionNative* self)
    {
        GetTrackCollection((TrackCollectionHandle*)((byte*)self + 4)).raise_FileAdditionFinished();
    }

    internal static void OnTrackAdded(ConverterTrackCollectionNative* self, ATL.CString* strMediaPath, [MarshalAs(UnmanagedType.U1)] bool hasVideo, [MarshalAs(UnmanagedType.U1)] bool isProtected, [MarshalAs(UnmanagedType.U1)] bool isAudioBook, [MarshalAs(UnmanagedType.U1)] bool isFittedForPerfectAudio)
    {
        TormeraItems.ConverterTrack track = null;
        track = new TormeraItems.ConverterTrack(new string(simpleStringGetString((ATL.CSimpleString*)strMediaPath)), hasVideo, isProtected, isAudioBook, isFittedForPerfectAudio);
        GetTrackCollection((TrackCollectionHandle*)((byte*)self + 4)).raise_TrackAdded(track);
    }

    internal static void OnTrackRemoved(ConverterTrackCollectionNative* self, ATL.CString* strMediaPath)
    {
        Converter.ConverterTrackCollection collection = GetTrackCollection((TrackCollectionHandle*)((byte*)self + 4));
        string path = new string(simpleStringGetString((ATL.CSimpleString*)strMediaPath));
        collection.raise_TrackRemoved(path);
    }

    internal static void OnAllTracksRemoved(ConverterTrackCollectionNative* self)
    {
        GetTrackCollection((TrackCollectionHandle*)((byte*)self + 4)).raise_AllTracksRemoved();
    }

    internal static void OnAllTracksProcessingStateReset(ConverterTrackCollectionNative* self)
    {
        GetTrackCollection((TrackCollectionHandle*)((byte*)self + 4)).raise_AllTracksProcessingStateReset();
    }

    [SecuritySafeCritical]
    internal static Converter.ConverterFileAdditionProgress GetFileAdditionProgress(FileAdditionProgressHandle* self)
    {
        Converter.ConverterFileAdditionProgress target;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        target = (Converter.ConverterFileAdditionProgress)handle.Target;
        return target;
    }

    [SecurityCritical, DebuggerStepThrough]
    internal static FileAdditionProgressHandle* SetFileAdditionProgress(FileAdditionProgressHandle* self, Converter.ConverterFileAdditionProgress value)
    {
        FileAdditionProgressHandle* result;
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Target = value;
        result = self;
        return result;
    }

    [DebuggerStepThrough, SecurityCritical]
    internal static void FreeFileAdditionProgress(FileAdditionProgressHandle* self)
    {
        IntPtr address = new IntPtr(*(int*)self);
        GCHandle handle = (GCHandle)address;
        handle.Free();
        *(int*)self = 0;
    }

    [DebuggerStepThrough, SecuritySafeCritical]
    internal static FileAdditionProgressHandle* AllocFileAdditionProgress(FileAdditionProgressHandle* self)
    {
        IntPtr address = (IntPtr)GCHandle.Alloc(null);
        *(int*)self = (int)address.ToPointer();
        return self;
    }

    internal static void OnPreviewData(ConverterTrackConversionPreviewNative* self, byte* pData, uint dwLen)
    {
    }

    internal static void OnPreviewStreamEvent(ConverterTrackConversionPreviewNative* self, IAudioStreamGrabber.eEvent streamEvent)
    {
    }

    internal static void OnPreviewStarted(ConverterTrackConversionPreviewNative* self)
    {
        cConversionProgressReporterSetTrackRecordingPreview(getConversionProgressReporter(), (ITrackRecordingPreview*)self);
    }

    internal static void OnPreviewStopped(ConverterTrackConversionPreviewNative* self)
    {
        cConversionProgressReporterSetTrackRecordingPreview(getConversionProgressReporter(), null);
    }
}
