/*
 * Abstract base for themed input-style controls: it paints a background and border, picks
 * state-dependent colours and offers an optional null-state check box. Changes to the theme,
 * accent colour, null-state box or read-only handling all pass through RefreshThemeColors. That
 * method writes the base fore and back colours from StiUX and passes the theme on to the check
 * box. OnPaint calls PaintBackground and then PaintBorder, which ask GetBackground and
 * GetBorderColor for colours in a fixed priority: disabled, read-only, focused, mouse over, then
 * default. The unchecked check box counts as null, and IsEnabled treats null as disabled.
 * Subclasses lay themselves out in SetInputLocation and use GetContentRect to avoid the box.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
	/// <summary>
	/// Common base class for all Stimulsoft UI controls.
	/// Provides theme support, border/background painting, colour helpers,
	/// a null-state check-box feature, and standard control-style flags.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class StiControlBase : ContainerControl, IStiVisualThemeControl, IStiSurfaceBackground, IStiControlTheme
	{
		#region Fields
		/// <summary>
		/// A null theme is passed unchanged to every StiUX colour lookup.
		/// </summary>
		private System.Nullable<StiControlTheme> controlTheme;
		private System.Nullable<Color> controlAccentColor;
		private Nullable<Color> surfaceColor;
		private StiCheckBox nullStateCheckBox;
		private bool ignoreReadOnlyColors;

		private bool showNullState;
		private BorderStyle borderStyle = BorderStyle.FixedSingle;
		#endregion

		#region Properties.HTML
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual System.Nullable<StiControlTheme> ControlTheme
		{
			get { return this.controlTheme; }
			set
			{
				// Assigning the current value again does not trigger a refresh.
				if (value != this.controlTheme)
				{
					this.controlTheme = value;
					RefreshThemeColors();
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Nullable<Color> ControlAccentColor
		{
			get { return this.controlAccentColor; }
			set
			{
				if (value != this.controlAccentColor)
				{
					this.controlAccentColor = value;
					RefreshThemeColors();
				}
			}
		}

		/// <summary>
		/// Writes through base.ForeColor and base.BackColor because the overridden setters ignore
		/// values while OverrideColors is true.
		/// </summary>
		public virtual void RefreshThemeColors()
		{
			base.ForeColor = StiUX.GetInputForeground(this.ControlTheme);
			base.BackColor = StiUX.GetInputBackground(this.ControlTheme);

			if (this.NullStateCheckBox != null)
				this.NullStateCheckBox.ControlTheme = this.ControlTheme;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Nullable<Color> SurfaceColor
		{
			// Only PaintBackground reads this, and only when a border is shown. It fills the
			// corners around the rounded background.
			get { return this.surfaceColor; }
			set
			{
				if (this.surfaceColor != value)
				{
					this.surfaceColor = value;
					Invalidate();
				}
			}
		}

		protected StiCheckBox NullStateCheckBox
		{
			get { return this.nullStateCheckBox; }
			// Assigning a box, or null, refreshes the colours, so a newly created box picks up the
			// current theme at once.
			set
			{
				if (this.nullStateCheckBox != value)
				{
					this.nullStateCheckBox = value;
					RefreshThemeColors();
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool AllowMouseOverBackground
		{
			// Subclasses return true to let GetBackground and GetButtonBackground use the
			// mouse-over background. That also stops GetBackground from using the read-only
			// background.
			get { return false; }
		}

		protected virtual bool IsOnToolbar
		{
			// On a toolbar, IsFocused is always false, so the border never takes the focused
			// colour there.
			get { return this.Parent is StiToolBar; }
		}

		/// <summary>
		/// Gets or sets the border style of the control.
		/// <para><see cref="BorderStyle.FixedSingle"/> (default) renders a border; 
		/// <see cref="BorderStyle.None"/> removes it. Invalidates on change.</para>
		/// </summary>
		[Category("Stimulsoft")]
		[DefaultValue(BorderStyle.FixedSingle)]
		public virtual BorderStyle BorderStyle
		{
			get
			{
				return this.borderStyle;
			}
			set
			{
				if (this.borderStyle != value)
				{
					this.borderStyle = value;
					Invalidate();
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color ForeColor
		{
			get
			{
				// While OverrideColors is true, the getter returns the theme colour and the setter
				// drops any assigned value. Values set in the designer or in code then have no
				// effect.
				if (this.OverrideColors)
					return StiUX.GetInputForeground(ControlTheme);

				return base.ForeColor;
			}
			set
			{
				if (!this.OverrideColors)
					base.ForeColor = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color BackColor
		{
			get
			{
				if (this.OverrideColors)
					return StiUX.GetInputBackground(ControlTheme);

				return base.BackColor;
			}
			set
			{
				if (!this.OverrideColors)
					base.BackColor = value;
			}
		}

		[Browsable(false)]
		public override Image BackgroundImage
		{
			get { return base.BackgroundImage; }
			// The assigned value is ignored, so the control never shows a background image.
			set { }
		}

		/// <summary>
		/// Gets or sets whether the control shows its focused state
		/// while it has keyboard focus. Default is <c>true</c>.
		/// </summary>
		[Category("Stimulsoft")]
		[DefaultValue(true)]
		public virtual bool HotFocus { get; set; } = true;

		protected virtual bool OverrideColors
		{
			get { return true; }
		}

		protected virtual bool RefreshThemeColorsOnStart
		{
			get { return true; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool IsMouseOver { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual bool IsEnabled
		{
			get
			{
				// Null state counts as disabled, so every colour helper paints the control with
				// the disabled palette while the box is unchecked.
				return Enabled && !this.IsNullState;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual bool IsReadOnly
		{
			get { return false; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual bool IsButtonReadOnly
		{
			get { return false; }
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected virtual bool IsFocused
		{
			get
			{
				// Focus shows only when HotFocus is on and the control is not on a toolbar.
				return Focused && HotFocus && !this.IsOnToolbar;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IgnoreReadOnlyColors
		{
			get
			{
				return this.ignoreReadOnlyColors;
			}
			set
			{
				// When set, the read-only colours are skipped in the foreground, background,
				// button and glyph helpers.
				if (value != this.ignoreReadOnlyColors)
				{
					this.ignoreReadOnlyColors = value;
					RefreshThemeColors();
					Invalidate();
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets whether a check-box is shown that lets the input
		/// be switched to a null state.
		/// </summary>
		/// <remarks>
		/// When set to <c>true</c>, a <see cref="StiCheckBox"/> with
		/// <see cref="StiCheckBox.FixedHeight"/> = <c>false</c> is created.
		/// Set to <c>false</c> to dispose the check-box.
		/// </remarks>
		[Category("Stimulsoft")]
		[DefaultValue(false)]
		public bool ShowNullState
		{
			get
			{
				return this.showNullState;
			}
			set
			{
				if (this.showNullState != value)
				{
					this.showNullState = value;

					// Creates or disposes the box, then calls SetInputLocation so a subclass can
					// reserve or release room for it.
					if (value)
						CreateNullStateCheckBox();
					else
						DisposeNullStateCheckBox();

					SetInputLocation();
				}
			}
		}

		/// <summary>
		/// Gets whether the null-state check-box is currently <b>unchecked</b> (null) state.
		/// Set to <c>true</c> to programmatically display the null state.
		/// Returns <c>false</c> when <see cref="ShowNullState"/> is disabled.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsNullState
		{
			get
			{
				// The box starts checked, so a freshly shown box means "not null". The setter does
				// nothing when no box exists.
				return this.NullStateCheckBox != null && !this.NullStateCheckBox.Checked;
			}
			set
			{
				if (this.NullStateCheckBox != null)
					this.NullStateCheckBox.Checked = !value;
			}
		}
		#endregion

		#region Events
		/// <summary>Raised when <see cref="IsNullState"/> changes via the null-state check-box.</summary>
		[Category("Stimulsoft")]
		public event EventHandler NullStateChanged;

		protected virtual void OnNullStateChanged(EventArgs e)
		{
			this.NullStateChanged?.Invoke(this, e);
		}

		/// <summary>
		/// Lets outside code raise NullStateChanged through the same virtual path the check box
		/// uses.
		/// </summary>
		public void InvokeNullStateChanged(EventArgs e)
		{
			OnNullStateChanged(e);
		}
		#endregion

		#region Methods
		protected override void OnSizeChanged(EventArgs e)
		{
			// Layout is updated before base.OnSizeChanged raises SizeChanged, so handlers already
			// see the new positions.
			SetInputLocation();
			base.OnSizeChanged(e);
		}

		protected override void OnPaint(PaintEventArgs p)
		{
			var g = p.Graphics;

			#region Backcolor and BorderColor
			// The background goes first so the border is drawn over its edge.
			PaintBackground(g);
			PaintBorder(g);
			#endregion
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			// The border colour depends on focus, so the control repaints when focus changes.
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			Invalidate();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			// IsMouseOver feeds GetBorderColor and GetBackground, so hovering needs a repaint.
			this.IsMouseOver = true;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.IsMouseOver = false;
			Invalidate();
		}

		/// <summary>
		/// Empty by default. Subclasses position their inner parts here after a resize or a change
		/// to ShowNullState.
		/// </summary>
		protected virtual void SetInputLocation()
		{ }

		protected virtual void SetNullStateCheckBoxLocation()
		{
			try
			{
				var rect = GetContentRectInternal();

				if (this.NullStateCheckBox != null)
				{
					// The box is a square of DefaultCheckBoxSize, centred vertically in the
					// content rectangle and inset two scaled pixels from its left edge.
					this.NullStateCheckBox.Top = rect.Top + (rect.Height - StiUX.DefaultCheckBoxSize) / 2;
					this.NullStateCheckBox.Left = rect.Left + StiScaleUI.I2;
					this.NullStateCheckBox.Width = (int)StiUX.DefaultCheckBoxSize;
					this.NullStateCheckBox.Height = (int)StiUX.DefaultCheckBoxSize;
				}
			}
			catch { }
		}

		protected virtual void PaintBackground(Graphics g)
		{
			if (BorderStyle == BorderStyle.None)
			{
				StiDrawing.FillRectangle(g, GetBackground(), ClientRectangle);
				return;
			}

			// With a border, the whole client area is first filled with SurfaceColor if set, then
			// the rounded background is drawn over it. The surface colour therefore shows only in
			// the corners outside the rounded shape.
			StiDrawing.FillRectangle(g, SurfaceColor != null ? (Color)SurfaceColor : GetBackground(), ClientRectangle);
			StiButtonHelper.DrawButtonBackground(g, ClientRectangle, GetBackground(), StiUX.DefaultInputBoxCornerRadius);
		}

		protected virtual void PaintBorder(Graphics g)
		{
			if (BorderStyle == BorderStyle.None)
				return;

			// When the colour is Transparent, no border is drawn.
			var color = GetBorderColor(IsMouseOver, false);
			if (color == Color.Transparent)
				return;

			StiListBoxHelper.PaintBorder(g, ClientRectangle, color, IsFocused);
		}

		public virtual Color GetForeground()
		{
			// Disabled, including null state, wins over read-only. Otherwise ForeColor is used,
			// and it returns the theme colour while OverrideColors is true.
			if (!IsEnabled)
				return StiUX.GetInputForegroundDisabled(ControlTheme);
			else if (IsReadOnly && !IgnoreReadOnlyColors)
				return StiUX.GetInputForegroundReadOnly(ControlTheme);

			return ForeColor;
		}

		public virtual Color GetBackground()
		{
			// Priority is disabled, then read-only, then hover. Hover applies only when
			// AllowMouseOverBackground is true.
			if (!IsEnabled)
				return StiUX.GetInputBackgroundDisabled(ControlTheme);
			else if (IsReadOnly && !AllowMouseOverBackground && !IgnoreReadOnlyColors)
				return StiUX.GetInputBackgroundReadOnly(ControlTheme);
			else if (IsMouseOver && AllowMouseOverBackground)
				return StiUX.GetInputBackgroundMouseOver(ControlTheme);

			return BackColor;
		}

		protected virtual Color GetButtonBackground(bool isMouseOverButton, bool isButtonPressed)
		{
			// Order: disabled, then a read-only button, then a read-only control unless the
			// pointer is over the button, then hover over the whole control. The button's own
			// pressed state and hover state come after all of these.
			if (!IsEnabled)
				return StiUX.GetInputBackgroundDisabled(ControlTheme);
			else if (IsButtonReadOnly && !IgnoreReadOnlyColors)
				return StiUX.GetInputButtonBackgroundReadOnly(ControlTheme);
			else if (IsReadOnly && !IgnoreReadOnlyColors && !isMouseOverButton)
				return StiUX.GetInputBackgroundReadOnly(ControlTheme);
			else if (IsMouseOver && AllowMouseOverBackground)
				return StiUX.GetInputBackgroundMouseOver(ControlTheme);

			if (isButtonPressed)
				return StiUX.GetInputButtonBackgroundPressed(ControlTheme);
			else if (isMouseOverButton)
				return StiUX.GetInputBackgroundMouseOver(ControlTheme);

			return StiUX.GetInputBackground(ControlTheme);
		}

		protected virtual Color GetBorderColor(bool isMouseOver, bool isButtonPressed)
		{
			if (!this.IsEnabled)
				return StiUX.GetInputBorderDisabled(ControlTheme);
			else if (this.IsFocused)
				return this.ControlAccentColor != null ? (Color)this.ControlAccentColor : StiUX.GetInputBorderFocused(ControlTheme);
			else if (isMouseOver)
				return StiUX.GetInputBorderMouseOver(ControlTheme);

			return StiUX.GetInputBorder(this.ControlTheme);
		}

		protected virtual Color GetButtonArrowColor(bool isMouseOverButton, bool isButtonPressed)
		{
			if (!IsEnabled)
				return StiUX.GetInputGlyphDisabled(this.ControlTheme);
			else if (IsReadOnly && !IgnoreReadOnlyColors)
				return StiUX.GetInputGlyphReadOnly(this.ControlTheme);

			return StiUX.GetInputGlyph(ControlTheme);
		}

		protected virtual Rectangle GetContentRectInternal()
		{
			// With a border, the rectangle is inset by I3 on each side. If I3 is 3 and I6 is 6, a
			// 100 × 24 control gives (3, 3, 94, 18).
			if (BorderStyle != BorderStyle.None)
				return new Rectangle(StiScaleUI.I3, StiScaleUI.I3, Width - StiScaleUI.I6, Height - StiScaleUI.I6);
			else
				return new Rectangle(0, 0, Width, Height);
		}

		public virtual Rectangle GetContentRect()
		{
			var rect = GetContentRectInternal();

			if (this.NullStateCheckBox != null && this.NullStateCheckBox.Visible)
			{
				// The box's right edge is in the control's coordinates, so X moves by that whole
				// amount and Width shrinks by the same amount.
				rect.X += this.NullStateCheckBox.Right;
				rect.Width -= this.NullStateCheckBox.Right;
			}

			return rect;
		}

		private void CreateNullStateCheckBox()
		{
			try
			{
				var nullStateCheckBox = new StiCheckBox();
				// Checked is set before the handler is attached, so creating the box does not
				// raise NullStateChanged. Assigning through the property also refreshes the theme
				// colours.
				nullStateCheckBox.Checked = true;
				nullStateCheckBox.FixedHeight = false;
				nullStateCheckBox.AllowFocusedState = false;
				nullStateCheckBox.CheckedChanged += NullStateCheckBox_CheckedChanged;
				this.NullStateCheckBox = nullStateCheckBox;

				Controls.Add(this.NullStateCheckBox);
			}
			catch { }
		}

		private void DisposeNullStateCheckBox()
		{
			if (this.NullStateCheckBox != null)
			{
				try
				{
					if (Controls.Contains(this.NullStateCheckBox))
						Controls.Remove(this.NullStateCheckBox);

					// The handler is detached before Dispose so that disposing the box raises no
					// null-state events. Setting the field to null afterwards refreshes the
					// colours.
					this.NullStateCheckBox.CheckedChanged -= NullStateCheckBox_CheckedChanged;
					this.NullStateCheckBox.Dispose();
					this.NullStateCheckBox = null;
				}
				catch { }
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			// Releases the null-state box and detaches its handler after the base class has
			// disposed.
			if (disposing)
				DisposeNullStateCheckBox();
		}

		private void NullStateCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The event is raised first. The refresh and repaint follow because IsEnabled, and
			// with it every state colour, has just changed.
			OnNullStateChanged(EventArgs.Empty);

			RefreshThemeColors();
			Invalidate();
		}
		#endregion

		/// <summary>
		/// Initialises a new instance of the <see cref="StiControlBase"/> class.
		/// Enables double-buffering and optimised painting, sets <see cref="Control.TabStop"/>,
		/// and calls <see cref="RefreshThemeColors"/> immediately to apply the active palette.
		/// </summary>
		public StiControlBase()
		{
#pragma warning disable WFO2000
			// DoubleBuffer together with AllPaintingInWmPaint paints off-screen in one pass.
			// ResizeRedraw repaints the whole control on resize, and Selectable lets it take
			// focus.
			this.SetStyle(ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.ResizeRedraw, true);
			this.SetStyle(ControlStyles.Selectable, true);
#pragma warning restore WFO2000

			this.TabStop = true;

			// Because this runs in the base constructor, a subclass override of RefreshThemeColors
			// runs before the subclass constructor body. RefreshThemeColorsOnStart lets a subclass
			// skip this first call.
			if (RefreshThemeColorsOnStart)
				RefreshThemeColors();
		}
	}
}
