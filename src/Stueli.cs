/*
 * Lays out the program's application, document, view, dialog and catalogue records as structs, and
 * gives the global Module1 their construction, destruction, runtime-class and message-map
 * functions plus the view actions. Each app, document, view and dialog struct holds its MFC base
 * as its first field, so a pointer to it can be cast to the base, as the view actions do with
 * CWnd*. The global using static lets every file call Module1's members without qualification.
 * ConstructTheApp allocates and zeroes theApp, and DestroyTheApp destructs it in place.
 */
global using static Module1;
using System.Runtime.InteropServices;

internal struct CStueliApp
{
    internal CWinApp @base;
}

internal struct CStueliDoc
{
    internal CDocument @base;
    // The rows of the bill of materials.
    internal std.StueliVector m_Stueli;
}

internal struct CStueliFormView
{
    internal CFormView @base;
}

internal struct CStueliView
{
    internal CScrollView @base;
    /// <summary>
    /// Zoom factor: 1.0 after StueliViewConstruct, doubled by ZoomIn and halved by ZoomOut with no
    /// bound, so 1 becomes 2 then 4, or 0.5 then 0.25.
    /// </summary>
    internal double m_dZoom;
}

internal struct CAboutDlg
{
    internal CDialog @base;
}

internal struct CAuswahldialog
{
    internal CDialog @base;
}

internal struct CBauteilDlg
{
    internal CDialog @base;
}

internal struct CDlgAuftrag
{
    internal CDialog @base;
}

internal struct CStdteilDlg
{
    internal CDialog @base;
}

internal struct CDlgExportMetall
{
    internal CDialog @base;
    // Whether each metal catalogue is loaded and can be exported.
    internal int m_bProfile;
    internal int m_bLProfile;
    internal int m_bRohre;
    internal int m_bNormTeile;
    internal int m_bSonderProfile;
}

// The catalogues, each read from its XML file.
internal struct CProfileXML
{
    internal ticpp.Document m_doc;
}

internal struct CLProfilXML
{
    internal ticpp.Document m_doc;
}

internal struct CRohreXML
{
    internal ticpp.Document m_doc;
}

internal struct CNormteileXML
{
    internal ticpp.Document m_doc;
}

internal struct CStandardteilXML
{
    internal ticpp.Document m_doc;
}

internal struct CSonderProfileXML
{
    internal ticpp.Document m_doc;
}

// A row of the bill of materials.
[StructLayout(LayoutKind.Sequential, Size = 112)]
internal struct CDataStueli
{
}

/// <summary>
/// Opaque 48-byte block; SampleScalarDelete passes the same 48 when it frees one.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct CSampleData
{
}

internal unsafe struct CBuffer
{
    internal sbyte* data;
    internal ulong size;
}

internal unsafe partial class Module1
{
    // The loaded catalogues; null when not loaded.
    internal static CProfileXML* m_Profile;
    internal static CLProfilXML* m_LProfile;
    internal static CRohreXML* m_Rohre;
    internal static CNormteileXML* m_NormTeile;
    internal static CStandardteilXML* m_StandardTeil;
    internal static CSonderProfileXML* m_SonderProfile;

    /// <summary>
    /// Null until ConstructTheApp runs; DestroyTheApp destructs the object through this pointer.
    /// </summary>
    internal static CStueliApp* theApp;

    /// <summary>
    /// Each runtime class is built once during type initialization from a name, an object size and
    /// a create function, and its GetThisClass method returns that same pointer every time.
    /// </summary>
    private static readonly CRuntimeClass* s_docClass = NewRuntimeClass("CStueliDoc", 1064, &StueliDocCreateObject);
    private static readonly CRuntimeClass* s_formViewClass = NewRuntimeClass("CStueliFormView", 888, &StueliFormViewCreateObject);
    private static readonly CRuntimeClass* s_viewClass = NewRuntimeClass("CStueliView", 6808, &StueliViewCreateObject);

    private static readonly AFX_MSGMAP* s_stdteilDlgMap = (AFX_MSGMAP*)NativeMemory.AllocZeroed(1);
    private static readonly AFX_MSGMAP* s_appMap = (AFX_MSGMAP*)NativeMemory.AllocZeroed(1);
    private static readonly AFX_MSGMAP* s_docMap = (AFX_MSGMAP*)NativeMemory.AllocZeroed(1);
    private static readonly AFX_MSGMAP* s_formViewMap = (AFX_MSGMAP*)NativeMemory.AllocZeroed(1);
    private static readonly AFX_MSGMAP* s_viewMap = (AFX_MSGMAP*)NativeMemory.AllocZeroed(1);

