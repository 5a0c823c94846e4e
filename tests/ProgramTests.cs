/*
 * Drives the program's application, document, view, dialog and Excel export functions through
 * their native structs and checks the state they leave behind. Several of these functions read or
 * write statics such as theApp, m_Profile and m_Rohre, so each test resets what it sets. The tests
 * run serially for the same reason.
 */
using System;
using System.IO;
using System.Linq;
using ClosedXML.Excel;
using Xunit;
using static CPPProject1.Module1;
using static Helpers;

public unsafe class ProgramTests
{
    [Fact]
    public void ExcelExportWritesHeaderRowAndSavesOnlyWhenAsked()
    {
        // The export saves into the current directory, so the test switches to a fresh temporary
        // one and restores the old one in finally.
        string old = Directory.GetCurrentDirectory();
        string dir = Directory.CreateTempSubdirectory().FullName;
        string file = Path.Combine(dir, "Stueckliste.xlsx");
        Directory.SetCurrentDirectory(dir);
        try
        {
            // Column 7 of the header row holds "Kaufteil" only when kaufteil is true and is empty
            // otherwise.
            foreach (bool kaufteil in new[] { true, false })
            {
                using (CExcelWrapper excel = new CExcelWrapper())
                {
                    excel.WriteHeaderRow(kaufteil);
                    excel.CloseExcelDocument(true);
                }

                using (XLWorkbook book = new XLWorkbook(file))
                {
                    IXLRow row = book.Worksheet(1).Row(1);
                    string[] expected = { "Pos", "Menge", "Benennung", "Werkstoff", "Länge", "Gewicht", kaufteil ? "Kaufteil" : "" };
                    Assert.Equal(expected, Enumerable.Range(1, 7).Select(i => row.Cell(i).GetString()));
                }

                // Deleting the file between passes ensures each check reads a workbook saved in
                // that pass.
                File.Delete(file);
            }

            using (CExcelWrapper excel = new CExcelWrapper())
            {
                excel.WriteHeaderRow(true);
                excel.CloseExcelDocument(false);
            }

            // Closing with false must not write the workbook.
            Assert.False(File.Exists(file));
        }
        finally
        {
            Directory.SetCurrentDirectory(old);
        }
    }

    [Fact]
    public void ApplicationStartsAndExitsFreeingLoadedCatalogues()
    {
        Assert.True(theApp != null);

        // A loaded profile catalogue whose document shares its count record: exit releases one.
        TiCppRCImp* rc = New<TiCppRCImp>();
        // With a count of 2, the release during exit lowers it to 1 instead of deleting the tree,
        // so rc stays readable afterwards.
        rc->m_count = 2;
        rc->node = Node(null, 0, "Profile");
        m_Profile = New<CProfileXML>();
        m_Profile->m_doc.@base.@base.m_impRC = rc;
        m_Profile->m_doc.@base.m_tiXmlPointer = rc->node;
        theApp->@base.m_nExitCode = 7;
        // Exit hands back m_nExitCode, here 7.
        Assert.Equal(7, StueliAppExitInstance(theApp));
        Assert.Equal(1, rc->m_count);
        // Clears the static so later tests see no loaded catalogue.
        m_Profile = null;

        foreach (string path in new[] { "a", "b", "A", "c", "d", "e" })
        {
            fixed (char* p = path)
                StueliAppAddToRecentFileList(theApp, p);
        }

        // Six paths go in, but only the last four added remain, newest first: e, d, c, A.
        Assert.Equal(new[] { "e", "d", "c", "A" }, Enumerable.Range(0, 4).Select(i => new string((char*)theApp->@base.m_pRecentFileList[i])));
    }

    [Fact]
    public void DocumentOpensFilesAndKeepsBomRows()
    {
        CStueliDoc* doc = (CStueliDoc*)StueliDocGetThisClass()->m_pfnCreateObject();
        // The class object creates zeroed documents of 1064 bytes whose row vector starts empty.
        Assert.True(StueliDocGetThisClass() == StueliDocGetRuntimeClass() && StueliDocGetThisClass()->m_nObjectSize == 1064 && doc->m_Stueli._Myfirst == null);
        Assert.True(((CStueliDoc*)StueliDocCreateObject())->m_Stueli._Mylast == null);

        string file = Path.GetTempFileName();
        doc->@base.m_bModified = 1;
        Assert.Equal(1, StueliDocIsModified(doc));
        // Neither a missing file nor an empty path opens, and both leave the modified flag set;
        // the empty temp file then opens and clears it.
        fixed (char* p = file + ".missing")
            Assert.Equal(0, StueliDocOnOpenDocument(doc, p));
        fixed (char* p = "")
            Assert.Equal(0, StueliDocOnOpenDocument(doc, p));
        Assert.Equal(1, StueliDocIsModified(doc));
        fixed (char* p = file)
            Assert.Equal(1, StueliDocOnOpenDocument(doc, p));
        Assert.Equal(0, StueliDocIsModified(doc));

        // Only the first int of each row is set, as a marker to check order after the vector
        // grows.
        CDataStueli row;
        for (int i = 0; i < 4; i++)
        {
            *(int*)&row = i;
            StueliVectorPushBack(&doc->m_Stueli, &row);
        }

        for (int i = 0; i < 4; i++)
            Assert.Equal(i, *(int*)StueliVectorAt(&doc->m_Stueli, (ulong)i));
        // Destruction frees the rows and nulls all three vector pointers.
        StueliDocDestruct(doc);
        Assert.True(doc->m_Stueli._Myfirst == null && doc->m_Stueli._Mylast == null && doc->m_Stueli._Myend == null);
    }

