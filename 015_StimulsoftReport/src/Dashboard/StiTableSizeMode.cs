namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// How the columns of a table element take the width of the element: as their widths give (AutoFit)
    /// or stretched to fill it (Fit).
    /// </summary>
    public enum StiTableSizeMode
    {
        AutoFit,

        Fit
    }
}
