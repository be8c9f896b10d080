/*
 * A flat WinForms button for dashboard element actions that paints itself completely. OnPaint
 * fills the background, draws a one-pixel outline, centers the Image and may overlay a small round
 * marker. Hover colors come from the cursor position at paint time. The button stays out of
 * keyboard focus, and InvokeClick lets code raise its Click event.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Dashboard.Actions
{
    [ToolboxItem(false)]
    public class StiElementActionButton : Button
    {
        #region event Click

        /// <summary>
        /// Raises Click from code through the base InvokeOnClick, so handlers run as if the button
        /// had been clicked.
        /// </summary>
        public void InvokeClick()
        {
            base.InvokeOnClick(this, EventArgs.Empty);
        }

        #endregion

        #region Methods.override

        protected override void OnPaint(PaintEventArgs e)
        {
            var rect = new Rectangle(0, 0, Width, Height);
            Graphics g = e.Graphics;

            PaintBackground(g, rect);
            PaintBorder(g, rect);
            PaintImage(g, rect);

            DrawMarker(g, rect);
        }

        /// <summary>
        /// Left empty so the base class does not erase the background first, since OnPaint fills
        /// the whole client rectangle itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        #endregion

        #region Methods.virtual

        public virtual void DrawMarker(Graphics g, Rectangle rect)
        {
            if (!this.ShowMarker || !Enabled)
                return;

            // The caller's smoothing mode is restored in finally, so the anti-aliasing used for
            // the marker does not carry over to later drawing.
            var smoothingMode = g.SmoothingMode;

            try
            {
                using (var brush = new SolidBrush(StiColor.Get("2276d5")))
                {
                    var markerRect = new Rectangle(rect.X + StiScaleUI.I1, rect.Bottom - StiScaleUI.I10, StiScaleUI.I9, StiScaleUI.I9);

                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    StiDrawing.FillEllipse(g, Brushes.White, markerRect);
                    // Shrinking the square by StiScaleUI.I2 on every side before the second fill
                    // leaves a white ring around the colored disc.
                    markerRect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
                    StiDrawing.FillEllipse(g, brush, markerRect);
                }
            }
            finally
            {
                g.SmoothingMode = smoothingMode;
            }
        }

        private void PaintBorder(Graphics g, Rectangle rect)
        {
            var color = IsMouseOver ? StiUX.GetItemForegroundMouseOver() : StiUX.GetItemForeground();

            // Reducing the size by one makes the outline drawn from X,Y end on the last pixel
            // column and row inside the control.
            rect.Width--;
            rect.Height--;

            StiDrawing.DrawRectangle(g, color, rect.X, rect.Y, rect.Width, rect.Height);
        }

        private void PaintBackground(Graphics g, Rectangle rect)
        {
            var color = IsMouseOver ? StiUX.GetItemBackgroundMouseOver() : StiUX.GetItemBackground();
            StiDrawing.FillRectangle(g, color, rect);
        }

        private void PaintImage(Graphics g, Rectangle rect)
        {
            if (Image == null) return;
            var state = g.Save();

            try
            {
                g.SetClip(rect);
                rect.Inflate(-StiScaleUI.I3, -StiScaleUI.I3);
                // Centering example: with an inset area 24 wide and an image 16 wide, X = left +
                // (24-16)/2 = left + 4. A larger image gets a negative offset and is cut by the
                // clip, which Restore later removes.
                rect = new Rectangle(rect.X + (rect.Width - Image.Width) / 2, rect.Y + (rect.Height - Image.Height) / 2, Image.Width, Image.Height);
                g.DrawImage(Image, rect);
            }
            finally
            {
                g.Restore(state);
            }
        }

        #endregion

        #region Properties.virtual

        private bool showMarker;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool ShowMarker
        {
            get
            {
                return this.showMarker;
            }
            set
            {
                // A repaint is requested only when the value changes, and only through Parent, so
                // with no parent nothing is invalidated.
                if (this.showMarker != value) {
                    this.showMarker = value;
                    Parent?.Invalidate();
                }
            }
        }

        /// <summary>
        /// This is read fresh on each call, and no mouse enter or leave state is stored.
        /// </summary>
        private bool IsMouseOver => ClientRectangle.Contains(PointToClient(Cursor.Position));

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string ToolTip { get; set; }
        #endregion

        #region Constructors

        public StiElementActionButton()
        {
            // Resizing triggers a full repaint, and with Selectable off and TabStop false the
            // button is skipped in focus navigation.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, false);
            TabStop = false;
        }

        #endregion
    }
}
