/*
 * Renders a preview of how a style colours each report band, using labels and borders from the
 * XAML whose foreground, background and border brushes are recomputed from one base colour.
 * Callers set the internal fields (base colour, nesting level, and flags for borders and for
 * bands) and then call Build, which reads them and repaints the preview in one pass. A band whose
 * flag is off is drawn in the default colour on white with transparent borders. The constructor
 * runs Build once with the field defaults, except in design mode.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign
{
    [DesignTimeVisible(false)]
    public partial class StiStyleViewReportControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Text colour for bands whose flag is off; against the white background it marks them as
        /// inactive.
        /// </summary>
        internal Color defaultColor = Colors.LightGray;
        /// <summary>
        /// Every shade in Build is derived from this colour, so changing it has no visible effect
        /// until Build runs again.
        /// </summary>
        internal Color BaseColor = Colors.LightGray;
        /// <summary>
        /// Chooses ColorFactor, which scales the border, footer and data shading amounts.
        /// </summary>
        internal StiNestedFactor NestedFactor = StiNestedFactor.Parent;

        /// <summary>
        /// When false, darkBorderColor stays transparent, so borders disappear even for bands that
        /// are switched on.
        /// </summary>
        internal bool Borders = true;
        internal bool GroupHeader = true;
        internal bool GroupFooter = true;
        internal bool Header = true;
        internal bool Data = true;
        internal bool Footer = true;
        internal bool ReportTitle = true;
        internal bool ReportSummary = true;
        internal bool PageHeader = true;
        internal bool PageFooter = true;
        #endregion

        public StiStyleViewReportControl()
        {
            this.InitializeComponent();

            // Skips Build in a designer surface, leaving the brushes declared in the XAML.
            if (StiApplicationHelper.IsInDesignMode) return;

            this.Build();
        }

        /// <summary>
        /// Multiplier on the shading amounts: Current gives 1.5, SameLevel gives 1, and Parent or
        /// any other value gives 0.5. For example, Current yields a border amount of 150, a footer
        /// amount of 30 and a data amount of 225, while Parent yields 50, 10 and 75.
        /// </summary>
        float ColorFactor
        {
            get
            {
                if (NestedFactor == StiNestedFactor.Current) return 1.5f;
                if (NestedFactor == StiNestedFactor.SameLevel) return 1f;
                return 0.5f;
            }
        }

        public void Build()
        {
            // The mean of the RGB channels selects the text brush. With the default LightGray (211
            // per channel) the mean is 211, which is above 150, so the darkened colour is used. A
            // darker base with a mean of 100 keeps the base colour itself.
            float averageColorValue = (BaseColor.R + BaseColor.G + BaseColor.B) / 3f;

            Color darkBorderColor = Colors.Transparent;
            // The border amount is 100 times ColorFactor (at most 150), so the byte cast does not
            // wrap.
            if (this.Borders)
                darkBorderColor = StiColorUtils.Dark(BaseColor, (byte)(100 * ColorFactor));

            // This one brush instance is shared by the page header, page footer, title and summary
            // labels.
            Brush darkOrLightBrush = new SolidColorBrush(averageColorValue > 150 ?
                    StiColorUtils.Dark(BaseColor, 200)
                        : BaseColor);

            #region Page Header
            if (this.PageHeader)
                this.labelPageHeader.Foreground = darkOrLightBrush;
            else
                this.labelPageHeader.Foreground = new SolidColorBrush(defaultColor);
            #endregion

            #region Page Footer
            if (this.PageFooter)
                this.labelPageFooter.Foreground = darkOrLightBrush;
            else
                this.labelPageFooter.Foreground = new SolidColorBrush(defaultColor);
            #endregion

            #region ReportTitle
            if (this.ReportTitle)
            {
                this.labelReportTitle1.Foreground = this.labelReportTitle2.Foreground = darkOrLightBrush;
            }
            else
            {
                this.labelReportTitle1.Foreground = this.labelReportTitle2.Foreground = new SolidColorBrush(defaultColor);
            }
            #endregion

            #region ReportSummary
            if (this.ReportSummary)
            {
                this.labelReportSummary.Foreground = darkOrLightBrush;
            }
            else
            {
                this.labelReportSummary.Foreground = new SolidColorBrush(defaultColor);
            }
            #endregion

            #region Header
            if (this.Header)
            {
                // Header text uses the fixed Dark amount 200, and its background uses Light amount
                // 0; neither depends on ColorFactor, so only the border reflects the nesting
                // level.
                this.labelHeader.Foreground = new SolidColorBrush(StiColorUtils.Dark(BaseColor, 200));
                this.labelHeader.Background = new SolidColorBrush(StiColorUtils.Light(BaseColor, 0));
                this.borderHeader.BorderBrush = new SolidColorBrush(darkBorderColor);
            }
            else
            {
                this.labelHeader.Foreground = new SolidColorBrush(defaultColor);
                this.labelHeader.Background = Brushes.White;
                this.borderHeader.BorderBrush = new SolidColorBrush(Colors.Transparent);
            }
            #endregion

            #region Footer
            if (this.Footer)
            {
                this.labelFooter.Foreground = new SolidColorBrush(StiColorUtils.Dark(BaseColor, 200));

                // The footer shade is 20 times ColorFactor (30, 20 or 10). The cap at 255 keeps
                // the byte cast from wrapping if the factors are ever raised.
                int footerFactor = (int)(20 * ColorFactor);
                if (footerFactor > 255) footerFactor = 255;
                this.labelFooter.Background = new SolidColorBrush(StiColorUtils.Light(BaseColor, (byte)footerFactor));
                this.borderFooter.BorderBrush = new SolidColorBrush(darkBorderColor);
            }
            else
            {
                this.labelFooter.Foreground = new SolidColorBrush(defaultColor);
                this.labelFooter.Background = Brushes.White;
                this.borderFooter.BorderBrush = new SolidColorBrush(Colors.Transparent);
            }
            #endregion

            #region Data
            if (this.Data)
            {
                // Odd rows use Light with 150 times ColorFactor (225, 150 or 75), capped at 255
                // for the byte cast.
                int dataFactor = (int)(150 * ColorFactor);
                if (dataFactor > 255) dataFactor = 255;

                var dataBrush = new SolidColorBrush(StiColorUtils.Dark(BaseColor, 200));
                // All odd and even row text shares one brush. Rebinding dataBrush afterwards
                // creates new background brushes and leaves these text assignments intact.
                this.labelOdd1.Foreground = this.labelOdd2.Foreground = this.labelOdd3.Foreground = this.labelOdd4.Foreground =
                    this.labelEven1.Foreground = this.labelEven2.Foreground = this.labelEven3.Foreground = dataBrush;

                dataBrush = new SolidColorBrush(StiColorUtils.Light(BaseColor, (byte)dataFactor));
                this.labelOdd1.Background = this.labelOdd2.Background = this.labelOdd3.Background = this.labelOdd4.Background = dataBrush;
                // Even rows use half the odd-row amount, truncated (225 becomes 112), so
                // alternating rows show different shades.
                dataBrush = new SolidColorBrush(StiColorUtils.Light(BaseColor, (byte)((float)dataFactor * 0.5)));
                this.labelEven1.Background = this.labelEven2.Background = this.labelEven3.Background = dataBrush;

                // All seven row borders share one brush built from darkBorderColor, which is
                // transparent when Borders is false.
                this.borderEven1.BorderBrush = this.borderEven2.BorderBrush = this.borderEven3.BorderBrush =
                    this.borderOdd1.BorderBrush = this.borderOdd2.BorderBrush = this.borderOdd3.BorderBrush = this.borderOdd4.BorderBrush =
                        new SolidColorBrush(darkBorderColor);
            }
            else
            {
                // Resets every row to the inactive look so that no colour from an earlier Build
                // remains.
                this.labelOdd1.Foreground = this.labelOdd2.Foreground = this.labelOdd3.Foreground = this.labelOdd4.Foreground =
                    this.labelEven1.Foreground = this.labelEven2.Foreground = this.labelEven3.Foreground = new SolidColorBrush(defaultColor);

                this.labelOdd1.Background = this.labelOdd2.Background = this.labelOdd3.Background = this.labelOdd4.Background =
                    this.labelEven1.Background = this.labelEven2.Background = this.labelEven3.Background = Brushes.White;

                this.borderEven1.BorderBrush = this.borderEven2.BorderBrush = this.borderEven3.BorderBrush =
                    this.borderOdd1.BorderBrush = this.borderOdd2.BorderBrush = this.borderOdd3.BorderBrush = this.borderOdd4.BorderBrush =
                        new SolidColorBrush(Colors.Transparent);
            }
            #endregion
        }
    }
}
