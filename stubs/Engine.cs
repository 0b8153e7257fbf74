// Stand-in for the conversion engine and its devices (capture, encode, VCD burner, DVD drive): given file paths, it reports to the registered listeners as the engine would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using TormeraComponents.MM;
using TormeraItems;

internal struct CMedia { }
internal struct CScreenEnhancementsDisabler { }
internal struct CRecordingSessionEnvironmentSetter { }
internal struct CSelfContainedHsdPlayer { }

public static unsafe class ConversionEngine
{
	private sealed class Track
	{
		internal int Path;
		internal bool HasVideo;
		internal bool IsProtected;
		internal bool IsAudioBook;
		internal bool IsReadable;
		internal int Duration;
	}

	private static readonly List<Track> tracks = new List<Track>();

	internal static readonly int Native = (int)Module1.@new(32u);

	public static event Action<int> NestedConvertSessionStarted;
	public static event Action NestedConvertSessionEnded;

	private static string extension(string path)
	{
		return Path.GetExtension(path).ToLowerInvariant();
	}

	private static int probeDuration(string path)
	{
		byte[] data = File.ReadAllBytes(path);
		string text = Encoding.ASCII.GetString(data);
		int at;
		if (extension(path) == ".wav" && (at = text.IndexOf("fmt ")) >= 0 && text.IndexOf("data") >= 0)
		{
			return BitConverter.ToInt32(data, text.IndexOf("data") + 4) / BitConverter.ToInt32(data, at + 16);
		}
		if ((at = text.IndexOf("mvhd")) >= 0)
		{
			return (int)(bigEndian(data, at + 20) / bigEndian(data, at + 16));
		}
		at = text.StartsWith("ID3") ? 10 + (data[6] << 21 | data[7] << 14 | data[8] << 7 | data[9]) : 0;
		while (at + 3 < data.Length && !(data[at] == 0xFF && (data[at + 1] & 0xE6) == 0xE2))
		{
			at++;
		}
		int[] bitrates = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320 };
		int bitrate = at + 3 < data.Length ? bitrates[Math.Min(data[at + 2] >> 4, 14)] * 1000 : 0;
		if (bitrate == 0)
		{
			throw new InvalidDataException(path);
		}
		return (int)((data.Length - at) * 8L / bitrate);
	}

	private static long bigEndian(byte[] data, int at)
	{
		return (long)(uint)(data[at] << 24 | data[at + 1] << 16 | data[at + 2] << 8 | data[at + 3]);
	}

	private static int[] listeners(int offset)
	{
		return Module1.listenersOf((int*)(Native + offset));
	}

	internal static void RaiseNestedConvertSessionStarted(int sessionId)
	{
		NestedConvertSessionStarted?.Invoke(sessionId);
	}

	internal static void RaiseNestedConvertSessionEnded()
	{
		NestedConvertSessionEnded?.Invoke();
	}

	public static void AddFiles(params string[] paths)
	{
		foreach (int listener in listeners(24))
		{
			Module1.OnFileAdditionStarted((ConverterTrackCollectionNative*)listener, false);
		}
		foreach (string path in paths)
		{
			Track track = new Track();
			track.Path = (int)Module1.@new(4u);
			Module1.constructCString((ATL.CString*)track.Path, path);
			track.HasVideo = Array.IndexOf(new[] { ".mp4", ".m4v", ".mov", ".avi", ".wmv" }, extension(path)) >= 0;
			track.IsAudioBook = Array.IndexOf(new[] { ".aa", ".aax", ".m4b" }, extension(path)) >= 0;
			track.IsProtected = Array.IndexOf(new[] { ".aa", ".aax", ".m4p" }, extension(path)) >= 0;
			try
			{
				track.Duration = probeDuration(path);
				track.IsReadable = true;
			}
			catch (Exception)
			{
				track.IsReadable = false;
			}
			tracks.Add(track);
			foreach (int listener in listeners(24))
			{
				Module1.OnTrackAdded((ConverterTrackCollectionNative*)listener, (ATL.CString*)track.Path, track.HasVideo, track.IsProtected, track.IsAudioBook, !track.HasVideo);
			}
		}
		foreach (int listener in listeners(24))
		{
			Module1.OnFileAdditionFinished((ConverterTrackCollectionNative*)listener);
		}
	}

	public static void RemoveFile(string path)
	{
		Track track = tracks.Find(t => new string(Module1.simpleStringGetString((ATL.CSimpleString*)t.Path)) == path);
		if (!tracks.Remove(track))
		{
			return;
		}
		foreach (int listener in listeners(24))
		{
			Module1.OnTrackRemoved((ConverterTrackCollectionNative*)listener, (ATL.CString*)track.Path);
		}
		Module1.destroyCString((ATL.CString*)track.Path);
	}

	public static void Clear()
	{
		foreach (int listener in listeners(24))
		{
			Module1.OnAllTracksProcessingStateReset((ConverterTrackCollectionNative*)listener);
			Module1.OnAllTracksRemoved((ConverterTrackCollectionNative*)listener);
		}
		foreach (Track track in tracks)
		{
			Module1.destroyCString((ATL.CString*)track.Path);
		}
		tracks.Clear();
	}

	private static void setProcessingState(Track track, ProcessingStateType state)
	{
		foreach (int listener in listeners(24))
		{
			Module1.OnTrackProcessingStateChanged((ConverterTrackCollectionNative*)listener, (ATL.CString*)track.Path, state);
		}
	}

	private static void statusText(CConversionProgressReporter* reporter, string text)
	{
		fixed (char* chars = text)
		{
			Module1.cConversionProgressReporterSetStatusText(reporter, chars);
		}
	}

	public static void Convert()
	{
		IMusicOrganizer organizer = MMHolder.MusicOrganizer;
		CConversionProgressReporter* reporter = Module1.getConversionProgressReporter();
		int sessionId = organizer.StartTormeraSession();
		int allTracksDuration = 0;
		foreach (Track track in tracks)
		{
			allTracksDuration += track.Duration;
		}
		Module1.cConversionProgressReporterBeginSession(reporter, sessionId, tracks.TrueForAll(t => t.IsAudioBook) ? ConvertSession.AudibleBook : ConvertSession.Nested);
		Module1.cConversionProgressReporterInitSessionProgress(reporter, tracks.Count, tracks.TrueForAll(t => t.IsReadable), allTracksDuration, tracks.Exists(t => t.IsProtected));
		ATL.CString* status = (ATL.CString*)Module1.@new(4u);
		int* rect = (int*)Module1.@new(16u);
		byte* captureStatus = (byte*)Module1.@new(160u);
		byte* frame = (byte*)Module1.@new(160u * 90u * 3u);
		for (int i = 0; i < tracks.Count; i++)
		{
			Track track = tracks[i];
			ATL.CString* path = (ATL.CString*)track.Path;
			int preview = *(int*)((byte*)reporter + 148);
			int[] progress = Module1.listenersOf((int*)Module1.cConverterTrackConversionProgressGlobalsGetGlobals());
			statusText(reporter, "Converting " + Path.GetFileName(new string(Module1.simpleStringGetString((ATL.CSimpleString*)path))) + " (" + (i + 1) + " of " + tracks.Count + ")");
			setProcessingState(track, ProcessingStateType.Processing);
			Module1.cConversionProgressReporterBeginTrack(reporter);
			Module1.constructCString(status, track.IsReadable ? "Converting" : "The file can't be read");
			foreach (int listener in progress)
			{
				Module1.trackStatusSetWrapper((ConverterTrackConversionProgressNative*)listener, path, !track.IsReadable, status);
			}
			Module1.destroyCString(status);
			if (preview != 0)
			{
				Module1.trackPreviewBeginWrapper((ConverterTrackConversionPreviewNative*)preview, path, track.HasVideo, track.IsProtected);
			}
			if (track.IsReadable)
			{
				foreach (int listener in progress)
				{
					Module1.trackProgressBeginWrapper((ConverterTrackConversionProgressNative*)listener, path, true, track.Duration, *(double*)(Native + 16), track.IsProtected, Module1.property_CppCAudioOptions_IsPerfectAudio(), 0);
					if (track.HasVideo)
					{
						rect[2] = 640;
						rect[3] = 360;
						Module1.trackSetVideoWindowRectWrapper((ConverterTrackConversionProgressNative*)listener, path, (CRect*)rect);
					}
				}
				if (preview != 0 && track.HasVideo)
				{
					Module1.trackFramePreviewPropertiesWrapper((ConverterTrackConversionPreviewNative*)preview, 160, 90, 3);
				}
				for (int converted = 1; converted <= track.Duration; converted++)
				{
					Thread.Sleep(250);
					Module1.cConversionProgressReporterSetTrackConvertedDuration(reporter, converted);
					foreach (int listener in progress)
					{
						Module1.trackProgressUpdateWrapper((ConverterTrackConversionProgressNative*)listener, path, converted);
					}
					if (preview != 0 && track.HasVideo)
					{
						for (int b = 0; b < 160 * 90 * 3; b++)
						{
							frame[b] = (byte)(converted * 16);
						}
						Module1.trackVideoFramePreviewWrapper((ConverterTrackConversionPreviewNative*)preview, frame, 160 * 90 * 3);
						*(double*)captureStatus = converted * 1000.0;
						*(double*)(captureStatus + 8) = 0.04;
						*(int*)(captureStatus + 16) = converted * 25;
						*(double*)(captureStatus + 48) = 25.0;
						*(double*)(captureStatus + 56) = 25.0;
						*(double*)(captureStatus + 64) = converted * 1000.0 - 40.0;
						*(int*)(captureStatus + 72) = 8;
						*(int*)(captureStatus + 76) = 8;
						*(double*)(captureStatus + 120) = 1.0;
						*(double*)(captureStatus + 128) = 1.0;
						Module1.trackPreviewVideoCaptureStatusUpdateWrapper((ConverterTrackConversionPreviewNative*)(preview + 4), (CVideoCaptureStatus*)captureStatus);
					}
				}
				foreach (int listener in progress)
				{
					Module1.trackProgressEndWrapper((ConverterTrackConversionProgressNative*)listener, path, false);
					Module1.trackStatusResetWrapper((ConverterTrackConversionProgressNative*)listener, path);
				}
			}
			if (preview != 0)
			{
				Module1.trackPreviewEndsWrapper((ConverterTrackConversionPreviewNative*)preview, false, !track.IsReadable, track.IsProtected);
			}
			Module1.cConversionProgressReporterEndTrack(reporter, false, track.IsReadable ? CONVERSION_RESULT.SUCCESS : CONVERSION_RESULT.FAILED);
			foreach (int listener in progress)
			{
				Module1.constructCString(status, path);
				Module1.trackConversionFinishedWrapper((ConverterTrackConversionProgressNative*)listener, status, track.IsProtected, track.HasVideo, Module1.ReadOption(Module1.property_CppCConvertFilesConfig_Instance(), "ProtectedVideoPlayer", 0) ? PLAYER_PROXY.TORMERA : PLAYER_PROXY.WMP);
			}
			setProcessingState(track, track.IsReadable ? ProcessingStateType.Processed : ProcessingStateType.Failed);
		}
		statusText(reporter, "Conversion finished");
		Module1.cConversionProgressReporterEndSession(reporter, Module1.property_CppCConvertFilesConfigImpl_ShutdownPcWhenFinished(Module1.property_CppCConvertFilesConfig_Instance()), false);
		organizer.EndTormeraSession(sessionId);
		Module1.op_delete(status);
		Module1.op_delete(rect);
		Module1.op_delete(captureStatus);
		Module1.op_delete(frame);
	}

	public static void BurnVcd()
	{
		IMusicOrganizer organizer = MMHolder.MusicOrganizer;
		int sessionId = organizer.StartTormeraSession();
		int[] vcdw = Module1.listenersOf((int*)Module1.cConverterVcdwGlobalGetGlobal());
		foreach (int listener in vcdw)
		{
			Module1.vcdSessionStartedWrapper((ConverterVcdwNative*)listener, sessionId);
			Module1.vcdRippingStartedWrapper((ConverterVcdwNative*)listener);
		}
		Thread.Sleep(50 * tracks.Count);
		foreach (int listener in vcdw)
		{
			Module1.vcdRippingEndedWrapper((ConverterVcdwNative*)listener);
			Module1.vcdFilesAddedWrapper((ConverterVcdwNative*)listener);
			Module1.vcdBurningStartedWrapper((ConverterVcdwNative*)listener);
		}
		Thread.Sleep(50 * tracks.Count);
		foreach (int listener in vcdw)
		{
			Module1.vcdBurningEndedWrapper((ConverterVcdwNative*)listener);
			Module1.vcdSessionEndedWrapper((ConverterVcdwNative*)listener);
		}
		organizer.EndTormeraSession(sessionId);
	}

	public static void BackupDvd(Action<int, double> progress)
	{
		CDVDRecorder* recorder = Module1.constructDVDRecorder((CDVDRecorder*)Module1.@new(352u));
		CDVDRecordingWizardSheet* sheet = (CDVDRecordingWizardSheet*)Module1.@new(216u);
		int* media = (int*)Module1.@new(8u);
		media[1] = 2000;
		Module1.setPluggableModules(recorder, (ITormeraManager*)*(int*)Native, (IConverterFeatures*)*(int*)(Native + 4));
		Module1.addDvdRecorderListener(recorder, (IDVDRecorderListener*)Native);
		CFullScreenDlg* fullScreen = (CFullScreenDlg*)Module1.@new(180u);
		Module1.fullScreenDlgOnInitDialog(fullScreen);
		Module1.wizardSheetOnInitDialog(sheet);
		Module1.dvdRecordingWizardShown(recorder);
		*(int*)((byte*)recorder + 212) = (int)media;
		*(int*)((byte*)recorder + 232) = media[1];
		Module1.prepareToStartRecording(recorder);
		Module1.wizardSheetNext((CDVDRecordingWizardSheet*)((byte*)sheet + 172));
		Module1.wizardSheetOnRecordingStarted((CDVDRecordingWizardSheet*)((byte*)sheet + 172));
		Module1.cTThreadObjectCreate((CTThreadObject*)((byte*)recorder + 4));
		Module1.cTThreadObjectResume((CTThreadObject*)((byte*)recorder + 4));
		do
		{
			Thread.Sleep(100);
			progress(*(int*)((byte*)sheet + 196), Module1.getRecordingProgressRatio(recorder));
		}
		while (Module1.isRecorderBusy(recorder));
		Module1.wizardSheetOnRecordingFinished((CDVDRecordingWizardSheet*)((byte*)sheet + 172));
		Module1.wizardSheetOnDestroy(sheet);
		Module1.dvdRecordingWizardClosed(recorder);
		Module1.removeDvdRecorderListener(recorder, (IDVDRecorderListener*)Native);
		Module1.fullScreenDlgOnDestroy(fullScreen);
		Module1.op_delete(fullScreen);
		Module1.op_delete(sheet);
		Module1.op_delete(media);
		Module1.op_delete(recorder);
	}
}

