namespace TormeraItems
{
	using Converter;

	public enum ProcessingStateType { None, Processing, Processed, Failed }

	public class ConverterTrack : IConverterTrack
	{
		public ConverterTrack(string filePath, bool hasVideo, bool isProtected, bool isAudioBook, bool isFittedForPerfectAudio)
		{
			FilePath = filePath;
			HasVideo = hasVideo;
			IsProtected = isProtected;
			IsAudioBook = isAudioBook;
			IsFittedForPerfectAudio = isFittedForPerfectAudio;
		}

		public string FilePath { get; }
		public bool HasVideo { get; }
		public bool IsProtected { get; }
		public bool IsAudioBook { get; }
		public bool IsFittedForPerfectAudio { get; }
	}

	public class ManagedTormeraItemState
	{
		public bool IsFailed { get; set; }
		public bool IsStopped { get; set; }
		public bool IsProcessing { get; set; }
	}
}
