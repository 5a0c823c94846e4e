/*
 * Low-level helpers that treat COM smart pointers, strings, archives and vector storage as raw
 * memory, reading or writing the first machine word of each object. DOM interface wrappers are
 * unwrapped either plainly or through "Checked" accessors that raise a COM error when the stored
 * pointer is zero. Failures take two paths: COM-side code calls _com_issue_error, and MFC-side
 * code goes through ThrowHResult or the Afx exception helpers. The three vector kinds (CSampleData
 * at 48 bytes, CDataStueli at 112, CString at 8) share one pattern: clamp the count, turn it into
 * a byte size and hand it to AllocateRaw.
 */
using System.Runtime.InteropServices;
using ATL;
using MSXML2;
using std;

namespace CPPProject1
{
	internal partial class Module1
	{
		/// <summary>
		/// Only negative values count as failures, so success codes above zero pass through just
		/// like zero does.
		/// </summary>
		internal static void CheckError(int hr)
		{
			if (hr < 0)
			{
				_com_issue_error(hr);
			}
		}

		/// <summary>
		/// Zeroes the single pointer-sized slot so the wrapper starts out holding no data, and
		/// BstrFree or BstrDestruct on it does nothing.
		/// </summary>
		unsafe internal static _bstr_t* BstrConstruct(_bstr_t* self)
		{
			*(long*)self = 0L;
			return self;
		}

		unsafe internal static _bstr_t* BstrConstruct(_bstr_t* self, char* bstr, [MarshalAs(UnmanagedType.U1)] bool fCopy)
		{
			// The 24-byte block is released only in the finally block if BstrDataConstruct throws. Once
			// constructed is set, the block belongs to the returned data.
			_bstr_t.Data_t* ptr = (_bstr_t.Data_t*)@new(24uL);
			// Set after the construct call returns, so an exception thrown inside
			// BstrDataConstruct leaves it false for the finally block.
			bool constructed = false;
			_bstr_t.Data_t* val;
			try
			{
				if (ptr != null)
				{
					val = BstrDataConstruct(ptr, bstr, fCopy);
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
					delete(ptr, 24uL);
				}
			}
			*(_bstr_t.Data_t**)self = val;
			if (val == null)
			{
				_com_issue_error(-2147024882);
			}
			return self;
		}

		/// <summary>
		/// Releases the shared data and then zeroes the slot, so calling this twice, or calling
		/// BstrDestruct afterwards, sees zero and does nothing.
		/// </summary>
		unsafe internal static void BstrFree(_bstr_t* self)
		{
			ulong data = *(ulong*)self;
			if (data != 0uL)
			{
				BstrDataRelease(data);
				*(long*)self = 0L;
			}
		}

		/// <summary>
		/// Same steps as BstrFree: a zero slot is skipped, and a non-zero one is released and
		/// cleared.
		/// </summary>
		unsafe internal static void BstrDestruct(_bstr_t* self)
		{
			ulong data = *(ulong*)self;
			if (data != 0uL)
			{
				BstrDataRelease(data);
				*(long*)self = 0L;
			}
		}

		/// <summary>
		/// Returns the block's address as a pointer to its first field, so the wide-string pointer
		/// must sit at offset 0 of Data_t.
		/// </summary>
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
			BstrDataFree(self);
		}

		/// <summary>
		/// VariantInit must come before VariantCopy, because VariantCopy clears the destination
		/// first and would otherwise act on whatever bytes self held. A failing copy raises the
		/// negative HRESULT through _com_issue_error.
		/// </summary>
		unsafe internal static _variant_t* VariantConstruct(_variant_t* self, _variant_t* varSrc)
		{
			VariantInit((tagVARIANT*)self);
			int hr = VariantCopy((tagVARIANT*)self, (tagVARIANT*)varSrc);
			if (hr < 0)
			{
				_com_issue_error(hr);
			}
			return self;
		}

		/// <summary>
		/// VariantClear releases whatever the variant holds and leaves it empty.
		/// </summary>
		unsafe internal static void VariantDestruct(_variant_t* self)
		{
			VariantClear((tagVARIANT*)self);
		}

		/// <summary>
		/// Always runs BstrDataFree on the contents first, then returns self whether or not the
		/// block was deleted.
		/// </summary>
		unsafe internal static void* BstrDataScalarDelete(_bstr_t.Data_t* self, uint flags)
		{
			BstrDataFree(self);
			// Bit 0 of flags decides whether the 24-byte block is also freed. Without it, only BstrDataFree
			// runs and the storage stays allocated.
			if ((flags & 1) != 0)
			{
				delete(self, 24uL);
			}
			return self;
		}

