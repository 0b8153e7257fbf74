using System.Collections.Generic;
using Converter;
using Xunit;

public class OptionsTests
{
	[Fact]
	public void ThreadCountChangeIsRaisedOnceThroughTheBusinessLogic()
	{
		ConverterServiceConfig config = TestHost.Start().GetConfig();
		List<uint> changes = new List<uint>();
		config.MaxSimultaneousEncodingsChanged += value => TestHost.Add(changes, value);

		config.MaxSimultaneousEncodings = 3;
		config.MaxSimultaneousEncodings = 3;

		Assert.Equal(new uint[] { 3 }, changes);
		Assert.Equal(3u, config.MaxSimultaneousEncodings);
	}

	[Fact]
	public void HighSpeedAndPerfectAudioAreOneValueSeenBothWays()
	{
		ConverterServiceConfig config = TestHost.Start().GetConfig();

		config.IsHighSpeedConversion = false;
		Assert.True(config.IsPerfectAudio);
		Assert.False(config.IsHighSpeedConversion);

		config.IsHighSpeedConversion = true;
		Assert.False(config.IsPerfectAudio);
	}

	[Fact]
	public void NullLeavesSearchCoverAsItWas()
	{
		ConverterServiceConfig config = TestHost.Start().GetConfig();

		config.SearchCoverId3TagsAndLyrics = true;
		config.SearchCoverId3TagsAndLyrics = null;

		Assert.True(config.SearchCoverId3TagsAndLyrics);
	}

	[Fact]
	public void ThreadCountChangeIsRaisedOnlyWhileSubscribed()
	{
		TestHost.Start();
		ConverterServiceConfig config = new ConverterServiceConfig();
		config.Init();
		List<uint> changes = new List<uint>();
		config.MaxSimultaneousEncodingsChanged += value => TestHost.Add(changes, value);

		config.MaxSimultaneousEncodings = 2;
		config.Subscribe();
		config.MaxSimultaneousEncodings = 3;
		config.Unsubscribe();
		config.MaxSimultaneousEncodings = 4;

		Assert.Equal(new uint[] { 3 }, changes);
	}
}
