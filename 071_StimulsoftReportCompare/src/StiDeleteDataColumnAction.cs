/*
 * Removes the data column in element1 from the data source in element2, ignoring both report
 * arguments. When either element has the wrong type, nothing is removed, though ActionEvent has
 * already fired.
 */
#region Using
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiDeleteDataColumnAction : StiAction
	{
		#region Methods.StiAction
		public override string Name
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "Delete");
			}
		}

		public override string Description
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "StiDeleteDataColumnActionDescription");
			}
		}
		
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiDataColumn dataColumn = element1 as StiDataColumn;
			StiDataSource dataSource = element2 as StiDataSource;
			if (dataColumn == null || dataSource == null) return;
			
			dataSource.Columns.Remove(dataColumn);
		}
		#endregion Methods.StiAction
	}
}
