/*
 * Chooses whether table selection covers whole rows or single cells.
 */
namespace Stimulsoft.Dashboard.Viewer.Wpf
{
    public enum StiTableSelectionMode
    {
        FullRowSelect = 0,
        CellSelect = 1
    }
}
