using System;

internal unsafe partial class Module1
{
    internal static void eraseCStringMapAHead(std.CStringMapAVal* f, std.CStringMapAAllocator* _Al)
    {
        std.CStringMapANode* head = (std.CStringMapANode*)*(int*)f;
        eraseCStringMapA(f, _Al, (std.CStringMapANode*)*(int*)((nint)head + 4));
        op_delete(head);
        *(int*)f = 0;
    }

    internal static void eraseCStringMapBHead(std.CStringMapBVal* f, std.CStringMapBAllocator* _Al)
    {
        std.CStringMapBNode* head = (std.CStringMapBNode*)*(int*)f;
        eraseCStringMapB(f, _Al, (std.CStringMapBNode*)*(int*)((nint)head + 4));
        op_delete(head);
        *(int*)f = 0;
    }

    internal static void tidyContainerB(std.ContainerBVal* f)
    {
        tidyContainer((std.ContainerVal*)f);
    }

    internal static void tidyContainerA(std.ContainerAVal* f)
    {
        tidyContainer((std.ContainerVal*)f);
    }

    internal static void tidyContainerC(std.ContainerCVal* f, std.ContainerCAllocator* _Al)
    {
        tidyContainer((std.ContainerVal*)f);
    }

    internal static void freeCStringMapBNode(std.CStringMapBAllocator* _Al, std.CStringMapBNode* node)
    {
        destroyCString((ATL.CString*)((nint)node + 16));
        op_delete(node);
    }

    internal static void freeCStringMapANode(std.CStringMapAAllocator* _Al, std.CStringMapANode* node)
    {
        destroyCString((ATL.CString*)((nint)node + 16));
        op_delete(node);
    }
}
