namespace Stimulsoft.Report.Components
{
    public interface IStiSort
    {
        #region Properties
        string[] Sort { get; set; }
        #endregion
    }
}
