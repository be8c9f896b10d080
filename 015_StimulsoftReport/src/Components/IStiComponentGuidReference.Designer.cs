namespace Stimulsoft.Report.Components
{
    public interface IStiComponentGuidReference
    {
        #region Properties
        string ReferenceToGuid { get; set; }
        #endregion
    }
}
