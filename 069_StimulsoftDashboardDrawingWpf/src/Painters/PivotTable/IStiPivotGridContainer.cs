namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.PivotTable
{
    /// <summary>
    /// Marks the laid-out pivot grid that the creator keeps for an element (StiPivotToContainerCache);
    /// the cache holds it as an object, so no member is asked of it.
    /// </summary>
    public interface IStiPivotGridContainer
    {
    }
}
