/*
 * Turns native per-track conversion-progress callbacks into managed events. Init allocates an
 * 8-byte native block and registers this object through the handle at offset 4. Subscribe and
 * Unsubscribe pass that block to Module1 and so depend on Init. Each event stores its handlers in
 * a private delegate field, and its raise_ method invokes them with the file path of the track
 * concerned. When no handler is attached, the raise_ methods do nothing.
 */
namespace Converter
{
	using System;
	using System.Drawing;
	using System.Runtime.InteropServices;

	public class ConverterTrackConversionProgress : IConverterTrackConversionProgress
	{
		public unsafe void Init()
		{
			// The handle slot is at offset 4 of the 8-byte block.
			_pNative = (ConverterTrackConversionProgressNative*)Module1.@new(8u);
			Module1.SetConversionProgress(Module1.AllocConversionProgress((ConversionProgressHandle*)((byte*)_pNative + 4)), this);
		}

		private TrackStatusSetDelegate _trackStatusSet;
		private TrackStatusResetDelegate _trackStatusReset;
		private TrackSetVideoWindowRectDelegate _trackSetVideoWindowRect;
		private TrackProgressBeginDelegate _trackProgressBegin;
		private TrackProgressUpdateDelegate _trackProgressUpdate;
		private TrackProgressEndDelegate _trackProgressEnd;
		public unsafe void Subscribe()
		{
			// Uses _pNative as is; call Init first.
			Module1.delegate_CppIConverterTrackConversionProgress_Subscribe(_pNative);
			GC.KeepAlive(this);
		}

		public unsafe void Unsubscribe()
		{
			Module1.delegate_CppIConverterTrackConversionProgress_Unsubscribe(_pNative);
			GC.KeepAlive(this);
		}

		public virtual event TrackStatusSetDelegate TrackStatusSet
		{
			add
			{
				_trackStatusSet = (TrackStatusSetDelegate) Delegate.Combine(_trackStatusSet, value);
			}
			remove
			{
				_trackStatusSet = (TrackStatusSetDelegate) Delegate.Remove(_trackStatusSet, value);
			}
		}

		/// <summary>
		/// Forwards the error flag together with the status text, so a handler can tell errors from
		/// ordinary status messages.
		/// </summary>
		public virtual void raise_TrackStatusSet(string filePath, [MarshalAs(UnmanagedType.U1)] bool isError, string status)
{
			if (_trackStatusSet != null)
			{
				_trackStatusSet(filePath, isError, status);
			}
		}

		public virtual event TrackStatusResetDelegate TrackStatusReset
		{
			add
			{
				_trackStatusReset = (TrackStatusResetDelegate) Delegate.Combine(_trackStatusReset, value);
			}
			remove
			{
				_trackStatusReset = (TrackStatusResetDelegate) Delegate.Remove(_trackStatusReset, value);
			}
		}

		public virtual void raise_TrackStatusReset(string filePath)
{
			if (_trackStatusReset != null)
			{
				_trackStatusReset(filePath);
			}
		}

		public virtual event TrackSetVideoWindowRectDelegate TrackSetVideoWindowRect
		{
			add
			{
				_trackSetVideoWindowRect = (TrackSetVideoWindowRectDelegate) Delegate.Combine(_trackSetVideoWindowRect, value);
			}
			remove
			{
				_trackSetVideoWindowRect = (TrackSetVideoWindowRectDelegate) Delegate.Remove(_trackSetVideoWindowRect, value);
			}
		}

		/// <summary>
		/// Rectangle is a value type, so each handler gets its own copy.
		/// </summary>
		public virtual void raise_TrackSetVideoWindowRect(string filePath, Rectangle rect)
{
			if (_trackSetVideoWindowRect != null)
			{
				_trackSetVideoWindowRect(filePath, rect);
			}
		}

		public virtual event TrackProgressBeginDelegate TrackProgressBegin
		{
			add
			{
				_trackProgressBegin = (TrackProgressBeginDelegate) Delegate.Combine(_trackProgressBegin, value);
			}
			remove
			{
				_trackProgressBegin = (TrackProgressBeginDelegate) Delegate.Remove(_trackProgressBegin, value);
			}
		}

		/// <summary>
		/// Forwards all seven values in declared order. trackDuration goes along even when
		/// hasTrackDuration is false.
		/// </summary>
		public virtual void raise_TrackProgressBegin(string filePath, [MarshalAs(UnmanagedType.U1)] bool hasTrackDuration, int trackDuration, double captureSpeed, [MarshalAs(UnmanagedType.U1)] bool isProtected, [MarshalAs(UnmanagedType.U1)] bool isPerfectAudio, int retryCount)
{
			if (_trackProgressBegin != null)
			{
				_trackProgressBegin(filePath, hasTrackDuration, trackDuration, captureSpeed, isProtected, isPerfectAudio, retryCount);
			}
		}

		public virtual event TrackProgressUpdateDelegate TrackProgressUpdate
		{
			add
			{
				_trackProgressUpdate = (TrackProgressUpdateDelegate) Delegate.Combine(_trackProgressUpdate, value);
			}
			remove
			{
				_trackProgressUpdate = (TrackProgressUpdateDelegate) Delegate.Remove(_trackProgressUpdate, value);
			}
		}

		/// <summary>
		/// Reports the duration converted so far for the given track.
		/// </summary>
		public virtual void raise_TrackProgressUpdate(string filePath, int convertedDuration)
{
			if (_trackProgressUpdate != null)
			{
				_trackProgressUpdate(filePath, convertedDuration);
			}
		}

		public virtual event TrackProgressEndDelegate TrackProgressEnd
		{
			add
			{
				_trackProgressEnd = (TrackProgressEndDelegate) Delegate.Combine(_trackProgressEnd, value);
			}
			remove
			{
				_trackProgressEnd = (TrackProgressEndDelegate) Delegate.Remove(_trackProgressEnd, value);
			}
		}

		/// <summary>
		/// Ends progress for one track and says whether it was canceled.
		/// </summary>
		public virtual void raise_TrackProgressEnd(string filePath, [MarshalAs(UnmanagedType.U1)] bool isCanceled)
{
			if (_trackProgressEnd != null)
			{
				_trackProgressEnd(filePath, isCanceled);
			}
		}

		/// <summary>
		/// Null until Init allocates the native block.
		/// </summary>
		private unsafe ConverterTrackConversionProgressNative* _pNative;
	}
}
