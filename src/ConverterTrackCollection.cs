/*
 * Turns native track-collection notifications into managed events. Init allocates a 12-byte native
 * block with two handle slots: offset 4 registers this object as the track collection, and offset
 * 8 registers a new ConverterFileAdditionProgress. Subscribe and Unsubscribe pass the block to
 * Module1, so they depend on Init having run. Each event keeps its handlers in a private delegate
 * field, combined on add and removed on remove. Its raise_ method invokes that field when it is
 * not null, so a callback with no subscribers is silently dropped.
 */
namespace Converter
{
	using TormeraItems;
	using System;
	using System.Runtime.InteropServices;

	public class ConverterTrackCollection : IConverterTrackCollection
	{
		public unsafe void Init()
		{
			// 12 bytes provide the two 4-byte handle slots at offsets 4 and 8 used below.
			_pNative = (ConverterTrackCollectionNative*)Module1.@new(12u);
			Module1.SetTrackCollection(Module1.AllocTrackCollection((TrackCollectionHandle*)((byte*)_pNative + 4)), this);
			// This class keeps no managed reference to the progress object created here; it is
			// reachable only through the native handle.
			Module1.SetFileAdditionProgress(Module1.AllocFileAdditionProgress((FileAdditionProgressHandle*)((byte*)_pNative + 8)), new ConverterFileAdditionProgress());
		}

		private FileAdditionStartedDelegate _fileAdditionStarted;
		private FileAdditionFinishedDelegate _fileAdditionFinished;
		private TrackAddedDelegate _trackAdded;
		private TrackRemovedDelegate _trackRemoved;
		private AllTracksRemovedDelegate _allTracksRemoved;
		private TrackProcessingStateChangedDelegate _trackProcessingStateChanged;
		private AllTracksProcessingStateResetDelegate _allTracksProcessingStateReset;
		private unsafe ConverterBusinessLogicNative* _pConvertFiles;
		/// <summary>
		/// Passes _pNative as it stands, which is null if Init has not been called.
		/// </summary>
		public unsafe void Subscribe()
		{
			Module1.delegate_CppIConverterTrackCollection_Subscribe(_pNative);
			GC.KeepAlive(this);
		}

		public unsafe void Unsubscribe()
		{
			Module1.delegate_CppIConverterTrackCollection_Unsubscribe(_pNative);
			GC.KeepAlive(this);
		}

		public virtual event FileAdditionStartedDelegate FileAdditionStarted
		{
			add
			{
				_fileAdditionStarted = (FileAdditionStartedDelegate) Delegate.Combine(_fileAdditionStarted, value);
			}
			remove
			{
				_fileAdditionStarted = (FileAdditionStartedDelegate) Delegate.Remove(_fileAdditionStarted, value);
			}
		}

		/// <summary>
		/// Forwards the progress object and the silent flag unchanged to all handlers.
		/// </summary>
		public virtual void raise_FileAdditionStarted(Converter.IConverterFileAdditionProgress progress, [MarshalAs(UnmanagedType.U1)] bool silent)
{
			if (_fileAdditionStarted != null)
			{
				_fileAdditionStarted(progress, silent);
			}
		}

		public virtual event FileAdditionFinishedDelegate FileAdditionFinished
		{
			add
			{
				_fileAdditionFinished = (FileAdditionFinishedDelegate) Delegate.Combine(_fileAdditionFinished, value);
			}
			remove
			{
				_fileAdditionFinished = (FileAdditionFinishedDelegate) Delegate.Remove(_fileAdditionFinished, value);
			}
		}

		public virtual void raise_FileAdditionFinished()
{
			if (_fileAdditionFinished != null)
			{
				_fileAdditionFinished();
			}
		}

		public virtual event TrackAddedDelegate TrackAdded
		{
			add
			{
				_trackAdded = (TrackAddedDelegate) Delegate.Combine(_trackAdded, value);
			}
			remove
			{
				_trackAdded = (TrackAddedDelegate) Delegate.Remove(_trackAdded, value);
			}
		}

		public virtual void raise_TrackAdded(Converter.IConverterTrack track)
{
			if (_trackAdded != null)
			{
				_trackAdded(track);
			}
		}

		public virtual event TrackRemovedDelegate TrackRemoved
		{
			add
			{
				_trackRemoved = (TrackRemovedDelegate) Delegate.Combine(_trackRemoved, value);
			}
			remove
			{
				_trackRemoved = (TrackRemovedDelegate) Delegate.Remove(_trackRemoved, value);
			}
		}

		/// <summary>
		/// The removed track is identified only by its file path string.
		/// </summary>
		public virtual void raise_TrackRemoved(string filePath)
{
			if (_trackRemoved != null)
			{
				_trackRemoved(filePath);
			}
		}

		public virtual event AllTracksRemovedDelegate AllTracksRemoved
		{
			add
			{
				_allTracksRemoved = (AllTracksRemovedDelegate) Delegate.Combine(_allTracksRemoved, value);
			}
			remove
			{
				_allTracksRemoved = (AllTracksRemovedDelegate) Delegate.Remove(_allTracksRemoved, value);
			}
		}

		public virtual void raise_AllTracksRemoved()
{
			if (_allTracksRemoved != null)
			{
				_allTracksRemoved();
			}
		}

		public virtual event TrackProcessingStateChangedDelegate TrackProcessingStateChanged
		{
			add
			{
				_trackProcessingStateChanged = (TrackProcessingStateChangedDelegate) Delegate.Combine(_trackProcessingStateChanged, value);
			}
			remove
			{
				_trackProcessingStateChanged = (TrackProcessingStateChangedDelegate) Delegate.Remove(_trackProcessingStateChanged, value);
			}
		}

		/// <summary>
		/// Reports one track, by file path, together with its new processing state.
		/// </summary>
		public virtual void raise_TrackProcessingStateChanged(string filePath, ProcessingStateType processingState)
{
			if (_trackProcessingStateChanged != null)
			{
				_trackProcessingStateChanged(filePath, processingState);
			}
		}

		public virtual event AllTracksProcessingStateResetDelegate AllTracksProcessingStateReset
		{
			add
			{
				_allTracksProcessingStateReset = (AllTracksProcessingStateResetDelegate) Delegate.Combine(_allTracksProcessingStateReset, value);
			}
			remove
			{
				_allTracksProcessingStateReset = (AllTracksProcessingStateResetDelegate) Delegate.Remove(_allTracksProcessingStateReset, value);
			}
		}

		/// <summary>
		/// Signals one reset covering all tracks, with no per-track arguments.
		/// </summary>
		public virtual void raise_AllTracksProcessingStateReset()
{
			if (_allTracksProcessingStateReset != null)
			{
				_allTracksProcessingStateReset();
			}
		}

		/// <summary>
		/// Null until Init allocates the native block.
		/// </summary>
		private unsafe ConverterTrackCollectionNative* _pNative;
	}
}
