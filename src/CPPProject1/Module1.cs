using System.Runtime.InteropServices;
using ATL;
using MSXML2;
using std;

namespace CPPProject1
{
	internal partial class Module1
	{
		internal static void CheckError(int hr)
		{
			// A negative HRESULT counts as failure, while zero and positive values pass.
			if (hr < 0)
			{
				_com_issue_error(hr);
			}
		}

		unsafe internal static _bstr_t* BstrConstruct(_bstr_t* self)
		{
			*(long*)self = 0L;
			return self;
		}

		unsafe internal static _bstr_t* BstrConstruct(_bstr_t* self, char* bstr, [MarshalAs(UnmanagedType.U1)] bool fCopy)
		{
			// The 24-byte block is released only in the finally block if ihj throws. Once
			// constructed is set, the block belongs to the returned data.
			_bstr_t.Data_t* ptr = (_bstr_t.Data_t*)@new((ulong)24);
			bool constructed = false;
			_bstr_t.Data_t* val;
			try
			{
				if (ptr != null)
				{
					val = ihj(ptr, bstr, fCopy);
					constructed = true;
				}
				else
				{
					val = null;
					constructed = true;
				}
			}
			finally
			{
				if (!constructed)
				{
					delete((void*)ptr, 24uL);
				}
			}
			*(_bstr_t.Data_t**)self = val;
			if (val == null)
			{
				// This path is reached only when @new returned null. The HRESULT is the same
				// out-of-memory code that ThrowHResult maps to a memory exception.
				_com_issue_error(-2147024882);
			}
			return self;
		}

		unsafe internal static void BstrFree(_bstr_t* self)
		{
			// The pointer is cleared after release, so a second call does nothing.
			ulong data = (ulong)(*(long*)self);
			if (data != 0uL)
			{
				ihl(data);
				*(long*)self = 0L;
			}
		}

		unsafe internal static void BstrDestruct(_bstr_t* self)
		{
			// This behaves the same as BstrFree. The reset to zero makes repeated destruction
			// harmless.
			ulong data = (ulong)(*(long*)self);
			if (data != 0uL)
			{
				ihl(data);
				*(long*)self = 0L;
			}
		}

		unsafe internal static char** BstrDataGetWideString(_bstr_t.Data_t* self)
		{
			return (char**)self;
		}

		unsafe internal static void* BstrDataAllocate(ulong sz)
		{
			return @new(sz);
		}

		unsafe internal static void BstrDataDestruct(_bstr_t.Data_t* self)
		{
			ihq(self);
		}

		unsafe internal static _variant_t* VariantConstruct(_variant_t* self, _variant_t* varSrc)
		{
			// The target is initialised first so that VariantCopy starts from an empty variant
			// rather than from uninitialised memory.
			VariantInit((tagVARIANT*)self);
			int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
			if (hr < 0)
			{
				_com_issue_error(hr);
			}
			return self;
		}

		unsafe internal static void VariantDestruct(_variant_t* self)
		{
			VariantClear((tagVARIANT*)self);
		}

		unsafe internal static void* BstrDataScalarDelete(_bstr_t.Data_t* self, uint flags)
		{
			ihq(self);
			// Bit 0 of flags decides whether the 24-byte block is also freed. Without it, only ihq
			// runs and the storage stays allocated.
			if ((flags & 1) != 0)
			{
				delete((void*)self, 24uL);
			}
			return (void*)self;
		}

		unsafe internal static IXMLDOMDocument2* GetDocumentChecked(bn* self)
		{
			ulong pointer = (ulong)(*(long*)self);
			// A zero pointer raises a COM error instead of handing null to the caller. GetDocument
			// returns the raw value unchecked.
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMDocument2*)pointer;
		}

		unsafe internal static bn* DocumentPtrConstruct(bn* self)
		{
			*(long*)self = 0L;
			return self;
		}

