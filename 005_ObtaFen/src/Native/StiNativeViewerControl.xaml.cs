/*
 * Embeds a report viewer in a designer's preview ribbon tab and renders the designer's report into
 * it. The constructor moves the ribbon panel out of this control into the preview tab, binds
 * ribbon buttons to the viewer's commands and properties, and hides the viewer's own toolbars.
 * Loading starts a one-shot dispatcher timer whose tick runs the report checks and, if there are
 * no errors, renders either the compiled report or an interpreted copy. While rendering, attached
 * handlers update StateRender and TextInfo. Unloading hands the tab back, disposes the tooltip
 * service and viewer, and disposes the viewed report unless it is the one given to the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Check;
using ObtaFen.Components;
using ObtaFen.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Helpers;
using Stimulsoft.Report.Wpf.Images;
using StiWpfExceptionProvider = Stimulsoft.Report.Wpf.StiWpfExceptionProvider;

namespace ObtaFen.Native
{
	[DesignTimeVisible(false)]
	public partial class StiNativeViewerControl : UserControl
	{
		#region Fields
		private StiDesignerControl designerControl;
		private StiRibbonTabControl ribbonTabControl;
		private StiSuperToolTipService ToolTipService = new StiSuperToolTipService();
		private StiRibbonTabItem tabPreview;
		private StiReport report;
		/// <summary>
		/// Re-entrancy guard for TimerPreview_Tick: set before checks and rendering start, and
		/// cleared in that method's finally block.
		/// </summary>
		private bool isReportRenderingNow;
		/// <summary>
		/// Set on the first opening of the Save submenu so the export menu is built only once;
		/// later openings only refresh its settings.
		/// </summary>
		private bool isInitSave;
		/// <summary>
		/// Same one-time build flag as isInitSave, but for the Send EMail submenu.
		/// </summary>
		private bool isInitSendEmail;
        /// <summary>
        /// Backing field for StateRender. It is true between a report's BeginRender and EndRender,
        /// and the render's finally block sets it to false.
        /// </summary>
        private bool stateRender;
        #endregion

        #region Properties
        /// <summary>
        /// Copied from the rendering report's StatusString on every Rendering event, and reset to
        /// an empty string once a render pass ends.
        /// </summary>
        internal string TextInfo { get; private set; }

        /// <summary>
        /// The setter raises StateRenderChanged on every assignment, even when the value is
        /// unchanged. For example, EndRender sets it false and the finally block then sets it false
        /// again, which raises the event twice.
        /// </summary>
        internal bool StateRender
        {
            get
            {
                return stateRender;
            }
            set
            {
                stateRender = value;
                InvokeStateRenderChanged();
            }
        }
        #endregion

        #region Events
        internal event EventHandler StateRenderChanged;
		/// <summary>
		/// The null check lets the event be raised safely when nothing has subscribed.
		/// </summary>
		private void InvokeStateRenderChanged()
		{
			if (StateRenderChanged != null)
				StateRenderChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Methods
        /// <summary>
        /// The designer, ribbon tab control and preview tab are kept to move UI between them. The
        /// report is kept to render it and to decide on unload whether the viewer's report may be
        /// disposed.
        /// </summary>
        public StiNativeViewerControl(StiDesignerControl designerControl, StiRibbonTabControl ribbonTabControl, StiRibbonTabItem tabPreview, StiReport report)
		{
			this.InitializeComponent();

            this.viewerControl.panelThumbnails.Margin = new Thickness(0);
            this.viewerControl.panelThumbnails.BorderThickness = new Thickness(1, 0, 0, 0);

            this.viewerControl.panelBookmarks.Margin = new Thickness(0);
            this.viewerControl.panelBookmarks.BorderThickness = new Thickness(0, 0, 1, 0);

            this.viewerControl.panelDialogs.Margin = new Thickness(0, 0, 0, 2);

            this.viewerControl.panelResources.Margin = new Thickness(0, 2, 0, 0);
            this.viewerControl.panelResources.BorderThickness = new Thickness(0, 1, 0, 0);

            this.viewerControl.findToolBar.Margin = new Thickness(0);
            this.viewerControl.findToolBar.BorderThickness = new Thickness(0, 1, 0, 0);


            // Stored before the panel swap and the command wiring below, because later handlers
            // such as the Close lambda and This_Unloaded read these fields.
            this.designerControl = designerControl;
			this.ribbonTabControl = ribbonTabControl;
			this.tabPreview = tabPreview;
			this.report = report;

			//exchange content

            this.rootGrid.Children.Remove(this.panelRibbonMenu);

            // panelRibbonMenu was removed from rootGrid first because a WPF element can have only
            // one logical parent; assigning it as the tab's content while it is still in the grid
            // would throw.
            this.tabPreview.Content = this.panelRibbonMenu;

			UpdateEditGroupState();
			DoScaling();
			Localize();

			this.buttonPageFirst.Command = StiWpfViewerControl.PageFirstCommand;
			this.buttonPageFirst.CommandTarget = this.viewerControl;

			this.buttonPagePrevious.Command = StiWpfViewerControl.PagePreviousCommand;
			this.buttonPagePrevious.CommandTarget = this.viewerControl;
            
			this.buttonPageGoTo.Command = StiWpfViewerControl.PageGoToCommand;
			this.buttonPageGoTo.CommandTarget = this.viewerControl;
			// The Go To button shows the viewer's LabelPageNofM text as its content, so it always
			// displays the current page position.
			this.buttonPageGoTo.SetBinding(ContentControl.ContentProperty, new Binding("LabelPageNofM") { Source = this.viewerControl });
			
			this.buttonPageNext.Command = StiWpfViewerControl.PageNextCommand;
			this.buttonPageNext.CommandTarget = this.viewerControl;

			this.buttonPageLast.Command = StiWpfViewerControl.PageLastCommand;
			this.buttonPageLast.CommandTarget = this.viewerControl;
			
            // RangeBase.Value binds two-way by default, so dragging the slider writes ReportZoom
            // back to the viewer as well as following it.
            this.sliderZoom.SetBinding(RangeBase.ValueProperty, new Binding("ReportZoom") { Source = this.viewerControl });
			this.sliderZoom.SetBinding(IsEnabledProperty, new Binding("IsSliderZoomEnabled") { Source = this.viewerControl });

            this.labelZoom.SetBinding(TextBlock.TextProperty, new Binding("LabelZoom") { Source = this.viewerControl });

			this.buttonViewModeSinglePage.Command = StiWpfViewerControl.ViewModeSinglePageCommand;
			this.buttonViewModeSinglePage.CommandTarget = this.viewerControl;
			this.buttonViewModeSinglePage.SetBinding(VisibilityProperty, new Binding("ViewModeSinglePageVisibility") { Source = this.viewerControl });
			this.buttonViewModeSinglePage.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsViewModeSinglePageChecked") { Source = this.viewerControl });

			this.buttonViewModeContinuous.Command = StiWpfViewerControl.ViewModeContinuousCommand;
			this.buttonViewModeContinuous.CommandTarget = this.viewerControl;
			this.buttonViewModeContinuous.SetBinding(VisibilityProperty, new Binding("ViewModeContinuousVisibility") { Source = this.viewerControl });
			this.buttonViewModeContinuous.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsViewModeContinuousChecked") { Source = this.viewerControl });

			this.buttonViewModeMultiplePages.Command = StiWpfViewerControl.ViewModeMultiplePagesCommand;
			this.buttonViewModeMultiplePages.CommandTarget = this.viewerControl;
			this.buttonViewModeMultiplePages.SetBinding(VisibilityProperty, new Binding("ViewModeMultiplePagesVisibility") { Source = this.viewerControl });
			this.buttonViewModeMultiplePages.SetBinding(ToggleButton.IsCheckedProperty, new Binding("IsViewModeMultiplePagesChecked") { Source = this.viewerControl });

			this.tbSaveDocumentFile.Command = StiWpfViewerControl.ReportSaveDocumentCommand;
			this.tbSaveDocumentFile.CommandTarget = this.viewerControl;
			this.tbSendEMailDocumentFile.Command = StiWpfViewerControl.ReportSendEMailDocumentCommand;
			this.tbSendEMailDocumentFile.CommandTarget = this.viewerControl;


			// These viewer toolbars are collapsed because the ribbon buttons wired above trigger
			// the same commands.
			this.viewerControl.mainToolBar.Visibility = Visibility.Collapsed;
			this.viewerControl.pageControlToolBar.Visibility = Visibility.Collapsed;
			this.viewerControl.viewModeToolBar.Visibility = Visibility.Collapsed;

			// Keeps the View and Edit ribbon groups in step whenever the inner viewer changes
			// which features are visible.
			this.viewerControl.viewerControl.RefreshControlState += this.OnRefreshControlState;

			if (this.designerControl != null)
			{
				// Closing the viewer returns the user to the designer tab instead of leaving an
				// empty preview.
				this.viewerControl.viewerControl.Close += (a, b) =>
				{
					this.designerControl.tabItemDesigner.IsSelected = true;
				};
			}
			
			// Runs the handler once right away so the ribbon groups start in the correct state.
			// The handler does not use its arguments, so null is accepted.
			OnRefreshControlState(null, null);

			// The status bar has square corners when the root window is maximized and corners
			// rounded by 9 at the bottom otherwise. The handler reads the root window again on
			// every state change.
			Window window = designerControl.Parameters.GetRootWindow();
            if (window != null)
			{
				window.StateChanged += (a, b) =>
				{
					Window currentWindow = designerControl.Parameters.GetRootWindow();
					this.statusBar.CornerRadius = currentWindow.WindowState == WindowState.Maximized ? new CornerRadius(0) : new CornerRadius(0, 0, 9, 9);
				};
				
				this.statusBar.CornerRadius = window.WindowState == WindowState.Maximized ? new CornerRadius(0) : new CornerRadius(0, 0, 9, 9);
			}

			// Loaded starts the deferred render; Unloaded releases the tab content, tooltips and
			// viewer.
			this.Loaded += This_Loaded;
			this.Unloaded += This_Unloaded;
		}

		public void Localize()
		{
			// The localized "DocumentFile" text has its "..." removed before it is used as a
			// submenu header. The same text is used for both the Save and Send EMail headers.
			this.tbSaveDocumentFile.Header = StiLocalization.Get("FormViewer", "DocumentFile").Replace("...", "");

			this.tbSendEMailDocumentFile.Header = StiLocalization.Get("FormViewer", "DocumentFile").Replace("...", "");

			this.buttonReportPrintLabel.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Print"));
			this.buttonReportOpenLabel.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
			this.menuReportSaveLabel.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));
			this.menuReportSendEMailLabel.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "SendEMail"));
			
			this.buttonPageNewLabel.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageNew"));
			this.buttonPageDeleteLabel.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageDelete"));
			this.buttonPageDesignLabel.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageDesign"));
			this.buttonPageSizeLabel.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageSize"));

			this.buttonBookmarksSwitchLabel.Text = StiLocalization.Get("FormViewer", "Bookmarks");
			this.buttonParametersSwitchLabel.Text = StiLocalization.Get("FormViewer", "Parameters");
			this.buttonResourcesSwitchLabel.Text = StiLocalization.Get("PropertyMain", "Resources");
			this.buttonThumbnailsSwitchLabel.Text = StiLocalization.Get("FormViewer", "Thumbnails");

			this.buttonToolFindSwitchLabel.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Find"));
			this.buttonToolEditorSwitchLabel.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Editor"));
			this.buttonToolSignatureSwitchLabel.Text = StiLocalization.Get("Buttons", "Sign");

			this.buttonDotMatrixModeLabel.Text = StiHint.CreateHint(StiLocalization.Get("Export", "DotMatrixMode"));
			this.buttonCloseLabel.Text = StiLocalization.Get("FormViewer", "Close");

			this.groupFileRibbon.Header = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFile"));
			this.groupEditor.Header = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEdit"));
			this.groupToolsRibbon.Header = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuTools"));
			this.groupViewRibbon.Header = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuView"));
			this.groupPanelsRibbon.Header = StiHint.CreateHint(StiLocalization.Get("Services", "categoryPanels"));

			#region Tooltips
			// ToolTipService is set to null in This_Unloaded, so this check matters if Localize
			// runs after unload. Otherwise it is cleaned before every tooltip is registered again.
			if (this.ToolTipService != null)
			{
				this.ToolTipService.Clean();
				string helpKeyword = StiHelpProvider.Viewer.ToolBar;

				// MenuFile
				ToolTipService.SetViewerToolTip(this.buttonReportPrint, panelRibbonMenu, StiHint.CreateHint(StiLocalization.Get("FormViewer", "Print")) + " (Ctrl + P)", StiLocalization.Get("HelpViewer", "Print"), helpKeyword);
				ToolTipService.SetViewerToolTip(this.buttonReportOpen, panelRibbonMenu, StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open")) + " (Ctrl + O)", StiLocalization.Get("HelpViewer", "Open"), helpKeyword);
				ToolTipService.SetViewerToolTip(this.menuReportSave, panelRibbonMenu, StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save")), StiLocalization.Get("HelpViewer", "Save"), helpKeyword);
				ToolTipService.SetViewerToolTip(this.menuReportSendEMail, panelRibbonMenu, StiHint.CreateHint(StiLocalization.Get("FormViewer", "SendEMail")), StiLocalization.Get("HelpViewer", "SendEMail"), helpKeyword);

				// MenuEdit
				ToolTipService.SetViewerToolTip(this.buttonPageNew, panelRibbonMenu, StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageNew")) + " (Ctrl + Shift + N)", StiLocalization.Get("HelpViewer", "PageNew"), helpKeyword);
				ToolTipService.SetViewerToolTip(this.buttonPageDelete, panelRibbonMenu, StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageDelete")) + " (Ctrl + Shift + D)", StiLocalization.Get("HelpViewer", "PageDelete"), helpKeyword);
				ToolTipService.SetViewerToolTip(this.buttonPageDesign, panelRibbonMenu, StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageDesign")) + " (Ctrl + Shift + E)", StiLocalization.Get("HelpViewer", "PageDesign"), helpKeyword);
				ToolTipService.SetViewerToolTip(this.buttonPageSize, panelRibbonMenu, StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageSize")) + " (Ctrl + Shift + S)", StiLocalization.Get("HelpViewer", "PageSize"), helpKeyword);

				// MenuView
				ToolTipService.SetViewerToolTip(this.buttonBookmarksSwitch, panelRibbonMenu, StiLocalization.Get("FormViewer", "Bookmarks") + " (Ctrl + B)", StiLocalization.Get("HelpViewer", "Bookmarks"), helpKeyword);
				ToolTipService.SetViewerToolTip(this.buttonParametersSwitch, panelRibbonMenu, StiLocalization.Get("FormViewer", "Parameters") + " (Ctrl + Enter)", StiLocalization.Get("HelpViewer", "Parameters"), helpKeyword);
                ToolTipService.SetViewerToolTip(this.buttonResourcesSwitch, panelRibbonMenu, StiLocalization.Get("PropertyMain", "Resources") + " (Ctrl + R)", StiLocalization.Get("HelpViewer", "Resources"), helpKeyword);
                ToolTipService.SetViewerToolTip(this.buttonThumbnailsSwitch, panelRibbonMenu, StiLocalization.Get("FormViewer", "Thumbnails") + " (Ctrl + T)", StiLocalization.Get("HelpViewer", "Thumbnails"), helpKeyword);
                
				// MenuTools
				ToolTipService.SetViewerToolTip(this.buttonToolFindSwitch, panelRibbonMenu, StiHint.CreateHint(StiLocalization.Get("FormViewer", "Find")) + " (Ctrl + F)", StiLocalization.Get("HelpViewer", "Find"), helpKeyword);
				ToolTipService.SetViewerToolTip(this.buttonToolEditorSwitch, panelRibbonMenu, StiHint.CreateHint(StiLocalization.Get("FormViewer", "Editor")), StiLocalization.Get("HelpViewer", "ToolEditor"), helpKeyword);

				// Zoom toolbar
				ToolTipService.SetViewerToolTip(this.buttonViewModeMultiplePages, this.statusBar, StiHint.CreateHint(StiLocalization.Get("FormViewer", "ZoomOnePage")), StiLocalization.Get("HelpViewer", "ZoomOnePage"), helpKeyword, 35, PlacementMode.Top);
				ToolTipService.SetViewerToolTip(this.buttonViewModeContinuous, this.statusBar, StiHint.CreateHint(StiLocalization.Get("FormViewer", "ZoomPageWidth")) + " (F5)", StiLocalization.Get("HelpViewer", "ZoomPageWidth"), helpKeyword, 35, PlacementMode.Top);

				// The keyboard shortcuts shown in tooltips are only text appended to the localized
				// caption; nothing here binds those keys.
				ToolTipService.SetViewerToolTip(this.buttonDotMatrixMode, panelRibbonMenu, StiHint.CreateHint(StiLocalization.Get("Export", "DotMatrixMode")) + " (Ctrl + D)", StiLocalization.Get("HelpViewer", "DotMatrixMode"), helpKeyword);
                ToolTipService.SetViewerToolTip(this.buttonClose, panelRibbonMenu, StiLocalization.Get("FormViewer", "Close"), StiLocalization.Get("HelpViewer", "Close"), helpKeyword);
			}

            #endregion

		}

		/// <summary>
		/// Assigns images to the buttons. Navigation and view-mode buttons get new interactive
		/// image content, while the other buttons initialise Image elements that already exist in
		/// the markup.
		/// </summary>
		private void DoScaling()
		{
            this.buttonViewModeSinglePage.Content = StiControlsWpfImages.ToInteractiveImage(StiReportWpfImages.Viewer.ViewModeSinglePage());
            this.buttonViewModeContinuous.Content = StiControlsWpfImages.ToInteractiveImage(StiReportWpfImages.Viewer.ViewModeContinuous());
            this.buttonViewModeMultiplePages.Content = StiControlsWpfImages.ToInteractiveImage(StiReportWpfImages.Viewer.ViewModeMultiplePages());

            this.buttonPageFirst.Content = StiControlsWpfImages.ToInteractiveImage(StiReportWpfImages.Viewer.PageFirst());
            this.buttonPagePrevious.Content = StiControlsWpfImages.ToInteractiveImage(StiReportWpfImages.Viewer.PagePrevious());
            this.buttonPageNext.Content = StiControlsWpfImages.ToInteractiveImage(StiReportWpfImages.Viewer.PageNext());
            this.buttonPageLast.Content = StiControlsWpfImages.ToInteractiveImage(StiReportWpfImages.Viewer.PageLast());

            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.Print(StiImageSize.Large), this.imageBigReportPrint);
            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.Open(), this.imageReportOpen);
            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.Save(), this.imageReportSave);
            // The two document-file submenu items share the small report-snapshot dictionary icon.
            this.tbSaveDocumentFile.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceReportSnapshot(StiImageSize.Small));
            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.SendEMail(), this.imageSendEMail);
            this.tbSendEMailDocumentFile.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Dictionary.ResourceReportSnapshot(StiImageSize.Small));

            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.PageSize(StiImageSize.Large), this.imagePageSize);
            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.PageDesign(), this.imagePageDesign);
            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.PageNew(), this.imagePageNew);
            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.PageDelete(), this.imagePageDelete);

            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.Bookmarks(StiImageSize.Large), this.imageBigBookmarks);
            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.Parameters(StiImageSize.Large), this.imageBigParameters);
            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.Resources(StiImageSize.Large), this.imageBigResources);
            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.Thumbnails(StiImageSize.Large), this.imageBigThumbnails);

            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.Find(StiImageSize.Large), this.imageBigFind);
            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.Editor(StiImageSize.Large), this.imageBigEditor);
            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.Signature(StiImageSize.Large), this.imageBigSignature);

            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.DotMatrix(StiImageSize.Large), this.imageBigDotMatrixMode);
            StiControlsWpfImages.InitInteractiveImage(StiReportWpfImages.Viewer.Close(StiImageSize.Large), this.imageBigClose);
		}

		/// <summary>
		/// The Edit group is visible when at least one of the four page buttons is visible. For
		/// example, if only PageDeleteVisibility is Visible the group shows, and if all four are
		/// Collapsed it collapses.
		/// </summary>
		private void UpdateEditGroupState()
		{
			this.groupEditor.Visibility = 
				this.viewerControl.PageNewVisibility == Visibility.Visible ||
				this.viewerControl.PageDeleteVisibility == Visibility.Visible ||
				this.viewerControl.PageDesignVisibility == Visibility.Visible ||
				this.viewerControl.PageSizeVisibility == Visibility.Visible 
					? Visibility.Visible 
					: Visibility.Collapsed;
		}

        /// <summary>
        /// Enables all four ribbon groups. The chained assignment runs right to left:
        /// groupToolsRibbon becomes true, then enabled, then groupPanelsRibbon. state takes that
        /// true value, and both the Edit and File groups are enabled.
        /// </summary>
        private void CheckViewerControl()
		{
			StiRibbonGroup tabRibbonFile = this.groupFileRibbon;
			StiRibbonGroup tabRibbonEdit = this.groupEditor;
			bool state, enabled;
			this.groupPanelsRibbon.IsEnabled = enabled = this.groupToolsRibbon.IsEnabled = true;
            tabRibbonEdit.IsEnabled = state = enabled;
            tabRibbonFile.IsEnabled = state;
        }

        /// <summary>
        /// Detaches the report from the viewer before disposing it, so the viewer never holds a
        /// disposed report. The first collection queues finalizers, the optional wait lets them
        /// run, and the second collection reclaims what they freed.
        /// </summary>
        internal void ClearOldReport()
        {
            if (viewerControl != null && viewerControl.Report != null)
            {
                StiReport report = viewerControl.Report;
                viewerControl.Report = null;
                report.Dispose();

                GC.Collect();
                if (StiOptions.Engine.AllowWaitForPendingFinalizers)
                    GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
		{
			// Unsubscribing makes the deferred render start only once, even if the control is
			// loaded again.
			this.Loaded -= this.This_Loaded;

			// A 1 ms DispatcherTimer moves rendering to a later dispatcher tick instead of running
			// it inside the Loaded event.
			DispatcherTimer timerPreview = new DispatcherTimer();
			timerPreview.Interval = TimeSpan.FromMilliseconds(1);
			timerPreview.Tick += this.TimerPreview_Tick;
			timerPreview.Start();
        }

        private void TimerPreview_Tick(object sender, EventArgs e)
		{
			DispatcherTimer timer = (DispatcherTimer)sender;
			// Stopping the timer on its first tick makes it a one-shot trigger.
			timer.Stop();

			// A null report skips all checking and rendering; only the status bar is enabled
			// afterwards.
			StiReport report = this.report;
			if (report != null)
			{
				// In interpretation mode (or when forced), the report is round-tripped through a
				// MemoryStream into a new report. That report registers the original's data and
				// business objects and gets one empty rendered page.
				if (report.CalculationMode == StiCalculationMode.Interpretation || StiOptions.Engine.ForceInterpretationMode)
				{
					MemoryStream stream = new MemoryStream();
					report.Save(stream);
					stream.Seek(0, SeekOrigin.Begin);
					report = StiReport.CreateNewReport();
					report.Load(stream);
					report.RegData(this.report.DataStore);
					report.RegBusinessObject(this.report.BusinessObjectsStore);
					report.RenderedPages.Add(new StiPage(report));
				}

				try
				{
					if (this.isReportRenderingNow) return;
					this.isReportRenderingNow = true;

					// Clears the previous rendered state and compiler results so the checks below
					// start fresh.
					this.designerControl.Report.ResetRenderedState();
					this.designerControl.InvokeClearingCompilerResults();

					// Rendering only happens when the check pass finds no errors; with errors,
					// only the compiler results are shown.
					this.designerControl.CheckHelper.BuildChecks(this.designerControl.Report, false);
					if (this.designerControl.CheckHelper.ErrorsCount > 0) designerControl.InvokeShowingCompilerResults(designerControl.Report.CompilerResults);

					// A new progress control replaces whatever was in the container and starts
					// collapsed. The finally block clears the container again.
					StiProgressControl progress = new StiProgressControl { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Center, Visibility = Visibility.Collapsed };
					this.progressContainer.Children.Clear();
					this.progressContainer.Children.Add(progress);
					var progressInformation = new StiCloudProgressInformation(progress);

					if (this.designerControl.CheckHelper.ErrorsCount == 0)
					{
						// Compiled path: the designer report already has a compiled report, which
						// is rendered in place and then given to the viewer.
						if (this.designerControl.Report.CompiledReport != null) //old renderer
						{
							ClearOldReport();

							try
							{
								// The handlers are attached before rendering so BeginRender,
								// EndRender and Rendering update StateRender and TextInfo. The
								// finally block detaches them.
								this.designerControl.Report.CompiledReport.BeginRender += CompiledReport_BeginRender;
								this.designerControl.Report.CompiledReport.EndRender += CompiledReport_EndRender;
								this.designerControl.Report.CompiledReport.Rendering += Report_Rendering;
								StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designerControl);

								// it occurred when the user closes the report preview
								if (this.designerControl.Report == null) return;

								// The render mode option selects between GDI rendering and WPF
								// rendering.
								if (StiOptions.Designer.DesignerV2RenderMode == StiGuiMode.Gdi)
									this.designerControl.Report.Render(false);
								else
									this.designerControl.Report.RenderWithWpf(false);

								// it occurred when the user closes the report preview
								if (this.designerControl.Report == null) return;

                                // Rendering messages are collected from the designer report after
                                // the render, before the result is shown.
                                this.designerControl?.CheckHelper?.BuildReportRenderingMessages(designerControl.Report);

                                // The viewer shows the compiled report itself, not the designer's
                                // template.
                                viewerControl.Report = this.designerControl.Report.CompiledReport;
                                if (StiOptions.Engine.ShowReportRenderingMessages && designerControl != null)
                                    designerControl.InvokeShowingReportRenderingMessages();
                            }
                            finally
							{
								// Detaching uses a null-conditional check because the preview may
								// have been closed and Report cleared during rendering.
								if (this.designerControl.Report?.CompiledReport != null)
								{
									this.designerControl.Report.CompiledReport.BeginRender -= CompiledReport_BeginRender;
									this.designerControl.Report.CompiledReport.EndRender -= CompiledReport_EndRender;
									this.designerControl.Report.CompiledReport.Rendering -= Report_Rendering;
								}
							}							
						}
						else if (this.designerControl.Report.CalculationMode == StiCalculationMode.Interpretation || StiOptions.Engine.ForceInterpretationMode) //interpretation
						{

							// The previous viewer report is disposed before the new copy is made,
							// so only one rendered report is held at a time.
							ClearOldReport();

							StiReport copiedReport = StiReportCopyHelper.Copy(this.designerControl.Report);

							try
							{
								copiedReport.BeginRender += CompiledReport_BeginRender;
								copiedReport.EndRender += CompiledReport_EndRender;
								copiedReport.Rendering += Report_Rendering;
								StiOptions.Engine.GlobalEvents.InvokePreviewingReportInDesigner(designerControl);
								
								// The copy is temporarily installed as CompiledReport, so
								// Report_Rendering, which prefers CompiledReport, reads the copy's
								// StatusString during the render.
								this.designerControl.Report.CompiledReport = copiedReport;
								
								// The copy shares the designer report's Progress object.
								copiedReport.Progress = this.designerControl.Report.Progress;

								if (StiOptions.Designer.DesignerV2RenderMode == StiGuiMode.Gdi)
									copiedReport.Render(false);
								else
									copiedReport.RenderWithWpf(false);
								
								// it occurred when the user closes the report preview
								if (this.designerControl.Report == null) return;

								// CompiledReport is cleared right after rendering so the designer
								// report no longer refers to the copy; the viewer becomes its
								// holder.
								this.designerControl.Report.CompiledReport = null;

								designerControl.CheckHelper?.BuildReportRenderingMessages(copiedReport);

								this.viewerControl.Report = copiedReport;
								// The viewer configuration is loaded and the view refreshed after
								// the new report is assigned.
								this.viewerControl.LoadConfig();
								this.viewerControl.Refresh();
                                if (StiOptions.Engine.ShowReportRenderingMessages)
                                    designerControl?.InvokeShowingReportRenderingMessages();
							}
							finally
							{
								// The handlers are detached in finally so the copy, now owned by
								// the viewer, no longer calls back into this control.
								copiedReport.BeginRender -= CompiledReport_BeginRender;
								copiedReport.EndRender -= CompiledReport_EndRender;
								copiedReport.Rendering -= Report_Rendering;
							}
						}
                    }                    
                    
                    // If any messages exist, the checker results are shown with error, warning,
                    // information and rendering-message counts. The full checker also opens when
                    // there are errors. With no messages, earlier results are cleared.
                    if (designerControl.CheckHelper.IsMessagesPresent)
					{
						var args = new StiCheckStatusEventArgs(designerControl.CheckHelper.ErrorsCount, designerControl.CheckHelper.WarningsCount,
							designerControl.CheckHelper.InformationMessagesCount, designerControl.CheckHelper.ReportRenderingMessagesCount);
						designerControl.InvokeShowingReportCheckerResults(args);
						if (designerControl.CheckHelper.ErrorsCount > 0)
							StiReportChecker.RunReportChecker(designerControl);
					}
					else
					{
						designerControl.InvokeClearingReportCheckerResults();
                    }

                    // The status bar's checker button is updated after every pass, whether it
                    // succeeded or failed.
                    this.designerControl.StatusBarService.UpdateCheckHelperButton();
                }
                catch (Exception ex)
				{
					// Errors from checking or rendering are logged under the designer type and
					// shown to the user instead of being thrown out of the timer tick.
					StiLogService.Write(typeof(IStiDesignerBase), ex);
					StiWpfExceptionProvider.Show(ex);
				}
				finally
				{
					// Runs on every exit, including early returns: the guard flag is released and
					// the progress control removed.
					this.isReportRenderingNow = false;
					this.progressContainer.Children.Clear();

					if (this.designerControl.Report != null)
					{
						// The compiled report's dictionary is disconnected and the designer's own
						// dictionary reconnected. CompiledReport is then cleared, and the status
						// text and render state are reset, which raises StateRenderChanged.
						this.designerControl.Report.CompiledReport?.Dictionary.Disconnect();
                        this.designerControl.Report.Dictionary.Connect();
						this.designerControl.Report.CompiledReport = null;
						this.TextInfo = "";
						this.StateRender = false;
					}
				}
			}

			// The status bar is enabled after the tick, whatever the outcome.
			this.statusBar.IsEnabled = true;
		}

		/// <summary>
		/// Teardown runs once. If the preview tab is still selected, the ribbon switches to its
		/// first tab so it does not stay on a tab that is losing its content.
		/// </summary>
		private void This_Unloaded(object sender, RoutedEventArgs e)
		{
			this.Unloaded -= this.This_Unloaded;

			if (this.tabPreview.IsSelected)
				this.ribbonTabControl.SelectedIndex = 0;

			if (this.ToolTipService != null)
			{
				// The tooltip service is disposed and set to null, and Localize checks for that
				// null.
				this.ToolTipService.Dispose();
				this.ToolTipService = null;
			}

			// The ribbon panel is detached from the tab and the grid is emptied, so neither keeps
			// elements of this control.
			this.tabPreview.Content = null;
			this.rootGrid.Children.Clear();

			if (this.viewerControl != null)
			{
				// Only a report created for the preview is disposed; the report passed to the
				// constructor belongs to the caller.
				if (this.viewerControl.Report != null && this.viewerControl.Report != this.report)
				{
					this.viewerControl.Report.Dispose();
				}

				this.viewerControl.Report = null;
				this.viewerControl.Dispose();
				this.viewerControl = null;
			}
		}

		/// <summary>
		/// The View group shows when either the dot-matrix button or the Close button is visible;
		/// otherwise it collapses. The Edit group is then recomputed the same way.
		/// </summary>
		private void OnRefreshControlState(object sender, EventArgs e)
		{
			Visibility vis = Visibility.Collapsed;
			if (this.viewerControl.DotMatrixModeVisibility == Visibility.Visible || this.viewerControl.CloseVisibility == Visibility.Visible) 
				vis = Visibility.Visible;
			this.groupViewRibbon.Visibility = vis;
			
			UpdateEditGroupState();
		}

		/// <summary>
		/// The export menu is built the first time the submenu opens. On every opening its settings
		/// are refreshed from the viewer's current state.
		/// </summary>
		private void MenuReportSave_SubmenuOpened(object sender, RoutedEventArgs e)
		{
			if (!this.isInitSave)
			{
				this.isInitSave = true;
                StiExportMenuHelper.BuildExportMenu(this.viewerControl, this.menuReportSave, false);
			}

            StiExportMenuHelper.UpdateExportSettings(this.viewerControl, this.menuReportSave);
		}

		private void MenuReportSendEMail_SubmenuOpened(object sender, RoutedEventArgs e)
		{
			if (!this.isInitSendEmail)
			{
				this.isInitSendEmail = true;
                // The true argument builds the menu for sending by e-mail instead of saving to
                // file.
                StiExportMenuHelper.BuildExportMenu(this.viewerControl, this.menuReportSendEMail, true);
			}

            StiExportMenuHelper.UpdateExportSettings(this.viewerControl, this.menuReportSendEMail);
        }

        /// <summary>
        /// Setting StateRender raises StateRenderChanged, so subscribers learn that rendering has
        /// started.
        /// </summary>
        private void CompiledReport_BeginRender(object sender, EventArgs e)
		{
			this.StateRender = true;
		}

		/// <summary>
		/// Marks rendering as finished, then copies the connection string of each QuickBooks
		/// database in the rendered report into the same-named database of the designer report.
		/// This keeps the designer's report on the connection string the render ended with.
		/// </summary>
		private void CompiledReport_EndRender(object sender, EventArgs e)
		{
			this.StateRender = false;

			StiReport report = sender as StiReport;

			foreach (PriviVel database in report.Dictionary.Databases)
			{
				StiQuickBooksDatabase quickDb = database as StiQuickBooksDatabase;

				if (quickDb != null)
				{
					((StiSqlDatabase)this.designerControl.Report.Dictionary.Databases[quickDb.Name]).ConnectionString = quickDb.ConnectionString;
				}
			}
		}

		/// <summary>
		/// Runs on every Rendering event. Without a designer or report it does nothing.
		/// </summary>
		private void Report_Rendering(object sender, EventArgs e)
		{
			if (this.designerControl == null || this.designerControl.Report == null) return;

			// CompiledReport is preferred because both render paths render that object; the
			// designer report is the fallback.
			StiReport report = this.designerControl.Report.CompiledReport ?? this.designerControl.Report;

			this.TextInfo = report.StatusString;
        }
        #endregion
    }
}
