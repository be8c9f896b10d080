/*
 * Copies a data column from the first report by cloning it and adding the clone to the data source
 * in report2 whose name matches the column's own data source. When no data source matches, nothing
 * is added.
 */
#region Using
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiCopyDataColumnAction : StiAction
	{
		#region Properties
		public override string Name
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "Copy");
			}
		}

		public override string Description
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "StiCopyDataColumnActionDescription");
			}
		}
		#endregion

		#region Methods.StiAction
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiDataColumn sourceElement = element1 as StiDataColumn;
			StiDataColumn destElement = sourceElement.Clone() as StiDataColumn;
			StiDataSource ds = sourceElement.DataSource;			

			foreach (StiDataSource sds in report2.Dictionary.DataSources)
			{
				if (sds.Name == ds.Name)
				{
					sds.Columns.Add(destElement);
					// Stops at the first name match, so if names repeat only one source receives
					// the column.
					return;
				}
			}					
			return;
		}
		#endregion
	}
}
