// Stand-in for MFC and ATL: the base classes (CObject, CWnd, CWinApp, CDocument, CView, CDialog),
// CString, an in-memory CArchive, runtime classes, message-map records and MFC's exceptions.
// There is no window system: a window keeps an invalid flag and a paint count, and a message box
// writes to standard error.
using System;
using System.IO;
using System.Runtime.InteropServices;
using ATL;

internal struct CObject
{
}

internal struct CWnd
{
    internal int m_bInvalid;
    internal int m_nPaintCount;
}

internal unsafe struct CWinApp
{
    internal int m_nExitCode;
    internal fixed long m_pRecentFileList[4];
}

internal struct CDocument
{
    internal int m_bModified;
}

internal struct CView
{
    internal CWnd @base;
}

internal struct CScrollView
{
    internal CView @base;
}

internal struct CFormView
{
    internal CView @base;
}

internal struct CDialog
{
    internal CWnd @base;
    internal ulong m_nIDTemplate;
    internal int m_nModalResult;
}

// An archive in memory: writes append, reads take from the start onward.
internal unsafe struct CArchive
{
    internal sbyte* m_lpBuf;
    internal ulong m_nSize;
    internal ulong m_nRead;
}

internal unsafe struct CRuntimeClass
{
    internal sbyte* m_lpszClassName;
    internal int m_nObjectSize;
    internal delegate*<CObject*> m_pfnCreateObject;
}

internal struct CRect
{
    internal tagRECT @base;
}

internal struct AFX_MSGMAP { }
internal struct AFX_MODULE_STATE { }
internal struct AFX_EXCEPTION_LINK { }
internal struct CException { }
internal struct CCmdUI { }
internal struct CDC { }
internal struct CDataExchange { }
internal struct CDumpContext { }
internal struct CPoint { }
internal struct CPrintInfo { }

namespace ATL
{
    // CString: one pointer to a NUL-terminated UTF-16 buffer from malloc.
    internal unsafe struct CString { internal char* m_pszData; }
    internal unsafe struct CSimpleString { internal char* m_pszData; }
    internal unsafe struct hn { internal char* m_pszData; }

    internal unsafe struct CW2A { internal sbyte* m_psz; }
    internal unsafe struct CHeapPtrW { internal char* m_psz; }
    internal unsafe struct CHeapPtrA { internal sbyte* m_psz; }
    internal struct CTime { internal long m_time; }
    internal struct IAtlStringMgr { }
}

internal unsafe partial class Module1
{
    private static readonly AFX_MODULE_STATE* s_moduleState = (AFX_MODULE_STATE*)NativeMemory.AllocZeroed(1);
    private static readonly IAtlStringMgr* s_stringManager = (IAtlStringMgr*)NativeMemory.AllocZeroed(1);
    private static readonly HINSTANCE__* s_resourceHandle = (HINSTANCE__*)NativeMemory.AllocZeroed(1);
    private static readonly CRuntimeClass* s_dialogClass = NewRuntimeClass("CDialog", sizeof(CDialog), null);

    internal static unsafe CRuntimeClass* NewRuntimeClass(string name, int size, delegate*<CObject*> create)
    {
        CRuntimeClass* a = (CRuntimeClass*)NativeMemory.AllocZeroed((nuint)sizeof(CRuntimeClass));
        a->m_lpszClassName = (sbyte*)Marshal.StringToHGlobalAnsi(name);
        a->m_nObjectSize = size;
        a->m_pfnCreateObject = create;
        return a;
    }

    /// <summary>
    /// MFC throws pointers to CMemoryException, COleException, CInvalidArgException and
    /// CArchiveException; these stubs throw .NET OutOfMemoryException, COMException,
    /// ArgumentException and IOException instead.
    /// </summary>
    internal static void AfxThrowMemoryException()
    {
        throw new OutOfMemoryException();
    }

    internal static void AfxThrowOleException(int a)
    {
        throw new COMException($"HRESULT 0x{a:X8}", a);
    }

    internal static void AfxThrowInvalidArgException()
    {
        throw new ArgumentException();
    }

    // The cause becomes the HResult; 3 is end of file.
    internal static unsafe void AfxThrowArchiveException(int a, char* lpszArchiveName)
    {
        throw new IOException(lpszArchiveName != null ? new string(lpszArchiveName) : "archive", a);
    }

    internal static unsafe int SimpleStringGetLength(CSimpleString* a)
    {
        return (int)wcslen(a->m_pszData);
    }

    internal static unsafe char SimpleStringGetAt(CSimpleString* a, int iChar)
    {
        return a->m_pszData[iChar];
    }

