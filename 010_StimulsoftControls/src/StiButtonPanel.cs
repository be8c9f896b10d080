/*
 * A bar for dialog buttons that, by default, keeps a fixed height and padding. SetBoundsCore
 * reapplies DefaultPanelPadding to the base padding on every bounds change. While FixedHeight is
 * true, it also replaces any requested height with StiUX.DefaultButtonPanelHeight. The ordinary
 * Padding property is hidden from the designer, so DefaultPanelPadding is the value that gets
 * stored. While UseBackgroundOnly is true, painting only fills with the BackFill color and, at
 * design time, draws a dotted top line. Otherwise painting goes to the base class.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiButtonPanel : StiGroupLine
    {
        #region Fields
        private bool useBackgroundOnly = true;
        private bool fixedHeight = true;
        private Padding defaultPanelPadding;
        #endregion

        #region Properties
        [DefaultValue(true), Category("Stimulsoft")]
        public virtual bool UseBackgroundOnly
        {
            get
            {
                return this.useBackgroundOnly;
            }
            set
            {
                if (this.useBackgroundOnly != value)
                {
                    this.useBackgroundOnly = value;
                    this.Invalidate();
                }
            }
        }

        [DefaultValue(true), Category("Stimulsoft")]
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
                    // Setting Height goes through SetBoundsCore. Because fixedHeight is already
                    // true at this point, the height ends up as StiUX.DefaultButtonPanelHeight.
                    if (value) this.Height = StiUX.DefaultButtonHeight;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new System.Windows.Forms.Padding Padding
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

        [Category("Stimulsoft"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public System.Windows.Forms.Padding DefaultPanelPadding
        {
            get
            {
                return this.defaultPanelPadding;
            }
            set
            {
                // Applied at once, and applied again on every later bounds change.
                this.defaultPanelPadding = value;
                this.SetDefaultPadding();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                // Ignores any stored color and always reports StiUX.BackgroundDark. The setter
                // still passes its value to the base class.
                return StiUX.BackgroundDark;
            }
            set
            {
                base.BackColor = value;
            }
        }
        #endregion

        #region Methods
        protected override void SetBoundsCore(int x, int y, int width, int height, System.Windows.Forms.BoundsSpecified specified)
        {
            // Runs before the height check, so padding is reset even when only the position
            // changes.
            this.SetDefaultPadding();
            if (this.FixedHeight)
                height = StiUX.DefaultButtonPanelHeight;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        private void SetDefaultPadding()
        {
            base.Padding = this.DefaultPanelPadding;
        }
        #endregion

        #region StiPaint
        protected override void OnPaint(PaintEventArgs p)
        {
            if (!this.UseBackgroundOnly)
            {
                base.OnPaint(p);
                return;
            }

            var g = p.Graphics;
            var client = this.ClientRectangle;

            // The fill comes from BackFill, not BackColor.
            StiDrawing.FillRectangle(g, StiFillHelper.GetColor(this.BackFill, default(StiControlTheme?)), client);

            // The dotted top line appears only in the designer, where it marks the panel's upper
            // edge.
            if (base.DesignMode)
            {
                // top border
                using (var pen = new Pen(StiUX.Separator))
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                    g.DrawLine(pen, client.X, client.Y, client.Right, client.Y);
                }
            }
        }
        #endregion

        public StiButtonPanel() : base()
        {
            base.BackColor = StiUX.Background;
            // The default padding is 12 scaled units on every side. It is applied right away so
            // the panel starts with it before any bounds change.
            this.defaultPanelPadding = new System.Windows.Forms.Padding(StiScaleUI.I12, StiScaleUI.I12, StiScaleUI.I12, StiScaleUI.I12);
            this.SetDefaultPadding();
        }
    }
}
