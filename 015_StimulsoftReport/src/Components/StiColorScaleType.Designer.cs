namespace Stimulsoft.Report.Components
{
    public enum StiColorScaleType
    {
        #region Fields
        Color2 = 0,
        
        Color3 = 1
        #endregion
    }
}
