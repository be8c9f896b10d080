namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The figures an axis computes while its area is laid out.
    /// </summary>
    public class StiAxisInfoXF
    {
    }
}
