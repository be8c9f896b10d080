namespace Stimulsoft.Dashboard.Viewer.Controls.Helpers
{
    /// <summary>
    /// A control of the viewer that changes its look while an element is exported (it is told before and after).
    /// </summary>
    public interface IStiExportState
    {
        void PrepareForExport();

        void UnprepareAfterExport();
    }
}
