using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    internal const uint fullScreenDlgBackgroundColor = 0u;

    private static AFX_MSGMAP* wizardPageMessageMap;
    private static AFX_MSGMAP* wizardPage1MessageMap;
    private static AFX_MSGMAP* wizardPage2MessageMap;
    private static AFX_MSGMAP* wizardSheetMessageMap;
    private static AFX_MSGMAP* fullScreenDlgMessageMap;
    private static CRuntimeClass* wizardPageClass;

    internal static AFX_MSGMAP* messageMap(AFX_MSGMAP** map, AFX_MSGMAP* baseMap)
    {
        if (*map == null)
        {
            *map = (AFX_MSGMAP*)@new(8u);
            *(int*)*map = (int)baseMap;
        }

        return *map;
    }

    internal static AFX_MSGMAP* wizardPageGetThisMessageMap()
    {
        fixed (AFX_MSGMAP** map = &wizardPageMessageMap)
        {
            return messageMap(map, null);
        }
    }

    internal static AFX_MSGMAP* wizardPage1GetThisMessageMap()
    {
        fixed (AFX_MSGMAP** map = &wizardPage1MessageMap)
        {
            return messageMap(map, wizardPageGetThisMessageMap());
        }
    }

    internal static AFX_MSGMAP* wizardPage2GetThisMessageMap()
    {
        fixed (AFX_MSGMAP** map = &wizardPage2MessageMap)
        {
            return messageMap(map, wizardPageGetThisMessageMap());
        }
    }

    internal static AFX_MSGMAP* wizardSheetGetThisMessageMap()
    {
        fixed (AFX_MSGMAP** map = &wizardSheetMessageMap)
        {
            return messageMap(map, null);
        }
    }

    internal static AFX_MSGMAP* fullScreenDlgGetThisMessageMap()
    {
        fixed (AFX_MSGMAP** map = &fullScreenDlgMessageMap)
        {
            return messageMap(map, null);
        }
    }

    internal static CRuntimeClass* wizardPageGetThisClass()
    {
        if (wizardPageClass == null)
        {
            wizardPageClass = (CRuntimeClass*)@new(24u);
            *(int*)((nint)wizardPageClass + 4) = 448;
            *(int*)((nint)wizardPageClass + 16) = (int)wizardPageGetBaseClass();
        }

        return wizardPageClass;
    }

    internal static CDVDRecordingWizardPage1* wizardPage1Construct(CDVDRecordingWizardPage1* f, CWnd* pParent, IDVDRecordingWizardSheet* pSheet)
    {
        *(int*)((nint)f + 176) = (int)pSheet;
        return f;
    }

    internal static CDVDRecordingWizardPage2* wizardPage2Construct(CDVDRecordingWizardPage2* f, CWnd* pParent, IDVDRecordingWizardSheet* pSheet)
    {
        *(int*)((nint)f + 176) = (int)pSheet;
        return f;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool wizardSheetActivatePage(CDVDRecordingWizardSheet* f, int idx)
    {
        CDVDRecordingWizardPage* page = wizardSheetGetPage(f, idx);
        if (page == null)
        {
            return false;
        }

        *(int*)((nint)f + 196) = idx;
        showWindow((CWnd*)page, 5);
        return true;
    }

    internal static void wizardSheetDeactivatePage(CDVDRecordingWizardSheet* f, int idx)
    {
        CDVDRecordingWizardPage* page = wizardSheetGetPage(f, idx);
        if (page != null)
        {
            showWindow((CWnd*)page, 0);
        }
    }

    internal static void wizardSheetApplyLayout(CDVDRecordingWizardSheet* f)
    {
        for (int idx = 0; idx < 2; idx = idx + 1)
        {
            wizardSheetDeactivatePage(f, idx);
        }

        wizardSheetActivatePage(f, *(int*)((nint)f + 196));
    }

    internal static void wizardSheetStopTimer(CDVDRecordingWizardSheet* f)
    {
        KillTimer(*(int*)((nint)f + 32), (uint)*(int*)((nint)f + 200));
    }

    internal static void wizardSheetDestroyPages(CDVDRecordingWizardSheet* f)
    {
        CDVDRecordingWizardPage2* page2 = (CDVDRecordingWizardPage2*)*(int*)((nint)f + 192);
        if (page2 != null)
        {
            wizardSheetRemoveTrackConversionProgressListener(f, (ITrackConversionProgressListener*)((nint)page2 + 312));
        }

        for (int idx = 0; idx < 2; idx = idx + 1)
        {
            op_delete((void*)*(int*)((nint)f + 188 + idx * 4));
            *(int*)((nint)f + 188 + idx * 4) = 0;
        }
    }

    internal static void wizardSheetDestroy(CDVDRecordingWizardSheet* f)
    {
        dialogDestroy((CDialog*)f);
    }

    internal static void wizardSheetMoveNext(CDVDRecordingWizardSheet* f)
    {
        wizardSheetActivateNextPage(f);
    }

    internal static void wizardSheetMoveNextUnlessLastPage(CDVDRecordingWizardSheet* f)
    {
        if (!wizardSheetIsLastPage(f, *(int*)((nint)f + 196)))
        {
            wizardSheetActivateNextPage(f);
        }
    }

    internal static void wizardSheetLeaveLockedMode(CDVDRecordingWizardSheet* f)
    {
        *(int*)((nint)f + 184) = 0;
        wizardSheetStopTimer(f);
    }

    internal static void wizardSheetEnterLockedMode(CDVDRecordingWizardSheet* f)
    {
        *(int*)((nint)f + 184) = 1;
        *(int*)((nint)f + 200) = (int)SetTimer(*(int*)((nint)f + 32), 3u, 500u, 0);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool hasShutdownStarted()
    {
        return Environment.HasShutdownStarted;
    }

    internal static void wizardPageOnInitDialog(CDVDRecordingWizardPage* f)
    {
        dialogOnInitDialog((CDialog*)f);
        wizardPageSetInfoIcon(f);
    }

    internal static void wizardPage2OnTimerTick(CDVDRecordingWizardPage2* f)
    {
        if (wizardSheetHasErrors((CDVDRecordingWizardSheet*)wizardPageGetSheet((CDVDRecordingWizardPage*)f)))
        {
            wizardPageShowInfoIcon((CDVDRecordingWizardPage*)f);
        }
        else
        {
            wizardPageHideInfoIcon((CDVDRecordingWizardPage*)f);
        }
    }

    internal static void fullScreenDlgMaximize(CFullScreenDlg* f)
    {
        showWindow((CWnd*)f, 3);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool wndFPSReaderStartThread(CWndFPSReader* f)
    {
        if (cTThreadObjectCreate((CTThreadObject*)f) == -1)
        {
            return false;
        }

        cTThreadObjectResume((CTThreadObject*)f);
        return true;
    }
}
