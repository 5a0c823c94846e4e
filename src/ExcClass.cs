/*
 * Builds a one-sheet workbook, writes the column headers into row 1 and, on closing, optionally
 * saves it as Stueckliste.xlsx in the current directory and then disposes it, so closing must come
 * last.
 */
using System.IO;
using ClosedXML.Excel;

// The Excel workbook of the bill of materials, written as .xlsx with ClosedXML.
internal class ExcClass
{
    private readonly XLWorkbook m_workbook = new XLWorkbook();
    private readonly IXLWorksheet m_sheet;

    public ExcClass()
    {
        m_sheet = m_workbook.AddWorksheet("Stueckliste");
    }

    public void WriteHeaderRow(bool mitKaufteil)
    {
        string[] header = { "Pos", "Menge", "Benennung", "Werkstoff", "Länge", "Gewicht", "Kaufteil" };
        // With mitKaufteil false the loop stops at 6, leaving column G empty.
        for (int i = 0; i < (mitKaufteil ? 7 : 6); i++)
            m_sheet.Cell(1, i + 1).Value = header[i];
    }

    public void CloseExclFile(bool save)
    {
        if (save)
            m_workbook.SaveAs(Path.Combine(Directory.GetCurrentDirectory(), "Stueckliste.xlsx"));
        m_workbook.Dispose();
    }
}
