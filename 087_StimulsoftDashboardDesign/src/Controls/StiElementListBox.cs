using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Dashboard.Design.Editors;

namespace Stimulsoft.Dashboard.Design.Controls
{
    /// <summary>
    /// The list of the elements that lie outside their dashboard (the unplaced elements' form): each row shows the
    /// picture of the element's kind and its name; a row dragged out of the list is the component that the page then
    /// places. The pictures are kept by the element's type until DisposeCache.
    /// </summary>
    [ToolboxItem(false)]
    public sealed class StiElementListBox : Stimulsoft.Report.Design.Controls.StiItemListBox
    {
        #region Fields
        private readonly Dictionary<Type, Image> images = new Dictionary<Type, Image>();
        private Point dragOrigin;
        private bool isDragging;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiElementEditorForm Editor { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override int ItemHeight
        {
            get => StiScaleUI.I(32);
            set { }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Disposes the pictures kept for the rows.
        /// </summary>
        public void DisposeCache()
        {
            foreach (var image in images.Values)
                image?.Dispose();

            images.Clear();
        }

        private Image GetImage(StiComponent component)
        {
            if (!images.TryGetValue(component.GetType(), out var image))
            {
                image = Editor?.Designer?.GetToolBoxImageType(component.GetType(), typeof(StiComponent));
                images[component.GetType()] = image;
            }
            return image;
        }
        #endregion

        #region Overrides
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count) return;

            var isSelected = SelectedIndex == e.Index;
            var rect = e.Bounds;
            rect.Inflate(-StiScaleUI.I2, -StiScaleUI.I1);

            StiButtonHelper.DrawButtonBackground(e.Graphics, rect, StiControlPaint.GetItemBackground(isSelected, false, Focused), StiUX.DefaultItemCornerRadius);

            var component = Items[e.Index] as StiComponent;
            var image = component != null ? GetImage(component) : null;
            if (image != null)
                e.Graphics.DrawImage(image, rect.X + StiScaleUI.I4, rect.Y + (rect.Height - image.Height) / 2, image.Width, image.Height);

            var textRect = new Rectangle(rect.X + StiScaleUI.I(28), rect.Y, rect.Width - StiScaleUI.I(28), rect.Height);
            TextRenderer.DrawText(e.Graphics, component?.Name ?? Items[e.Index]?.ToString(), Font, textRect,
                StiControlPaint.GetItemForeground(isSelected, false, Focused), TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            dragOrigin = e.Location;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // A row dragged beyond the drag size goes to the page, which takes it when the pointer leaves the list.
            var size = SystemInformation.DragSize;
            var zone = new Rectangle(dragOrigin.X - size.Width / 2, dragOrigin.Y - size.Height / 2, size.Width, size.Height);
            if (!isDragging && e.Button == MouseButtons.Left && SelectedItem != null && !zone.Contains(e.Location))
            {
                isDragging = true;
                DoDragDrop(SelectedItem, DragDropEffects.Move);
                isDragging = false;
            }
        }
        #endregion

        public StiElementListBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }
    }
}
