namespace Stimulsoft.Report.Components
{
    public interface IStiKeepHeaderTogether
    {
        #region Properties
        bool KeepHeaderTogether { get; set; }
        #endregion
    }
}
