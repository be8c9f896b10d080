using System.Drawing.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// The ribbon's page tab (margins, orientation, columns) and the style gallery of the home tab.
    /// </summary>
    public sealed partial class StiRibbonMenuControl
    {
        #region Methods.PageSetup
        private void biMarginsNormal_Click(object sender, RoutedEventArgs e) => StiCloudActions.Page.InvokeMarginsNormal(this.designerControl);

        private void biMarginsNarrow_Click(object sender, RoutedEventArgs e) => StiCloudActions.Page.InvokeMarginsNarrow(this.designerControl);

        private void biMarginsWide_Click(object sender, RoutedEventArgs e) => StiCloudActions.Page.InvokeMarginsWide(this.designerControl);

        private void ChangePageOrientation(StiPageOrientation orientation)
        {
            if (orientation == StiPageOrientation.Portrait) StiCloudActions.Page.InvokeOrientationPortrait(this.designerControl);
            else StiCloudActions.Page.InvokeOrientationLandscape(this.designerControl);
        }

        private void ChangeColumnsCount(int count)
        {
            if (count == 1) StiCloudActions.Page.InvokeColumnsOne(this.designerControl);
            else if (count == 2) StiCloudActions.Page.InvokeColumnsTwo(this.designerControl);
            else StiCloudActions.Page.InvokeColumnsThree(this.designerControl);
        }

        /// <summary>
        /// Fills the page size menu with the common paper sizes (each with its preview); a click gives the current page
        /// that paper in its orientation.
        /// </summary>
        private void UpdateSameSizesButtons()
        {
            var page = currentPage;
            if (page == null) return;

            this.biPageSizeMenuItem.Items.Clear();
            var sizes = new[]
            {
                new StiPageSize((int)PaperKind.Letter, 850, 1100), new StiPageSize((int)PaperKind.Legal, 850, 1400),
                new StiPageSize((int)PaperKind.Executive, 725, 1050), new StiPageSize((int)PaperKind.A3, 1169, 1654),
                new StiPageSize((int)PaperKind.A4, 827, 1169), new StiPageSize((int)PaperKind.A5, 583, 827),
                new StiPageSize((int)PaperKind.B5, 693, 984)
            };
            foreach (var size in sizes)
            {
                var item = new MenuItem
                {
                    Header = new System.Windows.Controls.Image { Source = PaperImage(160, 24, size), Width = 160, Height = 24 },
                    IsChecked = (int)page.PaperSize == size.RawKind,
                    Tag = size
                };
                item.Click += (sender, e) => SetPageSize((StiPageSize)((MenuItem)sender).Tag);
                this.biPageSizeMenuItem.Items.Add(item);
            }
        }

        private void SetPageSize(StiPageSize size)
        {
            var page = currentPage;
            if (page == null) return;

            this.designerControl.UndoRedoSave(StiLocalization.Get("PropertyMain", "PaperSize"), false);
            var landscape = page.Orientation == StiPageOrientation.Landscape;
            var width = page.Unit.ConvertFromHInches(landscape ? size.PaperHeight : size.PaperWidth);
            var height = page.Unit.ConvertFromHInches(landscape ? size.PaperWidth : size.PaperHeight);
            page.PaperSize = (PaperKind)size.RawKind;
            page.PageWidth = width;
            page.PageHeight = height;
            ObtaFen.Visuals.StiVisualUpdater.Update(this.designerControl);
        }

        private static ImageSource ConvertToImageSource(System.Drawing.Image image) => image.GetImageSource();

        /// <summary>The page tab's page setup group and its buttons.</summary>
        internal void LocalizeBarPageSetup()
        {
            this.ribbonBarPageSetup.Header = StiLocalization.Get("Toolbars", "ToolbarPageSetup");
            this.biMarginsLabel.Text = StiLocalization.Get("PropertyMain", "Margins");
            this.biOrientationLabel.Text = StiLocalization.Get("PropertyMain", "Orientation");
            this.biPageSizeLabel.Text = StiLocalization.Get("PropertyMain", "Size");
            this.biColumnsLabel.Text = StiLocalization.Get("PropertyMain", "Columns");
            this.biWatermarkLabel.Text = StiLocalization.Get("PropertyMain", "Watermark");
            this.menuItemOrientationPortrait.Header = StiLocalization.Get("PropertyEnum", "StiPageOrientationPortrait");
            this.menuItemOrientationLandscape.Header = StiLocalization.Get("PropertyEnum", "StiPageOrientationLandscape");
        }
        #endregion

        #region Methods.Styles
        /// <summary>Fills the style gallery with the report's styles; a click applies the style to the selection.</summary>
        internal void BuildStyles()
        {
            this.galleryStyles.Children.Clear();

            var report = this.designerControl?.Report;
            if (report == null) return;

            foreach (StiBaseStyle style in report.Styles)
            {
                var button = new Button { Content = style.Name, Tag = style, Margin = new Thickness(2) };
                button.Click += (sender, e) => StiCloudActions.Style.InvokeSelectStyle(this.designerControl, (StiBaseStyle)((Button)sender).Tag);
                this.galleryStyles.Children.Add(button);
            }
        }
        #endregion
    }
}
