/*
 * Builds the Page panel of the designer's 2010-style application menu. On construction it fills
 * the captions from localization and shows a thumbnail of the report's current page, with 300
 * pixels on its longer side. It also lists that page's width, height and orientation with a unit
 * suffix. Two buttons uncheck the designer's application menu button and hand off to the main-menu
 * page setup and pages manager actions. When the designer has no report, the page fields stay
 * blank and both buttons are disabled.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Control for 2010 menu Page item
    /// </summary>
    [ToolboxItem(false)]
    public partial class StiMenuItem2010PageUserControl : UserControl
    {
        private StiWpfDesignerControl designer = null;

        /// <summary>
        /// Reads designer.Report, so designer must already be assigned when this runs; the page
        /// title falls back to an empty string when there is no report.
        /// </summary>
        private void Localize()
        {                        
            this.textBlockTitle.Text = StiLocalization.Get("Components", "StiPage");
            if (this.designer.Report != null) this.textBlockPageTitle.Text = this.designer.Report.GetCurrentPage().Name;
                else this.textBlockPageTitle.Text = string.Empty;

            this.textBlockOrientation.Text = StiLocalization.Get("FormPageSetup", "Orientation");
            this.textBlockPageWidth.Text = StiLocalization.Get("FormPageSetup", "Width");
            this.textBlockPageHeight.Text = StiLocalization.Get("FormPageSetup", "Height");

            this.biOptionsTitleLabel.Text = StiLocalization.Get("FormOptions", "title");
            this.biOptionsLabel.Text = StiLocalization.Get("HelpDesigner", "menuPageOptions");

            // These menu captions may contain an "&" marker and a "..." suffix, and both are
            // stripped so the text reads as a plain title in this panel.
            this.biPagesManagerTitleLabel.Text = StiLocalization.Get("MainMenu", "menuToolsPagesManager").Replace("&", "").Replace("...", "");
            this.biPagesManagerLabel.Text = StiLocalization.Get("HelpDesigner", "menuPagesManager").Replace("&", "").Replace("...", "");
        }
                
        private void biOptions_Click(object sender, RoutedEventArgs e)
        {
            // Unchecks the designer's application menu button before the page setup action is
            // invoked.
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokePageSetup(this.designer);
        }

        private void biPagesManager_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokePagesManager(this.designer);
        }

        public StiMenuItem2010PageUserControl() : this(null)
        {

        }

        public StiMenuItem2010PageUserControl(StiWpfDesignerControl designer)
        {
            InitializeComponent();
            // Assigned before Localize because Localize reads designer.Report.
            this.designer = designer;
            Localize();

            // Stays null when there is no report, and the unit and size block below uses that to
            // choose blank fields.
            Stimulsoft.Report.Components.StiPage page = null;
            if (designer.Report != null)
            {
                page = designer.Report.GetCurrentPage();

                // The longer side is fixed at 300 pixels and the other side is scaled by the
                // aspect ratio; e.g. a 29.7 by 21 page gives a ratio of about 1.414 and, after
                // truncation, a 300 by 212 thumbnail.
                if (page.Width > page.Height)
                {
                    double ratio = page.Width / page.Height;

                    System.Drawing.Image image = page.GetThumbnail(300, (int)(300 / ratio), false);
                    System.Windows.Controls.Image control = new System.Windows.Controls.Image();

                    // Converts the System.Drawing image into a WPF image source; the "as" cast
                    // yields null if the result is not a BitmapSource.
                    control.Source = Stimulsoft.Report.Wpf.StiImageHelper.GetImageSource(image) as BitmapSource;

                    this.imageThumbnail.Child = control;                                                            
                }
                else
                {
                    // Portrait and square pages fix the height at 300 instead; a square page gives
                    // a ratio of 1 and a 300 by 300 thumbnail.
                    double ratio = page.Height / page.Width;

                    System.Drawing.Image image = page.GetThumbnail((int)(300 / ratio), 300, false);
                    System.Windows.Controls.Image control = new System.Windows.Controls.Image();

                    control.Source = Stimulsoft.Report.Wpf.StiImageHelper.GetImageSource(image) as BitmapSource;

                    this.imageThumbnail.Child = control;                        
                }
            }

            // Defaults to centimeters, which also covers any unit not matched by the checks below.
            string unitName = "cm";
            if (page != null)
            {
                if (page.Unit is StiCentimetersUnit) unitName = "cm";
                else if (page.Unit is StiMillimetersUnit) unitName = "mm";
                else if (page.Unit is StiInchesUnit) unitName = "in";
                else if (page.Unit is StiHundredthsOfInchUnit) unitName = "hi";

                // The number uses current-culture formatting and the suffix is appended with no
                // space, e.g. "21cm".
                this.textBoxPageWidth.Text = page.PageWidth.ToString() + unitName;
                this.textBoxPageHeight.Text = page.PageHeight.ToString() + unitName;

                // Any orientation other than Portrait is shown as landscape.
                if (page.Orientation == StiPageOrientation.Portrait)
                    this.textBoxOrientation.Text = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
                else
                    this.textBoxOrientation.Text = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
            }
            else
            {
                this.textBoxPageWidth.Text = string.Empty;
                this.textBoxPageHeight.Text = string.Empty;
                this.textBoxOrientation.Text = string.Empty;
            }

            // Both actions are only enabled when the designer has a report.
            this.biOptions.IsEnabled = this.designer.Report != null;
            this.biPagesManager.IsEnabled = this.designer.Report != null;
        }
    }
}
