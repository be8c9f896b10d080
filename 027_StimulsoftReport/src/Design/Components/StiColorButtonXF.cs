/*
 * A tool-bar button that paints the current colour as a strip along its bottom edge and opens a
 * popup colour picker when pressed. OnMouseDown builds a new popup around a colour selection
 * control seeded with SelectedColor. That control's ColorChanged handler copies the chosen colour
 * into the field, raises SelectedColorChanged, closes the popup and repaints, and the popup's
 * Closed handler then clears the pushed state. The constructor sets image style with a drop-down
 * arrow, and DrawImage lifts the image above the strip.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Components
{
    public class StiColorButtonXF : StiToolButton, IStiPopupParentControl
    {
        #region IStiPopupParentControl
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockPopupInvoke { get; set; }
        #endregion

        #region Properties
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

        internal StiColorBoxPopupForm ColorBoxPopupForm { get; set; }


        /// <summary>
        /// Unlike the colour box, this setter has no equality check, so every assignment raises
        /// SelectedColorChanged and repaints, even when the value is the same.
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
                selectedColor = value;
                InvokeSelectedColorChanged();
                Invalidate();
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

            var rect = ClientRectangle;
            var g = p.Graphics;
            // The strip sits at the bottom of the client area and is narrower than the full width
            // by a scaled amount; nothing is painted when the button is disabled.
            Rectangle colorRect = new Rectangle(rect.X + StiScaleUI.I2, rect.Bottom - StiScaleUI.I5, rect.Width - StiScaleUI.I14, StiScaleUI.I4);
            if (Enabled)
            {
                using (var colorBrush = new SolidBrush(SelectedColor))
                {
                    g.FillRectangle(colorBrush, colorRect);

                    // A Transparent fill is invisible, so only that colour gets an outline; using
                    // width and height minus one keeps the outline inside colorRect.
                    if (SelectedColor == Color.Transparent)
                    {
                        g.DrawRectangle(SystemPens.ControlDark, colorRect.X, colorRect.Y, colorRect.Width - 1, colorRect.Height - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Clears the pushed state held while the popup was open, then repaints.
        /// </summary>
        private void ColorPopup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            Pushed = false;
            Invalidate();
        }

        /// <summary>
        /// Sets the field directly, so the event fires here once per pick even if the colour is
        /// unchanged; the popup is closed afterwards.
        /// </summary>
        private void ColorSelectionControl_ColorChanged(object sender, EventArgs e)
        {
            this.selectedColor = this.colorSelectionControl.SelectedColor;

            InvokeSelectedColorChanged();

            colorPopup.Close();

            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            this.colorPopup = new StiPopup(GetPanel());
            this.colorPopup.Closed += new ToolStripDropDownClosedEventHandler(ColorPopup_Closed);
            this.colorPopup.Show(new Point(RectangleToScreen(ClientRectangle).Left, RectangleToScreen(ClientRectangle).Bottom));
        }

        /// <summary>
        /// Rectangle is a value type, so shifting imageRect up affects only this draw call, which
        /// is moved away from the colour strip at the bottom.
        /// </summary>
        protected override void DrawImage(Graphics g, System.Drawing.Rectangle imageRect)
        {
            imageRect.Y -= StiScale.I2;
            base.DrawImage(g, imageRect);
        }

        private StiColorSelectionControlUX GetColorControl()
        {
            // No IsFromStyle value is passed here, unlike in the colour box.
            this.colorSelectionControl = new StiColorSelectionControlUX(this.SelectedColor, false, null)
            {
                Location = new Point(StiScale.I1, StiScale.I1),
                Width = StiScale.YYI(163),
                Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right),
                SelectedColor = this.SelectedColor
            };
            this.colorSelectionControl.ColorChanged += new EventHandler(ColorSelectionControl_ColorChanged);
            return colorSelectionControl;
        }

        private Panel GetPanel()
        {
            rootPanel = GetRootPanel();
            rootPanel.Height = GetColorControl().GetHeight() + StiScale.I2;
            rootPanel.Controls.Add(GetColorControl());

            return rootPanel;
        }

        private Panel GetRootPanel()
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
        #endregion

        /// <summary>
        /// The default Transparent colour paints as an outlined, empty strip.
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

        private StiColorSelectionControlUX colorSelectionControl;

        /// <summary>
        /// Image style with a drop-down arrow leaves the colour strip as the only indication of the
        /// selected colour.
        /// </summary>
        public StiColorButtonXF()
        {
            this.IsDrawDropDownArrow = true;
            this.Style = StiToolBarButtonStyle.Image;
        }
    }
}
