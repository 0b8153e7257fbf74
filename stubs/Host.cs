// Stand-in for the host application: its manager, features (the free edition) and post-processor blocks, its music organizer, media model and post-processing types.
using System;
using System.Threading;

public struct ITormeraManager { }
public struct IConverterFeatures { }
public struct IPostProcessor { }

public static unsafe class TormeraHost
{
	public static ITormeraManager* CreateManager()
	{
		ITormeraManager* manager = (ITormeraManager*)Module1.@new(4u);
		*(int*)manager = (int)Module1.rsConfigCreate();
		return manager;
	}

	public static IConverterFeatures* CreateFeatures()
	{
		return (IConverterFeatures*)Module1.@new(4u);
	}

	public static IPostProcessor* CreatePostProcessor()
	{
		return (IPostProcessor*)Module1.@new(4u);
	}
}

namespace TormeraComponents.MM
{
	public interface IMusicOrganizer
	{
		int StartTormeraSession();
		void EndTormeraSession(int sessionId);
	}

	public static class MMHolder
	{
		public static IMusicOrganizer MusicOrganizer { get; set; }
	}

	public class MusicOrganizer : IMusicOrganizer
	{
		private int _lastSessionId;

		public event Action<int> TormeraSessionEnded;

		public int StartTormeraSession()
		{
			return Interlocked.Increment(ref _lastSessionId);
		}

		public void EndTormeraSession(int sessionId)
		{
			TormeraSessionEnded?.Invoke(sessionId);
		}
	}
}

namespace MediaManager.Model
{
	public class MediaFile { }
}

namespace MediaManager.Tagging
{
	public class TagsCollection { }
}

namespace PostProcessing
{
	public interface IPostProcessing { }
	public interface IFeaturesValidator { }
}
