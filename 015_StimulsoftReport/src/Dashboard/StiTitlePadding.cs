namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Padding of an element's title: the space between the title text and the title's bounds.
    /// </summary>
    public class StiTitlePadding : StiPadding
    {
        public StiTitlePadding()
        {
        }

        public StiTitlePadding(double left, double top, double right, double bottom) : base(left, top, right, bottom)
        {
        }
    }
}
