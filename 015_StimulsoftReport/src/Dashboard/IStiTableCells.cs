/*
 * Gives a table's three sections (columns, data and totals), each styled through the section
 * contract.
 */
namespace Stimulsoft.Report.Dashboard
{
	public interface IStiTableCells
	{
        #region Methods
        public IStiTableSection GetColumns();

        public IStiTableSection GetData();

        public IStiTableSection GetTotals();
        #endregion
    }
}