    internal static unsafe char* SimpleStringGetString(CSimpleString* a)
    {
        return a->m_pszData;
    }

    internal static unsafe int CStringCompare(CString* a, char* psz)
    {
        return MemoryMarshal.CreateReadOnlySpanFromNullTerminated(a->m_pszData).SequenceCompareTo(MemoryMarshal.CreateReadOnlySpanFromNullTerminated(psz));
    }

    internal static unsafe CString* CStringCopyConstruct(CString* a, CString* src)
    {
        a->m_pszData = _wcsdup(src->m_pszData);
        return a;
    }

    internal static unsafe void CStringDestruct(CString* a)
    {
        free(a->m_pszData);
    }

    internal static unsafe void isw(hn* a)
    {
        free(a->m_pszData);
    }

    internal static unsafe void ArchiveWrite(CArchive* a, void* lpBuf, uint nMax)
    {
        Append(&a->m_lpBuf, &a->m_nSize, lpBuf, nMax);
    }

    internal static unsafe uint ArchiveRead(CArchive* a, void* lpBuf, uint nMax)
    {
        uint n = (uint)Math.Min(nMax, a->m_nSize - a->m_nRead);
        memmove(lpBuf, a->m_lpBuf + a->m_nRead, n);
        a->m_nRead += n;
        return n;
    }

    internal static unsafe CArchive* ArchiveStore(CArchive* a, byte by)
    {
        ArchiveWrite(a, &by, 1u);
        return a;
    }

    internal static unsafe CArchive* ArchiveStore(CArchive* a, int i)
    {
        ArchiveWrite(a, &i, 4u);
        return a;
    }

    internal static unsafe CArchive* ArchiveStore(CArchive* a, ulong u)
    {
        ArchiveWrite(a, &u, 8u);
        return a;
    }

    internal static unsafe CArchive* ArchiveLoad(CArchive* a, byte* by)
    {
        CPPProject1.Module1.ArchiveEnsureRead(a, by, 1u);
        return a;
    }

    internal static unsafe CArchive* ArchiveLoad(CArchive* a, int* i)
    {
        CPPProject1.Module1.ArchiveEnsureRead(a, i, 4u);
        return a;
    }

    // MFC's string length prefix.
    internal static unsafe void AfxWriteStringLength(CArchive* a, ulong nLength, int bUnicode)
    {
        ushort w = 0xFFFE;
        if (bUnicode != 0)
        {
            ArchiveStore(a, (byte)0xFF);
            ArchiveWrite(a, &w, 2u);
        }

        if (nLength < 0xFF)
        {
            ArchiveStore(a, (byte)nLength);
            return;
        }

        ArchiveStore(a, (byte)0xFF);
        if (nLength < 0xFFFE)
        {
            w = (ushort)nLength;
            ArchiveWrite(a, &w, 2u);
            return;
        }

        w = 0xFFFF;
        ArchiveWrite(a, &w, 2u);
        if (nLength < 0xFFFFFFFF)
        {
            uint dw = (uint)nLength;
            ArchiveWrite(a, &dw, 4u);
            return;
        }

        ArchiveStore(a, -1);
        ArchiveStore(a, nLength);
    }

    internal static unsafe int WinAppExitInstance(CWinApp* a)
    {
        return a->m_nExitCode;
    }

    internal static unsafe void WinAppDestruct(CWinApp* a)
    {
        for (int i = 0; i < 4; i++)
        {
            free((void*)a->m_pRecentFileList[i]);
            a->m_pRecentFileList[i] = 0L;
        }
    }

    // Most recent first, no duplicate (ignoring case), at most 4.
    internal static unsafe void WinAppAddToRecentFileList(CWinApp* a, char* lpszPathName)
    {
        int i = 0;
        while (i < 3 && (a->m_pRecentFileList[i] == 0L || !new string((char*)a->m_pRecentFileList[i]).Equals(new string(lpszPathName), StringComparison.OrdinalIgnoreCase)))
            i++;
        free((void*)a->m_pRecentFileList[i]);
        for (; i > 0; i--)
            a->m_pRecentFileList[i] = a->m_pRecentFileList[i - 1];
        a->m_pRecentFileList[0] = (long)_wcsdup(lpszPathName);
    }

    internal static unsafe int DocumentIsModified(CDocument* a)
    {
        return a->m_bModified;
    }

