namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The core object of an axis title of a 3D area: it holds the title it is made for, through which the chart reaches it.
    /// </summary>
    public class StiAxisTitleCoreXF3D
    {
        #region Properties
        public IStiAxisTitle3D Title { get; set; }
        #endregion

        public StiAxisTitleCoreXF3D(IStiAxisTitle3D title)
        {
            this.Title = title;
        }
    }
}
