using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Ribbon
{
	public partial class StiRibbonDesignerUserControl : UserControl, IStiVisualThemeControl
	{
        private void InitializeComponentPart3()
        {
            this.biViewShowGrid.Name = "biViewShowGrid";
            this.biViewShowGrid.SubItemsExpandWidth = 14;
            this.biViewShowGrid.Text = "Show Grid";
            this.biViewShowGrid.Click += new System.EventHandler(this.biViewShowGrid_Click);
            // biViewAlignToGrid
            this.biViewAlignToGrid.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biViewAlignToGrid.Image = StiReportDesignImages.Editor.SwitchAlignToGrid(StiImageSize.Normal, true);
            this.biViewAlignToGrid.KeyTips = "AG";
            this.biViewAlignToGrid.Name = "biViewAlignToGrid";
            this.biViewAlignToGrid.SubItemsExpandWidth = 14;
            this.biViewAlignToGrid.Text = "Align to Grid";
            this.biViewAlignToGrid.Click += new System.EventHandler(this.biViewAlignToGrid_Click);
            // biGridMode
            this.biGridMode.AutoExpandOnClick = true;
            this.biGridMode.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biGridMode.Image = StiReportDesignImages.Editor.SwitchGridMode(StiImageSize.Normal, true);
            this.biGridMode.KeyTips = "GM";
            this.biGridMode.Name = "biGridMode";
            this.biGridMode.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biGridModeLines,
            this.biGridModeDotes});
            this.biGridMode.SubItemsExpandWidth = 14;
            this.biGridMode.Text = "Grid Mode";
            // biGridModeLines
            this.biGridModeLines.CanCustomize = false;
            this.biGridModeLines.Image = StiReportDesignImages.Editor.SwitchGridModeToLines(StiImageSize.Normal, true);
            this.biGridModeLines.KeyTips = "L";
            this.biGridModeLines.Name = "biGridModeLines";
            this.biGridModeLines.Text = "Lines";
            this.biGridModeLines.Click += new System.EventHandler(this.biGridModeLines_Click);
            // biGridModeDotes
            this.biGridModeDotes.CanCustomize = false;
            this.biGridModeDotes.Image = StiReportDesignImages.Editor.SwitchGridModeToDots(StiImageSize.Normal, true);
            this.biGridModeDotes.KeyTips = "D";
            this.biGridModeDotes.Name = "biGridModeDotes";
            this.biGridModeDotes.Text = "Dotes";
            this.biGridModeDotes.Click += new System.EventHandler(this.biGridModeDotes_Click);
            // biViewShowHeaders
            this.biViewShowHeaders.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biViewShowHeaders.Image = StiReportDesignImages.Editor.ShowHeaders(StiImageSize.Normal, true);
            this.biViewShowHeaders.KeyTips = "SH";
            this.biViewShowHeaders.Name = "biViewShowHeaders";
            this.biViewShowHeaders.SubItemsExpandWidth = 14;
            this.biViewShowHeaders.Text = "Show Headers";
            this.biViewShowHeaders.Click += new System.EventHandler(this.biViewShowHeaders_Click);
            // itemContainer39
            this.itemContainer39.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer39.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer39.Name = "itemContainer39";
            this.itemContainer39.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biViewShowOrder,
            this.biViewShowRulers,
            this.biViewShowSmartGuides});
            this.itemContainer39.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // biViewShowOrder
            this.biViewShowOrder.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biViewShowOrder.Image = StiReportDesignImages.Editor.ShowOrder(StiImageSize.Normal, true);
            this.biViewShowOrder.KeyTips = "SO";
            this.biViewShowOrder.Name = "biViewShowOrder";
            this.biViewShowOrder.SubItemsExpandWidth = 14;
            this.biViewShowOrder.Text = "Show Order";
            this.biViewShowOrder.Click += new System.EventHandler(this.biViewShowOrder_Click);
            // biViewShowRulers
            this.biViewShowRulers.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biViewShowRulers.Image = StiReportDesignImages.Editor.ShowRulers(StiImageSize.Normal, true);
            this.biViewShowRulers.KeyTips = "SR";
            this.biViewShowRulers.Name = "biViewShowRulers";
            this.biViewShowRulers.SubItemsExpandWidth = 14;
            this.biViewShowRulers.Text = "Show Rulers";
            this.biViewShowRulers.Click += new System.EventHandler(this.biViewShowRulers_Click);
            // biViewShowSmartGuides
            this.biViewShowSmartGuides.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biViewShowSmartGuides.Image = StiReportDesignImages.Editor.ShowSmartGuides(StiImageSize.Normal, true);
            this.biViewShowSmartGuides.KeyTips = "SR";
            this.biViewShowSmartGuides.Name = "biViewShowSmartGuides";
            this.biViewShowSmartGuides.SubItemsExpandWidth = 14;
            this.biViewShowSmartGuides.Text = "Show Smart Guides";
            this.biViewShowSmartGuides.Click += new System.EventHandler(this.biViewShowSmartGuides_Click);
            // biQuickInfo
            this.biQuickInfo.AutoExpandOnClick = true;
            this.biQuickInfo.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biQuickInfo.Image = StiReportDesignImages.Editor.ShowQuickInfo(StiImageSize.Double, true);
            this.biQuickInfo.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biQuickInfo.ImageSmall = StiReportDesignImages.Editor.ShowQuickInfo(StiImageSize.Normal, true);
            this.biQuickInfo.KeyTips = "Q";
            this.biQuickInfo.Name = "biQuickInfo";
            this.biQuickInfo.RibbonWordWrap = true;
            this.biQuickInfo.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biQuickInfoNone,
            this.biQuickInfoShowComponentsNames,
            this.biQuickInfoShowAliases,
            this.biQuickInfoShowContent,
            this.biQuickInfoShowFields,
            this.biQuickInfoShowFieldsOnly,
            this.biQuickInfoShowEvents,
            this.biQuickInfoOverlay});
            this.biQuickInfo.SubItemsExpandWidth = 14;
            this.biQuickInfo.Text = "Quick Info";
            this.biQuickInfo.Visible = false;
            this.biQuickInfo.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biQuickInfo_PopupOpen);
            // biQuickInfoNone
            this.biQuickInfoNone.AutoCollapseOnClick = false;
            this.biQuickInfoNone.KeyTips = "N";
            this.biQuickInfoNone.Name = "biQuickInfoNone";
            this.biQuickInfoNone.Text = "None";
            this.biQuickInfoNone.Click += new System.EventHandler(this.ciQuickInfoNone_Click);
            // biQuickInfoShowComponentsNames
            this.biQuickInfoShowComponentsNames.AutoCollapseOnClick = false;
            this.biQuickInfoShowComponentsNames.KeyTips = "M";
            this.biQuickInfoShowComponentsNames.Name = "biQuickInfoShowComponentsNames";
            this.biQuickInfoShowComponentsNames.Text = "Show Components Names";
            this.biQuickInfoShowComponentsNames.Click += new System.EventHandler(this.ciQuickInfoShowComponentsNames_Click);
            // biQuickInfoShowAliases
            this.biQuickInfoShowAliases.AutoCollapseOnClick = false;
            this.biQuickInfoShowAliases.KeyTips = "A";
            this.biQuickInfoShowAliases.Name = "biQuickInfoShowAliases";
            this.biQuickInfoShowAliases.Text = "Show Aliases";
            this.biQuickInfoShowAliases.Click += new System.EventHandler(this.ciQuickInfoShowAliases_Click);
            // biQuickInfoShowContent
            this.biQuickInfoShowContent.AutoCollapseOnClick = false;
            this.biQuickInfoShowContent.KeyTips = "C";
            this.biQuickInfoShowContent.Name = "biQuickInfoShowContent";
            this.biQuickInfoShowContent.Text = "Show Content";
            this.biQuickInfoShowContent.Click += new System.EventHandler(this.ciQuickInfoShowContent_Click);
            // biQuickInfoShowFields
            this.biQuickInfoShowFields.AutoCollapseOnClick = false;
            this.biQuickInfoShowFields.KeyTips = "F";
            this.biQuickInfoShowFields.Name = "biQuickInfoShowFields";
            this.biQuickInfoShowFields.Text = "Show Fields";
            this.biQuickInfoShowFields.Click += new System.EventHandler(this.ciQuickInfoShowFields_Click);
            // biQuickInfoShowFieldsOnly
            this.biQuickInfoShowFieldsOnly.AutoCollapseOnClick = false;
            this.biQuickInfoShowFieldsOnly.KeyTips = "O";
            this.biQuickInfoShowFieldsOnly.Name = "biQuickInfoShowFieldsOnly";
            this.biQuickInfoShowFieldsOnly.Text = "Show Fields Only";
            this.biQuickInfoShowFieldsOnly.Click += new System.EventHandler(this.ciQuickInfoShowFieldsOnly_Click);
            // biQuickInfoShowEvents
            this.biQuickInfoShowEvents.AutoCollapseOnClick = false;
            this.biQuickInfoShowEvents.KeyTips = "E";
            this.biQuickInfoShowEvents.Name = "biQuickInfoShowEvents";
            this.biQuickInfoShowEvents.Text = "Show Events";
            this.biQuickInfoShowEvents.Click += new System.EventHandler(this.ciQuickInfoShowEvents_Click);
            // biQuickInfoOverlay
            this.biQuickInfoOverlay.AutoCheckOnClick = true;
            this.biQuickInfoOverlay.AutoCollapseOnClick = false;
            this.biQuickInfoOverlay.BeginGroup = true;
            this.biQuickInfoOverlay.KeyTips = "L";
            this.biQuickInfoOverlay.Name = "biQuickInfoOverlay";
            this.biQuickInfoOverlay.Text = "Overlay";
            this.biQuickInfoOverlay.Click += new System.EventHandler(this.ciQuickInfoOverlay_Click);
            // biDockingPanels
            this.biDockingPanels.AutoExpandOnClick = true;
            this.biDockingPanels.BeginGroup = true;
            this.biDockingPanels.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biDockingPanels.CanCustomize = false;
            this.biDockingPanels.Image = StiReportDesignImages.Editor.Panels(StiImageSize.Double, true);
            this.biDockingPanels.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biDockingPanels.ImageSmall = StiReportDesignImages.Editor.Panels(StiImageSize.Normal, true);
            this.biDockingPanels.KeyTips = "P";
            this.biDockingPanels.Name = "biDockingPanels";
            this.biDockingPanels.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biDockingPanelsTemp});
            this.biDockingPanels.SubItemsExpandWidth = 14;
            this.biDockingPanels.Text = "Panels";
            // biDockingPanelsTemp
            this.biDockingPanelsTemp.Name = "biDockingPanelsTemp";
            this.biDockingPanelsTemp.Text = "buttonItem15";
            // ribbonBarPageSetup
            this.ribbonBarPageSetup.AutoOverflowEnabled = true;
            // ribbonBarPageSetup.BackgroundMouseOverStyle
            this.ribbonBarPageSetup.BackgroundMouseOverStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarPageSetup.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarPageSetup.ContainerControlProcessDialogKey = true;
            this.ribbonBarPageSetup.DialogLauncherKeyTip = "SP";
            this.ribbonBarPageSetup.DialogLauncherVisible = true;
            this.ribbonBarPageSetup.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarPageSetup.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biPageSetup,
            this.biMargins,
            this.biOrientation,
            this.biPageSize,
            this.biColumns,
            this.biWatermarkSettings});
            this.ribbonBarPageSetup.Location = new System.Drawing.Point(3, 0);
            this.ribbonBarPageSetup.Name = "ribbonBarPageSetup";
            this.ribbonBarPageSetup.Size = new System.Drawing.Size(307, 87);
            this.ribbonBarPageSetup.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarPageSetup.TabIndex = 0;
            this.ribbonBarPageSetup.Text = "Page Setup";
            this.ribbonBarPageSetup.AutoSizeItems = false;
            // ribbonBarPageSetup.TitleStyle
            this.ribbonBarPageSetup.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // ribbonBarPageSetup.TitleStyleMouseOver
            this.ribbonBarPageSetup.TitleStyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarPageSetup.LaunchDialog += new System.EventHandler(this.ribbonBarPageSetup_LaunchDialog);
            // biMargins
            this.biMargins.AutoExpandOnClick = true;
            this.biMargins.BeginGroup = true;
            this.biMargins.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biMargins.Image = StiReportDesignImages.Layout.Margins(StiImageSize.Double, true);
            this.biMargins.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biMargins.ImageSmall = StiReportDesignImages.Layout.Margins(StiImageSize.Normal, true);
            this.biMargins.KeyTips = "M";
            this.biMargins.Name = "biMargins";
            this.biMargins.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biMarginsNormal,
            this.biMarginsNarrow,
            this.biMarginsWide});
            this.biMargins.SubItemsExpandWidth = 14;
            this.biMargins.Text = "Margins";
            this.biMargins.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biMargins_PopupOpen);
            // biMarginsNormal
            this.biMarginsNormal.CanCustomize = false;
            this.biMarginsNormal.Image = StiReportDesignImages.Editor.PageMarginsNormal(StiImageSize.Double, true);
            this.biMarginsNormal.KeyTips = "N";
            this.biMarginsNormal.Name = "biMarginsNormal";
            this.biMarginsNormal.Text = "<br><b>Normal</b></br>\r\n<br>Left: 10cm,  Right: 10cm</br>\r\n<br>Top: 10cm,  Bottom: 10cm</br>\r\n<br> </br>";
            this.biMarginsNormal.Click += new System.EventHandler(this.biMarginsNormal_Click);
            // biMarginsNarrow
            this.biMarginsNarrow.CanCustomize = false;
            this.biMarginsNarrow.Image = StiReportDesignImages.Editor.PageMarginsNarrow(StiImageSize.Double, true);
            this.biMarginsNarrow.KeyTips = "R";
            this.biMarginsNarrow.Name = "biMarginsNarrow";
            this.biMarginsNarrow.Text = "<br><b>Narrow</b></br>\r\n<br>Left: 10cm,  Right: 10cm</br>\r\n<br>Top: 10cm,  Bottom: 10cm</br>\r\n<br> </br>";
            this.biMarginsNarrow.Click += new System.EventHandler(this.biMarginsNarrow_Click);
            // biMarginsWide
            this.biMarginsWide.CanCustomize = false;
            this.biMarginsWide.Image = StiReportDesignImages.Editor.PageMarginsWide(StiImageSize.Double, true);
            this.biMarginsWide.KeyTips = "W";
            this.biMarginsWide.Name = "biMarginsWide";
            this.biMarginsWide.Text = "<br><b>Wide</b></br>\r\n<br>Left: 10cm,  Right: 10cm</br>\r\n<br>Top: 10cm,  Bottom: 10cm</br>\r\n<br> </br>";
            this.biMarginsWide.Click += new System.EventHandler(this.biMarginsWide_Click);
            // biOrientation
            this.biOrientation.AutoExpandOnClick = true;
            this.biOrientation.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biOrientation.Image = StiReportDesignImages.Layout.Orientation(StiImageSize.Double, true);
            this.biOrientation.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biOrientation.ImageSmall = StiReportDesignImages.Layout.Orientation(StiImageSize.Normal, true);
            this.biOrientation.KeyTips = "O";
            this.biOrientation.Name = "biOrientation";
            this.biOrientation.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biOrientationPortrait,
            this.biOrientationLandscape});
            this.biOrientation.SubItemsExpandWidth = 14;
            this.biOrientation.Text = "Orientation";
            this.biOrientation.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biOrientation_PopupOpen);
            // biOrientationPortrait
            this.biOrientationPortrait.CanCustomize = false;
            this.biOrientationPortrait.Image = StiReportDesignImages.Layout.OrientationPortrait(StiImageSize.Double, true);
            this.biOrientationPortrait.KeyTips = "P";
            this.biOrientationPortrait.Name = "biOrientationPortrait";
            this.biOrientationPortrait.Text = "Portrait";
            this.biOrientationPortrait.Click += new System.EventHandler(this.biOrientationPortrait_Click);
            // biOrientationLandscape
            this.biOrientationLandscape.CanCustomize = false;
            this.biOrientationLandscape.Image = StiReportDesignImages.Layout.OrientationLandscape(StiImageSize.Double, true);
            this.biOrientationLandscape.KeyTips = "L";
            this.biOrientationLandscape.Name = "biOrientationLandscape";
            this.biOrientationLandscape.Text = "Landscape";
            this.biOrientationLandscape.Click += new System.EventHandler(this.biOrientationLandscape_Click);
            // biPageSize
            this.biPageSize.AutoExpandOnClick = true;
            this.biPageSize.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biPageSize.Image = StiReportDesignImages.Layout.Size(StiImageSize.Double, true);
            this.biPageSize.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biPageSize.ImageSmall = StiReportDesignImages.Layout.Size(StiImageSize.Normal, true);
            this.biPageSize.KeyTips = "SZ";
            this.biPageSize.Name = "biPageSize";
            this.biPageSize.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biPageSizeTemp});
            this.biPageSize.SubItemsExpandWidth = 14;
            this.biPageSize.Text = "Size";
            this.biPageSize.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biPageSize_PopupOpen);
            // biPageSizeTemp
            this.biPageSizeTemp.CanCustomize = false;
            this.biPageSizeTemp.Name = "biPageSizeTemp";
            // biColumns
            this.biColumns.AutoExpandOnClick = true;
            this.biColumns.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biColumns.Image = StiReportDesignImages.Layout.Columns(StiImageSize.Double, true);
            this.biColumns.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biColumns.ImageSmall = StiReportDesignImages.Layout.Columns(StiImageSize.Normal, true);
            this.biColumns.KeyTips = "J";
            this.biColumns.Name = "biColumns";
            this.biColumns.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biColumnsOne,
            this.biColumnsTwo,
            this.biColumnsThree});
            this.biColumns.SubItemsExpandWidth = 14;
            this.biColumns.Text = "Columns";
            // biColumnsOne
            this.biColumnsOne.CanCustomize = false;
            this.biColumnsOne.Image = StiReportDesignImages.Layout.ColumnsOne(StiImageSize.Double, true);
            this.biColumnsOne.KeyTips = "1";
            this.biColumnsOne.Name = "biColumnsOne";
            this.biColumnsOne.Text = "One";
            this.biColumnsOne.Click += new System.EventHandler(this.biColumnsOne_Click);
            // biColumnsTwo
            this.biColumnsTwo.CanCustomize = false;
            this.biColumnsTwo.Image = StiReportDesignImages.Layout.ColumnsTwo(StiImageSize.Double, true);
            this.biColumnsTwo.KeyTips = "2";
            this.biColumnsTwo.Name = "biColumnsTwo";
            this.biColumnsTwo.Text = "Two";
            this.biColumnsTwo.Click += new System.EventHandler(this.biColumnsTwo_Click);
            // biColumnsThree
            this.biColumnsThree.CanCustomize = false;
            this.biColumnsThree.Image = StiReportDesignImages.Layout.ColumnsThree(StiImageSize.Double, true);
            this.biColumnsThree.KeyTips = "3";
            this.biColumnsThree.Name = "biColumnsThree";
            this.biColumnsThree.Text = "Three";
            this.biColumnsThree.Click += new System.EventHandler(this.biColumnsThree_Click);
            // biWatermarkSettings
            this.biWatermarkSettings.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biWatermarkSettings.CanCustomize = false;
            this.biWatermarkSettings.Image = StiReportDesignImages.Layout.Watermark(StiImageSize.Double, true);
            this.biWatermarkSettings.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biWatermarkSettings.ImageSmall = StiReportDesignImages.Layout.Watermark(StiImageSize.Normal, true);
            this.biWatermarkSettings.KeyTips = "B";
            this.biWatermarkSettings.Name = "biWatermarkSettings";
            this.biWatermarkSettings.Stretch = true;
            this.biWatermarkSettings.Text = "Watermarks";
            this.biWatermarkSettings.Click += new System.EventHandler(this.BiWatermarkSettings_Click);
            // biPageSetup
            this.biPageSetup.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biPageSetup.CanCustomize = false;
            this.biPageSetup.Image = StiReportDesignImages.Actions.PageSetup(StiImageSize.Double, true);
            this.biPageSetup.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biPageSetup.ImageSmall = StiReportDesignImages.Actions.PageSetup(StiImageSize.Normal, true);
            this.biPageSetup.Name = "biPageSetup";
            this.biPageSetup.Stretch = true;
            this.biPageSetup.Text = "Page Setup";
            this.biPageSetup.Click += new System.EventHandler(this.BiPageSetup_Click);
            // ribbonPanelLayout
            this.ribbonPanelLayout.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonPanelLayout.Controls.Add(this.ribbonBarArrange);
            this.ribbonPanelLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelLayout.Location = new System.Drawing.Point(0, 57);
            this.ribbonPanelLayout.Name = "ribbonPanelLayout";
            this.ribbonPanelLayout.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanelLayout.Size = new System.Drawing.Size(1125, 90);
            this.ribbonPanelLayout.Style.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonPanelLayout.StyleMouseDown.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonPanelLayout.StyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonPanelLayout.TabIndex = 4;
            this.ribbonPanelLayout.Visible = false;
            // ribbonBarArrange
            this.ribbonBarArrange.AutoOverflowEnabled = true;
            // ribbonBarArrange.BackgroundMouseOverStyle
            this.ribbonBarArrange.BackgroundMouseOverStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarArrange.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarArrange.ContainerControlProcessDialogKey = true;
            this.ribbonBarArrange.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarArrange.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biAlignToGrid,
            this.biAlign,
            this.biBringToFront,
            this.biSendToBack,
            this.biMoveForward,
            this.biMoveBackward,
            this.biSize,
            this.itemContainer29});
            this.ribbonBarArrange.Location = new System.Drawing.Point(3, 0);
            this.ribbonBarArrange.Name = "ribbonBarArrange";
            this.ribbonBarArrange.Size = new System.Drawing.Size(446, 87);
            this.ribbonBarArrange.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.ribbonBarArrange.TabIndex = 0;
            this.ribbonBarArrange.Text = "Arrange";
            this.ribbonBarArrange.AutoSizeItems = false;
            // ribbonBarArrange.TitleStyle
            this.ribbonBarArrange.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // ribbonBarArrange.TitleStyleMouseOver
            this.ribbonBarArrange.TitleStyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // biAlignToGrid
            this.biAlignToGrid.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biAlignToGrid.Image = StiReportDesignImages.Layout.AlignToGrid(StiImageSize.Double, true);
            this.biAlignToGrid.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biAlignToGrid.ImageSmall = StiReportDesignImages.Layout.AlignToGrid(StiImageSize.Normal, true);
            this.biAlignToGrid.KeyTips = "G";
            this.biAlignToGrid.Name = "biAlignToGrid";
            this.biAlignToGrid.Text = "Align to \r\nGrid";
            this.biAlignToGrid.Click += new System.EventHandler(this.biAlignToGrid_Click);
            // biAlign
            this.biAlign.AutoExpandOnClick = true;
            this.biAlign.BeginGroup = true;
            this.biAlign.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biAlign.Image = StiReportDesignImages.Layout.ContentAlignLeft(StiImageSize.Double, true);
            this.biAlign.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biAlign.ImageSmall = StiReportDesignImages.Layout.ContentAlignLeft(StiImageSize.Normal, true);
            this.biAlign.KeyTips = "A";
            this.biAlign.Name = "biAlign";
            this.biAlign.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biAlignLeft,
            this.biAlignCenter,
            this.biAlignRight,
            this.biAlignTop,
            this.biAlignMiddle,
            this.biAlignBottom,
            this.biMakeHorizontalSpacingEqual,
            this.biMakeVerticalSpacingEqual,
            this.biCenterHorizontally,
            this.biCenterVertically});
            this.biAlign.Text = "Align";
            // biAlignLeft
            this.biAlignLeft.BeginGroup = true;
            this.biAlignLeft.Image = StiReportDesignImages.Layout.ContentAlignLeft(StiImageSize.Normal, true);
            this.biAlignLeft.KeyTips = "L";
            this.biAlignLeft.Name = "biAlignLeft";
            this.biAlignLeft.Text = "Align Left";
            this.biAlignLeft.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlL);
            this.biAlignLeft.Click += new System.EventHandler(this.biAlignLeft_Click);
            // biAlignCenter
            this.biAlignCenter.Image = StiReportDesignImages.Layout.ContentAlignCenter(StiImageSize.Normal, true);
            this.biAlignCenter.KeyTips = "C";
            this.biAlignCenter.Name = "biAlignCenter";
            this.biAlignCenter.Text = "Align Center";
            this.biAlignCenter.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlE);
            this.biAlignCenter.Click += new System.EventHandler(this.biAlignCenter_Click);
            // biAlignRight
            this.biAlignRight.Image = StiReportDesignImages.Layout.ContentAlignRight(StiImageSize.Normal, true);
            this.biAlignRight.KeyTips = "R";
            this.biAlignRight.Name = "biAlignRight";
            this.biAlignRight.Text = "Align Right";
            this.biAlignRight.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlR);
            this.biAlignRight.Click += new System.EventHandler(this.biAlignRight_Click);
            // biAlignTop
            this.biAlignTop.BeginGroup = true;
            this.biAlignTop.Image = StiReportDesignImages.Layout.ContentAlignTop(StiImageSize.Normal, true);
            this.biAlignTop.KeyTips = "T";
            this.biAlignTop.Name = "biAlignTop";
            this.biAlignTop.Text = "Align Top";
            this.biAlignTop.Click += new System.EventHandler(this.biAlignTop_Click);
            // biAlignMiddle
            this.biAlignMiddle.Image = StiReportDesignImages.Layout.ContentAlignMiddle(StiImageSize.Normal, true);
            this.biAlignMiddle.KeyTips = "M";
            this.biAlignMiddle.Name = "biAlignMiddle";
            this.biAlignMiddle.Text = "Align Middle";
            this.biAlignMiddle.Click += new System.EventHandler(this.biAlignMiddle_Click);
            // biAlignBottom
            this.biAlignBottom.Image = StiReportDesignImages.Layout.ContentAlignBottom(StiImageSize.Normal, true);
            this.biAlignBottom.KeyTips = "B";
            this.biAlignBottom.Name = "biAlignBottom";
            this.biAlignBottom.Text = "Align Bottom";
            this.biAlignBottom.Click += new System.EventHandler(this.biAlignBottom_Click);
            // biMakeHorizontalSpacingEqual
            this.biMakeHorizontalSpacingEqual.BeginGroup = true;
            this.biMakeHorizontalSpacingEqual.Image = StiReportDesignImages.Layout.MakeHorizontalSpacingEqual(StiImageSize.Normal, true);
            this.biMakeHorizontalSpacingEqual.KeyTips = "H";
            this.biMakeHorizontalSpacingEqual.Name = "biMakeHorizontalSpacingEqual";
            this.biMakeHorizontalSpacingEqual.Text = "Make Horizontal Spacing Equal";
            this.biMakeHorizontalSpacingEqual.Click += new System.EventHandler(this.biMakeHorizontalSpacingEqual_Click);
            // biMakeVerticalSpacingEqual
            this.biMakeVerticalSpacingEqual.Image = StiReportDesignImages.Layout.MakeVerticalSpacingEqual(StiImageSize.Normal, true);
            this.biMakeVerticalSpacingEqual.KeyTips = "V";
            this.biMakeVerticalSpacingEqual.Name = "biMakeVerticalSpacingEqual";
            this.biMakeVerticalSpacingEqual.Text = "Make Vertical Spacing Equal";
            this.biMakeVerticalSpacingEqual.Click += new System.EventHandler(this.biMakeVerticalSpacingEqual_Click);
            // biCenterHorizontally
            this.biCenterHorizontally.BeginGroup = true;
            this.biCenterHorizontally.Image = StiReportDesignImages.Layout.CenterHorizontally(StiImageSize.Normal, true);
            this.biCenterHorizontally.KeyTips = "CH";
            this.biCenterHorizontally.Name = "biCenterHorizontally";
            this.biCenterHorizontally.Text = "Center Horizontally";
            this.biCenterHorizontally.Click += new System.EventHandler(this.biCenterHorizontally_Click);
            // biCenterVertically
            this.biCenterVertically.Image = StiReportDesignImages.Layout.CenterVertically(StiImageSize.Normal, true);
            this.biCenterVertically.KeyTips = "CV";
            this.biCenterVertically.Name = "biCenterVertically";
            this.biCenterVertically.Text = "Center Vertically";
            this.biCenterVertically.Click += new System.EventHandler(this.biCenterVertically_Click);
            // biBringToFront
            this.biBringToFront.BeginGroup = true;
            this.biBringToFront.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biBringToFront.Image = StiReportDesignImages.Layout.BringToFront(StiImageSize.Double, true);
            this.biBringToFront.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biBringToFront.ImageSmall = StiReportDesignImages.Layout.BringToFront(StiImageSize.Normal, true);
            this.biBringToFront.KeyTips = "BF";
            this.biBringToFront.Name = "biBringToFront";
            this.biBringToFront.Text = "Bring to Front";
            this.biBringToFront.Click += new System.EventHandler(this.biBringToFront_Click);
            // biSendToBack
            this.biSendToBack.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biSendToBack.Image = StiReportDesignImages.Layout.SendToBack(StiImageSize.Double, true);
            this.biSendToBack.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biSendToBack.ImageSmall = StiReportDesignImages.Layout.SendToBack(StiImageSize.Normal, true);
            this.biSendToBack.KeyTips = "SB";
            this.biSendToBack.Name = "biSendToBack";
            this.biSendToBack.Text = "Send to Back";
            this.biSendToBack.Click += new System.EventHandler(this.biSendToBack_Click);
            // biMoveForward
            this.biMoveForward.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biMoveForward.Image = StiReportDesignImages.Layout.MoveForward(StiImageSize.Double, true);
            this.biMoveForward.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biMoveForward.ImageSmall = StiReportDesignImages.Layout.MoveForward(StiImageSize.Normal, true);
            this.biMoveForward.KeyTips = "MF";
            this.biMoveForward.Name = "biMoveForward";
            this.biMoveForward.Text = "Move Forward";
            this.biMoveForward.Click += new System.EventHandler(this.biMoveForward_Click);
            // biMoveBackward
            this.biMoveBackward.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biMoveBackward.Image = StiReportDesignImages.Layout.MoveBackward(StiImageSize.Double, true);
            this.biMoveBackward.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biMoveBackward.ImageSmall = StiReportDesignImages.Layout.MoveBackward(StiImageSize.Normal, true);
            this.biMoveBackward.KeyTips = "MB";
            this.biMoveBackward.Name = "biMoveBackward";
            this.biMoveBackward.Text = "Move Backward";
            this.biMoveBackward.Click += new System.EventHandler(this.biMoveBackward_Click);
            // biSize
            this.biSize.AutoExpandOnClick = true;
            this.biSize.BeginGroup = true;
            this.biSize.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biSize.Image = StiReportDesignImages.Layout.MakeSameSizeAs(StiImageSize.Double, true);
            this.biSize.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biSize.ImageSmall = StiReportDesignImages.Layout.MakeSameSizeAs(StiImageSize.Normal, true);
            this.biSize.KeyTips = "S";
            this.biSize.Name = "biSize";
            this.biSize.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biMakeSameSize,
            this.biMakeSameWidth,
            this.biMakeSameHeight});
            this.biSize.Text = "Size";
            // biMakeSameSize
            this.biMakeSameSize.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biMakeSameSize.Image = StiReportDesignImages.Layout.MakeSameSizeAs(StiImageSize.Normal, true);
            this.biMakeSameSize.KeyTips = "S";
            this.biMakeSameSize.Name = "biMakeSameSize";
            this.biMakeSameSize.Text = "Make Same Size";
            this.biMakeSameSize.Click += new System.EventHandler(this.biMakeSameSize_Click);
            // biMakeSameWidth
            this.biMakeSameWidth.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biMakeSameWidth.Image = StiReportDesignImages.Layout.MakeSameWidthAs(StiImageSize.Normal, true);
            this.biMakeSameWidth.KeyTips = "W";
            this.biMakeSameWidth.Name = "biMakeSameWidth";
            this.biMakeSameWidth.Text = "Make Same Width";
            this.biMakeSameWidth.Click += new System.EventHandler(this.biMakeSameWidth_Click);
            // biMakeSameHeight
            this.biMakeSameHeight.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biMakeSameHeight.Image = StiReportDesignImages.Layout.MakeSameHeightAs(StiImageSize.Normal, true);
            this.biMakeSameHeight.KeyTips = "H";
            this.biMakeSameHeight.Name = "biMakeSameHeight";
            this.biMakeSameHeight.Text = "Make Same Height";
            this.biMakeSameHeight.Click += new System.EventHandler(this.biMakeSameHeight_Click);
            // itemContainer29
            this.itemContainer29.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer29.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer29.Name = "itemContainer29";
            this.itemContainer29.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biLock,
            this.biLink});
            this.itemContainer29.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // biLock
            this.biLock.AutoCheckOnClick = true;
            this.biLock.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biLock.Image = StiReportDesignImages.Layout.Lock(StiImageSize.Normal, true);
            this.biLock.KeyTips = "L";
            this.biLock.Name = "biLock";
            this.biLock.Text = "Lock";
            this.biLock.Click += new System.EventHandler(this.biLock_Click);
            // biLink
            this.biLink.AutoCheckOnClick = true;
            this.biLink.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biLink.Image = StiReportDesignImages.Layout.Link(StiImageSize.Normal, true);
            this.biLink.KeyTips = "K";
            this.biLink.Name = "biLink";
            this.biLink.Text = "Link";
            this.biLink.Click += new System.EventHandler(this.biLink_Click);
            // ribbonTabHome
            this.ribbonTabHome.Checked = true;
            this.ribbonTabHome.KeyTips = "H";
            this.ribbonTabHome.Name = "ribbonTabHome";
            this.ribbonTabHome.Panel = this.ribbonPanelHome;
            this.ribbonTabHome.Text = "Home";
            // ribbonTabInsert
            this.ribbonTabInsert.KeyTips = "I";
            this.ribbonTabInsert.Name = "ribbonTabInsert";
            this.ribbonTabInsert.Panel = this.ribbonPanelInsert;
            this.ribbonTabInsert.Text = "Insert";
            // ribbonTabReport
            this.ribbonTabReport.KeyTips = "R";
            this.ribbonTabReport.Name = "ribbonTabReport";
            this.ribbonTabReport.Panel = this.ribbonPanelReport;
            this.ribbonTabReport.Text = "Report";
            // ribbonTabPage
            this.ribbonTabPage.KeyTips = "P";
            this.ribbonTabPage.Name = "ribbonTabPage";
            this.ribbonTabPage.Panel = this.ribbonPanelPage;
            this.ribbonTabPage.Text = "Page";
            // ribbonTabLayout
            this.ribbonTabLayout.KeyTips = "L";
            this.ribbonTabLayout.Name = "ribbonTabLayout";
            this.ribbonTabLayout.Panel = this.ribbonPanelLayout;
            this.ribbonTabLayout.Text = "Layout";
            // biPublish
            this.biPublish.ItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eItemAlignment.Center;
            this.biPublish.Name = "biPublish";
            this.biPublish.Text = "Publish";
            this.biPublish.SpecialName = "RibbonStipLoginMenu";
            this.biPublish.Shape = new Stimulsoft.Controls.Win.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.biPublish.Visible = false;
            this.biPublish.Click += new System.EventHandler(this.biPublish_Click);
            // biShare
            this.biShare.ItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eItemAlignment.Center;
            this.biShare.Name = "biShare";
            this.biShare.Text = "Share";
            this.biShare.SpecialName = "RibbonStipLoginMenu";
            this.biShare.Shape = new Stimulsoft.Controls.Win.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.biShare.Visible = false;
            this.biShare.Click += new System.EventHandler(this.biShare_Click);
            // biSelectLanguage
            this.biSelectLanguage.AutoExpandOnClick = true;
            this.biSelectLanguage.ShowArrow = true;
            this.biSelectLanguage.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biSelectLanguage.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Right;
            this.biSelectLanguage.ItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eItemAlignment.Center;
            this.biSelectLanguage.Name = "biSelectLanguage";
            this.biSelectLanguage.SpecialName = "RibbonStipLoginMenu";
            this.biSelectLanguage.Shape = new Stimulsoft.Controls.Win.DotNetBar.RoundRectangleShapeDescriptor(4);
            this.biSelectLanguage.Text = "EN";
            this.biSelectLanguage.Click += new System.EventHandler(this.biSelectLanguage_Click);
            // itemContainerLogin
            this.itemContainerLogin.BackgroundStyle.BackColor = System.Drawing.Color.Transparent;
            this.itemContainerLogin.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainerLogin.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Horizontal;
            this.itemContainerLogin.Name = "itemContainerLogin";
            this.itemContainerLogin.SpecialName = "RibbonStipLoginMenu";
            this.itemContainerLogin.Visible = false;
            this.itemContainerLogin.ItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eItemAlignment.Center;
            this.itemContainerLogin.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biLoginMenu,
            this.biLogin,
            this.buttonItem4,
            this.buttonItem5,
            this.buttonItem6,
            this.buttonItem7});
            // biLoginMenu
            this.biLoginMenu.AutoExpandOnClick = true;
            this.biLoginMenu.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biLoginMenu.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Right;
            this.biLoginMenu.ItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eItemAlignment.Far;
        }
    }
}
