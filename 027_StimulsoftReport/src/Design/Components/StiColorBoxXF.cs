/*
 * Shows a colour as a painted swatch and/or name inside a button-edit control and lets the user
 * pick a new one from a popup. A mouse press builds a fresh popup holding a colour selection
 * control seeded with SelectedColor and IsFromStyle. When that control reports a change, the
 * chosen colour is copied into the selectedColor field, SelectedColorChanged is raised, the popup
 * closes and the control repaints. OnPaint lays out the swatch and name rectangles from the
 * ShowColorBox and ShowColorName flags, and GetColorName supplies the label both for painting and
 * for the hover tooltip. The inherited text box is kept hidden, so all visible content is painted.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls;
using Stimulsoft.Base.Localization;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Design.Components
{
    /// <summary>
    /// Excluded from the toolbox; IStiPopupParentControl is met only through the LockPopupInvoke
    /// flag, which nothing in this class reads.
    /// </summary>
    [ToolboxItem(false)]
    public class StiColorBoxXF : StiButtonEditBase, IStiPopupParentControl
    {
        #region IStiPopupParentControl
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockPopupInvoke { get; set; }
        #endregion

        #region Properties
        /// <summary>
        /// Hidden from the property grid; the label the control shows comes from GetColorName, not
        /// from Text.
        /// </summary>
        [Browsable(false)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// When true, a Transparent SelectedColor is labelled with the localized from-style text
        /// instead of a colour name, and the flag is handed to the popup's selection control.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool IsFromStyle
        {
            get
            {
                return this.isFromStyle;
            }
            set
            {
                if (this.isFromStyle != value)
                {
                    this.isFromStyle = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        public bool ShowColorBox
        {
            get
            {
                return showColorBox;
            }
            set
            {
                if (showColorBox != value)
                {
                    this.showColorBox = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(true)]
        [Category("Behavior")]
        public bool ShowColorName
        {
            get
            {
                return showColorName;
            }
            set
            {
                if (showColorName != value)
                {
                    showColorName = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// The setter raises SelectedColorChanged and repaints only when the value differs by Color
        /// equality, which also compares names: Color.Red and Color.FromArgb(255, 0, 0) count as
        /// different, so switching between them still fires.
        /// </summary>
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
        #endregion

        #region Events
        public event EventHandler SelectedColorChanged;
        protected void InvokeSelectedColorChanged()
        {
            SelectedColorChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Methods
        protected override void OnPaint(PaintEventArgs p)
        {
            base.OnPaint(p);

            Graphics g = p.Graphics;

            // Each rectangle stays empty when its part is hidden; with both flags off only the
            // base painting remains.
            Rectangle colorRect = Rectangle.Empty;
            Rectangle colorNameRect = Rectangle.Empty;

            Rectangle buttonRect = StiControlPaint.GetButtonRect(ClientRectangle, true, RightToLeft.No);
            Rectangle borderRect = new Rectangle(0, 0, Width - 1, Height - 1);

            // With the name shown, the swatch has a fixed scaled width at the left; without it,
            // the swatch stretches across the width left of the drop-down button.
            if (showColorBox)
            {
                if (this.showColorName)
                    colorRect = new Rectangle(borderRect.X + StiScaleUI.I2, borderRect.Y + StiScaleUI.I2, StiScaleUI.XXI(22), Height - StiScaleUI.I5 + 1);
                else
                    colorRect = new Rectangle(borderRect.X + StiScaleUI.I2, borderRect.Y + StiScaleUI.I2, Width - buttonRect.Width - StiScaleUI.I4 - 1, Height - StiScaleUI.I5 + 1);

                // At the x1 scale the swatch is made one pixel shorter.
                if (StiScaleUI.Id == SystemScaleID.x1)
                    colorRect.Height -= 1;
            }

            if (showColorName)
            {
                // The name starts right of the swatch when both are shown, otherwise near the left
                // edge; in both cases it ends before the button.
                if (this.showColorBox)
                    colorNameRect = new Rectangle(colorRect.Right + StiScaleUI.I2, StiScaleUI.I1, Width - colorRect.Width - buttonRect.Width - StiScaleUI.I4, Height - StiScaleUI.I2);
                else
                    colorNameRect = new Rectangle(StiScaleUI.I2, StiScaleUI.I1, Width - buttonRect.Width - StiScaleUI.I2, Height - StiScaleUI.I2);
            }

            if (showColorBox)
            {
                // A disabled control draws only the swatch outline with no fill, so the colour
                // itself is not shown.
                if (Enabled)
                {
                    StiDrawing.FillRectangle(g, SelectedColor, colorRect);
                    StiDrawing.DrawRectangle(g, StiUX.IsDark ? StiUX.InputBorder : Color.Gray, colorRect);
                }
                else
                {
                    StiDrawing.DrawRectangle(g, StiUX.IsDark ? StiUX.InputBorder : SystemColors.ControlDark, colorRect);
                }
            }

            if (showColorName)
            {
                // The text is centred vertically and kept on one line; the StringFormat is
                // disposed after drawing.
                using (StringFormat stringFormat = new StringFormat())
                {
                    stringFormat.LineAlignment = StringAlignment.Center;
                    stringFormat.FormatFlags = StringFormatFlags.NoWrap;

                    string colorName = GetColorName();

                    if (Enabled)
                    {
                        using (SolidBrush brush = new SolidBrush(ForeColor))
                        {
                            g.DrawString(colorName, Font, brush, colorNameRect, stringFormat);
                        }
                    }
                    else
                    {
                        using (SolidBrush brush = new SolidBrush(StiUX.IsDark ? StiUX.ItemForegroundDisabled : SystemColors.ControlDark))
                        {
                            g.DrawString(colorName, Font, brush, colorNameRect, stringFormat);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-hides the inherited text box after base handling, as the constructor does, so the
        /// control keeps its painted-only look.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            TextBox.Visible = false;
        }

        private void ColorPopup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            Invalidate();
        }

        /// <summary>
        /// Writes the field rather than SelectedColor, so the setter's equality check is bypassed
        /// and the event fires here even when the picked colour equals the current one; the popup
        /// is then closed and the control repainted.
        /// </summary>
        private void ColorSelectionControl_ColorChanged(object sender, EventArgs e)
        {
            this.selectedColor = this.colorSelectionControl.SelectedColor;

            InvokeSelectedColorChanged();

            colorPopup.Close();

            Invalidate();
        }

        /// <summary>
        /// Checks run in order. Transparent with IsFromStyle gives the localized from-style text. A
        /// system colour, or any other known colour, is looked up by its Name in the matching
        /// localization group. Anything else, such as Color.FromArgb(255, 0, 0), is turned into hex
        /// text by StiColorFXHelper. Transparent without IsFromStyle is a known colour, so it falls
        /// to the second lookup.
        /// </summary>
        private string GetColorName()
        {
            if (this.SelectedColor == Color.Transparent && this.IsFromStyle)
            {
                return StiLocalization.Get("FormStyleDesigner", "FromStyle");
            }
            else if (this.SelectedColor.IsSystemColor)
            {
                return StiLocalization.Get("PropertySystemColors", this.SelectedColor.Name);
            }
            else if (this.SelectedColor.IsKnownColor)
            {
                return StiLocalization.Get("PropertyColor", this.SelectedColor.Name);
            }
            return StiColorFXHelper.HexConverter(this.SelectedColor);
        }

        /// <summary>
        /// ButtonBitmap and the lazily created tooltip are released only on explicit disposal,
        /// before the base cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ButtonBitmap?.Dispose();
                tooltTip?.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);

            string colorName = GetColorName();
            ShowTooltip(colorName);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            HideTooltip();
        }

        /// <summary>
        /// Each press builds a new popup and panel and opens it at the control's bottom-left corner
        /// in screen coordinates; closing the popup only triggers a repaint.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            this.colorPopup = new StiPopup(GetPanel());
            this.colorPopup.Closed += new ToolStripDropDownClosedEventHandler(ColorPopup_Closed);
            this.colorPopup.Show(new Point(RectangleToScreen(ClientRectangle).Left, RectangleToScreen(ClientRectangle).Bottom));
        }

        private StiColorSelectionControlUX GetColorControl()
        {
            this.colorSelectionControl = new StiColorSelectionControlUX(this.SelectedColor, false, null)
            {
                IsFromStyle = this.IsFromStyle,
                Location = new Point(StiScale.I1, StiScale.I1),
                Width = StiScale.YYI(163),
                Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right),
                SelectedColor = this.SelectedColor
            };
            this.colorSelectionControl.ColorChanged += new EventHandler(ColorSelectionControl_ColorChanged);
            return colorSelectionControl;
        }

        /// <summary>
        /// The panel height is the selection control's reported height plus a scaled margin.
        /// </summary>
        private Panel GetPanel()
        {
            rootPanel = GetRootPanel();
            rootPanel.Height = GetColorControl().GetHeight() + StiScale.I2;
            rootPanel.Controls.Add(GetColorControl());

            return rootPanel;
        }

        private static Panel GetRootPanel()
        {
            var panel = new Panel
            {
                Width = StiScale.XXI(165),
                BackColor = StiUX.Background,
                Padding = new Padding(StiScale.I1)
            };
            panel.Paint += StiIconControlHelper.PanelRootPainter;

            return panel;
        }

        /// <summary>
        /// The tooltip is created on the first hover with one-second delays. Its text is reset only
        /// when the tooltip is inactive or shows different text, so repeated hovers over an
        /// unchanged colour leave it as it is.
        /// </summary>
        private void ShowTooltip(string text)
        {
            if (tooltTip == null)
            {
                tooltTip = new ToolTip
                {
                    InitialDelay = 1000,
                    ReshowDelay = 1000
                };
            }

            if (!(tooltTip.Active && tooltTip.GetToolTip(this) == text))
            {
                tooltTip?.Hide(this);
                tooltTip?.SetToolTip(this, text);
            }
        }

        private void HideTooltip()
        {
            tooltTip?.Hide(this);
        }
        #endregion

        public StiColorBoxXF()
        {
            TextBox.Visible = false;
        }

        private bool showColorBox = true;
        private bool showColorName = true;
        /// <summary>
        /// The default Transparent colour reads as the from-style label when IsFromStyle is set.
        /// </summary>
        private Color selectedColor = Color.Transparent;

        /// <summary>
        /// Panel root
        /// </summary>
        private Panel rootPanel;

        /// <summary>
        /// Popup for color selection
        /// </summary>
        private StiPopup colorPopup;

        /// <summary>
        /// Holds the selection control of the most recent popup; the ColorChanged handler reads the
        /// chosen colour from here.
        /// </summary>
        private StiColorSelectionControlUX colorSelectionControl;

        private ToolTip tooltTip;

        private bool isFromStyle = false;
    }
}
