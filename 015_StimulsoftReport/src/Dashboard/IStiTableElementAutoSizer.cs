/*
 * Contract for sizing a table element, either fitted to the table or per column.
 */
namespace Stimulsoft.Report.Dashboard
{
	public interface IStiTableElementAutoSizer
	{
        #region Methods
        public void AutoMeasureToTable(IStiTableElement tableElement);

        public void AutoMeasureToColumn(IStiTableElement tableElement);
        #endregion
    }
}
