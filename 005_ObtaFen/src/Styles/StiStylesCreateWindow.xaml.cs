/*
 * Lets the user build a new style collection for the report from a base color, a nesting depth and
 * factor, a borders option and a set of band kinds, with a live preview. The constructor localizes
 * the controls, restores the last choices from StiSettings and only then enables preview
 * refreshes; each color, check box or factor change redraws the preview through
 * RefreshViewReportControl. OK passes the same choices to StiStylesCreator and keeps the created
 * styles for the caller in Styles. Closing the window by any route writes the current choices back
 * to StiSettings.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Help;
using ObtaFen.Helpers;
using StiControlsV3 = Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.Styles
{
    public sealed partial class StiStylesCreateWindow
    {
        #region Fields
        /// <summary>
        /// Owning style designer; HashStyles supplies the collection names already in use and
        /// HashAllStyles is handed to the style creator.
        /// </summary>
        StiStyleDesignerWindow styleDesigner;
        StiDesignerControl designerControl;
        StiReport report;
        /// <summary>
        /// Stays false until the constructor has restored every control, so
        /// RefreshViewReportControl ignores change events raised during setup.
        /// </summary>
        private bool isInit;
        #endregion

        #region Properties
        /// <summary>
        /// Stays null unless OK is pressed; cancel and Escape leave it null, so callers should read
        /// it only after a true dialog result.
        /// </summary>
        private List<StiBaseStyle> styles = null;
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
        /// Sets every caption from the localization tables and fills the nesting-factor combo. Each
        /// call appends three more combo items, and the constructor calls it exactly once.
        /// </summary>
        public void Localize()
        {
            this.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "CreateStyleCollection"));

            // Removes the ampersand access-key marker from the localized button text.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", String.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", String.Empty);

            // Localized label texts end with a colon, which these captions drop.
            this.labelColor.Text = StiHint.CreateHint(StiLocalization.Get("Report", "LabelColor")).Replace(":", "");
            this.labelNestedLevel.Text = StiHint.CreateHint(StiLocalization.Get("Report", "LabelNestedLevel")).Replace(":", "");
            this.labelCollectionName.Text = StiHint.CreateHint(StiLocalization.Get("Report", "LabelCollectionName")).Replace(":", "");
            this.labelNestedFactor.Text = StiLocalization.Get("Report", "LabelFactorLevel").Replace(":", "");

            this.checkBoxRemoveExistingStyles.Content = 
                StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "RemoveExistingStyles"));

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

            // Items go in as High, Normal, Low, so indices 0, 1 and 2 mean those factors. The
            // saved NestedFactor index and the default of 2 in the constructor rely on this order.
            this.comboBoxNestedFactor.Items.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh")));
            this.comboBoxNestedFactor.Items.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal")));
            this.comboBoxNestedFactor.Items.Add(StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiNestedFactorLow")));
        }

        public StiStylesCreateWindow(StiDesignerControl designerControl, StiStyleDesignerWindow styleDesigner, StiReport report)
        {
            InitializeComponent();
            // In the XAML designer, nothing below runs, so no settings or localization are
            // touched.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Report.CreatingCollectionOfStyles;
            base.Name = StiWindowHelper.GetName(this);

            this.designerControl = designerControl;
            this.styleDesigner = styleDesigner;
            this.report = report;

            Localize();
            // Proposes the first collection name not already taken, e.g. Collection3 when
            // Collection1 and Collection2 exist.
            this.textBoxCollectionName.Text = this.GetNewCollectionName();
            this.comboBoxNestedLevel.SelectedIndex = 0;
            // Index 2 is Low, which becomes the default factor when nothing has been saved.
            this.comboBoxNestedFactor.SelectedIndex = 2;

            // Adds levels 1 to 10; the selected index plus one is the nesting level, so index 0 is
            // level 1.
            for (int i = 1; i <= 10; i++)
            {
                var item = new StiControlsV3.StiComboBoxItem { Content = i.ToString() };
                this.comboBoxNestedLevel.Items.Add(item);
            }

            // Every value below falls back to the shown default when the key is absent; the keys
            // must match those written in OnWndClosed.
            StiSettings.Load();
            this.checkBoxRemoveExistingStyles.IsChecked = StiSettings.GetBool(this.Name, "RemoveExistingStyles", true);
            this.checkBoxBorders.IsChecked = StiSettings.GetBool(this.Name, "ShowBorders", true);
            this.comboBoxNestedLevel.SelectedIndex = StiSettings.GetInt(this.Name, "NestedLevel", 0, false);
            // The default is the index set just above, so Low is kept when no factor was saved.
            this.comboBoxNestedFactor.SelectedIndex = StiSettings.GetInt(this.Name, "NestedFactor", this.comboBoxNestedFactor.SelectedIndex, false);
            // Settings store a System.Drawing color, so the WPF color is converted out for the
            // default and back for the box.
            this.colorBox.SelectedColor = StiColorHelper.ColorToWpfColor(
                StiSettings.GetColor(this.Name, "SelectedColor", StiColorHelper.WpfColorToColor(this.colorBox.SelectedColor)));

            this.checkBoxReportTitle.IsChecked = StiSettings.GetBool(this.Name, "ReportTitle", true);
            this.checkBoxReportSummary.IsChecked = StiSettings.GetBool(this.Name, "ReportSummary", true);
            this.checkBoxPageHeader.IsChecked = StiSettings.GetBool(this.Name, "PageHeader", true);
            this.checkBoxPageFooter.IsChecked = StiSettings.GetBool(this.Name, "PageFooter", true);
            this.checkBoxGroupHeader.IsChecked = StiSettings.GetBool(this.Name, "GroupHeader", true);
            this.checkBoxGroupFooter.IsChecked = StiSettings.GetBool(this.Name, "GroupFooter", true);
            this.checkBoxHeader.IsChecked = StiSettings.GetBool(this.Name, "Header", true);
            this.checkBoxData.IsChecked = StiSettings.GetBool(this.Name, "Data", true);
            this.checkBoxFooter.IsChecked = StiSettings.GetBool(this.Name, "Footer", true);

            // Setup is done: enable refreshes and draw the preview once with the restored values.
            this.isInit = true;
            this.RefreshViewReportControl();
        }

        /// <summary>
        /// Appends 1, 2, 3 and so on to the localized collection word and returns the first result
        /// that is not a key of HashStyles. The loop ends because the dictionary is finite.
        /// </summary>
        private string GetNewCollectionName()
        {
            string startString = StiLocalization.Get("Report", "Collection");
            int index = 1;
            while (true)
            {
                string itemName = startString + index.ToString();
                if (!this.styleDesigner.HashStyles.ContainsKey(itemName))
                    return itemName;
                index++;
            }
        }

        /// <summary>
        /// Copies every current choice to the preview control and redraws it. The mapping matches
        /// buttonOKClick, so the preview shows what OK would create.
        /// </summary>
        private void RefreshViewReportControl()
        {
            if (!this.isInit) return;

            this.viewReportControl.BaseColor = this.colorBox.SelectedColor;
            // Index 4 in the level combo gives MaxNestedLevel 5.
            this.viewReportControl.MaxNestedLevel = this.comboBoxNestedLevel.SelectedIndex + 1;

            // The factor is found by comparing the selected item's text with each localized name.
            // If no text matches, the preview keeps its previous factor.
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

            // An indeterminate (null) check box counts as unchecked.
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

            // The preview draws from these properties, so it must be invalidated to show the new
            // values.
            this.viewReportControl.InvalidateVisual();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs on every close, whether through OK, Cancel or Escape, so the choices are remembered
        /// even when nothing is created. Settings are reloaded first, then all keys are set and
        /// saved in one Save.
        /// </summary>
        private void OnWndClosed(object sender, EventArgs e)
        {
            StiSettings.Load();
            StiSettings.Set(this.Name, "RemoveExistingStyles", this.checkBoxRemoveExistingStyles.IsChecked.GetValueOrDefault());
            StiSettings.Set(this.Name, "ShowBorders", this.checkBoxBorders.IsChecked.GetValueOrDefault());
            // Combo positions are stored rather than texts, so restoring depends on the item order
            // staying the same.
            StiSettings.Set(this.Name, "NestedLevel", this.comboBoxNestedLevel.SelectedIndex, false);
            StiSettings.Set(this.Name, "NestedFactor", this.comboBoxNestedFactor.SelectedIndex, false);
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
        /// Escape closes without setting DialogResult, the same as Cancel, and marks the key
        /// handled.
        /// </summary>
        private void ThisKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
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
        /// Builds the styles from the current choices, stores them in the styles field and ends the
        /// dialog with a true result.
        /// </summary>
        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var color = this.colorBox.SelectedColor;

            // Level uses the same index-plus-one rule as the preview, e.g. index 0 gives
            // MaxNestedLevel 1.
            var stylesCreator = new StiStylesCreator(this.styleDesigner.HashAllStyles)
            {
                ShowBorders = this.checkBoxBorders.IsChecked.GetValueOrDefault(),
                MaxNestedLevel = this.comboBoxNestedLevel.SelectedIndex + 1
            };

            // Same text comparison as the preview. When nothing matches, the creator keeps its own
            // default factor.
            if (this.comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorHigh"))
            {
                stylesCreator.NestedFactor = StiNestedFactor.High;
            }

            if (this.comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorNormal"))
            {
                stylesCreator.NestedFactor = StiNestedFactor.Normal;
            }

            if (this.comboBoxNestedFactor.SelectedItem.ToString() == StiLocalization.Get("PropertyEnum", "StiNestedFactorLow"))
            {
                stylesCreator.NestedFactor = StiNestedFactor.Low;
            }

            stylesCreator.ShowReportTitles = this.checkBoxReportTitle.IsChecked.GetValueOrDefault();
            stylesCreator.ShowReportSummaries = this.checkBoxReportSummary.IsChecked.GetValueOrDefault();
            stylesCreator.ShowPageHeaders = this.checkBoxPageHeader.IsChecked.GetValueOrDefault();
            stylesCreator.ShowPageFooters = this.checkBoxPageFooter.IsChecked.GetValueOrDefault();
            stylesCreator.ShowGroupHeaders = this.checkBoxGroupHeader.IsChecked.GetValueOrDefault();
            stylesCreator.ShowGroupFooters = this.checkBoxGroupFooter.IsChecked.GetValueOrDefault();
            stylesCreator.ShowHeaders = this.checkBoxHeader.IsChecked.GetValueOrDefault();
            stylesCreator.ShowDatas = this.checkBoxData.IsChecked.GetValueOrDefault();
            stylesCreator.ShowFooters = this.checkBoxFooter.IsChecked.GetValueOrDefault();

            // The collection name is taken as typed; the WPF color is converted to a
            // System.Drawing color for the creator.
            this.styles = stylesCreator.CreateStyles(this.textBoxCollectionName.Text, StiColorHelper.WpfColorToColor(color));

            // Setting DialogResult closes a window shown with ShowDialog and returns true to the
            // caller, which then reads Styles.
            this.DialogResult = true;
        }

        /// <summary>
        /// Preview refresh for color changes; it does nothing until the constructor sets isInit.
        /// </summary>
        private void colorBoxSelectedBrushChanged(object sender, RoutedEventArgs e)
        {
            RefreshViewReportControl();
        }

        /// <summary>
        /// Shared by the band and border check boxes so every toggle updates the preview at once.
        /// </summary>
        private void checkBoxClick(object sender, RoutedEventArgs e)
        {
            RefreshViewReportControl();
        }

        /// <summary>
        /// Refreshes on factor changes. The refresh is skipped during construction, when the saved
        /// index is applied.
        /// </summary>
        private void comboBoxNestedFactorSelection(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            RefreshViewReportControl();
        }
        #endregion
    }
}
