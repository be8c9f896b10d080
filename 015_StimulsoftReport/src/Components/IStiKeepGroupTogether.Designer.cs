namespace Stimulsoft.Report.Components
{
    public interface IStiKeepGroupTogether
    {
        #region Properties
        bool KeepGroupTogether { get; set; }
        #endregion
    }
}
