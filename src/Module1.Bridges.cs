using System;
using System.Runtime.InteropServices;
using TormeraItems;

internal unsafe partial class Module1
{
    internal static void delegate_CppIConverterServiceConfigImpl_Subscribe(ConverterServiceConfigNative* self)
    {
        AttachConfigListener(self);
    }

    internal static void delegate_CppIConverterServiceConfigImpl_Unsubscribe(ConverterServiceConfigNative* self)
    {
        DetachConfigListener(self);
    }

    internal static void delegate_CppIConverterTrackCollection_Subscribe(ConverterTrackCollectionNative* self)
    {
        addTrackListListener(self);
    }

    internal static void delegate_CppIConverterTrackCollection_Unsubscribe(ConverterTrackCollectionNative* self)
    {
        removeTrackListListener(self);
    }

    internal static void delegate_CppIConverterTrackConversionProgress_Subscribe(ConverterTrackConversionProgressNative* self)
    {
        trackConversionStartingWrapper(self);
    }

    internal static void delegate_CppIConverterTrackConversionProgress_Unsubscribe(ConverterTrackConversionProgressNative* self)
    {
        trackConversionEndedWrapper(self);
    }

    internal static void delegate_CppIConverterTrackConversionPreview_Subscribe(ConverterTrackConversionPreviewNative* self)
    {
        OnPreviewStarted(self);
    }

    internal static void delegate_CppIConverterTrackConversionPreview_Unsubscribe(ConverterTrackConversionPreviewNative* self)
    {
        OnPreviewStopped(self);
    }

    internal static void delegate_CppIConverterVcdw_Subscribe(ConverterVcdwNative* self)
    {
        capturingStartingWrapper(self);
    }

    internal static void delegate_CppIConverterVcdw_Unsubscribe(ConverterVcdwNative* self)
    {
        capturingEndedWrapper(self);
    }

    internal static void DestroyNativeCallback(NativeCallback* self)
    {
        FreeServiceConfig((ServiceConfigHandle*)self);
    }

    internal static void OnConfigValueChanged(ConverterServiceConfigNative* self, string key, int value)
    {
        if (key == "ThreadCount")
        {
            GetServiceConfig((ServiceConfigHandle*)((byte*)self + 4)).raise_MaxSimultaneousEncodingsChanged((uint)value);
        }
    }

    internal static void OnTrackProcessingStateChanged(ConverterTrackCollectionNative* self, ATL.CString* strMediaPath, ProcessingStateType processingState)
    {
        Converter.ConverterTrackCollection collection = GetTrackCollection((TrackCollectionHandle*)((byte*)self + 4));
        string path = new string(simpleStringGetString((ATL.CSimpleString*)strMediaPath));
        collection.raise_TrackProcessingStateChanged(path, processingState);
    }

    internal static void initializeEngine(int engine, ITormeraManager* pTormeraManager, IConverterFeatures* pITormeraFeatures, IPostProcessor* pPostProcessor)
    {
        *(int*)engine = (int)pTormeraManager;
        *(int*)(engine + 4) = (int)pITormeraFeatures;
        *(int*)(engine + 8) = (int)pPostProcessor;
        cConversionProgressReporterInit(getConversionProgressReporter(), pTormeraManager, pITormeraFeatures);
        ConfigureConverter((CConverterTormeraComponentNative*)engine, (RSConfig*)*(int*)pTormeraManager);
    }

    internal static void setEngineCaptureSpeed(int engine, double captureSpeed)
    {
        *(double*)(engine + 16) = captureSpeed;
    }

    internal static void deleteAttachedInterface(int attachedInterface)
    {
        op_delete((void*)attachedInterface);
    }
}
