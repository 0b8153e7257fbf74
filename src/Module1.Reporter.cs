using System;
using System.Runtime.InteropServices;
using System.Threading;

internal unsafe partial class Module1
{
    private static CConversionProgressReporter* conversionProgressReporter;

    internal static CConversionProgressReporter* cea()
    {
        if (conversionProgressReporter == null)
        {
            conversionProgressReporter = (CConversionProgressReporter*)@new(368u);
        }

        return conversionProgressReporter;
    }

    internal static double cfm(CConversionProgressReporter* f)
    {
        int elapsed = *(int*)((nint)f + 296);
        if (elapsed <= 0)
        {
            return 0.0d;
        }

        return (*(int*)((nint)f + 280) + *(int*)((nint)f + 284)) * 1000.0d / elapsed;
    }

    internal static void cfr(CConversionProgressReporter* f)
    {
        *(int*)((nint)f + 296) = Environment.TickCount - *(int*)((nint)f + 228 + 4);
        cff(f);
        cfh(f);
    }

    internal static void cft(CConversionProgressReporter* f)
    {
        *(int*)((nint)f + 280) = *(int*)((nint)f + 280) + *(int*)((nint)f + 284);
        *(int*)((nint)f + 284) = 0;
        cfr(f);
    }

    internal static void dlx(CMultimediaTimer* f)
    {
        CConversionProgressReporter* reporter = (CConversionProgressReporter*)((nint)f - 228);
        int[] listeners = listenersOf((int*)((nint)reporter + 60));
        int interval = (int)GetProgressInterval((ConverterBusinessLogicNative*)(listeners.Length > 0 ? listeners[0] : 0));
        *(int*)((nint)f + 4) = Environment.TickCount;
        Timer timer = new Timer(state => cfr((CConversionProgressReporter*)(int)state), (int)reporter, interval, interval);
        *(int*)f = ((IntPtr)GCHandle.Alloc(timer)).ToInt32();
    }

    internal static void dly(CMultimediaTimer* f)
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

    internal static void ces(CConversionProgressReporter* f, int sessionId, ConvertSession sessionType)
    {
        ceg(f);
        *(int*)((nint)f + 364) = sessionId;
        cjt((CTotalConversionProgressNotifier*)((nint)f + 60), sessionId, sessionType);
    }

    internal static void cet(CConversionProgressReporter* f, char* statusText)
    {
        cjz((CTotalConversionProgressNotifier*)((nint)f + 60), statusText);
    }

    internal static void cfi(CConversionProgressReporter* f)
    {
        *(int*)((nint)f + 264) = *(int*)((nint)f + 264) + 1;
        cfg(f);
    }

    internal static void cfj(CConversionProgressReporter* f, int convertedDuration)
    {
        *(int*)((nint)f + 284) = convertedDuration;
    }

    internal static void cfk(CConversionProgressReporter* f, [MarshalAs(UnmanagedType.U1)] bool wasCancelled, CONVERSION_RESULT conversionResult)
    {
        *(int*)((nint)f + 280) = *(int*)((nint)f + 280) + *(int*)((nint)f + 284);
        *(int*)((nint)f + 284) = 0;
        cfl(f, wasCancelled, conversionResult);
    }

    internal static void cis(CConversionSessionNotifier* f, IConversionSessionListener* pListener)
    {
        addListener((int*)f, pListener);
    }

    internal static void cit(CConversionSessionNotifier* f, IConversionSessionListener* pListener)
    {
        removeListener((int*)f, pListener);
    }

    internal static void ciw(CConversionSessionNotifier* f, [MarshalAs(UnmanagedType.U1)] bool shutdown, [MarshalAs(UnmanagedType.U1)] bool useVcdInstead)
    {
    }

    internal static void cjr(CTotalConversionProgressNotifier* f, ITotalConversionProgressListener* pListener)
    {
        addListener((int*)f, pListener);
    }

    internal static void cjs(CTotalConversionProgressNotifier* f, ITotalConversionProgressListener* pListener)
    {
        removeListener((int*)f, pListener);
    }

    internal static void cjt(CTotalConversionProgressNotifier* f, int sessionId, ConvertSession sessionType)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnSessionBegin((ConverterBusinessLogicNative*)listener, sessionId, sessionType);
        }
    }

    internal static void cjz(CTotalConversionProgressNotifier* f, char* statusText)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnSessionStatusTextUpdate((ConverterBusinessLogicNative*)listener, statusText);
        }
    }

    internal static void cju(CTotalConversionProgressNotifier* f, [MarshalAs(UnmanagedType.U1)] bool shutdown, [MarshalAs(UnmanagedType.U1)] bool useVcdInstead)
    {
    }

    internal static void cjv(CTotalConversionProgressNotifier* f, int trackCount, [MarshalAs(UnmanagedType.U1)] bool hasAllTracksDuration, int allTracksDuration, [MarshalAs(UnmanagedType.U1)] bool hasProtectedTracks)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnSessionProgressInit((ConverterBusinessLogicNative*)listener, trackCount, hasAllTracksDuration, allTracksDuration, hasProtectedTracks);
        }
    }

    internal static void cjw(CTotalConversionProgressNotifier* f, int allTracksDuration, int recordedDuration, int estimatedLeftTime, double captureSpeed)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnSessionProgressUpdateDuration((ConverterBusinessLogicNative*)listener, allTracksDuration, recordedDuration, estimatedLeftTime, captureSpeed);
        }
    }

    internal static void cjx(CTotalConversionProgressNotifier* f, double captureSpeed)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnSessionProgressUpdateCaptureSpeed((ConverterBusinessLogicNative*)listener, captureSpeed);
        }
    }

    internal static void cjy(CTotalConversionProgressNotifier* f, uint recordedTracksCount, uint skippedTracksCount, uint inprogressTracksCount, uint corruptTracksCount)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnSessionProgressUpdateTracksCount((ConverterBusinessLogicNative*)listener, recordedTracksCount, skippedTracksCount, inprogressTracksCount, corruptTracksCount);
        }
    }

    internal static void ckx(CTrackConversionProgressNotifier* f, ITrackConversionProgressListener* pListener)
    {
        addListener((int*)f, pListener);
    }

    internal static void cky(CTrackConversionProgressNotifier* f, ITrackConversionProgressListener* pListener)
    {
        removeListener((int*)f, pListener);
    }
}
