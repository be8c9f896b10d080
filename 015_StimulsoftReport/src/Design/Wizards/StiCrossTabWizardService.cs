/*
 * Builds a new report containing a title band and a crosstab, lets the user configure the crosstab
 * in its designer form, and returns the report only if that form is confirmed. The new report
 * takes over the source report's data sources and designer. Global wizard start and finish events
 * bracket the process.
 */
namespace Stimulsoft.Report.Design.Wizards
{
	[Stimulsoft.Base.Services.StiServiceCategoryBitmap(typeof(StiWizardService), "Stimulsoft.Report.Design.Bmp.Wizards.WizardService.gif")]
	[Components.StiToolbox(true)]
	public class StiCrossTabWizardService : StiWizardService
	{
		#region Properties.Hide

		/// <summary>
		/// Service name.
		/// </summary>
		public override string ServiceName
		{
			get
			{
				return Base.Localization.StiLocalization.Get("Components", "StiCrossTab");
			}
		}
		#endregion
		#region Methods.Hide
		public override StiReport CreateReport(StiReport report)
		{
			//create new document
			StiReport rep = StiReport.GetReport();
			Components.StiPage page = rep.GetCurrentPage();

			//copy data from general report
			rep.Dictionary.DataSources = report.Dictionary.DataSources;
			rep.Designer = report.Designer;

            StiOptions.Engine.GlobalEvents.InvokeWizardStart(rep, System.EventArgs.Empty);

			//add title
			Base.Drawing.RectangleD clientRect = new Base.Drawing.RectangleD(0, 0, page.Width, page.Height / 14);
			Components.StiReportTitleBand title = new Stimulsoft.Report.Components.StiReportTitleBand(clientRect);
			title.Name = StiNameCreation.GenerateName(rep, Base.Localization.StiLocalization.Get("Components", "StiReportTitleBand"), "ReportTitleBand");
			rep.Pages[0].Components.Add(title);

			Components.StiText text = new Stimulsoft.Report.Components.StiText(clientRect, StiNameCreation.GenerateName(rep, Base.Localization.StiLocalization.Get("Components", "StiCrossTab"), "CrossTab"));
			text.Name = StiNameCreation.GenerateName(rep, Base.Localization.StiLocalization.Get("Components", "StiText"), "Text");
			text.HorAlignment = Base.Drawing.StiTextHorAlignment.Center;
			text.VertAlignment = Base.Drawing.StiVertAlignment.Center;
			text.Font = new System.Drawing.Font("Arial", 36, System.Drawing.FontStyle.Bold);
			text.TextBrush = new Base.Drawing.StiSolidBrush(System.Drawing.Color.SaddleBrown);
			title.Components.Add(text);

			// The crosstab is inset by a twelfth of the width on each side and placed a tenth of
			// the height down. For a page 24 wide and 20 high that gives x 2, y 2, width 20,
			// height 5.
			clientRect = new Base.Drawing.RectangleD(page.Width / 12, page.Height / 10, page.Width - page.Width / 6, page.Height / 4);
			CrossTab.StiCrossTab crosstab = new Stimulsoft.Report.CrossTab.StiCrossTab(clientRect);
			crosstab.Name = StiNameCreation.CreateName(rep, StiNameCreation.GenerateName(rep, Base.Localization.StiLocalization.Get("Components", "StiCrossTab"), "CrossTab"));
			rep.Pages[0].Components.Add(crosstab);

			using (CrossTab.Design.StiCrossTabDesignerForm form = new Stimulsoft.Report.CrossTab.Design.StiCrossTabDesignerForm(crosstab))
			{
				if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
                    StiOptions.Engine.GlobalEvents.InvokeWizardFinish(rep, System.EventArgs.Empty);

					return rep;
				}
				// On cancel the built report is discarded, null is returned and the finish event
				// is not raised.
				return null;
			}
		}
		#endregion

	}
}
