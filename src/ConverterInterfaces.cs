namespace Converter
{
	using System;
	using System.Drawing;
	using ManagedInterfaces;
	using TormeraItems;

	public interface IConverterServiceConfig { }
	public interface IConverterServiceEnvironment { }
	public interface IConverterTrackCollection { }
	public interface IConverterTrackConversionPreview { }
	public interface IConverterTrackConversionProgress { }
	public interface IConverterTrackProgressFormatter { }
	public interface IConverterFileAdditionProgress { }

	public interface IConverterTrack
	{
		string FilePath { get; }
		bool HasVideo { get; }
		bool IsProtected { get; }
		bool IsAudioBook { get; }
		bool IsFittedForPerfectAudio { get; }
	}

	public enum ConverterPlayer { ConverterDefaultPlayer, ConverterProtectedPlayer }

	public delegate void MaxSimultaneousEncodingsChangedDelegate(uint value);
	public delegate void FileAdditionStartedDelegate(IConverterFileAdditionProgress progress, bool silent);
	public delegate void FileAdditionFinishedDelegate();
	public delegate void TrackAddedDelegate(IConverterTrack track);
	public delegate void TrackRemovedDelegate(string filePath);
	public delegate void AllTracksRemovedDelegate();
	public delegate void TrackProcessingStateChangedDelegate(string filePath, ProcessingStateType processingState);
	public delegate void AllTracksProcessingStateResetDelegate();
	public delegate void TrackStatusSetDelegate(string filePath, bool isError, string status);
	public delegate void TrackStatusResetDelegate(string filePath);
	public delegate void TrackSetVideoWindowRectDelegate(string filePath, Rectangle rect);
	public delegate void TrackProgressBeginDelegate(string filePath, bool hasTrackDuration, int trackDuration, double captureSpeed, bool isProtected, bool isPerfectAudio, int retryCount);
	public delegate void TrackProgressUpdateDelegate(string filePath, int convertedDuration);
	public delegate void TrackProgressEndDelegate(string filePath, bool isCanceled);
	public delegate void TrackPreviewBeginDelegate(string trackFilePath, bool isCapturingVideo, bool isProtected);
	public delegate void TrackPreviewEndDelegate(bool wasCancelled, bool isRecordedFileCorrupt, bool isProtected);
	public delegate void TrackPreviewVideoCaptureStatusUpdateDelegate(VideoCaptureStatus videoCaptureStatus);
	public delegate void TrackFramePreviewPropertiesDelegate(FrameDesc frameDesc);
	public delegate void TrackVideoFramePreviewDelegate(IntPtr pBuffer, int bufferSize);
	public delegate void SessionBeginDelegate(int sessionId, bool isAudibleBook);
	public delegate void SessionProgressInitDelegate(int trackCount, bool hasAllTracksDuration, int allTracksDuration, bool hasProtectedTracks);
	public delegate void SessionProgressUpdateDurationDelegate(int allTracksDuration, int recordedDuration, int estimatedLeftTime, double captureSpeed);
	public delegate void SessionProgressUpdateCaptureSpeedDelegate(double captureSpeed);
	public delegate void SessionProgressUpdateTracksCountDelegate(uint recordedTracksCount, uint skippedTracksCount, uint inprogressTracksCount, uint corruptTracksCount);
	public delegate void SessionStatusTextUpdateDelegate(string statusText);
	public delegate void VcdSessionStartedDelegate(int vcdSessionId);
	public delegate void VcdSessionEndedDelegate();
	public delegate void VcdFilesAddedDelegate();
	public delegate void VcdBurningStartedDelegate();
	public delegate void VcdBurningEndedDelegate();
	public delegate void VcdRippingStartedDelegate();
	public delegate void VcdRippingEndedDelegate();
}
