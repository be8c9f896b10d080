/*
 * Map path segment kinds, numbered from MoveTo (0) through Close (6).
 */
#region Using directives


#endregion

namespace Stimulsoft.Base.Maps.Geoms
{
    public enum StiMapGeomType
    {
        MoveTo,

        Line,

        Bezier,

        Beziers,

        EllipticalArc,

        QuadraticCurve,

        Close
    }
}
