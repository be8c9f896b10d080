/*
 * Dithering choices start at one, so None is one, not zero.
 */
namespace Stimulsoft.Report.NetCore.Export
{
    public enum StiMonochromeDitheringType
    {
        None = 1,
        FloydSteinberg = 2,
        Ordered = 3
    }
}
