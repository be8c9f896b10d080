/*
 * Draws a group box with a themed header strip, a bold title and a square collapse button, and
 * fills the body with a surface color. Collapsing saves the current height in ResHeight, shrinks
 * the box to the header height plus StiScaleUI.I4, hides every child control and raises
 * CollapsedChange. Expanding restores ResHeight and shows the children again. Mouse move, enter
 * and leave update the hover flag over the button so it repaints in hover colors, and a mouse
 * press anywhere in the header toggles Collapsed when AllowCollapse is set. Theme setters
 * re-derive BackColor, and surface and fill setters repaint.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls;

using Stimulsoft.Base;
#endregion Usings

namespace Stimulsoft.Report.Win.Controls
{
	[ToolboxItem(false)]
	public class StiCategoryBox : GroupBox, IStiVisualThemeControl, IStiControlTheme, IStiSurfaceBackground
	{
        #region IStiVisualThemeControl Implementation
        /// <summary>
        /// Passed to every StiUX color lookup below. Null is a valid value and is handed on as is.
        /// </summary>
        private StiControlTheme? controlTheme = null;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlTheme? ControlTheme
        {
            get
            {
                return this.controlTheme;
            }
            set
            {
                // Assigning the value it already has does nothing, so BackColor is not recomputed
                // and nothing repaints.
                if (this.controlTheme != value)
                {
                    this.controlTheme = value;
                    RefreshThemeColors();
                }
            }
        }

        private Color? controlAccentColor = null;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor
        {
            get
            {
                return this.controlAccentColor;
            }
            set
            {
                if (this.controlAccentColor != value)
                {
                    this.controlAccentColor = value;
                    RefreshThemeColors();
                }
            }
        }

        /// <summary>
        /// Sets BackColor to the theme's background. Subclasses override this to pull in more theme
        /// colors.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
            this.BackColor = StiUX.GetBackground(this.ControlTheme);
        }
        #endregion IStiVisualThemeControl Implementation

        #region IStiSurfaceBackground implementation
        /// <summary>
        /// When it has a value, OnPaint and OnPaintBackground use it as the body color. When it is
        /// null, they fall back to StiFillHelper.GetColor(BackFill, ControlTheme).
        /// </summary>
        private Color? surfaceColor = null;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? SurfaceColor
        {
            get
            {
                return this.surfaceColor;
            }
            set
            {
                if (this.surfaceColor != value)
                {
                    this.surfaceColor = value;
                    this.Invalidate();
                }
            }
        }
        #endregion IStiSurfaceBackground implementation

		public StiCategoryBox()
		{			
			// ResizeRedraw repaints the whole box on resize, which the header and bottom fills
			// rely on. Selectable is turned off so clicks never move focus into the box itself.
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.Selectable, false);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // The top padding keeps laid-out children below the header strip that OnPaint draws
            // over the top of the client area.
            this.Padding = new Padding(0, 36, 0, 0);
		}

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Written by CheckMouseOver and read by DrawCollapse to pick the hover colors for the
        /// button.
        /// </summary>
        protected bool IsMouseOverCollapse { get; set; } = false;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public virtual int HeaderSize => StiScaleUI.YYI(24);
        
        private StiFill backFill = StiFill.Horizontal;
		[Category("Stimulsoft")]
		[DefaultValue(StiFill.Horizontal)]
		public StiFill BackFill
		{
			get
			{
				return this.backFill;
			}
			set
			{
				if (this.backFill != value)
				{
					this.backFill = value;
					this.Invalidate();
				}
			}
		}
		
		/// <summary>
		/// Holds the expanded height while collapsed and is written back on expand. Setting it
		/// while collapsed changes the height the box returns to.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(0)]
		public int ResHeight { get; set; } = 0;

		[Browsable(true)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				if (base.Text != value)
				{
					base.Text = value;
					this.Invalidate();
				}
			}
		}
		
		/// <summary>
		/// SuspendLayout and ResumeLayout group the height change and the visibility changes into
		/// one layout pass. CollapsedChange is raised inside that window, before layout resumes.
		/// </summary>
		[Category("Stimulsoft")]
		[DefaultValue(false)]
		public bool Collapsed
		{
			get
			{
				return this.collapsed;
			}
			set
			{
				if (this.collapsed == value) return;
				this.SuspendLayout();
                this.collapsed = value;

				if (value)
				{
				    // Saves the height before shrinking so that expanding can restore it. Any
				    // resize made while collapsed is replaced by this saved value.
				    this.ResHeight = this.Height;
				    this.Height = HeaderSize + StiScaleUI.I4;
					
					// Hides every child. OnControlAdded keeps children added later hidden as well.
					foreach (Control control in this.Controls)
						control.Visible = false;
					
					this.InvokeCollapsedChange(EventArgs.Empty);
				}
				else
				{
					this.Height = this.ResHeight;
					
					foreach (Control control in this.Controls)
						control.Visible = true;
					
					this.InvokeCollapsedChange(EventArgs.Empty);
				}
				this.ResumeLayout();
				this.Invalidate();
			}
		}


        private bool collapsed = false;
        private bool allowCollapse = false;
		[Category("Stimulsoft")]
		[DefaultValue(false)]
		public bool AllowCollapse
		{
			get
			{
				return this.allowCollapse;
			}
			set
			{
				if (this.allowCollapse != value)
				{
					this.allowCollapse = value;
					this.Invalidate();
				}
			}
		}
        #endregion

        #region Methods hiden
        /// <summary>
        /// Hidden from the property grid and from serialization, so the header padding set in the
        /// constructor is not edited or persisted by the designer.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new Padding Padding
        {
            get
            {
                return base.Padding;
            }
            set
            {
                base.Padding = value;
            }
        }

        /// <summary>
        /// Always reports 6 on every side, and assignments are ignored.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new Padding Margin
        {
            get
            {
                return new Padding(6);
            }
            set
            {

            }
        }
        #endregion

        #region Methods virtual
        /// <summary>
        /// A square of side StiScaleUI.I11, inset StiScaleUI.I4 from the left and centered
        /// vertically in the header. With a 24-pixel header and a side of 11, y = (24 - 11) / 2 = 6
        /// by integer division.
        /// </summary>
        protected virtual Rectangle GetCollapseRectangle()
        {
            return new Rectangle(StiScaleUI.I4, (this.HeaderSize - StiScaleUI.I11) / 2, StiScaleUI.I11, StiScaleUI.I11);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Reads the global cursor position rather than event coordinates, so the same check works
        /// from enter and leave, which carry no location. It is always false in the designer.
        /// </summary>
        private bool GetIsMouseOverCollapse()
        {
            if (this.DesignMode) return false;
            Point location = this.PointToClient(Control.MousePosition);
            return this.GetCollapseRectangle().Contains(location);
        }


        /// <summary>
        /// First fills a one-pixel-inset square with the plain background, then draws the button
        /// face and border. A horizontal stroke gives a minus sign, and a vertical stroke is added
        /// when collapsed to make a plus.
        /// </summary>
        protected void DrawCollapse(Graphics g)
        {
            Rectangle rect = this.GetCollapseRectangle();
            Color backColorButton = StiUX.GetCheckBackground(this.ControlTheme);
            Color borderColorButton = StiUX.GetCheckBorder(this.ControlTheme);
            if (this.IsMouseOverCollapse)
            {
                backColorButton = StiUX.GetCheckBackgroundMouseOver(this.ControlTheme);
                borderColorButton = StiUX.GetCheckBorderMouseOver(this.ControlTheme);
            }

            var rect1 = rect;
            rect1.Inflate(-1, -1);
            StiDrawing.FillRectangle(g, StiUX.GetBackground(this.ControlTheme), rect1);

            StiButtonHelper.DrawButtonBackground(g, rect, backColorButton);
            StiButtonHelper.DrawButtonBorder(g, rect, borderColorButton, false, false, false, DashStyle.Solid, null);
            StiDrawing.DrawLine(g, borderColorButton, rect.X + StiScaleUI.I2, rect.Y + rect.Height / 2, rect.Right - StiScaleUI.I3, rect.Y + rect.Height / 2);
            
            if (this.Collapsed)
                StiDrawing.DrawLine(g, borderColorButton, rect.X + rect.Width / 2, rect.Y + StiScaleUI.I2, rect.X + rect.Width / 2, rect.Bottom - StiScaleUI.I3);
        }


        /// <summary>
        /// Always updates the hover flag, but repaints only when that flag changed and collapsing
        /// is allowed.
        /// </summary>
        private void CheckMouseOver()
        {
            var old = this.IsMouseOverCollapse;
            this.IsMouseOverCollapse = this.GetIsMouseOverCollapse();
            if (old != this.IsMouseOverCollapse && this.AllowCollapse)
                this.Invalidate();
        }

        #endregion

        #region Events + Methods

        /// <summary>
        /// tempRect is first cut to the header band. The later body fill starts from its Bottom, so
        /// the header height has to be set before the text offsets change X, Y and Width.
        /// </summary>
        protected override void OnPaint(PaintEventArgs p)
		{
            var g = p.Graphics;
            var tempRect = this.ClientRectangle;
            using (var headerFont = new Font("Arial", 9, FontStyle.Bold))
			{
                tempRect.Height = this.HeaderSize;
				if (this.HeaderSize > 0)
				    StiDrawing.FillRectangle(g, StiUX.GetHeaderBackground(this.ControlTheme), tempRect);

				if (this.Text.Length > 0)
				{
					// Shifts the title right by StiScaleUI.I18 so it starts past the collapse
					// button.
					tempRect.X += StiScaleUI.I18;
					tempRect.Width -= StiScaleUI.I18;
					tempRect.Y += StiScaleUI.I1;

					using (StringFormat sf = new StringFormat())
					{
						// The title stays on one line and is cut with an ellipsis when too wide.
						// It is vertically centered in the header, and a '&' in Text is shown as
						// an underline prefix.
						sf.FormatFlags = StringFormatFlags.NoWrap;
						sf.Trimming = StringTrimming.EllipsisCharacter;
						sf.Alignment = StringAlignment.Near;
						sf.LineAlignment = StringAlignment.Center;
						sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;

						if (this.RightToLeft == RightToLeft.Yes) sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;

						var rendering = g.TextRenderingHint;
						try
						{						    
                            // Anti-aliased text is turned on only at scale factors of 2 or more.
                            // The previous hint is restored in finally so the shared Graphics is
                            // not left changed.
                            if (StiScaleUI.Factor >= 2)
                            {
                                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                            }

						    using (var brush = new SolidBrush(StiUX.GetHeaderForeground(this.ControlTheme)))
						    {
                                g.DrawString(this.Text, headerFont, brush, tempRect, sf);
                            }
						}
						finally
						{
							g.TextRenderingHint = rendering;
						}
					}
				}
			}
            this.DrawCollapse(g);
            // An explicit SurfaceColor wins over the color derived from BackFill and the theme.
            var surfaceColor = this.SurfaceColor.HasValue ? this.SurfaceColor.GetValueOrDefault() : StiFillHelper.GetColor(this.BackFill, this.ControlTheme);
            if (this.Collapsed)
                StiDrawing.FillRectangle(g, surfaceColor, 0, tempRect.Bottom, this.Width, this.Bottom - tempRect.Bottom);
            else
			    StiDrawing.FillRectangle(g, surfaceColor, 0, this.Bottom - StiScaleUI.I8, this.Width, StiScaleUI.I8);
        }

		/// <summary>
		/// Clears the whole client area with the surface color in place of the base group box
		/// background. OnPaint then draws the header on top.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
        {
            var surfaceColor = this.SurfaceColor.HasValue ? this.SurfaceColor.GetValueOrDefault() : StiFillHelper.GetColor(this.BackFill, this.ControlTheme);
            e.Graphics.Clear(surfaceColor);
        }

        protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
            this.CheckMouseOver();
        }

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
            this.CheckMouseOver();
        }

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
            this.CheckMouseOver();
        }

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// Uses the cursor position at the time of handling rather than e.Location. Any Y from
			// 0 to HeaderSize inclusive toggles, across the full width and not only on the button.
			Point mPos = PointToClient(Cursor.Position);
			if ((mPos.Y >= 0) && (mPos.Y <= this.HeaderSize) && this.AllowCollapse)
				Collapsed = !Collapsed;
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded (e);

			// A control added while collapsed starts hidden, which keeps the collapsed state
			// consistent.
			e.Control.Visible = !this.Collapsed;
		}
		#endregion

		#region Events

		[Category("Stimulsoft")]
		public event EventHandler CollapsedChange;

		/// <summary>
		/// Does nothing when no handler is attached. Being virtual lets subclasses react before or
		/// instead of the event.
		/// </summary>
		protected virtual void OnCollapsedChange(EventArgs e)
		{
			if (CollapsedChange != null) CollapsedChange(this, e);
		}
		
		/// <summary>
		/// Public entry point that lets outside code raise CollapsedChange through the overridable
		/// OnCollapsedChange.
		/// </summary>
		public void InvokeCollapsedChange(EventArgs e)
		{
			OnCollapsedChange(e);
		}

		#endregion
	}
}
