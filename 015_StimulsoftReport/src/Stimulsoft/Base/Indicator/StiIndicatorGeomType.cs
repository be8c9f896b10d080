/*
 * Indicator geometry kinds, numbered from GraphicsPathLines (0) to Rectangle (6): graphics path
 * parts plus ellipse and rectangle shapes.
 */
#region Using directives


#endregion

namespace Stimulsoft.Base.Indicator
{
    public enum StiIndicatorGeomType
    {
        GraphicsPathLines,

        GraphicsPathArc,

        GraphicsPathLine,

        GraphicsPathCloseFigure,

        GraphicsPath,

        Ellipse,

        Rectangle
    }
}
