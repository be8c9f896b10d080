/*
 * Gives an interaction one read/write switch for allowing user sorting.
 */
namespace Stimulsoft.Dashboard.Interactions
{
    public interface IStiAllowUserSortingDashboardInteraction
    {
        bool AllowUserSorting { get; set; }
    }
}
