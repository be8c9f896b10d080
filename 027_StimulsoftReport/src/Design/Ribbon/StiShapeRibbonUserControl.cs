/*
 * A WinForms user control that builds two Office2007-style ribbon bars for the report designer.
 * The first holds a gallery of image-only shape buttons grouped under bold section labels; the
 * second holds a gallery of style buttons and a vertical stack with fill and border color pickers
 * and a border-style drop-down. InitializeComponent creates the whole item tree with default
 * English captions and images from the control's resource file. The constructor then runs
 * Localize, which overwrites captions and tooltips with StiLocalization strings. No click handlers
 * are attached here; most items are internal, and galleryContainer1 is public, so other code in
 * the assembly can reach them.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using System;

namespace Stimulsoft.Report.Design.Ribbon
{
	/// <summary>
	/// ToolboxItem(false) keeps the control out of the Visual Studio toolbox, and Browsable(false)
	/// hides it from the property browser, so it is only created from code.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	[System.ComponentModel.Browsable(false)]
	public class StiShapeRibbonUserControl : System.Windows.Forms.UserControl
    {
        #region Localize

        /// <summary>
        /// Replaces the designer captions with strings looked up by category and key. Labels,
        /// ribbon bars and drop-downs get Text. Shape buttons get Tooltip, because
        /// InitializeComponent gives them only an image and no Text. Items not listed here keep
        /// their designer values: the style buttons and biFlowchartCard get no tooltip.
        /// </summary>
        private void Localize()
        {
            // The fill picker uses the "Brush" key, which replaces its designer caption "Border
            // Brush".
            this.biFillBrush.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Brush");
            this.biBorderColor.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "BorderColor");
            // The "BorderStyle" key replaces the designer caption "Dashes" on the drop-down that
            // opens the pen-style list.
            this.biDashes.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "BorderStyle");
            // Each pen-style entry is keyed by the matching StiPenStyle enum name, so the menu
            // text matches the property grid's wording for the same value.
            this.biDashes_Dash.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiPenStyleDash");
            this.biDashes_DashDot.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot");
            this.biDashes_DashDotDot.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot");
            this.biDashes_Dot.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiPenStyleDot");
            this.biDashes_Double.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiPenStyleDouble");
            this.biDashes_None.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiPenStyleNone");
            this.biDashes_Solid.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiPenStyleSolid");

            // The shape bar's title comes from the ChartRibbon category's "ChangeType" key, not
            // from a Shapes key, so its localized title differs from the "Insert Shapes" default.
            this.ribbonBarInsertShapes.Text = Stimulsoft.Base.Localization.StiLocalization.Get("ChartRibbon", "ChangeType");
            this.ribbonBarShapeStyles.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "ShapeStyles");

            // These five labels head the label rows inside the shape gallery (itemContainer3, 5,
            // 8, 10 and 12).
            this.liRectangles.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Rectangles");
            this.liBasicShapes.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "BasicShapes");
            this.liLines.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Lines");
            this.liEquationShapes.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "EquationShapes");
            this.liBlockArrows.Text = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "BlockArrows");

            // The rectangle buttons reuse the component names of the rectangle primitives as
            // tooltips.
            this.biRectangle.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiRectanglePrimitive");
            this.biRoundedRectangle.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiRoundedRectanglePrimitive");
            // This button's tooltip uses the "SnipDiagonalSideCornerRectangle" key, so the text
            // differs from the field name.
            this.biDiagonalSideCornerRectangle.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "SnipDiagonalSideCornerRectangle");
            this.biOval.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Oval");
            this.biTriangle.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Triangle");
            this.biFlowchartDecision.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "FlowchartDecision");
            this.biFlowchartManualInput.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "FlowchartManualInput");
            // The tooltip is built from two lookups joined by " - ". If the keys resolve to
            // "Triangle" and "Down", it reads "Triangle - Down".
            this.biFlowchartMerge.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Triangle") + " - " + Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiShapeDirectionDown");
            this.biFlowchartOffPageConnector.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "FlowchartOffPageConnector");
            this.biFlowchartPreparation.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "FlowchartPreparation");
            this.biRegularPentagon.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "RegularPentagon");

            // These tooltips cover the second row of basic shapes, held in itemContainer7.
            this.biTrapezoid.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Trapezoid");
            this.biFlowchartSort.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "FlowchartSort");
            this.biFrame.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Frame");
            this.biParallelogram.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Parallelogram");
            this.biFlowchartCollate.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "FlowchartCollate");

            // These tooltips cover the six line buttons in itemContainer9.
            this.biDiagonalDownLine.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "DiagonalDownLine");
            this.biDiagonalUpLine.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "DiagonalUpLine");
            this.biHorizontalLine.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "HorizontalLine");
            this.biVerticalLine.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "VerticalLine");
            this.biLeftAndRightLine.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "LeftAndRightLine");
            this.biTopAndBottomLine.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "TopAndBottomLine");

            // These tooltips cover the five equation buttons in itemContainer11.
            this.biPlus.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Plus");
            this.biMinus.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Minus");
            this.biMultiply.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Multiply");
            this.biDivision.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Division");
            this.biEqual.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Equal");

            // Each directional arrow combines the "Arrow" key with a StiShapeDirection enum key,
            // in the same "name - direction" form used for biFlowchartMerge.
            this.biArrowLeft.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Arrow") + " - " + Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiShapeDirectionLeft");
            this.biArrowUp.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Arrow") + " - " + Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiShapeDirectionUp");
            this.biArrowRight.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Arrow") + " - " + Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiShapeDirectionRight");
            this.biArrowDown.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Arrow") + " - " + Stimulsoft.Base.Localization.StiLocalization.Get("PropertyEnum", "StiShapeDirectionDown");
            // The two double-headed arrows reuse the line keys, so their tooltips equal those of
            // biLeftAndRightLine and biTopAndBottomLine.
            this.biComplexArrowLeftRight.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "LeftAndRightLine");
            this.biComplexArrowUpDown.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "TopAndBottomLine");
            this.biBentArrow.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "BentArrow");
            this.biChevron.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "Chevron");

            // This button sits in the rectangle row but is set apart from the other rectangle
            // tooltips; moving the line does not change the result.
            this.biSnipSameSideCornerRectangle.Tooltip = Stimulsoft.Base.Localization.StiLocalization.Get("Shapes", "SnipSameSideCornerRectangle");
        }
        #endregion

        /// <summary>
        /// Callers get a fully built, localized control. Both ribbon bars are already added to
        /// Controls with fixed locations.
        /// </summary>
        public StiShapeRibbonUserControl()
		{
			InitializeComponent();
            // Must follow InitializeComponent, because every field it writes is null until that
            // call creates the items. Calling it first would throw a NullReferenceException.
            Localize();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing)
		{
			// Managed components are released only on an explicit Dispose (disposing true), not
			// when called from a finalizer.
			if( disposing )
			{
				// InitializeComponent never assigns components, so this null check prevents a
				// NullReferenceException here.
				if(components != null)
					components.Dispose();
			}
			// Runs on both paths. The base UserControl disposes the child controls, including the
			// two ribbon bars added in InitializeComponent.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem buttonItem1;
        /// <summary>
        /// Vertical stack in the shape-styles bar holding, top to bottom, the fill picker, the
        /// border color picker and the border-style drop-down.
        /// </summary>
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer1;
        /// <summary>
        /// Vertical container inside galleryContainer1. It stacks eleven rows, alternating
        /// one-label rows and button rows: rectangles, then basic shapes (two rows), lines,
        /// equation shapes and block arrows.
        /// </summary>
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer2;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer3;
        /// <summary>
        /// Section heading drawn in bold 8.25pt Tahoma in DimGray. This and the other labels are
        /// only captions and hold no shape.
        /// </summary>
        internal Stimulsoft.Controls.Win.DotNetBar.LabelItem liRectangles;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer4;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer5;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer6;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer7;
        internal Stimulsoft.Controls.Win.DotNetBar.LabelItem liBasicShapes;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer8;
        internal Stimulsoft.Controls.Win.DotNetBar.LabelItem liLines;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer9;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer10;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer11;
        /// <summary>
        /// Gallery in the shape-styles bar. It has a default size of 156x59 and a 58x58 minimum,
        /// and holds the four rows of style buttons through itemContainer14.
        /// </summary>
        private Stimulsoft.Controls.Win.DotNetBar.GalleryContainer galleryContainer2;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer12;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer13;
        /// <summary>
        /// The shape buttons each show only a resource image with 8 pixels of horizontal padding;
        /// the name reaches the user through the Tooltip set in Localize.
        /// </summary>
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biRectangle;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biRoundedRectangle;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biSnipSameSideCornerRectangle;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDiagonalSideCornerRectangle;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biFlowchartCard;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biOval;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biTriangle;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biFlowchartDecision;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biFlowchartManualInput;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biFlowchartMerge;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biFlowchartOffPageConnector;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biFlowchartPreparation;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biFlowchartCollate;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biFlowchartSort;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biTrapezoid;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biFrame;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biParallelogram;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biRegularPentagon;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDiagonalDownLine;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDiagonalUpLine;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biHorizontalLine;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biVerticalLine;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biLeftAndRightLine;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biTopAndBottomLine;
        internal Stimulsoft.Controls.Win.DotNetBar.LabelItem liEquationShapes;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biPlus;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biMinus;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biMultiply;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDivision;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biEqual;
        internal Stimulsoft.Controls.Win.DotNetBar.LabelItem liBlockArrows;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biArrowLeft;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biArrowUp;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biArrowRight;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biArrowDown;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biComplexArrowLeftRight;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biComplexArrowUpDown;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biBentArrow;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biChevron;
        /// <summary>
        /// Placed at (3,3) with size 239x102. AutoOverflowEnabled lets the bar collapse its gallery
        /// when space is short.
        /// </summary>
        internal Stimulsoft.Controls.Win.DotNetBar.RibbonBar ribbonBarInsertShapes;
        /// <summary>
        /// Placed at (248,3) with size 712x102, immediately to the right of the shape bar, and also
        /// overflow-enabled.
        /// </summary>
        internal Stimulsoft.Controls.Win.DotNetBar.RibbonBar ribbonBarShapeStyles;
        /// <summary>
        /// The only public item: the shape gallery with a 58x58 minimum size, holding
        /// itemContainer2 as its single child.
        /// </summary>
        public Stimulsoft.Controls.Win.DotNetBar.GalleryContainer galleryContainer1;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer14;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer15;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer16;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer17;
        /// <summary>
        /// Style buttons come in four rows of seven. Rows are itemContainer15 through 18, and the
        /// two-digit suffixes are 11–17, 21–27, 41–47 and 51–57. Each button shows only a resource
        /// image; biStyle15 alone also carries a designer Text.
        /// </summary>
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle11;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle12;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle13;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle14;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle15;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle16;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle17;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle21;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle22;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle23;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle24;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle25;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle26;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle27;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle41;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle42;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle43;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle44;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle45;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle46;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle47;
        private Stimulsoft.Controls.Win.DotNetBar.ItemContainer itemContainer18;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle51;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle52;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle53;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle54;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle55;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle56;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biStyle57;
        /// <summary>
        /// Color picker that expands on click. The chosen color is painted in a 15x3 strip at
        /// (0,13) of the button image, so the current color shows under the icon.
        /// </summary>
        internal Stimulsoft.Controls.Win.DotNetBar.ColorPickerDropDown biFillBrush;
        /// <summary>
        /// Same layout as the fill picker, with key tip "BF" instead of "BC". Its caption comes
        /// from the "BorderColor" key.
        /// </summary>
        internal Stimulsoft.Controls.Win.DotNetBar.ColorPickerDropDown biBorderColor;
        /// <summary>
        /// Drop-down that expands on click. Its menu order is Dash, DashDot, DashDotDot, Dot,
        /// Solid, Double, None, which differs from the field order. SubItemsExpandWidth is 14.
        /// </summary>
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDashes;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDashes_Solid;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDashes_Dash;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDashes_DashDot;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDashes_DashDotDot;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDashes_Dot;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDashes_Double;
        /// <summary>
        /// Last menu entry; unlike the other six pen-style items, it is given no image in
        /// InitializeComponent.
        /// </summary>
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonItem biDashes_None;

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiShapeRibbonUserControl));
            this.ribbonBarInsertShapes = new Stimulsoft.Controls.Win.DotNetBar.RibbonBar();
            this.galleryContainer1 = new Stimulsoft.Controls.Win.DotNetBar.GalleryContainer();
            this.itemContainer2 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.itemContainer3 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.liRectangles = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.itemContainer4 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biRectangle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biRoundedRectangle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biSnipSameSideCornerRectangle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biFlowchartCard = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDiagonalSideCornerRectangle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.itemContainer5 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.liBasicShapes = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.itemContainer6 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biOval = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biTriangle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biFlowchartDecision = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biFlowchartManualInput = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biFlowchartMerge = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biFlowchartOffPageConnector = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biFlowchartPreparation = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biRegularPentagon = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.itemContainer7 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biTrapezoid = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biFlowchartSort = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biFrame = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biParallelogram = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biFlowchartCollate = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.itemContainer8 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.liLines = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.itemContainer9 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biDiagonalDownLine = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDiagonalUpLine = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biHorizontalLine = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biVerticalLine = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biLeftAndRightLine = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biTopAndBottomLine = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.itemContainer10 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.liEquationShapes = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.itemContainer11 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biPlus = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biMinus = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biMultiply = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDivision = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biEqual = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.itemContainer12 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.liBlockArrows = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.itemContainer13 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biArrowLeft = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biArrowUp = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biArrowRight = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biArrowDown = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biComplexArrowLeftRight = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biComplexArrowUpDown = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biBentArrow = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biChevron = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.ribbonBarShapeStyles = new Stimulsoft.Controls.Win.DotNetBar.RibbonBar();
            this.galleryContainer2 = new Stimulsoft.Controls.Win.DotNetBar.GalleryContainer();
            this.itemContainer14 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.itemContainer15 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biStyle11 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle12 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle13 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle14 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle15 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle16 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle17 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.itemContainer16 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biStyle21 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle22 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle23 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle24 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle25 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle26 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle27 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.itemContainer17 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biStyle41 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle42 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle43 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle44 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle45 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle46 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle47 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.itemContainer18 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biStyle51 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle52 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle53 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle54 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle55 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle56 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biStyle57 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.itemContainer1 = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.biFillBrush = new Stimulsoft.Controls.Win.DotNetBar.ColorPickerDropDown();
            this.biBorderColor = new Stimulsoft.Controls.Win.DotNetBar.ColorPickerDropDown();
            this.biDashes = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDashes_Dash = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDashes_DashDot = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDashes_DashDotDot = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDashes_Dot = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDashes_Solid = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDashes_Double = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biDashes_None = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonItem1 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.SuspendLayout();
            // 
            // ribbonBarInsertShapes
            // 
            this.ribbonBarInsertShapes.AutoOverflowEnabled = true;
            this.ribbonBarInsertShapes.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.galleryContainer1});
            this.ribbonBarInsertShapes.Location = new System.Drawing.Point(3, 3);
            this.ribbonBarInsertShapes.MenuFocus = false;
            this.ribbonBarInsertShapes.Name = "ribbonBarInsertShapes";
            this.ribbonBarInsertShapes.Size = new System.Drawing.Size(239, 102);
            this.ribbonBarInsertShapes.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarInsertShapes.TabIndex = 2;
            this.ribbonBarInsertShapes.Text = "Insert Shapes";
            // 
            // galleryContainer1
            // 
            this.galleryContainer1.MinimumSize = new System.Drawing.Size(58, 58);
            this.galleryContainer1.Name = "galleryContainer1";
            this.galleryContainer1.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer2});
            // 
            // itemContainer2
            // 
            this.itemContainer2.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer2.Name = "itemContainer2";
            this.itemContainer2.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer3,
            this.itemContainer4,
            this.itemContainer5,
            this.itemContainer6,
            this.itemContainer7,
            this.itemContainer8,
            this.itemContainer9,
            this.itemContainer10,
            this.itemContainer11,
            this.itemContainer12,
            this.itemContainer13});
            // 
            // itemContainer3
            // 
            this.itemContainer3.Name = "itemContainer3";
            this.itemContainer3.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.liRectangles});
            // 
            // liRectangles
            // 
            this.liRectangles.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.liRectangles.ForeColor = System.Drawing.Color.DimGray;
            this.liRectangles.Name = "liRectangles";
            this.liRectangles.Text = "Rectangles";
            // 
            // itemContainer4
            // 
            this.itemContainer4.Name = "itemContainer4";
            this.itemContainer4.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biRectangle,
            this.biRoundedRectangle,
            this.biSnipSameSideCornerRectangle,
            this.biFlowchartCard,
            this.biDiagonalSideCornerRectangle});
            // 
            // biRectangle
            // 
            this.biRectangle.Image = ((System.Drawing.Image)(resources.GetObject("biRectangle.Image")));
            this.biRectangle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biRectangle.ImagePaddingHorizontal = 8;
            this.biRectangle.Name = "biRectangle";
            this.biRectangle.PopupPositionAdjusted = false;
            // 
            // biRoundedRectangle
            // 
            this.biRoundedRectangle.Image = ((System.Drawing.Image)(resources.GetObject("biRoundedRectangle.Image")));
            this.biRoundedRectangle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biRoundedRectangle.ImagePaddingHorizontal = 8;
            this.biRoundedRectangle.Name = "biRoundedRectangle";
            this.biRoundedRectangle.PopupPositionAdjusted = false;
            // 
            // biSnipSameSideCornerRectangle
            // 
            this.biSnipSameSideCornerRectangle.Image = ((System.Drawing.Image)(resources.GetObject("biSnipSameSideCornerRectangle.Image")));
            this.biSnipSameSideCornerRectangle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biSnipSameSideCornerRectangle.ImagePaddingHorizontal = 8;
            this.biSnipSameSideCornerRectangle.Name = "biSnipSameSideCornerRectangle";
            this.biSnipSameSideCornerRectangle.PopupPositionAdjusted = false;
            // 
            // biFlowchartCard
            // 
            this.biFlowchartCard.Image = ((System.Drawing.Image)(resources.GetObject("biFlowchartCard.Image")));
            this.biFlowchartCard.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biFlowchartCard.ImagePaddingHorizontal = 8;
            this.biFlowchartCard.Name = "biFlowchartCard";
            this.biFlowchartCard.PopupPositionAdjusted = false;
            // 
            // biDiagonalSideCornerRectangle
            // 
            this.biDiagonalSideCornerRectangle.Image = ((System.Drawing.Image)(resources.GetObject("biDiagonalSideCornerRectangle.Image")));
            this.biDiagonalSideCornerRectangle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biDiagonalSideCornerRectangle.ImagePaddingHorizontal = 8;
            this.biDiagonalSideCornerRectangle.Name = "biDiagonalSideCornerRectangle";
            this.biDiagonalSideCornerRectangle.PopupPositionAdjusted = false;
            // 
            // itemContainer5
            // 
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.liBasicShapes});
            // 
            // liBasicShapes
            // 
            this.liBasicShapes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.liBasicShapes.ForeColor = System.Drawing.Color.DimGray;
            this.liBasicShapes.Name = "liBasicShapes";
            this.liBasicShapes.Text = "Basic Shapes";
            // 
            // itemContainer6
            // 
            this.itemContainer6.Name = "itemContainer6";
            this.itemContainer6.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biOval,
            this.biTriangle,
            this.biFlowchartDecision,
            this.biFlowchartManualInput,
            this.biFlowchartMerge,
            this.biFlowchartOffPageConnector,
            this.biFlowchartPreparation,
            this.biRegularPentagon});
            // 
            // biOval
            // 
            this.biOval.Image = ((System.Drawing.Image)(resources.GetObject("biOval.Image")));
            this.biOval.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biOval.ImagePaddingHorizontal = 8;
            this.biOval.Name = "biOval";
            this.biOval.PopupPositionAdjusted = false;
            // 
            // biTriangle
            // 
            this.biTriangle.Image = ((System.Drawing.Image)(resources.GetObject("biTriangle.Image")));
            this.biTriangle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biTriangle.ImagePaddingHorizontal = 8;
            this.biTriangle.Name = "biTriangle";
            this.biTriangle.PopupPositionAdjusted = false;
            // 
            // biFlowchartDecision
            // 
            this.biFlowchartDecision.Image = ((System.Drawing.Image)(resources.GetObject("biFlowchartDecision.Image")));
            this.biFlowchartDecision.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biFlowchartDecision.ImagePaddingHorizontal = 8;
            this.biFlowchartDecision.Name = "biFlowchartDecision";
            this.biFlowchartDecision.PopupPositionAdjusted = false;
            // 
            // biFlowchartManualInput
            // 
            this.biFlowchartManualInput.Image = ((System.Drawing.Image)(resources.GetObject("biFlowchartManualInput.Image")));
            this.biFlowchartManualInput.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biFlowchartManualInput.ImagePaddingHorizontal = 8;
            this.biFlowchartManualInput.Name = "biFlowchartManualInput";
            this.biFlowchartManualInput.PopupPositionAdjusted = false;
            // 
            // biFlowchartMerge
            // 
            this.biFlowchartMerge.Image = ((System.Drawing.Image)(resources.GetObject("biFlowchartMerge.Image")));
            this.biFlowchartMerge.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biFlowchartMerge.ImagePaddingHorizontal = 8;
            this.biFlowchartMerge.Name = "biFlowchartMerge";
            this.biFlowchartMerge.PopupPositionAdjusted = false;
            // 
            // biFlowchartOffPageConnector
            // 
            this.biFlowchartOffPageConnector.Image = ((System.Drawing.Image)(resources.GetObject("biFlowchartOffPageConnector.Image")));
            this.biFlowchartOffPageConnector.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biFlowchartOffPageConnector.ImagePaddingHorizontal = 8;
            this.biFlowchartOffPageConnector.Name = "biFlowchartOffPageConnector";
            this.biFlowchartOffPageConnector.PopupPositionAdjusted = false;
            // 
            // biFlowchartPreparation
            // 
            this.biFlowchartPreparation.Image = ((System.Drawing.Image)(resources.GetObject("biFlowchartPreparation.Image")));
            this.biFlowchartPreparation.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biFlowchartPreparation.ImagePaddingHorizontal = 8;
            this.biFlowchartPreparation.Name = "biFlowchartPreparation";
            this.biFlowchartPreparation.PopupPositionAdjusted = false;
            // 
            // biRegularPentagon
            // 
            this.biRegularPentagon.Image = ((System.Drawing.Image)(resources.GetObject("biRegularPentagon.Image")));
            this.biRegularPentagon.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biRegularPentagon.ImagePaddingHorizontal = 8;
            this.biRegularPentagon.Name = "biRegularPentagon";
            this.biRegularPentagon.PopupPositionAdjusted = false;
            // 
            // itemContainer7
            // 
            this.itemContainer7.Name = "itemContainer7";
            this.itemContainer7.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biTrapezoid,
            this.biFlowchartSort,
            this.biFrame,
            this.biParallelogram,
            this.biFlowchartCollate});
            // 
            // biTrapezoid
            // 
            this.biTrapezoid.Image = ((System.Drawing.Image)(resources.GetObject("biTrapezoid.Image")));
            this.biTrapezoid.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biTrapezoid.ImagePaddingHorizontal = 8;
            this.biTrapezoid.Name = "biTrapezoid";
            this.biTrapezoid.PopupPositionAdjusted = false;
            // 
            // biFlowchartSort
            // 
            this.biFlowchartSort.Image = ((System.Drawing.Image)(resources.GetObject("biFlowchartSort.Image")));
            this.biFlowchartSort.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biFlowchartSort.ImagePaddingHorizontal = 8;
            this.biFlowchartSort.Name = "biFlowchartSort";
            this.biFlowchartSort.PopupPositionAdjusted = false;
            // 
            // biFrame
            // 
            this.biFrame.Image = ((System.Drawing.Image)(resources.GetObject("biFrame.Image")));
            this.biFrame.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biFrame.ImagePaddingHorizontal = 8;
            this.biFrame.Name = "biFrame";
            this.biFrame.PopupPositionAdjusted = false;
            // 
            // biParallelogram
            // 
            this.biParallelogram.Image = ((System.Drawing.Image)(resources.GetObject("biParallelogram.Image")));
            this.biParallelogram.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biParallelogram.ImagePaddingHorizontal = 8;
            this.biParallelogram.Name = "biParallelogram";
            this.biParallelogram.PopupPositionAdjusted = false;
            // 
            // biFlowchartCollate
            // 
            this.biFlowchartCollate.Image = ((System.Drawing.Image)(resources.GetObject("biFlowchartCollate.Image")));
            this.biFlowchartCollate.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biFlowchartCollate.ImagePaddingHorizontal = 8;
            this.biFlowchartCollate.Name = "biFlowchartCollate";
            this.biFlowchartCollate.PopupPositionAdjusted = false;
            // 
            // itemContainer8
            // 
            this.itemContainer8.Name = "itemContainer8";
            this.itemContainer8.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.liLines});
            // 
            // liLines
            // 
            this.liLines.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.liLines.ForeColor = System.Drawing.Color.DimGray;
            this.liLines.Name = "liLines";
            this.liLines.Text = "Lines";
            // 
            // itemContainer9
            // 
            this.itemContainer9.Name = "itemContainer9";
            this.itemContainer9.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biDiagonalDownLine,
            this.biDiagonalUpLine,
            this.biHorizontalLine,
            this.biVerticalLine,
            this.biLeftAndRightLine,
            this.biTopAndBottomLine});
            // 
            // biDiagonalDownLine
            // 
            this.biDiagonalDownLine.Image = ((System.Drawing.Image)(resources.GetObject("biDiagonalDownLine.Image")));
            this.biDiagonalDownLine.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biDiagonalDownLine.ImagePaddingHorizontal = 8;
            this.biDiagonalDownLine.Name = "biDiagonalDownLine";
            this.biDiagonalDownLine.PopupPositionAdjusted = false;
            // 
            // biDiagonalUpLine
            // 
            this.biDiagonalUpLine.Image = ((System.Drawing.Image)(resources.GetObject("biDiagonalUpLine.Image")));
            this.biDiagonalUpLine.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biDiagonalUpLine.ImagePaddingHorizontal = 8;
            this.biDiagonalUpLine.Name = "biDiagonalUpLine";
            this.biDiagonalUpLine.PopupPositionAdjusted = false;
            // 
            // biHorizontalLine
            // 
            this.biHorizontalLine.Image = ((System.Drawing.Image)(resources.GetObject("biHorizontalLine.Image")));
            this.biHorizontalLine.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biHorizontalLine.ImagePaddingHorizontal = 8;
            this.biHorizontalLine.Name = "biHorizontalLine";
            this.biHorizontalLine.PopupPositionAdjusted = false;
            // 
            // biVerticalLine
            // 
            this.biVerticalLine.Image = ((System.Drawing.Image)(resources.GetObject("biVerticalLine.Image")));
            this.biVerticalLine.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biVerticalLine.ImagePaddingHorizontal = 8;
            this.biVerticalLine.Name = "biVerticalLine";
            this.biVerticalLine.PopupPositionAdjusted = false;
            // 
            // biLeftAndRightLine
            // 
            this.biLeftAndRightLine.Image = ((System.Drawing.Image)(resources.GetObject("biLeftAndRightLine.Image")));
            this.biLeftAndRightLine.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biLeftAndRightLine.ImagePaddingHorizontal = 8;
            this.biLeftAndRightLine.Name = "biLeftAndRightLine";
            this.biLeftAndRightLine.PopupPositionAdjusted = false;
            // 
            // biTopAndBottomLine
            // 
            this.biTopAndBottomLine.Image = ((System.Drawing.Image)(resources.GetObject("biTopAndBottomLine.Image")));
            this.biTopAndBottomLine.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biTopAndBottomLine.ImagePaddingHorizontal = 8;
            this.biTopAndBottomLine.Name = "biTopAndBottomLine";
            this.biTopAndBottomLine.PopupPositionAdjusted = false;
            // 
            // itemContainer10
            // 
            this.itemContainer10.Name = "itemContainer10";
            this.itemContainer10.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.liEquationShapes});
            // 
            // liEquationShapes
            // 
            this.liEquationShapes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.liEquationShapes.ForeColor = System.Drawing.Color.DimGray;
            this.liEquationShapes.Name = "liEquationShapes";
            this.liEquationShapes.Text = "Equation Shapes";
            // 
            // itemContainer11
            // 
            this.itemContainer11.Name = "itemContainer11";
            this.itemContainer11.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biPlus,
            this.biMinus,
            this.biMultiply,
            this.biDivision,
            this.biEqual});
            // 
            // biPlus
            // 
            this.biPlus.Image = ((System.Drawing.Image)(resources.GetObject("biPlus.Image")));
            this.biPlus.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biPlus.ImagePaddingHorizontal = 8;
            this.biPlus.Name = "biPlus";
            this.biPlus.PopupPositionAdjusted = false;
            // 
            // biMinus
            // 
            this.biMinus.Image = ((System.Drawing.Image)(resources.GetObject("biMinus.Image")));
            this.biMinus.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biMinus.ImagePaddingHorizontal = 8;
            this.biMinus.Name = "biMinus";
            this.biMinus.PopupPositionAdjusted = false;
            // 
            // biMultiply
            // 
            this.biMultiply.Image = ((System.Drawing.Image)(resources.GetObject("biMultiply.Image")));
            this.biMultiply.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biMultiply.ImagePaddingHorizontal = 8;
            this.biMultiply.Name = "biMultiply";
            this.biMultiply.PopupPositionAdjusted = false;
            // 
            // biDivision
            // 
            this.biDivision.Image = ((System.Drawing.Image)(resources.GetObject("biDivision.Image")));
            this.biDivision.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biDivision.ImagePaddingHorizontal = 8;
            this.biDivision.Name = "biDivision";
            this.biDivision.PopupPositionAdjusted = false;
            // 
            // biEqual
            // 
            this.biEqual.Image = ((System.Drawing.Image)(resources.GetObject("biEqual.Image")));
            this.biEqual.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biEqual.ImagePaddingHorizontal = 8;
            this.biEqual.Name = "biEqual";
            this.biEqual.PopupPositionAdjusted = false;
            // 
            // itemContainer12
            // 
            this.itemContainer12.Name = "itemContainer12";
            this.itemContainer12.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.liBlockArrows});
            // 
            // liBlockArrows
            // 
            this.liBlockArrows.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.liBlockArrows.ForeColor = System.Drawing.Color.DimGray;
            this.liBlockArrows.Name = "liBlockArrows";
            this.liBlockArrows.Text = "Block Arrows";
            // 
            // itemContainer13
            // 
            this.itemContainer13.Name = "itemContainer13";
            this.itemContainer13.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biArrowLeft,
            this.biArrowUp,
            this.biArrowRight,
            this.biArrowDown,
            this.biComplexArrowLeftRight,
            this.biComplexArrowUpDown,
            this.biBentArrow,
            this.biChevron});
            // 
            // biArrowLeft
            // 
            this.biArrowLeft.Image = ((System.Drawing.Image)(resources.GetObject("biArrowLeft.Image")));
            this.biArrowLeft.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biArrowLeft.ImagePaddingHorizontal = 8;
            this.biArrowLeft.Name = "biArrowLeft";
            this.biArrowLeft.PopupPositionAdjusted = false;
            // 
            // biArrowUp
            // 
            this.biArrowUp.Image = ((System.Drawing.Image)(resources.GetObject("biArrowUp.Image")));
            this.biArrowUp.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biArrowUp.ImagePaddingHorizontal = 8;
            this.biArrowUp.Name = "biArrowUp";
            this.biArrowUp.PopupPositionAdjusted = false;
            // 
            // biArrowRight
            // 
            this.biArrowRight.Image = ((System.Drawing.Image)(resources.GetObject("biArrowRight.Image")));
            this.biArrowRight.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biArrowRight.ImagePaddingHorizontal = 8;
            this.biArrowRight.Name = "biArrowRight";
            this.biArrowRight.PopupPositionAdjusted = false;
            // 
            // biArrowDown
            // 
            this.biArrowDown.Image = ((System.Drawing.Image)(resources.GetObject("biArrowDown.Image")));
            this.biArrowDown.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biArrowDown.ImagePaddingHorizontal = 8;
            this.biArrowDown.Name = "biArrowDown";
            this.biArrowDown.PopupPositionAdjusted = false;
            // 
            // biComplexArrowLeftRight
            // 
            this.biComplexArrowLeftRight.Image = ((System.Drawing.Image)(resources.GetObject("biComplexArrowLeftRight.Image")));
            this.biComplexArrowLeftRight.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biComplexArrowLeftRight.ImagePaddingHorizontal = 8;
            this.biComplexArrowLeftRight.Name = "biComplexArrowLeftRight";
            this.biComplexArrowLeftRight.PopupPositionAdjusted = false;
            // 
            // biComplexArrowUpDown
            // 
            this.biComplexArrowUpDown.Image = ((System.Drawing.Image)(resources.GetObject("biComplexArrowUpDown.Image")));
            this.biComplexArrowUpDown.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biComplexArrowUpDown.ImagePaddingHorizontal = 8;
            this.biComplexArrowUpDown.Name = "biComplexArrowUpDown";
            this.biComplexArrowUpDown.PopupPositionAdjusted = false;
            // 
            // biBentArrow
            // 
            this.biBentArrow.Image = ((System.Drawing.Image)(resources.GetObject("biBentArrow.Image")));
            this.biBentArrow.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biBentArrow.ImagePaddingHorizontal = 8;
            this.biBentArrow.Name = "biBentArrow";
            this.biBentArrow.PopupPositionAdjusted = false;
            // 
            // biChevron
            // 
            this.biChevron.Image = ((System.Drawing.Image)(resources.GetObject("biChevron.Image")));
            this.biChevron.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biChevron.ImagePaddingHorizontal = 8;
            this.biChevron.Name = "biChevron";
            this.biChevron.PopupPositionAdjusted = false;
            // 
            // ribbonBarShapeStyles
            // 
            this.ribbonBarShapeStyles.AutoOverflowEnabled = true;
            this.ribbonBarShapeStyles.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.galleryContainer2,
            this.itemContainer1});
            this.ribbonBarShapeStyles.Location = new System.Drawing.Point(248, 3);
            this.ribbonBarShapeStyles.MenuFocus = false;
            this.ribbonBarShapeStyles.Name = "ribbonBarShapeStyles";
            this.ribbonBarShapeStyles.Size = new System.Drawing.Size(712, 102);
            this.ribbonBarShapeStyles.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarShapeStyles.TabIndex = 3;
            this.ribbonBarShapeStyles.Text = "Shape Styles";
            // 
            // galleryContainer2
            // 
            this.galleryContainer2.DefaultSize = new System.Drawing.Size(156, 59);
            this.galleryContainer2.MinimumSize = new System.Drawing.Size(58, 58);
            this.galleryContainer2.Name = "galleryContainer2";
            this.galleryContainer2.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer14});
            // 
            // itemContainer14
            // 
            this.itemContainer14.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer14.Name = "itemContainer14";
            this.itemContainer14.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer15,
            this.itemContainer16,
            this.itemContainer17,
            this.itemContainer18});
            // 
            // itemContainer15
            // 
            this.itemContainer15.Name = "itemContainer15";
            this.itemContainer15.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biStyle11,
            this.biStyle12,
            this.biStyle13,
            this.biStyle14,
            this.biStyle15,
            this.biStyle16,
            this.biStyle17});
            // 
            // biStyle11
            // 
            this.biStyle11.Image = ((System.Drawing.Image)(resources.GetObject("biStyle11.Image")));
            this.biStyle11.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle11.ImagePaddingHorizontal = 8;
            this.biStyle11.Name = "biStyle11";
            this.biStyle11.PopupPositionAdjusted = false;
            // 
            // biStyle12
            // 
            this.biStyle12.Image = ((System.Drawing.Image)(resources.GetObject("biStyle12.Image")));
            this.biStyle12.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle12.ImagePaddingHorizontal = 8;
            this.biStyle12.Name = "biStyle12";
            this.biStyle12.PopupPositionAdjusted = false;
            // 
            // biStyle13
            // 
            this.biStyle13.Image = ((System.Drawing.Image)(resources.GetObject("biStyle13.Image")));
            this.biStyle13.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle13.ImagePaddingHorizontal = 8;
            this.biStyle13.Name = "biStyle13";
            this.biStyle13.PopupPositionAdjusted = false;
            // 
            // biStyle14
            // 
            this.biStyle14.Image = ((System.Drawing.Image)(resources.GetObject("biStyle14.Image")));
            this.biStyle14.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle14.ImagePaddingHorizontal = 8;
            this.biStyle14.Name = "biStyle14";
            this.biStyle14.PopupPositionAdjusted = false;
            // 
            // biStyle15
            // 
            this.biStyle15.Image = ((System.Drawing.Image)(resources.GetObject("biStyle15.Image")));
            this.biStyle15.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle15.ImagePaddingHorizontal = 8;
            this.biStyle15.Name = "biStyle15";
            this.biStyle15.PopupPositionAdjusted = false;
            this.biStyle15.Text = "buttonItem13";
            // 
            // biStyle16
            // 
            this.biStyle16.Image = ((System.Drawing.Image)(resources.GetObject("biStyle16.Image")));
            this.biStyle16.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle16.ImagePaddingHorizontal = 8;
            this.biStyle16.Name = "biStyle16";
            this.biStyle16.PopupPositionAdjusted = false;
            // 
            // biStyle17
            // 
            this.biStyle17.Image = ((System.Drawing.Image)(resources.GetObject("biStyle17.Image")));
            this.biStyle17.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle17.ImagePaddingHorizontal = 8;
            this.biStyle17.Name = "biStyle17";
            this.biStyle17.PopupPositionAdjusted = false;
            // 
            // itemContainer16
            // 
            this.itemContainer16.Name = "itemContainer16";
            this.itemContainer16.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biStyle21,
            this.biStyle22,
            this.biStyle23,
            this.biStyle24,
            this.biStyle25,
            this.biStyle26,
            this.biStyle27});
            // 
            // biStyle21
            // 
            this.biStyle21.Image = ((System.Drawing.Image)(resources.GetObject("biStyle21.Image")));
            this.biStyle21.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle21.ImagePaddingHorizontal = 8;
            this.biStyle21.Name = "biStyle21";
            this.biStyle21.PopupPositionAdjusted = false;
            // 
            // biStyle22
            // 
            this.biStyle22.Image = ((System.Drawing.Image)(resources.GetObject("biStyle22.Image")));
            this.biStyle22.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle22.ImagePaddingHorizontal = 8;
            this.biStyle22.Name = "biStyle22";
            this.biStyle22.PopupPositionAdjusted = false;
            // 
            // biStyle23
            // 
            this.biStyle23.Image = ((System.Drawing.Image)(resources.GetObject("biStyle23.Image")));
            this.biStyle23.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle23.ImagePaddingHorizontal = 8;
            this.biStyle23.Name = "biStyle23";
            this.biStyle23.PopupPositionAdjusted = false;
            // 
            // biStyle24
            // 
            this.biStyle24.Image = ((System.Drawing.Image)(resources.GetObject("biStyle24.Image")));
            this.biStyle24.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle24.ImagePaddingHorizontal = 8;
            this.biStyle24.Name = "biStyle24";
            this.biStyle24.PopupPositionAdjusted = false;
            // 
            // biStyle25
            // 
            this.biStyle25.Image = ((System.Drawing.Image)(resources.GetObject("biStyle25.Image")));
            this.biStyle25.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle25.ImagePaddingHorizontal = 8;
            this.biStyle25.Name = "biStyle25";
            this.biStyle25.PopupPositionAdjusted = false;
            // 
            // biStyle26
            // 
            this.biStyle26.Image = ((System.Drawing.Image)(resources.GetObject("biStyle26.Image")));
            this.biStyle26.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle26.ImagePaddingHorizontal = 8;
            this.biStyle26.Name = "biStyle26";
            this.biStyle26.PopupPositionAdjusted = false;
            // 
            // biStyle27
            // 
            this.biStyle27.Image = ((System.Drawing.Image)(resources.GetObject("biStyle27.Image")));
            this.biStyle27.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle27.ImagePaddingHorizontal = 8;
            this.biStyle27.Name = "biStyle27";
            this.biStyle27.PopupPositionAdjusted = false;
            // 
            // itemContainer17
            // 
            this.itemContainer17.Name = "itemContainer17";
            this.itemContainer17.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biStyle41,
            this.biStyle42,
            this.biStyle43,
            this.biStyle44,
            this.biStyle45,
            this.biStyle46,
            this.biStyle47});
            // 
            // biStyle41
            // 
            this.biStyle41.Image = ((System.Drawing.Image)(resources.GetObject("biStyle41.Image")));
            this.biStyle41.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle41.ImagePaddingHorizontal = 8;
            this.biStyle41.Name = "biStyle41";
            this.biStyle41.PopupPositionAdjusted = false;
            // 
            // biStyle42
            // 
            this.biStyle42.Image = ((System.Drawing.Image)(resources.GetObject("biStyle42.Image")));
            this.biStyle42.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle42.ImagePaddingHorizontal = 8;
            this.biStyle42.Name = "biStyle42";
            this.biStyle42.PopupPositionAdjusted = false;
            // 
            // biStyle43
            // 
            this.biStyle43.Image = ((System.Drawing.Image)(resources.GetObject("biStyle43.Image")));
            this.biStyle43.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle43.ImagePaddingHorizontal = 8;
            this.biStyle43.Name = "biStyle43";
            this.biStyle43.PopupPositionAdjusted = false;
            // 
            // biStyle44
            // 
            this.biStyle44.Image = ((System.Drawing.Image)(resources.GetObject("biStyle44.Image")));
            this.biStyle44.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle44.ImagePaddingHorizontal = 8;
            this.biStyle44.Name = "biStyle44";
            this.biStyle44.PopupPositionAdjusted = false;
            // 
            // biStyle45
            // 
            this.biStyle45.Image = ((System.Drawing.Image)(resources.GetObject("biStyle45.Image")));
            this.biStyle45.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle45.ImagePaddingHorizontal = 8;
            this.biStyle45.Name = "biStyle45";
            this.biStyle45.PopupPositionAdjusted = false;
            // 
            // biStyle46
            // 
            this.biStyle46.Image = ((System.Drawing.Image)(resources.GetObject("biStyle46.Image")));
            this.biStyle46.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle46.ImagePaddingHorizontal = 8;
            this.biStyle46.Name = "biStyle46";
            this.biStyle46.PopupPositionAdjusted = false;
            // 
            // biStyle47
            // 
            this.biStyle47.Image = ((System.Drawing.Image)(resources.GetObject("biStyle47.Image")));
            this.biStyle47.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle47.ImagePaddingHorizontal = 8;
            this.biStyle47.Name = "biStyle47";
            this.biStyle47.PopupPositionAdjusted = false;
            // 
            // itemContainer18
            // 
            this.itemContainer18.Name = "itemContainer18";
            this.itemContainer18.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biStyle51,
            this.biStyle52,
            this.biStyle53,
            this.biStyle54,
            this.biStyle55,
            this.biStyle56,
            this.biStyle57});
            // 
            // biStyle51
            // 
            this.biStyle51.Image = ((System.Drawing.Image)(resources.GetObject("biStyle51.Image")));
            this.biStyle51.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle51.ImagePaddingHorizontal = 8;
            this.biStyle51.Name = "biStyle51";
            this.biStyle51.PopupPositionAdjusted = false;
            // 
            // biStyle52
            // 
            this.biStyle52.Image = ((System.Drawing.Image)(resources.GetObject("biStyle52.Image")));
            this.biStyle52.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle52.ImagePaddingHorizontal = 8;
            this.biStyle52.Name = "biStyle52";
            this.biStyle52.PopupPositionAdjusted = false;
            // 
            // biStyle53
            // 
            this.biStyle53.Image = ((System.Drawing.Image)(resources.GetObject("biStyle53.Image")));
            this.biStyle53.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle53.ImagePaddingHorizontal = 8;
            this.biStyle53.Name = "biStyle53";
            this.biStyle53.PopupPositionAdjusted = false;
            // 
            // biStyle54
            // 
            this.biStyle54.Image = ((System.Drawing.Image)(resources.GetObject("biStyle54.Image")));
            this.biStyle54.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle54.ImagePaddingHorizontal = 8;
            this.biStyle54.Name = "biStyle54";
            this.biStyle54.PopupPositionAdjusted = false;
            // 
            // biStyle55
            // 
            this.biStyle55.Image = ((System.Drawing.Image)(resources.GetObject("biStyle55.Image")));
            this.biStyle55.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle55.ImagePaddingHorizontal = 8;
            this.biStyle55.Name = "biStyle55";
            this.biStyle55.PopupPositionAdjusted = false;
            // 
            // biStyle56
            // 
            this.biStyle56.Image = ((System.Drawing.Image)(resources.GetObject("biStyle56.Image")));
            this.biStyle56.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle56.ImagePaddingHorizontal = 8;
            this.biStyle56.Name = "biStyle56";
            this.biStyle56.PopupPositionAdjusted = false;
            // 
            // biStyle57
            // 
            this.biStyle57.Image = ((System.Drawing.Image)(resources.GetObject("biStyle57.Image")));
            this.biStyle57.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biStyle57.ImagePaddingHorizontal = 8;
            this.biStyle57.Name = "biStyle57";
            this.biStyle57.PopupPositionAdjusted = false;
            // 
            // itemContainer1
            // 
            this.itemContainer1.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer1.Name = "itemContainer1";
            this.itemContainer1.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biFillBrush,
            this.biBorderColor,
            this.biDashes});
            // 
            // biFillBrush
            // 
            this.biFillBrush.AutoExpandOnClick = true;
            this.biFillBrush.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biFillBrush.Image = ((System.Drawing.Image)(resources.GetObject("biFillBrush.Image")));
            this.biFillBrush.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biFillBrush.ImagePaddingHorizontal = 8;
            this.biFillBrush.KeyTips = "BC";
            this.biFillBrush.Name = "biFillBrush";
            this.biFillBrush.PopupPositionAdjusted = false;
            this.biFillBrush.SelectedColorImageRectangle = new System.Drawing.Rectangle(0, 13, 15, 3);
            this.biFillBrush.Text = "Border Brush";
            // 
            // biBorderColor
            // 
            this.biBorderColor.AutoExpandOnClick = true;
            this.biBorderColor.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biBorderColor.Image = ((System.Drawing.Image)(resources.GetObject("biBorderColor.Image")));
            this.biBorderColor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biBorderColor.ImagePaddingHorizontal = 8;
            this.biBorderColor.KeyTips = "BF";
            this.biBorderColor.Name = "biBorderColor";
            this.biBorderColor.PopupPositionAdjusted = false;
            this.biBorderColor.SelectedColorImageRectangle = new System.Drawing.Rectangle(0, 13, 15, 3);
            this.biBorderColor.Text = "Border Color";
            // 
            // biDashes
            // 
            this.biDashes.AutoExpandOnClick = true;
            this.biDashes.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biDashes.Image = ((System.Drawing.Image)(resources.GetObject("biDashes.Image")));
            this.biDashes.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biDashes.ImagePaddingHorizontal = 8;
            this.biDashes.Name = "biDashes";
            this.biDashes.PopupPositionAdjusted = false;
            this.biDashes.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biDashes_Dash,
            this.biDashes_DashDot,
            this.biDashes_DashDotDot,
            this.biDashes_Dot,
            this.biDashes_Solid,
            this.biDashes_Double,
            this.biDashes_None});
            this.biDashes.SubItemsExpandWidth = 14;
            this.biDashes.Text = "Dashes";
            // 
            // biDashes_Dash
            // 
            this.biDashes_Dash.Image = ((System.Drawing.Image)(resources.GetObject("biDashes_Dash.Image")));
            this.biDashes_Dash.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biDashes_Dash.ImagePaddingHorizontal = 8;
            this.biDashes_Dash.Name = "biDashes_Dash";
            this.biDashes_Dash.PopupPositionAdjusted = false;
            this.biDashes_Dash.Text = "Dash";
            // 
            // biDashes_DashDot
            // 
            this.biDashes_DashDot.Image = ((System.Drawing.Image)(resources.GetObject("biDashes_DashDot.Image")));
            this.biDashes_DashDot.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biDashes_DashDot.ImagePaddingHorizontal = 8;
            this.biDashes_DashDot.Name = "biDashes_DashDot";
            this.biDashes_DashDot.PopupPositionAdjusted = false;
            this.biDashes_DashDot.Text = "Dash Dot";
            // 
            // biDashes_DashDotDot
            // 
            this.biDashes_DashDotDot.Image = ((System.Drawing.Image)(resources.GetObject("biDashes_DashDotDot.Image")));
            this.biDashes_DashDotDot.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biDashes_DashDotDot.ImagePaddingHorizontal = 8;
            this.biDashes_DashDotDot.Name = "biDashes_DashDotDot";
            this.biDashes_DashDotDot.PopupPositionAdjusted = false;
            this.biDashes_DashDotDot.Text = "Dash Dot Dot";
            // 
            // biDashes_Dot
            // 
            this.biDashes_Dot.Image = ((System.Drawing.Image)(resources.GetObject("biDashes_Dot.Image")));
            this.biDashes_Dot.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biDashes_Dot.ImagePaddingHorizontal = 8;
            this.biDashes_Dot.Name = "biDashes_Dot";
            this.biDashes_Dot.PopupPositionAdjusted = false;
            this.biDashes_Dot.Text = "Dot";
            // 
            // biDashes_Solid
            // 
            this.biDashes_Solid.Image = ((System.Drawing.Image)(resources.GetObject("biDashes_Solid.Image")));
            this.biDashes_Solid.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biDashes_Solid.ImagePaddingHorizontal = 8;
            this.biDashes_Solid.Name = "biDashes_Solid";
            this.biDashes_Solid.PopupPositionAdjusted = false;
            this.biDashes_Solid.Text = "Solid";
            // 
            // biDashes_Double
            // 
            this.biDashes_Double.Image = ((System.Drawing.Image)(resources.GetObject("biDashes_Double.Image")));
            this.biDashes_Double.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biDashes_Double.ImagePaddingHorizontal = 8;
            this.biDashes_Double.Name = "biDashes_Double";
            this.biDashes_Double.PopupPositionAdjusted = false;
            this.biDashes_Double.Text = "Double";
            // 
            // biDashes_None
            // 
            this.biDashes_None.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.biDashes_None.ImagePaddingHorizontal = 8;
            this.biDashes_None.Name = "biDashes_None";
            this.biDashes_None.PopupPositionAdjusted = false;
            this.biDashes_None.Text = "None";
            // 
            // buttonItem1
            // 
            this.buttonItem1.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.None;
            this.buttonItem1.ImagePaddingHorizontal = 8;
            this.buttonItem1.Name = "buttonItem1";
            this.buttonItem1.PopupPositionAdjusted = false;
            this.buttonItem1.Text = "Weight";
            // 
            // StiShapeRibbonUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ribbonBarShapeStyles);
            this.Controls.Add(this.ribbonBarInsertShapes);
            this.Name = "StiShapeRibbonUserControl";
            this.Size = new System.Drawing.Size(1040, 365);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
