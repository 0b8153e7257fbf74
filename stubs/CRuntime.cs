// Stand-in for the Microsoft C/C++ runtime: its heap (addresses below 2 GiB), operator new and delete, and the STL type tags.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static class std
{
	internal struct FileInfoVector { }
	internal struct FileInfoVectorVal { }
	internal struct FileInfoAllocator { }
	internal struct CStringVector { }
	internal struct CStringVectorData { }
	internal struct CStringAllocator { }
	internal struct CStringBackout { }
	internal struct HandleList { }
	internal struct HandleListNode { }
	internal struct HandleListAllocator { }
	internal struct HandleOwner { }
	internal struct Tree { }
	internal struct TreeVal { }
	internal struct TreeNode { }
	internal struct TreeAllocator { }
	internal struct Container { }
	internal struct ContainerVal { }
	internal struct CStringMapA { }
	internal struct ContainerAVal { }
	internal struct CStringMapANode { }
	internal struct CStringMapAVal { }
	internal struct CStringMapATree { }
	internal struct CStringMapAAllocator { }
	internal struct ContainerA { }
	internal struct CStringMapB { }
	internal struct CStringMapBTree { }
	internal struct CStringMapBNode { }
	internal struct CStringMapBVal { }
	internal struct CStringMapBAllocator { }
	internal struct ContainerBVal { }
	internal struct ContainerB { }
	internal struct ContainerC { }
	internal struct ContainerCVal { }
	internal struct ContainerCAllocator { }
}

internal struct __clr_placement_new_t { }

internal unsafe partial class Module1
{
	[DllImport("libc", SetLastError = true)]
	private static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

	private const uint heapSize = 0x10000000u;
	private static readonly object heapLock = new object();
	private static readonly Dictionary<uint, Stack<uint>> freeBlocks = new Dictionary<uint, Stack<uint>>();
	private static uint heapTop;
	private static uint heapEnd;

	private static void reserveHeap()
	{
		foreach (long hint in new long[] { 0x10000000L, 0x30000000L, 0x50000000L })
		{
			long region = (long)mmap(new IntPtr(hint), new UIntPtr(heapSize), 3, 0x4022, -1, IntPtr.Zero);
			if (region > 0 && region + heapSize <= 0x80000000L)
			{
				heapTop = (uint)region;
				heapEnd = (uint)region + heapSize;
				return;
			}
		}
		throw new OutOfMemoryException("no native heap region below 2 GiB could be reserved");
	}

	internal static void* @new(uint size)
	{
		uint rounded = (size + 15u) & ~15u;
		uint block;
		lock (heapLock)
		{
			if (heapEnd == 0u)
			{
				reserveHeap();
			}
			if (freeBlocks.TryGetValue(rounded, out Stack<uint> free) && free.Count > 0)
			{
				block = free.Pop();
			}
			else
			{
				if (rounded + 16u > heapEnd - heapTop)
				{
					throw new OutOfMemoryException("native heap exhausted");
				}
				block = heapTop + 16u;
				heapTop += rounded + 16u;
				*(uint*)(block - 4u) = rounded;
			}
		}
		for (uint i = 0u; i < rounded; i += 4u)
		{
			*(uint*)(block + i) = 0u;
		}
		return (void*)block;
	}

	internal static void op_delete(void* p)
	{
		if (p == null)
		{
			return;
		}
		uint rounded = *(uint*)((byte*)p - 4);
		lock (heapLock)
		{
			if (!freeBlocks.TryGetValue(rounded, out Stack<uint> free))
			{
				freeBlocks[rounded] = free = new Stack<uint>();
			}
			free.Push((uint)p);
		}
	}

	internal static void delete(void* p, uint size)
	{
		op_delete(p);
	}

	internal static void deleteOwnedObject(int p)
	{
		op_delete((void*)p);
	}

	internal static void _Throw_bad_array_new_length()
	{
		throw new OutOfMemoryException("bad array new length");
	}

	internal static void _invalid_parameter_noinfo_noreturn()
	{
		throw new ArgumentException("invalid parameter");
	}

	internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> dtor, void* p)
	{
		dtor(p);
	}
}
