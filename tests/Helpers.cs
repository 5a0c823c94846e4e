/*
 * Builds native test data that the other test files share. It makes wide CStrings from managed
 * strings, null-terminated UTF-8 buffers, zeroed unmanaged blocks, and TinyXML nodes linked into a
 * parent's child list. The global static import lets every test call the program's Module1
 * functions unqualified. None of these helpers frees what it allocates.
 */
global using static Module1;
using System.Runtime.InteropServices;
using System.Text;
using ATL;
using Xunit;

// The program keeps its catalogues and application object in statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static unsafe class Helpers
{
    internal static CString Str(string s)
    {
        fixed (char* p = s)
            return new CString { m_pszData = _wcsdup(p) };
    }

    internal static sbyte* U8(string s)
    {
        // The appended terminator is needed because strcmp and PtrToStringUTF8 read until a zero
        // byte.
        byte[] bytes = Encoding.UTF8.GetBytes(s + "\0");
        sbyte* p = (sbyte*)NativeMemory.Alloc((nuint)bytes.Length);
        Marshal.Copy(bytes, 0, (nint)p, bytes.Length);
        return p;
    }

    internal static string Text(sbyte* p, ulong n)
    {
        // Reads exactly n bytes and does not stop at a terminator.
        return Encoding.UTF8.GetString((byte*)p, (int)n);
    }

    // A zeroed block of T.
    internal static T* New<T>() where T : unmanaged
    {
        return (T*)NativeMemory.AllocZeroed((nuint)sizeof(T));
    }

    // A TinyXML node, appended to the children of parent.
    internal static TiXmlNode* Node(TiXmlNode* parent, int type, string value)
    {
        TiXmlNode* n = New<TiXmlNode>();
        n->type = type;
        n->value = U8(value);
        n->parent = parent;
        if (parent != null)
        {
            // The new node goes after the current last child; when the parent has no children yet,
            // it also becomes firstChild.
            n->prev = parent->lastChild;
            if (n->prev != null)
                n->prev->next = n;
            else
                parent->firstChild = n;
            parent->lastChild = n;
        }
        return n;
    }
}
