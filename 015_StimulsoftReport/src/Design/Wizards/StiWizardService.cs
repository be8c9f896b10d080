/*
 * Base for report wizard services: subclasses build a report in CreateReport, while the sealed
 * category and service type group every wizard under "Wizards" and StiWizardService.
 */
#region Using directives
using System;

using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Design.Wizards
{
	[StiToolbox(true)]	
	[StiServiceBitmap(typeof(StiWizardService), "Stimulsoft.Report.Design.Bmp.Wizards.WizardService.gif")]
	[StiServiceCategoryBitmap(typeof(StiWizardService), "Stimulsoft.Report.Design.Bmp.Wizards.WizardService.gif")]
	public abstract class StiWizardService : StiService
	{		
		#region Abstract methods
		/// <summary>
		/// Returns the new report, or null when the wizard is cancelled, as the standard wizard
		/// does.
		/// </summary>
		public abstract StiReport CreateReport(StiReport report);
		#endregion

		#region Properties
		public sealed override string ServiceCategory
		{
			get
			{
				return "Wizards";
			}
		}


		public sealed override Type ServiceType
		{
			get
			{
				return typeof(StiWizardService);
			}
		}
		#endregion
	}	
}
