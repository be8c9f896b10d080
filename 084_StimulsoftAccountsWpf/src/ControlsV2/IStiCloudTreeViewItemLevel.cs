/*
 * Exposes a read-only integer Level, and nothing here enforces a range for it.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public interface IStiCloudTreeViewItemLevel
    {
        int Level { get; }
    }
}
