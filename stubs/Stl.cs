// Stand-in for the C++ standard library's containers that the program uses: std::vector of BOM
// rows, samples, CStrings and ticpp wrappers, std::string, iterators and tags. The vectors are
// built on the program's own allocate, construct and destroy functions.
using System;
using std;
using static CPPProject1.Module1;

namespace std
{
    // vector<T>: first, last and end of storage.
    internal unsafe struct StueliVector { internal CDataStueli* _Myfirst; internal CDataStueli* _Mylast; internal CDataStueli* _Myend; }
    internal unsafe struct SampleVector { internal CSampleData* _Myfirst; internal CSampleData* _Mylast; internal CSampleData* _Myend; }
    internal unsafe struct StringVector { internal ATL.CString* _Myfirst; internal ATL.CString* _Mylast; internal ATL.CString* _Myend; }
    internal unsafe struct BaseVector { internal ticpp.Base** _Myfirst; internal ticpp.Base** _Mylast; internal ticpp.Base** _Myend; }

    // std::string
    internal unsafe struct BasicString { internal sbyte* _Ptr; internal ulong _Size; }

    // Iterators and pointer holders.
    internal unsafe struct BaseVectorIterator { internal ticpp.Base** _Ptr; }
    internal unsafe struct BasePointerIterator { internal ticpp.Base** _Ptr; }
    internal unsafe struct BaseVectorConstIterator { internal ticpp.Base** _Ptr; }
    internal unsafe struct NodeAutoPtr { internal ticpp.Node* _Myptr; }
    internal unsafe struct _Container_base12 { internal void* _Myproxy; }
    internal unsafe struct _Iterator_base12 { internal void* _Myproxy; }
    internal unsafe struct exception_ptr { internal void* _Data1; internal void* _Data2; }

    internal struct BaseVectorAlloc { }
    internal struct CharAllocator { }
    internal struct BaseVectorVal { }
    internal struct BaseAllocator { }
    internal struct BasePair { }
    internal struct false_type { }
    internal struct BasicStringVal { internal struct _Bxty { } }
    internal struct BasicStringAlloc { }
    internal struct BasicStringPair { }
    internal struct true_type { }
    internal struct _Container_base0 { }
    internal struct _Iterator_base0 { }
    internal struct _Unused_parameter { }
    internal struct random_access_iterator_tag { }
    internal struct StringVectorAlloc { }
    internal struct StringVectorVal { }
    internal struct StringAllocator { }
    internal struct StringPair { }
    internal struct StueliVectorAlloc { }
    internal struct StueliAllocator { }
    internal struct SampleVectorAlloc { }
    internal struct SampleAllocator { }
    internal struct StueliPair { }
    internal struct StueliVectorVal { }
    internal struct SamplePair { }
    internal struct SampleVectorVal { }
}

internal unsafe partial class Module1
{
    // push_back: a full vector grows by half (at least one); the new element is built before the
    // old block goes, so it may come from the vector itself.
    private static unsafe void PushBack<V, A, T>(V* v, T* val, A* al, delegate*<A*, ulong, T*> allocate, delegate*<A*, T*, T*, void> construct, delegate*<V*, T*, T*, T*, void> move, delegate*<V*, T*, T*, void> destroy)
        where V : unmanaged
        where A : unmanaged
        where T : unmanaged
    {
        T** p = (T**)v;
        if (p[1] == p[2])
        {
            ulong size = (ulong)(p[1] - p[0]);
            ulong capacity = (ulong)(p[2] - p[0]);
            // std::vector throws length_error when the size it needs passes max_size; this stub
            // has no such check.
            capacity += Math.Max(capacity / 2, 1uL);
            T* block = allocate(al, capacity);
            construct(al, block + size, val);
            move(v, p[0], p[1], block);
            Tidy(v, destroy);
            p[0] = block;
            p[1] = block + size;
            p[2] = block + capacity;
        }
        else
        {
            construct(al, p[1], val);
        }

        p[1]++;
    }

    // Destroys the elements, frees the block and empties the vector.
    private static unsafe void Tidy<V, T>(V* v, delegate*<V*, T*, T*, void> destroy)
        where V : unmanaged
        where T : unmanaged
    {
        T** p = (T**)v;
        destroy(v, p[0], p[1]);
        delete(p[0]);
        p[0] = p[1] = p[2] = null;
    }

    private static unsafe T* CopyRange<T, A>(T* first, T* last, T* dest, A* al, delegate*<A*, T*, T*, void> construct)
        where T : unmanaged
        where A : unmanaged
    {
        // If a construct call throws, the elements already built are left in place, whereas
        // std::uninitialized_copy destroys them before passing the exception on.
        for (; first != last; first++, dest++)
            construct(al, dest, first);
        return dest;
    }

    private static unsafe void DestroyRange<T, A>(T* first, T* last, A* al, delegate*<A*, T*, void> destroy)
        where T : unmanaged
        where A : unmanaged
    {
        for (; first != last; first++)
            destroy(al, first);
    }

    private static unsafe void SampleDestroyRange(SampleVector* a, CSampleData* first, CSampleData* last)
    {
        DestroyRange(first, last, (SampleAllocator*)a, &SampleDestroy);
    }

    // The elements of vector<ticpp::Base*> are plain pointers.
    private static unsafe nint* AllocatePointers(BaseAllocator* a, ulong count)
    {
        return (nint*)BaseAllocate(a, count);
    }

    private static unsafe void CopyPointer(BaseAllocator* a, nint* dest, nint* src)
    {
        BasePointerConstruct(a, (ticpp.Base**)dest, (ticpp.Base**)src);
    }

