/*
 * Shows a report as plain dot-matrix text in a WPF rich text box and lets the user tune that text,
 * then print it, save it or load a text file. Each refresh reads the border, zoom, encoding and
 * escape-code controls and asks StiDotMatrixPrintProvider for the text. It escapes the text for
 * RTF, swaps escape codes for RTF formatting and loads the result into the document. Control
 * settings and expander states go to StiSettings under the "Viewer" section. LoadConfig reads them
 * back and SaveConfig writes them, and two flags stop that round trip from firing refreshes or
 * saves partway through.
 */
namespace Stimulsoft.Report.Viewer
{
    using Stimulsoft.Base;
    using Stimulsoft.Base.Design;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Export;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Report.Xbap;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;

    [StiWpfToolboxBrowsable(true)]
    public partial class StiWpfDotMatrixViewerControl : UserControl, IStiParentPopup
    {
        /// <summary>
        /// Local switches for the four toolbar buttons. LoadConfig combines them with the config
        /// service and the report's preview flags before showing a button.
        /// </summary>
        private bool showPrint = true;
        private bool showOpen = true;
        private bool showSave = true;
        private bool showCloseButton = true;
        /// <summary>
        /// Report as assigned by the caller. CurrentReport may hand back its compiled report in its
        /// place.
        /// </summary>
        private StiReport report;
        /// <summary>
        /// Backing delegates for the four public events. When one of the three click handlers is
        /// set, it replaces the control's own open, print or save behaviour.
        /// </summary>
        private EventHandler closeEventHandler;
        private EventHandler clickPrintButtonEventHandler;
        private EventHandler clickOpenButtonEventHandler;
        private EventHandler clickSaveButtonEventHandler;
        /// <summary>
        /// Polled by OnLoading and OnSaving so a long operation can stop once the user breaks it.
        /// </summary>
        private IStiProgressInformation progress;
        /// <summary>
        /// Set while a refresh runs, so a second refresh is skipped rather than nested. LoadConfig
        /// also sets it while it assigns controls, so the checked and dropdown events they raise
        /// neither refresh nor save.
        /// </summary>
        private bool LockDotMatrixUpdate;
        /// <summary>
        /// True only during construction, so the events raised by InitializeComponent and
        /// LoadConfig do not overwrite stored settings with defaults.
        /// </summary>
        private bool LockSaveConfig;
        /// <summary>
        /// Path of the last text file opened through the Open button; cleared whenever a different
        /// report is assigned.
        /// </summary>
        private string LoadedReportFileName;

