/*
 * Builds part of the designer ribbon. It nests item containers into the Borders, Alignment, Font
 * and Clipboard bars, gives buttons icons, key tips and shortcuts, and attaches click, popup and
 * color handlers. It also sets up the Insert, Page and Report panels, with the Page and Report
 * panels starting hidden.
 */
#region Usings
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.SaveLoad;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Events;
#endregion

namespace Stimulsoft.Report.Design.Ribbon
{
    public partial class StiRibbonDesignerUserControl : System.Windows.Forms.UserControl, IStiVisualThemeControl
    {
        #region Methods
        /// <summary>
        /// Each line dereferences a field, so every field used here must already hold an instance,
        /// or a NullReferenceException is thrown.
        /// </summary>
        private void InitializeComponentPart2()
        {
            this.itemContainer35.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer36});
            this.itemContainer35.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer36.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer36.BeginGroup = true;
            this.itemContainer36.Name = "itemContainer36";
            this.itemContainer36.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biCurrencySymbol,
            this.biDateTimeFormat});
            this.itemContainer36.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biCurrencySymbol
            // 
            this.biCurrencySymbol.AutoExpandOnClick = true;
            this.biCurrencySymbol.Image = Stimulsoft.Report.Images.StiReportImages.Formats.Currency(StiImageSize.Small, true);
            this.biCurrencySymbol.ImagePaddingHorizontal = 20;
            this.biCurrencySymbol.KeyTips = "AN";
            this.biCurrencySymbol.Name = "biCurrencySymbol";
            this.biCurrencySymbol.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biCurrencySymbolTemp});
            this.biCurrencySymbol.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biCurrencySymbol_PopupOpen);
            // 
            // biCurrencySymbolTemp
            // 
            this.biCurrencySymbolTemp.CanCustomize = false;
            this.biCurrencySymbolTemp.Name = "biCurrencySymbolTemp";
            this.biCurrencySymbolTemp.Text = "buttonItem26";
            // 
            // biDateTimeFormat
            // 
            this.biDateTimeFormat.AutoExpandOnClick = true;
            this.biDateTimeFormat.Image = Stimulsoft.Report.Images.StiReportImages.Formats.DateAndTime(StiImageSize.Small, true);
            this.biDateTimeFormat.ImagePaddingHorizontal = 20;
            this.biDateTimeFormat.KeyTips = "AD";
            this.biDateTimeFormat.Name = "biDateTimeFormat";
            this.biDateTimeFormat.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biDateTimeFormatTemp});
            this.biDateTimeFormat.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biDateTimeFormat_PopupOpen);
            // 
            // biDateTimeFormatTemp
            // 
            this.biDateTimeFormatTemp.CanCustomize = false;
            this.biDateTimeFormatTemp.Name = "biDateTimeFormatTemp";
            this.biDateTimeFormatTemp.Text = "buttonItem16";
            // 
            // ribbonBarBorders
            // 
            this.ribbonBarBorders.AutoOverflowEnabled = true;
            this.ribbonBarBorders.BackgroundMouseOverStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarBorders.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarBorders.ContainerControlProcessDialogKey = true;
            this.ribbonBarBorders.DialogLauncherVisible = true;
            this.ribbonBarBorders.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarBorders.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer19});
            this.ribbonBarBorders.Location = new System.Drawing.Point(456, 0);
            this.ribbonBarBorders.Name = "ribbonBarBorders";
            this.ribbonBarBorders.Size = new System.Drawing.Size(StyleItemWidth, 93);
            this.ribbonBarBorders.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Custom;
            this.ribbonBarBorders.TabIndex = 3;
            this.ribbonBarBorders.Text = "Borders";
            this.ribbonBarBorders.AutoSizeItems = false;
            this.ribbonBarBorders.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarBorders.TitleStyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarBorders.VerticalItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eVerticalItemsAlignment.Middle;
            this.ribbonBarBorders.LaunchDialog += new EventHandler(this.ribbonBarBorders_LaunchDialog);
            //
            // itemContainer19
            // 
            this.itemContainer19.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer19.ItemSpacing = 8;
            this.itemContainer19.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer19.Name = "itemContainer19";
            this.itemContainer19.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer20,
            this.itemContainer21});
            this.itemContainer19.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer19.VerticalItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eVerticalItemsAlignment.Top;
            // 
            // itemContainer20
            // 
            this.itemContainer20.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer20.Name = "itemContainer20";
            this.itemContainer20.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer22,
            this.itemContainer23});
            this.itemContainer20.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // itemContainer22
            // 
            this.itemContainer22.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer22.BeginGroup = true;
            this.itemContainer22.Name = "itemContainer22";
            this.itemContainer22.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biBorderAll,
            this.biBorderNone});
            this.itemContainer22.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biBorderAll
            // 
            this.biBorderAll.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.BorderAll(StiImageSize.Small, true);
            this.biBorderAll.KeyTips = "BA";
            this.biBorderAll.Name = "biBorderAll";
            this.biBorderAll.Click += new System.EventHandler(this.biBorderAll_Click);
            // 
            // biBorderNone
            // 
            this.biBorderNone.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.BorderNone(StiImageSize.Small, true);
            this.biBorderNone.KeyTips = "BN";
            this.biBorderNone.Name = "biBorderNone";
            this.biBorderNone.Click += new System.EventHandler(this.biBorderNone_Click);
            // 
            // itemContainer23
            // 
            this.itemContainer23.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer23.BeginGroup = true;
            this.itemContainer23.Name = "itemContainer23";
            this.itemContainer23.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biBorderTop,
            this.biBorderLeft,
            this.biBorderBottom,
            this.biBorderRight});
            this.itemContainer23.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biBorderTop
            // 
            this.biBorderTop.AutoCheckOnClick = true;
            this.biBorderTop.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.BorderTop(StiImageSize.Small, true);
            this.biBorderTop.KeyTips = "BT";
            this.biBorderTop.Name = "biBorderTop";
            this.biBorderTop.Click += new System.EventHandler(this.biBorderTop_Click);
            // 
            // biBorderLeft
            // 
            this.biBorderLeft.AutoCheckOnClick = true;
            this.biBorderLeft.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.BorderLeft(StiImageSize.Small, true);
            this.biBorderLeft.KeyTips = "BL";
            this.biBorderLeft.Name = "biBorderLeft";
            this.biBorderLeft.Click += new System.EventHandler(this.biBorderLeft_Click);
            // 
            // biBorderBottom
            // 
            this.biBorderBottom.AutoCheckOnClick = true;
            this.biBorderBottom.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.BorderBottom(StiImageSize.Small, true);
            this.biBorderBottom.KeyTips = "BB";
            this.biBorderBottom.Name = "biBorderBottom";
            this.biBorderBottom.Click += new System.EventHandler(this.biBorderBottom_Click);
            // 
            // biBorderRight
            // 
            this.biBorderRight.AutoCheckOnClick = true;
            this.biBorderRight.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.BorderRight(StiImageSize.Small, true);
            this.biBorderRight.KeyTips = "BR";
            this.biBorderRight.Name = "biBorderRight";
            this.biBorderRight.Click += new System.EventHandler(this.biBorderRight_Click);
            // 
            // itemContainer21
            // 
            this.itemContainer21.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer21.Name = "itemContainer21";
            this.itemContainer21.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer24,
            this.itemContainer25});
            this.itemContainer21.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // itemContainer24
            // 
            this.itemContainer24.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer24.BeginGroup = true;
            this.itemContainer24.Name = "itemContainer24";
            this.itemContainer24.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biBorderShadow});
            this.itemContainer24.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biBorderShadow
            // 
            this.biBorderShadow.AutoCheckOnClick = true;
            this.biBorderShadow.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.BorderShadow(StiImageSize.Small, true);
            this.biBorderShadow.KeyTips = "BH";
            this.biBorderShadow.Name = "biBorderShadow";
            this.biBorderShadow.Click += new System.EventHandler(this.biBorderShadow_Click);
            // 
            // itemContainer25
            // 
            this.itemContainer25.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer25.BeginGroup = true;
            this.itemContainer25.Name = "itemContainer25";
            this.itemContainer25.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biFillBrush,
            this.biBorderColor});
            this.itemContainer25.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biFillBrush
            // 
            this.biFillBrush.AutoExpandOnClick = true;
            this.biFillBrush.ColorIcon = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.Fill(StiImageSize.Small, true);
            this.biFillBrush.KeyTips = "BC";
            this.biFillBrush.Name = "biFillBrush";
            this.biFillBrush.SelectedColorChanged += new System.EventHandler(this.biFillBrush_SelectedColorChanged);
            // 
            // biBorderColor
            // 
            this.biBorderColor.AutoExpandOnClick = true;
            this.biBorderColor.ColorIcon = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.Brush(StiImageSize.Small, true);
            this.biBorderColor.KeyTips = "BF";
            this.biBorderColor.Name = "biBorderColor";
            this.biBorderColor.SelectedColorChanged += new System.EventHandler(this.biBorderColor_SelectedColorChanged);
            // 
            // ribbonBarAlignment
            // 
            this.ribbonBarAlignment.AutoOverflowEnabled = true;
            this.ribbonBarAlignment.BackgroundMouseOverStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarAlignment.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarAlignment.ContainerControlProcessDialogKey = true;
            this.ribbonBarAlignment.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarAlignment.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer17});
            this.ribbonBarAlignment.Location = new System.Drawing.Point(313, 0);
            this.ribbonBarAlignment.Name = "ribbonBarAlignment";
            this.ribbonBarAlignment.Size = new System.Drawing.Size(143, 93);
            this.ribbonBarAlignment.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Custom;
            this.ribbonBarAlignment.TabIndex = 2;
            this.ribbonBarAlignment.Text = "Alignment";
            this.ribbonBarAlignment.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarAlignment.TitleStyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarAlignment.VerticalItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eVerticalItemsAlignment.Middle;
            this.ribbonBarAlignment.AutoSizeItems = false;
            // 
            // itemContainer17
            // 
            this.itemContainer17.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer17.ItemSpacing = 8;
            this.itemContainer17.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer17.Name = "itemContainer17";
            this.itemContainer17.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer14,
            this.itemContainer18});
            this.itemContainer17.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer17.VerticalItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eVerticalItemsAlignment.Top;
            // 
            // itemContainer14
            // 
            this.itemContainer14.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer14.Name = "itemContainer14";
            this.itemContainer14.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer15,
            this.itemContainer16});
            this.itemContainer14.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // itemContainer15
            // 
            this.itemContainer15.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer15.BeginGroup = true;
            this.itemContainer15.Name = "itemContainer15";
            this.itemContainer15.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biContentAlignTop,
            this.biContentAlignMiddle,
            this.biContentAlignBottom});
            this.itemContainer15.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biContentAlignTop
            // 
            this.biContentAlignTop.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.AlignTop(StiImageSize.Small, true);
            this.biContentAlignTop.KeyTips = "AT";
            this.biContentAlignTop.Name = "biContentAlignTop";
            this.biContentAlignTop.Click += new System.EventHandler(this.biContentAlignTop_Click);
            // 
            // biContentAlignMiddle
            // 
            this.biContentAlignMiddle.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.AlignMiddle(StiImageSize.Small, true);
            this.biContentAlignMiddle.KeyTips = "AM";
            this.biContentAlignMiddle.Name = "biContentAlignMiddle";
            this.biContentAlignMiddle.Click += new System.EventHandler(this.biContentAlignMiddle_Click);
            // 
            // biContentAlignBottom
            // 
            this.biContentAlignBottom.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.AlignBottom(StiImageSize.Small, true);
            this.biContentAlignBottom.KeyTips = "AB";
            this.biContentAlignBottom.Name = "biContentAlignBottom";
            this.biContentAlignBottom.Click += new System.EventHandler(this.biContentAlignBottom_Click);
            // 
            // itemContainer16
            // 
            this.itemContainer16.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer16.BeginGroup = true;
            this.itemContainer16.Name = "itemContainer16";
            this.itemContainer16.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biRotateText,
            this.biWordWrap});
            this.itemContainer16.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biRotateText
            // 
            this.biRotateText.AutoExpandOnClick = true;
            this.biRotateText.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.RotateText(StiImageSize.Small, true);
            this.biRotateText.KeyTips = "FQ";
            this.biRotateText.Name = "biRotateText";
            this.biRotateText.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.cmRotateAngle0,
            this.cmRotateAngle45,
            this.cmRotateAngle90,
            this.cmRotateAngle180,
            this.cmRotateAngle270});
            this.biRotateText.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biRotateText_PopupOpen);
            // 
            // cmRotateAngle0
            // 
            this.cmRotateAngle0.CanCustomize = false;
            this.cmRotateAngle0.KeyTips = "0";
            this.cmRotateAngle0.Name = "cmRotateAngle0";
            this.cmRotateAngle0.Text = "0";
            this.cmRotateAngle0.Click += new System.EventHandler(this.cmRotateAngle0_Click);
            // 
            // cmRotateAngle45
            // 
            this.cmRotateAngle45.CanCustomize = false;
            this.cmRotateAngle45.KeyTips = "1";
            this.cmRotateAngle45.Name = "cmRotateAngle45";
            this.cmRotateAngle45.Text = "45";
            this.cmRotateAngle45.Click += new System.EventHandler(this.cmRotateAngle45_Click);
            // 
            // cmRotateAngle90
            // 
            this.cmRotateAngle90.CanCustomize = false;
            this.cmRotateAngle90.KeyTips = "2";
            this.cmRotateAngle90.Name = "cmRotateAngle90";
            this.cmRotateAngle90.Text = "90";
            this.cmRotateAngle90.Click += new System.EventHandler(this.cmRotateAngle90_Click);
            // 
            // cmRotateAngle180
            // 
            this.cmRotateAngle180.CanCustomize = false;
            this.cmRotateAngle180.KeyTips = "3";
            this.cmRotateAngle180.Name = "cmRotateAngle180";
            this.cmRotateAngle180.Text = "180";
            this.cmRotateAngle180.Click += new System.EventHandler(this.cmRotateAngle180_Click);
            // 
            // cmRotateAngle270
            // 
            this.cmRotateAngle270.CanCustomize = false;
            this.cmRotateAngle270.KeyTips = "4";
            this.cmRotateAngle270.Name = "cmRotateAngle270";
            this.cmRotateAngle270.Text = "270";
            this.cmRotateAngle270.Click += new System.EventHandler(this.cmRotateAngle270_Click);
            // 
            // biWordWrap
            // 
            this.biWordWrap.AutoCheckOnClick = true;
            this.biWordWrap.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.WrapText(StiImageSize.Small, true);
            this.biWordWrap.KeyTips = "W";
            this.biWordWrap.Name = "biWordWrap";
            this.biWordWrap.Text = "Word Wrap";
            this.biWordWrap.Click += new System.EventHandler(this.biWordWrap_Click);
            // 
            // itemContainer18
            // 
            this.itemContainer18.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer18.HorizontalItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eHorizontalItemsAlignment.Center;
            this.itemContainer18.Name = "itemContainer18";
            this.itemContainer18.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer9,
            this.itemContainer40});
            this.itemContainer18.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // itemContainer9
            // 
            this.itemContainer9.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer9.BeginGroup = true;
            this.itemContainer9.Name = "itemContainer9";
            this.itemContainer9.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biContentAlignLeft,
            this.biContentAlignCenter,
            this.biContentAlignRight,
            this.biContentAlignWidth});
            this.itemContainer9.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biContentAlignLeft
            // 
            this.biContentAlignLeft.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.AlignLeft(StiImageSize.Small, true);
            this.biContentAlignLeft.KeyTips = "AL";
            this.biContentAlignLeft.Name = "biContentAlignLeft";
            this.biContentAlignLeft.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlL);
            this.biContentAlignLeft.Click += new System.EventHandler(this.biContentAlignLeft_Click);
            // 
            // biContentAlignCenter
            // 
            this.biContentAlignCenter.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.AlignCenter(StiImageSize.Small, true);
            this.biContentAlignCenter.KeyTips = "AC";
            this.biContentAlignCenter.Name = "biContentAlignCenter";
            this.biContentAlignCenter.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlE);
            this.biContentAlignCenter.Click += new System.EventHandler(this.biContentAlignCenter_Click);
            // 
            // biContentAlignRight
            // 
            this.biContentAlignRight.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.AlignRight(StiImageSize.Small, true);
            this.biContentAlignRight.KeyTips = "AR";
            this.biContentAlignRight.Name = "biContentAlignRight";
            this.biContentAlignRight.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlR);
            this.biContentAlignRight.Click += new System.EventHandler(this.biContentAlignRight_Click);
            // 
            // biContentAlignWidth
            // 
            this.biContentAlignWidth.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.AlignJustify(StiImageSize.Small, true);
            this.biContentAlignWidth.KeyTips = "AJ";
            this.biContentAlignWidth.Name = "biContentAlignWidth";
            this.biContentAlignWidth.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlJ);
            this.biContentAlignWidth.Click += new System.EventHandler(this.biContentAlignWidth_Click);
            // 
            // itemContainer40
            // 
            this.itemContainer40.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer40.BeginGroup = true;
            this.itemContainer40.Name = "itemContainer40";
            this.itemContainer40.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biLineSpacing});
            this.itemContainer40.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biLineSpacing
            // 
            this.biLineSpacing.AutoExpandOnClick = true;
            this.biLineSpacing.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.LineSpacing(StiImageSize.Small, true);
            this.biLineSpacing.KeyTips = "FQ";
            this.biLineSpacing.Name = "biLineSpacing";
            this.biLineSpacing.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.cmLineSpacing1,
            this.cmLineSpacing115,
            this.cmLineSpacing15,
            this.cmLineSpacing2,
            this.cmLineSpacing25,
            this.cmLineSpacing3});
            this.biLineSpacing.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.biLineSpacing_PopupOpen);
            // 
            // cmLineSpacing1
            // 
            this.cmLineSpacing1.CanCustomize = false;
            this.cmLineSpacing1.KeyTips = "0";
            this.cmLineSpacing1.Name = "cmLineSpacing1";
            this.cmLineSpacing1.Text = "1.0";
            this.cmLineSpacing1.Click += new System.EventHandler(this.cmLineSpacing1_Click);
            // 
            // cmLineSpacing115
            // 
            this.cmLineSpacing115.CanCustomize = false;
            this.cmLineSpacing115.KeyTips = "0";
            this.cmLineSpacing115.Name = "cmLineSpacing115";
            this.cmLineSpacing115.Text = "1.15";
            this.cmLineSpacing115.Click += new System.EventHandler(this.cmLineSpacing115_Click);
            // 
            // cmLineSpacing15
            // 
            this.cmLineSpacing15.CanCustomize = false;
            this.cmLineSpacing15.KeyTips = "0";
            this.cmLineSpacing15.Name = "cmLineSpacing15";
            this.cmLineSpacing15.Text = "1.5";
            this.cmLineSpacing15.Click += new System.EventHandler(this.cmLineSpacing15_Click);
            // 
            // cmLineSpacing2
            // 
            this.cmLineSpacing2.CanCustomize = false;
            this.cmLineSpacing2.KeyTips = "0";
            this.cmLineSpacing2.Name = "cmLineSpacing2";
            this.cmLineSpacing2.Text = "2.0";
            this.cmLineSpacing2.Click += new System.EventHandler(this.cmLineSpacing2_Click);
            // 
            // cmLineSpacing25
            // 
            this.cmLineSpacing25.CanCustomize = false;
            this.cmLineSpacing25.KeyTips = "0";
            this.cmLineSpacing25.Name = "cmLineSpacing25";
            this.cmLineSpacing25.Text = "2.5";
            this.cmLineSpacing25.Click += new System.EventHandler(this.cmLineSpacing25_Click);
            // 
            // cmLineSpacing3
            // 
            this.cmLineSpacing3.CanCustomize = false;
            this.cmLineSpacing3.KeyTips = "0";
            this.cmLineSpacing3.Name = "cmLineSpacing3";
            this.cmLineSpacing3.Text = "3.0";
            this.cmLineSpacing3.Click += new System.EventHandler(this.cmLineSpacing3_Click);
            // 
            // ribbonBarFont
            // 
            this.ribbonBarFont.AutoOverflowEnabled = true;
            this.ribbonBarFont.BackgroundMouseOverStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarFont.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarFont.ContainerControlProcessDialogKey = true;
            this.ribbonBarFont.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarFont.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer10});
            this.ribbonBarFont.Location = new System.Drawing.Point(116, 0);
            this.ribbonBarFont.Name = "ribbonBarFont";
            this.ribbonBarFont.Size = new System.Drawing.Size(197, 93);
            this.ribbonBarFont.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Custom;
            this.ribbonBarFont.TabIndex = 1;
            this.ribbonBarFont.Text = "Font";
            this.ribbonBarFont.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarFont.TitleStyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarFont.VerticalItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eVerticalItemsAlignment.Middle;
            this.ribbonBarFont.AutoSizeItems = false;
            this.ribbonBarFont.DialogLauncherVisible = true;
            this.ribbonBarFont.LaunchDialog += new EventHandler(this.ribbonBarFont_LaunchDialog);
            //
            // itemContainer10
            // 
            this.itemContainer10.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer10.ItemSpacing = 8;
            this.itemContainer10.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer10.Name = "itemContainer10";
            this.itemContainer10.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer7,
            this.itemContainer11});
            this.itemContainer10.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer10.VerticalItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eVerticalItemsAlignment.Top;
            // 
            // itemContainer7
            // 
            this.itemContainer7.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer7.Name = "itemContainer7";
            this.itemContainer7.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.cbFont,
            this.cbFontSize});
            this.itemContainer7.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.cbFont.Caption = "comboBoxItem1";
            this.cbFont.ComboWidth = 127;
            this.cbFont.DropDownHeight = 500;
            this.cbFont.FontCombo = true;
            this.cbFont.KeyTips = "FF";
            this.cbFont.Name = "cbFont";
            this.cbFontSize.Caption = "comboBoxItem2";
            this.cbFontSize.ComboWidth = 50;
            this.cbFontSize.DropDownHeight = 106;
            this.cbFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cbFontSize.Items.AddRange(new object[] {
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.cbFontSize.KeyTips = "FS";
            this.cbFontSize.Name = "cbFontSize";
            this.cbFontSize.SelectedIndexChanged += new System.EventHandler(this.cbFontSize_SelectedIndexChanged);
            // 
            // itemContainer11
            // 
            this.itemContainer11.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer11.Name = "itemContainer11";
            this.itemContainer11.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer12,
            this.itemContainer13,
            this.itemContainer8,
            this.itemContainer28});
            this.itemContainer11.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // itemContainer12
            // 
            this.itemContainer12.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer12.BeginGroup = true;
            this.itemContainer12.Name = "itemContainer12";
            this.itemContainer12.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biFontBold,
            this.biFontItalic,
            this.biFontUnderline,
            this.biFontStrikeout});
            this.itemContainer12.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biFontBold
            // 
            this.biFontBold.AutoCheckOnClick = true;
            this.biFontBold.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.FontStyleBold(StiImageSize.Small, true);
            this.biFontBold.KeyTips = "1";
            this.biFontBold.Name = "biFontBold";
            this.biFontBold.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlB);
            this.biFontBold.Click += new System.EventHandler(this.biFontBold_Click);
            // 
            // biFontItalic
            // 
            this.biFontItalic.AutoCheckOnClick = true;
            this.biFontItalic.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.FontStyleItalic(StiImageSize.Small, true);
            this.biFontItalic.KeyTips = "2";
            this.biFontItalic.Name = "biFontItalic";
            this.biFontItalic.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlI);
            this.biFontItalic.Click += new System.EventHandler(this.biFontItalic_Click);
            // 
            // biFontUnderline
            // 
            this.biFontUnderline.AutoCheckOnClick = true;
            this.biFontUnderline.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.FontStyleUnderline(StiImageSize.Small, true);
            this.biFontUnderline.KeyTips = "3";
            this.biFontUnderline.Name = "biFontUnderline";
            this.biFontUnderline.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlU);
            this.biFontUnderline.Click += new System.EventHandler(this.biFontUnderline_Click);
            // 
            // biFontStrikeout
            // 
            this.biFontStrikeout.AutoCheckOnClick = true;
            this.biFontStrikeout.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.FontStyleStrikethrough(StiImageSize.Small, true);
            this.biFontStrikeout.KeyTips = "4";
            this.biFontStrikeout.Name = "biFontStrikeout";
            this.biFontStrikeout.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.Ctrl5);
            this.biFontStrikeout.Click += new System.EventHandler(this.biFontStrikeout_Click);
            // 
            // itemContainer13
            // 
            this.itemContainer13.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer13.BeginGroup = true;
            this.itemContainer13.Name = "itemContainer13";
            this.itemContainer13.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biTextBrush});
            this.itemContainer13.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biTextBrush
            // 
            this.biTextBrush.AutoExpandOnClick = true;
            this.biTextBrush.ColorIcon = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.FontColor(StiImageSize.Small, true);
            this.biTextBrush.KeyTips = "FC";
            this.biTextBrush.Name = "biTextBrush";
            this.biTextBrush.SelectedColorChanged += new System.EventHandler(this.biTextBrush_SelectedColorChanged);
            // 
            // itemContainer8
            // 
            this.itemContainer8.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer8.BeginGroup = true;
            this.itemContainer8.Name = "itemContainer8";
            this.itemContainer8.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biFontGrow,
            this.biFontShrink});
            this.itemContainer8.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biFontGrow
            // 
            this.biFontGrow.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.FontSizeIncrease(StiImageSize.Small, true);
            this.biFontGrow.KeyTips = "FG";
            this.biFontGrow.Name = "biFontGrow";
            this.biFontGrow.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlAdd);
            this.biFontGrow.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlOemplus);
            this.biFontGrow.Click += new System.EventHandler(this.biFontGrow_Click);
            // 
            // biFontShrink
            // 
            this.biFontShrink.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.FontSizeDecrease(StiImageSize.Small, true);
            this.biFontShrink.KeyTips = "FK";
            this.biFontShrink.Name = "biFontShrink";
            this.biFontShrink.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlSubtract);
            this.biFontShrink.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlOemMinus);
            this.biFontShrink.Click += new System.EventHandler(this.biFontShrink_Click);
            // 
            // itemContainer28
            // 
            this.itemContainer28.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer28.BeginGroup = true;
            this.itemContainer28.Name = "itemContainer28";
            this.itemContainer28.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biClearContents});
            this.itemContainer28.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biClearContents
            // 
            this.biClearContents.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.ClearContent(StiImageSize.Small, true);
            this.biClearContents.KeyTips = "E";
            this.biClearContents.Name = "biClearContents";
            this.biClearContents.Click += new System.EventHandler(this.biClearContents_Click);
            // 
            // ribbonBarClipboard
            // 
            this.ribbonBarClipboard.AutoOverflowEnabled = true;
            this.ribbonBarClipboard.BackgroundMouseOverStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarClipboard.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarClipboard.ContainerControlProcessDialogKey = true;
            this.ribbonBarClipboard.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarClipboard.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.itemContainer5,
            this.itemContainer6});
            this.ribbonBarClipboard.Location = new System.Drawing.Point(10, 0);
            this.ribbonBarClipboard.Name = "ribbonBarClipboard";
            this.ribbonBarClipboard.Size = new System.Drawing.Size(113, 93);
            this.ribbonBarClipboard.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Custom;
            this.ribbonBarClipboard.TabIndex = 0;
            this.ribbonBarClipboard.Text = "Clipboard";
            this.ribbonBarClipboard.AutoSizeItems = false;
            this.ribbonBarClipboard.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarClipboard.TitleStyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // itemContainer5
            // 
            this.itemContainer5.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer5.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer5.Name = "itemContainer5";
            this.itemContainer5.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biPaste});
            this.itemContainer5.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biPaste
            // 
            this.biPaste.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.ClipboardPaste(StiImageSize.Large, true);
            this.biPaste.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biPaste.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.ClipboardPaste(StiImageSize.Small, true);
            this.biPaste.KeyTips = "V";
            this.biPaste.Name = "biPaste";
            this.biPaste.Text = "Paste";
            this.biPaste.Click += new System.EventHandler(this.biPaste_Click);
            // 
            // itemContainer6
            // 
            this.itemContainer6.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer6.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer6.Name = "itemContainer6";
            this.itemContainer6.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biCut,
            this.biCopy,
            this.biDelete});
            this.itemContainer6.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biCut
            // 
            this.biCut.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biCut.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.ClipboardCut(StiImageSize.Small, true);
            this.biCut.KeyTips = "X";
            this.biCut.Name = "biCut";
            this.biCut.Text = "Cut";
            this.biCut.Click += new System.EventHandler(this.biCut_Click);
            // 
            // biCopy
            // 
            this.biCopy.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biCopy.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.ClipboardCopy(StiImageSize.Small, true);
            this.biCopy.KeyTips = "C";
            this.biCopy.Name = "biCopy";
            this.biCopy.Text = "Copy";
            this.biCopy.Click += new System.EventHandler(this.biCopy_Click);
            // 
            // biDelete
            // 
            this.biDelete.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biDelete.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Remove(StiImageSize.Small, true);
            this.biDelete.KeyTips = "D";
            this.biDelete.Name = "biDelete";
            this.biDelete.Text = "Delete";
            this.biDelete.Click += new System.EventHandler(this.biDelete_Click);
            // 
            // ribbonPanelInsert
            // 
            this.ribbonPanelInsert.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Custom;
            this.ribbonPanelInsert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelInsert.Location = new System.Drawing.Point(0, 57);
            this.ribbonPanelInsert.Name = "ribbonPanelInsert";
            this.ribbonPanelInsert.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanelInsert.Size = new System.Drawing.Size(1125, 90);
            this.ribbonPanelInsert.Style.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonPanelInsert.StyleMouseDown.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonPanelInsert.StyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonPanelInsert.TabIndex = 2;
            // 
            // ribbonPanelPage
            // 
            this.ribbonPanelPage.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Custom;
            this.ribbonPanelPage.Controls.Add(this.ribbonBarViewOptions);
            this.ribbonPanelPage.Controls.Add(this.ribbonBarView);
            this.ribbonPanelPage.Controls.Add(this.ribbonBarPageSetup);
            this.ribbonPanelPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelPage.Location = new System.Drawing.Point(0, 57);
            this.ribbonPanelPage.Name = "ribbonPanelPage";
            this.ribbonPanelPage.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanelPage.Size = new System.Drawing.Size(1125, 90);
            this.ribbonPanelPage.Style.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonPanelPage.StyleMouseDown.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonPanelPage.StyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonPanelPage.TabIndex = 3;
            this.ribbonPanelPage.Visible = false;
            // 
            // ribbonPanelReport
            // 
            this.ribbonPanelReport.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Custom;
            this.ribbonPanelReport.Controls.Add(this.ribbonBarReport);
            this.ribbonPanelReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ribbonPanelReport.Location = new System.Drawing.Point(0, 57);
            this.ribbonPanelReport.Name = "ribbonPanelReport";
            this.ribbonPanelReport.Padding = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this.ribbonPanelReport.Size = new System.Drawing.Size(1125, 90);
            this.ribbonPanelReport.Style.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonPanelReport.StyleMouseDown.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonPanelReport.StyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonPanelReport.TabIndex = 3;
            this.ribbonPanelReport.Visible = false;
            // 
            // ribbonBarViewOptions
            // 
            this.ribbonBarViewOptions.AutoOverflowEnabled = true;
            this.ribbonBarViewOptions.BackgroundMouseOverStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarViewOptions.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarViewOptions.ContainerControlProcessDialogKey = true;
            this.ribbonBarViewOptions.Dock = System.Windows.Forms.DockStyle.Left;
            this.ribbonBarViewOptions.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biViewShowGrid,
            this.itemContainer38,
            this.itemContainer39,
            this.biQuickInfo,
            this.biDockingPanels});
            this.ribbonBarViewOptions.Location = new System.Drawing.Point(310, 0);
            this.ribbonBarViewOptions.Name = "ribbonBarViewOptions";
            this.ribbonBarViewOptions.Size = new System.Drawing.Size(372, 87);
            this.ribbonBarViewOptions.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Custom;
            this.ribbonBarViewOptions.TabIndex = 0;
            this.ribbonBarViewOptions.Text = "View Options";
            this.ribbonBarViewOptions.AutoSizeItems = false;
            this.ribbonBarViewOptions.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.ribbonBarViewOptions.TitleStyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // itemContainer38
            // 
            this.itemContainer38.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemContainer38.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemContainer38.Name = "itemContainer38";
            this.itemContainer38.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biViewAlignToGrid,
            this.biGridMode,
            this.biViewShowHeaders});
            this.itemContainer38.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // biViewShowGrid
            // 
            this.biViewShowGrid.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biViewShowGrid.CanCustomize = false;
            this.biViewShowGrid.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.ShowGrid(StiImageSize.Large, true);
            this.biViewShowGrid.ImagePosition = Stimulsoft.Controls.Win.DotNetBar.eImagePosition.Top;
            this.biViewShowGrid.ImageSmall = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.ShowGrid(StiImageSize.Small, true);
            this.biViewShowGrid.KeyTips = "SG";
        }
        #endregion
    }
}
