/*
 * Deletes a business object from its own report. A nested object is removed from its parent's
 * child collection. A top-level object is removed from report1's dictionary when report1 is given.
 */
#region Using
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiDeleteBusinessObjectAction : StiAction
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
				return StiLocalizationExt.Get("ReportComparer", "StiDeleteBusinessObjectActionDescription");
			}
		}
		
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiBusinessObject bo = (StiBusinessObject)element1;

			StiBusinessObject businessObject = bo.ParentBusinessObject;
			if (businessObject != null)
			{		
				businessObject.BusinessObjects.Remove(bo);
				return;
			}

			// With no parent and no report1, nothing is removed.
			if (report1 != null)
				report1.Dictionary.BusinessObjects.Remove(bo);
		}
		#endregion Methods.StiAction
	}
}
