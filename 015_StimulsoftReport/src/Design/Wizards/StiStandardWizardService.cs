/*
 * Offers the standard report wizard as a wizard service under a localized name.
 */
#region Using directives
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Design.Wizards
{	
	[StiToolbox(true)]	
	[StiServiceCategoryBitmap(typeof(StiWizardService), "Stimulsoft.Report.Design.Bmp.Wizards.WizardService.gif")]
	public class StiStandardWizardService : StiWizardService
	{		
		#region Properties
		public override string ServiceName
		{
			get
			{
				return StiLocalization.Get("Wizards", "StandardReport");
			}
		}
		#endregion
        
		#region Methods
		/// <summary>
		/// Shows the wizard form for the given report and returns its created report on OK, or null
		/// when the dialog ends any other way.
		/// </summary>
		public override StiReport CreateReport(StiReport report)
		{
			using (StiStandardReportWizardForm form = new StiStandardReportWizardForm(report, false))
			{										
				if (form.ShowDialog() == DialogResult.OK)
				{
					return form.CreatedReport;
				}
				else
				{
					return null;
				}
			}
		}
		#endregion
	}
}
