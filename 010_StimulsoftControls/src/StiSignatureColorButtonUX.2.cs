/*
 * Implements a split button with a left action area and a right drop-down arrow area, plus a bar
 * near the bottom of the left area that shows the selected color. Mouse handlers hit-test the
 * cursor against the two areas using dropDownButtonWidth and set hover and checked flags, which
 * OnPaint reads to pick backgrounds, borders and arrow color. Pressing the left area toggles the
 * checked state when allowed and raises ActionClick. Pressing the right area builds a fresh popup
 * that holds a color selection control and shows it under the button. A color picked there is
 * copied into selectedColor, raises SelectedColorChanged and closes the popup, and the popup's
 * Closed handler clears the popup reference and the drop-down flag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public sealed class StiSignatureColorButtonUX : Button 
    {
        #region Fields
        /// <summary>
        /// Width of the drop-down area at the right edge. Hit tests, paint rectangles and the
        /// auto-size width all use this one value, so the clickable areas and the drawn areas
        /// always line up.
        /// </summary>
        private readonly int dropDownButtonWidth = StiScaleUI.XXI(16);
        /// <summary>
        /// Starts as Transparent, which OnPaint draws as an outlined empty bar rather than a filled
        /// one.
        /// </summary>
        private Color selectedColor = Color.Transparent;
        private bool isLeftButtonMouseOver;
        private bool isLeftButtonPressed;
        private bool isRightButtonMouseOver;
        /// <summary>
        /// True while the drop-down is toggled on. A press on the arrow area flips it, and
        /// ColorPopup_Closed resets it when the popup closes.
        /// </summary>
        private bool isRightButtonChecked;
        /// <summary>
        /// Popup currently shown, or null. It is replaced each time the drop-down opens and set to
        /// null by ColorPopup_Closed.
        /// </summary>
        private StiPopup colorPopup;
        /// <summary>
        /// Panel that hosts the color control inside the popup. It is reassigned on every GetPopup
        /// call.
        /// </summary>
        private Panel rootPanel;
        private bool isChecked;
        #endregion

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                // The event and the repaint happen only on a real change, so assigning the current
                // value again raises nothing.
                if (this.isChecked != value)
                {
                    this.isChecked = value;
                    this.InvokeSelectedCheckedChanged();
                    this.Invalidate();
                }
            }
        }

        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color SelectedColor
        {
            get
            {
                return this.selectedColor;
            }
            set
            {
                // Uses Color equality, which also compares how a color was created. So Color.Red
                // and Color.FromArgb(255, 255, 0, 0) count as different and still raise
                // SelectedColorChanged.
                if (this.selectedColor != value)
                {
                    this.selectedColor = value;
                    this.InvokeSelectedColorChanged();
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowThemeColors { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowStandardColors { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowTransparent { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowMoreColors { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsCheckelableActionButton { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowColorRect { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AddSeparatorAtEnd { get; set; }

        /// <summary>
        /// Empty by default. OnPaint treats null or empty as no symbol and then falls back to
        /// Image.
        /// </summary>
        private string symbol = "";
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Symbol
        {
            get
            {
                return this.symbol;
            }
            set
            {
                if (value != this.symbol)
                {
                    this.symbol = value;
                    this.Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color SymbolColor { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color SymbolColorDisabled { get; set; }

        /// <summary>
        /// Zero or negative selects StiFontAwesome.Font instead of a font built for this size.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float SymbolSize { get; set; }
        #endregion

        #region Event
        public event EventHandler SelectedColorChanged;

        private void InvokeSelectedColorChanged()
        {            
            this.SelectedColorChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler CheckedChanged;

        private void InvokeSelectedCheckedChanged()
        {
            this.CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ActionClick;

        private void InvokeActionClick()
        {
            this.ActionClick?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler InitAdditionalItems;

        /// <summary>
        /// Passes the color control itself as the sender, not this button, so handlers can add
        /// items to it before GetPopup reads its height.
        /// </summary>
        private void InvokeInitAdditionalItems(StiSignatureColorSelectionControlUX colorControl)
        {
            this.InitAdditionalItems?.Invoke(colorControl, EventArgs.Empty);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Painting of the control icon.
        /// </summary>
        /// <param name="g">Graphics</param>
        /// <param name="imageRect">The icon area.</param>
        private void PaintSymbolIcon(Graphics g, Rectangle imageRect)
        {
            // Picks the disabled symbol color whenever the button is not Enabled.
            var symbolColor = this.Enabled ? this.SymbolColor : this.SymbolColorDisabled;
            var font = this.SymbolSize > 0 ? StiFontAwesome.Get(this.SymbolSize) : StiFontAwesome.Font;

            var fontRect = imageRect;
            // Measures and draws inside a rectangle grown on every side, giving the glyph more
            // room than the icon area itself.
            fontRect.Inflate(StiScaleUI.I2, StiScaleUI.I2);

            using (var brush = new SolidBrush(symbolColor))
            using (var stringFormat = new StringFormat())
            {
                stringFormat.Alignment = StringAlignment.Center;
                stringFormat.LineAlignment = StringAlignment.Center;
                var stringSize = g.MeasureString(this.Symbol, font, fontRect.Size, stringFormat); 
                // Centers the measured glyph size within fontRect by hand, then shifts it down
                // slightly on the next line.
                var stringRect = new RectangleF(fontRect.X + (fontRect.Width - stringSize.Width) / 2, fontRect.Y + (fontRect.Height - stringSize.Height) / 2, stringSize.Width, stringSize.Height);
                stringRect.Y += StiScaleUI.I1;
                
                g.DrawString(this.Symbol, font, brush, stringRect, stringFormat);
            }
        }

        private StiPopup GetPopup()
        {            
            // A new panel and color selection control are built on every call, both seeded with
            // the current SelectedColor.
            this.rootPanel = new Panel
            {
                Width = StiScaleUI.XXI(165),
                Padding = new Padding(StiScaleUI.I1)
            };
            this.rootPanel.Paint += this.RootPanel_Paint;
            var colorControl = new StiSignatureColorSelectionControlUX(this.SelectedColor)
            {
                Location = new Point(StiScaleUI.I1, StiScaleUI.I1),
                Width = StiScaleUI.YYI(163),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                SelectedColor = this.SelectedColor,
            };          

            colorControl.ColorChanged += this.ColorSelectionControl_ColorChanged;

            // Additional items are added before the height is taken from GetHeight, so the popup
            // is sized after handlers have run.
            this.InvokeInitAdditionalItems(colorControl);
            colorControl.Height = colorControl.GetHeight();

            // The panel is taller than the control to leave room for the control's offset at the
            // top and the panel padding at the bottom.
            this.rootPanel.Height = colorControl.Height + StiScaleUI.I2;
            this.rootPanel.Controls.Add(colorControl);

            var popup = new StiPopup(this.rootPanel);
            // Closed resets this button's drop-down state. Closing is routed to the color control,
            // which also gets a back reference through OwnerPopup.
            popup.Closed += this.ColorPopup_Closed;
            popup.Closing += colorControl.ColorPopup_Closing;
            colorControl.OwnerPopup = popup;
         
            return popup;
        }

        private void UpdateSize()
        {
            // Leaves Size untouched unless AutoSize is on.
            if (!this.AutoSize)
                return;

            // Width is the text width plus fixed room for the icon and margins plus the drop-down
            // area, and the height is fixed regardless of font. For example, text measuring 60
            // with XXI(24) returning 24 and dropDownButtonWidth 16 gives width 100.
            var sizeRect = TextRenderer.MeasureText(this.Text, this.Font);
            sizeRect.Height = StiScaleUI.YYI(29);
            sizeRect.Width += StiScaleUI.XXI(24);
            sizeRect.Width += this.dropDownButtonWidth;

            // Setting Size raises SizeChanged, which calls UpdateSize again. That call computes
            // the same size, so the repeated assignment changes nothing.
            this.Size = sizeRect;
        }

        public void ClosePopup()
        {
            if (this.colorPopup != null)            
                this.colorPopup?.Hide();            
        }

        #endregion

        #region Override methods
        protected override void OnSystemColorsChanged(System.EventArgs e)
        {
            base.OnSystemColorsChanged(e);

            // Rebuilds the shared StiColors values after the system palette changes.
            StiColors.InitColors();
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            base.OnMouseEnter(e);
            // Only repaints here; the hover flags themselves are updated by OnMouseMove.
            this.Invalidate();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            // Clears every hover and pressed flag so no area stays highlighted after the cursor
            // leaves.
            this.isLeftButtonMouseOver = false;
            this.isRightButtonMouseOver = false;
            this.isLeftButtonPressed = false;
            this.Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var needInvalidate = false;
            // Takes the cursor from Cursor.Position in client coordinates rather than from e. With
            // Width 100 and dropDownButtonWidth 16, x 0–83 is the left area and x 84–99 the
            // drop-down area. The rectangles don't overlap, so at most one hover flag is true.
            var point = this.PointToClient(Cursor.Position);
            var isLeftButtonHover = false;
            var isRightButtonHover = false;

            if (new Rectangle(0, 0, this.Width - this.dropDownButtonWidth, this.Height).Contains(point))
                isLeftButtonHover = true;

            if (new Rectangle(this.Width - this.dropDownButtonWidth, 0, this.dropDownButtonWidth, this.Height).Contains(point))
                isRightButtonHover = true;

            // Marks a repaint only when a flag actually flips, so moving within one area doesn't
            // repaint on every mouse move.
            if (this.isLeftButtonMouseOver != isLeftButtonHover)
            {
                this.isLeftButtonMouseOver = isLeftButtonHover;
                needInvalidate = true;
            }

            if (this.isRightButtonMouseOver != isRightButtonHover)
            {
                this.isRightButtonMouseOver = isRightButtonHover;
                needInvalidate = true;
            }

            // Leaving the left area drops its pressed state even while the cursor is still over
            // the control.
            if (!isLeftButtonHover && this.isLeftButtonPressed)
            {
                this.isLeftButtonPressed = false;
                needInvalidate = true;
            }

            if (needInvalidate)
                this.Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            var needInvalidate = false;
            // Uses the same disjoint rectangles as OnMouseMove, so a press triggers either the
            // action branch or the drop-down branch, never both.
            var point = this.PointToClient(Cursor.Position);

            var leftRect = new Rectangle(0, 0, this.Width - this.dropDownButtonWidth, this.Height);
            if (leftRect.Contains(point))
            {
                // Sets the field rather than IsChecked, so CheckedChanged is raised on every toggle
                // even though the setter's equality guard is bypassed.
                if (this.IsCheckelableActionButton)
                {
                    this.isChecked = !this.isChecked;
                    this.InvokeSelectedCheckedChanged();
                }
                // ActionClick is raised on every left-area press, after CheckedChanged, whether or
                // not IsCheckelableActionButton is set.
                this.InvokeActionClick();
                needInvalidate = true;
            }

            var rightRect = new Rectangle(this.Width - this.dropDownButtonWidth, 0, this.dropDownButtonWidth, this.Height);
            if (rightRect.Contains(point))
            {
                // Each press on the arrow area flips the drop-down flag. The popup opens when the
                // flag becomes true and is hidden when it becomes false.
                this.isRightButtonChecked = !this.isRightButtonChecked;
                needInvalidate = true;

                if (this.isRightButtonChecked)
                {
                    // Hides and drops any earlier popup before building a new one, so only one is
                    // referenced at a time.
                    if (this.colorPopup != null)
                    {
                        this.colorPopup.Hide();
                        this.colorPopup = null;
                    }

                    this.colorPopup = this.GetPopup();
                    // Shows the popup at the screen position of the control's bottom-left corner,
                    // so it opens directly below the button.
                    this.colorPopup.Show(new Point(this.RectangleToScreen(this.ClientRectangle).Left, this.RectangleToScreen(this.ClientRectangle).Bottom));
                }
                else if (this.colorPopup != null)
                    this.colorPopup.Hide();
            }

            if (needInvalidate)
                this.Invalidate();
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            // Keeps the auto size in step with the text width.
            this.UpdateSize();
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            this.UpdateSize();
        }

        protected override void OnPaint(PaintEventArgs p)
        {
            // The left area and the drop-down area split the full client rectangle at Width minus
            // dropDownButtonWidth.
            var contentRect = new Rectangle(0, 0, this.Width, this.Height);
            var dropDownButtonRect = new Rectangle(this.Width - this.dropDownButtonWidth, 0, this.dropDownButtonWidth, this.Height);
            var leftRect = new Rectangle(0, 0, this.Width - dropDownButtonRect.Width, this.Height);

            var g = p.Graphics;
            // For the left area, checked takes priority over hover and hover over normal. Both
            // halves pass complementary corner radii so each rounds only its own side.
            if (this.isChecked)
                StiButtonHelper.DrawButtonBackground(g, leftRect, StiUX.GetButtonBackgroundChecked(), new StiCornerRadius(StiUX.DefaultButtonCornerRadius, 0, 0, StiUX.DefaultButtonCornerRadius));
            else 
            if (this.isLeftButtonMouseOver)
                StiButtonHelper.DrawButtonBackground(g, leftRect, StiUX.GetButtonBackgroundMouseOver(), new StiCornerRadius(StiUX.DefaultButtonCornerRadius, 0, 0, StiUX.DefaultButtonCornerRadius));
            else
                StiButtonHelper.DrawButtonBackground(g, leftRect, StiUX.GetButtonBackground(), new StiCornerRadius(StiUX.DefaultButtonCornerRadius, 0, 0, StiUX.DefaultButtonCornerRadius));

            // The drop-down area uses the active background while its flag is on, otherwise hover
            // or normal.
            if (this.isRightButtonChecked)
                StiButtonHelper.DrawButtonBackground(g, dropDownButtonRect, StiUX.ButtonBackgroundActive, new StiCornerRadius(0, StiUX.DefaultButtonCornerRadius, StiUX.DefaultButtonCornerRadius, 0));
            else 
            if (this.isRightButtonMouseOver)
                StiButtonHelper.DrawButtonBackground(g, dropDownButtonRect, StiUX.GetButtonBackgroundMouseOver(), new StiCornerRadius(0, StiUX.DefaultButtonCornerRadius, StiUX.DefaultButtonCornerRadius, 0));
            else
                StiButtonHelper.DrawButtonBackground(g, dropDownButtonRect, StiUX.GetButtonBackground(), new StiCornerRadius(0, StiUX.DefaultButtonCornerRadius, StiUX.DefaultButtonCornerRadius, 0));

            using (var separatorBrush = new SolidBrush(StiUX.Separator))
            {
                // Draws a thin separator strip, StiScaleUI.Factor wide, at the left edge of the
                // drop-down area.
                g.FillRectangle(separatorBrush, new RectangleF(dropDownButtonRect.X, dropDownButtonRect.Y, StiScaleUI.Factor, dropDownButtonRect.Height));
            }
            
            var borderColor = this.GetBorderColor();
            // The border spans the whole control, and its color comes from GetBorderColor's
            // priority order.
            StiButtonHelper.DrawButtonBorder(g, contentRect, borderColor, this.Enabled, this.Focused, this.isChecked, DashStyle.Solid);            

            #region Draw image
            // imageRect starts as the color bar near the bottom-left. It is later moved and
            // resized for the icon, and the text position depends on its final right edge.
            var imageRect = new Rectangle(contentRect.X + StiScaleUI.I5, contentRect.Bottom - StiScaleUI.I9, StiScaleUI.XXI(16), StiScaleUI.I4);

            using (var sb = new SolidBrush(this.SelectedColor))
            {
                g.FillRectangle(sb, imageRect);
                // A transparent selection would otherwise draw nothing, so it gets an outline to
                // stay visible.
                if (this.SelectedColor == Color.Transparent)
                    StiDrawing.DrawRectangle(g, StiUX.IsDark ? StiUX.InputBorder : Color.Gray, imageRect.X, imageRect.Y, imageRect.Width - 1, imageRect.Height - 1);
            }

            // Symbol takes priority over Image. Either way, the rectangle is lifted above the
            // color bar and made taller for the icon.
            if (!string.IsNullOrEmpty(this.Symbol))
            {
                imageRect.Y -= StiScaleUI.YYI(16);
                imageRect.Height = StiScaleUI.YYI(16);

                this.PaintSymbolIcon(g, imageRect);
            }
            else 
            if (this.Image != null)
            {
                imageRect.Y -= StiScaleUI.YYI(14);
                imageRect.Height = StiScaleUI.YYI(16);

                g.DrawImage(this.Image, imageRect);
            }
            #endregion

            #region Draw text
            if (!string.IsNullOrEmpty(this.Text))
            {
                using (var stringFormat = new StringFormat())
                {
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    stringFormat.FormatFlags = 0;
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Near;

                    stringFormat.FormatFlags |= this.RightToLeft == System.Windows.Forms.RightToLeft.Yes ?
                        StringFormatFlags.DirectionRightToLeft : 0;

                    // Text starts just right of the icon and spans the remaining width up to the
                    // drop-down area.
                    var textRect = new Rectangle(imageRect.Right + StiScaleUI.I1, 0, contentRect.Width - dropDownButtonRect.Width - imageRect.Right, contentRect.Height);

                    // The enabled path draws with TextRenderer and does not use stringFormat; only
                    // the disabled path passes it.
                    if (this.Enabled)
                        TextRenderer.DrawText(g, this.Text, this.Font, textRect, this.isChecked ? StiUX.GetButtonForeground() : this.ForeColor);
                    else
                        ControlPaint.DrawStringDisabled(g, this.Text, this.Font, StiUX.GetButtonForegroundDisabled(), textRect, stringFormat);
                }
            }
            #endregion

            // The arrow uses the active foreground while the drop-down flag is on.
            StiButtonHelper.DrawDownArrow(g, dropDownButtonRect, this.Enabled, this.isRightButtonChecked ? StiUX.ButtonForegroundActive : this.ForeColor);
        }

        private Color GetBorderColor()
        {
            // Priority order is disabled, then checked, then focused, then the normal border.
            if (!this.Enabled)
                return StiUX.GetButtonBorderDisabled();

            if (this.isChecked)
                return StiUX.GetButtonBorderChecked();

            if (this.Focused)
                return StiUX.GetButtonBorderFocused();

            return StiUX.GetButtonBorder();
        }

        private void RootPanel_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            var ctrl = sender as Control;

            var rect = ctrl.ClientRectangle;

            // Fills the popup panel with the theme background, then draws a one-pixel border
            // inside its edges, using a darker theme color in dark mode.
            StiDrawing.FillRectangle(g, StiUX.Background, rect);
            var borderColor = StiUX.IsDark ? StiUX.InputBorder : Color.FromArgb(170, 170, 170);
            StiDrawing.DrawRectangle(g, borderColor, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }

        private void ColorPopup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            // Runs however the popup closes, so the arrow area returns to normal and a later press
            // builds a fresh popup.
            this.isRightButtonChecked = false;
            this.colorPopup = null;
            this.Invalidate();
        }

        private void ColorSelectionControl_ColorChanged(object sender, EventArgs e)
        {
            // The cast holds because this handler is only attached to a
            // StiSignatureColorSelectionControlUX in GetPopup.
            var colorControl = (StiSignatureColorSelectionControlUX)sender;            
            // Writes the field directly, bypassing the SelectedColor setter's equality check. As a
            // result, SelectedColorChanged is raised even when the same color is picked again, and
            // then the popup is closed.
            this.selectedColor = colorControl.SelectedColor;
            this.InvokeSelectedColorChanged();
            this.colorPopup?.Close();
            this.Invalidate();
        }
        #endregion

        public StiSignatureColorButtonUX()
        {
            // ResizeRedraw repaints the whole control on resize. Selectable false together with
            // TabStop false keeps the button out of focus and tab order, and transparent back
            // colors are allowed.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.Selectable, false);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.SetStyle(ControlStyles.Opaque, false);

            this.TabStop = false;
            this.BackColor = Color.Transparent;
        }
    }
}
