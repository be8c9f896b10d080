namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The second axis of the arguments, along the top of the area: hidden until it is asked for; shown, it repeats the
    /// labels of the bottom axis.
    /// </summary>
    public class StiXTopAxis : StiXAxis
    {
        public StiXTopAxis()
        {
            this.Visible = false;
        }
    }
}
