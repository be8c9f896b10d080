using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Design.Styles;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using Stimulsoft.Report.Components.Table;
using Newtonsoft.Json;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Maps;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design
{
	public partial class StiStyleDesigner : StiInplaceToolForm
	{
		#region Methods
		/// <summary>
		/// Builds the dialog layout. Docking runs in reverse of Controls.Add order, so glButtons
		/// and panelBottom take the bottom edge before panelContainer fills what remains.
		/// Context-menu and toolbar add items share click handlers.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.contextMenuBar = new Stimulsoft.Report.Design.Controls.StiContextMenuBarX();
            this.contextMenuStyles = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAddStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAddComponentStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAddChartStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAddGaugeStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAddMapStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAddCrossTableStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAddTableStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAddCardsStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAddIndicatorStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAddProgressStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAddDialogStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemAddWatermarkStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemDuplicate = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemCut = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemCopy = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemPaste = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemDelete = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.buttonItemCreateStyleCollection = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.tbStyleOpen = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.tbStyleSave = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.tbStyleAdd = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.biComponentStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biChartStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biGaugeStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biMapStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biCrossTabStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biTableStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biCardsStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biIndicatorStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biProgressStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biDialogStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biWatermarkStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.tbActions = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.tbStylesCreate = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.tbStyleRemove = new Stimulsoft.Controls.StiToolButton();
            this.tbStyleGet = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.bar1 = new Stimulsoft.Controls.StiToolBar();
            this.textBoxFindComponent = new Stimulsoft.Report.Design.Controls.StiSearchBox();
            this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
            this.btSettings = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.miHeaderFilter = new Stimulsoft.Report.Design.Controls.StiLabelItemX();
            this.miShowComponentStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miShowChartStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miShowGaugeStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miShowMapStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miShowCrossTabStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miShowTableStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miShowCardsStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miShowIndicatorStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miShowProgressStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miShowDialogStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miShowWatermarkStyle = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miHeaderSort = new Stimulsoft.Report.Design.Controls.StiLabelItemX();
            this.miSortAsc = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miSortDesc = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.miSortNone = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.stiToolButton3 = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton1 = new Stimulsoft.Controls.StiToolButton();
            this.DotNetBarManager = new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager(this.components);
            this.DockSiteBottom = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.DockSiteLeft = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.DockSiteRight = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.dockSite4 = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.dockSite1 = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.dockSite2 = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.dockSite3 = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.DockSiteTop = new Stimulsoft.Controls.Win.DotNetBar.DockSite();
            this.treeViewStyles = new Stimulsoft.Report.Design.Styles.StiStylesTreeView();
            this.stiGroupPanel1 = new Stimulsoft.Controls.StiGroupPanel();
            this.panelBottom = new Stimulsoft.Controls.StiGroupPanel();
            this.stiGroupPanel3 = new Stimulsoft.Controls.StiGroupPanel();
            this.panelContainer = new Stimulsoft.Controls.StiPanelBox();
            this.glButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).BeginInit();
            this.bar1.SuspendLayout();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Controls.Add(this.contextMenuBar);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 502);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(549, 50);
            this.glButtons.TabIndex = 1;
            // 
            // btOk
            // 
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(379, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 26);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(454, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(462, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 26);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // contextMenuBar
            // 
            this.contextMenuBar.AntiAlias = true;
            this.contextMenuBar.DockSide = Stimulsoft.Controls.Win.DotNetBar.eDockSide.Bottom;
            this.contextMenuBar.DockTabStripHeight = 60;
            this.contextMenuBar.Font = new System.Drawing.Font("Arial", 9F);
            this.contextMenuBar.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.contextMenuStyles});
            this.contextMenuBar.Location = new System.Drawing.Point(79, 7);
            this.contextMenuBar.Name = "contextMenuBar";
            this.contextMenuBar.Size = new System.Drawing.Size(204, 31);
            this.contextMenuBar.Stretch = true;
            this.contextMenuBar.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010;
            this.contextMenuBar.TabIndex = 30;
            this.contextMenuBar.TabStop = false;
            this.contextMenuBar.Text = "contextMenuBar1";
            this.contextMenuBar.WrapItemsDock = true;
            // 
            // contextMenuStyles
            // 
            this.contextMenuStyles.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.contextMenuStyles.ImagePaddingHorizontal = 16;
            this.contextMenuStyles.ImagePaddingVertical = 12;
            this.contextMenuStyles.Name = "contextMenuStyles";
            this.contextMenuStyles.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.buttonItemAddStyle,
            this.buttonItemDuplicate,
            this.buttonItemCut,
            this.buttonItemCopy,
            this.buttonItemPaste,
            this.buttonItemDelete,
            this.buttonItemCreateStyleCollection});
            this.contextMenuStyles.Text = "contextMenuStyles";
            // 
            // buttonItemAddStyle
            // 
            this.buttonItemAddStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAddStyle.ImagePaddingHorizontal = 16;
            this.buttonItemAddStyle.ImagePaddingVertical = 12;
            this.buttonItemAddStyle.Name = "buttonItemAddStyle";
            this.buttonItemAddStyle.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.buttonItemAddComponentStyle,
            this.buttonItemAddChartStyle,
            this.buttonItemAddGaugeStyle,
            this.buttonItemAddMapStyle,
            this.buttonItemAddCrossTableStyle,
            this.buttonItemAddTableStyle,
            this.buttonItemAddCardsStyle,
            this.buttonItemAddIndicatorStyle,
            this.buttonItemAddProgressStyle,
            this.buttonItemAddDialogStyle,
            this.buttonItemAddWatermarkStyle});
            this.buttonItemAddStyle.Text = "Add Style";
            // 
            // buttonItemAddComponentStyle
            // 
            this.buttonItemAddComponentStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAddComponentStyle.ImagePaddingHorizontal = 16;
            this.buttonItemAddComponentStyle.ImagePaddingVertical = 12;
            this.buttonItemAddComponentStyle.Name = "buttonItemAddComponentStyle";
            this.buttonItemAddComponentStyle.Text = "Component";
            this.buttonItemAddComponentStyle.Click += new System.EventHandler(this.ButtonAddComponentStyle_Click);
            // 
            // buttonItemAddChartStyle
            // 
            this.buttonItemAddChartStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAddChartStyle.ImagePaddingHorizontal = 16;
            this.buttonItemAddChartStyle.ImagePaddingVertical = 12;
            this.buttonItemAddChartStyle.Name = "buttonItemAddChartStyle";
            this.buttonItemAddChartStyle.Text = "Chart";
            this.buttonItemAddChartStyle.Click += new System.EventHandler(this.ButtonAddChartStyle_Click);
            // 
            // buttonItemAddGaugeStyle
            // 
            this.buttonItemAddGaugeStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAddGaugeStyle.ImagePaddingHorizontal = 16;
            this.buttonItemAddGaugeStyle.ImagePaddingVertical = 12;
            this.buttonItemAddGaugeStyle.Name = "buttonItemAddGaugeStyle";
            this.buttonItemAddGaugeStyle.Text = "Gauge";
            this.buttonItemAddGaugeStyle.Click += new System.EventHandler(this.ButtonAddGaugeStyle_Click);
            // 
            // buttonItemAddMapStyle
            // 
            this.buttonItemAddMapStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAddMapStyle.ImagePaddingHorizontal = 16;
            this.buttonItemAddMapStyle.ImagePaddingVertical = 12;
            this.buttonItemAddMapStyle.Name = "buttonItemAddMapStyle";
            this.buttonItemAddMapStyle.Text = "Map";
            this.buttonItemAddMapStyle.Click += new System.EventHandler(this.ButtonAddMapStyle_Click);
            // 
            // buttonItemAddCrossTableStyle
            // 
            this.buttonItemAddCrossTableStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAddCrossTableStyle.ImagePaddingHorizontal = 16;
            this.buttonItemAddCrossTableStyle.ImagePaddingVertical = 12;
            this.buttonItemAddCrossTableStyle.Name = "buttonItemAddCrossTableStyle";
            this.buttonItemAddCrossTableStyle.Text = "Cross-Table";
            this.buttonItemAddCrossTableStyle.Click += new System.EventHandler(this.ButtonAddCrossTabStyle_Click);
            // 
            // buttonItemAddTableStyle
            // 
            this.buttonItemAddTableStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAddTableStyle.ImagePaddingHorizontal = 16;
            this.buttonItemAddTableStyle.ImagePaddingVertical = 12;
            this.buttonItemAddTableStyle.Name = "buttonItemAddTableStyle";
            this.buttonItemAddTableStyle.Text = "Table";
            this.buttonItemAddTableStyle.Click += new System.EventHandler(this.ButtonAddTableStyle_Click);
            // 
            // buttonItemAddCardsStyle
            // 
            this.buttonItemAddCardsStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAddCardsStyle.ImagePaddingHorizontal = 16;
            this.buttonItemAddCardsStyle.ImagePaddingVertical = 12;
            this.buttonItemAddCardsStyle.Name = "buttonItemAddCardsStyle";
            this.buttonItemAddCardsStyle.Text = "Cards";
            this.buttonItemAddCardsStyle.Click += new System.EventHandler(this.ButtonAddCardsStyle_Click);
            // 
            // buttonItemAddIndicatorStyle
            // 
            this.buttonItemAddIndicatorStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAddIndicatorStyle.ImagePaddingHorizontal = 16;
            this.buttonItemAddIndicatorStyle.ImagePaddingVertical = 12;
            this.buttonItemAddIndicatorStyle.Name = "buttonItemAddIndicatorStyle";
            this.buttonItemAddIndicatorStyle.Text = "Indicator";
            this.buttonItemAddIndicatorStyle.Click += new System.EventHandler(this.ButtonAddIndicatorStyle_Click);
            // 
            // buttonItemAddProgressStyle
            // 
            this.buttonItemAddProgressStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAddProgressStyle.ImagePaddingHorizontal = 16;
            this.buttonItemAddProgressStyle.ImagePaddingVertical = 12;
            this.buttonItemAddProgressStyle.Name = "buttonItemAddProgressStyle";
            this.buttonItemAddProgressStyle.Text = "Progress";
            this.buttonItemAddProgressStyle.Click += new System.EventHandler(this.ButtonAddProgressStyle_Click);
            // 
            // buttonItemAddDialogStyle
            // 
            this.buttonItemAddDialogStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAddDialogStyle.ImagePaddingHorizontal = 16;
            this.buttonItemAddDialogStyle.ImagePaddingVertical = 12;
            this.buttonItemAddDialogStyle.Name = "buttonItemAddDialogStyle";
            this.buttonItemAddDialogStyle.Text = "Dialog";
            this.buttonItemAddDialogStyle.Click += new System.EventHandler(this.ButtonAddDialogStyle_Click);
            // 
            // buttonItemAddWatermarkStyle
            // 
            this.buttonItemAddWatermarkStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemAddWatermarkStyle.ImagePaddingHorizontal = 16;
            this.buttonItemAddWatermarkStyle.ImagePaddingVertical = 12;
            this.buttonItemAddWatermarkStyle.Name = "buttonItemAddWatermarkStyle";
            this.buttonItemAddWatermarkStyle.Text = "Watermark";
            this.buttonItemAddWatermarkStyle.Click += new System.EventHandler(this.ButtonAddWatermarkStyle_Click);
            // 
            // buttonItemDuplicate
            // 
            this.buttonItemDuplicate.BeginGroup = true;
            this.buttonItemDuplicate.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemDuplicate.ImagePaddingHorizontal = 16;
            this.buttonItemDuplicate.ImagePaddingVertical = 12;
            this.buttonItemDuplicate.Name = "buttonItemDuplicate";
            this.buttonItemDuplicate.Text = "Duplicate";
            this.buttonItemDuplicate.Click += new System.EventHandler(this.ButtonStyleDuplicate_Click);
            // 
            // buttonItemCut
            // 
            this.buttonItemCut.BeginGroup = true;
            this.buttonItemCut.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemCut.ImagePaddingHorizontal = 16;
            this.buttonItemCut.ImagePaddingVertical = 12;
            this.buttonItemCut.Name = "buttonItemCut";
            this.buttonItemCut.Text = "Cut";
            this.buttonItemCut.Click += new System.EventHandler(this.ButtonStyleCut_Click);
            // 
            // buttonItemCopy
            // 
            this.buttonItemCopy.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemCopy.ImagePaddingHorizontal = 16;
            this.buttonItemCopy.ImagePaddingVertical = 12;
            this.buttonItemCopy.Name = "buttonItemCopy";
            this.buttonItemCopy.Text = "Copy";
            this.buttonItemCopy.Click += new System.EventHandler(this.ButtonStyleCopy_Click);
            // 
            // buttonItemPaste
            // 
            this.buttonItemPaste.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemPaste.ImagePaddingHorizontal = 16;
            this.buttonItemPaste.ImagePaddingVertical = 12;
            this.buttonItemPaste.Name = "buttonItemPaste";
            this.buttonItemPaste.Text = "Paste";
            this.buttonItemPaste.Click += new System.EventHandler(this.ButtonStylePaste_Click);
            // 
            // buttonItemDelete
            // 
            this.buttonItemDelete.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemDelete.ImagePaddingHorizontal = 16;
            this.buttonItemDelete.ImagePaddingVertical = 12;
            this.buttonItemDelete.Name = "buttonItemDelete";
            this.buttonItemDelete.Text = "Delete";
            this.buttonItemDelete.Click += new System.EventHandler(this.ButtonRemove_Click);
            // 
            // buttonItemCreateStyleCollection
            // 
            this.buttonItemCreateStyleCollection.BeginGroup = true;
            this.buttonItemCreateStyleCollection.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.buttonItemCreateStyleCollection.ImagePaddingHorizontal = 16;
            this.buttonItemCreateStyleCollection.ImagePaddingVertical = 12;
            this.buttonItemCreateStyleCollection.Name = "buttonItemCreateStyleCollection";
            this.buttonItemCreateStyleCollection.Text = "Create Style Collection";
            this.buttonItemCreateStyleCollection.Click += new System.EventHandler(this.ButtonStylesCreate_Click);
            // 
            // tbStyleOpen
            // 
            this.tbStyleOpen.BeginGroup = true;
            this.tbStyleOpen.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.tbStyleOpen.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tbStyleOpen.ImagePaddingHorizontal = 16;
            this.tbStyleOpen.ImagePaddingVertical = 12;
            this.tbStyleOpen.Name = "tbStyleOpen";
            this.tbStyleOpen.Click += new System.EventHandler(this.ButtonStyleOpen_Click);
            // 
            // tbStyleSave
            // 
            this.tbStyleSave.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tbStyleSave.ImagePaddingHorizontal = 16;
            this.tbStyleSave.ImagePaddingVertical = 12;
            this.tbStyleSave.Name = "tbStyleSave";
            this.tbStyleSave.Click += new System.EventHandler(this.ButtonStyleSave_Click);
            // 
            // tbStyleAdd
            // 
            this.tbStyleAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.tbStyleAdd.AutoExpandOnClick = true;
            this.tbStyleAdd.AutoWidth = true;
            this.tbStyleAdd.FixedHeight = true;
            this.tbStyleAdd.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbStyleAdd.Location = new System.Drawing.Point(12, 12);
            this.tbStyleAdd.LockClosePopup = false;
            this.tbStyleAdd.Name = "tbStyleAdd";
            this.tbStyleAdd.ShowArrow = true;
            this.tbStyleAdd.Size = new System.Drawing.Size(100, 26);
            this.tbStyleAdd.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biComponentStyle,
            this.biChartStyle,
            this.biGaugeStyle,
            this.biMapStyle,
            this.biCrossTabStyle,
            this.biTableStyle,
            this.biCardsStyle,
            this.biIndicatorStyle,
            this.biProgressStyle,
            this.biDialogStyle,
            this.biWatermarkStyle});
            this.tbStyleAdd.TabIndex = 1;
            this.tbStyleAdd.Text = "Create Style";
            // 
            // biComponentStyle
            // 
            this.biComponentStyle.Image = Stimulsoft.Report.Images.StiReportImages.Styles.Style(Stimulsoft.Base.StiImageSize.Normal, true);
            this.biComponentStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.biComponentStyle.ImagePaddingHorizontal = 16;
            this.biComponentStyle.ImagePaddingVertical = 12;
            this.biComponentStyle.Name = "biComponentStyle";
            this.biComponentStyle.Text = "Component";
            this.biComponentStyle.Click += new System.EventHandler(this.ButtonAddComponentStyle_Click);
            // 
            // biChartStyle
            // 
            this.biChartStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.ChartElement(Stimulsoft.Base.StiImageSize.Normal, true);
            this.biChartStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.biChartStyle.ImagePaddingHorizontal = 16;
            this.biChartStyle.ImagePaddingVertical = 12;
            this.biChartStyle.Name = "biChartStyle";
            this.biChartStyle.Text = "Chart";
            this.biChartStyle.Click += new System.EventHandler(this.ButtonAddChartStyle_Click);
            // 
            // biGaugeStyle
            // 
            this.biGaugeStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.Gauge(Stimulsoft.Base.StiImageSize.Normal, true);
            this.biGaugeStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.biGaugeStyle.ImagePaddingHorizontal = 16;
            this.biGaugeStyle.ImagePaddingVertical = 12;
            this.biGaugeStyle.Name = "biGaugeStyle";
            this.biGaugeStyle.Text = "Gauge";
            this.biGaugeStyle.Click += new System.EventHandler(this.ButtonAddGaugeStyle_Click);
            // 
            // biMapStyle
            // 
            this.biMapStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.Map(Stimulsoft.Base.StiImageSize.Normal, true);
            this.biMapStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.biMapStyle.ImagePaddingHorizontal = 16;
            this.biMapStyle.ImagePaddingVertical = 12;
            this.biMapStyle.Name = "biMapStyle";
            this.biMapStyle.Text = "Map";
            this.biMapStyle.Click += new System.EventHandler(this.ButtonAddMapStyle_Click);
            // 
            // biCrossTabStyle
            // 
            this.biCrossTabStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.PivotTableElement(Stimulsoft.Base.StiImageSize.Normal, true);
            this.biCrossTabStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.biCrossTabStyle.ImagePaddingHorizontal = 16;
            this.biCrossTabStyle.ImagePaddingVertical = 12;
            this.biCrossTabStyle.Name = "biCrossTabStyle";
            this.biCrossTabStyle.Text = "Cross-Tab";
            this.biCrossTabStyle.Click += new System.EventHandler(this.ButtonAddCrossTabStyle_Click);
            // 
            // biTableStyle
            // 
            this.biTableStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.Table(Stimulsoft.Base.StiImageSize.Normal, true);
            this.biTableStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.biTableStyle.ImagePaddingHorizontal = 16;
            this.biTableStyle.ImagePaddingVertical = 12;
            this.biTableStyle.Name = "biTableStyle";
            this.biTableStyle.Text = "Table";
            this.biTableStyle.Click += new System.EventHandler(this.ButtonAddTableStyle_Click);
            // 
            // biCardsStyle
            // 
            this.biCardsStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.CardsElement(Stimulsoft.Base.StiImageSize.Normal, true);
            this.biCardsStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.biCardsStyle.ImagePaddingHorizontal = 16;
            this.biCardsStyle.ImagePaddingVertical = 12;
            this.biCardsStyle.Name = "biCardsStyle";
            this.biCardsStyle.Text = "Cards";
            this.biCardsStyle.Click += new System.EventHandler(this.ButtonAddCardsStyle_Click);
            // 
            // biIndicatorStyle
            // 
            this.biIndicatorStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.IndicatorElement(Stimulsoft.Base.StiImageSize.Normal, true);
            this.biIndicatorStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.biIndicatorStyle.ImagePaddingHorizontal = 16;
            this.biIndicatorStyle.ImagePaddingVertical = 12;
            this.biIndicatorStyle.Name = "biIndicatorStyle";
            this.biIndicatorStyle.Text = "Indicator";
            this.biIndicatorStyle.Click += new System.EventHandler(this.ButtonAddIndicatorStyle_Click);
            // 
            // biProgressStyle
            // 
            this.biProgressStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.ProgressElement(Stimulsoft.Base.StiImageSize.Normal, true);
            this.biProgressStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.biProgressStyle.ImagePaddingHorizontal = 16;
            this.biProgressStyle.ImagePaddingVertical = 12;
            this.biProgressStyle.Name = "biProgressStyle";
            this.biProgressStyle.Text = "Progress";
            this.biProgressStyle.Click += new System.EventHandler(this.ButtonAddProgressStyle_Click);
            // 
            // biDialogStyle
            // 
            this.biDialogStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.ButtonElement(Stimulsoft.Base.StiImageSize.Normal, true);
            this.biDialogStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.biDialogStyle.ImagePaddingHorizontal = 16;
            this.biDialogStyle.ImagePaddingVertical = 12;
            this.biDialogStyle.Name = "biDialogStyle";
            this.biDialogStyle.Text = "Dialog";
            this.biDialogStyle.Click += new System.EventHandler(this.ButtonAddDialogStyle_Click);
            // 
            // biWatermarkStyle
            // 
            this.biWatermarkStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.biWatermarkStyle.ImagePaddingHorizontal = 16;
            this.biWatermarkStyle.ImagePaddingVertical = 12;
            this.biWatermarkStyle.Name = "biWatermarkStyle";
            this.biWatermarkStyle.Text = "Watermark";
            this.biWatermarkStyle.Click += new System.EventHandler(this.ButtonAddWatermarkStyle_Click);
            // 
            // tbActions
            // 
            this.tbActions.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.tbActions.AutoExpandOnClick = true;
            this.tbActions.AutoWidth = true;
            this.tbActions.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbActions.DrawBorder = true;
            this.tbActions.Location = new System.Drawing.Point(120, 12);
            this.tbActions.LockClosePopup = false;
            this.tbActions.Name = "tbActions";
            this.tbActions.ShowArrow = true;
            this.tbActions.Size = new System.Drawing.Size(78, 26);
            this.tbActions.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.tbStyleOpen,
            this.tbStyleSave,
            this.tbStylesCreate});
            this.tbActions.TabIndex = 0;
            this.tbActions.Text = "Actions";
            // 
            // tbStylesCreate
            // 
            this.tbStylesCreate.BeginGroup = true;
            this.tbStylesCreate.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.tbStylesCreate.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.NewStyleCollection(Stimulsoft.Base.StiImageSize.Normal, true);
            this.tbStylesCreate.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.tbStylesCreate.ImagePaddingHorizontal = 16;
            this.tbStylesCreate.ImagePaddingVertical = 12;
            this.tbStylesCreate.Name = "tbStylesCreate";
            this.tbStylesCreate.Click += new System.EventHandler(this.ButtonStylesCreate_Click);
            // 
            // tbStyleRemove
            // 
            this.tbStyleRemove.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.tbStyleRemove.AutoWidth = true;
            this.tbStyleRemove.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbStyleRemove.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Remove(Stimulsoft.Base.StiImageSize.Normal, true);
            this.tbStyleRemove.Location = new System.Drawing.Point(239, 12);
            this.tbStyleRemove.Name = "tbStyleRemove";
            this.tbStyleRemove.Size = new System.Drawing.Size(33, 26);
            this.tbStyleRemove.TabIndex = 2;
            this.tbStyleRemove.Click += new System.EventHandler(this.ButtonRemove_Click);
            // 
            // tbStyleGet
            // 
            this.tbStyleGet.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.tbStyleGet.AutoExpandOnClick = true;
            this.tbStyleGet.AutoWidth = true;
            this.tbStyleGet.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbStyleGet.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.GetStyle(Stimulsoft.Base.StiImageSize.Normal, true);
            this.tbStyleGet.Location = new System.Drawing.Point(206, 12);
            this.tbStyleGet.LockClosePopup = false;
            this.tbStyleGet.Name = "tbStyleGet";
            this.tbStyleGet.Size = new System.Drawing.Size(33, 26);
            this.tbStyleGet.TabIndex = 3;
            this.tbStyleGet.Click += new System.EventHandler(this.ButtonStyleGet_Click);
            // 
            // bar1
            // 
            this.bar1.BottomMargin = 12;
            this.bar1.Controls.Add(this.textBoxFindComponent);
            this.bar1.Controls.Add(this.stiToolButton2);
            this.bar1.Controls.Add(this.btSettings);
            this.bar1.Controls.Add(this.tbStyleRemove);
            this.bar1.Controls.Add(this.tbStyleGet);
            this.bar1.Controls.Add(this.stiToolButton3);
            this.bar1.Controls.Add(this.tbActions);
            this.bar1.Controls.Add(this.stiToolButton1);
            this.bar1.Controls.Add(this.tbStyleAdd);
            this.bar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.bar1.IsMouseOverMoreButton = false;
            this.bar1.LeftMargin = 12;
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.MinimumSize = new System.Drawing.Size(0, 30);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(549, 50);
            this.bar1.TabIndex = 19;
            this.bar1.Text = "bar1";
            this.bar1.TopMargin = 12;
            // 
            // textBoxFindComponent
            // 
            this.textBoxFindComponent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxFindComponent.Location = new System.Drawing.Point(316, 12);
            this.textBoxFindComponent.MaximumSize = new System.Drawing.Size(200, 0);
            this.textBoxFindComponent.Name = "textBoxFindComponent";
            this.textBoxFindComponent.Size = new System.Drawing.Size(200, 24);
            this.textBoxFindComponent.TabIndex = 5;
            // 
            // stiToolButton2
            // 
            this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton2.Location = new System.Drawing.Point(308, 12);
            this.stiToolButton2.Name = "stiToolButton2";
            this.stiToolButton2.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton2.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton2.TabIndex = 7;
            // 
            // btSettings
            // 
            this.btSettings.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btSettings.AutoExpandOnClick = true;
            this.btSettings.AutoWidth = true;
            this.btSettings.Dock = System.Windows.Forms.DockStyle.Left;
            this.btSettings.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Actions.Settings(Stimulsoft.Base.StiImageSize.Normal, true);
            this.btSettings.Location = new System.Drawing.Point(272, 12);
            this.btSettings.LockClosePopup = false;
            this.btSettings.Name = "btSettings";
            this.btSettings.ShowArrow = true;
            this.btSettings.Size = new System.Drawing.Size(36, 26);
            this.btSettings.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.miHeaderFilter,
            this.miShowComponentStyle,
            this.miShowChartStyle,
            this.miShowGaugeStyle,
            this.miShowMapStyle,
            this.miShowCrossTabStyle,
            this.miShowTableStyle,
            this.miShowCardsStyle,
            this.miShowIndicatorStyle,
            this.miShowProgressStyle,
            this.miShowDialogStyle,
            this.miShowWatermarkStyle,
            this.miHeaderSort,
            this.miSortAsc,
            this.miSortDesc,
            this.miSortNone});
            this.btSettings.TabIndex = 4;
            // 
            // miHeaderFilter
            // 
            this.miHeaderFilter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.miHeaderFilter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(136)))), ((int)(((byte)(136)))), ((int)(((byte)(136)))));
            this.miHeaderFilter.Name = "miHeaderFilter";
            this.miHeaderFilter.Text = "Filter";
            // 
            // miShowComponentStyle
            // 
            this.miShowComponentStyle.AutoCheckOnClick = true;
            this.miShowComponentStyle.AutoCollapseOnClick = false;
            this.miShowComponentStyle.Image = Stimulsoft.Report.Images.StiReportImages.Styles.Style(Stimulsoft.Base.StiImageSize.Normal, true);
            this.miShowComponentStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miShowComponentStyle.ImagePaddingHorizontal = 16;
            this.miShowComponentStyle.ImagePaddingVertical = 12;
            this.miShowComponentStyle.Name = "miShowComponentStyle";
            this.miShowComponentStyle.Text = "Style";
            // 
            // miShowChartStyle
            // 
            this.miShowChartStyle.AutoCheckOnClick = true;
            this.miShowChartStyle.AutoCollapseOnClick = false;
            this.miShowChartStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.ChartElement(Stimulsoft.Base.StiImageSize.Normal, true);
            this.miShowChartStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miShowChartStyle.ImagePaddingHorizontal = 16;
            this.miShowChartStyle.ImagePaddingVertical = 12;
            this.miShowChartStyle.Name = "miShowChartStyle";
            this.miShowChartStyle.Text = "Chart";
            // 
            // miShowGaugeStyle
            // 
            this.miShowGaugeStyle.AutoCheckOnClick = true;
            this.miShowGaugeStyle.AutoCollapseOnClick = false;
            this.miShowGaugeStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.Gauge(Stimulsoft.Base.StiImageSize.Normal, true);
            this.miShowGaugeStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miShowGaugeStyle.ImagePaddingHorizontal = 16;
            this.miShowGaugeStyle.ImagePaddingVertical = 12;
            this.miShowGaugeStyle.Name = "miShowGaugeStyle";
            this.miShowGaugeStyle.Text = "Gauge";
            // 
            // miShowMapStyle
            // 
            this.miShowMapStyle.AutoCheckOnClick = true;
            this.miShowMapStyle.AutoCollapseOnClick = false;
            this.miShowMapStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.Map(Stimulsoft.Base.StiImageSize.Normal, true);
            this.miShowMapStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miShowMapStyle.ImagePaddingHorizontal = 16;
            this.miShowMapStyle.ImagePaddingVertical = 12;
            this.miShowMapStyle.Name = "miShowMapStyle";
            this.miShowMapStyle.Text = "Map";
            // 
            // miShowCrossTabStyle
            // 
            this.miShowCrossTabStyle.AutoCheckOnClick = true;
            this.miShowCrossTabStyle.AutoCollapseOnClick = false;
            this.miShowCrossTabStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.PivotTableElement(Stimulsoft.Base.StiImageSize.Normal, true);
            this.miShowCrossTabStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miShowCrossTabStyle.ImagePaddingHorizontal = 16;
            this.miShowCrossTabStyle.ImagePaddingVertical = 12;
            this.miShowCrossTabStyle.Name = "miShowCrossTabStyle";
            this.miShowCrossTabStyle.Text = "CrossTab";
            // 
            // miShowTableStyle
            // 
            this.miShowTableStyle.AutoCheckOnClick = true;
            this.miShowTableStyle.AutoCollapseOnClick = false;
            this.miShowTableStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.Table(Stimulsoft.Base.StiImageSize.Normal, true);
            this.miShowTableStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miShowTableStyle.ImagePaddingHorizontal = 16;
            this.miShowTableStyle.ImagePaddingVertical = 12;
            this.miShowTableStyle.Name = "miShowTableStyle";
            this.miShowTableStyle.Text = "Table";
            // 
            // miShowCardsStyle
            // 
            this.miShowCardsStyle.AutoCheckOnClick = true;
            this.miShowCardsStyle.AutoCollapseOnClick = false;
            this.miShowCardsStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.CardsElement(Stimulsoft.Base.StiImageSize.Normal, true);
            this.miShowCardsStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miShowCardsStyle.ImagePaddingHorizontal = 16;
            this.miShowCardsStyle.ImagePaddingVertical = 12;
            this.miShowCardsStyle.Name = "miShowCardsStyle";
            this.miShowCardsStyle.Text = "Cards";
            // 
            // miShowIndicatorStyle
            // 
            this.miShowIndicatorStyle.AutoCheckOnClick = true;
            this.miShowIndicatorStyle.AutoCollapseOnClick = false;
            this.miShowIndicatorStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.IndicatorElement(Stimulsoft.Base.StiImageSize.Normal, true);
            this.miShowIndicatorStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miShowIndicatorStyle.ImagePaddingHorizontal = 16;
            this.miShowIndicatorStyle.ImagePaddingVertical = 12;
            this.miShowIndicatorStyle.Name = "miShowIndicatorStyle";
            this.miShowIndicatorStyle.Text = "Indicator";
            // 
            // miShowProgressStyle
            // 
            this.miShowProgressStyle.AutoCheckOnClick = true;
            this.miShowProgressStyle.AutoCollapseOnClick = false;
            this.miShowProgressStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.ProgressElement(Stimulsoft.Base.StiImageSize.Normal, true);
            this.miShowProgressStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miShowProgressStyle.ImagePaddingHorizontal = 16;
            this.miShowProgressStyle.ImagePaddingVertical = 12;
            this.miShowProgressStyle.Name = "miShowProgressStyle";
            this.miShowProgressStyle.Text = "Progress";
            // 
            // miShowDialogStyle
            // 
            this.miShowDialogStyle.AutoCheckOnClick = true;
            this.miShowDialogStyle.AutoCollapseOnClick = false;
            this.miShowDialogStyle.Image = Stimulsoft.Report.Images.StiReportImages.Components.ButtonElement(Stimulsoft.Base.StiImageSize.Normal, true);
            this.miShowDialogStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miShowDialogStyle.ImagePaddingHorizontal = 16;
            this.miShowDialogStyle.ImagePaddingVertical = 12;
            this.miShowDialogStyle.Name = "miShowDialogStyle";
            this.miShowDialogStyle.Text = "Dialog";
            // 
            // miShowWatermarkStyle
            // 
            this.miShowWatermarkStyle.AutoCheckOnClick = true;
            this.miShowWatermarkStyle.AutoCollapseOnClick = false;
            this.miShowWatermarkStyle.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miShowWatermarkStyle.ImagePaddingHorizontal = 16;
            this.miShowWatermarkStyle.ImagePaddingVertical = 12;
            this.miShowWatermarkStyle.Name = "miShowWatermarkStyle";
            this.miShowWatermarkStyle.Text = "Watermark";
            // 
            // miHeaderSort
            // 
            this.miHeaderSort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.miHeaderSort.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(136)))), ((int)(((byte)(136)))), ((int)(((byte)(136)))));
            this.miHeaderSort.Name = "miHeaderSort";
            this.miHeaderSort.Text = "Sort";
            // 
            // miSortAsc
            // 
            this.miSortAsc.AutoCheckOnClick = true;
            this.miSortAsc.AutoCollapseOnClick = false;
            this.miSortAsc.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miSortAsc.ImagePaddingHorizontal = 16;
            this.miSortAsc.ImagePaddingVertical = 12;
            this.miSortAsc.Name = "miSortAsc";
            this.miSortAsc.Text = "Ascending";
            // 
            // miSortDesc
            // 
            this.miSortDesc.AutoCheckOnClick = true;
            this.miSortDesc.AutoCollapseOnClick = false;
            this.miSortDesc.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miSortDesc.ImagePaddingHorizontal = 16;
            this.miSortDesc.ImagePaddingVertical = 12;
            this.miSortDesc.Name = "miSortDesc";
            this.miSortDesc.Text = "Descending";
            // 
            // miSortNone
            // 
            this.miSortNone.AutoCheckOnClick = true;
            this.miSortNone.AutoCollapseOnClick = false;
            this.miSortNone.ImageDrawRect = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.miSortNone.ImagePaddingHorizontal = 16;
            this.miSortNone.ImagePaddingVertical = 12;
            this.miSortNone.Name = "miSortNone";
            this.miSortNone.Text = "NoSort";
            // 
            // stiToolButton3
            // 
            this.stiToolButton3.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton3.Location = new System.Drawing.Point(198, 12);
            this.stiToolButton3.Name = "stiToolButton3";
            this.stiToolButton3.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton3.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton3.TabIndex = 8;
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton1.Location = new System.Drawing.Point(112, 12);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new System.Drawing.Size(8, 26);
            this.stiToolButton1.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 6;
            // 
            // DotNetBarManager
            // 
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.F1);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlC);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlA);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlV);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlX);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlZ);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlY);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.Del);
            this.DotNetBarManager.AutoDispatchShortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.Ins);
            this.DotNetBarManager.BottomDockSite = this.DockSiteBottom;
            this.DotNetBarManager.EnableFullSizeDock = false;
            this.DotNetBarManager.LeftDockSite = this.DockSiteLeft;
            this.DotNetBarManager.ParentForm = null;
            this.DotNetBarManager.RightDockSite = this.DockSiteRight;
            this.DotNetBarManager.ShowCustomizeContextMenu = false;
            this.DotNetBarManager.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010;
            this.DotNetBarManager.ToolbarBottomDockSite = this.dockSite4;
            this.DotNetBarManager.ToolbarLeftDockSite = this.dockSite1;
            this.DotNetBarManager.ToolbarRightDockSite = this.dockSite2;
            this.DotNetBarManager.ToolbarTopDockSite = this.dockSite3;
            this.DotNetBarManager.TopDockSite = this.DockSiteTop;
            // 
            // DockSiteBottom
            // 
            this.DockSiteBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DockSiteBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.DockSiteBottom.Location = new System.Drawing.Point(0, 490);
            this.DockSiteBottom.Name = "DockSiteBottom";
            this.DockSiteBottom.Size = new System.Drawing.Size(549, 0);
            this.DockSiteBottom.TabIndex = 24;
            this.DockSiteBottom.TabStop = false;
            // 
            // DockSiteLeft
            // 
            this.DockSiteLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DockSiteLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.DockSiteLeft.Location = new System.Drawing.Point(0, 0);
            this.DockSiteLeft.Name = "DockSiteLeft";
            this.DockSiteLeft.Size = new System.Drawing.Size(0, 490);
            this.DockSiteLeft.TabIndex = 22;
            this.DockSiteLeft.TabStop = false;
            // 
            // DockSiteRight
            // 
            this.DockSiteRight.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DockSiteRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.DockSiteRight.Location = new System.Drawing.Point(549, 0);
            this.DockSiteRight.Name = "DockSiteRight";
            this.DockSiteRight.Size = new System.Drawing.Size(0, 490);
            this.DockSiteRight.TabIndex = 23;
            this.DockSiteRight.TabStop = false;
            // 
            // dockSite4
            // 
            this.dockSite4.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockSite4.Location = new System.Drawing.Point(0, 490);
            this.dockSite4.Name = "dockSite4";
            this.dockSite4.Size = new System.Drawing.Size(549, 0);
            this.dockSite4.TabIndex = 29;
            this.dockSite4.TabStop = false;
            // 
            // dockSite1
            // 
            this.dockSite1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite1.Dock = System.Windows.Forms.DockStyle.Left;
            this.dockSite1.Location = new System.Drawing.Point(0, 0);
            this.dockSite1.Name = "dockSite1";
            this.dockSite1.Size = new System.Drawing.Size(0, 490);
            this.dockSite1.TabIndex = 26;
            this.dockSite1.TabStop = false;
            // 
            // dockSite2
            // 
            this.dockSite2.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite2.Dock = System.Windows.Forms.DockStyle.Right;
            this.dockSite2.Location = new System.Drawing.Point(549, 0);
            this.dockSite2.Name = "dockSite2";
            this.dockSite2.Size = new System.Drawing.Size(0, 490);
            this.dockSite2.TabIndex = 27;
            this.dockSite2.TabStop = false;
            // 
            // dockSite3
            // 
            this.dockSite3.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.dockSite3.Dock = System.Windows.Forms.DockStyle.Top;
            this.dockSite3.Location = new System.Drawing.Point(0, 0);
            this.dockSite3.Name = "dockSite3";
            this.dockSite3.Size = new System.Drawing.Size(549, 0);
            this.dockSite3.TabIndex = 28;
            this.dockSite3.TabStop = false;
            // 
            // DockSiteTop
            // 
            this.DockSiteTop.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            this.DockSiteTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.DockSiteTop.Location = new System.Drawing.Point(0, 0);
            this.DockSiteTop.Name = "DockSiteTop";
            this.DockSiteTop.Size = new System.Drawing.Size(549, 0);
            this.DockSiteTop.TabIndex = 25;
            this.DockSiteTop.TabStop = false;
            // 
            // treeViewStyles
            // 
            this.treeViewStyles.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewStyles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewStyles.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.treeViewStyles.HideSelection = false;
            this.treeViewStyles.ItemHeight = 45;
            this.treeViewStyles.Location = new System.Drawing.Point(6, 6);
            this.treeViewStyles.Name = "treeViewStyles";
            this.treeViewStyles.ShowLines = false;
            this.treeViewStyles.Size = new System.Drawing.Size(513, 428);
            this.treeViewStyles.TabIndex = 17;
            this.treeViewStyles.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.TreeViewStyles_DrawNode);
            this.treeViewStyles.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewStyles_AfterSelect);
            this.treeViewStyles.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeViewStyles_NodeMouseClick);
            this.treeViewStyles.SizeChanged += new System.EventHandler(this.TreeViewStyles_SizeChanged);
            // 
            // stiGroupPanel1
            // 
            this.stiGroupPanel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiGroupPanel1.LinePosition = Stimulsoft.Controls.StiLinePosition.NoLine;
            this.stiGroupPanel1.Location = new System.Drawing.Point(0, 50);
            this.stiGroupPanel1.Margin = new System.Windows.Forms.Padding(2);
            this.stiGroupPanel1.Name = "stiGroupPanel1";
            this.stiGroupPanel1.Size = new System.Drawing.Size(12, 440);
            this.stiGroupPanel1.TabIndex = 31;
            // 
            // panelBottom
            // 
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.LinePosition = Stimulsoft.Controls.StiLinePosition.NoLine;
            this.panelBottom.Location = new System.Drawing.Point(0, 490);
            this.panelBottom.Margin = new System.Windows.Forms.Padding(2);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(549, 12);
            this.panelBottom.TabIndex = 33;
            // 
            // stiGroupPanel3
            // 
            this.stiGroupPanel3.Dock = System.Windows.Forms.DockStyle.Right;
            this.stiGroupPanel3.LinePosition = Stimulsoft.Controls.StiLinePosition.NoLine;
            this.stiGroupPanel3.Location = new System.Drawing.Point(537, 50);
            this.stiGroupPanel3.Margin = new System.Windows.Forms.Padding(2);
            this.stiGroupPanel3.Name = "stiGroupPanel3";
            this.stiGroupPanel3.Size = new System.Drawing.Size(12, 440);
            this.stiGroupPanel3.TabIndex = 34;
            // 
            // panelContainer
            // 
            this.panelContainer.Controls.Add(this.treeViewStyles);
            this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContainer.Location = new System.Drawing.Point(12, 50);
            this.panelContainer.Margin = new System.Windows.Forms.Padding(2);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Padding = new System.Windows.Forms.Padding(6);
            this.panelContainer.Size = new System.Drawing.Size(525, 440);
            this.panelContainer.TabIndex = 35;
            // 
            // StiStyleDesigner
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(549, 552);
            this.Controls.Add(this.panelContainer);
            this.Controls.Add(this.stiGroupPanel3);
            this.Controls.Add(this.stiGroupPanel1);
            this.Controls.Add(this.bar1);
            this.Controls.Add(this.DockSiteTop);
            this.Controls.Add(this.DockSiteBottom);
            this.Controls.Add(this.DockSiteLeft);
            this.Controls.Add(this.DockSiteRight);
            this.Controls.Add(this.dockSite1);
            this.Controls.Add(this.dockSite2);
            this.Controls.Add(this.dockSite3);
            this.Controls.Add(this.dockSite4);
            this.Controls.Add(this.panelBottom);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = Stimulsoft.Base.Drawing.StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.StiStyleDesigner.ico");
            this.MinimumSize = new System.Drawing.Size(565, 591);
            this.Name = "StiStyleDesigner";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StiStyleDesigner";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.This_KeyDown);
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).EndInit();
            this.bar1.ResumeLayout(false);
            this.bar1.PerformLayout();
            this.panelContainer.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
