/*
 * Provides a small toolbar button that shows the current color as a bar under its face and, on
 * mouse down, opens a palette popup below itself. Each press builds a fresh bordered panel holding
 * a StiColorSelectionControlUX. When that control reports a new color, the button copies it,
 * raises SelectedColorChanged, closes the popup and repaints. Closing the popup by any path clears
 * the pressed look.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.ColorPickerItem;

#endregion

namespace Stimulsoft.Report.Win.Controls
{
    public class StiColorButtonUX : StiToolButton, IStiPopupParentControl
	{
		#region Methods.DrawDropDownArrow
		/// <summary>
		/// Draws the arrow into its own strip measured from the right edge across the full height,
		/// so the rect argument plays no part in the placement.
		/// </summary>
		protected override void PaintDropDownArrow(Graphics g, Rectangle rect)
		{
			var dropDownArrowRect = new Rectangle(Width - StiScaleUI.I14, 0, StiScaleUI.I10, Height);

		    StiButtonHelper.DrawDownArrow(g, dropDownArrowRect, Enabled, false);
        }
		#endregion

		#region Fields
		/// <summary>
		/// Starts transparent; OnPaint outlines the color bar while it holds this value, since a
		/// transparent fill alone would leave nothing visible.
		/// </summary>
		private Color selectedColor = Color.Transparent;
        
        private Panel rootPanel;

        private StiPopup colorPopup;

        private StiColorSelectionControlUX colorSelectionControl;
        #endregion

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockPopupInvoke { get; set; }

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

        /// <summary>
        /// Always reports true and discards assignments, so neither designers nor callers can turn
        /// automatic width off.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool AutoWidth
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        /// <summary>
        /// Always true, with a setter that ignores its input, so the drop-down arrow stays on
        /// whatever is assigned.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool ShowArrow
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        [Category("Stimulsoft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color SelectedColor
        {
            get
            {
                return this.selectedColor;
            }
            // Raises SelectedColorChanged and repaints on every assignment, including one that
            // repeats the current color.
            set
            {
                this.selectedColor = value;
                this.InvokeSelectedColorChanged();
                this.Invalidate();
            }
        }
		#endregion

        #region Events
        public event EventHandler SelectedColorChanged;

        protected void InvokeSelectedColorChanged()
        {
            this.SelectedColorChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Draws the selected color as a thin bar along the bottom, after the base paint so it sits
        /// on top of the button face.
        /// </summary>
        protected override void OnPaint(PaintEventArgs p)
        {
            base.OnPaint(p);

            var rect = this.ClientRectangle;
            Graphics g = p.Graphics;
            // The bar is I3 tall, starts I5 from the left, ends I5 plus one pixel above the
            // bottom, and is I18 narrower than the client area.
            rect = new Rectangle(rect.X + StiScaleUI.I5, rect.Bottom - StiScaleUI.I5 - 1, rect.Width - StiScaleUI.I18, StiScaleUI.I3);

			// A disabled button shows no color bar at all.
			if (this.Enabled)
			{
				StiDrawing.FillRectangle(g, SelectedColor, rect);
				if (this.SelectedColor == Color.Transparent)
				{
					StiDrawing.DrawRectangle(g, StiUX.InputBorder, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
				}
			}
        }

        /// <summary>
        /// Clears the pressed state whenever the popup closes, whether after a pick or by clicking
        /// elsewhere, so the button stops drawing as held down.
        /// </summary>
        private void ColorPopup_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.Pushed = false;
            this.Invalidate();
        }

        /// <summary>
        /// Sets the field rather than the property, then raises the change event itself; closing
        /// the popup triggers ColorPopup_Closed, which resets Pushed.
        /// </summary>
        private void ColorSelectionControl_ColorChanged(object sender, EventArgs e)
        {
            this.selectedColor = this.colorSelectionControl.SelectedColor;
            this.InvokeSelectedColorChanged();
            this.colorPopup.Close();
            this.Invalidate();
        }

        /// <summary>
        /// Each press creates a new panel, selection control and popup; the popup opens at the
        /// button's bottom-left corner converted to screen coordinates, so it drops directly below
        /// the button.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            this.colorPopup = new StiPopup(this.GetPanel());
            this.colorPopup.Closed += this.ColorPopup_Closed;

            this.colorPopup.Show(new Point(this.RectangleToScreen(this.ClientRectangle).Left, this.RectangleToScreen(this.ClientRectangle).Bottom));
        }

        /// <summary>
        /// Reports a fixed width to the base button, independent of Text.
        /// </summary>
        protected override int GetCalculatedWidth()
        {
            return StiScaleUI.I(36);
        }

        /// <summary>
        /// The ColorChanged handler is attached only after the initializer runs, so assigning
        /// SelectedColor there, which raises ColorChanged, cannot close the popup or re-raise
        /// SelectedColorChanged.
        /// </summary>
        private StiColorSelectionControlUX GetColorControl()
        {
            this.colorSelectionControl = new StiColorSelectionControlUX(this.SelectedColor, null)
            {
                Location = new Point(StiScaleUI.I1, StiScaleUI.I1),
                Width = StiScaleUI.YYI(163),
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                SelectedColor = this.SelectedColor
            };
            this.colorSelectionControl.ColorChanged += this.ColorSelectionControl_ColorChanged;

            return this.colorSelectionControl;
        }

        /// <summary>
        /// Panel height is the selection control's computed height plus I2, matching the I1 padding
        /// on the top and bottom of the root panel.
        /// </summary>
        private Panel GetPanel()
        {
            this.rootPanel = this.GetRootPanel();
            this.rootPanel.Height = this.GetColorControl().GetHeight() + StiScaleUI.I2;

            this.rootPanel.Controls.Add(this.GetColorControl());

            return this.rootPanel;
        }

        private Panel GetRootPanel()
        {
            var panel = new Panel()
            {
                Width = StiScaleUI.XXI(165),
                BackColor = StiUX.Background,
                Padding = new Padding(StiScaleUI.I1)
            };
            panel.Paint += this.RootPanel_Paint;

            return panel;
        }

        /// <summary>
        /// Fills the whole client area with the background color and draws a one-pixel border
        /// inside it.
        /// </summary>
        private void RootPanel_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Control control = sender as Control;
            Rectangle rect = control.ClientRectangle;

            StiDrawing.FillRectangle(g, StiUX.Background, rect);
            StiDrawing.DrawRectangle(g, StiUX.InputBorder, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
        }

        public StiColorButtonUX()
        {
            this.ShowArrow = true;
            this.Style = StiToolBarButtonStyle.UX;
        }
        #endregion
    }
}
