/*
 * Contract exposing a read-only nesting level for cloud tree view items.
 */
namespace Stimulsoft.Report.Wpf.ControlsV2
{
    public interface IStiCloudTreeViewItemLevel
    {
        #region Properties
        int Level { get; }
        #endregion
    }
}
