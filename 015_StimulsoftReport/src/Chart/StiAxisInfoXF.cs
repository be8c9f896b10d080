namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The figures an axis computes while its area is laid out: the range of its values and the step of its labels.
    /// </summary>
    public class StiAxisInfoXF
    {
        public double Minimum { get; set; }

        public double Maximum { get; set; } = 1;

        public double Step { get; set; } = 1;

        public double Range => Maximum - Minimum;
    }
}
