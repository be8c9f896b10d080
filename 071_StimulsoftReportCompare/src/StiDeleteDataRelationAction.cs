/*
 * Removes a data relation from the first report's dictionary. If element1 is not a
 * StiDataRelation, the report is left unchanged after ActionEvent has fired.
 */
#region Using
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiDeleteDataRelationAction : StiAction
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
				return StiLocalizationExt.Get("ReportComparer", "StiDeleteDataRelationActionDescription");
			}
		}
		
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiDataRelation dataSourceRelation1 = element1 as StiDataRelation;
            if (dataSourceRelation1 == null) return;

			// Deletion acts on report1, the report that holds the relation; report2 is not used.
			report1.Dictionary.Relations.Remove(dataSourceRelation1);
		}
		#endregion Methods.StiAction
	}
}
