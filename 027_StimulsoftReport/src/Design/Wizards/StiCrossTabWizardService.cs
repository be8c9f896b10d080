/*
 * Supplies the cross-tab wizard's name, help link and image, and builds a new report with a title
 * band and a cross-tab that the user sets up in the cross-tab designer dialog. CreateReport lends
 * the caller report's data sources to the new report while the dialog is open. It puts the new
 * report's own collection back and raises the wizard-finish event only when the dialog returns OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Wizards
{
	[StiServiceCategoryBitmap(typeof(StiWizardService), "Stimulsoft.Report.Design.Bmp.Wizards.WizardService.gif")]
    [StiToolbox(true)]
    public class StiCrossTabWizardService : StiWizardService
	{
		#region Properties
		public override string ServiceName
		{
			get
			{
				return StiLocalization.Get("Components", "StiCrossTab");									
			}
		}

		public override string HelpUrl
		{
			get
			{
                return StiHelpProvider.Designer.CreatingReportsCrossTabWizard;
			}
		}

		public override Bitmap Image
		{
			get
			{
                return StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.CrossTabReport.png", false);
			}
		}

        #endregion

        #region Methods.Override
        public override StiReport CreateReport(StiReport report)
		{
			// A null input is replaced by an empty report, whose data sources and grid settings
			// are used below.
			if (report == null)report = new StiReport();

			var newReport = StiReport.GetReport();
			var page = newReport.GetCurrentPage() as StiPage;
			// The new report's own collection is saved so it can be restored after the dialog,
			// which meanwhile works on the caller's data sources.
			var dataSetSav = newReport.Dictionary.DataSources;

			newReport.Dictionary.DataSources = report.Dictionary.DataSources;
			newReport.Designer = report.Designer;

			StiOptions.Engine.GlobalEvents.InvokeWizardStart(newReport, EventArgs.Empty);

			// The title band spans the page width and a fourteenth of the page height, aligned
			// with the caller report's grid settings.
			RectangleD rect = new RectangleD(0, 0, page.Width, StiAlignValue.AlignToGrid(page.Height / 14, report.Info.GridSize, report.Info.AlignToGrid));
			var band = new StiReportTitleBand(rect);
			band.Name = StiNameCreation.GenerateName(newReport, StiLocalization.Get("Components", "StiReportTitleBand"), "ReportTitleBand");
			newReport.Pages[0].Components.Add(band);

			var text = new StiText(rect, StiNameCreation.GenerateName(newReport, StiLocalization.Get("Components", "StiCrossTab"), "CrossTab"));
			text.Name = StiNameCreation.GenerateName(newReport, StiLocalization.Get("Components", "StiText"), "Text");
			text.HorAlignment = StiTextHorAlignment.Center;
			text.VertAlignment = StiVertAlignment.Center;
			text.Font = new Font("Arial", 36, FontStyle.Bold);
			text.TextBrush = new StiSolidBrush(Color.SaddleBrown);
			band.Components.Add(text);

			// The cross-tab sits a twelfth of the width in and a tenth of the height down, spans
			// five sixths of the width and a quarter of the height; e.g. width 12 and height 20
			// give (1, 2, 10, 5) before grid alignment.
			rect = new RectangleD(page.Width / 12, page.Height / 10, page.Width - page.Width / 6, page.Height / 4);
            rect =  StiAlignHelper.AlignToGrid(rect, page.Report.Info.GridSize, page.Report.Info.AlignToGrid);

            var crossTab = new Stimulsoft.Report.CrossTab.StiCrossTab(rect); 
			crossTab.Name = StiNameCreation.CreateName(newReport, StiNameCreation.GenerateName(newReport, StiLocalization.Get("Components", "StiCrossTab"), "CrossTab"));
			newReport.Pages[0].Components.Add(crossTab);

			using (var form = new CrossTab.StiCrossTabDesignerForm(crossTab))
            {
                if (crossTab != null)
                    crossTab.Report?.Designer?.DesignerControl?.AddOwnedForm(form);

                // On cancel the result is null and WizardFinish is not raised.
                if (form.ShowDialog() != DialogResult.OK) 
                    return null;

                newReport.Dictionary.DataSources = dataSetSav;
                StiOptions.Engine.GlobalEvents.InvokeWizardFinish(newReport, EventArgs.Empty);

                return newReport;
            }
		}
        #endregion
    }
}
