/*
 * Builds the viewer's docked layout (toolbar, report tabs, bookmarks, thumbnails, page view with
 * scrollbars, find and status bars) and wires each item's events to handlers.
 */
namespace Stimulsoft.Report.Viewer
{
    [System.Drawing.ToolboxBitmap(typeof(Stimulsoft.Report.Win.StiProgressInformation), "Toolbox.StiViewerControl.bmp")]
    [System.Runtime.InteropServices.Guid("66B9E805-F686-4555-84F5-66BAC15717C9")]
    public partial class StiViewerControl : System.Windows.Forms.UserControl, IStiViewerControl, Stimulsoft.Report.IStiApplyStyle, Stimulsoft.Base.Viewer.IStiViewerAccessor, Stimulsoft.Base.Drawing.IStiVisualThemeControl
    {
        #region Designer generated code

        /// <summary>
        /// Layout stays suspended until every child is configured, so docking is computed once at
        /// the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelView = new System.Windows.Forms.Panel();
            this.view = new Stimulsoft.Report.Viewer.StiPageViewControl();
            this.contextMenuBar1 = new Stimulsoft.Report.Win.Controls.StiContextMenuBarX();
            this.contextMenuPreview = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.cmClearSignature = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.cm200 = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.cm150 = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.cm100 = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.cm75 = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.cm50 = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.cm25 = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.cm10 = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.cmZoomOnePage = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.cmZoomTwoPages = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.cmZoomPageWidth = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.contextMenuBookmarks = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.miExpandAll = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.miCollapseAll = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.tvBookmarks = new Stimulsoft.Report.Viewer.StiViewerTreeView();
            this.ilBookmarks = new System.Windows.Forms.ImageList(this.components);
            this.vScrollBar = new Stimulsoft.Controls.Win.DotNetBar.ScrollBar.VScrollBarAdv();
            this.panelHorizontal = new System.Windows.Forms.Panel();
            this.hScrollBar = new Stimulsoft.Controls.Win.DotNetBar.ScrollBar.HScrollBarAdv();
            this.panelVertCorr = new System.Windows.Forms.Panel();
            this.listResources = new System.Windows.Forms.ScrollableControl();
            this.panelDialogs = new System.Windows.Forms.Panel();
            this.splThumbs = new System.Windows.Forms.Splitter();
            this.lbThumbs = new Stimulsoft.Report.Viewer.StiThumbsControl();
            this.scrollBarThumbs = new Stimulsoft.Controls.Win.DotNetBar.ScrollBar.VScrollBarAdv();
            this.splBookmarks = new System.Windows.Forms.Splitter();
            this.tbFindBar = new Stimulsoft.Controls.Win.DotNetBar.Bar();
            this.tbFindValue = new StiViewerTextBox();
            this.tbFindClose = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.liSeparator3 = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.liFindWhat = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.ciFindValue = new Stimulsoft.Controls.Win.DotNetBar.ControlContainerItem();
            this.tbFindNextSeparator = new Stimulsoft.Report.Win.Controls.StiEmptySeparator();
            this.tbFindNext = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbFindPrevious = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbFindPreviousSeparator = new Stimulsoft.Report.Win.Controls.StiEmptySeparator();
            this.cbFindMatchCase = new Stimulsoft.Report.Win.Controls.StiCheckBoxItem();
            this.tbFindOptionsSeparator = new Stimulsoft.Report.Win.Controls.StiEmptySeparator();
            this.cbFindMatchWholeWord = new Stimulsoft.Report.Win.Controls.StiCheckBoxItem();
            this.pbFindProgress = new Stimulsoft.Controls.Win.DotNetBar.ProgressBarItem();
            this.tbStatusBar = new Stimulsoft.Controls.Win.DotNetBar.Bar();
            this.icPageControl = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.tbFirstPage = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbPrevPage = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbPageControl = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbNextPage = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbLastPage = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.liSeparator = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.icZoom = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.icPageViewMode = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.tbViewModeSinglePage = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbViewModeContinuous = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbViewModeMultiplePages = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.lbZoom = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.siZoom = new Stimulsoft.Controls.Win.DotNetBar.SliderItem();
            this.liSeparator2 = new Stimulsoft.Controls.Win.DotNetBar.LabelItem();
            this.tabStripReports = new Stimulsoft.Controls.Win.DotNetBar.TabStrip();
            this.tbTool = new Stimulsoft.Controls.Win.DotNetBar.Bar();
            this.tbPrint = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbOpen = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbSave = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbSaveDocumentFile = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.tbSendEMail = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbSendEMailDocumentFile = new Stimulsoft.Report.Win.Controls.StiButtonItemX();
            this.tbPageNew = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbPageDelete = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbPageDesign = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbPageSize = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbBookmarks = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbParameters = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbResources = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbThumbs = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbFind = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbEditor = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbSignature = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.icZoomPages = new Stimulsoft.Controls.Win.DotNetBar.ItemContainer();
            this.tbFullScreen = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbZoomOnePage = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbZoomTwoPages = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbZoomMultiplePages = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.ciMultiPagesUserControl = new Stimulsoft.Report.Win.Controls.StiControlContainerItemX();
            this.multiPagesUserControl = new Stimulsoft.Report.Win.StiMultiPagesUserControl();
            this.tbZoomPageWidth = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbDotMatrix = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbClose = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.tbHelp = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.timerZoomSlider = new System.Windows.Forms.Timer(this.components);
            this.panelView.SuspendLayout();
            this.view.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).BeginInit();
            this.panelHorizontal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbFindBar)).BeginInit();
            this.tbFindBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbStatusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTool)).BeginInit();
            this.SuspendLayout();
            // 
            // panelView
            // 
            this.panelView.Controls.Add(this.view);
            this.panelView.Controls.Add(this.vScrollBar);
            this.panelView.Controls.Add(this.panelHorizontal);
            this.panelView.Controls.Add(this.listResources);
            this.panelView.Controls.Add(this.panelDialogs);
            this.panelView.Controls.Add(this.splThumbs);
            this.panelView.Controls.Add(this.lbThumbs);
            this.panelView.Controls.Add(this.scrollBarThumbs);
            this.panelView.Controls.Add(this.splBookmarks);
            this.panelView.Controls.Add(this.tvBookmarks);
            this.panelView.Controls.Add(this.tbFindBar);
            this.panelView.Controls.Add(this.tbStatusBar);
            this.panelView.Controls.Add(this.tabStripReports);
            this.panelView.Controls.Add(this.tbTool);
            this.panelView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelView.Location = new System.Drawing.Point(0, 0);
            this.panelView.Margin = new System.Windows.Forms.Padding(6);
            this.panelView.Name = "panelView";
            this.panelView.Size = new System.Drawing.Size(1338, 852);
            this.panelView.TabIndex = 45;
            // 
            // view
            // 
            this.view.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(182)))), ((int)(((byte)(224)))));
            this.contextMenuBar1.SetContextMenuEx(this.view, this.contextMenuPreview);
            this.view.Controls.Add(this.contextMenuBar1);
            this.view.Dock = System.Windows.Forms.DockStyle.Fill;
            this.view.Location = new System.Drawing.Point(476, 103);
            this.view.Margin = new System.Windows.Forms.Padding(0);
            this.view.Name = "view";
            this.view.Size = new System.Drawing.Size(454, 521);
            this.view.TabIndex = 1;
            this.view.TabStop = true;
            this.view.ViewerControl = null;
            this.view.Click += new System.EventHandler(this.View_Click);
            this.view.DoubleClick += new System.EventHandler(this.View_DoubleClick);
            this.view.MouseDown += new System.Windows.Forms.MouseEventHandler(this.View_MouseDown);
            this.view.MouseLeave += new System.EventHandler(this.View_MouseLeave);
            this.view.MouseMove += new System.Windows.Forms.MouseEventHandler(this.View_MouseMove);
            this.view.MouseUp += new System.Windows.Forms.MouseEventHandler(this.View_MouseUp);
            // 
            // contextMenuBar1
            //  
            this.contextMenuBar1.DockSide = Stimulsoft.Controls.Win.DotNetBar.eDockSide.Document;
            this.contextMenuBar1.DockTabStripHeight = 60;
            this.contextMenuBar1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.contextMenuBar1.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.contextMenuPreview,
            this.contextMenuBookmarks});
            this.contextMenuBar1.Location = new System.Drawing.Point(128, 92);
            this.contextMenuBar1.Margin = new System.Windows.Forms.Padding(6);
            this.contextMenuBar1.Name = "contextMenuBar1";
            this.contextMenuBar1.Size = new System.Drawing.Size(150, 91);
            this.contextMenuBar1.Stretch = true;
            this.contextMenuBar1.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.contextMenuBar1.TabIndex = 0;
            this.contextMenuBar1.TabStop = false;
            this.contextMenuBar1.Text = "contextMenuBar1";
            this.contextMenuBar1.WrapItemsDock = true;
            // 
            // contextMenuPreview
            // 
            this.contextMenuPreview.AutoExpandOnClick = true;
            this.contextMenuPreview.ImagePaddingHorizontal = 16;
            this.contextMenuPreview.ImagePaddingVertical = 12;
            this.contextMenuPreview.Name = "contextMenuPreview";
            this.contextMenuPreview.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.cmClearSignature,
            this.cm200,
            this.cm150,
            this.cm100,
            this.cm75,
            this.cm50,
            this.cm25,
            this.cm10,
            this.cmZoomOnePage,
            this.cmZoomTwoPages,
            this.cmZoomPageWidth});
            this.contextMenuPreview.Text = "Preview";
            this.contextMenuPreview.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.ContextMenuPreview_PopupOpen);
            // 
            // cmClearSignature
            // 
            this.cmClearSignature.ImagePaddingHorizontal = 16;
            this.cmClearSignature.ImagePaddingVertical = 12;
            this.cmClearSignature.Name = "cmClearSignature";
            this.cmClearSignature.Text = "Clear Signature";
            this.cmClearSignature.Click += new System.EventHandler(this.ButtonClearSignture_Click);
            // 
            // cm200
            // 
            this.cm200.BeginGroup = true;
            this.cm200.ImagePaddingHorizontal = 16;
            this.cm200.ImagePaddingVertical = 12;
            this.cm200.Name = "cm200";
            this.cm200.Text = "200%";
            this.cm200.Click += new System.EventHandler(this.ItemZoom_Click);
            // 
            // cm150
            // 
            this.cm150.ImagePaddingHorizontal = 16;
            this.cm150.ImagePaddingVertical = 12;
            this.cm150.Name = "cm150";
            this.cm150.Text = "150%";
            this.cm150.Click += new System.EventHandler(this.ItemZoom_Click);
            // 
            // cm100
            // 
            this.cm100.ImagePaddingHorizontal = 16;
            this.cm100.ImagePaddingVertical = 12;
            this.cm100.Name = "cm100";
            this.cm100.Text = "100%";
            this.cm100.Click += new System.EventHandler(this.ItemZoom_Click);
            // 
            // cm75
            // 
            this.cm75.ImagePaddingHorizontal = 16;
            this.cm75.ImagePaddingVertical = 12;
            this.cm75.Name = "cm75";
            this.cm75.Text = "75%";
            this.cm75.Click += new System.EventHandler(this.ItemZoom_Click);
            // 
            // cm50
            // 
            this.cm50.ImagePaddingHorizontal = 16;
            this.cm50.ImagePaddingVertical = 12;
            this.cm50.Name = "cm50";
            this.cm50.Text = "50%";
            this.cm50.Click += new System.EventHandler(this.ItemZoom_Click);
            // 
            // cm25
            // 
            this.cm25.ImagePaddingHorizontal = 16;
            this.cm25.ImagePaddingVertical = 12;
            this.cm25.Name = "cm25";
            this.cm25.Text = "25%";
            this.cm25.Click += new System.EventHandler(this.ItemZoom_Click);
            // 
            // cm10
            // 
            this.cm10.ImagePaddingHorizontal = 16;
            this.cm10.ImagePaddingVertical = 12;
            this.cm10.Name = "cm10";
            this.cm10.Text = "10%";
            this.cm10.Click += new System.EventHandler(this.ItemZoom_Click);
            // 
            // cmZoomOnePage
            // 
            this.cmZoomOnePage.BeginGroup = true;
            this.cmZoomOnePage.ImageIndex = 11;
            this.cmZoomOnePage.ImagePaddingHorizontal = 16;
            this.cmZoomOnePage.ImagePaddingVertical = 12;
            this.cmZoomOnePage.Name = "cmZoomOnePage";
            this.cmZoomOnePage.Text = "One Page";
            this.cmZoomOnePage.Click += new System.EventHandler(this.ButtonZoomOnePage_Click);
            // 
            // cmZoomTwoPages
            // 
            this.cmZoomTwoPages.ImageIndex = 12;
            this.cmZoomTwoPages.ImagePaddingHorizontal = 16;
            this.cmZoomTwoPages.ImagePaddingVertical = 12;
            this.cmZoomTwoPages.Name = "cmZoomTwoPages";
            this.cmZoomTwoPages.Text = "Two Pages";
            this.cmZoomTwoPages.Click += new System.EventHandler(this.ButtonZoomTwoPages_Click);
            // 
            // cmZoomPageWidth
            // 
            this.cmZoomPageWidth.ImageIndex = 15;
            this.cmZoomPageWidth.ImagePaddingHorizontal = 16;
            this.cmZoomPageWidth.ImagePaddingVertical = 12;
            this.cmZoomPageWidth.Name = "cmZoomPageWidth";
            this.cmZoomPageWidth.Text = "Page Width";
            this.cmZoomPageWidth.Click += new System.EventHandler(this.ButtonZoomPageWidth_Click);
            // 
            // contextMenuBookmarks
            // 
            this.contextMenuBookmarks.AutoExpandOnClick = true;
            this.contextMenuBookmarks.ImagePaddingHorizontal = 16;
            this.contextMenuBookmarks.ImagePaddingVertical = 12;
            this.contextMenuBookmarks.Name = "contextMenuBookmarks";
            this.contextMenuBookmarks.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.miExpandAll,
            this.miCollapseAll});
            this.contextMenuBookmarks.Text = "Bookmarks";
            // 
            // miExpandAll
            // 
            this.miExpandAll.ImageIndex = 10;
            this.miExpandAll.ImagePaddingHorizontal = 16;
            this.miExpandAll.ImagePaddingVertical = 12;
            this.miExpandAll.Name = "miExpandAll";
            this.miExpandAll.Text = "Expand All";
            this.miExpandAll.Click += new System.EventHandler(this.ButtonExpandAll_Click);
            // 
            // miCollapseAll
            // 
            this.miCollapseAll.ImageIndex = 9;
            this.miCollapseAll.ImagePaddingHorizontal = 16;
            this.miCollapseAll.ImagePaddingVertical = 12;
            this.miCollapseAll.Name = "miCollapseAll";
            this.miCollapseAll.Text = "Collapse All";
            this.miCollapseAll.Click += new System.EventHandler(this.ButtonCollapseAll_Click);
            // 
            // tvBookmarks
            // 
            this.tvBookmarks.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.contextMenuBar1.SetContextMenuEx(this.tvBookmarks, this.contextMenuBookmarks);
            this.tvBookmarks.Dock = System.Windows.Forms.DockStyle.Left;
            this.tvBookmarks.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.tvBookmarks.ImageIndex = 0;
            this.tvBookmarks.ImageList = this.ilBookmarks;
            this.tvBookmarks.Location = new System.Drawing.Point(0, 103);
            this.tvBookmarks.Margin = new System.Windows.Forms.Padding(6);
            this.tvBookmarks.Mirrored = false;
            this.tvBookmarks.Name = "tvBookmarks";
            this.tvBookmarks.SelectedImageIndex = 0;
            this.tvBookmarks.Size = new System.Drawing.Size(268, 646);
            this.tvBookmarks.TabIndex = 52;
            this.tvBookmarks.Visible = false;
            this.tvBookmarks.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewBookmarks_AfterSelect);
            this.tvBookmarks.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewBookmarks_AfterExpand);
            // 
            // ilBookmarks
            //             
            this.ilBookmarks.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilBookmarks.ImageSize = new System.Drawing.Size(16, 16);
            this.ilBookmarks.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // vScrollBar
            // 
            this.vScrollBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.vScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar.ForeColor = System.Drawing.Color.Black;
            this.vScrollBar.LargeChange = 50;
            this.vScrollBar.Location = new System.Drawing.Point(930, 103);
            this.vScrollBar.Margin = new System.Windows.Forms.Padding(6);
            this.vScrollBar.Name = "vScrollBar";
            this.vScrollBar.Size = new System.Drawing.Size(32, 521);
            this.vScrollBar.TabIndex = 42;
            this.vScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.VerticalScrollBar_Scroll);
            // 
            // panelHorizontal
            // 
            this.panelHorizontal.Controls.Add(this.hScrollBar);
            this.panelHorizontal.Controls.Add(this.panelVertCorr);
            this.panelHorizontal.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelHorizontal.Location = new System.Drawing.Point(476, 624);
            this.panelHorizontal.Margin = new System.Windows.Forms.Padding(6);
            this.panelHorizontal.Name = "panelHorizontal";
            this.panelHorizontal.Size = new System.Drawing.Size(486, 31);
            this.panelHorizontal.TabIndex = 40;
            this.panelHorizontal.Resize += new System.EventHandler(this.PanelHorizontal_Resize);
            // 
            // hScrollBar
            // 
            this.hScrollBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.hScrollBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.hScrollBar.ForeColor = System.Drawing.Color.Black;
            this.hScrollBar.Location = new System.Drawing.Point(0, 0);
            this.hScrollBar.Margin = new System.Windows.Forms.Padding(6);
            this.hScrollBar.Name = "hScrollBar";
            this.hScrollBar.Size = new System.Drawing.Size(454, 32);
            this.hScrollBar.TabIndex = 68;
            this.hScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.HorizontalScrollBar_Scroll);
            // 
            // panelVertCorr
            // 
            this.panelVertCorr.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelVertCorr.Location = new System.Drawing.Point(454, 0);
            this.panelVertCorr.Margin = new System.Windows.Forms.Padding(6);
            this.panelVertCorr.Name = "panelVertCorr";
            this.panelVertCorr.Size = new System.Drawing.Size(32, 31);
            this.panelVertCorr.TabIndex = 41;
            // 
            // listResources
            // 
            this.listResources.AutoScroll = true;
            this.listResources.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listResources.Location = new System.Drawing.Point(476, 655);
            this.listResources.Margin = new System.Windows.Forms.Padding(6);
            this.listResources.Name = "listResources";
            this.listResources.Size = new System.Drawing.Size(486, 94);
            this.listResources.TabIndex = 0;
            this.listResources.Visible = false;
            // 
            // panelDialogs
            // 
            this.panelDialogs.Dock = System.Windows.Forms.DockStyle.Left;
            this.panelDialogs.Location = new System.Drawing.Point(276, 103);
            this.panelDialogs.Margin = new System.Windows.Forms.Padding(6);
            this.panelDialogs.Name = "panelDialogs";
            this.panelDialogs.Size = new System.Drawing.Size(200, 646);
            this.panelDialogs.TabIndex = 64;
            this.panelDialogs.Visible = false;
            // 
            // splThumbs
            // 
            this.splThumbs.BackColor = System.Drawing.Color.White;
            this.splThumbs.Dock = System.Windows.Forms.DockStyle.Right;
            this.splThumbs.ForeColor = System.Drawing.Color.Black;
            this.splThumbs.Location = new System.Drawing.Point(962, 103);
            this.splThumbs.Margin = new System.Windows.Forms.Padding(6);
            this.splThumbs.MinExtra = 130;
            this.splThumbs.MinSize = 130;
            this.splThumbs.Name = "splThumbs";
            this.splThumbs.Size = new System.Drawing.Size(8, 646);
            this.splThumbs.TabIndex = 71;
            this.splThumbs.TabStop = false;
            this.splThumbs.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.Splitter_Moved);
            // 
            // lbThumbs
            //
            this.lbThumbs.Dock = System.Windows.Forms.DockStyle.Right;
            this.lbThumbs.Location = new System.Drawing.Point(970, 103);
            this.lbThumbs.Margin = new System.Windows.Forms.Padding(6);
            this.lbThumbs.Name = "lbThumbs";
            this.lbThumbs.SelectedIndex = 0;
            this.lbThumbs.Size = new System.Drawing.Size(336, 646);
            this.lbThumbs.TabIndex = 0;
            this.lbThumbs.TabStop = true;
            this.lbThumbs.SizeChanged += new System.EventHandler(this.LabelThumbs_SizeChanged);
            // 
            // scrollBarThumbs
            //
            this.scrollBarThumbs.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.scrollBarThumbs.Dock = System.Windows.Forms.DockStyle.Right;
            this.scrollBarThumbs.ForeColor = System.Drawing.Color.Black;
            this.scrollBarThumbs.LargeChange = 50;
            this.scrollBarThumbs.Location = new System.Drawing.Point(1306, 103);
            this.scrollBarThumbs.Margin = new System.Windows.Forms.Padding(6);
            this.scrollBarThumbs.Name = "scrollBarThumbs";
            this.scrollBarThumbs.Size = new System.Drawing.Size(32, 646);
            this.scrollBarThumbs.TabIndex = 43;
            this.scrollBarThumbs.Scroll += new System.Windows.Forms.ScrollEventHandler(this.ScrollBarThumbs_Scroll);
            // 
            // splBookmarks
            // 
            this.splBookmarks.BackColor = System.Drawing.Color.White;
            this.splBookmarks.ForeColor = System.Drawing.Color.Black;
            this.splBookmarks.Location = new System.Drawing.Point(268, 103);
            this.splBookmarks.Margin = new System.Windows.Forms.Padding(6);
            this.splBookmarks.MinSize = 24;
            this.splBookmarks.Name = "splBookmarks";
            this.splBookmarks.Size = new System.Drawing.Size(8, 646);
            this.splBookmarks.TabIndex = 70;
            this.splBookmarks.TabStop = false;
            this.splBookmarks.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.Splitter_Moved);
            // 
            // tbFindBar
            // 
            this.tbFindBar.Controls.Add(this.tbFindValue);
            this.tbFindBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tbFindBar.DockSide = Stimulsoft.Controls.Win.DotNetBar.eDockSide.Document;
            this.tbFindBar.DockTabStripHeight = 60;
            this.tbFindBar.Font = new System.Drawing.Font("Arial", 9F);
            this.tbFindBar.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.tbFindClose,
            this.liSeparator3,
            this.liFindWhat,
            this.ciFindValue,
            this.tbFindNextSeparator,
            this.tbFindNext,
            this.tbFindPrevious,
            this.tbFindPreviousSeparator,
            this.cbFindMatchCase,
            this.tbFindOptionsSeparator,
            this.cbFindMatchWholeWord,
            this.pbFindProgress});
            this.tbFindBar.Location = new System.Drawing.Point(0, 749);
            this.tbFindBar.Margin = new System.Windows.Forms.Padding(6);
            this.tbFindBar.Name = "tbFindBar";
            this.tbFindBar.PaddingBottom = 0;
            this.tbFindBar.PaddingTop = 2;
            this.tbFindBar.RoundCorners = false;
            this.tbFindBar.Size = new System.Drawing.Size(1338, 53);
            this.tbFindBar.Stretch = true;
            this.tbFindBar.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.tbFindBar.TabIndex = 73;
            this.tbFindBar.TabStop = false;
            this.tbFindBar.Text = "bar1";
            this.tbFindBar.Visible = false;
            this.tbFindBar.VisibleChanged += new System.EventHandler(this.ButtonFindBar_VisibleChanged);
            // 
            // tbFindValue
            //
            this.tbFindValue.Location = new System.Drawing.Point(218, 6);
            this.tbFindValue.Margin = new System.Windows.Forms.Padding(6);
            this.tbFindValue.Name = "tbFindValue";
            this.tbFindValue.Size = new System.Drawing.Size(280, 48);
            this.tbFindValue.TabIndex = 1;
            this.tbFindValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxFindValue_KeyDown);
            // 
            // tbFindClose
            //
            this.tbFindClose.ImagePaddingHorizontal = 16;
            this.tbFindClose.ImagePaddingVertical = 12;
            this.tbFindClose.Name = "tbFindClose";
            this.tbFindClose.Click += new System.EventHandler(this.ButtonFindClose_Click);
            // 
            // liSeparator3
            //
            this.liSeparator3.Name = "liSeparator3";
            this.liSeparator3.Width = 10;
            // 
            // liFindWhat
            //
            this.liFindWhat.Name = "liFindWhat";
            this.liFindWhat.Text = "Find What:";
            // 
            // ciFindValue
            //
            this.ciFindValue.AllowItemResize = false;
            this.ciFindValue.Control = this.tbFindValue;
            this.ciFindValue.MenuVisibility = Stimulsoft.Controls.Win.DotNetBar.eMenuVisibility.VisibleAlways;
            this.ciFindValue.Name = "ciFindValue";
            // 
            // tbFindNextSeparator
            //
            this.tbFindNextSeparator.FixedSize = new System.Drawing.Size(3, 16);
            this.tbFindNextSeparator.Name = "tbFindNextSeparator";
            // 
            // tbFindNext
            //
            this.tbFindNext.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.tbFindNext.ImagePaddingHorizontal = 16;
            this.tbFindNext.ImagePaddingVertical = 12;
            this.tbFindNext.Name = "tbFindNext";
            this.tbFindNext.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.F7);
            this.tbFindNext.Text = "Next";
            this.tbFindNext.Click += new System.EventHandler(this.ButtonFindNext_Click);
            // 
            // tbFindPrevious
            //
            this.tbFindPrevious.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.tbFindPrevious.ImagePaddingHorizontal = 16;
            this.tbFindPrevious.ImagePaddingVertical = 12;
            this.tbFindPrevious.Name = "tbFindPrevious";
            this.tbFindPrevious.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.ShiftF7);
            this.tbFindPrevious.Click += new System.EventHandler(this.ButtonFindPrevious_Click);
            // 
            // tbFindPreviousSeparator
            //
            this.tbFindPreviousSeparator.FixedSize = new System.Drawing.Size(3, 16);
            this.tbFindPreviousSeparator.Name = "tbFindPreviousSeparator";
            // 
            // cbFindMatchCase
            //
            this.cbFindMatchCase.CheckSignSize = new System.Drawing.Size(26, 26);
            this.cbFindMatchCase.Name = "cbFindMatchCase";
            this.cbFindMatchCase.Text = "Match case";
            // 
            // tbFindOptionsSeparator
            //
            this.tbFindOptionsSeparator.FixedSize = new System.Drawing.Size(3, 16);
            this.tbFindOptionsSeparator.Name = "tbFindOptionsSeparator";
            // 
            // cbFindMatchWholeWord
            //
            this.cbFindMatchWholeWord.CheckSignSize = new System.Drawing.Size(26, 26);
            this.cbFindMatchWholeWord.Name = "cbFindMatchWholeWord";
            this.cbFindMatchWholeWord.Text = "Match whole word";
            // 
            // pbFindProgress
            //
            this.pbFindProgress.BackStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.pbFindProgress.ChunkGradientAngle = 0F;
            this.pbFindProgress.MenuVisibility = Stimulsoft.Controls.Win.DotNetBar.eMenuVisibility.VisibleAlways;
            this.pbFindProgress.Name = "pbFindProgress";
            this.pbFindProgress.RecentlyUsed = false;
            this.pbFindProgress.Visible = false;
            this.pbFindProgress.Width = 120;
            // 
            // tbStatusBar
            //
            this.tbStatusBar.AccessibleDescription = "bar1 (tbStatusBar)";
            this.tbStatusBar.AccessibleName = "bar1";
            this.tbStatusBar.AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar;
            this.tbStatusBar.BarType = Stimulsoft.Controls.Win.DotNetBar.eBarType.StatusBar;
            this.tbStatusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tbStatusBar.DockSide = Stimulsoft.Controls.Win.DotNetBar.eDockSide.Document;
            this.tbStatusBar.DockTabStripHeight = 60;
            this.tbStatusBar.Font = new System.Drawing.Font("Arial", 9F);
            this.tbStatusBar.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.icPageControl,
            this.liSeparator,
            this.icZoom});
            this.tbStatusBar.Location = new System.Drawing.Point(0, 802);
            this.tbStatusBar.Margin = new System.Windows.Forms.Padding(6);
            this.tbStatusBar.Name = "tbStatusBar";
            this.tbStatusBar.PaddingTop = 3;
            this.tbStatusBar.RoundCorners = false;
            this.tbStatusBar.Size = new System.Drawing.Size(1338, 50);
            this.tbStatusBar.Stretch = true;
            this.tbStatusBar.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.tbStatusBar.TabIndex = 72;
            this.tbStatusBar.TabStop = false;
            this.tbStatusBar.Text = "bar1";
            // 
            // icPageControl
            //            
            this.icPageControl.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.icPageControl.BeginGroup = true;
            this.icPageControl.Name = "icPageControl";
            this.icPageControl.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.tbFirstPage,
            this.tbPrevPage,
            this.tbPageControl,
            this.tbNextPage,
            this.tbLastPage});
            this.icPageControl.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // tbFirstPage
            // 
            this.tbFirstPage.BeginGroup = true;
            this.tbFirstPage.ImageIndex = 4;
            this.tbFirstPage.ImagePaddingHorizontal = 16;
            this.tbFirstPage.ImagePaddingVertical = 12;
            this.tbFirstPage.Name = "tbFirstPage";
            this.tbFirstPage.Text = "First Page";
            this.tbFirstPage.Click += new System.EventHandler(this.ButtonFirstPage_Click);
            // 
            // tbPrevPage
            // 
            this.tbPrevPage.ImageIndex = 5;
            this.tbPrevPage.ImagePaddingHorizontal = 16;
            this.tbPrevPage.ImagePaddingVertical = 12;
            this.tbPrevPage.Name = "tbPrevPage";
            this.tbPrevPage.Text = "buttonItem3";
            this.tbPrevPage.Click += new System.EventHandler(this.ButtonPrevPage_Click);
            // 
            // tbPageControl
            //
            this.tbPageControl.AutoExpandOnClick = true;
            this.tbPageControl.ImagePaddingHorizontal = 16;
            this.tbPageControl.ImagePaddingVertical = 12;
            this.tbPageControl.Name = "tbPageControl";
            this.tbPageControl.PopupSide = Stimulsoft.Controls.Win.DotNetBar.ePopupSide.Top;
            this.tbPageControl.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlG);
            this.tbPageControl.Text = "Page 1 of 3";
            this.tbPageControl.Click += new System.EventHandler(this.ButtonJumpToPage_Click);
            // 
            // tbNextPage
            //
            this.tbNextPage.ImageIndex = 6;
            this.tbNextPage.ImagePaddingHorizontal = 16;
            this.tbNextPage.ImagePaddingVertical = 12;
            this.tbNextPage.Name = "tbNextPage";
            this.tbNextPage.Text = "buttonItem4";
            this.tbNextPage.Click += new System.EventHandler(this.ButtonNextPage_Click);
            // 
            // tbLastPage
            // 
            this.tbLastPage.ImageIndex = 7;
            this.tbLastPage.ImagePaddingHorizontal = 16;
            this.tbLastPage.ImagePaddingVertical = 12;
            this.tbLastPage.Name = "tbLastPage";
            this.tbLastPage.Text = "Last Page";
            this.tbLastPage.Click += new System.EventHandler(this.ButtonLastPage_Click);
            // 
            // liSeparator
            // 
            this.liSeparator.ItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eItemAlignment.Far;
            this.liSeparator.Name = "liSeparator";
            this.liSeparator.Width = 20;
            // 
            // icZoom 
            // 
            this.icZoom.BackgroundStyle.Class = "Office2007StatusBarBackground2";
            this.icZoom.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.icZoom.Name = "icZoom";
            this.icZoom.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.icPageViewMode,
            this.lbZoom,
            this.siZoom, 
            this.liSeparator2});
            this.icZoom.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // icPageViewMode
            // 
            this.icPageViewMode.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.icPageViewMode.BeginGroup = true;
            this.icPageViewMode.Name = "icPageViewMode";
            this.icPageViewMode.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.tbViewModeSinglePage,
            this.tbViewModeContinuous,
            this.tbViewModeMultiplePages});
            this.icPageViewMode.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // tbViewModeSinglePage
            //             
            this.tbViewModeSinglePage.ImageIndex = 26;
            this.tbViewModeSinglePage.ImagePaddingHorizontal = 6;
            this.tbViewModeSinglePage.ImagePaddingVertical = 4;
            this.tbViewModeSinglePage.Name = "tbViewModeSinglePage";
            this.tbViewModeSinglePage.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.ShiftF2);
            this.tbViewModeSinglePage.Text = "Single Page";
            this.tbViewModeSinglePage.Click += new System.EventHandler(this.ButtonViewModeSinglePage_Click);
            // 
            // tbViewModeContinuous
            //             
            this.tbViewModeContinuous.ImageIndex = 27;
            this.tbViewModeContinuous.ImagePaddingHorizontal = 6;
            this.tbViewModeContinuous.ImagePaddingVertical = 4;
            this.tbViewModeContinuous.Name = "tbViewModeContinuous";
            this.tbViewModeContinuous.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.ShiftF3);
            this.tbViewModeContinuous.Text = "Continuous";
            this.tbViewModeContinuous.Click += new System.EventHandler(this.ButtonViewModeContinuous_Click);
            // 
            // tbViewModeMultiplePages
            //             
            this.tbViewModeMultiplePages.ImageIndex = 28;
            this.tbViewModeMultiplePages.ImagePaddingHorizontal = 6;
            this.tbViewModeMultiplePages.ImagePaddingVertical = 4;
            this.tbViewModeMultiplePages.Name = "tbViewModeMultiplePages";
            this.tbViewModeMultiplePages.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.ShiftF4);
            this.tbViewModeMultiplePages.Text = "Multiple Pages";
            this.tbViewModeMultiplePages.Click += new System.EventHandler(this.ButtonViewModeMultiplePages_Click);
            // 
            // lbZoom
            // 
            this.lbZoom.Name = "lbZoom";
            this.lbZoom.Text = "100%";
            this.lbZoom.TextAlignment = System.Drawing.StringAlignment.Center;
            this.lbZoom.Width = 60;
            // 
            // siZoom
            //             
            this.siZoom.ClickRepeatInterval = 50;
            this.siZoom.LabelVisible = false;
            this.siZoom.LabelWidth = 36;
            this.siZoom.Maximum = 400;
            this.siZoom.Minimum = 10;
            this.siZoom.Name = "siZoom";
            this.siZoom.Step = 10;
            this.siZoom.Text = "100%";
            this.siZoom.Value = 100;
            this.siZoom.Width = 130;
            this.siZoom.ValueChanged += new System.EventHandler(this.SliderZoom_ValueChanged);
            // 
            // liSeparator2
            // 
            this.liSeparator2.Name = "liSeparator2";
            this.liSeparator2.Width = 10;
            // 
            // tabStripReports
            //  
            this.tabStripReports.AutoHideSystemBox = true;
            this.tabStripReports.AutoSelectAttachedControl = true;
            this.tabStripReports.CanReorderTabs = true;
            this.tabStripReports.CloseButtonVisible = true;
            this.tabStripReports.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabStripReports.ForeColor = System.Drawing.Color.Black;
            this.tabStripReports.Location = new System.Drawing.Point(0, 49);
            this.tabStripReports.Margin = new System.Windows.Forms.Padding(6);
            this.tabStripReports.Name = "tabStripReports";
            this.tabStripReports.SelectedTab = null;
            this.tabStripReports.SelectedTabFont = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold);
            this.tabStripReports.Size = new System.Drawing.Size(1338, 54);
            this.tabStripReports.Style = Stimulsoft.Controls.Win.DotNetBar.eTabStripStyle.Office2007Dock;
            this.tabStripReports.TabAlignment = Stimulsoft.Controls.Win.DotNetBar.eTabStripAlignment.Left;
            this.tabStripReports.TabIndex = 74;
            this.tabStripReports.TabLayoutType = Stimulsoft.Controls.Win.DotNetBar.eTabLayoutType.SingleLine;
            this.tabStripReports.Text = "tabStrip1";
            this.tabStripReports.Visible = false;
            this.tabStripReports.SelectedTabChanged += new Stimulsoft.Controls.Win.DotNetBar.TabStrip.SelectedTabChangedEventHandler(this.TabStripReports_SelectedTabChanged);
            this.tabStripReports.SelectedTabChanging += new Stimulsoft.Controls.Win.DotNetBar.TabStrip.SelectedTabChangingEventHandler(this.TabStripReports_SelectedTabChanging);
            this.tabStripReports.NavigateBack += new Stimulsoft.Controls.Win.DotNetBar.TabStrip.UserActionEventHandler(this.TabStripReports_NavigateBack);
            this.tabStripReports.NavigateForward += new Stimulsoft.Controls.Win.DotNetBar.TabStrip.UserActionEventHandler(this.TabStripReports_NavigateForward);
            this.tabStripReports.TabItemClose += new Stimulsoft.Controls.Win.DotNetBar.TabStrip.UserActionEventHandler(this.TabStripReports_TabItemClose);
            this.tabStripReports.TabRemoved += new System.EventHandler(this.TabStripReports_TabRemoved);
            this.tabStripReports.TabIndexChanged += new System.EventHandler(this.TabStripReports_TabIndexChanged);
            // 
            // tbTool
            // 
            this.tbTool.AccessibleDescription = "DotNetBar Bar (tbTool)";
            this.tbTool.AccessibleName = "DotNetBar Bar";
            this.tbTool.CanAutoHide = false;
            this.tbTool.CanUndock = false;
            this.tbTool.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbTool.DockSide = Stimulsoft.Controls.Win.DotNetBar.eDockSide.Document;
            this.tbTool.DockTabStripHeight = 60;
            this.tbTool.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tbTool.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.tbPrint,
            this.tbOpen,
            this.tbSave,
            this.tbSendEMail,
            this.tbPageNew,
            this.tbPageDelete,
            this.tbPageDesign,
            this.tbPageSize,
            this.tbBookmarks,
            this.tbParameters,
            this.tbResources,
            this.tbThumbs,
            this.tbFind,
            this.tbEditor,
            this.tbSignature,
            this.icZoomPages,
            this.tbDotMatrix,
            this.tbClose,
            this.tbHelp});
            this.tbTool.Location = new System.Drawing.Point(0, 0);
            this.tbTool.Margin = new System.Windows.Forms.Padding(6);
            this.tbTool.Name = "tbTool";
            this.tbTool.PaddingBottom = 2;
            this.tbTool.PaddingTop = 2;
            this.tbTool.RoundCorners = false;
            this.tbTool.Size = new System.Drawing.Size(1338, 49);
            this.tbTool.Stretch = true;
            this.tbTool.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.tbTool.TabIndex = 51;
            this.tbTool.TabStop = false;
            this.tbTool.Text = "stiToolBar1";
            // 
            // tbPrint
            //             
            this.tbPrint.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.tbPrint.ImageIndex = 0;
            this.tbPrint.ImagePaddingHorizontal = 16;
            this.tbPrint.ImagePaddingVertical = 12;
            this.tbPrint.Name = "tbPrint";
            this.tbPrint.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlP);
            this.tbPrint.Text = "Print";
            this.tbPrint.Click += new System.EventHandler(this.ButtonPrint_Click);
            // 
            // tbOpen
            //             
            this.tbOpen.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.tbOpen.ImageIndex = 1;
            this.tbOpen.ImagePaddingHorizontal = 16;
            this.tbOpen.ImagePaddingVertical = 12;
            this.tbOpen.Name = "tbOpen";
            this.tbOpen.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlO);
            this.tbOpen.Text = "Open";
            this.tbOpen.Click += new System.EventHandler(this.ButtonOpen_Click);
            // 
            // tbSave
            // 
            this.tbSave.AutoExpandOnClick = true;
            this.tbSave.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.tbSave.ImageIndex = 2;
            this.tbSave.ImagePaddingHorizontal = 16;
            this.tbSave.ImagePaddingVertical = 12;
            this.tbSave.Name = "tbSave";
            this.tbSave.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.tbSaveDocumentFile});
            this.tbSave.Text = "Save";
            this.tbSave.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.ButtonSave_PopupOpen);
            // 
            // tbSaveDocumentFile
            //
            this.tbSaveDocumentFile.ImagePaddingHorizontal = 16;
            this.tbSaveDocumentFile.ImagePaddingVertical = 12;
            this.tbSaveDocumentFile.Name = "tbSaveDocumentFile";
            this.tbSaveDocumentFile.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlS);
            this.tbSaveDocumentFile.Text = "Document File...";
            this.tbSaveDocumentFile.Click += new System.EventHandler(this.ButtonSave_Click);
            // 
            // tbSendEMail
            //             
            this.tbSendEMail.AutoExpandOnClick = true;            
            this.tbSendEMail.ImageIndex = 24;
            this.tbSendEMail.ImagePaddingHorizontal = 16;
            this.tbSendEMail.ImagePaddingVertical = 12;
            this.tbSendEMail.Name = "tbSendEMail";
            this.tbSendEMail.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.tbSendEMailDocumentFile});
            this.tbSendEMail.Text = "\\";
            this.tbSendEMail.PopupOpen += new Stimulsoft.Controls.Win.DotNetBar.DotNetBarManager.PopupOpenEventHandler(this.ButtonSendEMail_PopupOpen);
            // 
            // tbSendEMailDocumentFile
            //
            this.tbSendEMailDocumentFile.ImagePaddingHorizontal = 16;
            this.tbSendEMailDocumentFile.ImagePaddingVertical = 12;
            this.tbSendEMailDocumentFile.Name = "tbSendEMailDocumentFile";
            this.tbSendEMailDocumentFile.Text = "Document File...";
            this.tbSendEMailDocumentFile.Click += new System.EventHandler(this.ButtonSendEMailDocumentFile_Click);
            // 
            // tbPageNew
            // 
            this.tbPageNew.BeginGroup = true;
            this.tbPageNew.ImageIndex = 21;
            this.tbPageNew.ImagePaddingHorizontal = 16;
            this.tbPageNew.ImagePaddingVertical = 12;
            this.tbPageNew.Name = "tbPageNew";
            this.tbPageNew.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlShiftN);
            this.tbPageNew.Text = "New";
            this.tbPageNew.Click += new System.EventHandler(this.ButtonPageNew_Click);
            // 
            // tbPageDelete
            //             
            this.tbPageDelete.ImageIndex = 23;
            this.tbPageDelete.ImagePaddingHorizontal = 16;
            this.tbPageDelete.ImagePaddingVertical = 12;
            this.tbPageDelete.Name = "tbPageDelete";
            this.tbPageDelete.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlShiftD);
            this.tbPageDelete.Text = "Delete";
            this.tbPageDelete.Click += new System.EventHandler(this.ButtonPageDelete_Click);
            // 
            // tbPageDesign
            //             
            this.tbPageDesign.ImageIndex = 22;
            this.tbPageDesign.ImagePaddingHorizontal = 16;
            this.tbPageDesign.ImagePaddingVertical = 12;
            this.tbPageDesign.Name = "tbPageDesign";
            this.tbPageDesign.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlShiftE);
            this.tbPageDesign.Text = "Edit";
            this.tbPageDesign.Click += new System.EventHandler(this.ButtonPageDesign_Click);
            // 
            // tbPageSize
            //             
            this.tbPageSize.ImageIndex = 25;
            this.tbPageSize.ImagePaddingHorizontal = 16;
            this.tbPageSize.ImagePaddingVertical = 12;
            this.tbPageSize.Name = "tbPageSize";
            this.tbPageSize.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlShiftS);
            this.tbPageSize.Text = "Size";
            this.tbPageSize.Click += new System.EventHandler(this.ButtonPageSize_Click);
            // 
            // tbBookmarks
            //
            this.tbBookmarks.AutoCheckOnClick = true;
            this.tbBookmarks.AutoCollapseOnClick = false;
            this.tbBookmarks.BeginGroup = true;
            this.tbBookmarks.Checked = true;
            this.tbBookmarks.ImageIndex = 8;
            this.tbBookmarks.ImagePaddingHorizontal = 16;
            this.tbBookmarks.ImagePaddingVertical = 12;
            this.tbBookmarks.Name = "tbBookmarks";
            this.tbBookmarks.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlB);
            this.tbBookmarks.Text = "Bookmarks";
            this.tbBookmarks.CheckedChanged += new System.EventHandler(this.ButtonBookmarks_CheckedChanged);
            // 
            // tbParameters
            //
            this.tbParameters.AutoCheckOnClick = true;
            this.tbParameters.AutoCollapseOnClick = false;
            this.tbParameters.Enabled = false;
            this.tbParameters.ImageIndex = 16;
            this.tbParameters.ImagePaddingHorizontal = 16;
            this.tbParameters.ImagePaddingVertical = 12;
            this.tbParameters.Name = "tbParameters";
            this.tbParameters.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlShiftP);
            this.tbParameters.Text = "Parameters";
            this.tbParameters.CheckedChanged += new System.EventHandler(this.ButtonParameters_CheckedChanged);
            // 
            // tbResources
            //             
            this.tbResources.AutoCheckOnClick = true;
            this.tbResources.AutoCollapseOnClick = false;
            this.tbResources.Enabled = false;
            this.tbResources.ImageIndex = 16;
            this.tbResources.ImagePaddingHorizontal = 16;
            this.tbResources.ImagePaddingVertical = 12;
            this.tbResources.Name = "tbResources";
            this.tbResources.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlR);
            this.tbResources.Text = "Resources";
            this.tbResources.CheckedChanged += new System.EventHandler(this.ButtonResources_CheckedChanged);
            // 
            // tbThumbs
            // 
            this.tbThumbs.AutoCheckOnClick = true;
            this.tbThumbs.AutoCollapseOnClick = false;
            this.tbThumbs.Checked = true;
            this.tbThumbs.ImageIndex = 16;
            this.tbThumbs.ImagePaddingHorizontal = 16;
            this.tbThumbs.ImagePaddingVertical = 12;
            this.tbThumbs.Name = "tbThumbs";
            this.tbThumbs.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlT);
            this.tbThumbs.Text = "Thumbnails";
            this.tbThumbs.Click += new System.EventHandler(this.ButtonThumbs_Click);
            // 
            // tbFind
            //             
            this.tbFind.BeginGroup = true;
            this.tbFind.ImageIndex = 20;
            this.tbFind.ImagePaddingHorizontal = 16;
            this.tbFind.ImagePaddingVertical = 12;
            this.tbFind.Name = "tbFind";
            this.tbFind.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlF);
            this.tbFind.Text = "Find";
            this.tbFind.Click += new System.EventHandler(this.ButtonToolFind_Click);
            // 
            // tbEditor
            //             
            this.tbEditor.Enabled = false;
            this.tbEditor.ImageIndex = 18;
            this.tbEditor.ImagePaddingHorizontal = 16;
            this.tbEditor.ImagePaddingVertical = 12;
            this.tbEditor.Name = "tbEditor";
            this.tbEditor.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlE);
            this.tbEditor.Text = "Editor";
            this.tbEditor.CheckedChanged += new System.EventHandler(this.ButtonToolEditor_CheckedChanged);
            this.tbEditor.Click += new System.EventHandler(this.ButtonToolEditor_Click);
            // 
            // tbSignature
            //
            this.tbSignature.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.tbSignature.Enabled = false;
            this.tbSignature.ImageIndex = 18;
            this.tbSignature.ImagePaddingHorizontal = 16;
            this.tbSignature.ImagePaddingVertical = 12;
            this.tbSignature.Name = "tbSignature";
            this.tbSignature.Text = "Signature";
            this.tbSignature.Click += new System.EventHandler(this.ButtonSignatureEditor_Click);
            // 
            // icZoomPages
            // 
            this.icZoomPages.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.icZoomPages.BeginGroup = true;
            this.icZoomPages.Name = "icZoomPages";
            this.icZoomPages.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.tbFullScreen,
            this.tbZoomOnePage,
            this.tbZoomTwoPages,
            this.tbZoomMultiplePages,
            this.tbZoomPageWidth});
            this.icZoomPages.TitleStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            // 
            // tbFullScreen
            // 
            this.tbFullScreen.BeginGroup = true;
            this.tbFullScreen.ImageIndex = 29;
            this.tbFullScreen.ImagePaddingHorizontal = 16;
            this.tbFullScreen.ImagePaddingVertical = 12;
            this.tbFullScreen.Name = "tbFullScreen";
            this.tbFullScreen.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.F2);
            this.tbFullScreen.Text = "Full Screen";
            this.tbFullScreen.Click += new System.EventHandler(this.ButtonFullScreen_Click);
            // 
            // tbZoomOnePage
            // 
            this.tbZoomOnePage.ImageIndex = 11;
            this.tbZoomOnePage.ImagePaddingHorizontal = 16;
            this.tbZoomOnePage.ImagePaddingVertical = 12;
            this.tbZoomOnePage.Name = "tbZoomOnePage";
            this.tbZoomOnePage.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.F3);
            this.tbZoomOnePage.Click += new System.EventHandler(this.ButtonZoomOnePage_Click);
            // 
            // tbZoomTwoPages
            // 
            this.tbZoomTwoPages.ImageIndex = 12;
            this.tbZoomTwoPages.ImagePaddingHorizontal = 16;
            this.tbZoomTwoPages.ImagePaddingVertical = 12;
            this.tbZoomTwoPages.Name = "tbZoomTwoPages";
            this.tbZoomTwoPages.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.F4);
            this.tbZoomTwoPages.Click += new System.EventHandler(this.ButtonZoomTwoPages_Click);
            // 
            // tbZoomMultiplePages
            //
            this.tbZoomMultiplePages.AutoExpandOnClick = true;
            this.tbZoomMultiplePages.ImageIndex = 13;
            this.tbZoomMultiplePages.ImagePaddingHorizontal = 16;
            this.tbZoomMultiplePages.ImagePaddingVertical = 12;
            this.tbZoomMultiplePages.Name = "tbZoomMultiplePages";
            this.tbZoomMultiplePages.PopupSide = Stimulsoft.Controls.Win.DotNetBar.ePopupSide.Bottom;
            this.tbZoomMultiplePages.PopupType = Stimulsoft.Controls.Win.DotNetBar.ePopupType.ToolBar;
            this.tbZoomMultiplePages.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.ciMultiPagesUserControl});
            // 
            // ciMultiPagesUserControl
            // 
            this.ciMultiPagesUserControl.AllowItemResize = true;
            this.ciMultiPagesUserControl.Control = this.multiPagesUserControl;
            this.ciMultiPagesUserControl.MenuVisibility = Stimulsoft.Controls.Win.DotNetBar.eMenuVisibility.VisibleAlways;
            this.ciMultiPagesUserControl.Name = "ciMultiPagesUserControl";
            this.ciMultiPagesUserControl.Text = "controlContainerItem1";
            // 
            // multiPagesUserControl
            // 
            this.multiPagesUserControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.multiPagesUserControl.Location = new System.Drawing.Point(0, 0);
            this.multiPagesUserControl.Margin = new System.Windows.Forms.Padding(6);
            this.multiPagesUserControl.Name = "multiPagesUserControl";
            this.multiPagesUserControl.Size = new System.Drawing.Size(161, 108);
            this.multiPagesUserControl.TabIndex = 0;
            // 
            // tbZoomPageWidth
            //             
            this.tbZoomPageWidth.ImageIndex = 15;
            this.tbZoomPageWidth.ImagePaddingHorizontal = 16;
            this.tbZoomPageWidth.ImagePaddingVertical = 12;
            this.tbZoomPageWidth.Name = "tbZoomPageWidth";
            this.tbZoomPageWidth.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.F5);
            this.tbZoomPageWidth.Click += new System.EventHandler(this.ButtonZoomPageWidth_Click);
            // 
            // tbDotMatrix
            //  
            this.tbDotMatrix.BeginGroup = true;
            this.tbDotMatrix.ImageIndex = 33;
            this.tbDotMatrix.ImagePaddingHorizontal = 16;
            this.tbDotMatrix.ImagePaddingVertical = 12;
            this.tbDotMatrix.Name = "tbDotMatrix";
            this.tbDotMatrix.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.CtrlD);
            this.tbDotMatrix.Text = "DotMatrix";
            this.tbDotMatrix.Visible = false;
            this.tbDotMatrix.Click += new System.EventHandler(this.ButtonDotMatrix_Click);
            // 
            // tbClose
            // 
            this.tbClose.BeginGroup = true;
            this.tbClose.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.tbClose.ImagePaddingHorizontal = 16;
            this.tbClose.ImagePaddingVertical = 12;
            this.tbClose.Name = "tbClose";
            this.tbClose.Text = "Close";
            this.tbClose.Visible = false;
            this.tbClose.Click += new System.EventHandler(this.ButtonClose_Click);
            // 
            // tbHelp
            // 
            this.tbHelp.ImagePaddingHorizontal = 16;
            this.tbHelp.ImagePaddingVertical = 12;
            this.tbHelp.ItemAlignment = Stimulsoft.Controls.Win.DotNetBar.eItemAlignment.Far;
            this.tbHelp.Name = "tbHelp";
            this.tbHelp.Shortcuts.Add(Stimulsoft.Controls.Win.DotNetBar.eShortcut.F1);
            this.tbHelp.Click += new System.EventHandler(this.This_HelpClick);
            // 
            // timerZoomSlider
            // 
            this.timerZoomSlider.Tick += new System.EventHandler(this.TimerZoomSlider_Tick);
            // 
            // StiViewerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelView);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "StiViewerControl";
            this.Size = new System.Drawing.Size(1338, 852);
            this.Load += new System.EventHandler(this.This_Load);
            this.Resize += new System.EventHandler(this.This_Resize);
            this.panelView.ResumeLayout(false);
            this.view.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar1)).EndInit();
            this.panelHorizontal.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbFindBar)).EndInit();
            this.tbFindBar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tbStatusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbTool)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
