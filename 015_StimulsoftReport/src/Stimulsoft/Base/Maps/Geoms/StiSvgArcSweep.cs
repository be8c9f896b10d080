/*
 * SVG arc sweep flag: Negative (0) or Positive.
 */
#region Using directives


#endregion

namespace Stimulsoft.Base.Maps.Geoms
{
    public enum StiSvgArcSweep
    {
        Negative,

        Positive
    }
}
