using System;
using System.Runtime.InteropServices;
using System.Threading;

internal unsafe partial class Module1
{
    private static CConversionProgressReporter* conversionProgressReporter;

    internal static CConversionProgressReporter* getConversionProgressReporter()
    {
        if (conversionProgressReporter == null)
        {
            conversionProgressReporter = (CConversionProgressReporter*)@new(368u);
        }

        return conversionProgressReporter;
    }

    internal static double cConversionProgressReporterGetCaptureSpeed(CConversionProgressReporter* f)
    {
        int elapsed = *(int*)((nint)f + 296);
        if (elapsed <= 0)
        {
            return 0.0d;
        }

        return (*(int*)((nint)f + 280) + *(int*)((nint)f + 284)) * 1000.0d / elapsed;
    }

    internal static void cConversionProgressReporterOnTimer(CConversionProgressReporter* f)
    {
        *(int*)((nint)f + 296) = Environment.TickCount - *(int*)((nint)f + 228 + 4);
        cConversionProgressReporterReportDuration(f);
        cConversionProgressReporterReportCaptureSpeed(f);
    }

    internal static void cConversionProgressReporterFlushProgress(CConversionProgressReporter* f)
    {
        *(int*)((nint)f + 280) = *(int*)((nint)f + 280) + *(int*)((nint)f + 284);
        *(int*)((nint)f + 284) = 0;
        cConversionProgressReporterOnTimer(f);
    }

    internal static void cMultimediaTimerStart(CMultimediaTimer* f)
    {
        CConversionProgressReporter* reporter = (CConversionProgressReporter*)((nint)f - 228);
        int[] listeners = listenersOf((int*)((nint)reporter + 60));
        int interval = (int)GetProgressInterval((ConverterBusinessLogicNative*)(listeners.Length > 0 ? listeners[0] : 0));
        *(int*)((nint)f + 4) = Environment.TickCount;
        Timer timer = new Timer(state => cConversionProgressReporterOnTimer((CConversionProgressReporter*)(int)state), (int)reporter, interval, interval);
        *(int*)f = ((IntPtr)GCHandle.Alloc(timer)).ToInt32();
    }

    internal static void cMultimediaTimerStop(CMultimediaTimer* f)
    {
        if (*(int*)f == 0)
        {
            return;
        }

        GCHandle handle = (GCHandle)new IntPtr(*(int*)f);
        using (ManualResetEvent stopped = new ManualResetEvent(false))
        {
            ((Timer)handle.Target).Dispose(stopped);
            stopped.WaitOne();
        }

        handle.Free();
        *(int*)f = 0;
    }

    internal static void cConversionProgressReporterBeginSession(CConversionProgressReporter* f, int sessionId, ConvertSession sessionType)
    {
        cConversionProgressReporterReset(f);
        *(int*)((nint)f + 364) = sessionId;
        cTotalConversionProgressNotifierOnSessionBegin((CTotalConversionProgressNotifier*)((nint)f + 60), sessionId, sessionType);
    }

    internal static void cConversionProgressReporterSetStatusText(CConversionProgressReporter* f, char* statusText)
    {
        cTotalConversionProgressNotifierOnSessionStatusTextUpdate((CTotalConversionProgressNotifier*)((nint)f + 60), statusText);
    }

    internal static void cConversionProgressReporterBeginTrack(CConversionProgressReporter* f)
    {
        *(int*)((nint)f + 264) = *(int*)((nint)f + 264) + 1;
        cConversionProgressReporterReportTracksCount(f);
    }

    internal static void cConversionProgressReporterSetTrackConvertedDuration(CConversionProgressReporter* f, int convertedDuration)
    {
        *(int*)((nint)f + 284) = convertedDuration;
    }

    internal static void cConversionProgressReporterEndTrack(CConversionProgressReporter* f, [MarshalAs(UnmanagedType.U1)] bool wasCancelled, CONVERSION_RESULT conversionResult)
    {
        *(int*)((nint)f + 280) = *(int*)((nint)f + 280) + *(int*)((nint)f + 284);
        *(int*)((nint)f + 284) = 0;
        cConversionProgressReporterCountFinishedTrack(f, wasCancelled, conversionResult);
    }

