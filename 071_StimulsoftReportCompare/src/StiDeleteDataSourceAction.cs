/*
 * Removes the data source passed as element1 from report1's dictionary. Other element types are
 * skipped after ActionEvent has fired, and report2 and element2 are not used.
 */
#region Using
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiDeleteDataSourceAction : StiAction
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
				return StiLocalizationExt.Get("ReportComparer", "StiDeleteDataSourceActionDescription");
			}
		}
		
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiDataSource dataSource2 = element1 as StiDataSource;
			if (dataSource2 != null)
				report1.Dictionary.DataSources.Remove(dataSource2);
		}
		#endregion Methods.StiAction
	}
}
