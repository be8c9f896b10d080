namespace Stimulsoft.Report.Dashboard.Export
{
    /// <summary>
    /// Export settings that give the size of the exported image.
    /// </summary>
    public interface IStiSizeExportSettings
    {
    }
}
