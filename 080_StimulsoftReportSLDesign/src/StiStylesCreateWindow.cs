/*
 * Runs a dialog that builds a collection of report styles from a base color, a nesting depth and
 * factor, and a set of band types, with a live preview. The constructor restores the last choices
 * from StiSettings and proposes a collection name that no existing style uses. Each check box,
 * color or factor change calls RefreshViewReportControl, which copies every control value into the
 * preview and rebuilds it. OK may first clear the report's styles, then adds those made by
 * StiStylesCreator. ThisClosed writes the choices back under the same keys the constructor reads.
 */
namespace Stimulsoft.Report.SLDesign
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Controls.SL;
    using Stimulsoft.Report.SLDesign.Helpers;

    [DesignTimeVisible(false)]
    internal sealed partial class StiStylesCreateWindow : StiWindow
    {
        /// <summary>
        /// The report whose Styles are searched for a free collection name and receive the
        /// generated styles. It stays null when the constructor returns early in design mode.
        /// </summary>
        private readonly StiReport report;

        public StiStylesCreateWindow(StiReport report)
        {
            InitializeComponent();
            // In design mode nothing after InitializeComponent runs, so the report reference,
            // localization and saved settings are all skipped.
            if (StiApplicationHelper.IsInDesignMode) return;
            HasHelpButton = true;
            HelpButtonClick += new EventHandler(ThisHelpButtonClick);

            ThemeInitialize();

            // This must be assigned before GetNewCollectionName runs, because that method iterates
            // report.Styles.
            this.report = report;
            // Localize also fills the nested-factor combo box with its three items, so it has to
            // run before any SelectedIndex is set on that box below.
            this.Localize();

            imageBrush.Source = StiImageSourceHelper.GetImageSource("/Stimulsoft.Report.SLDesign;component/Images/Ribbon/", "Home/Borders/Brush.png");

            textBoxCollectionName.Text = GetNewCollectionName();

            // The items show 1 through 10, so item index i stands for level i + 1. The OK handler
            // relies on this when it computes MaxNestedLevel.
            for (int index = 1; index <= 10; index++)
            {
                StiComboBoxItem item = new StiComboBoxItem();
                item.Content = index.ToString(CultureInfo.InvariantCulture);
                comboBoxNestedLevel.Items.Add(item);
            }
            comboBoxNestedLevel.SelectedIndex = 0;

            // Index 2 is the third item Localize added, the Low factor. It serves as the fallback
            // when no NestedFactor setting has been saved.
            comboBoxNestedFactor.SelectedIndex = 2;

            // Each value is read under this window's Name with the same keys ThisClosed writes, so
            // the dialog reopens with the last choices.
            checkBoxRemoveExistingStyles.IsChecked = StiSettings.GetBool(Name, "RemoveExistingStyles", true);
            checkBoxBorders.IsChecked = StiSettings.GetBool(Name, "ShowBorders", true);
            comboBoxNestedLevel.SelectedIndex = StiSettings.GetInt(Name, "NestedLevel", 0);
            comboBoxNestedFactor.SelectedIndex = StiSettings.GetInt(Name, "NestedFactor", comboBoxNestedFactor.SelectedIndex);
            // The color is stored as a string and converted back, with White as the default.
            tbColor.SelectedBrush = new SolidColorBrush(StiReportObjectStringConverter.ConvertStringToColor(StiSettings.GetStr(Name, "SelectedColor", "White")));
            checkBoxReportTitle.IsChecked = StiSettings.GetBool(Name, "ReportTitle", true);
            checkBoxReportSummary.IsChecked = StiSettings.GetBool(Name, "ReportSummary", true);
            checkBoxPageHeader.IsChecked = StiSettings.GetBool(Name, "PageHeader", true);
            checkBoxPageFooter.IsChecked = StiSettings.GetBool(Name, "PageFooter", true);
            checkBoxGroupHeader.IsChecked = StiSettings.GetBool(Name, "GroupHeader", true);
            checkBoxGroupFooter.IsChecked = StiSettings.GetBool(Name, "GroupFooter", true);
            checkBoxHeader.IsChecked = StiSettings.GetBool(Name, "Header", true);
            checkBoxData.IsChecked = StiSettings.GetBool(Name, "Data", true);
            checkBoxFooter.IsChecked = StiSettings.GetBool(Name, "Footer", true);
        }

        private void Localize()
        {
            btOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            btCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
            labelColor.Text = StiLocalization.Get("Report", "LabelColor");
            labelNestedLevel.Text = StiLocalization.Get("Report", "LabelNestedLevel");
            labelNestedFactor.Text = StiLocalization.Get("Report", "LabelFactorLevel");
            labelCollectionName.Text = StiLocalization.Get("Report", "LabelCollectionName");

            this.Title = StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection");
            checkBoxRemoveExistingStyles.Content = StiLocalization.Get("FormStyleDesigner", "RemoveExistingStyles");
            checkBoxBorders.Content = StiLocalization.Get("PropertyMain", "Borders");
            checkBoxReportTitle.Content = StiLocalization.Get("Components", "StiReportTitleBand");
            checkBoxReportSummary.Content= StiLocalization.Get("Components", "StiReportSummaryBand");
            checkBoxPageHeader.Content = StiLocalization.Get("Components", "StiPageHeaderBand");
            checkBoxPageFooter.Content= StiLocalization.Get("Components", "StiPageFooterBand");
            checkBoxGroupHeader.Content = StiLocalization.Get("Components", "StiGroupHeaderBand");
            checkBoxGroupFooter.Content = StiLocalization.Get("Components", "StiGroupFooterBand");
            checkBoxHeader.Content = StiLocalization.Get("Components", "StiHeaderBand");
            checkBoxData.Content = StiLocalization.Get("Components", "StiDataBand");
            checkBoxFooter.Content= StiLocalization.Get("Components", "StiFooterBand");

            // Order matters here: the saved NestedFactor setting is an index into these items, and
            // the constructor's default index 2 means Low.
            comboBoxNestedFactor.Items.Add(StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh"));
            comboBoxNestedFactor.Items.Add(StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal"));
            comboBoxNestedFactor.Items.Add(StiLocalization.Get("PropertyEnum", "StiNestedFactorLow"));
        }

        private void ThemeInitialize()
        {
            // Adds right padding to the footer only when the advanced settings window option is
            // on.
            if (StiWindowInternalHelper.Options.AllowAdvancedSettingsWindow)
            {
                footer.Padding = new Thickness(0, 0, 6, 0);
            }
        }

        /// <summary>
        /// Returns the localized base name if no style already uses it as its collection name;
        /// otherwise it appends 2, 3 and so on until a free name is found. For example, if the base
        /// text is Collection and styles exist in collections "Collection" and " collection2 ", the
        /// loop tries Collection, then Collection2, and returns Collection3.
        /// </summary>
        private string GetNewCollectionName()
        {
            string name = StiLocalization.Get("Report", "Collection");
            int index = 1;
            while (true)
            {
                bool exists = false;
                foreach (StiBaseStyle style in report.Styles)
                {
                    // The match ignores case. Only the style's name is trimmed, because the
                    // candidate is built without spaces.
                    if (style.CollectionName.ToLowerInvariant().Trim() == name.ToLowerInvariant())
                    {
                        exists = true;
                        break;
                    }
                }

                if (exists == false) break;

                // The suffix starts at 2 because the first candidate is the bare name.
                index++;
                name = StiLocalization.Get("Report", "Collection") + index;
            }
            return name;
        }

        /// <summary>
        /// Pushes every current dialog choice into the preview control and rebuilds it. The color,
        /// check box and factor handlers each call this.
        /// </summary>
        private void RefreshViewReportControl()
        {
            viewReportControl.BaseColor = tbColor.SelectedColor;

            // The factor is recovered by comparing the selected item's text with the same
            // localized strings Localize added. If none matches, the preview keeps its previous
            // factor.
            if (comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh"))
                viewReportControl.NestedFactor = StiNestedFactor.High;

            if (comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal"))
                viewReportControl.NestedFactor = StiNestedFactor.Normal;

            if (comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorLow"))
                viewReportControl.NestedFactor = StiNestedFactor.Low;

            viewReportControl.Borders = checkBoxBorders.IsChecked;
            viewReportControl.GroupHeader = checkBoxGroupHeader.IsChecked;
            viewReportControl.GroupFooter = checkBoxGroupFooter.IsChecked;
            viewReportControl.Header = checkBoxHeader.IsChecked;
            viewReportControl.Data = checkBoxData.IsChecked;
            viewReportControl.Footer = checkBoxFooter.IsChecked;
            viewReportControl.ReportTitle = checkBoxReportTitle.IsChecked;
            viewReportControl.ReportSummary = checkBoxReportSummary.IsChecked;
            viewReportControl.PageHeader = checkBoxPageHeader.IsChecked;
            viewReportControl.PageFooter = checkBoxPageFooter.IsChecked;

            // Build runs last, so the preview is drawn once with all properties already set.
            viewReportControl.Build();
        }

        #region Handlers
        private void ThisHelpButtonClick(object sender, EventArgs e)
        {
            StiHelpProvider.ShowHelpViewer("user-manual/report_internals_appearance_style_designer_creating_collection_of_styles.htm");
        }

        /// <summary>
        /// Old styles are cleared before the new ones are created and added, so the new collection
        /// is not removed with them.
        /// </summary>
        private void btOkClick(object sender, RoutedEventArgs e)
        {
            if (checkBoxRemoveExistingStyles.IsChecked == true)
                report.Styles.Clear();

            // The brush color is read here. tbTextColorSelectedColorChanged keeps it in step with
            // the picker.
            Color color = tbColor.SelectedBrush.Color;

            StiStylesCreator styleCreator = new StiStylesCreator(this.report);
            styleCreator.ShowBorders = (bool)checkBoxBorders.IsChecked;
            // SelectedIndex 0 maps to level 1; for example, index 3 gives a maximum nested level
            // of 4.
            styleCreator.MaxNestedLevel = comboBoxNestedLevel.SelectedIndex + 1;

            if (comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh"))
                styleCreator.NestedFactor = StiNestedFactor.High;

            if (comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal"))
                styleCreator.NestedFactor = StiNestedFactor.Normal;

            if (comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorLow"))
                styleCreator.NestedFactor = StiNestedFactor.Low;

            styleCreator.ShowReportTitles = (bool)checkBoxReportTitle.IsChecked;
            styleCreator.ShowReportSummaries = (bool)checkBoxReportSummary.IsChecked;
            styleCreator.ShowPageHeaders = (bool)checkBoxPageHeader.IsChecked;
            styleCreator.ShowPageFooters = (bool)checkBoxPageFooter.IsChecked;
            styleCreator.ShowGroupHeaders = (bool)checkBoxGroupHeader.IsChecked;
            styleCreator.ShowGroupFooters = (bool)checkBoxGroupFooter.IsChecked;
            styleCreator.ShowHeaders = (bool)checkBoxHeader.IsChecked;
            styleCreator.ShowDatas = (bool)checkBoxData.IsChecked;
            styleCreator.ShowFooters = (bool)checkBoxFooter.IsChecked;

            // Styles are generated under the name in the text box. It starts as the unique name
            // from GetNewCollectionName, but the user may have edited it.
            List<StiBaseStyle> styles = styleCreator.CreateStyles(textBoxCollectionName.Text, color);

            foreach (StiBaseStyle style in styles)
            {
                report.Styles.Add(style);
            }

            // Setting DialogResult to true reports to the caller that the styles were created.
            DialogResult = true;
        }

        private void btCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes each option under the keys the constructor reads, then saves. The nested factor
        /// is stored as the combo box index, not its text, so it depends on the item order in
        /// Localize.
        /// </summary>
        private void ThisClosed(object sender, EventArgs e)
        {
            StiSettings.Set(Name, "RemoveExistingStyles", checkBoxRemoveExistingStyles.IsChecked);
            StiSettings.Set(Name, "ShowBorders", checkBoxBorders.IsChecked);
            StiSettings.Set(Name, "NestedLevel", comboBoxNestedLevel.SelectedIndex);
            StiSettings.Set(Name, "NestedFactor", comboBoxNestedFactor.SelectedIndex);
            StiSettings.Set(Name, "SelectedColor", StiReportObjectStringConverter.ConvertColorToString(tbColor.SelectedColor));
            StiSettings.Set(Name, "ReportTitle", checkBoxReportTitle.IsChecked);
            StiSettings.Set(Name, "ReportSummary", checkBoxReportSummary.IsChecked);
            StiSettings.Set(Name, "PageHeader", checkBoxPageHeader.IsChecked);
            StiSettings.Set(Name, "PageFooter", checkBoxPageFooter.IsChecked);
            StiSettings.Set(Name, "GroupHeader", checkBoxGroupHeader.IsChecked);
            StiSettings.Set(Name, "GroupFooter", checkBoxGroupFooter.IsChecked);
            StiSettings.Set(Name, "Header", checkBoxHeader.IsChecked);
            StiSettings.Set(Name, "Data", checkBoxData.IsChecked);
            StiSettings.Set(Name, "Footer", checkBoxFooter.IsChecked);
            StiSettings.Save();
        }

        private void ThisWindowKeyDown(object sender, KeyEventArgs e)
        {
            // Marking the key as handled keeps other handlers from also acting on this Escape
            // press.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void tbTextColorSelectedColorChanged(object sender, StiColorChangedEventArgs e)
        {
            // Copies the picked color into SelectedBrush, which the OK handler reads, before the
            // preview is refreshed.
            tbColor.SelectedBrush = new SolidColorBrush(e.Color);
            RefreshViewReportControl();
        }

        /// <summary>
        /// All the band and border check boxes share this handler, so any toggle redraws the
        /// preview.
        /// </summary>
        private void checkBoxCheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            RefreshViewReportControl();
        }

        private void comboBoxNestedFactorSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshViewReportControl();
        }
        #endregion
    }
}
