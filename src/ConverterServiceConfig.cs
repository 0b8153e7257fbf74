/*
 * Exposes native conversion settings to managed callers. Each property reads or writes its value
 * through Module1 accessors: some act on a config instance fetched anew on each call, others on
 * file-output options or global setters. Init allocates a small native block and registers this
 * object through a handle at offset 4. Subscribe and Unsubscribe pass that block to Module1, and
 * Cleanup tears it down, so Init must come first; before Init and after Cleanup the pointer is
 * null. One event, MaxSimultaneousEncodingsChanged, is stored in a private delegate and fired by
 * raise_MaxSimultaneousEncodingsChanged.
 */
namespace Converter
{
	using System;
	using System.Runtime.InteropServices;

	public class ConverterServiceConfig : IConverterServiceConfig
	{
		public unsafe void Init()
		{
			// The 8-byte block's handle slot is at offset 4; Init writes nothing to the first 4
			// bytes.
			_pNative = (ConverterServiceConfigNative*)Module1.@new(8u);
			// Registers this managed object with the freshly allocated handle, so native code can
			// reach these properties and raise the event.
			Module1.SetServiceConfig(Module1.AllocServiceConfig((ServiceConfigHandle*)((byte*)_pNative + 4)), this);
		}
		private string _addFilesFilter;
		private string _addAudiobookFilesFilter;
		private MaxSimultaneousEncodingsChangedDelegate _maxSimultaneousEncodingsChanged;
		/// <summary>
		/// Null until Init runs and reset to null by Cleanup.
		/// </summary>
		private unsafe ConverterServiceConfigNative* _pNative;

		public unsafe void Cleanup()
		{
			if (_pNative != null)
			{
				ConverterServiceConfigNative* pNative = _pNative;
				if (pNative != null)
				{
					// Offset 4 is the same slot Init filled, so the callback released here is the
					// one registered there.
					Module1.DestroyNativeCallback((NativeCallback*)((byte*)pNative + 4));
					Module1.delete((void*)pNative, 8u);
				}
				// Clearing the pointer makes a repeated Cleanup skip the native release.
				_pNative = null;
			}
			// Keeps this object reachable until the native calls above have returned.
			GC.KeepAlive(this);
		}

		public unsafe void Subscribe()
		{
			Module1.delegate_CppIConverterServiceConfigImpl_Subscribe(_pNative);
			GC.KeepAlive(this);
		}

		public unsafe void Unsubscribe()
		{
			Module1.delegate_CppIConverterServiceConfigImpl_Unsubscribe(_pNative);
			GC.KeepAlive(this);
		}

		public virtual unsafe bool ShutdowdPcWhenFinished
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = Module1.property_CppCConvertFilesConfigImpl_ShutdownPcWhenFinished(Module1.property_CppCConvertFilesConfig_Instance());
				GC.KeepAlive(this);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.property_CppCConvertFilesConfigImpl_ShutdownPcWhenFinished(Module1.property_CppCConvertFilesConfig_Instance(), value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// The getter always wraps the native value, so it never returns null. Setting null is
		/// ignored and leaves the native option unchanged.
		/// </summary>
		public virtual bool? SearchCoverId3TagsAndLyrics
		{
			get
			{
				var result = new bool?(Module1.property_CppPcastOptions_SearchCoverId3TagsAndLyrics());
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				if (value.HasValue)
				{
					Module1.property_CppPcastOptions_SearchCoverId3TagsAndLyrics(value.Value);
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Stored as the inverse of the native perfect-audio flag. For example, setting true yields
		/// num 0 and writes false, and reading negates the flag again.
		/// </summary>
		public virtual bool IsHighSpeedConversion
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool flag = Module1.property_CppCAudioOptions_IsPerfectAudio();
				GC.KeepAlive(this);
				return flag == false;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				int num;
				if (!value)
				{
					num = 1;
				}
				else
				{
					num = 0;
				}
				bool value2 = num != 0;
				Module1.property_CppCAudioOptions_IsPerfectAudio(value2);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Read-only view of the same native flag that IsHighSpeedConversion inverts.
		/// </summary>
		public virtual bool IsPerfectAudio
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = Module1.property_CppCAudioOptions_IsPerfectAudio();
				GC.KeepAlive(this);
				return result;
			}
		}

		public virtual unsafe bool IsSaveToOriginalFolder
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = Module1.property_CppCFileOutputOptions_IsSaveToOriginalFolder(Module1.property_CppCFileOutputOptions_FileOutputOptions());
				GC.KeepAlive(this);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.property_CppCFileOutputOptions_IsSaveToOriginalFolder(Module1.property_CppCFileOutputOptions_FileOutputOptions(), value);
				GC.KeepAlive(this);
			}
		}

