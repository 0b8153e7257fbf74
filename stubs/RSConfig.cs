// Stand-in for the maker's RSConfig store: named values kept per store, and the listeners told of each change.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal struct RSConfig { }
internal struct IRSConfigListener { }

internal unsafe partial class Module1
{
	private static readonly List<int> configListeners = new List<int>();

	internal static RSConfig* rsConfigCreate()
	{
		RSConfig* config = (RSConfig*)@new(4u);
		*(int*)config = ((IntPtr)GCHandle.Alloc(new Dictionary<string, int>())).ToInt32();
		return config;
	}

	private static Dictionary<string, int> rsConfigValues(RSConfig* config)
	{
		return (Dictionary<string, int>)((GCHandle)new IntPtr(*(int*)config)).Target;
	}

	internal static int rsConfigRead(RSConfig* config, string key, int defaultValue)
	{
		lock (configListeners)
		{
			return rsConfigValues(config).TryGetValue(key, out int value) ? value : defaultValue;
		}
	}

	internal static void rsConfigWrite(RSConfig* config, string key, int value)
	{
		int[] listeners;
		lock (configListeners)
		{
			if (rsConfigValues(config).TryGetValue(key, out int old) && old == value)
			{
				return;
			}
			rsConfigValues(config)[key] = value;
			listeners = configListeners.ToArray();
		}
		foreach (int listener in listeners)
		{
			OnConfigValueChanged((ConverterServiceConfigNative*)listener, key, value);
		}
	}

	internal static void rsConfigAddListener(IRSConfigListener* listener)
	{
		lock (configListeners)
		{
			configListeners.Add((int)listener);
		}
	}

	internal static void rsConfigRemoveListener(IRSConfigListener* listener)
	{
		lock (configListeners)
		{
			configListeners.Remove((int)listener);
		}
	}
}
