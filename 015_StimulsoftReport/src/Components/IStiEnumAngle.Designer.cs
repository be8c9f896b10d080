namespace Stimulsoft.Report.Components
{
    public interface IStiEnumAngle
    {
        #region Properties
        StiAngle Angle { get; set; }
        #endregion
    }
}
