/*
 * SVG arc size flag: Small (0) or Large.
 */
#region Using directives


#endregion

namespace Stimulsoft.Base.Maps.Geoms
{
    public enum StiSvgArcSize
    {
        Small,

        Large
    }
}
