namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// The kinds of the drawing steps a gauge records for its painter.
    /// </summary>
    public enum StiGaugeGeomType
    {
        Rectangle,
        RoundedRectangle,
        Ellipse,
        Pie,
        GraphicsArc,
        GraphicsPath,
        GraphicsPathArc,
        GraphicsPathLines,
        GraphicsPathLine,
        GraphicsPathClose,
        PushMatrix,
        PopTransform,
        Text,
        RadialRange
    }
}
