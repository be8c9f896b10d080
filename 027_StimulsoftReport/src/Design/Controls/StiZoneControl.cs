/*
 * Draws one item of a stacked zone list. When the item has focus or a drag hovers over it, it
 * draws a border; otherwise it draws a bottom separator. Entering the item adds a close button at
 * its top-right corner the first time, and clicking that button raises Closed, which
 * StiZoneContainerControl uses to remove the item. The container sets IsDragOver while dragging,
 * and the item repaints when that value changes.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls
{
    #region StiZoneControl

    [ToolboxItem(false)]
    public class StiZoneControl : UserControl, IStiVisualThemeControl
    {
        #region Constructors

        public StiZoneControl()
        {
            this.InitializeComponent();

            // Leaves the default control styles in place when DesignMode is true.
            if (this.DesignMode) return;

            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ContainerControl, true);
        }

        #endregion

        #region Fields

        private System.ComponentModel.Container components;
        private bool isDragOver;

        #endregion

        #region Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "StiZoneControl";
            this.Size = new System.Drawing.Size(368, 58);
            this.ResumeLayout(false);
        }

        public virtual void RefreshThemeColors()
        {
            this.BackColor = StiUX.Background;
        }
        #endregion

        #region Override properties

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            // Returns the theme background whatever was assigned; RefreshThemeColors still passes
            // the theme color to the base control.
            get { return StiUX.Background; }
            set { base.BackColor = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFocused
        {
            get
            {
                // ContainsFocus makes this true while a child control inside the zone has focus,
                // not only the zone itself.
                return this.Focused || this.ContainsFocus;
            }
        }
   
        [DefaultValue(true)]
        public bool DrawBorder { get; set; } = true;

        [DefaultValue(false)]
        public bool ShowClose { get; set; } = false;

        #endregion

        #region Properties

        [DefaultValue(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool IsDragOver
        {
            get { return this.isDragOver; }
            // Invalidates only on an actual change, so repeated resets during a drag do not
            // repaint every zone.
            set
            {
                if (this.isDragOver != value)
                {
                    this.isDragOver = value;
                    this.Invalidate();
                }
            }
        }

        #endregion

        #region Close Button
        private Stimulsoft.Controls.StiButton buttonClose;

        /// <summary>
        /// Does nothing unless ShowClose is set. The button is created once, anchored top-right
        /// with a scaled 3-pixel inset, and moved to child index 0 to sit in front; later calls
        /// only show it again.
        /// </summary>
        private void AddCloseButton()
        {
            if (this.ShowClose)
            {
                if (this.buttonClose == null)
                {
                    this.buttonClose = new StiButton()
                    {
                        Anchor = AnchorStyles.Right | AnchorStyles.Top,
                        Image = StiReportDesignImages.SystemParts.Remove(StiImageSize.Normal, false),
                        Width = StiScaleUI.I16,
                        Height = StiScaleUI.I16,
                        Location = new Point(this.ClientRectangle.Right - StiScaleUI.I16 - StiScaleUI.I3, StiScaleUI.I3)
                    };

                    this.buttonClose.Click += this.ButtonClose_Click;
                    this.Controls.Add(this.buttonClose);
                    this.Controls.SetChildIndex(buttonClose, 0);
                }

                else this.buttonClose.Visible = true;
            }
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.InvokeClosed();
        }
        private void HideCloseButton()
        {
            if (this.buttonClose != null) this.buttonClose.Visible = false;
        }
        #endregion

        #region Events
        public event System.EventHandler Closed;
        internal void InvokeClosed()
        {
            // Passes null event args, so handlers must not read them.
            this.Closed?.Invoke(this, null);
        }
        #endregion

        #region Events override

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var rect = this.ClientRectangle;

            // A drag hover takes the active-focused border color even when the zone also has
            // focus.
            if (this.IsFocused || this.IsDragOver)
            {
                StiButtonHelper.DrawButtonBorder(g, rect,
                    this.IsDragOver ? StiUX.ButtonBorderActiveFocused : StiUX.ButtonBorderFocused, true, true, false, DashStyle.Solid);
            }

            else
            {
                // The separator is drawn only when there are other children, so a lone item has
                // no line. Mono paints an item still after it is taken out of its container.
                if (this.Parent != null && this.Parent.Controls.Count > 1)
                {
                    // The separator runs along the bottom pixel row, inset 4 scaled pixels at the
                    // left and ending 8 scaled pixels short of the right edge.
                    StiDrawing.DrawLine(g, StiUX.Separator,
                        rect.X + StiScaleUI.I4,
                        rect.Bottom - 1,
                        rect.Right - StiScaleUI.I8,
                        rect.Bottom - 1);
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Clicking empty space focuses the zone, which raises OnEnter and shows the close
            // button.
            this.Focus();
            this.Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Repaints so the focus border gives way to the separator.
            this.Invalidate();
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Entering, including by focusing a child inside, is what shows the close button.
            this.AddCloseButton();
            this.Invalidate();
        }

        #endregion
    }

    #endregion
}
