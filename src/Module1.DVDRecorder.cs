using System;
using System.Runtime.InteropServices;

unsafe partial class Module1
{
    internal static CDVDRecorder* constructDVDRecorder(CDVDRecorder* f)
    {
        constructThreadObject((CTThreadObject*)((byte*)f + 4), () => transferDVD(f));
        return f;
    }

    internal static int startConvertSession(CDVDRecorder* f, ConvertSession sessionType)
    {
        int sessionId = TormeraComponents.MM.MMHolder.MusicOrganizer.StartTormeraSession();
        cConversionProgressReporterBeginSession(getConversionProgressReporter(), sessionId, sessionType);
        return sessionId;
    }

    internal static void finishConversion(CDVDRecorder* f, ATL.CString* trackFilePath, [MarshalAs(UnmanagedType.U1)] bool wasCanceled, [MarshalAs(UnmanagedType.U1)] bool isSuccess)
    {
        destroyCString(trackFilePath);
    }

    internal static void resetPreviewState(CDVDRecorder* f, int previewState)
    {
        *(int*)((byte*)f + 228) = previewState;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isDvdRecorderAllowedOnWin8()
    {
        return false;
    }

    internal static void cDVDRecorderListenersAddListener(CDVDRecorderListeners* f, IDVDRecorderListener* pListener)
    {
        addListener((int*)f, pListener);
    }

    internal static void cDVDRecorderListenersRemoveListener(CDVDRecorderListeners* f, IDVDRecorderListener* pListener)
    {
        removeListener((int*)f, pListener);
    }

    internal static void cDVDRecorderListenersStartNestedConvertSession(CDVDRecorderListeners* f, int sessionId)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnNestedConvertSessionStarted((IDVDRecorderListener*)listener, sessionId);
        }
    }

    internal static void cDVDRecorderListenersEndNestedConvertSession(CDVDRecorderListeners* f)
    {
        foreach (int listener in listenersOf((int*)f))
        {
            OnNestedConvertSessionEnded((IDVDRecorderListener*)listener);
        }
    }
}
