namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// Closes the figure of a path.
    /// </summary>
    public class StiGraphicsPathCloseFigureGaugeGeom : StiGaugeGeom
    {
        public override StiGaugeGeomType Type => StiGaugeGeomType.GraphicsPathClose;
    }
}