		public virtual unsafe bool ConvertTab_VideoAsAudio
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = Module1.property_CppCConvertFilesConfigImpl_VideoAsAudio(Module1.property_CppCConvertFilesConfig_Instance());
				GC.KeepAlive(this);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.property_CppCConvertFilesConfigImpl_VideoAsAudio(Module1.property_CppCConvertFilesConfig_Instance(), value);
				GC.KeepAlive(this);
			}
		}

		public virtual unsafe bool ConverterUseGPUEncoding
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result = Module1.property_CppCConvertFilesConfigImpl_UseGPUEncoding(Module1.property_CppCConvertFilesConfig_Instance());
				GC.KeepAlive(this);
				return result;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set
			{
				Module1.property_CppCConvertFilesConfigImpl_UseGPUEncoding(Module1.property_CppCConvertFilesConfig_Instance(), value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// A plain cast of a Module1 constant; unlike the other members it needs no GC.KeepAlive.
		/// </summary>
		public virtual uint MAX_ALLOWED_SIMULTANEOUS_ENCODINGS
		{
			get
			{
				return (uint)Module1.MaxAllowedSimultaneousEncodings;
			}
		}

		/// <summary>
		/// Backed by the thread count on the file-output options object. No range check against
		/// MAX_ALLOWED_SIMULTANEOUS_ENCODINGS happens in this class.
		/// </summary>
		public virtual unsafe uint MaxSimultaneousEncodings
		{
			get
			{
				uint result = Module1.property_CppCBackgroundThreads_ThreadCount(Module1.property_CppCFileOutputOptions_FileOutputOptions());
				GC.KeepAlive(this);
				return result;
			}
			set
			{
				Module1.property_CppCBackgroundThreads_ThreadCount(Module1.property_CppCFileOutputOptions_FileOutputOptions(), value);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Write-only. Only ConverterProtectedPlayer maps to true; every other enum value writes
		/// false.
		/// </summary>
		public virtual unsafe ConverterPlayer ProtectedVideoPlayer
		{
			set
			{
				CConvertFilesConfig* config = Module1.property_CppCConvertFilesConfig_Instance();
				byte isProtectedPlayer;
				if (value == ConverterPlayer.ConverterProtectedPlayer)
				{
					isProtectedPlayer = 1;
				}
				else
				{
					isProtectedPlayer = 0;
				}
				Module1.property_CppCConvertFilesConfigImpl_ProtectedVideoPlayer(config, isProtectedPlayer != 0);
				GC.KeepAlive(this);
			}
		}

		public virtual event MaxSimultaneousEncodingsChangedDelegate MaxSimultaneousEncodingsChanged
		{
			add
			{
				_maxSimultaneousEncodingsChanged = (MaxSimultaneousEncodingsChangedDelegate) Delegate.Combine(_maxSimultaneousEncodingsChanged, value);
			}
			remove
			{
				_maxSimultaneousEncodingsChanged = (MaxSimultaneousEncodingsChangedDelegate) Delegate.Remove(_maxSimultaneousEncodingsChanged, value);
			}
		}

		/// <summary>
		/// Invokes every combined handler in subscription order with the new count, and does
		/// nothing when no handler is attached.
		/// </summary>
		public virtual void raise_MaxSimultaneousEncodingsChanged(uint value)
{
			if (_maxSimultaneousEncodingsChanged != null)
			{
				_maxSimultaneousEncodingsChanged(value);
			}
		}
	}
}
