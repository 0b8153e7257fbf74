// Stand-in for MFC: CArchive over a byte stream, its exceptions, runtime classes, and the window and dialog calls of a program that opens no window.
using System;
using System.IO;
using System.Runtime.InteropServices;

internal struct CObject { }
internal struct CWnd { }
internal struct CDialog { }
internal struct CDC { }
internal struct CGdiObject { }
internal struct CBrush { }
internal struct CDataExchange { }
internal struct CRuntimeClass { }
internal struct AFX_MSGMAP { }
internal struct CArchive { }
internal struct CSingleLock { }
internal struct CCriticalSection { }
internal struct CRect { }
internal struct CPoint { }

internal sealed class CArchiveException : Exception
{
	internal readonly int m_cause;

	internal CArchiveException(int cause) : base("archive exception " + cause)
	{
		m_cause = cause;
	}
}

internal sealed class COleException : Exception
{
	internal readonly int m_sc;

	internal COleException(int sc) : base("OLE exception " + sc.ToString("X8"))
	{
		m_sc = sc;
	}
}

internal unsafe partial class Module1
{
	private static CRuntimeClass* dialogClass;

	internal static void AfxThrowMemoryException()
	{
		throw new OutOfMemoryException();
	}

	internal static void AfxThrowOleException(int sc)
	{
		throw new COleException(sc);
	}

	internal static void AfxThrowInvalidArgException()
	{
		throw new ArgumentException();
	}

	internal static void AfxThrowArchiveException(int cause, int archiveName)
	{
		throw new CArchiveException(cause);
	}

	private static Stream archiveStream(CArchive* ar)
	{
		return (Stream)((GCHandle)new IntPtr(*(int*)ar)).Target;
	}

	internal static void archiveWrite(CArchive* ar, void* data, uint count)
	{
		for (uint i = 0u; i < count; i++)
		{
			archiveStream(ar).WriteByte(((byte*)data)[i]);
		}
	}

	internal static uint archiveRead(CArchive* ar, void* data, uint count)
	{
		uint read = 0u;
		int value;
		while (read < count && (value = archiveStream(ar).ReadByte()) != -1)
		{
			((byte*)data)[read++] = (byte)value;
		}
		return read;
	}

	internal static void archiveWriteCount(CArchive* ar, uint value)
	{
		archiveWrite(ar, &value, 4u);
	}

	internal static uint archiveReadCount(CArchive* ar)
	{
		uint value;
		if (archiveRead(ar, &value, 4u) != 4u)
		{
			AfxThrowArchiveException(3, 0);
		}
		return value;
	}

	internal static CRuntimeClass* getDialogThisClass()
	{
		if (dialogClass == null)
		{
			dialogClass = (CRuntimeClass*)@new(24u);
		}
		return dialogClass;
	}

	internal static int dialogOnInitDialog(CDialog* f)
	{
		return 1;
	}

	internal static void cwndOnDestroy(CWnd* f)
	{
		*(int*)((byte*)f + 32) = 0;
	}

	internal static void dialogDestroy(CDialog* f)
	{
		*(int*)((byte*)f + 32) = 0;
	}

	internal static int cwndDefault(CWnd* f)
	{
		return 1;
	}

	internal static void DDX_Control(CDataExchange* pDX, int id, CWnd* control)
	{
	}

	internal static CWnd* getDlgItem(CWnd* f, int id)
	{
		return null;
	}

	internal static int enableWindow(CWnd* f, int enable)
	{
		return 0;
	}

	internal static int showWindow(CWnd* f, int cmdShow)
	{
		return 0;
	}

	internal static int setWindowPos(CWnd* f, int insertAfter, int x, int y, int cx, int cy, uint flags)
	{
		return 0;
	}

	internal static int modifyStyle(CWnd* f, uint remove, uint add, uint flags)
	{
		return 0;
	}

	internal static int gdiObjectAttach(CGdiObject* f, void* handle)
	{
		*(int*)((byte*)f + 4) = (int)handle;
		return 1;
	}

	internal static int gdiObjectDeleteObject(CGdiObject* f)
	{
		*(int*)((byte*)f + 4) = 0;
		return 1;
	}

	internal static void unlockSingleLock(CSingleLock* f)
	{
		*(int*)((byte*)f + 12) = 0;
	}
}
