/*
 * Builds the preview control's layout, wiring each control's events to handlers: a top toolbar,
 * the page view, bookmarks tree, thumbnail list, a status bar for page navigation, and a hidden
 * settings panel.
 */
#region Using

using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Stimulsoft.Base;
using Stimulsoft.Controls;

#endregion

namespace Stimulsoft.Report.Render
{
	#region class StiPreviewControl

	public partial class StiPreviewControl : System.Windows.Forms.UserControl		
	{
		#region Winforms.Designer
        /// <summary>
        /// The order of Controls.Add sets docking priority: tbTool, added last to panelView, docks
        /// first and takes the top edge, while view, added first, fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiPreviewControl));
            this.ilReport = new System.Windows.Forms.ImageList(this.components);
            this.panelView = new System.Windows.Forms.Panel();
            this.view = new StiPreviewControl.StiViewControl();
            this.cmPreview = new System.Windows.Forms.ContextMenu();
            this.cm200 = new System.Windows.Forms.MenuItem();
            this.cm150 = new System.Windows.Forms.MenuItem();
            this.cm100 = new System.Windows.Forms.MenuItem();
            this.cm75 = new System.Windows.Forms.MenuItem();
            this.cm50 = new System.Windows.Forms.MenuItem();
            this.cm25 = new System.Windows.Forms.MenuItem();
            this.cm10 = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.miZoomOnePage = new System.Windows.Forms.MenuItem();
            this.miZoomTwoPages = new System.Windows.Forms.MenuItem();
            this.miZoomPageWidth = new System.Windows.Forms.MenuItem();
            this.textBoxReport = new System.Windows.Forms.TextBox();
            this.panelDotMatrixSettings = new System.Windows.Forms.Panel();
            this.groupBoxRefresh = new Stimulsoft.Controls.StiGroupBox();
            this.checkBoxAutoRefresh = new System.Windows.Forms.CheckBox();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.groupBoxEncoding = new Stimulsoft.Controls.StiGroupBox();
            this.cbEncoding = new System.Windows.Forms.ComboBox();
            this.groupBoxZoom = new Stimulsoft.Controls.StiGroupBox();
            this.lbY = new System.Windows.Forms.Label();
            this.cbZoomY = new System.Windows.Forms.ComboBox();
            this.lbX = new System.Windows.Forms.Label();
            this.cbZoomX = new System.Windows.Forms.ComboBox();
            this.groupBoxBorderType = new Stimulsoft.Controls.StiGroupBox();
            this.rbSimple = new System.Windows.Forms.RadioButton();
            this.rbUnicodeSingle = new System.Windows.Forms.RadioButton();
            this.rbUnicodeDouble = new System.Windows.Forms.RadioButton();
            this.groupBoxSettings = new Stimulsoft.Controls.StiGroupBox();
            this.checkBoxKillSpaceGraphLines = new System.Windows.Forms.CheckBox();
            this.checkBoxCutLongLines = new System.Windows.Forms.CheckBox();
            this.cbDrawBorder = new System.Windows.Forms.CheckBox();
            this.cbKillSpaceLines = new System.Windows.Forms.CheckBox();
            this.cbPutFeedPageCode = new System.Windows.Forms.CheckBox();
            this.pnStatusBar = new System.Windows.Forms.Panel();
            this.hScrollBar = new Stimulsoft.Controls.StiHScrollBar();
            this.pnPageViewMode = new System.Windows.Forms.Panel();
            this.tbViewModeMultiplePages = new Stimulsoft.Controls.StiToolButton();
            this.tbViewModeContinuous = new Stimulsoft.Controls.StiToolButton();
            this.tbViewModeSinglePage = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton6 = new Stimulsoft.Controls.StiToolButton();
            this.pnPageControl = new System.Windows.Forms.Panel();
            this.tbLastPage = new Stimulsoft.Controls.StiToolButton();
            this.tbNextPage = new Stimulsoft.Controls.StiToolButton();
            this.sepPageControl2 = new Stimulsoft.Controls.StiToolButton();
            this.tbPageNofM = new StiPreviewControl.StiPreviewTextBox();
            this.sepPageControl1 = new Stimulsoft.Controls.StiToolButton();
            this.tbPrevPage = new Stimulsoft.Controls.StiToolButton();
            this.tbFirstPage = new Stimulsoft.Controls.StiToolButton();
            this.splBookmarks = new System.Windows.Forms.Splitter();
            this.tvBookmarks = new StiPreviewControl.StiPreviewTreeView();
            this.cmBookmarks = new System.Windows.Forms.ContextMenu();
            this.miExpandAll = new System.Windows.Forms.MenuItem();
            this.miCollapseAll = new System.Windows.Forms.MenuItem();
            this.ilBookmarks = new System.Windows.Forms.ImageList(this.components);
            this.panelVertical = new System.Windows.Forms.Panel();
            this.vScrollBar = new Stimulsoft.Controls.StiVScrollBar();
            this.panelVertCorr = new System.Windows.Forms.Panel();
            this.splThumbs = new System.Windows.Forms.Splitter();
            this.lbThumbs = new System.Windows.Forms.ListBox();
            this.panelDialogs = new System.Windows.Forms.Panel();
            this.tbTool = new Stimulsoft.Controls.StiToolBar();
            this.tbClose = new Stimulsoft.Controls.StiToolButton();
            this.sepZoom2 = new Stimulsoft.Controls.StiToolButton();
            this.tbZoomIn = new Stimulsoft.Controls.StiToolButton();
            this.cbZoom = new StiPreviewControl.ZoomComboBox();
            this.tbZoomOut = new Stimulsoft.Controls.StiToolButton();
            this.sepZoom1 = new Stimulsoft.Controls.StiToolButton();
            this.tbZoomPageWidth = new Stimulsoft.Controls.StiToolButton();
            this.tbZoomMultiplePages = new StiMultiPagesButton();
            this.tbZoomTwoPages = new Stimulsoft.Controls.StiToolButton();
            this.tbZoomOnePage = new Stimulsoft.Controls.StiToolButton();
            this.tbFullScreen = new Stimulsoft.Controls.StiToolButton();
            this.tbDotMatrix = new Stimulsoft.Controls.StiToolButton();
            this.sepTool = new Stimulsoft.Controls.StiToolButton();
            this.tbToolFind = new Stimulsoft.Controls.StiToolButton();
            this.tbToolEditor = new Stimulsoft.Controls.StiToolButton();
            this.tbToolHand = new Stimulsoft.Controls.StiToolButton();
            this.tbToolSelect = new Stimulsoft.Controls.StiToolButton();
            this.sepPanel = new Stimulsoft.Controls.StiToolButton();
            this.tbThumbs = new Stimulsoft.Controls.StiToolButton();
            this.tbBookmarks = new Stimulsoft.Controls.StiToolButton();
            this.stiToolButton2 = new Stimulsoft.Controls.StiToolButton();
            this.tbPageSize = new Stimulsoft.Controls.StiToolButton();
            this.tbPageDesign = new Stimulsoft.Controls.StiToolButton();
            this.tbPageDelete = new Stimulsoft.Controls.StiToolButton();
            this.tbPageNew = new Stimulsoft.Controls.StiToolButton();
            this.sep1 = new Stimulsoft.Controls.StiToolButton();
            this.tbSendEMail = new Stimulsoft.Controls.StiToolButton();
            this.cmSendEMail = new System.Windows.Forms.ContextMenu();
            this.tbExport = new Stimulsoft.Controls.StiToolButton();
            this.cmExport = new System.Windows.Forms.ContextMenu();
            this.tbSave = new Stimulsoft.Controls.StiToolButton();
            this.tbOpen = new Stimulsoft.Controls.StiToolButton();
            this.tbPrint = new Stimulsoft.Controls.StiToolButton();
            this.stiMenuProvider1 = new Stimulsoft.Controls.StiMenuProvider();
            this.tmToolTip = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.panelView.SuspendLayout();
            this.panelDotMatrixSettings.SuspendLayout();
            this.groupBoxRefresh.SuspendLayout();
            this.groupBoxEncoding.SuspendLayout();
            this.groupBoxZoom.SuspendLayout();
            this.groupBoxBorderType.SuspendLayout();
            this.groupBoxSettings.SuspendLayout();
            this.pnStatusBar.SuspendLayout();
            this.pnPageViewMode.SuspendLayout();
            this.pnPageControl.SuspendLayout();
            this.panelVertical.SuspendLayout();
            this.tbTool.SuspendLayout();
            this.SuspendLayout();
            // 
            // ilReport
            // 
            this.ilReport.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ilReport.ImageSize = new System.Drawing.Size(16, 16);
            this.ilReport.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilReport.ImageStream")));
            this.ilReport.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // panelView
            // 
            this.panelView.Controls.Add(this.view);
            this.panelView.Controls.Add(this.textBoxReport);
            this.panelView.Controls.Add(this.panelDotMatrixSettings);
            this.panelView.Controls.Add(this.pnStatusBar);
            this.panelView.Controls.Add(this.splBookmarks);
            this.panelView.Controls.Add(this.tvBookmarks);
            this.panelView.Controls.Add(this.panelVertical);
            this.panelView.Controls.Add(this.splThumbs);
            this.panelView.Controls.Add(this.lbThumbs);
            this.panelView.Controls.Add(this.panelDialogs);
            this.panelView.Controls.Add(this.tbTool);
            this.panelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelView.Name = "panelView";
            this.panelView.Size = new System.Drawing.Size(792, 488);
            this.panelView.TabIndex = 45;
            // 
            // view
            // 
            this.view.BackColor = System.Drawing.SystemColors.ControlDark;
            this.view.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.view.ContextMenu = this.cmPreview;
            this.view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.view.Location = new System.Drawing.Point(139, 176);
            this.view.Name = "view";
            this.view.Size = new System.Drawing.Size(261, 288);
            this.view.TabIndex = 1;
            this.view.TabStop = true;
            this.view.Click += new System.EventHandler(this.view_Click);
            this.view.MouseUp += new System.Windows.Forms.MouseEventHandler(this.view_MouseUp);
            this.view.KeyDown += new System.Windows.Forms.KeyEventHandler(this.view_KeyDown);
            this.view.DoubleClick += new System.EventHandler(this.view_DoubleClick);
            this.view.MouseMove += new System.Windows.Forms.MouseEventHandler(this.view_MouseMove);
            this.view.MouseLeave += new System.EventHandler(this.view_MouseLeave);
            this.view.MouseDown += new System.Windows.Forms.MouseEventHandler(this.view_MouseDown);
            // 
            // cmPreview
            // 
            this.cmPreview.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.cm200,
            this.cm150,
            this.cm100,
            this.cm75,
            this.cm50,
            this.cm25,
            this.cm10,
            this.menuItem8,
            this.miZoomOnePage,
            this.miZoomTwoPages,
            this.miZoomPageWidth});
            this.cmPreview.Popup += new System.EventHandler(this.cmPreview_Popup);
            // 
            // cm200
            // 
            this.stiMenuProvider1.SetDraw(this.cm200, true);
            this.stiMenuProvider1.SetImageIndex(this.cm200, -1);
            this.stiMenuProvider1.SetImageList(this.cm200, null);
            this.cm200.Index = 0;
            this.cm200.Text = "200%";
            this.cm200.Click += new System.EventHandler(this.cmZoom_Click);
            // 
            // cm150
            // 
            this.stiMenuProvider1.SetDraw(this.cm150, true);
            this.stiMenuProvider1.SetImageIndex(this.cm150, -1);
            this.stiMenuProvider1.SetImageList(this.cm150, null);
            this.cm150.Index = 1;
            this.cm150.Text = "150%";
            this.cm150.Click += new System.EventHandler(this.cmZoom_Click);
            // 
            // cm100
            // 
            this.stiMenuProvider1.SetDraw(this.cm100, true);
            this.stiMenuProvider1.SetImageIndex(this.cm100, -1);
            this.stiMenuProvider1.SetImageList(this.cm100, null);
            this.cm100.Index = 2;
            this.cm100.Text = "100%";
            this.cm100.Click += new System.EventHandler(this.cmZoom_Click);
            // 
            // cm75
            // 
            this.stiMenuProvider1.SetDraw(this.cm75, true);
            this.stiMenuProvider1.SetImageIndex(this.cm75, -1);
            this.stiMenuProvider1.SetImageList(this.cm75, null);
            this.cm75.Index = 3;
            this.cm75.Text = "75%";
            this.cm75.Click += new System.EventHandler(this.cmZoom_Click);
            // 
            // cm50
            // 
            this.stiMenuProvider1.SetDraw(this.cm50, true);
            this.stiMenuProvider1.SetImageIndex(this.cm50, -1);
            this.stiMenuProvider1.SetImageList(this.cm50, null);
            this.cm50.Index = 4;
            this.cm50.Text = "50%";
            this.cm50.Click += new System.EventHandler(this.cmZoom_Click);
            // 
            // cm25
            // 
            this.stiMenuProvider1.SetDraw(this.cm25, true);
            this.stiMenuProvider1.SetImageIndex(this.cm25, -1);
            this.stiMenuProvider1.SetImageList(this.cm25, null);
            this.cm25.Index = 5;
            this.cm25.Text = "25%";
            this.cm25.Click += new System.EventHandler(this.cmZoom_Click);
            // 
            // cm10
            // 
            this.stiMenuProvider1.SetDraw(this.cm10, true);
            this.stiMenuProvider1.SetImageIndex(this.cm10, -1);
            this.stiMenuProvider1.SetImageList(this.cm10, null);
            this.cm10.Index = 6;
            this.cm10.Text = "10%";
            this.cm10.Click += new System.EventHandler(this.cmZoom_Click);
            // 
            // menuItem8
            // 
            this.stiMenuProvider1.SetDraw(this.menuItem8, true);
            this.stiMenuProvider1.SetImageIndex(this.menuItem8, -1);
            this.stiMenuProvider1.SetImageList(this.menuItem8, null);
            this.menuItem8.Index = 7;
            this.menuItem8.Text = "-";
            // 
            // miZoomOnePage
            // 
            this.stiMenuProvider1.SetDraw(this.miZoomOnePage, true);
            this.stiMenuProvider1.SetImageIndex(this.miZoomOnePage, 11);
            this.stiMenuProvider1.SetImageList(this.miZoomOnePage, this.ilReport);
            this.miZoomOnePage.Index = 8;
            this.miZoomOnePage.Text = "One Page";
            this.miZoomOnePage.Click += new System.EventHandler(this.tbZoomOnePage_Click);
            // 
            // miZoomTwoPages
            // 
            this.stiMenuProvider1.SetDraw(this.miZoomTwoPages, true);
            this.stiMenuProvider1.SetImageIndex(this.miZoomTwoPages, 12);
            this.stiMenuProvider1.SetImageList(this.miZoomTwoPages, this.ilReport);
            this.miZoomTwoPages.Index = 9;
            this.miZoomTwoPages.Text = "Two Pages";
            this.miZoomTwoPages.Click += new System.EventHandler(this.tbZoomTwoPages_Click);
            // 
            // miZoomPageWidth
            // 
            this.stiMenuProvider1.SetDraw(this.miZoomPageWidth, true);
            this.stiMenuProvider1.SetImageIndex(this.miZoomPageWidth, 15);
            this.stiMenuProvider1.SetImageList(this.miZoomPageWidth, this.ilReport);
            this.miZoomPageWidth.Index = 10;
            this.miZoomPageWidth.Text = "Page Width";
            this.miZoomPageWidth.Click += new System.EventHandler(this.tbZoomPageWidth_Click);
            // 
            // textBoxReport
            // 
            this.textBoxReport.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxReport.Dock = System.Windows.Forms.DockStyle.Right;
            this.textBoxReport.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.textBoxReport.Location = new System.Drawing.Point(400, 56);
            this.textBoxReport.Multiline = true;
            this.textBoxReport.Name = "textBoxReport";
            this.textBoxReport.ReadOnly = true;
            this.textBoxReport.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxReport.Size = new System.Drawing.Size(77, 415);
            this.textBoxReport.TabIndex = 62;
            this.textBoxReport.Text = "";
            this.textBoxReport.Visible = false;
            this.textBoxReport.WordWrap = false;
            // 
            // panelDotMatrixSettings
            // 
            this.panelDotMatrixSettings.Controls.Add(this.groupBoxRefresh);
            this.panelDotMatrixSettings.Controls.Add(this.groupBoxEncoding);
            this.panelDotMatrixSettings.Controls.Add(this.groupBoxZoom);
            this.panelDotMatrixSettings.Controls.Add(this.groupBoxBorderType);
            this.panelDotMatrixSettings.Controls.Add(this.groupBoxSettings);
            this.panelDotMatrixSettings.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelDotMatrixSettings.DockPadding.All = 4;
            this.panelDotMatrixSettings.Location = new System.Drawing.Point(477, 56);
            this.panelDotMatrixSettings.Name = "panelDotMatrixSettings";
            this.panelDotMatrixSettings.Size = new System.Drawing.Size(192, 415);
            this.panelDotMatrixSettings.TabIndex = 63;
            this.panelDotMatrixSettings.Visible = false;
            // 
            // groupBoxRefresh
            // 
            this.groupBoxRefresh.AllowCollapse = true;
            this.groupBoxRefresh.Controls.Add(this.checkBoxAutoRefresh);
            this.groupBoxRefresh.Controls.Add(this.buttonRefresh);
            this.groupBoxRefresh.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxRefresh.Location = new System.Drawing.Point(4, 368);
            this.groupBoxRefresh.Name = "groupBoxRefresh";
            this.groupBoxRefresh.ResHeight = 0;
            this.groupBoxRefresh.Size = new System.Drawing.Size(184, 80);
            this.groupBoxRefresh.TabIndex = 4;
            this.groupBoxRefresh.TabStop = false;
            this.groupBoxRefresh.Text = "Refresh";
            this.groupBoxRefresh.CollapsedChange += new System.EventHandler(this.groupBoxSettings_CollapsedChange);
            // 
            // checkBoxAutoRefresh
            // 
            this.checkBoxAutoRefresh.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxAutoRefresh.Checked = true;
            this.checkBoxAutoRefresh.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxAutoRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxAutoRefresh.Location = new System.Drawing.Point(8, 16);
            this.checkBoxAutoRefresh.Name = "checkBoxAutoRefresh";
            this.checkBoxAutoRefresh.Size = new System.Drawing.Size(168, 24);
            this.checkBoxAutoRefresh.TabIndex = 0;
            this.checkBoxAutoRefresh.Text = "Auto Refresh";
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.buttonRefresh.Location = new System.Drawing.Point(24, 48);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(136, 23);
            this.buttonRefresh.TabIndex = 1;
            this.buttonRefresh.Text = "&Refresh";
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // groupBoxEncoding
            // 
            this.groupBoxEncoding.AllowCollapse = true;
            this.groupBoxEncoding.Controls.Add(this.cbEncoding);
            this.groupBoxEncoding.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxEncoding.Location = new System.Drawing.Point(4, 320);
            this.groupBoxEncoding.Name = "groupBoxEncoding";
            this.groupBoxEncoding.ResHeight = 0;
            this.groupBoxEncoding.Size = new System.Drawing.Size(184, 48);
            this.groupBoxEncoding.TabIndex = 3;
            this.groupBoxEncoding.TabStop = false;
            this.groupBoxEncoding.Text = "Encoding";
            this.groupBoxEncoding.CollapsedChange += new System.EventHandler(this.groupBoxSettings_CollapsedChange);
            // 
            // cbEncoding
            // 
            this.cbEncoding.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.cbEncoding.BackColor = System.Drawing.SystemColors.Window;
            this.cbEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEncoding.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbEncoding.Location = new System.Drawing.Point(8, 16);
            this.cbEncoding.Name = "cbEncoding";
            this.cbEncoding.Size = new System.Drawing.Size(168, 21);
            this.cbEncoding.TabIndex = 0;
            this.cbEncoding.SelectedIndexChanged += new System.EventHandler(this.cbZoomY_SelectedIndexChanged);
            // 
            // groupBoxZoom
            // 
            this.groupBoxZoom.AllowCollapse = true;
            this.groupBoxZoom.Controls.Add(this.lbY);
            this.groupBoxZoom.Controls.Add(this.cbZoomY);
            this.groupBoxZoom.Controls.Add(this.lbX);
            this.groupBoxZoom.Controls.Add(this.cbZoomX);
            this.groupBoxZoom.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxZoom.Location = new System.Drawing.Point(4, 240);
            this.groupBoxZoom.Name = "groupBoxZoom";
            this.groupBoxZoom.ResHeight = 0;
            this.groupBoxZoom.Size = new System.Drawing.Size(184, 80);
            this.groupBoxZoom.TabIndex = 2;
            this.groupBoxZoom.TabStop = false;
            this.groupBoxZoom.Text = "Zoom";
            this.groupBoxZoom.CollapsedChange += new System.EventHandler(this.groupBoxSettings_CollapsedChange);
            // 
            // lbY
            // 
            this.lbY.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbY.Location = new System.Drawing.Point(8, 48);
            this.lbY.Name = "lbY";
            this.lbY.Size = new System.Drawing.Size(32, 20);
            this.lbY.TabIndex = 3;
            this.lbY.Text = "Y";
            this.lbY.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbZoomY
            // 
            this.cbZoomY.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.cbZoomY.BackColor = System.Drawing.SystemColors.Window;
            this.cbZoomY.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbZoomY.Items.AddRange(new object[] {
                                                         "25%",
                                                         "50%",
                                                         "75%",
                                                         "100%",
                                                         "125%",
                                                         "150%",
                                                         "200%"});
            this.cbZoomY.Location = new System.Drawing.Point(48, 48);
            this.cbZoomY.Name = "cbZoomY";
            this.cbZoomY.Size = new System.Drawing.Size(72, 21);
            this.cbZoomY.TabIndex = 1;
            this.cbZoomY.Text = "125%";
            this.cbZoomY.SelectedIndexChanged += new System.EventHandler(this.cbZoomY_SelectedIndexChanged);
            // 
            // lbX
            // 
            this.lbX.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lbX.Location = new System.Drawing.Point(8, 24);
            this.lbX.Name = "lbX";
            this.lbX.Size = new System.Drawing.Size(32, 20);
            this.lbX.TabIndex = 2;
            this.lbX.Text = "X";
            this.lbX.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbZoomX
            // 
            this.cbZoomX.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.cbZoomX.BackColor = System.Drawing.SystemColors.Window;
            this.cbZoomX.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbZoomX.Items.AddRange(new object[] {
                                                         "25%",
                                                         "50%",
                                                         "75%",
                                                         "100%",
                                                         "125%",
                                                         "150%",
                                                         "200%"});
            this.cbZoomX.Location = new System.Drawing.Point(48, 24);
            this.cbZoomX.Name = "cbZoomX";
            this.cbZoomX.Size = new System.Drawing.Size(72, 21);
            this.cbZoomX.TabIndex = 0;
            this.cbZoomX.Text = "125%";
            this.cbZoomX.SelectedIndexChanged += new System.EventHandler(this.cbZoomY_SelectedIndexChanged);
            // 
            // groupBoxBorderType
            // 
            this.groupBoxBorderType.AllowCollapse = true;
            this.groupBoxBorderType.Controls.Add(this.rbSimple);
            this.groupBoxBorderType.Controls.Add(this.rbUnicodeSingle);
            this.groupBoxBorderType.Controls.Add(this.rbUnicodeDouble);
            this.groupBoxBorderType.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxBorderType.Location = new System.Drawing.Point(4, 144);
            this.groupBoxBorderType.Name = "groupBoxBorderType";
            this.groupBoxBorderType.ResHeight = 0;
            this.groupBoxBorderType.Size = new System.Drawing.Size(184, 96);
            this.groupBoxBorderType.TabIndex = 1;
            this.groupBoxBorderType.TabStop = false;
            this.groupBoxBorderType.Text = "Border type";
            this.groupBoxBorderType.CollapsedChange += new System.EventHandler(this.groupBoxSettings_CollapsedChange);
            // 
            // rbSimple
            // 
            this.rbSimple.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.rbSimple.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbSimple.Location = new System.Drawing.Point(8, 16);
            this.rbSimple.Name = "rbSimple";
            this.rbSimple.Size = new System.Drawing.Size(168, 24);
            this.rbSimple.TabIndex = 0;
            this.rbSimple.Text = "Simple";
            this.rbSimple.CheckedChanged += new System.EventHandler(this.cbKillSpaceLines_CheckedChanged);
            // 
            // rbUnicodeSingle
            // 
            this.rbUnicodeSingle.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.rbUnicodeSingle.Checked = true;
            this.rbUnicodeSingle.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbUnicodeSingle.Location = new System.Drawing.Point(8, 40);
            this.rbUnicodeSingle.Name = "rbUnicodeSingle";
            this.rbUnicodeSingle.Size = new System.Drawing.Size(168, 24);
            this.rbUnicodeSingle.TabIndex = 1;
            this.rbUnicodeSingle.TabStop = true;
            this.rbUnicodeSingle.Text = "Single";
            this.rbUnicodeSingle.CheckedChanged += new System.EventHandler(this.cbKillSpaceLines_CheckedChanged);
            // 
            // rbUnicodeDouble
            // 
            this.rbUnicodeDouble.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.rbUnicodeDouble.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rbUnicodeDouble.Location = new System.Drawing.Point(8, 64);
            this.rbUnicodeDouble.Name = "rbUnicodeDouble";
            this.rbUnicodeDouble.Size = new System.Drawing.Size(168, 24);
            this.rbUnicodeDouble.TabIndex = 2;
            this.rbUnicodeDouble.Text = "Double";
            this.rbUnicodeDouble.CheckedChanged += new System.EventHandler(this.cbKillSpaceLines_CheckedChanged);
            // 
            // groupBoxSettings
            // 
            this.groupBoxSettings.AllowCollapse = true;
            this.groupBoxSettings.Controls.Add(this.checkBoxKillSpaceGraphLines);
            this.groupBoxSettings.Controls.Add(this.checkBoxCutLongLines);
            this.groupBoxSettings.Controls.Add(this.cbDrawBorder);
            this.groupBoxSettings.Controls.Add(this.cbKillSpaceLines);
            this.groupBoxSettings.Controls.Add(this.cbPutFeedPageCode);
            this.groupBoxSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxSettings.Location = new System.Drawing.Point(4, 4);
            this.groupBoxSettings.Name = "groupBoxSettings";
            this.groupBoxSettings.ResHeight = 0;
            this.groupBoxSettings.Size = new System.Drawing.Size(184, 140);
            this.groupBoxSettings.TabIndex = 0;
            this.groupBoxSettings.TabStop = false;
            this.groupBoxSettings.Text = "Settings";
            this.groupBoxSettings.CollapsedChange += new System.EventHandler(this.groupBoxSettings_CollapsedChange);
            // 
            // checkBoxKillSpaceGraphLines
            // 
            this.checkBoxKillSpaceGraphLines.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxKillSpaceGraphLines.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxKillSpaceGraphLines.Location = new System.Drawing.Point(8, 40);
            this.checkBoxKillSpaceGraphLines.Name = "checkBoxKillSpaceGraphLines";
            this.checkBoxKillSpaceGraphLines.Size = new System.Drawing.Size(168, 24);
            this.checkBoxKillSpaceGraphLines.TabIndex = 1;
            this.checkBoxKillSpaceGraphLines.Text = "Kill space graph lines";
            this.checkBoxKillSpaceGraphLines.CheckedChanged += new System.EventHandler(this.cbKillSpaceLines_CheckedChanged);
            // 
            // checkBoxCutLongLines
            // 
            this.checkBoxCutLongLines.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.checkBoxCutLongLines.ForeColor = System.Drawing.SystemColors.ControlText;
            this.checkBoxCutLongLines.Location = new System.Drawing.Point(8, 112);
            this.checkBoxCutLongLines.Name = "checkBoxCutLongLines";
            this.checkBoxCutLongLines.Size = new System.Drawing.Size(168, 24);
            this.checkBoxCutLongLines.TabIndex = 4;
            this.checkBoxCutLongLines.Text = "Cut Long Lines";
            this.checkBoxCutLongLines.CheckedChanged += new System.EventHandler(this.cbKillSpaceLines_CheckedChanged);
            // 
            // cbDrawBorder
            // 
            this.cbDrawBorder.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.cbDrawBorder.Checked = true;
            this.cbDrawBorder.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDrawBorder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbDrawBorder.Location = new System.Drawing.Point(8, 88);
            this.cbDrawBorder.Name = "cbDrawBorder";
            this.cbDrawBorder.Size = new System.Drawing.Size(168, 24);
            this.cbDrawBorder.TabIndex = 3;
            this.cbDrawBorder.Text = "Draw border";
            this.cbDrawBorder.CheckedChanged += new System.EventHandler(this.cbKillSpaceLines_CheckedChanged);
            // 
            // cbKillSpaceLines
            // 
            this.cbKillSpaceLines.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.cbKillSpaceLines.Checked = true;
            this.cbKillSpaceLines.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbKillSpaceLines.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbKillSpaceLines.Location = new System.Drawing.Point(8, 16);
            this.cbKillSpaceLines.Name = "cbKillSpaceLines";
            this.cbKillSpaceLines.Size = new System.Drawing.Size(168, 24);
            this.cbKillSpaceLines.TabIndex = 0;
            this.cbKillSpaceLines.Text = "Kill space lines";
            this.cbKillSpaceLines.CheckedChanged += new System.EventHandler(this.cbKillSpaceLines_CheckedChanged);
            // 
            // cbPutFeedPageCode
            // 
            this.cbPutFeedPageCode.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right;
            this.cbPutFeedPageCode.Checked = true;
            this.cbPutFeedPageCode.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbPutFeedPageCode.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cbPutFeedPageCode.Location = new System.Drawing.Point(8, 64);
            this.cbPutFeedPageCode.Name = "cbPutFeedPageCode";
            this.cbPutFeedPageCode.Size = new System.Drawing.Size(168, 24);
            this.cbPutFeedPageCode.TabIndex = 2;
            this.cbPutFeedPageCode.Text = "Put feed page code";
            this.cbPutFeedPageCode.CheckedChanged += new System.EventHandler(this.cbKillSpaceLines_CheckedChanged);
            // 
            // pnStatusBar
            // 
            this.pnStatusBar.Controls.Add(this.hScrollBar);
            this.pnStatusBar.Controls.Add(this.pnPageViewMode);
            this.pnStatusBar.Controls.Add(this.pnPageControl);
            this.pnStatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnStatusBar.DockPadding.Top = 1;
            this.pnStatusBar.Location = new System.Drawing.Point(139, 471);
            this.pnStatusBar.Name = "pnStatusBar";
            this.pnStatusBar.Size = new System.Drawing.Size(530, 17);
            this.pnStatusBar.TabIndex = 61;
            // 
            // hScrollBar
            // 
            this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hScrollBar.Location = new System.Drawing.Point(288, 1);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(242, 16);
            this.hScrollBar.TabIndex = 42;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar_Scroll);
            // 
            // pnPageViewMode
            // 
            this.pnPageViewMode.Controls.Add(this.tbViewModeMultiplePages);
            this.pnPageViewMode.Controls.Add(this.tbViewModeContinuous);
            this.pnPageViewMode.Controls.Add(this.tbViewModeSinglePage);
            this.pnPageViewMode.Controls.Add(this.stiToolButton6);
            this.pnPageViewMode.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnPageViewMode.Location = new System.Drawing.Point(208, 1);
            this.pnPageViewMode.Name = "pnPageViewMode";
            this.pnPageViewMode.Size = new System.Drawing.Size(80, 16);
            this.pnPageViewMode.TabIndex = 63;
            // 
            // tbViewModeMultiplePages
            // 
            this.tbViewModeMultiplePages.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbViewModeMultiplePages.Draw3DButton = false;
            this.tbViewModeMultiplePages.DropDownMenu = null;
            this.tbViewModeMultiplePages.HotDragDrop = false;
            this.tbViewModeMultiplePages.Image = ((System.Drawing.Image)(resources.GetObject("tbViewModeMultiplePages.Image")));
            this.tbViewModeMultiplePages.ImageIndex = 28;
            this.tbViewModeMultiplePages.ImageList = this.ilReport;
            this.tbViewModeMultiplePages.Location = new System.Drawing.Point(52, 0);
            this.tbViewModeMultiplePages.Name = "tbViewModeMultiplePages";
            this.tbViewModeMultiplePages.Size = new System.Drawing.Size(22, 16);
            this.tbViewModeMultiplePages.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbViewModeMultiplePages.TabIndex = 119;
            this.tbViewModeMultiplePages.Click += new System.EventHandler(this.tbViewModeMultiplePages_Click);
            // 
            // tbViewModeContinuous
            // 
            this.tbViewModeContinuous.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbViewModeContinuous.Draw3DButton = false;
            this.tbViewModeContinuous.DropDownMenu = null;
            this.tbViewModeContinuous.HotDragDrop = false;
            this.tbViewModeContinuous.Image = ((System.Drawing.Image)(resources.GetObject("tbViewModeContinuous.Image")));
            this.tbViewModeContinuous.ImageIndex = 27;
            this.tbViewModeContinuous.ImageList = this.ilReport;
            this.tbViewModeContinuous.Location = new System.Drawing.Point(30, 0);
            this.tbViewModeContinuous.Name = "tbViewModeContinuous";
            this.tbViewModeContinuous.Size = new System.Drawing.Size(22, 16);
            this.tbViewModeContinuous.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbViewModeContinuous.TabIndex = 120;
            this.tbViewModeContinuous.Click += new System.EventHandler(this.tbViewModeContinuous_Click);
            // 
            // tbViewModeSinglePage
            // 
            this.tbViewModeSinglePage.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbViewModeSinglePage.Draw3DButton = false;
            this.tbViewModeSinglePage.DropDownMenu = null;
            this.tbViewModeSinglePage.HotDragDrop = false;
            this.tbViewModeSinglePage.Image = ((System.Drawing.Image)(resources.GetObject("tbViewModeSinglePage.Image")));
            this.tbViewModeSinglePage.ImageIndex = 26;
            this.tbViewModeSinglePage.ImageList = this.ilReport;
            this.tbViewModeSinglePage.Location = new System.Drawing.Point(8, 0);
            this.tbViewModeSinglePage.Name = "tbViewModeSinglePage";
            this.tbViewModeSinglePage.Size = new System.Drawing.Size(22, 16);
            this.tbViewModeSinglePage.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbViewModeSinglePage.TabIndex = 121;
            this.tbViewModeSinglePage.Click += new System.EventHandler(this.tbViewModeSinglePage_Click);
            // 
            // stiToolButton6
            // 
            this.stiToolButton6.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton6.Draw3DButton = false;
            this.stiToolButton6.DropDownMenu = null;
            this.stiToolButton6.HotDragDrop = false;
            this.stiToolButton6.Name = "stiToolButton6";
            this.stiToolButton6.Size = new System.Drawing.Size(8, 16);
            this.stiToolButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton6.TabIndex = 118;
            // 
            // pnPageControl
            // 
            this.pnPageControl.Controls.Add(this.tbLastPage);
            this.pnPageControl.Controls.Add(this.tbNextPage);
            this.pnPageControl.Controls.Add(this.sepPageControl2);
            this.pnPageControl.Controls.Add(this.tbPageNofM);
            this.pnPageControl.Controls.Add(this.sepPageControl1);
            this.pnPageControl.Controls.Add(this.tbPrevPage);
            this.pnPageControl.Controls.Add(this.tbFirstPage);
            this.pnPageControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnPageControl.Location = new System.Drawing.Point(0, 1);
            this.pnPageControl.Name = "pnPageControl";
            this.pnPageControl.Size = new System.Drawing.Size(208, 16);
            this.pnPageControl.TabIndex = 62;
            // 
            // tbLastPage
            // 
            this.tbLastPage.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbLastPage.Draw3DButton = false;
            this.tbLastPage.DropDownMenu = null;
            this.tbLastPage.HotDragDrop = false;
            this.tbLastPage.Image = ((System.Drawing.Image)(resources.GetObject("tbLastPage.Image")));
            this.tbLastPage.ImageIndex = 7;
            this.tbLastPage.ImageList = this.ilReport;
            this.tbLastPage.Location = new System.Drawing.Point(182, 0);
            this.tbLastPage.Name = "tbLastPage";
            this.tbLastPage.Size = new System.Drawing.Size(22, 16);
            this.tbLastPage.TabIndex = 112;
            this.tbLastPage.Click += new System.EventHandler(this.tbLastPage_Click);
            // 
            // tbNextPage
            // 
            this.tbNextPage.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbNextPage.Draw3DButton = false;
            this.tbNextPage.DropDownMenu = null;
            this.tbNextPage.HotDragDrop = false;
            this.tbNextPage.Image = ((System.Drawing.Image)(resources.GetObject("tbNextPage.Image")));
            this.tbNextPage.ImageIndex = 6;
            this.tbNextPage.ImageList = this.ilReport;
            this.tbNextPage.Location = new System.Drawing.Point(160, 0);
            this.tbNextPage.Name = "tbNextPage";
            this.tbNextPage.Size = new System.Drawing.Size(22, 16);
            this.tbNextPage.TabIndex = 111;
            this.tbNextPage.Click += new System.EventHandler(this.tbNextPage_Click);
            // 
            // sepPageControl2
            // 
            this.sepPageControl2.Dock = System.Windows.Forms.DockStyle.Left;
            this.sepPageControl2.Draw3DButton = false;
            this.sepPageControl2.DropDownMenu = null;
            this.sepPageControl2.HotDragDrop = false;
            this.sepPageControl2.Location = new System.Drawing.Point(152, 0);
            this.sepPageControl2.Name = "sepPageControl2";
            this.sepPageControl2.Size = new System.Drawing.Size(8, 16);
            this.sepPageControl2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.sepPageControl2.TabIndex = 114;
            // 
            // tbPageNofM
            // 
            this.tbPageNofM.AutoSize = false;
            this.tbPageNofM.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tbPageNofM.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbPageNofM.Location = new System.Drawing.Point(52, 0);
            this.tbPageNofM.Name = "tbPageNofM";
            this.tbPageNofM.Size = new System.Drawing.Size(100, 16);
            this.tbPageNofM.TabIndex = 108;
            this.tbPageNofM.TabStop = false;
            this.tbPageNofM.Text = "";
            this.tbPageNofM.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbPageNofM.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbPageNofM_KeyDown);
            // 
            // sepPageControl1
            // 
            this.sepPageControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.sepPageControl1.Draw3DButton = false;
            this.sepPageControl1.DropDownMenu = null;
            this.sepPageControl1.HotDragDrop = false;
            this.sepPageControl1.Location = new System.Drawing.Point(44, 0);
            this.sepPageControl1.Name = "sepPageControl1";
            this.sepPageControl1.Size = new System.Drawing.Size(8, 16);
            this.sepPageControl1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.sepPageControl1.TabIndex = 113;
            // 
            // tbPrevPage
            // 
            this.tbPrevPage.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbPrevPage.Draw3DButton = false;
            this.tbPrevPage.DropDownMenu = null;
            this.tbPrevPage.HotDragDrop = false;
            this.tbPrevPage.Image = ((System.Drawing.Image)(resources.GetObject("tbPrevPage.Image")));
            this.tbPrevPage.ImageIndex = 5;
            this.tbPrevPage.ImageList = this.ilReport;
            this.tbPrevPage.Location = new System.Drawing.Point(22, 0);
            this.tbPrevPage.Name = "tbPrevPage";
            this.tbPrevPage.Size = new System.Drawing.Size(22, 16);
            this.tbPrevPage.TabIndex = 110;
            this.tbPrevPage.Click += new System.EventHandler(this.tbPrevPage_Click);
            // 
            // tbFirstPage
            // 
            this.tbFirstPage.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbFirstPage.Draw3DButton = false;
            this.tbFirstPage.DropDownMenu = null;
            this.tbFirstPage.HotDragDrop = false;
            this.tbFirstPage.Image = ((System.Drawing.Image)(resources.GetObject("tbFirstPage.Image")));
            this.tbFirstPage.ImageIndex = 4;
            this.tbFirstPage.ImageList = this.ilReport;
            this.tbFirstPage.Name = "tbFirstPage";
            this.tbFirstPage.Size = new System.Drawing.Size(22, 16);
            this.tbFirstPage.TabIndex = 109;
            this.tbFirstPage.Click += new System.EventHandler(this.tbFirstPage_Click);
            // 
            // splBookmarks
            // 
            this.splBookmarks.Location = new System.Drawing.Point(136, 56);
            this.splBookmarks.Name = "splBookmarks";
            this.splBookmarks.Size = new System.Drawing.Size(3, 432);
            this.splBookmarks.TabIndex = 44;
            this.splBookmarks.TabStop = false;
            this.splBookmarks.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splBookmarks_SplitterMoved);
            // 
            // tvBookmarks
            // 
            this.tvBookmarks.ContextMenu = this.cmBookmarks;
            this.tvBookmarks.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvBookmarks.ImageList = this.ilBookmarks;
            this.tvBookmarks.Location = new System.Drawing.Point(0, 56);
            this.tvBookmarks.Mirrored = false;
            this.tvBookmarks.Name = "tvBookmarks";
            this.tvBookmarks.Size = new System.Drawing.Size(136, 432);
            this.tvBookmarks.TabIndex = 52;
            this.tvBookmarks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvBookmarks_AfterSelect);
            // 
            // cmBookmarks
            // 
            this.cmBookmarks.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miExpandAll,
            this.miCollapseAll});
            // 
            // miExpandAll
            // 
            this.stiMenuProvider1.SetDraw(this.miExpandAll, true);
            this.stiMenuProvider1.SetImageIndex(this.miExpandAll, 10);
            this.stiMenuProvider1.SetImageList(this.miExpandAll, this.ilReport);
            this.miExpandAll.Index = 0;
            this.miExpandAll.Text = "Expand All";
            this.miExpandAll.Click += new System.EventHandler(this.miExpandAll_Click);
            // 
            // miCollapseAll
            // 
            this.stiMenuProvider1.SetDraw(this.miCollapseAll, true);
            this.stiMenuProvider1.SetImageIndex(this.miCollapseAll, 9);
            this.stiMenuProvider1.SetImageList(this.miCollapseAll, this.ilReport);
            this.miCollapseAll.Index = 1;
            this.miCollapseAll.Text = "Collapse All";
            this.miCollapseAll.Click += new System.EventHandler(this.miCollapseAll_Click);
            // 
            // ilBookmarks
            // 
            this.ilBookmarks.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilBookmarks.ImageSize = new System.Drawing.Size(16, 16);
            this.ilBookmarks.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilBookmarks.ImageStream")));
            this.ilBookmarks.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // panelVertical
            // 
            this.panelVertical.Controls.Add(this.vScrollBar);
            this.panelVertical.Controls.Add(this.panelVertCorr);
            this.panelVertical.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelVertical.Location = new System.Drawing.Point(669, 56);
            this.panelVertical.Name = "panelVertical";
            this.panelVertical.Size = new System.Drawing.Size(16, 432);
            this.panelVertical.TabIndex = 40;
            // 
            // vScrollBar
            // 
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.vScrollBar.LargeChange = 50;
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(16, 416);
            this.vScrollBar.TabIndex = 42;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar_Scroll);
            // 
            // panelVertCorr
            // 
            this.panelVertCorr.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelVertCorr.Location = new System.Drawing.Point(0, 416);
            this.panelVertCorr.Name = "panelVertCorr";
            this.panelVertCorr.Size = new System.Drawing.Size(16, 16);
            this.panelVertCorr.TabIndex = 41;
            // 
            // splThumbs
            // 
            this.splThumbs.Dock = System.Windows.Forms.DockStyle.Right;
            this.splThumbs.Location = new System.Drawing.Point(685, 56);
            this.splThumbs.Name = "splThumbs";
            this.splThumbs.Size = new System.Drawing.Size(3, 432);
            this.splThumbs.TabIndex = 57;
            this.splThumbs.TabStop = false;
            this.splThumbs.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splThumbs_SplitterMoved);
            // 
            // lbThumbs
            // 
            this.lbThumbs.BackColor = System.Drawing.SystemColors.ControlDark;
            this.lbThumbs.Dock = System.Windows.Forms.DockStyle.Right;
            this.lbThumbs.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.lbThumbs.IntegralHeight = false;
            this.lbThumbs.ItemHeight = 100;
            this.lbThumbs.Location = new System.Drawing.Point(688, 56);
            this.lbThumbs.Name = "lbThumbs";
            this.lbThumbs.Size = new System.Drawing.Size(104, 432);
            this.lbThumbs.TabIndex = 56;
            this.lbThumbs.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbThumbs_DrawItem);
            this.lbThumbs.SelectedIndexChanged += new System.EventHandler(this.lbThumbs_SelectedIndexChanged);
            // 
            // panelDialogs
            // 
            this.panelDialogs.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelDialogs.Location = new System.Drawing.Point(0, 28);
            this.panelDialogs.Name = "panelDialogs";
            this.panelDialogs.Size = new System.Drawing.Size(792, 28);
            this.panelDialogs.TabIndex = 64;
            this.panelDialogs.Visible = false;
            // 
            // tbTool
            // 
            this.tbTool.BackColor = System.Drawing.SystemColors.Control;
            this.tbTool.Controls.Add(this.tbClose);
            this.tbTool.Controls.Add(this.sepZoom2);
            this.tbTool.Controls.Add(this.tbZoomIn);
            this.tbTool.Controls.Add(this.cbZoom);
            this.tbTool.Controls.Add(this.tbZoomOut);
            this.tbTool.Controls.Add(this.sepZoom1);
            this.tbTool.Controls.Add(this.tbZoomPageWidth);
            this.tbTool.Controls.Add(this.tbZoomMultiplePages);
            this.tbTool.Controls.Add(this.tbZoomTwoPages);
            this.tbTool.Controls.Add(this.tbZoomOnePage);
            this.tbTool.Controls.Add(this.tbFullScreen);
            this.tbTool.Controls.Add(this.tbDotMatrix);
            this.tbTool.Controls.Add(this.sepTool);
            this.tbTool.Controls.Add(this.tbToolFind);
            this.tbTool.Controls.Add(this.tbToolEditor);
            this.tbTool.Controls.Add(this.tbToolHand);
            this.tbTool.Controls.Add(this.tbToolSelect);
            this.tbTool.Controls.Add(this.sepPanel);
            this.tbTool.Controls.Add(this.tbThumbs);
            this.tbTool.Controls.Add(this.tbBookmarks);
            this.tbTool.Controls.Add(this.stiToolButton2);
            this.tbTool.Controls.Add(this.tbPageSize);
            this.tbTool.Controls.Add(this.tbPageDesign);
            this.tbTool.Controls.Add(this.tbPageDelete);
            this.tbTool.Controls.Add(this.tbPageNew);
            this.tbTool.Controls.Add(this.sep1);
            this.tbTool.Controls.Add(this.tbSendEMail);
            this.tbTool.Controls.Add(this.tbExport);
            this.tbTool.Controls.Add(this.tbSave);
            this.tbTool.Controls.Add(this.tbOpen);
            this.tbTool.Controls.Add(this.tbPrint);
            this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbTool.DockPadding.Bottom = 3;
            this.tbTool.DockPadding.Left = 12;
            this.tbTool.DockPadding.Right = 3;
            this.tbTool.DockPadding.Top = 3;
            this.tbTool.Name = "tbTool";
            this.tbTool.Size = new System.Drawing.Size(792, 28);
            this.tbTool.TabIndex = 51;
            this.tbTool.Text = "stiToolBar1";
            // 
            // tbClose
            // 
            this.tbClose.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbClose.Draw3DButton = false;
            this.tbClose.DropDownMenu = null;
            this.tbClose.HotDragDrop = false;
            this.tbClose.Location = new System.Drawing.Point(636, 3);
            this.tbClose.Name = "tbClose";
            this.tbClose.Size = new System.Drawing.Size(70, 22);
            this.tbClose.TabIndex = 64;
            this.tbClose.Text = "Close";
            this.tbClose.Click += new System.EventHandler(this.tbClose_Click);
            // 
            // sepZoom2
            // 
            this.sepZoom2.Dock = System.Windows.Forms.DockStyle.Left;
            this.sepZoom2.Draw3DButton = false;
            this.sepZoom2.DropDownMenu = null;
            this.sepZoom2.HotDragDrop = false;
            this.sepZoom2.Location = new System.Drawing.Point(628, 3);
            this.sepZoom2.Name = "sepZoom2";
            this.sepZoom2.Size = new System.Drawing.Size(8, 22);
            this.sepZoom2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.sepZoom2.TabIndex = 53;
            // 
            // tbZoomIn
            // 
            this.tbZoomIn.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbZoomIn.Draw3DButton = false;
            this.tbZoomIn.DropDownMenu = null;
            this.tbZoomIn.HotDragDrop = false;
            this.tbZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("tbZoomIn.Image")));
            this.tbZoomIn.ImageIndex = 30;
            this.tbZoomIn.ImageList = this.ilReport;
            this.tbZoomIn.Location = new System.Drawing.Point(606, 3);
            this.tbZoomIn.Name = "tbZoomIn";
            this.tbZoomIn.Size = new System.Drawing.Size(22, 22);
            this.tbZoomIn.TabIndex = 90;
            this.tbZoomIn.Click += new System.EventHandler(this.tbZoomIn_Click);
            // 
            // cbZoom
            // 
            this.cbZoom.Dock = System.Windows.Forms.DockStyle.Left;
            this.cbZoom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.cbZoom.Items.AddRange(new object[] {
                                            "10%",
                                            "25%",
                                            "50%",
                                            "75%",
                                            "100%",
                                            "150%",
                                            "200%"});
            this.cbZoom.Location = new System.Drawing.Point(534, 3);
            this.cbZoom.Name = "cbZoom";
            this.cbZoom.Size = new System.Drawing.Size(72, 21);
            this.cbZoom.TabIndex = 46;
            this.cbZoom.TabStop = false;
            this.cbZoom.Text = "100%";
            this.cbZoom.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbZoom_KeyDown);
            this.cbZoom.SelectedIndexChanged += new System.EventHandler(this.cbZoom_SelectedIndexChanged);
            // 
            // tbZoomOut
            // 
            this.tbZoomOut.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbZoomOut.Draw3DButton = false;
            this.tbZoomOut.DropDownMenu = null;
            this.tbZoomOut.HotDragDrop = false;
            this.tbZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("tbZoomOut.Image")));
            this.tbZoomOut.ImageIndex = 31;
            this.tbZoomOut.ImageList = this.ilReport;
            this.tbZoomOut.Location = new System.Drawing.Point(512, 3);
            this.tbZoomOut.Name = "tbZoomOut";
            this.tbZoomOut.Size = new System.Drawing.Size(22, 22);
            this.tbZoomOut.TabIndex = 91;
            this.tbZoomOut.Click += new System.EventHandler(this.tbZoomOut_Click);
            // 
            // sepZoom1
            // 
            this.sepZoom1.Dock = System.Windows.Forms.DockStyle.Left;
            this.sepZoom1.Draw3DButton = false;
            this.sepZoom1.DropDownMenu = null;
            this.sepZoom1.HotDragDrop = false;
            this.sepZoom1.Location = new System.Drawing.Point(504, 3);
            this.sepZoom1.Name = "sepZoom1";
            this.sepZoom1.Size = new System.Drawing.Size(8, 22);
            this.sepZoom1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.sepZoom1.TabIndex = 67;
            // 
            // tbZoomPageWidth
            // 
            this.tbZoomPageWidth.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbZoomPageWidth.Draw3DButton = false;
            this.tbZoomPageWidth.DropDownMenu = null;
            this.tbZoomPageWidth.HotDragDrop = false;
            this.tbZoomPageWidth.Image = ((System.Drawing.Image)(resources.GetObject("tbZoomPageWidth.Image")));
            this.tbZoomPageWidth.ImageIndex = 15;
            this.tbZoomPageWidth.ImageList = this.ilReport;
            this.tbZoomPageWidth.Location = new System.Drawing.Point(482, 3);
            this.tbZoomPageWidth.Name = "tbZoomPageWidth";
            this.tbZoomPageWidth.Size = new System.Drawing.Size(22, 22);
            this.tbZoomPageWidth.TabIndex = 70;
            this.tbZoomPageWidth.Click += new System.EventHandler(this.tbZoomPageWidth_Click);
            // 
            // tbZoomMultiplePages
            // 
            this.tbZoomMultiplePages.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbZoomMultiplePages.Draw3DButton = false;
            this.tbZoomMultiplePages.DropDownMenu = null;
            this.tbZoomMultiplePages.HotDragDrop = false;
            this.tbZoomMultiplePages.Image = ((System.Drawing.Image)(resources.GetObject("tbZoomMultiplePages.Image")));
            this.tbZoomMultiplePages.ImageIndex = 13;
            this.tbZoomMultiplePages.ImageList = this.ilReport;
            this.tbZoomMultiplePages.Location = new System.Drawing.Point(460, 3);
            this.tbZoomMultiplePages.Name = "tbZoomMultiplePages";
            this.tbZoomMultiplePages.Size = new System.Drawing.Size(22, 22);
            this.tbZoomMultiplePages.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbZoomMultiplePages.TabIndex = 5;
            this.tbZoomMultiplePages.ChangeMultiPage += new System.EventHandler(this.tbZoomMultiplePages_ChangeMultiPage);
            // 
            // tbZoomTwoPages
            // 
            this.tbZoomTwoPages.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbZoomTwoPages.Draw3DButton = false;
            this.tbZoomTwoPages.DropDownMenu = null;
            this.tbZoomTwoPages.HotDragDrop = false;
            this.tbZoomTwoPages.Image = ((System.Drawing.Image)(resources.GetObject("tbZoomTwoPages.Image")));
            this.tbZoomTwoPages.ImageIndex = 12;
            this.tbZoomTwoPages.ImageList = this.ilReport;
            this.tbZoomTwoPages.Location = new System.Drawing.Point(438, 3);
            this.tbZoomTwoPages.Name = "tbZoomTwoPages";
            this.tbZoomTwoPages.Size = new System.Drawing.Size(22, 22);
            this.tbZoomTwoPages.TabIndex = 68;
            this.tbZoomTwoPages.Click += new System.EventHandler(this.tbZoomTwoPages_Click);
            // 
            // tbZoomOnePage
            // 
            this.tbZoomOnePage.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbZoomOnePage.Draw3DButton = false;
            this.tbZoomOnePage.DropDownMenu = null;
            this.tbZoomOnePage.HotDragDrop = false;
            this.tbZoomOnePage.Image = ((System.Drawing.Image)(resources.GetObject("tbZoomOnePage.Image")));
            this.tbZoomOnePage.ImageIndex = 11;
            this.tbZoomOnePage.ImageList = this.ilReport;
            this.tbZoomOnePage.Location = new System.Drawing.Point(416, 3);
            this.tbZoomOnePage.Name = "tbZoomOnePage";
            this.tbZoomOnePage.Size = new System.Drawing.Size(22, 22);
            this.tbZoomOnePage.TabIndex = 4;
            this.tbZoomOnePage.Click += new System.EventHandler(this.tbZoomOnePage_Click);
            // 
            // tbFullScreen
            // 
            this.tbFullScreen.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbFullScreen.Draw3DButton = false;
            this.tbFullScreen.DropDownMenu = null;
            this.tbFullScreen.HotDragDrop = false;
            this.tbFullScreen.Image = ((System.Drawing.Image)(resources.GetObject("tbFullScreen.Image")));
            this.tbFullScreen.ImageIndex = 29;
            this.tbFullScreen.ImageList = this.ilReport;
            this.tbFullScreen.Location = new System.Drawing.Point(394, 3);
            this.tbFullScreen.Name = "tbFullScreen";
            this.tbFullScreen.Size = new System.Drawing.Size(22, 22);
            this.tbFullScreen.TabIndex = 88;
            this.tbFullScreen.Click += new System.EventHandler(this.tbFullScreen_Click);
            // 
            // tbDotMatrix
            // 
            this.tbDotMatrix.Dock = System.Windows.Forms.DockStyle.Right;
            this.tbDotMatrix.Draw3DButton = false;
            this.tbDotMatrix.DropDownMenu = null;
            this.tbDotMatrix.HotDragDrop = false;
            this.tbDotMatrix.Image = ((System.Drawing.Image)(resources.GetObject("tbDotMatrix.Image")));
            this.tbDotMatrix.ImageIndex = 33;
            this.tbDotMatrix.ImageList = this.ilReport;
            this.tbDotMatrix.Location = new System.Drawing.Point(767, 3);
            this.tbDotMatrix.Name = "tbDotMatrix";
            this.tbDotMatrix.Size = new System.Drawing.Size(22, 22);
            this.tbDotMatrix.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbDotMatrix.TabIndex = 93;
            this.tbDotMatrix.Visible = false;
            this.tbDotMatrix.Click += new System.EventHandler(this.tbDotMatrix_Click);
            // 
            // sepTool
            // 
            this.sepTool.Dock = System.Windows.Forms.DockStyle.Left;
            this.sepTool.Draw3DButton = false;
            this.sepTool.DropDownMenu = null;
            this.sepTool.HotDragDrop = false;
            this.sepTool.Location = new System.Drawing.Point(386, 3);
            this.sepTool.Name = "sepTool";
            this.sepTool.Size = new System.Drawing.Size(8, 22);
            this.sepTool.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.sepTool.TabIndex = 66;
            // 
            // tbToolFind
            // 
            this.tbToolFind.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbToolFind.Draw3DButton = false;
            this.tbToolFind.DropDownMenu = null;
            this.tbToolFind.HotDragDrop = false;
            this.tbToolFind.Image = ((System.Drawing.Image)(resources.GetObject("tbToolFind.Image")));
            this.tbToolFind.ImageIndex = 20;
            this.tbToolFind.ImageList = this.ilReport;
            this.tbToolFind.Location = new System.Drawing.Point(364, 3);
            this.tbToolFind.Name = "tbToolFind";
            this.tbToolFind.Size = new System.Drawing.Size(22, 22);
            this.tbToolFind.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbToolFind.TabIndex = 78;
            this.tbToolFind.Click += new System.EventHandler(this.tbToolFind_Click);
            // 
            // tbToolEditor
            // 
            this.tbToolEditor.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbToolEditor.Draw3DButton = false;
            this.tbToolEditor.DropDownMenu = null;
            this.tbToolEditor.HotDragDrop = false;
            this.tbToolEditor.Image = ((System.Drawing.Image)(resources.GetObject("tbToolEditor.Image")));
            this.tbToolEditor.ImageIndex = 18;
            this.tbToolEditor.ImageList = this.ilReport;
            this.tbToolEditor.Location = new System.Drawing.Point(342, 3);
            this.tbToolEditor.Name = "tbToolEditor";
            this.tbToolEditor.Size = new System.Drawing.Size(22, 22);
            this.tbToolEditor.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbToolEditor.TabIndex = 76;
            this.tbToolEditor.Click += new System.EventHandler(this.tbToolEditor_Click);
            // 
            // tbToolHand
            // 
            this.tbToolHand.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbToolHand.Draw3DButton = false;
            this.tbToolHand.DropDownMenu = null;
            this.tbToolHand.HotDragDrop = false;
            this.tbToolHand.Image = ((System.Drawing.Image)(resources.GetObject("tbToolHand.Image")));
            this.tbToolHand.ImageIndex = 17;
            this.tbToolHand.ImageList = this.ilReport;
            this.tbToolHand.Location = new System.Drawing.Point(320, 3);
            this.tbToolHand.Name = "tbToolHand";
            this.tbToolHand.Size = new System.Drawing.Size(22, 22);
            this.tbToolHand.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbToolHand.TabIndex = 75;
            this.tbToolHand.Click += new System.EventHandler(this.tbToolHand_Click);
            // 
            // tbToolSelect
            // 
            this.tbToolSelect.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbToolSelect.Draw3DButton = false;
            this.tbToolSelect.DropDownMenu = null;
            this.tbToolSelect.HotDragDrop = false;
            this.tbToolSelect.Image = ((System.Drawing.Image)(resources.GetObject("tbToolSelect.Image")));
            this.tbToolSelect.ImageIndex = 19;
            this.tbToolSelect.ImageList = this.ilReport;
            this.tbToolSelect.Location = new System.Drawing.Point(298, 3);
            this.tbToolSelect.Name = "tbToolSelect";
            this.tbToolSelect.Size = new System.Drawing.Size(22, 22);
            this.tbToolSelect.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbToolSelect.TabIndex = 77;
            this.tbToolSelect.Click += new System.EventHandler(this.tbToolSelect_Click);
            // 
            // sepPanel
            // 
            this.sepPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.sepPanel.Draw3DButton = false;
            this.sepPanel.DropDownMenu = null;
            this.sepPanel.HotDragDrop = false;
            this.sepPanel.Location = new System.Drawing.Point(290, 3);
            this.sepPanel.Name = "sepPanel";
            this.sepPanel.Size = new System.Drawing.Size(8, 22);
            this.sepPanel.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.sepPanel.TabIndex = 73;
            // 
            // tbThumbs
            // 
            this.tbThumbs.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbThumbs.Draw3DButton = false;
            this.tbThumbs.DropDownMenu = null;
            this.tbThumbs.HotDragDrop = false;
            this.tbThumbs.Image = ((System.Drawing.Image)(resources.GetObject("tbThumbs.Image")));
            this.tbThumbs.ImageIndex = 16;
            this.tbThumbs.ImageList = this.ilReport;
            this.tbThumbs.Location = new System.Drawing.Point(268, 3);
            this.tbThumbs.Name = "tbThumbs";
            this.tbThumbs.Size = new System.Drawing.Size(22, 22);
            this.tbThumbs.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbThumbs.TabIndex = 74;
            this.tbThumbs.Click += new System.EventHandler(this.tbThumbs_Click);
            // 
            // tbBookmarks
            // 
            this.tbBookmarks.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbBookmarks.Draw3DButton = false;
            this.tbBookmarks.DropDownMenu = null;
            this.tbBookmarks.HotDragDrop = false;
            this.tbBookmarks.Image = ((System.Drawing.Image)(resources.GetObject("tbBookmarks.Image")));
            this.tbBookmarks.ImageIndex = 8;
            this.tbBookmarks.ImageList = this.ilReport;
            this.tbBookmarks.Location = new System.Drawing.Point(246, 3);
            this.tbBookmarks.Name = "tbBookmarks";
            this.tbBookmarks.Size = new System.Drawing.Size(22, 22);
            this.tbBookmarks.Style = System.Windows.Forms.ToolBarButtonStyle.PushButton;
            this.tbBookmarks.TabIndex = 79;
            this.tbBookmarks.Click += new System.EventHandler(this.tbBookmarks_Click);
            // 
            // stiToolButton2
            // 
            this.stiToolButton2.Dock = System.Windows.Forms.DockStyle.Left;
            this.stiToolButton2.Draw3DButton = false;
            this.stiToolButton2.DropDownMenu = null;
            this.stiToolButton2.HotDragDrop = false;
            this.stiToolButton2.Location = new System.Drawing.Point(238, 3);
            this.stiToolButton2.Name = "stiToolButton2";
            this.stiToolButton2.Size = new System.Drawing.Size(8, 22);
            this.stiToolButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.stiToolButton2.TabIndex = 86;
            // 
            // tbPageSize
            // 
            this.tbPageSize.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbPageSize.Draw3DButton = false;
            this.tbPageSize.DropDownMenu = null;
            this.tbPageSize.HotDragDrop = false;
            this.tbPageSize.Image = ((System.Drawing.Image)(resources.GetObject("tbPageSize.Image")));
            this.tbPageSize.ImageIndex = 25;
            this.tbPageSize.ImageList = this.ilReport;
            this.tbPageSize.Location = new System.Drawing.Point(216, 3);
            this.tbPageSize.Name = "tbPageSize";
            this.tbPageSize.Size = new System.Drawing.Size(22, 22);
            this.tbPageSize.TabIndex = 85;
            this.tbPageSize.Click += new System.EventHandler(this.tbPageSize_Click);
            // 
            // tbPageDesign
            // 
            this.tbPageDesign.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbPageDesign.Draw3DButton = false;
            this.tbPageDesign.DropDownMenu = null;
            this.tbPageDesign.HotDragDrop = false;
            this.tbPageDesign.Image = ((System.Drawing.Image)(resources.GetObject("tbPageDesign.Image")));
            this.tbPageDesign.ImageIndex = 22;
            this.tbPageDesign.ImageList = this.ilReport;
            this.tbPageDesign.Location = new System.Drawing.Point(194, 3);
            this.tbPageDesign.Name = "tbPageDesign";
            this.tbPageDesign.Size = new System.Drawing.Size(22, 22);
            this.tbPageDesign.TabIndex = 80;
            this.tbPageDesign.Click += new System.EventHandler(this.tbPageDesign_Click);
            // 
            // tbPageDelete
            // 
            this.tbPageDelete.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbPageDelete.Draw3DButton = false;
            this.tbPageDelete.DropDownMenu = null;
            this.tbPageDelete.HotDragDrop = false;
            this.tbPageDelete.Image = ((System.Drawing.Image)(resources.GetObject("tbPageDelete.Image")));
            this.tbPageDelete.ImageIndex = 23;
            this.tbPageDelete.ImageList = this.ilReport;
            this.tbPageDelete.Location = new System.Drawing.Point(172, 3);
            this.tbPageDelete.Name = "tbPageDelete";
            this.tbPageDelete.Size = new System.Drawing.Size(22, 22);
            this.tbPageDelete.TabIndex = 83;
            this.tbPageDelete.Click += new System.EventHandler(this.tbPageDelete_Click);
            // 
            // tbPageNew
            // 
            this.tbPageNew.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbPageNew.Draw3DButton = false;
            this.tbPageNew.DropDownMenu = null;
            this.tbPageNew.HotDragDrop = false;
            this.tbPageNew.Image = ((System.Drawing.Image)(resources.GetObject("tbPageNew.Image")));
            this.tbPageNew.ImageIndex = 21;
            this.tbPageNew.ImageList = this.ilReport;
            this.tbPageNew.Location = new System.Drawing.Point(150, 3);
            this.tbPageNew.Name = "tbPageNew";
            this.tbPageNew.Size = new System.Drawing.Size(22, 22);
            this.tbPageNew.TabIndex = 82;
            this.tbPageNew.Click += new System.EventHandler(this.tbPageNew_Click);
            // 
            // sep1
            // 
            this.sep1.Dock = System.Windows.Forms.DockStyle.Left;
            this.sep1.Draw3DButton = false;
            this.sep1.DropDownMenu = null;
            this.sep1.HotDragDrop = false;
            this.sep1.Location = new System.Drawing.Point(142, 3);
            this.sep1.Name = "sep1";
            this.sep1.Size = new System.Drawing.Size(8, 22);
            this.sep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            this.sep1.TabIndex = 3;
            // 
            // tbSendEMail
            // 
            this.tbSendEMail.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbSendEMail.Draw3DButton = false;
            this.tbSendEMail.DropDownMenu = this.cmSendEMail;
            this.tbSendEMail.HotDragDrop = false;
            this.tbSendEMail.Image = ((System.Drawing.Image)(resources.GetObject("tbSendEMail.Image")));
            this.tbSendEMail.ImageIndex = 32;
            this.tbSendEMail.ImageList = this.ilReport;
            this.tbSendEMail.Location = new System.Drawing.Point(110, 3);
            this.tbSendEMail.Name = "tbSendEMail";
            this.tbSendEMail.Size = new System.Drawing.Size(32, 22);
            this.tbSendEMail.TabIndex = 92;
            this.cmSendEMail.Popup += new System.EventHandler(this.cmExport_Popup);
            // 
            // tbExport
            // 
            this.tbExport.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbExport.Draw3DButton = false;
            this.tbExport.DropDownMenu = this.cmExport;
            this.tbExport.HotDragDrop = false;
            this.tbExport.Image = ((System.Drawing.Image)(resources.GetObject("tbExport.Image")));
            this.tbExport.ImageIndex = 24;
            this.tbExport.ImageList = this.ilReport;
            this.tbExport.Location = new System.Drawing.Point(78, 3);
            this.tbExport.Name = "tbExport";
            this.tbExport.Size = new System.Drawing.Size(32, 22);
            this.tbExport.TabIndex = 84;
            this.cmExport.Popup += new System.EventHandler(this.cmExport_Popup);
            // 
            // tbSave
            // 
            this.tbSave.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbSave.Draw3DButton = false;
            this.tbSave.DropDownMenu = null;
            this.tbSave.HotDragDrop = false;
            this.tbSave.Image = ((System.Drawing.Image)(resources.GetObject("tbSave.Image")));
            this.tbSave.ImageIndex = 2;
            this.tbSave.ImageList = this.ilReport;
            this.tbSave.Location = new System.Drawing.Point(56, 3);
            this.tbSave.Name = "tbSave";
            this.tbSave.Size = new System.Drawing.Size(22, 22);
            this.tbSave.TabIndex = 2;
            this.tbSave.Click += new System.EventHandler(this.tbSave_Click);
            // 
            // tbOpen
            // 
            this.tbOpen.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbOpen.Draw3DButton = false;
            this.tbOpen.DropDownMenu = null;
            this.tbOpen.HotDragDrop = false;
            this.tbOpen.Image = ((System.Drawing.Image)(resources.GetObject("tbOpen.Image")));
            this.tbOpen.ImageIndex = 1;
            this.tbOpen.ImageList = this.ilReport;
            this.tbOpen.Location = new System.Drawing.Point(34, 3);
            this.tbOpen.Name = "tbOpen";
            this.tbOpen.Size = new System.Drawing.Size(22, 22);
            this.tbOpen.TabIndex = 1;
            this.tbOpen.Click += new System.EventHandler(this.tbOpen_Click);
            // 
            // tbPrint
            // 
            this.tbPrint.Dock = System.Windows.Forms.DockStyle.Left;
            this.tbPrint.Draw3DButton = false;
            this.tbPrint.DropDownMenu = null;
            this.tbPrint.HotDragDrop = false;
            this.tbPrint.Image = ((System.Drawing.Image)(resources.GetObject("tbPrint.Image")));
            this.tbPrint.ImageIndex = 0;
            this.tbPrint.ImageList = this.ilReport;
            this.tbPrint.Location = new System.Drawing.Point(12, 3);
            this.tbPrint.Name = "tbPrint";
            this.tbPrint.Size = new System.Drawing.Size(22, 22);
            this.tbPrint.TabIndex = 0;
            this.tbPrint.Click += new System.EventHandler(this.tbPrint_Click);
            // 
            // stiMenuProvider1
            // 
            this.stiMenuProvider1.Font = new System.Drawing.Font("Arial", 8F);
            // 
            // tmToolTip
            // 
            this.tmToolTip.Interval = 500;
            this.tmToolTip.Tick += new System.EventHandler(this.tmToolTip_Tick);
            // 
            // StiPreviewControl
            // 
            this.Controls.Add(this.panelView);
            this.Name = "StiPreviewControl";
            this.Size = new System.Drawing.Size(792, 488);
            this.Resize += new System.EventHandler(this.StiPreview_Resize);
            this.Load += new System.EventHandler(this.StiPreview_Load);
            this.panelView.ResumeLayout(false);
            this.panelDotMatrixSettings.ResumeLayout(false);
            this.groupBoxRefresh.ResumeLayout(false);
            this.groupBoxEncoding.ResumeLayout(false);
            this.groupBoxZoom.ResumeLayout(false);
            this.groupBoxBorderType.ResumeLayout(false);
            this.groupBoxSettings.ResumeLayout(false);
            this.pnStatusBar.ResumeLayout(false);
            this.pnPageViewMode.ResumeLayout(false);
            this.pnPageControl.ResumeLayout(false);
            this.panelVertical.ResumeLayout(false);
            this.tbTool.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion        
    }
	#endregion
}
