using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.ListBox;

namespace Stimulsoft.Dashboard.Viewer.Controls.ListBox
{
    /// <summary>
    /// The items of a horizontal list box element laid out in a row (wrapping onto the next rows): a click checks an
    /// item (toggles it with MultiSelection), with a check box or a radio button before it, the checked items filled.
    /// </summary>
    [ToolboxItem(false)]
    public class StiHorizontalListBox : Control
    {
        #region Fields
        private int hotTrackingIndex = -1;
        private StiControlColorCollection colors;
        private List<Rectangle> itemRects = new List<Rectangle>();
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<StiListBoxItem> Items { get; } = new List<StiListBoxItem>();

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MultiSelection { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowRadioButtons { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsTransparent { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TrackingIndex => hotTrackingIndex;

        /// <summary>
        /// The first checked item.
        /// </summary>
        [Browsable(false)]
        public StiListBoxItem SelectedItem => Items.FirstOrDefault(i => i.Checked);

        [Browsable(false)]
        public int SelectedIndex => Items.FindIndex(i => i.Checked);

        [Browsable(false)]
        public object SelectedValue => SelectedItem?.Value;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get
            {
                return colors;
            }
            set
            {
                if (value != colors)
                {
                    colors = value;
                    colors.Control = this;
                    Invalidate();
                }
            }
        }

        public override Color BackColor
        {
            get
            {
                return IsTransparent ? Color.Transparent : base.BackColor;
            }
            set
            {
                base.BackColor = IsTransparent ? Color.Transparent : value;
            }
        }
        #endregion

        #region Events
        public event EventHandler<StiListBoxItemSelectionChangedEventArgs> ItemSelectionChanged;

        public event StiListBoxTrackingIndexChangedEventHandler TrackingIndexChanged;
        #endregion

        #region Methods
        public void SelectAllItems()
        {
            Items.ForEach(i => i.Checked = true);
            Invalidate();
        }

        public void ResetAllItemsSelectionAndSelectFirstOnly()
        {
            for (var index = 0; index < Items.Count; index++)
                Items[index].Checked = index == 0;

            Invalidate();
        }

        /// <summary>
        /// Lays the items out again: each as wide as its text and its check, left to right, wrapping at the width.
        /// </summary>
        public void RefreshUI()
        {
            itemRects = new List<Rectangle>();
            var height = StiScaleUI.YYI(32);
            var gap = StiScaleUI.I4;
            int x = gap, y = 0;

            using (var g = CreateGraphics())
            {
                foreach (var item in Items)
                {
                    var width = (int)Math.Ceiling(g.MeasureString(item.ToString(), Font).Width) + GetCheckWidth() + 2 * StiScaleUI.I6;
                    if (x > gap && x + width > Width)
                    {
                        x = gap;
                        y += height;
                    }
                    itemRects.Add(new Rectangle(x, y, width, height));
                    x += width + gap;
                }
            }
            Invalidate();
        }

        private int GetCheckWidth() => StiCheckPainter.GetCheckSize() + StiScaleUI.I4;

        private int GetItemIndex(Point point) => itemRects.FindIndex(r => r.Contains(point));

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            RefreshUI();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var checkSize = StiCheckPainter.GetCheckSize();
            for (var index = 0; index < Items.Count && index < itemRects.Count; index++)
            {
                var item = Items[index];
                var rect = itemRects[index];
                var isHot = index == hotTrackingIndex;

                if (item.Checked || isHot)
                    StiDrawing.FillRectangle(g, Colors.GetBackColor(item.Checked, isHot), rect);

                var checkRect = new Rectangle(rect.X + StiScaleUI.I4, rect.Y + (rect.Height - checkSize) / 2, checkSize, checkSize);
                var glyphColor = Colors.GetGlyphColor(item.Checked, isHot);
                if (ShowRadioButtons)
                    StiCheckPainter.PaintRadioButton(g, RectangleD.CreateFromRectangle(checkRect), item.Checked, glyphColor, (float)StiScaleUI.Factor);
                else
                    StiCheckPainter.PaintCheckBox(g, checkRect, item.Checked, glyphColor);

                using (var format = new StringFormat { LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap })
                {
                    var textRect = new Rectangle(checkRect.Right + StiScaleUI.I4, rect.Y, rect.Right - checkRect.Right - StiScaleUI.I4, rect.Height);
                    StiDrawing.DrawString(g, item.ToString(), Font, Colors.GetForeColor(item.Checked, isHot), textRect, format);
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            var index = GetItemIndex(e.Location);
            if (index == -1)
                return;

            var item = Items[index];
            if (MultiSelection)
                item.Checked = !item.Checked;
            else
                item.Checked = true;

            Invalidate();
            ItemSelectionChanged?.Invoke(this, new StiListBoxItemSelectionChangedEventArgs(item, index));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SetTrackingIndex(GetItemIndex(e.Location));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetTrackingIndex(-1);
        }

        private void SetTrackingIndex(int index)
        {
            if (hotTrackingIndex == index)
                return;

            hotTrackingIndex = index;
            Invalidate();
            TrackingIndexChanged?.Invoke(this, new StiListBoxTrackingIndexChangedEventArgs(index));
        }
        #endregion

        public StiHorizontalListBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            Colors = new StiControlColorCollection(this);
        }
    }
}
