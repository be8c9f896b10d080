/*
 * Shows a report's viewer options as checkboxes and combo boxes beside a live viewer, so each
 * change is previewed as it is made. The constructor compiles the report and hands it to the
 * embedded viewer. It then copies the report's PreviewSettings flags into the checkboxes while
 * `locked` mutes the handlers, and finally fills and selects the combo boxes. Each checkbox click
 * updates the live viewer and toggles the matching bit in the working `settings` copy. OK writes
 * that copy, the preview mode and the HTML preview mode back to the report. Closed undoes the one
 * change, the Help bit, that is applied to the viewer's report before OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Annotations;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Viewer;

namespace ObtaFen.Viewer
{
    /// <summary>
    /// Interaction logic for StiPreviewSettingsEditorWindow.xaml
    /// </summary>
    public partial class StiPreviewSettingsEditorWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        /// <summary>
        /// Report being edited; OK writes the chosen values into it, and Closed may restore its
        /// Help bit.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Guard flag checked first by every handler; while true, handlers return without touching
        /// the viewer, the report or `settings`, so loading initial values is not treated as user
        /// edits.
        /// </summary>
        private bool locked;

        /// <summary>
        /// Working copy of the report's PreviewSettings as flags; each checkbox click XORs its bit,
        /// and the report only receives it in ButtonOk_Click, so cancelling discards these edits.
        /// </summary>
        private StiPreviewSettings settings;

        /// <summary>
        /// True when the Help bit on the preview's report differs from its value at opening.
        /// </summary>
        private bool helpToggled;
        #endregion

        #region Loc
        /// <summary>
        /// Localized display texts serve both as combo box items and as the values the getters
        /// compare against, so Localize must add exactly these strings for the mapping to work.
        /// </summary>
        private string LocHorAlignmentLeft => Loc.GetEnum("StiHorAlignmentLeft");
        private string LocHorAlignmentCenter => Loc.GetEnum("StiHorAlignmentCenter");
        private string LocHorAlignmentRight => Loc.GetEnum("StiHorAlignmentRight");

        /// <summary>
        /// Localize adds these in the order Standard, StandardAndDotMatrix, DotMatrix; the mapping
        /// below matches by text, so the order does not matter to it.
        /// </summary>
        private string LocPreviewModeStandard => Loc.GetEnum("StiPreviewModeStandard");
        private string LocPreviewModeDotMatrix => Loc.GetEnum("StiPreviewModeDotMatrix");
        private string LocPreviewModeStandardAndDotMatrix => Loc.GetEnum("StiPreviewModeStandardAndDotMatrix");

        /// <summary>
        /// Maps the combo box's selected text to a preview mode and back; StandardAndDotMatrix is
        /// the fallback whenever the selection is neither the Standard nor the DotMatrix text,
        /// including when nothing is selected.
        /// </summary>
        private StiPreviewMode ReportPreviewMode
        {
            get
            {
                if (this.comboBoxPreviewMode.SelectedItem as string == LocPreviewModeStandard)
                {
                    return StiPreviewMode.Standard;
                }
                else
                {
                    if (this.comboBoxPreviewMode.SelectedItem as string == LocPreviewModeDotMatrix)
                    {
                        return StiPreviewMode.DotMatrix;
                    }

                    return StiPreviewMode.StandardAndDotMatrix;
                }
            }

            set
            {
                // A value outside the three handled cases leaves the current selection unchanged.
                switch (value)
                {
                    case StiPreviewMode.Standard:
                        this.comboBoxPreviewMode.SelectedItem = LocPreviewModeStandard;
                        break;

                    case StiPreviewMode.DotMatrix:
                        this.comboBoxPreviewMode.SelectedItem = LocPreviewModeDotMatrix;
                        break;

                    case StiPreviewMode.StandardAndDotMatrix:
                        this.comboBoxPreviewMode.SelectedItem = LocPreviewModeStandardAndDotMatrix;
                        break;
                }
            }
        }
        /// <summary>
        /// Only the literal text "DIV" maps to Div; any other selection, including none, reads as
        /// Table.
        /// </summary>
        private StiHtmlPreviewMode HtmlPreviewMode
        {
            get
            {
                if (this.comboBoxHtmlPreviewMode.SelectedItem?.ToString() == "DIV")
                {
                    return StiHtmlPreviewMode.Div;
                }
                return StiHtmlPreviewMode.Table;
            }
            set
            {
                switch (value)
                {
                    case StiHtmlPreviewMode.Div:
                        this.comboBoxHtmlPreviewMode.SelectedItem = "DIV";
                        break;

                    case StiHtmlPreviewMode.Table:
                        this.comboBoxHtmlPreviewMode.SelectedItem = "TABLE";
                        break;
                }
            }
        }
        /// <summary>
        /// Getter falls back to Right for any selection other than the Left or Center text,
        /// including no selection.
        /// </summary>
        private StiHorAlignment ReportToolbarHorAlignment
        {
            get
            {
                if (this.comboBoxReportToolbarAlignment.SelectedItem?.ToString() == LocHorAlignmentLeft)
                {
                    return StiHorAlignment.Left;
                }
                else if (this.comboBoxReportToolbarAlignment.SelectedItem?.ToString() == LocHorAlignmentCenter)
                {
                    return StiHorAlignment.Center;
                }
                return StiHorAlignment.Right;
            }

            set
            {
                // Values other than Left, Center and Right leave the selection as it was.
                switch (value)
                {
                    case StiHorAlignment.Left:
                        this.comboBoxReportToolbarAlignment.SelectedItem = LocHorAlignmentLeft;
                        break;

                    case StiHorAlignment.Center:
                        this.comboBoxReportToolbarAlignment.SelectedItem = LocHorAlignmentCenter;
                        break;

                    case StiHorAlignment.Right:
                        this.comboBoxReportToolbarAlignment.SelectedItem = LocHorAlignmentRight;
                        break;
                }
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets every caption from the localization tables and rebuilds the three combo boxes' item
        /// lists; because items are cleared and re-added, it must run before the constructor
        /// selects the current values by text.
        /// </summary>
        private void Localize()
        {
            Title = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "PreviewSettings"));
            this.labelPreviewMode.Text = Loc.GetMain("PreviewMode");
            this.labelHtmlPreviewMode.Text = Loc.GetMain("HtmlPreviewMode");
            this.labelDashboardToolbarAlignment.Text = Loc.Get("Gui", "cust_tab_toolbar_alignment");
            this.checkBoxPageNew.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageNew"));
            this.checkBoxPageDelete.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageDelete"));
            this.checkBoxPageDesign.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageDesign"));
            this.checkBoxPageSize.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageSize"));
            this.checkBoxStatusBar.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "StatusBar"));
            this.checkBoxZoom.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Zoom"));
            this.checkBoxPrint.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Print"));
            this.checkBoxOpen.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
            this.checkBoxSave.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));
            this.checkBoxBookmarks.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Bookmarks"));
            this.checkBoxParameters.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Parameters"));
            this.checkBoxResources.Content = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Resources"));
            this.checkBoxThumbs.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Thumbnails"));
            this.checkBoxClose.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Close"));
            this.checkBoxSendEMail.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "SendEMail"));
            this.checkBoxHelp.Content = Loc.GetCleaned("Buttons", "Help");
            this.checkBoxFind.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Find"));
            this.checkBoxEditor.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Editor"));
            this.checkBoxPageControl.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "PageControl"));
            this.checkBoxPageViewMode.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "ViewMode"));
            this.checkBoxReportToolbarReverse.Content = Loc.Get("Buttons", "Reverse");
            this.checkBoxHorScrollBar.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "HorScrollBar"));
            this.checkBoxVerScrollBar.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "VerScrollBar"));
            this.checkBoxToolbar.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Toolbar"));
            this.checkBoxSignature.Content = StiLocalization.Get("Components", "StiSignature");
            this.checkBoxContextMenu.Content = StiHint.CreateHint(StiLocalization.Get("FormViewer", "ContextMenu"));

            // Begin/EndInit bracket the clear-and-add so the combo box treats the rebuild as one
            // initialization step.
            this.comboBoxReportToolbarAlignment.BeginInit();
            this.comboBoxReportToolbarAlignment.Items.Clear();
            this.comboBoxReportToolbarAlignment.Items.Add(LocHorAlignmentLeft);
            this.comboBoxReportToolbarAlignment.Items.Add(LocHorAlignmentCenter);
            this.comboBoxReportToolbarAlignment.Items.Add(LocHorAlignmentRight);
            this.comboBoxReportToolbarAlignment.EndInit();

            this.comboBoxPreviewMode.BeginInit();
            this.comboBoxPreviewMode.Items.Clear();
            this.comboBoxPreviewMode.Items.Add(LocPreviewModeStandard);
            this.comboBoxPreviewMode.Items.Add(LocPreviewModeStandardAndDotMatrix);
            this.comboBoxPreviewMode.Items.Add(LocPreviewModeDotMatrix);
            this.comboBoxPreviewMode.EndInit();

            this.comboBoxHtmlPreviewMode.BeginInit();
            this.comboBoxHtmlPreviewMode.Items.Clear();
            this.comboBoxHtmlPreviewMode.Items.Add("DIV");
            this.comboBoxHtmlPreviewMode.Items.Add("TABLE");
            this.comboBoxHtmlPreviewMode.EndInit();

            this.buttonOk.Content = StiHint.CreateHint(StiLocalization.Get("Buttons", "Ok"));
            this.buttonCancel.Content = StiHint.CreateHint(StiLocalization.Get("Buttons", "Cancel"));
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Persists window size and position, then, when the dialog was not accepted, undoes the
        /// live Help change. For example, if Help was on and the user clicked it once then pressed
        /// Escape, helpToggled is true and the XOR sets the bit back. If they clicked twice,
        /// helpToggled is false and nothing is done.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, System.Drawing.Size.Empty);

            // OK assigns the whole `settings` value, Help bit included, so the restore is only
            // needed when DialogResult is not true.
            if (this.DialogResult != true && this.helpToggled)
                this.report.PreviewSettings ^= (int)StiPreviewSettings.Help;
        }

        /// <summary>
        /// Escape closes without setting DialogResult, so This_Closed treats it like Cancel and
        /// discards the checkbox edits.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape)
                return;

            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Commits the working flags and the two combo box modes to the report; the toolbar
        /// alignment and reverse options are not written here because their handlers already wrote
        /// them.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.report.PreviewSettings = (int)this.settings;
            this.report.PreviewMode = ReportPreviewMode;
            this.report.HtmlPreviewMode = HtmlPreviewMode;
            // In a window opened with ShowDialog, setting DialogResult closes it, which runs
            // This_Closed with DialogResult true.
            this.DialogResult = true;
        }

        /// <summary>
        /// Each checkbox handler follows the same pattern: show the new state on the live viewer,
        /// then XOR its flag. Each click flips IsChecked once, so the bit stays equal to the box.
        /// Example: if Bookmarks was set and the box is unchecked, ShowBookmarks becomes false and
        /// the XOR clears the bit.
        /// </summary>
        private void CheckBoxBookmarks_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowBookmarks = this.checkBoxBookmarks.IsChecked == true;
            this.settings ^= StiPreviewSettings.Bookmarks;
        }
        private void CheckBoxParameters_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowParameters = this.checkBoxParameters.IsChecked == true;
            this.settings ^= StiPreviewSettings.Parameters;
        }
        private void CheckBoxResources_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowResources = this.checkBoxResources.IsChecked == true;
            this.settings ^= StiPreviewSettings.Resources;
        }
        private void CheckBoxThumbs_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowThumbnails = this.checkBoxThumbs.IsChecked == true;
            this.settings ^= StiPreviewSettings.Thumbnails;
        }
        private void CheckBoxToolbar_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            // Hidden keeps the toolbar's layout space while not drawing it, unlike Collapsed.
            this.viewerControl.Viewer.MainToolBarVisibility = this.checkBoxToolbar.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
            this.settings ^= StiPreviewSettings.Toolbar;
        }
        private void CheckBoxSignature_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            // Signature uses a Visibility property like Toolbar, so unchecked maps to Hidden
            // rather than false.
            this.viewerControl.Viewer.ToolSignatureVisibility = this.checkBoxSignature.IsChecked == true ? Visibility.Visible : Visibility.Hidden;
            this.settings ^= StiPreviewSettings.Signature;
        }
        private void CheckBoxVerScrollBar_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowVertScrollBar = this.checkBoxVerScrollBar.IsChecked == true;
            this.settings ^= StiPreviewSettings.VertScrollBar;
        }
        private void CheckBoxHorScrollBar_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowHorScrollBar = this.checkBoxHorScrollBar.IsChecked == true;
            this.settings ^= StiPreviewSettings.HorScrollBar;
        }
        private void CheckBoxContextMenu_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowContextMenu = this.checkBoxContextMenu.IsChecked == true;
            this.settings ^= StiPreviewSettings.ContextMenu;
        }
        private void CheckBoxPrint_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowReportPrint = this.checkBoxPrint.IsChecked == true;
            this.settings ^= StiPreviewSettings.Print;
        }
        private void CheckBoxOpen_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowReportOpen = this.checkBoxOpen.IsChecked == true;
            this.settings ^= StiPreviewSettings.Open;
        }
        private void CheckBoxSave_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowReportSave = this.checkBoxSave.IsChecked == true;
            this.settings ^= StiPreviewSettings.Save;
        }
        private void CheckBoxPageNew_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowPageNew = this.checkBoxPageNew.IsChecked == true;
            this.settings ^= StiPreviewSettings.PageNew;
        }
        private void CheckBoxPageDelete_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowPageDelete = this.checkBoxPageDelete.IsChecked == true;
            this.settings ^= StiPreviewSettings.PageDelete;
        }
        private void CheckBoxPageDesign_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowPageDesign = this.checkBoxPageDesign.IsChecked == true;
            this.settings ^= StiPreviewSettings.PageDesign;
        }
        private void CheckBoxEditor_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowToolEditor = this.checkBoxEditor.IsChecked == true;
            this.settings ^= StiPreviewSettings.Editor;
        }
        private void CheckBoxFind_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowToolFind = this.checkBoxFind.IsChecked == true;
            this.settings ^= StiPreviewSettings.Find;
        }
        private void CheckBoxZoom_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowZoom = this.checkBoxZoom.IsChecked == true;
            this.settings ^= StiPreviewSettings.Zoom;
        }
        /// <summary>
        /// One flag controls all five page navigation buttons, so they are shown or hidden
        /// together.
        /// </summary>
        private void CheckBoxPageControl_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            if (this.checkBoxPageControl.IsChecked == true)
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

            this.settings ^= StiPreviewSettings.PageControl;
        }
        private void CheckBoxSendEMail_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowReportSendEMail = this.checkBoxSendEMail.IsChecked == true;
            this.settings ^= StiPreviewSettings.SendEMail;
        }
        /// <summary>
        /// One flag controls the continuous, multiple-page and single-page view mode buttons
        /// together.
        /// </summary>
        private void CheckBoxPageViewMode_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowViewModeContinuous = this.checkBoxPageViewMode.IsChecked == true;
            this.viewerControl.Viewer.ShowViewModeMultiplePages = this.checkBoxPageViewMode.IsChecked == true;
            this.viewerControl.Viewer.ShowViewModeSinglePage = this.checkBoxPageViewMode.IsChecked == true;
            this.settings ^= StiPreviewSettings.PageViewMode;
        }
        private void CheckBoxPageSize_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowPageSize = this.checkBoxPageSize.IsChecked == true;
            this.settings ^= StiPreviewSettings.PageSize;
        }
        private void CheckBoxStatusBar_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowStatusBar = this.checkBoxStatusBar.IsChecked == true;
            this.settings ^= StiPreviewSettings.StatusBar;
        }
        private void CheckBoxClose_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Viewer.ShowClose = this.checkBoxClose.IsChecked == true;
            this.settings ^= StiPreviewSettings.Close;
        }

        /// <summary>
        /// Unlike the other boxes, Help also flips the bit on the viewer's report right away and
        /// records that in helpToggled, so This_Closed can undo it if the dialog is not accepted.
        /// </summary>
        private void CheckBoxHelp_Click(object sender, RoutedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Report.PreviewSettings ^= (int)StiPreviewSettings.Help;
            // Inverted on each click, so an even number of clicks leaves it false, matching the
            // report's bit returning to its starting value.
            this.helpToggled = !this.helpToggled;
            this.viewerControl.Viewer.ShowHelp = this.checkBoxHelp.IsChecked == true;
            this.settings ^= StiPreviewSettings.Help;
        }

        /// <summary>
        /// Raised by the embedded viewer's Close button (subscribed in the constructor); closing
        /// this way leaves DialogResult unset, so it acts as Cancel.
        /// </summary>
        private void Viewer_Close(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Writes the alignment straight into the viewer report's toolbar options, then rebuilds
        /// the viewer toolbar to show it. This value is not part of `settings`, and This_Closed
        /// does not restore it.
        /// </summary>
        private void ComboBoxReportToolbarAlignment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Report.PreviewToolBarOptions.ReportToolbarHorAlignment = this.ReportToolbarHorAlignment;
            this.viewerControl.InitializeToolBarOptions();
        }

        /// <summary>
        /// Same direct write-and-rebuild as the alignment handler, for the reverse option.
        /// </summary>
        private void CheckBoxReportToolbarReverse_CheckedChanged(object sender, EventArgs e)
        {
            if (this.locked)
                return;

            this.viewerControl.Report.PreviewToolBarOptions.ReportToolbarReverse = this.checkBoxReportToolbarReverse.IsChecked == true;
            this.viewerControl.InitializeToolBarOptions();
        }
        #endregion

        /// <summary>
        /// Expects a report that can be compiled; the editor works directly on this instance rather
        /// than on a copy made here.
        /// </summary>
        public StiPreviewSettingsEditorWindow(StiReport report)
        {
            // Set before any control is touched so that initializing checkbox states cannot run
            // the handlers' update paths.
            this.locked = true;

            InitializeComponent();
            Icon = StiDesignerIconHelper.Get();
            this.report = report;

            report.Compile();
            this.viewerControl.Report = report;
            // Lets the viewer's own Close command close the whole editor window.
            this.viewerControl.Viewer.Close += Viewer_Close;

            // Each checkbox is checked when its bit is present. For example, a value containing
            // only Print and Zoom checks just those two boxes and leaves the other flag boxes
            // unchecked.
            this.settings = (StiPreviewSettings)report.PreviewSettings;
            this.checkBoxPrint.IsChecked = ((StiPreviewSettings.Print & this.settings) > 0);
            this.checkBoxOpen.IsChecked = ((StiPreviewSettings.Open & this.settings) > 0);
            this.checkBoxSave.IsChecked = ((StiPreviewSettings.Save & this.settings) > 0);
            this.checkBoxSendEMail.IsChecked = ((StiPreviewSettings.SendEMail & this.settings) > 0);
            this.checkBoxClose.IsChecked = ((StiPreviewSettings.Close & this.settings) > 0);
            this.checkBoxHelp.IsChecked = ((StiPreviewSettings.Help & this.settings) > 0);
            this.checkBoxPageControl.IsChecked = ((StiPreviewSettings.PageControl & this.settings) > 0);
            this.checkBoxEditor.IsChecked = ((StiPreviewSettings.Editor & this.settings) > 0);
            this.checkBoxFind.IsChecked = ((StiPreviewSettings.Find & this.settings) > 0);
            this.checkBoxPageNew.IsChecked = ((StiPreviewSettings.PageNew & this.settings) > 0);
            this.checkBoxPageDelete.IsChecked = ((StiPreviewSettings.PageDelete & this.settings) > 0);
            this.checkBoxPageDesign.IsChecked = ((StiPreviewSettings.PageDesign & this.settings) > 0);
            this.checkBoxPageSize.IsChecked = ((StiPreviewSettings.PageSize & this.settings) > 0);
            this.checkBoxPageViewMode.IsChecked = ((StiPreviewSettings.PageViewMode & this.settings) > 0);
            this.checkBoxVerScrollBar.IsChecked = ((StiPreviewSettings.VertScrollBar & this.settings) > 0);
            this.checkBoxHorScrollBar.IsChecked = ((StiPreviewSettings.HorScrollBar & this.settings) > 0);
            this.checkBoxZoom.IsChecked = ((StiPreviewSettings.Zoom & this.settings) > 0);
            this.checkBoxBookmarks.IsChecked = ((StiPreviewSettings.Bookmarks & this.settings) > 0);
            this.checkBoxParameters.IsChecked = ((StiPreviewSettings.Parameters & this.settings) > 0);
            this.checkBoxResources.IsChecked = ((StiPreviewSettings.Resources & this.settings) > 0);
            this.checkBoxThumbs.IsChecked = ((StiPreviewSettings.Thumbnails & this.settings) > 0);
            this.checkBoxContextMenu.IsChecked = ((StiPreviewSettings.ContextMenu & this.settings) > 0);
            this.checkBoxStatusBar.IsChecked = ((StiPreviewSettings.StatusBar & this.settings) > 0);
            this.checkBoxToolbar.IsChecked = ((StiPreviewSettings.Toolbar & this.settings) > 0);
            this.checkBoxSignature.IsChecked = ((StiPreviewSettings.Signature & this.settings) > 0);
            // Reverse comes from the toolbar options object, not from the PreviewSettings flags.
            this.checkBoxReportToolbarReverse.IsChecked = report.PreviewToolBarOptions.ReportToolbarReverse;
            // Unlocked before the combo boxes are filled and selected, so those assignments below
            // reach their handlers' unlocked paths. Setting the alignment writes the same value
            // back to the report and rebuilds the viewer toolbar.
            this.locked = false;

            // Restores the size and position saved by SaveStateWindow in This_Closed.
            StiWindowHelper.LoadStateWindow(this, System.Drawing.Size.Empty, false);
            // Must come before the three setters below, which select items by text; before
            // Localize the combo boxes hold none of those strings.
            Localize();

            this.ReportPreviewMode = report.PreviewMode;
            this.HtmlPreviewMode = report.HtmlPreviewMode;
            this.ReportToolbarHorAlignment = report.PreviewToolBarOptions.ReportToolbarHorAlignment;
        }
    }
}
