/*
 * Builds and runs the designer's borders toolbar. It has push buttons for all, none, each border
 * side and shadow, plus pickers for fill color, border color and pen style. Init creates only the
 * controls whose Show flags are set and subscribes Refresh to the designer's RefreshDesigner
 * event. Refresh copies the current page's border and brush into the controls while the locked
 * flag is raised. Clicks and picker changes save an undo step and then make their edit. When more
 * than one selected component has a border, each one is edited directly; otherwise a whole border
 * is rebuilt from the toolbar state and handed to the current page. After each edit the designer
 * restyles, redraws and raises its selected-objects notification.
 */
#region Using directives

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Design.Toolbars
{
	/// <summary>
	/// Class describes the toolbar, used to work with borders.
	/// </summary>
	public class StiBordersToolbarService : StiToolbarService
	{
		#region Fields.Private
        /// <summary>
        /// Raised by Refresh while it pushes the page's border and brush into the controls. The
        /// three picker handlers return at once while it is true, so values written into the UI are
        /// not sent back to the report as user edits or saved as undo steps.
        /// </summary>
        bool locked;
		/// <summary>
		/// Holds the toolbar glyphs. Init adds them in a fixed order, and the indices passed to Add
		/// and ImageIndex depend on that order.
		/// </summary>
		ImageList ilBorder;
		/// <summary>
		/// Created by Init only when the matching Show flag is true, so this and the other control
		/// fields may stay null. Refresh, Localize and Dispose check for that.
		/// </summary>
		StiToolButton tbBorderAll;
		StiToolButton tbBorderNone;
		StiToolButton tbBorderTop;
		StiToolButton tbBorderLeft;
		StiToolButton tbBorderBottom;
		StiToolButton tbBorderRight;
		StiToolButton tbBorderShadow;
		/// <summary>
		/// Both fields are color pickers. tbFillBrush edits the page brush, while tbBorderColor
		/// edits the border color.
		/// </summary>
		StiColorButton tbFillBrush;
		StiColorButton tbBorderColor;
		StiPenStyleButton tbBorderStyle;
		#endregion

		#region Properties
		/// <summary>
		/// Gets service name.
		/// </summary>
		public override string ServiceName
		{
			get
			{
				// Localized each time it is read, so the name follows the current localization.
				return StiLocalization.Get("PropertyMain", "Borders");
			}
		}

		/// <summary>
		/// Gets position of service.
		/// </summary>
		public override int Position
		{
			get
			{
				return 4;
			}
		}

		/// <summary>
		/// Event handler.
		/// </summary>
		private void Refresh(object sender, EventArgs e)
		{
			// Does nothing while the toolbar is hidden, so the controls keep their old states
			// until a refresh runs while it is visible.
			if (this.ToolBar.Visible)
			{
				// Raised before any picker value is assigned and cleared at the end, so the
				// tbBorderColor, tbBorderStyle and tbFillBrush handlers ignore changes made here.
				this.locked = true;
				// A null result, including when no report is loaded, disables every border control
				// but leaves their last Pushed and color states as they were.
				object border = (this.Report != null) ? this.Report.GetCurrentPage().GetBorder() : null;
				if (border == null)
				{
					// Layout is suspended around the batch of Enabled changes. Each assignment is
					// guarded so it only touches controls whose state actually differs.
					this.ToolBar.SuspendLayout();
					if (this.tbBorderAll != null && this.tbBorderAll.Enabled) this.tbBorderAll.Enabled = false;
					if (this.tbBorderNone != null && this.tbBorderNone.Enabled) this.tbBorderNone.Enabled = false;
					if (this.tbBorderBottom != null && this.tbBorderBottom.Enabled) this.tbBorderBottom.Enabled = false;
					if (this.tbBorderLeft != null && this.tbBorderLeft.Enabled)	this.tbBorderLeft.Enabled = false;
					if (this.tbBorderRight != null && this.tbBorderRight.Enabled) this.tbBorderRight.Enabled = false;
					if (this.tbBorderTop != null && this.tbBorderTop.Enabled) this.tbBorderTop.Enabled = false;
					if (this.tbBorderShadow != null && this.tbBorderShadow.Enabled) this.tbBorderShadow.Enabled = false;
					if (this.tbBorderStyle != null && this.tbBorderStyle.Enabled) this.tbBorderStyle.Enabled = false;
					if (this.tbBorderColor != null && this.tbBorderColor.Enabled) this.tbBorderColor.Enabled = false;
					this.ToolBar.ResumeLayout();
				}
				else
				{
					this.ToolBar.SuspendLayout();
					if (this.tbBorderAll != null && !this.tbBorderAll.Enabled) this.tbBorderAll.Enabled = true;
					if (this.tbBorderNone != null && !this.tbBorderNone.Enabled) this.tbBorderNone.Enabled = true;
					if (this.tbBorderBottom != null && !this.tbBorderBottom.Enabled) this.tbBorderBottom.Enabled = true;
					if (this.tbBorderLeft != null && !this.tbBorderLeft.Enabled) this.tbBorderLeft.Enabled = true;
					if (this.tbBorderRight != null && !this.tbBorderRight.Enabled) this.tbBorderRight.Enabled = true;
					if (this.tbBorderTop != null && !this.tbBorderTop.Enabled) this.tbBorderTop.Enabled = true;
					if (this.tbBorderShadow != null && !this.tbBorderShadow.Enabled) this.tbBorderShadow.Enabled = true;
					if (this.tbBorderStyle != null && !this.tbBorderStyle.Enabled) this.tbBorderStyle.Enabled = true;
					if (this.tbBorderColor != null && !this.tbBorderColor.Enabled) this.tbBorderColor.Enabled = true;
					// The cast throws InvalidCastException if GetBorder returns a non-null object
					// of another type.
					StiBorder border2 = (StiBorder)border;
					// All and None need exact equality, while each side button tests only its own
					// bit. For Side = Top | Left, All and None are released, Top and Left are
					// pushed, and Bottom and Right are released.
					bool borderState1 = border2.Side == StiBorderSides.All;
					bool borderState2 = border2.Side == StiBorderSides.None;
					bool borderState3 = (border2.Side & StiBorderSides.Bottom) > 0;
					bool borderState4 = (border2.Side & StiBorderSides.Left) > 0;
					bool borderState5 = (border2.Side & StiBorderSides.Right) > 0;
					bool borderState6 = (border2.Side & StiBorderSides.Top) > 0;
					if (this.tbBorderAll != null && this.tbBorderAll.Pushed != borderState1) this.tbBorderAll.Pushed = borderState1;
					if (this.tbBorderNone != null && this.tbBorderNone.Pushed != borderState2) this.tbBorderNone.Pushed = borderState2;
					if (this.tbBorderBottom != null && this.tbBorderBottom.Pushed != borderState3) this.tbBorderBottom.Pushed = borderState3;
					if (this.tbBorderLeft != null && this.tbBorderLeft.Pushed != borderState4) this.tbBorderLeft.Pushed = borderState4;
					if (this.tbBorderRight != null && this.tbBorderRight.Pushed != borderState5) this.tbBorderRight.Pushed = borderState5;
					if (this.tbBorderTop != null && this.tbBorderTop.Pushed != borderState6) this.tbBorderTop.Pushed = borderState6;
					// Shadow, color and pen style are copied straight from the border, again only
					// when they differ from what the control already shows.
					if (this.tbBorderShadow != null && this.tbBorderShadow.Pushed != border2.DropShadow) this.tbBorderShadow.Pushed = border2.DropShadow;
					if (this.tbBorderColor != null && this.tbBorderColor.SelectedColor != border2.Color) this.tbBorderColor.SelectedColor = border2.Color;
					if (this.tbBorderStyle != null && this.tbBorderStyle.PenStyle != border2.Style) this.tbBorderStyle.PenStyle = border2.Style;
					this.ToolBar.ResumeLayout();
				}
				// The fill picker is handled apart from the border. The as cast yields null for
				// anything that is not a StiBrush, so the picker is enabled and shows
				// StiBrush.ToColor of the brush only when GetBrush returns a StiBrush, and is
				// disabled otherwise.
				StiBrush brush = (this.Report != null) ? this.Report.GetCurrentPage().GetBrush() as StiBrush : null;
				if (brush != null)
				{
                    if (this.tbFillBrush != null) this.tbFillBrush.SelectedColor = StiBrush.ToColor(brush);
					if (this.tbFillBrush != null && !this.tbFillBrush.Enabled) this.tbFillBrush.Enabled = true;
				}
				else 
				{
					if (this.tbFillBrush != null && this.tbFillBrush.Enabled) this.tbFillBrush.Enabled = false;
				}
				this.locked = false;
			}
		}
		#endregion


		#region Parameters
		/// <summary>
		/// Сharacteristic, showing whether to show a button "Border singly".
		/// </summary>
		[
		StiCategory("Parameters"),
		StiServiceParam,
		DefaultValue(true),
		Browsable(false)
        ]
		public bool ShowBorderAll
		{
			// Init reads this and every other Show flag once, so setting one afterwards neither
			// adds nor removes its control.
			get
			{
				return this.showBorderAll;
			}
			set
			{
				this.showBorderAll = value;
			}
		}

		/// <summary>
		/// Сharacteristic, showing whether to show a button "Border none".
		/// </summary>
		[
		StiCategory("Parameters"),
		StiServiceParam,
		DefaultValue(true),
		Browsable(false)
        ]
		public bool ShowBorderNone
		{
			get
			{
				return this.showBorderNone;
			}
			set
			{
				this.showBorderNone = value;
			}
		}

		/// <summary>
		/// Сharacteristic, showing whether to show a button "Border top".
		/// </summary>
		[
		StiCategory("Parameters"),
		StiServiceParam,
		DefaultValue(true),
		Browsable(false)
        ]
		public bool ShowBorderTop
		{
			get
			{
				return this.showBorderTop;
			}
			set
			{
				this.showBorderTop = value;
			}
		}

		/// <summary>
		/// Сharacteristic, showing whether to show a button "Border left".
		/// </summary>
		[
		StiCategory("Parameters"),
		StiServiceParam,
		DefaultValue(true),
		Browsable(false)
        ]
		public bool ShowBorderLeft
		{
			get
			{
				return this.showBorderLeft;
			}
			set
			{
				this.showBorderLeft = value;
			}
		}

		/// <summary>
		/// Сharacteristic, showing whether to show a button "Border bottom".
		/// </summary>
		[
		StiCategory("Parameters"),
		StiServiceParam,
		DefaultValue(true),
		Browsable(false)
        ]
		public bool ShowBorderBottom
		{
			get
			{
				return this.showBorderBottom;
			}
			set
			{
				this.showBorderBottom = value;
			}
		}
		/// <summary>
		/// Сharacteristic, showing whether to show a button "Border right".
		/// </summary>
		[
		StiCategory("Parameters"),
		StiServiceParam,
		DefaultValue(true),
		Browsable(false)
        ]
		public bool ShowBorderRight
		{
			get
			{
				return this.showBorderRight;
			}
			set
			{
				this.showBorderRight = value;
			}
		}

		/// <summary>
		/// Сharacteristic, showing whether to show a button "Shadow".
		/// </summary>
		[
		StiCategory("Parameters"),
		StiServiceParam,
		DefaultValue(true),
		Browsable(false)
        ]
		public bool ShowBorderShadow
		{
			get
			{
				return this.showBorderShadow;
			}
			set
			{
				this.showBorderShadow = value;
			}
		}

		/// <summary>
		/// Сharacteristic, showing whether to show a button "Brush".
		/// </summary>
		[
		StiCategory("Parameters"),
		StiServiceParam,
		DefaultValue(true),
		Browsable(false)
        ]
		public bool ShowFillBrush
		{
			get
			{
				return this.showFillBrush;
			}
			set
			{
				this.showFillBrush = value;
			}
		}

		/// <summary>
		/// Сharacteristic, showing whether to show a button "Border color".
		/// </summary>
		[
		StiCategory("Parameters"),
		StiServiceParam,
		DefaultValue(true),
		Browsable(false)
        ]
		public bool ShowBorderColor
		{
			get
			{
				return this.showBorderColor;
			}
			set
			{
				this.showBorderColor = value;
			}
		}

		/// <summary>
		/// Сharacteristic, showing whether to show a button "Border style".
		/// </summary>
		[
		StiCategory("Parameters"),
		StiServiceParam,
		DefaultValue(true),
		Browsable(false)
        ]
		public bool ShowBorderStyle
		{
			get
			{
				return this.showBorderStyle;
			}
			set
			{
				this.showBorderStyle = value;
			}
		}
		#endregion

		#region Event handlers
		/// <summary>
		/// Backing fields for the Show parameters. All default to true, matching their DefaultValue
		/// attributes, so a service with no parameters set builds every control.
		/// </summary>
		private bool showBorderAll = true;
		private bool showBorderNone = true;
		private bool showBorderTop = true;
		private bool showBorderLeft = true;
		private bool showBorderBottom = true;
		private bool showBorderRight = true;
		private bool showBorderShadow = true;
		private bool showFillBrush = true;
		private bool showBorderColor = true;
		private bool showBorderStyle = true;
		/// <summary>
		/// Event handler.
		/// </summary>
		private void tbBorderAll_Click(object sender, EventArgs e)
		{
			// The undo snapshot is saved before any change, so undoing restores the borders as
			// they were before this click.
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiBorderSidesAll"));

			// The four side buttons are pushed first because the single-selection path,
			// SetBorder(), rebuilds Side purely from them. With several bordered components
			// selected, the All bits are instead ORed into each component's existing Side.
			this.tbBorderTop.Pushed = true;
			this.tbBorderLeft.Pushed = true;
			this.tbBorderBottom.Pushed = true;
			this.tbBorderRight.Pushed = true;
			if (HasManyBorders())
				SetBorder(StiBorderSides.All, true);
			else 
				SetBorder();

			// After the edit, the designer takes the border style from the components, redraws and
			// raises its selected-objects notification. Every other handler ends with the same
			// three calls.
			this.Designer.GetStyleFromComponents(StiStyleElements.Border);
			this.Designer.Refresh();
			this.Designer.InvokeSelectedObjectsChanged();
		}


		/// <summary>
		/// Event handler.
		/// </summary>
		private void tbBorderNone_Click(object sender, EventArgs e)
		{
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiBorderSidesNone"));

			// Releasing the side buttons makes SetBorder() produce Side = None. Unlike the side
			// handlers, this one always takes the page-level SetBorder() path, whatever the number
			// of selected components.
			this.tbBorderTop.Pushed = false;
			this.tbBorderLeft.Pushed = false;
			this.tbBorderBottom.Pushed = false;
			this.tbBorderRight.Pushed = false;
			SetBorder();

			this.Designer.GetStyleFromComponents(StiStyleElements.Border);
			this.Designer.Refresh();
			this.Designer.InvokeSelectedObjectsChanged();
		}


		/// <summary>
		/// Event handler.
		/// </summary>
		private void tbBorderTop_Click(object sender, EventArgs e)
		{
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiBorderSidesTop"));

			// With two or more bordered components, only the Top bit is set or cleared on each
			// one, following tbBorderTop.Pushed as it stands when the handler runs, so each
			// component keeps its other sides. Otherwise the whole border is rebuilt from every
			// control.
			if (HasManyBorders())
				SetBorder(StiBorderSides.Top, tbBorderTop.Pushed);
			else 
				SetBorder();

			this.Designer.GetStyleFromComponents(StiStyleElements.Border);
			this.Designer.Refresh();
			this.Designer.InvokeSelectedObjectsChanged();
		}


		/// <summary>
		/// Event handler.
		/// </summary>
		private void tbBorderLeft_Click(object sender, EventArgs e)
		{
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft"));

			// Same split as the Top handler, applied to the Left bit.
			if (HasManyBorders())
				SetBorder(StiBorderSides.Left, tbBorderLeft.Pushed);
			else 
				SetBorder();

			this.Designer.GetStyleFromComponents(StiStyleElements.Border);
			this.Designer.Refresh();
			this.Designer.InvokeSelectedObjectsChanged();
		}


		/// <summary>
		/// Event handler.
		/// </summary>
		private void tbBorderBottom_Click(object sender, EventArgs e)
		{
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom"));

			// Same split as the Top handler, applied to the Bottom bit.
			if (HasManyBorders())
				SetBorder(StiBorderSides.Bottom, tbBorderBottom.Pushed);
			else 
				SetBorder();

			this.Designer.GetStyleFromComponents(StiStyleElements.Border);
			this.Designer.Refresh();
			this.Designer.InvokeSelectedObjectsChanged();
		}


		/// <summary>
		/// Event handler.
		/// </summary>
		private void tbBorderRight_Click(object sender, EventArgs e)
		{
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiBorderSidesRight"));

			// Same split as the Top handler, applied to the Right bit.
			if (HasManyBorders())
				SetBorder(StiBorderSides.Right, tbBorderRight.Pushed);
			else 
				SetBorder();

			this.Designer.GetStyleFromComponents(StiStyleElements.Border);
			this.Designer.Refresh();
			this.Designer.InvokeSelectedObjectsChanged();
		}


		/// <summary>
		/// Event handler.
		/// </summary>
		private void tbBorderShadow_Click(object sender, EventArgs e)
		{
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Shadow"));

			// With several bordered components only DropShadow changes on each one. Otherwise
			// SetBorder() copies the shadow button, along with every other control state, into the
			// page border.
			if (HasManyBorders())
				SetBorderShadow(tbBorderShadow.Pushed);
			else
				SetBorder();
			
			this.Designer.GetStyleFromComponents(StiStyleElements.Border);
			this.Designer.Refresh();
			this.Designer.InvokeSelectedObjectsChanged();
		}


		/// <summary>
		/// Event handler.
		/// </summary>
		private void tbFillBrush_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Skipped while Refresh is copying the page brush into this picker.
			if (!locked)
			{
				this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Background"));

				// There is no multi-selection branch here. Whatever the page's current brush, a
				// new StiSolidBrush of the picked color is passed to SetBrush on the current page.
				this.Report.GetCurrentPage().SetBrush(new StiSolidBrush(this.tbFillBrush.SelectedColor));

				this.Designer.GetStyleFromComponents(StiStyleElements.Brush);
				this.Designer.Refresh();
				this.Designer.InvokeSelectedObjectsChanged();
			}
		}


		/// <summary>
		/// Event handler.
		/// </summary>
		private void tbBorderColor_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!locked)
			{
				this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "BorderColor"));

				// Several bordered components get only their Color changed; a single one gets a
				// border rebuilt from all controls.
				if (HasManyBorders())
					SetBorderColor(tbBorderColor.SelectedColor);
				else
					SetBorder();

				this.Designer.GetStyleFromComponents(StiStyleElements.Border);
				this.Designer.Refresh();
				this.Designer.InvokeSelectedObjectsChanged();
			}
		}


		/// <summary>
		/// Event handler.
		/// </summary>
		private void tbBorderStyle_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!locked)
			{
				this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "BorderStyle"));

				// Same split as the color handler, applied to the pen style.
				if (HasManyBorders())
					SetBorderStyle(tbBorderStyle.PenStyle);
				else
					SetBorder();

				this.Designer.GetStyleFromComponents(StiStyleElements.Border);
				this.Designer.Refresh();
				this.Designer.InvokeSelectedObjectsChanged();
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Runs the All click handler with a null sender, giving programmatic callers the same undo
		/// step, edit and refresh as a click.
		/// </summary>
		public void InvokeBorderAll()
		{
			this.tbBorderAll_Click(null, EventArgs.Empty);
		}
		
		public void InvokeBorderNone()
		{
			this.tbBorderNone_Click(null, EventArgs.Empty);
		}
		
		/// <summary>
		/// Does not toggle tbBorderTop itself, so the edit follows the button's current Pushed
		/// state. The other side and shadow Invoke methods behave the same way.
		/// </summary>
		public void InvokeBorderTop()
		{
			this.tbBorderTop_Click(null, EventArgs.Empty);
		}
		
		public void InvokeBorderLeft()
		{
			this.tbBorderLeft_Click(null, EventArgs.Empty);
		}
		
		public void InvokeBorderBottom()
		{
			this.tbBorderBottom_Click(null, EventArgs.Empty);
		}
		
		public void InvokeBorderRight()
		{
			this.tbBorderRight_Click(null, EventArgs.Empty);
		}
		
		public void InvokeBorderShadow()
		{
			this.tbBorderShadow_Click(null, EventArgs.Empty);
		}			

		/// <summary>
		/// Counts selected components that implement IStiBorder and stops at the second one. Zero
		/// or one gives false, which sends callers to the page-level SetBorder() path. For example,
		/// a selection of three components, two of them bordered, returns true as soon as the
		/// second bordered one is seen.
		/// </summary>
		private bool HasManyBorders()
		{
			int count = 0;
			foreach (StiComponent component in this.Designer.SelectedComponentsOnPage)
			{
				if (component is IStiBorder)
				{
					count++;
					if (count > 1) 
						return true;
				}
			}
			return false;
		}

		private void SetBorder()
		{
			// Returns without change when no report is loaded.
			if (this.Report == null)return;
			object border = this.Report.GetCurrentPage().GetBorder();
			// A fresh StiBorder is used when the page returns none. Otherwise the returned border
			// is edited and passed back through SetBorder.
			StiBorder border2 = new StiBorder();
			if (border != null)
			{
				border2 = (StiBorder)border;
			}
			// Side is reset before the ORs so the result depends only on the four side buttons.
			// For example, Top and Right pushed gives Top | Right, and no side pushed gives None.
			border2.Side = StiBorderSides.None;
			if (tbBorderTop.Pushed) border2.Side |= StiBorderSides.Top;
			if (tbBorderLeft.Pushed) border2.Side |= StiBorderSides.Left;
			if (tbBorderBottom.Pushed) border2.Side |= StiBorderSides.Bottom;
			if (tbBorderRight.Pushed) border2.Side |= StiBorderSides.Right;
			// Shadow, color and style are also taken from the controls, so one click writes every
			// border property from the toolbar state, not only the one clicked.
			border2.DropShadow = tbBorderShadow.Pushed;
			border2.Color = tbBorderColor.SelectedColor;
			border2.Style = tbBorderStyle.PenStyle;
			this.Report.GetCurrentPage().SetBorder(border2);
			this.Designer.Refresh();
		}

		/// <summary>
		/// Sets the given side bits when value is true and clears them otherwise, on each selected
		/// component that implements IStiBorder; other components are skipped. For example, Side =
		/// Top | Left with side Left and value false becomes Top.
		/// </summary>
		private void SetBorder(StiBorderSides side, bool value)
		{
			foreach (StiComponent component in this.Designer.SelectedComponentsOnPage)
			{
				IStiBorder iBorder = component as IStiBorder;
				if (iBorder != null)
				{
					if (value) 
						iBorder.Border.Side |= side;
					else 
						iBorder.Border.Side &= ~side;
				}
			}
			this.Designer.Refresh();
		}

		/// <summary>
		/// Changes only DropShadow on each selected bordered component, leaving its sides, color
		/// and style as they are.
		/// </summary>
		private void SetBorderShadow(bool dropShadow)
		{
			foreach (StiComponent component in this.Designer.SelectedComponentsOnPage)
			{
				IStiBorder iBorder = component as IStiBorder;
				if (iBorder != null) iBorder.Border.DropShadow = dropShadow;
			}
			this.Designer.Refresh();
		}

		/// <summary>
		/// Same per-component loop as SetBorderShadow, for Color.
		/// </summary>
		private void SetBorderColor(Color color)
		{
			foreach (StiComponent component in this.Designer.SelectedComponentsOnPage)
			{
				IStiBorder iBorder = component as IStiBorder;
				if (iBorder != null) iBorder.Border.Color = color;
			}
			this.Designer.Refresh();
		}

		/// <summary>
		/// Same per-component loop as SetBorderShadow, for Style.
		/// </summary>
		private void SetBorderStyle(StiPenStyle style)
		{
			foreach (StiComponent component in this.Designer.SelectedComponentsOnPage)
			{
				IStiBorder iBorder = component as IStiBorder;
				if (iBorder != null) iBorder.Border.Style = style;
			}
			this.Designer.Refresh();
		}

		/// <summary>
		/// Returns reference on service, if it is initialized on designer.
		/// </summary>
		/// <returns>Reference on service of toolbar.</returns>
		public static StiBordersToolbarService GetService()
		{
			// Passing null makes the lookup use the global configuration services instead of a
			// designer's.
			return GetService(null);
		}

		/// <summary>
		/// Returns reference on service, if it is initialized on designer.
		/// </summary>
		/// <param name="designer">The GalreniaSoft.Reports.Designer, which contains service.</param>
		/// <returns>Reference on service of toolbar.</returns>
		public static StiBordersToolbarService GetService(StiDesigner designer)
		{
			// A null designer reads the toolbar services from StiConfig.Services; otherwise they
			// come from that designer's own services.
			StiServiceContainer servicesDesigner = null;
			if (designer != null)
				servicesDesigner = designer.Services.GetServices(typeof(StiToolbarService), false);
			else
				servicesDesigner = StiConfig.Services.GetServices(typeof(StiToolbarService), false);

			foreach (StiToolbarService service in servicesDesigner)
			{
				// The exact type test means a subclass of this service is not returned. The first
				// exact match wins, and null is returned when none is registered.
				if (service.GetType() == typeof(StiBordersToolbarService))
					return service as StiBordersToolbarService;
			}
			return null;
		}
		#endregion

		#region IStiLocalization
		/// <summary>
		/// Localizes service.
		/// </summary>
		public override void Localize()
		{
			// Each text is re-read from localization. The null checks skip controls that Init did
			// not create because their Show flag was false.
			base.Localize();

			if (this.ToolBar != null)this.ToolBar.Text = StiLocalization.Get("PropertyMain", "Borders");
			if (this.tbBorderAll != null)this.Designer.ToolTip.SetToolTip(this.tbBorderAll, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesAll")));
			if (this.tbBorderNone != null)this.Designer.ToolTip.SetToolTip(this.tbBorderNone, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesNone")));
			if (this.tbBorderTop != null)this.Designer.ToolTip.SetToolTip(this.tbBorderTop, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesTop")));
			if (this.tbBorderLeft != null)this.Designer.ToolTip.SetToolTip(this.tbBorderLeft, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft")));
			if (this.tbBorderBottom != null)this.Designer.ToolTip.SetToolTip(this.tbBorderBottom, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom")));
			if (this.tbBorderRight != null)this.Designer.ToolTip.SetToolTip(this.tbBorderRight, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesRight")));
			if (this.tbBorderShadow != null)this.Designer.ToolTip.SetToolTip(this.tbBorderShadow, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Shadow")));
			if (this.tbFillBrush != null)this.Designer.ToolTip.SetToolTip(this.tbFillBrush, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Background")));
			if (this.tbBorderColor != null)this.Designer.ToolTip.SetToolTip(this.tbBorderColor, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "BorderColor")));
			if (this.tbBorderStyle != null)this.Designer.ToolTip.SetToolTip(this.tbBorderStyle, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "BorderStyle")));
		}
		#endregion


		#region IStiInitServicePanel
		/// <summary>
		/// Initializes service.
		/// </summary>
		/// <param name="designer">The GalreniaSoft.Reports.Designer, which contains service.</param>
		public override void Init(StiDesigner designer)
		{
			base.Init (designer);

			// Load ImageList ilBorder
			this.ilBorder = new ImageList();
			// Images are 16 by 16 at 32-bit depth.
			this.ilBorder.ColorDepth = ColorDepth.Depth32Bit;
			this.ilBorder.ImageSize = new Size(16, 16);

			// The Add order fixes the indices: 0 All, 1 None, 2 Top, 3 Left, 4 Bottom, 5 Right, 6
			// Shadow, 7 FillBrush, 8 BorderColor. Reordering these lines would change which glyph
			// each control shows.
			this.ilBorder.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Border.All.bmp"));
			this.ilBorder.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Border.None.bmp"));
			this.ilBorder.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Border.Top.bmp"));
			this.ilBorder.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Border.Left.bmp"));
			this.ilBorder.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Border.Bottom.bmp"));
			this.ilBorder.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Border.Right.bmp"));
			this.ilBorder.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Border.Shadow.bmp"));
			this.ilBorder.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Border.FillBrush.bmp"));
			this.ilBorder.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.Border.BorderColor.bmp"));

			// ToolBar
			this.ToolBar = new StiToolBar();
			// Layout stays suspended while every control is added. It is resumed only after
			// CreateToolButtons and CheckSeparators have run, and DoAutoSize follows.
			this.ToolBar.SuspendLayout();
			this.ToolBar.Size = new Size(28, 28);
			this.ToolBar.Text = StiLocalization.Get("PropertyMain", "Borders");

			#region Borders buttons
			// Each button is created only when its Show flag is set. Add fills the field by ref
			// and wires the click handler, and the button is then given the PushButton style.
			if (ShowBorderAll)
			{
				Add(ref tbBorderAll, this.ilBorder, 0, StiLocalization.Get("PropertyEnum", "StiBorderSidesAll"), new System.EventHandler(this.tbBorderAll_Click));
                tbBorderAll.Style = ToolBarButtonStyle.PushButton;
			}
			if (ShowBorderNone)
			{
				Add(ref tbBorderNone, this.ilBorder, 1, StiLocalization.Get("PropertyEnum", "StiBorderSidesNone"), new System.EventHandler(this.tbBorderNone_Click));
                tbBorderNone.Style = ToolBarButtonStyle.PushButton;
            }
			// Separators are added whatever the flags are; CheckSeparators runs once all controls
			// are in place.
			this.AddToolButtonSeparator();
			if (ShowBorderTop)
			{
				Add(ref tbBorderTop, this.ilBorder, 2, StiLocalization.Get("PropertyEnum", "StiBorderSidesTop"), new System.EventHandler(this.tbBorderTop_Click));
                tbBorderTop.Style = ToolBarButtonStyle.PushButton;
            }
			if (ShowBorderLeft)
			{
				Add(ref tbBorderLeft, this.ilBorder, 3, StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft"), new System.EventHandler(this.tbBorderLeft_Click)); 
                tbBorderLeft.Style = ToolBarButtonStyle.PushButton;
            }
			if (ShowBorderBottom)
			{
				Add(ref tbBorderBottom, this.ilBorder, 4, StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom"), new System.EventHandler(this.tbBorderBottom_Click)); 
                tbBorderBottom.Style = ToolBarButtonStyle.PushButton;
            }
			if (ShowBorderRight)
			{
				Add(ref tbBorderRight, this.ilBorder, 5, StiLocalization.Get("PropertyEnum", "StiBorderSidesRight"), new System.EventHandler(this.tbBorderRight_Click)); 
                tbBorderRight.Style = ToolBarButtonStyle.PushButton;
            }
			this.AddToolButtonSeparator();
			if (ShowBorderShadow)
			{
				Add(ref tbBorderShadow, this.ilBorder, 6, StiLocalization.Get("PropertyMain", "Shadow"), new System.EventHandler(this.tbBorderShadow_Click)); 
                tbBorderShadow.Style = ToolBarButtonStyle.PushButton;
            }
			this.AddToolButtonSeparator();
            #endregion


			#region Specific buttons
			// The pickers are plain controls added directly to ToolBar.Controls and docked left.
			// Each SetChildIndex call with 0 moves the newest picker to the front of the z-order,
			// which sets its place among the left-docked controls.
			if (ShowFillBrush)
			{
				this.tbFillBrush = new StiColorButton();
				this.tbFillBrush.Size = new System.Drawing.Size(34, 22);
				this.tbFillBrush.Dock = DockStyle.Left;
				this.tbFillBrush.ImageList = this.ilBorder;
				this.tbFillBrush.ImageIndex = 7;  //FillBrush
				// The handler is wired before Refresh ever runs, so Refresh relies on locked to
				// keep its own updates from being treated as edits.
				this.tbFillBrush.SelectedIndexChanged += new EventHandler(tbFillBrush_SelectedIndexChanged);

				this.ToolBar.Controls.Add(this.tbFillBrush);
				this.ToolBar.Controls.SetChildIndex(this.tbFillBrush, 0);

				this.Designer.ToolTip.SetToolTip(this.tbFillBrush, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Background")));
			}
			if (ShowBorderColor)
			{
				this.tbBorderColor = new StiColorButton();
				this.tbBorderColor.Size = new System.Drawing.Size(34, 22);
				this.tbBorderColor.Dock = DockStyle.Left;
				this.tbBorderColor.ImageList = this.ilBorder;
				this.tbBorderColor.ImageIndex = 8;
				this.tbBorderColor.SelectedIndexChanged += new EventHandler(tbBorderColor_SelectedIndexChanged);
			
				this.ToolBar.Controls.Add(this.tbBorderColor);
				this.ToolBar.Controls.SetChildIndex(this.tbBorderColor, 0);

				this.Designer.ToolTip.SetToolTip(this.tbBorderColor, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "BorderColor")));
			}
			if (ShowBorderStyle)
			{
				this.tbBorderStyle = new StiPenStyleButton();
				this.tbBorderStyle.Size = new System.Drawing.Size(44, 22);
				this.tbBorderStyle.Dock = DockStyle.Left;
				this.tbBorderStyle.ImageList = this.ilBorder;
				this.tbBorderStyle.ImageIndex = 9;
				this.tbBorderStyle.SelectedIndexChanged += new EventHandler(tbBorderStyle_SelectedIndexChanged);
			
				this.ToolBar.Controls.Add(this.tbBorderStyle);
				this.ToolBar.Controls.SetChildIndex(this.tbBorderStyle, 0);

				this.Designer.ToolTip.SetToolTip(this.tbBorderStyle, StiHint.CreateHint(StiLocalization.Get("PropertyMain", "BorderStyle")));
			}
			#endregion

			// CreateToolButtons runs after both the Add calls and the picker controls. The toolbar
			// is placed on the designer's panel before its separators are checked and its size is
			// computed.
			this.CreateToolButtons();
			this.Designer.PanelToolBars.Controls.Add(this.ToolBar);
			this.ToolBar.CheckSeparators();
			this.ToolBar.ResumeLayout();
			this.ToolBar.DoAutoSize();

			// Subscribed last, once every control exists. From then on each designer refresh
			// resyncs the controls with the current page.
			designer.RefreshDesigner += new EventHandler(Refresh);
		}
		#endregion

		#region IDisposable
		/// <summary>
		/// Dispose a toolbar.
		/// </summary>
		public override void Dispose()
		{
			// The base class is disposed first, then the image list and each control. Every field
			// is set to null so that the null checks in Refresh and Localize skip them afterwards.
			base.Dispose();

			DisposeComponent(this.ilBorder);
			this.ilBorder = null;

			DisposeComponent(this.tbBorderAll);
			this.tbBorderAll = null;

			DisposeComponent(this.tbBorderNone);
			this.tbBorderNone = null;

			DisposeComponent(this.tbBorderLeft);
			this.tbBorderLeft = null;

			DisposeComponent(this.tbBorderTop);
			this.tbBorderTop = null;

			DisposeComponent(this.tbBorderRight);
			this.tbBorderRight = null;

			DisposeComponent(this.tbBorderBottom);
			this.tbBorderBottom = null;

			DisposeComponent(this.tbBorderShadow);
			this.tbBorderShadow = null;

		
			DisposeComponent(this.tbFillBrush);
			this.tbFillBrush = null;

			DisposeComponent(this.tbBorderColor);
			this.tbBorderColor = null;

			DisposeComponent(this.tbBorderStyle);
			this.tbBorderStyle = null;
		}
		#endregion
	}
}