    internal static unsafe void ConstructTheApp()
    {
        // @new gives raw memory, so the next line zeroes it: the app starts with exit code 0 and
        // all four recent-file slots at 0, which the recent-file list treats as empty.
        theApp = (CStueliApp*)@new((ulong)sizeof(CStueliApp));
        *theApp = default;
    }

    internal static unsafe void DestroyTheApp()
    {
        StueliAppDestruct(theApp);
    }

    internal static unsafe CStueliDoc* StueliDocConstruct(CStueliDoc* a)
    {
        *a = default;
        return a;
    }

    internal static unsafe CStueliFormView* StueliFormViewConstruct(CStueliFormView* a)
    {
        *a = default;
        return a;
    }

    internal static unsafe CStueliView* StueliViewConstruct(CStueliView* a)
    {
        *a = default;
        // Needed after zeroing, because a zoom of 0 would stay 0 under both doubling and halving.
        a->m_dZoom = 1.0;
        return a;
    }

    internal static unsafe CRuntimeClass* StueliDocGetThisClass()
    {
        return s_docClass;
    }

    internal static unsafe CRuntimeClass* StueliFormViewGetThisClass()
    {
        return s_formViewClass;
    }

    internal static unsafe CRuntimeClass* StueliViewGetThisClass()
    {
        return s_viewClass;
    }

    internal static unsafe AFX_MSGMAP* StdteilDlgGetThisMessageMap()
    {
        return s_stdteilDlgMap;
    }

    internal static unsafe AFX_MSGMAP* StueliAppGetThisMessageMap()
    {
        return s_appMap;
    }

    internal static unsafe AFX_MSGMAP* StueliDocGetThisMessageMap()
    {
        return s_docMap;
    }

    internal static unsafe AFX_MSGMAP* StueliFormViewGetThisMessageMap()
    {
        return s_formViewMap;
    }

    internal static unsafe AFX_MSGMAP* StueliViewGetThisMessageMap()
    {
        return s_viewMap;
    }

    /// <summary>
    /// Each catalogue destructor releases only the ticpp document it holds; the struct's own memory
    /// is not freed here.
    /// </summary>
    internal static unsafe void ProfileXMLDestruct(CProfileXML* a)
    {
        TicppDocumentDestruct(&a->m_doc);
    }

    internal static unsafe void LProfilXMLDestruct(CLProfilXML* a)
    {
        TicppDocumentDestruct(&a->m_doc);
    }

    internal static unsafe void RohreXMLDestruct(CRohreXML* a)
    {
        TicppDocumentDestruct(&a->m_doc);
    }

    internal static unsafe void NormteileXMLDestruct(CNormteileXML* a)
    {
        TicppDocumentDestruct(&a->m_doc);
    }

    internal static unsafe void StandardteilXMLDestruct(CStandardteilXML* a)
    {
        TicppDocumentDestruct(&a->m_doc);
    }

    internal static unsafe void SonderProfileXMLDestruct(CSonderProfileXML* a)
    {
        TicppDocumentDestruct(&a->m_doc);
    }

    internal static unsafe void StueliDocReleaseRows(CStueliDoc* a)
    {
        StueliVectorTidy(&a->m_Stueli);
    }

    internal static unsafe void StueliFormViewRefresh(CStueliFormView* a)
    {
        // Only marks the view for repaint; StueliFormViewRepaint then paints at once if something
        // is marked, so Refresh followed by Repaint paints once.
        Invalidate((CWnd*)a);
    }

    internal static unsafe void StueliFormViewRepaint(CStueliFormView* a)
    {
        UpdateWindow((CWnd*)a);
    }

    internal static unsafe void StueliViewZoomIn(CStueliView* a)
    {
        // Invalidating makes the next paint use the new factor.
        a->m_dZoom *= 2;
        Invalidate((CWnd*)a);
    }

    internal static unsafe void StueliViewZoomOut(CStueliView* a)
    {
        a->m_dZoom /= 2;
        Invalidate((CWnd*)a);
    }

    internal static void AtlThrow(int a)
    {
        // ThrowHResult belongs to CPPProject1.Module1, a class separate from this global Module1;
        // the HRESULT is passed to it unchanged.
        CPPProject1.Module1.ThrowHResult(a);
    }
}
