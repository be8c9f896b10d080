/*
 * Left is zero and the default value, while Default is three.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiContentAlignment
    {
        Left,
        Center,
        Right,
        Default
    }
}
