using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Horizontal ruler: the mirror of the vertical one (StiWpfVerRollerLine) along the top of the page:
    /// a grey strip as wide as the page, a white part for the printable area, a highlight for the
    /// selection, and marks with labels.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWpfHorRollerLine : StiWpfRollerLine
    {
        #region Fields
        private Brush darkBackground;
        private Brush lightBackground;
        private Brush selectionBackground;
        private Brush globalBrush;
        private Brush globalForeground;
        #endregion

        protected override void CreateRoller()
        {
            if (this.Page == null) return;
            if (this.ActualWidth == 0 || this.ActualHeight == 0) return;

            var location = StiPageViewHelper.GetPageViewLocation(this.Page, true);
            location.X -= this.PageView.ScrollViewer.HorizontalOffset;

            var margins = StiPageViewHelper.GetPageViewMargins(this.Page, true);

            var width = location.Width - margins.Left - margins.Right;
            if (width < 0) width = 0;

            if (this.darkBackground == null)
            {
                this.darkBackground = new SolidColorBrush(Color.FromRgb(198, 198, 198));
                this.lightBackground = Brushes.White;
                this.selectionBackground = new SolidColorBrush(Color.FromRgb(163, 189, 227));
                this.globalBrush = new SolidColorBrush(Color.FromRgb(198, 198, 198));
                this.globalForeground = new SolidColorBrush(Color.FromRgb(68, 68, 68));
            }

            var ruler = new Border
            {
                BorderThickness = new Thickness(1),
                BorderBrush = this.globalBrush,
                Margin = new Thickness(location.X, 4, 0, 0),
                Width = location.Width,
                Height = 16,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                IsHitTestVisible = false,
                Background = this.darkBackground,
                Child = new Grid
                {
                    Background = this.lightBackground,
                    IsHitTestVisible = false,
                    Margin = new Thickness(margins.Left, 0, margins.Right, 0)
                }
            };

            var grid = (Grid)ruler.Child;
            this.Content = ruler;

            var selectedRect = this.GetRollerRect();
            this.selectedRectangle = new Rectangle
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(selectedRect.X - location.X - margins.Left, 0, 0, 0),
                Width = selectedRect.Width,
                IsHitTestVisible = false,
                Fill = this.selectionBackground
            };
            grid.Children.Add(this.selectedRectangle);

            var zoomFactor = this.Factor / 10;
            if (zoomFactor <= 0) return;
            double x = 0;
            int flag = 0;
            int rollerStep = 0;
            while (x < width)
            {
                if (flag == 10) flag = 0;
                if (flag == 5)
                {
                    grid.Children.Add(new Line { Stroke = this.globalBrush, X1 = x, Y1 = 3, X2 = x, Y2 = 11 });
                }

                if (flag == 0 && Page.Zoom >= 0.5)
                {
                    var fontFamily = new FontFamily("Arial");
                    var text = (rollerStep * RollerStep).ToString();
                    var formattedText = new FormattedText(text, CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                        new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                        7, this.globalForeground, Base.StiScaleUI.Factor);

                    grid.Children.Add(new StiLabel
                    {
                        FontFamily = fontFamily,
                        FontSize = 7,
                        IsHitTestVisible = false,
                        Text = text,
                        Margin = new Thickness(x - formattedText.Width / 2, (14 - formattedText.Height) / 2, 0, 0),
                    });
                    rollerStep++;
                }

                x += zoomFactor;
                flag++;
            }
        }

        /// <summary>
        /// Moves the highlight without rebuilding the ruler; does nothing before the first build.
        /// </summary>
        public override void UpdateRollerPosition()
        {
            if (this.selectedRectangle == null || this.Page == null) return;

            var selectedRect = this.GetRollerRect();
            var location = StiPageViewHelper.GetPageViewLocation(this.Page, true);
            location.X -= this.PageView.ScrollViewer.HorizontalOffset;
            var margins = StiPageViewHelper.GetPageViewMargins(this.Page, true);

            this.selectedRectangle.Margin = new Thickness(selectedRect.X - location.X - margins.Left, 0, 0, 0);
            this.selectedRectangle.Width = selectedRect.Width;
        }

        /// <summary>
        /// Screen span of the selection, in the ruler's coordinates; with no selection a 5-unit band at
        /// the cursor is shown.
        /// </summary>
        public Rect GetRollerRect()
        {
            if (this.Designer == null || this.Designer.SelectTool == null || this.Designer.SelectTool.Designer == null) return new Rect(1, 0, 5, 0);

            var gvc = this.Designer.SelectTool.GetActionRectangle();
            var location = StiPageViewHelper.GetPageViewLocation(this.Page, true);
            location.X -= this.PageView.ScrollViewer.HorizontalOffset;

            if (!gvc.IsEmpty)
            {
                var rect = StiConvert.RectangleToScreen(this.Designer, gvc);
                return new Rect(rect.Left * this.Page.Zoom + location.X, 0, rect.Width * this.Page.Zoom, 0);
            }

            if (PresentationSource.FromVisual(this) != null)
            {
                var pos = this.PointFromScreen(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
                return new Rect(pos.X - 1, 0, 5, 0);
            }

            return new Rect(1, 0, 5, 0);
        }

        public virtual void OnScroll(object sender, ScrollChangedEventArgs se)
        {
            this.CreateRoller();
        }
    }
}
