// Stand-in for the Windows API (USER32/KERNEL32) that the program calls: last error, rectangles,
// cursors and messages. No window receives messages here.
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal struct HWND__
{
}

internal struct HICON__
{
}

internal struct HINSTANCE__
{
}

internal struct tagRECT
{
    internal int left;
    internal int top;
    internal int right;
    internal int bottom;
}

internal struct tagNMHDR
{
}

internal struct tagCREATESTRUCTW
{
}

internal unsafe partial class Module1
{
    private static readonly Dictionary<long, nint> s_cursors = new Dictionary<long, nint>();

    // The cursor that SetCursor made current.
    internal static HICON__* s_hCursor;

    internal static uint GetLastError()
    {
        return (uint)Marshal.GetLastPInvokeError();
    }

    internal static unsafe int SetRect(tagRECT* a, int xLeft, int yTop, int xRight, int yBottom)
    {
        a->left = xLeft;
        a->top = yTop;
        a->right = xRight;
        a->bottom = yBottom;
        return 1;
    }

    internal static unsafe HICON__* LoadCursorW(HINSTANCE__* a, long id)
    {
        if (!s_cursors.TryGetValue(id, out nint cursor))
            s_cursors[id] = cursor = (nint)NativeMemory.AllocZeroed(1);
        return (HICON__*)cursor;
    }

    internal static unsafe HICON__* SetCursor(HICON__* a)
    {
        HICON__* previous = s_hCursor;
        s_hCursor = a;
        return previous;
    }

    internal static unsafe long SendMessageW(HWND__* a, uint Msg, ulong wParam, long lParam)
    {
        // Every message returns 0 and reaches no window, unlike Windows, which returns the window
        // procedure's result.
        return 0L;
    }
}
