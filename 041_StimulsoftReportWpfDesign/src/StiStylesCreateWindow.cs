/*
 * A WPF dialog that builds a new collection of report styles from a base color, nesting options
 * and a set of band checkboxes. The constructor localizes the controls and proposes an unused
 * collection name. It then restores the last-used choices from StiSettings and sets isInit, so
 * that RefreshViewReportControl starts copying the choices into the preview control. The OK
 * handler can clear the report's existing styles, then configures a StiStylesCreator with the same
 * choices, keeps its result in Styles and sets DialogResult to true. Window_Closed writes the
 * current choices back to StiSettings under the window's Name.
 */
using StiWindow = Stimulsoft.Report.Wpf.ControlsV2.StiWindow;
namespace Stimulsoft.Report.WpfDesign
{
    #region Using
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Localization;
    using System.Windows.Media;
    using Stimulsoft.Report.Wpf;
    #endregion

    public partial class StiStylesCreateWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Stays false until the constructor has restored every setting. RefreshViewReportControl
        /// returns early while it is false, so change handlers that run during construction don't
        /// push half-loaded values into the preview.
        /// </summary>
        private bool isInit = false;
        private StiReport report;
        /// <summary>
        /// Null until OK is clicked; it then holds the list returned by CreateStyles, which callers
        /// read through Styles.
        /// </summary>
        private List<StiBaseStyle> styles;
        #endregion

        #region Properties
        public List<StiBaseStyle> Styles
        {
            get
            {
                return styles;
            }
            set
            {
                styles = value;
            }
        }		
		#endregion
        

        #region Methods
        /// <summary>
        /// Builds the collection from the current control values. Clearing the report's styles
        /// happens first and acts on the report directly, before DialogResult is set.
        /// </summary>
        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a bool?, and comparing it with true treats null as unchecked. The
            // (bool) casts below assume each checkbox holds true or false.
            if (this.checkBoxRemoveExistingStyles.IsChecked == true)
            {
                this.report.Styles.Clear();
            }
            Color color = this.colorBox.SelectedColor;

            StiStylesCreator creator = new StiStylesCreator(this.report);
            creator.ShowBorders = (bool)this.checkBoxBorders.IsChecked;
            // SelectedIndex is zero-based while the level starts at 1, so index 0 gives level 1
            // and index 9 gives level 10.
            creator.MaxNestedLevel = this.comboBoxNestedLevel.SelectedIndex + 1;
            // The factor is chosen by comparing the selected item's text with the localized names
            // that Localize added through StiHint.CreateHint. A match needs the hint text to equal
            // the plain localized name; with no match the creator keeps whatever NestedFactor it
            // already had.
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh"))
            {
                creator.NestedFactor = StiNestedFactor.High;
            }
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal"))
            {
                creator.NestedFactor = StiNestedFactor.Normal;
            }
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorLow"))
            {
                creator.NestedFactor = StiNestedFactor.Low;
            }
            creator.ShowReportTitles = (bool)this.checkBoxReportTitle.IsChecked;
            creator.ShowReportSummaries = (bool)this.checkBoxReportSummary.IsChecked;
            creator.ShowPageHeaders = (bool)this.checkBoxPageHeader.IsChecked;
            creator.ShowPageFooters = (bool)this.checkBoxPageFooter.IsChecked;
            creator.ShowGroupHeaders = (bool)this.checkBoxGroupHeader.IsChecked;
            creator.ShowGroupFooters = (bool)this.checkBoxGroupFooter.IsChecked;
            creator.ShowHeaders = (bool)this.checkBoxHeader.IsChecked;
            creator.ShowDatas = (bool)this.checkBoxData.IsChecked;
            creator.ShowFooters = (bool)this.checkBoxFooter.IsChecked;

