namespace Converter
{
	using System;
	using System.Runtime.InteropServices;

	public class ConverterBusinessLogic
	{
		private ConverterServiceConfig _config;
		private ConverterTrackCollection _trackCollection;
		private ConverterTrackConversionProgress _trackConversionProgress;
		private ConverterTrackConversionPreview _trackConversionPreview;
		private ConverterVcdw _vcdw;

		public unsafe ConverterBusinessLogic()
		{
			_config = new ConverterServiceConfig();
			_config.Init();
			_trackCollection = new ConverterTrackCollection();
			_trackCollection.Init();
			_trackConversionProgress = new ConverterTrackConversionProgress();
			_trackConversionProgress.Init();
			_trackConversionPreview = new ConverterTrackConversionPreview();
			_trackConversionPreview.Init();
			_vcdw = new ConverterVcdw();
			_vcdw.Init();
			ConverterBusinessLogicNative* pNative = (ConverterBusinessLogicNative*)Module1.@new(76u);
			Module1.AllocBusinessLogic((BusinessLogicHandle*)((byte*)pNative + 52));
			Module1.AllocServiceConfig((ServiceConfigHandle*)((byte*)pNative + 56));
			Module1.AllocTrackCollection((TrackCollectionHandle*)((byte*)pNative + 60));
			Module1.AllocConversionProgress((ConversionProgressHandle*)((byte*)pNative + 64));
			Module1.AllocConversionPreview((ConversionPreviewHandle*)((byte*)pNative + 68));
			Module1.AllocVcdw((VcdwHandle*)((byte*)pNative + 72));
			_pNative = pNative;
			Module1.AttachBusinessLogic(_pNative, this);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Init(ITormeraManager* pTormeraManager, IConverterFeatures* pITormeraFeatures, IPostProcessor* pPostProcessor)
		{
			*(int*)((byte*)_pNative + 24) = ConversionEngine.Native;
			bool result = Module1.InitializeBusinessLogic(_pNative, pTormeraManager, pITormeraFeatures, pPostProcessor);
			GC.KeepAlive(this);
			return result;
		}

		public ConverterServiceConfig GetConfig()
		{
			return _config;
		}

		public ConverterTrackCollection GetTrackCollection()
		{
			return _trackCollection;
		}

		public ConverterTrackConversionProgress GetTrackConversionProgress()
		{
			return _trackConversionProgress;
		}

		public ConverterTrackConversionPreview GetTrackConversionPreview()
		{
			return _trackConversionPreview;
		}

		public ConverterVcdw GetVcdw()
		{
			return _vcdw;
		}

		private SessionBeginDelegate _sessionBegin;
		private SessionProgressInitDelegate _sessionProgressInit;
		private SessionProgressUpdateDurationDelegate _sessionProgressUpdateDuration;
		private SessionProgressUpdateCaptureSpeedDelegate _sessionProgressUpdateCaptureSpeed;
		private SessionProgressUpdateTracksCountDelegate _sessionProgressUpdateTracksCount;
		private SessionStatusTextUpdateDelegate _sessionStatusTextUpdate;

		public virtual event SessionBeginDelegate SessionBegin
		{
			add
			{
				_sessionBegin = (SessionBeginDelegate) Delegate.Combine(_sessionBegin, value);
			}
			remove
			{
				_sessionBegin = (SessionBeginDelegate) Delegate.Remove(_sessionBegin, value);
			}
		}

		public virtual void raise_SessionBegin(int sessionId, [MarshalAs(UnmanagedType.U1)] bool isAudibleBook)
{
			if (_sessionBegin != null)
			{
				_sessionBegin(sessionId, isAudibleBook);
			}
		}

		public virtual event SessionProgressInitDelegate SessionProgressInit
		{
			add
			{
				_sessionProgressInit = (SessionProgressInitDelegate) Delegate.Combine(_sessionProgressInit, value);
			}
			remove
			{
				_sessionProgressInit = (SessionProgressInitDelegate) Delegate.Remove(_sessionProgressInit, value);
			}
		}

		public virtual void raise_SessionProgressInit(int trackCount, [MarshalAs(UnmanagedType.U1)] bool hasAllTracksDuration, int allTracksDuration, [MarshalAs(UnmanagedType.U1)] bool hasProtectedTracks)
{
			if (_sessionProgressInit != null)
			{
				_sessionProgressInit(trackCount, hasAllTracksDuration, allTracksDuration, hasProtectedTracks);
			}
		}

		public virtual event SessionProgressUpdateDurationDelegate SessionProgressUpdateDuration
		{
			add
			{
				_sessionProgressUpdateDuration = (SessionProgressUpdateDurationDelegate) Delegate.Combine(_sessionProgressUpdateDuration, value);
			}
			remove
			{
				_sessionProgressUpdateDuration = (SessionProgressUpdateDurationDelegate) Delegate.Remove(_sessionProgressUpdateDuration, value);
			}
		}

		public virtual void raise_SessionProgressUpdateDuration(int allTracksDuration, int recordedDuration, int estimatedLeftTime, double captureSpeed)
{
			if (_sessionProgressUpdateDuration != null)
			{
				_sessionProgressUpdateDuration(allTracksDuration, recordedDuration, estimatedLeftTime, captureSpeed);
			}
		}

		public virtual event SessionProgressUpdateCaptureSpeedDelegate SessionProgressUpdateCaptureSpeed
		{
			add
			{
				_sessionProgressUpdateCaptureSpeed = (SessionProgressUpdateCaptureSpeedDelegate) Delegate.Combine(_sessionProgressUpdateCaptureSpeed, value);
			}
			remove
			{
				_sessionProgressUpdateCaptureSpeed = (SessionProgressUpdateCaptureSpeedDelegate) Delegate.Remove(_sessionProgressUpdateCaptureSpeed, value);
			}
		}

		public virtual void raise_SessionProgressUpdateCaptureSpeed(double captureSpeed)
{
			if (_sessionProgressUpdateCaptureSpeed != null)
			{
				_sessionProgressUpdateCaptureSpeed(captureSpeed);
			}
		}

		public virtual event SessionProgressUpdateTracksCountDelegate SessionProgressUpdateTracksCount
		{
			add
			{
				_sessionProgressUpdateTracksCount = (SessionProgressUpdateTracksCountDelegate) Delegate.Combine(_sessionProgressUpdateTracksCount, value);
			}
			remove
			{
				_sessionProgressUpdateTracksCount = (SessionProgressUpdateTracksCountDelegate) Delegate.Remove(_sessionProgressUpdateTracksCount, value);
			}
		}

		public virtual void raise_SessionProgressUpdateTracksCount(uint recordedTracksCount, uint skippedTracksCount, uint inprogressTracksCount, uint corruptTracksCount)
{
			if (_sessionProgressUpdateTracksCount != null)
			{
				_sessionProgressUpdateTracksCount(recordedTracksCount, skippedTracksCount, inprogressTracksCount, corruptTracksCount);
			}
		}

		public virtual event SessionStatusTextUpdateDelegate SessionStatusTextUpdate
		{
			add
			{
				_sessionStatusTextUpdate = (SessionStatusTextUpdateDelegate) Delegate.Combine(_sessionStatusTextUpdate, value);
			}
			remove
			{
				_sessionStatusTextUpdate = (SessionStatusTextUpdateDelegate) Delegate.Remove(_sessionStatusTextUpdate, value);
			}
		}

		public virtual void raise_SessionStatusTextUpdate(string statusText)
{
			if (_sessionStatusTextUpdate != null)
			{
				_sessionStatusTextUpdate(statusText);
			}
		}

		private unsafe ConverterBusinessLogicNative* _pNative;
	}
}
