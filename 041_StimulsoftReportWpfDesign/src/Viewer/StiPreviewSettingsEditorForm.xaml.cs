/*
 * A WPF dialog where the user picks which parts of the report viewer appear in preview, and an
 * embedded viewer shows each choice as soon as it is made. The constructor compiles the report,
 * gives it to the embedded viewer, copies the report's preview-settings bit flags into a local
 * field and ticks one checkbox per set flag. Each checkbox click changes the matching viewer
 * property and flips the same bit in that field, but only once the locked flag has been cleared.
 * OK writes the collected flags and both preview modes back to the report. Toolbar alignment and
 * reverse edits instead go straight to the viewer control's report as soon as they change.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign.Viewer
{
    /// <summary>
    /// Interaction logic for StiPreviewSettingsEditorWindow.xaml
    /// </summary>
    public partial class StiPreviewSettingsEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Flag, if set than controls not set new member if value changing.
        /// </summary>
        private bool locked = true;

        /// <summary>
        /// Current report.
        /// </summary>
        StiReport report;

        /// <summary>
        /// Current preview settings.
        /// </summary>
        StiPreviewSettings settings;
        #endregion

        #region Methods
        /// <summary>
        /// Builds the dialog for one report. The order matters: the checkboxes are filled while
        /// locked is still true, and Localize must add the combo box items before the three mode
        /// properties at the end can select one of them.
        /// </summary>
        public StiPreviewSettingsEditorWindow(StiReport report)
        {
            InitializeComponent();

            this.report = report;

            // The report is compiled before the viewer control receives it, and the viewer's Close
            // event is hooked so that its own close button also closes this dialog.
            report.Compile();
            this.viewerControl.Report = report;
            this.viewerControl.Viewer.Close += Viewer_Close;
            // PreviewSettings is an int on the report, so it is cast to the flags enum. Every
            // later click edits only this local copy; the report itself changes only in
            // ButtonOk_Click.
            this.settings = (StiPreviewSettings)report.PreviewSettings;

            // Each box is checked when its flag bit is present. For example, if settings holds
            // Print, then settings & Print equals Print, which is above zero, so the box is
            // checked; if the bit is absent, the AND is zero and the box is unchecked.
            this.cbPrint.IsChecked = (settings & StiPreviewSettings.Print) > 0;
            this.cbOpen.IsChecked = (settings & StiPreviewSettings.Open) > 0;
            this.cbSave.IsChecked = (settings & StiPreviewSettings.Save) > 0;
            this.cbSendEMail.IsChecked = (settings & StiPreviewSettings.SendEMail) > 0;
            this.cbClose.IsChecked = (settings & StiPreviewSettings.Close) > 0;
            this.cbPageControl.IsChecked = (settings & StiPreviewSettings.PageControl) > 0;
            this.cbEditor.IsChecked = (settings & StiPreviewSettings.Editor) > 0;
            this.cbFind.IsChecked = (settings & StiPreviewSettings.Find) > 0;
            this.cbPageNew.IsChecked = (settings & StiPreviewSettings.PageNew) > 0;
            this.cbPageDelete.IsChecked = (settings & StiPreviewSettings.PageDelete) > 0;
            this.cbPageDesign.IsChecked = (settings & StiPreviewSettings.PageDesign) > 0;
            this.cbPageSize.IsChecked = (settings & StiPreviewSettings.PageSize) > 0;
            this.cbPageViewMode.IsChecked = (settings & StiPreviewSettings.ViewMode) > 0;
            this.cbVerScrollBar.IsChecked = (settings & StiPreviewSettings.VerScrollBar) > 0;
            this.cbHorScrollBar.IsChecked = (settings & StiPreviewSettings.HorScrollBar) > 0;
            this.cbZoom.IsChecked = (settings & StiPreviewSettings.Zoom) > 0;
            this.cbBookmarks.IsChecked = (settings & StiPreviewSettings.Bookmarks) > 0;
            this.cbParameters.IsChecked = (settings & StiPreviewSettings.Parameters) > 0;
            this.cbResources.IsChecked = (settings & StiPreviewSettings.Resources) > 0;
            this.cbThumbs.IsChecked = (settings & StiPreviewSettings.Thumbs) > 0;
            this.cbContextMenu.IsChecked = (settings & StiPreviewSettings.ContextMenu) > 0;
            this.cbStatusBar.IsChecked = (settings & StiPreviewSettings.StatusBar) > 0;
            this.cbToolbar.IsChecked = (settings & StiPreviewSettings.Toolbar) > 0;

            // The reverse option comes from the toolbar options rather than the flags. It is set
            // while locked is true, so the CheckedChanged handler below does not act on this
            // assignment.
            this.checkBoxReportToolbarReverse.IsChecked = report.PreviewToolBarOptions.ReportToolbarReverse;

            // Unlocking here, after every checkbox is set, means later clicks update both the
            // viewer and the flags.
            locked = false;
            // Restores the size and position saved in This_Closed by the matching SaveStateWindow
            // call.
            StiWindowHelper.LoadStateWindow(this, System.Drawing.Size.Empty, false);
            Localize();

            // These setters select an item by its text, so they work only once Localize has filled
            // the combo boxes.
            ReportPreviewMode = report.PreviewMode;
            HtmlPreviewMode = report.HtmlPreviewMode;
            ReportToolbarHorAlignment = report.PreviewToolBarOptions.ReportToolbarHorAlignment;
        }

        /// <summary>
        /// The captions come from Loc.GetEnum on every read. Both the combo box items and the
        /// getter comparisons use these same calls, which keeps them equal for the current
        /// language.
        /// </summary>
        private string LocHorAlignmentLeft => Loc.GetEnum("StiHorAlignmentLeft");
        private string LocHorAlignmentCenter => Loc.GetEnum("StiHorAlignmentCenter");
        private string LocHorAlignmentRight => Loc.GetEnum("StiHorAlignmentRight");

        private string LocPreviewModeStandard => Loc.GetEnum("StiPreviewModeStandard");
        private string LocPreviewModeDotMatrix => Loc.GetEnum("StiPreviewModeDotMatrix");
        private string LocPreviewModeStandardAndDotMatrix => Loc.GetEnum("StiPreviewModeStandardAndDotMatrix");

        /// <summary>
        /// Converts between the preview-mode enum and the localized caption selected in
        /// comboBoxPreviewMode.
        /// </summary>
        private StiPreviewMode ReportPreviewMode
        {
            get
            {
                // A selected item that is not a string, or no selection at all, becomes null here.
                // Null matches neither comparison, so it falls through to StandardAndDotMatrix.
                string selectedItem = this.comboBoxPreviewMode.SelectedItem as string;
                if (selectedItem == LocPreviewModeStandard) return StiPreviewMode.Standard;
                else if (selectedItem == LocPreviewModeDotMatrix) return StiPreviewMode.DotMatrix;
                else return StiPreviewMode.StandardAndDotMatrix;
            }
            set
            {
                // A value other than the three listed cases leaves the current selection
                // unchanged.
                switch (value)
                {
                    case StiPreviewMode.Standard: this.comboBoxPreviewMode.SelectedItem = LocPreviewModeStandard; break;
                    case StiPreviewMode.StandardAndDotMatrix: this.comboBoxPreviewMode.SelectedItem = LocPreviewModeStandardAndDotMatrix; break;
                    case StiPreviewMode.DotMatrix: this.comboBoxPreviewMode.SelectedItem = LocPreviewModeDotMatrix; break;
                }
            }
        }

        /// <summary>
        /// Unlike the other two combo boxes, this one holds the fixed strings "DIV" and "TABLE"
        /// rather than localized text.
        /// </summary>
        private StiHtmlPreviewMode HtmlPreviewMode
        {
            get
            {
                // Only an exact "DIV" gives Div; anything else, including no selection, gives
                // Table.
                if (this.comboBoxHtmlPreviewMode.SelectedItem?.ToString() == "DIV") return StiHtmlPreviewMode.Div;
                else return StiHtmlPreviewMode.Table;
            }
            set
            {
                switch (value)
                {
                    case StiHtmlPreviewMode.Div: this.comboBoxHtmlPreviewMode.SelectedItem = "DIV"; break;
                    case StiHtmlPreviewMode.Table: this.comboBoxHtmlPreviewMode.SelectedItem = "TABLE"; break;
                }
            }
        }

        /// <summary>
        /// Converts between the toolbar alignment and its localized caption. The getter returns
        /// Left or Center on a match and Right in every other case, including no selection.
        /// </summary>
        private StiHorAlignment ReportToolbarHorAlignment
        {
            get
            {
                if (this.comboBoxReportToolbarAlignment.SelectedItem?.ToString() == LocHorAlignmentLeft) return StiHorAlignment.Left;
                else if (this.comboBoxReportToolbarAlignment.SelectedItem?.ToString() == LocHorAlignmentCenter) return StiHorAlignment.Center;
                else return StiHorAlignment.Right;
            }
            set
            {
                // Any alignment outside Left, Center and Right leaves the combo box selection as
                // it is.
                switch (value)
                {
                    case StiHorAlignment.Left: this.comboBoxReportToolbarAlignment.SelectedItem = LocHorAlignmentLeft; break;
                    case StiHorAlignment.Center: this.comboBoxReportToolbarAlignment.SelectedItem = LocHorAlignmentCenter; break;
                    case StiHorAlignment.Right: this.comboBoxReportToolbarAlignment.SelectedItem = LocHorAlignmentRight; break;
                }
            }
        }

        /// <summary>
        /// Sets every caption from localization resources, then rebuilds the three combo boxes.
        /// Clearing their items drops any earlier selection, so this has to run before the mode
        /// properties are assigned.
        /// </summary>
        private void Localize()
        {
            this.Title = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "PreviewSettings"));

            this.labelPreviewMode.Text = Loc.GetMain("PreviewMode");
            this.labelHtmlPreviewMode.Text = Loc.GetMain("HtmlPreviewMode");
            this.labelDashboardToolbarAlignment.Text = Loc.Get("Gui", "cust_tab_toolbar_alignment");

            this.cbPageNew.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageNew"));
            this.cbPageDelete.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageDelete"));
            this.cbPageDesign.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageDesign"));
            this.cbPageSize.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageSize"));
            this.cbStatusBar.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "StatusBar"));
            this.cbZoom.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Zoom"));
            this.checkBoxReportToolbarReverse.Content = Loc.Get("Buttons", "Reverse");

            this.cbPrint.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Print"));
            this.cbOpen.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
            this.cbSave.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));
            this.cbBookmarks.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Bookmarks"));
            this.cbParameters.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Parameters"));
            this.cbResources.Content = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Resources"));
            this.cbThumbs.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Thumbnails"));

            this.cbClose.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Close"));
            this.cbSendEMail.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "SendEMail"));
            this.cbFind.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Find"));
            this.cbEditor.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Editor"));
            this.cbPageControl.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageControl"));
            this.cbPageViewMode.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "ViewMode"));
            this.cbHorScrollBar.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "HorScrollBar"));
            this.cbVerScrollBar.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "VerScrollBar"));
            this.cbToolbar.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Toolbar"));
            this.cbContextMenu.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "ContextMenu"));


            // BeginInit and EndInit bracket each rebuild of the items. The order of the Add calls
            // is only the display order, because the getters compare by text and not by index.
            comboBoxReportToolbarAlignment.BeginInit();
            this.comboBoxReportToolbarAlignment.Items.Clear();
            this.comboBoxReportToolbarAlignment.Items.Add(LocHorAlignmentLeft);
            this.comboBoxReportToolbarAlignment.Items.Add(LocHorAlignmentCenter);
            this.comboBoxReportToolbarAlignment.Items.Add(LocHorAlignmentRight);
            comboBoxReportToolbarAlignment.EndInit();

            comboBoxPreviewMode.BeginInit();
            this.comboBoxPreviewMode.Items.Clear();
            this.comboBoxPreviewMode.Items.Add(LocPreviewModeStandard);
            this.comboBoxPreviewMode.Items.Add(LocPreviewModeStandardAndDotMatrix);
            this.comboBoxPreviewMode.Items.Add(LocPreviewModeDotMatrix);
            comboBoxPreviewMode.EndInit();

            comboBoxHtmlPreviewMode.BeginInit();
            this.comboBoxHtmlPreviewMode.Items.Clear();
            this.comboBoxHtmlPreviewMode.Items.Add("DIV");
            this.comboBoxHtmlPreviewMode.Items.Add("TABLE");
            comboBoxHtmlPreviewMode.EndInit();

            this.btOk.Content = StiHint.CreateHint(StiLocalization.Get("Buttons", "Ok"));
            this.btCancel.Content = StiHint.CreateHint(StiLocalization.Get("Buttons", "Cancel"));
        }

        /// <summary>
        /// Runs however the window closes (OK, Escape or the viewer's close button) and stores the
        /// window state for the next LoadStateWindow.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            //save state of window
            StiWindowHelper.SaveStateWindow(this, System.Drawing.Size.Empty);
        }

        /// <summary>
        /// Escape is marked handled and closes the window without setting DialogResult, so
        /// ButtonOk_Click never runs and the flags and modes are not written.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Copies the accumulated flags and the two preview modes into the report. Toolbar
        /// alignment and reverse are not written here; their handlers already set them on the
        /// viewer control's report.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // The cast turns the enum back into the int that the report property stores.
            report.PreviewSettings = (int)settings;

            report.PreviewMode = ReportPreviewMode;
            report.HtmlPreviewMode = HtmlPreviewMode;

            // Setting DialogResult to true closes a window shown with ShowDialog and reports
            // acceptance to the caller.
            this.DialogResult = true;
        }

        /// <summary>
        /// Every checkbox handler follows this pattern. The viewer property follows the box's new
        /// state, and XOR flips the flag bit, which stays in step only because each click toggles
        /// the box exactly once. Example: Bookmarks is set and the box is checked; a click unchecks
        /// it, the viewer hides bookmarks, and XOR clears the bit.
        /// </summary>
        private void cbBookmarks_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowBookmarks = this.cbBookmarks.IsChecked.Value;
                // XOR flips the bit rather than setting it from IsChecked, so each click adds or
                // removes Bookmarks from settings.
                settings ^= StiPreviewSettings.Bookmarks;
            }
        }

        private void cbParameters_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowParameters = this.cbParameters.IsChecked.Value;
                settings ^= StiPreviewSettings.Parameters;
            }
        }

        private void cbResources_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowResources = this.cbResources.IsChecked.Value;
                settings ^= StiPreviewSettings.Resources;
            }
        }

        private void cbThumbs_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowThumbnails = this.cbThumbs.IsChecked.Value;
                settings ^= StiPreviewSettings.Thumbs;
            }
        }

        /// <summary>
        /// The toolbar is switched between Visible and Hidden instead of being toggled with a bool.
        /// Hidden keeps the toolbar's layout space in WPF.
        /// </summary>
        private void cbToolbar_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.MainToolBarVisibility = this.cbToolbar.IsChecked.Value ? Visibility.Visible : Visibility.Hidden;
                settings ^= StiPreviewSettings.Toolbar;
            }
        }

        private void cbVerScrollBar_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowVertScrollBar = this.cbVerScrollBar.IsChecked.Value;
                settings ^= StiPreviewSettings.VerScrollBar;
            }
        }

        private void cbHorScrollBar_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowHorScrollBar = this.cbHorScrollBar.IsChecked.Value;
                settings ^= StiPreviewSettings.HorScrollBar;
            }
        }

        private void cbContextMenu_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowContextMenu = this.cbContextMenu.IsChecked.Value;
                settings ^= StiPreviewSettings.ContextMenu;
            }
        }

        private void cbPrint_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowReportPrint = this.cbPrint.IsChecked.Value;
                settings ^= StiPreviewSettings.Print;
            }
        }

        private void cbOpen_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowReportOpen = this.cbOpen.IsChecked.Value;
                settings ^= StiPreviewSettings.Open;
            }
        }

        private void cbSave_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowReportSave = this.cbSave.IsChecked.Value;
                settings ^= StiPreviewSettings.Save;
            }
        }

        private void cbPageNew_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowPageNew = this.cbPageNew.IsChecked.Value;
                settings ^= StiPreviewSettings.PageNew;
            }
        }

        private void cbPageDelete_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowPageDelete = this.cbPageDelete.IsChecked.Value;
                settings ^= StiPreviewSettings.PageDelete;
            }
        }

        private void cbPageDesign_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowPageDesign = this.cbPageDesign.IsChecked.Value;
                settings ^= StiPreviewSettings.PageDesign;
            }
        }

        private void cbEditor_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowToolEditor = this.cbEditor.IsChecked.Value;
                settings ^= StiPreviewSettings.Editor;
            }
        }

        private void cbFind_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowToolFind = this.cbFind.IsChecked.Value;
                settings ^= StiPreviewSettings.Find;
            }
        }

        private void cbZoom_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowZoom = this.cbZoom.IsChecked.Value;
                settings ^= StiPreviewSettings.Zoom;
            }
        }

        /// <summary>
        /// One PageControl flag drives all five navigation buttons (first, previous, go-to, next
        /// and last), so they are shown or hidden together.
        /// </summary>
        private void cbPageControl_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                if (this.cbPageControl.IsChecked.Value)
                {
                    this.viewerControl.Viewer.PageFirstVisibility = Visibility.Visible;
                    this.viewerControl.Viewer.PagePreviousVisibility = Visibility.Visible;
                    this.viewerControl.Viewer.PageGoToVisibility = Visibility.Visible;
                    this.viewerControl.Viewer.PageNextVisibility = Visibility.Visible;
                    this.viewerControl.Viewer.PageLastVisibility = Visibility.Visible;
                }
                else
                {
                    this.viewerControl.Viewer.PageFirstVisibility = Visibility.Hidden;
                    this.viewerControl.Viewer.PagePreviousVisibility = Visibility.Hidden;
                    this.viewerControl.Viewer.PageGoToVisibility = Visibility.Hidden;
                    this.viewerControl.Viewer.PageNextVisibility = Visibility.Hidden;
                    this.viewerControl.Viewer.PageLastVisibility = Visibility.Hidden;
                }
                // The bit is flipped once after both branches, because either branch is one click
                // on the single checkbox.
                settings ^= StiPreviewSettings.PageControl;
            }
        }

        private void cbSendEMail_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowReportSendEMail = this.cbSendEMail.IsChecked.Value;
                settings ^= StiPreviewSettings.SendEMail;
            }
        }

        /// <summary>
        /// One ViewMode flag controls all three view-mode buttons (continuous, multiple pages and
        /// single page), and each of them takes the same checkbox value.
        /// </summary>
        private void cbPageViewMode_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowViewModeContinuous = this.cbPageViewMode.IsChecked.Value;
                this.viewerControl.Viewer.ShowViewModeMultiplePages = this.cbPageViewMode.IsChecked.Value;
                this.viewerControl.Viewer.ShowViewModeSinglePage = this.cbPageViewMode.IsChecked.Value;
                settings ^= StiPreviewSettings.ViewMode;
            }
        }

        private void cbPageSize_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowPageSize = this.cbPageSize.IsChecked.Value;
                settings ^= StiPreviewSettings.PageSize;
            }
        }

        private void cbStatusBar_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowStatusBar = this.cbStatusBar.IsChecked.Value;
                settings ^= StiPreviewSettings.StatusBar;
            }
        }

        private void cbClose_Click(object sender, RoutedEventArgs e)
        {
            if (!locked)
            {
                this.viewerControl.Viewer.ShowClose = this.cbClose.IsChecked.Value;
                settings ^= StiPreviewSettings.Close;
            }
        }

        /// <summary>
        /// Closes the dialog when the embedded viewer raises Close. DialogResult is left unset, so
        /// the flags and modes stay unwritten, just as with Escape.
        /// </summary>
        private void Viewer_Close(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes the chosen alignment to the viewer control's report as soon as the selection
        /// changes, and InitializeToolBarOptions then rebuilds the viewer toolbar. The value stays
        /// set whether or not the dialog ends with OK.
        /// </summary>
        private void ComboBoxReportToolbarAlignment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!locked)
            {
                // The getter maps the current caption back to an alignment, so any selection other
                // than Left or Center is stored as Right.
                viewerControl.Report.PreviewToolBarOptions.ReportToolbarHorAlignment = this.ReportToolbarHorAlignment;
                viewerControl.InitializeToolBarOptions();
            }
        }

        /// <summary>
        /// Writes the reverse option straight to the viewer control's report and rebuilds the
        /// toolbar, as the alignment handler does.
        /// </summary>
        private void CheckBoxReportToolbarReverse_CheckedChanged(object sender, EventArgs e)
        {
            if (!locked)
            {
                // An indeterminate (null) check state counts as false.
                viewerControl.Report.PreviewToolBarOptions.ReportToolbarReverse = this.checkBoxReportToolbarReverse.IsChecked ?? false;
                viewerControl.InitializeToolBarOptions();
            }
        }
        #endregion
    }
}
