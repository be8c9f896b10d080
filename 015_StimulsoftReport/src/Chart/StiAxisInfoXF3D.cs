namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The figures an axis of a 3D area computes while its area is laid out.
    /// </summary>
    public class StiAxisInfoXF3D
    {
    }
}
