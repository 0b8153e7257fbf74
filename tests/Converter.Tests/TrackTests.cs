using System.Collections.Generic;
using System.Linq;
using Converter;
using Xunit;

public class TrackTests
{
	[Fact]
	public void TrackListReportsAdditionStatesRemovalAndClearing()
	{
		ConverterTrackCollection collection = TestHost.Start().GetTrackCollection();
		List<string> events = new List<string>();
		collection.FileAdditionStarted += (progress, silent) => TestHost.Add(events, "Started " + silent);
		collection.TrackAdded += track => TestHost.Add(events, $"Added {track.FilePath} {track.HasVideo} {track.IsAudioBook} {track.IsFittedForPerfectAudio}");
		collection.FileAdditionFinished += () => TestHost.Add(events, "Finished");
		collection.TrackProcessingStateChanged += (path, state) => TestHost.Add(events, $"{state} {path}");
		collection.TrackRemoved += path => TestHost.Add(events, "Removed " + path);
		collection.AllTracksProcessingStateReset += () => TestHost.Add(events, "Reset");
		collection.AllTracksRemoved += () => TestHost.Add(events, "AllRemoved");
		string wav = TestHost.Wav(1);
		string mp4 = TestHost.Mp4(1);

		ConversionEngine.AddFiles(wav, mp4, "book.m4b");
		ConversionEngine.Convert();
		ConversionEngine.RemoveFile(wav);
		ConversionEngine.Clear();

		Assert.Equal(new[]
		{
			"Started False", $"Added {wav} False False True", $"Added {mp4} True False False", "Added book.m4b False True True", "Finished",
			"Processing " + wav, "Processed " + wav, "Processing " + mp4, "Processed " + mp4, "Processing book.m4b", "Failed book.m4b",
			"Removed " + wav, "Reset", "AllRemoved",
		}, events);
	}

	[Fact]
	public void TrackCarriesItsPathCharacterForCharacter()
	{
		ConverterTrackCollection collection = TestHost.Start().GetTrackCollection();
		List<string> paths = new List<string>();
		collection.TrackAdded += track => TestHost.Add(paths, track.FilePath);
		string path = "/música/Björk – 曲 🎵.mp3";

		ConversionEngine.AddFiles(path);
		ConversionEngine.Clear();

		Assert.Equal(new[] { path }, paths);
	}

	[Fact]
	public void NothingArrivesAfterUnsubscribe()
	{
		ConverterBusinessLogic logic = TestHost.Start();
		List<string> events = new List<string>();
		logic.GetTrackCollection().TrackAdded += track => TestHost.Add(events, track.FilePath);
		logic.GetTrackConversionProgress().TrackStatusSet += (path, isError, status) => TestHost.Add(events, status);
		logic.GetTrackConversionPreview().TrackPreviewBegin += (path, isCapturingVideo, isProtected) => TestHost.Add(events, path);
		logic.GetVcdw().VcdSessionStarted += id => TestHost.Add(events, "vcd");
		logic.GetTrackCollection().Unsubscribe();
		logic.GetTrackConversionProgress().Unsubscribe();
		logic.GetTrackConversionPreview().Unsubscribe();
		logic.GetVcdw().Unsubscribe();

		ConversionEngine.AddFiles("missing.mp3");
		ConversionEngine.Convert();
		ConversionEngine.BurnVcd();
		ConversionEngine.Clear();

		Assert.Empty(events);
	}

	[Fact]
	public unsafe void TrackProgressReportsEachTrackWithAnErrorStatusForAFailedFile()
	{
		ConverterTrackConversionProgress progress = TestHost.Start().GetTrackConversionProgress();
		List<string> events = new List<string>();
		progress.TrackStatusSet += (path, isError, status) => TestHost.Add(events, $"Status {isError} {status}");
		progress.TrackProgressBegin += (path, hasDuration, duration, speed, isProtected, isPerfectAudio, retry) => TestHost.Add(events, $"Begin {hasDuration} {duration} {retry}");
		progress.TrackProgressUpdate += (path, converted) => TestHost.Add(events, "Update " + converted);
		progress.TrackSetVideoWindowRect += (path, rect) => TestHost.Add(events, $"Rect {rect.Width}x{rect.Height}");
		progress.TrackProgressEnd += (path, isCanceled) => TestHost.Add(events, "End " + isCanceled);
		progress.TrackStatusReset += path => TestHost.Add(events, "Reset");

		TestHost.Convert(TestHost.Wav(2), TestHost.Mp4(1), "missing.mp3");

		Assert.Equal(new[]
		{
			"Status False Converting", "Begin True 2 0", "Update 1", "Update 2", "End False", "Reset",
			"Status False Converting", "Begin True 1 0", "Rect 640x360", "Update 1", "End False", "Reset",
			"Status True The file can't be read",
		}, events);
	}

	[Fact]
	public void TrackProgressBeginFollowsThePerfectAudioOption()
	{
		ConverterBusinessLogic logic = TestHost.Start();
		List<bool> perfectAudio = new List<bool>();
		logic.GetTrackConversionProgress().TrackProgressBegin += (path, hasDuration, duration, speed, isProtected, isPerfect, retry) => TestHost.Add(perfectAudio, isPerfect);
		string wav = TestHost.Wav(1);

		logic.GetConfig().IsHighSpeedConversion = false;
		TestHost.Convert(wav);
		logic.GetConfig().IsHighSpeedConversion = true;
		TestHost.Convert(wav);

		Assert.Equal(new[] { true, false }, perfectAudio);
	}
}
