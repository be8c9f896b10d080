namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The second axis of the values, along the right of the area: hidden until it is asked for; shown, it repeats the
    /// labels of the left axis.
    /// </summary>
    public class StiYRightAxis : StiYAxis
    {
        public StiYRightAxis()
        {
            this.Visible = false;
        }
    }
}
