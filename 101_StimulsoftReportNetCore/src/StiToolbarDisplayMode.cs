/*
 * Simple is zero, so it is the default value.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiToolbarDisplayMode
    {
        Simple = 0,
        Separated = 1
    }
}