		/// <summary>
		/// The Checked accessors share one pattern: read the wrapped interface pointer from the
		/// first word, raise a COM error if it is zero, and otherwise return it cast. Plain
		/// accessors such as GetElement skip the check and may return null.
		/// </summary>
		unsafe internal static IXMLDOMDocument2* GetDocumentChecked(IXMLDOMDocument2Ptr* self)
		{
			ulong pointer = *(ulong*)self;
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMDocument2*)pointer;
		}

		unsafe internal static IXMLDOMDocument2Ptr* DocumentPtrConstruct(IXMLDOMDocument2Ptr* self)
		{
			*(long*)self = 0L;
			return self;
		}

		/// <summary>
		/// Checked form of GetElement; a zero pointer raises the error instead of being returned.
		/// </summary>
		unsafe internal static IXMLDOMElement* GetElementChecked(IXMLDOMElementPtr* self)
		{
			ulong pointer = *(ulong*)self;
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMElement*)pointer;
		}

		/// <summary>
		/// No null check, so callers must test the result themselves or use GetElementChecked.
		/// </summary>
		unsafe internal static IXMLDOMElement* GetElement(IXMLDOMElementPtr* self)
		{
			return *(IXMLDOMElement**)self;
		}

		/// <summary>
		/// Same zero check as the other Checked accessors, applied to a node list.
		/// </summary>
		unsafe internal static IXMLDOMNodeList* GetNodeListChecked(IXMLDOMNodeListPtr* self)
		{
			ulong pointer = *(ulong*)self;
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMNodeList*)pointer;
		}

		/// <summary>
		/// Returns whatever is stored, null included; GetNodeChecked is the form that raises on
		/// zero.
		/// </summary>
		unsafe internal static IXMLDOMNode* GetNode(IXMLDOMNodePtr* self)
		{
			return *(IXMLDOMNode**)self;
		}

		/// <summary>
		/// Same zero check, applied to the parse-error object.
		/// </summary>
		unsafe internal static IXMLDOMParseError* GetParseErrorChecked(IXMLDOMParseErrorPtr* self)
		{
			ulong pointer = *(ulong*)self;
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMParseError*)pointer;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool TextPtrIsNotNull(IXMLDOMTextPtr* self, int @null)
		{
			if (@null != 0)
			{
				_com_issue_error(-2147467261);
			}
			return *(long*)self != 0L;
		}

		/// <summary>
		/// Zero check like the other Checked accessors, applied to a text node.
		/// </summary>
		unsafe internal static IXMLDOMText* GetTextChecked(IXMLDOMTextPtr* self)
		{
			ulong pointer = *(ulong*)self;
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMText*)pointer;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool NodePtrIsNotNull(IXMLDOMNodePtr* self, int @null)
		{
			if (@null != 0)
			{
				_com_issue_error(-2147467261);
			}
			return *(long*)self != 0L;
		}

		/// <summary>
		/// Zero check like the other Checked accessors, applied to a generic node.
		/// </summary>
		unsafe internal static IXMLDOMNode* GetNodeChecked(IXMLDOMNodePtr* self)
		{
			ulong pointer = *(ulong*)self;
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMNode*)pointer;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool TextPtrIsNull(IXMLDOMTextPtr* self, int @null)
		{
			if (@null != 0)
			{
				_com_issue_error(-2147467261);
			}
			return *(long*)self == 0L;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool NodePtrIsNull(IXMLDOMNodePtr* self, int @null)
		{
			if (@null != 0)
			{
				_com_issue_error(-2147467261);
			}
			return *(long*)self == 0L;
		}

		/// <summary>
		/// Three-way int comparator for sort or search routines that take void pointers. It
		/// compares instead of subtracting, so int.MinValue against 1 yields -1 rather than a
		/// wrapped positive difference. CompareInt2 to CompareInt4 have identical bodies.
		/// </summary>
		unsafe internal static int CompareInt1(void* a, void* b)
		{
			int left = *(int*)a;
			int right = *(int*)b;
			if (left < right)
			{
				return -1;
			}
			return (left > right) ? 1 : 0;
		}

		/// <summary>
		/// Default construction only initializes the variant to empty; no copy and no error path.
		/// </summary>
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

		/// <summary>
		/// Unchecked counterpart of GetDocumentChecked.
		/// </summary>
		unsafe internal static IXMLDOMDocument2* GetDocument(IXMLDOMDocument2Ptr* self)
		{
			return *(IXMLDOMDocument2**)self;
		}

		unsafe internal static IXMLDOMProcessingInstruction* GetProcessingInstruction(IXMLDOMProcessingInstructionPtr* self)
		{
			return *(IXMLDOMProcessingInstruction**)self;
		}

		unsafe internal static IXMLDOMComment* GetComment(IXMLDOMCommentPtr* self)
		{
			return *(IXMLDOMComment**)self;
		}

		/// <summary>
		/// Zero check like the other Checked accessors, applied to an attribute map.
		/// </summary>
		unsafe internal static IXMLDOMNamedNodeMap* GetNamedNodeMapChecked(IXMLDOMNamedNodeMapPtr* self)
		{
			ulong pointer = *(ulong*)self;
			if (pointer == 0uL)
			{
				_com_issue_error(-2147467261);
			}
			return (IXMLDOMNamedNodeMap*)pointer;
		}

		/// <summary>
		/// Returns the address of the stored pointer rather than its value, so an out-parameter
		/// call can write a new interface pointer straight into the wrapper.
		/// </summary>
		unsafe internal static IDispatch** GetDispatchAddress(IDispatchPtr* self)
		{
			return (IDispatch**)self;
		}

		unsafe internal static IDispatch* GetDispatch(IDispatchPtr* self)
		{
			return *(IDispatch**)self;
		}

		/// <summary>
		/// Like the other Construct helpers, only zeroes the pointer slot.
		/// </summary>
		unsafe internal static IDispatchPtr* DispatchPtrConstruct(IDispatchPtr* self)
		{
			*(long*)self = 0L;
			return self;
		}

		unsafe internal static IDispatchExPtr* DispatchExPtrConstruct(IDispatchExPtr* self)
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

		/// <summary>
		/// Destroys the dialog through the base CDialog path; CAboutDlg adds no teardown of its own
		/// here.
		/// </summary>
		unsafe internal static void AboutDlgDestruct(CAboutDlg* self)
		{
			DialogDestruct((CDialog*)self);
		}

		/// <summary>
		/// Empty: this dialog has no controls bound to member variables.
		/// </summary>
		unsafe internal static void AboutDlgDoDataExchange(CAboutDlg* self, CDataExchange* pDX)
		{
		}

		unsafe internal static AFX_MSGMAP* AboutDlgGetMessageMap(CAboutDlg* self)
		{
			return AboutDlgGetThisMessageMap();
		}

		/// <summary>
		/// The template ID is cut to its low 16 bits before being widened and passed as a resource
		/// identifier, so 0x10065 and 0x65 name the same template.
		/// </summary>
		unsafe internal static int DialogCreate(CDialog* self, uint nIDTemplate, CWnd* pParentWnd)
		{
			return DialogCreateFromTemplate(self, (ulong)(ushort)nIDTemplate, pParentWnd);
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

		/// <summary>
		/// Unsized delete, unlike the sized deletes of 24, 8 or 112 bytes used elsewhere in this
		/// file.
		/// </summary>
		unsafe internal static void ObjectDelete(void* p)
		{
			delete(p);
		}

		unsafe internal static void ExceptionPtrDestruct(exception_ptr* self)
		{
			__ExceptionPtrDestroy(self);
		}

		/// <summary>
		/// Copies through the runtime helper rather than bitwise, so the shared exception stays
		/// counted correctly, and returns self for chaining.
		/// </summary>
		unsafe internal static exception_ptr* ExceptionPtrAssign(exception_ptr* self, exception_ptr* _Rhs)
		{
			__ExceptionPtrCopy(self, _Rhs);
			return self;
		}

		/// <summary>
		/// Clears self's first word whatever other holds, so the assigned-to container does not
		/// take on the source's iterator bookkeeping.
		/// </summary>
		unsafe internal static _Container_base12* ContainerBase12Assign(_Container_base12* self, _Container_base12* other)
		{
			*(long*)self = 0L;
			return self;
		}

		/// <summary>
		/// Copies the parent's first word into the iterator. A null parent leaves the iterator
		/// unchanged.
		/// </summary>
		unsafe internal static void IteratorBase12Adopt(_Iterator_base12* self, _Container_base12* _Parent)
		{
			if (_Parent != null)
			{
				*(long*)self = *(long*)_Parent;
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool StringNotEquals(CString* str1, char* psz2)
		{
			// CStringCompare returns zero for equal strings, so any nonzero result means not equal.
			return CStringCompare(str1, psz2) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool StringNotEquals(CString* str1, CString* str2)
		{
			return CStringCompare(str1, SimpleStringGetString((CSimpleString*)str2)) != 0;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		unsafe internal static bool StringEquals(CString* str1, CString* str2)
		{
			return CStringCompare(str1, SimpleStringGetString((CSimpleString*)str2)) == 0;
		}

		unsafe internal static void StringDestruct(hn* self)
		{
			isw(self);
		}

		/// <summary>
		/// Writes the character count first, then the raw buffer. The byte count is length times 2
		/// because the characters are wide: "abc" writes a count of 3 followed by 6 bytes. Readers
		/// must take the count before the payload in the same order.
		/// </summary>
		unsafe internal static CArchive* ArchiveWriteString(CArchive* self, CString* str)
		{
			AfxWriteStringLength(self, (ulong)SimpleStringGetLength((CSimpleString*)str), 1);
			ArchiveWrite(self, SimpleStringGetString((CSimpleString*)str), (uint)(SimpleStringGetLength((CSimpleString*)str) * 2));
			return self;
		}

		/// <summary>
		/// Returns the held buffer pointer without taking ownership; FreeWideBuffer releases it.
		/// </summary>
		unsafe internal static char* GetWideBuffer(CHeapPtrW* self)
		{
			return *(char**)self;
		}

		unsafe internal static sbyte* GetAnsiBuffer(CHeapPtrA* self)
		{
			return *(sbyte**)self;
		}

		/// <summary>
		/// Frees the held buffer but does not zero the slot, so calling it a second time on the
		/// same holder would free the same pointer again.
		/// </summary>
		unsafe internal static void FreeWideBuffer(CHeapPtrW* self)
		{
			free(*(void**)self);
		}

		unsafe internal static void FreeAnsiBuffer(CHeapPtrA* self)
		{
			free(*(void**)self);
		}

		/// <summary>
		/// On malloc failure it throws through ThrowHResult with the code that maps to a memory
		/// exception, and the old buffer pointer in self is left as it was. On success it
		/// overwrites the slot without freeing any earlier buffer.
		/// </summary>
		unsafe internal static void AllocateWideBuffer(CHeapPtrW* self, ulong nBytes)
		{
			char* val = (char*)malloc(nBytes);
			if (val == null)
			{
				ThrowHResult(-2147024882);
			}
			*(char**)self = val;
		}

		/// <summary>
		/// Same rules as AllocateWideBuffer, for a byte buffer.
		/// </summary>
		unsafe internal static void AllocateAnsiBuffer(CHeapPtrA* self, ulong nBytes)
		{
			sbyte* val = (sbyte*)malloc(nBytes);
			if (val == null)
			{
				ThrowHResult(-2147024882);
			}
			*(sbyte**)self = val;
		}

		/// <summary>
		/// Turns a short read into an archive exception with cause code 3, so callers can assume
		/// the whole nCount bytes arrived.
		/// </summary>
		unsafe internal static void ArchiveEnsureRead(CArchive* self, void* lpBuf, uint nCount)
		{
			if (ArchiveRead(self, lpBuf, nCount) != nCount)
			{
				AfxThrowArchiveException(3, null);
			}
		}

		/// <summary>
		/// Maps memcpy_s results to MFC exceptions: 0 and 80 return normally, 12 raises a memory
		/// exception, and 22, 34 or any other value raises an invalid-argument exception.
		/// </summary>
		unsafe internal static void CheckedMemcpy(void* _S1, ulong _S1max, void* _S2, ulong _N)
		{
			switch (memcpy_s(_S1, _S1max, _S2, _N))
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

		/// <summary>
		/// Placement form: it allocates nothing and returns _Where, so the caller constructs into
		/// memory it already owns.
		/// </summary>
		unsafe internal static void* @new(ulong _Size, void* _Where)
		{
			return _Where;
		}

		unsafe internal static void* AllocateBytes(ulong nBytes)
		{
			return malloc(nBytes);
		}

		/// <summary>
		/// Returns 0 and writes the product, or returns a negative error code and leaves *ptResult
		/// unwritten. tLeft of zero is handled first so the division cannot divide by zero.
		/// Example: tLeft 3 and tRight 2^63 give MaxValue/3 = 6148914691236517205, which is less
		/// than 2^63, so it reports overflow.
		/// </summary>
		unsafe internal static int MultiplyChecked(ulong* ptResult, ulong tLeft, ulong tRight)
		{
			if (tLeft == 0L)
			{
				*ptResult = 0;
				return 0;
			}
			if (ulong.MaxValue / tLeft < tRight)
			{
				return -2147024362;
			}
			*ptResult = tLeft * tRight;
			return 0;
		}

		/// <summary>
		/// Throwing variant of MultiplyChecked. When the product fits it is returned at once;
		/// otherwise ThrowHResult raises an OLE exception with the same overflow code. The zero
		/// case returns 0 without dividing.
		/// </summary>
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
				ThrowHResult(-2147024362);
			}
			return result;
		}

		unsafe internal static void FreeBytes(void* p)
		{
			free(p);
		}

		/// <summary>
		/// Values that are zero or negative as int pass through unchanged; positive codes keep
		/// their low 16 bits under 0x80070000. Example: 5 becomes 0x80070005, a negative int, while
		/// 0 stays 0.
		/// </summary>
		internal static int HRESULT_FROM_WIN32(uint x)
		{
			uint result;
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
		unsafe internal static bool StringEquals(CString* str1, char* psz2)
		{
			return CStringCompare(str1, psz2) == 0;
		}

		unsafe internal static void* AllocateObject(ulong nSize)
		{
			return @new(nSize);
		}

		unsafe internal static CArchive* ArchiveReadChar(CArchive* self, sbyte* ch)
		{
			return ArchiveLoad(self, (byte*)ch);
		}

		unsafe internal static CArchive* ArchiveReadInt(CArchive* self, int* i)
		{
			return ArchiveLoad(self, i);
		}

		unsafe internal static CArchive* ArchiveWriteChar(CArchive* self, sbyte ch)
		{
			return ArchiveStore(self, (byte)ch);
		}

		unsafe internal static CArchive* ArchiveWriteInt(CArchive* self, int i)
		{
			return ArchiveStore(self, i);
		}

		/// <summary>
		/// Same mapping as CheckedMemcpy, but returns the code when it does not throw, so 0 and 80
		/// both reach the caller.
		/// </summary>
		internal static int AfxCrtErrorCheck(int error)
		{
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

		/// <summary>
		/// The memory-failure code is routed to AfxThrowMemoryException, and every other code
		/// reaches AfxThrowOleException.
		/// </summary>
		internal static void ThrowHResult(int hr)
		{
			if (hr == -2147024882)
			{
				AfxThrowMemoryException();
			}
			AfxThrowOleException(hr);
		}

		unsafe internal static void SelectionDialogDestruct(CAuswahldialog* self)
		{
			DialogDestruct((CDialog*)self);
		}

		unsafe internal static void SelectionDialogDoDataExchange(CAuswahldialog* self, CDataExchange* pDX)
		{
		}

		unsafe internal static AFX_MSGMAP* SelectionDialogGetMessageMap(CAuswahldialog* self)
		{
			return SelectionDialogGetThisMessageMap();
		}

		/// <summary>
		/// Confirming only runs the standard OK handling, which ends the modal dialog.
		/// </summary>
		unsafe internal static void SelectionDialogConfirm(CAuswahldialog* self)
		{
			DialogOnOK((CDialog*)self);
		}

		/// <summary>
		/// On a click it first ends the dialog through OnOK, then still passes the message to
		/// default window processing.
		/// </summary>
		unsafe internal static void SelectionDialogOnClick(CAuswahldialog* self, uint nFlags, CPoint point)
		{
			DialogOnOK((CDialog*)self);
			WndDefault((CWnd*)self);
		}

		unsafe internal static void WndOnClick(CWnd* self, uint nFlags, CPoint point)
		{
			WndDefault(self);
		}

		unsafe internal static AFX_MSGMAP* ComponentDlgGetMessageMap(CBauteilDlg* self)
		{
			return ComponentDlgGetThisMessageMap();
		}

		/// <summary>
		/// Forwards to the wide-character SendMessageW and returns its result unchanged.
		/// </summary>
		unsafe internal static long SendMessage(HWND__* hWnd, uint Msg, ulong wParam, long lParam)
		{
			return SendMessageW(hWnd, Msg, wParam, lParam);
		}

		/// <summary>
		/// Writes the element count as a 64-bit value, then each element as one byte. The do-while
		/// is guarded by the size check, so an empty buffer writes only the count 0. A reader must
		/// take the count first and then exactly that many bytes.
		/// </summary>
		unsafe internal static CArchive* ArchiveWriteBuffer(CArchive* ar, CBuffer* buf)
		{
			ulong csz = BufferGetSize(buf);
			ArchiveStore(ar, csz);
			ulong index = 0uL;
			if (0L < csz)
			{
				do
				{
					sbyte ch = BufferGetAt(buf, index);
					ArchiveStore(ar, (byte)ch);
					index++;
				}
				while (index < csz);
			}
			return ar;
		}

		unsafe internal static AFX_MSGMAP* OrderDlgGetMessageMap(CDlgAuftrag* self)
		{
			return OrderDlgGetThisMessageMap();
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
			return DialogGetThisClass();
		}

		unsafe internal static AFX_MSGMAP* MetalExportDlgGetMessageMap(CDlgExportMetall* self)
		{
			return MetalExportDlgGetThisMessageMap();
		}

		/// <summary>
		/// Default processing runs first. The five lists are refreshed only when the window is
		/// being shown, in this fixed order, and hiding it refreshes nothing.
		/// </summary>
		unsafe internal static void MetalExportDlgOnShowWindow(CDlgExportMetall* self, int bShow, uint nStatus)
		{
			WndDefault((CWnd*)self);
			if (bShow != 0)
			{
				MetalExportDlgUpdateProfile(self);
				MetalExportDlgUpdateLProfile(self);
				MetalExportDlgUpdateRohre(self);
				MetalExportDlgUpdateNormTeile(self);
				MetalExportDlgUpdateSonderProfile(self);
			}
		}

		/// <summary>
		/// Any notification from a child triggers a redraw, and the result is set to 0 for the
		/// sender.
		/// </summary>
		unsafe internal static void MetalExportDlgOnNotify(CDlgExportMetall* self, tagNMHDR* pNMHDR, long* pResult)
		{
			MetalExportDlgInvalidate(self);
			*pResult = 0L;
		}

		/// <summary>
		/// Reads the first-element pointer from the vector's first word and steps 48 bytes per
		/// element with no bounds check. Position 2 gives base + 96.
		/// </summary>
		unsafe internal static CSampleData* SampleVectorAt(SampleVector* self, ulong _Pos)
		{
			return (CSampleData*)(*(long*)self + (long)(_Pos * 48));
		}

		unsafe internal static void SampleVectorPushBack(SampleVector* self, CSampleData* _Val)
		{
			SampleVectorEmplaceBack(self, _Val);
		}

		unsafe internal static void SampleVectorTidy(SampleVector* self)
		{
			SampleVectorFreeStorage(self);
		}

		unsafe internal static void StueliVectorPushBack(StueliVector* self, CDataStueli* _Val)
		{
			StueliVectorEmplaceBack(self, _Val);
		}

		/// <summary>
		/// Same indexing as SampleVectorAt with 8-byte elements, again without a bounds check.
		/// </summary>
		unsafe internal static CString* StringVectorAt(StringVector* self, ulong _Pos)
		{
			return (CString*)(*(long*)self + (long)(_Pos * 8));
		}

		unsafe internal static void StringVectorPushBack(StringVector* self, CString* _Val)
		{
			StringVectorEmplaceBack(self, _Val);
		}

		unsafe internal static void StringVectorTidy(StringVector* self)
		{
			StringVectorFreeStorage(self);
		}

		/// <summary>
		/// These accessors reinterpret the same address as allocator, data block or first-element
		/// slot, so the first-element pointer must sit at offset 0 of each vector.
		/// </summary>
		unsafe internal static StueliAllocator* StueliVectorGetAllocator(StueliVectorAlloc* self)
		{
			return (StueliAllocator*)self;
		}

		unsafe internal static CSampleData** SampleVectorFirst(SampleVectorAlloc* self)
		{
			return (CSampleData**)self;
		}

		unsafe internal static CSampleData** SampleVectorFirstConst(SampleVectorAlloc* self)
		{
			return (CSampleData**)self;
		}

		unsafe internal static SampleAllocator* SampleVectorGetAllocator(SampleVectorAlloc* self)
		{
			return (SampleAllocator*)self;
		}

		unsafe internal static void SampleVectorValDestruct(SampleVectorAlloc* self)
		{
		}

		unsafe internal static void SampleVectorOrphanRange(SampleVector* self, CSampleData* first, CSampleData* last)
		{
		}

		unsafe internal static void StueliVectorOrphanRange(StueliVector* self, CDataStueli* first, CDataStueli* last)
		{
		}

		unsafe internal static StringAllocator* StringAllocatorCopy(StringAllocator* self, StringAllocator* _Al)
		{
			return self;
		}

		unsafe internal static CString** StringVectorFirst(StringVectorAlloc* self)
		{
			return (CString**)self;
		}

		unsafe internal static CString** StringVectorFirstConst(StringVectorAlloc* self)
		{
			return (CString**)self;
		}

		unsafe internal static StringAllocator* StringVectorGetAllocator(StringVectorAlloc* self)
		{
			return (StringAllocator*)self;
		}

		unsafe internal static StringAllocator* StringVectorGetAllocatorConst(StringVectorAlloc* self)
		{
			return (StringAllocator*)self;
		}

		unsafe internal static void StringVectorValDestruct(StringVectorAlloc* self)
		{
		}

		unsafe internal static void StringVectorOrphanRange(StringVector* self, CString* first, CString* last)
		{
		}

		unsafe internal static void StringVectorDestroyRange(StringVector* self, CString* _First, CString* _Last)
		{
			StringDestroyRange(_First, _Last, (StringAllocator*)self);
		}

		unsafe internal static StueliAllocator* StueliPairGetAllocator(StueliPair* self)
		{
			return (StueliAllocator*)self;
		}

		unsafe internal static StueliVectorVal* StueliVectorGetData(StueliVectorAlloc* self)
		{
			return (StueliVectorVal*)self;
		}

		unsafe internal static SampleAllocator* SamplePairGetAllocator(SamplePair* self)
		{
			return (SampleAllocator*)self;
		}

		unsafe internal static SampleVectorVal* SampleVectorGetData(SampleVectorAlloc* self)
		{
			return (SampleVectorVal*)self;
		}

		unsafe internal static SampleVectorVal* SampleVectorGetDataConst(SampleVectorAlloc* self)
		{
			return (SampleVectorVal*)self;
		}

		unsafe internal static StringAllocator* StringPairGetAllocator(StringPair* self)
		{
			return (StringAllocator*)self;
		}

		unsafe internal static StringAllocator* StringPairGetAllocatorConst(StringPair* self)
		{
			return (StringAllocator*)self;
		}

		unsafe internal static StringVectorVal* StringVectorGetData(StringVectorAlloc* self)
		{
			return (StringVectorVal*)self;
		}

		unsafe internal static StringVectorVal* StringVectorGetDataConst(StringVectorAlloc* self)
		{
			return (StringVectorVal*)self;
		}

		/// <summary>
		/// Equals 2^61 - 1, the largest count whose byte size (count times 8) still fits in a
		/// ulong.
		/// </summary>
		unsafe internal static ulong StringVectorMaxSize(StringVector* self)
		{
			return 2305843009213693951uL;
		}

		/// <summary>
		/// A count above the maximum is clamped to a ulong.MaxValue byte request instead of letting
		/// count times 8 wrap. Without the clamp, a count of 2^61 would wrap to 0 bytes and
		/// AllocateRaw would return null without allocating.
		/// </summary>
		unsafe internal static CString* StringAllocate(StringAllocator* self, ulong _Count)
		{
			ulong bytes = _Count * 8;
			if (2305843009213693951uL < _Count)
			{
				bytes = ulong.MaxValue;
			}
			void* v = AllocateRaw(bytes);
			return (CString*)v;
		}

		unsafe internal static StueliVectorVal* StueliPairGetData(StueliPair* self)
		{
			return (StueliVectorVal*)self;
		}

		unsafe internal static StueliVectorVal* StueliVectorGetDataConst(StueliVectorAlloc* self)
		{
			return (StueliVectorVal*)self;
		}

		unsafe internal static SampleVectorVal* SamplePairGetData(SamplePair* self)
		{
			return (SampleVectorVal*)self;
		}

		unsafe internal static SampleVectorVal* SamplePairGetDataConst(SamplePair* self)
		{
			return (SampleVectorVal*)self;
		}

		unsafe internal static StringVectorVal* StringPairGetData(StringPair* self)
		{
			return (StringVectorVal*)self;
		}

		unsafe internal static StringVectorVal* StringPairGetDataConst(StringPair* self)
		{
			return (StringVectorVal*)self;
		}

		unsafe internal static ulong StringAllocatorMaxSize(StringAllocator* allocator)
		{
			return 2305843009213693951uL;
		}

		unsafe internal static StueliVectorVal* StueliPairGetDataConst(StueliPair* self)
		{
			return (StueliVectorVal*)self;
		}

		unsafe internal static CSampleData* SampleForward(CSampleData* _Arg)
		{
			return _Arg;
		}

		unsafe internal static CSampleData* SampleAddressOf(CSampleData* _Ptr)
		{
			return _Ptr;
		}

		unsafe internal static void SampleConstruct(SampleAllocator* allocator, CSampleData* _Ptr, CSampleData* source)
		{
			SampleCopyConstruct(_Ptr, source);
		}

		unsafe internal static CDataStueli* StueliForward(CDataStueli* _Arg)
		{
			return _Arg;
		}

		unsafe internal static CDataStueli* StueliAddressOf(CDataStueli* _Ptr)
		{
			return _Ptr;
		}

		unsafe internal static void StueliConstruct(StueliAllocator* allocator, CDataStueli* _Ptr, CDataStueli* source)
		{
			StueliCopyConstruct(_Ptr, source);
		}

		unsafe internal static CString* StringForward(CString* _Arg)
		{
			return _Arg;
		}

		unsafe internal static CString* StringAddressOf(CString* _Ptr)
		{
			return _Ptr;
		}

		unsafe internal static void StringConstruct(StringAllocator* allocator, CString* _Ptr, CString* source)
		{
			CStringCopyConstruct(_Ptr, source);
		}

		unsafe internal static CString* StringVectorMoveRange(StringVector* self, CString* _First, CString* _Last, CString* _Dest)
		{
			return StringUninitializedMove(_First, _Last, _Dest, (StringAllocator*)self);
		}

		/// <summary>
		/// Ties return _Left because the test is &gt;=, and the result is a pointer to one of the
		/// arguments, not a copy.
		/// </summary>
		unsafe internal static ulong* MinValue(ulong* _Left, ulong* _Right)
		{
			ulong* result;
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

		/// <summary>
		/// Same clamp as StringAllocate, but only returns the byte size and allocates nothing.
		/// </summary>
		internal static ulong StringAllocationSize(ulong _Count)
		{
			ulong bytes = _Count * 8;
			return (2305843009213693951uL < _Count) ? ulong.MaxValue : bytes;
		}

		unsafe internal static void* AllocateRaw(ulong _Bytes)
		{
			// Requests of 4096 bytes or more go through AllocateLargeBlock and smaller ones through
			// @new. A size of zero returns null without allocating, so a null result here is not a
			// failure when the count was zero.
			return (_Bytes >= 4096) ? AllocateLargeBlock(_Bytes) : ((_Bytes != 0L) ? @new(_Bytes) : null);
		}

		unsafe internal static CDataStueli** StueliVectorFirst(StueliVectorAlloc* self)
		{
			return (CDataStueli**)self;
		}

		/// <summary>
		/// Copies the range instead of moving it; the element count in the range is unchanged
		/// either way.
		/// </summary>
		unsafe internal static void SampleVectorMoveIfNoexcept(SampleVector* self, CSampleData* _First, CSampleData* _Last, CSampleData* _Dest)
		{
			SampleUninitializedCopy(_First, _Last, _Dest, (SampleAllocator*)self);
		}

		unsafe internal static CSampleData* SampleVectorMoveRange(SampleVector* self, CSampleData* _First, CSampleData* _Last, CSampleData* _Dest)
		{
			return SampleUninitializedMove(_First, _Last, _Dest, (SampleAllocator*)self);
		}

		/// <summary>
		/// The largest count whose size at 48 bytes per element fits in a ulong.
		/// </summary>
		unsafe internal static ulong SampleVectorMaxSize(SampleVector* self)
		{
			return 384307168202282325uL;
		}

		/// <summary>
		/// Same clamp-then-allocate pattern as StringAllocate, using 48 bytes per element and the
		/// matching maximum count.
		/// </summary>
		unsafe internal static CSampleData* SampleAllocate(SampleAllocator* self, ulong _Count)
		{
			ulong bytes = _Count * 48;
			if (384307168202282325uL < _Count)
			{
				bytes = ulong.MaxValue;
			}
			return (CSampleData*)AllocateRaw(bytes);
		}

		unsafe internal static SampleAllocator* SampleAllocatorSelect(SampleAllocator* self)
		{
			return self;
		}

		unsafe internal static void StueliVectorDestroyRange(StueliVector* self, CDataStueli* _First, CDataStueli* _Last)
		{
			StueliDestroyRange(_First, _Last, (StueliAllocator*)self);
		}

		unsafe internal static void StueliVectorMoveIfNoexcept(StueliVector* self, CDataStueli* _First, CDataStueli* _Last, CDataStueli* _Dest)
		{
			StueliUninitializedCopy(_First, _Last, _Dest, (StueliAllocator*)self);
		}

		unsafe internal static CDataStueli* StueliVectorMoveRange(StueliVector* self, CDataStueli* _First, CDataStueli* _Last, CDataStueli* _Dest)
		{
			return StueliUninitializedMove(_First, _Last, _Dest, (StueliAllocator*)self);
		}

		/// <summary>
		/// The largest count whose size at 112 bytes per element fits in a ulong.
		/// </summary>
		unsafe internal static ulong StueliVectorMaxSize(StueliVector* self)
		{
			return 164703072086692425uL;
		}

		/// <summary>
		/// Same pattern as SampleAllocate, at 112 bytes per element.
		/// </summary>
		unsafe internal static CDataStueli* StueliAllocate(StueliAllocator* self, ulong _Count)
		{
			ulong bytes = _Count * 112;
			if (164703072086692425uL < _Count)
			{
				bytes = ulong.MaxValue;
			}
			return (CDataStueli*)AllocateRaw(bytes);
		}

		/// <summary>
		/// Unlike the Sample and Stueli versions, the CString range is moved, not copied.
		/// </summary>
		unsafe internal static void StringVectorMoveIfNoexcept(StringVector* self, CString* _First, CString* _Last, CString* _Dest)
		{
			StringUninitializedMove(_First, _Last, _Dest, (StringAllocator*)self);
		}

		unsafe internal static CString* StringVectorCopyRange(StringVector* self, CString* _First, CString* _Last, CString* _Dest)
		{
			return StringUninitializedCopy(_First, _Last, _Dest, (StringAllocator*)self);
		}

		unsafe internal static StringAllocator* StringAllocatorSelect(StringAllocator* self)
		{
			return self;
		}

		unsafe internal static ulong StueliAllocatorMaxSize(StueliAllocator* allocator)
		{
			return 164703072086692425uL;
		}

		unsafe internal static CDataStueli** StueliVectorFirstConst(StueliVectorAlloc* self)
		{
			return (CDataStueli**)self;
		}

		unsafe internal static StueliAllocator* StueliVectorGetAllocatorConst(StueliVectorAlloc* self)
		{
			return (StueliAllocator*)self;
		}

		unsafe internal static void StueliVectorValDestruct(StueliVectorAlloc* self)
		{
		}

		unsafe internal static ulong SampleAllocatorMaxSize(SampleAllocator* allocator)
		{
			return 384307168202282325uL;
		}

		unsafe internal static SampleAllocator* SampleVectorGetAllocatorConst(SampleVectorAlloc* self)
		{
			return (SampleAllocator*)self;
		}

		/// <summary>
		/// The false_type overload also copies, matching the untagged Sample version.
		/// </summary>
		unsafe internal static void SampleVectorMoveIfNoexcept(SampleVector* self, CSampleData* _First, CSampleData* _Last, CSampleData* _Dest, false_type tag)
		{
			SampleUninitializedCopy(_First, _Last, _Dest, (SampleAllocator*)self);
		}

		unsafe internal static void StueliVectorMoveIfNoexcept(StueliVector* self, CDataStueli* _First, CDataStueli* _Last, CDataStueli* _Dest, false_type tag)
		{
			StueliUninitializedCopy(_First, _Last, _Dest, (StueliAllocator*)self);
		}

		unsafe internal static void StringVectorMoveIfNoexcept(StringVector* self, CString* _First, CString* _Last, CString* _Dest, false_type tag)
		{
			StringUninitializedMove(_First, _Last, _Dest, (StringAllocator*)self);
		}

		unsafe internal static StueliAllocator* StueliPairGetAllocatorConst(StueliPair* self)
		{
			return (StueliAllocator*)self;
		}

		unsafe internal static SampleAllocator* SamplePairGetAllocatorConst(SamplePair* self)
		{
			return (SampleAllocator*)self;
		}

		unsafe internal static StringAllocator* StringAllocatorForward(StringAllocator* _Arg)
		{
			return _Arg;
		}

		/// <summary>
		/// Each argument is the address of an element pointer. The byte difference between the
		/// stored pointers is shifted right by 3, which divides by the 8-byte element size:
		/// pointers 24 bytes apart give 3.
		/// </summary>
		unsafe internal static long StringPointerDistance(CString** _First, CString** _Last)
		{
			return (*(long*)_Last - *(long*)_First) >> 3;
		}

		unsafe internal static long SamplePointerDistance(CSampleData** _First, CSampleData** _Last)
		{
			// Same idea with 48-byte elements: 96 bytes apart give 2. A range that is not a whole
			// multiple is truncated by the signed division.
			return (*(long*)_Last - *(long*)_First) / 48;
		}

		internal static ulong SampleAllocationSize(ulong _Count)
		{
			ulong bytes = _Count * 48;
			return (384307168202282325uL < _Count) ? ulong.MaxValue : bytes;
		}

		unsafe internal static long StueliPointerDistance(CDataStueli** _First, CDataStueli** _Last)
		{
			// Divides the byte gap by 112: pointers 224 bytes apart give 2.
			return (*(long*)_Last - *(long*)_First) / 112;
		}

		internal static ulong StueliAllocationSize(ulong _Count)
		{
			ulong bytes = _Count * 112;
			return (164703072086692425uL < _Count) ? ulong.MaxValue : bytes;
		}

		unsafe internal static CString* StringUnfancy(CString* _Ptr)
		{
			return _Ptr;
		}

		unsafe internal static long StringDistance(CString** _First, CString** _Last, random_access_iterator_tag tag)
		{
			return (*(long*)_Last - *(long*)_First) >> 3;
		}

		unsafe internal static CString* StringGetUnwrapped(CString* _Src, long count)
		{
			return _Src;
		}

		unsafe internal static _Unused_parameter* UnusedParameterAssign(_Unused_parameter* self, true_type* other)
		{
			return self;
		}

		unsafe internal static void StringSeekWrapped(CString** _It, CString* _UIt)
		{
			*_It = _UIt;
		}

		/// <summary>
		/// Passes flags 0, so the element is destroyed in place and its storage stays with the
		/// vector's block.
		/// </summary>
		unsafe internal static void SampleDestroy(SampleAllocator* allocator, CSampleData* _Ptr)
		{
			SampleScalarDelete(_Ptr, 0u);
		}

		/// <summary>
		/// Destroys the string in place without freeing the 8-byte slot, which the vector's storage
		/// owns.
		/// </summary>
		unsafe internal static void StringDestroy(StringAllocator* allocator, CString* _Ptr)
		{
			CStringDestruct(_Ptr);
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

		unsafe internal static void* StringScalarDelete(CString* self, uint flags)
		{
			CStringDestruct(self);
			// Bit 0 of flags adds freeing of the 8-byte object after CStringDestruct.
			if ((flags & 1) != 0)
			{
				delete(self, 8uL);
			}
			return self;
		}

		unsafe internal static CSampleData* SampleForwardArg(CSampleData* _Arg)
		{
			return _Arg;
		}

		unsafe internal static CDataStueli* StueliForwardArg(CDataStueli* _Arg)
		{
			return _Arg;
		}

		unsafe internal static CString* StringForwardArg(CString* _Arg)
		{
			return _Arg;
		}

		/// <summary>
		/// Destroys in place only; the 112-byte slot belongs to the vector's block, unlike
		/// StueliScalarDelete with bit 0 set.
		/// </summary>
		unsafe internal static void StueliDestroy(StueliAllocator* allocator, CDataStueli* _Ptr)
		{
			StueliDestruct(_Ptr);
		}

		unsafe internal static void* StueliScalarDelete(CDataStueli* self, uint flags)
		{
			StueliDestruct(self);
			// Bit 0 of flags adds freeing of the 112-byte object after StueliDestruct.
			if ((flags & 1) != 0)
			{
				delete(self, 112uL);
			}
			return self;
		}

		unsafe internal static CString* StringMoveArg(CString* _Arg)
		{
			return _Arg;
		}
	}
}
