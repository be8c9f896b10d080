/*
 * Removes a business-object column from the business object passed as element2; neither report
 * argument is used. If element1 is not a StiDataColumn or element2 is not a StiBusinessObject,
 * nothing is removed, though ActionEvent has already been raised.
 */
#region Using
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiDeleteBusinessDataColumnActions : StiAction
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
				return StiLocalizationExt.Get("ReportComparer", "StiDeleteBusinessDataColumnActionsDescription");
			}
		}
		
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiDataColumn dataColumn = element1 as StiDataColumn;
			StiBusinessObject postBusinessObject = element2 as StiBusinessObject;
			if (dataColumn == null || postBusinessObject == null) return;
			
			postBusinessObject.Columns.Remove(dataColumn);
		}
		#endregion Methods.StiAction
	}
}
