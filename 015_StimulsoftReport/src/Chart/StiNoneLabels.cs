namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// No labels are drawn.
    /// </summary>
    public class StiNoneLabels : StiSeriesLabels
    {
        public override bool Visible
        {
            get
            {
                return false;
            }
            set
            {
            }
        }
    }
}
