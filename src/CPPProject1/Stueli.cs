/*
 * Supplies helpers that work on state held in the global Module1, whose members its global using
 * static makes reachable here without qualification. Each dialog gets one fixed message-map
 * pointer. The metal-export dialog turns each catalogue pointer into a 1 or 0 flag and can be
 * marked for repaint. Records are copied bitwise, sample blocks are freed on request, and a
 * CBuffer is read by size and index.
 */
using System.Runtime.InteropServices;

namespace CPPProject1
{
	internal partial class Module1
	{
		/// <summary>
		/// Each is a distinct zeroed one-byte block made once at type initialization, so every
		/// dialog gets its own address that stays the same on every call.
		/// </summary>
		private unsafe static readonly AFX_MSGMAP* s_aboutDlgMap = (AFX_MSGMAP*)NativeMemory.AllocZeroed(1);
		private unsafe static readonly AFX_MSGMAP* s_selectionDlgMap = (AFX_MSGMAP*)NativeMemory.AllocZeroed(1);
		private unsafe static readonly AFX_MSGMAP* s_componentDlgMap = (AFX_MSGMAP*)NativeMemory.AllocZeroed(1);
		private unsafe static readonly AFX_MSGMAP* s_orderDlgMap = (AFX_MSGMAP*)NativeMemory.AllocZeroed(1);
		private unsafe static readonly AFX_MSGMAP* s_metalExportDlgMap = (AFX_MSGMAP*)NativeMemory.AllocZeroed(1);

		// The global operator new, which @new(ulong, void*) hides here.
		unsafe internal static void* @new(ulong _Size)
		{
			return global::Module1.@new(_Size);
		}

		unsafe internal static AFX_MSGMAP* AboutDlgGetThisMessageMap()
		{
			return s_aboutDlgMap;
		}

		unsafe internal static AFX_MSGMAP* SelectionDialogGetThisMessageMap()
		{
			return s_selectionDlgMap;
		}

		unsafe internal static AFX_MSGMAP* ComponentDlgGetThisMessageMap()
		{
			return s_componentDlgMap;
		}

		unsafe internal static AFX_MSGMAP* OrderDlgGetThisMessageMap()
		{
			return s_orderDlgMap;
		}

		unsafe internal static AFX_MSGMAP* MetalExportDlgGetThisMessageMap()
		{
			return s_metalExportDlgMap;
		}

		unsafe internal static void MetalExportDlgUpdateProfile(CDlgExportMetall* self)
		{
			// The flag reflects the pointer only at the time of the call; a catalogue loaded or
			// released later leaves it unchanged until this runs again.
			self->m_bProfile = m_Profile != null ? 1 : 0;
		}

		unsafe internal static void MetalExportDlgUpdateLProfile(CDlgExportMetall* self)
		{
			self->m_bLProfile = m_LProfile != null ? 1 : 0;
		}

		unsafe internal static void MetalExportDlgUpdateRohre(CDlgExportMetall* self)
		{
			self->m_bRohre = m_Rohre != null ? 1 : 0;
		}

		unsafe internal static void MetalExportDlgUpdateNormTeile(CDlgExportMetall* self)
		{
			self->m_bNormTeile = m_NormTeile != null ? 1 : 0;
		}

		unsafe internal static void MetalExportDlgUpdateSonderProfile(CDlgExportMetall* self)
		{
			self->m_bSonderProfile = m_SonderProfile != null ? 1 : 0;
		}

		unsafe internal static void MetalExportDlgInvalidate(CDlgExportMetall* self)
		{
			// The cast holds because CWnd is the first field of CDialog, which is the first field
			// of the dialog.
			Invalidate((CWnd*)self);
		}

		unsafe internal static CDataStueli* StueliCopyConstruct(CDataStueli* self, CDataStueli* source)
		{
			*self = *source;
			return self;
		}

		unsafe internal static CSampleData* SampleCopyConstruct(CSampleData* self, CSampleData* source)
		{
			*self = *source;
			return self;
		}

		// A plain record holds nothing to release.
		unsafe internal static void StueliDestruct(CDataStueli* self)
		{
		}

		unsafe internal static void* SampleScalarDelete(CSampleData* self, uint flags)
		{
			// Bit 0 of flags asks for the block to be freed, passing 48, the record's size; with
			// flags 0 self is only returned.
			if ((flags & 1) != 0)
			{
				delete(self, 48uL);
			}
			return self;
		}

		unsafe internal static ulong BufferGetSize(CBuffer* self)
		{
			return self->size;
		}

		unsafe internal static sbyte BufferGetAt(CBuffer* self, ulong index)
		{
			// index is not checked; it must be below BufferGetSize.
			return self->data[index];
		}
	}
}
