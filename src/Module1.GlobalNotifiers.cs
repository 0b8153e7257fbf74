using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

unsafe partial class Module1
{
    private static CConverterTrackConversionProgressGlobals* trackConversionProgressGlobals;
    private static CConverterVcdwGlobal* vcdwGlobal;

    internal static void addListener(int* list, void* listener)
    {
        if (*list == 0)
        {
            *list = ((IntPtr)GCHandle.Alloc(new List<int>())).ToInt32();
        }
        List<int> listeners = listenerList(list);
        lock (listeners)
        {
            listeners.Add((int)listener);
        }
    }

    private static List<int> listenerList(int* list)
    {
        return *list == 0 ? new List<int>() : (List<int>)((GCHandle)new IntPtr(*list)).Target;
    }

    internal static void removeListener(int* list, void* listener)
    {
        List<int> listeners = listenerList(list);
        lock (listeners)
        {
            listeners.Remove((int)listener);
        }
    }

    internal static int[] listenersOf(int* list)
    {
        List<int> listeners = listenerList(list);
        lock (listeners)
        {
            return listeners.ToArray();
        }
    }

    internal static CConverterTrackConversionProgressGlobals* cConverterTrackConversionProgressGlobalsGetGlobals()
    {
        if (trackConversionProgressGlobals == null)
        {
            trackConversionProgressGlobals = (CConverterTrackConversionProgressGlobals*)@new(4u);
        }
        return trackConversionProgressGlobals;
    }

    internal static void cConverterTrackConversionProgressGlobalsAddGlobalNotifier(CConverterTrackConversionProgressGlobals* f, ITrackConversionProgressListener* pListener)
    {
        addListener((int*)f, pListener);
    }

    internal static void cConverterTrackConversionProgressGlobalsRemoveGlobalNotifier(CConverterTrackConversionProgressGlobals* f, ITrackConversionProgressListener* pListener)
    {
        removeListener((int*)f, pListener);
    }

    internal static CConverterVcdwGlobal* cConverterVcdwGlobalGetGlobal()
    {
        if (vcdwGlobal == null)
        {
            vcdwGlobal = (CConverterVcdwGlobal*)@new(4u);
        }
        return vcdwGlobal;
    }

    internal static void cConverterVcdwGlobalAddGlobalNotifier_CTVcdwEvents(CConverterVcdwGlobal* f, IVcdwEventListener* pListener)
    {
        addListener((int*)f, pListener);
    }

    internal static void cConverterVcdwGlobalRemoveGlobalNotifier_CTVcdwEvents(CConverterVcdwGlobal* f, IVcdwEventListener* pListener)
    {
        removeListener((int*)f, pListener);
    }

    internal static void trackStatusSetWrapper(ConverterTrackConversionProgressNative* f, ATL.CString* trackFilePath, [MarshalAs(UnmanagedType.U1)] bool isError, ATL.CString* status) {
        GetConversionProgress((ConversionProgressHandle*)((byte*)f + 4)).raise_TrackStatusSet(new string(simpleStringGetString((ATL.CSimpleString*)trackFilePath)), isError, new string(simpleStringGetString((ATL.CSimpleString*)status)));
    }

    internal static void trackStatusResetWrapper(ConverterTrackConversionProgressNative* f, ATL.CString* trackFilePath) {
        GetConversionProgress((ConversionProgressHandle*)((byte*)f + 4)).raise_TrackStatusReset(new string(simpleStringGetString((ATL.CSimpleString*)trackFilePath)));
    }

    internal static void trackSetVideoWindowRectWrapper(ConverterTrackConversionProgressNative* f, ATL.CString* trackFilePath, CRect* videoWindowRect) {
        int* rect = (int*)videoWindowRect;
        GetConversionProgress((ConversionProgressHandle*)((byte*)f + 4)).raise_TrackSetVideoWindowRect(new string(simpleStringGetString((ATL.CSimpleString*)trackFilePath)), Rectangle.FromLTRB(rect[0], rect[1], rect[2], rect[3]));
    }

    internal static void trackProgressBeginWrapper(ConverterTrackConversionProgressNative* f, ATL.CString* trackFilePath, [MarshalAs(UnmanagedType.U1)] bool hasTrackDuration, int trackDuration, double captureSpeed, [MarshalAs(UnmanagedType.U1)] bool isProtected, [MarshalAs(UnmanagedType.U1)] bool isPerfectAudio, int retryCount) {
        GetConversionProgress((ConversionProgressHandle*)((byte*)f + 4)).raise_TrackProgressBegin(new string(simpleStringGetString((ATL.CSimpleString*)trackFilePath)), hasTrackDuration, trackDuration, captureSpeed, isProtected, isPerfectAudio, retryCount);
    }

    internal static void trackProgressUpdateWrapper(ConverterTrackConversionProgressNative* f, ATL.CString* trackFilePath, int convertedDuration) {
        GetConversionProgress((ConversionProgressHandle*)((byte*)f + 4)).raise_TrackProgressUpdate(new string(simpleStringGetString((ATL.CSimpleString*)trackFilePath)), convertedDuration);
    }

    internal static void trackProgressEndWrapper(ConverterTrackConversionProgressNative* f, ATL.CString* trackFilePath, [MarshalAs(UnmanagedType.U1)] bool isCanceled) {
        GetConversionProgress((ConversionProgressHandle*)((byte*)f + 4)).raise_TrackProgressEnd(new string(simpleStringGetString((ATL.CSimpleString*)trackFilePath)), isCanceled);
    }

    internal static void trackPreviewBeginWrapper(ConverterTrackConversionPreviewNative* f, ATL.CString* trackFilePath, [MarshalAs(UnmanagedType.U1)] bool isCapturingVideo, [MarshalAs(UnmanagedType.U1)] bool isProtected) {
        GetConversionPreview((ConversionPreviewHandle*)((byte*)f + 8)).raise_TrackPreviewBegin(new string(simpleStringGetString((ATL.CSimpleString*)trackFilePath)), isCapturingVideo, isProtected);
    }

    internal static void trackFramePreviewPropertiesWrapper(ConverterTrackConversionPreviewNative* f, int width, int height, int bytesPerPixel) {
        GetConversionPreview((ConversionPreviewHandle*)((byte*)f + 8)).raise_TrackFramePreviewProperties(new ManagedInterfaces.FrameDesc { Width = width, Height = height, BytesPerPixel = bytesPerPixel });
    }

    internal static void trackVideoFramePreviewWrapper(ConverterTrackConversionPreviewNative* f, byte* pBuffer, int bufferSize) {
        GetConversionPreview((ConversionPreviewHandle*)((byte*)f + 8)).raise_TrackVideoFramePreview(new IntPtr(pBuffer), bufferSize);
    }
}
