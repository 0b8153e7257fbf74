using System.Collections.Generic;
using System.Linq;
using Converter;
using ManagedInterfaces;
using Xunit;

public unsafe class PreviewTests
{
	[Fact]
	public void PreviewShowsBothTracksAndTheFramesAndCaptureStatusOfTheVideo()
	{
		ConverterTrackConversionPreview preview = TestHost.Start().GetTrackConversionPreview();
		List<string> events = new List<string>();
		List<int> capturedFrames = new List<int>();
		preview.TrackPreviewBegin += (path, isCapturingVideo, isProtected) => TestHost.Add(events, "Begin " + isCapturingVideo);
		preview.TrackFramePreviewProperties += frame => TestHost.Add(events, $"Properties {frame.Width}x{frame.Height}x{frame.BytesPerPixel}");
		preview.TrackVideoFramePreview += (buffer, size) => TestHost.Add(events, "Frame " + size);
		preview.TrackPreviewVideoCaptureStatusUpdate += status => TestHost.Add(capturedFrames, status.capturedVideoFrames_byCapturer);
		preview.TrackPreviewEnd += (wasCancelled, isCorrupt, isProtected) => TestHost.Add(events, $"End {wasCancelled} {isCorrupt}");

		TestHost.Convert(TestHost.Wav(1), TestHost.Mp4(2), "missing.mp4");

		Assert.Equal(new[]
		{
			"Begin False", "End False False",
			"Begin True", "Properties 160x90x3", "Frame 43200", "Frame 43200", "End False False",
			"Begin True", "End False True",
		}, events);
		Assert.Equal(new[] { 25, 50 }, capturedFrames);
	}

	[Fact]
	public void CaptureStatusTakesEachFieldFromItsOwnOffset()
	{
		byte* block = (byte*)Module1.@new(160u);
		int[] intOffsets = { 16, 20, 24, 28, 32, 72, 76, 80, 84, 136, 140 };
		int[] doubleOffsets = { 0, 8, 40, 48, 56, 64, 120, 128, 144, 152 };
		foreach (int at in intOffsets)
		{
			*(int*)(block + at) = at;
		}
		foreach (int at in doubleOffsets)
		{
			*(double*)(block + at) = at + 0.5;
		}

		VideoCaptureStatus status = Module1.createManagedVideoCaptureStatus(null, (CVideoCaptureStatus*)block);

		Assert.Equal(intOffsets, new[]
		{
			status.capturedVideoFrames_byCapturer, status.missedVideoFrames_byCapturer, status.insertedVideoFrames_byCapturer,
			status.droppedVideoFrames_byCapturer, status.reconstructedVideoFrames_byCapturer, status.allVideoBuffers, status.freeVideoBuffers,
			status.videoBufferOverflowCount, status.droppedVideoFrames_byVideoBufferOverflow, status.droppedVideoFrames_byEncoder, status.insertedVideoFrames_byEncoder,
		});
		Assert.Equal(doubleOffsets.Select(at => at + 0.5), new[]
		{
			status.timeStampMSec, status.videoFrameDurationSec, status.reconstructedVideoFrameDurationMSec, status.overallCapturedVideoFrameRate_byCapturer,
			status.currentCapturedVideoFrameRate_byCapturer, status.lastCapturedVideoFrameTimeStampMSec_byCapturer, status.currentQuality, status.totalQuality,
			status.overallDroppedAndInsertedVideoFrameSec_byEncoder, status.currentDroppedAndInsertedVideoFrameRate_byEncoder,
		});
	}

	[Fact]
	public void UnsubscribeEmptiesTheReportersPreviewSlot()
	{
		ConverterTrackConversionPreview preview = TestHost.Start().GetTrackConversionPreview();

		preview.Unsubscribe();

		Assert.Equal(0, *(int*)((byte*)Module1.getConversionProgressReporter() + 148));
	}

	[Fact]
	public void VcdBurnReportsItsSevenEventsInOrder()
	{
		ConverterVcdw vcdw = TestHost.Start().GetVcdw();
		List<string> events = new List<string>();
		List<int> ended = new List<int>();
		TestHost.Organizer.TormeraSessionEnded += id => TestHost.Add(ended, id);
		vcdw.VcdSessionStarted += id => TestHost.Add(events, "SessionStarted " + id);
		vcdw.VcdRippingStarted += () => TestHost.Add(events, "RippingStarted");
		vcdw.VcdRippingEnded += () => TestHost.Add(events, "RippingEnded");
		vcdw.VcdFilesAdded += () => TestHost.Add(events, "FilesAdded");
		vcdw.VcdBurningStarted += () => TestHost.Add(events, "BurningStarted");
		vcdw.VcdBurningEnded += () => TestHost.Add(events, "BurningEnded");
		vcdw.VcdSessionEnded += () => TestHost.Add(events, "SessionEnded");

		ConversionEngine.AddFiles(TestHost.Wav(1));
		ConversionEngine.BurnVcd();
		ConversionEngine.Clear();

		Assert.Equal(new[] { "SessionStarted " + ended.Single(), "RippingStarted", "RippingEnded", "FilesAdded", "BurningStarted", "BurningEnded", "SessionEnded" }, events);
	}
}
