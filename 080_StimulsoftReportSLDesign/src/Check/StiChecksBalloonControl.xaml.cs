/*
 * Builds a summary balloon for report check results from the counts on a StiCheckHelper. The
 * constructor sets localized text and icons, then handles the four message categories in turn.
 * Each category with a positive count gets a formatted line and adds 24 to ballonHeight. Each
 * category with a zero count has its panel collapsed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Stimulsoft.Report.SLDesign.Helpers;
using Stimulsoft.Report.Check;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.SLDesign.Check
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public sealed partial class StiChecksBalloonControl : UserControl
    {
        /// <summary>
        /// Starting height with no category rows; each shown category adds 24. For example, errors
        /// and warnings only gives 103 + 24 + 24 = 151, and all four categories give 199. Being
        /// readonly, it can only be changed inside the constructor.
        /// </summary>
        public readonly double ballonHeight = 103;

        #region Methods
        /// <summary>
        /// The counts are read only once, here, so the balloon does not update if checkHelper's
        /// counts change later.
        /// </summary>
        public StiChecksBalloonControl(StiCheckHelper checkHelper)
        {
            this.InitializeComponent();

            this.textBlockClickForMoreDetails.Text = StiLocalization.Get("Report", "ClickForMoreDetails");

            // All four icons come from the same resource folder; only the file name differs.
            this.imageError.Source = StiImageSourceHelper.GetImageSource("/Stimulsoft.Report.SLDesign;component/Images/Check/", "Error.png");
            this.imageWarning.Source = StiImageSourceHelper.GetImageSource("/Stimulsoft.Report.SLDesign;component/Images/Check/", "Warning.png");
            this.imageMessage.Source = StiImageSourceHelper.GetImageSource("/Stimulsoft.Report.SLDesign;component/Images/Check/", "Message.png");
            this.imageReportRenderingMessage.Source = StiImageSourceHelper.GetImageSource("/Stimulsoft.Report.SLDesign;component/Images/Check/", "ReportRenderingMessage.png");

            // A count of zero or less hides the whole row, so it neither shows text nor adds
            // height.
            if (checkHelper.ErrorsCount > 0)
            {
                // The count and the localized category name are passed as the arguments to the
                // shared "InfoMessage" format string.
                this.textBlockErrors.Text = string.Format(StiLocalization.Get("Report", "InfoMessage"), checkHelper.ErrorsCount, StiLocalization.Get("Report", "Errors"));
                this.ballonHeight = this.ballonHeight + 24;
            }
            else
            {
                this.panelErrors.Visibility = Visibility.Collapsed;
            }

            if (checkHelper.WarningsCount > 0)
            {
                this.textBlockWarnings.Text = string.Format(StiLocalization.Get("Report", "InfoMessage"), checkHelper.WarningsCount, StiLocalization.Get("Report", "Warnings"));
                this.ballonHeight = this.ballonHeight + 24;
            }
            else
            {
                this.panelWarnings.Visibility = Visibility.Collapsed;
            }

            if (checkHelper.InformationMessagesCount > 0)
            {
                this.textBlockInformationMessages.Text = string.Format(StiLocalization.Get("Report", "InfoMessage"), checkHelper.InformationMessagesCount, StiLocalization.Get("Report", "InformationMessages"));
                this.ballonHeight = this.ballonHeight + 24;
            }
            else
            {
                this.panelInformationMessages.Visibility = Visibility.Collapsed;
            }

            // Rendering messages follow the same pattern as the three categories above.
            if (checkHelper.ReportRenderingMessagesCount > 0)
            {
                this.textBlockReportRenderingMessages.Text = string.Format(StiLocalization.Get("Report", "InfoMessage"), checkHelper.ReportRenderingMessagesCount, StiLocalization.Get("Report", "ReportRenderingMessages"));
                this.ballonHeight = this.ballonHeight + 24;
            }
            else
            {
                this.panelReportRenderingMessages.Visibility = Visibility.Collapsed;
            }
        }
        #endregion
    }
}
