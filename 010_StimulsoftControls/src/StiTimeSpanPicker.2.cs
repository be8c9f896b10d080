/*
 * Edits a TimeSpan through a masked input, drawing a small clock glyph at the right edge with a
 * tooltip that names the expected pattern. The Format setting chooses the mask, the parse pattern
 * and the required length. In masked mode the text holds the value: reading Value first clamps
 * out-of-range hour, minute and second fields in the text, then parses it, and writing Value
 * formats the TimeSpan back into the text. When SimpleTextBox is on, the mask is cleared and Value
 * lives in a separate field that is not tied to the text. Clamping also runs when the input loses
 * focus.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiTimeSpanPicker : StiMaskedEditBase
    {
        #region Fields
        private ToolTip toolTip;
        private string toolTipText;
        /// <summary>
        /// Keeps the tooltip from being shown again on every mouse move while the pointer stays
        /// over the icon.
        /// </summary>
        private bool isTooltipShown;
        private bool simpleTextBox;
        /// <summary>
        /// Holds Value only while SimpleTextBox is on; in masked mode the value is read from the
        /// text instead.
        /// </summary>
        private TimeSpan valueObj;
        #endregion

        #region Properties
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool FixedHeight { get; set; } = true;

        [Category("Stimulsoft")]
        [DefaultValue(StiTimeFormat.DaysHoursMinutesSecondsMilliseconds)]
        public StiTimeFormat Format
        {
            get
            {
                return this.format;
            }
            set
            {
                // The current value is read under the old format before the format changes,
                // because reading it afterwards would parse the old text with the new pattern. It
                // is then written back in the new layout; for example, 1.02:03:04 switched to
                // HoursMinutes becomes "02:03", since hh is the hours component and days are
                // dropped.
                if (this.format != value)
                {
                    var hasText = this.Input.Text.Length > 0;
                    var val = hasText ? this.Value : TimeSpan.Zero;

                    this.format = value;
                    this.UpdateFormatSettings();
                    // The mask update above would bring the mask back, so it is cleared again for
                    // a simple text box.
                    if (this.SimpleTextBox)
                        this.Input.Mask = "";

                    if (hasText)
                    {
                        this.SetValueWithCurrentFormat(val);
                    }
                }
            }
        }
        private StiTimeFormat format = StiTimeFormat.DaysHoursMinutesSecondsMilliseconds;

        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool ShowIcon { get; set; } = true;

        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool SimpleTextBox
        {
            get
            {
                return this.simpleTextBox;
            }
            set
            {
                if (this.simpleTextBox != value)
                {
                    this.simpleTextBox = value;

                    // Turning simple mode off restores the mask for the current format; the field
                    // value is not copied into the text.
                    if (value)
                    {
                        this.Input.Mask = "";
                    }
                    else
                        this.UpdateFormatSettings();
                }
            }
        }

        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public TimeSpan Value
        {
            get
            {
                if (this.SimpleTextBox)
                {
                    return this.valueObj;
                }

                // The clamping rewrites the text itself, so reading Value can change what the user
                // sees.
                this.CheckText();
                var val = new TimeSpan();
                // Commas become dots, and blanks become zeros so that unfilled mask positions read
                // as 0. The string is then padded with trailing zeros to the pattern's full
                // length; for example, "12:3" becomes "12:30" under HoursMinutes.
                var str = this.Input.Text.Replace(",", ".").Replace(" ", "0");
                while (str.Length < this.GetMinimumLength()) str += "0";
                // The parse runs under the culture that StiCultureInfo.SetEN switches to, and the
                // previous culture is put back afterwards. If TryParseExact fails, val is left as
                // TimeSpan.Zero.
                var culture = StiCultureInfo.SetEN(false);
                TimeSpan.TryParseExact(str, this.GetFormatString(), null, out val);
                StiCultureInfo.Set(culture, true);

                return val;
            }
            set
            {
                if (this.SimpleTextBox)
                {
                    this.valueObj = value;
                }
                else
                    this.SetValueWithCurrentFormat(value);
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return this.Input.TextAlign;
            }
            set
            {
                this.Input.TextAlign = value;
            }
        }
        #endregion

        #region Event
        [Category("Stimulsoft")]
        public event System.EventHandler TextChanged
        {
            add
            {
                // Handlers are attached straight to the inner input, so they fire for every text
                // change, including the rewrites made by clamping and formatting.
                this.Input.TextChanged += value;
            }
            remove
            {
                this.Input.TextChanged -= value;
            }
        }
        #endregion

        #region EventOverride
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var rect = new Rectangle(0, 0, this.Width, this.Height);

            // The hover zone is a square as tall as the control at its right edge, grown by 2
            // pixels on each side. The tooltip is anchored just to the right of the control.
            var iconRect = new Rectangle(rect.Right - rect.Height, 0, rect.Height, rect.Height);
            var hoverRect = iconRect;
            hoverRect.Inflate(2, 2);
            if (hoverRect.Contains(e.Location))
            {
                // No tooltip appears while the control is in its null state, matching the icon,
                // which is not painted then.
                if (!this.isTooltipShown && !this.IsNullState)
                {
                    this.toolTip.Show(this.toolTipText, this, new Point(rect.Right + StiScaleUI.I4, StiScaleUI.I4));
                    this.isTooltipShown = true;
                }
            }
            else
            {
                if (this.isTooltipShown)
                {
                    this.toolTip.Hide(this);
                    this.isTooltipShown = false;
                }
            }
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            
            // Hidden on leave unconditionally, because the pointer can exit without a final move
            // outside the hover zone.
            this.toolTip.Hide(this);
            this.isTooltipShown = false;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs p)
        {
            base.OnPaint(p);

            if (this.Input != null)
            {
                // Input colours are refreshed on each paint, so theme or enabled-state changes
                // reach the inner input.
                this.Input.ForeColor = this.GetForeground();
                this.Input.BackColor = this.GetBackground();
            }

            if (!this.ShowIcon || this.IsNullState) return;

            Graphics gr = p.Graphics;
            Rectangle rect = new Rectangle(0, 0, this.Width, this.Height);

            // The glyph square sits at the right edge. The listed scale factors get their own
            // pixel offsets in place of the general scaled one; any other factor keeps the general
            // rectangle.
            Rectangle iconRect = new Rectangle(rect.Right - rect.Height + StiScaleUI.I2, StiScaleUI.I1, rect.Height - StiScaleUI.I4, rect.Height - StiScaleUI.I4);
            if (StiScale.Factor == 1.5) iconRect = new Rectangle(rect.Right - rect.Height + 4, StiScaleUI.I2, rect.Height - StiScaleUI.I4, rect.Height - StiScaleUI.I4);
            if (StiScale.Factor == 1.75) iconRect = new Rectangle(rect.Right - rect.Height + 5, 3, rect.Height - StiScaleUI.I4, rect.Height - StiScaleUI.I4);
            if (StiScale.Factor == 2) iconRect = new Rectangle(rect.Right - rect.Height + 6, 4, rect.Height - StiScaleUI.I4, rect.Height - StiScaleUI.I4);
            if (StiScale.Factor == 2.25) iconRect = new Rectangle(rect.Right - rect.Height + 5, 5, rect.Height - StiScaleUI.I4, rect.Height - StiScaleUI.I4);

            iconRect.Inflate(-StiScaleUI.I4, -StiScaleUI.I4);
            using (var pen = new Pen(this.Enabled ? StiUX.GetInputGlyph(this.ControlTheme) : StiUX.GetInputGlyphDisabled(this.ControlTheme), 1f))
            {
                var mode = gr.SmoothingMode;
                gr.SmoothingMode = SmoothingMode.AntiAlias;
                // Draws a clock: a circle, then in a smaller rectangle two hands from the centre,
                // one to the right edge and one to the bottom. The previous smoothing mode is
                // restored afterwards so later drawing on the same Graphics is unaffected.
                gr.DrawEllipse(pen, iconRect);

                iconRect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);
                gr.DrawLine(pen, iconRect.Left + iconRect.Width / 2, iconRect.Top + iconRect.Height / 2, iconRect.Right, iconRect.Top + iconRect.Height / 2);
                gr.DrawLine(pen, iconRect.Left + iconRect.Width / 2, iconRect.Top + iconRect.Height / 2, iconRect.Left + iconRect.Width / 2, iconRect.Bottom);

                gr.SmoothingMode = mode;
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // With FixedHeight on, every resize keeps the default box height; only the width and
            // position follow the request.
            if (this.FixedHeight)
                height = StiUX.DefaultBoxHeight;
            
            base.SetBoundsCore(x, y, width, height, specified);
        }

        private void Input_LostFocus(object sender, EventArgs e)
        {
            // Leaving the input clamps its fields and repaints so the corrected text and glyph are
            // shown.
            this.CheckText();
            this.Invalidate();
        }
        #endregion

        #region Methods
        private void UpdateFormatSettings()
        {
            // The tooltip is a localized label followed by the pattern for the format. Each mask
            // has the same length as the matching parse pattern from GetFormatString. Any value
            // not listed falls to the default, which covers days through milliseconds.
            this.toolTipText = Loc.Get("FormFormatEditor", "FormatMask") + " ";
            switch (this.format)
            {
                case StiTimeFormat.HoursMinutes:
                    this.Input.Mask = "00:00";
                    this.toolTipText += StiTimeFormatHelper.HoursMinutes;
                    break;

                case StiTimeFormat.HoursMinutesSeconds:
                    this.Input.Mask = "00:00:00";
                    this.toolTipText += StiTimeFormatHelper.HoursMinutesSeconds;
                    break;

                case StiTimeFormat.HoursMinutesSecondsMilliseconds:
                    this.Input.Mask = "00:00:00.000";
                    this.toolTipText += StiTimeFormatHelper.HoursMinutesSecondsMilliseconds;
                    break;

                case StiTimeFormat.DaysHoursMinutesSeconds:
                    this.Input.Mask = "0.00:00:00";
                    this.toolTipText += StiTimeFormatHelper.DaysHoursMinutesSeconds;
                    break;

                default:
                    this.Input.Mask = "000.00:00:00.000";
                    this.toolTipText += StiTimeFormatHelper.DaysHoursMinutesSecondsMilliseconds;
                    break;
            }
        }

        private string GetFormatString()
        {
            // Separators are escaped with backslashes because TimeSpan custom format strings
            // require literal characters to be escaped.
            switch (this.format)
            {
                case StiTimeFormat.HoursMinutes:
                    return "hh\\:mm";

                case StiTimeFormat.HoursMinutesSeconds:
                    return "hh\\:mm\\:ss";

                case StiTimeFormat.DaysHoursMinutesSeconds:
                    return "d\\.hh\\:mm\\:ss";

                case StiTimeFormat.HoursMinutesSecondsMilliseconds:
                    return "hh\\:mm\\:ss\\.fff";

                default:
                    return "ddd\\.hh\\:mm\\:ss\\.fff";
            }
        }

        private int GetMinimumLength()
        {
            // Each length is the character count of the matching pattern: "hh:mm" is 5, "hh:mm:ss"
            // is 8, "d.hh:mm:ss" is 10, "hh:mm:ss.fff" is 12 and "ddd.hh:mm:ss.fff" is 16.
            switch (this.format)
            {
                case StiTimeFormat.HoursMinutes:
                    return 5;

                case StiTimeFormat.HoursMinutesSeconds:
                    return 8;

                case StiTimeFormat.DaysHoursMinutesSeconds:
                    return 10;

                case StiTimeFormat.HoursMinutesSecondsMilliseconds:
                    return 12;

                default:
                    return 16;
            }
        }

        private void SetValueWithCurrentFormat(TimeSpan value)
        {
            // In simple mode the text is left untouched.
            if (!this.SimpleTextBox)
            {
                var str = value.ToString(this.GetFormatString());
                this.Input.Text = str;
            }
        }

        /// <summary>
        /// Each checker below splits the text into fields and caps hours at 23 and minutes and
        /// seconds at 59. A field that does not parse as a number is kept as it is. Days and
        /// milliseconds are never capped.
        /// </summary>
        private void CheckText()
        {
            if (this.SimpleTextBox)
                return;

            switch (this.format)
            {
                case StiTimeFormat.HoursMinutes:
                    this.CheckHoursMinutesText();
                    break;

                case StiTimeFormat.HoursMinutesSeconds:
                    this.CheckHoursMinutesSecondsText();
                    break;

                case StiTimeFormat.DaysHoursMinutesSeconds:
                    this.CheckDaysHoursMinutesSecondsText();
                    break;

                case StiTimeFormat.HoursMinutesSecondsMilliseconds:
                    this.CheckHoursMinutesSecondsMillisecondsText();
                    break;

                default:
                    this.CheckDaysHoursMinutesSecondsMillisecondsText();
                    break;
            }
        }

        private void CheckHoursMinutesText()
        {
            var strs = this.Input.Text.Split(':');
            var hh = strs[0];
            int valHH;
            // For example, "25:70" is rewritten as "23:59".
            if (int.TryParse(hh, out valHH) && valHH > 23) hh = "23";
            var mm = strs[1];
            int valMM;
            if (int.TryParse(mm, out valMM) && valMM > 59) mm = "59";

            this.Input.Text = hh + ":" + mm;
        }

        private void CheckHoursMinutesSecondsText()
        {
            var strs = this.Input.Text.Split(':');
            var hh = strs[0];
            int valHH;
            if (int.TryParse(hh, out valHH) && valHH > 23) hh = "23";
            var mm = strs[1];
            int valMM;
            if (int.TryParse(mm, out valMM) && valMM > 59) mm = "59";
            var ss = strs[2];
            int valSS; 
            if (int.TryParse(ss, out valSS) && valSS > 59) ss = "59";

            this.Input.Text = hh + ":" + mm + ":" + ss;
        }

        private void CheckDaysHoursMinutesSecondsText()
        {
            // The text is split on colon, comma and dot. It is rebuilt with a dot before the
            // seconds part if the original had any dot, and with a comma otherwise.
            var isDotInches = this.Input.Text.Contains(".");
            var strs = this.Input.Text.Split(':', ',', '.');
            var dd = strs[0];
            var hh = strs[1];
            int valHH;
            if (int.TryParse(hh, out valHH) && valHH > 23) hh = "23";
            var mm = strs[2];
            int valMM;
            if (int.TryParse(mm, out valMM) && valMM > 59) mm = "59";
            var ss = strs[3];
            int valSS;
            if (int.TryParse(ss, out valSS) && valSS > 59) ss = "59";
            var format = isDotInches ? "." : ",";

            this.Input.Text = dd + format + hh + ":" + mm + ":" + ss;
        }

        private void CheckHoursMinutesSecondsMillisecondsText()
        {
            var isDotInches = this.Input.Text.Contains(".");
            var strs = this.Input.Text.Split(':', ',', '.');
            var hh = strs[0];
            int valHH;
            if (int.TryParse(hh, out valHH) && valHH > 23) hh = "23";
            var mm = strs[1];
            int valMM;
            if (int.TryParse(mm, out valMM) && valMM > 59) mm = "59";
            var ss = strs[2];
            int valSS;
            if (int.TryParse(ss, out valSS) && valSS > 59) ss = "59";
            var ms = strs[3];
            var format = isDotInches ? "." : ",";

            this.Input.Text = hh + ":" + mm + ":" + ss + format + ms;
        }

        /// <summary>
        /// For example, "001.24:61:05.500" becomes "001.23:59:05.500". The same separator is used
        /// both after the days and before the milliseconds.
        /// </summary>
        private void CheckDaysHoursMinutesSecondsMillisecondsText()
        {
            var isDotInches = this.Input.Text.Contains(".");
            var strs = this.Input.Text.Split(':', ',', '.');
            var dd = strs[0];
            var hh = strs[1];
            int valHH;
            if (int.TryParse(hh, out valHH) && valHH > 23) hh = "23";
            var mm = strs[2];
            int valMM;
            if (int.TryParse(mm, out valMM) && valMM > 59) mm = "59";
            var ss = strs[3];
            int valSS;
            if (int.TryParse(ss, out valSS) && valSS > 59) ss = "59";
            var ms = strs[4];
            var format = isDotInches ? "." : ",";

            this.Input.Text = dd + format + hh + ":" + mm + ":" + ss + format + ms;
        }

        protected override void SetInputLocation()
        {
            try
            {
                this.SetNullStateCheckBoxLocation();

                Rectangle content = this.GetContentRect();
                this.Input.Left = content.Left + StiScaleUI.I1;
                // Width is reduced by a scroll bar's width to keep the right edge free for the
                // clock glyph. The input keeps its own height and is centred vertically; for
                // example, content 24 high with an input 18 high gives a top offset of 3. Any
                // exception during layout is ignored.
                this.Input.Width = content.Width - StiScaleUI.I2 - SystemInformation.VerticalScrollBarWidth;
                this.Input.Top = content.Top + (content.Height - this.Input.Height) / 2;
            }
            catch
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing && this.Input != null)
            {
                // Detaches the handler that the constructor attached, so the input no longer calls
                // back into this control.
                this.Input.LostFocus -= new EventHandler(this.Input_LostFocus);
            }
        }
        #endregion

        public StiTimeSpanPicker()
		{
            this.toolTip = new ToolTip();
            // Sets the initial mask and tooltip text for the default format.
            this.UpdateFormatSettings();

            // Zero as the prompt char makes empty positions read as digits, in line with Value
            // turning blanks into zeros. Overwrite mode makes typing replace the digit at the
            // caret.
            this.Input.PromptChar = '0';
            this.Input.ResetOnPrompt = true;
            this.Input.ResetOnSpace = true;
            this.Input.InsertKeyMode = InsertKeyMode.Overwrite;
            this.Input.LostFocus += this.Input_LostFocus;

            this.SetInputLocation();
            this.RefreshThemeColors();
        }
    }
}
