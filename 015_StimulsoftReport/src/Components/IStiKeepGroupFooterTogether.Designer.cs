namespace Stimulsoft.Report.Components
{
    public interface IStiKeepGroupFooterTogether
    {
        #region Properties
        bool KeepGroupFooterTogether { get; set; }
        #endregion
    }
}
