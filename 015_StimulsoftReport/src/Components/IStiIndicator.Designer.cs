namespace Stimulsoft.Report.Components
{
    public interface IStiIndicator
    {
        #region Properties
        StiIndicator Indicator { get; set; }
        #endregion
    }
}
