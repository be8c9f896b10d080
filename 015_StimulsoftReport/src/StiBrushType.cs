/*
 * Brush kinds: solid, glare, and gradients at five listed angles.
 */
namespace Stimulsoft.Report
{
    public enum StiBrushType
    {
        Solid,

        Glare,

        Gradient0,

        Gradient90,

        Gradient180,

        Gradient270,

        Gradient45
    }
}
