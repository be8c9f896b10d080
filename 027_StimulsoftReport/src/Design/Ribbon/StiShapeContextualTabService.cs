/*
 * Provides the report designer's ribbon tab for shape components. CreateTab builds a magenta
 * contextual tab and fills it with the insert-shapes and shape-styles bars from a
 * StiShapeRibbonUserControl. Initialize stores in each button's Tag the value its click applies: a
 * style preset, a shape type instance or a pen style. That lets four shared handlers read the Tag
 * instead of needing one handler per button. The handlers change the designer's selected object
 * when it is a StiShape and then refresh the designer, while InitializeColor copies the selected
 * shape's fill, border colour and pen style back into the ribbon controls. CreateTab sets the
 * designer and control fields that every other member reads, so it must run before ShowTab or any
 * click.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Design;

#endregion

namespace Stimulsoft.Report.Design.Ribbon
{
	/// <summary>
	/// Contextual ribbon tab service for shapes; its state lives in the two fields below, which
	/// stay null until CreateTab runs.
	/// </summary>
	public class StiShapeContextualTabService	: StiContextualTabService
	{
		#region Properties
		/// <summary>
		/// Fixed service name that identifies this tab service.
		/// </summary>
		public override string ServiceName
		{
			get
			{
				return "Shape Contextual Tab";
			}
		}
		#endregion

		/// <summary>
		/// Ribbon controls created in CreateTab; InitializeColor and biStyle_Click dereference it
		/// without a null check.
		/// </summary>
		private StiShapeRibbonUserControl userControl = null;
		/// <summary>
		/// Designer passed to CreateTab; every handler reads its SelectedObject and calls Refresh
		/// on it.
		/// </summary>
		private StiDesignerControl designer = null;

		#region methods
		#region override method
		/// <summary>
		/// Reports IStiShape as the single supported component type.
		/// </summary>
		public override Type[] GetSupportedTypes()
		{
			return new Type[]{typeof(IStiShape)};
		}

		/// <summary>
		/// Stores the designer first, because InitializeColor at the end of this method reads it;
		/// always returns true.
		/// </summary>
		public override bool CreateTab(StiDesignerControl designer, RibbonControl ribbonControl, int tabPosition)
		{
			this.designer = designer;
			const string categoryName = "ServiceCategory";
			// The localized "Shapes" text from the ServiceCategory group is used for all three
			// text arguments of the base CreateTab.
			string tabName = StiLocalization.Get("Shapes", categoryName);
			RibbonPanel panel = CreateTab(designer, ribbonControl, tabPosition, tabName,
				tabName, tabName, eRibbonTabGroupColor.Magenta);
			// Tagging the panel with this service lets any code holding the panel get back to the
			// service instance.
			panel.Tag = this;

			// This local shadows the field and is copied into it below, before Initialize, which
			// reads only the field.
			StiShapeRibbonUserControl userControl = new StiShapeRibbonUserControl();
			// Only these two ribbon bars are moved into the panel; the rest of the user control is
			// not added.
			panel.Controls.Add(userControl.ribbonBarInsertShapes);
			panel.Controls.Add(userControl.ribbonBarShapeStyles);

			this.userControl = userControl;
			// Initialize must run only once per control: a second call would attach every handler
			// again, so each click would apply its change twice.
			Initialize();
			InitializeColor();

			return true;
		}

		/// <summary>
		/// Re-syncs the fill, border and pen-style controls each time the tab is shown, since the
		/// selected shape may have changed since CreateTab.
		/// </summary>
		public override void ShowTab()
		{
			InitializeColor();
		}
		#endregion

		#region funcion

	    /// <summary>
	    /// Gives every style, shape and pen-style button its Tag value and click handler; the
	    /// handlers use only the Tag, so changing a button's behaviour means changing its Tag here.
	    /// </summary>
	    private void Initialize()
		{
			// First row of presets: white solid fill with a coloured border and size 3; for
			// example biStyle11 is a white fill with a black border.
			userControl.biStyle11.Tag = new StiShapeStyles(new StiSolidBrush(Color.White), Color.Black, 3);
			userControl.biStyle11.Click += new EventHandler(biStyle_Click);
			userControl.biStyle12.Tag = new StiShapeStyles(new StiSolidBrush(Color.White), Color.FromArgb(79, 129, 189), 3);
			userControl.biStyle12.Click += new EventHandler(biStyle_Click);
			userControl.biStyle13.Tag = new StiShapeStyles(new StiSolidBrush(Color.White), Color.FromArgb(192, 80, 72), 3);
			userControl.biStyle13.Click += new EventHandler(biStyle_Click);
			userControl.biStyle14.Tag = new StiShapeStyles(new StiSolidBrush(Color.White), Color.FromArgb(155, 187, 89), 3);
			userControl.biStyle14.Click += new EventHandler(biStyle_Click);
			userControl.biStyle15.Tag = new StiShapeStyles(new StiSolidBrush(Color.White), Color.FromArgb(128, 100, 162), 3);
			userControl.biStyle15.Click += new EventHandler(biStyle_Click);
			userControl.biStyle16.Tag = new StiShapeStyles(new StiSolidBrush(Color.White), Color.FromArgb(75, 172, 198), 3);
			userControl.biStyle16.Click += new EventHandler(biStyle_Click);
			userControl.biStyle17.Tag = new StiShapeStyles(new StiSolidBrush(Color.White), Color.FromArgb(247, 150, 70), 3);
			userControl.biStyle17.Click += new EventHandler(biStyle_Click);
			
			// Second row: a coloured solid fill with a border whose RGB components are each lower
			// than the fill's, size 3; for example biStyle22 fills with (79,129,189) and outlines
			// with (56,93,138).
			userControl.biStyle21.Tag = new StiShapeStyles(new StiSolidBrush(Color.Black), Color.Black, 3);
			userControl.biStyle21.Click += new EventHandler(biStyle_Click);
			userControl.biStyle22.Tag = new StiShapeStyles(new StiSolidBrush(Color.FromArgb(79, 129, 189)), Color.FromArgb(56, 93, 138), 3);
			userControl.biStyle22.Click += new EventHandler(biStyle_Click);
			userControl.biStyle23.Tag = new StiShapeStyles(new StiSolidBrush(Color.FromArgb(192, 80, 77)), Color.FromArgb(140, 56, 54), 3);
			userControl.biStyle23.Click += new EventHandler(biStyle_Click);
			userControl.biStyle24.Tag = new StiShapeStyles(new StiSolidBrush(Color.FromArgb(155, 187, 89)), Color.FromArgb(113, 137, 63), 3);
			userControl.biStyle24.Click += new EventHandler(biStyle_Click);
			userControl.biStyle25.Tag = new StiShapeStyles(new StiSolidBrush(Color.FromArgb(128, 100, 162)), Color.FromArgb(92, 71, 118), 3);
			userControl.biStyle25.Click += new EventHandler(biStyle_Click);
			userControl.biStyle26.Tag = new StiShapeStyles(new StiSolidBrush(Color.FromArgb(75, 172, 198)), Color.FromArgb(53, 125, 145), 3);
			userControl.biStyle26.Click += new EventHandler(biStyle_Click);
			userControl.biStyle27.Tag = new StiShapeStyles(new StiSolidBrush(Color.FromArgb(247, 150, 70)), Color.FromArgb(182, 109, 49), 3);
			userControl.biStyle27.Click += new EventHandler(biStyle_Click);

			// Fourth row: gradient fills going from a lighter colour to a darker one, each with a
			// matching border and size 1; every gradient passes the same third argument of 90.
			userControl.biStyle41.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(234, 234, 234), Color.FromArgb(190, 190, 190), 90), Color.Black, 1);
			userControl.biStyle41.Click += new EventHandler(biStyle_Click);
			userControl.biStyle42.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(226, 236, 255), Color.FromArgb(165, 197, 255), 90), Color.FromArgb(74, 126, 187), 1);
			userControl.biStyle42.Click += new EventHandler(biStyle_Click);
			userControl.biStyle43.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(255, 226, 226), Color.FromArgb(255, 164, 163), 90), Color.FromArgb(190, 75, 72), 1);
			userControl.biStyle43.Click += new EventHandler(biStyle_Click);
			userControl.biStyle44.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(243, 255, 227), Color.FromArgb(219, 253, 169), 90), Color.FromArgb(175, 201, 123), 1);
			userControl.biStyle44.Click += new EventHandler(biStyle_Click);
			userControl.biStyle45.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(238, 231, 248), Color.FromArgb(202, 183, 232), 90), Color.FromArgb(125, 96, 160), 1);
			userControl.biStyle45.Click += new EventHandler(biStyle_Click);
			userControl.biStyle46.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(225, 248, 255), Color.FromArgb(160, 234, 255), 90), Color.FromArgb(70, 170, 197), 1);
			userControl.biStyle46.Click += new EventHandler(biStyle_Click);
			userControl.biStyle47.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(255, 232, 215), Color.FromArgb(255, 191, 137), 90), Color.FromArgb(246, 146, 64), 1);
			userControl.biStyle47.Click += new EventHandler(biStyle_Click);

			// Fifth row: gradients with a transparent border and size 1; biStyle51 uses black at
			// both ends, so its gradient shows as one flat colour.
			userControl.biStyle51.Tag = new StiShapeStyles(new StiGradientBrush(Color.Black, Color.Black, 90), Color.Transparent, 1);
			userControl.biStyle51.Click += new EventHandler(biStyle_Click);
			userControl.biStyle52.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(59, 124, 202), Color.FromArgb(44, 94, 154), 90), Color.Transparent, 1);
			userControl.biStyle52.Click += new EventHandler(biStyle_Click);
			userControl.biStyle53.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(205, 60, 56), Color.FromArgb(157, 45, 42), 90), Color.Transparent, 1);
			userControl.biStyle53.Click += new EventHandler(biStyle_Click);
			userControl.biStyle54.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(156, 198, 71), Color.FromArgb(119, 151, 53), 90), Color.Transparent, 1);
			userControl.biStyle54.Click += new EventHandler(biStyle_Click);
			userControl.biStyle55.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(123, 89, 166), Color.FromArgb(94, 66, 127), 90), Color.Transparent, 1);
			userControl.biStyle55.Click += new EventHandler(biStyle_Click);
			userControl.biStyle56.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(57, 177, 209), Color.FromArgb(39, 136, 162), 90), Color.Transparent, 1);
			userControl.biStyle56.Click += new EventHandler(biStyle_Click);
			userControl.biStyle57.Tag = new StiShapeStyles(new StiGradientBrush(Color.FromArgb(253, 144, 44), Color.FromArgb(205, 109, 29), 90), Color.Transparent, 1);
			userControl.biStyle57.Click += new EventHandler(biStyle_Click);

			// Each shape button's Tag is a configured shape type instance. The plain rectangle
			// button uses the rounded rectangle type with default arguments, while
			// biRoundedRectangle passes 0.2f. Every click assigns this same instance, so all
			// shapes set from one button refer to one shape type object.
			userControl.biRectangle.Tag = new StiRoundedRectangleShapeType();
			userControl.biRectangle.Click += new EventHandler(biCreateShapes_Click);
			userControl.biRoundedRectangle.Tag = new StiRoundedRectangleShapeType(0.2f);
			userControl.biRoundedRectangle.Click += new EventHandler(biCreateShapes_Click);
			userControl.biSnipSameSideCornerRectangle.Tag = new StiSnipSameSideCornerRectangleShapeType();
			userControl.biSnipSameSideCornerRectangle.Click += new EventHandler(biCreateShapes_Click);
			userControl.biFlowchartCard.Tag = new StiFlowchartCardShapeType();
			userControl.biFlowchartCard.Click += new EventHandler(biCreateShapes_Click);
			userControl.biDiagonalSideCornerRectangle.Tag = new StiSnipDiagonalSideCornerRectangleShapeType();
			userControl.biDiagonalSideCornerRectangle.Click += new EventHandler(biCreateShapes_Click);
			userControl.biOval.Tag = new StiOvalShapeType();
			userControl.biOval.Click += new EventHandler(biCreateShapes_Click);
			userControl.biTriangle.Tag = new StiTriangleShapeType(StiShapeDirection.Up);
			userControl.biTriangle.Click += new EventHandler(biCreateShapes_Click);
			userControl.biFlowchartDecision.Tag = new StiFlowchartDecisionShapeType();
			userControl.biFlowchartDecision.Click += new EventHandler(biCreateShapes_Click);
			userControl.biFlowchartManualInput.Tag = new StiFlowchartManualInputShapeType();
			userControl.biFlowchartManualInput.Click += new EventHandler(biCreateShapes_Click);
			// The flowchart merge button reuses the triangle type, pointing Down instead of Up.
			userControl.biFlowchartMerge.Tag = new StiTriangleShapeType(StiShapeDirection.Down);
			userControl.biFlowchartMerge.Click += new EventHandler(biCreateShapes_Click);
			userControl.biFlowchartOffPageConnector.Tag = new StiFlowchartOffPageConnectorShapeType();
			userControl.biFlowchartOffPageConnector.Click += new EventHandler(biCreateShapes_Click);
			userControl.biFlowchartPreparation.Tag = new StiFlowchartPreparationShapeType();
			userControl.biFlowchartPreparation.Click += new EventHandler(biCreateShapes_Click);
			userControl.biRegularPentagon.Tag = new StiRegularPentagonShapeType();
			userControl.biRegularPentagon.Click += new EventHandler(biCreateShapes_Click);
			userControl.biTrapezoid.Tag = new StiTrapezoidShapeType();
			userControl.biTrapezoid.Click += new EventHandler(biCreateShapes_Click);
			userControl.biFlowchartSort.Tag = new StiFlowchartSortShapeType();
			userControl.biFlowchartSort.Click += new EventHandler(biCreateShapes_Click);
			userControl.biFrame.Tag = new StiFrameShapeType();
			userControl.biFrame.Click += new EventHandler(biCreateShapes_Click);
			userControl.biParallelogram.Tag = new StiParallelogramShapeType();
			userControl.biParallelogram.Click += new EventHandler(biCreateShapes_Click);
			userControl.biFlowchartCollate.Tag = new StiFlowchartCollateShapeType();
			userControl.biFlowchartCollate.Click += new EventHandler(biCreateShapes_Click);
			userControl.biDiagonalDownLine.Tag = new StiDiagonalDownLineShapeType();
			userControl.biDiagonalDownLine.Click += new EventHandler(biCreateShapes_Click);
			userControl.biDiagonalUpLine.Tag = new StiDiagonalUpLineShapeType();
			userControl.biDiagonalUpLine.Click += new EventHandler(biCreateShapes_Click);
			userControl.biHorizontalLine.Tag = new StiHorizontalLineShapeType();
			userControl.biHorizontalLine.Click += new EventHandler(biCreateShapes_Click);
			userControl.biVerticalLine.Tag = new StiVerticalLineShapeType();
			userControl.biVerticalLine.Click += new EventHandler(biCreateShapes_Click);
			userControl.biLeftAndRightLine.Tag = new StiLeftAndRightLineShapeType();
			userControl.biLeftAndRightLine.Click += new EventHandler(biCreateShapes_Click);
			userControl.biTopAndBottomLine.Tag = new StiTopAndBottomLineShapeType();
			userControl.biTopAndBottomLine.Click += new EventHandler(biCreateShapes_Click);
			userControl.biPlus.Tag = new StiPlusShapeType();
			userControl.biPlus.Click += new EventHandler(biCreateShapes_Click);
			userControl.biMinus.Tag = new StiMinusShapeType();
			userControl.biMinus.Click += new EventHandler(biCreateShapes_Click);
			userControl.biMultiply.Tag = new StiMultiplyShapeType();
			userControl.biMultiply.Click += new EventHandler(biCreateShapes_Click);
			userControl.biDivision.Tag = new StiDivisionShapeType();
			userControl.biDivision.Click += new EventHandler(biCreateShapes_Click);
			userControl.biEqual.Tag = new StiEqualShapeType();
			userControl.biEqual.Click += new EventHandler(biCreateShapes_Click);
			// The four straight arrows share the arguments 0.3f and 0.4f and differ only in
			// direction.
			userControl.biArrowLeft.Tag = new StiArrowShapeType(StiShapeDirection.Left, 0.3f, 0.4f);
			userControl.biArrowLeft.Click += new EventHandler(biCreateShapes_Click);
			userControl.biArrowUp.Tag = new StiArrowShapeType(StiShapeDirection.Up, 0.3f, 0.4f);
			userControl.biArrowUp.Click += new EventHandler(biCreateShapes_Click);
			userControl.biArrowRight.Tag = new StiArrowShapeType(StiShapeDirection.Right, 0.3f, 0.4f);
			userControl.biArrowRight.Click += new EventHandler(biCreateShapes_Click);
			userControl.biArrowDown.Tag = new StiArrowShapeType(StiShapeDirection.Down, 0.3f, 0.4f);
			userControl.biArrowDown.Click += new EventHandler(biCreateShapes_Click);
			// The left-right and up-down complex arrows are created with the Left and Up
			// directions.
			userControl.biComplexArrowLeftRight.Tag = new StiComplexArrowShapeType(StiShapeDirection.Left);
			userControl.biComplexArrowLeftRight.Click += new EventHandler(biCreateShapes_Click);
			userControl.biComplexArrowUpDown.Tag = new StiComplexArrowShapeType(StiShapeDirection.Up);
			userControl.biComplexArrowUpDown.Click += new EventHandler(biCreateShapes_Click);
			userControl.biBentArrow.Tag = new StiBentArrowShapeType();
			userControl.biBentArrow.Click += new EventHandler(biCreateShapes_Click);
			userControl.biChevron.Tag = new StiChevronShapeType();
			userControl.biChevron.Click += new EventHandler(biCreateShapes_Click);
			
			// The fill and border colour buttons are wired to Click, so their handlers read the
			// button's SelectedColor at click time.
			userControl.biFillBrush.Click += new EventHandler(biFillBrush_SelectedColorChanged);
			userControl.biBorderColor.Click += new EventHandler(biBorderColor_SelectedColorChanged);
			// Pen-style buttons carry a boxed StiPenStyle enum value that biDashesStyle_Click
			// unboxes.
			userControl.biDashes_Dash.Tag = StiPenStyle.Dash;
			userControl.biDashes_Dash.Click += new EventHandler(biDashesStyle_Click);
			userControl.biDashes_DashDot.Tag = StiPenStyle.DashDot;
			userControl.biDashes_DashDot.Click += new EventHandler(biDashesStyle_Click);
			userControl.biDashes_DashDotDot.Tag = StiPenStyle.DashDotDot;
			userControl.biDashes_DashDotDot.Click += new EventHandler(biDashesStyle_Click);
			userControl.biDashes_Dot.Tag = StiPenStyle.Dot;
			userControl.biDashes_Dot.Click += new EventHandler(biDashesStyle_Click);
			userControl.biDashes_Double.Tag = StiPenStyle.Double;
			userControl.biDashes_Double.Click += new EventHandler(biDashesStyle_Click);
			userControl.biDashes_None.Tag = StiPenStyle.None;
			userControl.biDashes_None.Click += new EventHandler(biDashesStyle_Click);
			userControl.biDashes_Solid.Tag = StiPenStyle.Solid;
			userControl.biDashes_Solid.Click += new EventHandler(biDashesStyle_Click);
		}

		/// <summary>
		/// Pushes the selected shape's state into the ribbon. The cast is unchecked, so this
		/// requires the selected object to be a StiShape, unlike the handlers, which test with
		/// "as".
		/// </summary>
		private void InitializeColor()
		{
			StiShape shape = (StiShape)designer.SelectedObject;

			// Only a solid brush has a single colour to show; for a gradient brush the fill button
			// keeps whatever colour it showed before.
			if (shape.Brush is StiSolidBrush)
				userControl.biFillBrush.SelectedColor = StiBrush.ToColor(shape.Brush);

			userControl.biBorderColor.SelectedColor = shape.BorderColor;

			// Every pen-style button is cleared first so that at most one ends up checked; a style
			// not handled by the switch leaves all seven unchecked.
			userControl.biDashes_Dash.Checked = false;
			userControl.biDashes_DashDot.Checked = false;
			userControl.biDashes_DashDotDot.Checked = false;
			userControl.biDashes_Dot.Checked = false;
			userControl.biDashes_Double.Checked = false;
			userControl.biDashes_None.Checked = false;
			userControl.biDashes_Solid.Checked = false;

			switch (shape.Style)
			{
				case StiPenStyle.Solid:
					userControl.biDashes_Solid.Checked = true;
					break;

				case StiPenStyle.Double:
					userControl.biDashes_Double.Checked = true;
					break;

				case StiPenStyle.Dot:
					userControl.biDashes_Dot.Checked = true;
					break;

                case StiPenStyle.DashDotDot:
					userControl.biDashes_DashDotDot.Checked = true;
					break;

				case StiPenStyle.DashDot:
					userControl.biDashes_DashDot.Checked = true;
					break;

				case StiPenStyle.Dash:
					userControl.biDashes_Dash.Checked = true;
					break;

				case StiPenStyle.None:
					userControl.biDashes_None.Checked = true;
					break;
			}
		}


		/// <summary>
		/// Replaces the selected shape's geometry with the shape type stored in the clicked
		/// button's Tag, keeping its brush, border and style.
		/// </summary>
		private void biCreateShapes_Click(object sender, EventArgs e)
		{
			ButtonItem bi = sender as ButtonItem;
			// Does nothing when CreateTab has not yet set the designer, when nothing is selected,
			// or when the selection is not a shape.
			if (designer != null && designer.SelectedObject != null)
			{
				StiShape shape = designer.SelectedObject as StiShape;
				if (shape != null)
				{
					shape.ShapeType = bi.Tag as StiShapeTypeService;
					designer.Refresh();
				}
			}
		}

		private void biDashesStyle_Click(object sender, EventArgs e)
		{
			ButtonItem bi = sender as ButtonItem;
			// Unboxed before the selection checks; this works because the handler is attached only
			// to buttons whose Tag was set to a StiPenStyle.
			StiPenStyle dashStyle = (StiPenStyle)bi.Tag;
			if (designer != null && designer.SelectedObject != null)
			{
				StiShape shape = designer.SelectedObject as StiShape;
				if (shape != null)
				{
					shape.Style = dashStyle;
					designer.Refresh();
				}
			}
		}

		/// <summary>
		/// Copies the border colour button's current colour onto the selected shape, then redraws.
		/// </summary>
		private void biBorderColor_SelectedColorChanged(object sender, EventArgs e)
		{
			if (designer != null && designer.SelectedObject != null)
			{
				StiShape shape = designer.SelectedObject as StiShape;
				if (shape != null)
				{
					shape.BorderColor = userControl.biBorderColor.SelectedColor;
					designer.Refresh();
				}
			}
		}

		/// <summary>
		/// Always replaces the brush with a new solid brush, so a gradient fill from a style preset
		/// is discarded when a fill colour is picked.
		/// </summary>
		private void biFillBrush_SelectedColorChanged(object sender, EventArgs e)
		{
			if (designer != null && designer.SelectedObject != null)
			{
				StiShape shape = designer.SelectedObject as StiShape;
				if (shape != null)
				{
					shape.Brush = new StiSolidBrush(userControl.biFillBrush.SelectedColor);
					designer.Refresh();
				}
			}
		}

		/// <summary>
		/// Applies a whole preset (brush, border colour and size) from the button's Tag. The shape
		/// receives the preset's own brush object, so shapes given the same preset share one brush
		/// instance. Unlike the other handlers, this one does not check the designer for null.
		/// </summary>
		private void biStyle_Click(object sender, EventArgs e)
		{
			StiShape shape = designer.SelectedObject as StiShape;
			if (shape != null)
			{
				StiShapeStyles shapeStyles = (sender as ButtonItem).Tag as StiShapeStyles;
				shape.Brush = shapeStyles.brush;
				shape.BorderColor = shapeStyles.borderColor;
				// Size comes from the preset: 3 for the solid rows and 1 for the gradient rows.
				shape.Size = shapeStyles.size;
			}
			// The refresh runs even when the selection is not a shape and nothing was changed.
			designer.Refresh();
		}
		#endregion
		#endregion
	}
}