            // The name is taken as typed, so it may differ from the one GetNewCollectionName
            // proposed. The WPF color is converted with StiColorHelper into the color type
            // CreateStyles takes.
            this.styles = creator.CreateStyles(this.textBoxCollectionName.Text, StiColorHelper.WpfColorToColor(color));            
            // Setting DialogResult on a window shown with ShowDialog closes it and makes
            // ShowDialog return true.
            this.DialogResult = true;
        }


        /// <summary>
        /// Runs on every close, whether OK or Cancel, so the last choices are remembered either
        /// way. The keys and this.Name section must match the ones the constructor reads.
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            #region Save Settings
            StiSettings.Load();

            StiSettings.Set(this.Name, "RemoveExistingStyles", (bool)this.checkBoxRemoveExistingStyles.IsChecked);
            StiSettings.Set(this.Name, "ShowBorders", (bool)this.checkBoxBorders.IsChecked);
            // Both combo boxes are stored by index, not by value, so restoring them relies on the
            // item order staying the same: levels 1 to 10, then High, Normal, Low.
            StiSettings.Set(this.Name, "NestedLevel", this.comboBoxNestedLevel.SelectedIndex);
            StiSettings.Set(this.Name, "NestedFactor", this.comboBoxNestedFactor.SelectedIndex);
            StiSettings.Set(this.Name, "SelectedColor", StiColorHelper.WpfColorToColor(this.colorBox.SelectedColor));
            StiSettings.Set(this.Name, "ReportTitle", (bool)this.checkBoxReportTitle.IsChecked);
            StiSettings.Set(this.Name, "ReportSummary", (bool)this.checkBoxReportSummary.IsChecked);
            StiSettings.Set(this.Name, "PageHeader", (bool)this.checkBoxPageHeader.IsChecked);
            StiSettings.Set(this.Name, "PageFooter", (bool)this.checkBoxPageFooter.IsChecked);
            StiSettings.Set(this.Name, "GroupHeader", (bool)this.checkBoxGroupHeader.IsChecked);
            StiSettings.Set(this.Name, "GroupFooter", (bool)this.checkBoxGroupFooter.IsChecked);
            StiSettings.Set(this.Name, "Header", (bool)this.checkBoxHeader.IsChecked);
            StiSettings.Set(this.Name, "Data", (bool)this.checkBoxData.IsChecked);
            StiSettings.Set(this.Name, "Footer", (bool)this.checkBoxFooter.IsChecked);

            StiSettings.Save();
            #endregion
        }


        /// <summary>
        /// The order of steps matters. Localize fills the nested-factor items before an index is
        /// selected, the level items exist before the stored level is restored, and isInit is set
        /// last.
        /// </summary>
        public StiStylesCreateWindow(StiReport report)
        {
            this.InitializeComponent();

            // Inside the visual designer the window stops after InitializeComponent, with no
            // theme, settings or report.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            #region Help
            this.HelpUrl = "user-manual/report_internals_appearance_style_designer_creating_collection_of_styles.htm";            
            #endregion

            StiThemesHelper.LoadTheme(this);

            this.report = report;
            // Must run before the next lines, because comboBoxNestedFactor is empty until Localize
            // adds its three items. Index 2 then selects Low.
            this.Localize();

            this.textBoxCollectionName.Text = GetNewCollectionName();
            this.comboBoxNestedLevel.SelectedIndex = 0;
            this.comboBoxNestedFactor.SelectedIndex = 2;

            // Adds "1" to "10", so indexes 0 to 9 stand for levels 1 to 10. The level selection is
            // set again at the settings step, after these items exist.
            for (int index = 1; index <= 10; index++)
            {
                ComboBoxItem item = new ComboBoxItem { Content = index.ToString() };
                this.comboBoxNestedLevel.Items.Add(item);
            }


            #region Load Settings
            StiSettings.Load();

            this.checkBoxRemoveExistingStyles.IsChecked = StiSettings.GetBool(this.Name, "RemoveExistingStyles", true);
            this.checkBoxBorders.IsChecked = StiSettings.GetBool(this.Name, "ShowBorders", true);
            this.comboBoxNestedLevel.SelectedIndex = StiSettings.GetInt(this.Name, "NestedLevel", 0);
            // When nothing is stored, the default is the current selection, index 2 (Low).
            this.comboBoxNestedFactor.SelectedIndex = StiSettings.GetInt(this.Name, "NestedFactor", this.comboBoxNestedFactor.SelectedIndex);
            // When nothing is stored, the default is the color the colorBox already has. The value
            // goes through StiColorHelper both ways because settings keep the converted color
            // type.
            this.colorBox.SelectedColor = StiColorHelper.ColorToWpfColor(StiSettings.GetColor(this.Name, "SelectedColor", StiColorHelper.WpfColorToColor(this.colorBox.SelectedColor)));
            this.checkBoxReportTitle.IsChecked = StiSettings.GetBool(this.Name, "ReportTitle", true);
            this.checkBoxReportSummary.IsChecked = StiSettings.GetBool(this.Name, "ReportSummary", true);
            this.checkBoxPageHeader.IsChecked = StiSettings.GetBool(this.Name, "PageHeader", true);
            this.checkBoxPageFooter.IsChecked = StiSettings.GetBool(this.Name, "PageFooter", true);
            this.checkBoxGroupHeader.IsChecked = StiSettings.GetBool(this.Name, "GroupHeader", true);
            this.checkBoxGroupFooter.IsChecked = StiSettings.GetBool(this.Name, "GroupFooter", true);
            this.checkBoxHeader.IsChecked = StiSettings.GetBool(this.Name, "Header", true);
            this.checkBoxData.IsChecked = StiSettings.GetBool(this.Name, "Data", true);
            this.checkBoxFooter.IsChecked = StiSettings.GetBool(this.Name, "Footer", true);            
            #endregion

            // Only after every control holds its restored value does refreshing start. One
            // explicit call then draws the first preview.
            this.isInit = true;
            this.RefreshViewReportControl();
        }

        /// <summary>
        /// Each call adds three more nested-factor items. The constructor calls it once, and the
        /// High, Normal, Low order defines the indexes saved in settings.
        /// </summary>
        private void Localize()
        {
            this.btOk.Content = StiHint.CreateHint(StiLocalization.Get("Buttons", "Ok"));
            this.btCancel.Content = StiHint.CreateHint(StiLocalization.Get("Buttons", "Cancel"));
            this.labelColor.Text = StiHint.CreateHint(StiLocalization.Get("Report", "LabelColor"));
            this.labelNestedLevel.Text = StiHint.CreateHint(StiLocalization.Get("Report", "LabelNestedLevel"));
            this.labelCollectionName.Text = StiHint.CreateHint(StiLocalization.Get("Report", "LabelCollectionName"));
            // Unlike the other labels, this text is not passed through StiHint.CreateHint.
            this.labelNestedFactor.Text = StiLocalization.Get("Report", "LabelFactorLevel");

            this.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection"));
            this.checkBoxRemoveExistingStyles.Content = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "RemoveExistingStyles"));
            this.checkBoxBorders.Content = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Borders"));
            this.checkBoxReportTitle.Content = StiHint.CreateHint(StiLocalization.Get("Components", "StiReportTitleBand"));
            this.checkBoxReportSummary.Content = StiHint.CreateHint(StiLocalization.Get("Components", "StiReportSummaryBand"));
            this.checkBoxPageHeader.Content = StiHint.CreateHint(StiLocalization.Get("Components", "StiPageHeaderBand"));
            this.checkBoxPageFooter.Content = StiHint.CreateHint(StiLocalization.Get("Components", "StiPageFooterBand"));
            this.checkBoxGroupHeader.Content = StiHint.CreateHint(StiLocalization.Get("Components", "StiGroupHeaderBand"));
            this.checkBoxGroupFooter.Content = StiHint.CreateHint(StiLocalization.Get("Components", "StiGroupFooterBand"));
            this.checkBoxHeader.Content = StiHint.CreateHint(StiLocalization.Get("Components", "StiHeaderBand"));
            this.checkBoxData.Content = StiHint.CreateHint(StiLocalization.Get("Components", "StiDataBand"));
            this.checkBoxFooter.Content = StiHint.CreateHint(StiLocalization.Get("Components", "StiFooterBand"));

            this.comboBoxNestedFactor.Items.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh")));
            this.comboBoxNestedFactor.Items.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal")));
            this.comboBoxNestedFactor.Items.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiNestedFactorLow")));
        }

        /// <summary>
        /// Tries the bare localized word first, then appends 2, 3 and so on until no existing style
        /// uses the name. For example, if styles use "Collection" and "Collection2", the loop
        /// rejects both and returns "Collection3". Comparison ignores case, and only the existing
        /// name is trimmed. With no styles in the report, the bare word is returned.
        /// </summary>
        private string GetNewCollectionName()
        {
            string name = StiLocalization.Get("Report", "Collection");
            int index = 1;
            while (true)
            {
                bool contains = false;
                foreach (StiBaseStyle style in this.report.Styles)
                {
                    if (style.CollectionName.ToLowerInvariant().Trim() == name.ToLowerInvariant())
                    {
                        contains = true;
                        break;
                    }
                }
                if (!contains) break;
                // The index goes up before the first numbered name is formatted, so numbering
                // starts at 2, not 1.
                index++;
                name = string.Format("{0}{1}", StiLocalization.Get("Report", "Collection"), index);
            }
            return name;
        }

        /// <summary>
        /// This handler and the two below only rerun RefreshViewReportControl. The isInit guard
        /// keeps them harmless during construction.
        /// </summary>
        private void colorBox_SelectedBrushChanged(object sender, EventArgs e)
        {
            this.RefreshViewReportControl();
        }

        private void checkBox_Click(object sender, RoutedEventArgs e)
        {
            this.RefreshViewReportControl();
        }

        private void comboBoxNestedFactor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.RefreshViewReportControl();
        }

        /// <summary>
        /// Copies the same choices that btOk_Click passes to StiStylesCreator onto the preview
        /// control, so the preview and the created styles use one set of values.
        /// </summary>
        private void RefreshViewReportControl()
        {
            if (!this.isInit) return;

            this.viewReportControl.BaseColor = this.colorBox.SelectedColor;
            this.viewReportControl.MaxNestedLevel = this.comboBoxNestedLevel.SelectedIndex + 1;
            // The factor is matched by text, as in btOk_Click. With no match, the preview keeps
            // its previous factor.
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh"))
            {
                this.viewReportControl.NestedFactor = StiNestedFactor.High;
            }
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal"))
            {
                this.viewReportControl.NestedFactor = StiNestedFactor.Normal;
            }
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorLow"))
            {
                this.viewReportControl.NestedFactor = StiNestedFactor.Low;
            }
            this.viewReportControl.Borders = (bool)this.checkBoxBorders.IsChecked;
            this.viewReportControl.GroupHeader = (bool)this.checkBoxGroupHeader.IsChecked;
            this.viewReportControl.GroupFooter = (bool)this.checkBoxGroupFooter.IsChecked;
            this.viewReportControl.Header = (bool)this.checkBoxHeader.IsChecked;
            this.viewReportControl.Data = (bool)this.checkBoxData.IsChecked;
            this.viewReportControl.Footer = (bool)this.checkBoxFooter.IsChecked;
            this.viewReportControl.ReportTitle = (bool)this.checkBoxReportTitle.IsChecked;
            this.viewReportControl.ReportSummary = (bool)this.checkBoxReportSummary.IsChecked;
            this.viewReportControl.PageHeader = (bool)this.checkBoxPageHeader.IsChecked;
            this.viewReportControl.PageFooter = (bool)this.checkBoxPageFooter.IsChecked;
            // Setting the properties alone does not force a repaint; InvalidateVisual asks WPF to
            // render the preview again with the new values.
            this.viewReportControl.InvalidateVisual();
        }
        #endregion
	}
}
