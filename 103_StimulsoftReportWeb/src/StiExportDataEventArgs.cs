using System.Web;

namespace Stimulsoft.Report.Web
{
    #region StiExportDataEventHandler
	/// <summary>
	/// Represents the event which is called on export report.
	/// </summary>
	public delegate void StiExportDataEventHandler(object sender, StiExportDataEventArgs e);
    #endregion
}
