/*
 * Checks a report and shows the results in a paged list, with a window that hosts the list.
 * BuildChecksAsync runs the checker, adds rendering messages taken from the designer's check
 * helper, and sorts every result into one of four lists by status. BuildVisibleList then joins the
 * categories enabled in the saved settings and shows 50 entries per page, with pageIndex shared
 * between the paging buttons and the rebuild. The settings menu and the paging buttons rebuild
 * that view from the stored lists, so BuildChecksAsync must have filled them first. The window
 * starts the check once, when it is loaded, and saves and restores its own placement.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using ObtaFen.Panels;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Wpf;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;
using StiWpfExceptionProvider = Stimulsoft.Report.Wpf.StiWpfExceptionProvider;

namespace ObtaFen.Check
{
    // uc
    [DesignTimeVisible(false)]
    public sealed partial class StiCheckStatusControl : UserControl
    {
        #region Private Fields
        /// <summary>
        /// Zero-based page of 50 entries. BuildChecksAsync and CrearResults never reset it, so a
        /// new check keeps the current page and BuildVisibleList pulls it back when it falls past
        /// the end.
        /// </summary>
        private int pageIndex;
        /// <summary>
        /// The four status lists are filled by BuildChecksAsync and set to null by CrearResults;
        /// they stay null until the first check has finished.
        /// </summary>
        private List<StiCheck> errorsList;
        private List<StiCheck> warningsList;
        private List<StiCheck> informationMessagesList;
        private List<StiCheck> reportRenderingMessagesList;
        private StiReport report;
        /// <summary>
        /// Built on the first settings click and reused after that.
        /// </summary>
        private StiContextMenu menu;
        /// <summary>
        /// Image caches that the getters below fill on demand; BuildVisibleList sets them back to
        /// null, so the next read creates a fresh image.
        /// </summary>
        private StiScaleImage imageSourceError;
        private StiScaleImage imageSourceInformation;
        private StiScaleImage imageSourceWarning;
        #endregion

        #region Properties
        internal bool IsReportChanged { get; set; }
        #endregion

        #region Images
        /// <summary>
        /// Creates the double-size error image on first read and returns the cached one until the
        /// cache is cleared.
        /// </summary>
        internal StiScaleImage ImageSourceError
        {
            get
            {
                if (this.imageSourceError == null)
                {
                    this.imageSourceError = StiControlsWpfImages.Actions.Error(StiImageSize.Double);
                }
                return this.imageSourceError;
            }
        }

        internal StiScaleImage ImageSourceInformation
        {
            get
            {
                if (this.imageSourceInformation == null)
                {
                    this.imageSourceInformation =  StiControlsWpfImages.Actions.Information(StiImageSize.Double);
                }
                return this.imageSourceInformation;
            }
        }

        internal StiScaleImage ImageSourceWarning
        {
            get
            {
                if (this.imageSourceWarning == null)
                {
                    this.imageSourceWarning =  StiControlsWpfImages.Actions.Warning(StiImageSize.Double);
                }
                return this.imageSourceWarning;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised at the start of each check run, before the previous results are cleared.
        /// </summary>
        public event EventHandler Process;

        private void InvokeProcess()
        {
            this.Process?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        public StiCheckStatusControl()
        {
            this.InitializeComponent();

            // In the designer, construction stops here, so images, localized text and the initial
            // visibility are not set.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.InitImages();

            this.Localize();

            // Until a check runs, only the no-issues text is visible and the list stays hidden.
            this.textBlockNoIssues.Visibility = Visibility.Visible;
            this.listBoxItems.Visibility = Visibility.Collapsed;
        }

        #region Methods
        public void Localize()
        {
            this.textBlockNoIssues.Text = StiLocalization.Get("Report", "NoIssues");
            this.buttonPrevious.Content = StiLocalization.Get("FormViewer", "PrevPage");
            this.buttonNext.Content = StiLocalization.Get("FormViewer", "NextPage");
        }

        /// <summary>
        /// Each short awaited delay hands control back to the dispatcher so the UI can redraw, for
        /// example the progress indicator that the window turns on. The await returns on the
        /// captured WPF context, so the check itself still runs on the UI thread. The status lists
        /// are rebuilt from scratch on every call.
        /// </summary>
        public async Task BuildChecksAsync(StiReport report)
        {
            this.textBlockNoIssues.Visibility = Visibility.Collapsed;

            this.report = report;

            this.InvokeProcess();
            this.CrearResults();

            await Task.Delay(2);

            var checkEngine = new StiCheckEngine();
            var checks = checkEngine.CheckReport(report);

            // With a designer attached, its control is cast to StiDesignerControl and any
            // rendering messages it has collected are added to the checker's results. The cast
            // throws if the designer control is of another type.
            if (report.Designer != null)
            {
                var ch = ((StiDesignerControl)report.Designer.DesignerControl).CheckHelper;
                if (ch != null && ch.ReportRenderingMessagesCount > 0 && ch.ReportRenderingMessagesChecks != null)

                {
                    foreach (var itemCheck in ch.ReportRenderingMessagesChecks)
                    {
                        checks.Add(itemCheck);
                    }
                }
            }

            await Task.Delay(2);

            this.errorsList = new List<StiCheck>();
            this.warningsList = new List<StiCheck>();
            this.informationMessagesList = new List<StiCheck>();
            this.reportRenderingMessagesList = new List<StiCheck>();

            // A result whose status is none of the four below goes into no list and is never
            // shown.
            foreach (var check in checks)
            {
                switch (check.Status)
                {
                    case StiCheckStatus.Error:
                        this.errorsList.Add(check);
                        break;
                    case StiCheckStatus.Warning:
                        this.warningsList.Add(check);
                        break;
                    case StiCheckStatus.Information:
                        this.informationMessagesList.Add(check);
                        break;
                    case StiCheckStatus.ReportRenderingMessage:
                        reportRenderingMessagesList.Add(check);
                        break;
                }
            }

            await Task.Delay(2);

            this.BuildVisibleList();
        }

        /// <summary>
        /// Reloads the settings on every call, so a change saved elsewhere takes effect on the next
        /// rebuild. Categories are added in a fixed order (errors, warnings, information, rendering
        /// messages), and each defaults to shown when no value is saved.
        /// </summary>
        private void BuildVisibleList()
        {
            StiSettings.Load();
            var visibleList = new List<StiCheck>();

            if (StiSettings.GetBool("CheckSettings", "ShowErrors", true))
            {
                visibleList.AddRange(this.errorsList);
            }

            if (StiSettings.GetBool("CheckSettings", "ShowWarnings", true))
            {
                visibleList.AddRange(this.warningsList);
            }

            if (StiSettings.GetBool("CheckSettings", "ShowInformationMessages", true))
            {
                visibleList.AddRange(this.informationMessagesList);
            }

            if (StiSettings.GetBool("CheckSettings", "ReportRenderingMessages", true))
            {
                visibleList.AddRange(this.reportRenderingMessagesList);
            }

            var checkControlsList = new List<StiCheckControl>();

            // The indices are 1-based and inclusive. With pageIndex 2 the page covers 101 to 150.
            // With 120 visible entries and pageIndex 3, the start of 151 is past the end, and 120
            // % 50 = 20 gives pageIndex 2, so the page becomes 101 to 120. With exactly 100
            // entries and pageIndex 2, 100 % 50 = 0 gives pageIndex 1, so the page becomes 51 to
            // 100.
            int startIndex = pageIndex * 50 + 1;
            int endIndes = pageIndex * 50 + 50;
            if (endIndes > visibleList.Count) endIndes = visibleList.Count;
            // An empty list is excluded here, so the page index stays as it was. The start is then
            // 1 and the end 0, the loop adds nothing, and the no-issues text is shown.
            if (startIndex > visibleList.Count && visibleList.Count != 0)
            {
                if (visibleList.Count % 50 == 0) 
                    pageIndex = (visibleList.Count / 50) - 1;
                else 
                    pageIndex = visibleList.Count / 50;

                startIndex = pageIndex * 50 + 1;
            }

            for (int index = startIndex; index <= endIndes; index++)
            {   
                // The 1-based index is passed to the item control as its number and shifted down
                // by one to read from the list.
                var check = visibleList[index - 1];
                var control = new StiCheckControl(this.report, check, index, this)
                {
                    Margin = new Thickness(0, 4d, 0, 4d)
                };
                checkControlsList.Add(control);
            }

            this.listBoxItems.ItemsSource = checkControlsList;
            this.listBoxItems.Visibility = checkControlsList.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            this.textBlockNoIssues.Visibility = checkControlsList.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
            // The paging panel appears only when more than one page exists, that is, more than 50
            // visible entries.
            this.panelButtons.Visibility = visibleList.Count > 50 ? Visibility.Visible : Visibility.Collapsed;

            this.textBlockRange.Text = $"{startIndex} - {endIndes}";
            this.buttonPrevious.IsEnabled = pageIndex > 0;
            // Next is enabled only while entries remain after the last one shown.
            this.buttonNext.IsEnabled = endIndes < visibleList.Count;

            this.imageSourceError = null;
            this.imageSourceInformation = null;
            this.imageSourceWarning = null;
        }

        /// <summary>
        /// Empties and nulls all four lists and detaches the list box. The page index and the
        /// visibility of the no-issues text are left unchanged.
        /// </summary>
        public void CrearResults()
        {
            if (this.errorsList != null)
            {
                this.errorsList.Clear();
                this.errorsList = null;
            }
            if (this.warningsList != null)
            {
                this.warningsList.Clear();
                this.warningsList = null;
            }
            if (this.informationMessagesList != null)
            {
                this.informationMessagesList.Clear();
                this.informationMessagesList = null;
            }
            if (this.reportRenderingMessagesList != null)
            {
                this.reportRenderingMessagesList.Clear();
                this.reportRenderingMessagesList = null;
            }

            this.listBoxItems.ItemsSource = null;
        }

        /// <summary>
        /// Removes the check from whichever status list holds it, so the next rebuild leaves it
        /// out. The control itself only becomes disabled: it stays in the list box, and the other
        /// entries keep their numbers until BuildVisibleList runs again.
        /// </summary>
        internal void RemoveCheckControl(StiCheckControl control, StiCheck check)
        {
            if (this.errorsList != null && this.errorsList.Contains(check))
            {
                this.errorsList.Remove(check);
            }
            if (this.warningsList != null && this.warningsList.Contains(check))
            {
                this.warningsList.Remove(check);
            }
            if (this.informationMessagesList != null && this.informationMessagesList.Contains(check))
            {
                this.informationMessagesList.Remove(check);
            }
            if (this.reportRenderingMessagesList != null && this.reportRenderingMessagesList.Contains(check))
            {
                this.reportRenderingMessagesList.Remove(check);
            }

            control.IsEnabled = false;
        }
        #endregion

        #region Methods.InitImages
        /// <summary>
        /// Only the settings button content is set here; the status images load on demand through
        /// the properties above.
        /// </summary>
        private void InitImages()
        {
            this.buttonSettings.Content = StiCloudDictionaryPanelService.GetSettingsContent();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Saves the new check state at once. The list is rebuilt only when errors exist, because
        /// toggling an empty category would not change what is shown.
        /// </summary>
        private void ItemErrors_Click(object sender, RoutedEventArgs e)
        {
            StiSettings.Set("CheckSettings", "ShowErrors", ((StiMenuItem)sender).IsChecked);
            StiSettings.Save();
            if (this.errorsList != null && this.errorsList.Count != 0)
            {
                this.BuildVisibleList();
            }
        }

        /// <summary>
        /// Same pattern for warnings: save the setting, and rebuild only if warnings exist.
        /// </summary>
        private void ItemWarnings_Click(object sender, RoutedEventArgs e)
        {
            StiSettings.Set("CheckSettings", "ShowWarnings", ((StiMenuItem)sender).IsChecked);
            StiSettings.Save();
            if (this.warningsList != null && this.warningsList.Count != 0)
            {
                this.BuildVisibleList();
            }
        }

        /// <summary>
        /// Same pattern for information messages, stored under the ShowInformationMessages key.
        /// </summary>
        private void ItemInformations_Click(object sender, RoutedEventArgs e)
        {
            StiSettings.Set("CheckSettings", "ShowInformationMessages", ((StiMenuItem)sender).IsChecked);
            StiSettings.Save();
            if (this.informationMessagesList != null && this.informationMessagesList.Count != 0)
            {
                this.BuildVisibleList();
            }
        }

        /// <summary>
        /// Same pattern for rendering messages; their setting key has no Show prefix, and
        /// BuildVisibleList reads the same key.
        /// </summary>
        private void ItemReportRenderingMessages_Click(object sender, RoutedEventArgs e)
        {
            StiSettings.Set("CheckSettings", "ReportRenderingMessages", ((StiMenuItem)sender).IsChecked);
            StiSettings.Save();
            if (this.reportRenderingMessagesList != null && this.reportRenderingMessagesList.Count != 0)
            {
                this.BuildVisibleList();
            }
        }

        /// <summary>
        /// The button is disabled on page 0, so the index does not go below zero through the UI.
        /// After the rebuild, the first entry of the new page is selected and scrolled into view.
        /// </summary>
        private void ButtonPrevious_Click(object sender, RoutedEventArgs e)
        {
            this.pageIndex--;
            this.BuildVisibleList();
            this.listBoxItems.SelectedIndex = 0;
            var items = this.listBoxItems.ItemsSource as List<StiCheckControl>;
            if (items != null && items.Count > 0)
            {
                this.listBoxItems.ScrollIntoView(items[0]);
            }
        }

        /// <summary>
        /// Next is disabled on the last page. An index that still overshoots is pulled back by
        /// BuildVisibleList before the first entry is selected.
        /// </summary>
        private void ButtonNext_Click(object sender, RoutedEventArgs e)
        {
            this.pageIndex++;
            this.BuildVisibleList();
            this.listBoxItems.SelectedIndex = 0;
            var items = this.listBoxItems.ItemsSource as List<StiCheckControl>;
            if (items != null && items.Count > 0)
            {
                this.listBoxItems.ScrollIntoView(items[0]);
            }
        }

        /// <summary>
        /// The settings dialog is owned by the viewer window only when that window is this
        /// control's direct parent. Any exception is shown to the user rather than thrown, and the
        /// list is not rebuilt here after the dialog closes.
        /// </summary>
        private void ItemSettings_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var window = new StiCheckSettingsWindow();
                if (this.Parent is StiChecksViewerWindow) window.Owner = (StiChecksViewerWindow)this.Parent;
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }
        #endregion

        private void ButtonSettings_Click(object sender, RoutedEventArgs e)
        {
            // Marks the click as handled before the menu opens.
            e.Handled = true;

            // The check marks come from the settings as loaded when the menu is first built; later
            // changes made through the settings dialog do not update them.
            if (this.menu == null)
            {
                this.menu = new StiContextMenu();
                StiSettings.Load();

                var menuErrors = new StiMenuItem
                {
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Error()),
                    IsCheckable = true,
                    IsChecked = StiSettings.GetBool("CheckSettings", "ShowErrors", true),
                    Header = StiLocalization.Get("Report", "Errors")
                };
                menuErrors.Click += this.ItemErrors_Click;

                var menuWarnings = new StiMenuItem
                {
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Warning()),
                    IsCheckable = true,
                    IsChecked = StiSettings.GetBool("CheckSettings", "ShowWarnings", true),
                    Header = StiLocalization.Get("Report", "Warnings")
                };
                menuWarnings.Click += this.ItemWarnings_Click;

                var menuInformations = new StiMenuItem
                {
                    Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.Information()),
                    IsCheckable = true,
                    IsChecked = StiSettings.GetBool("CheckSettings", "ShowInformationMessages", true),
                    Header = StiLocalization.Get("Report", "InformationMessages")
                };
                menuInformations.Click += this.ItemInformations_Click;

                var menuReportRenderingMessages = new StiMenuItem
                {
                    Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.RenderingMessage()),
                    IsCheckable = true,
                    IsChecked = StiSettings.GetBool("CheckSettings", "ReportRenderingMessages", true),
                    Header = StiLocalization.Get("Report", "ReportRenderingMessages")
                };
                menuReportRenderingMessages.Click += this.ItemReportRenderingMessages_Click;

                // The settings entry is a plain command, not a checkable item, and opens the
                // dialog through ItemSettings_Click.
                var menuSettings = new StiMenuItem { Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Properties()), Header = StiLocalization.Get("Export", "Settings") };
                menuSettings.Click += this.ItemSettings_Click;

                this.menu.Items.Add(menuErrors);
                this.menu.Items.Add(menuWarnings);
                this.menu.Items.Add(menuInformations);
                this.menu.Items.Add(menuReportRenderingMessages);
                this.menu.Items.Add(new StiMenuItemSeparator());
                this.menu.Items.Add(menuSettings);
                // Opens the menu directly below the settings button.
                this.menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                this.menu.PlacementTarget = this.buttonSettings;
            }

            this.menu.IsOpen = true;
        }
    }

    // wnd
    [DesignTimeVisible(false)]
    public sealed partial class StiChecksViewerWindow : StiWindow
    {
        #region Fields
        private StiReport report;
        #endregion

        /// <summary>
        /// Keeps the report for the Loaded handler, which runs the check once the window is on
        /// screen.
        /// </summary>
        public StiChecksViewerWindow(StiReport report)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.report = report;

            this.Icon = Helpers.StiDesignerIconHelper.Get();
            this.HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Designer.ReportChecker;

            // CheckStates runs after Localize and overwrites its hint-based title, so the window
            // ends up with the plain localized title. Saved placement is applied last.
            this.Localize();
            this.CheckStates();
            StiWindowHelper.LoadStateWindow(this);
        }

        #region Methods
        public void Localize()
        {
            this.Title = StiHint.CreateHint(StiLocalization.Get("Report", "ReportChecker"));
        }

        private void CheckStates()
        {
            this.Title = StiLocalization.Get("Report", "ReportChecker");
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Unsubscribes on its first run, so the check runs once per window. The progress indicator
        /// stays on across the awaited build, and with no report nothing runs.
        /// </summary>
        private async void This_Loaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= this.This_Loaded;
            if (this.report != null)
            {
                checkStatusControl.progress.IsActive = true;
                await Task.Delay(2);
                await this.checkStatusControl.BuildChecksAsync(this.report);
                checkStatusControl.progress.IsActive = false;

            }
        }


        /// <summary>
        /// Stores the window placement that LoadStateWindow restores in the constructor.
        /// </summary>
        private void This_Closed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this);
        }

        /// <summary>
        /// Enter closes the window, and the key is marked handled so nothing else processes it.
        /// </summary>
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion

    }

}
