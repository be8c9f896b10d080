using System.Drawing;

namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Defines methods and properties of the component, which allow exporting them as an image.
	/// </summary>
    public interface IStiExportImage
	{
        #region Methods
        Image GetImage(ref float zoom);
        #endregion
	}
}
