namespace Stimulsoft.Report.CrossTab.Core
{
    /// <summary>
    /// Where a cross-tab starts to print its grid: the first row and column of the grid still to print.
    /// </summary>
    public class StiCrossTabInfoV1
    {
        public int StartRow { get; set; }

        public int StartCol { get; set; }
    }
}
