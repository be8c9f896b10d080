namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Gdi painter of the cross-tab: a container whose components are its fields, painted as the
    /// containers are (the cross-tab designer form paints its sample with it).
    /// </summary>
    public class StiCrossTabGdiPainter : StiContainerGdiPainter
    {
    }
}
