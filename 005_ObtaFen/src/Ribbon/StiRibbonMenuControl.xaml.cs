/*
 * Keeps the designer's ribbon tabs in step with the loaded report and the current selection. The
 * refresh methods read values such as font, alignment, border and text format from the current
 * page, then enable, check or fill each ribbon button to match, or disable everything when no
 * report is loaded. The tab Checked handlers defer work with update flags, so a tab that is not
 * showing is refreshed only when the user selects it. The Insert and Report tabs build their
 * toolboxes the first time they are shown, and the Layout tab creates its bars the same way. The
 * constructor must run first, because it assigns the designer that every refresh and handler
 * reads.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using ColorConvert = System.Windows.Media.ColorConverter;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls.Wpf.Themes;
using Stimulsoft.Report.Wpf.Helpers;
using Stimulsoft.Report.Check;
using ObtaFen.Images;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.Images;
using System.Windows.Markup;

namespace ObtaFen.Ribbon
{
    #region Class StiRibbonMenuControl
    public sealed partial class StiRibbonMenuControl : UserControl
    {
        /// <summary>
        /// Reloads the stored settings, then reads two switches from the CloudDesigner section;
        /// each defaults to true when it is not stored.
        /// </summary>
        internal void CheckState()
        {
            StiSettings.Load();
            var showStandardToolbox = StiSettings.GetBool("CloudDesigner", "ShowStandardToolbox", true);
            var showInsertTab = StiSettings.GetBool("CloudDesigner", "ShowInsertTab", true);

            // At least one of the two stays on: with ShowStandardToolbox and ShowInsertTab both
            // false, the Insert tab is shown anyway.
            if (!showStandardToolbox && !showInsertTab)
                showInsertTab = true;

            this.tabDesignInsert.Visibility = showInsertTab ? Visibility.Visible : Visibility.Collapsed;
            // When the Insert tab is collapsed, the Home tab is selected, so a hidden tab is not
            // left as the selected one.
            if (!showInsertTab)
                this.tabDesign.IsSelected = true;
        }

        #region Methods
        /// <summary>
        /// Refreshes the Home tab at once only when it is selected; otherwise it sets
        /// updateRibbonTabDesign, and TabDesign_Checked does the refresh the next time the tab is
        /// chosen.
        /// </summary>
        internal void RefreshOnlyRibbonDesign()
        {
            if (this.designerControl.IsDisposed)
                return;

            if (this.tabDesign.IsSelected)
            {
                updateRibbonTabDesign = false;
                RefreshRibbonDesign();
            }
            else
            {
                updateRibbonTabDesign = true;
            }
        }
        
        /// <summary>
        /// Sets the enabled, checked and colour state of every Home-tab group from the current
        /// page's values, then rebuilds the style list.
        /// </summary>
        private void RefreshRibbonDesign()
        {
            if (this.designerControl.IsDisposed)
                return;
            
            // With no report there is no page to read, so every Home button is disabled, the
            // dialog launchers are collapsed, and the method returns before GetCurrentPage is
            // called.
            if (this.designerControl.Report == null)
            {
                this.buttonCut.IsEnabled = false;
                this.buttonCopy.IsEnabled = false;
                this.buttonPaste.IsEnabled = false;
                this.buttonDelete.IsEnabled = false;
                this.comboBoxFont.IsEnabled = false;
                this.comboBoxFontSize.IsEnabled = false;
                this.buttonFontBold.IsEnabled = false;
                this.buttonFontItalic.IsEnabled = false;
                this.buttonFontUnderline.IsEnabled = false;
                this.buttonFontStrikeout.IsEnabled = false;
                this.buttonFontGrow.IsEnabled = false;
                this.buttonFontShrink.IsEnabled = false;
                this.buttonClearContents.IsEnabled = false;
                this.colorButtonTextBrush.IsEnabled = false;
                this.buttonContentAlignLeft.IsEnabled = false;
                this.buttonContentAlignCenter.IsEnabled = false;
                this.buttonContentAlignRight.IsEnabled = false;
                this.buttonContentAlignWidth.IsEnabled = false;
                this.buttonContentAlignTop.IsEnabled = false;
                this.buttonContentAlignMiddle.IsEnabled = false;
                this.buttonContentAlignBottom.IsEnabled = false;
                this.buttonRotateText.IsEnabled = false;
                this.buttonWordWrap.IsEnabled = false;
                this.buttonLineSpacing.IsEnabled = false;
                this.buttonBorderAll.IsEnabled = false;
                this.buttonBorderNone.IsEnabled = false;
                this.buttonBorderLeft.IsEnabled = false;
                this.buttonBorderRight.IsEnabled = false;
                this.buttonBorderTop.IsEnabled = false;
                this.buttonBorderBottom.IsEnabled = false;
                this.buttonBorderShadow.IsEnabled = false;
                this.colorButtonBorderColor.IsEnabled = false;
                this.buttonBorderStyle.IsEnabled = false;
                this.colorButtonFillBrush.IsEnabled = false;
                this.ribbonBarBorders.RunDialogButtonVisibility = Visibility.Collapsed;
                this.buttonCurrencySymbol.IsEnabled = false;
                this.buttonDateTimeFormat.IsEnabled = false;
                this.buttonTextFormat.IsEnabled = false;
                this.ribbonBarTextFormat.RunDialogButtonVisibility = Visibility.Collapsed;
                this.buttonConditions.IsEnabled = false;
                this.biConditionsMarker.Visibility = Visibility.Collapsed;
                this.buttonCopyStyle.IsEnabled = false;
                this.buttonStyleDesigner.IsEnabled = false;
                this.buttonStyles.IsEnabled = false;
                return;
            }

            // Each page getter below is null-checked, and a null result disables the matching
            // group of buttons.
            var page = this.designerControl.Report.GetCurrentPage();

            // Cut, Copy and Delete need at least one selected component; Paste depends only on
            // whether the designer clipboard holds something, so it can be enabled with nothing
            // selected.
            bool selected = this.designerControl.SelectedComponentsOnPage.Count > 0;
            bool pasteEnabled = StiDesignerClipboard.Get() != null;
            
            this.buttonCut.IsEnabled = selected;
            this.buttonCopy.IsEnabled = selected;
            this.buttonPaste.IsEnabled = pasteEnabled;
            this.buttonDelete.IsEnabled = selected;

            var font = page.GetFont();
            var textBrush = page.GetTextBrush() as StiBrush;
            // A single test on the font decides the whole font group, including Clear Contents and
            // the text colour button.
            var fontEnabled = font != null;

            this.comboBoxFont.IsEnabled = fontEnabled;
            this.comboBoxFontSize.IsEnabled = fontEnabled;
            this.buttonFontBold.IsEnabled = fontEnabled;
            this.buttonFontItalic.IsEnabled = fontEnabled;
            this.buttonFontUnderline.IsEnabled = fontEnabled;
            this.buttonFontStrikeout.IsEnabled = fontEnabled;
            this.buttonFontGrow.IsEnabled = fontEnabled;
            this.buttonFontShrink.IsEnabled = fontEnabled;
            this.buttonClearContents.IsEnabled = fontEnabled;
            this.colorButtonTextBrush.IsEnabled = fontEnabled;

            // Checked states are updated only when the value is a System.Drawing.Font; otherwise
            // the buttons keep their previous checked state.
            var fontValue = font as System.Drawing.Font;
            if (fontValue != null)
            {
                // The font list is refilled with the report's recent fonts and resource fonts
                // before the selected name is set, so the list already holds the report's own
                // fonts.
                this.comboBoxFont.RefreshFonts(
                    StiFontResourceHelper.LoadRecentFonts(this.designerControl.Report), 
                    StiFontResourceHelper.LoadFontsFromReportResources(this.designerControl.Report));
                this.comboBoxFont.SelectedFont = fontValue.Name;
                this.comboBoxFontSize.Text = fontValue.Size.ToString();
                // Style is a flag set tested with bitwise AND: a Bold|Italic font checks Bold and
                // Italic and leaves Underline and Strikeout unchecked.
                this.buttonFontBold.IsChecked = (fontValue.Style & System.Drawing.FontStyle.Bold) > 0;
                this.buttonFontItalic.IsChecked = (fontValue.Style & System.Drawing.FontStyle.Italic) > 0;
                this.buttonFontUnderline.IsChecked = (fontValue.Style & System.Drawing.FontStyle.Underline) > 0;
                this.buttonFontStrikeout.IsChecked = (fontValue.Style & System.Drawing.FontStyle.Strikeout) > 0;
            }

            this.colorButtonTextBrush.SelectedColor = StiColorHelper.ColorToWpfColor(StiBrush.ToColor(textBrush));

            var textHorAlignment = page.GetTextHorAlignment();
            var horAlignment = page.GetHorAlignment();
            var vertAlignment = page.GetVertAlignment();
            var crossHorAlignment = page.GetCrossHorAlignment();
            var wordWrap = page.GetWordWrap();

            // Left, Center and Right need any one of the three horizontal values; the width
            // (justify) button ignores horAlignment and needs text or cross alignment.
            this.buttonContentAlignLeft.IsEnabled = textHorAlignment != null || horAlignment != null || crossHorAlignment != null;
            this.buttonContentAlignCenter.IsEnabled = textHorAlignment != null || horAlignment != null || crossHorAlignment != null;
            this.buttonContentAlignRight.IsEnabled = textHorAlignment != null || horAlignment != null || crossHorAlignment != null;
            this.buttonContentAlignWidth.IsEnabled = textHorAlignment != null || crossHorAlignment != null;
            this.buttonContentAlignTop.IsEnabled = vertAlignment != null;
            this.buttonContentAlignMiddle.IsEnabled = vertAlignment != null;
            this.buttonContentAlignBottom.IsEnabled = vertAlignment != null;
            // Rotate and line spacing are decided by the shared state helpers from the designer
            // itself, not from the page getters read above.
            this.buttonRotateText.IsEnabled = StiCloudActions.ContentAlignment.States.GetRotateTextEnabled(this.designerControl);
            this.buttonWordWrap.IsEnabled = wordWrap != null;
            this.buttonLineSpacing.IsEnabled = StiCloudActions.ContentAlignment.States.GetLineSpacingEnabled(this.designerControl);

            // Checked states come from the same helpers, fed the alignment values already read, so
            // enabled and checked are worked out from the same values.
            this.buttonContentAlignLeft.IsChecked = StiCloudActions.ContentAlignment.States.GetAlignLeftChecked(this.designerControl, textHorAlignment, horAlignment, crossHorAlignment);
            this.buttonContentAlignCenter.IsChecked = StiCloudActions.ContentAlignment.States.GetAlignCenterChecked(this.designerControl, textHorAlignment, horAlignment, crossHorAlignment);
            this.buttonContentAlignRight.IsChecked = StiCloudActions.ContentAlignment.States.GetAlignRightChecked(this.designerControl, textHorAlignment, horAlignment, crossHorAlignment);
            this.buttonContentAlignWidth.IsChecked = StiCloudActions.ContentAlignment.States.GetAlignWidthChecked(this.designerControl, textHorAlignment, crossHorAlignment);
            this.buttonContentAlignTop.IsChecked = StiCloudActions.ContentAlignment.States.GetAlignTopChecked(this.designerControl, vertAlignment);
            this.buttonContentAlignMiddle.IsChecked = StiCloudActions.ContentAlignment.States.GetAlignMiddleChecked(this.designerControl, vertAlignment);
            this.buttonContentAlignBottom.IsChecked = StiCloudActions.ContentAlignment.States.GetAlignBottomChecked(this.designerControl, vertAlignment);
            this.buttonWordWrap.IsChecked = StiCloudActions.ContentAlignment.States.GetWordWrapChecked(this.designerControl);
            
            // Border
            var border = page.GetBorder();
            // The fill colour button sits in the border group, so it is enabled by the border
            // value, not by the brush.
            var brush = page.GetBrush() as StiBrush;
            bool borderEnabled = border != null;

            this.buttonBorderAll.IsEnabled = borderEnabled;
            this.buttonBorderNone.IsEnabled = borderEnabled;
            this.buttonBorderLeft.IsEnabled = borderEnabled;
            this.buttonBorderRight.IsEnabled = borderEnabled;
            this.buttonBorderTop.IsEnabled = borderEnabled;
            this.buttonBorderBottom.IsEnabled = borderEnabled;
            this.buttonBorderShadow.IsEnabled = borderEnabled;
            this.colorButtonBorderColor.IsEnabled = borderEnabled;
            this.buttonBorderStyle.IsEnabled = borderEnabled;
            this.colorButtonFillBrush.IsEnabled = borderEnabled;
            // The Borders bar's dialog launcher is shown only when a border value exists.
            this.ribbonBarBorders.RunDialogButtonVisibility = borderEnabled ? Visibility.Visible : Visibility.Collapsed;
            
            var borderValue = border as StiBorder;
            if (borderValue != null)
            {
                // All and None compare the whole Side value, while each single side tests its own
                // flag: with Left|Top, Left and Top are checked and All, None, Right and Bottom
                // are not.
                this.buttonBorderAll.IsChecked = borderValue.Side == StiBorderSides.All;
                this.buttonBorderNone.IsChecked = borderValue.Side == StiBorderSides.None;
                this.buttonBorderLeft.IsChecked = ((borderValue.Side & StiBorderSides.Left) > 0);
                this.buttonBorderRight.IsChecked = ((borderValue.Side & StiBorderSides.Right) > 0);
                this.buttonBorderTop.IsChecked = ((borderValue.Side & StiBorderSides.Top) > 0);
                this.buttonBorderBottom.IsChecked = ((borderValue.Side & StiBorderSides.Bottom) > 0);
                this.buttonBorderShadow.IsChecked = borderValue.DropShadow;
                this.colorButtonBorderColor.SelectedColor = Extensions.ToWpfColor(borderValue.Color);
                this.colorButtonFillBrush.SelectedColor = Extensions.ToWpfColor(StiBrush.ToColor(brush));

                // The border-style image is looked up by the name of the pen style's enum value.
                this.buttonBorderStyleImage.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.BorderStyle.GetByName(borderValue.Style.ToString()));
            }

            // Text Format
            var textFormat = page.GetTextFormat();
            // The label shows the format's service name; when there is no format, the label keeps
            // its previous text, which the constructor sets to the localized "General".
            bool textFormatEnabled = textFormat != null;
            if (textFormatEnabled)
                buttonTextFormatLabel.Text = textFormat.ServiceName;

            this.buttonCurrencySymbol.IsEnabled = textFormatEnabled;
            this.buttonDateTimeFormat.IsEnabled = textFormatEnabled;
            this.buttonTextFormat.IsEnabled = textFormatEnabled;
            this.ribbonBarTextFormat.RunDialogButtonVisibility = textFormatEnabled ? Visibility.Visible : Visibility.Collapsed;

            // Conditions are disabled when nothing is selected or the only selected object is the
            // report itself; otherwise they are enabled for any non-empty selection, and the
            // marker shows what the helper reports.
            if (this.designerControl.SelectedObjects == null || ((this.designerControl.SelectedObjects.Length == 1) && (this.designerControl.SelectedObjects[0] is StiReport)))
            {
                this.buttonConditions.IsEnabled = false;
                this.biConditionsMarker.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.buttonConditions.IsEnabled = this.designerControl.SelectedObjects.Length != 0;
                this.biConditionsMarker.Visibility = StiCloudActions.Style.States.GetConditionsMarked(this.designerControl).ToVisibility();
            }

            this.buttonInteraction.IsEnabled = StiCloudActions.Style.States.GetInteractionEnabled(this.designerControl);
            this.biInteractionMarker.Visibility = StiCloudActions.Style.States.GetInteractionMarked(this.designerControl).ToVisibility();

            // With a report loaded, the style buttons are always enabled, and BuildStyles refills
            // the style list on every refresh.
            this.buttonStyleDesigner.IsEnabled = true;
            this.buttonCopyStyle.IsEnabled = true;
            this.buttonStyles.IsEnabled = true;
            BuildStyles();
        }

        /// <summary>
        /// The Insert tab's panels are enabled only while a report is loaded.
        /// </summary>
        private void RefreshRibbonInsert()
        {
            bool isEnabled = this.designerControl.Report != null;

            this.ribbonBarNewItemPanel.IsEnabled = isEnabled;
            this.ribbonBarInsertGroupsMenu.IsEnabled = isEnabled;
            this.ribbonBarInsertMainPanel.IsEnabled = isEnabled;
            this.ribbonBarOtherGroupsPanel.IsEnabled = isEnabled;
        }

        /// <summary>
        /// The Report tab's panels follow the same rule: they are enabled only when a report
        /// exists.
        /// </summary>
        private void RefreshRibbonReport()
        {
            bool isEnabled = this.designerControl.Report != null;
            this.ribbonBarReportSetUpPanel.IsEnabled = isEnabled;
            this.ribbonBarReportSettingsPanel.IsEnabled = isEnabled;
            this.ribbonBarReportPropertiesPanel.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Sets the page tab's view toggles. With no report, all of them are disabled; otherwise
        /// they are enabled and their checked states are copied from the report's Info.
        /// </summary>
        private void RefreshRibbonPage()
        {
            if (this.designerControl.Report == null)
            {
                this.ribbonBarPageSetup.IsEnabled = false;
                this.biViewAlignToGrid.IsEnabled = false;
                this.biViewShowGrid.IsEnabled = false;
                this.biViewShowHeaders.IsEnabled = false;
                this.biViewShowOrder.IsEnabled = false;
                this.biViewShowRulers.IsEnabled = false;
                this.biGridMode.IsEnabled = false;
                this.biQuickInfo.IsEnabled = false;
            }
            else
            {
                this.ribbonBarPageSetup.IsEnabled = true;
                this.biViewAlignToGrid.IsEnabled = true;
                this.biViewShowGrid.IsEnabled = true;
                this.biViewShowHeaders.IsEnabled = true;
                this.biViewShowOrder.IsEnabled = true;
                this.biViewShowRulers.IsEnabled = true;
                this.biGridMode.IsEnabled = true;
                this.biQuickInfo.IsEnabled = true;
                var info = this.designerControl.Report.Info;

                this.biViewAlignToGrid.IsChecked = info.AlignToGrid;
                this.biViewShowGrid.IsChecked = info.ShowGrid;
                this.biViewShowHeaders.IsChecked = info.ShowHeaders;
                this.biViewShowOrder.IsChecked = info.ShowOrder;
                this.biViewShowRulers.IsChecked = info.ShowRulers;
                // The two grid-mode items act as a pair: each is checked only when GridMode equals
                // its value.
                this.biGridModeDotes.IsChecked = info.GridMode == StiGridMode.Dots;
                this.biGridModeLines.IsChecked = info.GridMode == StiGridMode.Lines;
            }
        }
        #endregion

        #region Fields
        /// <summary>The designer whose selection and report the ribbon edits.</summary>
        internal StiDesignerControl designerControl;

        /// <summary>The layout tab's bars (arrange, page layout), made when the tab is first shown.</summary>
        internal StiRibbonPageLayout ribbonPageLayout;

        /// <summary>
        /// Set to true before the matching toolbox is built, so each toolbox is built at most once.
        /// </summary>
        internal bool isBuildToolbox;
        internal bool isBuildReportToolbox;
        private bool isChangingComboBoxFont;
        /// <summary>
        /// Held true while TabDesign_Checked runs RefreshRibbonDesign.
        /// </summary>
        private bool lockRefreshRibbon;
        /// <summary>
        /// Pending-refresh markers for the Insert and Report tabs; they are cleared when the tab is
        /// shown after its toolbox exists.
        /// </summary>
        private bool updateRibbonTabInsert;
        private bool updateRibbonTabReport;

        /// <summary>
        /// Created on first use through the ribbon property.
        /// </summary>
        private StiRibbonHandlers ribbonHandlers;

        /// <summary>The controls that the show-more button reveals, and those it has revealed, in group order.</summary>
        private readonly System.Collections.Generic.List<StiRibbonRelatedControl> relatedHelpControls = new System.Collections.Generic.List<StiRibbonRelatedControl>();
        private readonly System.Collections.Generic.List<StiRibbonRelatedControl> relatedHelpControlsPositions = new System.Collections.Generic.List<StiRibbonRelatedControl>();

        /// <summary>The page that the page tab's menus show.</summary>
        private StiPage currentPage => this.designerControl?.Report?.GetCurrentPage();

        /// <summary>The commands that the ribbon's buttons run.</summary>
        private StiRibbonHandlers ribbon => ribbonHandlers ?? (ribbonHandlers = new StiRibbonHandlers(this));
        #endregion

        #region Handlers
        /// <summary>
        /// Set by RefreshOnlyRibbonDesign while the Home tab is hidden, and consumed here on the
        /// next selection.
        /// </summary>
        private bool updateRibbonTabDesign;

        private void TabDesign_Checked(object sender, EventArgs e)
        {
            if (updateRibbonTabDesign)
            {
                updateRibbonTabDesign = false;
                // lockRefreshRibbon is raised only for the duration of this refresh and lowered
                // straight after it.
                lockRefreshRibbon = true;
                RefreshRibbonDesign();
                lockRefreshRibbon = false;
            }
        }

        /// <summary>
        /// On first selection, builds the toolbox behind a progress indicator. The flag is set
        /// before the await, so a repeated check during the delay does not start a second build.
        /// </summary>
        private async void TabDesignInsert_Checked(object sender, EventArgs e)
        {
            if (!this.isBuildToolbox)
            {
                this.isBuildToolbox = true;
                this.progressInsert.IsActive = true;
                // The 40 ms await hands control back to the UI thread, so the progress indicator
                // can appear before the synchronous BuildToolbox call holds that thread.
                await System.Threading.Tasks.Task.Delay(40);
                this.designerControl.ToolboxToolbarService.BuildToolbox();
                this.progressInsert.IsActive = false;
            }
            else 
            {
                if (updateRibbonTabInsert) 
                    updateRibbonTabInsert = false; 
            }
        }

        /// <summary>
        /// The report toolbox is built once, on first selection, synchronously and without a
        /// progress indicator.
        /// </summary>
        private void TabDesignReport_Checked(object sender, EventArgs e)
        {   
            if (!this.isBuildReportToolbox)
            {
                this.isBuildReportToolbox = true;
                this.designerControl.ToolboxToolbarService.BuildReportToolbox();
            }
            else
            {
                if (updateRibbonTabReport) 
                    updateRibbonTabReport = false; 
            }
        }

        private bool updateRibbonTabLayout;
        /// <summary>
        /// Creates the layout bars the first time the tab is shown. Their own content and
        /// page-layout panel are emptied, so the arrange bar has no parent and can be added to this
        /// tab's panel, since a WPF element can have only one parent.
        /// </summary>
        private void TabDesignLayout_Checked(object sender, EventArgs e)
        {
            if (this.ribbonPageLayout == null)
            {
                this.ribbonPageLayout = new StiRibbonPageLayout(this.designerControl) { Content = null };
                this.ribbonPageLayout.panelPageLayout.Children.Clear();
                this.panelTabDesignLayout.Children.Add(this.ribbonPageLayout.ribbonBarArrange);

                // A newly created instance is always refreshed once, in the block below.
                this.updateRibbonTabLayout = true;
            }

            if (this.updateRibbonTabLayout)
            {
                this.updateRibbonTabLayout = false;
                // Later selections refresh only when updateRibbonTabLayout has been set again.
                this.ribbonPageLayout.RefreshRibbonLayout();
            }
        }

        private bool updateRibbonTabPage;
        /// <summary>
        /// Refreshes the page tab only when updateRibbonTabPage marks it as out of date.
        /// </summary>
        private void TabDesignPage_Checked(object sender, EventArgs e)
        {
            if (updateRibbonTabPage)
            {
                updateRibbonTabPage = false;
                RefreshRibbonPage();
            }
        }
        #endregion

        /// <summary>
        /// Builds the ribbon for one designer: it applies the settings, adjusts the host window,
        /// localizes the tab headers, fills fixed lists and hooks navigator events.
        /// </summary>
        public StiRibbonMenuControl(StiDesignerControl designerControl)
        {
            InitializeComponent();

            // In the XAML designer only the markup is loaded; none of the setup that needs a live
            // designer runs.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            CheckState();

            // When the owner window is not a StiRibbonWindowV2, the actions bar is shown, the
            // border's corners and thickness are set to zero, and the window's key previews are
            // routed to the designer. If the control is not yet in a window, the key hook is
            // skipped.
            if (!(designerControl.Parameters.OwnerWindow is StiRibbonWindowV2))
            {
                this.ribbonBarActions.Visibility = Visibility.Visible;
                designerControl.ribbonWindowBorder.SetValue(StiRibbonAppWindowBorder.CornerRadiusProperty, (new CornerRadius(0)));
                designerControl.ribbonWindowBorder.BorderThickness = new Thickness(0);
                var wnd = Window.GetWindow(designerControl);
                if (wnd != null)
                {
                    wnd.PreviewKeyDown += designerControl.OnWindowPreviewKeyDown;
                }
            }

            this.tabDesign.Header = StiLocalization.Get("Toolbars", "TabHome");
            this.tabDesignInsert.Header = StiLocalization.Get("PropertyMain", "Insert");
            this.tabDesignReport.Header = StiLocalization.Get("Components", "StiReport");
            this.tabDesignLayout.Header = StiLocalization.Get("Toolbars", "TabLayout");

            // The field is assigned only here, so the lines above use the parameter, and every
            // refresh and handler depends on this assignment.
            this.designerControl = designerControl;
            this.rootPanel.Children.Clear();
            // A fixed list of preset sizes; the refresh writes the font size into Text, so a size
            // that is not in the list, such as 10.5, can still be shown.
            this.comboBoxFontSize.ItemsSource = new int[] { 5, 6, 7, 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 28, 36, 48, 72 };

            // Each border-style menu item carries the StiPenStyle it stands for in its Tag.
            this.menuItemBorderStyleSolid.Tag = StiPenStyle.Solid;
            this.menuItemBorderStyleDash.Tag = StiPenStyle.Dash;
            this.menuItemBorderStyleDashDot.Tag = StiPenStyle.DashDot;
            this.menuItemBorderStyleDashDotDot.Tag = StiPenStyle.DashDotDot;
            this.menuItemBorderStyleDot.Tag = StiPenStyle.Dot;
            this.menuItemBorderStyleDouble.Tag = StiPenStyle.Double;
            this.menuItemBorderStyleNone.Tag = StiPenStyle.None;

            // Right-clicks on the pages navigator grid and its new-page button are routed to this
            // control's handlers.
            this.designerControl.gridPagesNavigator.MouseRightButtonDown += panelPagesMouseRightButtonDown;
            this.designerControl.ribbonPagesNavigator.NewPageClick += RibbonPagesNavigator_NewPageClick;

            // Default text for the format label, shown until a text format is read during a
            // refresh.
            this.buttonTextFormatLabel.Text = StiLocalization.Get("FormFormatEditor", "General");

            // The context menu is built before scaling is applied.
            InitContextMenu();
            DoScaling();
        }
    }
    #endregion
}