    internal static void cConversionSessionNotifierAddListener(CConversionSessionNotifier* f, IConversionSessionListener* pListener)
    {
        addListener((int*)f, pListener);
    }

    internal static void cConversionSessionNotifierRemoveListener(CConversionSessionNotifier* f, IConversionSessionListener* pListener)
    {
        removeListener((int*)f, pListener);
    }

    internal static void cConversionSessionNotifierOnSessionEnd(CConversionSessionNotifier* f, [MarshalAs(UnmanagedType.U1)] bool shutdown, [MarshalAs(UnmanagedType.U1)] bool useVcdInstead)
    {
    }

    internal static void cTotalConversionProgressNotifierAddListener(CTotalConversionProgressNotifier* f, ITotalConversionProgressListener* pListener)
    {
        addListener((int*)f, pListener);
    }

    internal static void cTotalConversionProgressNotifierRemoveListener(CTotalConversionProgressNotifier* f, ITotalConversionProgressListener* pListener)
    {
        removeListener((int*)f, pListener);
    }

    internal static void cTotalConversionProgressNotifierOnSessionBegin(CTotalConversionProgressNotifier* f, int sessionId, ConvertSession sessionType)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnSessionBegin((ConverterBusinessLogicNative*)listener, sessionId, sessionType);
        }
    }

    internal static void cTotalConversionProgressNotifierOnSessionStatusTextUpdate(CTotalConversionProgressNotifier* f, char* statusText)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnSessionStatusTextUpdate((ConverterBusinessLogicNative*)listener, statusText);
        }
    }

    internal static void cTotalConversionProgressNotifierOnSessionEnd(CTotalConversionProgressNotifier* f, [MarshalAs(UnmanagedType.U1)] bool shutdown, [MarshalAs(UnmanagedType.U1)] bool useVcdInstead)
    {
    }

    internal static void cTotalConversionProgressNotifierOnSessionProgressInit(CTotalConversionProgressNotifier* f, int trackCount, [MarshalAs(UnmanagedType.U1)] bool hasAllTracksDuration, int allTracksDuration, [MarshalAs(UnmanagedType.U1)] bool hasProtectedTracks)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnSessionProgressInit((ConverterBusinessLogicNative*)listener, trackCount, hasAllTracksDuration, allTracksDuration, hasProtectedTracks);
        }
    }

    internal static void cTotalConversionProgressNotifierOnSessionProgressUpdateDuration(CTotalConversionProgressNotifier* f, int allTracksDuration, int recordedDuration, int estimatedLeftTime, double captureSpeed)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnSessionProgressUpdateDuration((ConverterBusinessLogicNative*)listener, allTracksDuration, recordedDuration, estimatedLeftTime, captureSpeed);
        }
    }

    internal static void cTotalConversionProgressNotifierOnSessionProgressUpdateCaptureSpeed(CTotalConversionProgressNotifier* f, double captureSpeed)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnSessionProgressUpdateCaptureSpeed((ConverterBusinessLogicNative*)listener, captureSpeed);
        }
    }

    internal static void cTotalConversionProgressNotifierOnSessionProgressUpdateTracksCount(CTotalConversionProgressNotifier* f, uint recordedTracksCount, uint skippedTracksCount, uint inprogressTracksCount, uint corruptTracksCount)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnSessionProgressUpdateTracksCount((ConverterBusinessLogicNative*)listener, recordedTracksCount, skippedTracksCount, inprogressTracksCount, corruptTracksCount);
        }
    }

    internal static void cTrackConversionProgressNotifierAddListener(CTrackConversionProgressNotifier* f, ITrackConversionProgressListener* pListener)
    {
        addListener((int*)f, pListener);
    }

    internal static void cTrackConversionProgressNotifierRemoveListener(CTrackConversionProgressNotifier* f, ITrackConversionProgressListener* pListener)
    {
        removeListener((int*)f, pListener);
    }
}
