namespace Converter
{
	using System;
	using System.Runtime.InteropServices;

	public class ConverterVcdw
	{
		public unsafe void Init()
		{
			_pNative = (ConverterVcdwNative*)Module1.@new(8u);
			Module1.SetVcdw(Module1.AllocVcdw((VcdwHandle*)((byte*)_pNative + 4)), this);
		}

		public unsafe void Subscribe()
		{
			Module1.delegate_CppIConverterVcdw_Subscribe(_pNative);
			GC.KeepAlive(this);
		}

		public unsafe void Unsubscribe()
		{
			Module1.delegate_CppIConverterVcdw_Unsubscribe(_pNative);
			GC.KeepAlive(this);
		}

		private VcdSessionStartedDelegate _vcdSessionStarted;
		private VcdSessionEndedDelegate _vcdSessionEnded;
		private VcdFilesAddedDelegate _vcdFilesAdded;
		private VcdBurningStartedDelegate _vcdBurningStarted;
		private VcdBurningEndedDelegate _vcdBurningEnded;
		private VcdRippingStartedDelegate _vcdRippingStarted;
		private VcdRippingEndedDelegate _vcdRippingEnded;

		public virtual event VcdSessionStartedDelegate VcdSessionStarted
		{
			add
			{
				_vcdSessionStarted = (VcdSessionStartedDelegate) Delegate.Combine(_vcdSessionStarted, value);
			}
			remove
			{
				_vcdSessionStarted = (VcdSessionStartedDelegate) Delegate.Remove(_vcdSessionStarted, value);
			}
		}

		public virtual void raise_VcdSessionStarted(int vcdSessionId)
{
			if (_vcdSessionStarted != null)
			{
				_vcdSessionStarted(vcdSessionId);
			}
		}

		public virtual event VcdSessionEndedDelegate VcdSessionEnded
		{
			add
			{
				_vcdSessionEnded = (VcdSessionEndedDelegate) Delegate.Combine(_vcdSessionEnded, value);
			}
			remove
			{
				_vcdSessionEnded = (VcdSessionEndedDelegate) Delegate.Remove(_vcdSessionEnded, value);
			}
		}

		public virtual void raise_VcdSessionEnded()
{
			if (_vcdSessionEnded != null)
			{
				_vcdSessionEnded();
			}
		}

		public virtual event VcdFilesAddedDelegate VcdFilesAdded
		{
			add
			{
				_vcdFilesAdded = (VcdFilesAddedDelegate) Delegate.Combine(_vcdFilesAdded, value);
			}
			remove
			{
				_vcdFilesAdded = (VcdFilesAddedDelegate) Delegate.Remove(_vcdFilesAdded, value);
			}
		}

		public virtual void raise_VcdFilesAdded()
{
			if (_vcdFilesAdded != null)
			{
				_vcdFilesAdded();
			}
		}

		public virtual event VcdBurningStartedDelegate VcdBurningStarted
		{
			add
			{
				_vcdBurningStarted = (VcdBurningStartedDelegate) Delegate.Combine(_vcdBurningStarted, value);
			}
			remove
			{
				_vcdBurningStarted = (VcdBurningStartedDelegate) Delegate.Remove(_vcdBurningStarted, value);
			}
		}

		public virtual void raise_VcdBurningStarted()
{
			if (_vcdBurningStarted != null)
			{
				_vcdBurningStarted();
			}
		}

		public virtual event VcdBurningEndedDelegate VcdBurningEnded
		{
			add
			{
				_vcdBurningEnded = (VcdBurningEndedDelegate) Delegate.Combine(_vcdBurningEnded, value);
			}
			remove
			{
				_vcdBurningEnded = (VcdBurningEndedDelegate) Delegate.Remove(_vcdBurningEnded, value);
			}
		}

		public virtual void raise_VcdBurningEnded()
{
			if (_vcdBurningEnded != null)
			{
				_vcdBurningEnded();
			}
		}

		public virtual event VcdRippingStartedDelegate VcdRippingStarted
		{
			add
			{
				_vcdRippingStarted = (VcdRippingStartedDelegate) Delegate.Combine(_vcdRippingStarted, value);
			}
			remove
			{
				_vcdRippingStarted = (VcdRippingStartedDelegate) Delegate.Remove(_vcdRippingStarted, value);
			}
		}

		public virtual void raise_VcdRippingStarted()
{
			if (_vcdRippingStarted != null)
			{
				_vcdRippingStarted();
			}
		}

		public virtual event VcdRippingEndedDelegate VcdRippingEnded
		{
			add
			{
				_vcdRippingEnded = (VcdRippingEndedDelegate) Delegate.Combine(_vcdRippingEnded, value);
			}
			remove
			{
				_vcdRippingEnded = (VcdRippingEndedDelegate) Delegate.Remove(_vcdRippingEnded, value);
			}
		}

		public virtual void raise_VcdRippingEnded()
{
			if (_vcdRippingEnded != null)
			{
				_vcdRippingEnded();
			}
		}

		private unsafe ConverterVcdwNative* _pNative;
	}
}
