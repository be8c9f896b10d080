/*
 * Builds the visual decoration for report bands: a titled header strip, a cross-band header strip,
 * a tinted background and a thin outline. Each method creates new controls and either appends them
 * to the panel it is given or sets that panel's background, so the caller owns the panel and
 * chooses the call order. Children added later are drawn above earlier ones. Header strips scale
 * their font with the page zoom and take their vertical gradient from the band's header start and
 * end colours.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using static Stimulsoft.Controls.Wpf.Extensions;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.SL;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SL
{
    public sealed class StiBandVisualHelper
    {
        #region Fields
        /// <summary>
        /// Shared by every header and master text block, so the font object is created once for the
        /// class.
        /// </summary>
        private static FontFamily headerFontFamily = new FontFamily("Arial");
        #endregion

        #region Method
        /// <summary>
        /// Adds a top-anchored strip of height headerSize to the panel. The strip holds a
        /// gray-outlined gradient border and the band's header text at the left. Data bands that
        /// have a master component also get a right-aligned master label.
        /// </summary>
        internal static void DrawHeader(Panel panel, StiBand band, RectangleD rect, double headerSize)
        {
            Grid headerGrid = new Grid();
            headerGrid.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            headerGrid.Height = headerSize;
            // The clip geometry is built from a Rect of rect.Width by headerSize, which keeps the
            // strip's content within the band width.
            headerGrid.Clip = Extensions.Get(new RectangleGeometry(), new Rect(0, 0, rect.Width, headerSize));

            Border border = new Border();
            border.BorderBrush = System.Windows.Media.Brushes.Gray;
            border.BorderThickness = new Thickness(1);

            LinearGradientBrush gradientBrush = new LinearGradientBrush();
            // Both points lie on the horizontal middle of the brush, so the gradient runs
            // vertically: start colour at the top, end colour at the bottom.
            gradientBrush.StartPoint = new Point(0.5, 0);
            gradientBrush.EndPoint = new Point(0.5, 1);
            gradientBrush.GradientStops.Add(Extensions.Get(new GradientStop(), band.HeaderStartColor.ToWpfColor(), 0));
            gradientBrush.GradientStops.Add(Extensions.Get(new GradientStop(), band.HeaderEndColor.ToWpfColor(), 1));
            border.Background = gradientBrush;

            TextBlock headerText = new TextBlock();
            headerText.Margin = new Thickness(2, 0, 0, 0);
            headerText.FontFamily = headerFontFamily;
            // The font follows the page zoom: at zoom 1.5 the text size is 15.
            headerText.FontSize = 10 * band.Page.Zoom;
            headerText.Text = band.GetHeaderText();
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            // The border goes in first, so the text added after it is drawn above the gradient.
            headerGrid.Children.Add(border);
            headerGrid.Children.Add(headerText);

            StiDataBand dataBand = band as StiDataBand;
            // The master label is added only when the header text's measured width is below the
            // band width, which leaves room for a label anchored at the right.
            if (dataBand != null && dataBand.MasterComponent != null && headerText.ActualWidth < rect.Width)
            {
                TextBlock masterText = new TextBlock();
                masterText.Margin = new Thickness(0, 0, 2, 0);
                masterText.FontFamily = headerFontFamily;
                masterText.FontSize = headerText.FontSize;
                // The label is the localized caption of the master component property, a colon,
                // and the master's name.
                masterText.Text = string.Format("{0}: {1}",
                    StiLocalization.Get("PropertyMain", "MasterComponent"),
                    dataBand.MasterComponent.Name);
                masterText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                masterText.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;

                headerGrid.Children.Add(masterText);
            }

            panel.Children.Add(headerGrid);
        }

        /// <summary>
        /// Works like DrawHeader with these differences: the strip is anchored to the panel bottom
        /// and stretched across it, the gradient paints the grid itself rather than the border, the
        /// text is the band's Name, and no master label is added.
        /// </summary>
        internal static void DrawCrossHeader(Panel panel, StiBand band, RectangleD rect, double headerSize)
        {
            Grid headerGrid = new Grid();
            headerGrid.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            headerGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            headerGrid.Height = headerSize;
            headerGrid.Clip = Extensions.Get(new RectangleGeometry(), new Rect(0, 0, rect.Width, headerSize));

            Border border = new Border();
            border.BorderBrush = System.Windows.Media.Brushes.Gray;
            border.BorderThickness = new Thickness(1);

            LinearGradientBrush gradientBrush = new LinearGradientBrush();
            gradientBrush.StartPoint = new Point(0.5, 0);
            gradientBrush.EndPoint = new Point(0.5, 1);
            gradientBrush.GradientStops.Add(Extensions.Get(new GradientStop(), band.HeaderStartColor.ToWpfColor(), 0));
            gradientBrush.GradientStops.Add(Extensions.Get(new GradientStop(), band.HeaderEndColor.ToWpfColor(), 1));
            headerGrid.Background = gradientBrush;

            TextBlock headerText = new TextBlock();
            headerText.Margin = new Thickness(2, 0, 0, 0);
            headerText.FontFamily = headerFontFamily;
            headerText.FontSize = 10 * band.Page.Zoom;
            headerText.Text = band.Name;
            headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;

            headerGrid.Children.Add(border);
            headerGrid.Children.Add(headerText);

            panel.Children.Add(headerGrid);
        }

        /// <summary>
        /// Overwrites the panel background with the header end colour at alpha 40 out of 255,
        /// giving a faint tint of the header.
        /// </summary>
        internal static void DrawBackground(Panel panel, StiBand band)
        {
            System.Windows.Media.Color color = band.HeaderEndColor.ToWpfColor();
            color.A = 40;
            panel.Background = new SolidColorBrush(color);
        }

        /// <summary>
        /// Outlines the band below its header. The top margin of headerSize pushes the border past
        /// the header strip. The top edge has zero thickness because the header's own border
        /// already closes that side.
        /// </summary>
        internal static void SetDefaultBandBorder(Panel panel, double headerSize)
        {
            Border border = new Border();
            border.BorderBrush = System.Windows.Media.Brushes.DimGray;
            border.Margin = new Thickness(0, headerSize, 0, 0);
            border.BorderThickness = new Thickness(1, 0, 1, 1);
            panel.Children.Add(border);
        }

        /// <summary>
        /// Full one-unit outline on all four sides, with no offset for a header.
        /// </summary>
        internal static void SetDefaultCrossBandBorder(Panel panel)
        {
            Border border = new Border();
            border.BorderBrush = System.Windows.Media.Brushes.DimGray;
            border.BorderThickness = new Thickness(1);
            panel.Children.Add(border);
        }
        #endregion
    }
}
