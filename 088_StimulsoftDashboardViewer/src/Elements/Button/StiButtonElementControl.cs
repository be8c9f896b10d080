/*
 * Push button that renders a dashboard button element. All drawing goes to
 * StiButtonElementGdiPainter, using a visual state chosen from the tracked pressed and hover
 * flags. Mouse enter, leave, down and up update those flags, and their setters repaint only when
 * the value actually changes. A click is forwarded to the element's InvokeClick with viewer
 * refresh processing switched on around it, and RefreshControl repaints when the viewer reports
 * that this control's element changed.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Button;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Events;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Elements.Button
{
    [ToolboxItem(false)]
    public class StiButtonElementControl : System.Windows.Forms.Button, IStiRefreshControl, IStiElementControl
    {
        #region IStiRefreshControl
        /// <summary>
        /// Repaints only for updates sent by the element this control shows; updates from other
        /// elements are ignored.
        /// </summary>
        public void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element)
            {
                Invalidate();
            }
        }
        #endregion

        #region IStiElementControl
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsMouseOver
        {
            get
            {
                return isMouseOver;
            }
            set
            {
                if (isMouseOver != value)
                {
                    isMouseOver = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsPressed
        {
            get
            {
                return isPressed;
            }
            set
            {
                if (isPressed != value)
                {
                    isPressed = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiButtonElement ButtonElement
        {
            get
            {
                // Null when Element is not a StiButtonElement; OnClick then does nothing, and the
                // visual-state helpers receive null.
                return Element as StiButtonElement;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IStiElement Element { get; set; }
        #endregion

        #region Events
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            IsMouseOver = true;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            IsMouseOver = false;
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            base.OnMouseDown(mevent);

            IsPressed = true;
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);

            IsPressed = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;
            // Width and height minus one, so the rectangle ends on the last pixel inside the
            // control.
            var rect = new RectangleD(0, 0, Width - 1, Height - 1);
            var visualState = GetVisualState();

            // isChecked is always false for this push button; the checked look is drawn only by
            // StiCheckButtonElementControl.
            StiButtonElementGdiPainter.PaintButton(g, rect, Element, visualState, isChecked: false);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // The finally block looks up the viewer again and switches refresh processing off even
            // when the element is missing or InvokeClick throws, so each enable call is paired
            // with a disable call.
            try
            {
                var viewerHelper = StiDashboardViewerHelper.FindViewer(this);
                StiDashboardViewerHelper.EnableRefreshViewerProcessing(viewerHelper);

                var button = ButtonElement;
                if (button == null) return;

                button.InvokeClick(sender: ButtonElement, e: e);
            }
            finally
            {
                var viewerHelper = StiDashboardViewerHelper.FindViewer(this);
                StiDashboardViewerHelper.DisableRefreshViewerProcessing(viewerHelper);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Pressed takes priority over hover, and hover over default; holding the mouse down over
        /// the button gives the pressed state.
        /// </summary>
        private StiButtonVisualState GetVisualState()
        {
            if (IsPressed)
            {
                return StiButtonVisualStatesHelper.GetPressed(ButtonElement);
            }
            else if (IsMouseOver)
            {
                return StiButtonVisualStatesHelper.GetHovered(ButtonElement);
            }
            else
            {
                return StiButtonVisualStatesHelper.GetDefault(ButtonElement);
            }
        }
        #endregion

        #region Fields
        private bool isPressed;
        private bool isMouseOver;
        #endregion

        #region  Constructors
        public StiButtonElementControl(IStiElement element = null)
        {
            // OptimizedDoubleBuffer together with AllPaintingInWmPaint draws into an off-screen
            // buffer before it is shown, which avoids flicker.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            Element = element;

            // A transparent back color, transparent flat-state colors and a zero border keep the
            // base Button from drawing its own highlight beneath the painter's output.
            this.BackColor = System.Drawing.Color.Transparent;

            this.FlatStyle = FlatStyle.Flat;
            this.FlatAppearance.BorderSize = 0;
            this.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.FlatAppearance.CheckedBackColor = System.Drawing.Color.Transparent;
            this.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
        }
        #endregion
    }
}
