namespace Stimulsoft.Report.App
{
    /// <summary>
    /// User interface of a table: its key identifies it to the click, mouse-over and selection helpers,
    /// its zoom scales the points they keep.
    /// </summary>
    public interface IStiTableUI : IStiComponentUI, Stimulsoft.Report.Dashboard.IStiDashboardElementStyle
    {
        #region Properties
        string Key { get; set; }

        double Zoom { get; }
        #endregion
    }
}
