using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Dashboard.Viewer.Controls.ListBox
{
    /// <summary>
    /// The list of a single-selection list box element: owner-drawn items in the element's colors, the hovered
    /// and selected item filled, a radio button before each item where the element shows them.
    /// </summary>
    [ToolboxItem(false)]
    public class StiListBox : System.Windows.Forms.ListBox
    {
        #region Fields
        private int hotTrackingIndex = -1;
        private StiControlColorCollection colors;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowRadioButtons { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TrackingIndex => hotTrackingIndex;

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

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsTransparent { get; set; }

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
        public event StiListBoxTrackingIndexChangedEventHandler TrackingIndexChanged;
        #endregion

        #region Methods.Override
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            for (var index = 0; index < Items.Count; index++)
            {
                var itemRect = GetItemRectangle(index);
                if (itemRect.IntersectsWith(e.ClipRectangle))
                    OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, itemRect, index, DrawItemState.Default));
            }
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index == -1)
                return;

            var g = e.Graphics;
            var isSelected = SelectedIndex == e.Index;
            var isTracking = e.Index == hotTrackingIndex;

            var itemRect = e.Bounds;
            itemRect.Inflate((int)(-2 * StiScaleUI.X), (int)(-1 * StiScaleUI.Y));

            if (isTracking || isSelected)
                StiDrawing.FillRectangle(g, Colors.GetBackColor(isSelected, isTracking), itemRect);

            var rectText = itemRect;
            if (ShowRadioButtons)
            {
                var checkSize = StiCheckPainter.GetCheckSize();
                var radioRect = new RectangleD(StiScaleUI.I4, e.Bounds.Y + (e.Bounds.Height - checkSize) / 2d, checkSize, checkSize);
                StiCheckPainter.PaintRadioButton(g, radioRect, isSelected, Colors.GetGlyphColor(isSelected, isTracking), (float)StiScaleUI.Factor);

                rectText.X += checkSize + StiScaleUI.I6;
                rectText.Width -= checkSize + StiScaleUI.I6;
            }

            using (var stringFormat = new StringFormat())
            {
                stringFormat.Alignment = StringAlignment.Near;
                stringFormat.FormatFlags |= StringFormatFlags.NoWrap;
                stringFormat.LineAlignment = StringAlignment.Center;
                stringFormat.Trimming = StringTrimming.EllipsisCharacter;

                StiDrawing.DrawString(g, Items[e.Index].ToString(), Font, Colors.GetForeColor(isSelected, isTracking), rectText, stringFormat);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            RefreshHotTracking();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            RefreshHotTracking();
        }
        #endregion

        #region Methods
        private void RefreshHotTracking()
        {
            var point = PointToClient(Cursor.Position);
            var index = IndexFromPoint(point);
            if (index >= 0 && index < Items.Count && !GetItemRectangle(index).Contains(point))
                index = -1;

            if (hotTrackingIndex == index)
                return;

            hotTrackingIndex = index;
            Invalidate();
            TrackingIndexChanged?.Invoke(this, new StiListBoxTrackingIndexChangedEventArgs(index));
        }
        #endregion

        public StiListBox()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            Colors = new StiControlColorCollection(this);
            BorderStyle = BorderStyle.None;
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = StiScaleUI.YYI(32);
            IntegralHeight = false;
        }
    }
}
