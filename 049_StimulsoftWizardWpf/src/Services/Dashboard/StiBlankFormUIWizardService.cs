/*
 * Registers a wizard entry that creates an empty UI form: it supplies a localized display name,
 * WPF and WinForms icons, and the UI report type, and its Run hands back a new form.
 */
namespace Stimulsoft.Wizard.Wpf.Services.Dashboard
{
    public sealed class StiBlankFormUIWizardService : StiWizardService
    {
        #region override
        public override string ServiceName
        {
            get
            {
                return Base.Localization.StiLocalization.Get("Wizards", "BlankForm");
            }
        }
        
        public override System.Windows.Media.Imaging.BitmapImage GetImage()
        {
            return Images.StiWizardWpfImages.Wizards.GetByName("BlankFormUI");
        }

        /// <summary>
        /// Uses the same image name as GetImage, so both UI frameworks show the same icon.
        /// </summary>
        public override System.Drawing.Image GetWinFormsImage()
        {
            return Images.StiWizardWpfImages.Wizards.GetWinFormsByName("BlankFormUI");
        }
        
        public override Base.Wizards.StiDesignerWizardReportType ReportType
        {
            get
            {
                return Base.Wizards.StiDesignerWizardReportType.UI;
            }
        }
      
        /// <summary>
        /// All three arguments are ignored, and each call returns a fresh form from
        /// CreateNewFormUI.
        /// </summary>
        public override object Run(object designer, object owner, object baseReport)
        {
            return Report.StiReport.CreateNewFormUI();
        }
        #endregion
    }
}
