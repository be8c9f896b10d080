/*
 * Deletes a component from the report that owns it. A page is removed from its own report's page
 * list, and any other component from its parent's component collection. The report arguments are
 * not consulted.
 */
#region Using
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Components;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiDeleteComponentAction : StiAction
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
				return StiLocalizationExt.Get("ReportComparer", "StiDeleteComponentActionDescription");
			}
		}
		
		public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			// Tested first: a page is also a StiComponent, but it is removed from its report's
			// pages rather than from a parent.
			if (element1 is StiPage)
			{
				StiPage page = element1 as StiPage;
				page.Report.Pages.Remove(page);
				return;
			}

			if (element1 is StiComponent)
			{
				StiComponent component = element1 as StiComponent;
				component.Parent.Components.Remove(component);	
			}
		}
		#endregion Methods.StiAction
	}
}
