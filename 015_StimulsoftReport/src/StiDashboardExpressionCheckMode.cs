/*
 * Dashboard expression check scope: None (0), Expressions, or All.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiDashboardExpressionCheckMode
    {
        None,

        Expressions,

        All
    }
}
