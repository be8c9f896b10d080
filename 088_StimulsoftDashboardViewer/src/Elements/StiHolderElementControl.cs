/*
 * A panel that hosts one dashboard element control as its child and paints the element's
 * background, title and border around it. When user filters are active, it also paints a text
 * summary of those filters next to the title. The child is placed in the content rectangle
 * computed from the element at construction, on resize and on refresh. Mouse enter, move and leave
 * are forwarded to the child when it handles mouse events. Move and leave also refresh
 * action-button visibility and repaint when a filter summary is shown, because the summary is
 * drawn only while the pointer is outside the panel. Filter removal, multi-option switching and
 * status refresh are passed to the child when it is an element control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Stimulsoft.Dashboard.Components;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Dashboard.Viewer.Controls.Helpers;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Viewer.Images;
using Stimulsoft.Dashboard.Drawing.Helpers;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Dashboard.Viewer.Elements
{
    [ToolboxItem(false)]
    public class StiHolderElementControl : System.Windows.Forms.Panel, IStiActionButtons, IStiRefreshControl, IStiElementControl
    {
        #region Properties
        #region IStiButtonControl
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiViewerMenuActionButton MenuButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiSaveActionButton SaveButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiExpandAllActionButton ExpandAllButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiCollapseAllActionButton CollapseAllButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiViewDataActionButton ViewDataButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDrillUpActionButton DrillUpButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDrillDownActionButton DrillDownButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDrillDownSelectedActionButton DrillDownSelectedButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDrillDownCancelActionButton DrillDownCancelButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiFilterMultiOptionActionCheckBox FilterMultiOptionButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiRemoveFilterActionButton RemoveFilterButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiOpenFullScreenActionButton OpenFullScreenButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiCloseFullScreenActionButton CloseFullScreenButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiSortActionButton SortButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiColumnSelectionActionButton SelectColumnsButton { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<StiViewStateActionButton> ViewStateButtons { get; set; }
        #endregion

        #region IStiRefreshControl
        /// <summary>
        /// Notifications for other elements are ignored. The child is repositioned before the
        /// refresh is forwarded, so it refreshes at its new bounds, and the holder then repaints
        /// its own title and border.
        /// </summary>
        public void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender != Element)
                return;

            RefreshChildLocation();

            (Child as IStiRefreshControl)?.RefreshControl(sender, e);
            Invalidate();
        }
        #endregion

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStiElement Element { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsDrillSelectionActivated { get; set; }

        /// <summary>
        /// Converts the current screen cursor position to client coordinates, so it gives the right
        /// answer during painting even when no mouse event has arrived.
        /// </summary>
        private bool IsMouseOver => new Rectangle(0, 0, Width, Height).Contains(PointToClient(Cursor.Position));

        /// <summary>
        /// Needs active user filters and a visible title, because the summary is drawn in the title
        /// row.
        /// </summary>
        private bool IsFilterPresent => StiUserFiltersHelper.IsFilterPresent(Element) && Title != null && Title.Visible;

        /// <summary>
        /// Gets the border.
        /// </summary>
        public StiSimpleBorder Border => (Element as IStiSimpleBorder)?.Border;

        /// <summary>
        /// Gets the corner radius.
        /// </summary>
        public StiCornerRadius CornerRadius => (Element as IStiCornerRadius)?.CornerRadius;

        public StiTitle Title => (Element as IStiTitleElement)?.Title as StiTitle;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control Child { get; set; }
        public StiElementControl ElementChild => Child as StiElementControl;
        #endregion

        /// <summary>
        /// Paints in this order: background, title, filter summary, then border last so it lies
        /// over the edges. Any exception is swallowed, so a failed paint leaves partial drawing
        /// instead of ending the application.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                var g = e.Graphics;
                var width = Width;
                var height = Height;
                var backColor = StiDashboardStyleHelper.GetBackColor(Element, null, true);
                var paintRect = new Rectangle(0, 0, width, height);

                var component = Element as StiComponent;
                StiRoundedBackgroundGdiPainter.PaintBackground(g, paintRect, Border, CornerRadius, backColor, StiButtonShapeType.Rectangle, true);

                var contentBounds = StiElementControlPainter.GetBorderContentRect(paintRect, Border);

                OnPaintTitle(g, paintRect);

                var paintTitleRect = StiElementGdiPainter.GetPaintTitleRect(g, RectangleD.CreateFromRectangle(contentBounds), Element as IStiTitleElement, Title?.Text);

                // The summary fills the free part of the title row on the side away from the
                // title. For example, with content from 0 to 300 and a left-aligned title ending
                // at 100, the filter area starts at 100 with a width of 200.
                if (!IsMouseOver && IsFilterPresent)
                {
                    var filterRect = Title.HorAlignment == StiHorAlignment.Right ? new RectangleD(contentBounds.Left, paintTitleRect.Top, paintTitleRect.Left - contentBounds.Left, paintTitleRect.Height) :
                        new RectangleD(paintTitleRect.Right, paintTitleRect.Top, contentBounds.Right - paintTitleRect.Right, paintTitleRect.Height);
                    PaintFilter(e, g, filterRect.ToRectangle(), Title);
                }

                // Shrinking by one unit keeps the right and bottom border lines inside the
                // control.
                paintRect.Width -= 1;
                paintRect.Height -= 1;

                if (CornerRadius != null && !CornerRadius.IsDefault)
                {
                    StiRoundedBorderGdiPainter.PaintBorder(g, paintRect, Border, CornerRadius, StiButtonShapeType.Rectangle, 1, component.IsDesigning, true);
                }
                else
                {
                    StiElementControlPainter.PaintBorder(g, paintRect, Border, BackColor);
                }
            }
            catch
            {
                // nothing
            }
        }

        /// <summary>
        /// For a chart with ShowViewTitle, the title briefly shows the name of the selected view
        /// state. The finally block restores the original text, so the element's title stays
        /// unchanged even if painting throws.
        /// </summary>
        private void OnPaintTitle(Graphics g, Rectangle rect)
        {
            if (Title == null)
                return;

            var oldText = Title.Text;
            try
            {
                var element = Element;
                var chart = element as StiChartElement;
                if (chart != null && chart.ShowViewTitle)
                {
                    var viewState = chart.UserViewStates.FirstOrDefault(v => v.Key == chart.SelectedViewStateKey);
                    if (viewState != null)
                        Title.Text = viewState.Name;
                }

                StiElementControlPainter.PaintTitle(g, Element as StiElement, rect, Title);
            }
            finally
            {
                Title.Text = oldText;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            (Child as IStiMouseEventsControl)?.InvokeMouseEnter();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            RefreshActionButtons();

            if (IsFilterPresent)
                Invalidate();

            (Child as IStiMouseEventsControl)?.InvokeMouseMove(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            RefreshActionButtons();

            if (IsFilterPresent)
                Invalidate();

            (Child as IStiMouseEventsControl)?.InvokeMouseLeave();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RefreshChildLocation();
        }

        private void PaintFilter(PaintEventArgs e, Graphics g, Rectangle filterRect, StiTitle title)
        {
            // Reserves 20 scaled units before the text and 20 after it for the icon, then insets 4
            // on each side. Without scaling, a 200-wide area would keep 200 − 40 − 8 = 152. Areas
            // narrower than 50 scaled units are skipped.
            filterRect.X += StiScaleUI.XXI(20);
            filterRect.Width -= StiScaleUI.XXI(40);
            filterRect.Inflate(-StiScaleUI.I4, -StiScaleUI.I4);

            if (filterRect.Width < StiScaleUI.XXI(50))
                return;

            var filterString = GetDataTableFilterQueryStringRepresentation(Element);

            // Nothing is drawn when there is no filter text, including for elements without user
            // filters.
            if (string.IsNullOrWhiteSpace(filterString))
                return;

            var foreColor = StiDashboardStyleHelper.GetTitleForeColor(Element);

            using (var titleFont = new Font("Arial", 8f))
            using (var titleFormat = new StringFormat())
            {
                var oldHint = g.TextRenderingHint;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                // Text aligns toward the title: left when the title is right-aligned, right
                // otherwise. It stays on one line and ends with an ellipsis when it does not fit.
                titleFormat.Alignment = title.HorAlignment == StiHorAlignment.Right ? StringAlignment.Near : StringAlignment.Far;
                titleFormat.FormatFlags |= StringFormatFlags.NoWrap;
                titleFormat.LineAlignment = StringAlignment.Center;
                titleFormat.Trimming = StringTrimming.EllipsisCharacter;
                StiTextDrawing.DrawString(e.Graphics, filterString, titleFont, foreColor, RectangleD.CreateFromRectangle(filterRect), titleFormat);

                // Restores the caller's text rendering hint, so the anti-alias setting affects
                // only the summary.
                g.TextRenderingHint = oldHint;
            }

            // The 16-unit icon sits in the reserved gap 20 units left of the text when the title
            // is right-aligned, and 4 units right of the text otherwise. It is centred vertically
            // and raised by one unit.
            var imageRect = title.HorAlignment == StiHorAlignment.Right ? new Rectangle(filterRect.X - StiScaleUI.XXI(20), filterRect.Top + (filterRect.Height - StiScaleUI.I16) / 2 - StiScaleUI.I1,
                StiScaleUI.XXI(16), StiScaleUI.YYI(16)) :
                new Rectangle(filterRect.Right + StiScaleUI.I4, filterRect.Top + (filterRect.Height - StiScaleUI.I16) / 2 - StiScaleUI.I1, StiScaleUI.XXI(16), StiScaleUI.YYI(16));
            var iconSet = Element.Report.PreviewToolBarOptions.DashboardIconSet;
            var theme = StiDashboardStyleHelper.IsDarkStyle(Element) ? StiControlTheme.Dark : StiControlTheme.Light;
            // A new image is loaded for the current icon set and light or dark theme on each
            // paint, and disposed after drawing.
            using (var image = StiDashboardViewerImages.Actions.Filter(iconSet, theme))
            {
                g.DrawImage(image, imageRect);
            }
        }

        /// <summary>
        /// Draws the filter glyph from an icon font, centred in the rectangle by measuring the
        /// string and then moved down by one scaled unit.
        /// </summary>
        private void PaintFilterIcon(Graphics g, Rectangle rect, Color color)
        {
            var activeIcon = StiSymbolIcon.Filter;

            var font = StiFontAwesome.Get(activeIcon.Size);
            using (var brush = new SolidBrush(color))
            using (var centerStringFormat = new StringFormat())
            {
                centerStringFormat.Alignment = StringAlignment.Center;
                centerStringFormat.LineAlignment = StringAlignment.Center;

                var pressedSize = g.MeasureString(activeIcon.Icon, font, rect.Size, centerStringFormat);
                var pressedRect = new RectangleF(rect.X + (rect.Width - pressedSize.Width) / 2,
                    rect.Y + (rect.Height - pressedSize.Height) / 2,
                    pressedSize.Width, pressedSize.Height);
                                
                pressedRect.Y = pressedRect.Y + StiScaleUI.I1;
                g.DrawString(activeIcon.Icon, font, brush, pressedRect, centerStringFormat);
            }
        }

        /// <summary>
        /// Works on clones, so the element's own filter rules stay unchanged. Each path keeps only
        /// the text after its first dot, so "Orders.Country" becomes "Country". Values that convert
        /// to dates are replaced by their short date string. Elements without user filters return
        /// an empty string.
        /// </summary>
        internal static string GetDataTableFilterQueryStringRepresentation(IStiElement element)
        {
            var filters = element as Stimulsoft.Data.Engine.IStiUserFilters;
            if (filters == null)
                return "";

            var rules = filters.UserFilters.Select(f => (Stimulsoft.Data.Engine.StiDataFilterRule)f.Clone()).ToList();
            rules.ForEach(f =>
            {
                int index = f.Path != null ? f.Path.IndexOfInvariant(".") : -1;
                if (index != -1)
                    f.Path = f.Path.Substring(index + 1);

                index = f.Path2 != null ? f.Path2.IndexOfInvariant(".") : -1;
                if (index != -1)
                    f.Path2 = f.Path2.Substring(index + 1);

                var value = StiValueHelper.TryToNullableDateTime(f.Value);
                if (value != null)
                    f.Value = value.Value.ToShortDateString();

                var value2 = StiValueHelper.TryToNullableDateTime(f.Value2);
                if (value2 != null)
                    f.Value2 = value2.Value.ToShortDateString();
            });
            return Stimulsoft.Data.Engine.StiDataFilterRuleHelper.GetDataTableFilterQuery(rules, null, null, null);
        }

        #region Methods
        /// <summary>
        /// Double buffering with all painting in WM_PAINT reduces flicker, and ResizeRedraw
        /// repaints the whole panel on resize. The child is added before any action buttons are
        /// created and is positioned last.
        /// </summary>
        public StiHolderElementControl(IStiElement element, Control child, bool showActionButtons = true)
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            Element = element;
            Child = child;

            Controls.Add(Child);

            if (showActionButtons)
                StiActionButtonsHelper.CreateActionButtons(this, element);

            RefreshChildLocation();
        }

        public void RefreshActionButtons()
        {
            StiActionButtonsHelper.RefreshButtonsVisibility(this, Element);
        }

        public void RefreshStatus(bool checkProgressStatus)
        {
            ElementChild?.RefreshStatus(checkProgressStatus);
        }

        /// <summary>
        /// Skipped while the panel has no area, because there is no size yet to lay out the child
        /// in. Otherwise the child fills the content rectangle that the painter computes from the
        /// element's border and title.
        /// </summary>
        private void RefreshChildLocation()
        {
            if (Width <= 0 || Height <= 0)
                return;

            var paintRect = new Rectangle(0, 0, Width, Height);
            var contentRect = StiElementControlPainter.GetContentRect(Element, paintRect);
            Child.SetBounds(contentRect.X, contentRect.Y, contentRect.Width, contentRect.Height);
        }
        #endregion

        /// <summary>
        /// Does nothing when the child is not an element control.
        /// </summary>
        public void RemoveFilter()
        {
            ElementChild?.RemoveFilter();
        }

        /// <summary>
        /// Does nothing when the child is not an element control.
        /// </summary>
        public void SwitchFilterMultiOption()
        {
            ElementChild?.SwitchFilterMultiOption();
        }
    }
}
