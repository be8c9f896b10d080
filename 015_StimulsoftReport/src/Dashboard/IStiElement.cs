using Stimulsoft.Base;

namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A dashboard element: a report component that the dashboards assembly implements.
    /// </summary>
    public interface IStiElement : IStiReportComponent
    {
        #region Properties
        /// <summary>
        /// Name of the element (the component's name).
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Zoom of the page that holds the element (1 without a page).
        /// </summary>
        double Zoom { get; }
        #endregion
    }
}
