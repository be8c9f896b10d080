using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters
{
    /// <summary>
    /// The base of the WPF painters of the dashboards' elements (the WPF side of StiElementGdiPainter): it fills
    /// the element with its back color, draws its title over the top of it and its border, and leaves the rest of
    /// the element to PaintContent. An element that is not enabled, not defined (it has no meters yet), whose data
    /// gives no rows, or that fails, draws a message in place of its content. The viewer's element controls make
    /// one to ask IsNoResult and to paint the "no result" message.
    /// </summary>
    public class StiElementWpfPainter : StiComponentWpfPainter
    {
        #region Properties
        /// <summary>
        /// The back color of an element that sets none and whose style gives none.
        /// </summary>
        public virtual Color DefaultBackgroundColor => Colors.White;
        #endregion

        #region Methods.Paint
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            var dc = e.Context as DrawingContext;
            var element = component as IStiElement;
            if (dc == null || element == null) return;

            var rect = component.GetPaintRectangle(true, false);
            if (rect.Width <= 0 || rect.Height <= 0) return;

            var zoom = component.Page != null ? component.Page.Zoom : 1d;

            var backColor = StiDashboardStyleHelper.GetBackColor(element, DefaultBackgroundColor.ToNetColor());
            dc.DrawRectangle(new SolidColorBrush(backColor.ToWpfColor()), null, rect.ToRect());

            var contentRect = PaintTitle(dc, rect, element);

            if (!component.IsEnabled)
                PaintNotEnabled(dc, contentRect.ToRectangleF(), element, zoom);
            else if (!IsDefined(component))
                PaintNotDefined(dc, contentRect.ToRectangleF(), element, zoom);
            else
                PaintContent(dc, contentRect, element);

            PaintElementBorder(dc, rect, element, zoom);
        }

        /// <summary>
        /// Draws the content of the element (its data) in the rectangle below its title; the base draws none.
        /// </summary>
        public virtual void PaintContent(DrawingContext dc, RectangleD rect, IStiElement element)
        {
        }

        /// <summary>
        /// True when the element has what it needs to show content (see StiElement.IsDefined).
        /// </summary>
        public virtual bool IsDefined(StiComponent component)
        {
            return !(component is Components.StiElement element) || element.IsDefined;
        }

        public virtual string GetTitleText(IStiElement element)
        {
            return (element as IStiTitleElement)?.Title?.Text;
        }

        /// <summary>
        /// Draws the title at the top of the element (twice as high as its font) and gives the rectangle left
        /// below it; the whole rectangle where the element shows no title.
        /// </summary>
        public virtual RectangleD PaintTitle(DrawingContext dc, RectangleD rect, IStiElement element)
        {
            var title = (element as IStiTitleElement)?.Title;
            var text = GetTitleText(element);
            if (title == null || !title.Visible || string.IsNullOrWhiteSpace(text))
                return rect;

            var zoom = (element as StiComponent)?.Page?.Zoom ?? 1d;
            var height = System.Math.Min((title.Font?.SizeInPoints ?? 8f) / 72d * 100d * 2d * zoom, rect.Height);
            var titleRect = new RectangleD(rect.Left, rect.Top, rect.Width, height);

            var foreColor = StiDashboardStyleHelper.GetForeColor(element, title.ForeColor);
            DrawText(dc, text, title.Font, foreColor.ToWpfColor(), titleRect, title.HorAlignment);
            PaintCheckBoxTitle(dc, titleRect, element);

            return new RectangleD(rect.Left, titleRect.Bottom, rect.Width, rect.Bottom - titleRect.Bottom);
        }

        /// <summary>
        /// Draws the check box of the title of an element that lets the user switch its items (none here; the
        /// combo box adds its own).
        /// </summary>
        public virtual void PaintCheckBoxTitle(DrawingContext dc, RectangleD rect, IStiElement element)
        {
        }
        #endregion

        #region Methods.Messages
        public virtual void PaintNotEnabled(DrawingContext dc, System.Drawing.RectangleF rect, IStiElement element, double? zoom = null)
        {
        }

        public virtual void PaintNotDefined(DrawingContext dc, System.Drawing.RectangleF rect, IStiElement element, double? zoom = null)
        {
            PaintNotDefinedStatus(dc, rect, element, Loc.Get("Dashboard", "NotDefined"), GetElementIdent(element));
        }

        /// <summary>
        /// Draws the element's ident over the message that says what it lacks.
        /// </summary>
        protected void PaintNotDefinedStatus(DrawingContext dc, System.Drawing.RectangleF rect, IStiElement element, string text, string ident)
        {
            var r = new RectangleD(rect.X, rect.Y, rect.Width, rect.Height);
            if (string.IsNullOrEmpty(ident))
            {
                PaintMessage(dc, r, element, text);
                return;
            }

            var half = r.Height / 2;
            PaintMessage(dc, new RectangleD(r.X, r.Y, r.Width, half), element, ident);
            PaintMessage(dc, new RectangleD(r.X, r.Y + half, r.Width, half), element, text);
        }

        public virtual void PaintNoResult(DrawingContext dc, RectangleD rect, IStiElement element, double? zoom = null)
        {
            PaintMessage(dc, rect, element, Loc.Get("Dashboard", "NoResult"));
        }

        public virtual void PaintEmptyData(DrawingContext dc, RectangleD rect, IStiElement element, double? zoom = null)
        {
            PaintNoResult(dc, rect, element, zoom);
        }

        public virtual void PaintError(DrawingContext dc, System.Drawing.RectangleF rect, IStiElement element)
        {
            PaintMessage(dc, new RectangleD(rect.X, rect.Y, rect.Width, rect.Height), element, Loc.Get("Errors", "Error"));
        }

        /// <summary>
        /// The name of the element's kind, drawn over the message of an element that is not defined.
        /// </summary>
        protected virtual string GetElementIdent(object element)
        {
            return (element as IStiElement)?.GetType().Name;
        }

        /// <summary>
        /// True where the element queries data and gets no table.
        /// </summary>
        public bool IsNoResult(IStiElement element, StiDataTable dataTable)
        {
            return element != null && element.IsQuerable && dataTable == null;
        }

        public bool IsEmptyData(IStiElement element, StiDataTable dataTable)
        {
            return element != null && element.IsQuerable && dataTable != null && dataTable.Rows.Count == 0;
        }
        #endregion

        #region Methods.Helpers
        /// <summary>
        /// The rectangle in which the content of an element with rounded corners is drawn: the callers clip to the
        /// element's rectangle before, and the background and border painters draw the rounded corners; the
        /// rectangle is kept (as the GDI painters do).
        /// </summary>
        public static RectangleD ApplyCornerRadiusAndSetClip(DrawingContext dc, RectangleD rect, IStiElement element)
        {
            return rect;
        }

        protected void PaintMessage(DrawingContext dc, RectangleD rect, IStiElement element, string message)
        {
            DrawText(dc, message, new System.Drawing.Font("Arial", 8), StiDashboardStyleHelper.GetForeColor(element).ToWpfColor(),
                rect, StiHorAlignment.Center);
        }

        protected static void DrawText(DrawingContext dc, string text, System.Drawing.Font font, Color color, RectangleD rect, StiHorAlignment alignment)
        {
            if (string.IsNullOrEmpty(text) || font == null || rect.Width <= 0 || rect.Height <= 0) return;

            var typeface = new Typeface(new FontFamily(font.FontFamily.Name),
                font.Italic ? FontStyles.Italic : FontStyles.Normal,
                font.Bold ? FontWeights.Bold : FontWeights.Normal,
                FontStretches.Normal);

            var formatted = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface,
                font.SizeInPoints * 96d / 72d, new SolidColorBrush(color))
            {
                MaxTextWidth = rect.Width,
                MaxLineCount = 1,
                Trimming = TextTrimming.CharacterEllipsis,
                TextAlignment = alignment == StiHorAlignment.Center ? TextAlignment.Center :
                    alignment == StiHorAlignment.Right ? TextAlignment.Right : TextAlignment.Left
            };

            dc.PushClip(new RectangleGeometry(rect.ToRect()));
            dc.DrawText(formatted, new Point(rect.Left, rect.Top + (rect.Height - formatted.Height) / 2));
            dc.Pop();
        }

        private static void PaintElementBorder(DrawingContext dc, RectangleD rect, IStiElement element, double zoom)
        {
            var border = (element as IStiSimpleBorder)?.Border;
            if (border == null || border.Side == StiBorderSides.None) return;

            var pen = new Pen(new SolidColorBrush(border.Color.ToWpfColor()), border.Size * zoom);
            if (border.IsTopBorderSidePresent) dc.DrawLine(pen, new Point(rect.Left, rect.Top), new Point(rect.Right, rect.Top));
            if (border.IsBottomBorderSidePresent) dc.DrawLine(pen, new Point(rect.Left, rect.Bottom), new Point(rect.Right, rect.Bottom));
            if (border.IsLeftBorderSidePresent) dc.DrawLine(pen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom));
            if (border.IsRightBorderSidePresent) dc.DrawLine(pen, new Point(rect.Right, rect.Top), new Point(rect.Right, rect.Bottom));
        }
        #endregion
    }
}
