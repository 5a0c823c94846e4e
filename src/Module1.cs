/*
 * Holds the native-style support routines of an MFC application, written over raw pointers in
 * which an object's first 8-byte field is often read or written directly. ExitInstance tears down
 * the six XML-backed data objects kept in static fields, using the same destroy-then-free sizes as
 * the matching scalar deleting destructors. The CreateObject factories allocate a fixed byte size
 * and then run the constructor. The view handlers tie mouse clicks to zooming and to cursor
 * choice. The remaining members are Win32 imports, TinyXML and ticpp forwarders, and thin std
 * string and vector helpers, many of them identity casts or empty bodies.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal unsafe partial class Module1
{
    /// <summary>
    /// Rounds n up to the next multiple of nAlign and works only when nAlign is a power of two. In
    /// C# the addition binds before the mask, so with n=13 and nAlign=8 it computes 13+7=20, and 20
    /// &amp; ~7 = 16. A value that is already aligned stays as it is: 16 gives 23 &amp; ~7 = 16.
    /// </summary>
    internal static int AtlAlignUp(int n, uint nAlign)
    {
        return n + (int)(nAlign - 1) & (int)~(nAlign - 1);
    }

    /// <summary>
    /// Adds two unsigned values and writes the sum only when it fits. For example,
    /// tLeft=uint.MaxValue-1 and tRight=2 give a headroom of 1, which is less than 2, so the error
    /// code comes back and *ptResult is left untouched.
    /// </summary>
    internal static unsafe int AtlAdd(uint* ptResult, uint tLeft, uint tRight)
    {
        if (uint.MaxValue - tLeft < tRight)
            // Return E_ARITHMETIC_OVERFLOW to get the ARITHMETIC_OVERFLOW exception
            return unchecked((int)0x80070216);

        *ptResult = tLeft + tRight;
        // Zero is the success code, and the sum is already stored in *ptResult by this point.
        return 0;
    }

    internal static unsafe AFX_MSGMAP* StdteilDlgGetMessageMap(CStdteilDlg* a)
    {
        return StdteilDlgGetThisMessageMap();
    }

    internal static unsafe AFX_MSGMAP* StueliAppGetMessageMap(CStueliApp* a)
    {
        return StueliAppGetThisMessageMap();
    }

    internal static unsafe void StueliAppDestruct(CStueliApp* a)
    {
        WinAppDestruct((CWinApp*)a);
    }

    /// <summary>
    /// Releases each data object that is still set, then lets the base application finish its
    /// shutdown. Its result is the result of the whole call.
    /// </summary>
    internal static unsafe int StueliAppExitInstance(CStueliApp* a)
    {
        if (m_Profile != null)
        {
            // The pointer is copied before the destructor runs, so the block can still be freed by
            // its address afterwards. The byte sizes here match those used by the scalar deleting
            // destructors below.
            CProfileXML* t = m_Profile;
            ProfileXMLDestruct(m_Profile);
            delete(t, 96uL);
        }

        if (m_LProfile != null)
        {
            CLProfilXML* t = m_LProfile;
            LProfilXMLDestruct(m_LProfile);
            delete(t, 72uL);
        }

        if (m_Rohre != null)
        {
            CRohreXML* t = m_Rohre;
            RohreXMLDestruct(m_Rohre);
            delete(t, 72uL);
        }

        if (m_NormTeile != null)
        {
            CNormteileXML* t = m_NormTeile;
            NormteileXMLDestruct(m_NormTeile);
            delete(t, 88uL);
        }

        if (m_StandardTeil != null)
        {
            CStandardteilXML* t = m_StandardTeil;
            StandardteilXMLDestruct(m_StandardTeil);
            delete(t, 80uL);
        }

        if (m_SonderProfile != null)
        {
            CSonderProfileXML* t = m_SonderProfile;
            SonderProfileXMLDestruct(m_SonderProfile);
            delete(t, 96uL);
        }

        // Runs after all six objects are gone, so the base shutdown never sees a live data object.
        return WinAppExitInstance((CWinApp*)a);
    }

    /// <summary>
    /// This is a scalar deleting destructor. It always destroys the object, but frees the 96-byte
    /// block only when bit 0 of flags is set. Without that bit the caller owns the storage, as with
    /// arrays or placement construction. The pointer is returned either way.
    /// </summary>
    internal static unsafe void* ProfileXMLScalarDelete(CProfileXML* a, uint flags)
    {
        ProfileXMLDestruct(a);
        if ((flags & 1u) != 0)
        {
            delete(a, 96uL);
        }

        return a;
    }

    /// <summary>
    /// Follows the same pattern as the scalar deleting destructor above, for a 72-byte block.
    /// </summary>
    internal static unsafe void* LProfilXMLScalarDelete(CLProfilXML* a, uint flags)
    {
        LProfilXMLDestruct(a);
        if ((flags & 1u) != 0)
        {
            delete(a, 72uL);
        }

        return a;
    }

    /// <summary>
    /// Follows the same destroy and optional free steps, with a 72-byte block.
    /// </summary>
    internal static unsafe void* RohreXMLScalarDelete(CRohreXML* a, uint flags)
    {
        RohreXMLDestruct(a);
        if ((flags & 1u) != 0)
        {
            delete(a, 72uL);
        }

        return a;
    }

    /// <summary>
    /// Follows the same destroy and optional free steps, with an 88-byte block.
    /// </summary>
    internal static unsafe void* NormteileXMLScalarDelete(CNormteileXML* a, uint flags)
    {
        NormteileXMLDestruct(a);
        if ((flags & 1u) != 0)
        {
            delete(a, 88uL);
        }

        return a;
    }

    /// <summary>
    /// Follows the same destroy and optional free steps, with an 80-byte block.
    /// </summary>
    internal static unsafe void* StandardteilXMLScalarDelete(CStandardteilXML* a, uint flags)
    {
        StandardteilXMLDestruct(a);
        if ((flags & 1u) != 0)
        {
            delete(a, 80uL);
        }

        return a;
    }

    /// <summary>
    /// Follows the same destroy and optional free steps, with a 96-byte block, the same size as the
    /// profile object.
    /// </summary>
    internal static unsafe void* SonderProfileXMLScalarDelete(CSonderProfileXML* a, uint flags)
    {
        SonderProfileXMLDestruct(a);
        if ((flags & 1u) != 0)
        {
            delete(a, 96uL);
        }

        return a;
    }

    internal static unsafe void StueliAppAddToRecentFileList(CStueliApp* a, char* lpszPathName)
    {
        WinAppAddToRecentFileList((CWinApp*)a, lpszPathName);
    }

    /// <summary>
    /// Returns a fixed interval and never reads the application pointer.
    /// </summary>
    internal static unsafe uint WinAppGetApplicationRecoveryPingInterval(CWinApp* a)
    {
        return 5000u;
    }

    /// <summary>
    /// No extra parameter is supplied to recovery, and restart flags are zero.
    /// </summary>
    internal static unsafe void* WinAppGetApplicationRecoveryParameter(CWinApp* a)
    {
        return null;
    }

    internal static unsafe uint WinAppGetApplicationRestartFlags(CWinApp* a)
    {
        return 0u;
    }

    /// <summary>
    /// Reads an integer value from the named section and key of an INI-style file. The Win32 call
    /// returns nDefault when the key is absent.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode, EntryPoint = "GetPrivateProfileIntW", ExactSpelling = true)]
    [return: MarshalAs(UnmanagedType.U4)]
    internal static extern unsafe uint GetPrivateProfileInt(char* lpAppName, char* lpKeyName, int nDefault, char* lpFileName);

    /// <summary>
    /// Copies the value of a key into lpReturnedString, writing at most nSize characters, and
    /// returns the number of characters copied. Win32 uses lpDefault when the key is missing.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode, EntryPoint = "GetPrivateProfileStringW", ExactSpelling = true)]
    [return: MarshalAs(UnmanagedType.U4)]
    internal static extern unsafe uint GetPrivateProfileString(char* lpAppName, char* lpKeyName, char* lpDefault, char* lpReturnedString, uint nSize, char* lpFileName);

    /// <summary>
    /// Allocates the 1064-byte document block and runs its constructor on it. A null allocation
    /// returns null without constructing anything.
    /// </summary>
    internal static unsafe CObject* StueliDocCreateObject()
    {
        CStueliDoc* t = (CStueliDoc*)@new(1064uL);
        try
        {
            return t != null ? (CObject*)StueliDocConstruct(t) : null;
        }
        catch
        {
            // If the constructor throws, the half-built block goes to the unwind helper together
            // with DeleteForUnwind, and the exception is rethrown to the caller.
            ___CxxCallUnwindDelDtor(&DeleteForUnwind, t);
            throw;
        }
    }

    internal static unsafe CRuntimeClass* StueliDocGetRuntimeClass()
    {
        return StueliDocGetThisClass();
    }

    internal static unsafe AFX_MSGMAP* StueliDocGetMessageMap(CStueliDoc* a)
    {
        return StueliDocGetThisMessageMap();
    }

    /// <summary>
    /// Folds any nonzero base result into exactly 1, so callers only ever see 0 or 1.
    /// </summary>
    internal static unsafe int StueliDocIsModified(CStueliDoc* a)
    {
        return DocumentIsModified((CDocument*)a) != 0 ? 1 : 0;
    }

    internal static unsafe void kse(CStueliDoc* a, CCmdUI* pCmdUI)
    {
    }

    internal static unsafe int StueliDocOnOpenDocument(CStueliDoc* a, char* lpszPathName)
    {
        return DocumentOnOpenDocument((CDocument*)a, lpszPathName);
    }

    /// <summary>
    /// The only cleanup performed here is releasing the row data.
    /// </summary>
    internal static unsafe void StueliDocDestruct(CStueliDoc* a)
    {
        StueliDocReleaseRows(a);
    }

    /// <summary>
    /// Treats the vector's first field as a pointer to packed 112-byte elements. Position 3
    /// resolves to base+336. Nothing here checks _Pos, so the caller must keep it below the element
    /// count.
    /// </summary>
    internal static unsafe CDataStueli* StueliVectorAt(std.StueliVector* a, ulong _Pos)
    {
        return (CDataStueli*)(*(long*)a + (long)(_Pos * 112));
    }

    internal static unsafe void StueliVectorTidy(std.StueliVector* a)
    {
        StueliVectorFreeStorage(a);
    }

    internal static unsafe std.StueliAllocator* StueliAllocatorSelect(std.StueliAllocator* a)
    {
        return a;
    }

    internal static unsafe void ktm(CDocument* a)
    {
    }

    internal static unsafe void ktn(CDocument* a)
    {
    }

    internal static unsafe void kto(CDocument* a)
    {
    }

    internal static unsafe void ktp(CDocument* a)
    {
    }

    internal static unsafe void ktq(CDocument* a)
    {
    }

    internal static unsafe void kty(CDocument* a)
    {
    }

    /// <summary>
    /// Win32 message formatting, which writes into lpBuffer up to nSize characters and returns the
    /// number written.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [DllImport("KERNEL32.DLL", CharSet = CharSet.Unicode, EntryPoint = "FormatMessageW", ExactSpelling = true)]
    [return: MarshalAs(UnmanagedType.U4)]
    internal static extern unsafe uint FormatMessage([MarshalAs(UnmanagedType.U4)] uint dwFlags, void* lpSource, [MarshalAs(UnmanagedType.U4)] uint dwMessageId, [MarshalAs(UnmanagedType.U4)] uint dwLanguageId, char* lpBuffer, [MarshalAs(UnmanagedType.U4)] uint nSize, sbyte** Arguments);

    [SuppressUnmanagedCodeSecurity]
    [DllImport("USER32.DLL", CharSet = CharSet.Unicode, EntryPoint = "MessageBoxW", ExactSpelling = true)]
    internal static extern unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, [MarshalAs(UnmanagedType.U4)] uint uType);

    internal static unsafe void AfxExceptionLinkDestruct(AFX_EXCEPTION_LINK* a)
    {
        AfxTryCleanup();
    }

    internal static unsafe void ExceptionDestruct(CException* a)
    {
    }

    /// <summary>
    /// A new time value starts as zero in its single 64-bit field.
    /// </summary>
    internal static unsafe ATL.CTime* TimeConstruct(ATL.CTime* a)
    {
        *(long*)a = 0L;
        return a;
    }

    internal static unsafe ATL.IAtlStringMgr* StrTraitGetDefaultManager()
    {
        return AfxGetStringManager();
    }

    /// <summary>
    /// Uses memmove, so the source and destination ranges may overlap.
    /// </summary>
    internal static unsafe sbyte* CharTraitsMove(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        return (sbyte*)memmove(_First1, _First2, _Count);
    }

    internal static unsafe void CharTraitsAssign(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CharTraitsEq(sbyte* _Left, sbyte* _Right)
    {
        return *_Left == *_Right;
    }

    internal static unsafe sbyte CharTraitsToCharType(int* _Meta)
    {
        return (sbyte)*_Meta;
    }

    /// <summary>
    /// Casting through byte maps negative characters to 128..255. For example, 0xFF gives 255, so
    /// no real character can equal the end-of-file value -1.
    /// </summary>
    internal static unsafe int CharTraitsToIntType(sbyte* _Ch)
    {
        return (byte)*_Ch;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CharTraitsEqIntType(int* _Left, int* _Right)
    {
        return *_Left == *_Right;
    }

    /// <summary>
    /// Maps the end-of-file marker -1 to 0 and passes every other value through unchanged, so the
    /// result is never -1.
    /// </summary>
    internal static unsafe int CharTraitsNotEof(int* _Meta)
    {
        return *_Meta == -1 ? 0 : *_Meta;
    }

    internal static int CharTraitsEof()
    {
        return -1;
    }

    internal static unsafe void IteratorBase0Adopt(std._Iterator_base0* a, void* _Parent)
    {
    }

    internal static unsafe ulong CharAllocationSize(ulong _Count)
    {
        return _Count;
    }

    internal static unsafe ulong ConvertSize(ulong _Len)
    {
        return _Len;
    }

    /// <summary>
    /// The base node answers null to every typed downcast. The typed overrides further down, such
    /// as TiXmlTextToText, return the node itself instead.
    /// </summary>
    internal static unsafe TiXmlDocument* TiXmlNodeToDocument(TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlElement* TiXmlNodeToElement(TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlComment* TiXmlNodeToComment(TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlUnknown* TiXmlNodeToUnknown(TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlText* TiXmlNodeToText(TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlDeclaration* TiXmlNodeToDeclaration(TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlStylesheetReference* TiXmlNodeToStylesheetReference(TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlDocument* TiXmlNodeToDocumentConst([In] TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlElement* TiXmlNodeToElementConst([In] TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlComment* TiXmlNodeToCommentConst([In] TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlUnknown* TiXmlNodeToUnknownConst([In] TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlText* TiXmlNodeToTextConst([In] TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlDeclaration* TiXmlNodeToDeclarationConst([In] TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlStylesheetReference* TiXmlNodeToStylesheetReferenceConst([In] TiXmlNode* a)
    {
        return null;
    }

    internal static unsafe TiXmlText* TiXmlTextToText(TiXmlText* a)
    {
        return a;
    }

    internal static unsafe TiXmlText* TiXmlTextToTextConst([In] TiXmlText* a)
    {
        return a;
    }

    internal static unsafe TiXmlUnknown* TiXmlUnknownToUnknown(TiXmlUnknown* a)
    {
        return a;
    }

    internal static unsafe TiXmlUnknown* TiXmlUnknownToUnknownConst([In] TiXmlUnknown* a)
    {
        return a;
    }

    /// <summary>
    /// A handle is a single 8-byte node pointer, so assignment copies just that pointer and the
    /// node is not duplicated.
    /// </summary>
    [SpecialName]
    internal static unsafe TiXmlHandle* TiXmlHandleAssign(TiXmlHandle* a, TiXmlHandle* @ref)
    {
        *(long*)a = *(long*)@ref;
        return a;
    }

    /// <summary>
    /// Works like the document factory, but allocates 888 bytes for the form view.
    /// </summary>
    internal static unsafe CObject* StueliFormViewCreateObject()
    {
        CStueliFormView* t = (CStueliFormView*)@new(888uL);
        try
        {
            return t != null ? (CObject*)StueliFormViewConstruct(t) : null;
        }
        catch
        {
            ___CxxCallUnwindDelDtor(&DeleteForUnwind, t);
            throw;
        }
    }

    internal static unsafe CRuntimeClass* StueliFormViewGetRuntimeClass()
    {
        return StueliFormViewGetThisClass();
    }

    internal static unsafe AFX_MSGMAP* StueliFormViewGetMessageMap(CStueliFormView* a)
    {
        return StueliFormViewGetThisMessageMap();
    }

    internal static unsafe int StueliFormViewPreCreateWindow(CStueliFormView* a, tagCREATESTRUCTW* cs)
    {
        return ViewPreCreateWindow((CView*)a, cs);
    }

    internal static unsafe int StueliFormViewOnPreparePrinting(CStueliFormView* a, CPrintInfo* pInfo)
    {
        return ViewDoPreparePrinting((CView*)a, pInfo);
    }

    internal static unsafe void StueliFormViewOnBeginPrinting(CStueliFormView* a, CDC* pDC, CPrintInfo* pInfo)
    {
    }

    internal static unsafe void StueliFormViewOnEndPrinting(CStueliFormView* a, CDC* pDC, CPrintInfo* pInfo)
    {
    }

    internal static unsafe void StueliFormViewOnPrint(CStueliFormView* a, CDC* pDC, CPrintInfo* pInfo)
    {
    }

    /// <summary>
    /// Ignores the sender and both hints and always refreshes the whole view.
    /// </summary>
    internal static unsafe void StueliFormViewOnUpdate(CStueliFormView* a, CView* pSender, long lHint, CObject* pHint)
    {
        StueliFormViewRefresh(a);
    }

    internal static unsafe void StueliFormViewOnRepaint(CStueliFormView* a)
    {
        StueliFormViewRepaint(a);
    }

    /// <summary>
    /// Refreshes first and then repaints, in that order.
    /// </summary>
    internal static unsafe void StueliFormViewRefreshAndRepaint(CStueliFormView* a)
    {
        StueliFormViewRefresh(a);
        StueliFormViewRepaint(a);
    }

    internal static unsafe void kzp(CStueliFormView* a)
    {
        WndDefault((CWnd*)a);
    }

    internal static unsafe void TicppDocumentDestruct(ticpp.Document* a)
    {
        NodeImpDocumentDestruct((ticpp.NodeImpDocument*)a);
    }

    /// <summary>
    /// Steps back by one 8-byte pointer, which is one vector element.
    /// </summary>
    internal static unsafe std.BasePointerIterator* BasePointerIteratorDecrement(std.BasePointerIterator* a)
    {
        *(long*)a -= 8L;
        return a;
    }

    internal static unsafe std.BasePointerIterator* BasePointerIteratorConstruct(std.BasePointerIterator* a)
    {
        *(long*)a = 0L;
        return a;
    }

    internal static unsafe void BaseVectorTidy(std.BaseVector* a)
    {
        BaseVectorFreeStorage(a);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringEqualsChar(ATL.CString* str1, [MarshalAs(UnmanagedType.U2)] char ch2)
    {
        return SimpleStringGetLength((ATL.CSimpleString*)str1) == 1 && SimpleStringGetAt((ATL.CSimpleString*)str1, 0) == ch2;
    }

    /// <summary>
    /// The converter's first field holds the address of its converted narrow buffer.
    /// </summary>
    internal static unsafe sbyte* W2AGetBuffer(ATL.CW2A* a)
    {
        return (sbyte*)*(long*)a;
    }

    internal static unsafe void BasicStringAllocDestruct(std.BasicStringAlloc* a)
    {
    }

    internal static unsafe void BasicStringPairDestruct(std.BasicStringPair* a)
    {
    }

    internal static unsafe void BasicStringValDestruct(std.BasicStringVal* a)
    {
    }

    internal static unsafe sbyte* lbv(sbyte* _Val)
    {
        return _Val;
    }

    internal static unsafe std.BaseVectorIterator* BaseVectorIteratorDecrement(std.BaseVectorIterator* a)
    {
        *(long*)a -= 8L;
        return a;
    }

    internal static unsafe ticpp.Base** BaseVectorIteratorDereference(std.BaseVectorIterator* a)
    {
        return (ticpp.Base**)*(long*)a;
    }

    internal static unsafe std.BaseVectorIterator* BaseVectorIteratorConstruct(std.BaseVectorIterator* a)
    {
        *(long*)a = 0L;
        return a;
    }

    internal static unsafe ticpp.Base*** BaseVectorFirst(std.BaseVectorAlloc* a)
    {
        return (ticpp.Base***)a;
    }

    internal static unsafe void BaseVectorValDestruct(std.BaseVectorAlloc* a)
    {
    }

    internal static unsafe void BaseVectorOrphanRange(std.BaseVector* a, ticpp.Base** _First, ticpp.Base** _Last)
    {
    }

    /// <summary>
    /// Copies the vector's first-element pointer into b, which becomes the begin iterator.
    /// </summary>
    internal static unsafe std.BaseVectorIterator* BaseVectorBegin(std.BaseVector* a, std.BaseVectorIterator* b)
    {
        *(long*)b = *(long*)a;
        return b;
    }

    internal static unsafe void BxtyDestruct(std.BasicStringVal._Bxty* a)
    {
    }

    internal static unsafe std.CharAllocator* CharAllocatorCopy(std.CharAllocator* a, std.CharAllocator* _Al)
    {
        return a;
    }

    internal static unsafe std.BasicStringVal* BasicStringAllocGetData(std.BasicStringAlloc* a)
    {
        return (std.BasicStringVal*)a;
    }

    internal static unsafe std.BasicStringVal* BasicStringAllocGetDataConst([In] std.BasicStringAlloc* a)
    {
        return (std.BasicStringVal*)a;
    }

    internal static unsafe std.CharAllocator* BasicStringAllocGetAllocator(std.BasicStringAlloc* a)
    {
        return (std.CharAllocator*)a;
    }

    internal static unsafe std.CharAllocator* BasicStringAllocGetAllocatorConst([In] std.BasicStringAlloc* a)
    {
        return (std.CharAllocator*)a;
    }

    internal static unsafe void lcp(std.BasicStringAlloc* a)
    {
    }

    internal static unsafe void BasicStringAllocConstruct(std.BasicStringAlloc* a, std.CharAllocator* _Al)
    {
    }

    internal static unsafe std.CharAllocator* BasicStringGetAllocator(std.BasicString* a, std.CharAllocator* b)
    {
        return b;
    }

    internal static unsafe ulong BasicStringMaxSize(std.BasicString* a)
    {
        return long.MaxValue;
    }

    /// <summary>
    /// Returns the pointer to the larger value. On a tie the left pointer wins.
    /// </summary>
    internal static unsafe ulong* MaxValue(ulong* _Left, ulong* _Right)
    {
        return *_Left >= *_Right ? _Left : _Right;
    }

    internal static unsafe sbyte* CharAllocate(std.CharAllocator* a, ulong _Count)
    {
        if (_Count >= 0x1000)
            return (sbyte*)AllocateLargeBlock(_Count);
        else if (_Count != 0)
            return (sbyte*)@new(_Count);
        else
            return null;
    }

    internal static unsafe std.BaseVectorConstIterator* BaseVectorConstIteratorDecrement(std.BaseVectorConstIterator* a)
    {
        *(long*)a -= 8L;
        return a;
    }

    internal static unsafe ticpp.Base** BaseVectorConstIteratorDereference(std.BaseVectorConstIterator* a)
    {
        return (ticpp.Base**)*(long*)a;
    }

    internal static unsafe std.BaseVectorConstIterator* BaseVectorConstIteratorConstruct(std.BaseVectorConstIterator* a)
    {
        *(long*)a = 0L;
        return a;
    }

    internal static unsafe std.BaseVectorIterator* BaseVectorIteratorConstruct(std.BaseVectorIterator* a, ticpp.Base** _Parg, std._Container_base0* _Pvector)
    {
        *(long*)a = (long)_Parg;
        return a;
    }

    internal static unsafe std.BaseVectorVal* BaseVectorGetData(std.BaseVectorAlloc* a)
    {
        return (std.BaseVectorVal*)a;
    }

    internal static unsafe std.BaseAllocator* BaseVectorGetAllocator(std.BaseVectorAlloc* a)
    {
        return (std.BaseAllocator*)a;
    }

    internal static unsafe std.BasicStringVal* BasicStringPairGetData(std.BasicStringPair* a)
    {
        return (std.BasicStringVal*)a;
    }

    internal static unsafe std.BasicStringVal* BasicStringPairGetDataConst([In] std.BasicStringPair* a)
    {
        return (std.BasicStringVal*)a;
    }

    internal static unsafe std.CharAllocator* BasicStringPairGetAllocator(std.BasicStringPair* a)
    {
        return (std.CharAllocator*)a;
    }

    internal static unsafe std.CharAllocator* BasicStringPairGetAllocatorConst([In] std.BasicStringPair* a)
    {
        return (std.CharAllocator*)a;
    }

    internal static unsafe ulong CharAllocatorMaxSize(std.CharAllocator* allocator)
    {
        return ulong.MaxValue;
    }

    /// <summary>
    /// Converts mode bits into state bits. A clear bit 0 adds 4, a clear bit 1 adds 2, bit 3 adds 8
    /// and bit 2 adds 16. Tracing it, mode 0 gives 6, mode 1 gives 2 and mode 3 gives 0.
    /// </summary>
    internal static int StringbufGetState(int _Mode)
    {
        int result = 0;
        if ((_Mode & 1) == 0)
            result = 4;
        if ((_Mode & 2) == 0)
            result |= 2;
        if ((_Mode & 8) != 0)
            result |= 8;
        if ((_Mode & 4) != 0)
            result |= 16;
        return result;
    }

    internal static unsafe std.CharAllocator* CharAllocatorSelect(std.CharAllocator* a)
    {
        return a;
    }

    internal static unsafe std.BaseVectorVal* BasePairGetData(std.BasePair* a)
    {
        return (std.BaseVectorVal*)a;
    }

    internal static unsafe std.BaseAllocator* BasePairGetAllocator(std.BasePair* a)
    {
        return (std.BaseAllocator*)a;
    }

    internal static unsafe std.BaseVectorConstIterator* BaseVectorConstIteratorConstruct(std.BaseVectorConstIterator* a, ticpp.Base** _Parg, std._Container_base0* _Pvector)
    {
        *(long*)a = (long)_Parg;
        return a;
    }

    internal static unsafe ticpp.Base*** BaseVectorFirstConst([In] std.BaseVectorAlloc* a)
    {
        return (ticpp.Base***)a;
    }

    internal static unsafe std.BaseVectorVal* BaseVectorGetDataConst([In] std.BaseVectorAlloc* a)
    {
        return (std.BaseVectorVal*)a;
    }

    internal static unsafe std.BaseVectorVal* BasePairGetDataConst([In] std.BasePair* a)
    {
        return (std.BaseVectorVal*)a;
    }

    internal static unsafe sbyte* CharUnfancy(sbyte* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.BasicString* lek(std.BasicString* _Val)
    {
        return _Val;
    }

    internal static unsafe std.BasicString* BasicStringForward(std.BasicString* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.CharAllocator* lem(std.CharAllocator* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Compares the two stored pointers as unsigned addresses. On a tie the left argument is
    /// returned.
    /// </summary>
    internal static unsafe sbyte** MaxValue(sbyte** _Left, sbyte** _Right)
    {
        return *(ulong*)_Left >= *(ulong*)_Right ? _Left : _Right;
    }

    /// <summary>
    /// Frees the buffer only when it is not the caller's fixed buffer, because that fixed storage
    /// belongs to the caller.
    /// </summary>
    internal static unsafe void AtlConvFreeMemory(sbyte* pBuff, sbyte* pszFixedBuffer, int nFixedBufferLength)
    {
        if (pBuff != pszFixedBuffer)
        {
            free(pBuff);
        }
    }

    internal static unsafe sbyte* ler(sbyte* _Val)
    {
        return _Val;
    }

    internal static unsafe void BaseDestroyRange(ticpp.Base** _First, ticpp.Base** _Last, std.BaseAllocator* _Al)
    {
    }

    internal static unsafe std.BaseVectorVal* BaseVectorValAddressOf(std.BaseVectorVal* _Val)
    {
        return _Val;
    }

    internal static unsafe void CharAllocatorPropagateOnMove(std.CharAllocator* _Left, std.CharAllocator* _Right)
    {
    }

    internal static unsafe sbyte** CharPointerAddressOf(sbyte** _Val)
    {
        return _Val;
    }

    internal static unsafe void CharPointerDestroy(std.CharAllocator* allocator, sbyte** _Ptr)
    {
    }

    internal static unsafe void CharPointerConstruct(std.CharAllocator* allocator, sbyte** _Ptr, sbyte** source)
    {
        *_Ptr = *source;
    }

    internal static unsafe std.BasicStringVal* BasicStringValAddressOf(std.BasicStringVal* _Val)
    {
        return _Val;
    }

    internal static unsafe std.BasicStringVal._Bxty* BxtyConstruct(std.BasicStringVal._Bxty* a)
    {
        return a;
    }

    internal static unsafe std.CharAllocator* lfo(std.CharAllocator* _Arg)
    {
        return _Arg;
    }

    internal static unsafe void BaseDestroyRange(ticpp.Base** _First, ticpp.Base** _Last, std.BaseAllocator* _Al, std.true_type tag)
    {
    }

    internal static unsafe void CharAllocatorPropagateOnMove(std.CharAllocator* _Left, std.CharAllocator* _Right, std.true_type tag)
    {
    }

    internal static unsafe sbyte** CharPointerForward(sbyte** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.CharAllocator* lfs(std.CharAllocator* _Arg)
    {
        return _Arg;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool BaseVectorConstIteratorEquals(std.BaseVectorConstIterator* a, std.BaseVectorConstIterator* _Right)
    {
        return *(long*)a == *(long*)_Right;
    }

    internal static unsafe void BaseVectorConstIteratorCompat(std.BaseVectorConstIterator* a, std.BaseVectorConstIterator* _Right)
    {
    }

    internal static unsafe int FormViewAccHitTest(CFormView* a, int xLeft, int yTop, tagVARIANT* pvarChild)
    {
        return WndAccHitTest((CWnd*)a, xLeft, yTop, pvarChild);
    }

    /// <summary>
    /// Passes the arguments on in the order the base call expects, with varChild moved in front of
    /// the four output pointers.
    /// </summary>
    internal static unsafe int FormViewAccLocation(CFormView* a, int* pxLeft, int* pyTop, int* pcxWidth, int* pcyHeight, [In] tagVARIANT varChild)
    {
        return WndAccLocation((CWnd*)a, varChild, pxLeft, pyTop, pcxWidth, pcyHeight);
    }

    internal static unsafe int FormViewGetAccName(CFormView* a, [In] tagVARIANT varChild, [Out] char** pszName)
    {
        return WndGetAccName((CWnd*)a, varChild, pszName);
    }

    internal static unsafe int FormViewGetAccChild(CFormView* a, [In] tagVARIANT varChild, [Out] IDispatch** ppdispChild)
    {
        return WndGetAccChild((CWnd*)a, varChild, ppdispChild);
    }

    /// <summary>
    /// Reports the child count through the output pointer and always returns 0 as the status.
    /// </summary>
    internal static unsafe int FormViewGetAccChildCount(CFormView* a, int* pcountChildren)
    {
        *pcountChildren = WndGetAccChildCount((CWnd*)a);
        return 0;
    }

    /// <summary>
    /// Turns the last Win32 error into an HRESULT and throws it.
    /// </summary>
    internal static void AtlThrowLastWin32()
    {
        uint error = GetLastError();
        uint hr;
        // A value that is zero or already negative as an int is passed on unchanged. Any other
        // value keeps its low 16 bits and gets the 0x80070000 prefix, so error 5 becomes
        // 0x80070005.
        if ((int)error <= 0)
            hr = error;
        else
            hr = (error & 0xFFFF) | 0x80070000;
        AtlThrow(unchecked((int)hr));
    }

    internal static unsafe void lge(CWnd* a)
    {
        WndDefault(a);
    }

    internal static unsafe void RectSetRect(CRect* a, int x1, int y1, int x2, int y2)
    {
        SetRect((tagRECT*)a, x1, y1, x2, y2);
    }

    internal static unsafe int ShowMessageBox(CWnd* a, char* lpszText, char* lpszCaption, uint nType)
    {
        return WndMessageBox(a, lpszText, lpszCaption, nType);
    }

    internal static void MCWinEvents()
    {
    }

    /// <summary>
    /// Works like the document factory, but allocates 6808 bytes for the zoomable view.
    /// </summary>
    internal static unsafe CObject* StueliViewCreateObject()
    {
        CStueliView* t = (CStueliView*)@new(6808uL);
        try
        {
            return t != null ? (CObject*)StueliViewConstruct(t) : null;
        }
        catch
        {
            ___CxxCallUnwindDelDtor(&DeleteForUnwind, t);
            throw;
        }
    }

    internal static unsafe CRuntimeClass* StueliViewGetRuntimeClass()
    {
        return StueliViewGetThisClass();
    }

    internal static unsafe AFX_MSGMAP* StueliViewGetMessageMap(CStueliView* a)
    {
        return StueliViewGetThisMessageMap();
    }

    internal static unsafe void StueliViewOnDraw(CStueliView* a, CDC* pDC)
    {
    }

    internal static unsafe void StueliViewOnPrint(CStueliView* a, CDC* pDC, CPrintInfo* pInfo)
    {
        ViewOnPrint((CView*)a, pDC, pInfo);
    }

    internal static unsafe void StueliViewOnPrepareDC(CStueliView* a, CDC* pDC, CPrintInfo* pInfo)
    {
        ScrollViewOnPrepareDC((CScrollView*)a, pDC, pInfo);
    }

    /// <summary>
    /// A left click zooms in before the default handling runs. A right click zooms out in the same
    /// way.
    /// </summary>
    internal static unsafe void StueliViewOnLButtonDown(CStueliView* a, uint nFlags, CPoint point)
    {
        StueliViewZoomIn(a);
        WndDefault((CWnd*)a);
    }

    internal static unsafe void StueliViewOnRButtonDown(CStueliView* a, uint nFlags, CPoint point)
    {
        StueliViewZoomOut(a);
        WndDefault((CWnd*)a);
    }

    /// <summary>
    /// Picks cursor resource 154 when message is 516 and resource 153 for any other message.
    /// Returning 1 tells the caller the cursor has already been set.
    /// </summary>
    internal static unsafe int StueliViewOnSetCursor(CStueliView* a, CWnd* pWnd, uint nHitTest, uint message)
    {
        if (message == 516)
        {
            AfxGetModuleState();
            SetCursor(LoadCursorW(AfxFindResourceHandle(154L, 12L), 154L));
        }
        else
        {
            AfxGetModuleState();
            SetCursor(LoadCursorW(AfxFindResourceHandle(153L, 12L), 153L));
        }

        return 1;
    }

    /// <summary>
    /// Keeps only the low 16 bits of the ID before using it as both the lookup key and the resource
    /// name, so 0x10099 becomes 0x99.
    /// </summary>
    internal static unsafe HICON__* WinAppLoadCursor(CWinApp* a, uint nIDResource)
    {
        long nID = (ushort)nIDResource;
        return LoadCursorW(AfxFindResourceHandle(nID, 12L), nID);
    }

    internal static unsafe void WndOnLButtonDown(CWnd* a, uint nFlags, CPoint point)
    {
        WndDefault(a);
    }

    internal static unsafe void WndOnRButtonDown(CWnd* a, uint nFlags, CPoint point)
    {
        WndDefault(a);
    }

    /// <summary>
    /// Registers DestroyTheApp to run at process exit. It is meant to pair with InitializeTheApp,
    /// which builds the instance.
    /// </summary>
    internal static unsafe void RegisterTheAppDestructor()
    {
        _atexit_m(&DestroyTheApp);
    }

    internal static unsafe void InitializeTheApp()
    {
        ConstructTheApp();
    }

    /// <summary>
    /// The non-const TinyXML navigators here all forward to their const versions and return the
    /// same node pointers.
    /// </summary>
    internal static unsafe TiXmlNode* TiXmlNodeFirstChild(TiXmlNode* a, sbyte* _value)
    {
        return TiXmlNodeFirstChildConst(a, _value);
    }

    internal static unsafe TiXmlNode* TiXmlNodeLastChild(TiXmlNode* a, sbyte* _value)
    {
        return TiXmlNodeLastChildConst(a, _value);
    }

    internal static unsafe TiXmlNode* TiXmlNodeIterateChildren(TiXmlNode* a, TiXmlNode* previous)
    {
        return TiXmlNodeIterateChildrenConst(a, previous);
    }

    internal static unsafe TiXmlNode* TiXmlNodeIterateChildren(TiXmlNode* a, sbyte* _value, TiXmlNode* previous)
    {
        return TiXmlNodeIterateChildrenConst(a, _value, previous);
    }

    internal static unsafe TiXmlNode* TiXmlNodePreviousSibling(TiXmlNode* a, sbyte* _prev)
    {
        return TiXmlNodePreviousSiblingConst(a, _prev);
    }

    internal static unsafe TiXmlNode* TiXmlNodeNextSibling(TiXmlNode* a, sbyte* _next)
    {
        return TiXmlNodeNextSiblingConst(a, _next);
    }

    internal static unsafe TiXmlElement* TiXmlNodeNextSiblingElement(TiXmlNode* a)
    {
        return TiXmlNodeNextSiblingElementConst(a);
    }

    internal static unsafe TiXmlElement* TiXmlNodeNextSiblingElement(TiXmlNode* a, sbyte* _next)
    {
        return TiXmlNodeNextSiblingElementConst(a, _next);
    }

    internal static unsafe TiXmlElement* TiXmlNodeFirstChildElement(TiXmlNode* a)
    {
        return TiXmlNodeFirstChildElementConst(a);
    }

    internal static unsafe TiXmlElement* TiXmlNodeFirstChildElement(TiXmlNode* a, sbyte* _value)
    {
        return TiXmlNodeFirstChildElementConst(a, _value);
    }

    internal static unsafe TiXmlDocument* TiXmlNodeGetDocument(TiXmlNode* a)
    {
        return TiXmlNodeGetDocumentConst(a);
    }

    internal static unsafe TiXmlAttribute* TiXmlAttributeNext(TiXmlAttribute* a)
    {
        return TiXmlAttributeNextConst(a);
    }

    internal static unsafe TiXmlAttribute* TiXmlAttributePrevious(TiXmlAttribute* a)
    {
        return TiXmlAttributePreviousConst(a);
    }

    /// <summary>
    /// Prints with no output string, passing null as the fourth argument.
    /// </summary>
    internal static unsafe void TiXmlAttributePrint(TiXmlAttribute* a, _iobuf* cfile, int depth)
    {
        TiXmlAttributePrint(a, cfile, depth, null);
    }

    internal static unsafe TiXmlComment* TiXmlCommentToComment(TiXmlComment* a)
    {
        return a;
    }

    internal static unsafe TiXmlComment* TiXmlCommentToCommentConst([In] TiXmlComment* a)
    {
        return a;
    }

    internal static unsafe TiXmlDeclaration* TiXmlDeclarationToDeclaration(TiXmlDeclaration* a)
    {
        return a;
    }

    internal static unsafe TiXmlDeclaration* TiXmlDeclarationToDeclarationConst([In] TiXmlDeclaration* a)
    {
        return a;
    }

    internal static unsafe TiXmlStylesheetReference* TiXmlStylesheetReferenceToStylesheetReference(TiXmlStylesheetReference* a)
    {
        return a;
    }

    internal static unsafe TiXmlStylesheetReference* TiXmlStylesheetReferenceToStylesheetReferenceConst([In] TiXmlStylesheetReference* a)
    {
        return a;
    }

    /// <summary>
    /// Copies temp into out. The base object a is not read.
    /// </summary>
    internal static unsafe void TicppBaseFromString(ticpp.Base* a, std.BasicString* temp, std.BasicString* @out)
    {
        BasicStringAssign(@out, temp);
    }

    internal static unsafe void TicppElementDestruct(ticpp.Element* a)
    {
        NodeImpElementDestruct((ticpp.NodeImpElement*)a);
    }

    internal static unsafe void TicppDeclarationDestruct(ticpp.Declaration* a)
    {
        NodeImpDeclarationDestruct((ticpp.NodeImpDeclaration*)a);
    }

    internal static unsafe void TicppStylesheetReferenceDestruct(ticpp.StylesheetReference* a)
    {
        NodeImpStylesheetReferenceDestruct((ticpp.NodeImpStylesheetReference*)a);
    }

    internal static unsafe void TicppTextDestruct(ticpp.Text* a)
    {
        NodeImpTextDestruct((ticpp.NodeImpText*)a);
    }

    internal static unsafe void TicppCommentDestruct(ticpp.Comment* a)
    {
        NodeImpCommentDestruct((ticpp.NodeImpComment*)a);
    }

    /// <summary>
    /// Writes the following attribute into next and ignores value. The previous-attribute version
    /// below works the same way.
    /// </summary>
    internal static unsafe void TicppAttributeIterateNext(ticpp.Attribute* a, std.BasicString* value, ticpp.Attribute** next)
    {
        *(long*)next = (long)TicppAttributeNext(a, false);
    }

    internal static unsafe void TicppAttributeIteratePrevious(ticpp.Attribute* a, std.BasicString* value, ticpp.Attribute** previous)
    {
        *(long*)previous = (long)TicppAttributePrevious(a, false);
    }

    /// <summary>
    /// The reference count is the object's first int. InitRef below resets it to 1.
    /// </summary>
    internal static unsafe void TiCppRCImpIncRef(TiCppRCImp* a)
    {
        *(int*)a = *(int*)a + 1;
    }

    internal static unsafe void TiCppRCImpInitRef(TiCppRCImp* a)
    {
        *(int*)a = 1;
    }

    internal static unsafe ticpp.Node* NodeAutoPtrArrow(std.NodeAutoPtr* a)
    {
        return (ticpp.Node*)*(long*)a;
    }

    [SpecialName]
    internal static unsafe std.NodeAutoPtr* NodeAutoPtrAssign(std.NodeAutoPtr* a, std.NodeAutoPtr* _Right)
    {
        // Move assignment. The source is cleared so exactly one holder owns the node; a node the
        // target held before is destroyed.
        ticpp.Node* node = (ticpp.Node*)*(long*)_Right;
        *(long*)_Right = 0L;
        ticpp.Node* old = (ticpp.Node*)*(long*)a;
        // Skipping the destruction when old equals node keeps a self-assignment from destroying
        // the node that is about to be stored.
        if (old != null && old != node)
        {
            NodeImpDocumentDestruct((ticpp.NodeImpDocument*)old);
            delete(old);
        }

        *(long*)a = (long)node;
        return a;
    }

    /// <summary>
    /// Takes over _Ptr as is. Nothing is copied and the previous content is not checked.
    /// </summary>
    internal static unsafe std.NodeAutoPtr* NodeAutoPtrConstruct(std.NodeAutoPtr* a, ticpp.Node* _Ptr)
    {
        *(long*)a = (long)_Ptr;
        return a;
    }

    internal static unsafe void BaseVectorPushBack(std.BaseVector* a, ticpp.Base** _Val)
    {
        BaseVectorEmplaceBack(a, _Val);
    }

    /// <summary>
    /// Hands the node to the caller and clears the holder, so this holder will no longer destroy
    /// it.
    /// </summary>
    internal static unsafe ticpp.Node* NodeAutoPtrRelease(std.NodeAutoPtr* a)
    {
        ticpp.Node* result = (ticpp.Node*)*(long*)a;
        *(long*)a = 0L;
        return result;
    }

    internal static unsafe ticpp.Node* NodeAutoPtrGet(std.NodeAutoPtr* a)
    {
        return (ticpp.Node*)*(long*)a;
    }

    internal static unsafe void BaseVectorDestroyRange(std.BaseVector* a, ticpp.Base** _First, ticpp.Base** _Last)
    {
    }

    internal static unsafe void lrv(std.BasicStringAlloc* a, std.CharAllocator* _Al)
    {
    }

    internal static unsafe ticpp.Base** BasePointerForward(ticpp.Base** _Arg)
    {
        return _Arg;
    }

    internal static unsafe ticpp.Base** BaseUnfancy(ticpp.Base** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe void BasePointerConstruct(std.BaseAllocator* allocator, ticpp.Base** _Ptr, ticpp.Base** source)
    {
        *_Ptr = *source;
    }

    internal static unsafe std.BasicString* lsb(std.BasicString* _Val)
    {
        return _Val;
    }

    internal static unsafe void lsd(std.CharAllocator* _Left, std.CharAllocator* _Right)
    {
    }

    /// <summary>
    /// Both move helpers copy the pointer range with BaseUninitializedCopy, passing the vector
    /// itself in the allocator position.
    /// </summary>
    internal static unsafe void BaseVectorMoveIfNoexcept(std.BaseVector* a, ticpp.Base** _First, ticpp.Base** _Last, ticpp.Base** _Dest)
    {
        BaseUninitializedCopy(_First, _Last, _Dest, (std.BaseAllocator*)a);
    }

    internal static unsafe ticpp.Base** BaseVectorMoveRange(std.BaseVector* a, ticpp.Base** _First, ticpp.Base** _Last, ticpp.Base** _Dest)
    {
        return BaseUninitializedCopy(_First, _Last, _Dest, (std.BaseAllocator*)a);
    }

    /// <summary>
    /// 0x1FFFFFFFFFFFFFFF is ulong.MaxValue divided by the 8-byte element size, so a count up to
    /// this limit cannot overflow when turned into bytes.
    /// </summary>
    internal static unsafe ulong BaseVectorMaxSize(std.BaseVector* a)
    {
        return 2305843009213693951L;
    }

    internal static unsafe ticpp.Base** BaseAllocate(std.BaseAllocator* a, ulong _Count)
    {
        ulong bytes = _Count * 8;
        // A count above the limit would overflow the multiplication, so the byte count is forced
        // to ulong.MaxValue instead. That value then goes to the large-block allocator.
        if ((ulong)0x1FFFFFFFFFFFFFFF < _Count)
            bytes = ulong.MaxValue;
        if (bytes >= 0x1000)
            return (ticpp.Base**)AllocateLargeBlock(bytes);
        else if (bytes != 0)
            return (ticpp.Base**)@new(bytes);
        else
            return null;
    }

    internal static unsafe std.BaseAllocator* BaseAllocatorSelect(std.BaseAllocator* a)
    {
        return a;
    }

    internal static unsafe ulong BaseAllocatorMaxSize([In] std.BaseAllocator* allocator)
    {
        return 2305843009213693951L;
    }

    internal static unsafe std.BaseAllocator* BaseVectorGetAllocatorConst([In] std.BaseVectorAlloc* a)
    {
        return (std.BaseAllocator*)a;
    }

    internal static unsafe void BaseVectorMoveIfNoexcept(std.BaseVector* a, ticpp.Base** _First, ticpp.Base** _Last, ticpp.Base** _Dest, std.true_type tag)
    {
        BaseUninitializedCopy(_First, _Last, _Dest, (std.BaseAllocator*)a);
    }

    internal static unsafe std.BaseAllocator* BasePairGetAllocatorConst([In] std.BasePair* a)
    {
        return (std.BaseAllocator*)a;
    }

    internal static unsafe void lsd(std.CharAllocator* _Left, std.CharAllocator* _Right, std.false_type tag)
    {
    }
}
