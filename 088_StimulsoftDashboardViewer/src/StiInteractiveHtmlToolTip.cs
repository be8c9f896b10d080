/*
 * A borderless, top-most popup window that shows HTML text with clickable hyperlinks and stays
 * open while the mouse is over it. SetHtmlToolTip stores the text and starts a 300 ms timer. On
 * the tick, if the target control still has the mouse, ShowToolTip measures the text, places the
 * popup near the cursor within the screen, shows it without activation and positions any shadow
 * window. Leaving the popup starts a 500 ms hide timer that gives up if the mouse returns, and a
 * click opens the link under the cursor, then hides the popup.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Point = System.Drawing.Point;

namespace Stimulsoft.Dashboard.Viewer
{
    [ToolboxItem(false)]
    [DesignTimeVisible(false)]
    public class StiInteractiveHtmlToolTip : Control
    {
        #region Fields
        private StiToolTipObject toolTipObject = new StiToolTipObject();
        /// <summary>
        /// Set on disposal so that a pending show-timer tick does nothing.
        /// </summary>
        private bool isDead;
        /// <summary>
        /// Both timers are created on first use and reused afterwards.
        /// </summary>
        private Timer timerHiding;
        private System.Windows.Forms.Timer timerShowing;
        /// <summary>
        /// The control from the latest SetHtmlToolTip call; the show tick checks whether the mouse
        /// is over it.
        /// </summary>
        private Control showingControl;
        private PopupShadow popupShadow;
        /// <summary>
        /// ThreadStatic gives one bitmap per thread; it serves only as a 1x1 surface for measuring.
        /// </summary>
        [ThreadStatic]
        private static Bitmap tempBitmap;

        /// <summary>
        /// The shadow window sits this many pixels right of and below the popup.
        /// </summary>
        private const int SHADOW_MARGIN = 5;

        private const Int64 WS_POPUP = 0x80000000;
        private const Int64 WS_CLIPSIBLINGS = 0x4000000; //Clips child windows relative to each other; that is, when a particular child window receives a WM_PAINT message, the WS_CLIPSIBLINGS style clips all other overlapping child windows out of the region of the child window to be updated. If WS_CLIPSIBLINGS is not specified and child windows overlap, it is possible, when drawing within the client area of a child window, to draw within the client area of a neighboring child window.
        private const Int64 WS_CLIPCHILDREN = 0x2000000; //Excludes the area occupied by child windows when drawing occurs within the parent window. This style is used when creating the parent window.
        private const Int64 WS_EX_TOOLWINDOW = 0x00000080;
        private const Int64 WS_EX_TOPMOST = 0x00000008;
        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            isDead = true;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hit-tests the HTML on every move, showing a hand cursor over a link.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var url = GetHyperlinkUnderMouse(e.Location);
            Cursor = url != null ? Cursors.Hand : Cursors.Default;
        }

        /// <summary>
        /// Clears IsMouseOver before calling Hide, so Hide goes on to start the delayed hide.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.Cursor = Cursors.Default;
            this.IsMouseOver = false;
            Hide(this);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // EventArgs carries no position, so the current cursor is converted to client
            // coordinates.
            var point = this.PointToClient(Control.MousePosition);
            var url = GetHyperlinkUnderMouse(point);
            if (url != null)
            {
                try
                {
                    // A global handler gets the first chance; if it returns false, the URL is
                    // started as a process. Any error is shown in a message box.
                    if (!StiOptions.Engine.GlobalEvents.InvokeHyperlinkClick(this, url))
                        StiProcess.Start(url);
                }
                catch (Exception e1)
                {
                    Stimulsoft.Controls.StiMessageBox.Show(e1.Message);
                }
            }

            // Hides at once whether or not a link was clicked.
            HideElements();
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area itself under the Opaque style.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var sourceLeft = 1;
            var rect = this.ClientRectangle;
            StiRoundedBackgroundGdiPainter.PaintBackground(g, rect, this.Border, this.CornerRadius, this.Brush, StiButtonShapeType.Rectangle, true, sourceLeft);

            // Shrinks the border rectangle by one so its right and bottom edges stay inside the
            // client area.
            rect.Width--;
            rect.Height--;
            if (this.Border != null)
            {
                StiRoundedBorderGdiPainter.PaintBorder(g, rect, this.Border, this.CornerRadius, StiButtonShapeType.Rectangle, sourceLeft, false);
            }

            StiAutoSizeHtmlTextHelper.Draw(g, RectangleD.CreateFromRectangle(this.ClientRectangle), Text, toolTipObject, 1,
                StiBrush.ToColor(TextBrush), false, StringTrimming.None);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.IsMouseOver = true;
        }

        /// <summary>
        /// Keeps the shadow offset from the popup as it moves; SWP_NOSIZE leaves the shadow's size
        /// unchanged.
        /// </summary>
        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            if (popupShadow != null)
            {
                NativeFunctions.SetWindowPos(popupShadow.Handle, new IntPtr(0), this.Left + SHADOW_MARGIN, this.Top + SHADOW_MARGIN, 0, 0,
                    (int)(NativeFunctions.WindowPosFlags.SWP_NOACTIVATE |
                    NativeFunctions.WindowPosFlags.SWP_NOSIZE |
                    NativeFunctions.WindowPosFlags.SWP_SHOWWINDOW));
            }
        }
        
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Hiding disposes the shadow, so ShowToolTip creates a new one the next time it needs
            // one.
            if (!Visible && popupShadow != null)
            {
                popupShadow.Hide();
                popupShadow.Dispose();
                popupShadow = null;
            }

            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Shrinks rect by the border width less one, scaled. Math.Ceiling on the negative amount
        /// rounds toward zero: a border of 2 at scale 1.25 gives -1.25, then -1, so the inset is 1
        /// per side.
        /// </summary>
        public RectangleD GetBorderContentRect(RectangleD rect, double scale)
        {
            float size = GetSizeIncludingSide();
            if (size >= 1f)
                size -= 1f;

            rect.Inflate(Math.Ceiling(-size * scale), Math.Ceiling(-size * scale));

            return rect;
        }

        /// <summary>
        /// Check order matters: Double returns 3 whatever the sides, and a non-Double style with no
        /// sides returns 0.
        /// </summary>
        private float GetSizeIncludingSide()
        {
            if (this.Border == null || this.Border.Style == StiPenStyle.None)
            {
                return 0f;
            }
            if (this.Border.Style == StiPenStyle.Double)
            {
                return 3f;
            }

            if (this.Border.Side == StiBorderSides.None)
            {
                return 0f;
            }

            return (float)this.Border.Size;
        }

        /// <summary>
        /// With full trust and the PDF option that allows Windows libraries, a screen Graphics is
        /// used; otherwise one is made from the per-thread bitmap. The caller disposes the
        /// Graphics, and the bitmap is kept.
        /// </summary>
        private static Graphics GetTempGraphics()
        {
            if (StiOptions.Engine.FullTrust && StiOptions.Export.Pdf.AllowInvokeWindowsLibraries)
                return Graphics.FromHwnd(IntPtr.Zero);

            if (tempBitmap == null)
                tempBitmap = new Bitmap(1, 1);
            return Graphics.FromImage(tempBitmap);
        }

        /// <summary>
        /// Returns the URL of the hyperlink, which is located at the specified mouse position. If the link does not exist, returns null.
        /// </summary>
        public string GetHyperlinkUnderMouse(Point mousePosition)
        {
            using (Graphics g = GetTempGraphics())
            {

            // Insets by the margin, measures, and if the text overflows, scales it uniformly and
            // centers it. A 200x100 rect with 400x50 text gives ratios 0.5 and 1, so scale 0.5 and
            // a 200x25 rect shifted down by 37.5.
            var textRect = RectangleD.CreateFromRectangle(ClientRectangle);
            textRect.Inflate(-MarginDistance, -MarginDistance);

            var size = StiAutoSizeHtmlTextHelper.Measure(g, textRect, Text, null, null);
            var ratioWidth = size.Width > textRect.Width ? textRect.Width / size.Width : 1;
            var ratioHeight = size.Height > textRect.Height ? textRect.Height / size.Height : 1;
            var scale = Math.Min(ratioWidth, ratioHeight);
            if (scale < 1)
            {
                textRect = new RectangleD(
                    textRect.X + (textRect.Width - (size.Width * scale)) / 2,
                    textRect.Y + (textRect.Height - (size.Height * scale)) / 2,
                    size.Width * scale,
                    size.Height * scale);
            }

            return StiAutoSizeHtmlTextHelper.GetHyperlinkUnderMouse(g, textRect, Text, null, mousePosition, scale);
            }
        }

        /// <summary>
        /// Measures like the plain tooltip, but pads each dimension by twice MarginDistance, the
        /// margin that hit-testing insets.
        /// </summary>
        private Size MeasureSize(string text)
        {
            if (string.IsNullOrEmpty(text))
                return Size.Empty;

            using (var bmp = new Bitmap(1, 1))
            using (var g = Graphics.FromImage(bmp))
            {
                var rect = new System.Drawing.Rectangle(0, 0, StiScale.XXI(200), 10000);
                var info = StiAutoSizeHtmlTextHelper.Measure(g, RectangleD.CreateFromRectangle(rect), text, toolTipObject, 1).ToSize();
                info.Width += MarginDistance * 2;
                info.Height += MarginDistance * 2;

                return info;
            }
        }

        /// <summary>
        /// Does nothing while the mouse is over the popup; otherwise starts a 500 ms timer. The
        /// tick checks again, so returning to the popup within that time keeps it open, and a
        /// completed hide also clears Text.
        /// </summary>
        public void Hide(Control control)
        {
            if (IsMouseOver)
                return;

            if (timerHiding == null)
            {
                timerHiding = new Timer();
                timerHiding.Interval = 500;
                timerHiding.Tick += (a, b) =>
                {
                    timerHiding.Stop();

                    if (IsMouseOver)
                        return;

                    HideElements();
                    Text = "";
                };
            }
            timerHiding.Start();
        }

        /// <summary>
        /// Hides at once, without the delay or the mouse check.
        /// </summary>
        private void HideElements()
        {
            base.Hide();
            this.popupShadow?.Hide();
        }

        /// <summary>
        /// Text is updated at once, but the popup only appears after 300 ms and only if the mouse
        /// is still over the control given by the latest call then. Exceptions while
        /// showing are swallowed.
        /// </summary>
        public void SetHtmlToolTip(Control control, String text)
        {
            Text = text;
            showingControl = control;
            if (timerShowing == null)
            {
                timerShowing = new System.Windows.Forms.Timer();
                timerShowing.Interval = 300;
                timerShowing.Tick += (a, b) =>
                {
                    timerShowing.Stop();
                    try
                    {
                        // isDead stops a tick that arrives after disposal from showing the popup.
                        if (!isDead && IsMoouseOverControl(showingControl))
                        {
                            ShowToolTip();
                        }
                    }
                    catch
                    {
                    }
                };
            }

            timerShowing.Start();
        }

        private bool IsMoouseOverControl(Control control)
        {
            // Converts the screen cursor position into the control's client coordinates.
            return control.ClientRectangle.Contains(control.PointToClient(Control.MousePosition));           
        }
        #endregion

        public void ShowToolTip()
        {
            var size = MeasureSize(Text);
            // Starts at the cursor with the measured size, grows by StiScale.I2 on each side, then
            // shifts right by I12 and down by I(24) to clear the pointer.
            var realLocation = new Rectangle(Control.MousePosition.X, Control.MousePosition.Y, size.Width, size.Height);
            realLocation.Inflate(StiScale.I2, StiScale.I2);
            realLocation.Offset(StiScale.I12, StiScale.I(24));

            var screen = BarFunctions.ScreenFromPoint(Control.MousePosition);
            if (screen != null)
            {
                var size2 = screen.WorkingArea.Size;
                size2.Width -= (int)(size2.Width * 0.2f);

                // A right overflow moves the popup left by exactly that amount; a right edge of
                // 1950 against a working-area right of 1920 shifts it left by 30.
                if (realLocation.Right > screen.WorkingArea.Right)
                    realLocation.X = realLocation.Left - (realLocation.Right - screen.WorkingArea.Right);

                // A bottom overflow flips the popup above the cursor, or above referenceRectangle
                // when one is set.
                if (realLocation.Bottom > screen.Bounds.Bottom)
                {
                    if (referenceRectangle.IsEmpty)
                        realLocation.Y = Control.MousePosition.Y - realLocation.Height;
                    else
                        realLocation.Y = referenceRectangle.Y - realLocation.Height - 1;
                }

                // If the placement covers the cursor, the popup goes just below it when it fits
                // the working-area height and does not overlap referenceRectangle, and otherwise
                // just above it.
                if (realLocation.Contains(Control.MousePosition.X, Control.MousePosition.Y))
                {
                    if ((realLocation.Height + Control.MousePosition.Y + 1 <= screen.WorkingArea.Height) &&
                        (referenceRectangle.IsEmpty || !referenceRectangle.IntersectsWith(
                            new Rectangle(realLocation.X, Control.MousePosition.Y + 1, realLocation.Width, realLocation.Height))))
                    {
                        realLocation.Y = Control.MousePosition.Y + 1;
                    }
                    else
                    {
                        realLocation.Y = Control.MousePosition.Y - realLocation.Height - 1;
                    }
                }
            }

            this.Location = realLocation.Location;
            this.ClientSize = realLocation.Size;

            // A shadow window is used only when the system drop shadow is off and ShowShadow is
            // set.
            if (!NativeFunctions.ShowDropShadow && this.ShowShadow)
            {
                if (popupShadow == null)
                {
                    popupShadow = new PopupShadow(NativeFunctions.AlphaBlendingSupported);
                    popupShadow.CreateControl();
                }
                popupShadow.Hide();
            }


            // Shows without activating, so focus stays in the owning window; position and size are
            // already set.
            NativeFunctions.SetWindowPos(this.Handle, new IntPtr(0), 0, 0, 0, 0,
                (int)(NativeFunctions.WindowPosFlags.SWP_NOACTIVATE | NativeFunctions.WindowPosFlags.SWP_NOSIZE |
                NativeFunctions.WindowPosFlags.SWP_NOMOVE | NativeFunctions.WindowPosFlags.SWP_SHOWWINDOW));

            if (popupShadow != null)
            {
                // Places the shadow directly behind the popup window, offset by SHADOW_MARGIN and
                // 2 px smaller in each dimension.
                NativeFunctions.SetWindowPos(popupShadow.Handle, this.Handle, realLocation.Left + SHADOW_MARGIN, realLocation.Top + SHADOW_MARGIN,
                    realLocation.Width - 2, realLocation.Height - 2,
                    (int)(NativeFunctions.WindowPosFlags.SWP_NOACTIVATE | NativeFunctions.WindowPosFlags.SWP_SHOWWINDOW));

                popupShadow.UpdateShadow();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cParams = base.CreateParams;
                // A popup style with tool-window and top-most extended styles: no caption and no
                // taskbar button, and it stays above other windows.
                cParams.Style = unchecked((int)(WS_POPUP | WS_CLIPSIBLINGS | WS_CLIPCHILDREN));
                cParams.ExStyle = unchecked((int)(WS_EX_TOOLWINDOW | WS_EX_TOPMOST));
                cParams.Caption = "";
                return cParams;
            }
        }

        #region Properties
        private bool ShowShadow { get; set; }

        private bool IsMouseOver { get; set; }

        public StiBrush Brush { get; set; } = new StiSolidBrush(Color.White);

        public virtual StiBrush TextBrush { get; set; } = new StiSolidBrush(Color.Black);

        public StiCornerRadius CornerRadius { get; set; } = new StiCornerRadius();
        
        /// <summary>
        /// Defaults to a solid, one-pixel, light gray border on all sides.
        /// </summary>
        public StiSimpleBorder Border { get; set; } = new Base.Drawing.StiSimpleBorder(StiBorderSides.All, Color.FromArgb(200, 200, 200), 1, StiPenStyle.Solid);

        private int MarginDistance { get { return StiScale.I10; } }
        
        /// <summary>
        /// Alias for Text; painting, measuring and hit-testing all read Text.
        /// </summary>
        public String HtmlText
        {
            get
            {
                return Text;
            }
            set
            {
                Text = value;
            }
        }

        public bool Active => Visible;

        /// <summary>
        /// A screen-coordinate area that ShowToolTip avoids covering when it flips vertically;
        /// Empty means only the cursor is considered.
        /// </summary>
        public Rectangle referenceRectangle = Rectangle.Empty;
        #endregion

        public StiInteractiveHtmlToolTip()
        {
            // Not selectable, so the popup never takes focus. Opaque and AllPaintingInWmPaint
            // leave all painting to OnPaint.
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.Opaque, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            this.Font = SystemFonts.DefaultFont;
            this.BackColor = SystemColors.Control;
            this.ForeColor = SystemColors.ControlText;
        }

        private class StiToolTipObject : IStiFont, IStiHorAlignment, IStiVertAlignment
        {
            public Font Font { get; set; } = new Font("Arial", 12);
            public StiHorAlignment HorAlignment { get; set; } = StiHorAlignment.Center;
            public StiVertAlignment VertAlignment { get; set; } = StiVertAlignment.Center;
        }
    }
}
