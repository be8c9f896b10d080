/*
 * Extends an edit box with a second clickable button drawn beside the first, with its own icon,
 * hover and pressed state and a ButtonClick2 event. The mouse handlers keep IsMouseOverButton2 and
 * IsButtonPressed2 in step with the cursor, and their setters repaint only on change; OnPaint then
 * draws both buttons from that state. The content width shrinks by the second button's width, and
 * presses over it raise ButtonClick2 instead of reaching the base mouse-down handling.
 */
using Stimulsoft.Base.Drawing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiMultiEditBox : StiEditBox
    {
        #region Methods
        /// <summary>
        /// Hit-tests the live screen cursor, converted to client coordinates, rather than an event
        /// location, so handlers that carry no coordinates can call it too.
        /// </summary>
        private bool GetIsMouseOverButton2()
        {
            return this.GetButtonRect2().Contains(this.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// With the first button hidden, the second takes its slot; otherwise it sits one button
        /// width to its left, e.g. a first button at X 80 with width 20 puts the second at X 60.
        /// </summary>
        public Rectangle GetButtonRect2()
        {
            var rect = this.GetButtonRect();
            if (!this.ShowButton)
            {
                return rect;
            }

            rect.X -= rect.Width;
            return rect;
        }

        /// <summary>
        /// Only the second button's width is removed here; whatever the base rectangle already
        /// excludes stays as it is.
        /// </summary>
        public override Rectangle GetContentRect()
        {
            var rect = base.GetContentRect();
            if (this.ShowButton2)
            {
                var button2Rect = this.GetButtonRect2();
                rect.Width -= button2Rect.Width;
            }

            return rect;
        }
        #endregion

        #region Events
        [Category("Stimulsoft")]
        public event EventHandler ButtonClick2;

        protected virtual void OnButtonClick2(EventArgs e)
        {
            this.ButtonClick2?.Invoke(this, e);
        }

        /// <summary>
        /// Public entry point so other code can raise ButtonClick2 as if the button had been
        /// clicked.
        /// </summary>
        public void InvokeButtonClick2(EventArgs e)
        {
            this.OnButtonClick2(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Fires only after the base click handling, and only when the button is shown, the
            // cursor is over it and the control is enabled.
            if (this.ShowButton2 && this.IsMouseOverButton2 && this.IsEnabled)
            {
                this.OnButtonClick2(e);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Tests one bit of the pressed-button flags; the pressed state then follows whether
            // the cursor is over the second button at that moment.
            if (((int) e.Button & 1048576) > 0 && this.ShowButton2)
            {
                this.IsButtonPressed2 = this.IsMouseOverButton2;
                if (this.IsMouseOverButton2)
                {
                    this.Focus();
                }
            }

            // A press over the second button skips the base handler, so the editing area never
            // receives it.
            if (this.IsMouseOverButton2)
            {
                return;
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing clears the pressed state of both buttons together.
            if (((int) e.Button & 1048576) > 0 && this.ShowButton2)
            {
                this.IsButtonPressed = false;
                this.IsButtonPressed2 = false;
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.ShowButton2)
            {
                this.IsMouseOverButton2 = this.GetIsMouseOverButton2();
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            // Hover and pressed flags are reset only while the second button is shown.
            if (!this.ShowButton2)
            {
                return;
            }

            this.IsMouseOverButton2 = false;
            this.IsButtonPressed2 = false;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            if (this.ShowButton2)
            {
                this.IsMouseOverButton2 = this.GetIsMouseOverButton2();
            }
        }
        #endregion

        #region Paint
        protected override void OnPaint(PaintEventArgs p)
        {
            var g = p.Graphics;
            this.PaintBackground(g);
            this.PaintContent(p);
            if (this.ShowButton)
            {
                this.PaintButton(g, this.GetButtonRect(), this.ButtonBitmap as Bitmap, this.ButtonIconKind, this.IsMouseOverButton,
                    this.IsButtonPressed);
            }

            if (this.ShowButton2)
            {
                this.PaintButton(g, this.GetButtonRect2(), this.ButtonBitmap2 as Bitmap, this.ButtonIconKind2,
                    this.IsMouseOverButton2, this.IsButtonPressed2);
            }

            // The border is drawn last so it lies over the buttons' edges.
            this.PaintBorder(g);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Each state setter here returns early on an unchanged value, so repeated mouse events do
        /// not trigger repeated repaints.
        /// </summary>
        protected bool IsButtonPressed2 
        {
            get => this.isButtonPressed2;
            set
            {
                if (this.isButtonPressed2 == value)
                {
                    return;
                }

                this.isButtonPressed2 = value;
                this.Invalidate();
            }
        }

        protected virtual bool IsMouseOverButton2
        {
            get => this.isMouseOverButton2;
            set
            {
                if (this.isMouseOverButton2 == value)
                {
                    return;
                }

                this.isMouseOverButton2 = value;
                this.Invalidate();
            }
        }

        [DefaultValue((string)null)]
        [Category("Stimulsoft")]
        public Image ButtonBitmap2 { get; set; }

        [DefaultValue(StiButtonIconKind.DropDownArrow)]
        [Category("Stimulsoft")]
        public virtual StiButtonIconKind ButtonIconKind2
        {
            get => this.buttonIconKind2;
            set
            {
                if (value == this.buttonIconKind2)
                {
                    return;
                }

                this.buttonIconKind2 = value;
                this.Invalidate();
            }
        }

        [DefaultValue(true)]
        [Category("Stimulsoft")]
        public bool ShowButton2
        {
            get => this.showButton2;
            set
            {
                if (this.showButton2 == value)
                {
                    return;
                }

                this.showButton2 = value;
                this.Invalidate();
            }
        }
        #endregion

        #region Fields
        private bool showButton2 = true;
        private bool isButtonPressed2;
        private bool isMouseOverButton2;
        private StiButtonIconKind buttonIconKind2;
        #endregion
    }
}
