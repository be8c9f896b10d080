/*
 * A dialog that builds a new style collection from a base color, a nesting depth, a nesting factor
 * and a set of band kinds, with a live preview. The constructor fills the controls from
 * StiSettings, sets isInit and draws the preview once. After that, every color, check box or combo
 * change goes through RefreshViewReportControl. OK hands the same choices to StiStylesCreator,
 * stores the result in Styles and sets DialogResult. Every close path, including Cancel and
 * Escape, writes the current choices back to StiSettings under this window's Name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.Styles
{
    public sealed partial class StiCloudStylesCreateWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Source of the existing style names: HashStyles is used to pick a free collection name,
        /// and HashAllStyles is handed to StiStylesCreator.
        /// </summary>
        private StiCloudStyleDesignerWindow styleDesigner;
        private StiDesignerControl designerControl;
        private StiReport report;
        /// <summary>
        /// Stays false while the constructor assigns control values, so change handlers fired
        /// during that phase leave the preview alone. The constructor sets it true and then
        /// refreshes once.
        /// </summary>
        private bool isInit;
        /// <summary>
        /// Stays null until OK is clicked.
        /// </summary>
        private List<StiBaseStyle> styles;
        #endregion

        #region Properties
        /// <summary>
        /// The caller reads this after the dialog returns true. Cancel and Escape leave it as it
        /// was.
        /// </summary>
        public List<StiBaseStyle> Styles
        {
            get
            {
                return this.styles;
            }
            set
            {
                this.styles = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Only appends nested-factor items and never clears them, so calling it a second time
        /// would list each factor twice.
        /// </summary>
        public void Localize()
        {
            this.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection"));

            // The '&' markers are removed from the localized button captions before they are
            // shown.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            // The trailing ':' is removed from the localized label texts.
            this.labelColor.Text = StiHint.CreateHint(StiLocalization.Get("Report", "LabelColor")).Replace(":", "");
            this.labelNestedLevel.Text = StiHint.CreateHint(StiLocalization.Get("Report", "LabelNestedLevel")).Replace(":", "");
            this.labelCollectionName.Text = StiHint.CreateHint(StiLocalization.Get("Report", "LabelCollectionName")).Replace(":", "");
            this.labelNestedFactor.Text = StiLocalization.Get("Report", "LabelFactorLevel").Replace(":", "");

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

            // Items are added in the order High, Normal, Low, so index 2 is Low, which the
            // constructor uses as its default.
            this.comboBoxNestedFactor.Items.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh")));
            this.comboBoxNestedFactor.Items.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal")));
            this.comboBoxNestedFactor.Items.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiNestedFactorLow")));
        }

        /// <summary>
        /// Appends 1, 2, 3 and so on to the localized "Collection" word and returns the first
        /// result that is not a key in HashStyles. For example, if the names ending in 1 and 2
        /// exist, the one ending in 3 is returned. The loop ends because the dictionary holds a
        /// finite number of keys.
        /// </summary>
        private string GetNewCollectionName()
        {
            string name = StiLocalization.Get("Report", "Collection");
            int index = 1;
            while (true)
            {
                string str = name + index.ToString();
                if (!styleDesigner.HashStyles.ContainsKey(str))
                {
                    return str;
                }
                index++;
            }
        }

        /// <summary>
        /// Copies every dialog choice onto the preview control. It does nothing until the
        /// constructor has finished.
        /// </summary>
        private void RefreshViewReportControl()
        {
            if (!this.isInit)
            {
                return;
            }
            this.viewReportControl.BaseColor = this.colorBox.SelectedColor;
            // The combo index is zero-based and the level one-based. Index 0 gives level 1, and
            // index 9, the last of the ten items, gives level 10.
            this.viewReportControl.MaxNestedLevel = this.comboBoxNestedLevel.SelectedIndex + 1;
            // The factor is chosen by comparing the displayed item text with each localized enum
            // name. If the text matches none of the three, NestedFactor keeps its previous value.
            if (comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh"))
            {
                this.viewReportControl.NestedFactor = StiNestedFactor.High;
            }
            if (comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal"))
            {
                this.viewReportControl.NestedFactor = StiNestedFactor.Normal;
            }
            if (comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorLow"))
            {
                this.viewReportControl.NestedFactor = StiNestedFactor.Low;
            }
            this.viewReportControl.Borders = this.checkBoxBorders.IsChecked.GetValueOrDefault();
            this.viewReportControl.GroupHeader = this.checkBoxGroupHeader.IsChecked.GetValueOrDefault();
            this.viewReportControl.GroupFooter = this.checkBoxGroupFooter.IsChecked.GetValueOrDefault();
            this.viewReportControl.Header = this.checkBoxHeader.IsChecked.GetValueOrDefault();
            this.viewReportControl.Data = this.checkBoxData.IsChecked.GetValueOrDefault();
            this.viewReportControl.Footer = this.checkBoxFooter.IsChecked.GetValueOrDefault();
            this.viewReportControl.ReportTitle = this.checkBoxReportTitle.IsChecked.GetValueOrDefault();
            this.viewReportControl.ReportSummary = this.checkBoxReportSummary.IsChecked.GetValueOrDefault();
            this.viewReportControl.PageHeader = this.checkBoxPageHeader.IsChecked.GetValueOrDefault();
            this.viewReportControl.PageFooter = this.checkBoxPageFooter.IsChecked.GetValueOrDefault();
            // Requests a redraw so the preview shows the values just assigned.
            this.viewReportControl.InvalidateVisual();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs on every close, whether by OK, Cancel or Escape, so the choices are remembered even
        /// when no styles are created. The keys and the Name section must stay in step with the
        /// reads in the constructor.
        /// </summary>
        private void OnWndClosed(object sender, System.EventArgs e)
        {
            // Reloads the settings store before the keys for this window are written and the store
            // is saved.
            StiSettings.Load();
            StiSettings.Set(this.Name, "RemoveExistingStyles", this.checkBoxRemoveExistingStyles.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "ShowBorders", this.checkBoxBorders.IsChecked.GetValueOrDefault());
            // Combo positions are stored as indices, not as the level or factor values themselves.
            StiSettings.Set(this.Name, "NestedLevel", this.comboBoxNestedLevel.SelectedIndex, false);
            StiSettings.Set(this.Name, "NestedFactor", this.comboBoxNestedFactor.SelectedIndex, false);
            // The WPF color is converted with StiColorHelper before storing, and the constructor
            // converts it back when reading.
            StiSettings.Set(this.Name, "SelectedColor", StiColorHelper.WpfColorToColor(this.colorBox.SelectedColor));
            StiSettings.Set(this.Name, "ReportTitle", this.checkBoxReportTitle.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "ReportSummary", this.checkBoxReportSummary.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "PageHeader", this.checkBoxPageHeader.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "PageFooter", this.checkBoxPageFooter.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "GroupHeader", this.checkBoxGroupHeader.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "GroupFooter", this.checkBoxGroupFooter.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "Header", this.checkBoxHeader.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "Data", this.checkBoxData.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "Footer", this.checkBoxFooter.IsChecked.GetValueOrDefault());
            StiSettings.Save();
        }

        /// <summary>
        /// Escape closes the window without setting DialogResult, so the caller sees a non-true
        /// result and Styles is not filled.
        /// </summary>
        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        /// <summary>
        /// Builds the same configuration the preview shows, but feeds it to StiStylesCreator
        /// instead.
        /// </summary>
        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Color baseColor = this.colorBox.SelectedColor;
            // MaxNestedLevel uses the same index plus one mapping as the preview.
            StiStylesCreator creator = new StiStylesCreator(this.styleDesigner.HashAllStyles)
            {
                ShowBorders = this.checkBoxBorders.IsChecked.GetValueOrDefault(),
                MaxNestedLevel = this.comboBoxNestedLevel.SelectedIndex + 1
            };
            // This uses the same text match as the preview. If nothing matches, the creator keeps
            // its own default NestedFactor.
            if (comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh"))
            {
                creator.NestedFactor = StiNestedFactor.High;
            }
            if (comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal"))
            {
                creator.NestedFactor = StiNestedFactor.Normal;
            }
            if (comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorLow"))
            {
                creator.NestedFactor = StiNestedFactor.Low;
            }
            creator.ShowReportTitles = this.checkBoxReportTitle.IsChecked.GetValueOrDefault();
            creator.ShowReportSummaries = this.checkBoxReportSummary.IsChecked.GetValueOrDefault();
            creator.ShowPageHeaders = this.checkBoxPageHeader.IsChecked.GetValueOrDefault();
            creator.ShowPageFooters = this.checkBoxPageFooter.IsChecked.GetValueOrDefault();
            creator.ShowGroupHeaders = this.checkBoxGroupHeader.IsChecked.GetValueOrDefault();
            creator.ShowGroupFooters = this.checkBoxGroupFooter.IsChecked.GetValueOrDefault();
            creator.ShowHeaders = this.checkBoxHeader.IsChecked.GetValueOrDefault();
            creator.ShowDatas = this.checkBoxData.IsChecked.GetValueOrDefault();
            creator.ShowFooters = this.checkBoxFooter.IsChecked.GetValueOrDefault();
            // The collection name is taken exactly as typed. The base color is converted from WPF
            // form before the creator receives it.
            this.styles = creator.CreateStyles(this.textBoxCollectionName.Text, StiColorHelper.WpfColorToColor(baseColor));
            // Setting DialogResult closes a window shown with ShowDialog, which then triggers
            // OnWndClosed and saves the settings.
            this.DialogResult = true;
        }

        /// <summary>
        /// The color, check box and factor handlers below all route to RefreshViewReportControl,
        /// which ignores calls made before isInit is set.
        /// </summary>
        private void colorBoxSelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            this.RefreshViewReportControl();
        }

        private void checkBoxClick(object sender, RoutedEventArgs e)
        {
            this.RefreshViewReportControl();
        }

        private void comboBoxNestedFactorSelection(object sender, SelectionChangedEventArgs e)
        {
            this.RefreshViewReportControl();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Stores the designer references, localizes the controls, restores the saved choices and
        /// then enables and draws the preview.
        /// </summary>
        public StiCloudStylesCreateWindow(StiDesignerControl designerControl, StiCloudStyleDesignerWindow styleDesigner, StiReport report)
        {
            this.InitializeComponent();
            // In a visual designer only the markup is initialized. Localization, settings and
            // preview are skipped.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }
            this.HelpUrl = "user-manual/report_internals_appearance_style_designer_creating_collection_of_styles.htm";
            this.Name = StiWindowHelper.GetName(this);
            this.designerControl = designerControl;
            this.styleDesigner = styleDesigner;
            this.report = report;

            // Localize must run before the factor combo is given a selected index, because its
            // items only exist after that call.
            Localize();
            // The proposed name is unique only at the time the dialog opens.
            this.textBoxCollectionName.Text = GetNewCollectionName();
            this.comboBoxNestedLevel.SelectedIndex = 0;
            // Index 2 is Low, and it becomes the fallback when no factor has been saved.
            this.comboBoxNestedFactor.SelectedIndex = 2;
            // Fills the nesting level combo with the values 1 to 10, which matches the index plus
            // one mapping used elsewhere.
            for (int index = 1; index <= 10; index++)
            {
                StiComboBoxItem comboBoxItem = new StiComboBoxItem {Content = index.ToString()};
                comboBoxNestedLevel.Items.Add(comboBoxItem);
            }
            // Saved values replace the defaults above, and every band check box defaults to
            // checked when no value is stored.
            StiSettings.Load();
            this.checkBoxRemoveExistingStyles.IsChecked = StiSettings.GetBool(Name, "RemoveExistingStyles", true);
            this.checkBoxBorders.IsChecked = StiSettings.GetBool(Name, "ShowBorders", true);
            // A missing setting gives index 0, which means nesting level 1.
            this.comboBoxNestedLevel.SelectedIndex = StiSettings.GetInt(Name, "NestedLevel", 0, false);
            // Passing the current index as the default keeps Low when nothing is stored.
            this.comboBoxNestedFactor.SelectedIndex = StiSettings.GetInt(Name, "NestedFactor", comboBoxNestedFactor.SelectedIndex, false);
            // The box's current color is converted and used as the default, so an empty store
            // leaves the color as it is.
            this.colorBox.SelectedColor = StiColorHelper.ColorToWpfColor(StiSettings.GetColor(Name, "SelectedColor", StiColorHelper.WpfColorToColor(colorBox.SelectedColor)));
            this.checkBoxReportTitle.IsChecked = StiSettings.GetBool(Name, "ReportTitle", true);
            this.checkBoxReportSummary.IsChecked = StiSettings.GetBool(Name, "ReportSummary", true);
            this.checkBoxPageHeader.IsChecked = StiSettings.GetBool(Name, "PageHeader", true);
            this.checkBoxPageFooter.IsChecked = StiSettings.GetBool(Name, "PageFooter", true);
            this.checkBoxGroupHeader.IsChecked = StiSettings.GetBool(Name, "GroupHeader", true);
            this.checkBoxGroupFooter.IsChecked = StiSettings.GetBool(Name, "GroupFooter", true);
            this.checkBoxHeader.IsChecked = StiSettings.GetBool(Name, "Header", true);
            this.checkBoxData.IsChecked = StiSettings.GetBool(Name, "Data", true);
            this.checkBoxFooter.IsChecked = StiSettings.GetBool(Name, "Footer", true);
            // Only now may change handlers update the preview. The explicit refresh below draws it
            // once with all the restored values.
            this.isInit = true;
            RefreshViewReportControl();
        }
        #endregion
    }
}
