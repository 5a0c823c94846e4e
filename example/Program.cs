using System;
using System.IO;

// Writes the header row of a bill of materials, with the Kaufteil column, to Stueckliste.xlsx.
using (CExcelWrapper excel = new CExcelWrapper())
{
    excel.WriteHeaderRow(true);
    excel.CloseExcelDocument(true);
}

Console.WriteLine(Path.GetFullPath("Stueckliste.xlsx"));
