// Stand-in for COM and its compiler support (comutil/comdef): _bstr_t, _variant_t, VARIANT
// functions, _com_issue_error and the MSXML2 interfaces and smart pointers the code names.
// Strings are NUL-terminated UTF-16 blocks from malloc.
using System.Runtime.InteropServices;

internal unsafe struct _bstr_t
{
    internal Data_t* m_Data;

    internal struct Data_t
    {
        internal char* m_wstr;
        internal sbyte* m_str;
        internal uint m_RefCount;
    }
}

[StructLayout(LayoutKind.Explicit, Size = 24)]
internal unsafe struct tagVARIANT
{
    [FieldOffset(0)]
    internal ushort vt;

    [FieldOffset(8)]
    internal char* bstrVal;
}

internal struct _variant_t
{
    internal tagVARIANT m_var;
}

internal struct IDispatch
{
}

namespace MSXML2
{
    internal struct IXMLDOMComment { }
    internal struct IXMLDOMDocument2 { }
    internal struct IXMLDOMElement { }
    internal struct IXMLDOMNamedNodeMap { }
    internal struct IXMLDOMNode { }
    internal struct IXMLDOMNodeList { }
    internal struct IXMLDOMParseError { }
    internal struct IXMLDOMProcessingInstruction { }
    internal struct IXMLDOMText { }

    // The smart pointers hold the interface pointer.
    internal unsafe struct IXMLDOMNodePtr { internal IXMLDOMNode* m_pInterface; }
    internal unsafe struct IXMLDOMElementPtr { internal IXMLDOMElement* m_pInterface; }
    internal unsafe struct IXMLDOMTextPtr { internal IXMLDOMText* m_pInterface; }
    internal unsafe struct IXMLDOMNodeListPtr { internal IXMLDOMNodeList* m_pInterface; }
    internal unsafe struct IXMLDOMParseErrorPtr { internal IXMLDOMParseError* m_pInterface; }
    internal unsafe struct IXMLDOMDocument2Ptr { internal IXMLDOMDocument2* m_pInterface; }
    internal unsafe struct IXMLDOMProcessingInstructionPtr { internal IXMLDOMProcessingInstruction* m_pInterface; }
    internal unsafe struct IXMLDOMCommentPtr { internal IXMLDOMComment* m_pInterface; }
    internal unsafe struct IXMLDOMNamedNodeMapPtr { internal IXMLDOMNamedNodeMap* m_pInterface; }
    internal unsafe struct IDispatchPtr { internal IDispatch* m_pInterface; }
    internal unsafe struct IDispatchExPtr { internal IDispatch* m_pInterface; }
}

internal unsafe partial class Module1
{
    internal static void _com_issue_error(int a)
    {
        // comutil throws a _com_error here, whereas this stub throws a COMException that carries
        // the HRESULT.
        throw new COMException($"HRESULT 0x{a:X8}", a);
    }

    internal static unsafe _bstr_t.Data_t* BstrDataConstruct(_bstr_t.Data_t* a, char* s, bool fCopy)
    {
        a->m_wstr = fCopy ? _wcsdup(s) : s;
        a->m_str = null;
        a->m_RefCount = 1;
        return a;
    }

    // Release: the data goes when its last reference does.
    internal static unsafe void BstrDataRelease(ulong a)
    {
        _bstr_t.Data_t* data = (_bstr_t.Data_t*)a;
        if (--data->m_RefCount == 0)
            CPPProject1.Module1.BstrDataScalarDelete(data, 1u);
    }

    internal static unsafe void BstrDataFree(_bstr_t.Data_t* a)
    {
        free(a->m_wstr);
        free(a->m_str);
    }

    internal static unsafe void VariantInit(tagVARIANT* a)
    {
        a->vt = 0;
    }

    internal static unsafe int VariantClear(tagVARIANT* a)
    {
        // Only a BSTR (vt 8) is freed, using free; the Windows VariantClear also releases
        // interfaces, arrays and other owned values.
        if (a->vt == 8)
            free(a->bstrVal);
        a->vt = 0;
        return 0;
    }

    internal static unsafe int VariantCopy(tagVARIANT* a, tagVARIANT* src)
    {
        // Any vt above 23, arrays and by-reference values among them, gives DISP_E_BADVARTYPE
        // here, whereas the Windows VariantCopy copies them.
        if (src->vt > 23)
            return unchecked((int)0x80020008);
        VariantClear(a);
        *a = *src;
        if (a->vt == 8)
            a->bstrVal = _wcsdup(src->bstrVal);
        return 0;
    }
}
