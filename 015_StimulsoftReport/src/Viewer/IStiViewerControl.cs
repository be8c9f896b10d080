/*
 * Lets a viewer control expose the report it displays.
 */
namespace Stimulsoft.Report.Viewer;

public interface IStiViewerControl
{
    #region Properties
    StiReport Report { get; set; }
    #endregion
}
