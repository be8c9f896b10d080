/*
 * Gives an interaction one read/write switch for allowing user filtering.
 */
namespace Stimulsoft.Dashboard.Interactions
{
    public interface IStiAllowUserFilteringDashboardInteraction
    {
        bool AllowUserFiltering { get; set; }
    }
}
