/*
 * Button for designer tool strips that takes its border and background colors from the shared
 * StiUX palette according to its state. Two options switch those colors to the input-field
 * palette. Changing either option invalidates the control so the next paint uses the new colors.
 * The border is painted only when DrawBorder is set.
 */
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Controls
{
    [ToolboxItem(false)]
    public class StiToolButtonX : StiButtonX
    {
        #region Properties.Browsable
        private bool useInputBorderColor = false;
        /// <summary>
        /// Gets or sets a value which determines whether the item's BorderColor will be set to the InputBorder color.
        /// </summary>
        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool UseInputBorderColor
        {
            get
            {
                return this.useInputBorderColor;
            }
            set
            {
                // Repaints only when the value actually changes, so assigning the current value
                // does nothing.
                if (this.useInputBorderColor != value)
                {
                    this.useInputBorderColor = value;
                    this.Invalidate();
                }
            }
        }

        private bool useInputBackground = false;
        /// <summary>
        /// Gets or sets a value which determines whether the item's Background will be set to the InputBackground color.
        /// </summary>
        [DefaultValue(false)]
        [Category("Stimulsoft")]
        public bool UseInputBackground
        {
            get
            {
                return this.useInputBackground;
            }
            set
            {
                if (this.useInputBackground != value)
                {
                    this.useInputBackground = value;
                    this.Invalidate();
                }
            }
        }
        #endregion

        /// <summary>
        /// Skips the base border entirely when DrawBorder is false, which leaves only the
        /// background.
        /// </summary>
        protected override void PaintBorder(Graphics g)
        {
            if (this.DrawBorder)
            {
                base.PaintBorder(g);
            }
        }

        /// <summary>
        /// Checks states in priority order, so disabled wins over focus. A focused button uses the
        /// active-focused color only when it is the default button. With UseInputBorderColor set,
        /// both focus cases return InputBorderFocused, so default status makes no difference there.
        /// </summary>
        protected override Color GetBorderColor()
        {
            if (!this.Enabled)
            {
                if (this.UseInputBorderColor)
                    return StiUX.InputBorderDisabled;
                else
                    return StiUX.ButtonBorderDisabled;
            }

            if (this.IsFocused && this.IsButtonDefault)
            {
                if (this.UseInputBorderColor)
                    return StiUX.InputBorderFocused;
                else
                    return StiUX.ButtonBorderActiveFocused;
            }

            if (this.IsFocused && !this.IsButtonDefault)
            {
                if (this.UseInputBorderColor)
                    return StiUX.InputBorderFocused;
                else
                    return StiUX.ButtonBorderFocused;
            }

            if (this.UseInputBorderColor)
                return StiUX.InputBorder;
            else
                return StiUX.ButtonBorder;
        }

        /// <summary>
        /// Priority is disabled, then pressed, then hover, then idle. UseInputBackground changes
        /// only the idle color. Without it an idle button is transparent and shows its parent's
        /// background.
        /// </summary>
        protected override Color GetBackgroundColor()
        {
            if (!this.Enabled)
                return StiUX.ButtonBackgroundDisabled;

            if (this.IsButtonPressed)
                return StiUX.ButtonBackgroundPressed;

            if (this.IsMouseOverButton)
                return StiUX.ButtonBackgroundMouseOver;

            if (this.UseInputBackground)
                return StiUX.InputBackground;

            return Color.Transparent;
        }
    }
}
