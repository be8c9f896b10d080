using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using ObtaFen.Controls;
#if STIDESIGNER
using ControlTemplates = System.Windows.Controls.ControlTemplates;
#elif STIREPORT
using ControlTemplates = Stimulsoft.Base.Drawing.ControlTemplates;
using StiGlobalBrush = Stimulsoft.Base.Drawing.StiGlobalizationManager;
#elif BLAZOR
using ViewerAndDesignerStyles = ObtaFen.StiClientDesignerStyles;
#endif

namespace ObtaFen.Visuals
{
    internal abstract class StiCloudDimensionVisual : StiCloudSelectionObjectVisual
    {
        public StiCloudPageViewControl PageView;

        private string title = string.Empty;

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                if (title != value)
                {
                    title = value;
                    InvalidateVisual();
                }
            }
        }

        public override double HideDuration
        {
            get
            {
                return 0.2;
            }
        }

        public override double ShowDuration
        {
            get
            {
                return 0.2;
            }
        }
    }

    internal sealed class StiCloudDimensionTopVisual : StiCloudDimensionVisual
    {
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (PageView == null) return;
            StiPage page = PageView.Page;

            double dblX = page.Unit.ConvertToHInches(page.Margins.Left);
            double dblY = page.Unit.ConvertToHInches(page.Margins.Top);
            dc.PushTransform(new TranslateTransform(dblX, dblY));

            var pen = new Pen(StiDesignerControl.GlobalSelectionBrush, 1);
            var formatted = new FormattedText(Title, System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Segoe UI"),
                9,
                StiDesignerControl.GlobalSelectionBrush,
                StiScale.Factor);

            StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X, rect.Y + 3), new Point(rect.X, rect.Bottom - 5));
            StiWpfDrawing.DrawLine(dc, pen, new Point(rect.Right, rect.Y + 3), new Point(rect.Right, rect.Bottom - 5));

            double x = rect.X + rect.Width / 2;
            double y = rect.Y + rect.Height / 2;
            double titleWidth = formatted.Width + 4;
            bool drawingTitle = true;

            if (rect.Width > titleWidth)
            {
                StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X, y), new Point(x - titleWidth / 2, y));
                StiWpfDrawing.DrawLine(dc, pen, new Point(x + titleWidth / 2, y), new Point(rect.Right, y));
            }
            else
            {
                StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X, y), new Point(rect.Right, y));
                drawingTitle = false;
            }

            if (string.IsNullOrEmpty(Title)) drawingTitle = false;

            if (drawingTitle)
            {
                var fillColor = Colors.White;
                fillColor.A = 160;
                var fillBrush = new SolidColorBrush(fillColor);
                var fillPoint = new Point(x - formatted.Width / 2, rect.Y + (rect.Height - formatted.Height) / 2);

                StiWpfDrawing.DrawRectangle(dc, fillBrush, null, new Rect(fillPoint.X, fillPoint.Y, titleWidth, formatted.Height));

                dc.DrawText(formatted, fillPoint);
            }

            dc.Pop();
        }
    }


    internal sealed class StiCloudDimensionBottomVisual : StiCloudDimensionVisual
    {
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (PageView == null) return;
            StiPage page = PageView.Page;

            double dblX = page.Unit.ConvertToHInches(page.Margins.Left);
            double dblY = page.Unit.ConvertToHInches(page.Margins.Top);
            dc.PushTransform(new TranslateTransform(dblX, dblY));

            var pen = new Pen(StiDesignerControl.GlobalSelectionBrush, 1);
            var formatted = new FormattedText(Title, System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Segoe UI"),
                9,
                StiDesignerControl.GlobalSelectionBrush,
                StiScale.Factor);

            StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X, rect.Y + 3), new Point(rect.X, rect.Bottom - 5));
            StiWpfDrawing.DrawLine(dc, pen, new Point(rect.Right, rect.Y + 3), new Point(rect.Right, rect.Bottom - 5));

            double x = rect.X + rect.Width / 2;
            double y = rect.Y + rect.Height / 2;
            double titleWidth = formatted.Width + 4;
            bool drawingTitle = true;

            if (rect.Width > titleWidth)
            {
                StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X, y), new Point(x - titleWidth / 2, y));
                StiWpfDrawing.DrawLine(dc, pen, new Point(x + titleWidth / 2, y), new Point(rect.Right, y));
            }
            else
            {
                StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X, y), new Point(rect.Right, y));
                drawingTitle = false;
            }

            if (string.IsNullOrEmpty(Title)) drawingTitle = false;

            if (drawingTitle)
            {
                var fillColor = Colors.White;
                fillColor.A = 160;
                var fillBrush = new SolidColorBrush(fillColor);
                var fillPoint = new Point(x - formatted.Width / 2, rect.Y + (rect.Height - formatted.Height) / 2);

                StiWpfDrawing.DrawRectangle(dc, fillBrush, null, new Rect(fillPoint.X, fillPoint.Y, titleWidth, formatted.Height));
                dc.DrawText(formatted, fillPoint);
            }

            dc.Pop();
        }
    }

    internal sealed class StiCloudDimensionLeftVisual : StiCloudDimensionVisual
    {
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (PageView == null) return;
            StiPage page = PageView.Page;

            double dblX = page.Unit.ConvertToHInches(page.Margins.Left);
            double dblY = page.Unit.ConvertToHInches(page.Margins.Top);
            dc.PushTransform(new TranslateTransform(dblX, dblY));

            var pen = new Pen(StiDesignerControl.GlobalSelectionBrush, 1);
            var formatted = new FormattedText(Title, System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Segoe UI"),
                9,
                StiDesignerControl.GlobalSelectionBrush,
                StiScale.Factor);

            StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X + 3, rect.Y), new Point(rect.Right - 5, rect.Top));
            StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X + 3, rect.Bottom), new Point(rect.Right - 5, rect.Bottom));

            double x = rect.X + rect.Width / 2;
            double y = rect.Y + rect.Height / 2;
            double titleWidth = formatted.Width + 4;
            bool drawingTitle = true;

            if (rect.Height > titleWidth)
            {
                StiWpfDrawing.DrawLine(dc, pen, new Point(x, rect.Y), new Point(x, y - titleWidth / 2));
                StiWpfDrawing.DrawLine(dc, pen, new Point(x, y + titleWidth / 2), new Point(x, rect.Bottom));
            }
            else
            {
                StiWpfDrawing.DrawLine(dc, pen, new Point(x, rect.Y), new Point(x, rect.Bottom));
                drawingTitle = false;
            }

            if (string.IsNullOrEmpty(Title)) drawingTitle = false;

            if (drawingTitle)
            {
                var fillColor = Colors.White;
                fillColor.A = 160;
                var fillBrush = new SolidColorBrush(fillColor);

                StiWpfDrawing.DrawRectangle(dc, fillBrush, null, new Rect(x - formatted.Height / 2, y - formatted.Width / 2, formatted.Height, titleWidth));

                dc.PushTransform(new TranslateTransform(x, y));
                dc.PushTransform(new RotateTransform(270));

                var fillPoint = new Point(-formatted.Width / 2, -formatted.Height / 2);
                dc.DrawText(formatted, fillPoint);

                dc.Pop();
                dc.Pop();
            }

            dc.Pop();
        }
    }

    internal sealed class StiCloudDimensionRightVisual : StiCloudDimensionVisual
    {
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (PageView == null) return;
            StiPage page = PageView.Page;

            double dblX = page.Unit.ConvertToHInches(page.Margins.Left);
            double dblY = page.Unit.ConvertToHInches(page.Margins.Top);
            dc.PushTransform(new TranslateTransform(dblX, dblY));

            var pen = new Pen(StiDesignerControl.GlobalSelectionBrush, 1);
            var formatted = new FormattedText(Title, System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Segoe UI"),
                9,
                StiDesignerControl.GlobalSelectionBrush,
                StiScale.Factor);

            StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X + 3, rect.Y), new Point(rect.Right - 5, rect.Top));
            StiWpfDrawing.DrawLine(dc, pen, new Point(rect.X + 3, rect.Bottom), new Point(rect.Right - 5, rect.Bottom));

            double x = rect.X + rect.Width / 2;
            double y = rect.Y + rect.Height / 2;
            double titleWidth = formatted.Width + 4;
            bool drawingTitle = true;

            if (rect.Height > titleWidth)
            {
                StiWpfDrawing.DrawLine(dc, pen, new Point(x, rect.Y), new Point(x, y - titleWidth / 2));
                StiWpfDrawing.DrawLine(dc, pen, new Point(x, y + titleWidth / 2), new Point(x, rect.Bottom));
            }
            else
            {
                StiWpfDrawing.DrawLine(dc, pen, new Point(x, rect.Y), new Point(x, rect.Bottom));
                drawingTitle = false;
            }

            if (string.IsNullOrEmpty(Title)) drawingTitle = false;

            if (drawingTitle)
            {
                var fillColor = Colors.White;
                fillColor.A = 160;
                var fillBrush = new SolidColorBrush(fillColor);

                StiWpfDrawing.DrawRectangle(dc, fillBrush, null, new Rect(x - formatted.Height / 2, y - formatted.Width / 2, formatted.Height, titleWidth));

                dc.PushTransform(new TranslateTransform(x, y));
                dc.PushTransform(new RotateTransform(270));

                var fillPoint = new Point(-formatted.Width / 2, -formatted.Height / 2);
                dc.DrawText(formatted, fillPoint);

                dc.Pop();
                dc.Pop();
            }

            dc.Pop();
        }
    }

    internal sealed class StiCloudDimensionLocationVisual : StiCloudDimensionVisual
    {
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (PageView == null) return;
            StiPage page = PageView.Page;

            double dblX = page.Unit.ConvertToHInches(page.Margins.Left);
            double dblY = page.Unit.ConvertToHInches(page.Margins.Top);
            dc.PushTransform(new TranslateTransform(dblX, dblY));

            var fillColor = Colors.White;
            fillColor.A = 160;
            var fillBrush = new SolidColorBrush(fillColor);
            var pen = new Pen(StiDesignerControl.GlobalSelectionBrush, 1);

            StiWpfDrawing.DrawRectangle(dc, fillBrush, null, rect);
            StiWpfDrawing.DrawLine(dc, pen, rect.BottomLeft, rect.BottomRight);
            StiWpfDrawing.DrawLine(dc, pen, rect.BottomRight, rect.TopRight);

            if (string.IsNullOrEmpty(Title))
            {
                dc.Pop();
                return;
            }

            var formatted = new FormattedText(Title, System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface("Segoe UI"),
                9,
                StiDesignerControl.GlobalSelectionBrush,
                StiScale.Factor);

            var point = new Point(rect.Right - formatted.Width - 2, rect.Y + (rect.Height - formatted.Height) / 2);
            dc.DrawText(formatted, point);

            dc.Pop();
        }
    }
}
