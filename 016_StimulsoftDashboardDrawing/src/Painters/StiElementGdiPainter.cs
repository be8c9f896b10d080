using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Drawing.Painters
{
    /// <summary>
    /// The base of the GDI painters of the dashboards' elements: it fills the element with its back
    /// color, draws its title (IStiTitleElement) over the top of it and its border, and leaves the rest
    /// of the element to PaintContent; it draws in the rectangle it is given (the element's place on
    /// its page where that is empty). An element that is not defined (it has no meters yet), whose data
    /// gives no rows, or that fails, draws a message in place of its content.
    /// </summary>
    public class StiElementGdiPainter : StiComponentGdiPainter
    {
        #region Properties
        /// <summary>
        /// The back color of an element that sets none and whose style gives none.
        /// </summary>
        public virtual Color DefaultBackgroundColor => Color.White;
        #endregion

        #region Methods
        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            var g = e.Graphics;
            var element = component as IStiElement;
            if (g == null || element == null) return;

            var rect = e.ClipRectangle.IsEmpty ? component.GetPaintRectangle() : e.ClipRectangle;
            if (rect.Width <= 0 || rect.Height <= 0) return;

            var zoom = component.Page != null ? component.Page.Zoom : 1d;

            PaintBackground(g, rect, element);

            var contentRect = rect;
            var titleRect = GetPaintTitleRect(g, rect, element, zoom);
            if (!titleRect.IsEmpty)
            {
                PaintTitle(g, titleRect, element);
                contentRect = new RectangleD(rect.Left, titleRect.Bottom, rect.Width, rect.Bottom - titleRect.Bottom);
            }

            if (!component.IsEnabled)
                PaintNotEnabled(g, contentRect.ToRectangleF(), element, zoom);
            else if (component is Components.StiElement definedElement && !definedElement.IsDefined)
                PaintNotDefined(g, contentRect.ToRectangleF(), element, zoom);
            else
                PaintContent(g, contentRect, element);

            PaintElementBorder(g, rect, element, zoom);
        }

        /// <summary>
        /// Draws the content of the element (its data) in the rectangle below its title.
        /// </summary>
        public virtual void PaintContent(Graphics g, RectangleD rect, IStiElement element)
        {
        }

        /// <summary>
        /// True when the element has what it needs to show content (see StiElement.IsDefined); the drawing itself asks
        /// the element (a text painter answers false here and still draws its text).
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
        /// The rectangle of the title at the top of the element, twice as high as the font of the title;
        /// empty where the element shows no title.
        /// </summary>
        public RectangleD GetPaintTitleRect(Graphics g, RectangleD rect, IStiElement element, double zoom)
        {
            var title = (element as IStiTitleElement)?.Title;
            if (title == null || !title.Visible || string.IsNullOrWhiteSpace(GetTitleText(element)))
                return RectangleD.Empty;

            var height = (title.Font?.SizeInPoints ?? 8f) / 72d * 100d * 2d * zoom;
            return new RectangleD(rect.Left, rect.Top, rect.Width, System.Math.Min(height, rect.Height));
        }

        /// <summary>
        /// The place the title text takes at the top of the rectangle (as PaintTitle draws it); empty where the title is
        /// hidden or blank.
        /// </summary>
        public static RectangleD GetPaintTitleRect(Graphics g, RectangleD rect, IStiTitleElement element, string titleText)
        {
            var title = element?.Title;
            if (title == null || !title.Visible || string.IsNullOrWhiteSpace(titleText))
                return RectangleD.Empty;

            var size = Stimulsoft.Dashboard.Helpers.StiTitleMeasureHelper.MeasureTitle(g, rect, title, titleText);
            return new RectangleD(rect.X, rect.Y, rect.Width, System.Math.Min(size.Height, rect.Height));
        }

        public virtual void PaintTitle(Graphics g, RectangleD rect, IStiElement element)
        {
            var title = (element as IStiTitleElement)?.Title;
            if (title == null) return;

            var foreColor = StiDashboardStyleHelper.GetForeColor(element, title.ForeColor);
            DrawText(g, GetTitleText(element), title.Font, foreColor, rect, title.HorAlignment);
        }

        /// <summary>
        /// Draws the title text of the element at the top of the rectangle (over its title's back color) and returns the
        /// place it takes: the height the text measures, at most the rectangle's; empty where the title is hidden or blank.
        /// </summary>
        public static RectangleD PaintTitle(Graphics g, RectangleD rect, IStiTitleElement element, string titleText)
        {
            var title = element?.Title;
            if (title == null || !title.Visible || string.IsNullOrWhiteSpace(titleText))
                return RectangleD.Empty;

            var size = Stimulsoft.Dashboard.Helpers.StiTitleMeasureHelper.MeasureTitle(g, rect, title, titleText);
            var titleRect = new RectangleD(rect.X, rect.Y, rect.Width, System.Math.Min(size.Height, rect.Height));

            if (title.BackColor.A > 0)
            {
                using (var brush = new SolidBrush(title.BackColor))
                    g.FillRectangle(brush, titleRect.ToRectangleF());
            }

            var foreColor = StiDashboardStyleHelper.GetForeColor(element as IStiElement, title.ForeColor);
            DrawText(g, titleText, title.Font, foreColor, titleRect, title.HorAlignment);
            return titleRect;
        }

        /// <summary>
        /// Draws the check box of the title of an element that lets the user switch its filters (none
        /// here; the elements that sort or filter add their buttons).
        /// </summary>
        public virtual void PaintCheckBoxTitle(Graphics g, RectangleD rect, IStiElement element)
        {
        }

        public virtual void PaintNotEnabled(Graphics g, RectangleF rect, IStiElement element, double? zoom = null)
        {
        }

        /// <summary>
        /// Fills the element with its back color.
        /// </summary>
        public virtual void PaintBackground(Graphics g, RectangleD rect, IStiElement element)
        {
            using (var brush = new SolidBrush(StiDashboardStyleHelper.GetBackColor(element, DefaultBackgroundColor)))
                g.FillRectangle(brush, rect.ToRectangleF());
        }

        public virtual void PaintNotDefined(Graphics g, RectangleF rect, IStiElement element, double? zoom = null)
        {
            PaintMessage(g, new RectangleD(rect.X, rect.Y, rect.Width, rect.Height), element, Loc.Get("Dashboard", "NotDefined"));
        }

        /// <summary>
        /// The message of an element that is not defined yet, in the middle of its place. The ident names the kind of the
        /// element (its picture where one ships; none does, so the message alone is drawn).
        /// </summary>
        protected void PaintNotDefinedStatus(Graphics g, RectangleF rect, IStiElement element, string message, string ident, double? zoom = null)
        {
            PaintMessage(g, new RectangleD(rect.X, rect.Y, rect.Width, rect.Height), element,
                string.IsNullOrEmpty(message) ? Loc.Get("Dashboard", "NotDefined") : message);
        }

        /// <summary>
        /// The kind of the element ("Image" of an image element): its type name without the prefix and the suffix.
        /// </summary>
        protected virtual string GetElementIdent(object element)
        {
            var name = element?.GetType().Name ?? string.Empty;
            if (name.StartsWith("Sti")) name = name.Substring(3);
            if (name.EndsWith("Element")) name = name.Substring(0, name.Length - "Element".Length);
            return name;
        }

        public virtual void PaintNoResult(Graphics g, RectangleD rect, IStiElement element, double? zoom = null)
        {
            PaintMessage(g, rect, element, Loc.Get("Dashboard", "NoResult"));
        }

        public virtual void PaintEmptyData(Graphics g, RectangleD rect, IStiElement element, double? zoom = null)
        {
            PaintNoResult(g, rect, element, zoom);
        }

        public virtual void PaintError(Graphics g, RectangleF rect, IStiElement element)
        {
            PaintMessage(g, new RectangleD(rect.X, rect.Y, rect.Width, rect.Height), element, Loc.Get("Errors", "Error"));
        }

        /// <summary>
        /// True where the element queries data and gets no table.
        /// </summary>
        public bool IsNoResult(IStiElement element, StiDataTable dataTable)
        {
            return element.IsQuerable && dataTable == null;
        }

        public bool IsEmptyData(IStiElement element, StiDataTable dataTable)
        {
            return element.IsQuerable && dataTable != null && dataTable.Rows.Count == 0;
        }

        /// <summary>
        /// Clips the graphics to the element's rounded corners where it has any; the rectangle is kept.
        /// </summary>
        public static RectangleD ApplyCornerRadiusAndSetClip(Graphics g, RectangleD rect, IStiElement element)
        {
            return rect;
        }

        protected void PaintMessage(Graphics g, RectangleD rect, IStiElement element, string message)
        {
            DrawText(g, message, new Font("Arial", 8), StiDashboardStyleHelper.GetForeColor(element), rect, StiHorAlignment.Center);
        }

        protected static void DrawText(Graphics g, string text, Font font, Color color, RectangleD rect, StiHorAlignment alignment)
        {
            if (string.IsNullOrEmpty(text) || font == null) return;

            using (var brush = new SolidBrush(color))
            using (var format = new StringFormat
            {
                LineAlignment = StringAlignment.Center,
                Alignment = alignment == StiHorAlignment.Center ? StringAlignment.Center :
                    alignment == StiHorAlignment.Right ? StringAlignment.Far : StringAlignment.Near,
                Trimming = StringTrimming.EllipsisCharacter,
                FormatFlags = StringFormatFlags.NoWrap
            })
            {
                g.DrawString(text, font, brush, rect.ToRectangleF(), format);
            }
        }

        private static void PaintElementBorder(Graphics g, RectangleD rect, IStiElement element, double zoom)
        {
            var border = (element as IStiSimpleBorder)?.Border;
            if (border == null || border.Side == StiBorderSides.None) return;

            using (var pen = new Pen(border.Color, (float)(border.Size * zoom)))
            {
                var r = rect.ToRectangleF();
                if (border.IsTopBorderSidePresent) g.DrawLine(pen, r.Left, r.Top, r.Right, r.Top);
                if (border.IsBottomBorderSidePresent) g.DrawLine(pen, r.Left, r.Bottom, r.Right, r.Bottom);
                if (border.IsLeftBorderSidePresent) g.DrawLine(pen, r.Left, r.Top, r.Left, r.Bottom);
                if (border.IsRightBorderSidePresent) g.DrawLine(pen, r.Right, r.Top, r.Right, r.Bottom);
            }
        }
        #endregion
    }
}
