namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// Base of the drawing steps a gauge records in its context painter, replayed by the painter of the surface.
    /// </summary>
    public abstract class StiGaugeGeom
    {
        public abstract StiGaugeGeomType Type { get; }
    }
}
