namespace Stimulsoft.Report.Gauge.GaugeGeoms
{
    /// <summary>
    /// Ends the turn of the last PushMatrix.
    /// </summary>
    public class StiPopTranformGaugeGeom : StiGaugeGeom
    {
        public override StiGaugeGeomType Type => StiGaugeGeomType.PopTransform;
    }
}
