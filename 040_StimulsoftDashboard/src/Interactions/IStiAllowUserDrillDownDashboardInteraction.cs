/*
 * Gives an interaction one read/write switch for allowing user drill-down.
 */
namespace Stimulsoft.Dashboard.Interactions
{
    public interface IStiAllowUserDrillDownDashboardInteraction
    {
        bool AllowUserDrillDown { get; set; }
    }
}
