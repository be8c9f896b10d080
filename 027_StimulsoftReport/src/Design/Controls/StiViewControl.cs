using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// The design surface of a page: paints the page with its components as the engine's painters
    /// draw them while designing, marks the selected components, and hands the mouse, the keyboard
    /// and dragged data to the current tool of the designer.
    /// </summary>
    [ToolboxItem(false)]
    public class StiViewControl : Control
    {
        #region Consts
        /// <summary>
        /// The size of the handles of a selected component, in pixels.
        /// </summary>
        internal const int HandleSize = 6;
        #endregion

        #region Properties
        private StiPageViewControl PageView => Parent as StiPageViewControl;

        internal StiDesignerControl Designer => PageView?.Designer;

        internal StiPage Page => PageView?.Page;
        #endregion

        #region Methods
        /// <summary>
        /// Drops the references to the designer; the control is not used afterwards.
        /// </summary>
        public void DisposeRes()
        {
            Parent?.Controls.Remove(this);
            Dispose();
        }

        /// <summary>
        /// Gets the rectangle of the component on the surface, in pixels.
        /// </summary>
        internal static Rectangle GetComponentRect(StiComponent component)
        {
            var page = component.Page;
            if (page == null) return Rectangle.Empty;

            var rect = component.GetPaintRectangle();
            var scale = StiScaleUI.Factor;
            var left = page.IsForm ? 0 : page.Unit.ConvertToHInches(page.Margins.Left) * page.Zoom;
            var top = page.IsForm ? 0 : page.Unit.ConvertToHInches(page.Margins.Top) * page.Zoom;
            return new Rectangle(
                (int)((rect.X + left) * scale), (int)((rect.Y + top) * scale),
                (int)(rect.Width * scale), (int)(rect.Height * scale));
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(Color.White);

            var page = Page;
            var designer = Designer;
            if (page == null || designer?.Report == null) return;

            var state = g.Save();
            try
            {
                var scale = (float)StiScaleUI.Factor;
                g.ScaleTransform(scale, scale);
                page.Paint(new StiPaintEventArgs(g, RectangleD.Empty));
            }
            catch (Exception exception)
            {
                g.Restore(state);
                state = g.Save();
                TextRenderer.DrawText(g, exception.Message, Font, ClientRectangle, Color.Red, TextFormatFlags.WordBreak);
            }
            finally
            {
                g.Restore(state);
            }

            PaintSelection(g, page);
            PaintSelectedRectangle(g, designer);
        }

        /// <summary>
        /// Draws the handles of the selected components.
        /// </summary>
        private void PaintSelection(Graphics g, StiPage page)
        {
            var selected = page.GetSelectedComponents();
            if (selected.Count == 0) return;

            using (var pen = new Pen(Color.DimGray) { DashStyle = DashStyle.Dot })
            {
                foreach (StiComponent component in selected)
                {
                    if (component is StiPage) continue;
                    var rect = GetComponentRect(component);
                    g.DrawRectangle(pen, rect);
                    foreach (var handle in GetHandles(rect))
                    {
                        g.FillRectangle(Brushes.White, handle);
                        g.DrawRectangle(Pens.DimGray, handle);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the rectangle the user drags to select components or to create one.
        /// </summary>
        private void PaintSelectedRectangle(Graphics g, StiDesignerControl designer)
        {
            var pageView = designer.PageView;
            if (pageView == null || !pageView.IsDrawSelection) return;

            var rect = pageView.SelectedRectangle;
            if (rect.Width == 0 && rect.Height == 0) return;

            using (var pen = new Pen(Color.DimGray) { DashStyle = DashStyle.Dash })
                g.DrawRectangle(pen, Normalize(rect));
        }

        internal static Rectangle Normalize(Rectangle rect)
        {
            return Rectangle.FromLTRB(Math.Min(rect.Left, rect.Right), Math.Min(rect.Top, rect.Bottom),
                Math.Max(rect.Left, rect.Right), Math.Max(rect.Top, rect.Bottom));
        }

        /// <summary>
        /// Gets the eight handles of a selected rectangle: corners and middles of the sides.
        /// </summary>
        internal static Rectangle[] GetHandles(Rectangle rect)
        {
            var s = HandleSize;
            int x1 = rect.Left - s / 2, x2 = rect.Left + rect.Width / 2 - s / 2, x3 = rect.Right - s / 2;
            int y1 = rect.Top - s / 2, y2 = rect.Top + rect.Height / 2 - s / 2, y3 = rect.Bottom - s / 2;
            return new[]
            {
                new Rectangle(x1, y1, s, s), new Rectangle(x2, y1, s, s), new Rectangle(x3, y1, s, s),
                new Rectangle(x1, y2, s, s), new Rectangle(x3, y2, s, s),
                new Rectangle(x1, y3, s, s), new Rectangle(x2, y3, s, s), new Rectangle(x3, y3, s, s)
            };
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            var tool = Designer?.CurrentTool;
            tool?.OnMouseDown(this, e);

            // A tool that hands the press over (the create tool to the select tool, which sizes the
            // new component while the mouse is dragged) passes it to the tool it made current.
            if (Designer != null && Designer.CurrentTool != tool)
                Designer.CurrentTool?.OnMouseDown(this, e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Designer?.CurrentTool?.OnMouseMove(this, e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Designer?.CurrentTool?.OnMouseUp(this, e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Designer?.CurrentTool?.OnClick(this, e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            var designer = Designer;
            if (designer?.CurrentTool == null) return;
            if (designer.CurrentTool.OnDoubleClick(this, e))
                designer.DesignSelectedComponent();
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            StiOptions.Engine.GlobalEvents.InvokeDragEnterToPageInDesigner(Designer, e);
            Designer?.CurrentTool?.OnDragEnter(this, e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            StiOptions.Engine.GlobalEvents.InvokeDragOverPageInDesigner(Designer, e);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
            StiOptions.Engine.GlobalEvents.InvokeDragLeaveFromPageInDesigner(Designer, e);
            Designer?.CurrentTool?.OnDragLeave(this, e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            StiOptions.Engine.GlobalEvents.InvokeDragDropToPageInDesigner(Designer, e);
            Designer?.CurrentTool?.OnDragDrop(this, e);
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
            }
            return base.IsInputKey(keyData);
        }
        #endregion

        public StiViewControl()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.Selectable, true);
            AllowDrop = true;
            TabStop = true;
        }
    }
}
