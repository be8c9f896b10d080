/*
 * A WPF masked text box for editing a TimeSpan in one of five fixed layouts chosen by Format. The
 * format drives three parallel switches that must stay in step: the input mask, the exact-parse
 * format string, and the minimum text length. Reading Value clamps the hour, minute and second
 * fields in Text and then parses it; writing Value formats the TimeSpan back into Text. Backspace,
 * Delete, Space, paste and cut are intercepted so that editing overwrites digit positions, and
 * zeroes them, instead of removing characters, which keeps the mask layout intact. Losing focus
 * clamps the text, rendering draws a clock glyph at the right edge, and hovering over that area
 * shows a tooltip naming the mask.
 */
namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
	public class StiTimeSpanPicker : MaskedTextBox, IStiWpfV3Control
    {
		public override StiWpfV3ControlID GetV3ID()
		{
			return StiWpfV3ControlID.StiTimeSpanPicker;
		}

		/// <summary>
		/// Created in the constructor; OnMouseMove opens it and OnMouseMove or OnMouseLeave closes
		/// it.
		/// </summary>
		private System.Windows.Controls.ToolTip toolTip = null;
        /// <summary>
        /// Built by UpdateFormatSettings from a localized prefix plus the pattern of the current
        /// format, so it changes whenever Format changes.
        /// </summary>
        private string toolTipText = null;
        /// <summary>
        /// Tracks whether this control opened the tooltip, so repeated mouse moves over the icon
        /// area don't reopen it and moves elsewhere close it only once.
        /// </summary>
        private bool isTooltipShown = false;

        [System.ComponentModel.Category("Stimulsoft")]
        [System.ComponentModel.DefaultValue(true)]
        public bool FixedHeight { get; set; } = true;

        /// <summary>
        /// The constructor calls UpdateFormatSettings, so the initial mask matches this default.
        /// </summary>
        private Stimulsoft.Base.StiTimeFormat format = Stimulsoft.Base.StiTimeFormat.DaysHoursMinutesSecondsMilliseconds;

        [System.ComponentModel.Category("Stimulsoft")]
        [System.ComponentModel.DefaultValue(Stimulsoft.Base.StiTimeFormat.DaysHoursMinutesSecondsMilliseconds)]
        public Stimulsoft.Base.StiTimeFormat Format
        {
            get
            {
                return this.format;
            }
            set
            {
                if (this.format != value)
                {
                    // The old value has to be read before the format changes, because the Value
                    // getter parses Text with the current format string and minimum length.
                    var savedValue = this.Value;
                    // An empty Text means no value has been entered, so the new mask is applied
                    // without writing a formatted value into it.
                    bool isValueDefined = Text.Length > 0;
                    this.format = value;
                    // Replaces the mask and tooltip text; the saved value is then re-rendered in
                    // the new layout, e.g. 1:02:03 moving from hours-minutes-seconds to
                    // days-hours-minutes-seconds becomes "0.01:02:03" (with the culture's decimal
                    // separator).
                    this.UpdateFormatSettings();
                    if (isValueDefined)
                        this.SetValueWithCurrentFormat(savedValue);
                }
            }
        }

		/// <summary>
		/// Fallback that the getter returns while Text has no colon, such as when it is empty; only
		/// the setter assigns it.
		/// </summary>
		private System.TimeSpan lastValue;
		
        [System.ComponentModel.Category("Stimulsoft")]
        public System.TimeSpan Value
        {
            get
            {
                if (!this.Text.Contains(":")) return this.lastValue;
                // The getter has a side effect: CheckText rewrites Text with out-of-range hours,
                // minutes or seconds clamped.
                this.CheckText();
                // Commas become dots because the text shows the culture's decimal separator but
                // the format string and English culture expect a dot; spaces, if present, are
                // treated as zero digits.
                var text = this.Text.Replace(",", ".").Replace(" ", "0");
                // Short text is padded with trailing zeros up to the mask length, e.g. "12:3" in
                // hours-minutes becomes "12:30".
                while (text.Length < this.GetMinimumLength())
                    text += "0";
                System.TimeSpan result;
                // The parse result is not checked; if parsing fails, TryParseExact sets result to
                // TimeSpan.Zero, which is then returned.
                System.TimeSpan.TryParseExact(text, this.GetFormatString(), Stimulsoft.Base.StiCultureInfo.GetEN(false), out result);
                return result;
            }
            set
            {
                // Both the fallback and the visible text are updated, so Value reads back this
                // TimeSpan even while Text lacks a colon.
                this.lastValue = value;
                this.SetValueWithCurrentFormat(value);
            }
        }
		
        [System.ComponentModel.Category("Stimulsoft")]
        [System.ComponentModel.DefaultValue(System.Windows.HorizontalAlignment.Left)]
		public System.Windows.HorizontalAlignment TextAlign
		{
			get 
			{
                return this.HorizontalContentAlignment;
			}
            set
            {
                this.HorizontalContentAlignment = value;
            }
		}

        [System.ComponentModel.Category("Stimulsoft")]
        [System.ComponentModel.DefaultValue(true)]
        public bool ShowIcon { get; set; } = true;

        /// <summary>
        /// The mask must be set before any value is written, and the paste/cut command handler is
        /// registered in the preview phase so it runs before the default text-box handling.
        /// </summary>
        public StiTimeSpanPicker() : base()
        {
            this.toolTip = new System.Windows.Controls.ToolTip();
            this.UpdateFormatSettings();
            this.LostFocus += this.Input_LostFocus;
            System.Windows.Input.CommandManager.AddPreviewExecutedHandler(this, this.This_PreviewExecuted);
        }

        /// <summary>
        /// Prompt positions show '0' instead of a blank, so an untouched field already reads as a
        /// zero time in the current layout.
        /// </summary>
        protected override System.ComponentModel.MaskedTextProvider CreateProvider(string mask)
        {
            return new System.ComponentModel.MaskedTextProvider(mask, System.Globalization.CultureInfo.CurrentCulture)
            {
                PromptChar = '0'
            };
        }

        private static bool IsDigitKey(System.Windows.Input.Key key)
        {
            return (key >= System.Windows.Input.Key.D0 && key <= System.Windows.Input.Key.D9)
                || (key >= System.Windows.Input.Key.NumPad0 && key <= System.Windows.Input.Key.NumPad9);
        }

        /// <summary>
        /// Caret movement, Tab and Shift keys; OnPreviewKeyDown lets them through untouched while a
        /// selection exists so the selection can be moved or extended.
        /// </summary>
        private static bool IsNavigationKey(System.Windows.Input.Key key)
        {
            return key == System.Windows.Input.Key.Left
                || key == System.Windows.Input.Key.Right
                || key == System.Windows.Input.Key.Up
                || key == System.Windows.Input.Key.Down
                || key == System.Windows.Input.Key.Tab
                || key == System.Windows.Input.Key.Home
                || key == System.Windows.Input.Key.End
                || key == System.Windows.Input.Key.LeftShift
                || key == System.Windows.Input.Key.RightShift;
        }

        /// <summary>
        /// Paste takes one of two paths: a full time string replaces the whole value, and anything
        /// else is treated as a stream of digits typed over the mask.
        /// </summary>
        private void PasteText(string pastedText)
        {
            if (string.IsNullOrEmpty(pastedText)) return;
            pastedText = pastedText.Trim();

            System.TimeSpan ts;
            // A string with a colon that parses in English culture (commas turned into dots) goes
            // through the Value setter, so it is reformatted into the current layout, and the
            // caret moves to the end.
            if (pastedText.Contains(":") && System.TimeSpan.TryParse(pastedText.Replace(",", "."), Stimulsoft.Base.StiCultureInfo.GetEN(false), out ts))
            {
                this.Value = ts;
                this.CaretIndex = this.Text.Length;
                return;
            }

            // Otherwise only digit characters are kept, e.g. "12-34" yields "1234"; text with no
            // digits leaves the control unchanged.
            var digits = new System.Text.StringBuilder();
            foreach (var c in pastedText)
            {
                if (char.IsDigit(c))
                {
                    digits.Append(c);
                }
            }
            
            if (digits.Length == 0)
            {
                return;
            }

            if (this.SelectionLength > 0)
            {
                // Zeroes the selected digits and moves the caret to the selection start, so the
                // pasted digits are written from there.
                this.ResetText(false);
            }

            var chars = this.Text.ToCharArray();
            int insertIndex = this.CaretIndex;
            int copyIndex = 0;

            // Digits overwrite mask digit positions from the caret forward and skip separators;
            // extra digits are dropped. Example: "00:00", caret 0, digits "1234" gives "12:34"
            // with the caret at 5.
            while (insertIndex < chars.Length && copyIndex < digits.Length)
            {
                if (char.IsDigit(chars[insertIndex]))
                {
                    chars[insertIndex] = digits[copyIndex];
                    copyIndex++;
                }
                insertIndex++;
            }

            this.Text = new string(chars);
            this.CaretIndex = insertIndex;
        }

        /// <summary>
        /// Clears digits without removing characters, so the text length and separators never
        /// change. isBackspace picks the search direction when nothing is selected.
        /// </summary>
        private void ResetText(bool isBackspace)
        {
            var chars = this.Text.ToCharArray();

            if (this.SelectionLength > 0)
            {
                var startIndex = this.SelectionStart;
                // The end is capped at the text length so the loop never indexes past the array.
                var endIndex = System.Math.Min(startIndex + this.SelectionLength, chars.Length);

                for (var i = startIndex; i < endIndex; i++)
                {
                    // Only digits are zeroed; separators inside the selection stay.
                    if (char.IsDigit(chars[i]))
                    {
                        chars[i] = '0';
                    }
                }
                this.Text = new string(chars);
                this.CaretIndex = startIndex;
            }
            else
            {
                // Backspace starts one position left of the caret and walks left; Delete and Space
                // start at the caret and walk right, skipping separators in both cases.
                var caretIndex = isBackspace ? this.CaretIndex - 1 : this.CaretIndex;

                while (caretIndex >= 0 && caretIndex < chars.Length && !char.IsDigit(chars[caretIndex]))
                {
                    caretIndex = isBackspace ? caretIndex - 1 : caretIndex + 1;
                }

                // No digit was found in that direction, e.g. Backspace at caret 0, so nothing
                // changes.
                if (caretIndex < 0 || caretIndex >= chars.Length) return;

                // Example "12:34": Backspace with the caret at 3 skips ':' at 2, zeroes index 1 to
                // give "10:34" and leaves the caret at 1; Delete with the caret at 2 zeroes index
                // 3 to give "12:04" and puts the caret at 4.
                chars[caretIndex] = '0';
                this.Text = new string(chars);
                this.CaretIndex = isBackspace ? caretIndex : caretIndex + 1;
            }
        }

        /// <summary>
        /// Each mask has exactly as many characters as GetMinimumLength returns for the same
        /// format, and its '.' stands in the mask for the culture's decimal separator.
        /// </summary>
        private void UpdateFormatSettings()
        {
            this.toolTipText = Stimulsoft.Base.Localization.Loc.Get("FormFormatEditor", "FormatMask") + " ";
            switch (this.format)
            {
                case Stimulsoft.Base.StiTimeFormat.HoursMinutes:
                    this.Mask = "00:00";
                    this.toolTipText += Stimulsoft.Base.StiTimeFormatHelper.HoursMinutes;
                    break;
                case Stimulsoft.Base.StiTimeFormat.HoursMinutesSeconds:
                    this.Mask = "00:00:00";
                    this.toolTipText += Stimulsoft.Base.StiTimeFormatHelper.HoursMinutesSeconds;
                    break;
                case Stimulsoft.Base.StiTimeFormat.HoursMinutesSecondsMilliseconds:
                    this.Mask = "00:00:00.000";
                    this.toolTipText += Stimulsoft.Base.StiTimeFormatHelper.HoursMinutesSecondsMilliseconds;
                    break;
                case Stimulsoft.Base.StiTimeFormat.DaysHoursMinutesSeconds:
                    this.Mask = "0.00:00:00";
                    this.toolTipText += Stimulsoft.Base.StiTimeFormatHelper.DaysHoursMinutesSeconds;
                    break;
                case Stimulsoft.Base.StiTimeFormat.DaysHoursMinutesSecondsMilliseconds:
                // Any unlisted format value falls back to the widest layout, the same fallback
                // used by GetFormatString, GetMinimumLength and CheckText.
                default:
                    this.Mask = "000.00:00:00.000";
                    this.toolTipText += Stimulsoft.Base.StiTimeFormatHelper.DaysHoursMinutesSecondsMilliseconds;
                    break;
            }
        }

        /// <summary>
        /// Separators are backslash-escaped literals; the same string serves both parsing in the
        /// Value getter and formatting in SetValueWithCurrentFormat.
        /// </summary>
        private string GetFormatString()
        {
            switch (this.format)
            {
                case Stimulsoft.Base.StiTimeFormat.HoursMinutes:
                    return @"hh\:mm";
                case Stimulsoft.Base.StiTimeFormat.HoursMinutesSeconds:
                    return @"hh\:mm\:ss";
                case Stimulsoft.Base.StiTimeFormat.DaysHoursMinutesSeconds:
                    return @"d\.hh\:mm\:ss";
                case Stimulsoft.Base.StiTimeFormat.HoursMinutesSecondsMilliseconds:
                    return @"hh\:mm\:ss\.fff";
                default:
                    return @"ddd\.hh\:mm\:ss\.fff";
            }
        }

        /// <summary>
        /// Equals the character count of the matching mask, e.g. "000.00:00:00.000" has 16
        /// characters; the Value getter pads text up to this length.
        /// </summary>
        private int GetMinimumLength()
        {
            switch (this.format)
            {
                case Stimulsoft.Base.StiTimeFormat.HoursMinutes:
                    return 5;
                case Stimulsoft.Base.StiTimeFormat.HoursMinutesSeconds:
                    return 8;
                case Stimulsoft.Base.StiTimeFormat.DaysHoursMinutesSeconds:
                    return 10;
                case Stimulsoft.Base.StiTimeFormat.HoursMinutesSecondsMilliseconds:
                    return 12;
                default:
                    return 16;
            }
        }

        /// <summary>
        /// The TimeSpan is formatted with a literal dot, which is then swapped for the current
        /// culture's decimal separator to match what the mask shows. Example under a comma culture:
        /// 1 day 02:03:04.005 gives "001.02:03:04.005" and then "001,02:03:04,005".
        /// </summary>
        private void SetValueWithCurrentFormat(System.TimeSpan value)
        {
            var thisSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            this.Text = value.ToString(this.GetFormatString()).Replace(".", thisSeparator);
        }

        /// <summary>
        /// Clamps hours to 23 and minutes and seconds to 59 in the current layout; days and
        /// milliseconds are left as typed, and a field that doesn't parse as an integer is kept
        /// unchanged.
        /// </summary>
        private void CheckText()
        {
            switch (this.format)
            {
                case Stimulsoft.Base.StiTimeFormat.HoursMinutes:
                    this.CheckHoursMinutesText();
                    break;
                case Stimulsoft.Base.StiTimeFormat.HoursMinutesSeconds:
                    this.CheckHoursMinutesSecondsText();
                    break;
                case Stimulsoft.Base.StiTimeFormat.DaysHoursMinutesSeconds:
                    this.CheckDaysHoursMinutesSecondsText();
                    break;
                case Stimulsoft.Base.StiTimeFormat.HoursMinutesSecondsMilliseconds:
                    this.CheckHoursMinutesSecondsMillisecondsText();
                    break;
                default:
                    this.CheckDaysHoursMinutesSecondsMillisecondsText();
                    break;
            }
        }

        private void CheckHoursMinutesText()
        {
            // The field indexes assume the colon layout that the mask produces for this format;
            // callers only get here when Text contains a colon.
            var separator = this.Text.Split(':');
            var hoursStr = separator[0];
            int hoursInt;
            if (int.TryParse(hoursStr, out hoursInt))
            {
                if (hoursInt > 23)
                {
                    hoursStr = "23";
                }
            }
            var minutesStr = separator[1];
            int minutesInt;
            if (int.TryParse(minutesStr, out minutesInt))
            {
                if (minutesInt > 59)
                {
                    minutesStr = "59";
                }
            }
            // Example: "27:75" becomes "23:59".
            this.Text = hoursStr + ":" + minutesStr;
        }

        private void CheckHoursMinutesSecondsText()
        {
            var separator = this.Text.Split(':');
            var hoursStr = separator[0];
            int hoursInt;
            if (int.TryParse(hoursStr, out hoursInt))
            {
                if (hoursInt > 23)
                {
                    hoursStr = "23";
                }
            }
            var minutesStr = separator[1];
            int minutesInt;
            if (int.TryParse(minutesStr, out minutesInt))
            {
                if (minutesInt > 59)
                {
                    minutesStr = "59";
                }
            }
            var secondsStr = separator[2];
            int secondsInt;
            if (int.TryParse(secondsStr, out secondsInt))
            {
                if (secondsInt > 59)
                {
                    secondsStr = "59";
                }
            }
            this.Text = $"{hoursStr}:{minutesStr}:{secondsStr}";
        }

        private void CheckDaysHoursMinutesSecondsText()
        {
            // The separator seen in the text is reused when rebuilding it; splitting on all of
            // ':', ',' and '.' lets either decimal separator divide the day field from the hours.
            var thisSeparator = this.Text.Contains(".") ? "." : ",";
            var separator = this.Text.Split(new[] { ':', ',', '.' });
            var daysStr = separator[0];
            var hoursStr = separator[1];
            int hoursInt;
            if (int.TryParse(hoursStr, out hoursInt))
            {
                if (hoursInt > 23)
                {
                    hoursStr = "23";
                }
            }
            var minutesStr = separator[2];
            int minutesInt;
            if (int.TryParse(minutesStr, out minutesInt))
            {
                if (minutesInt > 59)
                {
                    minutesStr = "59";
                }
            }
            var secondsStr = separator[3];
            int secondsInt;
            if (int.TryParse(secondsStr, out secondsInt))
            {
                if (secondsInt > 59)
                {
                    secondsStr = "59";
                }
            }
            // Example: "001,25:00:61" splits to days "001", hours "25" and seconds "61", and is
            // rebuilt as "001,23:00:59" (the comma is kept).
            this.Text = $"{daysStr}{thisSeparator}{hoursStr}:{minutesStr}:{secondsStr}";
        }

        private void CheckHoursMinutesSecondsMillisecondsText()
        {
            var thisSeparator = this.Text.Contains(".") ? "." : ",";
            var separator = this.Text.Split(new[] { ':', ',', '.' });
            var hoursStr = separator[0];
            int hoursInt;
            if (int.TryParse(hoursStr, out hoursInt))
            {
                if (hoursInt > 23)
                {
                    hoursStr = "23";
                }
            }
            var minutesStr = separator[1];
            int minutesInt;
            if (int.TryParse(minutesStr, out minutesInt))
            {
                if (minutesInt > 59)
                {
                    minutesStr = "59";
                }
            }
            var secondsStr = separator[2];
            int secondsInt;
            if (int.TryParse(secondsStr, out secondsInt))
            {
                if (secondsInt > 59)
                {
                    secondsStr = "59";
                }
            }
            var millisecondsStr = separator[3];
            this.Text = $"{hoursStr}:{minutesStr}:{secondsStr}{thisSeparator}{millisecondsStr}";
        }

        private void CheckDaysHoursMinutesSecondsMillisecondsText()
        {
            // Both the day separator and the millisecond separator are rebuilt with the one
            // separator found, e.g. "001.25:00:00.000" becomes "001.23:00:00.000".
            var thisSeparator = this.Text.Contains(".") ? "." : ",";
            var separator = this.Text.Split(new[] { ':', ',', '.' });
            var daysStr = separator[0];
            var hoursStr = separator[1];
            int hoursInt;
            if (int.TryParse(hoursStr, out hoursInt))
            {
                if (hoursInt > 23)
                {
                    hoursStr = "23";
                }
            }
            var minutesStr = separator[2];
            int minutesInt;
            if (int.TryParse(minutesStr, out minutesInt))
            {
                if (minutesInt > 59)
                {
                    minutesStr = "59";
                }
            }
            var secondsStr = separator[3];
            int secondsInt;
            if (int.TryParse(secondsStr, out secondsInt))
            {
                if (secondsInt > 59)
                {
                    secondsStr = "59";
                }
            }
            var millisecondsStr = separator[4];
            this.Text = $"{daysStr}{thisSeparator}{hoursStr}:{minutesStr}:{secondsStr}{thisSeparator}{millisecondsStr}";
        }

        /// <summary>
        /// A read-only control passes every key straight to the base handler.
        /// </summary>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (!this.IsReadOnly)
            {
                if (e.Key == System.Windows.Input.Key.Back ||
                    e.Key == System.Windows.Input.Key.Delete ||
                    e.Key == System.Windows.Input.Key.Space)
                {
                    // These three keys clear a digit or the selection through ResetText and are
                    // marked handled, so the base handler never deletes characters or inserts a
                    // space.
                    this.ResetText(e.Key == System.Windows.Input.Key.Back);
                    e.Handled = true;
                    return;
                }

                // Only selections longer than one character are intercepted; a single selected
                // character is left to the base handler.
                if (this.SelectionLength > 1)
                {
                    if (IsDigitKey(e.Key))
                    {
                        // The selection is zeroed first and the caret moves to its start; the key
                        // is not marked handled, so its typed digit still follows at that
                        // position.
                        this.ResetText(false);
                        return;
                    }

                    // The modifier check matches Control pressed alone; Ctrl combined with Shift
                    // or Alt falls through to the base handler.
                    if (e.Key == System.Windows.Input.Key.LeftCtrl || e.Key == System.Windows.Input.Key.RightCtrl || System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control)
                    {
                        return;
                    }

                    // Like the Ctrl case, this returns without calling the base handler, leaving
                    // the key unhandled for the rest of routing.
                    if (IsNavigationKey(e.Key))
                    {
                        return;
                    }
                }
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Paste and Cut are marked handled even when read-only, so the default text-box
        /// implementations never run for this control; other commands, such as Copy, are not
        /// touched.
        /// </summary>
        private void This_PreviewExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            if (e.Command == System.Windows.Input.ApplicationCommands.Paste)
            {
                e.Handled = true;
                if (!this.IsReadOnly)
                {
                    this.PasteText(System.Windows.Clipboard.GetText());
                }
            }
            else if (e.Command == System.Windows.Input.ApplicationCommands.Cut)
            {
                e.Handled = true;
                if (!this.IsReadOnly && this.SelectionLength > 0)
                {
                    // Cut copies the selected text and then zeroes the selected digits instead of
                    // removing them.
                    System.Windows.Clipboard.SetText(this.SelectedText);
                    this.ResetText(false);
                }
            }
        }

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseMove(e);

            // The hover area is a square as tall as the control at its right edge, grown by 2 on
            // each side. Example: 120×24 gives x 94 to 122 and y -2 to 26.
            var containerRect = new System.Windows.Rect(0, 0, this.ActualWidth, this.ActualHeight);
            var iconRect = new System.Windows.Rect(containerRect.Right - containerRect.Height, 0, containerRect.Height, containerRect.Height);
            var hoverRect = iconRect;
            hoverRect.Inflate(2, 2);

            var mousePosition = e.GetPosition(this);
            if (hoverRect.Contains(mousePosition))
            {
                if (!this.isTooltipShown)
                {
                    // The tooltip is created again if it is null, so this path doesn't depend on
                    // the constructor having made it.
                    if (this.toolTip == null)
                    {
                        this.toolTip = new System.Windows.Controls.ToolTip();
                    }

                    // Content is reassigned on every opening, so a tooltip text changed by a
                    // Format switch shows the next time.
                    this.toolTip.Content = this.toolTipText;
                    this.toolTip.PlacementTarget = this;
                    this.toolTip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
                    this.toolTip.HorizontalOffset = 4;
                    this.toolTip.VerticalOffset = 4;
                    this.toolTip.IsOpen = true;
                    this.isTooltipShown = true;
                }
            }
            else
            {
                if (this.isTooltipShown && this.toolTip != null)
                {
                    this.toolTip.IsOpen = false;
                    this.isTooltipShown = false;
                }
            }
        }

        /// <summary>
        /// Mouse moves stop once the pointer leaves the control, so an open tooltip is closed here
        /// instead.
        /// </summary>
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            if (this.isTooltipShown && this.toolTip != null)
            {
                this.toolTip.IsOpen = false;
                this.isTooltipShown = false;
            }
        }

        protected override void OnRender(System.Windows.Media.DrawingContext dc)
        {
            base.OnRender(dc);

            // No glyph is drawn when ShowIcon is off or the base reports a null state.
            if (!this.ShowIcon || this.IsNullState) return;

            // The glyph is 12 px shorter than the control, sits 4 px from the right edge and is
            // centred vertically. Example: height 24 gives a 12 px circle at x = width - 16 and y
            // = 6; the glyph is skipped when the height is 12 or less or the width is too narrow.
            var iconSize = this.ActualHeight - 12;
            if (iconSize <= 0 || (this.ActualWidth < iconSize + 8)) return;

            var iconRect = new System.Windows.Rect(this.ActualWidth - iconSize - 4, (this.ActualHeight - iconSize) / 2, iconSize, iconSize);
            var iconCenter = new System.Windows.Point(iconRect.Left + iconRect.Width / 2, iconRect.Top + iconRect.Height / 2);
            // The glyph uses the input foreground when enabled and the theme's disabled glyph
            // colour otherwise.
            var glyphBrush = this.IsEnabled ? Stimulsoft.Base.Drawing.StiUX.InputForeground.ToWpfBrush() : Stimulsoft.Base.Drawing.StiUX.GetInputGlyphDisabled(Stimulsoft.Base.Drawing.StiUX.Theme).ToWpfBrush();
            var glyphPen = new System.Windows.Media.Pen(glyphBrush, 1);

            dc.DrawEllipse(null, glyphPen, iconCenter, iconRect.Width / 2, iconRect.Height / 2);

            // The hands stop 2 px inside the circle; one points right and one points down, like
            // clock hands at three and six.
            iconRect.Inflate(-2, -2);
            dc.DrawLine(glyphPen, iconCenter, new System.Windows.Point(iconRect.Right, iconCenter.Y));
            dc.DrawLine(glyphPen, iconCenter, new System.Windows.Point(iconCenter.X, iconRect.Bottom));
        }

        /// <summary>
        /// Fields are clamped only when the text has its colon layout, and the control is redrawn
        /// afterwards so the glyph reflects the current state.
        /// </summary>
        private void Input_LostFocus(object sender, System.EventArgs e) 
        {
            if (this.Text.Contains(":"))
                this.CheckText();
            this.InvalidateVisual();
        }
	}
}
