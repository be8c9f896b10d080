namespace Stimulsoft.Report.App
{
    /// <summary>
    /// A screen of an application: a page that holds user interface components.
    /// </summary>
    public interface IStiScreen : IStiComponentUI
    {
        #region Properties
        Stimulsoft.Report.Dashboard.StiElementStyleIdent Style { get; set; }
        #endregion
    }
}
