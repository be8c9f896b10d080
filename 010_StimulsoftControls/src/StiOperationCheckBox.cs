/*
 * A square, checkable operation button built on StiCheckBox, with the same aspect-ratio sizing and
 * image/text/arrow painting as StiOperationButton. Its own colour properties override the theme
 * per state. GetBorderColor and GetBackgroundColor check the states in a fixed priority order and
 * fall back to StiUX theme colours whenever the matching property is Color.Transparent.
 * PaintBackground and PaintBorder pass those colours, and an optional corner radius, to
 * StiButtonHelper.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiOperationCheckBox : StiCheckBox, IStiVisualThemeControl
    {
        #region Fields
        private bool aspectRatioOfSize = true;
        #endregion

        #region Properties
        [Category(StiPropertyCategories.Stimulsoft)]
        [DefaultValue(true)]
        public virtual bool AspectRatioOfSize
        {
            get
            {
                return aspectRatioOfSize;
            }
            set
            {
                if (aspectRatioOfSize != value)
                {
                    aspectRatioOfSize = value;
                    if (Width != Height)
                        Height = Width;
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool FixedHeight
        {
            get
            {
                return false;
            }
            set
            {

            }
        }

        /// <summary>
        /// When null, PaintBackground uses StiUX.DefaultButtonCornerRadius instead.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float? CornerRadius { get; set; }

        /// <summary>
        /// Color.Transparent is the "not set" marker for this and every colour property below; it
        /// selects the theme colour. A truly transparent border or fill therefore cannot be
        /// requested through these properties.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BorderColor { get; set; } = Color.Transparent;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BorderColorPressed { get; set; } = Color.Transparent;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BorderColorFocused { get; set; } = Color.Transparent;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BorderColorChecked { get; set; } = Color.Transparent;

        [Browsable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BackColorPressed
        {
            get;
            set;
        } = Color.Transparent;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BackColorMouseOver
        {
            get;
            set;
        } = Color.Transparent;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color BackColorChecked
        {
            get;
            set;
        } = Color.Transparent;
        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs e)
        {
            // Calls the inherited background pass instead of the base OnPaint. The content branch
            // then draws the image, otherwise non-blank text, otherwise the down arrow.
            base.OnPaintBackground(e);
            var g = e.Graphics;

            PaintBackground(g);
            PaintBorder(g);

            if (Image != null)
            {
                PaintImage(g);
            }
            else if (!string.IsNullOrWhiteSpace(Text))
            {
                PaintText(g);
            }
            else
            {
                PaintDownArrow(g);
            }
        }

        protected override void SetBoundsCore(
            int x,
            int y,
            int width,
            int height,
            BoundsSpecified specified)
        {
            // Height follows width while the flag is on, so a request for 32×20 becomes 32×32.
            if (AspectRatioOfSize)
                height = width;

            base.SetBoundsCore(
                x,
                y,
                width,
                height,
                specified);
        }

        protected override void PaintBackground(Graphics g)
        {
            var cornerRadius = CornerRadius ?? StiUX.DefaultButtonCornerRadius;
            StiButtonHelper.DrawButtonBackground(g, ClientRectangle, GetBackgroundColor(), cornerRadius);
        }

        protected override void PaintBorder(Graphics g)
        {
            // With BorderStyle.None no border is drawn at all, whatever the state or colour
            // properties.
            if (BorderStyle == BorderStyle.None)
                return;

            StiButtonHelper.DrawButtonBorder(g, ClientRectangle, GetBorderColor(), Enabled, Focused, Checked);
        }

        protected virtual void PaintDownArrow(Graphics g)
        {
            StiButtonHelper.DrawDownArrow(g, ClientRectangle, Enabled, false);
        }

        /// <summary>
        /// Priority is disabled, then checked, then focused, then normal, so a checked control that
        /// also has focus uses the checked border. Only the disabled case ignores the custom
        /// colours.
        /// </summary>
        protected override Color GetBorderColor()
        {
            if (!Enabled)
                return StiUX.GetButtonBorderDisabled(ControlTheme);

            if (Checked)
            {
                if (BorderColorChecked == Color.Transparent)
                    return StiUX.GetButtonBorderChecked(ControlTheme);
                else
                    return BorderColorChecked;
            }

            if (Focused)
            {
                if (BorderColorFocused == Color.Transparent)
                    return StiUX.GetButtonBorderFocused(ControlTheme);
                else
                    return BorderColorFocused;
            }

            if (BorderColor == Color.Transparent)
                return StiUX.GetButtonBorder(ControlTheme);
            else
                return BorderColor;
        }

        protected override Color GetBackgroundColor()
        {
            if (!Enabled)
                return StiUX.GetButtonBackgroundDisabled(ControlTheme);

            // Pressed beats hover and hover beats checked, so a checked box under the mouse shows
            // the mouse-over fill.
            if (IsPressed)
            {
                if (BackColorPressed == Color.Transparent)
                    return StiUX.GetButtonBackgroundPressed(ControlTheme);
                else
                    return BackColorPressed;
            }

            if (IsMouseOver)
            {
                if (BackColorMouseOver == Color.Transparent)
                    return StiUX.GetButtonBackgroundMouseOver(ControlTheme);
                else
                    return BackColorMouseOver;
            }

            if (Checked)
            {
                if (BackColorChecked == Color.Transparent)
                    return StiUX.GetButtonBackgroundChecked(ControlTheme);
                else
                    return BackColorChecked;
            }

            // The last fallback reads BackColor through the Control type. A Transparent value
            // there means the theme's plain button background.
            if (((Control)this).BackColor == Color.Transparent)
                return StiUX.GetButtonBackground(ControlTheme);
            else
                return ((Control)this).BackColor;
        }
        #endregion
    }
}
