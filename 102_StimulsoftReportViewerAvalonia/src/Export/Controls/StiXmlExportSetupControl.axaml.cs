/*
 * Lets the user choose which bands an XML export includes, through a combo box of three localized
 * options. The constructor loads the XAML, binds the named elements, localizes and themes them,
 * then restores the last chosen index from settings. SaveSettings writes the current index back
 * under the same section and key.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;

namespace Stimulsoft.Report.Viewer.Avalonia.Export.Controls
{
    public class StiXmlExportSetupControl : UserControl
    {

        #region Fields
        /// <summary>
        /// Settings section key, set to the runtime type name, so a subclass reads and writes its
        /// own section.
        /// </summary>
        private string settingsName;
        #endregion

        #region Controls
        internal StackPanel panelDataExportMode;
        internal TextBlock labelDataExportMode;
        internal Image labelDataExportModeImageInfo;
        internal ComboBox cbDataExportMode;

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var scope = this.FindNameScope();
            if (scope != null)
            {
                panelDataExportMode = scope.Find<StackPanel>("panelDataExportMode");
                labelDataExportMode = scope.Find<TextBlock>("labelDataExportMode");
                labelDataExportModeImageInfo = scope.Find<Image>("labelDataExportModeImageInfo");
                cbDataExportMode = scope.Find<ComboBox>("cbDataExportMode");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the raw combo index, whose meaning follows the item order set in Localize.
        /// </summary>
        public int DataExportMode => cbDataExportMode.SelectedIndex;
        #endregion

        #region Methods
        private void Localize()
        {
            StiTextBlockInfoCreator.Do(panelDataExportMode, labelDataExportMode, labelDataExportModeImageInfo, StiLocalization.Get("Export", "BandsFilter"), null, StiLocalization.Get("HelpViewer", "ExportMode"));
            // This item order defines the index stored in settings, so reordering changes how
            // saved values are read.
            cbDataExportMode.ItemsSource = new string[]
            {
                StiLocalization.Get("Export", "DataOnly"),
                StiLocalization.Get("Export", "DataAndHeadersFooters"),
                StiLocalization.Get("Export", "AllBands")
            };
        }

        private void DoTheming()
        {
            this.labelDataExportMode.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }
        internal void SaveSettings()
        {
            StiSettings.Set(this.settingsName, "DataExportMode", cbDataExportMode.SelectedIndex);
        }
        #endregion

        #region ctor
        public StiXmlExportSetupControl()
        {
            this.InitializeComponent();
            this.settingsName = this.GetType().Name;
            Localize();
            DoTheming();

            // Runs after Localize, so the items already exist when the saved index selects one.
            this.cbDataExportMode.SelectedIndex = StiSettings.GetInt(this.settingsName, "DataExportMode");
        }
        #endregion
    }
}
