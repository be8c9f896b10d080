/*
 * Draws the vertical ruler. CreateRoller rebuilds all of its content on PageView assignment and on
 * every scroll. The content is a bordered strip as tall as the page, shifted by the horizontal
 * ruler's height and the scroll offset. It has a light area between the top and bottom margins, a
 * highlight band, tick marks and numbers. UpdateRollerPosition moves only the band. GetRollerRect
 * supplies the band from the select tool's action rectangle, or else from the mouse position.
 */
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using Stimulsoft.Base.Services;
using System.Windows.Input;
using Stimulsoft.Report.Design;
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Context;
using Stimulsoft.Controls.Wpf.ControlsV3;
using ScrollViewer = Stimulsoft.Controls.Wpf.ControlsV3.StiScrollViewer;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public class StiWpfVerRollerLine : StiWpfRollerLine
    {
        #region Fields
        /// <summary>
        /// The brushes are created on the first build and reused by every later rebuild.
        /// </summary>
        private Brush rulerVerticalDarkBackground;
        private Brush rulerVerticalLightBackground;
        private Brush rulerVerticalSelectionBackground;
        private Brush globalBrush;
        private Brush globalForeground;
        #endregion

        protected override void CreateRoller()
        {
            if(this.Page == null) return;
            // Before layout the actual size is 0, so nothing is built until the control has been
            // measured.
            if (this.ActualWidth == 0 || this.ActualHeight == 0) return;

            var location = StiPageViewHelper.GetPageViewLocation(this.Page, true);
            // The strip starts below the horizontal ruler and moves up as the view scrolls, so it
            // stays level with the page.
            location.Y += this.PageView.horRollerLine.Height;
            location.Y -= this.PageView.ScrollViewer.VerticalOffset;

            var margins = StiPageViewHelper.GetPageViewMargins(this.Page, true);

            var height = location.Height - margins.Top - margins.Bottom;
            if (height < 0) height = 0;

            // Only this rectangle's height (the tick loop bound) and its width of 14 (for centring
            // labels) are used.
            var rectangle = new Rect(3, location.Y + margins.Top, 14, height);

            if (this.rulerVerticalDarkBackground == null)
            {
                this.rulerVerticalDarkBackground = new SolidColorBrush(Color.FromRgb(198, 198, 198));
                this.rulerVerticalLightBackground = Brushes.White;
                this.rulerVerticalSelectionBackground = new SolidColorBrush(Color.FromRgb(163, 189, 227));

                this.globalBrush = new SolidColorBrush(Color.FromRgb(198, 198, 198));
                this.globalForeground = new SolidColorBrush(Color.FromRgb(68, 68, 68));
            }

            var verticalRuller = new Border
            {
                BorderThickness = new Thickness(1),
                BorderBrush = this.globalBrush,
                Margin = new Thickness(4, location.Y, 0, 0),
                Width = 16,
                Height = location.Height,
                VerticalAlignment = VerticalAlignment.Top,
                IsHitTestVisible = false,
                Background = this.rulerVerticalDarkBackground,
                Child = new Grid
                {
                    Background = this.rulerVerticalLightBackground,
                    IsHitTestVisible = false,
                    Margin = new Thickness(0, margins.Top, 0, margins.Bottom)
                }
            };

            var grid = verticalRuller.Child as Grid;
            this.Content = verticalRuller;

            var selectedRect = this.GetRollerRect();
            // GetRollerRect already subtracts the scroll offset. Adding it back, then subtracting
            // the top margin, the horizontal ruler's height and a fixed 11, expresses the band
            // relative to the inner grid.
            selectedRect.Y += this.PageView.ScrollViewer.VerticalOffset;
            this.selectedRectangle = new Rectangle
            {
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, selectedRect.Y - margins.Top - this.PageView.horRollerLine.Height - 11, 0, 0),
                Height = selectedRect.Height,
                IsHitTestVisible = false,
                Fill = this.rulerVerticalSelectionBackground
            };
            grid.Children.Add(this.selectedRectangle);

            // Ticks are spaced at one tenth of Factor. Every tenth step gets a number, and the
            // fifth step between numbers gets a short line. Example: a Factor of 37.8 spaces steps
            // 3.78 apart, with numbers at 0, 37.8 and 75.6 showing 0, RollerStep and 2 ×
            // RollerStep.
            var zoomFactor = this.Factor / 10;
            double y = 0;
            int flag = 0;
            int rollerStep = 0;
            while (y < rectangle.Height)
            {
                if (flag == 10) flag = 0;
                if (flag == 5)
                {
                    var line = new Line
                    {
                        Stroke = this.globalBrush,
                        X1 = 3,
                        Y1 = y,
                        X2 = 11,
                        Y2 = y
                    };
                    grid.Children.Add(line);
                }

                // Numbers are drawn only at zoom 0.5 or above. rollerStep advances only when a
                // number is drawn, so below that zoom there are no labels.
                if (flag == 0 && Page.Zoom >= 0.5)
                {
                    var fontFamily = new FontFamily("Arial");

                    // The formatted text is used only to measure the label, so it can be centred
                    // across the strip and vertically on its tick.
                    var formattedText = new FormattedText((rollerStep * RollerStep).ToString(), CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                        new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                        7, this.globalForeground, Base.StiScaleUI.Factor);

                    var label = new StiLabel
                    {
                        FontFamily = fontFamily,
                        FontSize = 7,
                        IsHitTestVisible = false,
                        Text = (rollerStep * RollerStep).ToString(),
                        Margin = new Thickness((rectangle.Width - formattedText.Width) / 2,
                                    y - formattedText.Height / 2, 0, 0),
                    };
                     
                    grid.Children.Add(label);

                    rollerStep++;
                }

                y = y + zoomFactor;
                flag = flag + 1;
            }
        }

        public override void UpdateRollerPosition()
        {
            // Until CreateRoller has built the band there is nothing to move.
            if (this.selectedRectangle == null) return;

            var selectedRect = this.GetRollerRect();
            selectedRect.Y += this.PageView.ScrollViewer.VerticalOffset;

            var margins = StiPageViewHelper.GetPageViewMargins(this.Page, true);

            this.selectedRectangle.Margin = new Thickness(0, selectedRect.Y - margins.Top - this.PageView.horRollerLine.Height - 11, 0, 0);
            this.selectedRectangle.Height = selectedRect.Height;
        }

        public Rect GetRollerRect()
        {
            // Returns Empty when there is no designer, so callers get no band.
            if (this.Designer == null || this.Designer.SelectTool.Designer == null) return Rect.Empty;

            var gvc = this.Designer.SelectTool.GetActionRectangle();

            if (!gvc.IsEmpty)
            {
                // The action rectangle is converted to screen units, then scaled by zoom and
                // offset by the page's on-screen location. The width is 0 because only the
                // vertical extent is used.
                var rect = StiConvert.RectangleToScreen(this.Designer, gvc);

                double offsetTop = this.PageView.horRollerLine.Height;

                var location = StiPageViewHelper.GetPageViewLocation(this.Page, true);
                location.Y += offsetTop;
                location.Y -= this.PageView.ScrollViewer.VerticalOffset;
                return new Rect(0, rect.Top * this.Page.Zoom + location.Y, 0, rect.Height * this.Page.Zoom);
            }

            // With no selection the band is 5 units tall around the mouse pointer, read from the
            // WinForms cursor in screen coordinates. PointFromScreen needs the control attached to
            // a presentation source; otherwise a fixed band at 1 is returned.
            if (PresentationSource.FromVisual(this) != null)
            {
                var screenPos = new System.Windows.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
                var pos = this.PointFromScreen(screenPos);
                return new Rect(0, pos.Y - 1, 0, 5);
            }

            return new Rect(0, 1, 0, 5);
        }

        public virtual void OnScroll(object sender, ScrollChangedEventArgs se)
        {
            // Scrolling triggers a full rebuild rather than just moving the band.
            this.CreateRoller();
        }
    }
}
