namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// A formatting rule of an indicator element.
    /// </summary>
    public interface IStiIndicatorElementCondition
    {
        #region Properties
        System.Drawing.Font Font { get; set; }

        StiIconAlignment IconAlignment { get; set; }

        StiIconAlignment TargetIconAlignment { get; set; }
        #endregion
    }
}
