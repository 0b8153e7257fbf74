namespace ManagedInterfaces
{
	public class VideoCaptureStatus
	{
		public double timeStampMSec;
		public double videoFrameDurationSec;
		public int capturedVideoFrames_byCapturer;
		public int missedVideoFrames_byCapturer;
		public int insertedVideoFrames_byCapturer;
		public int droppedVideoFrames_byCapturer;
		public int reconstructedVideoFrames_byCapturer;
		public double reconstructedVideoFrameDurationMSec;
		public double overallCapturedVideoFrameRate_byCapturer;
		public double currentCapturedVideoFrameRate_byCapturer;
		public double lastCapturedVideoFrameTimeStampMSec_byCapturer;
		public int allVideoBuffers;
		public int freeVideoBuffers;
		public int videoBufferOverflowCount;
		public int droppedVideoFrames_byVideoBufferOverflow;
		public double currentQuality;
		public double totalQuality;
		public int droppedVideoFrames_byEncoder;
		public int insertedVideoFrames_byEncoder;
		public double overallDroppedAndInsertedVideoFrameSec_byEncoder;
		public double currentDroppedAndInsertedVideoFrameRate_byEncoder;
	}

	public class FrameDesc
	{
		public int Width;
		public int Height;
		public int BytesPerPixel;
	}
}
