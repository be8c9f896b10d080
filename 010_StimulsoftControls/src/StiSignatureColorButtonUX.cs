/*
 * A split button that pairs a checkable action zone on the left with a narrow drop-down zone on
 * the right, which opens a popup holding a StiSignatureColorSelectionControlUX. Mouse handlers
 * decide which zone the cursor is over and keep per-zone hover and toggle flags, and OnPaint draws
 * each zone's background from those flags. OnPaint also draws a strip showing SelectedColor, with
 * the symbol or image above it, followed by the text and the arrow. Each time the right zone is
 * toggled on, the popup is built anew through GetPopup. A color picked there writes SelectedColor
 * and raises SelectedColorChanged, and the popup's Closed handler clears the drop-down toggle and
 * the popup reference.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public sealed class StiSignatureColorButtonUX : Button
    {
        #region Properties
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

        /// <summary>
        /// Backing field for Symbol; an empty or null value means no symbol is painted and OnPaint
        /// falls back to Image.
        /// </summary>
        private string symbol = "";
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Symbol
        {
            get => symbol;
            set
            {
                // Repaints only on an actual change, so assigning the same string costs nothing.
                if (value != symbol)
                {
                    symbol = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color SymbolColor { get; set; }


        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color SymbolColorDisabled { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public float SymbolSize { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool AddSeparatorAtEnd { get; set; }
        #endregion

        #region Fields
        /// <summary>
        /// Width of the right drop-down zone, scaled from 16; hit tests and painting both use it.
        /// At scale 1 with Width 100, the left zone covers x 0..83 and the right zone x 84..99.
        /// </summary>
        private readonly int dropDownButtonWidth = StiScaleUI.XXI(16);
        /// <summary>
        /// Hover flags for each zone, updated in OnMouseMove and cleared in OnMouseLeave.
        /// </summary>
        private bool isLeftButtonMouseOver;
        private bool isLeftButtonPressed;
        private bool isRightButtonMouseOver;
        /// <summary>
        /// True while the drop-down zone is toggled on; it matches an open popup and is reset by
        /// ColorPopup_Closed.
        /// </summary>
        private bool isRightButtonChecked;
        private bool isChecked;
        private Color selectedColor = Color.Transparent;

        /// <summary>
        /// Current popup, or null when none is shown; OnMouseDown sets it and ColorPopup_Closed
        /// clears it.
        /// </summary>
        private StiPopup colorPopup;
        private Panel rootPanel;
        #endregion

        #region Method
        /// <summary>
        /// The setter raises CheckedChanged and repaints only when the value actually changes.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }
            set
            {
                if (isChecked != value)
                {
                    isChecked = value;
                    InvokeSelectedCheckedChanged();
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The setter raises SelectedColorChanged only on a real change; the popup handler bypasses
        /// it and writes the field directly.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Behavior")]
        public Color SelectedColor
        {
            get
            {
                return selectedColor;
            }
            set
            {
                if (selectedColor != value)
                {
                    selectedColor = value;
                    InvokeSelectedColorChanged();
                    Invalidate();
                }
            }
        }


        public event EventHandler SelectedColorChanged;
        private void InvokeSelectedColorChanged()
        {
            SelectedColorChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler CheckedChanged;
        private void InvokeSelectedCheckedChanged()
        {
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler ActionClick;
        private void InvokeActionClick()
        {
            ActionClick?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler InitAdditionalItems;
        /// <summary>
        /// The sender passed to InitAdditionalItems handlers is the new color selection control,
        /// not this button, so handlers can add items to it before it is measured.
        /// </summary>
        private void InvokeInitAdditionalItems(StiSignatureColorSelectionControlUX colorControl)
        {
            InitAdditionalItems?.Invoke(colorControl, EventArgs.Empty);
        }

        /// <summary>
        /// Picks the color by Enabled and the font by SymbolSize, where zero or less falls back to
        /// the default FontAwesome font. It then centers the measured symbol in the target
        /// rectangle and nudges it down by one scaled pixel.
        /// </summary>
        private void PaintSymbolIcon(Graphics g, Rectangle imageRect)
        {
            var color = Enabled ? SymbolColor : SymbolColorDisabled;

            var font = SymbolSize > 0
                ? StiFontAwesome.Get(SymbolSize)
                : StiFontAwesome.Font;

            // Rectangle is a struct, so inflating this copy leaves the caller's rectangle
            // unchanged; each side grows by I2.
            var gRect = imageRect;
            gRect.Inflate(StiScaleUI.I2, StiScaleUI.I2);

            using (var brush = new SolidBrush(color))
            {
                using (var strFormat = new StringFormat())
                {
                    strFormat.Alignment = StringAlignment.Center;
                    strFormat.LineAlignment = StringAlignment.Center;

                    var sizeF = g.MeasureString(Symbol, font, gRect.Size, strFormat);
                    // Centers by hand from the measured size, e.g. gRect width 20 and text width
                    // 12 give an x offset of 4.
                    var rectF = new RectangleF(gRect.X + (gRect.Width - sizeF.Width) / 2f, gRect.Y + (gRect.Height - sizeF.Height) / 2f, sizeF.Width, sizeF.Height);
                    rectF.Y += StiScaleUI.I1;

                    g.DrawString(Symbol, font, brush, rectF, strFormat);
                }
            }
        }

        /// <summary>
        /// Builds a fresh panel and selection control on every call and overwrites rootPanel, so
        /// nothing from an earlier popup is reused.
        /// </summary>
        private StiPopup GetPopup()
        {
            rootPanel = new Panel
            {
                Width = StiScaleUI.XXI(165),
                Padding = new Padding(StiScaleUI.I1)
            };
            rootPanel.Paint += RootPanel_Paint;

            var colorControl = new StiSignatureColorSelectionControlUX(SelectedColor)
            {
                Location = new Point(StiScaleUI.I1, StiScaleUI.I1),
                Width = StiScaleUI.YYI(163),
                Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top,
                SelectedColor = SelectedColor
            };
            colorControl.ColorChanged += ColorSelectionControl_ColorChanged;
            // Handlers run before the height is computed, so the height below is measured after
            // they have modified the control.
            InvokeInitAdditionalItems(colorControl);

            colorControl.Height = colorControl.GetHeight();
            // The control sits at (I1, I1), so adding I2 leaves a one-pixel margin above and below
            // it inside the panel.
            rootPanel.Height = colorControl.Height + StiScaleUI.I2;

            rootPanel.Controls.Add(colorControl);

            var result = new StiPopup(rootPanel);
            // Closed resets the button's toggle state, while Closing is forwarded to the control's
            // own handler.
            result.Closed += ColorPopup_Closed;
            result.Closing += colorControl.ColorPopup_Closing;

            colorControl.OwnerPopup = result;

            return result;
        }

        /// <summary>
        /// Only acts when AutoSize is on. Height is fixed at a scaled 29, and width is the text
        /// width plus 24 plus the drop-down zone, e.g. text 50 wide at scale 1 gives 90. Because
        /// the result depends only on Text and Font, the SizeChanged raised by setting Size
        /// computes the same size again.
        /// </summary>
        private void UpdateSize()
        {
            if (!AutoSize)
                return;

            var size = TextRenderer.MeasureText(Text, Font);
            size.Height = StiScaleUI.YYI(29);
            size.Width += StiScaleUI.XXI(24);
            size.Width += dropDownButtonWidth;
            Size = size;
        }

        public void ClosePopup()
        {
            if (colorPopup != null)
                colorPopup?.Hide();
        }
        #endregion

        /// <summary>
        /// Makes the button non-selectable and out of the tab order, with a transparent background.
        /// </summary>
        public StiSignatureColorButtonUX()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Opaque, false);

            TabStop = false;
            BackColor = Color.Transparent;
        }

        #region Events
        protected override void OnSystemColorsChanged(EventArgs e)
        {
            base.OnSystemColorsChanged(e);
            // Refreshes the shared color table when system colors change.
            StiColors.InitColors();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            Invalidate();
        }

        /// <summary>
        /// Leaving the control clears hover and pressed state for both zones so no highlight
        /// lingers.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isLeftButtonMouseOver = false;
            isRightButtonMouseOver = false;
            isLeftButtonPressed = false;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var isRepaint = false;
            // The position comes from the screen cursor converted to client coordinates, not from
            // e.Location.
            var clientPoint = PointToClient(Cursor.Position);
            var leftButtonMouseOver = false;
            var rightButtonMouseOver = false;

            if (new Rectangle(0, 0, Width - dropDownButtonWidth, Height).Contains(clientPoint))
                leftButtonMouseOver = true;

            if (new Rectangle(Width - dropDownButtonWidth, 0, dropDownButtonWidth, Height).Contains(clientPoint))
                rightButtonMouseOver = true;

            if (isLeftButtonMouseOver != leftButtonMouseOver)
            {
                isLeftButtonMouseOver = leftButtonMouseOver;
                isRepaint = true;
            }

            if (isRightButtonMouseOver != rightButtonMouseOver)
            {
                isRightButtonMouseOver = rightButtonMouseOver;
                isRepaint = true;
            }

            // Dragging out of the left zone drops its pressed state.
            if (!leftButtonMouseOver && isLeftButtonPressed)
            {
                isLeftButtonPressed = false;
                isRepaint = true;
            }

            // Invalidates only when a flag actually changed, avoiding a repaint on every move.
            if (isRepaint)
                Invalidate();
        }

        /// <summary>
        /// Handles both zones from a single press. The left zone optionally toggles the checked
        /// state and raises ActionClick, and the right zone toggles the color popup.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            bool needsRepaint = false;
            var clientPoint = PointToClient(Cursor.Position);
            var clientRect = new Rectangle(0, 0, Width - dropDownButtonWidth, Height);

            if (clientRect.Contains(clientPoint))
            {
                // Toggles the field directly rather than through IsChecked, so the repaint is
                // requested once below, but CheckedChanged is still raised on every toggle in the
                // left zone.
                if (IsCheckelableActionButton)
                {
                    isChecked = !isChecked;
                    InvokeSelectedCheckedChanged();
                }
                InvokeActionClick();
                needsRepaint = true;
            }

            clientRect = new Rectangle(Width - dropDownButtonWidth, 0, dropDownButtonWidth, Height);
            if (clientRect.Contains(clientPoint))
            {
                isRightButtonChecked = !isRightButtonChecked;
                needsRepaint = true;

                // Any earlier popup is hidden and dropped before a new one is built. The new one
                // is shown at the button's bottom-left corner in screen coordinates.
                if (isRightButtonChecked)
                {
                    #region Remove
                    if (colorPopup != null)
                    {
                        colorPopup.Hide();
                        colorPopup = null;
                    }
                    #endregion

                    #region Create
                    colorPopup = GetPopup();
                    colorPopup.Show(new Point(RectangleToScreen(ClientRectangle).Left, RectangleToScreen(ClientRectangle).Bottom));
                    #endregion
                }
                else
                {
                    colorPopup?.Hide();
                }
            }

            if (needsRepaint)
            {
                Invalidate();
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);

            UpdateSize();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            UpdateSize();
        }

        /// <summary>
        /// Paints the left zone with checked taking priority over hover, and the right zone with
        /// open taking priority over hover. The rounded corners go only on each zone's outer side
        /// so the pair reads as one button.
        /// </summary>
        protected override void OnPaint(PaintEventArgs p)
        {
            var fullRect = new Rectangle(0, 0, Width, Height);
            var actionButtonRect = new Rectangle(Width - dropDownButtonWidth, 0, dropDownButtonWidth, Height);
            var colorButtonRect = new Rectangle(0, 0, Width - actionButtonRect.Width, Height);

            var g = p.Graphics;

            #region PaintButtons
            if (isChecked)
            {
                StiButtonHelper.DrawButtonBackground(g, colorButtonRect, StiUX.GetButtonBackgroundChecked(), new StiCornerRadius(StiUX.DefaultButtonCornerRadius, 0, 0, StiUX.DefaultButtonCornerRadius));
            }
            else if (isLeftButtonMouseOver)
            {
                StiButtonHelper.DrawButtonBackground(g, colorButtonRect, StiUX.GetButtonBackgroundMouseOver(), new StiCornerRadius(StiUX.DefaultButtonCornerRadius, 0, 0, StiUX.DefaultButtonCornerRadius));
            }
            else
            {
                StiButtonHelper.DrawButtonBackground(g, colorButtonRect, StiUX.GetButtonBackground(), new StiCornerRadius(StiUX.DefaultButtonCornerRadius, 0, 0, StiUX.DefaultButtonCornerRadius));
            }

            if (isRightButtonChecked)
            {
                StiButtonHelper.DrawButtonBackground(g, actionButtonRect, StiUX.ButtonBackgroundActive, new StiCornerRadius(0, StiUX.DefaultButtonCornerRadius, StiUX.DefaultButtonCornerRadius, 0));
            }
            else if (isRightButtonMouseOver)
            {
                StiButtonHelper.DrawButtonBackground(g, actionButtonRect, StiUX.GetButtonBackgroundMouseOver(), new StiCornerRadius(0, StiUX.DefaultButtonCornerRadius, StiUX.DefaultButtonCornerRadius, 0));
            }
            else
            {
                StiButtonHelper.DrawButtonBackground(g, actionButtonRect, StiUX.GetButtonBackground(), new StiCornerRadius(0, StiUX.DefaultButtonCornerRadius, StiUX.DefaultButtonCornerRadius, 0));
            }
            #endregion

            #region Separator
            using (var separatorBrush = new SolidBrush(StiUX.Separator))
            {
                // Draws a separator one scale factor wide along the left edge of the drop-down
                // zone.
                g.FillRectangle(separatorBrush, new RectangleF(actionButtonRect.X, actionButtonRect.Y, (float)StiScaleUI.Factor, actionButtonRect.Height));
            }
            #endregion

            StiButtonHelper.DrawButtonBorder(g, fullRect, GetBorderColor(), Enabled, Focused, isChecked);

            #region Color rect
            // The color strip is 16 by 4, inset 5 from the left and ending 5 above the bottom. At
            // scale 1 with height 29 it spans y 20..23.
            var colorRect = new Rectangle(fullRect.X + StiScaleUI.I5, fullRect.Bottom - StiScaleUI.I9, StiScaleUI.XXI(16), StiScaleUI.I4);
            using (var brush = new SolidBrush(SelectedColor))
            {
                g.FillRectangle(brush, colorRect);
                // A transparent color would fill nothing, so an outline keeps the strip visible.
                if (SelectedColor == Color.Transparent)
                {
                    StiDrawing.DrawRectangle(g, StiUX.IsDark ? StiUX.InputBorder : Color.Gray, colorRect.X, colorRect.Y, colorRect.Width - 1, colorRect.Height - 1);
                }
            }
            #endregion

            #region Icon
            if (!string.IsNullOrEmpty(Symbol))
            {
                // The symbol box sits directly above the strip: y 4 with height 16 in the example
                // above.
                colorRect.Y -= StiScaleUI.YYI(16);
                colorRect.Height = StiScaleUI.YYI(16);
                PaintSymbolIcon(g, colorRect);
            }
            else if (Image != null)
            {
                // The image box starts at y 6 with height 16 in the same example.
                colorRect.Y -= StiScaleUI.YYI(14);
                colorRect.Height = StiScaleUI.YYI(16);
                g.DrawImage(Image, colorRect);
            }
            #endregion

            #region Text
            if (!string.IsNullOrEmpty(Text))
            {
                using (var stringFormat = new StringFormat())
                {
                    stringFormat.Trimming = StringTrimming.EllipsisCharacter;
                    stringFormat.FormatFlags = 0;
                    stringFormat.Alignment = StringAlignment.Center;
                    stringFormat.LineAlignment = StringAlignment.Near;
                    if (RightToLeft == RightToLeft.Yes)
                        stringFormat.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

                    // Text starts one pixel past the strip's right edge, x 22 at scale 1, and ends
                    // at the drop-down zone.
                    var textRect = new Rectangle(colorRect.Right + StiScaleUI.I1, 0, fullRect.Width - actionButtonRect.Width - colorRect.Right, fullRect.Height);
                    // Enabled text uses the theme foreground when checked, otherwise ForeColor.
                    if (Enabled)
                        TextRenderer.DrawText(g, Text, Font, textRect, isChecked
                            ? StiUX.GetButtonForeground()
                            : ForeColor);
                    else
                        ControlPaint.DrawStringDisabled(g, Text, Font, StiUX.GetButtonForegroundDisabled(), textRect, stringFormat);
                }
            }
            #endregion

            // The arrow switches to the active foreground while the popup is open.
            StiButtonHelper.DrawDownArrow(g, actionButtonRect, Enabled, isRightButtonChecked ? StiUX.ButtonForegroundActive : ForeColor);
        }

        /// <summary>
        /// Priority order is disabled, then checked, then focused, then default.
        /// </summary>
        private Color GetBorderColor()
        {
            if (!Enabled)
                return StiUX.GetButtonBorderDisabled();
            if (isChecked)
                return StiUX.GetButtonBorderChecked();
            if (Focused)
                return StiUX.GetButtonBorderFocused();
            return StiUX.GetButtonBorder();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Fills the popup panel with the theme background and draws a one-pixel border inside its
        /// client area.
        /// </summary>
        private void RootPanel_Paint(object sender, PaintEventArgs e)
        {
            var gr = e.Graphics;
            var control = sender as Control;
            var rect = control.ClientRectangle;

            StiDrawing.FillRectangle(gr, StiUX.Background, rect);

            var borderColor = StiUX.IsDark ? StiUX.InputBorder : Color.FromArgb(170, 170, 170);
            StiDrawing.DrawRectangle(gr, borderColor, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }

        /// <summary>
        /// Resets the drop-down toggle so the next press in the right zone opens a new popup, and
        /// forgets the closed popup.
        /// </summary>
        private void ColorPopup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            isRightButtonChecked = false;
            colorPopup = null;
            Invalidate();
        }

        /// <summary>
        /// Writes the field directly and raises SelectedColorChanged without comparing values, so a
        /// pick always notifies listeners before the popup is closed.
        /// </summary>
        private void ColorSelectionControl_ColorChanged(object sender, EventArgs e)
        {
            var colorControl = (StiSignatureColorSelectionControlUX)sender;
            selectedColor = colorControl.SelectedColor;
            InvokeSelectedColorChanged();
            colorPopup?.Close();
            Invalidate();
        }
        #endregion
    }
}
