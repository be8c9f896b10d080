/*
 * Adds no members, so it behaves exactly like StiDotMatrixViewerControl.
 */
namespace Stimulsoft.Report.Viewer
{
    public class StiRibbonDotMatrixViewerControl : StiDotMatrixViewerControl
    {
    }
}
