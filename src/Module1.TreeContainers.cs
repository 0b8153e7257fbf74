using System;

internal unsafe partial class Module1
{
    internal static void cad(std.ek* f, std.em* _Al)
    {
        std.ej* head = (std.ej*)*(int*)f;
        cbc(f, _Al, (std.ej*)*(int*)((nint)head + 4));
        op_delete(head);
        *(int*)f = 0;
    }

    internal static void cag(std.hz* f, std.ib* _Al)
    {
        std.hy* head = (std.hy*)*(int*)f;
        caf(f, _Al, (std.hy*)*(int*)((nint)head + 4));
        op_delete(head);
        *(int*)f = 0;
    }

    internal static void cas(std.ie* f)
    {
        tidyContainer((std.ContainerVal*)f);
    }

    internal static void cat(std.ei* f)
    {
        tidyContainer((std.ContainerVal*)f);
    }

    internal static void cgv(std.jk* f, std.jp* _Al)
    {
        tidyContainer((std.ContainerVal*)f);
    }

    internal static void cbg(std.ib* _Al, std.hy* node)
    {
        destroyCString((ATL.CString*)((nint)node + 16));
        op_delete(node);
    }

    internal static void cbi(std.em* _Al, std.ej* node)
    {
        destroyCString((ATL.CString*)((nint)node + 16));
        op_delete(node);
    }
}
