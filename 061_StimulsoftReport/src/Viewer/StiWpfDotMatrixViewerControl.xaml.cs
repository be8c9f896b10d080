/*
 * A WPF user control that turns a report into dot-matrix text, shows it in a text box, and lets
 * the user print it to a printer or save it to a text file in a chosen encoding, or load text from
 * a file. The option controls in the expanders feed every render: RefreshDotMatrixReport, the
 * print handler and the save handler each read them again and pass them to
 * StiDotMatrixPrintProvider. LoadConfig and SaveConfig copy those controls to and from StiSettings
 * under the "Viewer" section, and two lock flags keep saving and rendering from running while
 * controls are being filled. Setting Report moves the RefreshViewer subscriptions to the new
 * report and renders at once. The Print, Open and Save buttons raise a public event when it has
 * subscribers and otherwise run the built-in action.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Images;
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Interaction logic for StiWpfDotMatrixViewerControl.xaml.
    /// </summary>
    [StiWpfToolboxBrowsable(true)]
    public partial class StiWpfDotMatrixViewerControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Set only by the constructor while InitializeComponent, Localize and LoadConfig run.
        /// During that time SaveConfig returns at once, so the designer defaults are not written
        /// over the stored settings before those settings have been read.
        /// </summary>
        private bool LockSaveConfig;
        /// <summary>
        /// Re-entrancy guard for rendering. RefreshDotMatrixReport does nothing while it is set and
        /// sets it for its own run. LoadConfig sets it while it writes control values one by one,
        /// so a render triggered by any of those changes is skipped.
        /// GroupBoxSettings_CollapsedChange does not save while it is set.
        /// </summary>
        private bool LockDotMatrixUpdate;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the encodings.
        /// </summary>
        private System.Text.Encoding[] GetEncodings()
        {
            // A non-null DefaultEncodings list replaces the helper's full list. GetEncodingNames
            // uses the same test, so a name chosen in comboBoxEncoding can be resolved back
            // through GetEncodingFromName against the same set of encodings.
            if (StiOptions.Viewer.DotMatrix.DefaultEncodings != null) return StiOptions.Viewer.DotMatrix.DefaultEncodings;
            return StiEncodingHelper.GetEncodings();
        }

        /// <summary>
        /// Returns the encodings names.
        /// </summary>
        private string[] GetEncodingNames()
        {
            // This must pick the same source as GetEncodings, because the combo box holds these
            // names and print, open and save look them up in the GetEncodings array.
            if (StiOptions.Viewer.DotMatrix.DefaultEncodings == null)
                return StiEncodingHelper.GetEncodingNames();

            return StiEncodingHelper.GetEncodingNames(StiOptions.Viewer.DotMatrix.DefaultEncodings);
        }

        /// <summary>
        /// Returns the escape codes collection names.
        /// </summary>
        private string[] GetEscapeCodesCollectionsNames()
        {
            // One name for each collection, in list order, so the position of a name in
            // cbEscapeCodesCollectionList matches the position of its collection in
            // EscapeCodesCollectionList.
            var names = new string[StiOptions.Export.Text.EscapeCodesCollectionList.Count];

            for (int index = 0; index < names.Length; index++)
            {
                var col = StiOptions.Export.Text.EscapeCodesCollectionList[index];
                var name = col.Name;

                // A collection with no name gets a one-based placeholder, so the combo box never
                // shows a blank entry. For example, an unnamed third collection (index 2) becomes
                // "unknown_3".
                if (string.IsNullOrEmpty(name))
                    name = $"unknown_{index + 1}";

                names[index] = name;
            }

            return names;
        }

        /// <summary>
        /// Loads control config from the settings.
        /// </summary>
        public void LoadConfig()
        {
            // Stored settings are applied only when a DotMatrixViewerConfig service is registered.
            // Without one, the controls keep their current values and the button visibility is
            // left as is, but the report is still rendered further down.
            var configService = StiOptions.Services.DotMatrixViewerConfig.FirstOrDefault();
            if (configService != null)
            {
                // With no report, a fixed constant is cast to StiPreviewSettings, so the
                // visibility checks below still have a flag set to test.
                var previewSettings = (StiPreviewSettings)(CurrentReport != null ? CurrentReport.PreviewSettings : 0x0F7FE1FF);
                StiSettings.Load();

                // Blocks renders while about twenty control values are written, so a change that
                // triggers a refresh does not render a half-applied configuration.
                LockDotMatrixUpdate = true;
                // Expander states are stored inverted, with true meaning collapsed. The current
                // state is inverted to form the default and the result is inverted back. For
                // example, an expanded group with no stored key passes false, gets false back and
                // stays expanded.
                this.expanderBorderType.IsExpanded = !StiSettings.GetBool("Viewer", "groupBoxBorderType", !this.expanderBorderType.IsExpanded);
                this.expanderEncoding.IsExpanded = !StiSettings.GetBool("Viewer", "groupBoxEncoding", !this.expanderEncoding.IsExpanded);
                this.expanderEscapeCodes.IsExpanded = !StiSettings.GetBool("Viewer", "groupBoxEscapeCodes", !this.expanderEscapeCodes.IsExpanded);
                this.expanderRefresh.IsExpanded = !StiSettings.GetBool("Viewer", "groupBoxRefresh", !this.expanderRefresh.IsExpanded);
                this.expanderSettings.IsExpanded = !StiSettings.GetBool("Viewer", "groupBoxSettings", !this.expanderSettings.IsExpanded);
                this.expanderZoom.IsExpanded = !StiSettings.GetBool("Viewer", "groupBoxZoom", !this.expanderZoom.IsExpanded);

                // Each default is the control's current state, so a missing key leaves the control
                // unchanged. The comparison with true turns a null IsChecked into false.
                this.checkBoxCutLongLines.IsChecked = StiSettings.GetBool("Viewer", "CutLongLines", this.checkBoxCutLongLines.IsChecked == true);
                this.checkBoxDrawBorder.IsChecked = StiSettings.GetBool("Viewer", "DrawBorder", this.checkBoxDrawBorder.IsChecked == true);
                this.checkBoxKillSpaceLines.IsChecked = StiSettings.GetBool("Viewer", "KillSpaceLines", this.checkBoxKillSpaceLines.IsChecked == true);
                this.checkBoxKillSpaceGraphLines.IsChecked = StiSettings.GetBool("Viewer", "KillSpaceGraphLines", this.checkBoxKillSpaceGraphLines.IsChecked == true);
                this.checkBoxPutFeedPageCode.IsChecked = StiSettings.GetBool("Viewer", "PutFeedPageCode", this.checkBoxPutFeedPageCode.IsChecked == true);
                this.cbUseEscapeCodes.IsChecked = StiSettings.GetBool("Viewer", "UseEscapeCodes", this.cbUseEscapeCodes.IsChecked == true);
                // The three border-type radio buttons are stored as separate flags, and they are
                // restored in this order.
                this.radioButtonSimple.IsChecked = StiSettings.GetBool("Viewer", "Simple", this.radioButtonSimple.IsChecked == true);
                this.radioButtonUnicodeSingle.IsChecked = StiSettings.GetBool("Viewer", "UnicodeSingle", this.radioButtonUnicodeSingle.IsChecked == true);
                this.radioButtonUnicodeDouble.IsChecked = StiSettings.GetBool("Viewer", "UnicodeDouble", this.radioButtonUnicodeDouble.IsChecked == true);
                this.checkBoxAutoRefresh.IsChecked = StiSettings.GetBool("Viewer", "AutoRefresh", this.checkBoxAutoRefresh.IsChecked == true);

                this.comboBoxZoomX.Text = StiSettings.GetStr("Viewer", "ZoomX", this.comboBoxZoomX.Text);
                this.comboBoxZoomY.Text = StiSettings.GetStr("Viewer", "ZoomY", this.comboBoxZoomY.Text);
                // The stored collection name becomes the selected item. The default is the current
                // text, so with no stored name the current selection is kept.
                this.cbEscapeCodesCollectionList.SelectedItem = StiSettings.GetStr("Viewer", "EscapeCodesCollectionName", this.cbEscapeCodesCollectionList.Text);

                // A stored encoding index is applied only when it is below the item count, so an
                // index saved against a longer list is ignored. A stored -1, which is saved when
                // nothing was selected, passes the check and clears the selection.
                var encodingIndex = StiSettings.GetInt("Viewer", "Encoding", 0, false);
                if (encodingIndex < this.comboBoxEncoding.Items.Count)
                    this.comboBoxEncoding.SelectedIndex = encodingIndex;

                // Unlocked before the render at the end of this method, which would otherwise be
                // skipped.
                LockDotMatrixUpdate = false;

                // Visibility is computed from the preview flags and the config service. The Show*
                // properties have already set it directly, and this overrides them.
                this.buttonPrint.Visibility = GetButtonPrintVisibility(previewSettings, configService);
                this.buttonSave.Visibility = GetButtonSaveVisibility(previewSettings, configService);
                this.buttonOpen.Visibility = GetButtonOpenVisibility(previewSettings, configService);
                this.buttonClose.Visibility = GetButtonCloseVisibility(previewSettings, configService);
            }

            if (CurrentReport != null)
            {
                // Renders only when the report's preview mode includes dot-matrix output.
                // Otherwise the text box keeps its previous content.
                if ((CurrentReport.PreviewMode == StiPreviewMode.DotMatrix) ||
                      (CurrentReport.PreviewMode == StiPreviewMode.StandardAndDotMatrix))
                {
                    RefreshDotMatrixReport();
                }
            }
        }

        /// <summary>
        /// Saves control config to XML
        /// </summary>
        public void SaveConfig()
        {
            // True only inside the constructor, so nothing is written until LoadConfig has
            // restored the stored values.
            if (LockSaveConfig) return;

            StiSettings.Load();

            // Stored inverted, matching the reading in LoadConfig: true means the group is
            // collapsed.
            StiSettings.Set("Viewer", "groupBoxBorderType", !this.expanderBorderType.IsExpanded);
            StiSettings.Set("Viewer", "groupBoxEscapeCodes", !this.expanderEscapeCodes.IsExpanded);
            StiSettings.Set("Viewer", "groupBoxEncoding", !this.expanderEncoding.IsExpanded);
            StiSettings.Set("Viewer", "groupBoxRefresh", !this.expanderRefresh.IsExpanded);
            StiSettings.Set("Viewer", "groupBoxSettings", !this.expanderSettings.IsExpanded);
            StiSettings.Set("Viewer", "groupBoxZoom", !this.expanderZoom.IsExpanded);

            StiSettings.Set("Viewer", "UseEscapeCodes", this.cbUseEscapeCodes.IsChecked == true);
            StiSettings.Set("Viewer", "CutLongLines", this.checkBoxCutLongLines.IsChecked == true);
            StiSettings.Set("Viewer", "DrawBorder", this.checkBoxDrawBorder.IsChecked == true);
            StiSettings.Set("Viewer", "KillSpaceLines", this.checkBoxKillSpaceLines.IsChecked == true);
            StiSettings.Set("Viewer", "KillSpaceGraphLines", this.checkBoxKillSpaceGraphLines.IsChecked == true);
            StiSettings.Set("Viewer", "PutFeedPageCode", this.checkBoxPutFeedPageCode.IsChecked == true);
            StiSettings.Set("Viewer", "Simple", this.radioButtonSimple.IsChecked == true);
            StiSettings.Set("Viewer", "UnicodeSingle", this.radioButtonUnicodeSingle.IsChecked == true);
            StiSettings.Set("Viewer", "UnicodeDouble", this.radioButtonUnicodeDouble.IsChecked == true);
            StiSettings.Set("Viewer", "AutoRefresh", this.checkBoxAutoRefresh.IsChecked == true);

            StiSettings.Set("Viewer", "ZoomX", this.comboBoxZoomX.Text);
            StiSettings.Set("Viewer", "ZoomY", this.comboBoxZoomY.Text);

            // The index is saved, not the encoding name, so the stored value stays meaningful only
            // while the encoding list keeps the same order. LoadConfig only checks that the index
            // is within range.
            StiSettings.Set("Viewer", "Encoding", this.comboBoxEncoding.SelectedIndex, false);

            StiSettings.Save();
        }

        /// <summary>
        /// A non-null PrintEnabled on the config service decides the result by itself. Otherwise
        /// both the Print preview flag and ShowPrint must be set. For example, with PrintEnabled
        /// null, the Print bit present and ShowPrint false, the button is collapsed.
        /// </summary>
        private Visibility GetButtonPrintVisibility(StiPreviewSettings settings, StiDotMatrixViewerConfigService configService)
        {
            if (configService.PrintEnabled != null)
                return configService.PrintEnabled == true ? Visibility.Visible : Visibility.Collapsed;

            return (((settings & StiPreviewSettings.Print) > 0) && this.ShowPrint) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Same precedence as the print check: the service's SaveEnabled first, then the Save flag
        /// together with ShowSave.
        /// </summary>
        private Visibility GetButtonSaveVisibility(StiPreviewSettings settings, StiDotMatrixViewerConfigService configService)
        {
            if (configService.SaveEnabled != null)
                return configService.SaveEnabled == true ? Visibility.Visible : Visibility.Collapsed;

            return (((settings & StiPreviewSettings.Save) > 0) && this.ShowSave) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Same precedence: OpenEnabled if set, otherwise the Open flag together with ShowOpen.
        /// </summary>
        private Visibility GetButtonOpenVisibility(StiPreviewSettings settings, StiDotMatrixViewerConfigService configService)
        {
            if (configService.OpenEnabled != null)
                return configService.OpenEnabled == true ? Visibility.Visible : Visibility.Collapsed;

            return (((settings & StiPreviewSettings.Open) > 0) && this.ShowOpen) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Same precedence: CloseEnabled if set, otherwise the CloseButton flag together with
        /// ShowCloseButton.
        /// </summary>
        private Visibility GetButtonCloseVisibility(StiPreviewSettings settings, StiDotMatrixViewerConfigService configService)
        {
            if (configService.CloseEnabled != null)
                return configService.CloseEnabled == true ? Visibility.Visible : Visibility.Collapsed;

            return (((settings & StiPreviewSettings.CloseButton) > 0) && this.ShowCloseButton) ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Measures a string as 12-point Arial, passing StiScaleUI.Factor as pixels per DIP.
        /// Localize uses the width to size the toolbar labels so they fit their localized captions.
        /// </summary>
        private double GetTextWidth(string str)
        {
            var typeface = new Typeface("Arial");

            var formattedText = new FormattedText(str,
                CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                typeface,
                12,
                Brushes.Black,
                StiScaleUI.Factor);

            return formattedText.Width;
        }

        /// <summary>
        /// Refreshes the dot-matrix text of the report.
        /// </summary>
        private void RefreshDotMatrixReport()
        {
            // With no report there is nothing to render, and the text box keeps whatever it shows.
            if (CurrentReport == null) return;

            if (!LockDotMatrixUpdate)
            {
                // Held for the whole render, so a nested refresh caused by the provider or by
                // control events is skipped.
                LockDotMatrixUpdate = true;
                // Simple is the default. If both Unicode options report checked, UnicodeSingle
                // wins because it is tested first.
                StiTxtBorderType borderType = StiTxtBorderType.Simple;

                if (this.radioButtonUnicodeSingle.IsChecked == true)
                    borderType = StiTxtBorderType.UnicodeSingle;

                else if (this.radioButtonUnicodeDouble.IsChecked == true)
                    borderType = StiTxtBorderType.UnicodeDouble;

                // Zoom defaults to 100 percent. The combo text is expected to end with one suffix
                // character, which is cut off before parsing. For example, "150%" becomes "150",
                // which gives 1.5. A parse failure is swallowed, and any zoom not yet assigned
                // stays at 1.
                float zoomX = 1;
                float zoomY = 1;

                try
                {
                    if (this.comboBoxZoomX.Text.Length > 0)
                        zoomX = float.Parse(this.comboBoxZoomX.Text.Substring(0, this.comboBoxZoomX.Text.Length - 1)) / 100;

                    if (this.comboBoxZoomY.Text.Length > 0)
                        zoomY = float.Parse(this.comboBoxZoomY.Text.Substring(0, this.comboBoxZoomY.Text.Length - 1)) / 100;
                }
                catch
                {
                }

                // The display copy is always built as UTF-8 for all pages. The encoding chosen in
                // comboBoxEncoding is used only when printing, saving and opening.
                var text = StiDotMatrixPrintProvider.GetReportForDotMatrixReport(CurrentReport,
                    System.Text.Encoding.UTF8,
                    this.checkBoxDrawBorder.IsChecked == true,
                    borderType,
                    this.checkBoxKillSpaceLines.IsChecked == true,
                    this.checkBoxKillSpaceGraphLines.IsChecked == true,
                    this.checkBoxPutFeedPageCode.IsChecked == true,
                    this.checkBoxCutLongLines.IsChecked == true,
                    zoomX,
                    zoomY,
                    StiPagesRange.All,
                    this.cbUseEscapeCodes.IsChecked == true,
                    this.cbEscapeCodesCollectionList.Text);

                // Goes through SetText so escape sequences are shown as readable tags.
                SetText(text);

                // Released only after the text box is updated, so the next refresh can run.
                LockDotMatrixUpdate = false;
            }
        }

        /// <summary>
        /// Set text to a result text box.
        /// </summary>
        /// <param name="text">Dot Matrix text report</param>
        public void SetText(string text)
        {
            // Looks up the collection by the text currently shown in the combo box. Every raw
            // escape string in that collection is replaced with a tag made from its key. For
            // example, an entry with key "B" shows up as "<#B>". Replacements run in the
            // collection's enumeration order, and the result only goes to the text box.
            var escapeCodesCollection = StiEscapeCodesCollection.GetEscapeCodesCollection(this.cbEscapeCodesCollectionList.Text);
            foreach (DictionaryEntry de in escapeCodesCollection)
            {
                var escapeSymbol = (string)de.Value;
                var escapeName = $"<#{de.Key}>";
                text = text.Replace(escapeSymbol, escapeName);
            }

            this.textBoxReport.Text = text;
        }
        #endregion

        #region Handlers

        private void ButtonRefresh_Click(object sender, EventArgs e)
        {
            // Manual refresh. It still respects LockDotMatrixUpdate, so it does nothing while a
            // load or another render is in progress.
            RefreshDotMatrixReport();
        }

        private void GroupBoxSettings_CollapsedChange(object sender, EventArgs e)
        {
            // Skips saving while LoadConfig is writing expander states, so the half-restored
            // layout is not stored.
            if (!LockDotMatrixUpdate)
                SaveConfig();
        }
        #endregion

        #region Methods.Images
        private void InitImages()
        {
            // The images are set after LoadConfig in the constructor and use normal scaling, not
            // the text scaling factor.
            StiControlsWpfImages.InitImage(StiReportWpfImages.Viewer.Open(), this.imageOpen, StiScaleImageMode.Normal);
            StiControlsWpfImages.InitImage(StiReportWpfImages.Viewer.Print(), this.imagePrint, StiScaleImageMode.Normal);
            StiControlsWpfImages.InitImage(StiReportWpfImages.Viewer.Save(), this.imageSave, StiScaleImageMode.Normal);
        }
        #endregion

        #region Methods.Localize
        /// <summary>
        /// Localizes any controls and components forms.
        /// </summary>
        public void Localize()
        {
            // An exception on any assignment stops the remaining captions from being set. It is
            // swallowed so that the constructor, which calls this method, still completes.
            try
            {
                this.buttonPrint.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Print"));
                this.buttonOpen.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                this.buttonSave.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));

                this.labelReportPrint.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Print"));
                this.labelReportOpen.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));
                this.labelReportSave.Text = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));

                // Each label is sized to the measured caption width, rounded, plus 10 units of
                // padding. For example, a measured 31.4 gives 31 + 10 = 41.
                this.labelReportPrint.Width = Math.Round(GetTextWidth(this.labelReportPrint.Text), 0) + 10;
                this.labelReportOpen.Width = Math.Round(GetTextWidth(this.labelReportOpen.Text), 0) + 10;
                this.labelReportSave.Width = Math.Round(GetTextWidth(this.labelReportSave.Text), 0) + 10;

                this.buttonClose.Content = StiLocalization.Get("FormViewer", "Close");

                // The colon is stripped from the encoding caption because it is used as an
                // expander header.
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
                this.labelX.Text = StiLocalization.Get("Export", "X");
                this.labelY.Text = StiLocalization.Get("Export", "Y");
            }
            catch
            {
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the user click on the Close button.
        /// </summary>
        [Category("PreviewControl")]
        public event EventHandler Close;
        #endregion

        #region Invokators
        /// <summary>
        /// Saves the config and releases the report when the control is closed.
        /// </summary>
        /// <param name="sender">An System.Object that represents the event sender.</param>
        protected virtual void OnClose(object sender)
        {
            // Only acts when a report is loaded. Settings are saved first, then the Report setter
            // runs with null, which detaches the RefreshViewer handlers from the old report and
            // its compiled report.
            if (CurrentReport != null)
            {
                SaveConfig();
                this.Report = null;
            }
        }

        public void InvokeClose()
        {
            // Unlike the other Invoke methods, this one raises Close and then always runs OnClose,
            // so a subscriber cannot stop the built-in save and release.
            this.Close?.Invoke(this, EventArgs.Empty);
            this.OnClose(this);
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the user click on the Print button.
        /// </summary>
        [Category("PreviewControl")]
        public event EventHandler ClickPrintButton;
        #endregion

        #region Invokators
        /// <summary>
        /// Prints the report to the dot-matrix printer.
        /// </summary>
        /// <param name="sender">An System.Object that represents the event sender.</param>
        protected virtual void OnClickPrintButton(object sender)
        {
            if (CurrentReport != null)
            {
                // Border type is chosen the same way as in RefreshDotMatrixReport.
                StiTxtBorderType borderType = StiTxtBorderType.Simple;

                if (this.radioButtonUnicodeSingle.IsChecked == true)
                    borderType = StiTxtBorderType.UnicodeSingle;

                else if (this.radioButtonUnicodeDouble.IsChecked == true)
                    borderType = StiTxtBorderType.UnicodeDouble;

                float zoomX = 1;
                float zoomY = 1;

                // Unlike the render and save paths, the texts are not checked for length. An empty
                // text makes Substring throw, and the exception is caught. Because both parses
                // share one try block, a failure on X also leaves Y at 1.
                try
                {
                    zoomX = float.Parse(this.comboBoxZoomX.Text.Substring(0, this.comboBoxZoomX.Text.Length - 1)) / 100;
                    zoomY = float.Parse(this.comboBoxZoomY.Text.Substring(0, this.comboBoxZoomY.Text.Length - 1)) / 100;
                }
                catch
                {
                }

                // Sends the report to the printer named in the report's own PrinterSettings,
                // encoded with the encoding selected in comboBoxEncoding, as resolved against
                // GetEncodings.
                StiDotMatrixPrintProvider.PrintToDotMatrixPrinter(CurrentReport,
                        CurrentReport.PrinterSettings.PrinterName,
                        StiEncodingHelper.GetEncodingFromName(this.comboBoxEncoding.SelectedItem as string, GetEncodings()),
                        this.checkBoxDrawBorder.IsChecked == true,
                        borderType,
                        this.checkBoxKillSpaceLines.IsChecked == true,
                        this.checkBoxKillSpaceGraphLines.IsChecked == true,
                        this.checkBoxPutFeedPageCode.IsChecked == true,
                        this.checkBoxCutLongLines.IsChecked == true,
                        zoomX,
                        zoomY,
                        -1,
                        -1,
                        this.cbUseEscapeCodes.IsChecked == true,
                        this.cbEscapeCodesCollectionList.Text);
            }
        }

        public void InvokeClickPrintButton()
        {
            // A subscriber replaces the built-in print rather than running alongside it.
            if (this.ClickPrintButton != null)
                this.ClickPrintButton(this, EventArgs.Empty);

            else
                this.OnClickPrintButton(this);
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the user click on the Open button.
        /// </summary>
        [Category("PreviewControl")]
        public event EventHandler ClickOpenButton;
        #endregion

        #region Invokators
        protected virtual void OnClickOpenButton(object sender)
        {
            // A report must be loaded even though the loaded text does not go into it; the file
            // content is only shown in the text box.
            if (CurrentReport != null)
            {
                using (var openDialog = new System.Windows.Forms.OpenFileDialog())
                {
                    // The starting folder comes from ReportSaveLoadPath in the options, or else
                    // from the stored setting. It is applied only if it exists on disk.
                    StiSettings.Load();
                    var pathOpen = StiOptions.Viewer.Windows.ReportSaveLoadPath;
                    if (string.IsNullOrEmpty(pathOpen)) pathOpen = StiSettings.GetStr("Viewer", "ReportSaveLoadPath", string.Empty);

                    if (!string.IsNullOrEmpty(pathOpen) && System.IO.Directory.Exists(pathOpen))
                        openDialog.InitialDirectory = pathOpen;

                    openDialog.Filter = StiLocalization.Get("FileFilters", "TxtFiles");
                    // RestoreDirectory makes the dialog put the process working directory back
                    // after browsing.
                    openDialog.RestoreDirectory = true;
                    openDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Open"));

                    if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if (!string.IsNullOrEmpty(openDialog.FileName))
                        {
                            StiSettings.Load();
                            var pathOpenFile = StiOptions.Viewer.Windows.ReportSaveLoadPath;
                            if (string.IsNullOrEmpty(pathOpenFile)) pathOpenFile = StiSettings.GetStr("Viewer", "ReportSaveLoadPath", string.Empty);

                            if (!string.IsNullOrEmpty(pathOpenFile) && System.IO.Directory.Exists(pathOpenFile))
                                openDialog.InitialDirectory = pathOpenFile;

                            // The file is decoded with the encoding selected in the combo box. The
                            // text then passes through SetText, so its escape sequences appear as
                            // tags. The next refresh replaces it with freshly rendered output.
                            using (var stream = new System.IO.StreamReader(openDialog.FileName, StiEncodingHelper.GetEncodingFromName(this.comboBoxEncoding.SelectedItem as string, GetEncodings())))
                            {
                                SetText(stream.ReadToEnd());
                            }
                        }
                    }
                }
            }
        }

        public void InvokeClickOpenButton()
        {
            // A subscriber replaces the built-in open dialog.
            if (this.ClickOpenButton != null)
                this.ClickOpenButton(this, EventArgs.Empty);

            else
                this.OnClickOpenButton(this);
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the user click on the Save button.
        /// </summary>
        [Category("PreviewControl")]
        public event EventHandler ClickSaveButton;
        #endregion

        #region Invokators
        protected virtual void OnClickSaveButton(object sender)
        {
            // Saving needs a report because the file content is rendered from it again, not copied
            // from the text box.
            if (CurrentReport != null)
            {
                using (var saveDialog = new System.Windows.Forms.SaveFileDialog())
                {
                    StiSettings.Load();
                    // Starting folder resolution is the same as for Open: options first, then the
                    // stored setting, used only if the folder exists.
                    var pathSave = StiOptions.Viewer.Windows.ReportSaveLoadPath;
                    if (string.IsNullOrEmpty(pathSave)) pathSave = StiSettings.GetStr("Viewer", "ReportSaveLoadPath", string.Empty);

                    if (!string.IsNullOrEmpty(pathSave) && System.IO.Directory.Exists(pathSave))
                        saveDialog.InitialDirectory = pathSave;

                    saveDialog.Filter = StiLocalization.Get("FileFilters", "TxtFiles");
                    saveDialog.RestoreDirectory = true;
                    saveDialog.Title = StiHint.CreateHint(StiLocalization.Get("FormViewer", "Save"));

                    // The report alias suggests the file name, and "txt" is added when the user
                    // types no extension.
                    saveDialog.FileName = CurrentReport.ReportAlias;
                    saveDialog.DefaultExt = "txt";

                    if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        if (!string.IsNullOrEmpty(saveDialog.FileName))
                        {
                            StiSettings.Load();
                            var pathSaveFile = StiOptions.Viewer.Windows.ReportSaveLoadPath;
                            if (string.IsNullOrEmpty(pathSaveFile)) pathSaveFile = StiSettings.GetStr("Viewer", "ReportSaveLoadPath", string.Empty);

                            if (!string.IsNullOrEmpty(pathSaveFile) && System.IO.Directory.Exists(pathSaveFile))
                                saveDialog.InitialDirectory = pathSaveFile;

                            // Append is false, so an existing file is overwritten. The text is
                            // encoded with the encoding selected in the combo box.
                            using (var stream = new System.IO.StreamWriter(saveDialog.FileName, false, StiEncodingHelper.GetEncodingFromName(this.comboBoxEncoding.SelectedItem as string, GetEncodings())))
                            {
                                // Border type and zoom are worked out exactly as in
                                // RefreshDotMatrixReport, so the file matches the on-screen
                                // options.
                                StiTxtBorderType borderType = StiTxtBorderType.Simple;

                                if (this.radioButtonUnicodeSingle.IsChecked == true)
                                    borderType = StiTxtBorderType.UnicodeSingle;

                                else if (this.radioButtonUnicodeDouble.IsChecked == true)
                                    borderType = StiTxtBorderType.UnicodeDouble;

                                float zoomX = 1;
                                float zoomY = 1;

                                try
                                {
                                    if (this.comboBoxZoomX.Text.Length > 0)
                                        zoomX = float.Parse(this.comboBoxZoomX.Text.Substring(0, this.comboBoxZoomX.Text.Length - 1)) / 100;

                                    if (this.comboBoxZoomY.Text.Length > 0)
                                        zoomY = float.Parse(this.comboBoxZoomY.Text.Substring(0, this.comboBoxZoomY.Text.Length - 1)) / 100;
                                }
                                catch
                                {
                                }

                                // The text is regenerated instead of taken from textBoxReport. The
                                // file therefore holds raw escape sequences rather than the
                                // "<#key>" tags that SetText adds, and text loaded through Open is
                                // not what gets saved.
                                var text = StiDotMatrixPrintProvider.GetReportForDotMatrixReport(
                                    this.CurrentReport,
                                    System.Text.Encoding.UTF8,
                                    this.checkBoxDrawBorder.IsChecked == true,
                                    borderType,
                                    this.checkBoxKillSpaceLines.IsChecked == true,
                                    this.checkBoxKillSpaceGraphLines.IsChecked == true,
                                    this.checkBoxPutFeedPageCode.IsChecked == true,
                                    this.checkBoxCutLongLines.IsChecked == true,
                                    zoomX,
                                    zoomY,
                                    StiPagesRange.All,
                                    this.cbUseEscapeCodes.IsChecked == true,
                                    this.cbEscapeCodesCollectionList.Text);

                                stream.Write(text);
                                stream.Flush();
                                stream.Close();
                            }
                        }
                    }
                }
            }
        }

        public void InvokeClickSaveButton()
        {
            // A subscriber replaces the built-in save dialog.
            if (this.ClickSaveButton != null)
                this.ClickSaveButton(this, EventArgs.Empty);

            else
                this.OnClickSaveButton(this);
        }
        #endregion

        #region Events
        /// <summary>
        /// RefreshViewer event
        /// </summary>
        private void OnRefreshViewer(object sender, EventArgs e)
        {
            // Raised by the report or its compiled report through the subscriptions made in the
            // Report setter.
            RefreshDotMatrixReport();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Backing field for Report. CurrentReport reads it to choose between the report and its
        /// compiled instance.
        /// </summary>
        private Stimulsoft.Report.StiReport report;
        /// <summary>
        /// Gets or sets a storage of a report containing in the Preview Control.
        /// </summary>
        public Stimulsoft.Report.StiReport Report
        {
            get
            {
                return this.report;
            }
            set
            {
                // Settings are saved whenever a report is already loaded, even if the same report
                // is set again.
                if (this.report != null)
                    this.SaveConfig();

                // Subscriptions change only when the report actually changes. Both the report and
                // its compiled report get the handler because either one can be what CurrentReport
                // returns.
                if (report != value)
                {
                    if (this.report != null)
                    {
                        this.report.RefreshViewer -= this.OnRefreshViewer;
                        if (this.report.CompiledReport != null)
                            this.report.CompiledReport.RefreshViewer -= this.OnRefreshViewer;
                    }
                    if (value != null)
                    {
                        value.RefreshViewer += this.OnRefreshViewer;
                        if (value.CompiledReport != null) value.CompiledReport.RefreshViewer += this.OnRefreshViewer;
                    }

                    this.CurrentPrintPage = 0;
                }

                // Assigned and rendered on every set, even when the value is unchanged. That makes
                // setting the same report a way to force a refresh.
                this.report = value;
                RefreshDotMatrixReport();
            }
        }

        /// <summary>
        /// CurrentPrintPage it is an interface method implementation for setting and getting current view page. 
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int CurrentPrintPage
        {
            get
            {
                // Delegates to the current report. With no report it reads as 0 and writes are
                // dropped.
                return CurrentReport == null ? 0 : CurrentReport.CurrentPrintPage;
            }
            set
            {
                if (CurrentReport != null)
                    CurrentReport.CurrentPrintPage = value;
            }
        }

        /// <summary>
        /// Returns the Current Report.
        /// </summary>
        internal Stimulsoft.Report.StiReport CurrentReport
        {
            get
            {
                if (this.report == null) return null;
                // The compiled report is preferred when present, so rendering, printing, saving
                // and page tracking all act on it rather than on the template.
                return (this.report.CompiledReport == null) ? this.report : this.report.CompiledReport;
            }
        }

        private bool showPrint = true;
        /// <summary>
        /// Gets or sets value, which determines will Print button be shown or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowPrint
        {
            get
            {
                return this.showPrint;
            }
            set
            {
                // Updates the button straight away. LoadConfig later recomputes visibility with
                // this flag as one of its inputs.
                this.showPrint = value;
                this.buttonPrint.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private bool showOpen = true;
        /// <summary>
        /// Gets or sets value, which determines will Open button be shown or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowOpen
        {
            get
            {
                return this.showOpen;
            }
            set
            {
                // Updates the Open button straight away. The open visibility check in LoadConfig
                // also reads this flag.
                this.showOpen = value;
                this.buttonOpen.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private bool showSave = true;
        /// <summary>
        /// Gets or sets value, which determines will Save button be shown or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowSave
        {
            get
            {
                return this.showSave;
            }
            set
            {
                // Updates the Save button straight away. The save visibility check in LoadConfig
                // also reads this flag.
                this.showSave = value;
                this.buttonSave.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        private bool showCloseButton = true;
        /// <summary>
        /// Gets or sets value, which determines will toolbar Close button be shown or not.
        /// </summary>
        [Category("Parameters")]
        [DefaultValue(true)]
        public bool ShowCloseButton
        {
            get
            {
                return this.showCloseButton;
            }
            set
            {
                // Updates the Close button straight away. The close visibility check in LoadConfig
                // also reads this flag.
                this.showCloseButton = value;
                this.buttonClose.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        #endregion

        #region Handlers
        private void checkBox_Checked(object sender, RoutedEventArgs e)
        {
            // The field can still be null if this handler runs while InitializeComponent is
            // connecting controls. Rendering happens only when auto-refresh is on.
            if (this.checkBoxAutoRefresh != null)
            {
                if (this.checkBoxAutoRefresh.IsChecked == true)
                    RefreshDotMatrixReport();
            }
        }

        private void comboBox_DropDownClosed(object sender, EventArgs e)
        {
            // Same null guard and auto-refresh test as checkBox_Checked.
            if (this.checkBoxAutoRefresh != null)
            {
                if (this.checkBoxAutoRefresh.IsChecked == true)
                    RefreshDotMatrixReport();
            }
        }

        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            // Goes through InvokeClose, so Close subscribers run before the built-in release.
            InvokeClose();
        }

        private void buttonPrint_Click(object sender, RoutedEventArgs e)
        {
            InvokeClickPrintButton();
        }

        private void buttonOpen_Click(object sender, RoutedEventArgs e)
        {
            InvokeClickOpenButton();
        }

        private void buttonSave_Click(object sender, RoutedEventArgs e)
        {
            InvokeClickSaveButton();
        }

        private void buttonRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshDotMatrixReport();
        }

        private void expanderBorderType_Collapsed(object sender, RoutedEventArgs e)
        {
            // Saves on collapse. During construction, LockSaveConfig turns this into a no-op.
            SaveConfig();
        }
        #endregion

        #region Constructors
        public StiWpfDotMatrixViewerControl()
        {
            // Turned on before InitializeComponent so that no handler fired while the XAML loads
            // can save settings.
            this.LockSaveConfig = true;
            InitializeComponent();
            StiReasonAnalyzer.WriteToConsole(Stimulsoft.Base.Licenses.StiLicensePlatform.WPF);

            // The items come from the same source as GetEncodings. The system default encoding is
            // preselected by display name.
            this.comboBoxEncoding.ItemsSource = GetEncodingNames();
            this.comboBoxEncoding.SelectedItem = System.Text.Encoding.Default.EncodingName;

            // The collection list is rebuilt from the escape code options. The first entry is
            // selected so that SetText and the render calls have a collection name to use.
            this.cbEscapeCodesCollectionList.Items.Clear();
            var listCollectionsNames = GetEscapeCodesCollectionsNames();
            foreach (var collectionName in listCollectionsNames)
            {
                this.cbEscapeCodesCollectionList.Items.Add(collectionName);
            }
            if (this.cbEscapeCodesCollectionList.Items.Count > 0)
                this.cbEscapeCodesCollectionList.SelectedIndex = 0;

            // Captions are set before stored settings are applied, and saving is unlocked only
            // after LoadConfig. Report is still null here, so LoadConfig does not render.
            Localize();
            LoadConfig();
            this.LockSaveConfig = false;

            InitImages();
        }
        #endregion
    }
}
