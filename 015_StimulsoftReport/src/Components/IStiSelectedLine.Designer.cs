namespace Stimulsoft.Report.Components
{
    public interface IStiSelectedLine
    {
        #region Properties
        int SelectedLine { get; set; }
        #endregion
    }
}
