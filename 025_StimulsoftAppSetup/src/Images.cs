/*
 * Two enums whose zero members, Default and Normal, are what an unset value of either type reads
 * as.
 */
namespace Stimulsoft.App.Setup
{
    public enum StiScaleImageMode
    {
        Default = 0,
        Grayscale
    }

    public enum StiWpfImageSize
    {
        Normal = 0,
        Double
    }
}