    [Fact]
    public void FormViewInvalidatesAndRepaints()
    {
        CStueliFormView* view = (CStueliFormView*)StueliFormViewGetThisClass()->m_pfnCreateObject();
        CWnd* wnd = (CWnd*)view;
        // A view that is not invalid is not painted.
        StueliFormViewOnRepaint(view);
        Assert.Equal(0, wnd->m_nPaintCount);
        // OnUpdate marks the window invalid. OnRepaint and RefreshAndRepaint then each add one
        // paint, which ends at a count of 2 with the flag cleared.
        StueliFormViewOnUpdate(view, null, 0, null);
        Assert.Equal(1, wnd->m_bInvalid);
        StueliFormViewOnRepaint(view);
        StueliFormViewRefreshAndRepaint(view);
        Assert.Equal((0, 2), (wnd->m_bInvalid, wnd->m_nPaintCount));
    }

    [Fact]
    public void DrawingViewZoomsAndSetsCursors()
    {
        CStueliView* view = (CStueliView*)StueliViewCreateObject();
        Assert.True(StueliViewGetThisClass()->m_pfnCreateObject != null && view->m_dZoom == 1.0);
        // A left click doubles the zoom from 1.0 to 2.0 and invalidates the view; two right clicks
        // halve it twice, to 0.5.
        StueliViewOnLButtonDown(view, 0, default);
        Assert.Equal((2.0, 1), (view->m_dZoom, ((CWnd*)view)->m_bInvalid));
        StueliViewOnRButtonDown(view, 0, default);
        StueliViewOnRButtonDown(view, 0, default);
        Assert.Equal(0.5, view->m_dZoom);

        // With hit test 1 (HTCLIENT), message 516 (WM_RBUTTONDOWN) selects the cursor loaded under
        // id 154 and 513 (WM_LBUTTONDOWN) the one under 153. The stub's LoadCursorW returns one
        // block per id, so the pointers can be compared.
        Assert.Equal(1, StueliViewOnSetCursor(view, null, 1, 516));
        Assert.True(s_hCursor == LoadCursorW(null, 154));
        StueliViewOnSetCursor(view, null, 1, 513);
        Assert.True(s_hCursor == LoadCursorW(null, 153) && s_hCursor != LoadCursorW(null, 154));
        // Id 0x1009A yields the same cursor as 0x9A, so only the low 16 bits of the id count.
        Assert.True(WinAppLoadCursor((CWinApp*)theApp, 0x1009A) == LoadCursorW(null, 0x9A));
    }

    [Fact]
    public void DialogsCreateConfirmAndShowLoadedCatalogues()
    {
        CDlgExportMetall* dlg = New<CDlgExportMetall>();
        CDialog* dialog = (CDialog*)dlg;
        // Template id 0x10065 is stored as 0x65.
        Assert.Equal(1, DialogCreate(dialog, 0x10065, null));
        Assert.Equal(0x65uL, dialog->m_nIDTemplate);
        // Both Confirm and OnClick end the dialog with modal result 1.
        SelectionDialogConfirm((CAuswahldialog*)dialog);
        Assert.Equal(1, dialog->m_nModalResult);
        dialog->m_nModalResult = 0;
        SelectionDialogOnClick((CAuswahldialog*)dialog, 0, default);
        Assert.Equal(1, dialog->m_nModalResult);

        // When shown, the dialog sets only the flags of the catalogues that are loaded (profiles
        // and tubes here); hiding it leaves every flag at 0.
        m_Profile = New<CProfileXML>();
        m_Rohre = New<CRohreXML>();
        MetalExportDlgOnShowWindow(dlg, 0, 0);
        Assert.Equal((0, 0, 0, 0, 0), (dlg->m_bProfile, dlg->m_bLProfile, dlg->m_bRohre, dlg->m_bNormTeile, dlg->m_bSonderProfile));
        MetalExportDlgOnShowWindow(dlg, 1, 0);
        Assert.Equal((1, 0, 1, 0, 0), (dlg->m_bProfile, dlg->m_bLProfile, dlg->m_bRohre, dlg->m_bNormTeile, dlg->m_bSonderProfile));
        m_Profile = null;
        m_Rohre = null;

        long result = 5;
        // OnNotify overwrites the result with 0.
        MetalExportDlgOnNotify(dlg, null, &result);
        Assert.Equal(0L, result);
    }

    [Fact]
    public void WindowHelpersSetRectangleAndCountChildren()
    {
        CRect rect;
        RectSetRect(&rect, 1, 2, 3, 4);
        Assert.Equal((1, 2, 3, 4), (rect.@base.left, rect.@base.top, rect.@base.right, rect.@base.bottom));
        // Starting from -1 proves the count is written; a zeroed form view reports S_OK and 0
        // children.
        int children = -1;
        Assert.Equal(0, FormViewGetAccChildCount(New<CFormView>(), &children));
        Assert.Equal(0, children);
    }
}
