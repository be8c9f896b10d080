namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Defines methods and properties of the component, which are necessary to date to be represented as an image.
	/// </summary>
    public interface IStiExportImageExtended : IStiExportImage
	{
        #region Methods
        System.Drawing.Image GetImage(ref float zoom, StiExportFormat format);
        bool IsExportAsImage(StiExportFormat format);
        #endregion
	}
}
