namespace Stimulsoft.Report.Components
{
    public interface IStiKeepGroupHeaderTogether
    {
        #region Properties
        bool KeepGroupHeaderTogether { get; set; }
        #endregion
    }
}
