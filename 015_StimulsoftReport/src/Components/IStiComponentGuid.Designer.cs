namespace Stimulsoft.Report.Components
{
    public interface IStiComponentGuid
    {
        #region Properties
        string Guid { get; set; }
        #endregion

        #region Methods.StiReport
        void NewGuid();
        #endregion
    }
}
