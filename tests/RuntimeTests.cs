/*
 * Checks the runtime helpers the program carries. These cover ATL-style checked arithmetic and
 * HRESULT mapping, the MFC CRT error check, checked memcpy, raw and typed allocation, CString
 * comparison and vectors, BSTR and VARIANT copies, MSXML smart-pointer null checks, the CArchive
 * byte format, and element-count pointer distances. Each test builds its native values with
 * Helpers and asserts the exact bytes, results or exceptions.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ATL;
using MSXML2;
using std;
using Xunit;
using static CPPProject1.Module1;
using static Helpers;

public unsafe class RuntimeTests
{
    [Fact]
    public void ArithmeticAndHResults()
    {
        // 13 rounds up to 16, while 16 and 0 are already multiples of 8 and stay.
        Assert.Equal((16, 16, 0), (AtlAlignUp(13, 8), AtlAlignUp(16, 8), AtlAlignUp(0, 8)));

        uint sum = 9;
        // 0xFFFFFFF0 + 0x0F is exactly 0xFFFFFFFF, which fits; adding 0x20 overflows, returns
        // 0x80070216 and leaves sum unchanged.
        Assert.Equal(0, AtlAdd(&sum, 0xFFFFFFF0, 0x0F));
        Assert.Equal(0xFFFFFFFFu, sum);
        Assert.Equal(unchecked((int)0x80070216), AtlAdd(&sum, 0xFFFFFFF0, 0x20));
        Assert.Equal(0xFFFFFFFFu, sum);

        ulong product = 9;
        // A zero factor succeeds and stores 0.
        Assert.Equal(0, MultiplyChecked(&product, 0, 5));
        Assert.Equal(0uL, product);
        Assert.Equal(0, MultiplyChecked(&product, 3, 4));
        // 2^32 × 2^32 = 2^64 does not fit in a ulong, so the result is the same overflow code
        // (-2147024362 is 0x80070216) and product keeps 12 from the previous call.
        Assert.Equal(-2147024362, MultiplyChecked(&product, 1uL << 32, 1uL << 32));
        Assert.Equal(12uL, product);
        Assert.Equal(12uL, MultiplyOrThrow(3, 4));
        Assert.Equal(-2147024362, Assert.Throws<COMException>(() => MultiplyOrThrow(1uL << 32, 1uL << 32)).HResult);

        // A Win32 code becomes 0x8007xxxx, 0 stays 0, and a value that is already a failure
        // HRESULT passes through unchanged.
        Assert.Equal((unchecked((int)0x80070005), 0, unchecked((int)0x80004005)), (HRESULT_FROM_WIN32(5), HRESULT_FROM_WIN32(0), HRESULT_FROM_WIN32(0x80004005)));
        Marshal.SetLastPInvokeError(5);
        // The last P/Invoke error, set to 5, is thrown as its HRESULT.
        Assert.Equal(unchecked((int)0x80070005), Assert.Throws<COMException>(() => AtlThrowLastWin32()).HResult);
        // E_OUTOFMEMORY maps to OutOfMemoryException; any other failure, such as E_FAIL, maps to a
        // COMException carrying the same HResult.
        Assert.Throws<OutOfMemoryException>(() => ThrowHResult(-2147024882));
        Assert.Equal(-2147467259, Assert.Throws<COMException>(() => ThrowHResult(-2147467259)).HResult);

        // 0 and 80 (STRUNCATE) are returned as is; 12 (ENOMEM) throws OutOfMemoryException, and 22
        // (EINVAL) and 1 throw ArgumentException.
        Assert.Equal((0, 80), (AfxCrtErrorCheck(0), AfxCrtErrorCheck(80)));
        Assert.Throws<OutOfMemoryException>(() => AfxCrtErrorCheck(12));
        Assert.Throws<ArgumentException>(() => AfxCrtErrorCheck(22));
        Assert.Throws<ArgumentException>(() => AfxCrtErrorCheck(1));

        byte* dst = (byte*)NativeMemory.AllocZeroed(4);
        byte* src = (byte*)NativeMemory.Alloc(5);
        for (int i = 0; i < 5; i++)
            src[i] = (byte)(i + 1);
        CheckedMemcpy(dst, 4, src, 4);
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, new Span<byte>(dst, 4).ToArray());
        // A count larger than the 4-byte destination throws and, as the next assert shows, zeroes
        // the destination; a null source also throws.
        Assert.Throws<ArgumentException>(() => CheckedMemcpy(dst, 4, src, 5));
        Assert.Equal(new byte[4], new Span<byte>(dst, 4).ToArray());
        Assert.Throws<ArgumentException>(() => CheckedMemcpy(dst, 4, null, 4));
    }

    [Fact]
    public void AllocationsGiveNullForZeroAndFailWhenSaturated()
    {
        // A size of 0 gives null from all three allocators.
        Assert.True(AllocateRaw(0) == null && CharAllocate(null, 0) == null && BaseAllocate(null, 0) == null);
        foreach (ulong size in new ulong[] { 16, 8192 })
        {
            byte* raw = (byte*)AllocateRaw(size);
            sbyte* bytes = CharAllocate(null, size);
            ticpp.Base** pointers = BaseAllocate(null, size);
            // Writing the last element checks that the whole requested block is usable.
            raw[size - 1] = 1;
            bytes[size - 1] = 2;
            pointers[size - 1] = null;
            Assert.Equal((1, 2), (raw[size - 1], bytes[size - 1]));
        }

        // 2^62 pointers of 8 bytes each overflow 64 bits, so these sizes throw
        // OutOfMemoryException.
        Assert.Throws<OutOfMemoryException>(() => BaseAllocate(null, 1uL << 62));
        Assert.Throws<OutOfMemoryException>(() => StueliAllocate(null, ulong.MaxValue / 100));
        Assert.Throws<OutOfMemoryException>(() => AllocateRaw(ulong.MaxValue));
    }

    [Fact]
    public void StringsCompareAndGrowInVectors()
    {
        CString x = Str("x"), x2 = Str("x"), xy = Str("xy"), empty = Str("");
        Assert.True(StringEqualsChar(&x, 'x'));
        // Only a one-character string equal to the char matches; "xy" against 'x' and an empty
        // string against '\0' both fail.
        Assert.False(StringEqualsChar(&x, 'y') || StringEqualsChar(&xy, 'x') || StringEqualsChar(&empty, '\0'));
        Assert.True(StringEquals(&x, &x2) && !StringNotEquals(&x, &x2));
        Assert.True(StringNotEquals(&x, &xy) && !StringEquals(&x, &xy));
        fixed (char* p = "xy")
            Assert.True(StringEquals(&xy, p) && !StringNotEquals(&xy, p) && StringNotEquals(&x, p));

        StringVector v = default;
        for (int i = 0; i < 5; i++)
        {
            CString s = Str("s" + i);
            StringVectorPushBack(&v, &s);
            // Changing the local string after the push leaves the stored copy intact, which shows
            // the vector copies the characters; five pushes also force it to grow.
            s.m_pszData[0] = '#';
        }

        for (int i = 0; i < 5; i++)
            Assert.Equal("s" + i, new string(StringVectorAt(&v, (ulong)i)->m_pszData));
        // Tidy frees the storage and nulls all three pointers.
        StringVectorTidy(&v);
        Assert.True(v._Myfirst == null && v._Mylast == null && v._Myend == null);
    }

    [Fact]
    public void ComStringsVariantsAndSmartPointers()
    {
        _bstr_t b;
        fixed (char* p = "abc")
        {
            // The characters are copied into a new buffer whose reference count starts at 1.
            BstrConstruct(&b, p, true);
            Assert.True(b.m_Data->m_wstr != p);
        }

        Assert.Equal(("abc", 1u), (new string(b.m_Data->m_wstr), b.m_Data->m_RefCount));
        // Freeing nulls m_Data, so a second free does nothing.
        BstrFree(&b);
        Assert.True(b.m_Data == null);
        BstrFree(&b);

        _variant_t* src = New<_variant_t>();
        _variant_t* dst = New<_variant_t>();
        // vt 8 is VT_BSTR; the copy gets its own string.
        src->m_var.vt = 8;
        src->m_var.bstrVal = Str("hi").m_pszData;
        VariantConstruct(dst, src);
        Assert.True(dst->m_var.vt == 8 && dst->m_var.bstrVal != src->m_var.bstrVal);
        Assert.Equal("hi", new string(dst->m_var.bstrVal));
        // An unknown type 99 throws DISP_E_BADVARTYPE.
        src->m_var.vt = 99;
        Assert.Equal(unchecked((int)0x80020008), Assert.Throws<COMException>(() => VariantConstruct(dst, src)).HResult);

        // A zeroed 8-byte block acts as a smart pointer holding no interface, and every checked
        // getter throws E_POINTER (-2147467261). TextPtrIsNotNull throws when its flag is 1 and
        // returns false when it is 0.
        void* nil = New<long>();
        Action[] getters =
        {
            () => GetDocumentChecked((IXMLDOMDocument2Ptr*)nil), () => GetElementChecked((IXMLDOMElementPtr*)nil), () => GetNodeListChecked((IXMLDOMNodeListPtr*)nil),
            () => GetParseErrorChecked((IXMLDOMParseErrorPtr*)nil), () => GetTextChecked((IXMLDOMTextPtr*)nil), () => GetNodeChecked((IXMLDOMNodePtr*)nil),
            () => GetNamedNodeMapChecked((IXMLDOMNamedNodeMapPtr*)nil), () => TextPtrIsNotNull((IXMLDOMTextPtr*)nil, 1),
        };
        foreach (Action getter in getters)
            Assert.Equal(-2147467261, Assert.Throws<COMException>(getter).HResult);
        Assert.False(TextPtrIsNotNull((IXMLDOMTextPtr*)nil, 0));
    }

    [Fact]
    public void ArchiveWritesAndReadsMfcFormat()
    {
        CArchive* ar = New<CArchive>();
        CString hello = Str("Hello");
        ArchiveWriteString(ar, &hello);
        // A Unicode CString is stored as the marker FF FE FF, then a one-byte length of 5, then
        // the UTF-16 characters.
        byte[] expected = new byte[] { 0xFF, 0xFE, 0xFF, 5 }.Concat(System.Text.Encoding.Unicode.GetBytes("Hello")).ToArray();
        Assert.Equal(expected, new Span<byte>(ar->m_lpBuf, (int)ar->m_nSize).ToArray());

        ar = New<CArchive>();
        ArchiveWriteInt(ar, -123456);
        ArchiveWriteChar(ar, (sbyte)'Z');
        int* i = New<int>();
        sbyte c;
        ArchiveReadInt(ar, i);
        ArchiveReadChar(ar, &c);
        Assert.Equal((-123456, (sbyte)'Z'), (*i, c));
        // Reading past the written bytes throws an IOException with HResult 3.
        Assert.Equal(3, Assert.Throws<IOException>(() => ArchiveReadInt(ar, i)).HResult);

        ar = New<CArchive>();
        CBuffer buf = new CBuffer { data = U8("abc"), size = 3 };
        ArchiveWriteBuffer(ar, &buf);
        // A buffer is stored as its size in 8 little-endian bytes, followed by its bytes.
        Assert.Equal(new byte[] { 3, 0, 0, 0, 0, 0, 0, 0, (byte)'a', (byte)'b', (byte)'c' }, new Span<byte>(ar->m_lpBuf, (int)ar->m_nSize).ToArray());
    }

    [Fact]
    public void SampleVectorGrowsAndDistancesCount()
    {
        SampleVector v = default;
        CSampleData d;
        for (int i = 0; i < 5; i++)
        {
            *(int*)&d = i;
            SampleVectorPushBack(&v, &d);
        }

        for (int i = 0; i < 5; i++)
            Assert.Equal(i, *(int*)SampleVectorAt(&v, (ulong)i));
        CSampleData* first = v._Myfirst, last = v._Myfirst + 2;
        // Distances count elements, not bytes: first to first + 2 gives 2.
        Assert.Equal(2, SamplePointerDistance(&first, &last));
        SampleVectorTidy(&v);
        Assert.True(v._Myfirst == null);

        // Even pointers offset from null give element counts of 2 and 3.
        CDataStueli* rows = null, rowsEnd = rows + 2;
        CString* strings = null, stringsEnd = strings + 3;
        Assert.Equal((2L, 3L), (StueliPointerDistance(&rows, &rowsEnd), StringPointerDistance(&strings, &stringsEnd)));

        int[] values = { int.MaxValue, 3, int.MinValue, 0 };
        // The sort puts int.MinValue before int.MaxValue, so the comparer orders the extremes
        // correctly.
        Array.Sort(values, (a, b) => CompareInt1(&a, &b));
        Assert.Equal(new[] { int.MinValue, 0, 3, int.MaxValue }, values);
    }
}
