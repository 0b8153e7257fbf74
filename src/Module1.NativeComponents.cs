/*
 * Gives unmanaged helpers that reach into native objects through fixed byte offsets: a two-page
 * recording wizard sheet, a full-screen dialog, worker-thread objects, red-black tree maps keyed
 * by strings, picture-tag archive serialization, per-item post-processing flags, and a conversion
 * progress reporter. Several entry points receive a pointer to an embedded interface rather than
 * the object start, and they subtract a fixed amount (172, 168 or 52) to get back the whole object
 * before using its other offsets. The progress reporter owns three notifiers, at offsets 20, 60
 * and 104, and forwards session, total and track events to whatever listeners were registered on
 * them. The wizard sheet and the connector register their own embedded listener interfaces with
 * those notifiers. wizardSheetCreatePages must run before pages are looked up, and
 * cConversionProgressReporterInitSessionProgress starts the timer that
 * cConversionProgressReporterEndSession stops.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
    /// <summary>
    /// Builds both wizard pages and stores their pointers in the two-slot table at sheet offset
    /// 188. It then subscribes page 2's embedded listener to the sheet's track-progress notifier.
    /// Each page is allocated first and constructed afterwards. If a constructor throws, its raw
    /// memory is released during unwinding, so a half-built page is never left in the table.
    /// </summary>
    internal static void wizardSheetCreatePages(CDVDRecordingWizardSheet* f)
    {
        // Clears both slots first so the table holds nulls rather than stale values if page
        // construction throws partway through.
        for (int p = 0; p < 2; p = p + 1)
        {
            *(int*)((nint)f + 188 + p * 4) = 0;
        }

        // Page 1 needs 448 bytes. If the allocation returns null, construction is skipped and a
        // null page is stored.
        CDVDRecordingWizardPage1* page1Memory = (CDVDRecordingWizardPage1*)@new(448u);
        // Stays false until the constructor returns. The finally block reads it to decide whether
        // the raw allocation still needs freeing.
        bool page1Constructed = false;
        CDVDRecordingWizardPage1* on;
        try
        {
            CDVDRecordingWizardPage1* @if;
            // Page 1 is constructed only when there is memory for it.
            if (page1Memory != null)
            {
                CDVDRecordingWizardSheet* @in;
                // Each page receives the sheet twice: as its parent window, and as the interface
                // embedded 172 bytes into the sheet. A null sheet yields a null interface instead
                // of the address 172.
                if (f != null)
                {
                    @in = (CDVDRecordingWizardSheet*)((nint)f + 172);
                }
                else
                {
                    @in = (CDVDRecordingWizardSheet*)0;
                }

                // The page constructor returns the page pointer that is stored in slot 0.
                @if = wizardPage1Construct(page1Memory, (CWnd*)f, (IDVDRecordingWizardSheet*)@in);
            }
            else
            {
                @if = (CDVDRecordingWizardPage1*)0;
            }

            on = @if;
            page1Constructed = true;
        }
        finally
        {
            // Reached with the flag still false only when construction threw. The unwind helper
            // then deletes the allocation without running a destructor on the unbuilt object.
            if (!page1Constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&op_delete), (void*)page1Memory);
            }
        }

        *(int*)((nint)f + 188 + unchecked(4 * 0)) = (int)on;
        // Page 1 is already stored in slot 0 at this point. Page 2 (344 bytes) follows the same
        // allocate, construct and clean-up pattern.
        CDVDRecordingWizardPage2* page2Memory = (CDVDRecordingWizardPage2*)@new(344u);
        bool page2Constructed = false;
        CDVDRecordingWizardPage2* @is;
        try
        {
            CDVDRecordingWizardPage2* @do;
            if (page2Memory != null)
            {
                CDVDRecordingWizardSheet* hr;
                if (f != null)
                {
                    hr = (CDVDRecordingWizardSheet*)((nint)f + 172);
                }
                else
                {
                    hr = (CDVDRecordingWizardSheet*)0;
                }

                @do = wizardPage2Construct(page2Memory, (CWnd*)f, (IDVDRecordingWizardSheet*)hr);
            }
            else
            {
                @do = (CDVDRecordingWizardPage2*)0;
            }

            @is = @do;
            page2Constructed = true;
        }
        finally
        {
            if (!page2Constructed)
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&op_delete), (void*)page2Memory);
            }
        }

        // Page 2 goes into slot 1 at offset 192. Its listener interface lives 312 bytes inside it,
        // and a null page maps to a null listener rather than address 312.
        CDVDRecordingWizardPage2* t = @is;
        *(int*)((nint)f + 192) = (int)t;
        CDVDRecordingWizardPage2* by;
        if (t != null)
        {
            by = (CDVDRecordingWizardPage2*)((nint)t + 312);
        }
        else
        {
            by = (CDVDRecordingWizardPage2*)0;
        }

        // Registers page 2 with the sheet's notifier at offset 212, so the page receives track
        // conversion progress once the pages exist.
        wizardSheetAddTrackConversionProgressListener(f, (ITrackConversionProgressListener*)by);
    }

    /// <summary>
    /// Returns the page pointer for idx from the table at offset 188, or null when idx is outside
    /// 0..1. Example: idx 1 reads offset 192, and idx 2 returns null.
    /// </summary>
    internal static CDVDRecordingWizardPage* wizardSheetGetPage(CDVDRecordingWizardSheet* f, int idx)
    {
        CDVDRecordingWizardPage* p;
        if (!wizardSheetIsValidPageIndex(f, idx))
        {
            p = (CDVDRecordingWizardPage*)0;
        }
        else
        {
            p = (CDVDRecordingWizardPage*)*(int*)((nint)f + 188 + idx * 4);
        }

        return p;
    }

    /// <summary>
    /// Moves from the current page (index at offset 196) to the next one. It deactivates the
    /// current page, increments the stored index, and then activates the page at the new index. The
    /// result is whatever wizardSheetActivatePage reports.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool wizardSheetActivateNextPage(CDVDRecordingWizardSheet* f)
    {
        // Deactivation runs before the index changes, so it always applies to the page that was
        // showing.
        wizardSheetDeactivatePage(f, *(int*)((nint)f + 196));
        *(int*)((nint)f + 196) = *(int*)((nint)f + 196) + 1;
        bool p = wizardSheetActivatePage(f, *(int*)((nint)f + 196));
        return p;
    }

    /// <summary>
    /// The sheet argument is not read. Validity depends only on idx being 0 or 1, which matches the
    /// two page slots.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool wizardSheetIsValidPageIndex(CDVDRecordingWizardSheet* f, int idx)
    {
        int p;
        if (idx >= 0 && idx < 2)
        {
            p = 1;
        }
        else
        {
            p = 0;
        }

        bool t = p != 0;
        return t;
    }

    /// <summary>
    /// Index 1 is the last page because the sheet holds exactly two pages. Every other value,
    /// including out-of-range ones, gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool wizardSheetIsLastPage(CDVDRecordingWizardSheet* f, int idx)
    {
        int t;
        if (idx == 1)
        {
            t = 1;
        }
        else
        {
            t = 0;
        }

        bool p = t != 0;
        return p;
    }

    /// <summary>
    /// Receives the sheet's interface pointer, 172 bytes into the sheet. It steps back to the sheet
    /// start before advancing.
    /// </summary>
    internal static void wizardSheetNext(CDVDRecordingWizardSheet* f)
    {
        wizardSheetMoveNext((CDVDRecordingWizardSheet*)((nint)f - 172));
    }

    /// <summary>
    /// Same 172-byte adjustment, then destroys the sheet.
    /// </summary>
    internal static void wizardSheetClose(CDVDRecordingWizardSheet* f)
    {
        wizardSheetDestroy((CDVDRecordingWizardSheet*)((nint)f - 172));
    }

    /// <summary>
    /// Writes the flag byte at sheet offset 204. The pointer received is 172 bytes into the sheet,
    /// so the write lands at f+32.
    /// </summary>
    internal static void bwy(CDVDRecordingWizardSheet* f, [MarshalAs(UnmanagedType.U1)] bool state)
    {
        *(bool*)((nint)f - 172 + 204) = state;
    }

    /// <summary>
    /// Reads the byte that bwy writes. Any nonzero value counts as true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bwz(CDVDRecordingWizardSheet* f)
    {
        bool p = *(byte*)((nint)f - 172 + 204) != 0;
        return p;
    }

    /// <summary>
    /// Error flag byte at sheet offset 205, reached through the same 172-byte adjustment.
    /// </summary>
    internal static void wizardSheetSetHasErrors(CDVDRecordingWizardSheet* f, [MarshalAs(UnmanagedType.U1)] bool hasErrors)
    {
        *(bool*)((nint)f - 172 + 205) = hasErrors;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool wizardSheetHasErrors(CDVDRecordingWizardSheet* f)
    {
        bool p = *(byte*)((nint)f - 172 + 205) != 0;
        return p;
    }

    /// <summary>
    /// Writes the byte at sheet offset 206, next to the error flag.
    /// </summary>
    internal static void bxc(CDVDRecordingWizardSheet* f, [MarshalAs(UnmanagedType.U1)] bool hasErrors)
    {
        *(bool*)((nint)f - 172 + 206) = hasErrors;
    }

    /// <summary>
    /// Reads the byte at sheet offset 206 that bxc writes.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool bxd(CDVDRecordingWizardSheet* f)
    {
        bool p = *(byte*)((nint)f - 172 + 206) != 0;
        return p;
    }

    /// <summary>
    /// Handles the end of recording for the sheet.
    /// </summary>
    internal static void wizardSheetOnRecordingFinished(CDVDRecordingWizardSheet* f)
    {
        // Once shutdown has begun, neither the lock state nor the page is touched.
        if (hasShutdownStarted())
        {
            return;
        }

        // Leaves locked mode first, so the move to the next page happens with the sheet unlocked.
        // On the last page no move happens.
        wizardSheetLeaveLockedMode((CDVDRecordingWizardSheet*)((nint)f - 172));
        wizardSheetMoveNextUnlessLastPage((CDVDRecordingWizardSheet*)((nint)f - 172));
    }

    /// <summary>
    /// Enters locked mode on the sheet, using the same 172-byte step back;
    /// wizardSheetOnRecordingFinished later leaves it.
    /// </summary>
    internal static void wizardSheetOnRecordingStarted(CDVDRecordingWizardSheet* f)
    {
        wizardSheetEnterLockedMode((CDVDRecordingWizardSheet*)((nint)f - 172));
    }

    /// <summary>
    /// The sheet's track-progress notifier is embedded at offset 212. Add and remove both go to
    /// that same notifier.
    /// </summary>
    internal static void wizardSheetAddTrackConversionProgressListener(CDVDRecordingWizardSheet* f, ITrackConversionProgressListener* pListener)
    {
        cTrackConversionProgressNotifierAddListener((CTrackConversionProgressNotifier*)((nint)f + 212), pListener);
    }

    internal static void wizardSheetRemoveTrackConversionProgressListener(CDVDRecordingWizardSheet* f, ITrackConversionProgressListener* pListener)
    {
        cTrackConversionProgressNotifierRemoveListener((CTrackConversionProgressNotifier*)((nint)f + 212), pListener);
    }

    /// <summary>
    /// Only destroys the path string it receives. The sheet and the rectangle are not read.
    /// </summary>
    internal static void wizardSheetShowPreview(CDVDRecordingWizardSheet* f, ATL.CString* trackFilePath, CRect videoWindowRect)
    {
        destroyCString(trackFilePath);
    }

    /// <summary>
    /// Like wizardSheetShowPreview, this only destroys the passed string.
    /// </summary>
    internal static void bxq(CDVDRecordingWizardSheet* f, ATL.CString* trackFilePath)
    {
        destroyCString(trackFilePath);
    }

    /// <summary>
    /// Returns the dialog runtime class as the base for the full-screen dialog.
    /// </summary>
    internal static CRuntimeClass* fullScreenDlgGetBaseClass()
    {
        CRuntimeClass* f = getDialogThisClass();
        return f;
    }

    internal static AFX_MSGMAP* fullScreenDlgGetMessageMap(CFullScreenDlg* f)
    {
        AFX_MSGMAP* p = fullScreenDlgGetThisMessageMap();
        return p;
    }

    /// <summary>
    /// Receives a pointer 168 bytes into the dialog. The window handle at dialog offset 32 must be
    /// nonzero and must still name an existing window.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool fullScreenDlgIsWindowValid(CFullScreenDlg* f)
    {
        bool p;
        // The zero check runs before IsWindow, so a dialog whose handle was never created is
        // rejected without the system call.
        if (*(int*)((nint)f - 168 + 32) != 0 && IsWindow(*(int*)((nint)f - 168 + 32)) != 0)
        {
            p = true;
        }
        else
        {
            p = false;
        }

        return p;
    }

    /// <summary>
    /// Sets up the full-screen dialog: base dialog initialization, a solid brush in the configured
    /// background colour attached to the brush object at offset 172, then maximizing the window.
    /// </summary>
    internal static int fullScreenDlgOnInitDialog(CFullScreenDlg* f)
    {
        int p;
        dialogOnInitDialog((CDialog*)f);
        nint hr = (nint)f + 172;
        uint t = fullScreenDlgBackgroundColor;
        // The brush is created here and attached, so the brush object at offset 172 owns it from
        // now on. fullScreenDlgOnDestroy deletes it.
        gdiObjectAttach((CGdiObject*)hr, (void*)CreateSolidBrush(t));
        fullScreenDlgMaximize(f);
        // Returning 1 from dialog initialization leaves focus placement to the system.
        p = 1;
        return p;
    }

    /// <summary>
    /// The brush is deleted before the base destroy handling, which pairs it with the creation in
    /// fullScreenDlgOnInitDialog.
    /// </summary>
    internal static void fullScreenDlgOnDestroy(CFullScreenDlg* f)
    {
        gdiObjectDeleteObject((CGdiObject*)((nint)f + 172));
        cwndOnDestroy((CWnd*)f);
    }

    /// <summary>
    /// Empty body, so calling it has no effect.
    /// </summary>
    internal static void byf(CFullScreenDlg* f)
    {
    }

    /// <summary>
    /// Empty body, so calling it has no effect.
    /// </summary>
    internal static void byg(CFullScreenDlg* f)
    {
    }

    /// <summary>
    /// Returns the same background brush for every control and every colour type, so all controls
    /// paint with the dialog's fill colour. The other arguments are not read.
    /// </summary>
    internal static HBRUSH__* fullScreenDlgOnCtlColor(CFullScreenDlg* f, CDC* pDC, CWnd* pWnd, uint nCtlColor)
    {
        CBrush* hr = (CBrush*)((nint)f + 172);
        int ar;
        if (hr == null)
        {
            ar = 0;
        }
        else
        {
            // The brush handle is read from offset 4 of the brush object.
            ar = *(int*)((nint)hr + 4);
        }

        HBRUSH__* t = (HBRUSH__*)ar;
        return t;
    }

    /// <summary>
    /// Empty body, so calling it has no effect.
    /// </summary>
    internal static void byk(CObject* f)
    {
    }

    /// <summary>
    /// Runs the reader's worker thread and waits for it to finish, then returns the
    /// frames-per-second value the thread left at offset 104.
    /// </summary>
    internal static double wndFPSReaderMeasureFps(CWndFPSReader* f)
    {
        int p;
        // If the thread cannot be started, 0.0 is returned and offset 104 is not read.
        if (!wndFPSReaderStartThread(f))
        {
            double t = 0.0d;
            return t;
        }

        p = 0;
        // Polls every 10 ms, and p counts the milliseconds slept. Example: after 501 sleeps p is
        // 5010, which exceeds 5000.
        while (isThreadActive((CTThreadObject*)f))
        {
            // Past roughly five seconds a stop is requested. The request is repeated on every
            // later poll until the thread is no longer active.
            if (p > 5000)
            {
                cTThreadObjectStop((CTThreadObject*)f);
            }

            Sleep(10u);
            p = p + 10;
        }

        // Read only after the thread has ended, so its final value is returned.
        double fps = *(double*)((nint)f + 104);
        return fps;
    }

    /// <summary>
    /// Erases the map's contents through its head node, using the map object as both value holder
    /// and allocator.
    /// </summary>
    internal static void destroyCStringMapB(std.CStringMapB* f)
    {
        std.CStringMapBVal* p = (std.CStringMapBVal*)f;
        eraseCStringMapBHead(p, (std.CStringMapBAllocator*)f);
    }

    /// <summary>
    /// Starts the worker thread, then subscribes the connector's two embedded listener interfaces
    /// to the shared progress reporter. The track listener is at offset 56 and the session listener
    /// at offset 60.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cPPQConnectorConnect(CPPQConnector* f)
    {
        bool ar;
        // When thread creation fails, no listeners are registered and false is returned.
        if (!cPPQConnectorStartThread(f))
        {
            ar = false;
            return ar;
        }

        // The reporter is fetched again before each registration. Both registrations target the
        // reporter that the getter returns.
        CConversionProgressReporter* trackReporter = getConversionProgressReporter();
        CPPQConnector* t;
        if (f != null)
        {
            t = (CPPQConnector*)((nint)f + 56);
        }
        else
        {
            t = (CPPQConnector*)0;
        }

        cConversionProgressReporterAddTrackProgressListener(trackReporter, (ITrackConversionProgressListener*)t);
        CConversionProgressReporter* sessionReporter = getConversionProgressReporter();
        CPPQConnector* sessionListener;
        if (f != null)
        {
            sessionListener = (CPPQConnector*)((nint)f + 60);
        }
        else
        {
            sessionListener = (CPPQConnector*)0;
        }

        cConversionProgressReporterAddSessionListener(sessionReporter, (IConversionSessionListener*)sessionListener);
        ar = true;
        return ar;
    }

    /// <summary>
    /// Undoes cPPQConnectorConnect in reverse order: both listeners are removed from the reporter
    /// before the thread is stopped.
    /// </summary>
    internal static void cPPQConnectorDisconnect(CPPQConnector* f)
    {
        CConversionProgressReporter* trackReporter = getConversionProgressReporter();
        CPPQConnector* t;
        if (f != null)
        {
            t = (CPPQConnector*)((nint)f + 56);
        }
        else
        {
            t = (CPPQConnector*)0;
        }

        // Removes exactly the interface addresses at offsets 56 and 60 that cPPQConnectorConnect
        // added.
        cConversionProgressReporterRemoveTrackProgressListener(trackReporter, (ITrackConversionProgressListener*)t);
        CConversionProgressReporter* sessionReporter = getConversionProgressReporter();
        CPPQConnector* by;
        if (f != null)
        {
            by = (CPPQConnector*)((nint)f + 60);
        }
        else
        {
            by = (CPPQConnector*)0;
        }

        cConversionProgressReporterRemoveSessionListener(sessionReporter, (IConversionSessionListener*)by);
        cPPQConnectorStopThread(f);
    }

    /// <summary>
    /// cTThreadObjectCreate returning -1 means the thread was not created. Otherwise the priority
    /// is set to -2, and only then is the thread resumed.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cPPQConnectorStartThread(CPPQConnector* f)
    {
        bool p;
        if (cTThreadObjectCreate((CTThreadObject*)f) == -1)
        {
            p = false;
        }
        else
        {
            cTThreadObjectSetPriority((CTThreadObject*)f, unchecked((int)0xFFFFFFFE));
            cTThreadObjectResume((CTThreadObject*)f);
            p = true;
        }

        return p;
    }

    /// <summary>
    /// Does nothing if the thread is not active. Otherwise it requests a stop and calls resume
    /// repeatedly while resume returns a value above 1. It then sleeps in 10 ms steps until the
    /// thread is no longer active, so the thread has ended when this returns.
    /// </summary>
    internal static void cPPQConnectorStopThread(CPPQConnector* f)
    {
        if (isThreadActive((CTThreadObject*)f))
        {
            cTThreadObjectStop((CTThreadObject*)f);
            // The loop has an empty body. It exists only to keep calling resume while it returns
            // more than 1.
            while (cTThreadObjectResume((CTThreadObject*)f) > 1u)
            {
            }

            while (isThreadActive((CTThreadObject*)f))
            {
                Sleep(10u);
            }
        }
    }

    /// <summary>
    /// Receives a pointer 52 bytes into the connector. It steps back to the connector start and
    /// then forward to the track listener at offset 56, which is net f+4.
    /// </summary>
    internal static ITrackConversionProgressListener* cPPQConnectorGetTrackConversionProgressListener(CPPQConnector* f)
    {
        ITrackConversionProgressListener* p = (ITrackConversionProgressListener*)((nint)f - 52);
        nint t;
        if (p != null)
        {
            // Null is returned only when the adjusted connector pointer is null.
            t = (nint)f - 52 + 56;
        }
        else
        {
            t = 0;
        }

        return (ITrackConversionProgressListener*)t;
    }

    /// <summary>
    /// Erases the A map's contents through its head node, as destroyCStringMapB does for the B map.
    /// </summary>
    internal static void destroyCStringMapA(std.CStringMapA* f)
    {
        std.CStringMapAVal* p = (std.CStringMapAVal*)f;
        eraseCStringMapAHead(p, (std.CStringMapAAllocator*)f);
    }

    /// <summary>
    /// Only destroys the passed path string. The rectangle and the connector are not read.
    /// </summary>
    internal static void cPPQConnectorTrackSetVideoWindowRect(CPPQConnector* f, ATL.CString* trackFilePath, CRect videoWindowRect)
    {
        destroyCString(trackFilePath);
    }

    /// <summary>
    /// Frees every node of the map and leaves it empty but usable. The head node's three links
    /// point back at the head, and the size field at offset 4 of the value holder becomes 0.
    /// </summary>
    internal static void clearCStringMapB(std.CStringMapBTree* f)
    {
        std.CStringMapBVal* ar = (std.CStringMapBVal*)f;
        // The value holder begins with the head node pointer. The head's link at offset 4 holds
        // the root.
        std.CStringMapBNode* p = (std.CStringMapBNode*)*(int*)ar;
        int root = *(int*)((nint)p + 4);
        std.CStringMapBTree* tree = f;
        std.CStringMapBNode* t = (std.CStringMapBNode*)root;
        // Byte 13 of a node is nonzero only for the head sentinel, so the loop stops when it
        // reaches the head. The right subtree at offset 8 is freed recursively, and the walk then
        // continues down the left link at offset 0.
        while (*(sbyte*)((nint)t + 13) == 0)
        {
            eraseCStringMapB(ar, (std.CStringMapBAllocator*)tree, (std.CStringMapBNode*)*(int*)((nint)t + 8));
            std.CStringMapBNode* by;
            std.CStringMapBNode** @do = (std.CStringMapBNode**)t;
            by = t;
            t = (std.CStringMapBNode*)*(int*)@do;
            freeCStringMapBNode((std.CStringMapBAllocator*)tree, by);
        }

        *(int*)((nint)p + 4) = (int)p;
        *(int*)p = (int)p;
        *(int*)((nint)p + 8) = (int)p;
        *(int*)((nint)ar + 4) = 0;
    }

    /// <summary>
    /// Frees the subtree rooted at _Rootnode. Recursion follows right children, and left children
    /// are handled by the loop. Passing the head sentinel frees nothing.
    /// </summary>
    internal static void eraseCStringMapB(std.CStringMapBVal* f, std.CStringMapBAllocator* _Al, std.CStringMapBNode* _Rootnode)
    {
        while (*(sbyte*)((nint)_Rootnode + 13) == 0)
        {
            eraseCStringMapB(f, _Al, (std.CStringMapBNode*)*(int*)((nint)_Rootnode + 8));
            std.CStringMapBNode* p;
            std.CStringMapBNode** t = (std.CStringMapBNode**)_Rootnode;
            p = _Rootnode;
            // The left link is read before the node is freed, because it cannot be read
            // afterwards.
            _Rootnode = (std.CStringMapBNode*)*(int*)t;
            freeCStringMapBNode(_Al, p);
        }
    }

    /// <summary>
    /// Makes a sentinel head for an empty map: one node whose left, parent and right links all
    /// point to itself. Bytes 12 and 13 are set to 1, and byte 13 is what the erase and lookup
    /// helpers test to recognize the head.
    /// </summary>
    internal static std.CStringMapANode* buyCStringMapAHeadNode(std.CStringMapAAllocator* _Al)
    {
        std.CStringMapANode* f = allocateCStringMapANodes(_Al, 1u);
        std.CStringMapANode** ar = (std.CStringMapANode**)((nint)f + 4);
        std.CStringMapANode** hr = (std.CStringMapANode**)((nint)f + 8);
        std.CStringMapANode* p = f;
        std.CStringMapANode** t = (std.CStringMapANode**)p;
        *(int*)t = (int)p;
        *(int*)ar = (int)p;
        *(int*)hr = (int)p;
        *(sbyte*)((nint)f + 12) = 1;
        *(sbyte*)((nint)f + 13) = 1;
        std.CStringMapANode* node = f;
        return node;
    }

    /// <summary>
    /// Same sentinel construction as buyCStringMapAHeadNode, for the B map.
    /// </summary>
    internal static std.CStringMapBNode* buyCStringMapBHeadNode(std.CStringMapBAllocator* _Al)
    {
        std.CStringMapBNode* f = allocateCStringMapBNodes(_Al, 1u);
        std.CStringMapBNode** ar = (std.CStringMapBNode**)((nint)f + 4);
        std.CStringMapBNode** hr = (std.CStringMapBNode**)((nint)f + 8);
        std.CStringMapBNode* p = f;
        std.CStringMapBNode** t = (std.CStringMapBNode**)p;
        *(int*)t = (int)p;
        *(int*)ar = (int)p;
        *(int*)hr = (int)p;
        *(sbyte*)((nint)f + 12) = 1;
        *(sbyte*)((nint)f + 13) = 1;
        std.CStringMapBNode* node = f;
        return node;
    }

    /// <summary>
    /// Allocates room for _Count nodes of 24 bytes each. Sizes of 4096 bytes or more take the
    /// aligned path, and zero nodes give null.
    /// </summary>
    internal static std.CStringMapANode* allocateCStringMapANodes(std.CStringMapAAllocator* f, uint _Count)
    {
        // 178956970 nodes is the largest count whose byte size, 4294967280, still fits in 32 bits.
        // Any larger count throws before the multiply can wrap.
        if (_Count > 178956970u)
        {
            _Throw_bad_array_new_length();
        }

        uint p = _Count * 24u;
        void* t;
        // Example: 171 nodes need 4104 bytes and take the aligned path, while 1 node needs 24
        // bytes and uses plain new.
        if (p >= 4096u)
        {
            t = AllocateAligned(p);
        }
        else
        {
            if (p != 0u)
            {
                t = @new(p);
            }
            else
            {
                t = (void*)0;
            }
        }

        std.CStringMapANode* ar = (std.CStringMapANode*)t;
        return ar;
    }

    /// <summary>
    /// Same size limit and allocation choice as allocateCStringMapANodes, for B-map nodes.
    /// </summary>
    internal static std.CStringMapBNode* allocateCStringMapBNodes(std.CStringMapBAllocator* f, uint _Count)
    {
        if (_Count > 178956970u)
        {
            _Throw_bad_array_new_length();
        }

        uint p = _Count * 24u;
        void* t;
        if (p >= 4096u)
        {
            t = AllocateAligned(p);
        }
        else
        {
            if (p != 0u)
            {
                t = @new(p);
            }
            else
            {
                t = (void*)0;
            }
        }

        std.CStringMapBNode* ar = (std.CStringMapBNode*)t;
        return ar;
    }

    /// <summary>
    /// Releases the container's storage through its tidy routine.
    /// </summary>
    internal static void destroyContainerB(std.ContainerB* f)
    {
        tidyContainerB((std.ContainerBVal*)f);
    }

    internal static void destroyContainerA(std.ContainerA* f)
    {
        tidyContainerA((std.ContainerAVal*)f);
    }

    /// <summary>
    /// Decides whether a found lower bound already holds the key. The bound must not be the head
    /// sentinel, and the key must not be less than the bound's key at node offset 16. Given the
    /// bound is not less than the key, this means the two keys are equal.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isLowerBoundDuplicateCStringMapA(std.CStringMapATree* f, std.CStringMapANode* _Bound, ATL.CString* _Keyval)
    {
        bool t;
        if (*(sbyte*)((nint)_Bound + 13) == 0)
        {
            std.CStringMapANode* ar;
            ar = (std.CStringMapANode*)((nint)_Bound + 16);
            int by;
            // Example: key "b" with bound key "b" compares as not less, so the result is true. Key
            // "a" against "b" is less, so the result is false.
            if (cStringCompare(_Keyval, simpleStringGetString((ATL.CSimpleString*)ar)) < 0)
            {
                by = 1;
            }
            else
            {
                by = 0;
            }

            if ((byte)by == 0)
            {
                t = true;
                return t;
            }
        }

        t = false;
        return t;
    }

    /// <summary>
    /// Frees the subtree of an A map in the same right-recursive, left-iterative way as
    /// eraseCStringMapB.
    /// </summary>
    internal static void eraseCStringMapA(std.CStringMapAVal* f, std.CStringMapAAllocator* _Al, std.CStringMapANode* _Rootnode)
    {
        while (*(sbyte*)((nint)_Rootnode + 13) == 0)
        {
            eraseCStringMapA(f, _Al, (std.CStringMapANode*)*(int*)((nint)_Rootnode + 8));
            std.CStringMapANode* p;
            std.CStringMapANode** t = (std.CStringMapANode**)_Rootnode;
            p = _Rootnode;
            _Rootnode = (std.CStringMapANode*)*(int*)t;
            freeCStringMapANode(_Al, p);
        }
    }

    /// <summary>
    /// Same equal-key test as isLowerBoundDuplicateCStringMapA, for the B map.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool isLowerBoundDuplicateCStringMapB(std.CStringMapBTree* f, std.CStringMapBNode* _Bound, ATL.CString* _Keyval)
    {
        bool t;
        if (*(sbyte*)((nint)_Bound + 13) == 0)
        {
            std.CStringMapBNode* ar;
            ar = (std.CStringMapBNode*)((nint)_Bound + 16);
            int by;
            if (cStringCompare(_Keyval, simpleStringGetString((ATL.CSimpleString*)ar)) < 0)
            {
                by = 1;
            }
            else
            {
                by = 0;
            }

            if ((byte)by == 0)
            {
                t = true;
                return t;
            }
        }

        t = false;
        return t;
    }

    /// <summary>
    /// Reports no status: both strings are emptied and the progress is set to -1.
    /// </summary>
    internal static void cJobGetStatus(IPostProcessingQueue.CJob* f, ATL.CString* statusText, ATL.CString* tooltipText, int* iProgressPercent)
    {
        simpleStringEmpty((ATL.CSimpleString*)statusText);
        simpleStringEmpty((ATL.CSimpleString*)tooltipText);
        *iProgressPercent = -1;
    }

    /// <summary>
    /// SUCCESS_WITH_ERRORS maps to 2, SUCCESS to 1 and FAILED to 3. Any other input keeps the
    /// initial value 0.
    /// </summary>
    internal static ConverterDefs.EConversionResults toEConversionResults(CONVERSION_RESULT conversionResult)
    {
        ConverterDefs.EConversionResults f = (ConverterDefs.EConversionResults)0;
        ConverterDefs.EConversionResults result;
        switch (conversionResult)
        {
            case CONVERSION_RESULT.SUCCESS_WITH_ERRORS:
            {
                f = (ConverterDefs.EConversionResults)2;
                break;
            }

            case CONVERSION_RESULT.SUCCESS:
            {
                f = (ConverterDefs.EConversionResults)1;
                break;
            }

            case CONVERSION_RESULT.FAILED:
            {
                f = (ConverterDefs.EConversionResults)3;
                break;
            }
        }

        result = f;
        return result;
    }

    /// <summary>
    /// The three listed proxies map to 0, 1 and 2 in case order. Any other proxy value yields -1.
    /// </summary>
    internal static ConverterDefs.EPlayer toEPlayer(PLAYER_PROXY playerProxy)
    {
        ConverterDefs.EPlayer f = (ConverterDefs.EPlayer)(-1);
        ConverterDefs.EPlayer result;
        switch (playerProxy)
        {
            case PLAYER_PROXY.WMP:
            {
                f = (ConverterDefs.EPlayer)0;
                break;
            }

            case PLAYER_PROXY.ARCADE:
            {
                f = (ConverterDefs.EPlayer)1;
                break;
            }

            case PLAYER_PROXY.TORMERA:
            {
                f = (ConverterDefs.EPlayer)2;
                break;
            }
        }

        result = f;
        return result;
    }

    /// <summary>
    /// Stores the duration as given at item offset 28.
    /// </summary>
    internal static void cPPQItemSetRecordedDuration(CPPQItem* f, int recordedDuration)
    {
        *(int*)((nint)f + 28) = recordedDuration;
    }

    /// <summary>
    /// Once set, the canceled flag at offset 571 is never cleared here, because passing false
    /// leaves it unchanged.
    /// </summary>
    internal static void cPPQItemSetWasCanceled(CPPQItem* f, [MarshalAs(UnmanagedType.U1)] bool wasCanceled)
    {
        if (wasCanceled)
        {
            *(sbyte*)((nint)f + 571) = 1;
        }
    }

    /// <summary>
    /// Finished flag at offset 569. It is read by ccf and cPPQItemIsPending.
    /// </summary>
    internal static void cPPQItemSetIsFinished(CPPQItem* f, [MarshalAs(UnmanagedType.U1)] bool isFinished)
    {
        *(bool*)((nint)f + 569) = isFinished;
    }

    /// <summary>
    /// Failure flag at offset 570. It is read by cPPQItemIsPending.
    /// </summary>
    internal static void cPPQItemSetFailedInPpq(CPPQItem* f, [MarshalAs(UnmanagedType.U1)] bool failedInPpq)
    {
        *(bool*)((nint)f + 570) = failedInPpq;
    }

    /// <summary>
    /// Reads the byte at offset 568, which ccj sets.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cce(CPPQItem* f)
    {
        bool p = *(byte*)((nint)f + 568) != 0;
        return p;
    }

    /// <summary>
    /// True only when both the byte at offset 568 and the finished flag at 569 are set.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ccf(CPPQItem* f)
    {
        bool p;
        if (*(byte*)((nint)f + 568) != 0 && *(byte*)((nint)f + 569) != 0)
        {
            p = true;
        }
        else
        {
            p = false;
        }

        return p;
    }

    /// <summary>
    /// An item is pending while it is neither finished (offset 569) nor failed (offset 570).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cPPQItemIsPending(CPPQItem* f)
    {
        bool p;
        if (*(byte*)((nint)f + 569) == 0 && *(byte*)((nint)f + 570) == 0)
        {
            p = true;
        }
        else
        {
            p = false;
        }

        return p;
    }

    /// <summary>
    /// Sets the byte at offset 568. Nothing in this code clears it.
    /// </summary>
    internal static void ccj(CPPQItem* f)
    {
        *(sbyte*)((nint)f + 568) = 1;
    }

    /// <summary>
    /// Always returns false, whatever the item state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cck(CPPQItem* f)
    {
        bool p = false;
        return p;
    }

    /// <summary>
    /// Always returns false, whatever the item state.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ccl(CPPQItem* f)
    {
        bool p = false;
        return p;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cPPQItemWasCanceled(CPPQItem* f)
    {
        bool p = *(byte*)((nint)f + 571) != 0;
        return p;
    }

    /// <summary>
    /// Same as calling cPPQItemSetIsFinished with true.
    /// </summary>
    internal static void cPPQItemMarkFinished(CPPQItem* f)
    {
        cPPQItemSetIsFinished(f, true);
    }

    /// <summary>
    /// A nonzero byte at item offset 12 or 496 makes the item not ready. Otherwise readiness needs
    /// ccq to pass and byte 452 of the finalization data to be zero.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cPPQItemIsReadyForFinalization(CPPQItem* f, CTrackFinalizationData* finalizationData)
    {
        bool p;
        if (*(byte*)((nint)f + 12) != 0)
        {
            p = false;
        }
        else if (*(byte*)((nint)f + 496) != 0)
        {
            p = false;
        }
        else
        {
            // The && skips reading byte 452 when ccq already fails.
            p = ccq(f, finalizationData) && *(byte*)((nint)finalizationData + 452) == 0;
        }

        return p;
    }

    /// <summary>
    /// The item is not read. Only byte 454 of the finalization data decides the result, and zero
    /// means true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ccq(CPPQItem* f, CTrackFinalizationData* finalizationData)
    {
        bool p = *(byte*)((nint)finalizationData + 454) == 0;
        return p;
    }

    /// <summary>
    /// The first word of the interchange object holds a GCHandle value. The handle is rebuilt from
    /// it and its target is returned as the tag collection.
    /// </summary>
    [SecuritySafeCritical]
    internal static MediaManager.Tagging.TagsCollection tagsCollectionInterchangeGetTagsCollection(TagsCollectionInterchange* f)
    {
        MediaManager.Tagging.TagsCollection p = (MediaManager.Tagging.TagsCollection)((System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)f)).Target;
        return p;
    }

    /// <summary>
    /// Writes or reads the picture-tag array's count, then its elements. The data pointer is at
    /// offset 4 and the element count at offset 8.
    /// </summary>
    internal static void pictureTagArraySerialize(CPictureTagArgs* f, CArchive* archive)
    {
        int t;
        // Bit 0 of the archive mode at offset 24 set means loading, and clear means storing.
        if ((*(int*)((nint)archive + 24) & 1) == 0)
        {
            t = 1;
        }
        else
        {
            t = 0;
        }

        if (t != 0)
        {
            archiveWriteCount(archive, (uint)(*(int*)((nint)f + 8)));
        }
        else
        {
            // When loading, the array is resized to the stored count before the element pointer
            // and count are read below. A resize may move the data, so this order matters.
            uint p = archiveReadCount(archive);
            pictureTagArraySetSize(f, (int)p, -1);
        }

        serializePictureTagElements(archive, (RSTagLib.CPictureTag*)*(int*)((nint)f + 4), *(int*)((nint)f + 8));
    }

    /// <summary>
    /// Copies nCount 24-byte elements to or from the archive as raw bytes, in chunks.
    /// </summary>
    internal static void serializePictureTagElements(CArchive* ar, RSTagLib.CPictureTag* pElements, int nCount)
    {
        int @if;
        // A null buffer is accepted only when there are no elements to copy.
        if (nCount != 0 && pElements == null)
        {
            @if = 0;
        }
        else
        {
            @if = 1;
        }

        uint @in;
        int @is = @if;
        if (@is == 0)
        {
            AfxThrowInvalidArgException();
        }

        int on;
        if ((*(int*)((nint)ar + 24) & 1) == 0)
        {
            on = 1;
        }
        else
        {
            on = 0;
        }

        if (on != 0)
        {
            uint p = (uint)nCount;
            RSTagLib.CPictureTag* @do = pElements;
            while (p > 0u)
            {
                uint @or;
                // Chunks are capped at 89478485 elements, which is 2147483640 bytes and still fits
                // a signed 32-bit size. Example: 100000000 elements go as one full chunk followed
                // by a chunk of 10521515.
                if (p < 89478485u)
                {
                    @or = p;
                }
                else
                {
                    @or = 89478485u;
                }

                uint by = @or;
                archiveWrite(ar, (void*)@do, by * 24u);
                p = p - by;
                @do = (RSTagLib.CPictureTag*)((nint)@do + (int)(by * 24u));
            }
        }
        else
        {
            uint f = (uint)nCount;
            RSTagLib.CPictureTag* @as = pElements;
            while (f > 0u)
            {
                uint @add;
                if (f < 89478485u)
                {
                    @add = f;
                }
                else
                {
                    @add = 89478485u;
                }

                uint t = @add;
                uint hr = t * 24u;
                @in = archiveRead(ar, (void*)@as, hr);
                // A short read means the archive ran out of data, so an archive exception is
                // thrown.
                if (@in != hr)
                {
                    AfxThrowArchiveException(3, 0);
                }

                f = f - t;
                @as = (RSTagLib.CPictureTag*)((nint)@as + (int)(t * 24u));
            }
        }
    }

    /// <summary>
    /// Resolves the GCHandle stored in the object's first word to the managed media-file sequence
    /// it references.
    /// </summary>
    [SecuritySafeCritical]
    internal static IEnumerable<MediaManager.Model.MediaFile> cPersistObjectsGetMediaFiles(CPersistObjects* f)
    {
        IEnumerable<MediaManager.Model.MediaFile> p = (IEnumerable<MediaManager.Model.MediaFile>)((System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)f)).Target;
        return p;
    }

    /// <summary>
    /// Frees the GCHandle stored in the first word, then zeroes the word so the same handle value
    /// is not freed twice through this object.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void cPersistObjectsFreeMediaFiles(CPersistObjects* f)
    {
        ((System.Runtime.InteropServices.GCHandle)new System.IntPtr(*(int*)f)).Free();
        *(int*)f = 0;
    }

    /// <summary>
    /// Tidies the container, passing the object as both value holder and allocator.
    /// </summary>
    internal static void destroyContainerC(std.ContainerC* f)
    {
        std.ContainerCVal* p = (std.ContainerCVal*)f;
        tidyContainerC(p, (std.ContainerCAllocator*)f);
    }

    /// <summary>
    /// Stores the two service pointers at offsets 12 and 16 without using them here.
    /// </summary>
    internal static void cConversionProgressReporterInit(CConversionProgressReporter* f, ITormeraManager* pTormeraManager, IConverterFeatures* pITormeraFeatures)
    {
        *(int*)((nint)f + 12) = (int)pTormeraManager;
        *(int*)((nint)f + 16) = (int)pITormeraFeatures;
    }

    /// <summary>
    /// Zeroes every session counter, duration and speed field before a new session starts. Listener
    /// lists and service pointers are left as they are.
    /// </summary>
    internal static void cConversionProgressReporterReset(CConversionProgressReporter* f)
    {
        *(int*)((nint)f + 256) = 0;
        *(int*)((nint)f + 260) = 0;
        *(int*)((nint)f + 264) = 0;
        *(int*)((nint)f + 268) = 0;
        *(int*)((nint)f + 272) = 0;
        *(int*)((nint)f + 280) = 0;
        *(int*)((nint)f + 284) = 0;
        *(double*)((nint)f + 304) = 0.0d;
        *(int*)((nint)f + 288) = 0;
        *(sbyte*)((nint)f + 292) = 0;
        *(int*)((nint)f + 296) = 0;
        *(double*)((nint)f + 312) = 0.0d;
        *(double*)((nint)f + 320) = 0.0d;
        *(int*)((nint)f + 276) = 0;
    }

    /// <summary>
    /// Session listeners live in the notifier at offset 20.
    /// </summary>
    internal static void cConversionProgressReporterAddSessionListener(CConversionProgressReporter* f, IConversionSessionListener* pListener)
    {
        cConversionSessionNotifierAddListener((CConversionSessionNotifier*)((nint)f + 20), pListener);
    }

    internal static void cConversionProgressReporterRemoveSessionListener(CConversionProgressReporter* f, IConversionSessionListener* pListener)
    {
        cConversionSessionNotifierRemoveListener((CConversionSessionNotifier*)((nint)f + 20), pListener);
    }

    /// <summary>
    /// Total-progress listeners live in the notifier at offset 60. Every session-progress report
    /// below goes to them.
    /// </summary>
    internal static void cConversionProgressReporterAddTotalProgressListener(CConversionProgressReporter* f, ITotalConversionProgressListener* pListener)
    {
        cTotalConversionProgressNotifierAddListener((CTotalConversionProgressNotifier*)((nint)f + 60), pListener);
    }

    internal static void cConversionProgressReporterRemoveTotalProgressListener(CConversionProgressReporter* f, ITotalConversionProgressListener* pListener)
    {
        cTotalConversionProgressNotifierRemoveListener((CTotalConversionProgressNotifier*)((nint)f + 60), pListener);
    }

    /// <summary>
    /// Track-progress listeners live in the notifier at offset 104.
    /// </summary>
    internal static void cConversionProgressReporterAddTrackProgressListener(CConversionProgressReporter* f, ITrackConversionProgressListener* pListener)
    {
        cTrackConversionProgressNotifierAddListener((CTrackConversionProgressNotifier*)((nint)f + 104), pListener);
    }

    internal static void cConversionProgressReporterRemoveTrackProgressListener(CConversionProgressReporter* f, ITrackConversionProgressListener* pListener)
    {
        cTrackConversionProgressNotifierRemoveListener((CTrackConversionProgressNotifier*)((nint)f + 104), pListener);
    }

    /// <summary>
    /// Stores the preview pointer at offset 148.
    /// </summary>
    internal static void cConversionProgressReporterSetTrackRecordingPreview(CConversionProgressReporter* f, ITrackRecordingPreview* trackRecordingPreview)
    {
        *(int*)((nint)f + 148) = (int)trackRecordingPreview;
    }

    /// <summary>
    /// Ends a session in a fixed order. It stops the timer at offset 228 so no further ticks
    /// arrive, flushes pending progress, and tells session listeners and then total-progress
    /// listeners. Finally it clears the field at offset 364.
    /// </summary>
    internal static void cConversionProgressReporterEndSession(CConversionProgressReporter* f, [MarshalAs(UnmanagedType.U1)] bool shutdown, [MarshalAs(UnmanagedType.U1)] bool useVcdInstead)
    {
        cMultimediaTimerStop((CMultimediaTimer*)((nint)f + 228));
        cConversionProgressReporterFlushProgress(f);
        cConversionSessionNotifierOnSessionEnd((CConversionSessionNotifier*)((nint)f + 20), shutdown, useVcdInstead);
        cTotalConversionProgressNotifierOnSessionEnd((CTotalConversionProgressNotifier*)((nint)f + 60), shutdown, useVcdInstead);
        *(int*)((nint)f + 364) = 0;
    }

    /// <summary>
    /// Records the total duration (offset 288) and the track count (offset 272), then starts the
    /// timer. Listeners are told the session shape only after the timer is running.
    /// </summary>
    internal static void cConversionProgressReporterInitSessionProgress(CConversionProgressReporter* f, int trackCount, [MarshalAs(UnmanagedType.U1)] bool hasAllTrackDuration, int allTracksDuration, [MarshalAs(UnmanagedType.U1)] bool hasProtectedTracks)
    {
        *(int*)((nint)f + 288) = allTracksDuration;
        *(int*)((nint)f + 272) = trackCount;
        cMultimediaTimerStart((CMultimediaTimer*)((nint)f + 228));
        cTotalConversionProgressNotifierOnSessionProgressInit((CTotalConversionProgressNotifier*)((nint)f + 60), trackCount, hasAllTrackDuration, allTracksDuration, hasProtectedTracks);
    }

    /// <summary>
    /// Reports progress by duration: the processed amount (offsets 280 plus 284), an estimate of
    /// what remains, and the capture speed, which is recomputed and cached at offset 304.
    /// </summary>
    internal static void cConversionProgressReporterReportDuration(CConversionProgressReporter* f)
    {
        int p = *(int*)((nint)f + 280) + *(int*)((nint)f + 284);
        int t = *(int*)((nint)f + 288);
        // With nothing processed yet, the remaining estimate is simply the total, which avoids
        // dividing by zero.
        if (p > 0)
        {
            // The estimate scales the elapsed value at offset 296 by the ratio of unprocessed to
            // processed amount, using 32-bit integer arithmetic. Example: total 600, processed
            // 200, value 50 gives (400*50)/200 = 100.
            t = (*(int*)((nint)f + 288) - p) * *(int*)((nint)f + 296) / p;
        }

        *(double*)((nint)f + 304) = cConversionProgressReporterGetCaptureSpeed(f);
        cTotalConversionProgressNotifierOnSessionProgressUpdateDuration((CTotalConversionProgressNotifier*)((nint)f + 60), *(int*)((nint)f + 288), p, t, *(double*)((nint)f + 304));
    }

    /// <summary>
    /// Passes four counters to total-progress listeners as unsigned values, in the order of offsets
    /// 256, 260, 264 and 268.
    /// </summary>
    internal static void cConversionProgressReporterReportTracksCount(CConversionProgressReporter* f)
    {
        cTotalConversionProgressNotifierOnSessionProgressUpdateTracksCount((CTotalConversionProgressNotifier*)((nint)f + 60), (uint)(*(int*)((nint)f + 256)), (uint)(*(int*)((nint)f + 260)), (uint)(*(int*)((nint)f + 264)), (uint)(*(int*)((nint)f + 268)));
    }

    /// <summary>
    /// Sends the capture speed last cached by cConversionProgressReporterReportDuration. It does
    /// not recompute it.
    /// </summary>
    internal static void cConversionProgressReporterReportCaptureSpeed(CConversionProgressReporter* f)
    {
        cTotalConversionProgressNotifierOnSessionProgressUpdateCaptureSpeed((CTotalConversionProgressNotifier*)((nint)f + 60), *(double*)((nint)f + 304));
    }

    /// <summary>
    /// Updates the track counters for one finished track, then reports all four counters.
    /// </summary>
    internal static void cConversionProgressReporterCountFinishedTrack(CConversionProgressReporter* f, [MarshalAs(UnmanagedType.U1)] bool wasCancelled, CONVERSION_RESULT conversionResult)
    {
        // A canceled track counts only at offset 260. Any other track counts at offset 256, and a
        // failed one also counts at offset 268.
        if (wasCancelled)
        {
            *(int*)((nint)f + 260) = *(int*)((nint)f + 260) + 1;
        }
        else
        {
            *(int*)((nint)f + 256) = *(int*)((nint)f + 256) + 1;
            if (conversionResult == CONVERSION_RESULT.FAILED)
            {
                *(int*)((nint)f + 268) = *(int*)((nint)f + 268) + 1;
            }
        }

        *(int*)((nint)f + 264) = *(int*)((nint)f + 264) - 1;
        // Offset 264 has already been decremented once for this track whatever its outcome; for
        // example, 3 becomes 2 before the report goes out.
        cConversionProgressReporterReportTracksCount(f);
    }
}
