/*
 * Turns native conversion-preview callbacks into managed events. Init allocates a 12-byte native
 * block and registers this object through the handle at offset 8. Subscribe and Unsubscribe hand
 * that block to Module1 and so depend on Init. Each preview event keeps its handlers in a private
 * delegate field, and the matching raise_ method invokes them only when at least one handler is
 * attached.
 */
namespace Converter
{
	using System;
	using System.Runtime.InteropServices;
	using ManagedInterfaces;

	public class ConverterTrackConversionPreview : IConverterTrackConversionPreview
	{
		public unsafe void Init()
		{
			// Only offset 8 of the 12 bytes is written here; the other bytes are left as
			// allocated.
			_pNative = (ConverterTrackConversionPreviewNative*)Module1.@new(12u);
			Module1.SetConversionPreview(Module1.AllocConversionPreview((ConversionPreviewHandle*)((byte*)_pNative + 8)), this);
		}

		private TrackPreviewBeginDelegate _trackPreviewBegin;
		private TrackPreviewEndDelegate _trackPreviewEnd;
		private TrackPreviewVideoCaptureStatusUpdateDelegate _trackPreviewVideoCaptureStatusUpdate;
		private TrackFramePreviewPropertiesDelegate _trackFramePreviewProperties;
		private TrackVideoFramePreviewDelegate _trackVideoFramePreview;
		public unsafe void Subscribe()
		{
			// Uses _pNative directly, so Init must already have run.
			Module1.delegate_CppIConverterTrackConversionPreview_Subscribe(_pNative);
			GC.KeepAlive(this);
		}

		public unsafe void Unsubscribe()
		{
			Module1.delegate_CppIConverterTrackConversionPreview_Unsubscribe(_pNative);
			GC.KeepAlive(this);
		}

		public virtual event TrackPreviewBeginDelegate TrackPreviewBegin
		{
			add
			{
				_trackPreviewBegin = (TrackPreviewBeginDelegate) Delegate.Combine(_trackPreviewBegin, value);
			}
			remove
			{
				_trackPreviewBegin = (TrackPreviewBeginDelegate) Delegate.Remove(_trackPreviewBegin, value);
			}
		}

		/// <summary>
		/// Passes the track path and the capture and protection flags to handlers in that order.
		/// </summary>
		public virtual void raise_TrackPreviewBegin(string trackFilePath, [MarshalAs(UnmanagedType.U1)] bool isCapturingVideo, [MarshalAs(UnmanagedType.U1)] bool isProtected)
{
			if (_trackPreviewBegin != null)
			{
				_trackPreviewBegin(trackFilePath, isCapturingVideo, isProtected);
			}
		}

		public virtual event TrackPreviewEndDelegate TrackPreviewEnd
		{
			add
			{
				_trackPreviewEnd = (TrackPreviewEndDelegate) Delegate.Combine(_trackPreviewEnd, value);
			}
			remove
			{
				_trackPreviewEnd = (TrackPreviewEndDelegate) Delegate.Remove(_trackPreviewEnd, value);
			}
		}

		/// <summary>
		/// All three end-of-preview flags go to handlers unchanged, including whether the recorded
		/// file is corrupt.
		/// </summary>
		public virtual void raise_TrackPreviewEnd([MarshalAs(UnmanagedType.U1)] bool wasCancelled, [MarshalAs(UnmanagedType.U1)] bool isRecordedFileCorrupt, [MarshalAs(UnmanagedType.U1)] bool isProtected)
{
			if (_trackPreviewEnd != null)
			{
				_trackPreviewEnd(wasCancelled, isRecordedFileCorrupt, isProtected);
			}
		}

		public virtual event TrackPreviewVideoCaptureStatusUpdateDelegate TrackPreviewVideoCaptureStatusUpdate
		{
			add
			{
				_trackPreviewVideoCaptureStatusUpdate = (TrackPreviewVideoCaptureStatusUpdateDelegate) Delegate.Combine(_trackPreviewVideoCaptureStatusUpdate, value);
			}
			remove
			{
				_trackPreviewVideoCaptureStatusUpdate = (TrackPreviewVideoCaptureStatusUpdateDelegate) Delegate.Remove(_trackPreviewVideoCaptureStatusUpdate, value);
			}
		}

		/// <summary>
		/// Forwards one capture status value per call.
		/// </summary>
		public virtual void raise_TrackPreviewVideoCaptureStatusUpdate(VideoCaptureStatus videoCaptureStatus)
{
			if (_trackPreviewVideoCaptureStatusUpdate != null)
			{
				_trackPreviewVideoCaptureStatusUpdate(videoCaptureStatus);
			}
		}

		public virtual event TrackFramePreviewPropertiesDelegate TrackFramePreviewProperties
		{
			add
			{
				_trackFramePreviewProperties = (TrackFramePreviewPropertiesDelegate) Delegate.Combine(_trackFramePreviewProperties, value);
			}
			remove
			{
				_trackFramePreviewProperties = (TrackFramePreviewPropertiesDelegate) Delegate.Remove(_trackFramePreviewProperties, value);
			}
		}

		/// <summary>
		/// Supplies the frame description that handlers receive before raw frames arrive.
		/// </summary>
		public virtual void raise_TrackFramePreviewProperties(FrameDesc frameDesc)
{
			if (_trackFramePreviewProperties != null)
			{
				_trackFramePreviewProperties(frameDesc);
			}
		}

		public virtual event TrackVideoFramePreviewDelegate TrackVideoFramePreview
		{
			add
			{
				_trackVideoFramePreview = (TrackVideoFramePreviewDelegate) Delegate.Combine(_trackVideoFramePreview, value);
			}
			remove
			{
				_trackVideoFramePreview = (TrackVideoFramePreviewDelegate) Delegate.Remove(_trackVideoFramePreview, value);
			}
		}

		/// <summary>
		/// Passes the raw buffer pointer and its size straight through; this method copies nothing.
		/// </summary>
		public virtual void raise_TrackVideoFramePreview(IntPtr pBuffer, int bufferSize)
{
			if (_trackVideoFramePreview != null)
			{
				_trackVideoFramePreview(pBuffer, bufferSize);
			}
		}

		/// <summary>
		/// Null until Init allocates the native block.
		/// </summary>
		private unsafe ConverterTrackConversionPreviewNative* _pNative;
	}
}
