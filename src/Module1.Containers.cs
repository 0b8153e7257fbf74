using System;

unsafe partial class Module1
{
    internal static void constructFileInfo(CConversionProblem.FileInfo* f, CConversionProblem.FileInfo* source)
    {
        constructCString((ATL.CString*)f, (ATL.CString*)source);
        *(int*)((byte*)f + 4) = *(int*)((byte*)source + 4);
    }

    internal static CConversionProblem.FileInfo* pushBackInPlace(std.FileInfoVector* f, CConversionProblem.FileInfo* p)
    {
        int* last = (int*)((byte*)f + 4);
        CConversionProblem.FileInfo* result = (CConversionProblem.FileInfo*)*last;

        constructFileInfo(result, p);

        *last = *last + 8;
        return result;
    }

    internal static void tidyFileInfoVector(std.FileInfoVector* f)
    {
        _Tidy((std.FileInfoVectorVal*)f);
        vectorFree((int*)f);
    }

    internal static void tidyHandleList(std.HandleList* f)
    {
        int head = *(int*)f;

        for (int node = *(int*)head; node != head;)
        {
            int next = *(int*)node;
            op_delete((void*)node);
            node = next;
        }

        op_delete((void*)head);
        *(int*)f = 0;
        *(int*)((byte*)f + 4) = 0;
    }

    internal static void tidyContainer(std.ContainerVal* f)
    {
        vectorFree((int*)f);
    }

    internal static void eraseTree(std.TreeVal* f, std.TreeAllocator* _Al, std.TreeNode* _Rootnode)
    {
        while (*((byte*)_Rootnode + 13) == 0)
        {
            eraseTree(f, _Al, (std.TreeNode*)*(int*)((byte*)_Rootnode + 8));
            std.TreeNode* node = _Rootnode;
            _Rootnode = (std.TreeNode*)*(int*)_Rootnode;
            op_delete(node);
        }
    }
}
