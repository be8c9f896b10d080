/*
 * Builds and maintains the designer's standard toolbar, which holds report file actions, page
 * actions, undo and redo, clipboard commands, select all, and the grid, header and ruler view
 * toggles. Init reads the shared StiOptions standard-toolbar flags to decide which buttons to
 * create, docks the toolbar, attaches localized tooltips and then subscribes Refresh to the
 * designer's RefreshDesigner event. On each refresh the enabled and checked state of the buttons
 * is recomputed from the loaded report, the selection, the clipboard, the undo history and the
 * selected designer tab. Click handlers do no editing themselves: each looks up the designer's
 * StiWpfMainMenuService and calls its matching Invoke method. A button whose option was off stays
 * null, so RefreshObject, RefreshReportOptions and the tooltip code check each button for null
 * before use.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Help;
using Stimulsoft.Report;
using Localization = Stimulsoft.Base.Localization;


namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Designer, Report, ToolBar, CreateToolbar, Add and the separator and docking helpers are used
    /// here but not declared, so they come from StiWpfToolbarService. This class supplies the
    /// concrete buttons, their enable and check rules, and the click routing.
    /// </summary>
    public class StiWpfStandardToolbarService : StiWpfToolbarService
	{
        #region Fields
        /// <summary>
        /// Plain buttons for file, page, edit and clipboard commands. Each stays null when its Show
        /// option was false during Init, or when the designer has no toolbars, because Init then
        /// returns before creating anything.
        /// </summary>
        private StiButton3 tbReportNew;
        private StiButton3 tbReportOpen;
        private StiButton3 tbReportSave;
        /// <summary>
        /// Also stays null when the designer has no viewer, because Init adds preview only when
        /// IsViewerPresent is true.
        /// </summary>
        private StiButton3 tbReportPreview;
        private StiButton3 tbPageNew;
        private StiButton3 tbFormNew;
        private StiButton3 tbPageDelete;
        private StiButton3 tbPageSetup;
        private StiButton3 tbUndo;
        private StiButton3 tbRedo;
        private StiButton3 tbCut;
        private StiButton3 tbCopy;
        private StiButton3 tbPaste;
        private StiButton3 tbDelete;
        private StiButton3 tbSelectAll;
        /// <summary>
        /// Toggle buttons whose IsChecked is copied from the report's Info view settings by
        /// RefreshReportOptions on every refresh.
        /// </summary>
        private StiToggleButton4 tbShowGrid;
        private StiToggleButton4 tbShowAlignToGrid;
        private StiToggleButton4 tbShowHeaders;
        private StiToggleButton4 tbShowRulers;
        /// <summary>
        /// Init in this class creates neither tbShowOrder nor tbQuickInfo, and every read of these
        /// two fields in this class sits behind a null check.
        /// </summary>
        private StiToggleButton4 tbShowOrder;
        private StiToggleButton4 tbQuickInfo;
        #endregion

	    #region Properties
		/// <summary>
		/// The localized toolbar title is looked up on every read, so it follows whichever culture
		/// StiLocalization currently has loaded.
		/// </summary>
		public override string ServiceName
		{
			get
			{
				return Localization.StiLocalization.Get("Toolbars", "ToolbarStandard");
			}
		}

        public override int Position
        {
            get
            {
                return 1;
            }
        }

        public override int DefaultDockLine
        {
            get
            {
                return 0;
            }
        }

	    /// <summary>
	    /// Direct pass-through to the cut button's IsEnabled. The button must exist: with ShowCut
	    /// off, or before Init, the field is null and access throws NullReferenceException. The
	    /// next designer refresh may overwrite a value set here, because RefreshObject recomputes
	    /// the same flag.
	    /// </summary>
	    public bool CutButtonEnabled
        {
            get
            {
                return tbCut.IsEnabled;
            }
            set
            {
                tbCut.IsEnabled = value;
	        }
        }

	    /// <summary>
	    /// Same pass-through and null precondition as CutButtonEnabled, applied to the copy button,
	    /// which exists only when ShowCopy was true at Init.
	    /// </summary>
	    public bool CopyButtonEnabled
        {
            get
            {
                return tbCopy.IsEnabled;
            }
            set
            {
                tbCopy.IsEnabled = value;
	        }
        }

	    /// <summary>
	    /// Same pass-through for paste. RefreshObject resets this flag from the clipboard contents
	    /// on each refresh.
	    /// </summary>
	    public bool PasteButtonEnabled
        {
            get
            {
                return tbPaste.IsEnabled;
            }
            set
            {
                tbPaste.IsEnabled = value;
	        }
        }

	    /// <summary>
	    /// Same pass-through for delete. RefreshObject resets this flag from the selection count on
	    /// each refresh.
	    /// </summary>
	    public bool DeleteButtonEnabled
        {
            get
            {
                return tbDelete.IsEnabled;
            }
            set
            {
                tbDelete.IsEnabled = value;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Event handler for refreshing the design area.
        /// </summary>
        private void Refresh(object sender, EventArgs e)
        {
            // Returns early when the designer has no toolbars, matching the early return in Init,
            // so no button field is touched.
            if (!this.Designer.IsToolBarsPresent) return;

            // Object, clipboard, undo and view-toggle state and the page buttons are recomputed
            // only while the toolbar is visible. The file and quick-info buttons below are updated
            // whether or not it is visible.
            if (ToolBar.Visibility == Visibility.Visible)
            {
                RefreshObject();
                RefreshReportOptions();

                if (tbPageDelete != null)
                {
                    // Page deletion needs more than one page. For example, a report with one page
                    // disables the button and a report with three pages enables it. A missing
                    // report short-circuits to false before Pages is read.
                    tbPageDelete.IsEnabled = Report != null && Report.Pages.Count > 1;
                }

                // Guarded by the option rather than by a null check. tbPageSetup exists only when
                // ShowPageSetup was true at Init, so the option and the button must agree.
                if (ShowPageSetup)
                {
                    // With no report, or when the current page is a form (IStiForm), the
                    // page-setup button is disabled. Any other page enables it.
                    if (Report == null || Designer.Report.GetCurrentPage() is IStiForm)
                    {
                        tbPageSetup.IsEnabled = false;
                    }
                    else
                    {
                        tbPageSetup.IsEnabled = true;
                    }
                }
            }

            // Quick info depends only on a report being loaded.
            if (tbQuickInfo != null)
                tbQuickInfo.IsEnabled = Report != null;

            // Open stays available with no report loaded and is disabled only while the loaded
            // report is in page-designer mode. New at the end of this method follows the same
            // rule.
            if (tbReportOpen != null)
                tbReportOpen.IsEnabled = Report == null || !Report.IsPageDesigner;

            // Save, preview, new page and new form need a loaded report that is not in
            // page-designer mode. For example, a null Report yields false through the
            // short-circuit before IsPageDesigner is read.
            if (tbReportSave != null)
                tbReportSave.IsEnabled = Report != null && !Report.IsPageDesigner;

            if (tbReportPreview != null)
                tbReportPreview.IsEnabled = Report != null && !Report.IsPageDesigner;

            if (tbPageNew != null)
                tbPageNew.IsEnabled = Report != null && !Report.IsPageDesigner;

            if (tbFormNew != null)
                tbFormNew.IsEnabled = Report != null && !Report.IsPageDesigner;

            if (tbReportNew != null)
                tbReportNew.IsEnabled = Report == null || !Report.IsPageDesigner;
        }

	    /// <summary>
        /// Refreshes the status of elements responsible for objects.
        /// </summary>
        public virtual void RefreshObject()
        {
            // A tab at or past PageCodeIndex, or no loaded report, disables all five editing
            // buttons. For example, with PageCodeIndex 1, tab 0 with a report takes the else
            // branch, while tab 1 or tab 2 takes this branch.
            if (Designer.tabControlDesigner.SelectedIndex >= Designer.PageCodeIndex || this.Report == null)
            {
                if (tbCut != null)
                {
                    // Every button in this method is written only when its current state differs
                    // from the target state.
                    if (tbCut.IsEnabled)
                    {
                        tbCut.IsEnabled = false;
                    }
                }
                if (tbCopy != null)
                {
                    if (tbCopy.IsEnabled)
                    {
                        tbCopy.IsEnabled = false;
                    }
                }
                if (tbPaste != null)
                {
                    if (tbPaste.IsEnabled)
                    {
                        tbPaste.IsEnabled = false;
                    }
                }
                if (tbDelete != null)
                {
                    if (tbDelete.IsEnabled)
                    {
                        tbDelete.IsEnabled = false;
                    }
                }
                if (tbSelectAll != null)
                {
                    if (tbSelectAll.IsEnabled)
                    {
                        tbSelectAll.IsEnabled = false;
                    }
                }
            }
            else
            {
                // Paste follows only whether StiWpfClipboard currently returns content,
                // independent of the selection.
                if (StiWpfClipboard.Get() != null)
                {
                    if (tbPaste != null)
                    {
                        if (!tbPaste.IsEnabled)
                        {
                            tbPaste.IsEnabled = true;
                        }
                    }
                }
                else
                {
                    if (tbPaste != null)
                    {
                        if (tbPaste.IsEnabled)
                        {
                            tbPaste.IsEnabled = false;
                        }
                    }
                }
                // Cut, copy and delete need at least one selected component. An empty selection
                // disables all three together.
                if (Designer.SelectedComponentsOnPage.Count > 0)
                {
                    if (tbCut != null)
                    {
                        if (!tbCut.IsEnabled) tbCut.IsEnabled = true;
                    }
                    if (tbCopy != null)
                    {
                        if (!tbCopy.IsEnabled) tbCopy.IsEnabled = true;
                    }
                    if (tbDelete != null)
                    {
                        if (!tbDelete.IsEnabled) tbDelete.IsEnabled = true;
                    }
                }
                else
                {
                    if (tbCut != null)
                    {
                        if (tbCut.IsEnabled)
                        {
                            tbCut.IsEnabled = false;
                        }
                    }
                    if (tbCopy != null)
                    {
                        if (tbCopy.IsEnabled)
                        {
                            tbCopy.IsEnabled = false;
                        }
                    }
                    if (tbDelete != null)
                    {
                        if (tbDelete.IsEnabled)
                        {
                            tbDelete.IsEnabled = false;
                        }
                    }
                }

                // Select all needs at least one component on the current page, selected or not.
                if (Designer.ComponentsOnPage.Count > 0)
                {
                    if (tbSelectAll != null)
                    {
                        if (!tbSelectAll.IsEnabled)
                        {
                            tbSelectAll.IsEnabled = true;
                        }
                    }
                }
                else
                {
                    if (tbSelectAll != null)
                    {
                        if (tbSelectAll.IsEnabled)
                        {
                            tbSelectAll.IsEnabled = false;
                        }
                    }
                }
            }

            // Undo and redo use only the tab test, not the report test. On a design tab with a
            // null UndoRedo, both buttons keep whatever state they had.
            if (Designer.tabControlDesigner.SelectedIndex >= Designer.PageCodeIndex)
            {
                if (tbUndo != null)
                {
                    if (tbUndo.IsEnabled) tbUndo.IsEnabled = false;
                }
                if (tbRedo != null)
                {
                    if (tbRedo.IsEnabled) tbRedo.IsEnabled = false;
                }
            }
            else if (Designer.UndoRedo != null)
            {
                if (tbUndo != null)
                {
                    // The enabled state is copied from CanUndo and CanRedo, again written only
                    // when it differs.
                    if (tbUndo.IsEnabled != Designer.UndoRedo.CanUndo) tbUndo.IsEnabled = Designer.UndoRedo.CanUndo;
                }
                if (tbRedo != null)
                {
                    if (tbRedo.IsEnabled != Designer.UndoRedo.CanRedo) tbRedo.IsEnabled = Designer.UndoRedo.CanRedo;
                }

                // Tooltips are rebuilt only for enabled buttons. They format the localized menu
                // text with the pending action's text from UndoRedo, so a disabled button keeps
                // its last tooltip.
                if (tbUndo != null)
                {
                    if (tbUndo.IsEnabled)
                    {
                        tbUndo.ToolTip = StiHint.CreateHint(string.Format(Localization.StiLocalization.Get("MainMenu", "menuEditUndoText"), Designer.UndoRedo.UndoText));
                    }
                }
                if (tbRedo != null)
                {
                    if (tbRedo.IsEnabled)
                    {
                        tbRedo.ToolTip = StiHint.CreateHint(string.Format(Localization.StiLocalization.Get("MainMenu", "menuEditRedoText"), Designer.UndoRedo.RedoText));
                    }
                }
            }

            // Strips everything up to and including the last backslash. For example,
            // "folder\\Sales" becomes "Sales", and a name with no backslash is kept as it is.
            string reportName = Designer.ReportFileName;
            if (reportName.IndexOf("\\", System.StringComparison.InvariantCulture) != -1)
            {
                reportName = reportName.Substring(reportName.LastIndexOf("\\", System.StringComparison.InvariantCulture) + 1);
            }
        }

		/// <summary>
		/// Copies the report's view flags into the toggle buttons and enables them. With no report,
		/// the toggles are disabled but keep their last checked state.
		/// </summary>
		public virtual void RefreshReportOptions()
		{
			if (Report != null)
			{
				if (tbShowGrid != null)
				{
					// IsChecked is rewritten from Report.Info on each refresh, so after every
					// refresh a toggle shows the report's setting rather than its own last click
					// state.
					tbShowGrid.IsChecked = Report.Info.ShowGrid;
				}
				if (tbShowAlignToGrid != null)
				{
					tbShowAlignToGrid.IsChecked = Report.Info.AlignToGrid;
				}
                if (tbShowHeaders != null)
                {
                    tbShowHeaders.IsChecked = Report.Info.ShowHeaders;
                }
                if (tbShowRulers != null)
                {
                    tbShowRulers.IsChecked = Report.Info.ShowRulers;
                }

                if (tbShowOrder != null)
				{
					tbShowOrder.IsChecked = Report.Info.ShowOrder;
				}

                if (tbShowGrid != null)
                {
                    tbShowGrid.IsEnabled = true;
                }
                if (tbShowAlignToGrid != null)
                {
                    tbShowAlignToGrid.IsEnabled = true;
                }
                if (tbShowHeaders != null)
                {
                    tbShowHeaders.IsEnabled = true;
                }
                if (tbShowRulers != null)
                {
                    tbShowRulers.IsEnabled = true;
                }
                if (tbShowOrder != null)
                {
                    tbShowOrder.IsEnabled = true;
                }
            }
			else
			{
				if (tbShowGrid != null)
				{
					tbShowGrid.IsEnabled = false;
				}
				if (tbShowAlignToGrid != null)
				{
					tbShowAlignToGrid.IsEnabled = false;
				}
                if (tbShowHeaders != null)
                {
                    tbShowHeaders.IsEnabled = false;
                }
                if (tbShowRulers != null)
                {
                    tbShowRulers.IsEnabled = false;
                }
                if (tbShowOrder != null)
				{
					tbShowOrder.IsEnabled = false;
				}
			}
		}
        #endregion

        #region Events & properties    
        /// <summary>
        /// Each Show property reads and writes a static option under
        /// StiOptions.Designer.Toolbars.StandardToolbar, so the value is shared by every instance
        /// rather than stored per toolbar. Init reads these options when deciding which buttons to
        /// create, so changing one afterwards does not add or remove a button in this class.
        /// Browsable(false) hides the property from property grids, and DefaultValue(true) only
        /// declares the default; it does not set it.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowReportNew
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowReportNew;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowReportNew = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPageNew
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowPageNew;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowPageNew = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowFormNew
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowFormNew;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowFormNew = value;
            }
        }

        /// <summary>
        /// Controls the open button; when it is false, tbReportOpen stays null and Refresh skips
        /// it.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowReportOpen
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowReportOpen;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowReportOpen = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowReportSave
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowReportSave;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowReportSave = value;
            }
        }

        /// <summary>
        /// Controls the page-delete button; its enabled state is still governed by the page-count
        /// rule in Refresh.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPageDelete
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowPageDelete;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowPageDelete = value;
            }
        }

        /// <summary>
        /// Preview is created only when this is true and the designer also has a viewer.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowReportPreview
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowReportPreview;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowReportPreview = value;
            }
        }

        /// <summary>
        /// Unlike the other options, this one is also read on every refresh to decide whether
        /// tbPageSetup is updated. It must still match the value used at Init, or Refresh reaches a
        /// null button.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPageSetup
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowPageSetup;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowPageSetup = value;
            }
        }

        /// <summary>
        /// Undo and redo are separate options, so one of the pair can exist without the other;
        /// RefreshObject checks each for null independently.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowUndo
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowUndo;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowUndo = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowRedo
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowRedo;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowRedo = value;
            }
        }

        /// <summary>
        /// Cut, copy, paste and delete each have their own option, and RefreshObject handles any
        /// combination through per-button null checks.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCut
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowCut;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowCut = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCopy
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowCopy;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowCopy = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPaste
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowPaste;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowPaste = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDelete
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowDelete;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowDelete = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowSelectAll
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowSelectAll;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowSelectAll = value;
            }
        }

        /// <summary>
        /// The grid toggles are read at Init; RefreshReportOptions then updates whichever of them
        /// were created.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowShowGrid
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowShowGrid;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowShowGrid = value;
            }
        }

        /// <summary>
        /// Governs the toggle stored in tbShowAlignToGrid, whose click goes to tbAlignToGrid_Click.
        /// </summary>
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowAlignToGrid
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowAlignToGrid;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowAlignToGrid = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowShowHeaders
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowShowHeaders;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowShowHeaders = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowShowRulers
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowShowRulers;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowShowRulers = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowShowOrder
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowShowOrder;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowShowOrder = value;
            }
        }

        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowQuickInfo
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowQuickInfo;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowQuickInfo = value;
            }
        }
        
        [StiServiceParam]
        [Browsable(false)]
        [DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowClose
        {
            get
            {
                return StiOptions.Designer.Toolbars.StandardToolbar.ShowClose;
            }
            set
            {
                StiOptions.Designer.Toolbars.StandardToolbar.ShowClose = value;
            }
        }
        #endregion

        #region Methods.Events
        /// <summary>
        /// Resolves the main menu service for this designer on every click. If no service is found,
        /// the localized ServiceNotFound message is logged, shown as an error box, and the handler
        /// returns without acting. This handler shows its box with no owner window, while the
        /// handlers below pass the window that contains the designer.
        /// </summary>
        private void tbReportNew_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(message, MessageBoxImage.Error);
                return;
            }

            // The actual creation of a new report is done by the main menu service, so toolbar and
            // menu run the same command.
            service.InvokeReportNew();
        }

        /// <summary>
        /// Same lookup-and-delegate pattern as the other handlers; the error box is owned by the
        /// window found for the designer.
        /// </summary>
        private void tbPageNew_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokePageNew();
        }

        /// <summary>
        /// Delegates form creation to the main menu service; the button is enabled only for a
        /// loaded report that is not in page-designer mode.
        /// </summary>
        private void tbFormNew_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeFormNew();
        }

        /// <summary>
        /// Delegates opening to the main menu service; this button stays enabled even with no
        /// report loaded.
        /// </summary>
        private void tbReportOpen_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeReportOpen();
        }

        /// <summary>
        /// Delegates saving; Refresh disables the button with no report or in page-designer mode,
        /// and this handler does not recheck that.
        /// </summary>
        private void tbReportSave_Click(object sender, EventArgs e)
		{
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeReportSave();
        }

        /// <summary>
        /// The more-than-one-page rule is enforced only by the button's enabled state in Refresh;
        /// this handler delegates without checking the page count.
        /// </summary>
        private void tbPageDelete_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokePageDelete();
        }

        /// <summary>
        /// Delegates preview; the button exists only when the designer had a viewer at Init.
        /// </summary>
        private void tbReportPreview_Click(object sender, EventArgs e)
		{
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeReportPreview();
        }

        /// <summary>
        /// Delegates to InvokePageSetup; Refresh disables the button for form pages and for a
        /// missing report.
        /// </summary>
        private void tbPageSetup_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokePageSetup();
        }

        /// <summary>
        /// Delegates to InvokeUndo; the button's enabled state and tooltip come from RefreshObject,
        /// not from this handler.
        /// </summary>
        private void tbUndo_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeUndo();
        }

        /// <summary>
        /// Delegates to InvokeRedo; like undo, the button's enabled state and tooltip come from
        /// RefreshObject on the next refresh.
        /// </summary>
        private void tbRedo_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeRedo();
        }

        /// <summary>
        /// Delegates cut to the main menu service; the button is enabled only with a selection on a
        /// design tab.
        /// </summary>
        private void tbCut_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeCut();
        }

        /// <summary>
        /// Delegates copy; it shares the selection rule with cut and delete.
        /// </summary>
        private void tbCopy_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeCopy();
        }

        /// <summary>
        /// Delegates paste; the button is enabled only while StiWpfClipboard returns content.
        /// </summary>
        private void tbPaste_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokePaste();
        }

        /// <summary>
        /// Deletes the selected components through the main menu service, which is distinct from
        /// the page-delete handler above.
        /// </summary>
        private void tbDelete_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeDelete();
        }

        /// <summary>
        /// Delegates select all; the button is enabled only when the page has components.
        /// </summary>
        private void tbSelectAll_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeSelectAll();
        }

        /// <summary>
        /// Only delegates. The toggle's checked state is rewritten from Report.Info by
        /// RefreshReportOptions on the next refresh.
        /// </summary>
        private void tbShowGrid_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeShowGrid();
        }

        /// <summary>
        /// Wired in Init to the tbShowAlignToGrid toggle.
        /// </summary>
        private void tbAlignToGrid_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeAlignToGrid();
        }

        /// <summary>
        /// Delegates the header toggle; its checked state comes back from Report.Info.ShowHeaders.
        /// </summary>
        private void tbShowHeaders_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeShowHeaders();
        }

        /// <summary>
        /// Delegates the ruler toggle; its checked state comes back from Report.Info.ShowRulers.
        /// </summary>
        private void tbShowRulers_Click(object sender, EventArgs e)
        {
            StiWpfMainMenuService service = StiWpfMainMenuService.GetService(Designer);
            if (service == null)
            {
                string message = string.Format(Localization.StiLocalization.Get("Errors", "ServiceNotFound"), "StiWpfMainMenuService");
                StiLogService.Write(GetType(), message);
                StiMessageBox.Show(StiWindowHelper.FindWindow(Designer), message, MessageBoxImage.Error);
                return;
            }

            service.InvokeShowRulers();
        }

        /// <summary>
        /// Closes the window that contains the designer, with no service lookup, and does nothing
        /// when no such window is found. Init in this class never wires this handler to a button.
        /// </summary>
        private void tbClose_Click(object sender, EventArgs e)
        {
            Window parentWindow = StiWindowHelper.FindWindow(Designer);
            if (parentWindow != null)
            {
                parentWindow.Close();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Common function for getting instance of StiWpfStandardToolbarService.
        /// </summary>
        public static StiWpfStandardToolbarService GetService()
        {
            // Delegates to the overload with a null designer, which searches the global toolbar
            // list instead of a designer's services.
            return GetService(null);
        }

		/// <summary>
		/// With no designer, returns the first entry in StiWpfDesignerOptions.Toolbars whose type
		/// is exactly this class, so a subclass instance there does not match. With a designer, it
		/// takes the first registered StiWpfToolbarService that is this class or a subclass. Either
		/// branch returns null when nothing matches.
		/// </summary>
		public static StiWpfStandardToolbarService GetService(StiWpfDesignerControl designer)
		{
            if (designer == null)
            {
                return StiWpfDesignerOptions.Toolbars.FirstOrDefault(c =>
                 {
                     return c.GetType() == typeof(StiWpfStandardToolbarService);
                 }) as StiWpfStandardToolbarService;
            }
            else
            {
                return designer.Services.GetServices(typeof(StiWpfToolbarService))
                    .OfType<StiWpfStandardToolbarService>()
                    .FirstOrDefault();
            }
        }

        public override void Localize()
		{
		    // Skips all work when the culture has not changed since the last run. The culture name
		    // is recorded before base.Localize, so any nested call made during it would return at
		    // once.
		    if (loadedCultureName == StiLocalization.CultureName) return;
		    loadedCultureName = StiLocalization.CultureName;

		    base.Localize();


            // Tooltips are reapplied after the base localization so that every existing button
            // shows text in the new culture.
            LocalizeSuperToolTip();
		}

        /// <summary>
        /// Attaches localized designer tooltips to each created button. The file, page, undo, redo
        /// and select-all buttons pass a short key and no help link, while the clipboard and view
        /// buttons pass their menu key together with a help location from StiHelpProvider.
        /// </summary>
        private void LocalizeSuperToolTip()
        {
            if (tbReportNew != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbReportNew, ToolBar, StiLocalization.Get("MainMenu", "menuFileReportNew"), null, "ReportNew");
            }
            if (tbReportOpen != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbReportOpen, ToolBar, StiLocalization.Get("MainMenu", "menuFileReportOpen"), null, "ReportOpen");
            }
            if (tbReportSave != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbReportSave, ToolBar, StiLocalization.Get("MainMenu", "menuFileReportSave"), null, "ReportSave");
            }
            if (tbReportPreview != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbReportPreview, ToolBar, StiLocalization.Get("MainMenu", "menuFileReportPreview"), null, "ReportPreview");
            }
            if (tbPageNew != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbPageNew, ToolBar, StiLocalization.Get("MainMenu", "menuFilePageNew"), null, "PageNew");
            }
            if (tbFormNew != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbFormNew, ToolBar, StiLocalization.Get("MainMenu", "menuFileFormNew"), null, "FormNew");
            }
            if (tbPageDelete != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbPageDelete, ToolBar, StiLocalization.Get("MainMenu", "menuFilePageDelete"), null, "PageDelete");
            }
            if (tbPageSetup != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbPageSetup, ToolBar, StiLocalization.Get("MainMenu", "menuFilePageSetup"), null, "PageSetup");
            }
            if (tbUndo != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbUndo, ToolBar, StiLocalization.Get("MainMenu", "menuEditUndo"), null, "Undo");
            }
            if (tbRedo != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbRedo, ToolBar, StiLocalization.Get("MainMenu", "menuEditRedo"), null, "Redo");
            }
            if (tbSelectAll != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbSelectAll, ToolBar, StiLocalization.Get("MainMenu", "menuEditSelectAll"), null, "SelectAll");
            }

            // The clipboard buttons share one help location; the same variable is then reused for
            // the view-option group.
            string url = StiHelpProvider.Designer.RibbonTabHomeClipboard;
            if (tbCut != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbCut, ToolBar, StiLocalization.Get("MainMenu", "menuEditCut"), null, "menuEditCut", null, url);
            }
            if (tbCopy != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbCopy, ToolBar, StiLocalization.Get("MainMenu", "menuEditCopy"), null, "menuEditCopy", null, url);
            }
            if (tbPaste != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbPaste, ToolBar, StiLocalization.Get("MainMenu", "menuEditPaste"), null, "menuEditPaste", null, url);
            }
            if (tbDelete != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbDelete, ToolBar, StiLocalization.Get("MainMenu", "menuEditDelete"), null, "menuEditDelete", null, url);
            }

            // All view toggles, including order and quick info when present, point to the page
            // viewing-options help location.
            url = StiHelpProvider.Designer.RibbonTabPageViewingOptions;
            if (tbShowGrid != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbShowGrid, ToolBar, StiLocalization.Get("MainMenu", "menuViewShowGrid"), null, "menuViewShowGrid", null, url);
            }
            if (tbShowAlignToGrid != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbShowAlignToGrid, ToolBar, StiLocalization.Get("MainMenu", "menuViewAlignToGrid"), null, "menuViewAlignToGrid", null, url);
            }
            if (tbShowHeaders != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbShowHeaders, ToolBar, StiLocalization.Get("MainMenu", "menuViewShowHeaders"), null, "menuViewShowHeaders", null, url);
            }
            if (tbShowOrder != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbShowOrder, ToolBar, StiLocalization.Get("MainMenu", "menuViewShowOrder"), null, "menuViewShowOrder", null, url);
            }
            if (tbQuickInfo != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbQuickInfo, ToolBar, StiLocalization.Get("MainMenu", "menuViewQuickInfo"), null, "menuViewQuickInfo", null, url);
            }
            if (tbShowRulers != null)
            {
                Designer.ToolTipService.SetDesignerToolTip(tbShowRulers, ToolBar, StiLocalization.Get("MainMenu", "menuViewShowRulers"), null, "menuViewShowRulers", null, url);
            }
        }

        /// <summary>
        /// Order matters here. Designer is read only after base.Init has received the designer, the
        /// toolbar is created before Add places buttons on it, buttons exist before Localize
        /// attaches tooltips, and Refresh is subscribed last so it never runs on a half-built
        /// toolbar.
        /// </summary>
        public override void Init(StiWpfDesignerControl designer)
		{
            base.Init(designer);
			// Without toolbars nothing is built and Refresh is never subscribed, so every button
			// field stays null.
			if (!Designer.IsToolBarsPresent)
                return;
		    CreateToolbar();

            if (ShowReportNew)
            {
                // Add receives the field by reference and the next line dereferences it, so Add is
                // relied on to store the created button in that field.
                Add(ref tbReportNew, StiControlsWpfImages.Toolbox.Report(), null, tbReportNew_Click);
                tbReportNew.Name = nameof(tbReportNew);
            }
            if (ShowReportOpen)
            {
                Add(ref tbReportOpen, StiControlsWpfImages.Actions.OpenFile(), null, tbReportOpen_Click);
                tbReportOpen.Name = nameof(tbReportOpen);
            }
            if (ShowReportSave)
            {
                Add(ref tbReportSave, StiControlsWpfImages.Actions.SaveFile(), null, tbReportSave_Click);
                tbReportSave.Name = nameof(tbReportSave);
            }

            // Preview needs both its option and a viewer in the designer; otherwise
            // tbReportPreview stays null.
            if (ShowReportPreview && designer.IsViewerPresent)
            {
                Add(ref tbReportPreview, Images.StiDesignerWpfImages.Actions.Preview(), null, tbReportPreview_Click);
                tbReportPreview.Name = nameof(tbReportPreview);
            }

			// Separators are added unconditionally, so a group whose options are all false still
			// leaves its separator on the toolbar.
			AddToolButtonSeparator();

            if (ShowPageNew)
            {
                Add(ref tbPageNew, Images.StiDesignerWpfImages.Actions.NewPage(), null, tbPageNew_Click);
                tbPageNew.Name = nameof(tbPageNew);
            }
            if (ShowFormNew)
            {
                Add(ref tbFormNew, Images.StiDesignerWpfImages.Actions.NewForm(), null, tbFormNew_Click);
                tbFormNew.Name = nameof(tbFormNew);
            }

            if (ShowPageDelete)
            {
                Add(ref tbPageDelete, StiControlsWpfImages.Actions.Remove(), null, tbPageDelete_Click);
                tbPageDelete.Name = nameof(tbPageDelete);
            }
            if (ShowPageSetup)
            {
                Add(ref tbPageSetup, Images.StiDesignerWpfImages.Actions.Properties(), null, tbPageSetup_Click);
                tbPageSetup.Name = nameof(tbPageSetup);
            }

			AddToolButtonSeparator();
			
			if (ShowUndo)
			{
                Add(ref tbUndo, Images.StiDesignerWpfImages.Editor.Undo(), null, tbUndo_Click);
                tbUndo.Name = nameof(tbUndo);
            }
            if (ShowRedo)
            {
                Add(ref tbRedo, Images.StiDesignerWpfImages.Editor.Redo(), null, tbRedo_Click);
                tbRedo.Name = nameof(tbRedo);
            }

			AddToolButtonSeparator();

            if (ShowCut)
            {
                Add(ref tbCut, StiControlsWpfImages.Editor.ClipboardCut(), null, tbCut_Click);
                tbCut.Name = nameof(tbCut);
            }
            if (ShowCopy)
            {
                Add(ref tbCopy, StiControlsWpfImages.Editor.ClipboardCopy(), null, tbCopy_Click);
                tbCopy.Name = nameof(tbCopy);
            }
            if (ShowPaste)
            {
                Add(ref tbPaste, StiControlsWpfImages.Editor.ClipboardPaste(), null, tbPaste_Click);
                tbPaste.Name = nameof(tbPaste);
            }
            if (ShowDelete)
            {
                Add(ref tbDelete, StiControlsWpfImages.Actions.Remove(), null, tbDelete_Click);
                tbDelete.Name = nameof(tbDelete);
            }
			
			AddToolButtonSeparator();

            if (ShowSelectAll)
            {
                Add(ref tbSelectAll, Images.StiDesignerWpfImages.Editor.SelectAll(), null, tbSelectAll_Click);
                tbSelectAll.Name = nameof(tbSelectAll);
            }

			AddToolButtonSeparator();

            // The view toggles are created as StiToggleButton4 through the same Add call, based on
            // the field type passed by reference.
            if (ShowShowGrid)
            {
                Add(ref tbShowGrid, Images.StiDesignerWpfImages.Editor.ShowGrid(), null, tbShowGrid_Click);
                tbShowGrid.Name = nameof(tbShowGrid);
            }
            if (ShowAlignToGrid)
            {
                Add(ref tbShowAlignToGrid, Images.StiDesignerWpfImages.Editor.SwitchAlignToGrid(), null, tbAlignToGrid_Click);
                tbShowAlignToGrid.Name = nameof(tbShowAlignToGrid);
            }
            if (ShowShowHeaders)
            {
                Add(ref tbShowHeaders, Images.StiDesignerWpfImages.Editor.ShowHeaders(), null, tbShowHeaders_Click);
                tbShowHeaders.Name = nameof(tbShowHeaders);
            }
            if (ShowShowRulers)
            {
                Add(ref tbShowRulers, Images.StiDesignerWpfImages.Editor.ShowRulers(), null, tbShowRulers_Click);
                tbShowRulers.Name = nameof(tbShowRulers);
            }

            // Docking happens only after all buttons have been added.
            AddToolbarToDockSite();
				
			// Localize sets the tooltips now that the buttons exist; on later culture changes only
			// a differing culture name triggers it again.
			Localize();

            // From here on every RefreshDesigner event runs Refresh, which recomputes button
            // states against the current report.
            designer.RefreshDesigner += Refresh;
        }

        public override void Dispose()
		{
            // Base disposal runs first, then the button references are cleared. After that,
            // RefreshObject, RefreshReportOptions and the tooltip code skip each button through
            // their null checks.
            base.Dispose();

            tbReportNew = null;
            tbReportOpen = null;
            tbReportSave = null;
            tbReportPreview = null;

            tbPageNew = null;
            tbFormNew = null;
            tbPageDelete = null;
            tbPageSetup = null;

			tbUndo = null;
			tbRedo = null;

			tbCut = null;
			tbCopy = null;
			tbPaste = null;
			tbDelete = null;

			tbSelectAll = null;

			tbShowGrid = null;
            tbShowAlignToGrid = null;
			tbShowHeaders = null;
			tbShowRulers = null;
			tbShowOrder = null;
			tbQuickInfo = null;
        }
        #endregion
	}
}
