/*
 * Wraps one ExcClass created at construction and passes closing and header-row writing to it;
 * disposing only calls an empty release step.
 */
using System;

public class CExcelWrapper : IDisposable
{
    private ExcClass cex;

    public CExcelWrapper()
    {
        cex = new ExcClass();
    }

    private void ReleaseResources()
    {
    }

    public void CloseExcelDocument(bool save)
    {
        cex.CloseExclFile(save);
    }

    public void WriteHeaderRow(bool mitKaufteil)
    {
        cex.WriteHeaderRow(mitKaufteil);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            ReleaseResources();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        // Stops the runtime from finalizing this object once it has been disposed explicitly.
        GC.SuppressFinalize(this);
    }
}
