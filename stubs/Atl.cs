// Stand-in for ATL/MFC strings and arrays, the STL vector of them and the maker's RSTagLib picture tag: a CString is an int pointer to a heap UTF-16 buffer.
using System;
using System.Runtime.InteropServices;

internal static class ATL
{
	internal struct CString { }
	internal struct CSimpleString { }
}

internal struct CStringArray { }

internal unsafe partial class Module1
{
	private static char* emptyCString;

	internal static void constructCString(ATL.CString* s, string value)
	{
		char* buffer = (char*)@new((uint)(value.Length + 1) * 2u);
		for (int i = 0; i < value.Length; i++)
		{
			buffer[i] = value[i];
		}
		*(int*)s = (int)buffer;
	}

	internal static void constructCString(ATL.CString* s, ATL.CString* source)
	{
		constructCString(s, new string(simpleStringGetString((ATL.CSimpleString*)source)));
	}

	internal static void destroyCString(ATL.CString* s)
	{
		op_delete((void*)*(int*)s);
		*(int*)s = 0;
	}

	internal static char* simpleStringGetString(ATL.CSimpleString* s)
	{
		if (*(int*)s != 0)
		{
			return (char*)*(int*)s;
		}
		if (emptyCString == null)
		{
			emptyCString = (char*)@new(2u);
		}
		return emptyCString;
	}

	internal static int cStringCompare(ATL.CString* s, char* other)
	{
		return Math.Sign(string.CompareOrdinal(new string(simpleStringGetString((ATL.CSimpleString*)s)), new string(other)));
	}

	internal static void simpleStringEmpty(ATL.CSimpleString* s)
	{
		destroyCString((ATL.CString*)s);
	}

	private static void arraySetSize(byte* array, int newSize, int elementSize)
	{
		if (newSize > *(int*)(array + 12))
		{
			byte* data = (byte*)@new((uint)(newSize * elementSize));
			for (int i = 0; i < *(int*)(array + 8) * elementSize; i++)
			{
				data[i] = ((byte*)*(int*)(array + 4))[i];
			}
			op_delete((void*)*(int*)(array + 4));
			*(int*)(array + 4) = (int)data;
			*(int*)(array + 12) = newSize;
		}
		*(int*)(array + 8) = newSize;
	}

	internal static void pictureTagArraySetSize(CPictureTagArgs* f, int newSize, int growBy)
	{
		arraySetSize((byte*)f, newSize, 24);
	}

	internal static void cStringArraySetAtGrow(CStringArray* f, int index, ATL.CString* newElement)
	{
		if (index >= *(int*)((byte*)f + 8))
		{
			arraySetSize((byte*)f, index + 1, 4);
		}
		ATL.CString* slot = (ATL.CString*)(*(int*)((byte*)f + 4) + index * 4);
		destroyCString(slot);
		constructCString(slot, newElement);
	}

	internal static void destroyCStringArray(CStringArray* f)
	{
		for (int i = 0; i < *(int*)((byte*)f + 8); i++)
		{
			destroyCString((ATL.CString*)(*(int*)((byte*)f + 4) + i * 4));
		}
		op_delete((void*)*(int*)((byte*)f + 4));
		*(int*)((byte*)f + 4) = 0;
		*(int*)((byte*)f + 8) = 0;
		*(int*)((byte*)f + 12) = 0;
	}

	internal static void _Deallocate(void* block, uint bytes)
	{
		if (bytes >= 4096u)
		{
			AdjustAlignedAllocation(&block, &bytes);
		}
		op_delete(block);
	}

	internal static int vectorGrowth(int* f, int elementSize)
	{
		int count = (f[1] - f[0]) / elementSize;
		int capacity = (f[2] - f[0]) / elementSize;
		return Math.Max(count + 1, capacity + capacity / 2);
	}

	internal static void vectorMove(int* f, byte* block, int where, int elementSize, int newCapacity)
	{
		int offset = where - f[0];
		for (int i = 0; i < f[1] - f[0]; i += 4)
		{
			*(int*)(block + (i < offset ? i : i + elementSize)) = *(int*)(f[0] + i);
		}
		int count = (f[1] - f[0]) / elementSize + 1;
		vectorFree(f);
		f[0] = (int)block;
		f[1] = (int)block + count * elementSize;
		f[2] = (int)block + newCapacity * elementSize;
	}

	internal static void vectorFree(int* f)
	{
		if (f[0] != 0)
		{
			_Deallocate((void*)f[0], (uint)(f[2] - f[0]));
		}
		f[0] = 0;
		f[1] = 0;
		f[2] = 0;
	}

	internal static ATL.CString* pushBackReallocate(std.CStringVector* f, ATL.CString* where, ATL.CString* value)
	{
		int newCapacity = vectorGrowth((int*)f, 4);
		byte* block = (byte*)AllocateCStrings((std.CStringAllocator*)f, (uint)newCapacity);
		ATL.CString* slot = (ATL.CString*)(block + ((int)where - *(int*)f));
		constructCString(slot, value);
		vectorMove((int*)f, block, (int)where, 4, newCapacity);
		return slot;
	}

	internal static CConversionProblem.FileInfo* pushBackReallocate(std.FileInfoVector* f, CConversionProblem.FileInfo* where, CConversionProblem.FileInfo* value)
	{
		int newCapacity = vectorGrowth((int*)f, 8);
		byte* block = (byte*)_Allocate((std.FileInfoAllocator*)f, (uint)newCapacity);
		CConversionProblem.FileInfo* slot = (CConversionProblem.FileInfo*)(block + ((int)where - *(int*)f));
		constructFileInfo(slot, value);
		vectorMove((int*)f, block, (int)where, 8, newCapacity);
		return slot;
	}

	internal static void tidyCStringVector(std.CStringVector* f)
	{
		DestroyRange(f, (ATL.CString*)*(int*)f, (ATL.CString*)*(int*)((byte*)f + 4));
		vectorFree((int*)f);
	}
}

internal static class RSTagLib
{
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct CPictureTag { }
}
