/*
 * Specializes the numeric up-down used by the number box panel so its colors come from a shared
 * color collection. Its displayed text comes from the dashboard painter's number formatting.
 * Setting Colors reapplies the theme to the inner input and the buttons area and repaints. The
 * ForeColor and BackColor overrides ignore assigned values, read from the collection when one is
 * present and fall back to the base colors otherwise.
 */
#pragma warning disable CS1591
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Dashboard.Viewer.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Controls.NumberBox
{
    [ToolboxItem(false)]
    public class StiNumberBoxInput : StiNumericUpDown
    {
        #region Methods
        public override void RefreshThemeColors()
        {
            // Without a collection nothing is applied, so the base colors stay in effect.
            if (this.Colors == null)
                return;

            if (this.Input != null)
            {
                this.Input.BackColor = this.Colors.GetBackColor();
                this.Input.ForeColor = this.Colors.GetForeColor();
            }

            this.ButtonsAreaColor = Colors.GetBackColor();
        }

        public override string GetValueString()
        {
            // Formats with the element assigned by the owner, which assigns it only when the
            // element has a text format.
            return StiNumberBoxElementGdiPainter.FormatValue(this.NumberBoxElement, this.Input.Value);
        }
        #endregion

        #region Handles Colors
        protected override Color GetButtonBackground(bool isMouseOverButton, bool isButtonPressed)
        {
            if (this.Colors == null)
                return base.GetButtonBackground(isMouseOverButton, isButtonPressed);

            // Button background follows hover and press state; the arrow color below follows only
            // hover.
            return this.Colors.GetBackColor(isMouseOverButton, isButtonPressed);
        }

        protected override Color GetButtonArrowColor(bool isMouseOverButton, bool isButtonPressed)
        {
            if (this.Colors == null)
                return base.GetButtonArrowColor(isMouseOverButton, isButtonPressed);

            return this.Colors.GetGlyphColor(isMouseOverButton);       
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public StiNumberBoxElement NumberBoxElement
        {
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get
            {
                return this.colors;
            }
            set
            {
                if (value != this.colors)
                {
                    this.colors = value;
                    // The collection's Control is reassigned to this input. The owner passes one
                    // collection to the panel and both inputs, so Control ends up pointing at
                    // whichever received it last.
                    this.colors.Control = this;
                    this.RefreshThemeColors();
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                if (this.Colors == null)
                    return base.ForeColor;

                return this.Colors.GetForeColor();
            }
            // Assigned values are discarded; the getter computes the color instead.
            set
            {
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                if (this.Colors == null)
                    return base.BackColor;

                return this.Colors.GetBackColor();
            }
            set
            {
            }
        }

        private StiControlColorCollection colors;
        #endregion
    }
}
