/*
 * Provides a bottom panel for dialog buttons that, by default, keeps a fixed height and padding
 * and paints only a flat fill. Its padding lives in DefaultPanelPadding, and the public Padding is
 * hidden from the designer. SetBoundsCore re-applies that padding and forces the panel height on
 * every bounds change, so size and padding set elsewhere are replaced there. When
 * UseBackgroundOnly is false, painting is left entirely to the base StiGroupLine. In the designer,
 * a dashed top line marks the panel's edge.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    #region StiButtonPanel
    [ToolboxItem(false)]
    public class StiButtonPanel : StiGroupLine
    {
        #region Properties
        private bool useBackgroundOnly = true;
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public virtual bool UseBackgroundOnly
        {
            get
            {
                return useBackgroundOnly;
            }
            set
            {
                if (useBackgroundOnly != value)
                {
                    useBackgroundOnly = value;
                    // Repaints only on an actual change, because the flag switches between the
                    // flat fill and the base painting.
                    Invalidate();
                }
            }
        }
        private bool fixedHeight = true;
        /// <summary>
        /// Gets or sets a value indicating that the height of the button panel is fixed.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public virtual bool FixedHeight
        {
            get
            {
                return this.fixedHeight;
            }

            set
            {
                if (this.fixedHeight != value)
                {
                    this.fixedHeight = value;
                    // Assigning Height goes through SetBoundsCore, which, while FixedHeight is
                    // true, replaces the height with StiUX.DefaultButtonPanelHeight. Turning the
                    // flag off leaves the current height as it is.
                    if (value) this.Height = StiUX.DefaultButtonHeight;
                    this.Invalidate();
                }
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Padding Padding 
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        private Padding defaultPanelPadding;
        /// <summary>
        /// Gets or sets the padding in client area (default).
        /// </summary>
        [Category("Stimulsoft")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Padding DefaultPanelPadding
        {
            get
            {
                return this.defaultPanelPadding;
            }
            set
            {
                // Applied at once, so a new value takes effect without waiting for a resize.
                this.defaultPanelPadding = value;
                this.SetDefaultPadding();
            }
        }

        /// <summary>
        /// Gets or sets the background color for the panel. 
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                // The getter always returns StiUX.BackgroundDark, whatever was assigned. The
                // setter still stores the value in the base control.
                return StiUX.BackgroundDark;
            }
            set
            {
                base.BackColor = value;
            }
        }

        #endregion

        #region Methods
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Runs on each move or resize, so any padding changed directly in the meantime is
            // overwritten with DefaultPanelPadding.
            this.SetDefaultPadding();

            // The requested height is discarded here, so resizing or docking cannot change the
            // panel's height while the flag is set.
            if (this.FixedHeight) height = StiUX.DefaultButtonPanelHeight;

            base.SetBoundsCore(x, y, width, height, specified);
        }
        private void SetDefaultPadding()
        {
            base.Padding = DefaultPanelPadding;
        }
        protected override void OnPaint(PaintEventArgs p)
        {
            if (!this.UseBackgroundOnly)
            {
                base.OnPaint(p);
                return;
            }

            var g = p.Graphics;
            var r = this.ClientRectangle;

            // The fill colour comes from BackFill, not from the BackColor property.
            StiDrawing.FillRectangle(g, StiFillHelper.GetColor(this.BackFill), r);

            // Border in designer only
            if (this.DesignMode)
            {
                using (var p2 = new Pen(StiUX.Separator))
                {
                    p2.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                    // Only the top edge is drawn, marking where the panel meets the content above
                    // it.
                    g.DrawLine(p2, r.X, r.Y, r.Right, r.Y);
                }
            }

        }

        public StiButtonPanel()
        {
            base.BackColor = StiUX.Background;

            // Twelve scaled units on each side; for example, at a 1.5 scale this is 18 pixels on
            // each side, assuming I12 is 12 multiplied by the UI scale.
            defaultPanelPadding = new Padding(StiScaleUI.I12, StiScaleUI.I12, StiScaleUI.I12, StiScaleUI.I12);
            this.SetDefaultPadding();
        }

        #endregion
    }
    #endregion
}
