// Stand-in for the maker's CTThreadObject: a real thread, created suspended, that runs its body until it is told to stop.
using System;
using System.Runtime.InteropServices;
using System.Threading;

internal struct CTThreadObject { }

internal unsafe partial class Module1
{
	internal static void constructThreadObject(CTThreadObject* f, Action body)
	{
		*(int*)f = ((IntPtr)GCHandle.Alloc(body)).ToInt32();
	}

	private static Thread threadOf(CTThreadObject* f)
	{
		return *(int*)((byte*)f + 4) == 0 ? null : (Thread)((GCHandle)new IntPtr(*(int*)((byte*)f + 4))).Target;
	}

	internal static int cTThreadObjectCreate(CTThreadObject* f)
	{
		if (*(int*)f == 0 || isThreadActive(f))
		{
			return -1;
		}
		Action body = (Action)((GCHandle)new IntPtr(*(int*)f)).Target;
		int* state = (int*)((byte*)f + 8);
		Thread thread = new Thread(() =>
		{
			while (Volatile.Read(ref state[0]) > 0)
			{
				Thread.Sleep(1);
			}
			while (Volatile.Read(ref state[1]) == 0)
			{
				body();
			}
		});
		thread.IsBackground = true;
		state[0] = 1;
		state[1] = 0;
		if (*(int*)((byte*)f + 4) != 0)
		{
			((GCHandle)new IntPtr(*(int*)((byte*)f + 4))).Free();
		}
		*(int*)((byte*)f + 4) = ((IntPtr)GCHandle.Alloc(thread)).ToInt32();
		thread.Start();
		return thread.ManagedThreadId;
	}

	internal static void cTThreadObjectSetPriority(CTThreadObject* f, int priority)
	{
		threadOf(f).Priority = priority < -1 ? ThreadPriority.Lowest : priority < 0 ? ThreadPriority.BelowNormal : ThreadPriority.Normal;
	}

	internal static uint cTThreadObjectResume(CTThreadObject* f)
	{
		int previous = Volatile.Read(ref *(int*)((byte*)f + 8));
		if (previous > 0)
		{
			Interlocked.Decrement(ref *(int*)((byte*)f + 8));
		}
		return (uint)previous;
	}

	internal static bool isThreadActive(CTThreadObject* f)
	{
		Thread thread = threadOf(f);
		return thread != null && thread.IsAlive;
	}

	internal static void cTThreadObjectStop(CTThreadObject* f)
	{
		Volatile.Write(ref *(int*)((byte*)f + 12), 1);
	}
}
