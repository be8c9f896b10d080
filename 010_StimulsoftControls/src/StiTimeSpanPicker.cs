/*
 * A masked text box that edits a TimeSpan in one of five layouts. Format decides four linked
 * settings, which must stay in step: the input mask, the TimeSpan format string, the minimum text
 * length and the tooltip text. Reading Value first clamps the fields in the text (hours to 23,
 * minutes and seconds to 59), then fills blanks and parses under English culture; writing Value
 * formats the TimeSpan back into the text. In SimpleTextBox mode the mask is removed and Value is
 * kept in a field instead of the text. The control draws a clock glyph at its right edge and shows
 * the format tooltip while the mouse is over it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Hidden from the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class StiTimeSpanPicker : StiMaskedEditBase
    {
        /// <summary>
        /// The default layout is the widest one, with three day digits and milliseconds.
        /// </summary>
        private StiTimeFormat format = StiTimeFormat.DaysHoursMinutesSecondsMilliseconds;

        private ToolTip toolTip;
        private string toolTipText;
        private bool isTooltipShown;
        private bool simpleTextBox;
        /// <summary>
        /// Used only in SimpleTextBox mode; there Value neither reads nor writes the text.
        /// </summary>
        private TimeSpan valueObj;

        /// <summary>
        /// Gets and sets the format of TimeSpanPicker.
        /// </summary>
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
                if (this.format != value)
                {
                    // Value is read here, before the format changes, so the text is parsed with
                    // the old format string.
                    var hasText = Input.Text.Length > 0;
                    var val = hasText ? this.Value : TimeSpan.Zero;
                    this.format = value;
                    this.UpdateFormatSettings();
                    // UpdateFormatSettings always sets a mask, so simple mode needs it cleared
                    // again here. In that mode SetValueWithCurrentFormat then does nothing.
                    if (this.SimpleTextBox) Input.Mask = string.Empty;

                    // Reads the value under the old mask and format string, then writes it
                    // back in the new layout. An empty box stays empty.
                    if (hasText)
                    {
                        this.SetValueWithCurrentFormat(val);
                    }
                }
            }
        }

        /// <summary>
        /// If true then disable mask for text input
        /// </summary>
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
                    if (value)
                    {
                        Input.Mask = string.Empty;
                    }
                    else
                    {
                        // Turning simple mode off only restores the mask for the current format;
                        // valueObj is not written into the text.
                        UpdateFormatSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Gets and sets the value of TimeSpanPicker.
        /// </summary>
        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public TimeSpan Value
        {
            get
            {
                if (this.SimpleTextBox)
                {
                    return this.valueObj;
                }
                else
                {
                    // CheckText rewrites Input.Text with clamped fields, so even reading Value can
                    // change what the user sees.
                    CheckText();

                    var ret = new TimeSpan();
                    // Commas become dots so that either separator parses. Blank mask positions
                    // become zeros, so in the HoursMinutes format "1 :3 " becomes "10:30".
                    var str = Input.Text.Replace(",", ".").Replace(" ", "0");
                    // Pads short text with zeros up to the full length of the layout, such as 5
                    // characters for "hh:mm".
                    while (str.Length < GetMinimumLength())
                    {
                        str += "0";
                    }

                    // Switches to English culture only around the parse and restores the saved
                    // culture right after it.
                    var saveCI = StiCultureInfo.SetEN(false);

                    // If parsing fails, ret becomes TimeSpan.Zero and that is returned without an
                    // error.
                    TimeSpan.TryParseExact(str, GetFormatString(), null, out ret);
                    StiCultureInfo.Set(saveCI, true);

                    return ret;
                }
            }

            set
            {
                if (this.SimpleTextBox)
                {
                    this.valueObj = value;
                }
                else
                {
                    SetValueWithCurrentFormat(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets alignment of the text.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(HorizontalAlignment.Left)]
        public HorizontalAlignment TextAlign
        {
            get
            {
                return Input.TextAlign;
            }
            set
            {
                Input.TextAlign = value;
            }
        }

        /// <summary>
        /// Occurs control.text changed.
        /// </summary>
        [Category("Stimulsoft")]
        public event EventHandler TextChanged
        {
            // Handlers are attached to the inner masked box, so they fire on every edit the user
            // makes in it.
            add { Input.TextChanged += value; }
            remove { Input.TextChanged -= value; }
        }
        
        /// <summary>
        /// Gets or sets a values that determines whether height of control is fixed.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool FixedHeight { get; set; } = true;

        /// <summary>
        /// When false, OnPaint skips the clock glyph. The hover tooltip in OnMouseMove does not
        /// check this flag.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool ShowIcon { get; set; } = true;


        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var border = new Rectangle(0, 0, Width, Height);                        
            var pickerRight = border.Right;

            // The hot area is a square as tall as the control, placed at its right edge. For a
            // 120x24 control that is x 96 to 120, and after inflating by 2 it is x 94 to 122 and y
            // -2 to 26.
            var pickerRect = new Rectangle(pickerRight - border.Height, 0, border.Height, border.Height);

            var checkRect = pickerRect;
            checkRect.Inflate(2, 2);
            if (checkRect.Contains(e.Location))
            {
                // The flag makes the tooltip show once each time the mouse enters the area, not on
                // every move. It never shows in the null state.
                if (!this.isTooltipShown && !this.IsNullState)
                {
                    // The tooltip is placed just past the right edge of the control, with a scaled
                    // offset of 4.
                    this.toolTip.Show(this.toolTipText, this, pickerRight + StiScaleUI.I4, StiScaleUI.I4);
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

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // Hides the tooltip unconditionally and resets the flag, so the next hover shows it
            // again.
            this.toolTip.Hide(this);
            this.isTooltipShown = false;
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            base.OnPaint(p);

            if (Input != null)
            {
                // The inner box's colors are refreshed from the theme on each paint, so enabled
                // and theme changes reach it.
                Input.ForeColor = GetForeground();
                Input.BackColor = GetBackground();
            }

            if (!this.ShowIcon || this.IsNullState)
            {
                return;
            }

            var g = p.Graphics;
            var border = new Rectangle(0, 0, Width, Height);
            // Starts from a square whose side is the control height minus a scaled 4, at the right
            // edge. At the listed scale factors, fixed pixel offsets replace the x and y
            // positions.
            var checkRect = new Rectangle(border.Right - border.Height + StiScaleUI.I2, StiScaleUI.I1, border.Height - StiScaleUI.I4, border.Height - StiScaleUI.I4);
            if (StiScale.Factor == 1.5d) checkRect = new Rectangle(border.Right - border.Height + 4, StiScaleUI.I2, border.Height - StiScaleUI.I4, border.Height - StiScaleUI.I4);
            if (StiScale.Factor == 1.75d) checkRect = new Rectangle(border.Right - border.Height + 5, 3, border.Height - StiScaleUI.I4, border.Height - StiScaleUI.I4);
            if (StiScale.Factor == 2d) checkRect = new Rectangle(border.Right - border.Height + 6, 4, border.Height - StiScaleUI.I4, border.Height - StiScaleUI.I4);
            if (StiScale.Factor == 2.25d) checkRect = new Rectangle(border.Right - border.Height + 5, 5, border.Height - StiScaleUI.I4, border.Height - StiScaleUI.I4);

            // Shrinks the square by a scaled 4 on each side to get the clock face, then by 2 more
            // for the hands. The two hands run from the centre to the right edge and to the
            // bottom.
            checkRect.Inflate(-StiScaleUI.I4, -StiScaleUI.I4);

            using (var glyphBrush = new Pen(Enabled ? StiUX.GetInputGlyph(this.ControlTheme) : StiUX.GetInputGlyphDisabled(this.ControlTheme)))
            {
                // Antialiasing is turned on only for the glyph and the previous mode is put back
                // afterwards.
                var saveSmoothingMode = p.Graphics.SmoothingMode;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.DrawEllipse(glyphBrush, checkRect);
                checkRect.Inflate(-StiScaleUI.I2, -StiScaleUI.I2);

                g.DrawLine(glyphBrush, checkRect.Left + checkRect.Width / 2, checkRect.Top + checkRect.Height / 2, checkRect.Right, checkRect.Top + checkRect.Height / 2);
                g.DrawLine(glyphBrush, checkRect.Left + checkRect.Width / 2, checkRect.Top + checkRect.Height / 2, checkRect.Left + checkRect.Width / 2, checkRect.Bottom);

                g.SmoothingMode = saveSmoothingMode;
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // With FixedHeight on, any requested height is replaced by the default box height.
            if (FixedHeight) height = StiUX.DefaultBoxHeight;
            base.SetBoundsCore(x, y, width, height, specified);
        }

        #region Methods
        /// <summary>
        /// Clamps the fields as soon as focus leaves the box and repaints the control.
        /// </summary>
        private void Input_LostFocus(object sender, EventArgs e)
        {
            CheckText();
            Invalidate();
        }

        private void UpdateFormatSettings()
        {
            // The tooltip is the localized "format mask" label followed by the pattern for the
            // current format.
            this.toolTipText = Loc.Get("FormFormatEditor", "FormatMask") + " ";
            switch (this.format)
            {
                case StiTimeFormat.HoursMinutes:
                    Input.Mask = @"00:00";
                    this.toolTipText += StiTimeFormatHelper.HoursMinutes;
                    break;

                case StiTimeFormat.HoursMinutesSeconds:
                    Input.Mask = @"00:00:00";
                    this.toolTipText += StiTimeFormatHelper.HoursMinutesSeconds;
                    break;

                case StiTimeFormat.HoursMinutesSecondsMilliseconds:
                    Input.Mask = @"00:00:00.000";
                    this.toolTipText += StiTimeFormatHelper.HoursMinutesSecondsMilliseconds;
                    break;

                case StiTimeFormat.DaysHoursMinutesSeconds:
                    Input.Mask = @"0.00:00:00";
                    this.toolTipText += StiTimeFormatHelper.DaysHoursMinutesSeconds;
                    break;

                case StiTimeFormat.DaysHoursMinutesSecondsMilliseconds:
                default:
                    Input.Mask = @"000.00:00:00.000";
                    this.toolTipText += StiTimeFormatHelper.DaysHoursMinutesSecondsMilliseconds;
                    break;
            }
        }

        /// <summary>
        /// The same string is used for parsing in Value and for output in
        /// SetValueWithCurrentFormat. Backslashes make the separators literal characters, so they
        /// do not depend on culture.
        /// </summary>
        private string GetFormatString()
        {
            switch (this.format)
            {
                case StiTimeFormat.HoursMinutes:
                    return @"hh\:mm";

                case StiTimeFormat.HoursMinutesSeconds:
                    return @"hh\:mm\:ss";

                case StiTimeFormat.DaysHoursMinutesSeconds:
                    return @"d\.hh\:mm\:ss";

                case StiTimeFormat.HoursMinutesSecondsMilliseconds:
                    return @"hh\:mm\:ss\.fff";

                case StiTimeFormat.DaysHoursMinutesSecondsMilliseconds:
                default:
                    return @"ddd\.hh\:mm\:ss\.fff";
            }
        }

        /// <summary>
        /// Each number is the full text length of its layout. For example, "000.00:00:00.000" is 16
        /// characters and "00:00:00.000" is 12.
        /// </summary>
        private int GetMinimumLength()
        {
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

                case StiTimeFormat.DaysHoursMinutesSecondsMilliseconds:
                default:
                    return 16;
            }
        }

        private void SetValueWithCurrentFormat(TimeSpan value)
        {
            if (!this.SimpleTextBox)
            {
                // With the default format, TimeSpan(1, 2, 3, 4, 5) is written as
                // "001.02:03:04.005".
                Input.Text = value.ToString(GetFormatString());
            }
        }

        /// <summary>
        /// Each helper splits the text on its separators and caps any field that parses above its
        /// limit. Fields that do not parse are left as they are.
        /// </summary>
        private void CheckText()
        {
            if (this.SimpleTextBox)
            {
                return;
            }

            switch (this.format)
            {
                case StiTimeFormat.HoursMinutes:
                    CheckHoursMinutesText();
                    break;

                case StiTimeFormat.HoursMinutesSeconds:
                    CheckHoursMinutesSecondsText();
                    break;

                case StiTimeFormat.DaysHoursMinutesSeconds:
                    CheckDaysHoursMinutesSecondsText();
                    break;

                case StiTimeFormat.HoursMinutesSecondsMilliseconds:
                    CheckHoursMinutesSecondsMillisecondsText();
                    break;

                case StiTimeFormat.DaysHoursMinutesSecondsMilliseconds:
                default:
                    CheckDaysHoursMinutesSecondsMillisecondsText();
                    break;
            }
        }

        private void CheckHoursMinutesText()
        {
            // For example, "75:80" becomes "23:59".
            var split = Input.Text.Split(new char[] { ':' });
            var str1 = split[0];
            if (int.TryParse(str1, out int val) && val > 23) str1 = "23";
            var str2 = split[1];
            if (int.TryParse(str2, out val) && val > 59) str2 = "59";

            Input.Text = $"{str1}:{str2}";
        }

        private void CheckHoursMinutesSecondsText()
        {
            var split = Input.Text.Split(new char[] { ':' });
            var str1 = split[0];
            if (int.TryParse(str1, out int val) && val > 23) str1 = "23";
            var str2 = split[1];
            if (int.TryParse(str2, out val) && val > 59) str2 = "59";
            var str3 = split[2];
            if (int.TryParse(str3, out val) && val > 59) str3 = "59";

            Input.Text = $"{str1}:{str2}:{str3}";
        }

        private void CheckDaysHoursMinutesSecondsText()
        {
            // A '.' in a MaskedTextBox mask is the culture's decimal placeholder, so the text may
            // show a comma. Whichever separator appears is kept when the text is rebuilt.
            bool separatorDot = Input.Text.Contains(".");
            var split = Input.Text.Split(new char[] { ':', ',', '.' });
            // The day field is not capped.
            var str1 = split[0];
            var str2 = split[1];
            if (int.TryParse(str2, out int val) && val > 23) str2 = "23";
            var str3 = split[2];
            if (int.TryParse(str3, out val) && val > 59) str3 = "59";
            var str4 = split[3];
            if (int.TryParse(str4, out val) && val > 59) str4 = "59";
            var separator = separatorDot ? "." : ",";

            Input.Text = $"{str1}{separator}{str2}:{str3}:{str4}";
        }

        private void CheckHoursMinutesSecondsMillisecondsText()
        {
            bool separatorDot = Input.Text.Contains(".");

            var split = Input.Text.Split(new char[] { ':', ',', '.' });
            var str1 = split[0];
            if (int.TryParse(str1, out int val) && val > 23) str1 = "23";
            var str2 = split[1];
            if (int.TryParse(str2, out val) && val > 59) str2 = "59";
            var str3 = split[2];
            if (int.TryParse(str3, out val) && val > 59) str3 = "59";
            // The millisecond field is not capped; the mask allows at most three digits, so 999 is
            // the largest value.
            var str4 = split[3];
            var separator = separatorDot ? "." : ",";

            Input.Text = $"{str1}:{str2}:{str3}{separator}{str4}";
        }

        private void CheckDaysHoursMinutesSecondsMillisecondsText()
        {
            bool separatorDot = Input.Text.Contains(".");
            var split = Input.Text.Split(new char[] { ':', ',', '.' });
            var str1 = split[0];
            var str2 = split[1];
            if (int.TryParse(str2, out int val) && val > 23) str2 = "23";
            var str3 = split[2];
            if (int.TryParse(str3, out val) && val > 59) str3 = "59";
            var str4 = split[3];
            if (int.TryParse(str4, out val) && val > 59) str4 = "59";
            // Days and milliseconds are copied back unchanged; only hours, minutes and seconds are
            // capped.
            var str5 = split[4];
            var separator = separatorDot ? "." : ",";

            Input.Text = $"{str1}{separator}{str2}:{str3}:{str4}{separator}{str5}";
        }

        protected override void SetInputLocation()
        {
            try
            {
                SetNullStateCheckBoxLocation();

                var border = this.GetContentRect();
                
                // The inner box is inset by a scaled 1 pixel and kept clear of a scroll-bar-wide
                // strip at the right, and it is centred vertically. Any exception raised while
                // placing it is swallowed.
                Input.Left = border.Left + StiScaleUI.I1;
                Input.Width = border.Width - StiScaleUI.I2 - SystemInformation.VerticalScrollBarWidth;
                Input.Top = border.Top + (border.Height - Input.Height) / 2;
            }
            catch 
            { 
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing && Input != null)
            {
                // Unhooks the LostFocus handler that the constructor attached.
                Input.LostFocus -= new EventHandler(Input_LostFocus);
            }
        }
        #endregion

        /// <summary>
        /// Initialize new instance of control StiTimeSpanPicker.
        /// </summary>
        public StiTimeSpanPicker()
        {
            // The tooltip must exist before UpdateFormatSettings and the mouse handlers use it.
            this.toolTip = new ToolTip();

            // The mask has to be set before the prompt options. With '0' as the prompt, empty
            // positions display as zeros.
            UpdateFormatSettings();
            Input.PromptChar = '0';
            // Typing the prompt character or a space clears that position instead of being
            // rejected.
            Input.ResetOnPrompt = true;
            Input.ResetOnSpace = true;
            // Overwrite mode makes each typed digit replace the one under the caret, so the layout
            // never shifts.
            Input.InsertKeyMode = InsertKeyMode.Overwrite;
            Input.LostFocus += new EventHandler(Input_LostFocus);

            SetInputLocation();

            this.RefreshThemeColors();
        }
    }
}