internal unsafe partial class Module1
{
	internal static void addTrackListListener(ConverterTrackCollectionNative* listener)
	{
		addListener((int*)(ConversionEngine.Native + 24), listener);
	}

	internal static void removeTrackListListener(ConverterTrackCollectionNative* listener)
	{
		removeListener((int*)(ConversionEngine.Native + 24), listener);
	}

	internal static void OnNestedConvertSessionStarted(IDVDRecorderListener* listener, int sessionId)
	{
		*(int*)((byte*)listener + 28) = sessionId;
		ConversionEngine.RaiseNestedConvertSessionStarted(sessionId);
	}

	internal static void OnNestedConvertSessionEnded(IDVDRecorderListener* listener)
	{
		*(int*)((byte*)listener + 28) = 0;
		ConversionEngine.RaiseNestedConvertSessionEnded();
	}

	internal static void transferDVD(CDVDRecorder* recorder)
	{
		int* media = (int*)*(int*)((byte*)recorder + 212);
		Thread.Sleep(50);
		media[0] = Math.Min(media[0] + 100, media[1]);
		if (media[0] == media[1])
		{
			cTThreadObjectStop((CTThreadObject*)((byte*)recorder + 4));
		}
	}

	internal static int getInternalDVDTransferingProgress(CDVDRecorder* recorder)
	{
		int media = *(int*)((byte*)recorder + 212);
		return media == 0 ? -1 : *(int*)media;
	}

	internal static bool trueIfFileSystemSelectionIsAllowed(int media)
	{
		return true;
	}

	internal static bool isMediaRejected(CMedia* media)
	{
		return false;
	}

	internal static void releaseCapturer(CSelfContainedHsdPlayer* player, ITrackProgressMonitor* capturer)
	{
	}

	internal static void disableScreenEnhancements(CScreenEnhancementsDisabler* disabler)
	{
	}

	internal static void setCustomRecordingSessionEnvVariables(CRecordingSessionEnvironmentSetter* setter)
	{
	}
}
