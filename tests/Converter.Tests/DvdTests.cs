using System.Collections.Generic;
using System.Linq;
using Converter;
using Xunit;

public unsafe class DvdTests
{
	[Fact]
	public void DvdBackupBeginsASessionReportsProgressToTheEndAndEndsTheSession()
	{
		ConverterBusinessLogic logic = TestHost.Start();
		List<int> begun = new List<int>();
		List<int> ended = new List<int>();
		List<double> ratios = new List<double>();
		int lastPage = -1;
		logic.SessionBegin += (id, isAudibleBook) => TestHost.Add(begun, id);
		TestHost.Organizer.TormeraSessionEnded += id => TestHost.Add(ended, id);

		ConversionEngine.BackupDvd((page, ratio) =>
		{
			ratios.Add(ratio);
			lastPage = page;
		});

		Assert.Equal(begun, ended);
		Assert.Single(begun);
		Assert.Equal(ratios.OrderBy(ratio => ratio), ratios);
		Assert.Equal(100.0, ratios.Last());
		Assert.Equal(1, lastPage);
	}

	[Fact]
	public void NewConversionMayStartForDvdSessionsAlwaysAndNestedOnesOnlyWhenPostProcessingIsIdle()
	{
		TestHost.Start();
		CDVDRecorder* recorder = (CDVDRecorder*)Module1.@new(352u);
		List<string> allowed = new List<string>();

		foreach (bool busy in new[] { false, true })
		{
			Module1.WriteOption(Module1.getPostProcessingConfig(), "PostProcessingBusy", busy);
			foreach (ConvertSession session in new[] { ConvertSession.Nested, ConvertSession.DVD_Backup, ConvertSession.DVD_Direct, ConvertSession.AudibleBook })
			{
				if (Module1.dvdRecorderCanStartNewConversion(recorder, session))
				{
					allowed.Add((busy ? "busy " : "idle ") + session);
				}
			}
		}

		Assert.Equal(new[] { "idle Nested", "idle DVD_Backup", "idle DVD_Direct", "busy DVD_Backup", "busy DVD_Direct" }, allowed);
	}

	[Fact]
	public void ProgressRatioIsZeroWithoutPositionOrIsoSize()
	{
		CDVDRecorder* recorder = (CDVDRecorder*)Module1.@new(352u);
		int* media = (int*)Module1.@new(8u);
		media[0] = 500;
		*(int*)((byte*)recorder + 232) = 1000;

		double withoutPosition = Module1.getRecordingProgressRatio(recorder);
		*(int*)((byte*)recorder + 212) = (int)media;
		double halfway = Module1.getRecordingProgressRatio(recorder);
		*(int*)((byte*)recorder + 232) = 0;

		Assert.Equal(new[] { 0.0, 50.0, 0.0 }, new[] { withoutPosition, halfway, Module1.getRecordingProgressRatio(recorder) });
	}

	[Fact]
	public void ProgressRatioHoldsForADiscImageOfOrdinarySize()
	{
		CDVDRecorder* recorder = (CDVDRecorder*)Module1.@new(352u);
		int* media = (int*)Module1.@new(8u);
		media[0] = 30000000;
		*(int*)((byte*)recorder + 212) = (int)media;
		*(int*)((byte*)recorder + 232) = 80000000;

		Assert.Equal(37.5, Module1.getRecordingProgressRatio(recorder));
	}

	[Fact]
	public void WizardKeepsItsPagesInBoundsAndMovesToTheLastPage()
	{
		CDVDRecordingWizardSheet* sheet = (CDVDRecordingWizardSheet*)Module1.@new(216u);
		Module1.wizardSheetCreatePages(sheet);

		Assert.Equal(new[] { false, true, true, false }, new[] { -1, 0, 1, 2 }.Select(idx => Module1.wizardSheetIsValidPageIndex(sheet, idx)));
		Assert.True(Module1.wizardSheetGetPage(sheet, 1) != null);
		Assert.True(Module1.wizardSheetGetPage(sheet, 2) == null);
		Assert.False(Module1.wizardSheetIsLastPage(sheet, 0));
		Assert.True(Module1.wizardSheetActivateNextPage(sheet));
		Assert.True(Module1.wizardSheetIsLastPage(sheet, *(int*)((byte*)sheet + 196)));
		Assert.False(Module1.wizardSheetActivateNextPage(sheet));
	}

	[Fact]
	public void WizardTemplateAndHitTestFollowLayoutAndMode()
	{
		CDVDRecordingWizardSheet* sheet = (CDVDRecordingWizardSheet*)Module1.@new(216u);

		int compact = Module1.wizardSheetGetTemplateId(sheet, CDVDRecordingWizardPage.Layout.Compact);
		int standard = Module1.wizardSheetGetTemplateId(sheet, CDVDRecordingWizardPage.Layout.Standard);
		int movable = Module1.wizardSheetOnNcHitTest(sheet, default(CPoint));
		Module1.wizardSheetEnterLockedMode(sheet);
		int locked = Module1.wizardSheetOnNcHitTest(sheet, default(CPoint));

		Assert.Equal(new[] { 1933, 1932, 1, 0 }, new[] { compact, standard, movable, locked });
	}
}