        [Category("PreviewControl")]
        public event EventHandler Close
        {
            // Adds a handler without a lock. It reads the field, builds the combined delegate and
            // stores it only if the field still holds what was read, retrying when another thread
            // changed it in between.
            add
            {
                EventHandler previous;
                EventHandler current = this.closeEventHandler;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler) Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.closeEventHandler, combined, previous);
                }
                while (current != previous);
            }
            // Same compare-and-swap loop as add, using Delegate.Remove, so concurrent subscribers
            // never lose each other's changes.
            remove
            {
                EventHandler previous;
                EventHandler current = this.closeEventHandler;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler) Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.closeEventHandler, combined, previous);
                }
                while (current != previous);
            }
        }

        [Category("PreviewControl")]
        public event EventHandler ClickOpenButton
        {
            // Lock-free add: retries Delegate.Combine until the CompareExchange sees the field
            // unchanged since it was read.
            add
            {
                EventHandler previous;
                EventHandler current = this.clickOpenButtonEventHandler;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler) Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.clickOpenButtonEventHandler, combined, previous);
                }
                while (current != previous);
            }
            // Lock-free remove, matching the add accessor's retry loop.
            remove
            {
                EventHandler previous;
                EventHandler current = this.clickOpenButtonEventHandler;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler) Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.clickOpenButtonEventHandler, combined, previous);
                }
                while (current != previous);
            }
        }

        [Category("PreviewControl")]
        public event EventHandler ClickPrintButton
        {
            // Lock-free add for the print event, built the same way as the other event accessors.
            add
            {
                EventHandler previous;
                EventHandler current = this.clickPrintButtonEventHandler;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler) Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.clickPrintButtonEventHandler, combined, previous);
                }
                while (current != previous);
            }
            // Lock-free remove for the print event.
            remove
            {
                EventHandler previous;
                EventHandler current = this.clickPrintButtonEventHandler;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler) Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.clickPrintButtonEventHandler, combined, previous);
                }
                while (current != previous);
            }
        }

        [Category("PreviewControl")]
        public event EventHandler ClickSaveButton
        {
            // Lock-free add for the save event.
            add
            {
                EventHandler previous;
                EventHandler current = this.clickSaveButtonEventHandler;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler) Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.clickSaveButtonEventHandler, combined, previous);
                }
                while (current != previous);
            }
            // Lock-free remove for the save event.
            remove
            {
                EventHandler previous;
                EventHandler current = this.clickSaveButtonEventHandler;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler) Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange<EventHandler>(ref this.clickSaveButtonEventHandler, combined, previous);
                }
                while (current != previous);
            }
        }

        /// <summary>
        /// Builds the UI, fills the encoding and escape-code lists, localizes the labels, then
        /// restores saved settings. The order matters: LoadConfig selects items by name and index,
        /// so the lists must be filled first.
        /// </summary>
        public StiWpfDotMatrixViewerControl()
        {
            // Registers this control as the static popup host for StiWindow instances.
            StiWindow.StaticParentPopup = this;
            StiThemesHelper.LoadTheme(this);
            this.LockSaveConfig = true;
            this.InitializeComponent();
            // Names come from the same source as GetEncodings, so a selected name can later be
            // resolved back to an Encoding.
            this.comboBoxEncoding.ItemsSource = this.GetEncodingNames();
            // Starts on the system default encoding. LoadConfig may then replace it with the saved
            // index.
            this.comboBoxEncoding.SelectedItem = Encoding.Default.EncodingName;
            this.cbEscapeCodesCollectionList.Items.Clear();
            foreach (string str in this.GetEscapeCodesCollectionsNames())
            {
                this.cbEscapeCodesCollectionList.Items.Add(str);
            }
            // Selects the first collection only when at least one exists; with an empty list
            // nothing is selected.
            if (this.cbEscapeCodesCollectionList.Items.Count > 0)
            {
                this.cbEscapeCodesCollectionList.SelectedIndex = 0;
            }
            this.Localize();
            this.LoadConfig();
            // From here on, control changes may write settings through SaveConfig.
            this.LockSaveConfig = false;
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.InvokeClose();
        }

        private void buttonOpen_Click(object sender, RoutedEventArgs e)
        {
            this.InvokeClickOpenButton();
        }

        private void buttonPrint_Click(object sender, RoutedEventArgs e)
        {
            this.InvokeClickPrintButton();
        }

        /// <summary>
        /// Two overloads are needed because WPF button clicks pass RoutedEventArgs while other
        /// sources pass plain EventArgs.
        /// </summary>
        private void buttonRefresh_Click(object sender, RoutedEventArgs e)
        {
            this.RefreshDotMatrixReport();
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            this.RefreshDotMatrixReport();
        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            this.InvokeClickSaveButton();
        }

        /// <summary>
        /// Shared by the settings checkboxes; when auto refresh is off, changes wait for the
        /// Refresh button.
        /// </summary>
        private void checkBox_Checked(object sender, RoutedEventArgs e)
        {
            // The null check covers events raised during InitializeComponent before this field is
            // assigned.
            if ((this.checkBoxAutoRefresh != null) && this.checkBoxAutoRefresh.IsChecked.Value)
            {
                this.RefreshDotMatrixReport();
            }
        }

        /// <summary>
        /// Refreshes only when a dropdown closes, not on every selection change, and only with auto
        /// refresh on.
        /// </summary>
        private void comboBox_DropDownClosed(object sender, EventArgs e)
        {
            if ((this.checkBoxAutoRefresh != null) && this.checkBoxAutoRefresh.IsChecked.Value)
            {
                this.RefreshDotMatrixReport();
            }
        }

        /// <summary>
        /// Skipped while LoadConfig runs, so restoring expanders does not write half-loaded state
        /// back.
        /// </summary>
        private void groupBoxSettings_CollapsedChange(object sender, EventArgs e)
        {
            if (!this.LockDotMatrixUpdate)
            {
                this.SaveConfig();
            }
        }

        /// <summary>
        /// Relies on SaveConfig's own LockSaveConfig check rather than on LockDotMatrixUpdate.
        /// </summary>
        private void expanderBorderType_Collapsed(object sender, RoutedEventArgs e)
        {
            this.SaveConfig();
        }

        /// <summary>
        /// Removes a hosted window and closes the popup once no child is left, so the popup stays
        /// open while any window remains.
        /// </summary>
        public void CloseWindow(StiWindow window)
        {
            if (window != null)
            {
                this.popupXbapControl.Children.Remove(window);
                if (this.popupXbapControl.Children.Count == 0)
                {
                    this.popupXbapWindow.IsOpen = false;
                }
            }
        }

        /// <summary>
        /// Hosts the window inside the popup and opens the popup on the first window; later windows
        /// stack in the same container.
        /// </summary>
        public void ShowNewWindow(StiWindow window)
        {
            if (window != null)
            {
                window.ParentPopup = this;
                this.popupXbapControl.Children.Add(window);
                if (!this.popupXbapWindow.IsOpen)
                {
                    this.popupXbapWindow.IsOpen = true;
                }
            }
        }

        /// <summary>
        /// Returns names from DefaultEncodings when that option is set, otherwise the helper's full
        /// list. It must stay in step with GetEncodings, because names are matched against that
        /// array.
        /// </summary>
        private string[] GetEncodingNames()
        {
            if (StiOptions.Viewer.DotMatrix.DefaultEncodings != null)
            {
                return StiEncodingHelper.GetEncodingNames(StiOptions.Viewer.DotMatrix.DefaultEncodings);
            }
            return StiEncodingHelper.GetEncodingNames();
        }

        /// <summary>
        /// Supplies the array that StiEncodingHelper.GetEncodingFromName searches for the selected
        /// name.
        /// </summary>
        private Encoding[] GetEncodings()
        {
            if (StiOptions.Viewer.DotMatrix.DefaultEncodings != null)
            {
                return StiOptions.Viewer.DotMatrix.DefaultEncodings;
            }
            return StiEncodingHelper.GetEncodings();
        }

        /// <summary>
        /// Builds one display name per registered escape-code collection, in list order, so a list
        /// index matches the collection index.
        /// </summary>
        private string[] GetEscapeCodesCollectionsNames()
        {
            string[] strArray = new string[StiOptions.Export.Txt.EscapeCodesCollectionList.Count];
            for (int i = 0; i < strArray.Length; i++)
            {
                StiEscapeCodesCollection escapeCodesCollection = StiOptions.Export.Txt.EscapeCodesCollectionList[i];
                string escapeCodesCollectionName = escapeCodesCollection.Name;
                // A null or empty name becomes a numbered placeholder; for example, a nameless
                // third entry (i = 2) shows as "unknown_3".
                if ((escapeCodesCollectionName == null) || (escapeCodesCollectionName.Length == 0))
                {
                    escapeCodesCollectionName = $"unknown_{i + 1}";
                }
                strArray[i] = escapeCodesCollectionName;
            }
            return strArray;
        }

        /// <summary>
        /// Measures the string in 12-point Arial, the size used to widen the toolbar labels so
        /// their text fits.
        /// </summary>
        private double GetTextWidth(string str)
        {
            FormattedText text = new FormattedText(str, CultureInfo.InvariantCulture, FlowDirection.LeftToRight, new Typeface("Arial"), 12.0, Brushes.Black);
            return text.Width;
        }

        /// <summary>
        /// A subscribed handler takes over fully; the built-in file dialog runs only when nobody
        /// listens.
        /// </summary>
        public void InvokeClickOpenButton()
        {
            if (this.clickOpenButtonEventHandler != null)
            {
                this.clickOpenButtonEventHandler(this, EventArgs.Empty);
            }
            else
            {
                this.OnClickOpenButton(this);
            }
        }

        /// <summary>
        /// Same pattern as the open button: either the subscriber prints or OnClickPrintButton
        /// does.
        /// </summary>
        public void InvokeClickPrintButton()
        {
            if (this.clickPrintButtonEventHandler != null)
            {
                this.clickPrintButtonEventHandler(this, EventArgs.Empty);
            }
            else
            {
                this.OnClickPrintButton(this);
            }
        }

        /// <summary>
        /// Either a subscriber handles saving or OnClickSaveButton writes the text file.
        /// </summary>
        public void InvokeClickSaveButton()
        {
            if (this.clickSaveButtonEventHandler != null)
            {
                this.clickSaveButtonEventHandler(this, EventArgs.Empty);
            }
            else
            {
                this.OnClickSaveButton(this);
            }
        }

        /// <summary>
        /// Unlike the other Invoke methods, OnClose runs even when handlers exist, so settings are
        /// saved and the report is released after subscribers are notified.
        /// </summary>
        public void InvokeClose()
        {
            if (this.closeEventHandler != null)
            {
                this.closeEventHandler(this, EventArgs.Empty);
            }
            this.OnClose(this);
        }

        /// <summary>
        /// Restores expanders, checkboxes, radio buttons, zoom, escape-code collection and encoding
        /// from settings. It then decides toolbar button visibility and refreshes when the report
        /// previews in dot-matrix mode. The whole settings block runs only when the config service
        /// is registered.
        /// </summary>
        public void LoadConfig()
        {
            StiDotMatrixViewerConfigService service = StiConfig.Services.GetService(typeof(StiDotMatrixViewerConfigService)) as StiDotMatrixViewerConfigService;
            if (service != null)
            {
                // This value has bits 0 through 27 set, so every flag tested below (16, 32, 64,
                // 8388608) passes when no report supplies its own PreviewSettings.
                StiPreviewSettings allButtons = (StiPreviewSettings) 0xfffffff;
                if (this.CurrentReport != null)
                {
                    allButtons = (StiPreviewSettings) this.CurrentReport.PreviewSettings;
                }
                // Reloads from storage so values saved by another instance are seen.
                StiSettings.Load();
                this.LockDotMatrixUpdate = true;
                // Expander keys store "collapsed", hence the double negation. The default passed
                // is the negated current state, so a missing key leaves the expander as it is:
                // expanded gives default false, which negates back to expanded.
                this.expanderBorderType.IsExpanded = !StiSettings.GetBool("Viewer", "groupBoxBorderType", !this.expanderBorderType.IsExpanded);
                this.expanderEncoding.IsExpanded = !StiSettings.GetBool("Viewer", "groupBoxEncoding", !this.expanderEncoding.IsExpanded);
                this.expanderEscapeCodes.IsExpanded = !StiSettings.GetBool("Viewer", "groupBoxEscapeCodes", !this.expanderEscapeCodes.IsExpanded);
                this.expanderRefresh.IsExpanded = !StiSettings.GetBool("Viewer", "groupBoxRefresh", !this.expanderRefresh.IsExpanded);
                this.expanderSettings.IsExpanded = !StiSettings.GetBool("Viewer", "groupBoxSettings", !this.expanderSettings.IsExpanded);
                this.expanderZoom.IsExpanded = !StiSettings.GetBool("Viewer", "groupBoxZoom", !this.expanderZoom.IsExpanded);
                this.checkBoxCutLongLines.IsChecked = new bool?(StiSettings.GetBool("Viewer", "CutLongLines", this.checkBoxCutLongLines.IsChecked.Value));
                this.checkBoxDrawBorder.IsChecked = new bool?(StiSettings.GetBool("Viewer", "DrawBorder", this.checkBoxDrawBorder.IsChecked.Value));
                this.checkBoxKillSpaceLines.IsChecked = new bool?(StiSettings.GetBool("Viewer", "KillSpaceLines", this.checkBoxKillSpaceLines.IsChecked.Value));
                this.checkBoxKillSpaceGraphLines.IsChecked = new bool?(StiSettings.GetBool("Viewer", "KillSpaceGraphLines", this.checkBoxKillSpaceGraphLines.IsChecked.Value));
                this.checkBoxPutFeedPageCode.IsChecked = new bool?(StiSettings.GetBool("Viewer", "PutFeedPageCode", this.checkBoxPutFeedPageCode.IsChecked.Value));
                this.cbUseEscapeCodes.IsChecked = new bool?(StiSettings.GetBool("Viewer", "UseEscapeCodes", this.cbUseEscapeCodes.IsChecked.Value));
                this.radioButtonSimple.IsChecked = new bool?(StiSettings.GetBool("Viewer", "Simple", this.radioButtonSimple.IsChecked.Value));
                this.radioButtonUnicodeSingle.IsChecked = new bool?(StiSettings.GetBool("Viewer", "UnicodeSingle", this.radioButtonUnicodeSingle.IsChecked.Value));
                this.radioButtonUnicodeDouble.IsChecked = new bool?(StiSettings.GetBool("Viewer", "UnicodeDouble", this.radioButtonUnicodeDouble.IsChecked.Value));
                this.checkBoxAutoRefresh.IsChecked = new bool?(StiSettings.GetBool("Viewer", "AutoRefresh", this.checkBoxAutoRefresh.IsChecked.Value));
                this.comboBoxZoomX.Text = StiSettings.GetStr("Viewer", "ZoomX", this.comboBoxZoomX.Text);
                this.comboBoxZoomY.Text = StiSettings.GetStr("Viewer", "ZoomY", this.comboBoxZoomY.Text);
                // Selects by name; a stored name not in the list selects nothing.
                this.cbEscapeCodesCollectionList.SelectedItem = StiSettings.GetStr("Viewer", "EscapeCodesCollectionName", this.cbEscapeCodesCollectionList.Text);
                // Encoding is stored by index, so it only matches while the encoding list keeps
                // the same order.
                int index = StiSettings.GetInt("Viewer", "Encoding", 0);
                // Guards against a saved index from a longer list; an index at or beyond the count
                // keeps the current selection.
                if (index < this.comboBoxEncoding.Items.Count)
                {
                    this.comboBoxEncoding.SelectedIndex = index;
                }
                // Unlocked before the visibility checks below, which do not raise refreshes.
                this.LockDotMatrixUpdate = false;
                // A button shows only if the report's preview flag allows it, the Show property is
                // true and the service enables it; any single veto hides it. Hidden keeps its
                // layout slot rather than collapsing it.
                this.buttonPrint.Visibility = ((((int) allButtons & 16) > 0) && (this.ShowPrint && service.PrintEnabled)) ? Visibility.Visible : Visibility.Hidden;
                this.buttonSave.Visibility = ((((int) allButtons & 64) > 0) && (this.ShowSave && service.SaveEnabled)) ? Visibility.Visible : Visibility.Hidden;
                this.buttonOpen.Visibility = ((((int) allButtons & 32) > 0) && (this.ShowOpen && service.OpenEnabled)) ? Visibility.Visible : Visibility.Hidden;
                this.buttonClose.Visibility = ((((int) allButtons & 8388608) > 0) && (this.ShowCloseButton && service.CloseEnabled)) ? Visibility.Visible : Visibility.Hidden;
            }
            // With no report, as in the constructor, nothing is rendered here.
            if ((this.CurrentReport != null) && ((this.CurrentReport.PreviewMode == StiPreviewMode.DotMatrix) || (this.CurrentReport.PreviewMode == StiPreviewMode.StandardAndDotMatrix)))
            {
                this.RefreshDotMatrixReport();
            }
        }

        /// <summary>
        /// Applies localized text to tooltips, labels, expander headers and options. Any failure
        /// ends the method quietly, leaving the remaining captions as they were.
        /// </summary>
        public void Localize()
        {
            try
            {
                this.buttonPrint.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Print"));
                this.buttonOpen.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                this.buttonSave.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));
                this.labelReportPrint.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Print"));
                this.labelReportOpen.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                this.labelReportSave.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));
                // Sizes each label to its text plus 10 units of padding; a measured width of 27.4
                // gives Math.Round 27, so 37.
                this.labelReportPrint.Width = Math.Round(this.GetTextWidth(this.labelReportPrint.Text)) + 10.0;
                this.labelReportOpen.Width = Math.Round(this.GetTextWidth(this.labelReportOpen.Text)) + 10.0;
                this.labelReportSave.Width = Math.Round(this.GetTextWidth(this.labelReportSave.Text)) + 10.0;
                this.buttonClose.Content = StiLocalization.Get("FormViewer", "Close");
                // Colons are removed from the encoding caption because it serves as an expander
                // header.
                this.expanderEncoding.Header = StiLocalization.Get("Export", "Encoding").Replace(":", "");
                this.expanderBorderType.Header = StiLocalization.Get("Export", "TxtBorderType");
                this.expanderSettings.Header = StiLocalization.Get("Export", "Settings");
                this.expanderZoom.Header = StiLocalization.Get("FormViewer", "Zoom");
                this.expanderRefresh.Header = StiLocalization.Get("PropertyMain", "Refresh");
                this.checkBoxDrawBorder.Content = StiLocalization.Get("Export", "TxtDrawBorder");
                this.checkBoxCutLongLines.Content = StiLocalization.Get("Export", "TxtCutLongLines");
                this.checkBoxAutoRefresh.Content = StiLocalization.Get("PropertyMain", "AutoRefresh");
                this.buttonRefresh.Content = StiLocalization.Get("PropertyMain", "Refresh");
                this.radioButtonSimple.Content = StiLocalization.Get("Export", "TxtBorderTypeSimple");
                this.radioButtonUnicodeSingle.Content = StiLocalization.Get("Export", "TxtBorderTypeSingle");
                this.radioButtonUnicodeDouble.Content = StiLocalization.Get("Export", "TxtBorderTypeDouble");
                this.checkBoxKillSpaceLines.Content = StiLocalization.Get("Export", "TxtKillSpaceLines");
                this.checkBoxKillSpaceGraphLines.Content = StiLocalization.Get("Export", "TxtKillSpaceGraphLines");
                this.checkBoxCutLongLines.Content = StiLocalization.Get("Export", "TxtCutLongLines");
                this.checkBoxPutFeedPageCode.Content = StiLocalization.Get("Export", "TxtPutFeedPageCode");
                this.expanderEscapeCodes.Header = StiLocalization.Get("Export", "EscapeCodes");
                this.cbUseEscapeCodes.Content = StiLocalization.Get("Export", "UseEscapeCodes");
                this.labelX.Content = StiLocalization.Get("Export", "X");
                this.labelY.Content = StiLocalization.Get("Export", "Y");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Lets the user pick a text file and shows its content in the viewer. The starting folder
        /// comes from StiOptions first and the saved "ReportSaveLoadPath" second, and is used only
        /// if that directory exists. Nothing happens without a current report.
        /// </summary>
        protected virtual void OnClickOpenButton(object sender)
        {
            if (this.CurrentReport != null)
            {
                System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
                StiSettings.Load();
                string reportSaveLoadPath = StiOptions.Viewer.Windows.ReportSaveLoadPath;
                if ((reportSaveLoadPath == null) || (reportSaveLoadPath.Length == 0))
                {
                    reportSaveLoadPath = StiSettings.GetStr("Viewer", "ReportSaveLoadPath", string.Empty);
                }
                if (((reportSaveLoadPath != null) && (reportSaveLoadPath.Length > 0)) && Directory.Exists(reportSaveLoadPath))
                {
                    dialog.InitialDirectory = reportSaveLoadPath;
                }
                dialog.Filter = StiLocalization.Get("FileFilters", "TxtFiles");
                dialog.RestoreDirectory = true;
                dialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                // A cancelled dialog or an empty file name leaves the viewer and
                // LoadedReportFileName unchanged.
                if ((dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) && !string.IsNullOrEmpty(dialog.FileName))
                {
                    StiSettings.Load();
                    reportSaveLoadPath = StiOptions.Viewer.Windows.ReportSaveLoadPath;
                    if ((reportSaveLoadPath == null) || (reportSaveLoadPath.Length == 0))
                    {
                        reportSaveLoadPath = StiSettings.GetStr("Viewer", "ReportSaveLoadPath", string.Empty);
                    }
                    if (((reportSaveLoadPath != null) && (reportSaveLoadPath.Length > 0)) && Directory.Exists(reportSaveLoadPath))
                    {
                        dialog.InitialDirectory = reportSaveLoadPath;
                    }
                    // Reads with the encoding chosen in the combo box, resolved against the same
                    // array the names came from.
                    StreamReader reader = new StreamReader(dialog.FileName, StiEncodingHelper.GetEncodingFromName(this.comboBoxEncoding.SelectedItem as string, this.GetEncodings()));
                    // The file content is handed to SetRTFText as is, so it is parsed as RTF.
                    this.SetRTFText(reader.ReadToEnd());
                    reader.Close();
                    this.LoadedReportFileName = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Sends the report straight to the printer named in the report's printer settings, using
        /// the current border, line, page-feed, zoom and escape-code choices.
        /// </summary>
        protected virtual void OnClickPrintButton(object sender)
        {
            if (this.CurrentReport != null)
            {
                // Border type falls back to Simple unless one of the Unicode radio buttons is
                // checked.
                StiTxtBorderType simple = StiTxtBorderType.Simple;
                if (this.radioButtonUnicodeSingle.IsChecked.Value)
                {
                    simple = StiTxtBorderType.UnicodeSingle;
                }
                else if (this.radioButtonUnicodeDouble.IsChecked.Value)
                {
                    simple = StiTxtBorderType.UnicodeDouble;
                }
                float x = 1f;
                float y = 1f;
                // Zoom text is expected to end with one suffix character that is dropped before
                // parsing; "150%" becomes 1.5. Any parse failure, including empty text, leaves
                // both factors at 1, because a failure on X also skips Y.
                try
                {
                    x = float.Parse(this.comboBoxZoomX.Text.Substring(0, this.comboBoxZoomX.Text.Length - 1)) / 100f;
                    y = float.Parse(this.comboBoxZoomY.Text.Substring(0, this.comboBoxZoomY.Text.Length - 1)) / 100f;
                }
                catch
                {
                }
                // The two -1 arguments are passed through to the provider unchanged.
                StiDotMatrixPrintProvider.PrintToDotMatrixPrinter(this.CurrentReport, this.CurrentReport.PrinterSettings.PrinterName, StiEncodingHelper.GetEncodingFromName(this.comboBoxEncoding.SelectedItem as string, this.GetEncodings()), this.checkBoxDrawBorder.IsChecked.Value, simple, this.checkBoxKillSpaceLines.IsChecked.Value, this.checkBoxKillSpaceGraphLines.IsChecked.Value, this.checkBoxPutFeedPageCode.IsChecked.Value, this.checkBoxCutLongLines.IsChecked.Value, x, y, -1, -1, this.cbUseEscapeCodes.IsChecked.Value, this.cbEscapeCodesCollectionList.Text);
            }
        }

        /// <summary>
        /// Generates the dot-matrix text for all pages and writes it to a file chosen by the user.
        /// The file name defaults to the report alias with a "txt" extension, and the file is
        /// written in the encoding selected in the combo box.
        /// </summary>
        protected virtual void OnClickSaveButton(object sender)
        {
            if (this.CurrentReport != null)
            {
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                StiSettings.Load();
                string reportSaveLoadPath = StiOptions.Viewer.Windows.ReportSaveLoadPath;
                if ((reportSaveLoadPath == null) || (reportSaveLoadPath.Length == 0))
                {
                    reportSaveLoadPath = StiSettings.GetStr("Viewer", "ReportSaveLoadPath", string.Empty);
                }
                if (((reportSaveLoadPath != null) && (reportSaveLoadPath.Length > 0)) && Directory.Exists(reportSaveLoadPath))
                {
                    dialog.InitialDirectory = reportSaveLoadPath;
                }
                dialog.Filter = StiLocalization.Get("FileFilters", "TxtFiles");
                dialog.RestoreDirectory = true;
                dialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));
                dialog.FileName = this.CurrentReport.ReportAlias;
                dialog.DefaultExt = "txt";
                if ((dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) && !string.IsNullOrEmpty(dialog.FileName))
                {
                    StiSettings.Load();
                    reportSaveLoadPath = StiOptions.Viewer.Windows.ReportSaveLoadPath;
                    if ((reportSaveLoadPath == null) || (reportSaveLoadPath.Length == 0))
                    {
                        reportSaveLoadPath = StiSettings.GetStr("Viewer", "ReportSaveLoadPath", string.Empty);
                    }
                    if (((reportSaveLoadPath != null) && (reportSaveLoadPath.Length > 0)) && Directory.Exists(reportSaveLoadPath))
                    {
                        dialog.InitialDirectory = reportSaveLoadPath;
                    }
                    // The second argument false overwrites any existing file rather than
                    // appending.
                    using (StreamWriter writer = new StreamWriter(dialog.FileName, false, StiEncodingHelper.GetEncodingFromName(this.comboBoxEncoding.SelectedItem as string, this.GetEncodings())))
                    {
                        StiTxtBorderType simple = StiTxtBorderType.Simple;
                        if (this.radioButtonUnicodeSingle.IsChecked.GetValueOrDefault())
                        {
                            simple = StiTxtBorderType.UnicodeSingle;
                        }
                        else if (this.radioButtonUnicodeDouble.IsChecked.GetValueOrDefault())
                        {
                            simple = StiTxtBorderType.UnicodeDouble;
                        }
                        float x = 1f;
                        float y = 1f;
                        try
                        {
                            // Empty zoom text skips parsing and keeps the factor at 1; other
                            // unparsable text is caught and also keeps 1.
                            if (this.comboBoxZoomX.Text.Length > 0)
                            {
                                x = float.Parse(this.comboBoxZoomX.Text.Substring(0, this.comboBoxZoomX.Text.Length - 1)) / 100f;
                            }
                            if (this.comboBoxZoomY.Text.Length > 0)
                            {
                                y = float.Parse(this.comboBoxZoomY.Text.Substring(0, this.comboBoxZoomY.Text.Length - 1)) / 100f;
                            }
                        }
                        catch
                        {
                        }
                        // The text is requested with UTF8 as the provider's encoding argument; the
                        // StreamWriter then converts it to the selected file encoding.
                        string str = StiDotMatrixPrintProvider.GetReportForDotMatrixReport(this.CurrentReport, Encoding.UTF8, this.checkBoxDrawBorder.IsChecked.Value, simple, this.checkBoxKillSpaceLines.IsChecked.Value, this.checkBoxKillSpaceGraphLines.IsChecked.Value, this.checkBoxPutFeedPageCode.IsChecked.Value, this.checkBoxCutLongLines.IsChecked.Value, x, y, StiPagesRange.All, this.cbUseEscapeCodes.IsChecked.Value, this.cbEscapeCodesCollectionList.Text);
                        writer.Write(str);
                        writer.Flush();
                        writer.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when a report is loaded: settings are saved and the report is detached, which
        /// also unsubscribes its refresh events.
        /// </summary>
        protected virtual void OnClose(object sender)
        {
            if (this.CurrentReport != null)
            {
                this.SaveConfig();
                this.Report = null;
            }
        }

        /// <summary>
        /// Keeps the UI responsive during long work and cancels it by throwing
        /// StopProgressException once the user breaks the progress.
        /// </summary>
        private void OnLoading(object sender, EventArgs e)
        {
            StiWpfApplication.DoEvents();
            if ((this.progress != null) && this.progress.IsBreaked)
            {
                throw new StopProgressException();
            }
        }

        /// <summary>
        /// Subscribed to the report's RefreshViewer event in the Report setter, so the text is
        /// rebuilt whenever the report asks for it.
        /// </summary>
        private void OnRefreshViewer(object sender, EventArgs e)
        {
            this.RefreshDotMatrixReport();
        }

        /// <summary>
        /// Same pumping and cancellation as OnLoading, for save operations.
        /// </summary>
        private void OnSaving(object sender, EventArgs e)
        {
            StiWpfApplication.DoEvents();
            if (this.progress.IsBreaked)
            {
                throw new StopProgressException();
            }
        }

        /// <summary>
        /// Rebuilds the RTF document from the current report and settings. The steps are: generate
        /// plain text, escape it for RTF, map escape codes to RTF formatting or literal text, turn
        /// CRLF into paragraph breaks and drop form feeds. The result is wrapped in a fixed header
        /// and closing brace.
        /// </summary>
        private void RefreshDotMatrixReport()
        {
            if (this.CurrentReport != null)
            {
                // Skips the refresh when one is already running or LoadConfig is restoring
                // controls.
                if (!this.LockDotMatrixUpdate)
                {
                    this.LockDotMatrixUpdate = true;
                    StiTxtBorderType type = StiTxtBorderType.Simple;
                    if (this.radioButtonUnicodeSingle.IsChecked.GetValueOrDefault())
                    {
                        type = StiTxtBorderType.UnicodeSingle;
                    }
                    else if (this.radioButtonUnicodeDouble.IsChecked.GetValueOrDefault())
                    {
                        type = StiTxtBorderType.UnicodeDouble;
                    }
                    float x = 1f;
                    float y = 1f;
                    try
                    {
                        if (this.comboBoxZoomX.Text.Length > 0)
                        {
                            x = float.Parse(this.comboBoxZoomX.Text.Substring(0, this.comboBoxZoomX.Text.Length - 1)) / 100f;
                        }
                        if (this.comboBoxZoomY.Text.Length > 0)
                        {
                            y = float.Parse(this.comboBoxZoomY.Text.Substring(0, this.comboBoxZoomY.Text.Length - 1)) / 100f;
                        }
                    }
                    catch
                    {
                    }
                    // Fixed RTF prologue that declares a single Courier New font and opens the
                    // first paragraph.
                    string rtfHeader = "{\\rtf1\\ansi\\ansicpg1251\\deff0\\deflang1049{\\fonttbl{\\f0\\fnil\\fcharset204{\\*\\fname Courier New;}Courier New CYR;}}\r\n\\viewkind4\\uc1\\pard\\f0\\fs17\\par\r\n";
                    string stringFromString = StiDotMatrixPrintProvider.GetReportForDotMatrixReport(this.CurrentReport, Encoding.UTF8, this.checkBoxDrawBorder.IsChecked.Value, type, this.checkBoxKillSpaceLines.IsChecked.Value, this.checkBoxKillSpaceGraphLines.IsChecked.Value, this.checkBoxPutFeedPageCode.IsChecked.Value, this.checkBoxCutLongLines.IsChecked.Value, x, y, StiPagesRange.All, this.cbUseEscapeCodes.IsChecked.Value, this.cbEscapeCodesCollectionList.Text);
                    // Escaping happens before the replacements below, so the RTF control words
                    // they insert are not escaped again.
                    stringFromString = EscapeRtf(stringFromString);
                    // Maps collection keys to RTF formatting; for example, a key "b" becomes "\b "
                    // and "/b" becomes "\b0 ". Both "/sup" and "/sub" reset to normal baseline.
                    Hashtable equivalentControlCodes = new Hashtable();
                    equivalentControlCodes["b"] = @"\b ";
                    equivalentControlCodes["/b"] = @"\b0 ";
                    equivalentControlCodes["i"] = @"\i ";
                    equivalentControlCodes["/i"] = @"\i0 ";
                    equivalentControlCodes["u"] = @"\ul ";
                    equivalentControlCodes["/u"] = @"\ul0 ";
                    equivalentControlCodes["sup"] = @"\super ";
                    equivalentControlCodes["/sup"] = @"\nosupersub ";
                    equivalentControlCodes["sub"] = @"\sub ";
                    equivalentControlCodes["/sub"] = @"\nosupersub ";
                    StiEscapeCodesCollection escapeCodesCollection = StiEscapeCodesCollection.GetEscapeCodesCollection(this.cbEscapeCodesCollectionList.Text);
                    // Each entry's value is the escape code as it appears in the generated text,
                    // and its key names what to put in its place. Keys without an RTF equivalent
                    // are inserted as escaped literal text.
                    foreach (DictionaryEntry entry in escapeCodesCollection)
                    {
                        string escapeCode = (string) entry.Value;
                        string replacement = (string) entry.Key;
                        if (equivalentControlCodes.Contains(replacement))
                        {
                            replacement = (string) equivalentControlCodes[replacement];
                        }
                        else
                        {
                            replacement = EscapeRtf(replacement);
                        }
                        // The code is escaped before searching because the text it must match was
                        // escaped above.
                        stringFromString = stringFromString.Replace(EscapeRtf(escapeCode), replacement);
                    }
                    // Runs after escape-code replacement so each report line break becomes an RTF
                    // paragraph mark.
                    stringFromString = stringFromString.Replace("\r\n", @"\par ");
                    // Form feeds (page breaks in the text) are dropped, so pages run on in the
                    // preview.
                    stringFromString = stringFromString.Replace("\x000c", "");
                    this.SetRTFText(rtfHeader + stringFromString + "}");
                    this.LockDotMatrixUpdate = false;
                }
            }
        }

        /// <summary>
        /// Writes every persisted control state under the "Viewer" section, then saves once. It
        /// does nothing while the constructor holds LockSaveConfig.
        /// </summary>
        public void SaveConfig()
        {
            if (!this.LockSaveConfig)
            {
                StiSettings.Load();
                // Stored as "collapsed" (the negated IsExpanded), the inverse of what LoadConfig
                // negates back.
                StiSettings.Set("Viewer", "groupBoxBorderType", !this.expanderBorderType.IsExpanded);
                StiSettings.Set("Viewer", "groupBoxEscapeCodes", !this.expanderEscapeCodes.IsExpanded);
                StiSettings.Set("Viewer", "groupBoxEncoding", !this.expanderEncoding.IsExpanded);
                StiSettings.Set("Viewer", "groupBoxRefresh", !this.expanderRefresh.IsExpanded);
                StiSettings.Set("Viewer", "groupBoxSettings", !this.expanderSettings.IsExpanded);
                StiSettings.Set("Viewer", "groupBoxZoom", !this.expanderZoom.IsExpanded);
                StiSettings.Set("Viewer", "UseEscapeCodes", this.cbUseEscapeCodes.IsChecked.Value);
                StiSettings.Set("Viewer", "CutLongLines", this.checkBoxCutLongLines.IsChecked.Value);
                StiSettings.Set("Viewer", "DrawBorder", this.checkBoxDrawBorder.IsChecked.Value);
                StiSettings.Set("Viewer", "KillSpaceLines", this.checkBoxKillSpaceLines.IsChecked.Value);
                StiSettings.Set("Viewer", "KillSpaceGraphLines", this.checkBoxKillSpaceGraphLines.IsChecked.Value);
                StiSettings.Set("Viewer", "PutFeedPageCode", this.checkBoxPutFeedPageCode.IsChecked.Value);
                StiSettings.Set("Viewer", "Simple", this.radioButtonSimple.IsChecked.Value);
                StiSettings.Set("Viewer", "UnicodeSingle", this.radioButtonUnicodeSingle.IsChecked.Value);
                StiSettings.Set("Viewer", "UnicodeDouble", this.radioButtonUnicodeDouble.IsChecked.Value);
                StiSettings.Set("Viewer", "AutoRefresh", this.checkBoxAutoRefresh.IsChecked.Value);
                StiSettings.Set("Viewer", "ZoomX", this.comboBoxZoomX.Text);
                StiSettings.Set("Viewer", "ZoomY", this.comboBoxZoomY.Text);
                StiSettings.Set("Viewer", "EscapeCodesCollectionName", this.cbEscapeCodesCollectionList.Text);
                // Saved as an index, so restoring depends on the same encoding list order.
                StiSettings.Set("Viewer", "Encoding", this.comboBoxEncoding.SelectedIndex);
                StiSettings.Save();
            }
        }

        private static string EscapeRtf(string text)
        {
            StringBuilder sb = new StringBuilder(text.Length);
            foreach (char c in text)
            {
                if ((c == '\\') || (c == '{') || (c == '}'))
                {
                    sb.Append('\\').Append(c);
                }
                else if (c > 127)
                {
                    sb.Append("\\u").Append(((int) (short) c).ToString(CultureInfo.InvariantCulture)).Append('?');
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Replaces the whole document of the text box with the given RTF.
        /// </summary>
        public void SetRTFText(string rtf)
        {
            TextRange range = new TextRange(this.textBoxReport.Document.ContentStart, this.textBoxReport.Document.ContentEnd);
            using (MemoryStream stream = new MemoryStream())
            {
                // The string is encoded to bytes first because TextRange.Load reads from a stream.
                using (StreamWriter writer = new StreamWriter(stream))
                {
                    writer.Write(rtf);
                    // Flush then rewind: without Flush the bytes may still sit in the writer, and
                    // without Seek the load would start at the end of the stream.
                    writer.Flush();
                    stream.Seek(0L, SeekOrigin.Begin);
                    range.Load(stream, DataFormats.Rtf);
                }
            }
        }

        /// <summary>
        /// Runs once before the first instance is created, marking the WPF options as running in a
        /// browser application.
        /// </summary>
        static StiWpfDotMatrixViewerControl()
        {
            StiOptions.Wpf.WpfBrowserApplication.IsWpfBrowserApplication = true;
        }

        /// <summary>
        /// Reads 0 and ignores writes when no report is loaded.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int CurrentPrintPage
        {
            get
            {
                if (this.CurrentReport == null)
                {
                    return 0;
                }
                return this.CurrentReport.CurrentPrintPage;
            }
            set
            {
                if (this.CurrentReport != null)
                {
                    this.CurrentReport.CurrentPrintPage = value;
                }
            }
        }

        /// <summary>
        /// Prefers the compiled report when one exists, so rendering, printing and settings use it
        /// rather than the source report.
        /// </summary>
        internal StiReport CurrentReport
        {
            get
            {
                if (this.report == null)
                {
                    return null;
                }
                if (this.report.CompiledReport != null)
                {
                    return this.report.CompiledReport;
                }
                return this.report;
            }
        }

        /// <summary>
        /// Setting it changes visibility at once; LoadConfig later combines it with the report
        /// flags and the service.
        /// </summary>
        [Category("Parameters"), DefaultValue(true)]
        public bool ShowCloseButton
        {
            get
            {
                return this.showCloseButton;
            }
            set
            {
                this.showCloseButton = value;
                this.buttonClose.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        [Category("Parameters"), DefaultValue(true)]
        public bool ShowOpen
        {
            get
            {
                return this.showOpen;
            }
            set
            {
                this.showOpen = value;
                this.buttonOpen.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        [Category("Parameters"), DefaultValue(true)]
        public bool ShowPrint
        {
            get
            {
                return this.showPrint;
            }
            set
            {
                this.showPrint = value;
                this.buttonPrint.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        [Category("Parameters"), DefaultValue(true)]
        public bool ShowSave
        {
            get
            {
                return this.showSave;
            }
            set
            {
                this.showSave = value;
                this.buttonSave.Visibility = value ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// Saves the current settings, moves the refresh subscriptions from the old report and its
        /// compiled report to the new ones, then stores the value and re-renders. Assigning the
        /// same report again skips resubscribing but still saves and refreshes.
        /// </summary>
        public StiReport Report
        {
            get
            {
                return this.report;
            }
            set
            {
                if (this.report != null)
                {
                    this.SaveConfig();
                }
                if (this.report != value)
                {
                    this.LoadedReportFileName = null;
                    if (this.report != null)
                    {
                        // Unsubscribes from the compiled report too, since the new value
                        // subscribes both levels.
                        this.report.RefreshViewer -= new EventHandler(this.OnRefreshViewer);
                        if (this.report.CompiledReport != null)
                        {
                            this.report.CompiledReport.RefreshViewer -= new EventHandler(this.OnRefreshViewer);
                        }
                    }
                    if (value != null)
                    {
                        value.RefreshViewer += new EventHandler(this.OnRefreshViewer);
                        if (value.CompiledReport != null)
                        {
                            value.CompiledReport.RefreshViewer += new EventHandler(this.OnRefreshViewer);
                        }
                    }
                    // Runs before the field is reassigned, so CurrentPrintPage still resolves
                    // through the report being replaced.
                    this.CurrentPrintPage = 0;
                }
                this.report = value;
                // With a null report this does nothing, so the previous text stays in the viewer.
                this.RefreshDotMatrixReport();
            }
        }
    }
}
