using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Converter;
using Xunit;

public unsafe class SessionTests
{
	[Fact]
	public void SessionReportsItsProgressThroughTheBusinessLogic()
	{
		ConverterBusinessLogic logic = TestHost.Start();
		List<string> events = new List<string>();
		List<int[]> durations = new List<int[]>();
		List<double> speeds = new List<double>();
		logic.SessionBegin += (id, isAudibleBook) => TestHost.Add(events, "Begin " + isAudibleBook);
		logic.SessionProgressInit += (count, hasAll, all, hasProtected) => TestHost.Add(events, $"Init {count} {hasAll} {all} {hasProtected}");
		logic.SessionProgressUpdateDuration += (all, recorded, left, speed) => TestHost.Add(durations, new[] { all, recorded, left });
		logic.SessionProgressUpdateCaptureSpeed += value => TestHost.Add(speeds, value);
		logic.SessionProgressUpdateTracksCount += (recorded, skipped, inProgress, corrupt) => TestHost.Add(events, $"Counts {recorded} {skipped} {inProgress} {corrupt}");
		logic.SessionStatusTextUpdate += text => TestHost.Add(events, text);

		TestHost.Convert(TestHost.Wav(3), "missing.mp3");
		int updates = durations.Count;
		Thread.Sleep(700);

		Assert.Equal(new[] { "Begin False", "Init 2 False 3 False" }, events.Take(2));
		Assert.Equal("Counts 2 0 0 1", events.Last(e => e.StartsWith("Counts")));
		Assert.Equal("Conversion finished", events.Last());
		Assert.True(durations.Count >= 3);
		Assert.Equal(3, durations.Last()[1]);
		Assert.True(durations.Zip(durations.Skip(1), (a, b) => b[1] >= a[1] && b[2] <= a[2]).All(x => x));
		Assert.True(speeds.Last() > 0.0);
		Assert.Equal(updates, durations.Count);
	}

	[Fact]
	public void TrackEndsCountCancelledFailedAndDoneTracks()
	{
		CConversionProgressReporter* reporter = (CConversionProgressReporter*)Module1.@new(368u);
		*(int*)((byte*)reporter + 264) = 3;

		Module1.cConversionProgressReporterCountFinishedTrack(reporter, true, CONVERSION_RESULT.SUCCESS);
		Module1.cConversionProgressReporterCountFinishedTrack(reporter, false, CONVERSION_RESULT.FAILED);
		Module1.cConversionProgressReporterCountFinishedTrack(reporter, false, CONVERSION_RESULT.SUCCESS_WITH_ERRORS);

		Assert.Equal(new[] { 2, 1, 0, 1 }, new[] { 256, 260, 264, 268 }.Select(at => *(int*)((byte*)reporter + at)));
	}

	[Fact]
	public void DurationUpdateEstimatesTimeLeftFromElapsedTime()
	{
		ConverterBusinessLogic logic = TestHost.Start();
		CConversionProgressReporter* reporter = (CConversionProgressReporter*)Module1.@new(368u);
		Module1.cConversionProgressReporterAddTotalProgressListener(reporter, TestHost.LastSessionListener());
		List<string> updates = new List<string>();
		logic.SessionProgressUpdateDuration += (all, recorded, left, speed) => updates.Add($"{all} {recorded} {left} {speed}");
		*(int*)((byte*)reporter + 288) = 12;

		Module1.cConversionProgressReporterReportDuration(reporter);
		*(int*)((byte*)reporter + 280) = 2;
		*(int*)((byte*)reporter + 284) = 1;
		Module1.cConversionProgressReporterReportDuration(reporter);
		*(int*)((byte*)reporter + 296) = 1500;
		Module1.cConversionProgressReporterReportDuration(reporter);

		Assert.Equal(new[] { "12 0 12 0", "12 3 0 0", "12 3 4500 2" }, updates);
	}
}
