/*
 * Shows the results of a report check in the designer, split into errors, warnings, information
 * messages and rendering messages, with one toggle button per category and pages of 50 items.
 * BuildChecks does one of two things: it runs StiCheckEngine locally and adds the designer's
 * rendering messages, or, when the WCF check event is used, it serializes the report and hands it
 * off. ApplyResultAfterReportCheck rebuilds the same four lists from a binary result. Both paths
 * end in RefreshButtonToolbar for the counts and BuildVisibleList for the visible page. The four
 * lists, pageIndex and report are shared state; the toggle handlers, paging buttons and
 * RemoveCheckControl all work on them in place.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.IO;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.WCFService;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using StiCheckControl = Stimulsoft.Report.WpfDesign.Check.CheckControl;

namespace Stimulsoft.Report.WpfDesign.Check
{
    /// <summary>
    /// Interaction logic for StiCheckStatusControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiCheckStatusControl : UserControl, IStiCheckStatusControl
    {
        #region Fields

        /// <summary>
        /// Zero-based page of the visible list. It survives rebuilds, and BuildVisibleList clamps
        /// it when the visible list shrinks.
        /// </summary>
        int pageIndex;

        /// <summary>
        /// Stays false while the constructor restores the toggle states, so the toggle handlers
        /// neither save settings nor rebuild during that time. The constructor sets it to true as
        /// its last step.
        /// </summary>
        bool lockButton;

        /// <summary>
        /// The four category lists hold the current results by status. They are null before the
        /// first result and after CrearResults, which is why several readers test for null.
        /// </summary>
        private List<StiCheck> errorsList;

        private List<StiCheck> warningsList;

        private List<StiCheck> informationMessagesList;

        private List<StiCheck> reportRenderingMessagesList;

        /// <summary>
        /// Report the results belong to. Elements named in binary results are looked up in it, and
        /// it is passed to each check control.
        /// </summary>
        private StiReport report;

        internal bool IsReportChanged
        {
            get { return this.isReportChanged; }
            set { this.isReportChanged = value; }
        }
        private bool isReportChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Get or set a control of designer there is this status control.
        /// </summary>
        public StiWpfDesignerControl DesignerControl { get; set; }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when started checking reports.
        /// </summary>
        public event EventHandler Process;
        /// <summary>
        /// Raised by BuildChecks before the old results are cleared and before any checking starts.
        /// </summary>
        private void InvokeProcess()
        {
            if (this.Process != null)
                this.Process(this, EventArgs.Empty);
        }

        #endregion

        #region IStiLocalization
        public void Localize()
        {
            // The no-issues label drops the '&' and '...' markers from the localized text. Each
            // category label gets a trailing ' -' so that the count text block reads after it.
            this.textBlockNoIssues.Text = StiLocalization.Get("Report", "NoIssues").Replace("&", "").Replace("...", "");
            this.textBlockErrors.Text = string.Format("{0} -", StiLocalization.Get("Report", "Errors"));
            this.textBlockWarnings.Text = string.Format("{0} -", StiLocalization.Get("Report", "Warnings"));
            this.textBlockInformationMessages.Text = string.Format("{0} -", StiLocalization.Get("Report", "InformationMessages"));
            this.textBlockReportRenderingMessages.Text = string.Format("{0} -", StiLocalization.Get("Report", "ReportRenderingMessages"));

            this.buttonPrevious.Content = StiLocalization.Get("FormViewer", "PrevPage");
            this.buttonNext.Content = StiLocalization.Get("FormViewer", "NextPage");
        }
        #endregion

        #region Methods
        public void ApplyResultAfterReportCheck(byte[] data)
        {
            // Entries are collected first, so a malformed buffer is rejected before any result
            // list is replaced.
            var list = new List<StiCheckObject>();

            try
            {
                using (var ms = new MemoryStream(data))
                using (var cmdReader = new StiBinaryReader(ms))
                {
                    // Layout: a record count, then the fields of each record in exactly the read
                    // order below. Whatever produces the data must write them in this order, and
                    // reordering any read shifts every following field.
                    int cnt = cmdReader.ReadInt32();

                    for (int index = 0; index < cnt; index++)
                    {
                        var res = new StiCheckObject();
                        list.Add(res);

                        res.Name = cmdReader.ReadNullableString();
                        res.ElementName = cmdReader.ReadNullableString();
                        // Enum.Parse throws on a null or unknown type name. That ends the read and
                        // reports through the message box below.
                        res.ObjectType = (StiWCFCheckObjectType)Enum.Parse(typeof(StiWCFCheckObjectType), cmdReader.ReadNullableString());

                        // A boolean tells whether compiler error details follow. When it is false,
                        // those five fields are absent from the stream and Error stays unset.
                        if (cmdReader.ReadBoolean())
                        {
                            var fileName = cmdReader.ReadNullableString();
                            var line = cmdReader.ReadInt32();
                            var column = cmdReader.ReadInt32();
                            var errorNumber = cmdReader.ReadNullableString();
                            var errorText = cmdReader.ReadNullableString();

                            res.Error = new CompilerError(fileName, line, column, errorNumber, errorText);
                        }

                        res.ComponentName = cmdReader.ReadNullableString();
                        res.PropertyName = cmdReader.ReadNullableString();
                        
                        res.Columns = cmdReader.ReadNullableString();
                        res.DataSources = cmdReader.ReadNullableString();
                        res.LostPointsNames = cmdReader.ReadNullableString();
                        res.IsDataSource = cmdReader.ReadBoolean();

                        res.RelationsNames = cmdReader.ReadNullableString();
                        res.RelationsNameInSource = cmdReader.ReadNullableString();

                        res.Actions = cmdReader.ReadListString();
                    }
                }
            }

            catch (Exception exception)
            {
                // On any read failure the message is shown, and the method returns without
                // touching the current lists or the display.
                StiMessageBox.Show(exception.Message);
                return;
            }            

            try
            {
                // Fresh lists replace the old results even if some entries below fail to map.
                this.errorsList = new List<StiCheck>();
                this.warningsList = new List<StiCheck>();
                this.informationMessagesList = new List<StiCheck>();
                this.reportRenderingMessagesList = new List<StiCheck>();

                foreach (var checkObj in list)
                {
                    // The check is created from its short type name inside
                    // Stimulsoft.Report.Check. Entries that do not produce a StiCheck are skipped.
                    var check = StiActivator.CreateObject($"Stimulsoft.Report.Check.{checkObj.Name}") as StiCheck;
                    if (check != null)
                    {
                        // Each type test copies only the fields that specific check type carries,
                        // for example Columns for the two key-relation checks and DataSources for
                        // the no-name relation check.
                        var compErrors = check as StiCompilationErrorCheck;
                        if (compErrors != null)
                        {
                            compErrors.Error = checkObj.Error;
                            compErrors.ComponentName = checkObj.ComponentName;
                            compErrors.PropertyName = checkObj.PropertyName;
                        }

                        var notFound = check as StiKeysNotFoundRelationCheck;
                        if (notFound != null)
                        {
                            notFound.Columns = checkObj.Columns;
                        }

                        var mismatch = check as StiKeysTypesMismatchDataRelationCheck;
                        if (mismatch != null)
                        {
                            mismatch.Columns = checkObj.Columns;
                        }

                        var nonameData = check as StiNoNameDataRelationCheck;
                        if (nonameData != null)
                        {
                            nonameData.DataSources = checkObj.DataSources;
                        }

                        var lostPts = check as StiLostPointsOnPageCheck;
                        if (lostPts != null)
                        {
                            lostPts.LostPointsNames = checkObj.LostPointsNames;
                        }

                        var dupl = check as StiDuplicatedNameCheck;
                        if (dupl != null)
                        {
                            dupl.IsDataSource = checkObj.IsDataSource;
                        }

                        var dupl2 = check as StiDuplicatedNameInSourceInDataRelationReportCheck;
                        if (dupl2 != null)
                        {
                            dupl2.RelationsNames = checkObj.RelationsNames;
                            dupl2.RelationsNameInSource = checkObj.RelationsNameInSource;
                        }

                        // The element is resolved by name in the stored report, according to the
                        // created check's own ObjectType. Object types not listed here leave
                        // Element unset.
                        switch (check.ObjectType)
                        {
                            case StiCheckObjectType.Report:
                                check.Element = this.report;
                                break;

                            case StiCheckObjectType.Page:
                                check.Element = this.report.Pages[checkObj.ElementName];
                                break;

                            case StiCheckObjectType.Component:
                                check.Element = this.report.GetComponentByName(checkObj.ElementName);
                                break;

                            case StiCheckObjectType.Database:
                                check.Element = this.report.Dictionary.Databases[checkObj.ElementName];
                                break;

                            case StiCheckObjectType.DataSource:
                                check.Element = this.report.Dictionary.DataSources[checkObj.ElementName];
                                break;

                            case StiCheckObjectType.Relation:
                                check.Element = this.report.Dictionary.Relations[checkObj.ElementName];
                                break;

                            case StiCheckObjectType.Variable:
                                check.Element = this.report.Dictionary.Variables[checkObj.ElementName];
                                break;
                        }


                        // Sorting by status mirrors BuildChecks; a status outside these four cases
                        // lands in no category.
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
                                this.reportRenderingMessagesList.Add(check);
                                break;
                        }
                    }
                }

                // If any step in this block throws, neither the counts nor the visible list are
                // refreshed, and the lists may hold only the entries mapped so far.
                this.RefreshButtonToolbar();
                this.BuildVisibleList();
            }
            catch (Exception)
            {

            }
        }

        public void BuildChecks(StiReport report)
        {
            // The report is stored first because ApplyResultAfterReportCheck resolves elements
            // against this field.
            this.report = report;
            this.InvokeProcess();

            // Clearing sets the lists to null, so the counts read 0 and the toggle handlers skip
            // rebuilding until new results are stored.
            this.CrearResults();

            if (StiOptions.WCFService.WCFReportCheckEventIsUsed)
            {
                // In this branch the report is serialized and passed on together with this control
                // and the designer. The method then returns with the lists still null;
                // ApplyResultAfterReportCheck is the method here that fills them from binary
                // results.
                byte[] data = StiParseResultsHelper.ToServer.GetBinaryBuildChecks(report);
                StiOptions.WCFService.InvokeWCFReportCheck(this, this.DesignerControl, data);

                return;
            }
                        
            try
            {
                // Only compilation-mode reports are compiled before checking, and a failed compile
                // does not stop the check engine from running.
                if (report.CalculationMode == StiCalculationMode.Compilation)
                    report.Compile();
            }
            catch
            { }

            var checkEngine = new StiCheckEngine();

            var allChecks = checkEngine.CheckReport(report);

            // Rendering messages kept by the designer's checkHelper are appended to the engine
            // results when their count is positive and the list exists. They are then counted and
            // paged with the rest.
            if (report.Designer != null)
            {
                var helper = ((StiWpfDesignerControl)report.Designer.DesignerControl).checkHelper;
                
                if (helper != null && helper.ReportRenderingMessagesCount > 0 && helper.ReportRenderingMessagesChecks != null)
                {
                    foreach (var check in helper.ReportRenderingMessagesChecks)
                    {
                        allChecks.Add(check);
                    }
                }
            }
                        
            this.errorsList = new List<StiCheck>();
            this.warningsList = new List<StiCheck>();
            this.informationMessagesList = new List<StiCheck>();
            this.reportRenderingMessagesList = new List<StiCheck>();
            // Each check goes to exactly one list by status, and statuses outside these four cases
            // are dropped.
            foreach (var check in allChecks)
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
                        this.reportRenderingMessagesList.Add(check);
                        break;
                }
            }

            this.RefreshButtonToolbar();
            this.BuildVisibleList();
        }

        private void BuildVisibleList()
        {
            // Fixed page size. The visible order is errors, then warnings, information and
            // rendering messages, each included only when its toggle is checked.
            int itemsPerPage = 50;
            List<StiCheck> visibleList = new List<StiCheck>();
            
            if (this.buttonErrors.IsChecked.GetValueOrDefault())
            {
                visibleList.AddRange(this.errorsList);
            }

            if (this.buttonWarnings.IsChecked.GetValueOrDefault())
            {
                visibleList.AddRange(this.warningsList);
            }

            if (this.buttonInformationMessages.IsChecked.GetValueOrDefault())
            {
                visibleList.AddRange(this.informationMessagesList);
            }

            if (this.buttonReportRenderingMessages.IsChecked.GetValueOrDefault())
            {
                visibleList.AddRange(this.reportRenderingMessagesList);
            }

            List<StiCheckControl> controlList = new List<StiCheckControl>();
            // rangeFrom and rangeTo are 1-based inclusive positions. With pageIndex 2 they start
            // as 101 and 150, and 150 is cut to the list size, for example to 120.
            int rangeFrom = this.pageIndex * itemsPerPage + 1;
            int rangeTo = this.pageIndex * itemsPerPage + itemsPerPage;

            if (rangeTo > visibleList.Count)
            {
                rangeTo = visibleList.Count;
            }

            // When the list has shrunk below the current page, pageIndex moves to the last page.
            // With 80 items and pageIndex 2, 80 % 50 is 30, so pageIndex becomes 1 and the range
            // is 51 - 80. With exactly 100 items, pageIndex becomes 100 / 50 - 1 = 1, not 2, which
            // would be an empty page.
            if (rangeFrom > visibleList.Count && visibleList.Count != 0)
            {
                if (visibleList.Count % itemsPerPage == 0)
                {
                    this.pageIndex = (visibleList.Count / itemsPerPage) - 1;
                }
                else
                {
                    this.pageIndex = visibleList.Count / itemsPerPage;
                }

                rangeFrom = this.pageIndex * itemsPerPage + 1;
            }

            // The 1-based index is passed to each control and converted back to 0-based for the
            // list lookup.
            for (int index = rangeFrom; index <= rangeTo; index++)
            {
                var check = visibleList[index - 1];
                var checkControl = new StiCheckControl(this.report, check, index, this)
                {
                    Margin = new Thickness(4)
                };
                controlList.Add(checkControl);
            }

            // An empty page hides the list and shows the no-issues text instead.
            this.listBoxItems.ItemsSource = controlList;
            this.listBoxItems.Visibility = controlList.Count > 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            this.textBlockNoIssues.Visibility = controlList.Count == 0 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            // The paging buttons appear only when more than 50 items are visible. Next stays
            // enabled while items remain after rangeTo, and Previous while pageIndex is above 0.
            this.panelButtons.Visibility = visibleList.Count > itemsPerPage ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            this.textBlockRange.Text = string.Format("{0} - {1}", rangeFrom, rangeTo);
            this.buttonPrevious.IsEnabled = (this.pageIndex > 0);
            this.buttonNext.IsEnabled = (rangeTo < visibleList.Count);
            this.toolStripError.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Resets the results to null rather than to empty lists, so RefreshButtonToolbar shows 0
        /// and the toggle handlers skip rebuilding.
        /// </summary>
        public void CrearResults()
        {
            this.errorsList = null;
            this.warningsList = null;
            this.informationMessagesList = null;
            this.reportRenderingMessagesList = null;
        }
        #region StiDropDownToolBar

        /// <summary>
        /// The settings are loaded, the toggle state is stored under CheckSettings with the given
        /// key, and the settings are saved. The key matches the one the constructor reads at
        /// start-up.
        /// </summary>
        private void SetSettings(ToggleButton button, string key)
        {
            StiSettings.Load();
            StiSettings.Set("CheckSettings", key, button.IsChecked);
            StiSettings.Save();
        }

        /// <summary>
        /// The check is removed from every list that holds it, but the visible page is not rebuilt;
        /// the control is only disabled. Numbering and paging stay as they were until the next
        /// rebuild, while the counts drop at once.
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
            this.RefreshButtonToolbar();
        }

        private void RefreshButtonToolbar()
        {
            // A null list is shown as 0, as happens after CrearResults or before the first check.
            this.textBlockErrorsCount.Text = (this.errorsList?.Count ?? 0).ToString();
            this.textBlockWarningsCount.Text = (this.warningsList?.Count ?? 0).ToString();
            this.textBlockInformationMessagesCount.Text = (this.informationMessagesList?.Count ?? 0).ToString();
            this.textBlockReportRenderingMessagesCount.Text = (this.reportRenderingMessagesList?.Count ?? 0).ToString();
        }

        #endregion
        #endregion

        #region Images
        /// <summary>
        /// The error, warning and question images come from the controls library, while the
        /// rendering-message image comes from the designer's own image set.
        /// </summary>
        private void InitImages()
        {
            StiControlsWpfImages.InitImage(
                StiControlsWpfImages.Actions.Error(),
                this.imageError);

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Warning(), this.imageWarning);

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Question(), this.imageMessage);

            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Actions.RenderingMessage(), this.imageReportRenderingMessage);
        }

        #endregion

        #region Handlers
        private void buttonErrorsCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            // Acts only once construction is done. The state is saved, and the page is rebuilt
            // only when this category has items, because toggling an empty category cannot change
            // the visible list.
            if (this.lockButton)
            {
                SetSettings(this.buttonErrors, "ShowErrors");
                if (this.errorsList != null && this.errorsList.Count != 0)
                {
                    this.BuildVisibleList();
                }
            }
        }

        private void buttonWarningsCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            if (this.lockButton)
            {
                SetSettings(this.buttonWarnings, "ShowWarnings");
                if (this.warningsList != null && this.warningsList.Count != 0)
                {
                    this.BuildVisibleList();
                }
            }
        }

        private void buttonInformationsCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            if (this.lockButton)
            {
                SetSettings(this.buttonInformationMessages, "ShowInformationMessages");
                if (this.informationMessagesList != null && this.informationMessagesList.Count != 0)
                {
                    this.BuildVisibleList();
                }
            }
        }

        private void buttonReportRenderingMessagesCheckedUnchecked(object sender, RoutedEventArgs e)
        {
            if (this.lockButton)
            {
                // Uses the key ReportRenderingMessages, the same key the constructor reads for
                // this toggle.
                SetSettings(this.buttonReportRenderingMessages, "ReportRenderingMessages");
                if (this.reportRenderingMessagesList != null && this.reportRenderingMessagesList.Count != 0)
                {
                    this.BuildVisibleList();
                }
            }
        }

        private void buttonPreviousClick(object sender, RoutedEventArgs e)
        {
            // pageIndex is changed before the rebuild, which may still clamp it. The first item is
            // then selected and scrolled into view, so the new page starts at the top.
            this.pageIndex--;
            this.BuildVisibleList();
            this.listBoxItems.SelectedIndex = 0;
            var list = this.listBoxItems.ItemsSource as List<StiCheckControl>;
            if (list != null && list.Count > 0)
            {
                this.listBoxItems.ScrollIntoView(list[0]);
            }
        }

        private void buttonNextClick(object sender, RoutedEventArgs e)
        {
            // Next is only enabled while items remain after the current page, so the increase
            // lands on a non-empty page.
            this.pageIndex++;
            this.BuildVisibleList();
            this.listBoxItems.SelectedIndex = 0;
            var list = this.listBoxItems.ItemsSource as List<StiCheckControl>;
            if (list != null && list.Count > 0)
            {
                this.listBoxItems.ScrollIntoView(list[0]);
            }
        }
        #endregion

        #region Constructors

        public StiCheckStatusControl()
            : this(null)
        { }

        /// <summary>
        /// Initializes a new instance of the StiCheckStatusControl class.
        /// </summary>
        public StiCheckStatusControl(StiWpfDesignerControl designerControl)
        {
            this.InitializeComponent();
            // Inside the XAML designer the control stops after InitializeComponent, skipping
            // images, localization and settings.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            this.DesignerControl = designerControl;

            this.InitImages();

            this.Localize();

            // Each toggle defaults to checked when no saved value exists. Restoring them here
            // happens before lockButton is set, so nothing is saved back and no list is built.
            StiSettings.Load();
            this.buttonErrors.IsChecked = StiSettings.GetBool("CheckSettings", "ShowErrors", true);
            this.buttonWarnings.IsChecked = StiSettings.GetBool("CheckSettings", "ShowWarnings", true);
            this.buttonInformationMessages.IsChecked = StiSettings.GetBool("CheckSettings", "ShowInformationMessages", true);
            this.buttonReportRenderingMessages.IsChecked = StiSettings.GetBool("CheckSettings", "ReportRenderingMessages", true);

            // Until the first results arrive, the no-issues text is shown and the list is hidden.
            this.textBlockNoIssues.Visibility = System.Windows.Visibility.Visible;
            this.listBoxItems.Visibility = System.Windows.Visibility.Collapsed;

            this.lockButton = true;
        }



        #endregion
    }
}
