namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of an axis title: it holds the title it is made for, through which the chart reaches it.
    /// </summary>
    public class StiAxisTitleCoreXF
    {
        #region Properties
        public IStiAxisTitle Title { get; set; }
        #endregion

        public StiAxisTitleCoreXF(IStiAxisTitle title)
        {
            this.Title = title;
        }
    }
}
