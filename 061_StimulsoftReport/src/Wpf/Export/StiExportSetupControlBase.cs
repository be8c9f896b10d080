using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Export.Wpf;

namespace Stimulsoft.Report.Wpf.Export
{
    /// <summary>
    /// The frame that the export setup controls written for the setup windows and the scheduler share:
    /// the pages range, the expander with the format's settings, "open after export", the server mode
    /// (which hides "open after export") and the stored choices (StiSettings, under the control's type
    /// name: the expanders, "open after export" and each control the format stores).
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public abstract class StiExportSetupControlBase : UserControl, IStiExportSettingsControl
    {
        #region Fields
        internal StiPagesRangeControl pagesRange;
        internal StiExpander expanderExportSettings;
        internal CheckBoxInfo checkBoxOpenAfterExport;
        protected Grid gridSettings;
        protected bool isServerMode;
        private readonly string settingsName;
        private readonly List<KeyValuePair<string, Control>> storedControls = new List<KeyValuePair<string, Control>>();
        #endregion

        #region Properties
        public StiPagesRange PagesRange
        {
            get => pagesRange.GetPagesRange();
            set => pagesRange.SetPagesRange(value);
        }

        public int CurrentPage
        {
            get => pagesRange.CurrentPage;
            set => pagesRange.CurrentPage = value;
        }

        public bool OpenAfterExport => checkBoxOpenAfterExport.IsChecked == true;

        public bool OpenAfterExportVisible
        {
            get => checkBoxOpenAfterExport.Visibility == Visibility.Visible;
            set => checkBoxOpenAfterExport.Visibility = value ? Visibility.Visible : Visibility.Hidden;
        }

        public bool OpenAfterExportEnabled
        {
            get => checkBoxOpenAfterExport.IsEnabled;
            set => checkBoxOpenAfterExport.IsEnabled = value;
        }
        #endregion

        #region Methods.Layout
        /// <summary>
        /// Adds a row to the settings: a label and its control, or a control over both columns.
        /// </summary>
        protected T AddRow<T>(TextBlockInfo label, T control) where T : FrameworkElement
        {
            int row = gridSettings.RowDefinitions.Count;
            gridSettings.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            control.Margin = new Thickness(0, 2, 0, 2);
            Grid.SetRow(control, row);
            if (label != null)
            {
                label.VerticalAlignment = VerticalAlignment.Center;
                label.Margin = new Thickness(0, 2, 6, 2);
                Grid.SetRow(label, row);
                gridSettings.Children.Add(label);
                Grid.SetColumn(control, 1);
            }
            else
            {
                Grid.SetColumnSpan(control, 2);
            }
            gridSettings.Children.Add(control);
            return control;
        }

        /// <summary>
        /// Shows or hides the row of the control (with its label).
        /// </summary>
        protected void SetRowVisible(FrameworkElement control, bool visible)
        {
            int row = Grid.GetRow(control);
            foreach (UIElement child in gridSettings.Children)
            {
                if (Grid.GetRow(child) == row)
                    child.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The control's value is stored under the key (a check box its state, an editable combo box or
        /// a text box its text, a combo box its index).
        /// </summary>
        protected T Store<T>(string key, T control) where T : Control
        {
            storedControls.Add(new KeyValuePair<string, Control>(key, control));
            return control;
        }

        protected static StiComboBox CreateComboBox(params object[] items)
        {
            var comboBox = new StiComboBox();
            foreach (var item in items)
                comboBox.Items.Add(item);
            return comboBox;
        }

        /// <summary>
        /// The image resolutions the setup windows offer (dpi).
        /// </summary>
        protected static StiComboBox CreateResolutionComboBox()
        {
            return CreateComboBox("10", "25", "50", "75", "100", "200", "300", "400", "500", "600");
        }

        /// <summary>
        /// The image qualities the setup windows offer (per cent), editable.
        /// </summary>
        protected static StiComboBox CreateQualityComboBox()
        {
            var comboBox = CreateComboBox("25", "50", "75", "100");
            comboBox.IsEditable = true;
            return comboBox;
        }

        protected static float GetResolution(ComboBox comboBox)
        {
            float value;
            return float.TryParse(comboBox.SelectedItem as string, out value) ? value : 100f;
        }

        protected static void SetResolution(ComboBox comboBox, float value)
        {
            var index = comboBox.Items.IndexOf(((int)value).ToString());
            if (index >= 0)
                comboBox.SelectedIndex = index;
        }

        protected static float GetQuality(ComboBox comboBox)
        {
            int quality;
            int.TryParse(comboBox.Text?.Replace("%", string.Empty).Trim(), out quality);
            return quality / 100f;
        }

        protected static void SetQuality(ComboBox comboBox, float value)
        {
            comboBox.Text = ((int)(value * 100)).ToString();
        }

        protected static TextBlockInfo Label(string category, string key)
        {
            return new TextBlockInfo { Text = Loc.GetCleaned(category, key) };
        }
        #endregion

        #region IStiExportSettingsControl
        public void Localize()
        {
            expanderExportSettings.Header = StiLocalization.Get("Export", "Settings").Replace("&", "_");
            checkBoxOpenAfterExport.Content = StiLocalization.Get("Export", "OpenAfterExport").Replace("&", "_");
            checkBoxOpenAfterExport.SetToolTipText(null, StiLocalization.Get("HelpViewer", "OpenAfterExport"));
            LocalizeSettings();
        }

        /// <summary>
        /// Localizes the format's own labels.
        /// </summary>
        protected abstract void LocalizeSettings();

        public abstract StiExportFormat GetExportFormat();

        public abstract StiExportService GetExportService();

        public abstract StiExportSettings GetExportSettings();

        /// <summary>
        /// Shows the values of the settings in the controls.
        /// </summary>
        public abstract void InitSettings(StiExportSettings settings);

        /// <summary>
        /// The settings of the format with the engine's defaults.
        /// </summary>
        protected abstract StiExportSettings CreateDefaultSettings();

        public virtual void EnableServerMode()
        {
            isServerMode = true;
            checkBoxOpenAfterExport.Visibility = Visibility.Collapsed;
        }

        public void ResetSettings()
        {
            pagesRange.Reset();
            checkBoxOpenAfterExport.IsChecked = false;
            InitSettings(CreateDefaultSettings());
        }

        public void SaveSettings()
        {
            StiSettings.Load();
            StiSettings.Set(settingsName, "OpenAfterExport", checkBoxOpenAfterExport.IsChecked == true);
            StiSettings.Set(settingsName, "ExportSettings", expanderExportSettings.IsExpanded);
            StiSettings.Set(settingsName, "PagesRanges", pagesRange.expander.IsExpanded);
            foreach (var pair in storedControls)
            {
                if (pair.Value is ToggleButton toggle)
                    StiSettings.Set(settingsName, pair.Key, toggle.IsChecked == true);
                else if (pair.Value is ComboBox comboBox)
                {
                    if (comboBox.IsEditable)
                        StiSettings.Set(settingsName, pair.Key, comboBox.Text);
                    else
                        StiSettings.Set(settingsName, pair.Key, comboBox.SelectedIndex);
                }
                else if (pair.Value is TextBox textBox)
                    StiSettings.Set(settingsName, pair.Key, textBox.Text);
            }
            StiSettings.Save();
        }

        public void LoadSettings()
        {
            StiSettings.Load();
            if (!isServerMode)
                checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(settingsName, "OpenAfterExport", false);
            expanderExportSettings.IsExpanded = StiSettings.GetBool(settingsName, "ExportSettings", false);
            pagesRange.expander.IsExpanded = StiSettings.GetBool(settingsName, "PagesRanges", true);
            foreach (var pair in storedControls)
            {
                if (pair.Value is ToggleButton toggle)
                    toggle.IsChecked = StiSettings.GetBool(settingsName, pair.Key, toggle.IsChecked == true);
                else if (pair.Value is ComboBox comboBox)
                {
                    if (comboBox.IsEditable)
                        comboBox.Text = StiSettings.GetStr(settingsName, pair.Key, comboBox.Text);
                    else
                    {
                        var index = StiSettings.GetInt(settingsName, pair.Key, comboBox.SelectedIndex);
                        if (index >= -1 && index < comboBox.Items.Count)
                            comboBox.SelectedIndex = index;
                    }
                }
                else if (pair.Value is TextBox textBox)
                    textBox.Text = StiSettings.GetStr(settingsName, pair.Key, textBox.Text);
            }
        }
        #endregion

        protected StiExportSetupControlBase()
        {
            settingsName = GetType().Name;

            pagesRange = new StiPagesRangeControl();
            gridSettings = new Grid { Margin = new Thickness(4) };
            gridSettings.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            gridSettings.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            expanderExportSettings = new StiExpander { Content = gridSettings };
            checkBoxOpenAfterExport = new CheckBoxInfo { Margin = new Thickness(4) };

            var panel = new StackPanel { Margin = new Thickness(8, 6, 8, 0) };
            panel.Children.Add(pagesRange);
            panel.Children.Add(expanderExportSettings);
            panel.Children.Add(checkBoxOpenAfterExport);
            this.Content = panel;
        }

        /// <summary>
        /// Called by each control at the end of its constructor, once its rows stand: the engine's
        /// defaults, then the localized texts.
        /// </summary>
        protected void Init()
        {
            InitSettings(CreateDefaultSettings());
            Localize();
        }
    }
}
