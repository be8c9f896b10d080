namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Gives the largest number of rows a table of a report's data may take where the designer reads data into
    /// the report (a file's data kept as resources); 0 takes all rows. No such limit is set in this program: the
    /// limits of hosted plans, which the reading could follow, are not reached.
    /// </summary>
    public static class StiMaxDataRowsHelper
    {
        public static int Get(StiReport report, bool forDashboard)
        {
            return 0;
        }
    }
}