    private static unsafe void MovePointers(BaseVector* a, nint* first, nint* last, nint* dest)
    {
        BaseVectorMoveIfNoexcept(a, (ticpp.Base**)first, (ticpp.Base**)last, (ticpp.Base**)dest);
    }

    private static unsafe void DestroyPointers(BaseVector* a, nint* first, nint* last)
    {
        BaseVectorDestroyRange(a, (ticpp.Base**)first, (ticpp.Base**)last);
    }

    internal static unsafe void SampleVectorEmplaceBack(SampleVector* a, CSampleData* _Val)
    {
        PushBack(a, _Val, (SampleAllocator*)a, &SampleAllocate, &SampleConstruct, &SampleVectorMoveIfNoexcept, &SampleDestroyRange);
    }

    internal static unsafe void StueliVectorEmplaceBack(StueliVector* a, CDataStueli* _Val)
    {
        PushBack(a, _Val, (StueliAllocator*)a, &StueliAllocate, &StueliConstruct, &StueliVectorMoveIfNoexcept, &StueliVectorDestroyRange);
    }

    internal static unsafe void StringVectorEmplaceBack(StringVector* a, ATL.CString* _Val)
    {
        PushBack(a, _Val, (StringAllocator*)a, &StringAllocate, &StringConstruct, &StringVectorMoveIfNoexcept, &StringVectorDestroyRange);
    }

    internal static unsafe void BaseVectorEmplaceBack(BaseVector* a, ticpp.Base** _Val)
    {
        PushBack(a, (nint*)_Val, (BaseAllocator*)a, &AllocatePointers, &CopyPointer, &MovePointers, &DestroyPointers);
    }

    internal static unsafe void SampleVectorFreeStorage(SampleVector* a)
    {
        Tidy<SampleVector, CSampleData>(a, &SampleDestroyRange);
    }

    internal static unsafe void StringVectorFreeStorage(StringVector* a)
    {
        Tidy<StringVector, ATL.CString>(a, &StringVectorDestroyRange);
    }

    internal static unsafe void StueliVectorFreeStorage(StueliVector* a)
    {
        Tidy<StueliVector, CDataStueli>(a, &StueliVectorDestroyRange);
    }

    internal static unsafe void BaseVectorFreeStorage(BaseVector* a)
    {
        Tidy<BaseVector, nint>(a, &DestroyPointers);
    }

    internal static unsafe void StringDestroyRange(ATL.CString* _First, ATL.CString* _Last, StringAllocator* _Al)
    {
        DestroyRange(_First, _Last, _Al, &StringDestroy);
    }

    internal static unsafe void StueliDestroyRange(CDataStueli* _First, CDataStueli* _Last, StueliAllocator* _Al)
    {
        DestroyRange(_First, _Last, _Al, &StueliDestroy);
    }

    /// <summary>
    /// Move runs the same construct call as Copy, whereas std::uninitialized_move move-constructs
    /// each element.
    /// </summary>
    internal static unsafe ATL.CString* StringUninitializedMove(ATL.CString* _First, ATL.CString* _Last, ATL.CString* _Dest, StringAllocator* _Al)
    {
        return CopyRange(_First, _Last, _Dest, _Al, &StringConstruct);
    }

    internal static unsafe ATL.CString* StringUninitializedCopy(ATL.CString* _First, ATL.CString* _Last, ATL.CString* _Dest, StringAllocator* _Al)
    {
        return CopyRange(_First, _Last, _Dest, _Al, &StringConstruct);
    }

    internal static unsafe CSampleData* SampleUninitializedMove(CSampleData* _First, CSampleData* _Last, CSampleData* _Dest, SampleAllocator* _Al)
    {
        return CopyRange(_First, _Last, _Dest, _Al, &SampleConstruct);
    }

    internal static unsafe CSampleData* SampleUninitializedCopy(CSampleData* _First, CSampleData* _Last, CSampleData* _Dest, SampleAllocator* _Al)
    {
        return CopyRange(_First, _Last, _Dest, _Al, &SampleConstruct);
    }

    internal static unsafe CDataStueli* StueliUninitializedMove(CDataStueli* _First, CDataStueli* _Last, CDataStueli* _Dest, StueliAllocator* _Al)
    {
        return CopyRange(_First, _Last, _Dest, _Al, &StueliConstruct);
    }

    internal static unsafe CDataStueli* StueliUninitializedCopy(CDataStueli* _First, CDataStueli* _Last, CDataStueli* _Dest, StueliAllocator* _Al)
    {
        return CopyRange(_First, _Last, _Dest, _Al, &StueliConstruct);
    }

    internal static unsafe ticpp.Base** BaseUninitializedCopy(ticpp.Base** _First, ticpp.Base** _Last, ticpp.Base** _Dest, BaseAllocator* _Al)
    {
        return (ticpp.Base**)CopyRange((nint*)_First, (nint*)_Last, (nint*)_Dest, _Al, &CopyPointer);
    }

    internal static unsafe void BasicStringAssign(BasicString* a, BasicString* _Right)
    {
        // Each assignment frees the old block and copies _Right's bytes into a new heap block of
        // _Size plus one for the NUL, whereas MSVC's std::string keeps short strings inline and
        // reuses its capacity.
        sbyte* old = a->_Ptr;
        a->_Ptr = null;
        a->_Size = 0;
        Append(&a->_Ptr, &a->_Size, _Right->_Ptr, _Right->_Size);
        free(old);
    }
}