		unsafe internal static IXMLDOMElement* GetElementChecked(bj* self)
		{
			// A zero pointer raises a COM error. GetElement skips this check and may return null.
			ulong pointer = (ulong)(*(long*)self);
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMElement*)pointer;
		}

		unsafe internal static IXMLDOMElement* GetElement(bj* self)
		{
			return *(IXMLDOMElement**)self;
		}

		unsafe internal static IXMLDOMNodeList* GetNodeListChecked(bl* self)
		{
			ulong pointer = (ulong)(*(long*)self);
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMNodeList*)pointer;
		}

		unsafe internal static IXMLDOMNode* GetNode(bi* self)
		{
			return *(IXMLDOMNode**)self;
		}

		unsafe internal static IXMLDOMParseError* GetParseErrorChecked(bm* self)
		{
			ulong pointer = (ulong)(*(long*)self);
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMParseError*)pointer;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool TextPtrIsNotNull(bk* self, int @null)
		{
			// Only a comparison against literal zero is allowed, and any other argument raises a
			// COM error before the pointer is read.
			if (@null != 0)
			{
				_com_issue_error(-2147467261);
			}
			return *(long*)self != 0L;
		}

		unsafe internal static IXMLDOMText* GetTextChecked(bk* self)
		{
			ulong pointer = (ulong)(*(long*)self);
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMText*)pointer;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool NodePtrIsNotNull(bi* self, int @null)
		{
			if (@null != 0)
			{
				_com_issue_error(-2147467261);
			}
			return *(long*)self != 0L;
		}

		unsafe internal static IXMLDOMNode* GetNodeChecked(bi* self)
		{
			ulong pointer = (ulong)(*(long*)self);
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMNode*)pointer;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool TextPtrIsNull(bk* self, int @null)
		{
			if (@null != 0)
			{
				_com_issue_error(-2147467261);
			}
			return *(long*)self == 0L;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool NodePtrIsNull(bi* self, int @null)
		{
			if (@null != 0)
			{
				_com_issue_error(-2147467261);
			}
			return *(long*)self == 0L;
		}

		unsafe internal static int CompareInt1(void* a, void* b)
		{
			int left = *(int*)a;
			int right = *(int*)b;
			// Comparing rather than subtracting avoids int overflow; int.MinValue - 1 would wrap
			// and give the wrong sign.
			if (left < right)
			{
				return -1;
			}
			return (left > right) ? 1 : 0;
		}

		unsafe internal static _variant_t* VariantConstruct(_variant_t* self)
		{
			VariantInit((tagVARIANT*)self);
			return self;
		}

		unsafe internal static int CompareInt2(void* a, void* b)
		{
			int left = *(int*)a;
			int right = *(int*)b;
			if (left < right)
			{
				return -1;
			}
			return (left > right) ? 1 : 0;
		}

		unsafe internal static IXMLDOMDocument2* GetDocument(bn* self)
		{
			return *(IXMLDOMDocument2**)self;
		}

		unsafe internal static IXMLDOMProcessingInstruction* GetProcessingInstruction(cg* self)
		{
			return *(IXMLDOMProcessingInstruction**)self;
		}

		unsafe internal static IXMLDOMComment* GetComment(cj* self)
		{
			return *(IXMLDOMComment**)self;
		}

		unsafe internal static IXMLDOMNamedNodeMap* GetNamedNodeMapChecked(cn* self)
		{
			ulong pointer = (ulong)(*(long*)self);
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMNamedNodeMap*)pointer;
		}

		unsafe internal static IDispatch** GetDispatchAddress(fi* self)
		{
			return (IDispatch**)self;
		}

		unsafe internal static IDispatch* GetDispatch(fi* self)
		{
			return *(IDispatch**)self;
		}

		unsafe internal static fi* DispatchPtrConstruct(fi* self)
		{
			*(long*)self = 0L;
			return self;
		}

		unsafe internal static fj* DispatchExPtrConstruct(fj* self)
		{
			*(long*)self = 0L;
			return self;
		}

		unsafe internal static int CompareInt3(void* a, void* b)
		{
			int left = *(int*)a;
			int right = *(int*)b;
			if (left < right)
			{
				return -1;
			}
			return (left > right) ? 1 : 0;
		}

		unsafe internal static int CompareInt4(void* a, void* b)
		{
			int left = *(int*)a;
			int right = *(int*)b;
			if (left < right)
			{
				return -1;
			}
			return (left > right) ? 1 : 0;
		}

		unsafe internal static void AboutDlgDestruct(CAboutDlg* self)
		{
			mjf((CDialog*)self);
		}

		unsafe internal static void AboutDlgDoDataExchange(CAboutDlg* self, CDataExchange* pDX)
		{
		}

		unsafe internal static AFX_MSGMAP* AboutDlgGetMessageMap(CAboutDlg* self)
		{
			return ipk();
		}

		unsafe internal static int DialogCreate(CDialog* self, uint nIDTemplate, CWnd* pParentWnd)
		{
			// The template ID is cut to 16 bits before the call; for example, 0x10065 is passed as
			// 0x65.
			return ipn(self, (ulong)(ushort)nIDTemplate, pParentWnd);
		}

		unsafe internal static void ObjectDump(CObject* self, CDumpContext* dc)
		{
		}

		unsafe internal static void ObjectAssertValid(CObject* self)
		{
		}

		unsafe internal static void ObjectSerialize(CObject* self, CArchive* ar)
		{
		}

		unsafe internal static void WndDoDataExchange(CWnd* self, CDataExchange* pDX)
		{
		}

		unsafe internal static void ObjectDelete(void* p)
		{
			delete(p);
		}

		unsafe internal static void ExceptionPtrDestruct(exception_ptr* self)
		{
			__ExceptionPtrDestroy((void*)self);
		}

		unsafe internal static exception_ptr* ExceptionPtrAssign(exception_ptr* self, exception_ptr* _Rhs)
		{
			__ExceptionPtrCopy((void*)self, (void*)_Rhs);
			return self;
		}

		unsafe internal static _Container_base12* ContainerBase12Assign(_Container_base12* self, _Container_base12* other)
		{
			*(long*)self = 0L;
			return self;
		}

		unsafe internal static void IteratorBase12Adopt(_Iterator_base12* self, _Container_base12* _Parent)
		{
			// A null parent leaves the iterator's stored word unchanged.
			if (_Parent != null)
			{
				*(long*)self = *(long*)_Parent;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool StringNotEquals(bf* str1, char* psz2)
		{
			int result;
			// miy returns zero for equal strings, so any nonzero result means not equal.
			if (miy(str1, psz2) == 0)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return (byte)result != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool StringNotEquals(bf* str1, bf* str2)
		{
			int result;
			if (miy(str1, min((em*)str2)) == 0)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return (byte)result != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool StringEquals(bf* str1, bf* str2)
		{
			return miy(str1, min((em*)str2)) == 0;
		}

		unsafe internal static void StringDestruct(hn* self)
		{
			isw(self);
		}

		unsafe internal static CArchive* ArchiveWriteString(CArchive* self, bf* str)
		{
			// The length is written in characters with the Unicode flag set, and the data that
			// follows is characters times 2 bytes. For example, 5 characters become 10 bytes.
			AfxWriteStringLength(self, (ulong)miz((em*)str), 1);
			mjn(self, (void*)min((em*)str), (uint)(miz((em*)str) * 2));
			return self;
		}

		unsafe internal static char* GetWideBuffer(hp* self)
		{
			return *(char**)self;
		}

		unsafe internal static sbyte* GetAnsiBuffer(hq* self)
		{
			return *(sbyte**)self;
		}

		unsafe internal static void FreeWideBuffer(hp* self)
		{
			free(*(void**)self);
		}

		unsafe internal static void FreeAnsiBuffer(hq* self)
		{
			free(*(void**)self);
		}

		unsafe internal static void AllocateWideBuffer(hp* self, ulong nBytes)
		{
			char* val = (char*)malloc(nBytes);
			// Allocation failure throws, and self is written only on success.
			if (val == null)
			{
				ThrowHResult(-2147024882);
			}
			*(char**)self = val;
		}

		unsafe internal static void AllocateAnsiBuffer(hq* self, ulong nBytes)
		{
			sbyte* val = (sbyte*)malloc(nBytes);
			// Allocation failure throws, and self keeps its previous value.
			if (val == null)
			{
				ThrowHResult(-2147024882);
			}
			*(sbyte**)self = val;
		}

		unsafe internal static void ArchiveEnsureRead(CArchive* self, void* lpBuf, uint nCount)
		{
			// A short read raises an archive exception rather than leaving a partly filled buffer.
			if (mjm(self, lpBuf, nCount) != nCount)
			{
				AfxThrowArchiveException(3, null);
			}
		}

		unsafe internal static void CheckedMemcpy(void* _S1, ulong _S1max, void* _S2, ulong _N)
		{
			// Only 0 and 80 return quietly. 12 raises a memory exception, and every other code
			// raises an invalid-argument exception.
			switch (ito(_S1, _S1max, _S2, _N))
			{
			default:
				AfxThrowInvalidArgException();
				break;
			case 0:
			case 80:
				break;
			case 12:
				AfxThrowMemoryException();
				break;
			case 22:
			case 34:
				AfxThrowInvalidArgException();
				break;
			}
		}

		unsafe internal static void* @new(ulong _Size, void* _Where)
		{
			return _Where;
		}

		unsafe internal static void* AllocateBytes(ulong nBytes)
		{
			return malloc(nBytes);
		}

		unsafe internal static int MultiplyChecked(ulong* ptResult, ulong tLeft, ulong tRight)
		{
			if (tLeft == 0L)
			{
				*(long*)ptResult = 0L;
				return 0;
			}
			// Dividing instead of multiplying detects overflow without causing it. For example,
			// 2^32 * 2^32 fails because MaxValue / 2^32 = 2^32 - 1 < 2^32. The zero check above
			// keeps the division legal.
			if (ulong.MaxValue / tLeft < tRight)
			{
				// On overflow a failure HRESULT is returned and *ptResult is left unwritten.
				return -2147024362;
			}
			*(long*)ptResult = (long)(tLeft * tRight);
			return 0;
		}

		internal static ulong MultiplyOrThrow(ulong tLeft, ulong tRight)
		{
			ulong result = default(ulong);
			if (tLeft == 0L)
			{
				result = 0uL;
			}
			else
			{
				if (ulong.MaxValue / tLeft >= tRight)
				{
					return tLeft * tRight;
				}
				// ThrowHResult raises an OLE exception, so the product is never returned on
				// overflow.
				ThrowHResult(-2147024362);
			}
			return result;
		}

		unsafe internal static void FreeBytes(void* p)
		{
			free(p);
		}

		internal static int HRESULT_FROM_WIN32(uint x)
		{
			uint result;
			// Values that are zero or already have the high bit set pass through unchanged. Any
			// other code keeps its low 16 bits under 0x80070000; for example, 5 becomes
			// 0x80070005.
			if ((int)x <= 0)
			{
				result = x;
			}
			else
			{
				result = ((x & 0xFFFFu) | 0x80070000u);
			}
			return (int)result;
		}

		unsafe internal static void ObjectDestruct(CObject* self)
		{
		}

		unsafe internal static CObject* ObjectConstruct(CObject* self)
		{
			return self;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool StringEquals(bf* str1, char* psz2)
		{
			return miy(str1, psz2) == 0;
		}

		unsafe internal static void* AllocateObject(ulong nSize)
		{
			return @new(nSize);
		}

		unsafe internal static CArchive* ArchiveReadChar(CArchive* self, sbyte* ch)
		{
			return itk(self, (byte*)ch);
		}

		unsafe internal static CArchive* ArchiveReadInt(CArchive* self, int* i)
		{
			return itk(self, i);
		}

		unsafe internal static CArchive* ArchiveWriteChar(CArchive* self, sbyte ch)
		{
			return itm(self, (byte)ch);
		}

		unsafe internal static CArchive* ArchiveWriteInt(CArchive* self, int i)
		{
			return itm(self, i);
		}

		internal static int AfxCrtErrorCheck(int error)
		{
			// This uses the same mapping as CheckedMemcpy, and error is returned only when it is 0
			// or 80.
			switch (error)
			{
			default:
				AfxThrowInvalidArgException();
				break;
			case 0:
			case 80:
				break;
			case 12:
				AfxThrowMemoryException();
				break;
			case 22:
			case 34:
				AfxThrowInvalidArgException();
				break;
			}
			return error;
		}

		internal static void ThrowHResult(int hr)
		{
			// The out-of-memory code raises a memory exception. Every other code becomes an OLE
			// exception carrying hr.
			if (hr == -2147024882)
			{
				AfxThrowMemoryException();
			}
			AfxThrowOleException(hr);
		}

		unsafe internal static void SelectionDialogDestruct(CAuswahldialog* self)
		{
			mjf((CDialog*)self);
		}

		unsafe internal static void SelectionDialogDoDataExchange(CAuswahldialog* self, CDataExchange* pDX)
		{
		}

		unsafe internal static AFX_MSGMAP* SelectionDialogGetMessageMap(CAuswahldialog* self)
		{
			return itv();
		}

		unsafe internal static void SelectionDialogConfirm(CAuswahldialog* self)
		{
			mjw((CDialog*)self);
		}

		unsafe internal static void SelectionDialogOnClick(CAuswahldialog* self, uint nFlags, CPoint point)
		{
			mjw((CDialog*)self);
			mjv((CWnd*)self);
		}

		unsafe internal static void WndOnClick(CWnd* self, uint nFlags, CPoint point)
		{
			mjv(self);
		}

		unsafe internal static AFX_MSGMAP* ComponentDlgGetMessageMap(CBauteilDlg* self)
		{
			return iuk();
		}

		unsafe internal static long SendMessage(HWND__* hWnd, uint Msg, ulong wParam, long lParam)
		{
			return SendMessageW(hWnd, Msg, wParam, lParam);
		}

		unsafe internal static CArchive* ArchiveWriteBuffer(CArchive* ar, CBuffer* buf)
		{
			ulong csz = iva(buf);
			// The count is written as a full ulong before the bytes, so a reader must read the
			// same width first. An empty buffer writes only the count.
			itm(ar, csz);
			ulong index = 0uL;
			if (0L < csz)
			{
				do
				{
					sbyte ch = ivg(buf, index);
					itm(ar, (byte)ch);
					index++;
				}
				while (index < csz);
			}
			return ar;
		}

		unsafe internal static AFX_MSGMAP* OrderDlgGetMessageMap(CDlgAuftrag* self)
		{
			return ivo();
		}

		internal static long GetMaxLong()
		{
			return long.MaxValue;
		}

		unsafe internal static void ContainerBase0OrphanAll(_Container_base0* self)
		{
		}

		unsafe internal static void ContainerBase0SwapAll(_Container_base0* self, _Container_base0* other)
		{
		}

		unsafe internal static void* AllocateNew(ulong _Bytes)
		{
			return @new(_Bytes);
		}

		unsafe internal static CRuntimeClass* GetBaseRuntimeClass()
		{
			return mkn();
		}

		unsafe internal static AFX_MSGMAP* MetalExportDlgGetMessageMap(CDlgExportMetall* self)
		{
			return iwj();
		}

		unsafe internal static void MetalExportDlgOnShowWindow(CDlgExportMetall* self, int bShow, uint nStatus)
		{
			mjv((CWnd*)self);
			// Base handling runs first, and the five refresh calls run only when the window is
			// being shown.
			if (bShow != 0)
			{
				iwn(self);
				iwp(self);
				iwl(self);
				iwr(self);
				iws(self);
			}
		}

		unsafe internal static void MetalExportDlgOnNotify(CDlgExportMetall* self, tagNMHDR* pNMHDR, long* pResult)
		{
			iwk(self);
			*pResult = 0L;
		}

		unsafe internal static CSampleData* SampleVectorAt(je* self, ulong _Pos)
		{
			// The element stride is 48 bytes, so position 2 starts 96 bytes after the first
			// element. The position is not checked against the size.
			return (CSampleData*)(*(long*)self + (long)(_Pos * 48));
		}

		unsafe internal static void SampleVectorPushBack(je* self, CSampleData* _Val)
		{
			ixf(self, _Val);
		}

		unsafe internal static void SampleVectorTidy(je* self)
		{
			iyc(self);
		}

		unsafe internal static void StueliVectorPushBack(jd* self, CDataStueli* _Val)
		{
			ixk(self, _Val);
		}

		unsafe internal static bf* StringVectorAt(he* self, ulong _Pos)
		{
			// The stride is 8 bytes per string element, so position 3 is at offset 24. There is no
			// bounds check.
			return (bf*)(*(long*)self + (long)(_Pos * 8));
		}

		unsafe internal static void StringVectorPushBack(he* self, bf* _Val)
		{
			ixq(self, _Val);
		}

		unsafe internal static void StringVectorTidy(he* self)
		{
			iyo(self);
		}

		unsafe internal static jg* StueliVectorGetAllocator(jf* self)
		{
			return (jg*)self;
		}

		unsafe internal static CSampleData** SampleVectorFirst(jh* self)
		{
			return (CSampleData**)self;
		}

		unsafe internal static CSampleData** SampleVectorFirstConst(jh* self)
		{
			return (CSampleData**)self;
		}

		unsafe internal static ji* SampleVectorGetAllocator(jh* self)
		{
			return (ji*)self;
		}

		unsafe internal static void SampleVectorValDestruct(jh* self)
		{
		}

		unsafe internal static void SampleVectorOrphanRange(je* self, CSampleData* first, CSampleData* last)
		{
		}

		unsafe internal static void StueliVectorOrphanRange(jd* self, CDataStueli* first, CDataStueli* last)
		{
		}

		unsafe internal static hk* StringAllocatorCopy(hk* self, hk* _Al)
		{
			return self;
		}

		unsafe internal static bf** StringVectorFirst(hg* self)
		{
			return (bf**)self;
		}

		unsafe internal static bf** StringVectorFirstConst(hg* self)
		{
			return (bf**)self;
		}

		unsafe internal static hk* StringVectorGetAllocator(hg* self)
		{
			return (hk*)self;
		}

		unsafe internal static hk* StringVectorGetAllocatorConst(hg* self)
		{
			return (hk*)self;
		}

		unsafe internal static void StringVectorValDestruct(hg* self)
		{
		}

		unsafe internal static void StringVectorOrphanRange(he* self, bf* first, bf* last)
		{
		}

		unsafe internal static void StringVectorDestroyRange(he* self, bf* _First, bf* _Last)
		{
			jae(_First, _Last, (hk*)self);
		}

		unsafe internal static jg* StueliPairGetAllocator(jj* self)
		{
			return (jg*)self;
		}

		unsafe internal static jk* StueliVectorGetData(jf* self)
		{
			return (jk*)self;
		}

		unsafe internal static ji* SamplePairGetAllocator(jl* self)
		{
			return (ji*)self;
		}

		unsafe internal static jm* SampleVectorGetData(jh* self)
		{
			return (jm*)self;
		}

		unsafe internal static jm* SampleVectorGetDataConst(jh* self)
		{
			return (jm*)self;
		}

		unsafe internal static hk* StringPairGetAllocator(hm* self)
		{
			return (hk*)self;
		}

		unsafe internal static hk* StringPairGetAllocatorConst(hm* self)
		{
			return (hk*)self;
		}

		unsafe internal static hj* StringVectorGetData(hg* self)
		{
			return (hj*)self;
		}

		unsafe internal static hj* StringVectorGetDataConst(hg* self)
		{
			return (hj*)self;
		}

		unsafe internal static ulong StringVectorMaxSize(he* self)
		{
			// This is ulong.MaxValue divided by the 8-byte element size, which is 2^61 - 1, the
			// largest count whose byte size still fits in a ulong.
			return 2305843009213693951uL;
		}

		unsafe internal static bf* StringAllocate(hk* self, ulong _Count)
		{
			ulong bytes = _Count * 8;
			// When the count exceeds the largest allowed count, the byte size becomes
			// ulong.MaxValue so the allocation fails instead of wrapping. For example, a count of
			// 2^61 times 8 would wrap to 0.
			if (2305843009213693951uL < _Count)
			{
				bytes = ulong.MaxValue;
			}
			void* v = AllocateRaw(bytes);
			return (bf*)v;
		}

		unsafe internal static jk* StueliPairGetData(jj* self)
		{
			return (jk*)self;
		}

		unsafe internal static jk* StueliVectorGetDataConst(jf* self)
		{
			return (jk*)self;
		}

		unsafe internal static jm* SamplePairGetData(jl* self)
		{
			return (jm*)self;
		}

		unsafe internal static jm* SamplePairGetDataConst(jl* self)
		{
			return (jm*)self;
		}

		unsafe internal static hj* StringPairGetData(hm* self)
		{
			return (hj*)self;
		}

		unsafe internal static hj* StringPairGetDataConst(hm* self)
		{
			return (hj*)self;
		}

		unsafe internal static ulong StringAllocatorMaxSize(hk* allocator)
		{
			return 2305843009213693951uL;
		}

		unsafe internal static jk* StueliPairGetDataConst(jj* self)
		{
			return (jk*)self;
		}

		unsafe internal static CSampleData* SampleForward(CSampleData* _Arg)
		{
			return _Arg;
		}

		unsafe internal static CSampleData* SampleAddressOf(CSampleData* _Ptr)
		{
			return _Ptr;
		}

		unsafe internal static void SampleConstruct(ji* allocator, CSampleData* _Ptr, CSampleData* source)
		{
			ivw(_Ptr, source);
		}

		unsafe internal static CDataStueli* StueliForward(CDataStueli* _Arg)
		{
			return _Arg;
		}

		unsafe internal static CDataStueli* StueliAddressOf(CDataStueli* _Ptr)
		{
			return _Ptr;
		}

		unsafe internal static void StueliConstruct(jg* allocator, CDataStueli* _Ptr, CDataStueli* source)
		{
			ivv(_Ptr, source);
		}

		unsafe internal static bf* StringForward(bf* _Arg)
		{
			return _Arg;
		}

		unsafe internal static bf* StringAddressOf(bf* _Ptr)
		{
			return _Ptr;
		}

		unsafe internal static void StringConstruct(hk* allocator, bf* _Ptr, bf* source)
		{
			mim(_Ptr, source);
		}

		unsafe internal static bf* StringVectorMoveRange(he* self, bf* _First, bf* _Last, bf* _Dest)
		{
			return jbs(_First, _Last, _Dest, (hk*)self);
		}

		unsafe internal static ulong* MinValue(ulong* _Left, ulong* _Right)
		{
			ulong* result;
			// When the values are equal, the left pointer is returned.
			if (*_Right >= *_Left)
			{
				result = _Left;
			}
			else
			{
				result = _Right;
			}
			return result;
		}

		internal static ulong StringAllocationSize(ulong _Count)
		{
			ulong bytes = _Count * 8;
			return (2305843009213693951uL < _Count) ? ulong.MaxValue : bytes;
		}

		unsafe internal static void* AllocateRaw(ulong _Bytes)
		{
			// Requests of 4096 bytes or more go through jbw and smaller ones through @new. A size
			// of zero returns null without allocating, so a null result here is not a failure when
			// the count was zero.
			return (_Bytes >= 4096) ? jbw(_Bytes) : ((_Bytes != 0L) ? @new(_Bytes) : null);
		}

		unsafe internal static CDataStueli** StueliVectorFirst(jf* self)
		{
			return (CDataStueli**)self;
		}

		unsafe internal static void SampleVectorMoveIfNoexcept(je* self, CSampleData* _First, CSampleData* _Last, CSampleData* _Dest)
		{
			jcf(_First, _Last, _Dest, (ji*)self);
		}

		unsafe internal static CSampleData* SampleVectorMoveRange(je* self, CSampleData* _First, CSampleData* _Last, CSampleData* _Dest)
		{
			return jbx(_First, _Last, _Dest, (ji*)self);
		}

		unsafe internal static ulong SampleVectorMaxSize(je* self)
		{
			// This is ulong.MaxValue / 48 rounded down: 384307168202282325 * 48 =
			// 18446744073709551600, which is 15 below the maximum.
			return 384307168202282325uL;
		}

		unsafe internal static CSampleData* SampleAllocate(ji* self, ulong _Count)
		{
			ulong bytes = _Count * 48;
			// A count above the limit sets the byte size to ulong.MaxValue so that the product
			// cannot wrap to a small request that would then succeed.
			if (384307168202282325uL < _Count)
			{
				bytes = ulong.MaxValue;
			}
			return (CSampleData*)AllocateRaw(bytes);
		}

		unsafe internal static ji* SampleAllocatorSelect(ji* self)
		{
			return self;
		}

		unsafe internal static void StueliVectorDestroyRange(jd* self, CDataStueli* _First, CDataStueli* _Last)
		{
			jca(_First, _Last, (jg*)self);
		}

		unsafe internal static void StueliVectorMoveIfNoexcept(jd* self, CDataStueli* _First, CDataStueli* _Last, CDataStueli* _Dest)
		{
			jcg(_First, _Last, _Dest, (jg*)self);
		}

		unsafe internal static CDataStueli* StueliVectorMoveRange(jd* self, CDataStueli* _First, CDataStueli* _Last, CDataStueli* _Dest)
		{
			return jcb(_First, _Last, _Dest, (jg*)self);
		}

		unsafe internal static ulong StueliVectorMaxSize(jd* self)
		{
			// This is ulong.MaxValue / 112 rounded down: 164703072086692425 * 112 =
			// 18446744073709551600, so any larger count would overflow the byte size.
			return 164703072086692425uL;
		}

		unsafe internal static CDataStueli* StueliAllocate(jg* self, ulong _Count)
		{
			ulong bytes = _Count * 112;
			// A count above the limit forces ulong.MaxValue so that count times 112 cannot wrap
			// around into a small allocation.
			if (164703072086692425uL < _Count)
			{
				bytes = ulong.MaxValue;
			}
			return (CDataStueli*)AllocateRaw(bytes);
		}

		unsafe internal static void StringVectorMoveIfNoexcept(he* self, bf* _First, bf* _Last, bf* _Dest)
		{
			jbs(_First, _Last, _Dest, (hk*)self);
		}

		unsafe internal static bf* StringVectorCopyRange(he* self, bf* _First, bf* _Last, bf* _Dest)
		{
			return jce(_First, _Last, _Dest, (hk*)self);
		}

		unsafe internal static hk* StringAllocatorSelect(hk* self)
		{
			return self;
		}

		unsafe internal static ulong StueliAllocatorMaxSize(jg* allocator)
		{
			return 164703072086692425uL;
		}

		unsafe internal static CDataStueli** StueliVectorFirstConst(jf* self)
		{
			return (CDataStueli**)self;
		}

		unsafe internal static jg* StueliVectorGetAllocatorConst(jf* self)
		{
			return (jg*)self;
		}

		unsafe internal static void StueliVectorValDestruct(jf* self)
		{
		}

		unsafe internal static ulong SampleAllocatorMaxSize(ji* allocator)
		{
			return 384307168202282325uL;
		}

		unsafe internal static ji* SampleVectorGetAllocatorConst(jh* self)
		{
			return (ji*)self;
		}

		unsafe internal static void SampleVectorMoveIfNoexcept(je* self, CSampleData* _First, CSampleData* _Last, CSampleData* _Dest, gk tag)
		{
			jcf(_First, _Last, _Dest, (ji*)self);
		}

		unsafe internal static void StueliVectorMoveIfNoexcept(jd* self, CDataStueli* _First, CDataStueli* _Last, CDataStueli* _Dest, gk tag)
		{
			jcg(_First, _Last, _Dest, (jg*)self);
		}

		unsafe internal static void StringVectorMoveIfNoexcept(he* self, bf* _First, bf* _Last, bf* _Dest, gk tag)
		{
			jbs(_First, _Last, _Dest, (hk*)self);
		}

		unsafe internal static jg* StueliPairGetAllocatorConst(jj* self)
		{
			return (jg*)self;
		}

		unsafe internal static ji* SamplePairGetAllocatorConst(jl* self)
		{
			return (ji*)self;
		}

		unsafe internal static hk* StringAllocatorForward(hk* _Arg)
		{
			return _Arg;
		}

		unsafe internal static long StringPointerDistance(bf** _First, bf** _Last)
		{
			// The shift by 3 divides the byte distance by the 8-byte element size; for example, 24
			// bytes gives 3 elements.
			return (*(long*)_Last - *(long*)_First) >> 3;
		}

		unsafe internal static long SamplePointerDistance(CSampleData** _First, CSampleData** _Last)
		{
			// The byte distance is divided by the 48-byte element size; for example, 96 bytes
			// gives 2.
			return (*(long*)_Last - *(long*)_First) / 48;
		}

		internal static ulong SampleAllocationSize(ulong _Count)
		{
			ulong bytes = _Count * 48;
			return (384307168202282325uL < _Count) ? ulong.MaxValue : bytes;
		}

		unsafe internal static long StueliPointerDistance(CDataStueli** _First, CDataStueli** _Last)
		{
			// The byte distance is divided by the 112-byte element size; for example, 224 bytes
			// gives 2.
			return (*(long*)_Last - *(long*)_First) / 112;
		}

		internal static ulong StueliAllocationSize(ulong _Count)
		{
			ulong bytes = _Count * 112;
			return (164703072086692425uL < _Count) ? ulong.MaxValue : bytes;
		}

		unsafe internal static bf* StringUnfancy(bf* _Ptr)
		{
			return _Ptr;
		}

		unsafe internal static long StringDistance(bf** _First, bf** _Last, random_access_iterator_tag tag)
		{
			return (*(long*)_Last - *(long*)_First) >> 3;
		}

		unsafe internal static bf* StringGetUnwrapped(bf* _Src, long count)
		{
			return _Src;
		}

		unsafe internal static _Unused_parameter* UnusedParameterAssign(_Unused_parameter* self, jc* other)
		{
			return self;
		}

		unsafe internal static void StringSeekWrapped(bf** _It, bf* _UIt)
		{
			*_It = _UIt;
		}

		unsafe internal static void SampleDestroy(ji* allocator, CSampleData* _Ptr)
		{
			jdj(_Ptr, 0u);
		}

		unsafe internal static void StringDestroy(hk* allocator, bf* _Ptr)
		{
			mip(_Ptr);
		}

		unsafe internal static CSampleData* SampleUnfancy(CSampleData* _Ptr)
		{
			return _Ptr;
		}

		unsafe internal static long SampleDistance(CSampleData** _First, CSampleData** _Last, random_access_iterator_tag tag)
		{
			return (*(long*)_Last - *(long*)_First) / 48;
		}

		unsafe internal static CSampleData* SampleGetUnwrapped(CSampleData* _Src, long count)
		{
			return _Src;
		}

		unsafe internal static void SampleSeekWrapped(CSampleData** _It, CSampleData* _UIt)
		{
			*_It = _UIt;
		}

		unsafe internal static CDataStueli* StueliUnfancy(CDataStueli* _Ptr)
		{
			return _Ptr;
		}

		unsafe internal static long StueliDistance(CDataStueli** _First, CDataStueli** _Last, random_access_iterator_tag tag)
		{
			return (*(long*)_Last - *(long*)_First) / 112;
		}

		unsafe internal static CDataStueli* StueliGetUnwrapped(CDataStueli* _Src, long count)
		{
			return _Src;
		}

		unsafe internal static void StueliSeekWrapped(CDataStueli** _It, CDataStueli* _UIt)
		{
			*_It = _UIt;
		}

		unsafe internal static void* StringScalarDelete(bf* self, uint flags)
		{
			mip(self);
			// Bit 0 of flags adds freeing of the 8-byte object after mip.
			if ((flags & 1) != 0)
			{
				delete((void*)self, 8uL);
			}
			return (void*)self;
		}

		unsafe internal static CSampleData* SampleForwardArg(CSampleData* _Arg)
		{
			return _Arg;
		}

		unsafe internal static CDataStueli* StueliForwardArg(CDataStueli* _Arg)
		{
			return _Arg;
		}

		unsafe internal static bf* StringForwardArg(bf* _Arg)
		{
			return _Arg;
		}

		unsafe internal static void StueliDestroy(jg* allocator, CDataStueli* _Ptr)
		{
			iwg(_Ptr);
		}

		unsafe internal static void* StueliScalarDelete(CDataStueli* self, uint flags)
		{
			iwg(self);
			// Bit 0 of flags adds freeing of the 112-byte object after iwg.
			if ((flags & 1) != 0)
			{
				delete((void*)self, 112uL);
			}
			return (void*)self;
		}

		unsafe internal static bf* StringMoveArg(bf* _Arg)
		{
			return _Arg;
		}
	}
}
