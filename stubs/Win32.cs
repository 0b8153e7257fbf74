// Stand-in for the Win32 calls of a program that opens no window: handles are numbers, timers are kept but never fire.
using System.Collections.Generic;
using System.Threading;

internal struct HWND__ { }
internal struct HICON__ { }
internal struct HBRUSH__ { }
internal struct _RTL_CRITICAL_SECTION { }

internal unsafe partial class Module1
{
	private static readonly HashSet<long> timers = new HashSet<long>();
	private static int lastHandle;
	[System.ThreadStatic]
	private static uint lastError;

	internal static int IsWindow(int hWnd)
	{
		return 0;
	}

	internal static uint SetTimer(int hWnd, uint idEvent, uint elapse, int timerProc)
	{
		uint id = hWnd != 0 ? idEvent : (uint)Interlocked.Increment(ref lastHandle);
		lock (timers)
		{
			timers.Add(((long)hWnd << 32) | id);
		}
		return id;
	}

	internal static int KillTimer(int hWnd, uint idEvent)
	{
		lock (timers)
		{
			return timers.Remove(((long)hWnd << 32) | idEvent) ? 1 : 0;
		}
	}

	internal static int LoadImageW(int instance, int name, uint type, int cx, int cy, uint load)
	{
		return Interlocked.Increment(ref lastHandle);
	}

	internal static int SendMessageW(HWND__* hWnd, uint msg, HICON__* wParam, int lParam)
	{
		return 0;
	}

	internal static int CreateSolidBrush(uint color)
	{
		return Interlocked.Increment(ref lastHandle);
	}

	internal static void Sleep(uint milliseconds)
	{
		Thread.Sleep((int)milliseconds);
	}

	internal static uint GetLastError()
	{
		return lastError;
	}

	internal static int InitializeCriticalSectionAndSpinCount(_RTL_CRITICAL_SECTION* section, uint spinCount)
	{
		if (*(int*)section != 0)
		{
			lastError = 1247u;
			return 0;
		}
		*(int*)section = Interlocked.Increment(ref lastHandle);
		return 1;
	}

	internal static bool isWin8OrLater()
	{
		return false;
	}
}