    internal static unsafe int DocumentOnOpenDocument(CDocument* a, char* lpszPathName)
    {
        // This only checks that the file opens for reading, whereas MFC's
        // CDocument::OnOpenDocument also empties the document through DeleteContents and loads the
        // file through Serialize.
        try
        {
            File.OpenRead(new string(lpszPathName)).Dispose();
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
        {
            return 0;
        }

        a->m_bModified = 0;
        return 1;
    }

    /// <summary>
    /// Returns 0 without calling DefWindowProc, which MFC's CWnd::Default does for the current
    /// message.
    /// </summary>
    internal static unsafe long WndDefault(CWnd* a)
    {
        return 0L;
    }

    internal static unsafe void Invalidate(CWnd* a)
    {
        a->m_bInvalid = 1;
    }

    // Paints only when something is invalid.
    internal static unsafe void UpdateWindow(CWnd* a)
    {
        if (a->m_bInvalid != 0)
        {
            a->m_nPaintCount++;
            a->m_bInvalid = 0;
        }
    }

    // No one can click here: the first button of nType answers.
    internal static unsafe int WndMessageBox(CWnd* a, char* lpszText, char* lpszCaption, uint nType)
    {
        Console.Error.WriteLine($"{new string(lpszCaption)}: {new string(lpszText)}");
        // The low four bits choose the buttons: abort-retry-ignore (2) answers IDABORT (3),
        // yes-no-cancel (3) and yes-no (4) answer IDYES (6), retry-cancel (5) answers IDRETRY (4),
        // and anything else answers IDOK (1), whereas MFC returns the user's choice.
        switch (nType & 0xF)
        {
            case 2:
                return 3;
            case 3:
            case 4:
                return 6;
            case 5:
                return 4;
            default:
                return 1;
        }
    }

    internal static unsafe int WndAccHitTest(CWnd* a, int xLeft, int yTop, tagVARIANT* pvarChild)
    {
        return unchecked((int)0x80004001);
    }

    internal static unsafe int WndAccLocation(CWnd* a, tagVARIANT varChild, int* pxLeft, int* pyTop, int* pcxWidth, int* pcyHeight)
    {
        return unchecked((int)0x80004001);
    }

    internal static unsafe int WndGetAccName(CWnd* a, tagVARIANT varChild, char** pszName)
    {
        return unchecked((int)0x80004001);
    }

    internal static unsafe int WndGetAccChild(CWnd* a, tagVARIANT varChild, IDispatch** ppdispChild)
    {
        return unchecked((int)0x80004001);
    }

    internal static unsafe int WndGetAccChildCount(CWnd* a)
    {
        return 0;
    }

    internal static unsafe int DialogCreateFromTemplate(CDialog* a, ulong nIDTemplate, CWnd* pParentWnd)
    {
        a->m_nIDTemplate = nIDTemplate;
        return 1;
    }

    internal static unsafe void DialogOnOK(CDialog* a)
    {
        // Sets IDOK (1) without the UpdateData and EndDialog calls that MFC's CDialog::OnOK makes,
        // so a failed validation cannot keep the dialog open here.
        a->m_nModalResult = 1;
    }

    internal static unsafe void DialogDestruct(CDialog* a)
    {
    }

    internal static unsafe int ViewPreCreateWindow(CView* a, tagCREATESTRUCTW* cs)
    {
        return 1;
    }

    // No printer here.
    internal static unsafe int ViewDoPreparePrinting(CView* a, CPrintInfo* pInfo)
    {
        return 0;
    }

    /// <summary>
    /// Draws nothing, whereas MFC's CView::OnPrint calls OnDraw.
    /// </summary>
    internal static unsafe void ViewOnPrint(CView* a, CDC* pDC, CPrintInfo* pInfo)
    {
    }

    /// <summary>
    /// Leaves the device context unchanged, whereas MFC's CScrollView::OnPrepareDC sets the mapping
    /// mode and shifts the viewport origin by the scroll position.
    /// </summary>
    internal static unsafe void ScrollViewOnPrepareDC(CScrollView* a, CDC* pDC, CPrintInfo* pInfo)
    {
    }

    internal static unsafe AFX_MODULE_STATE* AfxGetModuleState()
    {
        return s_moduleState;
    }

    internal static unsafe IAtlStringMgr* AfxGetStringManager()
    {
        return s_stringManager;
    }

    internal static unsafe HINSTANCE__* AfxFindResourceHandle(long lpszName, long lpszType)
    {
        return s_resourceHandle;
    }

    internal static void AfxTryCleanup()
    {
    }

    internal static unsafe CRuntimeClass* DialogGetThisClass()
    {
        return s_dialogClass;
    }
}
