namespace Stimulsoft.Report.Components
{
    public interface IStiClone
    {
        #region Properties
        StiContainer Container { get; set; }
        #endregion
    }
}
