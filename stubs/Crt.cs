// Stand-in for the C and C++ runtime: operator new/delete, malloc/free, memmove, memcpy_s,
// atexit, exception_ptr and the start-up that runs the module's initializers. Memory comes from
// NativeMemory; a C FILE writes into memory.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// C FILE: what is written to it collects in memory, where a test can read it.
internal unsafe struct _iobuf
{
    internal sbyte* _ptr;
    internal ulong _cnt;
}

internal unsafe partial class Module1
{
    // The C runtime runs a module's initializers when the module loads.
    [ModuleInitializer]
    internal static void CrtStartup()
    {
        InitializeTheApp();
        RegisterTheAppDestructor();
    }

    internal static unsafe void* @new(ulong a)
    {
        return NativeMemory.Alloc((nuint)a);
    }

    internal static unsafe void* malloc(ulong a)
    {
        try
        {
            return NativeMemory.Alloc((nuint)a);
        }
        catch (OutOfMemoryException)
        {
            return null;
        }
    }

    // The large-block path: blocks need no alignment header here, so a size that cannot be
    // had (ulong.MaxValue among them) throws OutOfMemoryException instead of wrapping.
    internal static unsafe void* AllocateLargeBlock(ulong a)
    {
        return @new(a);
    }

    internal static unsafe void delete(void* a, ulong size)
    {
        free(a);
    }

    internal static unsafe void delete(void* a)
    {
        free(a);
    }

    internal static unsafe void free(void* a)
    {
        NativeMemory.Free(a);
    }

    internal static unsafe void* memmove(void* a, void* src, ulong count)
    {
        Buffer.MemoryCopy(src, a, count, count);
        return a;
    }

    internal static unsafe void DeleteForUnwind(void* a)
    {
        delete(a);
    }

    internal static unsafe void ___CxxCallUnwindDelDtor(delegate*<void*, void> a, void* block)
    {
        a(block);
    }

    internal static unsafe void _atexit_m(delegate*<void> a)
    {
        nint f = (nint)a;
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => ((delegate*<void>)f)();
    }

    // memcpy_s: 0, EINVAL (22) or ERANGE (34); a destination that is there is zeroed on failure.
    internal static unsafe int memcpy_s(void* a, ulong size, void* src, ulong count)
    {
        if (count == 0)
            return 0;
        if (a == null)
            return 22;
        if (src == null || count > size)
        {
            NativeMemory.Clear(a, (nuint)size);
            return src == null ? 22 : 34;
        }

        Buffer.MemoryCopy(src, a, size, count);
        return 0;
    }

    internal static unsafe void __ExceptionPtrCopy(void* a, void* src)
    {
        ((long*)a)[0] = ((long*)src)[0];
        ((long*)a)[1] = ((long*)src)[1];
    }

    internal static unsafe void __ExceptionPtrDestroy(void* a)
    {
        ((long*)a)[0] = 0L;
        ((long*)a)[1] = 0L;
    }

    internal static unsafe ulong wcslen(char* a)
    {
        return (ulong)MemoryMarshal.CreateReadOnlySpanFromNullTerminated(a).Length;
    }

    internal static unsafe char* _wcsdup(char* a)
    {
        ulong bytes = (wcslen(a) + 1) * 2;
        return (char*)memmove(malloc(bytes), a, bytes);
    }

    internal static unsafe int strcmp(sbyte* a, sbyte* b)
    {
        return MemoryMarshal.CreateReadOnlySpanFromNullTerminated((byte*)a).SequenceCompareTo(MemoryMarshal.CreateReadOnlySpanFromNullTerminated((byte*)b));
    }

    // Appends count bytes to a block of *size bytes that is kept NUL-terminated.
    internal static unsafe void Append(sbyte** a, ulong* size, void* src, ulong count)
    {
        *a = (sbyte*)NativeMemory.Realloc(*a, (nuint)(*size + count + 1));
        memmove(*a + *size, src, count);
        *size += count;
        (*a)[*size] = 0;
    }
}
