/*
 * Builds the Report page of a 2010-style designer application menu, with a row of page thumbnails,
 * report information fields and buttons that open report tools. The constructor takes the
 * designer, sets localized label text, and adds one thumbnail per page of the designer's current
 * report using GetThumbnail. It then copies the report's metadata into text boxes and enables four
 * tool buttons only when a report is loaded. Each button handler clears the checked state of the
 * designer's ribbon application button, then passes the designer to a StiActions entry point.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Units;
using Stimulsoft.Report;

namespace Stimulsoft.Report.WpfDesign
{
    [ToolboxItem(false)]
    public partial class StiMenuItem2010ReportUserControl : UserControl
    {
        #region Methods
        /// <summary>
        /// Renders a page as a bitmap whose longer side is pageWidth pixels, keeps the page's
        /// aspect ratio, and wraps it in a drop-shadow decorator inside a Grid.
        /// </summary>
        private UIElement GetThumbnail(StiPage page, double pageWidth)
        {
            var backGrid = new Grid();

            var shadow = new Stimulsoft.Report.Wpf.ControlsV2.StiDropShadowDecorator();
            shadow.HorizontalAlignment = HorizontalAlignment.Center;
            shadow.Color = Colors.LightGray;
            shadow.OffsetMode = Stimulsoft.Report.Wpf.ControlsV2.StiOffsetMode.Shift;
            shadow.Offset = 5;
            shadow.CornerRadius = new CornerRadius(1);
            // The right and bottom margin equal the 5-unit shadow Offset.
            shadow.Margin = new Thickness(0, 0, 5, 5);

            // Landscape pages fix the width and portrait pages fix the height. For a 297 by 210
            // page with pageWidth 200, koeff is about 1.414, so the image is 200 by 141. A 210 by
            // 297 page gives 141 by 200. A square page takes the else branch with koeff 1 and
            // gives 200 by 200.
            if (page.Width > page.Height)
            {
                var koeff = (double)page.Width / page.Height;
                var image = page.GetThumbnail((int)pageWidth, (int)(pageWidth / koeff), false);
                var wpfImage = new System.Windows.Controls.Image();
                // With Stretch.None the image keeps the size of the rendered bitmap and is not
                // scaled to fit the layout slot.
                wpfImage.Stretch = System.Windows.Media.Stretch.None;
                wpfImage.Source = StiImageHelper.GetImageSource(image) as BitmapSource;
                shadow.Child = wpfImage;
            }
            else
            {
                var koeff = (double)page.Height / page.Width;
                var image = page.GetThumbnail((int)(pageWidth / koeff), (int)pageWidth, false);
                var wpfImage = new System.Windows.Controls.Image();
                wpfImage.Stretch = System.Windows.Media.Stretch.None;
                wpfImage.Source = StiImageHelper.GetImageSource(image) as BitmapSource;
                shadow.Child = wpfImage;
            }
            // Top alignment keeps thumbnails of different heights lined up along their top edges.
            shadow.VerticalAlignment = VerticalAlignment.Top;
            backGrid.Children.Add(shadow);

            return backGrid;
        }

        /// <summary>
        /// Fills every static label and button caption from the localization tables by category and
        /// key.
        /// </summary>
        private void Localize()
        {
            this.textBlockTitle.Text = StiLocalization.Get("Components", "StiReport");
            this.textBlockReportName.Text = StiLocalization.Get("Report", "LabelName");
            this.textBlockReportAlias.Text = StiLocalization.Get("Report", "LabelAlias");
            this.textBlockReportAuthor.Text = StiLocalization.Get("Report", "LabelAuthor");
            this.textBlockReportDescription.Text = StiLocalization.Get("PropertyMain", "Description");
            this.textBlockReportCreated.Text = StiLocalization.Get("FormReportSetup", "ReportCreated");
            this.textBlockReportChanged.Text = StiLocalization.Get("FormReportSetup", "ReportChanged");

            this.biOptionsTitleLabel.Text = StiLocalization.Get("FormOptions", "title");
            this.biOptionsLabel.Text = StiLocalization.Get("HelpDesigner", "menuReportOptions");
            // Removes the trailing ellipsis so the menu command text reads as a plain title.
            this.biCheckIssuesTitleLabel.Text = StiLocalization.Get("MainMenu", "menuCheckIssues").Replace("...", "");
            this.biCheckIssuesLabel.Text = StiLocalization.Get("HelpDesigner", "menuCheckIssues");
            this.biRunGlobalizationStringsEditorTitleLabel.Text = StiLocalization.Get("PropertyMain", "GlobalizationStrings");
            this.biRunGlobalizationStringsEditorLabel.Text = StiLocalization.Get("HelpDesigner", "menuGlobalizationStrings");
            this.biRunPreviewSettingsEditorTitleLabel.Text = StiLocalization.Get("PropertyMain", "PreviewSettings");
            this.biRunPreviewSettingsEditorLabel.Text = StiLocalization.Get("HelpDesigner", "menuPreviewSettings");
            // Strips the & accelerator marker and the ellipsis from the menu text.
            this.biRunStyleDesignerTitleLabel.Text = StiLocalization.Get("MainMenu", "menuToolsStyleDesigner").Replace("&", "").Replace("...", "");
            this.biRunStyleDesignerLabel.Text = StiLocalization.Get("HelpDesigner", "menuStyleDesigner");
        }

        private void biOptions_Click(object sender, RoutedEventArgs e)
        {
            // The ribbon application button is unchecked before the report setup action is
            // invoked. The other handlers follow the same order.
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeReportSetup(this.designer);
        }

        private void biCheckIssues_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeCheckIssues(this.designer);
        }

        private void biRunGlobalizationStringsEditor_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokeGlobalizationStringsEditor(this.designer);
        }

        private void biRunPreviewSettingsEditor_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.MainMenu.InvokePreviewSettingsEditor(this.designer);
        }

        private void biRunStyleDesigner_Click(object sender, RoutedEventArgs e)
        {
            this.designer.ribbonApplicationButton2010.IsChecked = false;
            StiActions.Style.InvokeStyleDesigner(this.designer);
        }
        #endregion

        #region
        public StiMenuItem2010ReportUserControl()
            :this(null)
        {
        }

        /// <summary>
        /// Designer that supplies the report shown here and receives each invoked action. It is set
        /// once in the constructor.
        /// </summary>
        StiWpfDesignerControl designer = null;

        public StiMenuItem2010ReportUserControl(StiWpfDesignerControl designer)
        {
            this.InitializeComponent();
            this.Localize();

            this.designer = designer;

            // Length in pixels of each thumbnail's longer side.
            var thumWidth = 200;

            if (designer.Report != null)
                foreach (StiPage page in designer.Report.Pages)
                {
                    var images = this.GetThumbnail(page, thumWidth);
                    // Sets a 2-unit margin on every thumbnail, which spaces them apart in the
                    // images panel.
                    images.SetValue(MarginProperty, new Thickness(2));
                    this.images.Children.Add(images);

                }

            if (designer.Report != null)
            {
                this.textBoxReportName.Text = designer.Report.ReportName;
                this.textBoxReportAlias.Text = designer.Report.ReportAlias;
                this.textBoxReportAuthor.Text = designer.Report.ReportAuthor;
                this.textBoxReportDescription.Text = designer.Report.ReportDescription;
                // The dates are shown with the default ToString format of these values.
                this.textBoxReportCreated.Text = designer.Report.ReportCreated.ToString();
                this.textBoxReportChanged.Text = designer.Report.ReportChanged.ToString();
            }
            else
            {
                // Without a report, every metadata box is cleared so no stale values remain.
                this.textBoxReportName.Text = string.Empty;
                this.textBoxReportAlias.Text = string.Empty;
                this.textBoxReportAuthor.Text = string.Empty;
                this.textBoxReportDescription.Text = string.Empty;
                this.textBoxReportCreated.Text = string.Empty;
                this.textBoxReportChanged.Text = string.Empty;
            }


            // These four buttons are enabled only while a report exists.
            // biRunGlobalizationStringsEditor is not changed here and keeps its earlier state.
            this.biCheckIssues.IsEnabled = designer.Report != null;
            this.biOptions.IsEnabled = designer.Report != null;
            this.biRunPreviewSettingsEditor.IsEnabled = designer.Report != null;
            this.biRunStyleDesigner.IsEnabled = designer.Report != null;

            this.Localize();
        }
        #endregion
    }
}
