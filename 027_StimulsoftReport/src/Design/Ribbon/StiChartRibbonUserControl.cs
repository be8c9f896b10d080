/*
 * Builds a WinForms user control holding five DotNetBar ribbon bars for chart type, series labels,
 * axes and grid lines, legend, and chart style. Each bar and button item is a public field, so
 * other code can attach handlers and read or set checked state. The control itself attaches no
 * event handlers. The constructor runs InitializeComponent, which creates the items, nests them
 * into drop-down menus, loads their images from the class's resources and lays the bars out left
 * to right. Dispose releases the components container when one exists.
 */
namespace Stimulsoft.Report.Design.Ribbon
{
	#region using

	using System;
	using System.ComponentModel;
	using Stimulsoft.Controls.Win.DotNetBar;
    using Stimulsoft.Base.Localization;
	using System.Windows.Forms;

	#endregion
    
    /// <summary>
	/// The Chart ribbon user control class.
	/// </summary>
    [ToolboxItem(false)]
    public class StiChartRibbonUserControl : UserControl
    {

        #region Fields
        /// <summary>
        /// Container for designer components. Dispose releases it only when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// These fields are public so code outside the control can reach them. Each Name string set
        /// in InitializeComponent matches its field name, and resource keys are built from the same
        /// names, so a rename has to be made in all three places.
        /// </summary>
        public RibbonBar ribbonBarChartType;
        public RibbonBar ribbonBarChartStyles;
        public RibbonBar ribbonBarLabels;
        public RibbonBar ribbonBarAxis;

        public ButtonItem biChangeType;
        public ButtonItem biOutsideLabels;
        public ButtonItem biNoneLabels;
        public ButtonItem biInsideEndLabels;
        public ButtonItem biInsideBaseLabels;
        public ButtonItem biCenterLabels;
        public ButtonItem biOutsideEndLabels;
        public ButtonItem biOutsideBaseLabels;
        /// <summary>
        /// The pie label items reuse the captions "Inside End", "Center" and "Outside" from the
        /// non-pie items. Code that handles them must tell the two sets apart by field, not by
        /// Text.
        /// </summary>
        public ButtonItem biInsideEndPieLabels;
        public ButtonItem biCenterPieLabels;
        public ButtonItem biOutsidePieLabels;
        public ButtonItem biTwoColumnsPieLabels;
        public ButtonItem biLabels;
        public ButtonItem biAxes;
        public ButtonItem biAxesReverseHorizontal;
        public ButtonItem biAxesReverseVertical;
        public ButtonItem biXAxisVisible;
        public ButtonItem biXAxisLabelsNone;
        public ButtonItem biXAxisLabelsOneLine;
        public ButtonItem biXAxisLabelsTwoLines;
        public ButtonItem biXAxisArrowStyleNone;
        public ButtonItem biXAxisArrowStyleLines;
        public ButtonItem biXAxisArrowStyleTriangle;
        public ButtonItem biXAxisTicksNone;
        public ButtonItem biXAxisTicksMajor;
        public ButtonItem biXAxisTicksMinor;
        public ButtonItem biXTopAxisVisible;
        public ButtonItem biXTopAxisLabelsNone;
        public ButtonItem biXTopAxisLabelsOneLine;
        public ButtonItem biXTopAxisLabelsTwoLines;
        public ButtonItem biXTopAxisTicksNone;
        public ButtonItem biXTopAxisTicksMajor;
        public ButtonItem biXTopAxisTicksMinor;
        public ButtonItem biXTopAxisArrowStyleNone;
        public ButtonItem biXTopAxisArrowStyleLines;
        public ButtonItem biXTopAxisArrowStyleTriangle;
        public ButtonItem biYAxisVisible;
        public ButtonItem biYAxisLabelsNone;
        public ButtonItem biYAxisLabelsOneLine;
        public ButtonItem biYAxisLabelsTwoLines;
        public ButtonItem biYAxisTicksNone;
        public ButtonItem biYAxisTicksMajor;
        public ButtonItem biYAxisTicksMinor;
        public ButtonItem biYAxisArrowStyleNone;
        public ButtonItem biYAxisArrowStyleLines;
        public ButtonItem biYAxisArrowStyleTriangle;
        public ButtonItem biYRightAxisVisible;
        public ButtonItem biYRightAxisLabelsNone;
        public ButtonItem biYRightAxisLabelsOneLine;
        public ButtonItem biYRightAxisLabelsTwoLines;
        public ButtonItem biYRightAxisTicksNone;
        public ButtonItem biYRightAxisTicksMajor;
        public ButtonItem biYRightAxisTicksMinor;
        public ButtonItem biYRightAxisArrowStyleNone;
        public ButtonItem biYRightAxisArrowStyleLines;
        public ButtonItem biYRightAxisArrowStyleTriangle;
        /// <summary>
        /// Of each vertical and horizontal grid line group, only the None item starts Checked. That
        /// state holds until other code changes it.
        /// </summary>
        public ButtonItem biGridLinesVerticalNone;
        public ButtonItem biGridLinesVerticalMajor;
        public ButtonItem biGridLinesVerticalMinor;
        public ButtonItem biGridLinesVerticalMajorMinor;
        public ButtonItem biGridLines;
        public ButtonItem biGridLinesHorizontal;
        public ButtonItem biGridLinesHorizontalNone;
        public ButtonItem biGridLinesHorizontalMajor;
        public ButtonItem biGridLinesHorizontalMinor;
        public ButtonItem biGridLinesHorizontalMajorMinor;
        public RibbonBar ribbonBarLegend;
        /// <summary>
        /// From the item captions, the LeftOutside and RightOutside variants place the legend
        /// beside the chart. The plain Left, Center and Right variants overlay it without resizing.
        /// The vertical items follow the same split.
        /// </summary>
        public ButtonItem biHorAlignmentLeftOutside;
        public ButtonItem biHorAlignmentLeft;
        public ButtonItem biHorAlignmentCenter;
        public ButtonItem biHorAlignmentRight;
        public ButtonItem biHorAlignmentRightOutside;
        public ButtonItem biVertAlignmentTopOutside;
        public ButtonItem biVertAlignmentTop;
        public ButtonItem biVertAlignmentCenter;
        public ButtonItem biVertAlignmentBottom;
        public ButtonItem biVertAlignmentBottomOutside;
        public ButtonItem biLegend;
        public ButtonItem biLegendVisible;
        public ButtonItem biLegendMarkerVisible;
        public ButtonItem biLegendMarkerAlignmentLeft;
        public ButtonItem biLegendMarkerAlignmentRight;
        public ButtonItem biStyle;
        public ButtonItem biAxesXAxis;
        public ButtonItem biXAxisLabel;
        public ButtonItem biXAxisTicks;
        public ButtonItem biXAxisArrowStyle;
        public ButtonItem biAxesXTopAxis;
        public ButtonItem biXTopAxisLabel;
        public ButtonItem biXTopAxisTicks;
        public ButtonItem biXTopAxisArrowStyle;
        public ButtonItem biAxesYAxis;
        public ButtonItem biYAxesYAxisTicks;
        public ButtonItem biYAxisArrowStyle;
        public ButtonItem biAxesYRightAxis;
        public ButtonItem biYRightAxisLabel;
        public ButtonItem biYRightAxisTicks;
        public ButtonItem biYRightAxisArrowStyle;
        public ButtonItem biGridLinesVertical;
        public ButtonItem biYAxesYAxisLabel;
        public ButtonItem biLegendHorizontalAlignment;
        public ButtonItem biLegendVerticalAlignment;
        public ButtonItem biLegendMarker;
        #endregion

        #region Constructors
        /// <summary>
		/// Initializes a new instance of the <see cref="StiChartRibbonUserControl"/> class.
		/// </summary>
		public StiChartRibbonUserControl()
        {
            // Every field stays null until this call creates it, so no member may be used before
            // construction finishes.
            this.InitializeComponent();
		}
		#endregion

        #region methods.Dispose
        /// <summary>
        /// When disposing is true, the components container is released if it exists. The base call
        /// then disposes the ribbon bars added to Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion

        #region methods.InitializeComponent
        /// <summary>
        /// All items are created before any is configured, because Items.AddRange and
        /// SubItems.AddRange take instances that must already exist. Images come from resource keys
        /// of the form "name.Image" or "name.PressedImage". Layout is suspended while the bars are
        /// sized, which gives each a height of 102. The bars sit at x = 3, 100, 207, 342 and 411
        /// for type, labels, axes, legend and styles. They are added to Controls in reverse order,
        /// and ResumeLayout(false) then skips an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiChartRibbonUserControl));
            this.ribbonBarChartStyles = new Stimulsoft.Controls.Win.DotNetBar.RibbonBar();
            this.biStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.ribbonBarAxis = new Stimulsoft.Controls.Win.DotNetBar.RibbonBar();
            this.biAxes = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biAxesXAxis = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisVisible = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisLabel = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisLabelsNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisLabelsOneLine = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisLabelsTwoLines = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisTicks = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisTicksNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisTicksMajor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisTicksMinor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisArrowStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisArrowStyleNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisArrowStyleLines = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXAxisArrowStyleTriangle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biAxesXTopAxis = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisVisible = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisLabel = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisLabelsNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisLabelsOneLine = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisLabelsTwoLines = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisTicks = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisTicksNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisTicksMajor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisTicksMinor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisArrowStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisArrowStyleNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisArrowStyleLines = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biXTopAxisArrowStyleTriangle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biAxesYAxis = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxisVisible = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxesYAxisLabel = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxisLabelsNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxisLabelsOneLine = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxisLabelsTwoLines = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxesYAxisTicks = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxisTicksNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxisTicksMajor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxisTicksMinor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxisArrowStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxisArrowStyleNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxisArrowStyleLines = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYAxisArrowStyleTriangle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biAxesYRightAxis = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisVisible = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisLabel = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisLabelsNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisLabelsOneLine = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisLabelsTwoLines = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisTicks = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisTicksNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisTicksMajor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisTicksMinor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisArrowStyle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisArrowStyleNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisArrowStyleLines = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biYRightAxisArrowStyleTriangle = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biAxesReverseHorizontal = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biAxesReverseVertical = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biGridLines = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biGridLinesVertical = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biGridLinesVerticalNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biGridLinesVerticalMajor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biGridLinesVerticalMinor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biGridLinesVerticalMajorMinor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biGridLinesHorizontal = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biGridLinesHorizontalNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biGridLinesHorizontalMajor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biGridLinesHorizontalMinor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biGridLinesHorizontalMajorMinor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.ribbonBarLabels = new Stimulsoft.Controls.Win.DotNetBar.RibbonBar();
            this.biLabels = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biNoneLabels = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biInsideEndLabels = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biInsideBaseLabels = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biCenterLabels = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biOutsideEndLabels = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biOutsideBaseLabels = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biOutsideLabels = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biInsideEndPieLabels = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biCenterPieLabels = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biOutsidePieLabels = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biTwoColumnsPieLabels = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.ribbonBarChartType = new Stimulsoft.Controls.Win.DotNetBar.RibbonBar();
            this.biChangeType = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.ribbonBarLegend = new Stimulsoft.Controls.Win.DotNetBar.RibbonBar();
            this.biLegend = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biLegendHorizontalAlignment = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biHorAlignmentLeftOutside = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biHorAlignmentLeft = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biHorAlignmentCenter = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biHorAlignmentRight = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biHorAlignmentRightOutside = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biLegendVerticalAlignment = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biVertAlignmentTopOutside = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biVertAlignmentTop = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biVertAlignmentCenter = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biVertAlignmentBottom = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biVertAlignmentBottomOutside = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biLegendMarker = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biLegendMarkerVisible = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biLegendMarkerAlignmentLeft = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biLegendMarkerAlignmentRight = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.biLegendVisible = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.SuspendLayout();
            // 
            // ribbonBarChartStyles
            // 
            this.ribbonBarChartStyles.AutoOverflowEnabled = true;
            this.ribbonBarChartStyles.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biStyle});
            this.ribbonBarChartStyles.Location = new System.Drawing.Point(411, 4);
            this.ribbonBarChartStyles.MenuFocus = false;
            this.ribbonBarChartStyles.Name = "ribbonBarChartStyles";
            this.ribbonBarChartStyles.Size = new System.Drawing.Size(142, 102);
            this.ribbonBarChartStyles.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarChartStyles.TabIndex = 3;
            this.ribbonBarChartStyles.Text = "Chart Styles";
            // 
            // biStyle
            // 
            this.biStyle.AutoExpandOnClick = true;
            this.biStyle.Image = ((System.Drawing.Image)(resources.GetObject("biStyle.Image")));
            this.biStyle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biStyle.ImagePaddingHorizontal = 8;
            this.biStyle.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biStyle.Name = "biStyle";
            this.biStyle.PopupPositionAdjusted = false;
            this.biStyle.RibbonWordWrap = false;
            this.biStyle.Stretch = true;
            this.biStyle.SubItemsExpandWidth = 14;
            this.biStyle.Text = "Change Style";
            // 
            // ribbonBarAxis
            // 
            this.ribbonBarAxis.AutoOverflowEnabled = true;
            this.ribbonBarAxis.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biAxes,
            this.biGridLines});
            this.ribbonBarAxis.Location = new System.Drawing.Point(207, 4);
            this.ribbonBarAxis.MenuFocus = false;
            this.ribbonBarAxis.Name = "ribbonBarAxis";
            this.ribbonBarAxis.Size = new System.Drawing.Size(129, 102);
            this.ribbonBarAxis.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarAxis.TabIndex = 2;
            this.ribbonBarAxis.Text = "Axes";
            // 
            // biAxes
            // 
            this.biAxes.AutoExpandOnClick = true;
            this.biAxes.Image = ((System.Drawing.Image)(resources.GetObject("biAxes.Image")));
            this.biAxes.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biAxes.ImagePaddingHorizontal = 8;
            this.biAxes.ImagePaddingVertical = 4;
            this.biAxes.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biAxes.Name = "biAxes";
            this.biAxes.PopupPositionAdjusted = false;
            this.biAxes.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biAxesXAxis,
            this.biAxesXTopAxis,
            this.biAxesYAxis,
            this.biAxesYRightAxis,
            this.biAxesReverseHorizontal,
            this.biAxesReverseVertical});
            this.biAxes.SubItemsExpandWidth = 14;
            this.biAxes.Text = "Axes";
            // 
            // biAxesXAxis
            // 
            this.biAxesXAxis.Image = ((System.Drawing.Image)(resources.GetObject("biAxesXAxis.Image")));
            this.biAxesXAxis.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biAxesXAxis.ImagePaddingHorizontal = 8;
            this.biAxesXAxis.Name = "biAxesXAxis";
            this.biAxesXAxis.PopupPositionAdjusted = false;
            this.biAxesXAxis.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biXAxisVisible,
            this.biXAxisLabel,
            this.biXAxisTicks,
            this.biXAxisArrowStyle});
            this.biAxesXAxis.Text = "X Axis";
            // 
            // biXAxisVisible
            // 
            this.biXAxisVisible.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biXAxisVisible.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisVisible.Image")));
            this.biXAxisVisible.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisVisible.ImagePaddingHorizontal = 8;
            this.biXAxisVisible.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biXAxisVisible.Name = "biXAxisVisible";
            this.biXAxisVisible.PopupPositionAdjusted = false;
            this.biXAxisVisible.PressedImage = ((System.Drawing.Image)(resources.GetObject("biXAxisVisible.PressedImage")));
            this.biXAxisVisible.Text = "Visible";
            // 
            // biXAxisLabel
            // 
            this.biXAxisLabel.BeginGroup = true;
            this.biXAxisLabel.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisLabel.Image")));
            this.biXAxisLabel.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisLabel.ImagePaddingHorizontal = 8;
            this.biXAxisLabel.Name = "biXAxisLabel";
            this.biXAxisLabel.PopupPositionAdjusted = false;
            this.biXAxisLabel.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biXAxisLabelsNone,
            this.biXAxisLabelsOneLine,
            this.biXAxisLabelsTwoLines});
            this.biXAxisLabel.Text = "Label Placement";
            // 
            // biXAxisLabelsNone
            // 
            this.biXAxisLabelsNone.BeginGroup = true;
            this.biXAxisLabelsNone.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisLabelsNone.Image")));
            this.biXAxisLabelsNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisLabelsNone.ImagePaddingHorizontal = 8;
            this.biXAxisLabelsNone.Name = "biXAxisLabelsNone";
            this.biXAxisLabelsNone.PopupPositionAdjusted = false;
            this.biXAxisLabelsNone.Text = "None";
            // 
            // biXAxisLabelsOneLine
            // 
            this.biXAxisLabelsOneLine.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisLabelsOneLine.Image")));
            this.biXAxisLabelsOneLine.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisLabelsOneLine.ImagePaddingHorizontal = 8;
            this.biXAxisLabelsOneLine.Name = "biXAxisLabelsOneLine";
            this.biXAxisLabelsOneLine.PopupPositionAdjusted = false;
            this.biXAxisLabelsOneLine.Text = "One Line";
            // 
            // biXAxisLabelsTwoLines
            // 
            this.biXAxisLabelsTwoLines.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisLabelsTwoLines.Image")));
            this.biXAxisLabelsTwoLines.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisLabelsTwoLines.ImagePaddingHorizontal = 8;
            this.biXAxisLabelsTwoLines.Name = "biXAxisLabelsTwoLines";
            this.biXAxisLabelsTwoLines.PopupPositionAdjusted = false;
            this.biXAxisLabelsTwoLines.Text = "Two Lines";
            // 
            // biXAxisTicks
            // 
            this.biXAxisTicks.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisTicks.Image")));
            this.biXAxisTicks.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisTicks.ImagePaddingHorizontal = 8;
            this.biXAxisTicks.Name = "biXAxisTicks";
            this.biXAxisTicks.PopupPositionAdjusted = false;
            this.biXAxisTicks.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biXAxisTicksNone,
            this.biXAxisTicksMajor,
            this.biXAxisTicksMinor});
            this.biXAxisTicks.Text = "Ticks";
            // 
            // biXAxisTicksNone
            // 
            this.biXAxisTicksNone.BeginGroup = true;
            this.biXAxisTicksNone.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisTicksNone.Image")));
            this.biXAxisTicksNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisTicksNone.ImagePaddingHorizontal = 8;
            this.biXAxisTicksNone.Name = "biXAxisTicksNone";
            this.biXAxisTicksNone.PopupPositionAdjusted = false;
            this.biXAxisTicksNone.Text = "None";
            // 
            // biXAxisTicksMajor
            // 
            this.biXAxisTicksMajor.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisTicksMajor.Image")));
            this.biXAxisTicksMajor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisTicksMajor.ImagePaddingHorizontal = 8;
            this.biXAxisTicksMajor.Name = "biXAxisTicksMajor";
            this.biXAxisTicksMajor.PopupPositionAdjusted = false;
            this.biXAxisTicksMajor.Text = "Major";
            // 
            // biXAxisTicksMinor
            // 
            this.biXAxisTicksMinor.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisTicksMinor.Image")));
            this.biXAxisTicksMinor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisTicksMinor.ImagePaddingHorizontal = 8;
            this.biXAxisTicksMinor.Name = "biXAxisTicksMinor";
            this.biXAxisTicksMinor.PopupPositionAdjusted = false;
            this.biXAxisTicksMinor.Text = "Minor";
            // 
            // biXAxisArrowStyle
            // 
            this.biXAxisArrowStyle.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisArrowStyle.Image")));
            this.biXAxisArrowStyle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisArrowStyle.ImagePaddingHorizontal = 8;
            this.biXAxisArrowStyle.Name = "biXAxisArrowStyle";
            this.biXAxisArrowStyle.PopupPositionAdjusted = false;
            this.biXAxisArrowStyle.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biXAxisArrowStyleNone,
            this.biXAxisArrowStyleLines,
            this.biXAxisArrowStyleTriangle});
            this.biXAxisArrowStyle.Text = "Arrow Style";
            // 
            // biXAxisArrowStyleNone
            // 
            this.biXAxisArrowStyleNone.BeginGroup = true;
            this.biXAxisArrowStyleNone.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisArrowStyleNone.Image")));
            this.biXAxisArrowStyleNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisArrowStyleNone.ImagePaddingHorizontal = 8;
            this.biXAxisArrowStyleNone.Name = "biXAxisArrowStyleNone";
            this.biXAxisArrowStyleNone.PopupPositionAdjusted = false;
            this.biXAxisArrowStyleNone.Text = "None";
            // 
            // biXAxisArrowStyleLines
            // 
            this.biXAxisArrowStyleLines.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisArrowStyleLines.Image")));
            this.biXAxisArrowStyleLines.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisArrowStyleLines.ImagePaddingHorizontal = 8;
            this.biXAxisArrowStyleLines.Name = "biXAxisArrowStyleLines";
            this.biXAxisArrowStyleLines.PopupPositionAdjusted = false;
            this.biXAxisArrowStyleLines.Text = "Lines";
            // 
            // biXAxisArrowStyleTriangle
            // 
            this.biXAxisArrowStyleTriangle.Image = ((System.Drawing.Image)(resources.GetObject("biXAxisArrowStyleTriangle.Image")));
            this.biXAxisArrowStyleTriangle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXAxisArrowStyleTriangle.ImagePaddingHorizontal = 8;
            this.biXAxisArrowStyleTriangle.Name = "biXAxisArrowStyleTriangle";
            this.biXAxisArrowStyleTriangle.PopupPositionAdjusted = false;
            this.biXAxisArrowStyleTriangle.Text = "Triangle";
            // 
            // biAxesXTopAxis
            // 
            this.biAxesXTopAxis.Image = ((System.Drawing.Image)(resources.GetObject("biAxesXTopAxis.Image")));
            this.biAxesXTopAxis.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biAxesXTopAxis.ImagePaddingHorizontal = 8;
            this.biAxesXTopAxis.Name = "biAxesXTopAxis";
            this.biAxesXTopAxis.PopupPositionAdjusted = false;
            this.biAxesXTopAxis.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biXTopAxisVisible,
            this.biXTopAxisLabel,
            this.biXTopAxisTicks,
            this.biXTopAxisArrowStyle});
            this.biAxesXTopAxis.Text = "X Top Axis";
            // 
            // biXTopAxisVisible
            // 
            this.biXTopAxisVisible.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisVisible.Image")));
            this.biXTopAxisVisible.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisVisible.ImagePaddingHorizontal = 8;
            this.biXTopAxisVisible.Name = "biXTopAxisVisible";
            this.biXTopAxisVisible.PopupPositionAdjusted = false;
            this.biXTopAxisVisible.PressedImage = ((System.Drawing.Image)(resources.GetObject("biXTopAxisVisible.PressedImage")));
            this.biXTopAxisVisible.Text = "Visible";
            // 
            // biXTopAxisLabel
            // 
            this.biXTopAxisLabel.BeginGroup = true;
            this.biXTopAxisLabel.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisLabel.Image")));
            this.biXTopAxisLabel.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisLabel.ImagePaddingHorizontal = 8;
            this.biXTopAxisLabel.Name = "biXTopAxisLabel";
            this.biXTopAxisLabel.PopupPositionAdjusted = false;
            this.biXTopAxisLabel.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biXTopAxisLabelsNone,
            this.biXTopAxisLabelsOneLine,
            this.biXTopAxisLabelsTwoLines});
            this.biXTopAxisLabel.Text = "Label Placement";
            // 
            // biXTopAxisLabelsNone
            // 
            this.biXTopAxisLabelsNone.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisLabelsNone.Image")));
            this.biXTopAxisLabelsNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisLabelsNone.ImagePaddingHorizontal = 8;
            this.biXTopAxisLabelsNone.Name = "biXTopAxisLabelsNone";
            this.biXTopAxisLabelsNone.PopupPositionAdjusted = false;
            this.biXTopAxisLabelsNone.Text = "None";
            // 
            // biXTopAxisLabelsOneLine
            // 
            this.biXTopAxisLabelsOneLine.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisLabelsOneLine.Image")));
            this.biXTopAxisLabelsOneLine.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisLabelsOneLine.ImagePaddingHorizontal = 8;
            this.biXTopAxisLabelsOneLine.Name = "biXTopAxisLabelsOneLine";
            this.biXTopAxisLabelsOneLine.PopupPositionAdjusted = false;
            this.biXTopAxisLabelsOneLine.Text = "One Line";
            // 
            // biXTopAxisLabelsTwoLines
            // 
            this.biXTopAxisLabelsTwoLines.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisLabelsTwoLines.Image")));
            this.biXTopAxisLabelsTwoLines.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisLabelsTwoLines.ImagePaddingHorizontal = 8;
            this.biXTopAxisLabelsTwoLines.Name = "biXTopAxisLabelsTwoLines";
            this.biXTopAxisLabelsTwoLines.PopupPositionAdjusted = false;
            this.biXTopAxisLabelsTwoLines.Text = "Two Lines";
            // 
            // biXTopAxisTicks
            // 
            this.biXTopAxisTicks.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisTicks.Image")));
            this.biXTopAxisTicks.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisTicks.ImagePaddingHorizontal = 8;
            this.biXTopAxisTicks.Name = "biXTopAxisTicks";
            this.biXTopAxisTicks.PopupPositionAdjusted = false;
            this.biXTopAxisTicks.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biXTopAxisTicksNone,
            this.biXTopAxisTicksMajor,
            this.biXTopAxisTicksMinor});
            this.biXTopAxisTicks.Text = "Ticks";
            // 
            // biXTopAxisTicksNone
            // 
            this.biXTopAxisTicksNone.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisTicksNone.Image")));
            this.biXTopAxisTicksNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisTicksNone.ImagePaddingHorizontal = 8;
            this.biXTopAxisTicksNone.Name = "biXTopAxisTicksNone";
            this.biXTopAxisTicksNone.PopupPositionAdjusted = false;
            this.biXTopAxisTicksNone.Text = "None";
            // 
            // biXTopAxisTicksMajor
            // 
            this.biXTopAxisTicksMajor.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisTicksMajor.Image")));
            this.biXTopAxisTicksMajor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisTicksMajor.ImagePaddingHorizontal = 8;
            this.biXTopAxisTicksMajor.Name = "biXTopAxisTicksMajor";
            this.biXTopAxisTicksMajor.PopupPositionAdjusted = false;
            this.biXTopAxisTicksMajor.Text = "Major";
            // 
            // biXTopAxisTicksMinor
            // 
            this.biXTopAxisTicksMinor.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisTicksMinor.Image")));
            this.biXTopAxisTicksMinor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisTicksMinor.ImagePaddingHorizontal = 8;
            this.biXTopAxisTicksMinor.Name = "biXTopAxisTicksMinor";
            this.biXTopAxisTicksMinor.PopupPositionAdjusted = false;
            this.biXTopAxisTicksMinor.Text = "Minor";
            // 
            // biXTopAxisArrowStyle
            // 
            this.biXTopAxisArrowStyle.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisArrowStyle.Image")));
            this.biXTopAxisArrowStyle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisArrowStyle.ImagePaddingHorizontal = 8;
            this.biXTopAxisArrowStyle.Name = "biXTopAxisArrowStyle";
            this.biXTopAxisArrowStyle.PopupPositionAdjusted = false;
            this.biXTopAxisArrowStyle.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biXTopAxisArrowStyleNone,
            this.biXTopAxisArrowStyleLines,
            this.biXTopAxisArrowStyleTriangle});
            this.biXTopAxisArrowStyle.Text = "Arrow Style";
            // 
            // biXTopAxisArrowStyleNone
            // 
            this.biXTopAxisArrowStyleNone.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisArrowStyleNone.Image")));
            this.biXTopAxisArrowStyleNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisArrowStyleNone.ImagePaddingHorizontal = 8;
            this.biXTopAxisArrowStyleNone.Name = "biXTopAxisArrowStyleNone";
            this.biXTopAxisArrowStyleNone.PopupPositionAdjusted = false;
            this.biXTopAxisArrowStyleNone.Text = "None";
            // 
            // biXTopAxisArrowStyleLines
            // 
            this.biXTopAxisArrowStyleLines.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisArrowStyleLines.Image")));
            this.biXTopAxisArrowStyleLines.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisArrowStyleLines.ImagePaddingHorizontal = 8;
            this.biXTopAxisArrowStyleLines.Name = "biXTopAxisArrowStyleLines";
            this.biXTopAxisArrowStyleLines.PopupPositionAdjusted = false;
            this.biXTopAxisArrowStyleLines.Text = "Lines";
            // 
            // biXTopAxisArrowStyleTriangle
            // 
            this.biXTopAxisArrowStyleTriangle.Image = ((System.Drawing.Image)(resources.GetObject("biXTopAxisArrowStyleTriangle.Image")));
            this.biXTopAxisArrowStyleTriangle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biXTopAxisArrowStyleTriangle.ImagePaddingHorizontal = 8;
            this.biXTopAxisArrowStyleTriangle.Name = "biXTopAxisArrowStyleTriangle";
            this.biXTopAxisArrowStyleTriangle.PopupPositionAdjusted = false;
            this.biXTopAxisArrowStyleTriangle.Text = "Triangle";
            // 
            // biAxesYAxis
            // 
            this.biAxesYAxis.Image = ((System.Drawing.Image)(resources.GetObject("biAxesYAxis.Image")));
            this.biAxesYAxis.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biAxesYAxis.ImagePaddingHorizontal = 8;
            this.biAxesYAxis.Name = "biAxesYAxis";
            this.biAxesYAxis.PopupPositionAdjusted = false;
            this.biAxesYAxis.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biYAxisVisible,
            this.biYAxesYAxisLabel,
            this.biYAxesYAxisTicks,
            this.biYAxisArrowStyle});
            this.biAxesYAxis.Text = "Y Axis";
            // 
            // biYAxisVisible
            // 
            this.biYAxisVisible.Image = ((System.Drawing.Image)(resources.GetObject("biYAxisVisible.Image")));
            this.biYAxisVisible.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxisVisible.ImagePaddingHorizontal = 8;
            this.biYAxisVisible.Name = "biYAxisVisible";
            this.biYAxisVisible.PopupPositionAdjusted = false;
            this.biYAxisVisible.PressedImage = ((System.Drawing.Image)(resources.GetObject("biYAxisVisible.PressedImage")));
            this.biYAxisVisible.Text = "Visible";
            // 
            // biYAxesYAxisLabel
            // 
            this.biYAxesYAxisLabel.BeginGroup = true;
            this.biYAxesYAxisLabel.Image = ((System.Drawing.Image)(resources.GetObject("biYAxesYAxisLabel.Image")));
            this.biYAxesYAxisLabel.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxesYAxisLabel.ImagePaddingHorizontal = 8;
            this.biYAxesYAxisLabel.Name = "biYAxesYAxisLabel";
            this.biYAxesYAxisLabel.PopupPositionAdjusted = false;
            this.biYAxesYAxisLabel.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biYAxisLabelsNone,
            this.biYAxisLabelsOneLine,
            this.biYAxisLabelsTwoLines});
            this.biYAxesYAxisLabel.Text = "Label Placement";
            // 
            // biYAxisLabelsNone
            // 
            this.biYAxisLabelsNone.Image = ((System.Drawing.Image)(resources.GetObject("biYAxisLabelsNone.Image")));
            this.biYAxisLabelsNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxisLabelsNone.ImagePaddingHorizontal = 8;
            this.biYAxisLabelsNone.Name = "biYAxisLabelsNone";
            this.biYAxisLabelsNone.PopupPositionAdjusted = false;
            this.biYAxisLabelsNone.Text = "None";
            // 
            // biYAxisLabelsOneLine
            // 
            this.biYAxisLabelsOneLine.Image = ((System.Drawing.Image)(resources.GetObject("biYAxisLabelsOneLine.Image")));
            this.biYAxisLabelsOneLine.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxisLabelsOneLine.ImagePaddingHorizontal = 8;
            this.biYAxisLabelsOneLine.Name = "biYAxisLabelsOneLine";
            this.biYAxisLabelsOneLine.PopupPositionAdjusted = false;
            this.biYAxisLabelsOneLine.Text = "One Line";
            // 
            // biYAxisLabelsTwoLines
            // 
            this.biYAxisLabelsTwoLines.Image = ((System.Drawing.Image)(resources.GetObject("biYAxisLabelsTwoLines.Image")));
            this.biYAxisLabelsTwoLines.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxisLabelsTwoLines.ImagePaddingHorizontal = 8;
            this.biYAxisLabelsTwoLines.Name = "biYAxisLabelsTwoLines";
            this.biYAxisLabelsTwoLines.PopupPositionAdjusted = false;
            this.biYAxisLabelsTwoLines.Text = "Two Lines";
            // 
            // biYAxesYAxisTicks
            // 
            this.biYAxesYAxisTicks.Image = ((System.Drawing.Image)(resources.GetObject("biYAxesYAxisTicks.Image")));
            this.biYAxesYAxisTicks.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxesYAxisTicks.ImagePaddingHorizontal = 8;
            this.biYAxesYAxisTicks.Name = "biYAxesYAxisTicks";
            this.biYAxesYAxisTicks.PopupPositionAdjusted = false;
            this.biYAxesYAxisTicks.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biYAxisTicksNone,
            this.biYAxisTicksMajor,
            this.biYAxisTicksMinor});
            this.biYAxesYAxisTicks.Text = "Ticks";
            // 
            // biYAxisTicksNone
            // 
            this.biYAxisTicksNone.Image = ((System.Drawing.Image)(resources.GetObject("biYAxisTicksNone.Image")));
            this.biYAxisTicksNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxisTicksNone.ImagePaddingHorizontal = 8;
            this.biYAxisTicksNone.Name = "biYAxisTicksNone";
            this.biYAxisTicksNone.PopupPositionAdjusted = false;
            this.biYAxisTicksNone.Text = "None";
            // 
            // biYAxisTicksMajor
            // 
            this.biYAxisTicksMajor.Image = ((System.Drawing.Image)(resources.GetObject("biYAxisTicksMajor.Image")));
            this.biYAxisTicksMajor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxisTicksMajor.ImagePaddingHorizontal = 8;
            this.biYAxisTicksMajor.Name = "biYAxisTicksMajor";
            this.biYAxisTicksMajor.PopupPositionAdjusted = false;
            this.biYAxisTicksMajor.Text = "Major";
            // 
            // biYAxisTicksMinor
            // 
            this.biYAxisTicksMinor.Image = ((System.Drawing.Image)(resources.GetObject("biYAxisTicksMinor.Image")));
            this.biYAxisTicksMinor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxisTicksMinor.ImagePaddingHorizontal = 8;
            this.biYAxisTicksMinor.Name = "biYAxisTicksMinor";
            this.biYAxisTicksMinor.PopupPositionAdjusted = false;
            this.biYAxisTicksMinor.Text = "Minor";
            // 
            // biYAxisArrowStyle
            // 
            this.biYAxisArrowStyle.Image = ((System.Drawing.Image)(resources.GetObject("biYAxisArrowStyle.Image")));
            this.biYAxisArrowStyle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxisArrowStyle.ImagePaddingHorizontal = 8;
            this.biYAxisArrowStyle.Name = "biYAxisArrowStyle";
            this.biYAxisArrowStyle.PopupPositionAdjusted = false;
            this.biYAxisArrowStyle.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biYAxisArrowStyleNone,
            this.biYAxisArrowStyleLines,
            this.biYAxisArrowStyleTriangle});
            this.biYAxisArrowStyle.Text = "Arrow Style";
            // 
            // biYAxisArrowStyleNone
            // 
            this.biYAxisArrowStyleNone.Image = ((System.Drawing.Image)(resources.GetObject("biYAxisArrowStyleNone.Image")));
            this.biYAxisArrowStyleNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxisArrowStyleNone.ImagePaddingHorizontal = 8;
            this.biYAxisArrowStyleNone.Name = "biYAxisArrowStyleNone";
            this.biYAxisArrowStyleNone.PopupPositionAdjusted = false;
            this.biYAxisArrowStyleNone.Text = "None";
            // 
            // biYAxisArrowStyleLines
            // 
            this.biYAxisArrowStyleLines.Image = ((System.Drawing.Image)(resources.GetObject("biYAxisArrowStyleLines.Image")));
            this.biYAxisArrowStyleLines.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxisArrowStyleLines.ImagePaddingHorizontal = 8;
            this.biYAxisArrowStyleLines.Name = "biYAxisArrowStyleLines";
            this.biYAxisArrowStyleLines.PopupPositionAdjusted = false;
            this.biYAxisArrowStyleLines.Text = "Lines";
            // 
            // biYAxisArrowStyleTriangle
            // 
            this.biYAxisArrowStyleTriangle.Image = ((System.Drawing.Image)(resources.GetObject("biYAxisArrowStyleTriangle.Image")));
            this.biYAxisArrowStyleTriangle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYAxisArrowStyleTriangle.ImagePaddingHorizontal = 8;
            this.biYAxisArrowStyleTriangle.Name = "biYAxisArrowStyleTriangle";
            this.biYAxisArrowStyleTriangle.PopupPositionAdjusted = false;
            this.biYAxisArrowStyleTriangle.Text = "Triangle";
            // 
            // biAxesYRightAxis
            // 
            this.biAxesYRightAxis.Image = ((System.Drawing.Image)(resources.GetObject("biAxesYRightAxis.Image")));
            this.biAxesYRightAxis.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biAxesYRightAxis.ImagePaddingHorizontal = 8;
            this.biAxesYRightAxis.Name = "biAxesYRightAxis";
            this.biAxesYRightAxis.PopupPositionAdjusted = false;
            this.biAxesYRightAxis.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biYRightAxisVisible,
            this.biYRightAxisLabel,
            this.biYRightAxisTicks,
            this.biYRightAxisArrowStyle});
            this.biAxesYRightAxis.Text = "Y Right Axis";
            // 
            // biYRightAxisVisible
            // 
            this.biYRightAxisVisible.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisVisible.Image")));
            this.biYRightAxisVisible.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisVisible.ImagePaddingHorizontal = 8;
            this.biYRightAxisVisible.Name = "biYRightAxisVisible";
            this.biYRightAxisVisible.PopupPositionAdjusted = false;
            this.biYRightAxisVisible.PressedImage = ((System.Drawing.Image)(resources.GetObject("biYRightAxisVisible.PressedImage")));
            this.biYRightAxisVisible.Text = "Visible";
            // 
            // biYRightAxisLabel
            // 
            this.biYRightAxisLabel.BeginGroup = true;
            this.biYRightAxisLabel.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisLabel.Image")));
            this.biYRightAxisLabel.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisLabel.ImagePaddingHorizontal = 8;
            this.biYRightAxisLabel.Name = "biYRightAxisLabel";
            this.biYRightAxisLabel.PopupPositionAdjusted = false;
            this.biYRightAxisLabel.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biYRightAxisLabelsNone,
            this.biYRightAxisLabelsOneLine,
            this.biYRightAxisLabelsTwoLines});
            this.biYRightAxisLabel.Text = "Label Placement";
            // 
            // biYRightAxisLabelsNone
            // 
            this.biYRightAxisLabelsNone.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisLabelsNone.Image")));
            this.biYRightAxisLabelsNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisLabelsNone.ImagePaddingHorizontal = 8;
            this.biYRightAxisLabelsNone.Name = "biYRightAxisLabelsNone";
            this.biYRightAxisLabelsNone.PopupPositionAdjusted = false;
            this.biYRightAxisLabelsNone.Text = "None";
            // 
            // biYRightAxisLabelsOneLine
            // 
            this.biYRightAxisLabelsOneLine.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisLabelsOneLine.Image")));
            this.biYRightAxisLabelsOneLine.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisLabelsOneLine.ImagePaddingHorizontal = 8;
            this.biYRightAxisLabelsOneLine.Name = "biYRightAxisLabelsOneLine";
            this.biYRightAxisLabelsOneLine.PopupPositionAdjusted = false;
            this.biYRightAxisLabelsOneLine.Text = "One Line";
            // 
            // biYRightAxisLabelsTwoLines
            // 
            this.biYRightAxisLabelsTwoLines.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisLabelsTwoLines.Image")));
            this.biYRightAxisLabelsTwoLines.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisLabelsTwoLines.ImagePaddingHorizontal = 8;
            this.biYRightAxisLabelsTwoLines.Name = "biYRightAxisLabelsTwoLines";
            this.biYRightAxisLabelsTwoLines.PopupPositionAdjusted = false;
            this.biYRightAxisLabelsTwoLines.Text = "Two Lines";
            // 
            // biYRightAxisTicks
            // 
            this.biYRightAxisTicks.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisTicks.Image")));
            this.biYRightAxisTicks.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisTicks.ImagePaddingHorizontal = 8;
            this.biYRightAxisTicks.Name = "biYRightAxisTicks";
            this.biYRightAxisTicks.PopupPositionAdjusted = false;
            this.biYRightAxisTicks.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biYRightAxisTicksNone,
            this.biYRightAxisTicksMajor,
            this.biYRightAxisTicksMinor});
            this.biYRightAxisTicks.Text = "Ticks";
            // 
            // biYRightAxisTicksNone
            // 
            this.biYRightAxisTicksNone.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisTicksNone.Image")));
            this.biYRightAxisTicksNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisTicksNone.ImagePaddingHorizontal = 8;
            this.biYRightAxisTicksNone.Name = "biYRightAxisTicksNone";
            this.biYRightAxisTicksNone.PopupPositionAdjusted = false;
            this.biYRightAxisTicksNone.Text = "None";
            // 
            // biYRightAxisTicksMajor
            // 
            this.biYRightAxisTicksMajor.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisTicksMajor.Image")));
            this.biYRightAxisTicksMajor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisTicksMajor.ImagePaddingHorizontal = 8;
            this.biYRightAxisTicksMajor.Name = "biYRightAxisTicksMajor";
            this.biYRightAxisTicksMajor.PopupPositionAdjusted = false;
            this.biYRightAxisTicksMajor.Text = "Major";
            // 
            // biYRightAxisTicksMinor
            // 
            this.biYRightAxisTicksMinor.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisTicksMinor.Image")));
            this.biYRightAxisTicksMinor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisTicksMinor.ImagePaddingHorizontal = 8;
            this.biYRightAxisTicksMinor.Name = "biYRightAxisTicksMinor";
            this.biYRightAxisTicksMinor.PopupPositionAdjusted = false;
            this.biYRightAxisTicksMinor.Text = "Minor";
            // 
            // biYRightAxisArrowStyle
            // 
            this.biYRightAxisArrowStyle.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisArrowStyle.Image")));
            this.biYRightAxisArrowStyle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisArrowStyle.ImagePaddingHorizontal = 8;
            this.biYRightAxisArrowStyle.Name = "biYRightAxisArrowStyle";
            this.biYRightAxisArrowStyle.PopupPositionAdjusted = false;
            this.biYRightAxisArrowStyle.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biYRightAxisArrowStyleNone,
            this.biYRightAxisArrowStyleLines,
            this.biYRightAxisArrowStyleTriangle});
            this.biYRightAxisArrowStyle.Text = "Arrow Style";
            // 
            // biYRightAxisArrowStyleNone
            // 
            this.biYRightAxisArrowStyleNone.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisArrowStyleNone.Image")));
            this.biYRightAxisArrowStyleNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisArrowStyleNone.ImagePaddingHorizontal = 8;
            this.biYRightAxisArrowStyleNone.Name = "biYRightAxisArrowStyleNone";
            this.biYRightAxisArrowStyleNone.PopupPositionAdjusted = false;
            this.biYRightAxisArrowStyleNone.Text = "None";
            // 
            // biYRightAxisArrowStyleLines
            // 
            this.biYRightAxisArrowStyleLines.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisArrowStyleLines.Image")));
            this.biYRightAxisArrowStyleLines.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisArrowStyleLines.ImagePaddingHorizontal = 8;
            this.biYRightAxisArrowStyleLines.Name = "biYRightAxisArrowStyleLines";
            this.biYRightAxisArrowStyleLines.PopupPositionAdjusted = false;
            this.biYRightAxisArrowStyleLines.Text = "Lines";
            // 
            // biYRightAxisArrowStyleTriangle
            // 
            this.biYRightAxisArrowStyleTriangle.Image = ((System.Drawing.Image)(resources.GetObject("biYRightAxisArrowStyleTriangle.Image")));
            this.biYRightAxisArrowStyleTriangle.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biYRightAxisArrowStyleTriangle.ImagePaddingHorizontal = 8;
            this.biYRightAxisArrowStyleTriangle.Name = "biYRightAxisArrowStyleTriangle";
            this.biYRightAxisArrowStyleTriangle.PopupPositionAdjusted = false;
            this.biYRightAxisArrowStyleTriangle.Text = "Triangle";
            // 
            // biAxesReverseHorizontal
            // 
            this.biAxesReverseHorizontal.BeginGroup = true;
            this.biAxesReverseHorizontal.Image = ((System.Drawing.Image)(resources.GetObject("biAxesReverseHorizontal.Image")));
            this.biAxesReverseHorizontal.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biAxesReverseHorizontal.ImagePaddingHorizontal = 8;
            this.biAxesReverseHorizontal.Name = "biAxesReverseHorizontal";
            this.biAxesReverseHorizontal.PopupPositionAdjusted = false;
            this.biAxesReverseHorizontal.PressedImage = ((System.Drawing.Image)(resources.GetObject("biAxesReverseHorizontal.PressedImage")));
            this.biAxesReverseHorizontal.Text = "Reverse Horizontal";
            // 
            // biAxesReverseVertical
            // 
            this.biAxesReverseVertical.Image = ((System.Drawing.Image)(resources.GetObject("biAxesReverseVertical.Image")));
            this.biAxesReverseVertical.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biAxesReverseVertical.ImagePaddingHorizontal = 8;
            this.biAxesReverseVertical.Name = "biAxesReverseVertical";
            this.biAxesReverseVertical.PopupPositionAdjusted = false;
            this.biAxesReverseVertical.PressedImage = ((System.Drawing.Image)(resources.GetObject("biAxesReverseVertical.PressedImage")));
            this.biAxesReverseVertical.Text = "Reverse Vertical";
            // 
            // biGridLines
            // 
            this.biGridLines.AutoExpandOnClick = true;
            this.biGridLines.Image = ((System.Drawing.Image)(resources.GetObject("biGridLines.Image")));
            this.biGridLines.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biGridLines.ImagePaddingHorizontal = 8;
            this.biGridLines.ImagePaddingVertical = 4;
            this.biGridLines.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biGridLines.Name = "biGridLines";
            this.biGridLines.PopupPositionAdjusted = false;
            this.biGridLines.RibbonWordWrap = false;
            this.biGridLines.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biGridLinesVertical,
            this.biGridLinesHorizontal});
            this.biGridLines.SubItemsExpandWidth = 14;
            this.biGridLines.Text = "Grid Lines";
            // 
            // biGridLinesVertical
            // 
            this.biGridLinesVertical.AutoExpandOnClick = true;
            this.biGridLinesVertical.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biGridLinesVertical.Image = ((System.Drawing.Image)(resources.GetObject("biGridLinesVertical.Image")));
            this.biGridLinesVertical.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biGridLinesVertical.ImagePaddingHorizontal = 8;
            this.biGridLinesVertical.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biGridLinesVertical.Name = "biGridLinesVertical";
            this.biGridLinesVertical.PopupPositionAdjusted = false;
            this.biGridLinesVertical.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biGridLinesVerticalNone,
            this.biGridLinesVerticalMajor,
            this.biGridLinesVerticalMinor,
            this.biGridLinesVerticalMajorMinor});
            this.biGridLinesVertical.SubItemsExpandWidth = 14;
            this.biGridLinesVertical.Text = "Grid Lines Vertical";
            // 
            // biGridLinesVerticalNone
            // 
            this.biGridLinesVerticalNone.Checked = true;
            this.biGridLinesVerticalNone.Image = ((System.Drawing.Image)(resources.GetObject("biGridLinesVerticalNone.Image")));
            this.biGridLinesVerticalNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biGridLinesVerticalNone.ImagePaddingHorizontal = 8;
            this.biGridLinesVerticalNone.Name = "biGridLinesVerticalNone";
            this.biGridLinesVerticalNone.PopupPositionAdjusted = false;
            this.biGridLinesVerticalNone.Text = "<b>None</b>\r\n<br>Do not display Vertical Gridlines</br>";
            // 
            // biGridLinesVerticalMajor
            // 
            this.biGridLinesVerticalMajor.Image = ((System.Drawing.Image)(resources.GetObject("biGridLinesVerticalMajor.Image")));
            this.biGridLinesVerticalMajor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biGridLinesVerticalMajor.ImagePaddingHorizontal = 8;
            this.biGridLinesVerticalMajor.Name = "biGridLinesVerticalMajor";
            this.biGridLinesVerticalMajor.PopupPositionAdjusted = false;
            this.biGridLinesVerticalMajor.Text = "<b>Major</b>\r\n<br>Display Vertical Gridlines for Major units</br>";
            // 
            // biGridLinesVerticalMinor
            // 
            this.biGridLinesVerticalMinor.Image = ((System.Drawing.Image)(resources.GetObject("biGridLinesVerticalMinor.Image")));
            this.biGridLinesVerticalMinor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biGridLinesVerticalMinor.ImagePaddingHorizontal = 8;
            this.biGridLinesVerticalMinor.Name = "biGridLinesVerticalMinor";
            this.biGridLinesVerticalMinor.PopupPositionAdjusted = false;
            this.biGridLinesVerticalMinor.Text = "<b>Minor</b>\r\n<br>Display Vertical Gridlines for Minor units</br>";
            // 
            // biGridLinesVerticalMajorMinor
            // 
            this.biGridLinesVerticalMajorMinor.Image = ((System.Drawing.Image)(resources.GetObject("biGridLinesVerticalMajorMinor.Image")));
            this.biGridLinesVerticalMajorMinor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biGridLinesVerticalMajorMinor.ImagePaddingHorizontal = 8;
            this.biGridLinesVerticalMajorMinor.Name = "biGridLinesVerticalMajorMinor";
            this.biGridLinesVerticalMajorMinor.PopupPositionAdjusted = false;
            this.biGridLinesVerticalMajorMinor.Text = "<b>Major && Minor Gridlines</b>\r\n<br>Display Vertical Gridlines for Major and Minor" +
                " units</br>";
            // 
            // biGridLinesHorizontal
            // 
            this.biGridLinesHorizontal.AutoExpandOnClick = true;
            this.biGridLinesHorizontal.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biGridLinesHorizontal.Image = ((System.Drawing.Image)(resources.GetObject("biGridLinesHorizontal.Image")));
            this.biGridLinesHorizontal.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biGridLinesHorizontal.ImagePaddingHorizontal = 8;
            this.biGridLinesHorizontal.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biGridLinesHorizontal.Name = "biGridLinesHorizontal";
            this.biGridLinesHorizontal.PopupPositionAdjusted = false;
            this.biGridLinesHorizontal.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biGridLinesHorizontalNone,
            this.biGridLinesHorizontalMajor,
            this.biGridLinesHorizontalMinor,
            this.biGridLinesHorizontalMajorMinor});
            this.biGridLinesHorizontal.SubItemsExpandWidth = 14;
            this.biGridLinesHorizontal.Text = "Grid Lines Horizontal";
            // 
            // biGridLinesHorizontalNone
            // 
            this.biGridLinesHorizontalNone.Checked = true;
            this.biGridLinesHorizontalNone.Image = ((System.Drawing.Image)(resources.GetObject("biGridLinesHorizontalNone.Image")));
            this.biGridLinesHorizontalNone.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biGridLinesHorizontalNone.ImagePaddingHorizontal = 8;
            this.biGridLinesHorizontalNone.Name = "biGridLinesHorizontalNone";
            this.biGridLinesHorizontalNone.PopupPositionAdjusted = false;
            this.biGridLinesHorizontalNone.Text = "<b>None</b>\r\n<br>Do not display Horizontal Grirdlines</br>";
            // 
            // biGridLinesHorizontalMajor
            // 
            this.biGridLinesHorizontalMajor.Image = ((System.Drawing.Image)(resources.GetObject("biGridLinesHorizontalMajor.Image")));
            this.biGridLinesHorizontalMajor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biGridLinesHorizontalMajor.ImagePaddingHorizontal = 8;
            this.biGridLinesHorizontalMajor.Name = "biGridLinesHorizontalMajor";
            this.biGridLinesHorizontalMajor.PopupPositionAdjusted = false;
            this.biGridLinesHorizontalMajor.Text = "<b>Major</b>\r\n<br>Display Horizontal Gridlines for Major units</br>";
            // 
            // biGridLinesHorizontalMinor
            // 
            this.biGridLinesHorizontalMinor.Image = ((System.Drawing.Image)(resources.GetObject("biGridLinesHorizontalMinor.Image")));
            this.biGridLinesHorizontalMinor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biGridLinesHorizontalMinor.ImagePaddingHorizontal = 8;
            this.biGridLinesHorizontalMinor.Name = "biGridLinesHorizontalMinor";
            this.biGridLinesHorizontalMinor.PopupPositionAdjusted = false;
            this.biGridLinesHorizontalMinor.Text = "<b>Minor</b>\r\n<br>Display Horizontal Gridlines for Minor units</br>";
            // 
            // biGridLinesHorizontalMajorMinor
            // 
            this.biGridLinesHorizontalMajorMinor.Image = ((System.Drawing.Image)(resources.GetObject("biGridLinesHorizontalMajorMinor.Image")));
            this.biGridLinesHorizontalMajorMinor.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biGridLinesHorizontalMajorMinor.ImagePaddingHorizontal = 8;
            this.biGridLinesHorizontalMajorMinor.Name = "biGridLinesHorizontalMajorMinor";
            this.biGridLinesHorizontalMajorMinor.PopupPositionAdjusted = false;
            this.biGridLinesHorizontalMajorMinor.Text = "<b>Major && Minor Gridlines</b>\r\n<br>Display Horizontal Gridlines for Major and Min" +
                "or units</br>";
            // 
            // ribbonBarLabels
            // 
            this.ribbonBarLabels.AutoOverflowEnabled = true;
            this.ribbonBarLabels.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biLabels});
            this.ribbonBarLabels.Location = new System.Drawing.Point(100, 4);
            this.ribbonBarLabels.MenuFocus = false;
            this.ribbonBarLabels.Name = "ribbonBarLabels";
            this.ribbonBarLabels.Size = new System.Drawing.Size(101, 102);
            this.ribbonBarLabels.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarLabels.TabIndex = 1;
            this.ribbonBarLabels.Text = "Labels";
            // 
            // biLabels
            // 
            this.biLabels.AutoExpandOnClick = true;
            this.biLabels.Image = ((System.Drawing.Image)(resources.GetObject("biLabels.Image")));
            this.biLabels.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biLabels.ImagePaddingHorizontal = 8;
            this.biLabels.ImagePaddingVertical = 4;
            this.biLabels.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biLabels.Name = "biLabels";
            this.biLabels.PopupPositionAdjusted = false;
            this.biLabels.RibbonWordWrap = false;
            this.biLabels.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biNoneLabels,
            this.biInsideEndLabels,
            this.biInsideBaseLabels,
            this.biCenterLabels,
            this.biOutsideEndLabels,
            this.biOutsideBaseLabels,
            this.biOutsideLabels,
            this.biInsideEndPieLabels,
            this.biCenterPieLabels,
            this.biOutsidePieLabels,
            this.biTwoColumnsPieLabels});
            this.biLabels.SubItemsExpandWidth = 14;
            this.biLabels.Text = "Series Labels";
            // 
            // biNoneLabels
            // 
            this.biNoneLabels.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biNoneLabels.ImagePaddingHorizontal = 8;
            this.biNoneLabels.Name = "biNoneLabels";
            this.biNoneLabels.PopupPositionAdjusted = false;
            this.biNoneLabels.Text = "None";
            // 
            // biInsideEndLabels
            // 
            this.biInsideEndLabels.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biInsideEndLabels.ImagePaddingHorizontal = 8;
            this.biInsideEndLabels.Name = "biInsideEndLabels";
            this.biInsideEndLabels.PopupPositionAdjusted = false;
            this.biInsideEndLabels.Text = "Inside End";
            // 
            // biInsideBaseLabels
            // 
            this.biInsideBaseLabels.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biInsideBaseLabels.ImagePaddingHorizontal = 8;
            this.biInsideBaseLabels.Name = "biInsideBaseLabels";
            this.biInsideBaseLabels.PopupPositionAdjusted = false;
            this.biInsideBaseLabels.Text = "Inside Base";
            // 
            // biCenterLabels
            // 
            this.biCenterLabels.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biCenterLabels.ImagePaddingHorizontal = 8;
            this.biCenterLabels.Name = "biCenterLabels";
            this.biCenterLabels.PopupPositionAdjusted = false;
            this.biCenterLabels.Text = "Center";
            // 
            // biOutsideEndLabels
            // 
            this.biOutsideEndLabels.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biOutsideEndLabels.ImagePaddingHorizontal = 8;
            this.biOutsideEndLabels.Name = "biOutsideEndLabels";
            this.biOutsideEndLabels.PopupPositionAdjusted = false;
            this.biOutsideEndLabels.Text = "Outside End";
            // 
            // biOutsideBaseLabels
            // 
            this.biOutsideBaseLabels.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biOutsideBaseLabels.ImagePaddingHorizontal = 8;
            this.biOutsideBaseLabels.Name = "biOutsideBaseLabels";
            this.biOutsideBaseLabels.PopupPositionAdjusted = false;
            this.biOutsideBaseLabels.Text = "Outside Base";
            // 
            // biOutsideLabels
            // 
            this.biOutsideLabels.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biOutsideLabels.ImagePaddingHorizontal = 8;
            this.biOutsideLabels.Name = "biOutsideLabels";
            this.biOutsideLabels.PopupPositionAdjusted = false;
            this.biOutsideLabels.Text = "Outside";
            // 
            // biInsideEndPieLabels
            // 
            this.biInsideEndPieLabels.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biInsideEndPieLabels.ImagePaddingHorizontal = 8;
            this.biInsideEndPieLabels.Name = "biInsideEndPieLabels";
            this.biInsideEndPieLabels.PopupPositionAdjusted = false;
            this.biInsideEndPieLabels.Text = "Inside End";
            // 
            // biCenterPieLabels
            // 
            this.biCenterPieLabels.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biCenterPieLabels.ImagePaddingHorizontal = 8;
            this.biCenterPieLabels.Name = "biCenterPieLabels";
            this.biCenterPieLabels.PopupPositionAdjusted = false;
            this.biCenterPieLabels.Text = "Center";
            // 
            // biOutsidePieLabels
            // 
            this.biOutsidePieLabels.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biOutsidePieLabels.ImagePaddingHorizontal = 8;
            this.biOutsidePieLabels.Name = "biOutsidePieLabels";
            this.biOutsidePieLabels.PopupPositionAdjusted = false;
            this.biOutsidePieLabels.Text = "Outside";
            // 
            // biTwoColumnsPieLabels
            // 
            this.biTwoColumnsPieLabels.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biTwoColumnsPieLabels.ImagePaddingHorizontal = 8;
            this.biTwoColumnsPieLabels.Name = "biTwoColumnsPieLabels";
            this.biTwoColumnsPieLabels.PopupPositionAdjusted = false;
            this.biTwoColumnsPieLabels.Text = "Two Columns";
            // 
            // ribbonBarChartType
            // 
            this.ribbonBarChartType.AutoOverflowEnabled = true;
            this.ribbonBarChartType.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biChangeType});
            this.ribbonBarChartType.Location = new System.Drawing.Point(3, 4);
            this.ribbonBarChartType.MenuFocus = false;
            this.ribbonBarChartType.Name = "ribbonBarChartType";
            this.ribbonBarChartType.Size = new System.Drawing.Size(91, 102);
            this.ribbonBarChartType.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarChartType.TabIndex = 0;
            this.ribbonBarChartType.Text = "Chart Type";
            // 
            // biChangeType
            // 
            this.biChangeType.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biChangeType.Image = ((System.Drawing.Image)(resources.GetObject("biChangeType.Image")));
            this.biChangeType.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biChangeType.ImagePaddingHorizontal = 8;
            this.biChangeType.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biChangeType.Name = "biChangeType";
            this.biChangeType.PopupPositionAdjusted = false;
            this.biChangeType.RibbonWordWrap = false;
            this.biChangeType.Stretch = true;
            this.biChangeType.SubItemsExpandWidth = 14;
            this.biChangeType.Text = "Change Type";
            // 
            // ribbonBarLegend
            // 
            this.ribbonBarLegend.AutoOverflowEnabled = true;
            this.ribbonBarLegend.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biLegend});
            this.ribbonBarLegend.Location = new System.Drawing.Point(342, 4);
            this.ribbonBarLegend.MenuFocus = false;
            this.ribbonBarLegend.Name = "ribbonBarLegend";
            this.ribbonBarLegend.Size = new System.Drawing.Size(63, 102);
            this.ribbonBarLegend.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarLegend.TabIndex = 4;
            this.ribbonBarLegend.Text = "Legend";
            // 
            // biLegend
            // 
            this.biLegend.AutoExpandOnClick = true;
            this.biLegend.Image = ((System.Drawing.Image)(resources.GetObject("biLegend.Image")));
            this.biLegend.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biLegend.ImagePaddingHorizontal = 8;
            this.biLegend.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biLegend.Name = "biLegend";
            this.biLegend.PopupPositionAdjusted = false;
            this.biLegend.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biLegendHorizontalAlignment,
            this.biLegendVerticalAlignment,
            this.biLegendMarker,
            this.biLegendVisible});
            this.biLegend.SubItemsExpandWidth = 14;
            this.biLegend.Text = "Legend";
            // 
            // biLegendHorizontalAlignment
            // 
            this.biLegendHorizontalAlignment.Image = ((System.Drawing.Image)(resources.GetObject("biLegendHorizontalAlignment.Image")));
            this.biLegendHorizontalAlignment.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biLegendHorizontalAlignment.ImagePaddingHorizontal = 8;
            this.biLegendHorizontalAlignment.Name = "biLegendHorizontalAlignment";
            this.biLegendHorizontalAlignment.PopupPositionAdjusted = false;
            this.biLegendHorizontalAlignment.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biHorAlignmentLeftOutside,
            this.biHorAlignmentLeft,
            this.biHorAlignmentCenter,
            this.biHorAlignmentRight,
            this.biHorAlignmentRightOutside});
            this.biLegendHorizontalAlignment.Text = "Horizontal Alignment";
            // 
            // biHorAlignmentLeftOutside
            // 
            this.biHorAlignmentLeftOutside.Image = ((System.Drawing.Image)(resources.GetObject("biHorAlignmentLeftOutside.Image")));
            this.biHorAlignmentLeftOutside.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biHorAlignmentLeftOutside.ImagePaddingHorizontal = 8;
            this.biHorAlignmentLeftOutside.Name = "biHorAlignmentLeftOutside";
            this.biHorAlignmentLeftOutside.PopupPositionAdjusted = false;
            this.biHorAlignmentLeftOutside.Text = "<b>Show Legend at Left</b>\r\n<br>Show Legend and align left</br>";
            // 
            // biHorAlignmentLeft
            // 
            this.biHorAlignmentLeft.Image = ((System.Drawing.Image)(resources.GetObject("biHorAlignmentLeft.Image")));
            this.biHorAlignmentLeft.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biHorAlignmentLeft.ImagePaddingHorizontal = 8;
            this.biHorAlignmentLeft.Name = "biHorAlignmentLeft";
            this.biHorAlignmentLeft.PopupPositionAdjusted = false;
            this.biHorAlignmentLeft.Text = "<b>Overlay Legend at Left</b><br>Show Legend at left of the chart</br><br>without " +
                "resizing</br>";
            // 
            // biHorAlignmentCenter
            // 
            this.biHorAlignmentCenter.Image = ((System.Drawing.Image)(resources.GetObject("biHorAlignmentCenter.Image")));
            this.biHorAlignmentCenter.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biHorAlignmentCenter.ImagePaddingHorizontal = 8;
            this.biHorAlignmentCenter.Name = "biHorAlignmentCenter";
            this.biHorAlignmentCenter.PopupPositionAdjusted = false;
            this.biHorAlignmentCenter.Text = "<b>Overlay Legend at Center</b><br>Show Legend at center of the chart</br><br>wit" +
                "hout resizing</br>";
            // 
            // biHorAlignmentRight
            // 
            this.biHorAlignmentRight.Image = ((System.Drawing.Image)(resources.GetObject("biHorAlignmentRight.Image")));
            this.biHorAlignmentRight.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biHorAlignmentRight.ImagePaddingHorizontal = 8;
            this.biHorAlignmentRight.Name = "biHorAlignmentRight";
            this.biHorAlignmentRight.PopupPositionAdjusted = false;
            this.biHorAlignmentRight.Text = "<b>Overlay Legend at Right</b><br>Show Legend at right of the chart</br><br>withou" +
                "t resizing</br>";
            // 
            // biHorAlignmentRightOutside
            // 
            this.biHorAlignmentRightOutside.Image = ((System.Drawing.Image)(resources.GetObject("biHorAlignmentRightOutside.Image")));
            this.biHorAlignmentRightOutside.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biHorAlignmentRightOutside.ImagePaddingHorizontal = 8;
            this.biHorAlignmentRightOutside.Name = "biHorAlignmentRightOutside";
            this.biHorAlignmentRightOutside.PopupPositionAdjusted = false;
            this.biHorAlignmentRightOutside.Text = "<b>Show Legend at Right</b><br>Show Legend and align right</br>";
            // 
            // biLegendVerticalAlignment
            // 
            this.biLegendVerticalAlignment.Image = ((System.Drawing.Image)(resources.GetObject("biLegendVerticalAlignment.Image")));
            this.biLegendVerticalAlignment.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biLegendVerticalAlignment.ImagePaddingHorizontal = 8;
            this.biLegendVerticalAlignment.Name = "biLegendVerticalAlignment";
            this.biLegendVerticalAlignment.PopupPositionAdjusted = false;
            this.biLegendVerticalAlignment.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biVertAlignmentTopOutside,
            this.biVertAlignmentTop,
            this.biVertAlignmentCenter,
            this.biVertAlignmentBottom,
            this.biVertAlignmentBottomOutside});
            this.biLegendVerticalAlignment.Text = "Vertical Alignment";
            // 
            // biVertAlignmentTopOutside
            // 
            this.biVertAlignmentTopOutside.Image = ((System.Drawing.Image)(resources.GetObject("biVertAlignmentTopOutside.Image")));
            this.biVertAlignmentTopOutside.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biVertAlignmentTopOutside.ImagePaddingHorizontal = 8;
            this.biVertAlignmentTopOutside.Name = "biVertAlignmentTopOutside";
            this.biVertAlignmentTopOutside.PopupPositionAdjusted = false;
            this.biVertAlignmentTopOutside.Text = "<b>Show Legend at Top</b>\r\n<br>Show Legend and align top</br>";
            // 
            // biVertAlignmentTop
            // 
            this.biVertAlignmentTop.Image = ((System.Drawing.Image)(resources.GetObject("biVertAlignmentTop.Image")));
            this.biVertAlignmentTop.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biVertAlignmentTop.ImagePaddingHorizontal = 8;
            this.biVertAlignmentTop.Name = "biVertAlignmentTop";
            this.biVertAlignmentTop.PopupPositionAdjusted = false;
            this.biVertAlignmentTop.Text = "<b>Overlay Legend at Top</b><br>Show Legend at top of the chart</br><br>without r" +
                "esizing</br>";
            // 
            // biVertAlignmentCenter
            // 
            this.biVertAlignmentCenter.Image = ((System.Drawing.Image)(resources.GetObject("biVertAlignmentCenter.Image")));
            this.biVertAlignmentCenter.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biVertAlignmentCenter.ImagePaddingHorizontal = 8;
            this.biVertAlignmentCenter.Name = "biVertAlignmentCenter";
            this.biVertAlignmentCenter.PopupPositionAdjusted = false;
            this.biVertAlignmentCenter.Text = "<b>Overlay Legend at Center</b><br>Show Legend at center of the chart</br><br>wit" +
                "hout resizing</br>";
            // 
            // biVertAlignmentBottom
            // 
            this.biVertAlignmentBottom.Image = ((System.Drawing.Image)(resources.GetObject("biVertAlignmentBottom.Image")));
            this.biVertAlignmentBottom.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biVertAlignmentBottom.ImagePaddingHorizontal = 8;
            this.biVertAlignmentBottom.Name = "biVertAlignmentBottom";
            this.biVertAlignmentBottom.PopupPositionAdjusted = false;
            this.biVertAlignmentBottom.Text = "<b>Overlay Legend at Bottom</b><br>Show Legend at bottom of the chart</br><br>wit" +
                "hout resizing</br>";
            // 
            // biVertAlignmentBottomOutside
            // 
            this.biVertAlignmentBottomOutside.Image = ((System.Drawing.Image)(resources.GetObject("biVertAlignmentBottomOutside.Image")));
            this.biVertAlignmentBottomOutside.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biVertAlignmentBottomOutside.ImagePaddingHorizontal = 8;
            this.biVertAlignmentBottomOutside.Name = "biVertAlignmentBottomOutside";
            this.biVertAlignmentBottomOutside.PopupPositionAdjusted = false;
            this.biVertAlignmentBottomOutside.Text = "<b>Show Legend at Bottom</b><br>Show Legend and align bottom</br>";
            // 
            // biLegendMarker
            // 
            this.biLegendMarker.Image = ((System.Drawing.Image)(resources.GetObject("biLegendMarker.Image")));
            this.biLegendMarker.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biLegendMarker.ImagePaddingHorizontal = 8;
            this.biLegendMarker.Name = "biLegendMarker";
            this.biLegendMarker.PopupPositionAdjusted = false;
            this.biLegendMarker.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biLegendMarkerVisible,
            this.biLegendMarkerAlignmentLeft,
            this.biLegendMarkerAlignmentRight});
            this.biLegendMarker.Text = "Marker";
            // 
            // biLegendMarkerVisible
            // 
            this.biLegendMarkerVisible.Image = ((System.Drawing.Image)(resources.GetObject("biLegendMarkerVisible.Image")));
            this.biLegendMarkerVisible.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biLegendMarkerVisible.ImagePaddingHorizontal = 8;
            this.biLegendMarkerVisible.Name = "biLegendMarkerVisible";
            this.biLegendMarkerVisible.PopupPositionAdjusted = false;
            this.biLegendMarkerVisible.PressedImage = ((System.Drawing.Image)(resources.GetObject("biLegendMarkerVisible.PressedImage")));
            this.biLegendMarkerVisible.Text = "Visible";
            // 
            // biLegendMarkerAlignmentLeft
            // 
            this.biLegendMarkerAlignmentLeft.BeginGroup = true;
            this.biLegendMarkerAlignmentLeft.Image = ((System.Drawing.Image)(resources.GetObject("biLegendMarkerAlignmentLeft.Image")));
            this.biLegendMarkerAlignmentLeft.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biLegendMarkerAlignmentLeft.ImagePaddingHorizontal = 8;
            this.biLegendMarkerAlignmentLeft.Name = "biLegendMarkerAlignmentLeft";
            this.biLegendMarkerAlignmentLeft.PopupPositionAdjusted = false;
            this.biLegendMarkerAlignmentLeft.Text = "Left";
            // 
            // biLegendMarkerAlignmentRight
            // 
            this.biLegendMarkerAlignmentRight.Image = ((System.Drawing.Image)(resources.GetObject("biLegendMarkerAlignmentRight.Image")));
            this.biLegendMarkerAlignmentRight.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biLegendMarkerAlignmentRight.ImagePaddingHorizontal = 8;
            this.biLegendMarkerAlignmentRight.Name = "biLegendMarkerAlignmentRight";
            this.biLegendMarkerAlignmentRight.PopupPositionAdjusted = false;
            this.biLegendMarkerAlignmentRight.Text = "Right";
            // 
            // biLegendVisible
            // 
            this.biLegendVisible.BeginGroup = true;
            this.biLegendVisible.Image = ((System.Drawing.Image)(resources.GetObject("biLegendVisible.Image")));
            this.biLegendVisible.ImageListSizeSelection = Stimulsoft.Controls.Win.DotNetBar.eButtonImageListSelection.NotSet;
            this.biLegendVisible.ImagePaddingHorizontal = 8;
            this.biLegendVisible.Name = "biLegendVisible";
            this.biLegendVisible.PopupPositionAdjusted = false;
            this.biLegendVisible.PressedImage = ((System.Drawing.Image)(resources.GetObject("biLegendVisible.PressedImage")));
            this.biLegendVisible.Text = "Visible";
            // 
            // StiChartRibbonUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ribbonBarLegend);
            this.Controls.Add(this.ribbonBarChartStyles);
            this.Controls.Add(this.ribbonBarAxis);
            this.Controls.Add(this.ribbonBarLabels);
            this.Controls.Add(this.ribbonBarChartType);
            this.Name = "StiChartRibbonUserControl";
            this.Size = new System.Drawing.Size(864, 286);
            this.ResumeLayout(false);

        }
        #endregion

	}
}
