namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// The base of the totals of the rows and columns of a cross-tab; its text heads the total cells.
    /// </summary>
    public abstract class StiCrossTotal : StiCrossField
    {
        protected StiCrossTotal()
        {
            this.Text = new Components.StiExpression("Total");
        }
    }
}
