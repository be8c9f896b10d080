/*
 * Click is zero, so it is the default value.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiShowMenuMode
    {
        Click = 0,
        Hover = 1
    }
}
