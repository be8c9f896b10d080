using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Group box with a themed header band. With AllowCollapse a plus/minus box in the header
    /// folds the box down to its header and back; the expanded height is kept in ResHeight.
    /// </summary>
    [ToolboxItem(false)]
    public class StiGroupBox : GroupBox, IStiVisualThemeControl, IStiControlTheme
    {
        #region IStiVisualThemeControl
        public virtual void RefreshThemeColors()
        {
            base.ForeColor = StiUX.Foreground;
            base.BackColor = StiUX.GetBackground(ControlTheme);
            Invalidate();
        }
        #endregion

        #region IStiControlTheme
        private StiControlTheme? controlTheme;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlTheme? ControlTheme
        {
            get
            {
                return controlTheme;
            }
            set
            {
                if (controlTheme != value)
                {
                    controlTheme = value;
                    RefreshThemeColors();
                }
            }
        }

        private Color? controlAccentColor;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor
        {
            get
            {
                return controlAccentColor;
            }
            set
            {
                if (controlAccentColor != value)
                {
                    controlAccentColor = value;
                    RefreshThemeColors();
                }
            }
        }
        #endregion

        #region Properties
        private bool isMouseOverCollapse;

        [Browsable(false)]
        public virtual int HeaderSize => StiScaleUI.YYI(24);

        /// <summary>
        /// The height the box takes again when it is expanded. Collapsing stores the current
        /// height here.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(0)]
        public int ResHeight { get; set; }

        private bool collapsed;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool Collapsed
        {
            get
            {
                return collapsed;
            }
            set
            {
                if (collapsed == value)
                    return;

                SuspendLayout();
                collapsed = value;
                var oldHeight = Height;

                if (value)
                {
                    ResHeight = Height;
                    Height = HeaderSize + StiScaleUI.I4;
                }
                else
                {
                    Height = ResHeight;
                }

                // Children are hidden while the box is folded, so they cannot take focus. A combo box whose window
                // was made while it was hidden stays unseen under Mono when shown: its window is made again.
                foreach (Control control in Controls)
                {
                    control.Visible = !value;
                    if (!value && control is ComboBox && control.IsHandleCreated)
                        typeof(Control).GetMethod("RecreateHandle", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, null);
                }

                ResumeLayout();
                Invalidate();

                // A box that stands on its form takes the form's height with it (the setup forms are laid
                // out for the collapsed box, their buttons docked at the bottom).
                if (Parent is Form form)
                    form.Height += Height - oldHeight;
            }
        }

        private bool allowCollapse;
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool AllowCollapse
        {
            get
            {
                return allowCollapse;
            }
            set
            {
                if (allowCollapse != value)
                {
                    allowCollapse = value;
                    Invalidate();
                }
            }
        }
        #endregion

        #region Methods.Collapse
        /// <summary>
        /// An 11-unit square four units from the left, centred in the header.
        /// </summary>
        protected virtual Rectangle GetCollapseRectangle()
        {
            return new Rectangle(StiScaleUI.I4, (HeaderSize - StiScaleUI.I11) / 2, StiScaleUI.I11, StiScaleUI.I11);
        }

        /// <summary>
        /// Draws the plus/minus box when AllowCollapse is set: a minus while expanded, a plus
        /// while collapsed.
        /// </summary>
        protected void DrawCollapse(Graphics g)
        {
            if (!AllowCollapse)
                return;

            var rect = GetCollapseRectangle();
            var back = isMouseOverCollapse ? StiUX.GetCheckBackgroundMouseOver(ControlTheme) : StiUX.GetCheckBackground(ControlTheme);
            var border = isMouseOverCollapse ? StiUX.GetCheckBorderMouseOver(ControlTheme) : StiUX.GetCheckBorder(ControlTheme);

            StiButtonHelper.DrawButtonBackground(g, rect, back);
            StiButtonHelper.DrawButtonBorder(g, rect, border, false, false, false, DashStyle.Solid, null);
            StiDrawing.DrawLine(g, border, rect.X + StiScaleUI.I2, rect.Y + rect.Height / 2, rect.Right - StiScaleUI.I3, rect.Y + rect.Height / 2);

            if (Collapsed)
                StiDrawing.DrawLine(g, border, rect.X + rect.Width / 2, rect.Y + StiScaleUI.I2, rect.X + rect.Width / 2, rect.Bottom - StiScaleUI.I3);
        }
        #endregion

        #region Methods.Override
        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var headerRect = new Rectangle(0, 0, Width, HeaderSize);

            var textRect = headerRect;
            if (AllowCollapse)
            {
                var collapseRect = GetCollapseRectangle();
                textRect.X = collapseRect.Right + StiScaleUI.I4;
                textRect.Width = Width - textRect.X;
            }

            var flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis;
            if (RightToLeft == RightToLeft.Yes)
                flags |= TextFormatFlags.RightToLeft | TextFormatFlags.Right;

            TextRenderer.DrawText(g, Text, Font, textRect, Enabled ? ForeColor : StiUX.ItemForegroundDisabled, flags);
            StiDrawing.DrawLine(g, StiUX.GetSeparator(ControlTheme), 0, headerRect.Bottom - 1, Width, headerRect.Bottom - 1);

            DrawCollapse(g);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var over = AllowCollapse && !DesignMode && GetCollapseRectangle().Contains(e.Location);
            if (over != isMouseOverCollapse)
            {
                isMouseOverCollapse = over;
                Invalidate(GetCollapseRectangle());
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (isMouseOverCollapse)
            {
                isMouseOverCollapse = false;
                Invalidate(GetCollapseRectangle());
            }
        }

        /// <summary>
        /// A click anywhere in the header folds or unfolds the box.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            if (AllowCollapse && e.Y >= 0 && e.Y <= HeaderSize)
                Collapsed = !Collapsed;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            e.Control.Visible = !Collapsed;
        }
        #endregion

        public StiGroupBox()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);

            RefreshThemeColors();
        }
    }
}
